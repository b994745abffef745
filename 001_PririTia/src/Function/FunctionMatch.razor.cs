/*
 * Renders a dialog that sets up a step to keep or remove rows whose values in chosen key columns
 * match rows in another table or worksheet. OnInitialized finds the popup registered for this
 * page's address and takes its step lines into _commands. After the first render, Initialize fills
 * the table and worksheet lists and then either replays those lines through ApplyCommands or
 * selects the first source available. Every change of source reloads CommonColumns through
 * LoadCommonColumns, and the list box draws its key-column choices from that list. OK runs
 * BuildCommands, which turns the current state back into command lines, hands them to the popup
 * and closes the page; Cancel closes without output.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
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
    [Route("/function/functionmatch")]
    public class FunctionMatch : ComponentBase
    {
        /// <summary>
        /// Serves as the default StatusText and as the marker StatusStyle compares against;
        /// handlers reset StatusText to it to clear an earlier error.
        /// </summary>
        private static string description = "Filter (keep or remove) rows with matching values in other table/worksheet";

        /// <summary>
        /// The navigation URI with its base URI replaced by aeCore.g[59]; this is the key into
        /// aeCore.OpenPopups.
        /// </summary>
        private string _pageKey;
        /// <summary>
        /// Stays null when no open popup matches the page key; Cancel and the error path in
        /// OnAfterRenderAsync check for that before calling FinishPage.
        /// </summary>
        private PopupWindow _popup;
        private string _selectedTable;
        private string _tableReference;
        private string _selectedWorksheet;
        private string _worksheetReference;
        private bool _ignoreCase;
        private bool _ignoreSpaces;
        private string[] _keyColumns;
        /// <summary>
        /// Holds the popup's step lines until ApplyCommands replays them and sets a new empty list;
        /// BuildCommands later replaces it with the lines it builds. The setting readers at the end
        /// of the class scan whatever it holds at the time.
        /// </summary>
        private List<string> _commands = new List<string>();
        /// <summary>
        /// Filled in Initialize with every sheet name that does not start with "ᴁ";
        /// LoadCommonColumns loads a worksheet only when its name is in this list.
        /// </summary>
        private List<string> _sheetNames = new List<string>();

        [Inject]
        private NavigationManager nm { get; set; }

        public string StatusText { get; set; } = description;
        public ObservableCollection<string> TableNames { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> WorksheetNames { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Columns found by name in both "ᴁ Current Table" and the chosen source; the key-column
        /// list box shows these, and ApplyCommands appends saved key names that are missing.
        /// </summary>
        public ObservableCollection<string> CommonColumns { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// BuildCommands emits aeCore.g[6709] only when this equals aeCore.g[6650]; the radio
        /// buttons write their literal values into it.
        /// </summary>
        public string MatchAction { get; set; } = aeCore.g[6650];

        /// <summary>
        /// Starts true so the spinner shows until Initialize finishes; OnButtonClick ignores every
        /// tag except Cancel while it is set.
        /// </summary>
        internal bool IsBusy
        {
            get { return _IsBusy; }
            set
            {
                _IsBusy = value; OnPropertyChanged("IsBusy");
            }
        }
        private bool _IsBusy = true;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only for a non-null name; re-rendering is done separately through
        /// StateHasChanged.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Free text; when set, BuildCommands appends it to the FUNCTION header line and also
        /// writes it as its own note line, which ApplyCommands reads back.
        /// </summary>
        private string Notes { get; set; }

        /// <summary>
        /// Builds the markup by hand: a header holding the status text, a content grid with the
        /// source tabs, key columns and action fieldsets, and a footer with buttons. Sequence
        /// numbers are fixed literals, so each position in the tree keeps the same number on every
        /// render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Match</b></div>");
            builder.OpenElement(5, "div");
            // StatusStyle picks the style from the current StatusText, so errors and the waiting
            // message look different from the default description.
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            builder.AddContent(7, StatusText);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            builder.AddAttribute(11, "style", "grid-template-columns:1fr;grid-template-rows:auto auto auto 1fr;");
            // The spinner is added only while IsBusy is true and sits in the same grid as the
            // fieldsets.
            if (IsBusy)
                builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");

            builder.OpenElement(13, "fieldset");
            builder.AddAttribute(14, "style", "grid-row:1;grid-column:1;background-color:whitesmoke;");
            builder.AddMarkupContent(15, "<legend><b>Match To</b></legend>");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "altevel-grid0");
            builder.AddAttribute(18, "style", "grid-template-columns: 1fr;");
            builder.OpenComponent<SfTab>(19);
            // MatchSource is the tab index, 0 for Table and 1 for Worksheet; BuildCommands reads
            // it to decide which kind of source lines to emit.
            builder.AddComponentParameter(20, "SelectedItem", MatchSource);
            builder.AddComponentParameter(21, "SelectedItemChanged", EventCallback.Factory.Create<int>(this, value => MatchSource = value));
            builder.AddAttribute(22, "ChildContent", (RenderFragment)(tabs =>
            {
                tabs.OpenComponent<TabItems>(23);
                tabs.AddAttribute(24, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<TabItem>(25);
                    items.AddAttribute(26, "HeaderTemplate", (RenderFragment)(header => header.AddContent(27, "Table")));
                    // Each tab's content comes from its own method, which renders into the
                    // fragment builder it is given.
                    items.AddAttribute(28, "ContentTemplate", (RenderFragment)BuildTableTab);
                    items.CloseComponent();

                    items.OpenComponent<TabItem>(58);
                    items.AddAttribute(59, "HeaderTemplate", (RenderFragment)(header => header.AddContent(60, "Worksheet")));
                    items.AddAttribute(61, "ContentTemplate", (RenderFragment)BuildWorksheetTab);
                    items.CloseComponent();
                }));
                tabs.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(93, "fieldset");
            builder.AddAttribute(94, "style", "grid-row:2;background-color:whitesmoke;");
            builder.AddMarkupContent(95, "<legend><b>Align Data</b></legend>");
            builder.OpenElement(96, "div");
            builder.AddAttribute(97, "class", "altevel-grid0");
            builder.AddAttribute(98, "style", "grid-template-columns: 1fr;");
            builder.OpenElement(99, "div");
            builder.AddAttribute(100, "class", "altevel-grid0");
            builder.AddAttribute(101, "style", "grid-row:1;grid-template-columns:auto auto 1fr;");
            builder.AddMarkupContent(102, "<div style=\"grid-column:1;align-self:center;\"><b>Match Values in Selected Key Columns</b></div>");
            builder.OpenElement(103, "div");
            builder.AddAttribute(104, "style", "grid-column:2;");
            builder.OpenComponent<SfCheckBox<bool>>(105);
            builder.AddComponentParameter(106, "Label", "Ignore case");
            builder.AddComponentParameter(107, "Checked", IgnoreCase);
            builder.AddComponentParameter(108, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => IgnoreCase = value));
            builder.AddComponentParameter(109, "CheckedExpression", (Expression<Func<bool>>)(() => IgnoreCase));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(111, "div");
            builder.AddAttribute(112, "style", "grid-column:3;");
            builder.OpenComponent<SfCheckBox<bool>>(113);
            builder.AddComponentParameter(114, "Label", "Ignore spaces");
            builder.AddComponentParameter(115, "Checked", IgnoreSpaces);
            builder.AddComponentParameter(116, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => IgnoreSpaces = value));
            builder.AddComponentParameter(117, "CheckedExpression", (Expression<Func<bool>>)(() => IgnoreSpaces));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(119, "div");
            builder.AddAttribute(120, "style", "grid-row:2; grid-column:1;background-color:white;");
            // Multi-select list with checkboxes; the selected names become the KeyColumns array,
            // and BuildCommands refuses to finish while that array is null or empty.
            builder.OpenComponent<SfListBox<string[], string>>(121);
            builder.AddComponentParameter(122, "DataSource", (IEnumerable<string>)CommonColumns);
            builder.AddComponentParameter(123, "Height", "220px");
            builder.AddComponentParameter(124, "Value", KeyColumns);
            builder.AddComponentParameter(125, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => KeyColumns = value));
            builder.AddComponentParameter(126, "ValueExpression", (Expression<Func<string[]>>)(() => KeyColumns));
            builder.AddAttribute(127, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<ListBoxSelectionSettings>(128);
                settings.AddComponentParameter(129, "ShowCheckbox", true);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(131, "fieldset");
            builder.AddAttribute(132, "style", "grid-row:3;background-color:whitesmoke;");
            builder.AddMarkupContent(133, "<legend><b>Action</b></legend>");
            builder.OpenElement(134, "div");
            builder.AddAttribute(135, "class", "altevel-grid");
            builder.AddAttribute(136, "style", "grid-template-columns:1fr;");
            builder.OpenElement(137, "div");
            builder.AddAttribute(138, "style", "grid-row:1;");
            // Both radio buttons share the Name and are bound to MatchAction, so the one whose
            // Value equals MatchAction is shown as checked.
            builder.OpenComponent<SfRadioButton<string>>(139);
            builder.AddComponentParameter(140, "Name", "MatchAction");
            builder.AddComponentParameter(141, "Value", "KEEP");
            builder.AddComponentParameter(142, "Label", "Keep matching rows");
            builder.AddComponentParameter(143, "Checked", MatchAction);
            builder.AddComponentParameter(144, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => MatchAction = value));
            builder.AddComponentParameter(145, "CheckedExpression", (Expression<Func<string>>)(() => MatchAction));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(147, "div");
            builder.AddAttribute(148, "style", "grid-row:2;");
            builder.OpenComponent<SfRadioButton<string>>(149);
            builder.AddComponentParameter(150, "Name", "MatchAction");
            builder.AddComponentParameter(151, "Value", "REMOVE");
            builder.AddComponentParameter(152, "Label", "Remove matching rows");
            builder.AddComponentParameter(153, "Checked", MatchAction);
            builder.AddComponentParameter(154, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => MatchAction = value));
            builder.AddComponentParameter(155, "CheckedExpression", (Expression<Func<string>>)(() => MatchAction));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(157, "div");
            builder.AddAttribute(158, "class", "aewiz-footer");
            builder.OpenElement(159, "button");
            builder.AddAttribute(160, "class", "btn btn-secondary");
            // The footer buttons pass a string tag to OnButtonClick, which chooses the action by
            // comparing that tag.
            builder.AddAttribute(161, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Help")));
            builder.AddContent(162, "Help");
            builder.CloseElement();
            builder.OpenComponent<SfTextBox>(164);
            builder.AddComponentParameter(165, "Placeholder", "notes");
            builder.AddComponentParameter(166, "Value", Notes);
            builder.AddComponentParameter(167, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(168, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(170, "<div style>* required</div>");
            builder.OpenElement(171, "button");
            builder.AddAttribute(172, "class", "btn btn-success");
            builder.AddAttribute(173, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("OK")));
            builder.AddContent(174, "OK");
            builder.CloseElement();
            builder.OpenElement(176, "button");
            builder.AddAttribute(177, "class", "btn btn-secondary");
            builder.AddAttribute(178, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Cancel")));
            builder.AddContent(179, "Cancel");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The dropdown's ValueChanged updates SelectedTable, and its ValueChange event runs
        /// OnTableChanged to reload the columns. The text box has no ValueExpression; each edit
        /// goes to OnTableReferenceChanged, which resolves the text and loads the columns of the
        /// table it names.
        /// </summary>
        private void BuildTableTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "altevel-grid");
            builder.AddAttribute(31, "style", "grid-template-columns:auto auto 1fr auto;background-color:white;");
            builder.AddMarkupContent(32, "<div style=\"grid-row:1;grid-column:1;align-self:center;\">Table</div>");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "style", "grid-row:1;grid-column:2/span 3;");
            builder.OpenComponent<SfDropDownList<string, string>>(35);
            builder.AddComponentParameter(36, "DataSource", (IEnumerable<string>)TableNames);
            builder.AddComponentParameter(37, "PopupHeight", "300px");
            builder.AddComponentParameter(38, "Value", SelectedTable);
            builder.AddComponentParameter(39, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedTable = value));
            builder.AddComponentParameter(40, "ValueExpression", (Expression<Func<string>>)(() => SelectedTable));
            builder.AddAttribute(41, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<DropDownListEvents<string, string>>(42);
                events.AddComponentParameter(43, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, string>>(this, OnTableChanged));
                events.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(45, "<div style=\"grid-row:2;grid-column:2;align-self:center;\">or value</div>");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "style", "grid-row:2;grid-column:3;align-self:center;");
            builder.OpenComponent<SfTextBox>(48);
            builder.AddComponentParameter(49, "Value", TableReference);
            builder.AddComponentParameter(50, "ValueChanged", EventCallback.Factory.Create<string>(this, OnTableReferenceChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(52, "button");
            builder.AddAttribute(53, "style", "grid-row:2;grid-column:4;align-self:center;");
            // OnButtonClick matches this tag against aeCore.g[6362] and, on a match, stores the
            // picked cell address in TableReference.
            builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("TextTable_CellRef")));
            builder.AddAttribute(55, "class", "altevel-button-cellreference");
            builder.AddAttribute(56, "title", "cell reference");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Mirrors the table tab for worksheets, with the addition that the dropdown filters its
        /// list by text the user types in it.
        /// </summary>
        private void BuildWorksheetTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "altevel-grid");
            builder.AddAttribute(64, "style", "grid-template-columns:auto auto 1fr auto;background-color:white;");
            builder.AddMarkupContent(65, "<div style=\"grid-row:1;grid-column:1;align-self:center;\">Worksheet</div>");
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "style", "grid-row:1;grid-column:2/span 3;");
            builder.OpenComponent<SfDropDownList<string, string>>(68);
            builder.AddComponentParameter(69, "DataSource", (IEnumerable<string>)WorksheetNames);
            builder.AddComponentParameter(70, "AllowFiltering", true);
            builder.AddComponentParameter(71, "FilterType", FilterType.Contains);
            builder.AddComponentParameter(72, "PopupHeight", "300px");
            builder.AddComponentParameter(73, "Value", SelectedWorksheet);
            builder.AddComponentParameter(74, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedWorksheet = value));
            builder.AddComponentParameter(75, "ValueExpression", (Expression<Func<string>>)(() => SelectedWorksheet));
            builder.AddAttribute(76, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<DropDownListEvents<string, string>>(77);
                events.AddComponentParameter(78, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, string>>(this, OnWorksheetChanged));
                events.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(80, "<div style=\"grid-row:2;grid-column:2;align-self:center;\">or value</div>");
            builder.OpenElement(81, "div");
            builder.AddAttribute(82, "style", "grid-row:2;grid-column:3;align-self:center;");
            builder.OpenComponent<SfTextBox>(83);
            builder.AddComponentParameter(84, "Value", WorksheetReference);
            builder.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<string>(this, OnWorksheetReferenceChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(87, "button");
            builder.AddAttribute(88, "style", "grid-row:2;grid-column:4;align-self:center;");
            builder.AddAttribute(89, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("TextWorksheet_CellRef")));
            builder.AddAttribute(90, "class", "altevel-button-cellreference");
            builder.AddAttribute(91, "title", "cell reference");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs before the first render. Without a matching popup, _popup stays null and _commands
        /// keeps its empty initial list.
        /// </summary>
        protected override void OnInitialized()
        {
            _pageKey = nm.Uri.Replace(nm.BaseUri, aeCore.g[59]);
            if (aeCore.OpenPopups.ContainsKey(_pageKey))
            {
                _popup = aeCore.OpenPopups[_pageKey];
                _commands = _popup.StepLines;
            }
        }

        /// <summary>
        /// Initialization waits for the first render, so later renders skip it. A failure reports
        /// either aeCore.g[48] when the shared scope source has been cancelled or the exception
        /// message, and then closes the page if a popup exists.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
                return;

            try
            {
                await Initialize(_popup?.AebQxk);
            }
            catch (Exception e)
            {
                if (aeCore.Ae5vj1jK.ScopeSource!=null && aeCore.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                    aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[48]);
                else
                    aeCore.Ae5vj1jK.AeJ3y3jJ("!Exception " + aeCore.g[6304] + aeCore.MessageSeparator + e?.Message);

                if (_popup != null)
                    await _popup.FinishPage();
            }
        }

        /// <summary>
        /// Returns at once when already cancelled. Saved command lines take precedence; without
        /// them the first table is selected, and if there is none, the first worksheet. With
        /// neither, nothing is selected and CommonColumns stays empty. Errors go to StatusText,
        /// then the busy flag clears and the component re-renders.
        /// </summary>
        private async Task Initialize(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            IsBusy = true;
            try
            {
                foreach (var name in _popup.OpeningPane.Ae7jb3gq.SheetNames)
                {
                    // Names beginning with "ᴁ" are left out of the worksheet choices.
                    if (!name.StartsWith("ᴁ"))
                        _sheetNames.Add(name);
                }

                TableNames.Clear();
                WorksheetNames.Clear();
                foreach (var name in _popup.OpeningPane.NamedTables.Keys)
                {
                    // "ᴁ Current Table" is left out of the choices; LoadCommonColumns uses it as
                    // the other side of the column comparison.
                    if (!name.Equals("ᴁ Current Table"))
                        TableNames.Add(name);
                }
                foreach (var name in _sheetNames)
                    WorksheetNames.Add(name);

                if (_commands != null && _commands.Count > 0)
                {
                    await ApplyCommands(cts);
                }
                else if (TableNames.Count > 0)
                {
                    MatchSource = 0; //Table
                    SelectedTable = TableNames[0];
                    await LoadCommonColumns(true, SelectedTable, cts);
                }
                else if (WorksheetNames.Count > 0)
                {
                    MatchSource = 1; //Worksheet
                    SelectedWorksheet = WorksheetNames[0];
                    await LoadCommonColumns(false, SelectedWorksheet, cts);
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }

            // The same wait on aeCore.Ae6k6q7zK, skipped when aeCore.Ae8xbQZ is true, comes before
            // the busy flag clears in every handler here.
            if (!aeCore.Ae8xbQZ)
                await aeCore.Ae6k6q7zK;

            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>
        /// Replays saved lines in order. Each line is matched by prefix, ignoring case, and its
        /// value is the text after the first '='. Key columns are read only after the loop, because
        /// CommonColumns must already hold the loaded source's columns before saved names can be
        /// matched against them.
        /// </summary>
        private async Task ApplyCommands(CancellationTokenSource cts)
        {
            // Replay starts from aeCore.g[6652], not from the field's initial aeCore.g[6650]; only
            // an aeCore.g[6709] line switches it, so saved steps without that line come back set
            // to aeCore.g[6652].
            MatchAction = aeCore.g[6652]; //KEEP

            foreach (var cmd in _commands)
            {
                if (string.IsNullOrEmpty(cmd)) continue;

                if (cmd.StartsWith(aeCore.g[4872],StringComparison.OrdinalIgnoreCase))
                {
                    // If the line has no '=', IndexOf returns -1 and Substring(0) keeps the whole
                    // line.
                    Notes = cmd.Substring(cmd.IndexOf('=')+1);
                }
                else if (cmd.StartsWith(aeCore.g[6353],StringComparison.OrdinalIgnoreCase))
                {
                    MatchSource = 0; //Table
                    var x = cmd.Substring(cmd.IndexOf('=') + 1);
                    // A value that is not a known table name is treated as a reference and
                    // resolved through ResolveInput. If several source lines appear, each one reloads
                    // CommonColumns and the last one wins.
                    if (TableNames.Contains(x))
                    {
                        SelectedTable = x;
                        await LoadCommonColumns(true,x, cts);
                    }
                    else
                    {
                        // The raw text is kept in TableReference so the text box shows it and
                        // BuildCommands writes it out again. SelectedTable is not changed to the
                        // resolved name.
                        TableReference = x;
                        var y = await _popup.ResolveInput(x, cts);
                        if (!TableNames.Contains(y))
                            StatusText = aeCore.g[6518] + y;
                        else
                        {
                            await LoadCommonColumns(true, y, cts);
                        }
                    }

                }
                else if (cmd.StartsWith("set worksheet=",StringComparison.OrdinalIgnoreCase))
                {
                    MatchSource = 1; //Worksheet
                    var x = cmd.Substring(cmd.IndexOf('=') + 1);
                    if (WorksheetNames.Contains(x))
                    {
                        SelectedWorksheet = x;
                        await LoadCommonColumns(false,x, cts);
                    }
                    else
                    {
                        // The worksheet case behaves like the table case: the raw reference is
                        // kept, and columns load only when the resolved name is a known worksheet;
                        // otherwise the status shows aeCore.g[6518] followed by the name.
                        WorksheetReference = x;
                        var y = await _popup.ResolveInput(x, cts);
                        if (!WorksheetNames.Contains(y))
                            StatusText = aeCore.g[6518] + y;
                        else
                        {
                            await LoadCommonColumns(false, y,cts);
                        }
                    }
                }
                else if (cmd.StartsWith(aeCore.g[6523],StringComparison.OrdinalIgnoreCase))
                    IgnoreCase = true;
                else if (cmd.StartsWith(aeCore.g[6524],StringComparison.OrdinalIgnoreCase))
                    IgnoreSpaces = true;
                else if (cmd.StartsWith(aeCore.g[6709],StringComparison.OrdinalIgnoreCase))
                    MatchAction = aeCore.g[6650]; //REMOVE
            }

            // Reads every saved key-column line from _commands, which still holds the replayed
            // lines at this point.
            var selectedColumns = GetSettings(aeCore.g[590]);
            var selectedNames = new List<string>();
            if (selectedColumns.Count > 0)
            {
                foreach (var columnName in selectedColumns)
                {
                    bool found = false;
                    foreach (var availableName in CommonColumns)
                    {
                        // The comparison is exact and case-sensitive. A saved name that is not
                        // among the common columns is appended to CommonColumns, so the selection
                        // survives even when the current source lacks that column.
                        if (availableName == columnName)
                        {
                            found = true;
                            selectedNames.Add(availableName);
                            break;
                        }
                    }
                    if (!found)
                    {
                        CommonColumns.Add(columnName);
                        selectedNames.Add(columnName);
                    }
                }
                // KeyColumns is set only when at least one key line was saved; otherwise it keeps
                // its previous value, which is null on first load.
                KeyColumns = selectedNames.ToArray();
            }


            // After replay, the setting readers such as GetSettings see an empty list.
            _commands = new List<string>();
        }

        /// <summary>
        /// Returns false and shows aeCore.g[6710] when no key column is chosen. Otherwise it emits,
        /// in order, a FUNCTION header, the source lines, one line per non-empty key column, the
        /// optional flags and action line, and the closing aeCore.g[6714]. For example, table
        /// source "Sales" with no reference, KeyColumns ["ID", ""], IgnoreCase set and no note
        /// gives the header, aeCore.g[6353]+"Sales", aeCore.g[6314]+"ID", aeCore.g[6523], the
        /// action line if MatchAction equals aeCore.g[6650], then aeCore.g[6714].
        /// </summary>
        private async Task<bool> BuildCommands(CancellationTokenSource cts)
        {
            // Clears any error left from an earlier attempt before validating.
            StatusText = description;

            if (KeyColumns == null || KeyColumns.Length == 0)
            {
                StatusText = aeCore.g[6710]; 
                return false;
            }

            var cmds = new List<string>();
            if (!string.IsNullOrEmpty(Notes))
            {
                cmds.Add("FUNCTION " + aeCore.g[6711] + Notes);
                cmds.Add(aeCore.g[4872] + Notes);
            }
            else
            {
                if (MatchSource == 0) //Table
                    cmds.Add("FUNCTION " + aeCore.g[6712]);
                else
                    cmds.Add("FUNCTION " + aeCore.g[6713]);
            }

            if (MatchSource == 0) //Table
            {
                // A typed or picked reference takes precedence over the dropdown choice and is
                // written after a separate marker line.
                if (!string.IsNullOrEmpty(TableReference))
                {
                    cmds.Add(aeCore.g[6357]);
                    cmds.Add(aeCore.g[6353] + TableReference);
                }
                else
                    cmds.Add(aeCore.g[6353] + SelectedTable);
            }
            else //Worksheet
            {
                if (!string.IsNullOrEmpty(WorksheetReference))
                {
                    cmds.Add(aeCore.g[6360]);
                    cmds.Add("set worksheet=" + WorksheetReference);
                }
                else
                    cmds.Add(aeCore.g[6529] + SelectedWorksheet);
            }
            // Empty entries are skipped, so an array of only empty strings passes the check above
            // but yields no key lines.
            foreach (var item in KeyColumns)
            {
                if (!string.IsNullOrEmpty(item))
                    cmds.Add(aeCore.g[6314] + item);
            }
            if (IgnoreCase)
                cmds.Add(aeCore.g[6523]);
            if (IgnoreSpaces)
                cmds.Add(aeCore.g[6524]);
            if (MatchAction == aeCore.g[6650])
                cmds.Add(aeCore.g[6709]);
            cmds.Add(aeCore.g[6714]);

            // OnButtonClick hands this list to the popup as ResultLines.
            _commands = cmds;

            if (!aeCore.Ae8xbQZ)
                await aeCore.Ae6k6q7zK;

            return true;
        }

        /// <summary>
        /// Cancel closes at once, even while busy. Any other tag is ignored while busy; otherwise
        /// the busy state is rendered and a 50 ms delay gives the spinner time to paint before the
        /// work starts. The work runs inside a CancelScope over the popup's cancellation source,
        /// and its token source is passed down. Exceptions end up in StatusText, and the busy flag
        /// is always cleared afterwards.
        /// </summary>
        private async Task OnButtonClick(object tag)
        {
            var st = tag as string;
            if (st.Equals("Cancel"))
            {
                if (_popup != null)
                    await _popup.FinishPage();
            }
            else
            {
                if (IsBusy) return;

                StatusText = description;
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);

                try
                {
                    // The scope is disposed when the using block ends, whether the chosen action
                    // finished or threw.
                    using (var guard = new CancelScope(_popup.AebQxk))
                    {
                        if (st.Equals("Help"))
                        {
                            var help = aeCore.g[6715];
                            aeCore.OpenUrl("https://docs.example/function/" + help + aeCore.Aevjqx);
                        }
                        else if (st.Equals("OK"))
                        {
                            var ok = await BuildCommands(guard.AebQxk);
                            if (ok)
                            {
                                // ResultLines is assigned before FinishPage so the lines are in
                                // place when the page completes.
                                _popup.ResultLines = _commands;
                                await _popup.FinishPage();
                            }
                        }
                        else if (st.Equals(aeCore.g[6362]))
                        {
                            // Assigning through the property does not run OnTableReferenceChanged,
                            // so CommonColumns is not reloaded here. A rejected pick returns null
                            // and clears the reference.
                            TableReference = await SelectCellReference(guard.AebQxk);
                        }
                        else if (st.Equals(aeCore.g[6363]))
                        {
                            WorksheetReference = await SelectCellReference(guard.AebQxk);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (StatusText != null)
                        StatusText = "!Exception " + ex?.Message;
                }

                if (!aeCore.Ae8xbQZ)
                    await aeCore.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }


        /// <summary>
        /// Returns true only for a non-empty string; a tag of any other type becomes null through
        /// the as cast and gives false.
        /// </summary>
        public bool HasTag(object tag)
        {
            var st = tag as string;
            if (string.IsNullOrEmpty(st))
                return false;
            return true;
        }


        /// <summary>
        /// Shows the waiting message while the main window picks a cell, and accepts the result
        /// only when it contains '!'. The previous status text is restored afterwards. Returns null
        /// when cancelled beforehand, when nothing was picked, or when the result has no '!'.
        /// </summary>
        private async Task<string> SelectCellReference(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string result = null;
            var oldDesc = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            var st = await _popup.PickCellAddress(false, cts);

            if (!string.IsNullOrEmpty(st) && st.Contains(char.ToString('!')))
                result = st;

            StatusText = oldDesc;
            return result;
        }


        /// <summary>
        /// Compares strings exactly: the default description gets aeCore.g[4806], the waiting
        /// message gets aeCore.g[4807], and any other text, such as an error, gets aeCore.g[4808].
        /// </summary>
        public string StatusStyle
        {
            get
            {
                if (StatusText == FunctionMatch.description)
                    return aeCore.g[4806];
                else if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
                    return aeCore.g[4807];
                else
                    return aeCore.g[4808];
            }
        }

        /// <summary>
        /// Clears CommonColumns first, so an unknown name or a cancelled load leaves the list
        /// empty. A table is looked up in NamedTables; a worksheet is loaded only if it is in
        /// _sheetNames. Each column name of "ᴁ Current Table", in that dictionary's key order, is
        /// added once when some column of the source has the same name. Empty names become "~"
        /// before comparing. For example, current names {ID, Name, ""} against source names {Name,
        /// ~} give ["Name", "~"].
        /// </summary>
        private async Task LoadCommonColumns(bool fromTable, string value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return;

            CommonColumns.Clear();
            aeTable table = null;
            if (fromTable)
            {
                if (_popup.OpeningPane.NamedTables.ContainsKey(value))
                {
                    table = _popup.OpeningPane.NamedTables[value];
                }
            }
            else
            {
                if (_sheetNames.Contains(value))
                {
                    table = await _popup.OpeningPane.Ae7jb3gq.Ae0q1zxx(value, cts);
                }
            }
            if (table == null) return;

            // Both ColumnNames are dictionaries from a key to a column name, and only the name
            // values are compared. A name that appears twice in the current table is added twice.
            var LIndexColumnLetters = _popup.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;
            var RIndexColumnLetters = table.ColumnNames;

            foreach (var item in LIndexColumnLetters.Keys)
            {
                LIndexColumnLetters.TryGetValue(item, out string columnName);
                if (string.IsNullOrEmpty(columnName))
                    columnName = "~";
                foreach (var item2 in RIndexColumnLetters.Keys)
                {
                    if (columnName == RIndexColumnLetters[item2])
                    {
                        CommonColumns.Add(columnName);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 0 means Table and 1 means Worksheet. The tab, both selection setters and ApplyCommands
        /// all write it.
        /// </summary>
        public int MatchSource { get; set; } //Table or Worksheet

        /// <summary>
        /// Acts only when the value changes; a non-empty table name also switches MatchSource to
        /// Table. It does not reload CommonColumns.
        /// </summary>
        public string SelectedTable
        {
            get
            {
                return _selectedTable;
            }
            set
            {
                if (_selectedTable != value)
                {
                    _selectedTable = value;
                    OnPropertyChanged("SelectedTable");
                    if (!string.IsNullOrEmpty(value))
                    {
                        MatchSource = 0;// Table
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the dropdown's ValueChange event and reloads columns for the chosen item. It
        /// writes the backing field directly; the MatchSource switch comes from the ValueChanged
        /// binding going through the setter.
        /// </summary>
        private async Task OnTableChanged(ChangeEventArgs<string, string> args)
        {
            if (args == null) return;
            StatusText = description;
            try
            {
                using (var guard = new CancelScope(_popup.AebQxk))
                {
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);

                    _selectedTable = args.ItemData;
                    await LoadCommonColumns(true, _selectedTable, guard.AebQxk);
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }

            if (!aeCore.Ae8xbQZ)
                await aeCore.Ae6k6q7zK;

            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>
        /// Unlike the selection setters, this raises PropertyChanged on every set, even when the
        /// value is the same.
        /// </summary>
        public string TableReference
        {
            get { return _tableReference; }
            set
            {
                _tableReference = value;
                OnPropertyChanged("TableReference");
            }
        }

        /// <summary>
        /// Stores the text before any loading, so the reference is kept even if resolving it fails.
        /// A resolved name that matches no table leaves CommonColumns empty, because
        /// LoadCommonColumns finds nothing to load.
        /// </summary>
        private async Task OnTableReferenceChanged(string args)
        {
            try
            {
                _tableReference = args;
                using (var guard = new CancelScope(_popup.AebQxk))
                {
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);

                    // An empty reference falls back to the dropdown table. Otherwise the reference
                    // is resolved through ResolveInput and its columns are loaded.
                    if (string.IsNullOrEmpty(args))
                    {
                        await LoadCommonColumns(true, _selectedTable, guard.AebQxk);
                    }
                    else
                    {
                        var newName = await _popup.ResolveInput(args, guard.AebQxk);
                        await LoadCommonColumns(true, newName, guard.AebQxk);
                    }
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }

            if (!aeCore.Ae8xbQZ)
                await aeCore.Ae6k6q7zK;

            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>
        /// Acts only when the value changes; a non-empty name switches MatchSource to Worksheet.
        /// </summary>
        public string SelectedWorksheet
        {
            get
            {
                return _selectedWorksheet;
            }
            set
            {
                if (_selectedWorksheet != value)
                {
                    _selectedWorksheet = value;
                    OnPropertyChanged("SelectedWorksheet");
                    if (!string.IsNullOrEmpty(value))
                    {
                        MatchSource = 1; // Worksheet
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as OnTableChanged, except that the busy state and delay come before the try
        /// block.
        /// </summary>
        private async Task OnWorksheetChanged(ChangeEventArgs<string, string> args)
        {
            if (args == null) return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                using (var guard = new CancelScope(_popup.AebQxk))
                {
                    var worksheet = args.ItemData;

                    _selectedWorksheet = worksheet;
                    await LoadCommonColumns(false, _selectedWorksheet, guard.AebQxk);
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }

            if (!aeCore.Ae8xbQZ)
                await aeCore.Ae6k6q7zK;

            IsBusy = false;
            StateHasChanged();
        }
        public string WorksheetReference
        {
            get { return _worksheetReference; }
            set
            {
                _worksheetReference = value;
                OnPropertyChanged("WorksheetReference");
            }
        }

        /// <summary>
        /// An empty reference falls back to the dropdown worksheet; any other text is resolved
        /// through ResolveInput, and the columns of the worksheet it names are loaded.
        /// </summary>
        private async Task OnWorksheetReferenceChanged(string args)
        {
            try
            {
                _worksheetReference = args;
                using (var guard = new CancelScope(_popup.AebQxk))
                {
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);

                    if (string.IsNullOrEmpty(args))
                    {
                        await LoadCommonColumns(false, _selectedWorksheet, guard.AebQxk);
                    }
                    else
                    {
                        var newName = await _popup.ResolveInput(args, guard.AebQxk);
                        await LoadCommonColumns(false, newName, guard.AebQxk);
                    }
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }

            if (!aeCore.Ae8xbQZ)
                await aeCore.Ae6k6q7zK;

            IsBusy = false;
            StateHasChanged();
        }
        /// <summary>
        /// The ignore-case and ignore-spaces setters raise PropertyChanged only on a real change.
        /// </summary>
        public bool IgnoreCase
        {
            get { return _ignoreCase; }
            set
            {
                if (_ignoreCase != value)
                {
                    _ignoreCase = value;
                    OnPropertyChanged("IgnoreCase");
                }
            }
        }
        public bool IgnoreSpaces
        {
            get { return _ignoreSpaces; }
            set
            {
                if (_ignoreSpaces != value)
                {
                    _ignoreSpaces = value;
                    OnPropertyChanged("IgnoreSpaces");
                }
            }
        }
        /// <summary>
        /// Compares array references, so a new array with the same names still counts as a change.
        /// </summary>
        public string[] KeyColumns
        {
            get { return _keyColumns; }
            set
            {
                if (_keyColumns != value)
                {
                    _keyColumns = value;
                    OnPropertyChanged("KeyColumns");
                }
            }
        }

        /// <summary>
        /// Looks for a line starting with "set " + name + "=", matching case-sensitively, unlike
        /// ApplyCommands, which ignores case. Once ApplyCommands has run, _commands is empty and
        /// this returns false.
        /// </summary>
        internal bool HasSetting(string name)
        {
            foreach (var item in _commands)
            {
                if (!string.IsNullOrEmpty(item) && item.StartsWith("set " + name + "="))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The first matching line decides: true only when it ends with aeCore.g[175]; false when
        /// it does not or when no line matches.
        /// </summary>
        internal bool IsSettingTrue(string name)
        {
            foreach (var item in _commands)
            {
                if (!string.IsNullOrEmpty(item) && item.StartsWith("set " + name + "="))
                {
                    if (item.EndsWith(aeCore.g[175]))
                        return true;
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the text after the first '=' of the first matching line, or null when none
        /// matches.
        /// </summary>
        internal string GetSetting(string name)
        {
            foreach (var item in _commands)
            {if (!string.IsNullOrEmpty(item) && item.StartsWith("set " + name + "="))
                {
                    return item.Substring(item.IndexOf('=') + 1);
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the values of every matching line in order; with no match it returns an empty
        /// list, not null.
        /// </summary>
        internal List<string> GetSettings(string name)
        {
            var values = new List<string>();
            foreach (var item in _commands)
            {
                if (!string.IsNullOrEmpty(item) && item.StartsWith("set " + name + "="))
                {
                    values.Add(item.Substring(item.IndexOf('=') + 1));
                }
            }
            return values;
        }
        /// <summary>
        /// Uses the first matching line only. A value in yyyy-MM-dd form gives that date at
        /// midnight. A failed parse, or no matching line, gives the current time; the reassignment
        /// is needed because a failed TryParseExact leaves result at its default.
        /// </summary>
        internal DateTime GetDateSetting(string name)
        {
            DateTime result = DateTime.Now;
            foreach (var item in _commands)
            {
                if (!string.IsNullOrEmpty(item) && item.StartsWith("set " + name + "="))
                {
                    if (DateTime.TryParseExact(item.Substring(item.IndexOf('=') + 1), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                        break;
                    result = DateTime.Now;
                    break;
                }
            }
            return result;
        }
    }
}
