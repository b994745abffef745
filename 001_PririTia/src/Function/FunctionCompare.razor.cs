/*
 * Backs a Blazor popup page that sets up a comparison step against the table registered as "ᴁ
 * Current Table", and stores the user's choices as a list of text setting lines. OnInitialized
 * finds the hosting PopupWindow by page address. After the first render, Initialize collects the
 * visible sheet names, LoadSources fills every dropdown list, and then either LoadSettings replays
 * saved lines or defaults are chosen. Two groups of properties, New* and All*, hold the choices
 * for the two ModeTab values, and SaveSettings writes out only the group for the current tab. The
 * event handlers mostly follow one pattern: mark the page busy, render, do the work under a
 * CancelScope, put any exception text into Status and clear IsBusy in a finally block.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.Function
{
    public partial class FunctionCompare : ComponentBase
    {
        /// <summary>
        /// Page address used as the key into raldaDex.OpenPopups: the full URI with its base URI
        /// part replaced by raldaDex.g[59].
        /// </summary>
        private String pageKey;
        /// <summary>
        /// Hosting popup: it supplies the stored setting lines, the opening pane's tables and
        /// sheets, input resolution and cell picking, and it receives ResultLines on OK. It stays
        /// null when no entry matches pageKey.
        /// </summary>
        private PopupWindow popup;
        /// <summary>
        /// Setting lines are split at their first '=', so everything after it, further '=' signs
        /// included, is the value.
        /// </summary>
        private const char Separator = '=';
        /// <summary>
        /// Together with a name and Separator, forms the line start that HasSetting, IsSettingTrue,
        /// GetSetting, GetSettings and GetSettingDate look for. For example, name "key" matches
        /// lines starting exactly "set key=", and the test is case-sensitive.
        /// </summary>
        private const String SetPrefix = "set ";

        /// <summary>
        /// Idle Status text: handlers reset Status to it before starting work, and StatusStyle
        /// compares against it by value to pick the idle style.
        /// </summary>
        private static String description = "Compare numbers or dates with values in another table or worksheet";

        /// <summary>
        /// Starts true, so the page counts as busy from the first render until Initialize reaches
        /// its finally block.
        /// </summary>
        private bool isBusy = true;
        /// <summary>
        /// The setter raises PropertyChanged even when the value does not change. CurrentColumn's
        /// setter reads this flag to skip UpdateNewComparisons while lists are being loaded.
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

        /// <summary>
        /// Raised by the property setters, carrying the property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Names come from the callers' nameof arguments or from CallerMemberName; a null name
        /// raises nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] String name = null)
        {
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Free-text note. When non-empty, SaveSettings puts it in the header line and also writes
        /// it on its own line, which LoadSettings reads back through the raldaDex.g[4872] prefix.
        /// </summary>
        private String Notes { get; set; }
        /// <summary>
        /// Picks the property group in use: 0 for the New* properties with CurrentColumn and
        /// OtherColumn, 1 for the All* properties. LoadSettings routes source, align, case and
        /// space lines by its current value, so a mode line must come before them to take effect.
        /// </summary>
        private Int32 ModeTab { get; set; }

        /// <summary>
        /// Starts as description. Error handlers replace it with text beginning "!Exception ", and
        /// GetCellReference shows a waiting message for a while.
        /// </summary>
        public String Status { get; set; } = description;

        /// <summary>
        /// The injected navigation manager's Uri and BaseUri are what pageKey is built from.
        /// </summary>
        [Inject]
        NavigationManager nm { get; set; }

        /// <summary>
        /// Runs before the first render, so popup and settings are in place before
        /// OnAfterRenderAsync calls Initialize. When no popup is registered under pageKey, settings
        /// keeps its empty initial list.
        /// </summary>
        protected override void OnInitialized()
        {

            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                settings = popup.StepLines;
            }
        }

        
        /// <summary>
        /// Starts loading only once, after the first render. An exception that escapes Initialize
        /// is reported through raldaDex.Ae5vj1jK.AeJ3y3jJ: with the raldaDex.g[48] text when the
        /// shared ScopeSource has been cancelled, and with an "!Exception" message otherwise.
        /// </summary>
        protected override async Task OnAfterRenderAsync(Boolean firstRender)
        {
            if (!firstRender)
                return;

            try
            {
                await Initialize(popup?.AebQxk);
            }
            catch (Exception e)
            {
                if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                else
                    raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + e.Message);

                // After a failed start, the page is finished whenever a popup exists.
                if (popup != null)
                    await popup.FinishPage();
            }
            
        }
        /// <summary>
        /// Fills the page once. The worksheets list must be collected before LoadSources, which
        /// copies it into both worksheet lists and whose loaders only open sheets found in it.
        /// Saved settings are then replayed. With none, mode 0 is chosen, the comparison list is
        /// built for the first current column, and the first other table is loaded, or else the
        /// first worksheet.
        /// </summary>
        private async Task Initialize(CancellationTokenSource cts)
        {
            // A token that is already cancelled ends the method before any list is filled.
            if (cts.IsCancellationRequested) { return; }

            IsBusy = true;

            try
            {
                // Sheet names starting with "ᴁ" are left out of the selectable worksheets.
                foreach (String sheet in popup.OpeningPane.Ae7jb3gq.SheetNames)
                    if (!sheet.StartsWith("ᴁ"))
                        worksheets.Add(sheet);

                // LoadSources has to run before LoadSettings, because LoadSettings checks saved
                // names against the lists LoadSources fills.
                await LoadSources(cts);

                if (settings != null && settings.Count > 0)
                    await LoadSettings(cts);
                else
                {
                    // UpdateNewComparisons is called here directly because LoadSources set
                    // CurrentColumn while IsBusy was true, which stops the setter from calling it.
                    ModeTab = 0;
                    NewAlignTab = 0;
                    UpdateNewComparisons();
                    // The first table is preferred over the first worksheet. NewSourceTab is set
                    // explicitly as well, matching what the NewTable and NewWorksheet setters do.
                    if (NewTables.Count > 0)
                    {
                        NewTable = NewTables[0];
                        NewSourceTab = 0;
                        await LoadNewColumns(true, NewTable, cts);
                    }
                    else if (NewWorksheets.Count > 0)
                    {
                        NewWorksheet = NewWorksheets[0];
                        NewSourceTab = 1;
                        await LoadNewColumns(false, NewWorksheet, cts);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors go into Status rather than being rethrown, so the handler in
                // OnAfterRenderAsync never sees them.
                if (Status != null)
                    Status = "!Exception " + e.Message;
            }
            finally
            {
                // Before the busy flag is cleared, raldaDex.Ae6k6q7zK is awaited unless
                // raldaDex.Ae8xbQZ is set. The same step ends every handler's finally block below.
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                // An explicit render is needed here: Blazor does not re-render on its own after
                // OnAfterRenderAsync.
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Replays saved lines in order. Each line goes to the first branch whose prefix it starts
        /// with, compared case-insensitively, and its value is the text after the first '='; a line
        /// without '=' yields the whole line. Because the source, align and flag branches read
        /// ModeTab as they run, line order matters. Keys are gathered in a second pass at the end.
        /// </summary>
        private async Task LoadSettings(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            try
            {

                // Blank lines are skipped, and lines matching no prefix are ignored.
                foreach (String line in settings)
                    if (!String.IsNullOrEmpty(line))
                        if (line.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                            Notes = line.Substring(line.IndexOf(Separator) + 1);
                        else if (line.StartsWith(raldaDex.g[337], StringComparison.OrdinalIgnoreCase))
                            if (line.Substring(line.IndexOf(Separator) + 1).Equals(raldaDex.g[718]))
                                ModeTab = 0;
                            else
                                ModeTab = 1;
                        else if (line.StartsWith(raldaDex.g[6353], StringComparison.OrdinalIgnoreCase))
                        {
                            // For a table source line, a name already in the list is selected and
                            // loaded directly. Otherwise the text is kept as typed in the
                            // TableValue property, resolved through popup.ResolveInput, and loaded
                            // only if the resolved name is known; if not, Status becomes
                            // raldaDex.g[6518] followed by the resolved name.
                            String value = line.Substring(line.IndexOf(Separator) + 1);
                            if (ModeTab == 0)
                            {
                                NewSourceTab = 0;
                                if (NewTables.Contains(value))
                                {
                                    NewTable = value;
                                    await LoadNewColumns(true, value, cts);
                                }
                                else
                                {
                                    NewTableValue = value;
                                    String resolved = await popup.ResolveInput(value, cts);
                                    if (!NewTables.Contains(resolved))
                                        Status = raldaDex.g[6518] + resolved;
                                    else
                                        await LoadNewColumns(true, resolved, cts);
                                }
                            }
                            else
                            {
                                // The same handling for mode 1, which loads only the shared key
                                // columns.
                                AllSourceTab = 0;
                                if (AllTables.Contains(value))
                                {
                                    AllTable = value;
                                    await LoadAllKeyColumns(true, value, cts);
                                }
                                else
                                {
                                    AllTableValue = value;
                                    String resolved = await popup.ResolveInput(value, cts);
                                    if (!AllTables.Contains(resolved))
                                        Status = raldaDex.g[6518] + resolved;
                                    else
                                        await LoadAllKeyColumns(true, resolved, cts);
                                }
                            }
                        }
                        else if (line.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
                        {
                            // A worksheet source line is handled like a table line, but against
                            // the worksheet lists and with the table flag false.
                            String value = line.Substring(line.IndexOf(Separator) + 1);
                            if (ModeTab == 0)
                            {
                                NewSourceTab = 1;
                                if (NewWorksheets.Contains(value))
                                {
                                    NewWorksheet = value;
                                    await LoadNewColumns(false, value, cts);
                                }
                                else
                                {
                                    NewWorksheetValue = value;
                                    String resolved = await popup.ResolveInput(value, cts);
                                    if (!NewWorksheets.Contains(resolved))
                                        Status = raldaDex.g[6518] + resolved;
                                    else
                                        await LoadNewColumns(false, resolved, cts);
                                }
                            }
                            else
                            {
                                AllSourceTab = 1;
                                if (AllWorksheets.Contains(value))
                                {
                                    AllWorksheet = value;
                                    await LoadAllKeyColumns(false, value, cts);
                                }
                                else
                                {
                                    AllWorksheetValue = value;
                                    String resolved = await popup.ResolveInput(value, cts);
                                    if (!AllWorksheets.Contains(resolved))
                                        Status = raldaDex.g[6518] + resolved;
                                    else
                                        await LoadAllKeyColumns(false, resolved, cts);
                                }
                            }
                        }
                        else if (line.StartsWith(raldaDex.g[6522], StringComparison.OrdinalIgnoreCase))
                        {
                            // Align tab 1 set here can still be undone: the key pass at the end
                            // resets it to 0 whenever key lines exist.
                            if (ModeTab == 0)
                                NewAlignTab = 1;
                            else
                                AllAlignTab = 1;
                        }
                        else if (line.StartsWith(raldaDex.g[6523], StringComparison.OrdinalIgnoreCase))
                        {
                            // Flags can only be switched on by a line being present; a missing
                            // line leaves the flag at its default of false.
                            if (ModeTab == 0)
                                NewIgnoreCase = true;
                            else
                                AllIgnoreCase = true;
                        }
                        else if (line.StartsWith(raldaDex.g[6524], StringComparison.OrdinalIgnoreCase))
                        {
                            if (ModeTab == 0)
                                NewIgnoreSpaces = true;
                            else
                                AllIgnoreSpaces = true;
                        }
                        else if (line.StartsWith(raldaDex.g[6537], StringComparison.OrdinalIgnoreCase))
                        {
                            // For the current column line, an exact case-sensitive match selects
                            // that entry. An unknown name is added as "♦" plus the name so the
                            // saved choice stays selectable; for example, a missing "Amt" becomes
                            // "♦Amt". UpdateNewComparisons resets NewComparison, so a comparison
                            // line has to come after this one for its value to survive.
                            String value = line.Substring(line.IndexOf(Separator) + 1);
                            bool found = false;
                            for (int i = 0; i < CurrentColumns.Count; i++)
                                if (value.Equals(CurrentColumns[i]))
                                {
                                    found = true;
                                    CurrentColumn = CurrentColumns[i];
                                    UpdateNewComparisons();
                                    break;
                                }
                            if (!found)
                            {
                                CurrentColumns.Add('♦' + value);
                                CurrentColumn = '♦' + value;
                                UpdateNewComparisons();
                            }
                        }
                        else if (line.StartsWith(raldaDex.g[6538], StringComparison.OrdinalIgnoreCase))
                        {
                            // The other column line follows the same rule but does not touch the
                            // comparisons.
                            String value = line.Substring(line.IndexOf(Separator) + 1);
                            bool found = false;
                            for (int i = 0; i < OtherColumns.Count; i++)
                                if (value.Equals(OtherColumns[i]))
                                {
                                    found = true;
                                    OtherColumn = OtherColumns[i];
                                    break;
                                }
                            if (!found)
                            {
                                OtherColumns.Add('♦' + value);
                                OtherColumn = '♦' + value;
                            }
                        }
                        else if (line.StartsWith(raldaDex.g[6539], StringComparison.OrdinalIgnoreCase))
                        {
                            // Column name and comparison values are stored as given, without being
                            // checked against the option lists.
                            String value = line.Substring(line.IndexOf(Separator) + 1);
                            NewColumnName = value;
                        }
                        else if (line.StartsWith(raldaDex.g[6540], StringComparison.OrdinalIgnoreCase))
                        {
                            String value = line.Substring(line.IndexOf(Separator) + 1);
                            NewComparison = value;
                        }
                        else if (line.StartsWith(raldaDex.g[6521], StringComparison.OrdinalIgnoreCase))
                        {
                            // Mode 1 comparison choices are also stored exactly as saved.
                            String value = line.Substring(line.IndexOf(Separator) + 1);
                            AllNumberComparison = value;
                        }
                        else if (line.StartsWith(raldaDex.g[6520], StringComparison.OrdinalIgnoreCase))
                        {
                            String value = line.Substring(line.IndexOf(Separator) + 1);
                            AllDateComparison = value;
                        }

                
                // Second pass: every "set " line carrying the raldaDex.g[590] name becomes a key.
                // Each key is selected from the key column list when present, or appended first
                // when not, and the selected array keeps the setting order. For example,
                // NewKeyColumns [Id, Name] with keys [Name, Code] gives NewKeyColumns [Id, Name,
                // Code] and NewKeys [Name, Code]. Any key switches the align tab back to 0.
                List<String> keys = GetSettings(raldaDex.g[590]);
                List<String> selected = new List<String>();
                if (keys.Count > 0)
                {
                    if (ModeTab == 0)
                    {
                        NewAlignTab = 0;
                        foreach (String key in keys)
                        {
                            bool found = false;
                            foreach (String column in NewKeyColumns)
                                if (column == key)
                                {
                                    found = true;
                                    selected.Add(column);
                                    break;
                                }
                            if (!found)
                            {
                                NewKeyColumns.Add(key);
                                selected.Add(key);
                            }
                        }
                        NewKeys = selected.ToArray();

                    }
                    else
                    {
                        AllAlignTab = 0;
                        foreach (String key in keys)
                        {
                            bool found = false;
                            foreach (String column in AllKeyColumns)
                                if (column == key)
                                {
                                    found = true;
                                    selected.Add(column);
                                    break;
                                }
                            if (!found)
                            {
                                AllKeyColumns.Add(key);
                                selected.Add(key);
                            }
                        }
                        AllKeys = selected.ToArray();
                    }
                }

            }
            catch (Exception e)
            {
                // Settings applied before a failing line stay in place, and the error text goes to
                // Status.
                if (Status != null)
                    Status = "!Exception " + e.Message;
            }
        }

        /// <summary>
        /// Rebuilds settings from the current ModeTab group only, ending the list with
        /// raldaDex.g[6544]. The header line is "FUNCTION " plus either the notes or the selected
        /// table name. The notes are also written on their own line so LoadSettings can read them
        /// back.
        /// </summary>
        private void SaveSettings()
        {
            if (ModeTab == 0)
            {

                List<String> lines = new List<String>();

                String source = NewTable;
                if (!String.IsNullOrEmpty(Notes))
                {
                    lines.Add("FUNCTION " + raldaDex.g[6541] + Notes);
                    lines.Add(raldaDex.g[4872] + Notes);
                }
                else
                    lines.Add("FUNCTION " + raldaDex.g[6542] + source);

                lines.Add(raldaDex.g[6543]);
                // A typed or picked reference wins over the dropdown choice: it is written after a
                // raldaDex.g[6357] marker line. Otherwise the selected table name is written.
                if (NewSourceTab == 0)
                {
                    if (!String.IsNullOrEmpty(NewTableValue))
                    {
                        lines.Add(raldaDex.g[6357]);
                        lines.Add(raldaDex.g[6353] + NewTableValue);
                    }
                    else
                        lines.Add(raldaDex.g[6353] + NewTable);
                }
                else
                {
                    // For a worksheet source, a typed reference follows a raldaDex.g[6360] marker
                    // line; otherwise the selected sheet name is written.
                    if (!String.IsNullOrEmpty(NewWorksheetValue))
                    {
                        lines.Add(raldaDex.g[6360]);
                        lines.Add(raldaDex.g[6529] + NewWorksheetValue);
                    }
                    else
                        lines.Add(raldaDex.g[6529] + NewWorksheet);
                }
                // Align tab 1 writes only its flag line, which LoadSettings recognises through the
                // same entry. Otherwise one line is written per selected key, in selection order,
                // and none when NewKeys is null.
                if (NewAlignTab == 1)
                    lines.Add(raldaDex.g[6522]);
                else if (NewKeys != null)
                    foreach (String key in NewKeys)
                        lines.Add(raldaDex.g[6314] + key);

                // Flag lines are written only when the flag is true, which fits LoadSettings,
                // since it only ever switches flags on.
                if (NewIgnoreCase)
                    lines.Add(raldaDex.g[6523]);

                if (NewIgnoreSpaces)
                    lines.Add(raldaDex.g[6524]);

                // A leading '♦' marks a placeholder that LoadSettings added for a name it could
                // not find. The marker is stripped so the plain name is saved, and LoadSettings
                // adds it back if the name is still missing next time.
                if (CurrentColumn != null)
                {
                    String column = CurrentColumn;
                    if (column.StartsWith('♦'))
                        column = column.Substring(1);
                    lines.Add(raldaDex.g[6537] + column);
                }

                if (OtherColumn != null)
                {
                    String column = OtherColumn;
                    if (column.StartsWith('♦'))
                        column = column.Substring(1);
                    lines.Add(raldaDex.g[6538] + column);
                }

                // An empty output name falls back to the comparison, and this also changes the
                // NewColumnName property itself.
                if (String.IsNullOrEmpty(NewColumnName))
                    NewColumnName = NewComparison;
                lines.Add(raldaDex.g[6539] + NewColumnName);

                // Written after the column lines, which is the order LoadSettings needs, since its
                // current column branch resets NewComparison.
                lines.Add(raldaDex.g[6540] + NewComparison);

                lines.Add(raldaDex.g[6544]);
                // Replaces the list object; the OK path in OnButton hands this new list to
                // popup.ResultLines.
                settings = lines;
            }

            else
            {
                // Mode 1 writes the same header, source, key and flag lines from the All*
                // properties, then both comparison choices in place of the column lines.
                List<String> lines = new List<String>();

                String source = AllTable;
                if (!String.IsNullOrEmpty(Notes))
                {
                    lines.Add("FUNCTION " + raldaDex.g[6541] + Notes);
                    lines.Add(raldaDex.g[4872] + Notes);
                }
                else
                    lines.Add("FUNCTION " + raldaDex.g[6542] + source);
                lines.Add(raldaDex.g[6545]);
                if (AllSourceTab == 0)
                {
                    if (!String.IsNullOrEmpty(AllTableValue))
                    {
                        lines.Add(raldaDex.g[6357]);
                        lines.Add(raldaDex.g[6353] + AllTableValue);
                    }
                    else
                        lines.Add(raldaDex.g[6353] + AllTable);
                }
                else
                {
                    if (!String.IsNullOrEmpty(AllWorksheetValue))
                    {
                        lines.Add(raldaDex.g[6360]);
                        lines.Add(raldaDex.g[6529] + AllWorksheetValue);
                    }
                    else
                        lines.Add(raldaDex.g[6529] + AllWorksheet);
                }
                if (AllAlignTab == 1)
                    lines.Add(raldaDex.g[6522]);
                else if (AllKeys != null)
                    foreach (String key in AllKeys)
                        lines.Add(raldaDex.g[6314] + key);

                if (AllIgnoreCase)
                    lines.Add(raldaDex.g[6523]);

                if (AllIgnoreSpaces)
                    lines.Add(raldaDex.g[6524]);

                lines.Add(raldaDex.g[6521] + AllNumberComparison);
                lines.Add(raldaDex.g[6520] + AllDateComparison);

                lines.Add(raldaDex.g[6544]);
                settings = lines;
            }      
        }

        /// <summary>
        /// Handles the page buttons by tag. Cancel is checked before the busy test, so it works
        /// even during a load. Other tags are ignored while busy; otherwise the page is marked
        /// busy, re-rendered and given 50 ms so the busy state is painted before the work starts.
        /// </summary>
        private async Task OnButton(Object tag)
        {
            if (tag.Equals("Cancel"))
            {
                if (popup != null)
                    await popup.FinishPage();
                return;
            }

            if (IsBusy)
                return;

            Status = description;
            IsBusy = true;

            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;

            try
            {
                using (CancelScope scope = new CancelScope(popup.AebQxk))
                {
                    String name = tag as String;

                    if (name.Equals("Help"))
                    {
                        String page = raldaDex.g[6546];
                        raldaDex.OpenUrl("https://help.product.example/function/" + page + raldaDex.Aevjqx);
                    }
                    else if (name.Equals("OK"))
                    {
                        SaveSettings();
                        popup.ResultLines = settings;
                        await popup.FinishPage();
                    }
                    else if (tag.Equals(raldaDex.g[6547]))
                    {
                        String reference = await GetCellReference(scope.AebQxk);
                        NewTableValue = reference;
                    }
                    else if (tag.Equals(raldaDex.g[6548]))
                    {
                        String reference = await GetCellReference(scope.AebQxk);
                        NewWorksheetValue = reference;
                    }
                    else if (tag.Equals(raldaDex.g[6549]))
                    {
                        String reference = await GetCellReference(scope.AebQxk);
                        AllTableValue = reference;
                    }
                    else if (tag.Equals(raldaDex.g[6550]))
                    {
                        String reference = await GetCellReference(scope.AebQxk);
                        AllWorksheetValue = reference;
                    }
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                        Status = "!Exception " + e.Message;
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
        /// True only for a non-empty string tag; null, empty and non-string tags give false.
        /// </summary>
        public bool HasTag(Object tag)
        {
            if (String.IsNullOrEmpty(tag as String))
                return false;

            return true;
        }

        /// <summary>
        /// Waits for the user to pick a cell in the main window through popup.PickCellAddress,
        /// showing a waiting Status meanwhile and restoring the previous Status afterwards. Only a
        /// non-empty result containing '!' is returned, such as "Sheet1!B2". A result like "B2", an
        /// empty result or a token that is already cancelled gives null.
        /// </summary>
        private async Task<String> GetCellReference(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            String reference = null;

            String previous = Status;
            Status = "...WAITING FOR MAIN WINDOW ACTION...";
            String result = await popup.PickCellAddress(false, cts);
            if (!String.IsNullOrEmpty(result) && result.Contains('!'))
                reference = result;

            Status = previous;
            return reference;
        }
        /// <summary>
        /// Fills every selection list from scratch. Current table columns with type code 2 or 3
        /// become CurrentColumns, every other named table goes into both table lists, and every
        /// collected sheet goes into both worksheet lists. Each group then loads its first table,
        /// or else its first sheet. CurrentColumn is set while IsBusy is true, so the comparison
        /// list is not rebuilt here.
        /// </summary>
        internal async Task LoadSources(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            CurrentColumns.Clear();

            aeTable current = popup.OpeningPane.NamedTables["ᴁ Current Table"];
            SortedDictionary<Int32, String> names = current.ColumnNames;
            SortedDictionary<Int32, Int32> types = current.ColumnTypeCodes;
            // Columns are visited in ascending index order, and unnamed columns are listed as "♦".
            foreach (Int32 index in names.Keys)
            {
                String name;
                names.TryGetValue(index, out name);
                if (String.IsNullOrEmpty(name))
                    name = '♦'.ToString();
                if (types[index] == 2 || types[index] == 3)
                    CurrentColumns.Add(name);
            }

            // When CurrentColumns is empty, CurrentColumn is left as it was.
            if (CurrentColumns.Count > 0)
                CurrentColumn = CurrentColumns[0];

            AllTables.Clear();
            NewTables.Clear();
            AllWorksheets.Clear();
            NewWorksheets.Clear();

            // The current table itself is left out of the lists, so it is never offered as the
            // other source.
            foreach (String table in popup.OpeningPane.NamedTables.Keys)
            {
                if (!table.Equals("ᴁ Current Table"))
                {
                    AllTables.Add(table);
                    NewTables.Add(table);
                }
            }
                
            foreach (String sheet in worksheets)
            {
                AllWorksheets.Add(sheet);
                NewWorksheets.Add(sheet);
            }

            if (AllTables.Count > 0)
            {
                AllTable = AllTables[0];
                await LoadAllKeyColumns(true, AllTable, cts);
            }
            else if(AllWorksheets.Count > 0)
            {
                AllWorksheet = AllWorksheets[0];
                await LoadAllKeyColumns(false, AllWorksheet, cts);
            }

            if (NewTables.Count > 0)
            {
                NewTable = NewTables[0];
                await LoadNewColumns(true, NewTable, cts);
            }
            else if (NewWorksheets.Count > 0)
            {
                NewWorksheet = NewWorksheets[0];
                await LoadNewColumns(false, NewWorksheet, cts);
            }
        }


        /// <summary>
        /// Rebuilds AllKeyColumns as the column names the current table shares with the chosen
        /// table or sheet, in the current table's index order. For example, current columns {0:Id,
        /// 1:Amount} and other columns {0:Amount, 1:Id, 2:Note} give [Id, Amount]. The list is
        /// cleared first, so an unknown name leaves it empty. A sheet is loaded only when it is
        /// listed in worksheets.
        /// </summary>
        private async Task LoadAllKeyColumns(bool isTable, String value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            AllKeyColumns.Clear();

            aeTable current = popup.OpeningPane.NamedTables["ᴁ Current Table"];
            SortedDictionary<Int32, String> currentNames = current.ColumnNames;
            aeTable other = null;

            if (isTable)
            {
                if (popup.OpeningPane.NamedTables.ContainsKey(value))
                    other = popup.OpeningPane.NamedTables[value];
            }
            else
            {
                if(worksheets.Contains(value))
                    other = await popup.OpeningPane.Ae7jb3gq.Ae0q1zxx(value, cts);
            }

            if (other == null)
                return;

            SortedDictionary<Int32, String> otherNames = other.ColumnNames;
            foreach (Int32 index in currentNames.Keys)
            {
                String name = currentNames[index];
                foreach (Int32 otherIndex in otherNames.Keys)
                    if (name == otherNames[otherIndex])
                    {
                        AllKeyColumns.Add(name);
                        break;
                    }
            }
        }
        /// <summary>
        /// Rebuilds both mode 0 lists from a table or sheet. OtherColumns gets the chosen source's
        /// columns with type code 2 or 3, and NewKeyColumns gets the current table's column names
        /// that also occur there, both in index order. Unnamed columns appear as "~". Both lists
        /// are cleared first, so an unknown or unresolved name leaves them empty while NewKeys and
        /// OtherColumn keep their old values.
        /// </summary>
        private async Task LoadNewColumns(bool isTable, String value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            OtherColumns.Clear();
            NewKeyColumns.Clear();

            aeTable current = popup.OpeningPane.NamedTables["ᴁ Current Table"];
            SortedDictionary<Int32, String> currentNames = current.ColumnNames;
            aeTable other = null;

            if (isTable)
            {
                if (popup.OpeningPane.NamedTables.ContainsKey(value))
                    other = popup.OpeningPane.NamedTables[value];
            }
            else
            {
                if (worksheets.Contains(value))
                    other = await popup.OpeningPane.Ae7jb3gq.Ae0q1zxx(value, cts);
            }

            if (other == null)
                return;

            SortedDictionary<Int32, String> otherNames = other.ColumnNames;
            SortedDictionary<Int32, Int32> otherTypes = other.ColumnTypeCodes;
            foreach (Int32 index in otherNames.Keys)
            {
                String name;
                otherNames.TryGetValue(index, out name);
                if (String.IsNullOrEmpty(name))
                    name = "~";
                if (otherTypes[index] == 2 || otherTypes[index] == 3)
                    OtherColumns.Add(name);
            }

            foreach (Int32 index in currentNames.Keys)
            {
                String name;
                currentNames.TryGetValue(index, out name);
                if (String.IsNullOrEmpty(name))
                    name = "~";
                foreach (Int32 otherIndex in otherNames.Keys)
                    if (name == otherNames[otherIndex])
                    {
                        NewKeyColumns.Add(name);
                        break;
                    }
            }
        }

        /// <summary>
        /// Rebuilds the comparison choices from the type of CurrentColumn in the current table.
        /// Type code 2 gives one four-entry list defaulting to raldaDex.g[3849], and type code 3
        /// gives another defaulting to raldaDex.g[6551]. Any other type, or a name not found, such
        /// as a "♦" placeholder, leaves the list empty and NewComparison null. A null CurrentColumn
        /// returns before anything is cleared.
        /// </summary>
        private void UpdateNewComparisons()
        {
            if (CurrentColumn == null)
                return;

            NewComparisons.Clear();
            NewComparison = null;

            String column = CurrentColumn;

            aeTable current = popup.OpeningPane.NamedTables["ᴁ Current Table"];
            SortedDictionary<Int32, String> names = current.ColumnNames;

            foreach (Int32 index in names.Keys)
                if (names[index] == column)
                {
                    // Only the first column with the chosen name is examined, using GetColumnType
                    // on its index.
                    Int32 columnType = current.GetColumnType(index);
                    if (columnType == 2)
                    {
                        foreach (String option in new[] { raldaDex.g[3849], raldaDex.g[462], raldaDex.g[6510], raldaDex.g[6509] })
                            NewComparisons.Add(option);
                        NewComparison = raldaDex.g[3849];
                        return;
                    }
                    else if (columnType == 3)
                    {
                        foreach (String option in new[] { raldaDex.g[6551], raldaDex.g[6552], raldaDex.g[6553], raldaDex.g[6554] })
                            NewComparisons.Add(option);
                        NewComparison = raldaDex.g[6551];
                        return;
                    }
                    break;
                }
        }

        /// <summary>
        /// Case-sensitive test of each line's start against "set " plus the name plus "=".
        /// </summary>
        internal bool HasSetting(String name)
        {
            foreach (String line in settings)
                if (!String.IsNullOrEmpty(line))
                    if (line.StartsWith(SetPrefix + name + Separator))
                        return true;
            return false;
        }
        /// <summary>
        /// Only the first matching line counts: the result is true when that line ends with
        /// raldaDex.g[175] and false otherwise. With no match, it is false.
        /// </summary>
        internal bool IsSettingTrue(String name)
        {
            foreach (String line in settings)
                if (!String.IsNullOrEmpty(line))
                    if (line.StartsWith(SetPrefix + name + Separator))
                        if (line.EndsWith(raldaDex.g[175]))
                            return true;
                        else
                            return false;
            return false;
        }
        /// <summary>
        /// Returns the value after the first '=' of the first matching line, so "set key=a=b" gives
        /// "a=b". Returns null when no line matches.
        /// </summary>
        internal String GetSetting(String name)
        {
            foreach (String line in settings)
                if (!String.IsNullOrEmpty(line))
                    if (line.StartsWith(SetPrefix + name + Separator))
                        return line.Substring(line.IndexOf(Separator) + 1);
            return null;
        }
        /// <summary>
        /// Returns the values of every matching line, in settings order, or an empty list when none
        /// match. LoadSettings uses it to gather keys.
        /// </summary>
        internal List<String> GetSettings(String name)
        {
            List<String> values = new List<String>();
            foreach (String line in settings)
                if (!String.IsNullOrEmpty(line))
                    if (line.StartsWith(SetPrefix + name + Separator))
                        values.Add(line.Substring(line.IndexOf(Separator) + 1));
            return values;
        }

        /// <summary>
        /// Parses the first matching line as yyyy-MM-dd in the invariant culture. A failed parse or
        /// no match gives the current local time. The reset on failure is needed because
        /// TryParseExact sets date to DateTime.MinValue when it fails.
        /// </summary>
        internal DateTime GetSettingDate(String name)
        {
            DateTime date = DateTime.Now;
            foreach (String line in settings)
                if (!String.IsNullOrEmpty(line))
                    if (line.StartsWith(SetPrefix + name + Separator))
                        if (DateTime.TryParseExact(line.Substring(line.IndexOf(Separator) + 1), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                            break;
                        else
                        {
                            date = DateTime.Now;
                            break;
                        }
            return date;
        }

        /// <summary>
        /// Returns one of three style values: for the idle description, for the waiting message
        /// GetCellReference sets, or for anything else, such as exception text. The comparisons are
        /// by string value.
        /// </summary>
        public String StatusStyle
        {
            get
            {
                if (Status == description)
                    return raldaDex.g[4806];
                else if (Status == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                else
                    return raldaDex.g[4808];
            }
        }

        /// <summary>
        /// Setting lines read at start-up and rebuilt by SaveSettings; LoadSettings and the Get and
        /// Has helpers read from it.
        /// </summary>
        private List<String> settings = new List<String>();
        /// <summary>
        /// Visible sheet names from the opening pane, filled once by Initialize. The loaders only
        /// open a sheet whose name is listed here.
        /// </summary>
        private List<String> worksheets = new List<String>();

        
        /// <summary>
        /// Columns of the current table offered for comparison; entries may be "♦" placeholders.
        /// </summary>
        public ObservableCollection<String> CurrentColumns { get; set; } = new ObservableCollection<String>();
        private String currentColumn;
        /// <summary>
        /// A change made outside a load rebuilds the comparison list. During loads, while IsBusy is
        /// true, the callers do that themselves.
        /// </summary>
        public String CurrentColumn
        {
            get { return currentColumn; }
            set
            {
                if (currentColumn != value)
                {
                    currentColumn = value;
                    OnPropertyChanged(nameof(CurrentColumn));
                    if (!IsBusy)
                        UpdateNewComparisons();
                }
            }
        }

        /// <summary>
        /// Table dropdown source for mode 0, filled by LoadSources.
        /// </summary>
        public ObservableCollection<String> NewTables { get; set; } = new ObservableCollection<String>();
        public ObservableCollection<String> NewWorksheets { get; set; } = new ObservableCollection<String>();
        public ObservableCollection<String> OtherColumns { get; set; } = new ObservableCollection<String>();
        public ObservableCollection<String> NewKeyColumns { get; set; } = new ObservableCollection<String>();
        /// <summary>
        /// Starts with the same four entries UpdateNewComparisons uses for type code 2.
        /// </summary>
        public ObservableCollection<String> NewComparisons { get; set; } = new ObservableCollection<String>() { raldaDex.g[3849], raldaDex.g[462], raldaDex.g[6510], raldaDex.g[6509] };

        /// <summary>
        /// 0 when the source is a table and 1 when it is a worksheet; SaveSettings writes the
        /// matching source line.
        /// </summary>
        public Int32 NewSourceTab { get; set; }
        private String newTable;
        /// <summary>
        /// Choosing a non-empty table also switches NewSourceTab to the table tab.
        /// </summary>
        public String NewTable
        {
            get { return newTable; }
            set {
                if (newTable != value)
                {
                    newTable = value;
                    OnPropertyChanged(nameof(NewTable));
                    if (!String.IsNullOrEmpty(value))
                        NewSourceTab = 0;
                }
            }
        }
        /// <summary>
        /// Dropdown change handler. It stores the choice in the backing field directly, so neither
        /// PropertyChanged nor the setter's NewSourceTab switch runs, then reloads OtherColumns and
        /// NewKeyColumns for the new table.
        /// </summary>
        private async Task OnNewTableChanged(ChangeEventArgs<String, String> args)
        {
            if (args == null)
                return;

            Status = description;

            try
            {
                using (CancelScope scope = new CancelScope(popup.AebQxk))
                {
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);

                    String selected = args.ItemData;
                    newTable = selected;
                    await LoadNewColumns(true, newTable, scope.AebQxk);
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                    Status = "!Exception " + e.Message;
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
        /// Table and sheet dropdown sources for mode 1, filled by LoadSources.
        /// </summary>
        public ObservableCollection<String> AllTables { get; set; } = new ObservableCollection<String>();
        public ObservableCollection<String> AllWorksheets { get; set; } = new ObservableCollection<String>();
        private String newTableValue;
        /// <summary>
        /// Typed or picked table reference; SaveSettings prefers it over NewTable when it is
        /// non-empty.
        /// </summary>
        public String NewTableValue
        {
            get { return newTableValue; }
            set {
                newTableValue = value;
                OnPropertyChanged(nameof(NewTableValue));
            }
        }

        /// <summary>
        /// Text change handler. Empty text reloads from the dropdown table; other text is resolved
        /// by popup.ResolveInput and the resolved name is loaded. A name that does not resolve
        /// leaves the column lists empty. Unlike the dropdown handlers, this one does not reset
        /// Status.
        /// </summary>
        private async Task OnNewTableValueChanged(String args)
        {
            try
            {
                newTableValue = args;
                using (CancelScope scope = new CancelScope(popup.AebQxk))
                {
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);

                    if (String.IsNullOrEmpty(args))
                        await LoadNewColumns(true, newTable, scope.AebQxk);
                    else
                    {
                        String resolved = await popup.ResolveInput(args, scope.AebQxk);
                        await LoadNewColumns(true, resolved, scope.AebQxk);
                    }
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                    Status = "!Exception " + e.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }

        private String newWorksheet;
        /// <summary>
        /// Works like NewTable but raises no PropertyChanged; a non-empty value switches
        /// NewSourceTab to the worksheet tab.
        /// </summary>
        public String NewWorksheet
        {
            get { return newWorksheet; }
            set {
                if (newWorksheet != value)
                {
                    newWorksheet = value;
                    if (!String.IsNullOrEmpty(value))
                        NewSourceTab = 1;
                }
            }
        }

        /// <summary>
        /// Sheet dropdown handler, following the same pattern as OnNewTableChanged but with the
        /// table flag false.
        /// </summary>
        private async Task OnNewWorksheetChanged(ChangeEventArgs<String, String> args)
        {
            if (args == null)
                return;

            Status = description;

            try
            {
                using (CancelScope scope = new CancelScope(popup.AebQxk))
                {
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);

                    String selected = args.ItemData;
                    newWorksheet = selected;
                    await LoadNewColumns(false, newWorksheet, scope.AebQxk);
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                    Status = "!Exception " + e.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }

        private String newWorksheetValue;
        /// <summary>
        /// Typed or picked sheet reference; SaveSettings prefers it over NewWorksheet when it is
        /// non-empty.
        /// </summary>
        public String NewWorksheetValue
        {
            get { return newWorksheetValue; }
            set {
                newWorksheetValue = value;
                OnPropertyChanged(nameof(NewWorksheetValue));
            }
        }

        /// <summary>
        /// Same flow as OnNewTableValueChanged, but for sheets: empty text reloads from
        /// NewWorksheet.
        /// </summary>
        private async Task OnNewWorksheetValueChanged(String args)
        {
            try
            {
                newWorksheetValue = args;
                using (CancelScope scope = new CancelScope(popup.AebQxk))
                {
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);

                    if (String.IsNullOrEmpty(args))
                        await LoadNewColumns(false, newWorksheet, scope.AebQxk);
                    else
                    {
                        String resolved = await popup.ResolveInput(args, scope.AebQxk);
                        await LoadNewColumns(false, resolved, scope.AebQxk);
                    }
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                    Status = "!Exception " + e.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }


        private String otherColumn;
        /// <summary>
        /// Column of the other source to compare against; it may be a "♦" placeholder added by
        /// LoadSettings.
        /// </summary>
        public String OtherColumn
        {
            get { return otherColumn; }
            set {
                if (otherColumn != value)
                {
                    otherColumn = value;
                    OnPropertyChanged(nameof(OtherColumn));
                }
            }
        }

        private Int32 newAlignTab;
        /// <summary>
        /// 1 makes SaveSettings write only the align line instead of keys, and 0 makes it write the
        /// selected keys. The setter always notifies, even when the value does not change.
        /// </summary>
        public Int32 NewAlignTab
        {
            get { return newAlignTab; }
            set {
                newAlignTab = value;
                OnPropertyChanged(nameof(NewAlignTab));
            }
        }
        private bool newIgnoreCase;
        public bool NewIgnoreCase
        {
            get { return newIgnoreCase; }
            set
            {
                if (newIgnoreCase != value)
                {
                    newIgnoreCase = value;
                    OnPropertyChanged(nameof(NewIgnoreCase));
                }
            }
        }
        private bool newIgnoreSpaces;
        public bool NewIgnoreSpaces
        {
            get { return newIgnoreSpaces; }
            set
            {
                if (newIgnoreSpaces != value)
                {
                    newIgnoreSpaces = value;
                    OnPropertyChanged(nameof(NewIgnoreSpaces));
                }
            }
        }
        /// <summary>
        /// Selected key columns for mode 0. While null, no key lines are written.
        /// </summary>
        private String[] newKeys;
        public String[] NewKeys
        {
            get { return newKeys; }
            set
            {
                if (newKeys != value)
                {
                    newKeys = value;
                    OnPropertyChanged(nameof(NewKeys));
                }
            }
        }

        /// <summary>
        /// Defaults to the first entry of the type code 2 list.
        /// </summary>
        private String newComparison = raldaDex.g[3849];
        public String NewComparison
        {
            get { return newComparison; }
            set
            {
                if (newComparison != value)
                {
                    newComparison = value;
                    OnPropertyChanged(nameof(NewComparison));
                }
            }
        }
        private String newColumnName;
        /// <summary>
        /// Output name; SaveSettings fills it with NewComparison when it is empty.
        /// </summary>
        public String NewColumnName
        {
            get { return newColumnName; }
            set
            {
                if (newColumnName != value)
                {
                    newColumnName = value;
                    OnPropertyChanged(nameof(NewColumnName));
                }
            }
        }

        /// <summary>
        /// Source tab for mode 1: 0 for a table, 1 for a worksheet.
        /// </summary>
        public Int32 AllSourceTab { get; set; }
        private String allTable;
        /// <summary>
        /// A non-empty value switches AllSourceTab to the table tab; no PropertyChanged is raised.
        /// </summary>
        public String AllTable
        {
            get { return allTable; }
            set
            {
                if (allTable != value)
                {
                    allTable = value;
                    if (!String.IsNullOrEmpty(value))
                        AllSourceTab = 0;
                }
            }
        }

        /// <summary>
        /// Same pattern as OnNewTableChanged, but reloads AllKeyColumns, and the backing field is
        /// written directly, so AllSourceTab is not switched.
        /// </summary>
        private async Task OnAllTableChanged(ChangeEventArgs<String, String> args)
        {
            if (args == null)
                return;

            Status = description;

            try
            {
                using (CancelScope scope = new CancelScope(popup.AebQxk))
                {
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);

                    String selected = args.ItemData;
                    allTable = selected;
                    await LoadAllKeyColumns(true, allTable, scope.AebQxk);
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                    Status = "!Exception " + e.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }

        

        private String allTableValue;
        /// <summary>
        /// Typed or picked table reference; SaveSettings prefers it over AllTable.
        /// </summary>
        public String AllTableValue
        {
            get { return allTableValue; }
            set {
                allTableValue = value;
                OnPropertyChanged(nameof(AllTableValue));
            }
        }

        /// <summary>
        /// Stores the text and, when it is non-empty, switches to the table tab, then resolves it
        /// and reloads AllKeyColumns. Unlike the mode 0 handler, it does not mark the page busy
        /// first, and it passes empty text to ResolveInput as it is instead of reloading the
        /// dropdown table.
        /// </summary>
        private async Task OnAllTableValueChanged(String args)
        {
            String value = args;
            allTableValue = value;
            if (!String.IsNullOrEmpty(value))
                AllSourceTab = 0;

            try
            {
                using (CancelScope scope = new CancelScope(popup.AebQxk))
                {
                    String resolved = await popup.ResolveInput(value, scope.AebQxk);
                    await LoadAllKeyColumns(true, resolved, scope.AebQxk);
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                    Status = "!Exception " + e.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }
        private String allWorksheet;
        /// <summary>
        /// A non-empty value switches AllSourceTab to the worksheet tab.
        /// </summary>
        public String AllWorksheet
        {
            get { return allWorksheet; }
            set
            {
                if (allWorksheet != value)
                {
                    allWorksheet = value;
                    if (!String.IsNullOrEmpty(value))
                        AllSourceTab = 1;
                }
            }
        }

        /// <summary>
        /// Sheet dropdown handler for mode 1, which writes the backing field directly and reloads
        /// AllKeyColumns.
        /// </summary>
        private async Task OnAllWorksheetChanged(ChangeEventArgs<String, String> args)
        {
            if (args == null)
                return;

            Status = description;

            try
            {
                using (CancelScope scope = new CancelScope(popup.AebQxk))
                {
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);

                    String selected = args.ItemData;
                    allWorksheet = selected;
                    await LoadAllKeyColumns(false, allWorksheet, scope.AebQxk);
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                    Status = "!Exception " + e.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }

        private String allWorksheetValue;
        /// <summary>
        /// Typed or picked sheet reference; SaveSettings prefers it over AllWorksheet.
        /// </summary>
        public String AllWorksheetValue
        {
            get { return allWorksheetValue; }
            set
            {
                allWorksheetValue = value;
                OnPropertyChanged(nameof(AllWorksheetValue));
            }
        }

        /// <summary>
        /// Same as OnAllTableValueChanged, but with the worksheet tab and the table flag false.
        /// </summary>
        private async Task OnAllWorksheetValueChanged(String args)
        {
            String value = args;
            allWorksheetValue = value;
            if (!String.IsNullOrEmpty(value))
                AllSourceTab = 1;

            try
            {
                using (CancelScope scope = new CancelScope(popup.AebQxk))
                {
                    String resolved = await popup.ResolveInput(value, scope.AebQxk);
                    await LoadAllKeyColumns(false, resolved, scope.AebQxk);
                }
            }
            catch (Exception e)
            {
                if (Status != null)
                    Status = "!Exception " + e.Message;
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
        /// Column names shared with the chosen source, offered as candidates for AllKeys.
        /// </summary>
        public ObservableCollection<String> AllKeyColumns { get; set; } = new ObservableCollection<String>();
        /// <summary>
        /// The four type code 2 entries plus raldaDex.g[1048].
        /// </summary>
        public ObservableCollection<String> AllNumberComparisons { get; set; } = new ObservableCollection<String>() { raldaDex.g[3849], raldaDex.g[462], raldaDex.g[6510], raldaDex.g[6509] , raldaDex.g[1048] };
        private String allNumberComparison = raldaDex.g[3849];
        public String AllNumberComparison
        {
            get { return allNumberComparison; }
            set
            {
                if (allNumberComparison != value)
                {
                    allNumberComparison = value;
                    OnPropertyChanged(nameof(AllNumberComparison));
                }
            }
        }

        /// <summary>
        /// Choices for AllDateComparison, ending with the same raldaDex.g[1048] entry as the number
        /// list.
        /// </summary>
        public ObservableCollection<String> AllDateComparisons { get; set; } = new ObservableCollection<String>() { raldaDex.g[6555], raldaDex.g[6556], raldaDex.g[6557], raldaDex.g[6558], raldaDex.g[1048] };
        private String allDateComparison = raldaDex.g[6555];
        public String AllDateComparison
        {
            get { return allDateComparison; }
            set
            {
                if (allDateComparison != value)
                {
                    allDateComparison = value;
                    OnPropertyChanged(nameof(AllDateComparison));
                }
            }
        }

        private Int32 allAlignTab;
        /// <summary>
        /// Same meaning as NewAlignTab, for mode 1.
        /// </summary>
        public Int32 AllAlignTab
        {
            get { return allAlignTab; }
            set
            {
                allAlignTab = value;
                OnPropertyChanged(nameof(AllAlignTab));
            }
        }
        private bool allIgnoreCase;
        public bool AllIgnoreCase
        {
            get { return allIgnoreCase; }
            set
            {
                if (allIgnoreCase != value)
                {
                    allIgnoreCase = value;
                    OnPropertyChanged(nameof(AllIgnoreCase));
                }
            }
        }
        private bool allIgnoreSpaces;
        public bool AllIgnoreSpaces
        {
            get { return allIgnoreSpaces; }
            set
            {
                if (allIgnoreSpaces != value)
                {
                    allIgnoreSpaces = value;
                    OnPropertyChanged(nameof(AllIgnoreSpaces));
                }
            }
        }
        /// <summary>
        /// Selected key columns for mode 1; LoadSettings sets them in setting order.
        /// </summary>
        private String[] allKeys;
        public String[] AllKeys
        {
            get { return allKeys; }
            set
            {
                if (allKeys != value)
                {
                    allKeys = value;
                    OnPropertyChanged(nameof(AllKeys));
                }
            }
        }
    }
}
