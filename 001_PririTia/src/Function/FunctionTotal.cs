/*
 * Renders a Blazor popup form for a table "Total" function, fills it from argument lines saved for
 * the popup, and turns the edited fields back into argument lines when OK is pressed.
 * OnInitialized finds a PopupWindow in raldaDex.PopupCopies using the page's relative path as the
 * key, and takes that window's saved arguments. After the first render, Initialize passes those
 * arguments to UpdateUI, which writes them into the properties that the render tree binds two
 * ways. buttonHelpOkCancel handles the footer buttons: Cancel closes the popup, Help opens a help
 * page, and OK runs PrepareUIValues and, when validation passes, hands the new list to
 * Popup._Arguments before closing. IsBusy shows a spinner and keeps button actions from
 * overlapping.
 */
using Syncfusion.Blazor.DropDowns;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Inputs;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Syncfusion.Blazor.Buttons;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.Function
{
    /// <summary>
    /// The Route attribute makes this component reachable at that relative path. OnInitialized
    /// strips the base URI from the current address to get the same kind of relative path, and uses
    /// it as the lookup key into raldaDex.PopupCopies.
    /// </summary>
    [Route("/function/functiontotal")]
    public class FunctionTotal : ComponentBase
    {
        /// <summary>
        /// The framework injects nm before OnInitialized runs; it supplies the current and base
        /// URIs that OnInitialized compares.
        /// </summary>
        [Inject]
        private NavigationManager nm { get; set; }

        /// <summary>
        /// Relative path of the current page, taken from the part of the URI after BaseUri, used as
        /// the key for the shared popup copy.
        /// </summary>
        private string applicationShortName;
        /// <summary>
        /// Popup window this form belongs to. It is set only when OnInitialized finds a matching
        /// entry. It receives the finished argument list, and both the button handler and the error
        /// path close it.
        /// </summary>
        private PopupWindow Popup;
        /// <summary>
        /// Backing field of LabelIsVisible, false until btnbreakVisibility runs after a Location
        /// change.
        /// </summary>
        private bool checkSignPositive = false;
        private string _tbLabel;
        private string _tbOutputColName;
        /// <summary>
        /// Backing field of RemoveSummarized; UpdateUI resets it to true, and only a KEEPSTATS line
        /// turns it false.
        /// </summary>
        private bool _ckRemoveSummarized;

        /// <summary>
        /// Starts true, so the first render shows the spinner and button clicks other than Cancel
        /// are ignored until Initialize has finished after that render.
        /// </summary>
        private bool _isBusy = true ;

        /// <summary>
        /// Builds the form by hand: a header with the status text, a content grid of five rows
        /// (name, summarize choice, aggregation, position, options), and a footer with the buttons
        /// and the notes box. Each input uses a Value, ValueChanged and ValueExpression triple, the
        /// two-way binding pattern, so user edits go straight into the properties that
        /// PrepareUIValues later reads.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals tied to source positions, not counters. This
            // lets the renderer's diff match elements across renders even when the conditional
            // spinner or label box appears or disappears. They must stay unique and increasing
            // when new content is inserted.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Total</b></div>");
            builder.OpenElement(5, "div");
            // StatusStyle picks the style from the current Status text, so the header style
            // changes whenever Status is reassigned and the component re-renders.
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            builder.AddContent(7, Status);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "aewiz-content");
            builder.AddAttribute(10, "style", "grid-template-columns:1fr;grid-template-rows:auto auto auto auto auto 1fr;");
            // The spinner is in the content grid only while IsBusy is true; Initialize and
            // buttonHelpOkCancel clear IsBusy and call StateHasChanged to remove it.
            if (IsBusy)
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");

            //Summary row/column name
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "ae-grid0");
            builder.AddAttribute(14, "style", "grid-row:1;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(15, "<div style=\"grid-column:1;align-self:center;\"><b>Summary Row/Column Name *</b></div>");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "style", "grid-column:2;");
            builder.OpenComponent<SfTextBox>(18);
            // Bound to OutputName; if the box is left empty, PrepareUIValues fills it with the
            // Aggregation value and refuses the first OK.
            builder.AddComponentParameter(19, "Value", OutputName);
            builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { OutputName = value; }));
            builder.AddComponentParameter(21, "ValueExpression", (Expression<Func<string>>)(() => OutputName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            //Summarize
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "ae-grid0");
            builder.AddAttribute(24, "style", "grid-row:2;grid-template-columns:auto 1fr auto auto;");
            builder.AddMarkupContent(25, "<div style=\"grid-column:1;align-self:center;\"><b>Summarize</b></div>");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(28);
            // The chosen entry becomes Location, which is written verbatim as the COLUMNS=
            // argument, so these strings are also the values read back from saved arguments.
            builder.AddComponentParameter(29, "DataSource", (IEnumerable<string>)MaterialTypes);
            builder.AddComponentParameter(30, "PopupHeight", "300px");
            builder.AddComponentParameter(31, "Value", Location);
            builder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { Location = value; }));
            builder.AddComponentParameter(33, "ValueExpression", (Expression<Func<string>>)(() => Location));
            builder.CloseComponent();
            builder.CloseElement();
            // The prefix box is rendered only when Location is not "All". It edits Label, which
            // PrepareUIValues requires for every Location other than "Totals".
            if (Location != "All")
            {
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "style", "grid-column:3;align-self:center;");
                builder.OpenComponent<SfTextBox>(36);
                builder.AddComponentParameter(37, "Value", Label);
                builder.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { Label = value; }));
                builder.AddComponentParameter(39, "ValueExpression", (Expression<Func<string>>)(() => Label));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "style", "grid-column:4;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(42);
            builder.AddComponentParameter(43, "DataSource", (IEnumerable<string>)cb_summarizeType);
            builder.AddComponentParameter(44, "PopupHeight", "300px");
            // Bound to _cb_summarizeType; PrepareUIValues emits SUMMARIZE only for the exact
            // string "Number" and SUMMARIZE_TEXT for anything else.
            builder.AddComponentParameter(45, "Value", _cb_summarizeType);
            builder.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { _cb_summarizeType = value; }));
            builder.AddComponentParameter(47, "ValueExpression", (Expression<Func<string>>)(() => _cb_summarizeType));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            //Aggregation
            builder.OpenElement(48, "fieldset");
            builder.AddAttribute(49, "style", "grid-row:3;background-color:whitesmoke;");
            builder.AddMarkupContent(50, "<legend><b>Aggregation</b></legend>");
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "ae-grid");
            builder.AddAttribute(53, "style", "grid-template-columns:1fr 1fr 1fr;");
            builder.AddMarkupContent(54, "<div style=\"grid-row:1;grid-column:2;align-self:center;\">Number Columns</div>");
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "style", "grid-row:2;grid-column:2;");
            builder.OpenComponent<SfDropDownList<string, string>>(57);
            // Options come from ValueList4; the choice is stored in Aggregation and saved under
            // the POSITION= key, not under a key of its own.
            builder.AddComponentParameter(58, "DataSource", (IEnumerable<string>)ValueList4);
            builder.AddComponentParameter(59, "PopupHeight", "300px");
            builder.AddComponentParameter(60, "Value", Aggregation);
            builder.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { Aggregation = value; }));
            builder.AddComponentParameter(62, "ValueExpression", (Expression<Func<string>>)(() => Aggregation));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            //Position
            builder.OpenElement(63, "fieldset");
            builder.AddAttribute(64, "style", "grid-row:4;background-color:whitesmoke;");
            builder.AddMarkupContent(65, "<legend><b>Position</b></legend>");
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "ae-grid");
            builder.AddAttribute(68, "style", "grid-template-columns:1fr;");
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "style", "grid-row:1;");
            builder.OpenComponent<SfRadioButton<string>>(71);
            // Both radio buttons share the Name "Position", so the browser treats them as one
            // group. Both bind to the same Position property, and the checked one is the one whose
            // Value equals Position.
            builder.AddComponentParameter(72, "Name", "Position");
            builder.AddComponentParameter(73, "Value", "AFTER");
            builder.AddComponentParameter(74, "Label", "After summarized rows/columns");
            builder.AddComponentParameter(75, "Checked", Position);
            builder.AddComponentParameter(76, "CheckedChanged", EventCallback.Factory.Create<string>(this, (string value) => { Position = value; }));
            builder.AddComponentParameter(77, "CheckedExpression", (Expression<Func<string>>)(() => Position));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "style", "grid-row:2;");
            builder.OpenComponent<SfRadioButton<string>>(80);
            builder.AddComponentParameter(81, "Name", "Position");
            builder.AddComponentParameter(82, "Value", "BEFORE");
            builder.AddComponentParameter(83, "Label", "Before summarized rows/columns");
            builder.AddComponentParameter(84, "Checked", Position);
            builder.AddComponentParameter(85, "CheckedChanged", EventCallback.Factory.Create<string>(this, (string value) => { Position = value; }));
            builder.AddComponentParameter(86, "CheckedExpression", (Expression<Func<string>>)(() => Position));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            //Options
            builder.OpenElement(87, "fieldset");
            builder.AddAttribute(88, "style", "grid-row:5;background-color:whitesmoke;");
            builder.AddMarkupContent(89, "<legend><b>Options</b></legend>");
            builder.OpenElement(90, "div");
            builder.AddAttribute(91, "class", "ae-grid");
            builder.AddAttribute(92, "style", "grid-template-columns:1fr;");
            builder.OpenElement(93, "div");
            builder.AddAttribute(94, "style");
            builder.OpenComponent<SfCheckBox<bool>>(95);
            builder.AddComponentParameter(96, "Label", "Remove summarized rows/columns");
            // Checked means RemoveSummarized is true, in which case PrepareUIValues writes no
            // KEEPSTATS line.
            builder.AddComponentParameter(97, "Checked", RemoveSummarized);
            builder.AddComponentParameter(98, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { RemoveSummarized = value; }));
            builder.AddComponentParameter(99, "CheckedExpression", (Expression<Func<bool>>)(() => RemoveSummarized));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            //Footer
            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "aewiz-footer");
            builder.OpenElement(102, "button");
            builder.AddAttribute(103, "class", "btn btn-secondary");
            // Each footer button passes its own tag string to buttonHelpOkCancel, which switches
            // on that text.
            builder.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => buttonHelpOkCancel("Help")));
            builder.AddContent(105, "Help");
            builder.CloseElement();
            builder.OpenComponent<SfTextBox>(106);
            builder.AddComponentParameter(107, "Placeholder", "notes");
            // PrepareUIValues writes Notes as both a FUNCTION IF line and a COMMENT= line;
            // UpdateUI reads back only the COMMENT= line.
            builder.AddComponentParameter(108, "Value", Notes);
            builder.AddComponentParameter(109, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { Notes = value; }));
            builder.AddComponentParameter(110, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(111, "<div style>* required</div>");
            builder.OpenElement(112, "button");
            builder.AddAttribute(113, "class", "btn btn-success");
            builder.AddAttribute(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => buttonHelpOkCancel("OK")));
            builder.AddContent(115, "OK");
            builder.CloseElement();
            builder.OpenElement(116, "button");
            builder.AddAttribute(117, "class", "btn btn-secondary");
            builder.AddAttribute(118, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => buttonHelpOkCancel("Cancel")));
            builder.AddContent(119, "Cancel");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// when IsBusy is set, OnPropertyChanged is automatically fired to update the UI
        /// </summary>
        internal bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy"); //fires the PropertyChanged event handler in any component where this is used in the html code and data-binding is set
            }
        }

        /// <summary>
        /// Raised by OnPropertyChanged with the property name each time a notifying setter changes
        /// a value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        //fires the PropertyChanged event manually. Updates the corresponding view of the viewmodel.
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // CallerMemberName fills name with the calling member when no argument is passed; the
            // setters here pass the name explicitly, and a null name raises nothing.
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        //The user input for HTML code must be defined here, and not as regular C# member variable. 
        //Otherwise, the functions (onclick) cannot catch the value inputted by the user.

        //HTML is one of the parts of a view (e.g., .razor or .cshtml)

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // Comparing first means that assigning the same value raises no notification; the
                // other notifying setters use the same guard.
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        public string Location //The "Summarize" choice within this function
        {
            get { return locationValue; }
            set
            {
                // A non-null change also recomputes LabelIsVisible. Assigning null stores it and
                // notifies but leaves LabelIsVisible as it was.
                if (locationValue != value)
                {
                    locationValue = value;
                    OnPropertyChanged("Location");
                    if (value != null)
                    {
                        btnbreakVisibility();
                    }
                }
            }
        }

        public bool LabelIsVisible //Whether the chosen summary needs labels
        {
            get
            {
                return checkSignPositive;
            }
            set
            {
                if (checkSignPositive != value)
                {
                    checkSignPositive = value;
                    OnPropertyChanged("LabelIsVisible");
                }
            }
        }

        public string Label //The label prefixes for the summarized rows/columns
        {
            get
            {
                return _tbLabel;
            }
            set
            {
                if (_tbLabel != value)
                {
                    _tbLabel = value;
                    OnPropertyChanged("Label");
                }

            }
        }

        /// <summary>
        /// Holds one of the ValueList4 strings. UpdateUI fills it from a POSITION= line, and
        /// PrepareUIValues writes it back under that same key and uses it as the fallback
        /// OutputName.
        /// </summary>
        public string Aggregation //The aggregation applied to the number columns
        {
            get
            {
                return aggregationValue;
            }
            set
            {
                if (aggregationValue != value)
                {
                    aggregationValue = value;
                    OnPropertyChanged("Aggregation");
                }

            }
        }

        public string OutputName //The "Summary Row/Column name" within this function
        {
            get
            {
                return _tbOutputColName;
            }
            set
            {
                if (_tbOutputColName != value)
                {
                    _tbOutputColName = value;
                    OnPropertyChanged("OutputName");
                }

            }
        }

        public bool RemoveSummarized //The "Remove summarized rows/columns" within this function
        {
            get
            {
                return _ckRemoveSummarized;
            }
            set
            {
                if (_ckRemoveSummarized != value)
                {
                    _ckRemoveSummarized = value;
                    OnPropertyChanged("RemoveSummarized");
                }
            }
        }


        /// <summary>
        /// Free-text note from the footer box; when non-empty, it replaces the default FUNCTION
        /// line in the output.
        /// </summary>
        private string Notes { get; set; }

        //OnInitialized is a life cycle method that gets called whenever Blazor initializes.
        protected override void OnInitialized()
        {
            // Example: if Uri is BaseUri followed by "function/functiontotal", the key becomes
            // "function/functiontotal". Replace removes every occurrence of BaseUri, not only a
            // leading one.
            applicationShortName = nm.Uri.Replace(nm.BaseUri, "");

            // When no copy exists for this path, Popup stays null and _outputArguments stays the
            // empty list, so Initialize skips UpdateUI.
            if (raldaDex.PopupCopies.ContainsKey(applicationShortName))
            {
                Popup = raldaDex.PopupCopies[applicationShortName];
                // These saved argument lines are the input that UpdateUI parses after the first
                // render.
                _outputArguments = Popup._outputArguments;
            }

        }

        protected override async Task OnAfterRenderAsync(bool firstRender) //OnAfterRenderAsync is a life cycle method that gets called after blazor renders the web page(UI).
        {
            // Initialization runs once, after the first render, so the spinner from the initial
            // IsBusy value is already on screen while the arguments are parsed.
            if (!firstRender)
                return;

            try
            {
                await Initialize();
            }
            catch (Exception e)
            {
                // A requested cancellation on raldaDex.AEVals.cancelSource is reported as a
                // cancellation, and any other exception is reported with its message; in both
                // cases the popup is then closed.
                if (raldaDex.AEVals.cancelSource != null && raldaDex.AEVals.cancelSource.IsCancellationRequested)
                    raldaDex.AEVals.ShowMessage("Cancellation");
                else
                    raldaDex.AEVals.ShowMessage("!Exception " + raldaDex.Strings[6304] + raldaDex.MsgBox + e?.Message);

                await Popup.CloseWindowAsync();
            }

        }



        private List<string> _outputArguments = new List<string>() ;
        private List<string> _inputArguments = new List<string>();
        private bool _isEnabled = true ;

        private async Task Initialize()
        {
            // Set again here because the same flag guards buttonHelpOkCancel while the arguments
            // are being read.
            IsBusy = true;

            try
            {
                try
                {
                    IsEnabled = true;

                    // Only a non-empty saved list is parsed; with nothing saved, the defaults
                    // declared on the fields and properties stay in effect.
                    if (_outputArguments != null && _outputArguments.Count > 0)
                        await UpdateUI();

                }
                catch (Exception ex)
                {
                    // Errors from UpdateUI end up in Status instead of reaching
                    // OnAfterRenderAsync, so the popup stays open with the message shown.
                    if (Status != null)
                        Status = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // The finally block always clears IsBusy and re-renders, even when UpdateUI
                // throws. When not on the UI thread it first awaits raldaDex.UiContext.
                if (!raldaDex.IsUiThread)
                    await raldaDex.UiContext;

                IsBusy = false;

                StateHasChanged();
            }

        }

        private async Task UpdateUI()
        {
            // Defaults are set before the loop, so a saved list without KEEPSTATS or PREFIXES=
            // leaves RemoveSummarized true and Label empty.
            RemoveSummarized = true ;
            Label = string.Empty ;

            foreach (var line in _outputArguments)  //Read the saved arguments
            {
                if (string.IsNullOrEmpty(line))
                    continue;
                // Matching ignores case. Value lines keep everything after the first '=':
                // "COLUMNS=Rows" gives "Rows", and "PREFIXES=a=b" gives "a=b". SUMMARIZE_TEXT is
                // tested before SUMMARIZE because a StartsWith test for SUMMARIZE would also match
                // SUMMARIZE_TEXT lines. FUNCTION and END lines match no branch and are skipped,
                // and a COLUMNS= line updates LabelIsVisible through the Location setter.
                if (line.StartsWith("COMMENT=", StringComparison.OrdinalIgnoreCase))
                    Notes = line.Substring(line.IndexOf('=') + 1);
                else if ( line.StartsWith("SUMMARIZE_TEXT",StringComparison.OrdinalIgnoreCase))
                    _cb_summarizeType = "Text or dates" ;
                else if ( line.StartsWith("SUMMARIZE",StringComparison.OrdinalIgnoreCase))
                    _cb_summarizeType = "Number" ;
                else if (line.StartsWith("COLUMNS=", StringComparison.OrdinalIgnoreCase))
                    Location = line.Substring(line.IndexOf('=') + 1);
                else if (line.StartsWith("PREFIXES=", StringComparison.OrdinalIgnoreCase))
                    Label = line.Substring(line.IndexOf('=') + 1);
                else if (line.StartsWith("POSITION=", StringComparison.OrdinalIgnoreCase))
                    Aggregation = line.Substring(line.IndexOf('=') + 1);
                else if (line.StartsWith("BEFORE", StringComparison.OrdinalIgnoreCase))
                    Position = "BEFORE";
                else if (line.StartsWith("AFTER", StringComparison.OrdinalIgnoreCase))
                    Position = "AFTER";
                else if (line.StartsWith("CSNAMES=", StringComparison.OrdinalIgnoreCase))
                    OutputName = line.Substring(line.IndexOf('=') + 1);
                else if (line.StartsWith("KEEPSTATS", StringComparison.OrdinalIgnoreCase))
                    RemoveSummarized = false ;
            }

            // Clear the list once we have received arguments to prevent  
            // running the Update method again and again when UI Is rendered 
            _outputArguments = new List<string>();

            // When running off the UI thread, awaits raldaDex.UiContext before returning, the same
            // pattern as the finally block in Initialize.
            if (!raldaDex.IsUiThread)
                await raldaDex.UiContext;

        }

        /// <summary>
        /// build the Arguments List object
        /// </summary>
        /// <returns></returns>
        private bool PrepareUIValues()
        {
            // Resets the status to the default description, replacing any earlier validation
            // message; a failing check below overwrites it again.
            Status = description;

            var arguments = new List<string>();
            // Only the exact "Number" choice leads to SUMMARIZE; the text branch also differs in
            // its default FUNCTION line.
            if (_cb_summarizeType == "Number" )
            {
                if (!string.IsNullOrEmpty(Notes))
                {
                    arguments.Add("FUNCTION IF := " + Notes);
                    arguments.Add("COMMENT=" + Notes);
                }
                else
                    arguments.Add("FUNCTION NULL" );

                arguments.Add ( "SUMMARIZE" ) ;
            }
            else
            {
                if (!string.IsNullOrEmpty(Notes))
                {
                    arguments.Add("FUNCTION IF := " + Notes);
                    arguments.Add("COMMENT=" + Notes);
                }
                else
                    arguments.Add("FUNCTION " + raldaDex.Strings[6976]);

                arguments.Add ( "SUMMARIZE_TEXT" ) ;
            }

            arguments.Add ("COLUMNS=" + Location ) ;
            // "Totals" is the only Location that needs no prefixes. With an empty Label, the
            // method suggests "LABELS" and returns false, so the popup stays open and a second OK
            // sends PREFIXES=LABELS unless the user edits it.
            if (Location != "Totals")
            {
                if (string.IsNullOrEmpty(Label))
                {
                    Status = "Labels for indented rows";
                    Label = "LABELS";
                    return false;
                }

                arguments.Add("PREFIXES=" + Label);

            }

            // Aggregation is written under the POSITION= key, and UpdateUI reads that key back
            // into Aggregation, so the pair stays consistent.
            arguments.Add("POSITION=" + Aggregation);
            if (Position == "BEFORE") //Position defines whether output appears before or after the summarized rows
                arguments.Add("BEFORE");
            else
                arguments.Add("AFTER");
            // This check comes after several lines are already added, but on failure the partial
            // list is dropped because _outputArguments is assigned only at the end. OutputName
            // gets the Aggregation text as a suggestion.
            if (string.IsNullOrEmpty(OutputName))
            {
                Status = "Name of Summary Column";
                OutputName = Aggregation;
                return false;
            }

            // Example with "Number", no notes, Location "Totals", OutputName "Sum", Position
            // "AFTER" and RemoveSummarized true: FUNCTION NULL, SUMMARIZE, COLUMNS=Totals,
            // POSITION= plus the aggregation text, AFTER, CSNAMES=Sum, END.
            arguments.Add("CSNAMES=" + OutputName);
            if (RemoveSummarized == false ) //keeps the summarized rows/columns
                arguments.Add("KEEPSTATS");

            arguments.Add("END");

            // Stored only on success; buttonHelpOkCancel then hands this list to the popup.
            _outputArguments = arguments;

            return true;
        }

        private async Task buttonHelpOkCancel(object tag)
        {
            // Cancel is handled before the IsBusy check, so it closes the popup even while
            // initialization or another action is running.
            if (tag.Equals("Cancel"))
            {
                await Popup.CloseWindowAsync();
                return;
            }

            // Drops clicks that arrive while initialization or a previous click is still in
            // progress.
            if (IsBusy)
                return;

            Status = description;
            IsBusy = true;

            // Renders the spinner and the reset status before the work starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50); //this short delay helps to let Blazor's DOM processing catch up to prevent glitches in rendering

            try
            {
                // A BusyIndicator is created with Popup.Owner for the duration of the switch, and
                // the using block disposes it even when a case throws.
                using (new BusyIndicator(Popup.Owner))
                {
                    switch (tag as string)
                    {
                        case "Help":

                            string functionName = "functiontotal" ;
                            // The help address is built from the fixed function name plus
                            // raldaDex.helpExtension.
                            raldaDex.OpenAeWizHelp("https://help.product.example/function/" + functionName + raldaDex.helpExtension);

                            break;


                        case "OK":
                            // When validation fails, the popup stays open and the status shows
                            // which field is missing.
                            if (PrepareUIValues())
                            {
                                // The arguments are handed over before the window is closed.
                                Popup._Arguments = _outputArguments;

                                await Popup.CloseWindowAsync();
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Help or OK are reported in the status rather than thrown, and
                // the finally block still clears IsBusy.
                if (Status != null)
                    Status = "!Exception " + ex?.Message;
            }
            finally
            {
                if (!raldaDex.IsUiThread)
                    await raldaDex.UiContext;

                IsBusy = false;

                base.StateHasChanged();
            }
        }

        /// <summary>
        /// Returns true for any non-empty string tag. Null, an empty string, or a non-string object
        /// such as 5 give false, because the as cast yields null for a non-string.
        /// </summary>
        public bool CanExecute(object tag)
        {
            if (string.IsNullOrEmpty(tag as string))
                return false;

            return true;
        }

        #region Properties
        public string StatusStyle
        {
            get
            {
                // Chooses among three styles: one while Status is the default description, one for
                // the waiting text, and a third for everything else, including validation and
                // exception messages.
                if (Status == description)
                    return raldaDex.Strings[4806];
                else if (Status == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.Strings[4807];
                else
                    return raldaDex.Strings[4808];
            }
        }

        /// <summary>
        /// Starts as description, so the header first uses the default style from StatusStyle.
        /// </summary>
        public string Status { get; set; } = description;

        /// <summary>
        /// Choices of the type dropdown; "Number" must match the literal compared in
        /// PrepareUIValues.
        /// </summary>
        private List<string> cb_summarizeType
        {
            get ;
            set ;
        }  = new List<string> { "Number", "Text or dates" };

        private string _cb_summarizeType { get; set; } = "Number";

        /// <summary>
        /// Summarize choices; the selected text is saved verbatim after COLUMNS=.
        /// </summary>
        public  ObservableCollection<string> MaterialTypes
        {
            get;
            set ;
        } = new ObservableCollection<string> { "Totals", "Rows", "Rows + Labels", "Columns", "Columns + Labels" };

        /// <summary>
        /// The "Totals" default matches the initial hidden-label state, because the Location
        /// setter, which runs btnbreakVisibility, is not called for the initial value.
        /// </summary>
        private string locationValue = "Totals";

        /// <summary>
        /// Aggregation choices, taken from raldaDex.Strings when the component is constructed.
        /// </summary>
        public ObservableCollection<string> ValueList4
        {
            get;
            set;
        } =
        new ObservableCollection<string> { raldaDex.Strings[437], raldaDex.Strings[440], raldaDex.Strings[435], raldaDex.Strings[438], raldaDex.Strings[444], raldaDex.Strings[445], raldaDex.Strings[450], raldaDex.Strings[449], raldaDex.Strings[451], raldaDex.Strings[452], raldaDex.Strings[453], raldaDex.Strings[447], raldaDex.Strings[448] };

        /// <summary>
        /// Default aggregation, one of the entries listed in ValueList4.
        /// </summary>
        private string aggregationValue = raldaDex.Strings[444];

        /// <summary>
        /// Plain auto-property without notification; PrepareUIValues writes BEFORE only for that
        /// exact value and AFTER for anything else.
        /// </summary>
        public string Position { get ; set ; } = "AFTER" ;

        /// <summary>
        /// Labels are shown for every Location except "Totals", matching the rule in
        /// PrepareUIValues that only "Totals" skips prefixes.
        /// </summary>
        private void btnbreakVisibility()
        {

            if (Location == "Totals")
            {
                LabelIsVisible = false;
                return;
            }

            LabelIsVisible = true;

        }

        /// <summary>
        /// Default status text. StatusStyle compares Status against it by value, so resetting
        /// Status to it restores the default style.
        /// </summary>
        private static string description = "Add a summary row or summary column to the table";

        #endregion



    }

}
