/*
 * Shows a Blazor page, built by hand through RenderTreeBuilder, where the user sets how a text
 * file or web URL is read into a table: the source path, the parsing format, header and transpose
 * options, a date format and a pause. OnInitialized finds the open popup keyed by the page URI and
 * takes its step lines. After the first render, ParseCommandLines loads those lines into the
 * properties while IsBusy is true, so the setters' side effects stay off. Every button goes
 * through HandleButton by tag, and OK rebuilds the lines from the properties and hands them back
 * to the popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.Function
{
    /// <summary>
    /// The page answers at this relative path. OnInitialized strips the base URI from the current
    /// URI, so the popup key comes from this route.
    /// </summary>
    [Route("/function/functionreadtextfile")]
    public class FunctionReadTextFile : ComponentBase
    {
        /// <summary>
        /// Read only in OnInitialized, which takes the current and base URIs from it to form
        /// pageKey.
        /// </summary>
        [Inject]
        private NavigationManager? nm { get; set; }
        /// <summary>
        /// Starts as the shared description text. HandleButton resets it to that text before each
        /// action, and StatusStyle compares against it to pick the default style.
        /// </summary>
        public string StatusMessage { get; set; } = description;
        /// <summary>
        /// Starts true, so any setter that runs before Initialize finishes skips its change
        /// handler. The spinner also shows on the very first render.
        /// </summary>
        private bool isBusy = true;
        /// <summary>
        /// Holds the popup's step lines until they are parsed. It is then replaced by an empty
        /// list, and after a successful OK by the freshly built lines that become the popup's
        /// ResultLines.
        /// </summary>
        private List<string> commandLines = [];
        private string pageKey;
        /// <summary>
        /// Stays null when no open popup matches pageKey. The Cancel branch checks for that; the
        /// other branches use it directly.
        /// </summary>
        private PopupWindow popup;
        private string Notes { get; set; }
        private int ParsedCount { get; set; }

        /// <summary>
        /// Every sequence number is a fixed constant, so Blazor's diff can match frames between
        /// renders. The Add helpers open a region at their given number, so their own inner
        /// numbering can restart at 0 without clashing with the numbers here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Read Text File</b></div>");
            builder.OpenElement(5, "div");
            // The status colour follows the message, because StatusStyle is chosen from the
            // current StatusMessage.
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            builder.AddContent(7, StatusMessage);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "aewiz-content");
            builder.AddAttribute(10, "style", "grid-template-columns:1fr;grid-template-rows:auto auto auto 1fr;");
            // The spinner is part of the tree only while IsBusy is true. That covers the first
            // render and every HandleButton action.
            if (IsBusy)
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "ae-grid0");
            builder.AddAttribute(14, "style", "grid-row:1;grid-template-columns: auto 1fr auto;");
            builder.AddMarkupContent(15, "<div style=\"grid-column:1;align-self:center;\"><b>File/URL *</b></div>");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "style", "grid-column:2;");
            // Edits go through the FilePath setter. When the page is not busy, a changed path
            // clears the column settings and column breaks.
            AddTextBox(builder, 18, FilePath, value => FilePath = value, () => FilePath, "e.g. file location or web URL");
            builder.CloseElement();
            // HandleButton receives this tag and compares it with its own branch values.
            AddButton(builder, 19, "btn btn-secondary", "grid-column:3;", "ButtonBrowse", "Browse...");
            builder.CloseElement();

            builder.OpenElement(20, "fieldset");
            builder.AddAttribute(21, "style", "grid-row:2;background-color:whitesmoke;");
            builder.AddMarkupContent(22, "<legend><b>Parsing The File</b></legend>");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "ae-grid");
            builder.AddAttribute(25, "style", "grid-template-columns:1fr;");

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "ae-grid0");
            builder.AddAttribute(28, "style", "grid-row:1;grid-template-columns: auto auto 1fr;");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "style", "grid-column:1;align-self:center;");
            // All three radios share the group name FileFormat. Each one receives the current
            // FileFormat as Checked, and a selection goes back through the FileFormat setter and
            // its cascade.
            AddFormatRadio(builder, 31, "DELIMITER", "Split on delimiter");
            builder.CloseElement();
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "style", "grid-column:2;");
            // The dropdown lists Delimiters, and a chosen value goes through the Delimiter setter.
            // That setter can clear CustomDelimiter.
            builder.OpenComponent<SfDropDownList<string, string>>(34);
            builder.AddComponentParameter(35, "DataSource", (IEnumerable<string>)Delimiters);
            builder.AddComponentParameter(36, "PopupHeight", "300px");
            builder.AddComponentParameter(37, "Value", Delimiter);
            builder.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Delimiter = value));
            builder.AddComponentParameter(39, "ValueExpression", (Expression<Func<string>>)(() => Delimiter));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "style", "grid-column:3;");
            // The custom delimiter text is written out only when Delimiter is the custom entry,
            // 747.
            AddTextBox(builder, 42, CustomDelimiter, value => CustomDelimiter = value, () => CustomDelimiter);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "ae-grid0");
            builder.AddAttribute(45, "style", "grid-row:2; grid-column:1;grid-template-columns:auto 1fr;");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "style", "grid-column:1;align-self:center;");
            AddFormatRadio(builder, 48, "JSON", "JSON file - top node:");
            builder.CloseElement();
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "style", "grid-column:2;padding-left:10px;");
            // Any edit here, including clearing the box, switches FileFormat through
            // OnJsonTopNodeChanged when the page is not busy.
            AddTextBox(builder, 51, JsonTopNode, value => JsonTopNode = value, () => JsonTopNode);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "ae-grid0");
            builder.AddAttribute(54, "style", "grid-row:3; grid-column:1;grid-template-columns:auto 1fr;");
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "style", "grid-column:1;align-self:center;");
            AddFormatRadio(builder, 57, "NCSA", "NCSA Common Log Format");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "ae-grid0");
            builder.AddAttribute(60, "style", "grid-row:4; grid-column:1;grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(61, "<div style=\"grid-column:1;align-self:center;\">Date format in file:</div>");
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "style", "grid-column:2;");
            // The FileFormat setter can overwrite this box when one particular format is chosen.
            AddTextBox(builder, 64, DateFormat, value => DateFormat = value, () => DateFormat);
            builder.CloseElement();
            AddButton(builder, 65, "btn btn-secondary", "grid-column:3;", "ButtonDateCodes", "See Codes");
            builder.AddMarkupContent(66, "<div style=\"grid-row:2;grid-column:2;color:forestgreen;\">e.g. Jun 11 2013: MMM dd yyyy</div>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(67, "fieldset");
            builder.AddAttribute(68, "style", "grid-row:3;background-color:whitesmoke;");
            builder.AddMarkupContent(69, "<legend><b>Options</b></legend>");
            builder.OpenElement(70, "div");
            builder.AddAttribute(71, "class", "ae-grid");
            builder.AddAttribute(72, "style", "grid-template-columns: auto 1fr;");
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "style", "grid-row:1; grid-column:1;");
            AddCheckBox(builder, 75, "File does not contains a header row", NoHeaderRow, value => NoHeaderRow = value, () => NoHeaderRow, false);
            builder.CloseElement();
            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "style", "grid-row:2; grid-column:1;");
            // The checkbox is disabled when TransposeEnabled is false, which the FileFormat setter
            // decides.
            AddCheckBox(builder, 78, "Transpose (swap rows and columns)", Transpose, value => Transpose = value, () => Transpose, !TransposeEnabled);
            builder.CloseElement();
            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "class", "ae-grid0");
            builder.AddAttribute(81, "style", "grid-row:3; grid-column:1;grid-template-columns: auto 1fr auto;");
            builder.AddMarkupContent(82, "<div style=\"align-self:center;grid-column:1;\">Pause between successive calls:</div>");
            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "style", "grid-column:2;");
            // The pause is kept as free text. It is not checked as a number here;
            // BuildCommandLines copies it into its line as typed.
            AddTextBox(builder, 85, PauseMilliseconds, value => PauseMilliseconds = value, () => PauseMilliseconds);
            builder.CloseElement();
            builder.AddMarkupContent(86, "<div style=\"align-self:center;grid-column:3;\">milliseconds</div>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(87, "div");
            builder.AddAttribute(88, "class", "aewiz-footer");
            // The tags Help, OK and Cancel are the literal strings that HandleButton compares
            // against.
            AddButton(builder, 89, "btn btn-secondary", null, "Help", "Help");
            AddTextBox(builder, 90, Notes, value => Notes = value, () => Notes, "notes");
            builder.AddMarkupContent(91, "<div style>* required</div>");
            AddButton(builder, 92, "btn btn-success", null, "OK", "OK");
            AddButton(builder, 93, "btn btn-secondary", null, "Cancel", "Cancel");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps an SfTextBox in a region, so the inner numbers 0 to 4 are local to this call.
        /// Placeholder is added only when it is not null, which simply skips number 1. Value,
        /// ValueChanged and ValueExpression form the usual two-way binding set. The setter is
        /// wrapped by EventCallback.Factory with this page as receiver, so the page re-renders
        /// after each change.
        /// </summary>
        private void AddTextBox(RenderTreeBuilder builder, int sequence, string value, Action<string> setValue, Expression<Func<string>> valueExpression, string placeholder = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfTextBox>(0);
            if (placeholder != null)
                builder.AddComponentParameter(1, "Placeholder", placeholder);
            builder.AddComponentParameter(2, "Value", value);
            builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(4, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Binds one SfRadioButton to FileFormat. The button counts as selected when its Value
        /// equals FileFormat, and a selection calls the FileFormat setter.
        /// </summary>
        private void AddFormatRadio(RenderTreeBuilder builder, int sequence, string value, string label)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfRadioButton<string>>(0);
            builder.AddComponentParameter(1, "Name", "FileFormat");
            builder.AddComponentParameter(2, "Value", value);
            builder.AddComponentParameter(3, "Label", label);
            builder.AddComponentParameter(4, "Checked", FileFormat);
            builder.AddComponentParameter(5, "CheckedChanged", EventCallback.Factory.Create<string>(this, selected => FileFormat = selected));
            builder.AddComponentParameter(6, "CheckedExpression", (Expression<Func<string>>)(() => FileFormat));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Like AddTextBox but for a bool checkbox, with an added Disabled flag passed straight to
        /// the component.
        /// </summary>
        private void AddCheckBox(RenderTreeBuilder builder, int sequence, string label, bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression, bool disabled)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfCheckBox<bool>>(0);
            builder.AddComponentParameter(1, "Label", label);
            builder.AddComponentParameter(2, "Disabled", disabled);
            builder.AddComponentParameter(3, "Checked", value);
            builder.AddComponentParameter(4, "CheckedChanged", EventCallback.Factory.Create<bool>(this, setValue));
            builder.AddComponentParameter(5, "CheckedExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits a plain button whose click callback captures tag. The style attribute is left out
        /// when style is null. Because the callback is created with this as receiver, the page
        /// re-renders once the HandleButton task completes.
        /// </summary>
        private void AddButton(RenderTreeBuilder builder, int sequence, string cssClass, string style, string tag, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", cssClass);
            if (style != null)
                builder.AddAttribute(2, "style", style);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleButton(tag)));
            builder.AddContent(4, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The base URI is replaced inside the current URI to form pageKey. If no popup is
        /// registered under that key, popup and commandLines keep their defaults and no lines get
        /// parsed.
        /// </summary>
        protected override void OnInitialized()
        {
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                commandLines = popup.StepLines;
            }

        }

        /// <summary>
        /// Initialize runs only after the first render, so the spinner is already visible. Later
        /// renders return at once.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
                return;
            try
            {
                await Initialize();

            }
            catch (Exception ex)
            {
                // If the popup has an opening pane, a message is posted to it: one text when the
                // scope source has been cancelled, otherwise the exception message. The popup page
                // is then finished.
                if (popup.OpeningPane != null)
                {
                    if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                    else
                        raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + ex?.Message);
                }
                await popup.FinishPage();
            }

        }
        /// <summary>
        /// Parses the pending lines if there are any; with no lines it sets ParsedCount to 0. An
        /// error becomes the status text, which is set only while StatusMessage is not null. The
        /// finally block awaits raldaDex.Ae6k6q7zK unless raldaDex.Ae8xbQZ is set, then clears the
        /// busy flag and re-renders, whether parsing failed or not.
        /// </summary>
        async Task Initialize()
        {
            IsBusy = true;
            try
            {
                if (commandLines != null && commandLines.Count > 0)
                {
                    await ParseCommandLines();
                }
                else
                    ParsedCount = 0;
            }
            catch (Exception ex)
            {
                if (StatusMessage != null)
                    StatusMessage = $"!Exception {ex?.Message}";
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Each non-empty line is tested against a fixed series of case-insensitive prefixes, and
        /// the first match wins. So the order matters if one prefix begins another. The value is
        /// the text after the first '='. For a line "K=a=b" that is "a=b", and with no '=' IndexOf
        /// gives -1, so Substring(0) returns the whole line. The whole pass runs while IsBusy is
        /// true, so FilePath does not clear the column settings being rebuilt and FileFormat does
        /// not touch TransposeEnabled or DateFormat.
        /// </summary>
        async Task ParseCommandLines()
        {
            foreach (var popupSource in commandLines)
            {

                if (!string.IsNullOrEmpty(popupSource))
                {
                    if (popupSource.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                        Notes = popupSource.Substring(popupSource.IndexOf('=') + 1);

                    else if (popupSource.StartsWith(raldaDex.g[6793], StringComparison.OrdinalIgnoreCase))
                    {
                        var path = popupSource.Substring(popupSource.IndexOf('=') + 1);
                        FilePath = path;
                    }

                    else if (popupSource.StartsWith(raldaDex.g[6794], StringComparison.OrdinalIgnoreCase))
                    {
                        // These are two separate ifs, not an else-if chain. A value matching
                        // neither leaves FileFormat unchanged, and a later format or type line
                        // overrides an earlier one.
                        var formatValue = popupSource.Substring(popupSource.IndexOf('=') + 1);
                        if (formatValue == raldaDex.g[585])
                            FileFormat = raldaDex.g[939];
                        if (formatValue == raldaDex.g[825])
                            FileFormat = raldaDex.g[6795];
                    }
                    else if (popupSource.StartsWith(raldaDex.g[6796], StringComparison.OrdinalIgnoreCase))
                    {
                        var topNode = popupSource.Substring(popupSource.IndexOf('=') + 1);
                        JsonTopNode = topNode;
                    }
                    else if (popupSource.StartsWith(raldaDex.g[6797], StringComparison.OrdinalIgnoreCase))
                    {
                        // Uses the same mapping rule as the format line, but sets the two other
                        // FileFormat values.
                        var typeValue = popupSource.Substring(popupSource.IndexOf('=') + 1);
                        if (typeValue == raldaDex.g[746])
                            FileFormat = raldaDex.g[6798];
                        else if (typeValue == raldaDex.g[826])
                            FileFormat = raldaDex.g[6799];
                    }
                    else if (popupSource.StartsWith(raldaDex.g[6800], StringComparison.OrdinalIgnoreCase))
                    {
                        // The value is read as comma-separated integers, for example "25,3,10"
                        // becomes [3, 10, 25] after sorting. Empty parts are skipped, and
                        // Convert.ToInt32 throws on any other non-numeric part.
                        var breakValues = popupSource.Substring(popupSource.IndexOf('=') + 1).Split(',', StringSplitOptions.RemoveEmptyEntries);
                        ColumnBreaks = new List<int>();
                        foreach (string breakValue in breakValues)
                            ColumnBreaks.Add(Convert.ToInt32(breakValue));
                        ColumnBreaks.Sort();
                    }
                    else if (popupSource.StartsWith(raldaDex.g[6693], StringComparison.OrdinalIgnoreCase))
                    {
                        var delimiterValue = popupSource.Substring(popupSource.IndexOf('=') + 1);
                        Delimiter = delimiterValue;
                    }
                    else if (popupSource.StartsWith(raldaDex.g[6801], StringComparison.OrdinalIgnoreCase))
                    {
                        var customValue = popupSource.Substring(popupSource.IndexOf('=') + 1);
                        CustomDelimiter = customValue;
                    }
                    else if (popupSource.StartsWith(raldaDex.g[6244], StringComparison.OrdinalIgnoreCase))
                    {
                        var dateValue = popupSource.Substring(popupSource.IndexOf('=') + 1);
                        DateFormat = dateValue;
                    }
                    else if (popupSource.StartsWith(raldaDex.g[6802], StringComparison.OrdinalIgnoreCase))
                        NoHeaderRow = true;
                    else if (popupSource.StartsWith(raldaDex.g[6803], StringComparison.OrdinalIgnoreCase))
                        Transpose = true;
                    else if (popupSource.StartsWith(raldaDex.g[6804], StringComparison.OrdinalIgnoreCase))
                    {
                        // Example: "3♦width" gives column 3 and text "width". Only the first ♦
                        // splits, so the text may contain more ♦. A column number that does not
                        // parse is skipped, and only the first line for a column is kept.
                        var settingValue = popupSource.Substring(popupSource.IndexOf('=') + 1);
                        if (settingValue.Contains('♦'))
                        {
                            var parsed = Int32.TryParse(settingValue.Substring(0, settingValue.IndexOf('♦')), out int column);
                            var text = settingValue.Substring(settingValue.IndexOf('♦') + 1);
                            if (parsed && (!columnSettings.ContainsKey(column)))
                                columnSettings.Add(column, text);
                        }
                    }
                    else if (popupSource.StartsWith(raldaDex.g[6805], StringComparison.OrdinalIgnoreCase))
                    {
                        var pauseValue = popupSource.Substring(popupSource.IndexOf('=') + 1);
                        PauseMilliseconds = pauseValue;
                    }
                }
            }
            // Parsed lines are dropped by pointing commandLines at a new empty list. A second call
            // would parse nothing, and the popup's own StepLines list is left alone.
            commandLines = new List<string>();
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }
        /// <summary>
        /// Cancel is handled before the busy check, so the page can always be closed, even
        /// mid-action. Every other tag is ignored while busy. On an exception the message becomes
        /// the status text, and the finally block always clears the busy flag and re-renders.
        /// </summary>
        async Task HandleButton(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                if (popup != null)
                    await popup.FinishPage();
                return;
            }
            if (IsBusy)
                return;
            StatusMessage = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // The short delay gives the render with the spinner and reset status time to reach the
            // browser before the action starts.
            await Task.Delay(50);
            try
            {
                // The scope wraps popup.AebQxk, and its own AebQxk is what the file picker
                // receives.
                using (var session = new CancelScope(popup.AebQxk))
                {
                    if (tag.Equals("Help")) // Help
                    {
                        // Opens a help page whose name comes from a raldaDex.g entry, with
                        // raldaDex.Aevjqx appended.
                        string helpPage = raldaDex.g[6813];
                        raldaDex.OpenUrl("https://help.addin.example/function/" + helpPage + raldaDex.Aevjqx);
                    }
                    else if (tag.Equals("OK")) // Main OK
                    {
                        // If validation fails, the page stays open and BuildCommandLines has
                        // already put the reason in StatusMessage.
                        if (BuildCommandLines())
                        {
                            popup.ResultLines = commandLines;
                            await popup.FinishPage();
                        }
                    }
                    else if (tag.Equals(raldaDex.g[6814]))
                    {
                        // The picker is given a single filter, taken from a raldaDex.g entry.
                        List<string> filters = new List<string> { raldaDex.g[182] };
                        // The chosen path goes through the FilePath setter with IsBusy briefly
                        // cleared, so the path-change side effects such as clearing column
                        // settings run as they do for a typed path.
                        string chosenPath = await popup.PickFileToRead(filters, session.AebQxk);
                        IsBusy = false;
                        FilePath = chosenPath;
                        IsBusy = true;
                        // IsBusy is true again here and is cleared only in the finally block.
                        await InvokeAsync(StateHasChanged);
                    }
                    else if (tag.Equals(raldaDex.g[6268]))
                    {
                        var codesPage = raldaDex.g[6269];
                        raldaDex.OpenUrl("https://help.addin.example/function/" + codesPage + raldaDex.Aevjqx);
                    }
                }
            }
            catch (Exception ex)
            {
                if (StatusMessage != null)
                    StatusMessage = $"!Exception {ex?.Message}";
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        internal bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }

        }
        /// <summary>
        /// This is the idle status text. StatusStyle tests for it to choose the default style.
        /// </summary>
        private static string description = "Read the contents of a text file or web URL into a table";
        /// <summary>
        /// Accepts every tag; the busy gate lives in HandleButton.
        /// </summary>
        public bool CanExecute(object tag)
        {
            return true;
        }

        /// <summary>
        /// These are the dropdown items. The default Delimiter, entry 751, is the first item, and
        /// entry 747 is the item that turns on CustomDelimiter in OnDelimiterChanged and
        /// BuildCommandLines.
        /// </summary>
        public ObservableCollection<string> Delimiters { get; set; } = new ObservableCollection<string>() { raldaDex.g[751], raldaDex.g[752], raldaDex.g[750], raldaDex.g[753], raldaDex.g[755], raldaDex.g[747] };
        /// <summary>
        /// The default is the format whose output lines carry Delimiter and, for the custom entry,
        /// CustomDelimiter.
        /// </summary>
        private string fileFormat = raldaDex.g[6798];
        /// <summary>
        /// Filled only from parsed lines and written back only for format entry 6799. A path change
        /// resets it to an empty list.
        /// </summary>
        internal List<int> ColumnBreaks = [];
        /// <summary>
        /// Maps a column number to its setting text. It is restored from lines, written back in
        /// ascending column order, and cleared whenever the path changes while not busy.
        /// </summary>
        private Dictionary<int, string> columnSettings = [];
        private string filePath;
        private string customDelimiter;
        private string jsonTopNode;
        private string dateFormat;
        private bool noHeaderRow;

        /// <summary>
        /// The column data described the previous file, so it is dropped. A path ending in the
        /// suffix from entry 3015 (a case-sensitive test) also selects the format that writes the
        /// top node, and that goes through the FileFormat cascade.
        /// </summary>
        private void OnFilePathChanged()

        {
            columnSettings.Clear();
            ColumnBreaks = new List<int>();
            if (!string.IsNullOrEmpty(FilePath) && FilePath.EndsWith(raldaDex.g[3015]))
                FileFormat = raldaDex.g[939];
        }
        /// <summary>
        /// Editing the top node implies the format that writes it, entry 939.
        /// </summary>
        private void OnJsonTopNodeChanged()
        {
            FileFormat = raldaDex.g[939];
        }
        /// <summary>
        /// Leaving the custom entry empties the custom text box, so old text does not reappear if
        /// the custom entry is picked again.
        /// </summary>
        private void OnDelimiterChanged()
        {

            if (Delimiter != raldaDex.g[747])
                CustomDelimiter = string.Empty;
        }
        #region property defs
        /// <summary>
        /// There are three styles: one for the idle description, one for the waiting text, and one
        /// for anything else, such as exceptions or the missing-path message.
        /// </summary>
        public string StatusStyle
        {
            get
            {
                if (this.StatusMessage == description)
                    return raldaDex.g[4806];
                if (StatusMessage == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                return raldaDex.g[4808];
            }
        }
        /// <summary>
        /// The equality check keeps a repeated value from clearing the column data again. Browse
        /// clears IsBusy around its assignment, so picked paths trigger OnFilePathChanged just as
        /// typed ones do.
        /// </summary>
        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                if (filePath != value)
                {
                    filePath = value;
                    OnPropertyChanged("FilePath");
                    if (!IsBusy) OnFilePathChanged();
                }
            }
        }
        /// <summary>
        /// There is no equality check and no PropertyChanged call, so setting the same value reruns
        /// the cascade. Entries 6798 and 939 enable transposing. Entry 6795 disables it and
        /// overwrites DateFormat with a fixed value. Entry 6799 leaves both unchanged.
        /// </summary>
        public string FileFormat
        {
            get
            {
                return fileFormat;
            }
            set
            {
                fileFormat = value;

                if (!IsBusy)
                {
                    if (value == raldaDex.g[6798])
                    {
                        TransposeEnabled = true;
                    }
                    else if (value == raldaDex.g[939])
                    {
                        TransposeEnabled = true;
                    }
                    else if (value == raldaDex.g[6795])
                    {
                        TransposeEnabled = false;
                        DateFormat = raldaDex.g[6815];
                    }
                }
            }
        }
        /// <summary>
        /// Defaults to the first item in Delimiters.
        /// </summary>
        private string delimiter = raldaDex.g[751];
        public string Delimiter
        {
            get
            {
                return delimiter;
            }
            set
            {
                if (delimiter != value)
                {
                    delimiter = value;
                    OnPropertyChanged("Delimiter");
                    // A null value is still stored, but it skips OnDelimiterChanged, so
                    // CustomDelimiter keeps its text.
                    if ((!IsBusy) && (value != null))
                        OnDelimiterChanged();
                }
            }
        }
        public string CustomDelimiter
        {
            get
            {
                return customDelimiter;
            }
            set
            {
                if (customDelimiter != value)
                {
                    customDelimiter = value;
                    OnPropertyChanged("CustomDelimiter");
                }
            }
        }
        public string JsonTopNode
        {
            get
            {
                return jsonTopNode;
            }
            set
            {
                if (jsonTopNode != value)
                {
                    jsonTopNode = value;
                    OnPropertyChanged("JsonTopNode");
                    if (!IsBusy) OnJsonTopNodeChanged();
                }
            }
        }
        /// <summary>
        /// Unlike the other setters, this one raises no PropertyChanged.
        /// </summary>
        public string DateFormat
        {
            get
            {
                return dateFormat;
            }
            set
            {
                if (dateFormat != value)
                {
                    dateFormat = value;
                }
            }
        }
        public bool NoHeaderRow
        {
            get
            {
                return noHeaderRow;
            }
            set
            {
                if (noHeaderRow != value)
                {
                    noHeaderRow = value;
                    OnPropertyChanged("NoHeaderRow");
                }
            }
        }
        /// <summary>
        /// Starts true, which matches the default format's effect in the FileFormat setter.
        /// </summary>
        private bool transposeEnabled = true;
        public bool TransposeEnabled
        {
            get
            {
                return transposeEnabled;
            }
            set
            {
                if (transposeEnabled != value)
                {
                    transposeEnabled = value;
                    OnPropertyChanged("TransposeEnabled");
                }
            }
        }
        private bool transpose;
        public bool Transpose
        {
            get
            {
                return transpose;
            }
            set
            {
                if (transpose != value)
                {
                    transpose = value;
                    OnPropertyChanged("Transpose");
                }
            }
        }
        private string pauseMilliseconds;
        public string PauseMilliseconds
        {
            get
            {
                return pauseMilliseconds;
            }
            set
            {
                if (pauseMilliseconds != value)
                {
                    pauseMilliseconds = value;
                    OnPropertyChanged("PauseMilliseconds");
                }
            }
        }
        #endregion

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name when it is omitted. Each call in this class passes an
        /// explicit name.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (name != null)
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Builds the lines in a fixed order: the FUNCTION header line, with a Notes line after it
        /// when Notes is set; the path; the format marker and its settings; the header and
        /// transpose flags; the date format; column settings; the pause; and the end marker. It
        /// returns false with a status message when the path is empty. commandLines is replaced
        /// only on success.
        /// </summary>
        bool BuildCommandLines()
        {
            var lines = new List<string>();
            if (!string.IsNullOrEmpty(Notes))
            {
                lines.Add($"FUNCTION {raldaDex.g[6806]}{Notes}");
                lines.Add($"{raldaDex.g[4872]}{Notes}");
            }
            else
                lines.Add($"FUNCTION {raldaDex.g[555]}");
            // The header lines already added are simply thrown away when validation fails here.
            if (string.IsNullOrEmpty(FilePath))
            {
                StatusMessage = raldaDex.g[6807];
                return false;
            }
            lines.Add($"{raldaDex.g[6793]}{FilePath}");
            if (FileFormat == raldaDex.g[6798])
            {
                lines.Add(raldaDex.g[6808]);
                lines.Add($"{raldaDex.g[6693]}{Delimiter}");
                // The custom delimiter line is written only when the custom entry is selected, so
                // custom text left behind is ignored otherwise.
                if (Delimiter == raldaDex.g[747])
                    lines.Add($"{raldaDex.g[6801]}{CustomDelimiter}");
            }
            else if (FileFormat == raldaDex.g[939])
            {
                lines.Add(raldaDex.g[6809]);
                lines.Add($"{raldaDex.g[6796]}{JsonTopNode}");
            }
            else if (FileFormat == raldaDex.g[6795])
            {
                lines.Add(raldaDex.g[6810]);
            }
            else if (FileFormat == raldaDex.g[6799])
            {
                lines.Add(raldaDex.g[6811]);
                // Breaks are joined with commas, so [3, 10, 25] gives "3,10,25". An empty list
                // leaves the prefix with nothing after it.
                var breaks = new StringBuilder();
                foreach (var columnBreak in ColumnBreaks)
                {
                    if (breaks.Length > 0)
                        breaks.Append(',');
                    breaks.Append(columnBreak.ToString());
                }
                lines.Add($"{raldaDex.g[6800]}{breaks.ToString()}");
            }
            if (NoHeaderRow)
                lines.Add(raldaDex.g[6802]);
            if (Transpose)
                lines.Add(raldaDex.g[6803]);

            // This line is always written. A null DateFormat interpolates as empty text.
            lines.Add($"{raldaDex.g[6244]}{DateFormat}");
            if (columnSettings.Count > 0)
            {
                // Keys are sorted so the output order does not depend on dictionary order. Keys
                // {7, 2} produce the line for column 2 first, then column 7.
                var columns = new List<int>();
                foreach (var key in columnSettings.Keys)
                    columns.Add(key);
                columns.Sort();
                foreach (var column in columns)
                    lines.Add($"{raldaDex.g[6804]}{column.ToString()}♦{columnSettings[column]}");
            }
            // The pause line is left out when the box is empty; otherwise the raw text is passed
            // on.
            if (!string.IsNullOrEmpty(PauseMilliseconds))
                lines.Add($"{raldaDex.g[6805]}{PauseMilliseconds}");

            lines.Add(raldaDex.g[6812]); // END
            // This list becomes popup.ResultLines in the OK branch of HandleButton.
            commandLines = lines;

            return true;
        }
    }
}
