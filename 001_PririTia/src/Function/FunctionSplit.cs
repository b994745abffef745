/*
 * Defines a Blazor dialog for a Split step: the user picks a column, a split method and options,
 * and the choices are turned into a list of text argument lines. On creation the component finds
 * its PopupWindow in raldaDex.OpenPopups, keyed by the page URI. After the first render,
 * Initialize fills Columns from the opening pane's current table. It then restores any saved
 * argument lines through LoadArguments, or sets defaults. OK runs BuildArguments, which checks the
 * selections and rebuilds the lines into PopupWindow.ResultLines before finishing the page. Cancel
 * finishes the page without setting results.
 */
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Text;
using System.Text.Json.Nodes;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.Function
{
    /// <summary>
    /// The page is reached through this route, and OnInitialized uses the URL relative to the base
    /// URI to find the popup entry that owns this dialog.
    /// </summary>
    [Route("/function/functionsplit")]
    public class FunctionSplit : ComponentBase
    {    
        /// <summary>
        /// Serves as the idle status text. StatusStyle compares Status against it to choose the
        /// normal style, and each button action resets Status to it.
        /// </summary>
        static string description = "Split a column apart into multiple rows or columns";

        /// <summary>
        /// This key into raldaDex.OpenPopups is derived from the navigation URI in OnInitialized.
        /// </summary>
        string id;
        /// <summary>
        /// Stays null when no open popup matches id. Every later step reads OpeningPane, StepLines,
        /// ResultLines or FinishPage from it.
        /// </summary>
        PopupWindow popupWindow;
        /// <summary>
        /// Holds the saved step lines until LoadArguments consumes and clears them. After a
        /// successful BuildArguments it holds the freshly built lines handed to ResultLines.
        /// </summary>
        List<string> arguments = [];

        [Inject]
        private NavigationManager nm { get; set; }

        #region Properties

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        internal bool IsBusy { get => isBusy; set { isBusy = value; OnPropertyChanged(nameof(IsBusy)); } }
        /// <summary>
        /// Starts true so the spinner appears on the first render, before Initialize has loaded
        /// anything.
        /// </summary>
        bool isBusy = true;

        /// <summary>
        /// BuildArguments reads this only when SplitType equals raldaDex.g[6799]. An empty list
        /// fails validation, and otherwise the values are joined with commas.
        /// </summary>
        internal List<int> removedColumnIndices = [];

        private string Notes { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a name is available. Rendering does not depend on this
        /// event, because re-renders come from StateHasChanged and from EventCallbacks created with
        /// this component as receiver.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Builds the dialog by hand with fixed sequence numbers, which Blazor's diffing expects to
        /// stay constant for each source position. The helpers AddCheckBox and AddRadioButton
        /// consume a range of numbers starting at the one passed in, so gaps are left after each
        /// call. For example, AddCheckBox at 29 uses 29 to 33, and the next item starts at 35.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Split</b></div>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            // Status is rendered as plain text. The style string chosen by StatusStyle is appended
            // to the container's inline style.
            builder.AddContent(7, Status);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            builder.AddAttribute(11, "style", "grid-template-columns:1fr;grid-template-rows:auto auto auto auto auto auto 1fr;");
            // The spinner is added alongside the form rather than replacing it, so the controls
            // stay visible while busy.
            if (IsBusy)
            {
                builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "ae-grid0");
            builder.AddAttribute(15, "style", "grid-template-columns:1fr;");
            builder.OpenComponent<SfTab>(16);
            builder.AddComponentParameter(17, "SelectedItem", SelectedTab);
            // Because the callback is created with this component as receiver, Blazor re-renders
            // after SelectedTab changes. That re-render is what shows or hides the URL option
            // further down.
            builder.AddComponentParameter(18, "SelectedItemChanged", EventCallback.Factory.Create<int>(this, value => SelectedTab = value));
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(tabs =>
            {
                tabs.OpenComponent<TabItems>(20);
                tabs.AddAttribute(21, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<TabItem>(22);
                    items.AddAttribute(23, "ChildContent", (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabHeader>(24);
                        header.AddComponentParameter(25, "Text", "Split into Columns");
                        header.CloseComponent();
                    }));
                    items.AddAttribute(26, "ContentTemplate", (RenderFragment)(content =>
                    {
                        content.OpenElement(27, "div");
                        content.AddAttribute(28, "class", "ae-grid");
                        // Tab 0 ("Split into Columns") exposes only RemoveSourceColumn.
                        // BuildArguments writes that flag only while tab 0 is selected.
                        AddCheckBox(content, 29, "Remove original column", RemoveSourceColumn, value => RemoveSourceColumn = value, () => RemoveSourceColumn);
                        content.CloseElement();
                    }));
                    items.CloseComponent();

                    items.OpenComponent<TabItem>(35);
                    items.AddAttribute(36, "ChildContent", (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabHeader>(37);
                        header.AddComponentParameter(38, "Text", "Split into Rows");
                        header.CloseComponent();
                    }));
                    items.AddAttribute(39, "ContentTemplate", (RenderFragment)(content =>
                    {
                        content.OpenElement(40, "div");
                        content.AddAttribute(41, "class", "ae-grid");
                        // Tab 1 ("Split into Rows") exposes IgnoreDuplicates, which BuildArguments
                        // writes only while tab 1 is selected.
                        AddCheckBox(content, 42, "Ignore duplicates", IgnoreDuplicates, value => IgnoreDuplicates = value, () => IgnoreDuplicates);
                        content.CloseElement();
                    }));
                    items.CloseComponent();
                }));
                tabs.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "ae-grid0");
            builder.AddAttribute(50, "style", "grid-row:2; grid-column:1;grid-template-columns: auto 1fr; grid-template-rows: auto;");
            builder.AddMarkupContent(51, "<div style=\"align-self:center;\"><b>Select Column</b></div>");
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "style", "grid-column:2;");
            // Toggling this checkbox runs the ColumnByName setter, which reloads Columns in the
            // other format and clears SelectedColumn.
            AddCheckBox(builder, 54, "By Name", ColumnByName, value => ColumnByName = value, () => ColumnByName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "style", "grid-row:3; grid-column:1;");
            builder.OpenComponent<SfListBox<string, string>>(62);
            // Columns holds either bare header names or position-plus-header entries, depending on
            // ColumnByName. SelectedColumn must match one of these strings to appear selected.
            builder.AddComponentParameter(63, "DataSource", Columns);
            builder.AddComponentParameter(64, "Height", "250px");
            builder.AddComponentParameter(65, "Value", SelectedColumn);
            builder.AddComponentParameter(66, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedColumn = value));
            builder.AddComponentParameter(67, "ValueExpression", (Expression<Func<string>>)(() => SelectedColumn));
            builder.AddAttribute(68, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<ListBoxSelectionSettings>(69);
                settings.AddComponentParameter(70, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(72, "fieldset");
            builder.AddAttribute(73, "style", "grid-row:4;background-color:whitesmoke;");
            builder.AddMarkupContent(74, "<legend><b>Split On</b></legend>");
            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "ae-grid");
            builder.AddAttribute(77, "style", "grid-template-columns: auto auto 1fr;");

            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "style", "grid-column:1;align-self:center;");
            // All radio buttons share the group name "SplitType" and write their Value string into
            // SplitType when checked.
            AddRadioButton(builder, 80, "DELIMITER", "Delimiter");
            builder.CloseElement();

            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(90);
            builder.AddComponentParameter(91, "DataSource", Delimiters);
            builder.AddComponentParameter(92, "PopupHeight", "300px");
            builder.AddComponentParameter(93, "Value", DelimiterType);
            builder.AddComponentParameter(94, "ValueChanged", EventCallback.Factory.Create<string>(this, value => DelimiterType = value));
            builder.AddComponentParameter(95, "ValueExpression", (Expression<Func<string>>)(() => DelimiterType));
            builder.CloseComponent();
            builder.CloseElement();

            // The free-text delimiter box is rendered only when DelimiterType is the literal
            // "Other:". Its Enabled state comes separately from OtherDelimiterEnabled.
            if (DelimiterType == "Other:")
            {
                builder.OpenElement(96, "div");
                builder.AddAttribute(97, "style", "grid-column:3;align-self:center;");
                builder.OpenComponent<SfTextBox>(98);
                builder.AddComponentParameter(99, "Enabled", OtherDelimiterEnabled);
                builder.AddComponentParameter(100, "Value", OtherDelimiter);
                builder.AddComponentParameter(101, "ValueChanged", EventCallback.Factory.Create<string>(this, value => OtherDelimiter = value));
                builder.AddComponentParameter(102, "ValueExpression", (Expression<Func<string>>)(() => OtherDelimiter));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(103, "div");
            builder.AddAttribute(104, "style", "grid-row:2; grid-column:1/span 3;");
            AddRadioButton(builder, 105, "SMARTNAME", "Smart name (Salutation/First Name/Middle Name/Last Name/Suffix)");
            builder.CloseElement();

            // The URL option is offered only on the columns tab. Switching to the rows tab hides
            // it, but it does not reset SplitType.
            if (SelectedTab == 0)
            {
                builder.OpenElement(112, "div");
                builder.AddAttribute(113, "style", "grid-row:3; grid-column:1/span 3;");
                AddRadioButton(builder, 114, "URL", "URL (Protocol/Domain/PagePath/QueryString/Anchor/PathLevel1...5)");
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(122, "div");
            builder.AddAttribute(123, "class", "aewiz-footer");

            builder.OpenElement(124, "button");
            builder.AddAttribute(125, "class", "btn btn-secondary");
            // Each footer button passes its label as the tag, and OnButtonClick dispatches on that
            // tag string.
            builder.AddAttribute(126, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Help")));
            builder.AddContent(127, "Help");
            builder.CloseElement();

            builder.OpenComponent<SfTextBox>(129);
            builder.AddComponentParameter(130, "Placeholder", "notes");
            builder.AddComponentParameter(131, "Value", Notes);
            builder.AddComponentParameter(132, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(133, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();

            // This markup is static text; nothing in the component marks which fields are
            // required.
            builder.AddMarkupContent(135, "<div style>* required</div>");

            builder.OpenElement(136, "button");
            builder.AddAttribute(137, "class", "btn btn-success");
            builder.AddAttribute(138, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("OK")));
            builder.AddContent(139, "OK");
            builder.CloseElement();

            builder.OpenElement(141, "button");
            builder.AddAttribute(142, "class", "btn btn-secondary");
            builder.AddAttribute(143, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Cancel")));
            builder.AddContent(144, "Cancel");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds a two-way-bound SfCheckBox using sequence numbers sequence through sequence+4.
        /// Callers must leave at least five numbers free before their next item. The changed action
        /// runs through an EventCallback tied to this component, so the component re-renders after
        /// the value is set.
        /// </summary>
        void AddCheckBox(RenderTreeBuilder builder, int sequence, string label, bool value, Action<bool> changed, Expression<Func<bool>> expression)
        {
            builder.OpenComponent<SfCheckBox<bool>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Checked", value);
            builder.AddComponentParameter(sequence + 3, "CheckedChanged", EventCallback.Factory.Create<bool>(this, changed));
            builder.AddComponentParameter(sequence + 4, "CheckedExpression", expression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds one radio button of the "SplitType" group using sequence numbers sequence through
        /// sequence+6. Every button receives the current SplitType as Checked, so the one whose
        /// Value matches it appears selected.
        /// </summary>
        void AddRadioButton(RenderTreeBuilder builder, int sequence, string value, string label)
        {
            builder.OpenComponent<SfRadioButton<string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Name", "SplitType");
            builder.AddComponentParameter(sequence + 2, "Value", value);
            builder.AddComponentParameter(sequence + 3, "Label", label);
            builder.AddComponentParameter(sequence + 4, "Checked", SplitType);
            builder.AddComponentParameter(sequence + 5, "CheckedChanged", EventCallback.Factory.Create<string>(this, selected => SplitType = selected));
            builder.AddComponentParameter(sequence + 6, "CheckedExpression", (Expression<Func<string>>)(() => SplitType));
            builder.CloseComponent();
        }

        #endregion

        /// <summary>
        /// Runs before the first render. It locates the owning popup so that arguments holds the
        /// saved step lines before Initialize reads them.
        /// </summary>
        protected override void OnInitialized()
        {
            // The base URI is replaced by raldaDex.g[59], and the result is the key used for
            // raldaDex.OpenPopups.
            id = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(id))
            {
                popupWindow = raldaDex.OpenPopups[id];
                arguments = popupWindow.StepLines;
            }
        }
        /// <summary>
        /// The loading work is deferred until after the first render so the busy spinner is already
        /// on screen. Later renders return immediately, so Initialize runs once per component
        /// instance.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
            {
                return;
            }
            try
            {
                await Initialize();

            }
            catch (Exception ex)
            {
                // A cancellation requested on raldaDex.Ae5vj1jK.ScopeSource is reported with a
                // fixed message. Any other exception is reported with its message, and in both
                // cases the popup page is finished.
                if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                }
                else
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + ex.Message);
                }
                await popupWindow.FinishPage();
            }

        }

        /// <summary>
        /// The order matters: LoadColumns must fill Columns before LoadArguments, because
        /// LoadArguments matches saved column references against that list. Exceptions inside the
        /// try only set Status, and the finally block always clears IsBusy and re-renders.
        /// </summary>
        async Task Initialize()
        {
            IsBusy = true;

            try
            {
                LoadColumns();

                // A non-empty saved list means an existing step is being edited, so its lines
                // restore the selections. Otherwise SplitType and SelectedTab receive their
                // default values.
                if (arguments != null && arguments.Count > 0)
                {
                    await LoadArguments();
                }
                else
                {
                    // Defaults!!!!
                    SplitType = raldaDex.g[6798];
                    SelectedTab = 0;
                }
            }
            catch (Exception ex)
            {
                if (Status != null)
                {
                    Status = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // While raldaDex.Ae8xbQZ is false, the method waits on raldaDex.Ae6k6q7zK before
                // leaving the busy state. The same wait appears in OnButtonClick and
                // LoadArguments.
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }

        #region Event Handlers
        
        /// <summary>
        /// Cancel is checked before the busy guard, so it can close the dialog even while loading
        /// or working. The busy guard drops Help and OK clicks made while another action is
        /// running.
        /// </summary>
        private async Task OnButtonClick(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                await popupWindow.FinishPage();
                return;
            }
            if (IsBusy)
            {
                return;
            }

            Status = description;
            IsBusy = true;
            // The busy state and status are pushed to the screen and given a short delay before
            // the work starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50); // Allow DOM update.

            try
            {
                // The CancelScope is built from popupWindow.AebQxk and disposed when the try block
                // exits, including on the early return after a failed validation.
                using var myRequest = new CancelScope(popupWindow.AebQxk);
                string command = tag as string;
                if (command.Equals("Help"))
                {
                    string target = raldaDex.g[6936];
                    raldaDex.OpenUrl("https://help.priritia.com/function/" + target + raldaDex.Aevjqx);
                }
                else if (command.Equals("OK"))
                {
                    // When validation fails, BuildArguments has already put the reason into Status
                    // and left arguments unchanged. The return still runs the finally block, which
                    // clears IsBusy so the user can correct the input.
                    if (!BuildArguments())
                    {
                        return;
                    }

                    // The built lines are handed to the popup as results before the page is
                    // finished.
                    popupWindow.ResultLines = arguments;
                    await popupWindow.FinishPage();
                }
            }
            catch (Exception ex)
            {
                if (Status != null)
                {
                    Status = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Returns true for every tag; button enabling is not driven by this method.
        /// </summary>
        public bool CanExecute(object tag)
        {
            return true;
        }
        #endregion


        #region Helper Methods

        /// <summary>
        /// Validates the selections and assembles the step lines in a fixed order. The order is:
        /// the FUNCTION header (with Notes when present), the split-type lines, the tab lines, the
        /// by-position marker, the column reference, and the closing raldaDex.g[6935] line. It
        /// returns false with a message in Status when no column is selected, when an "other"
        /// delimiter is empty, or when the index split has no indices. The field arguments is
        /// replaced only on success.
        /// </summary>
        bool BuildArguments()
        {
            Status = description;

            if (SelectedColumn == null)
            {
                Status = raldaDex.g[6929]; return false;
            }

            List<string> updatedArgumenst = [];

            // A non-empty Notes value is written twice: once after the FUNCTION header and once as
            // a raldaDex.g[4872] line. LoadArguments restores Notes from the latter.
            if (!string.IsNullOrEmpty(Notes))
            {
                updatedArgumenst.Add("FUNCTION " + raldaDex.g[6930] + Notes);
                updatedArgumenst.Add(raldaDex.g[4872] + Notes);
            }
            else
            {
                updatedArgumenst.Add("FUNCTION " + raldaDex.g[562]);
            }

            if (SplitType == raldaDex.g[6798])
            {
                updatedArgumenst.Add(raldaDex.g[6808]);
                updatedArgumenst.Add(raldaDex.g[6693] + DelimiterType);

                // Only the "other" delimiter choice, raldaDex.g[747], needs the free text. An
                // empty OtherDelimiter stops the build here, after two lines have already been
                // added to the local list, which is then discarded.
                if (DelimiterType == raldaDex.g[747])
                {
                    if (string.IsNullOrEmpty(OtherDelimiter)) { Status = raldaDex.g[6931]; return false; }
                    updatedArgumenst.Add(raldaDex.g[6801] + OtherDelimiter);
                }
            }
            else if (SplitType == raldaDex.g[6799])
            {
                updatedArgumenst.Add(raldaDex.g[6811]);
                if (removedColumnIndices.Count == 0)
                {
                    Status = raldaDex.g[6932]; return false;
                }

                // The indices are joined with commas and no trailing separator. For example, [2,
                // 5, 7] becomes "2,5,7".
                StringBuilder indices = new StringBuilder();
                foreach (int index in removedColumnIndices)
                {
                    if (indices.Length > 0)
                    {
                        indices.Append(',');
                    }
                    indices.Append(index.ToString());
                }
                updatedArgumenst.Add(raldaDex.g[6800] + indices.ToString());
            }
            else if (SplitType == raldaDex.g[6928])
            {
                updatedArgumenst.Add(raldaDex.g[6933]);
            }
            else if (SplitType == raldaDex.g[2978])
            {
                updatedArgumenst.Add(raldaDex.g[6934]);
            }

            if (SelectedTab == 0)
            {
                if (RemoveSourceColumn)
                {
                    updatedArgumenst.Add(raldaDex.g[6691]);
                }
            }
            else if (SelectedTab == 1)
            {
                updatedArgumenst.Add(raldaDex.g[6927]);
                if (IgnoreDuplicates)
                {
                    updatedArgumenst.Add(raldaDex.g[6926]);
                }
            }

            // The by-position marker must come before the column reference. LoadArguments switches
            // ColumnByName (and so reloads Columns) when it meets this marker, and only then
            // resolves the column line against the reloaded list.
            if (ColumnByName == false)
            {
                updatedArgumenst.Add(raldaDex.g[6377]);
            }

            if (!ColumnByName)
            {
                // In by-position mode, entries look like "X (Header)", so taking the text before
                // the first space keeps only the position part. For example, "X (City)" yields
                // "X".
                updatedArgumenst.Add(raldaDex.g[6313] + SelectedColumn.Split(' ')[0]);
            }
            else
            {
                updatedArgumenst.Add(raldaDex.g[6314] + SelectedColumn);
            }

            updatedArgumenst.Add(raldaDex.g[6935]);
            arguments = updatedArgumenst;
            return true;
        }

        /// <summary>
        /// Applies saved step lines to the properties and then clears arguments. Setting
        /// ColumnByName to true first reloads Columns by name when it was false, which also clears
        /// SelectedColumn. Each line's value is the text after its first '='. A line with no '='
        /// gives IndexOf -1, so the whole line is taken. The resolved column is assigned only after
        /// the loop, so it refers to the Columns list left by the last ColumnByName change.
        /// </summary>
        async Task LoadArguments()
        {
            ColumnByName = true;

            string? selectedColumnName = null;
            foreach (string argument in arguments)
            {
                if (string.IsNullOrEmpty(argument))
                {
                    continue;
                }

                if (argument.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                {
                    Notes = argument[(argument.IndexOf('=') + 1)..];
                }
                else if (argument.StartsWith(raldaDex.g[6691], StringComparison.OrdinalIgnoreCase))
                {
                    RemoveSourceColumn = true;
                }
                else if (argument.StartsWith(raldaDex.g[6926], StringComparison.OrdinalIgnoreCase))
                {
                    IgnoreDuplicates = true;
                }
                else if (argument.StartsWith(raldaDex.g[6927], StringComparison.OrdinalIgnoreCase))
                {
                    SelectedTab = 1;
                }
                else if (argument.StartsWith(raldaDex.g[6797], StringComparison.OrdinalIgnoreCase))
                {
                    string splitType = argument.Substring(argument.IndexOf('=') + 1);
                    // Only three saved split-type values are recognised. Any other value leaves
                    // SplitType as it was.
                    if (splitType == raldaDex.g[746])
                    {
                        SplitType = raldaDex.g[6798];
                    }
                    else if (splitType == raldaDex.g[901])
                    {
                        SplitType = raldaDex.g[6928];
                    }
                    else if (splitType == raldaDex.g[902])
                    {
                        SplitType = raldaDex.g[2978];
                    }
                }
                else if (argument.StartsWith(raldaDex.g[6693], StringComparison.OrdinalIgnoreCase))
                {
                    string delimiter = argument[(argument.IndexOf('=') + 1)..];
                    DelimiterType = delimiter;
                }
                else if (argument.StartsWith(raldaDex.g[6801], StringComparison.OrdinalIgnoreCase))
                {
                    string delimiter = argument[(argument.IndexOf('=') + 1)..];
                    OtherDelimiter = delimiter;
                }
                else if (argument.StartsWith(raldaDex.g[6377], StringComparison.OrdinalIgnoreCase))
                {
                    ColumnByName = false;
                }
                else if (argument.StartsWith(raldaDex.g[6314], StringComparison.OrdinalIgnoreCase))
                {
                    string column = argument.Substring(argument.IndexOf('=') + 1);


                    bool found = false;
                    // An exact name match selects that existing entry. An unknown name is appended
                    // to Columns so the saved choice still appears and can stay selected.
                    foreach (string existingColumn in Columns)
                    {
                        if (existingColumn.Equals(column))
                        {
                            found = true;
                            selectedColumnName = column;
                            break;
                        }
                    }
                    if (!found)
                    {
                        Columns.Add(column);
                        selectedColumnName = column;
                    }
                }
                else if (argument.StartsWith(raldaDex.g[6313], StringComparison.OrdinalIgnoreCase))
                {
                    string column = argument.Substring(argument.IndexOf('=') + 1);
                    bool found = false;
                    foreach (string existingColumn in Columns)
                    {
                        // Matching on the position followed by a space keeps a short position from
                        // matching the start of a longer one. For example, "X" matches "X (City)"
                        // but not "XY (City)". An unmatched position is added as "X (~)", the same
                        // form LoadColumns uses for an empty header.
                        if (existingColumn.StartsWith(column + " "))
                        {
                            found = true;
                            selectedColumnName = existingColumn;
                            break;
                        }
                    }
                    if (!found)
                    {
                        string col = column + " (~)";
                        Columns.Add(col);
                        selectedColumnName = col;
                    }
                }
            }
            SelectedColumn = selectedColumnName;

            // The saved lines are dropped once applied, so on OK BuildArguments rebuilds the list
            // from the current selections.
            arguments = [];
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
        }

        /// <summary>
        /// Rebuilds Columns from the "ᴁ Current Table" entry of the opening pane, in the key order
        /// of its ColumnNames. SelectedColumn is cleared, so callers must reselect after any
        /// reload. An empty or missing header becomes "~". In by-name mode only the header is
        /// listed. Otherwise the entry is IndexToLetters(index) followed by the header in
        /// parentheses, which is the form BuildArguments splits on its first space.
        /// </summary>
        private void LoadColumns()
        {
            aeTable table = popupWindow.OpeningPane.NamedTables["ᴁ Current Table"];
            Columns.Clear();
            SelectedColumn = null;

            var columns = table.ColumnNames;
            foreach (int index in columns.Keys)
            {
                columns.TryGetValue(index, out string? headerName);
                if(string.IsNullOrEmpty(headerName))
                {
                    headerName = "~";
                }

                string _forColumnNameCase = (raldaDex.IndexToLetters(index) + " (" + headerName + ")");
                if (ColumnByName == true)
                {
                    Columns.Add(headerName);
                }
                else
                {
                    Columns.Add(_forColumnNameCase);
                }
            }
        }

        /// <summary>
        /// Sets OtherDelimiterEnabled to true only when DelimiterType equals raldaDex.g[747], and
        /// to false otherwise. DelimiterType's setter calls it whenever a non-null value changes.
        /// </summary>
        private void UpdateOtherDelimiterEnabled()
        {
            if (DelimiterType == raldaDex.g[747])
            {
                OtherDelimiterEnabled = true;
            }
            else
            {
                OtherDelimiterEnabled = false;
            }   
        }

        #endregion

        #region Bindable properties
        
        
        /// <summary>
        /// Three styles are possible: raldaDex.g[4806] for the idle description, raldaDex.g[4807]
        /// for the exact waiting text, and raldaDex.g[4808] for anything else, including validation
        /// and exception messages.
        /// </summary>
        public string StatusStyle => (Status == description ? raldaDex.g[4806]
                                : (Status == "...WAITING FOR MAIN WINDOW ACTION..." ? raldaDex.g[4807]
                                                                                 : raldaDex.g[4808]));
        
        public string Status { get; set; } = description;

        /// <summary>
        /// Assigning either raldaDex.g[6928] or raldaDex.g[2978] switches the dialog back to the
        /// columns tab (SelectedTab 0). Assigning the current value does nothing.
        /// </summary>
        public string SplitType
        {
            get => splitType;
            set
            {
                if (splitType != value)
                {
                    splitType = value;
                    if(value == raldaDex.g[6928])
                    {
                        SelectedTab = 0;
                    }
                    if (value == raldaDex.g[2978])
                    {
                        SelectedTab = 0;
                    }
                }
            }
        }
        private string splitType = raldaDex.g[6798];

        /// <summary>
        /// Entries are listed in display order. The first entry, raldaDex.g[751], is also
        /// DelimiterType's initial value.
        /// </summary>
        public ObservableCollection<string> Delimiters { get; set; } =
        [
            raldaDex.g[751],
            raldaDex.g[750],
            raldaDex.g[752],
            raldaDex.g[753],
            raldaDex.g[755],
            raldaDex.g[747],
        ];

       

        /// <summary>
        /// A change to a non-null value also updates OtherDelimiterEnabled. A change to null keeps
        /// the previous enabled state.
        /// </summary>
        public string DelimiterType
        {
            get => delimiterType;
            set
            {
                if (delimiterType != value)
                {
                    delimiterType = value;
                    OnPropertyChanged(nameof(DelimiterType));
                    if (value != null)
                    {
                        UpdateOtherDelimiterEnabled();
                    }
                }
            }
        }       
        private string delimiterType = raldaDex.g[751];

        /// <summary>
        /// Mirrors whether the "other" delimiter is chosen. It is kept up to date only through
        /// UpdateOtherDelimiterEnabled.
        /// </summary>
        public bool OtherDelimiterEnabled
        {
            get => automaticallyGetted;
            set
            {
                if (automaticallyGetted != value)
                {
                    automaticallyGetted = value;
                    OnPropertyChanged(nameof(OtherDelimiterEnabled));
                }
            }
        }
        bool automaticallyGetted = false;

        public string OtherDelimiter
        {
            get => delimiterText;
            set
            {
                if (delimiterText != value)
                {
                    delimiterText = value;
                    OnPropertyChanged(nameof(OtherDelimiter));
                }
            }
        }
        string? delimiterText = null;

      

        /// <summary>
        /// The value 0 stands for the columns tab and 1 for the rows tab. BuildArguments writes
        /// different option lines for each, and LoadArguments sets 1 when it finds the
        /// raldaDex.g[6927] line.
        /// </summary>
        private int SelectedTab { get; set; } = 0;

        public bool RemoveSourceColumn
        {
            get => removeSrcColumn;
            set
            {
                if (removeSrcColumn != value)
                {
                    removeSrcColumn = value;
                    OnPropertyChanged(nameof(RemoveSourceColumn));
                }
            }
        }
        bool removeSrcColumn = false;

        public bool IgnoreDuplicates
        {
            get => ignoreDuplicates;
            set
            {
                if (ignoreDuplicates != value)
                {
                    ignoreDuplicates = value;
                    OnPropertyChanged(nameof(IgnoreDuplicates));
                }
            }
        }
        bool ignoreDuplicates = false;

        /// <summary>
        /// A change reloads Columns in the matching format and clears SelectedColumn. The reload
        /// reads popupWindow, so it can only run once OnInitialized has found the popup.
        /// </summary>
        public bool ColumnByName
        {
            get => columnByName;
            set
            {
                if (columnByName != value)
                {
                    columnByName = value;
                    OnPropertyChanged(nameof(ColumnByName));
                    LoadColumns();
                }
            }
        }
        private bool columnByName = true;

        /// <summary>
        /// Holds the display string from Columns. In by-position mode, BuildArguments writes only
        /// the part before its first space.
        /// </summary>
        public string SelectedColumn
        {
            get => columnName;
            set
            {
                if (columnName != value)
                {
                    columnName = value;
                    OnPropertyChanged(nameof(SelectedColumn));
                }
            }
        }
        string columnName;

        public ObservableCollection<string> Columns { get; set; } = [];

        public ObservableCollection<string> Options { get; set; } = [];

        #endregion
    }
}
