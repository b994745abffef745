/*
 * Renders, by hand through a RenderTreeBuilder, a Blazor page for setting up a find-and-replace
 * step over chosen table columns, and turns those settings into text lines handed back to a popup
 * window. On startup the popup is looked up from the page URI, and any lines it already holds are
 * parsed back into the search text, replace text, mode, case option, notes and column selection.
 * Column choices come from the current table and are listed either by name or by letter, and
 * switching between the two rebuilds the list. OK checks the form, writes the settings back as
 * lines in the order the parser reads them, and closes the popup. Cancel closes it without writing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;


namespace PririTia.Function
{
    [Microsoft.AspNetCore.Components.Route("/function/functionreplace")]
    public class FunctionReplace : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// Lookup key into raldaDex.popupWindows. OnInitialized builds it from the current URI,
        /// with the base URI replaced by a fixed prefix.
        /// </summary>
        private string? key;
        /// <summary>
        /// Popup that owns this page. It supplies the incoming lines, the busy handle and the
        /// parent tables, and it receives resultText. It stays null when no popup is registered
        /// under key.
        /// </summary>
        private PopupWindow? popupWindow = null;

        /// <summary>
        /// Sequence numbers are literals per call site, and Blazor's diffing uses them to match
        /// frames between renders, so keep each one fixed when editing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Replace</b></div>");
            builder.OpenElement(5, "div");
            // SaveColumnWidth picks the info line's style from one of three entries. The choice
            // depends on whether info holds the default description, the waiting text or anything
            // else, such as an error.
            builder.AddAttribute(6, "style", "align-self:center; " + SaveColumnWidth);
            builder.AddContent(7, info);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            builder.AddAttribute(11, "style", "grid-template-columns:1fr;grid-template-rows:auto auto auto auto auto auto 1fr;");
            // The spinner is drawn whenever IsBusy is set. isBusy starts true, so the first render
            // shows it until Initialize finishes.
            if (IsBusy)
            {
                builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }

            // mode tabs
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "ae-grid0");
            builder.AddAttribute(15, "style", "grid-template-columns:1fr;");
            builder.OpenComponent<SfTab>(16);
            // Tab index and FunctionMode share values: 0 is matching characters, 1 is entire cell
            // and 2 is regular expression. Writing FunctionMode through the callback updates the
            // hints and the case checkbox.
            builder.AddComponentParameter(17, "SelectedItem", FunctionMode);
            builder.AddComponentParameter(18, "SelectedItemChanged",
                EventCallback.Factory.Create<int>(this, (Action<int>)(value => FunctionMode = value)));
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(tabs =>
            {
                tabs.OpenComponent<TabItems>(20);
                tabs.AddAttribute(21, "ChildContent", (RenderFragment)(items =>
                {
                    // Each AddTabItem call uses sequence numbers from sequence to sequence+2, so
                    // starting at 22, 28 and 34 keeps the three ranges apart.
                    AddTabItem(items, 22, "Replace Matching Characters");
                    AddTabItem(items, 28, "Replace Entire Cell");
                    AddTabItem(items, 34, "Use Regular Expression (slow)");
                }));
                tabs.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // find text
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "ae-grid0");
            builder.AddAttribute(42, "style", "grid-row:2;grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(43, "<div style=\"grid-column:1;align-self:center;\"><b>Find Text</b></div>");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "style", "grid-column:2;");
            builder.OpenComponent<SfTextBox>(46);
            // The hint text follows the mode, because the UpdateFlags methods change SearchHint
            // and ReplaceHint.
            builder.AddComponentParameter(47, "Placeholder", SearchHint);
            builder.AddComponentParameter(48, "Value", SearchString);
            builder.AddComponentParameter(49, "ValueChanged",
                EventCallback.Factory.Create<string>(this, (Action<string>)(value => SearchString = value)));
            builder.AddComponentParameter(50, "ValueExpression", (Expression<Func<string>>)(() => SearchString));
            builder.CloseComponent();
            builder.CloseElement();
            // The Ignore case checkbox shows only while IsDisabled is true. Modes 0 and 1 set it
            // true, while mode 2 sets it false and clears IgnoreCase, so regex mode offers no case
            // option.
            if (IsDisabled)
            {
                builder.OpenElement(51, "div");
                builder.AddAttribute(52, "style", "grid-column:3;align-self:center;");
                builder.OpenComponent<SfCheckBox<bool>>(53);
                builder.AddComponentParameter(54, "Label", "Ignore case");
                builder.AddComponentParameter(55, "Checked", IgnoreCase);
                builder.AddComponentParameter(56, "CheckedChanged",
                    EventCallback.Factory.Create<bool>(this, (Action<bool>)(value => IgnoreCase = value)));
                builder.AddComponentParameter(57, "CheckedExpression", (Expression<Func<bool>>)(() => IgnoreCase));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();

            // replace text
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "ae-grid0");
            builder.AddAttribute(61, "style", "grid-row:3;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(62, "<div style=\"grid-column:1;align-self:center;\"><b>Replace With</b></div>");
            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "style", "grid-column:2;");
            builder.OpenComponent<SfTextBox>(65);
            builder.AddComponentParameter(66, "Placeholder", ReplaceHint);
            builder.AddComponentParameter(67, "Value", ReplaceString);
            builder.AddComponentParameter(68, "ValueChanged",
                EventCallback.Factory.Create<string>(this, (Action<string>)(value => ReplaceString = value)));
            builder.AddComponentParameter(69, "ValueExpression", (Expression<Func<string>>)(() => ReplaceString));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // column selection
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "ae-grid0");
            builder.AddAttribute(73, "style", "grid-row:4; grid-column:1/span 2;grid-template-columns: auto 1fr; grid-template-rows: auto;");
            builder.AddMarkupContent(74, "<div style=\"align-self:center;\"><b>Select Columns</b></div>");
            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "style", "grid-column:2;");
            // Toggling By Name goes through the ByName setter into LoadColumnHeaders. That
            // rebuilds Options in the other format and clears the current selection.
            builder.OpenComponent<SfCheckBox<bool>>(77);
            builder.AddComponentParameter(78, "Label", "By Name");
            builder.AddComponentParameter(79, "Checked", ByName);
            builder.AddComponentParameter(80, "CheckedChanged",
                EventCallback.Factory.Create<bool>(this, (Action<bool>)(value => ByName = value)));
            builder.AddComponentParameter(81, "CheckedExpression", (Expression<Func<bool>>)(() => ByName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "style", "grid-row:5; grid-column:1/span 2;");
            // Column list bound to Options; the ticked strings land in arrColumnSelections, which
            // UpdatePopup reads on OK. Entries are plain names in by-name mode and "letters
            // (name)" strings otherwise.
            builder.OpenComponent<SfListBox<string[], string>>(85);
            builder.AddComponentParameter(86, "DataSource", (IEnumerable<string>)Options);
            builder.AddComponentParameter(87, "Height", "250px");
            builder.AddComponentParameter(88, "Value", arrColumnSelections);
            builder.AddComponentParameter(89, "ValueChanged",
                EventCallback.Factory.Create<string[]>(this, (Action<string[]>)(value => arrColumnSelections = value)));
            builder.AddComponentParameter(90, "ValueExpression", (Expression<Func<string[]>>)(() => arrColumnSelections));
            builder.AddAttribute(91, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<ListBoxSelectionSettings>(92);
                settings.AddComponentParameter(93, "ShowCheckbox", true);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // footer
            builder.OpenElement(95, "div");
            builder.AddAttribute(96, "class", "aewiz-footer");
            builder.OpenElement(97, "button");
            builder.AddAttribute(98, "class", "btn btn-secondary");
            // All three footer buttons route through ButtonClick with a string tag.
            builder.AddAttribute(99, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, (Func<Task>)(() => ButtonClick("Help"))));
            builder.AddContent(100, "Help");
            builder.CloseElement();
            builder.OpenComponent<SfTextBox>(102);
            builder.AddComponentParameter(103, "Placeholder", "notes");
            // When set, _notes is written back as its own line and also replaces the search text
            // in the FUNCTION header line.
            builder.AddComponentParameter(104, "Value", _notes);
            builder.AddComponentParameter(105, "ValueChanged",
                EventCallback.Factory.Create<string>(this, (Action<string>)(value => _notes = value)));
            builder.AddComponentParameter(106, "ValueExpression", (Expression<Func<string>>)(() => _notes));
            builder.CloseComponent();
            builder.AddMarkupContent(108, "<div style>* required</div>");
            builder.OpenElement(109, "button");
            builder.AddAttribute(110, "class", "btn btn-success");
            builder.AddAttribute(111, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, (Func<Task>)(() => ButtonClick("OK"))));
            builder.AddContent(112, "OK");
            builder.CloseElement();
            builder.OpenElement(114, "button");
            builder.AddAttribute(115, "class", "btn btn-secondary");
            builder.AddAttribute(116, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, (Func<Task>)(() => ButtonClick("Cancel"))));
            builder.AddContent(117, "Cancel");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds one tab with only a header. The content template is empty, so choosing a tab just
        /// sets FunctionMode through SelectedItemChanged.
        /// </summary>
        private static void AddTabItem(RenderTreeBuilder builder, int sequence, string headerText)
        {
            builder.OpenComponent<TabItem>(sequence);
            builder.AddAttribute(sequence + 1, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenComponent<TabHeader>(0);
                header.AddComponentParameter(1, "Text", headerText);
                header.CloseComponent();
            }));
            builder.AddAttribute(sequence + 2, "ContentTemplate", (RenderFragment)(_ => { }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged. Callers still
        /// call StateHasChanged to redraw.
        /// </summary>
        internal bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                OnPropertyChanged();
            }
        }

        private bool isBusy = true;

        [Microsoft.AspNetCore.Components.Inject] private Microsoft.AspNetCore.Components.NavigationManager nm { get; set; }

        /// <summary>
        /// Holds the popup's incoming lines after OnInitialized and the outgoing lines after a
        /// successful UpdatePopup. SetListBoxSelections empties it once the lines are parsed.
        /// </summary>
        private List<string> addText = new List<string>();

        /// <summary>
        /// Default info text; SaveColumnWidth compares info against it, and UpdatePopup,
        /// ButtonClick and LoadColumnHeaders reset info to it.
        /// </summary>
        private static string description = "Search and replace any text in specified columns";
        public string info { get; set; } = description;
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name. Passing an explicit null
        /// suppresses the event.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private string _notes { get; set; }

        /// <summary>
        /// Runs before the first render, so addText is in place by the time Initialize starts after
        /// that render.
        /// </summary>
        protected override void OnInitialized()
        {
            key = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.popupWindows.ContainsKey(key))
            {
                popupWindow = raldaDex.popupWindows[key];
                addText = popupWindow.addText;
            }
        }

        /// <summary>
        /// The work runs once, after the first render, while the spinner from the initial IsBusy
        /// value is on screen. Later renders return at once.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender) return;

            try
            {
                await Initialize();
            }
            catch (Exception ex)
            {
                // If the shared task source has been cancelled, the failure is reported with the
                // cancellation message; otherwise the exception text is reported. In both cases
                // the popup is then closed.
                var cancelled = raldaDex.Instance.taskSource?.IsCancellationRequested ?? false;
                if (cancelled)
                    raldaDex.Instance.ReportInfo(raldaDex.g[48]);
                else
                    raldaDex.Instance.ReportInfo("!Exception " + raldaDex.g[6304] + raldaDex.newLine + ex?.Message);
                await popupWindow.PopupWindow_CloseClick();
            }
        }

        private async Task Initialize()
        {
            IsBusy = true;
            try
            {
                try
                {
                    // Columns must be loaded before parsing, because SetListBoxSelections matches
                    // saved columns against Options.
                    LoadColumnHeaders();
                    HideCheckboxes = false;
                    // Only a popup that already holds lines gets them parsed; otherwise the form
                    // keeps its field defaults.
                    if (addText != null && addText.Count > 0)
                    {
                        await SetListBoxSelections();
                    }
                }
                catch (Exception ex)
                {
                    // Errors go to info, which also switches the header style through
                    // SaveColumnWidth.
                    if (info != null)
                        info = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Resumes on the UI context before clearing busy and redrawing.
                if (!raldaDex.onUiThread)
                    await raldaDex.uiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Restores the form by matching each saved line against a series of prefixes; the first
        /// prefix that matches decides, so the order of the checks matters. Values are taken after
        /// the first '='. A line without '=' gives IndexOf -1, so the whole line becomes the value.
        /// </summary>
        private async Task SetListBoxSelections()
        {
            // Starts in name mode, and a later by-letter marker line switches to letters.
            // UpdatePopup writes that marker before any column line, so the reload caused by
            // ByName=false happens before the columns are matched.
            ByName = true;
            var arrSelected = new List<string>();
            foreach (var line in addText)
            {
                if (string.IsNullOrEmpty(line))
                    continue;

                if (line.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                {
                    _notes = line.Substring(line.IndexOf('=') + 1);
                }
                else if (line.StartsWith(raldaDex.g[6523], StringComparison.OrdinalIgnoreCase))
                {
                    IgnoreCase = true;
                }
                else if (line.StartsWith(raldaDex.g[6832], StringComparison.OrdinalIgnoreCase))
                {
                    FunctionMode = 0;
                }
                else if (line.StartsWith(raldaDex.g[6833], StringComparison.OrdinalIgnoreCase))
                {
                    FunctionMode = 1;
                }
                else if (line.StartsWith(raldaDex.g[6834], StringComparison.OrdinalIgnoreCase))
                {
                    FunctionMode = 2;
                }
                else if (line.StartsWith(raldaDex.g[6835], StringComparison.OrdinalIgnoreCase))
                {
                    // Two prefix pairs set SearchString and ReplaceString: one pair is written for
                    // modes 0 and 1, and the other for mode 2, as UpdatePopup shows.
                    SearchString = line.Substring(line.IndexOf('=') + 1);
                }
                else if (line.StartsWith(raldaDex.g[6836], StringComparison.OrdinalIgnoreCase))
                {
                    ReplaceString = line.Substring(line.IndexOf('=') + 1);
                }
                else if (line.StartsWith(raldaDex.g[6837], StringComparison.OrdinalIgnoreCase))
                {
                    SearchString = line.Substring(line.IndexOf('=') + 1);
                }
                else if (line.StartsWith(raldaDex.g[6838], StringComparison.OrdinalIgnoreCase))
                {
                    ReplaceString = line.Substring(line.IndexOf('=') + 1);
                }
                else if (line.StartsWith(raldaDex.g[6377], StringComparison.OrdinalIgnoreCase))
                {
                    ByName = false;
                }
                else if (line.StartsWith(raldaDex.g[6314], StringComparison.OrdinalIgnoreCase))
                {
                    // By-name entry: an exact, case-sensitive match in Options is selected. A name
                    // not in the current list is added to Options, so the selection can still show
                    // it.
                    var name = line.Substring(line.IndexOf('=') + 1);
                    var found = false;
                    foreach (var option in Options)
                    {
                        if (option.Equals(name))
                        {
                            found = true;
                            arrSelected.Add(name);
                            break;
                        }
                    }
                    if (!found)
                    {
                        Options.Add(name);
                        arrSelected.Add(name);
                    }
                }
                else if (line.StartsWith(raldaDex.g[6313], StringComparison.OrdinalIgnoreCase))
                {
                    // By-letter entry: it matches the first option starting with the letters plus
                    // a space. For example, letters C match "C (Price)" but not "CA (Qty)".
                    // Letters with no match are added as "C (~)".
                    var letters = line.Substring(line.IndexOf('=') + 1);
                    var found = false;
                    foreach (var option in Options)
                    {
                        if (option.StartsWith(letters + " "))
                        {
                            found = true;
                            arrSelected.Add(option);
                            break;
                        }
                    }
                    if (!found)
                    {
                        var option = letters + " (~)";
                        Options.Add(option);
                        arrSelected.Add(option);
                    }
                }
            }
            // The selection is assigned once, after the loop, so list reloads from ByName changes
            // during parsing cannot clear it.
            arrColumnSelections = arrSelected.ToArray();
            // Incoming lines are discarded once applied; UpdatePopup fills addText afresh on OK.
            addText = new List<string>();

            if (!raldaDex.onUiThread)
                await raldaDex.uiContext;
        }

        /// <summary>
        /// Checks the form and builds the outgoing lines. It returns false with a message in info,
        /// leaving addText unchanged, when no column is chosen or the search text is empty. The
        /// column check runs first, so its message wins when both are missing.
        /// </summary>
        private bool UpdatePopup()
        {
            if (arrColumnSelections == null || arrColumnSelections.Length == 0)
            {
                info = raldaDex.g[6839];
                return false;
            }
            info = description;
            var lines = new List<string>();
            // With notes, the header line carries the notes, and a separate notes line is added
            // for SetListBoxSelections to read back. Without notes, the header carries the search
            // text.
            if (!string.IsNullOrEmpty(_notes))
            {
                lines.Add("FUNCTION " + raldaDex.g[6840] + _notes);
                lines.Add(raldaDex.g[4872] + _notes);
            }
            else
            {
                lines.Add("FUNCTION " + raldaDex.g[6841] + SearchString);
            }
            // The case line is skipped in regex mode, in line with the form clearing and hiding
            // IgnoreCase there.
            if (IgnoreCase && FunctionMode != 2)
            {
                lines.Add(raldaDex.g[6523]);
            }

            // This check comes after the header lines are built. They are dropped on failure,
            // because addText is assigned only at the end.
            if (string.IsNullOrEmpty(SearchString))
            {
                info = raldaDex.g[6842];
                return false;
            }

            // At most one of the three mode blocks matches. A FunctionMode outside 0 to 2 writes
            // no mode, search or replace lines.
            if (FunctionMode == 0)
            {
                lines.Add(raldaDex.g[6832]);
                lines.Add($"{raldaDex.g[6835]}{SearchString}");
                lines.Add($"{raldaDex.g[6836]}{ReplaceString}");
            }

            if (FunctionMode == 1)
            {
                lines.Add(raldaDex.g[6833]);
                lines.Add($"{raldaDex.g[6835]}{SearchString}");
                lines.Add($"{raldaDex.g[6836]}{ReplaceString}");
            }

            if (FunctionMode == 2)
            {
                lines.Add(raldaDex.g[6834]);
                lines.Add($"{raldaDex.g[6837]}{SearchString}");
                lines.Add($"{raldaDex.g[6838]}{ReplaceString}");
            }

            // The marker goes before the column lines so the parser switches to letter mode before
            // reading them.
            if (!ByName)
            {
                lines.Add(raldaDex.g[6377]);
            }
            foreach (var opt in arrColumnSelections)
            {
                if (!ByName)
                {
                    // Writes only the letters from a "letters (name)" option; for example, "C
                    // (Price)" becomes C.
                    lines.Add(raldaDex.g[6313] + opt.Split(' ')[0]);
                }
                else
                {
                    // In name mode the option text is the column name itself.
                    lines.Add(raldaDex.g[6314] + @opt);
                }
            }

            // This closing line is written last on every successful result.
            lines.Add(raldaDex.g[6843]);
            addText = lines;
            return true;
        }

        /// <summary>
        /// Cancel is handled before the busy check, so it closes the popup even while work is
        /// running. Other buttons are ignored while busy.
        /// </summary>
        private async Task ButtonClick(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                await popupWindow.PopupWindow_CloseClick();
                return;
            }
            if (IsBusy)
                return;

            // Clears any earlier error, marks the page busy and requests a render, then waits 50
            // ms before doing the work.
            info = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    // The BusyScope over the popup's busy handle is disposed when this block ends,
                    // before the finally block runs.
                    using (new BusyScope(popupWindow.busyHandle))
                    {
                        var button = tag as string;
                        if (button.Equals("Help"))
                        {
                            var page = raldaDex.g[6844];
                            raldaDex.OpenUrl("https://help.priritia.example/function/" + page + raldaDex.urlSuffix);
                        }
                        else if (button.Equals("OK") && UpdatePopup())
                        {
                            // resultText receives the new lines before the close call.
                            popupWindow.resultText = addText;
                            await popupWindow.PopupWindow_CloseClick();
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (info != null)
                        info = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Back on the UI context before clearing busy, so the spinner goes away after
                // success, failure or a Help click.
                if (!raldaDex.onUiThread)
                    await raldaDex.uiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Accepts any non-empty string tag; a null, non-string or empty tag gives false.
        /// </summary>
        public bool IsValidPopup(object tag)
        {
            if (string.IsNullOrEmpty(tag as string))
                return false;

            return true;
        }

        /// <summary>
        /// Rebuilds Options from the current table and clears the selection; it runs at startup and
        /// whenever ByName changes. Only columns whose GetFlagText count is exactly 1 are listed.
        /// For example, if IndexToLetters gives B and the name is Qty, the entry is "Qty" by name
        /// or "B (Qty)" by letter. An empty name becomes ~, giving "~" or "B (~)".
        /// </summary>
        private void LoadColumnHeaders()
        {
            info = description;

            var WrkingTable = popupWindow.parent.AllTables["ᴁ Current Table"];

            Options.Clear();
            arrColumnSelections = null;

            var dicIndexToColumnName = WrkingTable.dicEasyColumnName2ColumnIndex;

            // Inside this loop the local key hides the field key. Each key is passed to
            // GetFlagText and IndexToLetters, and its dictionary value is used as the column name.
            foreach (var key in dicIndexToColumnName.Keys)
            {
                int count = WrkingTable.GetFlagText(key);
                if (count == 1)
                {
                    WrkingTable.dicEasyColumnName2ColumnIndex.TryGetValue(key, out var colname);
                    if (string.IsNullOrEmpty(colname))
                    {
                        colname = "~";
                    }

                    var option = raldaDex.IndexToLetters(key) + " (" + colname + ")";

                    if (ByName)
                    {
                        Options.Add(colname);
                    }
                    else
                    {
                        Options.Add(option);
                    }
                }
            }

            // With no listed columns, info shows a message instead of the description.
            if (Options.Count == 0)
            {
                info = raldaDex.g[6845];
            }

        }

        /// <summary>
        /// Called from the FunctionMode setter after _fm changes, so the mode check holds. Mode 0
        /// sets its hints and shows the case checkbox.
        /// </summary>
        private void UpdateFlagsSearch()
        {
            if (FunctionMode == 0)
            {
                SearchHint = raldaDex.g[6846];
                ReplaceHint = raldaDex.g[6847];
                IsDisabled = true;
            }
        }
        /// <summary>
        /// Same as for mode 0, with the entire-cell hints.
        /// </summary>
        private void UpdateFlagsReplace()
        {
            if (FunctionMode == 1)
            {
                SearchHint = raldaDex.g[6848];
                ReplaceHint = raldaDex.g[6849];
                IsDisabled = true;
            }
        }

        /// <summary>
        /// Regex mode sets its own hints, clears IgnoreCase and hides the case checkbox.
        /// </summary>
        private void UpdateFlagsRegex()
        {
            if (FunctionMode == 2)
            {
                SearchHint = raldaDex.g[6850];
                ReplaceHint = raldaDex.g[6851];
                IgnoreCase = false;
                IsDisabled = false;
            }
        }

        /// <summary>
        /// Style string for the info line, chosen by comparing info with the description and with
        /// the waiting text.
        /// </summary>
        public string SaveColumnWidth
        {
            get
            {
                if (info == description)
                    return raldaDex.g[4806];
                if (info == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                return raldaDex.g[4808];
            }
        }

        /// <summary>
        /// Backed by _showWaiting and raises PropertyChanged only on an actual change; Initialize
        /// sets it false.
        /// </summary>
        public bool HideCheckboxes
        {
            get => _showWaiting;
            set
            {
                if (_showWaiting != value)
                {
                    _showWaiting = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _showWaiting;

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes; the other string and bool
        /// properties below follow the same pattern.
        /// </summary>
        public string ReplaceString
        {
            get => _rs;
            set
            {
                if (_rs != value)
                {
                    _rs = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _rs;

        public string SearchString
        {
            get => _ss;
            set
            {
                if (_ss != value)
                {
                    _ss = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _ss;

        public string SearchHint
        {
            get => _sh;
            set
            {
                if (_sh != value)
                {
                    _sh = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _sh = raldaDex.g[6846];

        public string ReplaceHint
        {
            get => _rh;
            set
            {
                if (_rh != value)
                {
                    _rh = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _rh = raldaDex.g[6847];

        /// <summary>
        /// Unlike the other properties, it raises no PropertyChanged. Instead it calls the updater
        /// for the new value 0, 1 or 2; any other value changes only _fm.
        /// </summary>
        public int FunctionMode
        {
            get => _fm;
            set
            {
                if (_fm != value)
                {
                    _fm = value;
                    if (value == 0) UpdateFlagsSearch();
                    if (value == 1) UpdateFlagsReplace();
                    if (value == 2) UpdateFlagsRegex();
                }
            }
        }

        /// <summary>
        /// Starts at 0, which matches the starting values of _sh, _rh and _id, so mode 0's state
        /// holds before any setter runs.
        /// </summary>
        private int _fm;

        public bool IgnoreCase
        {
            get => _ic;
            set
            {
                if (_ic != value)
                {
                    _ic = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _ic = false;

        public bool IsDisabled
        {
            get => _id;
            set
            {
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _id = true;

        /// <summary>
        /// A change reloads the column list in the new format through LoadColumnHeaders.
        /// </summary>
        public bool ByName
        {
            get => _bn;
            set
            {
                if (_bn != value)
                {
                    _bn = value;
                    OnPropertyChanged();
                    LoadColumnHeaders();
                }
            }
        }

        private bool _bn = true;

        /// <summary>
        /// Data source of the column list box; LoadColumnHeaders clears and refills it, and
        /// SetListBoxSelections may append saved columns to it.
        /// </summary>
        public ObservableCollection<string> Options { get; set; } = new ObservableCollection<string>();

        private string[] _collist;
        /// <summary>
        /// Raises PropertyChanged on every set. It is null after LoadColumnHeaders until a
        /// selection is made or restored.
        /// </summary>
        public string[] arrColumnSelections
        {
            get => _collist; set
            {
                _collist = value;
                OnPropertyChanged();
            }
        }

    }
}
