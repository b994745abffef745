/*
 * Renders, by hand, a dialog page whose settings build one "append table to worksheet" step. The
 * settings are a worksheet (picked from a list or typed), where to append, how to treat matching
 * rows, and notes. OnInitialized finds the popup registered under this page's URI and caches its
 * step lines. After the first render, Initialize fills the worksheet list and replays those lines
 * through ApplyParameters. Every button goes through HandleCommand. OK turns the fields back into
 * lines with BuildParameters, hands them to popup.ResultLines and finishes the page. The
 * cell-reference buttons wait for a selection in the main window through SelectRangeAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using static PririTia.aeCore;
using Microsoft.AspNetCore.Components.Web;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
namespace PririTia.Function;

[Route("/function/functionappendtoworksheet")]
public class FunctionAppendToWorksheet : ComponentBase
{
    /// <summary>
    /// PropertyChanged event. This notifies UI Syncfusion components of changes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// The compiler fills name with the calling property's name, and the event is raised only when
    /// a name is present.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string? name = null)
    {
        if (name != null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// The current URI with its base URI replaced by g[59]; it is the key looked up in OpenPopups.
    /// </summary>
    private string? pageKey;
    private PopupWindow? popup;
    [ Inject ]
    private NavigationManager? nm { get; set; }

    /// <summary>
    ///  Show busy indicator?
    /// </summary>
    private bool isBusy = true;
    /// <summary>
    /// Starts true so the spinner shows until Initialize finishes. The setter raises the
    /// notification on every assignment, even when the value is unchanged.
    /// </summary>
    internal bool IsBusy
    {
        get { return isBusy; }
        set
        {
            isBusy = value;
            OnPropertyChanged(nameof(IsBusy));
        }
    }
    private string? worksheet;
    //The below are variables bound to the dialog
    private string? worksheetValue;
    private string? topLeftCell;
    /// <summary>
    /// Holds the popup's step lines while the dialog opens; BuildParameters replaces it with the
    /// new lines on OK.
    /// </summary>
    private List<string> parameters = new();
    private List<string> worksheetNames = [ ];
    /// <summary>
    /// Static default status text: HandleCommand resets Status to it before each command, and
    /// StatusStyle compares Status with it to pick a style.
    /// </summary>
    private static string description = "Append the current table in memory to the specified worksheet";
    public string Status { get; set; } = description;
    private string Notes { get; set; }
    /// <summary>
    /// Both radio groups take their starting selection from the shared g string table.
    /// </summary>
    private string appendTarget = g[ 6375 ];
    private string matchOption = g[ 6376 ];
    public ObservableCollection<string> Worksheets { get; set; } = [ ];

    /// <summary>
    /// Each AddXxx call carries a fixed sequence number. Blazor's diff matches nodes across renders
    /// by these numbers, so they must stay constant per position; gaps are allowed, but reusing or
    /// reordering them would mis-match nodes.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "aewiz-container");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "aewiz-header");
        builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Append to Worksheet</b></div>");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
        builder.AddContent(7, Status);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "aewiz-content");
        builder.AddAttribute(11, "style", "grid-template-columns: 1fr;grid-template-rows: auto auto auto auto auto auto auto auto auto auto 1fr;");
        // The spinner is emitted only while IsBusy is true, so it disappears on the render after
        // busy is cleared.
        if (IsBusy)
        {
            builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
        }
        builder.AddMarkupContent(13, "<div style=\"grid-row:1;color:forestgreen;align-self:center;\">Rows and columns will be appended to the selected worksheet, creating new columns as needed</div>");

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "ae-grid0");
        builder.AddAttribute(16, "style", "grid-row:2;grid-template-columns:auto auto 1fr auto;background-color:white;");
        builder.AddMarkupContent(17, "<div style=\"grid-row:1;grid-column:1;align-self:center;\">Worksheet</div>");
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "style", "grid-row:1;grid-column:2/span 3;");
        // Value, ValueChanged and ValueExpression together give two-way binding, so picking an
        // item writes through the Worksheet setter.
        builder.OpenComponent<SfDropDownList<string, string>>(20);
        builder.AddAttribute(21, "DataSource", (IEnumerable<string>)Worksheets);
        builder.AddAttribute(22, "PopupHeight", "300px");
        builder.AddAttribute(23, "Value", Worksheet);
        builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Worksheet = value));
        builder.AddAttribute(25, "ValueExpression", (Expression<Func<string>>)(() => Worksheet));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(27, "<div style=\"grid-row:2;grid-column:2;align-self:center;\">or value</div>");
        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "style", "grid-row:2;grid-column:3;align-self:center;");
        builder.OpenComponent<SfTextBox>(30);
        builder.AddAttribute(31, "Value", WorksheetValue);
        builder.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => WorksheetValue = value));
        builder.AddAttribute(33, "ValueExpression", (Expression<Func<string>>)(() => WorksheetValue));
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(35, "button");
        builder.AddAttribute(36, "style", "grid-row:2;grid-column:4;align-self:center;");
        // Asks for a worksheet reference from the main window; HandleCommand matches this tag and
        // stores the full sheet-qualified address in WorksheetValue.
        builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCommand("TextWorksheet_CellRef")));
        builder.AddAttribute(38, "class", "ae-button-cellreference");
        builder.AddAttribute(39, "title", "cell reference");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "style", "grid-row:3;");
        // AddRadioButton wraps its own numbering in a region, so only the outer sequence (43 here,
        // 56 below) has to be unique; both buttons share one Name and so form one group.
        AddRadioButton(builder, 43, nameof(AppendTarget), "WORKSHEET", "Append to worksheet", AppendTarget, value => AppendTarget = value, () => AppendTarget);
        builder.CloseElement();

        builder.OpenElement(51, "div");
        builder.AddAttribute(52, "class", "ae-grid0");
        builder.AddAttribute(53, "style", "grid-row:4;grid-template-columns:auto 1fr auto;");
        builder.OpenElement(54, "div");
        builder.AddAttribute(55, "style", "grid-column:1;align-self:center;");
        AddRadioButton(builder, 56, nameof(AppendTarget), "DATA", "Append to data at (top-left cell)", AppendTarget, value => AppendTarget = value, () => AppendTarget);
        builder.CloseElement();
        builder.OpenElement(64, "div");
        builder.AddAttribute(65, "style", "grid-column:2;align-self:center;");
        builder.OpenComponent<SfTextBox>(66);
        builder.AddAttribute(67, "Value", TopLeftCell);
        builder.AddAttribute(68, "ValueChanged", EventCallback.Factory.Create<string>(this, value => TopLeftCell = value));
        builder.AddAttribute(69, "ValueExpression", (Expression<Func<string>>)(() => TopLeftCell));
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(71, "button");
        builder.AddAttribute(72, "class", "ae-button-cellreference");
        builder.AddAttribute(73, "title", "cell reference");
        builder.AddAttribute(74, "style", "grid-column:3;");
        // Picks a cell in the main window; HandleCommand splits the address into sheet and cell
        // and selects the "append to data" target.
        builder.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCommand("TextTopLeftCell_CellRef")));
        builder.CloseElement();
        builder.CloseElement();

        // Three radio buttons share the name MatchOption, so exactly one rule for matching rows
        // can be checked.
        builder.OpenElement(77, "fieldset");
        builder.AddAttribute(78, "style", "grid-row:5;background-color:whitesmoke;");
        builder.AddMarkupContent(79, "<legend><b>Matching Rows</b></legend>");
        builder.OpenElement(80, "div");
        builder.AddAttribute(81, "class", "ae-grid");
        builder.AddAttribute(82, "style", "grid-template-columns: 1fr;");
        builder.AddMarkupContent(83, "<div style=\"grid-row:1;color:forestgreen;align-self:center;\">A row matches if it has the same values in all text and date columns</div>");
        builder.OpenElement(84, "div");
        builder.AddAttribute(85, "style", "grid-row:2;");
        AddRadioButton(builder, 86, nameof(MatchOption), "KEEPBOTH", "Keep both (may create duplicates)", MatchOption, value => MatchOption = value, () => MatchOption);
        builder.CloseElement();
        builder.OpenElement(94, "div");
        builder.AddAttribute(95, "style", "grid-row:3;");
        AddRadioButton(builder, 96, nameof(MatchOption), "NOUPDATE", "Do not change existing rows", MatchOption, value => MatchOption = value, () => MatchOption);
        builder.CloseElement();
        builder.OpenElement(104, "div");
        builder.AddAttribute(105, "style", "grid-row:4;");
        AddRadioButton(builder, 106, nameof(MatchOption), "UPDATE", "Update to new values", MatchOption, value => MatchOption = value, () => MatchOption);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(113, "<div style=\"grid-row:5;\"></div>");
        builder.CloseElement();

        builder.OpenElement(115, "div");
        builder.AddAttribute(116, "class", "aewiz-footer");
        builder.OpenElement(117, "button");
        builder.AddAttribute(118, "class", "btn btn-secondary");
        builder.AddAttribute(119, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCommand("Help")));
        builder.AddContent(120, "Help");
        builder.CloseElement();
        // When not empty, the notes replace the worksheet name in the FUNCTION header line that
        // BuildParameters writes, and they are also saved on a line of their own.
        builder.OpenComponent<SfTextBox>(122);
        builder.AddAttribute(123, "Placeholder", "notes");
        builder.AddAttribute(124, "Value", Notes);
        builder.AddAttribute(125, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
        builder.AddAttribute(126, "ValueExpression", (Expression<Func<string>>)(() => Notes));
        builder.CloseComponent();
        builder.AddMarkupContent(128, "<div style>* required</div>");
        builder.OpenElement(129, "button");
        builder.AddAttribute(130, "class", "btn btn-success");
        builder.AddAttribute(131, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCommand("OK")));
        builder.AddContent(132, "OK");
        builder.CloseElement();
        builder.OpenElement(134, "button");
        builder.AddAttribute(135, "class", "btn btn-secondary");
        builder.AddAttribute(136, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCommand("Cancel")));
        builder.AddContent(137, "Cancel");
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }
    /// <summary>
    /// OpenRegion starts a new sequence scope, so the inner numbers 0–6 can repeat on every call
    /// without clashing in the parent. The button shows as checked when current equals its value,
    /// and choosing it passes that value to setter.
    /// </summary>
    private void AddRadioButton(RenderTreeBuilder builder, int sequence, string name, string value, string label, string current, Action<string> setter, Expression<Func<string>> expression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<SfRadioButton<string>>(0);
        builder.AddAttribute(1, "Name", name);
        builder.AddAttribute(2, "Value", value);
        builder.AddAttribute(3, "Label", label);
        builder.AddAttribute(4, "Checked", current);
        builder.AddAttribute(5, "CheckedChanged", EventCallback.Factory.Create<string>(this, setter));
        builder.AddAttribute(6, "CheckedExpression", expression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// When no popup is registered under the key, popup stays null and parameters stays empty, so
    /// Initialize applies no saved lines.
    /// </summary>
    protected override void OnInitialized()
    {
        pageKey = nm.Uri.Replace(nm.BaseUri, g[ 59 ]);
        if (OpenPopups.ContainsKey(pageKey))
        {
            popup = OpenPopups[pageKey];
            //cache the parameters
            parameters = popup.StepLines;
        }
    }
    /// <summary>
    /// The work runs only after the first render, so the spinner is painted before sheets are read.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender) { return; }
        try
        {
            await Initialize(popup?.AebQxk);
        }
        catch (Exception e)
        {
            // After a failure, cancellation of the ScopeSource reports g[48] and any other
            // exception reports its message. The popup page is then finished, so the dialog closes
            // instead of staying busy.
            if (Ae5vj1jK.ScopeSource != null && Ae5vj1jK.ScopeSource.IsCancellationRequested)
            {
                Ae5vj1jK.AeJ3y3jJ(g[ 48 ]);
            }
            else
            {
                Ae5vj1jK.AeJ3y3jJ("!Exception " + g[ 6304 ] + MessageSeparator + e?.Message);
            }
            if (popup != null)
            {
                await popup.FinishPage();
            }
            return;
        }
        return;
    }
    /// <summary>
    /// Order matters: the sheet list must be refreshed and copied into Worksheets before
    /// ApplyParameters runs, because that step checks saved names against the list. Errors go to
    /// Status; the finally block always clears busy and re-renders.
    /// </summary>
    private async Task Initialize(CancellationTokenSource cts)
    {
        IsBusy = true;
        try
        {
            try
            {
                // The sheet lists are re-read only when the opening pane has its Ae7jb3gq object.
                if (popup?.OpeningPane?.Ae7jb3gq != null)
                {
                    await popup.OpeningPane.Ae7jb3gq.ReadSheetListsAsync(popup.AebQxk);
                }
                foreach (string name in popup.OpeningPane.Ae7jb3gq.SheetNames)
                {
                    // Names starting with the character ᴁ are left out of the choices.
                    if (!name.StartsWith("ᴁ"))
                    {
                        worksheetNames.Add(name);
                    }
                }
                foreach (string name in worksheetNames)
                {
                    Worksheets.Add(name);
                }
                // Saved lines take priority. With none, the first sheet is preselected; for
                // example, with sheets ["Data", "Sheet2"], Worksheet becomes "Data".
                if (parameters != null && parameters.Count > 0)
                {
                    await ApplyParameters(cts);
                }
                else if (Worksheets.Count > 0)
                {
                    Worksheet = Worksheets[ 0 ];
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                {
                    Status = "!Exception " + e?.Message;
                }
            }
        }
        finally
        {
            if (!Ae8xbQZ)
            {
                await Ae6k6q7zK;
            }
            IsBusy = false;
            StateHasChanged();
        }
    }
    /// <summary>
    /// Each non-blank line is matched by prefix, ignoring case, and its value is the text after the
    /// first '='. Lines that match no prefix are skipped, and a later line for the same setting
    /// overwrites an earlier one. For example, "set worksheet=Sales" yields "Sales".
    /// </summary>
    private async Task ApplyParameters(CancellationTokenSource cts)
    {
        foreach (string line in parameters)
        {
            if (string.IsNullOrEmpty(line)) { continue; }
            if (line.StartsWith(g[ 4872 ], StringComparison.OrdinalIgnoreCase))
            {
                Notes = line.Substring(line.IndexOf('=') + 1);
            }
            else if (line.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
            {
                string value = line.Substring(line.IndexOf('=') + 1);
                // A known name selects the dropdown. Any other value goes into the typed box and
                // is resolved through the popup; if the resolved name is still not a listed sheet,
                // Status shows g[6354] followed by the raw value.
                if (Worksheets.Contains(value))
                {
                    Worksheet = value;
                }
                else
                {
                    WorksheetValue = value;
                    var _test = await popup.ResolveInput(value, cts);
                    if (!Worksheets.Contains(_test))
                    {
                        Status = g[ 6354 ] + value;
                    }
                }

            }
            else if (line.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
            {
                TopLeftCell = line.Substring(line.IndexOf('=') + 1);
                // This is the same target value that BuildParameters checks before writing the
                // topleftcell line, so the cell survives a save and reload.
                AppendTarget = g[ 6364 ];
            }
            else if (line.StartsWith(g[ 6365 ], StringComparison.OrdinalIgnoreCase))
            {
                MatchOption = g[ 6366 ];
            }
            else if (line.StartsWith(g[ 6367 ], StringComparison.OrdinalIgnoreCase))
            {
                MatchOption = g[ 6368 ];
            }
        }
        if (!Ae8xbQZ)
        {
            await Ae6k6q7zK;
        }
    }
    /// <summary>
    /// Cancel is handled first, so it works even while busy; every other command is ignored while
    /// busy. Before the work starts, the handler resets the status, sets busy, re-renders and waits
    /// 50 ms so the spinner can paint.
    /// </summary>
    public async Task HandleCommand(object tag)
    {
        if (tag.Equals("Cancel"))
        {
            if (popup != null)
            {
                await popup.FinishPage();
            }
            return;
        }
        if (IsBusy) { return; }
        Status = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        if (!Ae8xbQZ)
        {
            await Ae6k6q7zK;
        }
        try
        {
            try
            {
                using CancelScope session = new(popup.AebQxk);
                string command = tag as string;
                if (command.Equals("Help"))
                {
                    string page = g[ 6373 ];
                    OpenUrl("https://help.docs.example/function/" + page + Aevjqx);
                }
                else if (command.Equals("OK"))
                {
                    // A false result leaves the dialog open. Returning from inside the try still
                    // runs the finally block, which clears busy.
                    if (!BuildParameters()) { return; }
                    popup.ResultLines = parameters;
                    await popup.FinishPage();
                }
                else if (tag.Equals(g[ 6363 ]))
                {
                    // Stores the whole sheet-qualified address, or null when the pick is cancelled
                    // or has no '!'.
                    WorksheetValue = await SelectRangeAsync(session.AebQxk);
                }
                else if (command == g[ 6374 ])
                {
                    string? line = await SelectRangeAsync(session.AebQxk);
                    // The address is split at the first '!': "Sheet1!B3" gives TopLeftCell "B3"
                    // and Worksheet "Sheet1". WorksheetValue is cleared so that BuildParameters
                    // uses the dropdown name.
                    if (!string.IsNullOrEmpty(line) && line.Contains("!"))
                    {
                        TopLeftCell = line.Substring(line.IndexOf("!") + 1);
                        Worksheet = line.Substring(0, line.IndexOf("!"));
                        WorksheetValue = null;
                        AppendTarget = g[ 6364 ];
                    }
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                {
                    Status = "!Exception " + e?.Message;
                }
            }
        }
        finally
        {
            if (!Ae8xbQZ)
            {
                await Ae6k6q7zK;
            }
            IsBusy = false;
            StateHasChanged();
        }
    }
    /// <summary>
    /// The header's argument is the notes when present, else the typed value, else the dropdown
    /// name. The worksheet line uses the typed value, preceded by g[6360], when one exists, and the
    /// dropdown name otherwise.
    /// </summary>
    private bool BuildParameters()
    {
        List<string> list = new();
        if (!string.IsNullOrEmpty(Notes))
        {
            list.Add("FUNCTION " + g[ 6369 ] + Notes);
            list.Add(g[ 4872 ] + Notes);
        }
        else if (!string.IsNullOrEmpty(WorksheetValue))
        {
            list.Add("FUNCTION " + g[ 6370 ] + WorksheetValue);
        }
        else
        {
            list.Add("FUNCTION " + g[ 6370 ] + Worksheet);
        }
        if (!string.IsNullOrEmpty(WorksheetValue))
        {
            list.Add(g[ 6360 ]);
            list.Add("set worksheet=" + WorksheetValue);
        }
        else
        {
            list.Add("set worksheet=" + Worksheet);
        }
        // The cell is written only when the data target is selected and a cell was entered. For
        // example, Worksheet "Data", no typed value and cell "B3" give "set worksheet=Data"
        // followed by "set topleftcell=B3".
        if (AppendTarget == g[ 6364 ] && !string.IsNullOrEmpty(TopLeftCell))
        {
            list.Add("set topleftcell=" + TopLeftCell);
        }
        // Only MatchOption values equal to g[6366] or g[6368], the two that ApplyParameters
        // assigns, add a line; any other selection adds none.
        if (MatchOption == g[ 6366 ])
        {
            list.Add(g[ 6371 ]);
        }
        else if (MatchOption == g[ 6368 ])
        {
            list.Add(g[ 6372 ]);
        }
        // The closing g[515] line is always appended last, after every setting line.
        list.Add(g[ 515 ]);
        parameters = list;
        return true;
    }
    public bool CanHandleCommand(object tag) { return true; }
    /// <summary>
    /// Returns null at once if the token is already cancelled. It shows the waiting text, which
    /// also switches StatusStyle, while the popup waits for a pick in the main window. It accepts
    /// only sheet-qualified results containing '!' and restores the previous status before
    /// returning.
    /// </summary>
    private async Task<string?> SelectRangeAsync(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) { return null; }
        string? result = null;
        string previousStatus;
        previousStatus = Status;
        Status = "...WAITING FOR MAIN WINDOW ACTION...";
        string? selection = await popup.PickCellAddress(false, cts);
        if (!string.IsNullOrEmpty(selection) && selection.Contains("!"))
        {
            result = selection;
        }
        Status = previousStatus;
        return result;
    }
    /// <summary>
    /// Three styles from the g table: one for the default text, one for the waiting text, and a
    /// third for anything else, such as warnings or exception messages.
    /// </summary>
    public string StatusStyle
    {
        get
        {
            if (Status == description)
            {
                return g[ 4806 ];
            }
            else if (Status == "...WAITING FOR MAIN WINDOW ACTION...")
            {
                return g[ 4807 ];
            }
            else
            {
                return g[ 4808 ];
            }
        }
    }
    /// <summary>
    /// AppendTarget and MatchOption raise no change notification; the page shows their new values
    /// on the re-render that follows each handler.
    /// </summary>
    public string AppendTarget
    {
        get { return appendTarget; }
        set
        {
            appendTarget = value;
        }
    }
    public string MatchOption
    {
        get { return matchOption; }
        set
        {
            matchOption = value;
        }
    }
    /// <summary>
    /// Worksheet and TopLeftCell notify only when the value actually changes, while WorksheetValue
    /// notifies on every assignment.
    /// </summary>
    public string Worksheet
    {
        get
        {
            return worksheet;
        }
        set
        {
            if (worksheet != value)
            {
                worksheet = value;
                OnPropertyChanged(nameof(Worksheet));
            }
        }
    }
    public string WorksheetValue
    {
        get { return worksheetValue; }
        set
        {
            worksheetValue = value;
            OnPropertyChanged(nameof(WorksheetValue));
        }
    }
    public string TopLeftCell
    {
        get { return topLeftCell; }
        set
        {
            if (topLeftCell != value)
            {
                topLeftCell = value;
                OnPropertyChanged(nameof(TopLeftCell));
            }
        }
    }
}
