/*
 * Builds a dialog that attaches conversion options to individual columns of the popup's "ᴁ Current
 * Table" and returns them as step lines. After the first render, Initialize loads culture lists
 * and parses the popup's stored StepLines into columnTransforms, which has one slot per column.
 * Entries it cannot match go to unmatchedColumns. Aeq4k1kV is the list shown to the user: first
 * one item per column, then the unmatched entries. The Clear, Set and selection-loading code map a
 * list index back to a column on that basis. Selecting items loads their stored options into the
 * many option properties, Set writes the properties back as option text, and OK serializes
 * everything through BuildCommands into popup.ResultLines.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.Function
{
    public partial class FunctionConvert
    {
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged, unlike the
        /// option properties further down, which compare first. Initialize and OnButtonClick set it
        /// true at the start and false in their finally blocks, and OnButtonClick returns early
        /// while it is true, so a second click during work is dropped.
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

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The caller's member name fills name, so property setters call this with no argument; a
        /// null name raises nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name is not null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Starts true, so the component counts as busy from construction until Initialize's
        /// finally block clears it after the first render.
        /// </summary>
        private bool isBusy = true;
        /// <summary>
        /// Options tab index, 0 to 2. LoadSelectedOptions sets it from the prefix of the stored
        /// options, and SetOptionsAsync combines it with the column type code to pick which option
        /// group to write.
        /// </summary>
        private int SelectedTab { get; set; }
        /// <summary>
        /// Filled from the g[4872] command line in ApplyCommandsAsync; BuildCommands writes it into
        /// the header and into its own line when it is not empty.
        /// </summary>
        private string Notes { get; set; }

        /// <summary>
        /// Also serves as a marker value: AeKkQj compares StatusText against it, and OnButtonClick
        /// resets StatusText to it before each action.
        /// </summary>
        private static string description = "Change text, number or date columns into defined text, number or date equivalents";
        public string StatusText { get; set; } = description;
        string pageKey;

        /// <summary>
        /// Assigned only when OnInitialized finds pageKey in raldaDex.OpenPopups; every read of the
        /// current table, step lines and result lines goes through it.
        /// </summary>
        PopupWindow popup;
        /// <summary>
        /// Step lines in and out: it starts as the popup's StepLines, is replaced with an empty
        /// list once ApplyCommandsAsync has consumed it, and is rebuilt by BuildCommands before it
        /// becomes popup.ResultLines.
        /// </summary>
        List<string> commands = new List<string>();

        protected override void OnInitialized()
        {
            // The key built here is only used to look up raldaDex.OpenPopups; when no entry
            // exists, popup stays null and commands keeps its empty list.
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                // This assignment shares the popup's list object rather than copying it;
                // ApplyCommandsAsync later points commands at a new list instead of clearing this
                // one, so the popup's StepLines are left as they were.
                commands = popup.StepLines;
            }
        }

        protected override async Task OnAfterRenderAsync(bool agFirstRun)
        {
            // Initialization happens only on the first render; later renders return here
            // immediately.
            if (!agFirstRun) return;

            try
            {
                await Initialize();
            }
            catch (Exception ex)
            {
                // Separates a cancelled scope from other failures so that each gets its own
                // message through raldaDex.Ae5vj1jK.AeJ3y3jJ. In both cases the page is then
                // finished, so a failed start closes the popup.
                if (raldaDex.Ae5vj1jK.ScopeSource is not null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                }
                else
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + ex?.Message);
                }
                await popup.FinishPage();
            }
        }

        /// <summary>
        /// One slot per column of the current table, indexed like ColumnNames. A non-null value
        /// always begins with raldaDex.MessageSeparator followed by option text, whether it was
        /// parsed in ApplyCommandsAsync or built in SetOptionsAsync.
        /// </summary>
        string[] columnTransforms;
        /// <summary>
        /// Command entries whose column was found neither by name nor by letters. They are kept
        /// verbatim, listed after the columns, and written back by BuildCommands, so they survive a
        /// round trip.
        /// </summary>
        List<string> unmatchedColumns = new List<string>();
        async Task Initialize()
        {
            IsBusy = true;

            try
            {
                try
                {
                    // columnTransforms[i] is the transformation that needs to be applied to column i
                    // If it is null, no transformation is intended
                    var columnNames = popup.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;
                    // Allocated only once, with the column count at that moment, so running
                    // Initialize again keeps earlier transforms.
                    if (columnTransforms == null) columnTransforms = new string[columnNames.Count];

                    // Culture defaults for AeYy2j and AeY1wz are set here, before any selection
                    // can load stored culture values over them.
                    LoadCultures();

                    if (commands?.Count > 0)
                    {
                        await ApplyCommandsAsync();
                    }
                    // Runs even when there are no commands, so a successful Initialize always
                    // lists every column.
                    RefreshColumnList();
                }
                catch (Exception ex)
                {
                    // Errors in this block end up in StatusText rather than propagating, so
                    // OnAfterRenderAsync's catch does not see them and the page stays open.
                    if (StatusText is not null) StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // The same guard on raldaDex.Ae8xbQZ and raldaDex.Ae6k6q7zK appears wherever this
                // file finishes a piece of UI work.
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

                // Cleared in finally, so the dialog becomes usable again even after an exception.
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Goes through each stored line once. A g[4872] line sets Notes, a g[6377] line switches
        /// to letter mode, and a g[6559] line assigns a transform to one column or keeps the entry
        /// as unmatched. The resulting list is shown at the end.
        /// </summary>
        async Task ApplyCommandsAsync()
        {
            // Matching starts in name mode until the letter-mode flag line is read; each column
            // entry is then resolved either by name or by its column letters.
            Ae0y9vx = true;

            var columnNames = popup.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;

            foreach (var x in commands)
            {
                // Null or empty lines are skipped.
                if (string.IsNullOrEmpty(x)) continue;

                if (x.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                {
                    // Takes everything after the first '='; if the line has no '=', IndexOf
                    // returns -1 and the whole line is kept.
                    var m = x[(x.IndexOf('=') + 1)..];
                    Notes = m;
                }
                else if (x.StartsWith(raldaDex.g[6377], StringComparison.OrdinalIgnoreCase))
                {
                    // Entries read before this line were already resolved by name; every entry
                    // after it is resolved by letters. The Ae0y9vx setter also rebuilds the list
                    // at this point.
                    Ae0y9vx = false;
                }
                else if (x.StartsWith(raldaDex.g[6559], StringComparison.OrdinalIgnoreCase))
                {
                    var m = x[(x.IndexOf('=') + 1)..];
                    var entry = m;
                    if (entry is not null)
                    {
                        var markerIndex = entry.IndexOf(raldaDex.MessageSeparator);
                        // The separator must come after at least one character. Entries where it
                        // is missing or at position 0 are dropped, neither matched nor kept as
                        // unmatched.
                        if (markerIndex > 0)
                        {
                            // The transform keeps the separator itself, which is the same form
                            // SetOptionsAsync stores.
                            var transform = entry[markerIndex..];
                            if (Ae0y9vx)
                            {
                                // The name is the text between the first space and the separator.
                                // For example, "C Total" followed by the separator and options
                                // gives columnName "Total". The comparison is exact and
                                // case-sensitive, and the first column with that name wins.
                                var columnName = entry.Substring(entry.IndexOf(' ') + 1, entry.IndexOf(raldaDex.MessageSeparator) - entry.IndexOf(' ') - 1);
                                var found = false;
                                for (int i = 0; i < columnNames.Count; i++)
                                {
                                    if (columnNames[i] == columnName)
                                    {
                                        found = true;
                                        columnTransforms[i] = transform;
                                        break;
                                    }
                                }
                                if (!found) unmatchedColumns.Add(entry);
                            }
                            else
                            {
                                // The letters are the text before the first space, "C" in the
                                // example above. They are compared with raldaDex.IndexToLetters(i)
                                // for each column index until one matches.
                                var letters = entry[..entry.IndexOf(' ')];
                                var found = false;
                                for (int i = 0; i < columnNames.Count; i++)
                                {
                                    if (raldaDex.IndexToLetters(i) == letters)
                                    {
                                        found = true;
                                        columnTransforms[i] = transform;
                                        break;
                                    }
                                }
                                if (!found) unmatchedColumns.Add(entry);
                            }
                        }
                    }
                }
            }

            // Replacing commands means the stored lines are applied only once; on OK,
            // BuildCommands regenerates them from columnTransforms.
            commands = new List<string>();
            RefreshColumnList();

            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
        }

        /// <summary>
        /// Serializes the current state into commands in this order: a header chosen by mode and
        /// Notes, the Notes line, the letter-mode flag line, one line per column that has a
        /// transform, the unmatched entries, and a closing g[6563] line.
        /// </summary>
        private void BuildCommands()
        {
            // With an empty list the method returns without touching commands, so OK then passes
            // on whatever commands already held.
            if (Aeq4k1kV.Count == 0) return;

            var result = new List<string>();
            if (Ae0y9vx)
            {
                if (!string.IsNullOrEmpty(Notes))
                {
                    result.Add("FUNCTION " + raldaDex.g[6560] + Notes);
                    result.Add(raldaDex.g[4872] + Notes);
                }
                else result.Add("FUNCTION " + raldaDex.g[6561]);
            }
            else
            {
                if (!string.IsNullOrEmpty(Notes))
                {
                    result.Add("FUNCTION " + raldaDex.g[6560] + Notes);
                    result.Add(raldaDex.g[4872] + Notes);
                }
                else result.Add("FUNCTION " + raldaDex.g[6562]);
                // This g[6377] line is what ApplyCommandsAsync reads to switch Ae0y9vx off when
                // the commands are reloaded.
                result.Add(raldaDex.g[6377]);
            }

            var columnNames = popup.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;
            for (int i = 0; i < columnTransforms.Length; i++)
            {
                if (columnTransforms[i] != null)
                {
                    columnNames.TryGetValue(i, out var columnName);
                    if (string.IsNullOrEmpty(columnName)) columnName = "~";
                    // Each line carries the column letters, a space, the name and then the
                    // transform, so ApplyCommandsAsync can parse it in either mode. For example,
                    // index 2 named "Total" with transform T gives g[6559] + IndexToLetters(2) + "
                    // Total" + T. A missing name is written as "~".
                    result.Add(raldaDex.g[6559] + raldaDex.IndexToLetters(i) + " " + columnName + columnTransforms[i]);
                }
            }

            // Unmatched entries hold the text that followed g[6559] on their original line, so
            // adding the prefix back restores that line.
            foreach (var k in unmatchedColumns) result.Add(raldaDex.g[6559] + k);

            result.Add(raldaDex.g[6563]);
            commands = result;
        }

        async Task OnButtonClick(object tag)
        {
            // Cancel is handled before the busy check, so it finishes the page even while another
            // action is running.
            if (tag.Equals("Cancel"))
            {
                await popup.FinishPage();
                return;
            }

            // Busy start
            if (IsBusy) return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // The short delay yields so the busy state requested just above can render before the
            // work starts.
            await Task.Delay(50);
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

            try
            {
                // The scope built from popup.AebQxk covers every action below and is disposed when
                // the branch ends, including the early return in Clear.
                using (new CancelScope(popup.AebQxk))
                {
                    if (tag.Equals("Help"))
                    {
                        var description = raldaDex.g[6564];
                        raldaDex.OpenUrl($"https://help.product.example/function/{description}{raldaDex.Aevjqx}");
                    }
                    else if (tag.Equals(raldaDex.g[6565]) || tag.Equals(raldaDex.g[6566]))
                    {
                        var description = raldaDex.g[6269];
                        raldaDex.OpenUrl($"https://help.product.example/function/{description}{raldaDex.Aevjqx}");
                    }
                    else if (tag.Equals(raldaDex.g[6567]))
                    {
                        var description = raldaDex.g[6568];
                        raldaDex.OpenUrl($"https://help.product.example/function/{description}{raldaDex.Aevjqx}");
                    }
                    else if (tag.Equals(raldaDex.g[6569]))    // Clear
                    {
                        // List indexes match columns first and unmatched entries after them; the
                        // clearing loop below depends on that layout.
                        var listItems = await GetListItemsAsync();

                        // With nothing selected, the status text becomes raldaDex.g[6570]; the
                        // return still runs the finally block.
                        if (AeKW9x == null)
                        {
                            StatusText = raldaDex.g[6570];
                            return;
                        }

                        var selected = AeKW9x.ToList();

                        // Items below the column count are columns, and clearing sets their
                        // transform to null. Items at higher indexes are unmatched entries, which
                        // are removed by their text. For example, with 3 columns and 2 unmatched
                        // entries there are 5 items, and selecting item 4 removes the second
                        // unmatched entry.
                        for (int i = 0; i < listItems.Count; i++)
                        {
                            if (i < columnTransforms.Count())
                            {
                                if (selected.Contains(listItems[i])) columnTransforms[i] = null;
                            }
                            else
                            {
                                if (selected.Contains(listItems[i]) && unmatchedColumns.Contains(listItems[i])) unmatchedColumns.Remove(listItems[i]);
                            }
                        }

                        RefreshColumnList();
                    }
                    else if (tag.Equals(raldaDex.g[6571]))   // Set
                    {
                        // AeQgVj is cleared and Aeq4kxq set while options are written;
                        // LoadSelectedOptions sets both back the other way when it next completes.
                        AeQgVj = false;
                        Aeq4kxq = true;
                        await SetOptionsAsync();
                        // Setting null also raises PropertyChanged and calls LoadSelectedOptions,
                        // which returns at once for null.
                        AeKW9x = null;
                    }
                    else if (tag.Equals("OK"))
                    {
                        // BuildCommands replaces commands with a new list, so it must run before
                        // ResultLines is assigned.
                        BuildCommands();

                        popup.ResultLines = commands;
                        await popup.FinishPage();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in an action is reported in StatusText and the dialog stays open.
                if (StatusText is not null) StatusText = "!Exception " + ex?.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
            // Busy end
        }
        /// <summary>
        /// For each selected item, finds its list index. If ColumnTypeCodes contains that index, it
        /// builds option text from the properties of the current tab and stores it as
        /// MessageSeparator plus that text. Only the branch whose tab flag, SelectedTab and type
        /// code all match contributes; otherwise the builder stays empty and the column keeps its
        /// previous transform.
        /// </summary>
        private async Task SetOptionsAsync()
        {
            var table = popup.OpeningPane.NamedTables["ᴁ Current Table"];
            var columnTypes = table.ColumnTypeCodes;
            var columnNames = table.ColumnNames;

            if (AeKW9x != null)
            {
                var selected = AeKW9x.ToList();
                if (selected is not null)
                {
                    var listItems = await GetListItemsAsync();

                    for (int i = 0; i < selected.Count; i++)
                    {
                        var t = selected[i];
                        if (string.IsNullOrEmpty(t)) continue;

                        // The index is found by the item's text, so when two items have identical
                        // text the first one wins.
                        int index = -1;
                        for (int j = 0; j < listItems.Count; j++)
                        {
                            if (listItems[j] == t)
                            {
                                index = j;
                                break;
                            }
                        }
                        if (index < 0) continue;

                        if (columnTypes.ContainsKey(index))
                        {
                            var columnType = columnTypes[index];

                            var sb = new StringBuilder();

                            // Tab 0 for type code 1: the g[408] prefix is added only when at least
                            // one flag is on, then one fragment per flag in a fixed order.
                            // Truncation comes last and writes g[6579] plus the length only when
                            // the length is not empty.
                            if (AeX2qXk && SelectedTab == 0 && columnType == 1)
                            {
                                if (Aeq7v3w0j || Ae8k4wq || AeQ3bb || Ae3g9wW || Aewb7q || AeWbz || Ae7wB0x || AeWbJ) sb.Append(raldaDex.g[408]);

                                if (Aeq7v3w0j) sb.Append(raldaDex.g[6572]);
                                if (Ae8k4wq) sb.Append(raldaDex.g[6573]);
                                if (AeQ3bb) sb.Append(raldaDex.g[6574]);
                                if (Aewb7q) sb.Append(raldaDex.g[6575]);
                                if (AeWbz) sb.Append(raldaDex.g[6576]);
                                if (Ae7wB0x) sb.Append(raldaDex.g[6577]);
                                if (AeWbJ) sb.Append(raldaDex.g[6578]);
                                if (Ae3g9wW)
                                {
                                    if ((AeJz0wv ?? string.Empty).Length > 0)
                                        sb.Append(raldaDex.g[6579]).Append(AeJz0wv);
                                }
                            }
                            else if (AeX2qXk && SelectedTab == 1 && columnType == 1)
                            {
                                // Tab 1 always begins with g[409]; the culture after g[6581] is
                                // written only in mode g[6580].
                                sb.Append(raldaDex.g[409]);

                                if (AeVK0w2z == raldaDex.g[6580])
                                {
                                    sb.Append(raldaDex.g[6581]).Append(AeY1wz);
                                }
                                if (AeVK0w2z == raldaDex.g[6582])
                                {
                                    sb.Append(raldaDex.g[6583]);
                                }
                            }
                            else if (AeX2qXk && SelectedTab == 2 && columnType == 1)
                            {
                                // Tab 2 writes either the g[6584] mode fragment or the format
                                // text. The timezone fragment is added only when one of them was
                                // written, so an empty format in another mode stores nothing.
                                if (AeVqQ7x == raldaDex.g[6584])
                                {
                                    sb.Append(raldaDex.g[6585]);
                                }
                                else if (!string.IsNullOrEmpty(Ae5qBG1q))
                                {
                                    sb.Append(raldaDex.g[6586]).Append(Ae5qBG1q);
                                }

                                if (sb.Length != 0)
                                {
                                    if (AeV5ky2g == raldaDex.g[6587])
                                    {
                                        sb.Append(raldaDex.g[6588]);
                                    }
                                    else if (AeV5ky2g == raldaDex.g[6611])
                                    {
                                        sb.Append(raldaDex.g[6589]);
                                    }
                                }
                            }
                            else if (Aejb0q9v && SelectedTab == 0 && columnType == 2)
                            {
                                // A format and a culture are both required: the culture follows
                                // g[6590], then g[1085] and the format. If either is missing,
                                // nothing is stored.
                                if (!string.IsNullOrEmpty(AeJk3bW) && AeYy2j != null)
                                {
                                    sb.Append(raldaDex.g[6590]).Append(AeYy2j);
                                    sb.Append(raldaDex.g[1085]).Append(AeJk3bW);
                                }
                            }
                            else if (Aejb0q9v && SelectedTab == 1 && columnType == 2)
                            {
                                // The first matching mode wins; the decimals value is written only
                                // in mode g[6591] and only when AeBB8k is not null.
                                if (Ae5vkyW == raldaDex.g[6591] && AeBB8k != null)
                                {
                                    sb.Append(raldaDex.g[6592]).Append(AeBB8k);
                                }
                                else if (Ae5vkyW == raldaDex.g[6593])
                                {
                                    sb.Append(raldaDex.g[6594]);
                                }
                                else if (Ae5vkyW == raldaDex.g[6595])
                                {
                                    sb.Append(raldaDex.g[6596]);
                                }
                                else if (Ae5vkyW == raldaDex.g[6597])
                                {
                                    sb.Append(raldaDex.g[6598]);
                                }
                                else if (Ae5vkyW == raldaDex.g[6599])
                                {
                                    sb.Append(raldaDex.g[6600]);
                                }
                            }
                            else if (Aejb0q9v && SelectedTab == 2 && columnType == 2)
                            {
                                if (Aev0kyy == raldaDex.g[6601])
                                {
                                    sb.Append(raldaDex.g[6602]);
                                }
                                else if (Aev0kyy == raldaDex.g[6603] && Ae6y8yQ != null)
                                {
                                    sb.Append(raldaDex.g[6604]).Append(Ae6y8yQ);
                                }
                                else if (Aev0kyy == raldaDex.g[6605] && (Ae6v9qv != null))
                                {
                                    // The date is written as yyyy-MM-dd, the pattern
                                    // LoadSelectedOptions parses back with the invariant culture.
                                    sb.Append(raldaDex.g[6606]).Append(Ae6v9qv?.ToString("yyyy-MM-dd"));
                                }
                            }
                            else if (Ae6jG9wK && SelectedTab == 0 && columnType == 3)
                            {
                                // Ae5vqqq is tested with Contains, not equality. The first two
                                // cases write g[6608] with a fixed g[406] or g[407]; otherwise a
                                // non-empty Aejk1bk is written after g[6610], followed by an
                                // optional timezone fragment.
                                if (Ae5vqqq.Contains(raldaDex.g[6607]))
                                {
                                    sb.Append(raldaDex.g[6608]).Append(raldaDex.g[406]);
                                }
                                else if (Ae5vqqq.Contains(raldaDex.g[6609]))
                                {
                                    sb.Append(raldaDex.g[6608]).Append(raldaDex.g[407]);
                                }
                                else if ((Aejk1bk ?? string.Empty).Length > 0)
                                {
                                    sb.Append(raldaDex.g[6610]).Append(Aejk1bk);

                                    if (Ae0vK9yb == raldaDex.g[6587])
                                    {
                                        sb.Append(raldaDex.g[6588]);
                                    }
                                    else if (Ae0vK9yb == raldaDex.g[6611])
                                    {
                                        sb.Append(raldaDex.g[6589]);
                                    }
                                }
                            }
                            else if (Ae6jG9wK && SelectedTab == 1 && columnType == 3)
                            {
                                // These modes mirror the type-code-2 tab 2 branch; the unit or the
                                // yyyy-MM-dd start date is written only when it is set.
                                if (Ae2vKY3v == raldaDex.g[6601])
                                {
                                    sb.Append(raldaDex.g[6612]);
                                }
                                else if (Ae2vKY3v == raldaDex.g[6580] && Ae7y8b3x != null)
                                {
                                    sb.Append(raldaDex.g[6613]).Append(Ae7y8b3x);
                                }
                                else if (Ae2vKY3v == raldaDex.g[6605] && (AevQ8k != null))
                                {
                                    sb.Append(raldaDex.g[6614]).Append(AevQ8k?.ToString("yyyy-MM-dd"));
                                }
                            }
                            else if (Ae6jG9wK && SelectedTab == 2 && columnType == 3)
                            {
                                // There are eight fixed choices; an Ae5vk6yK value that matches
                                // none of them stores nothing.
                                if (Ae5vk6yK == raldaDex.g[6615])
                                {
                                    sb.Append(raldaDex.g[6616]);
                                }
                                else if (Ae5vk6yK == raldaDex.g[6617])
                                {
                                    sb.Append(raldaDex.g[6618]);
                                }
                                else if (Ae5vk6yK == raldaDex.g[6619])
                                {
                                    sb.Append(raldaDex.g[6620]);
                                }
                                else if (Ae5vk6yK == raldaDex.g[6621])
                                {
                                    sb.Append(raldaDex.g[6622]);
                                }
                                else if (Ae5vk6yK == raldaDex.g[6623])
                                {
                                    sb.Append(raldaDex.g[6624]);
                                }
                                else if (Ae5vk6yK == raldaDex.g[6625])
                                {
                                    sb.Append(raldaDex.g[6626]);
                                }
                                else if (Ae5vk6yK == raldaDex.g[6587])
                                {
                                    sb.Append(raldaDex.g[6627]);
                                }
                                else if (Ae5vk6yK == raldaDex.g[6611])
                                {
                                    sb.Append(raldaDex.g[6628]);
                                }
                            }

                            // An empty builder leaves the column's existing transform in place;
                            // removing a transform is done only by Clear.
                            if (sb.Length > 0)
                            {
                                columnTransforms[index] = raldaDex.MessageSeparator + sb.ToString();
                            }
                        }
                    }
                }
            }

            // Rebuilding the list also sets AeKW9x to null.
            RefreshColumnList();
        }
        /// <summary>
        /// Rebuilds Aeq4k1kV in index order: one item per column, then the unmatched entries. Name
        /// mode shows the name plus any transform; letter mode shows the letters with the name in
        /// parentheses. For example, index 0 named "Id" with no transform shows "Id", or
        /// IndexToLetters(0) + " (Id)".
        /// </summary>
        private void RefreshColumnList()
        {
            // Populate Aeq4k1kV listbox
            Aeq4k1kV.Clear();
            // Clearing the selection calls LoadSelectedOptions, which returns at once for null.
            AeKW9x = null;

            var columnNames = popup.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;
            // The loop runs to ColumnNames.Count but reads columnTransforms, so that array must
            // already exist with at least that length, as Initialize ensures.
            for (int i = 0; i < columnNames.Count; i++)
            {
                columnNames.TryGetValue(i, out var columnName);
                if (string.IsNullOrEmpty(columnName)) columnName = "~";
                var label = raldaDex.IndexToLetters(i) + " (" + columnName + ")";

                if (Ae0y9vx)
                {
                    if (columnTransforms[i] != null) Aeq4k1kV.Add(columnName + columnTransforms[i]);   //Parantheses not used for Name option
                    else Aeq4k1kV.Add(columnName);
                }
                else
                {
                    if (columnTransforms[i] != null) Aeq4k1kV.Add(label + columnTransforms[i]);
                    else Aeq4k1kV.Add(label);
                }
            }

            foreach (var k in unmatchedColumns) Aeq4k1kV.Add(k);
        }
        /// <summary>
        /// Fills both culture lists with the same entries and points both culture properties at the
        /// entry for the current culture.
        /// </summary>
        private void LoadCultures()
        {
            var cultures = new List<string>();
            AeQ9y1wB.Clear();
            AeQY9wg.Clear();

            foreach (var culture in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures))
                cultures.Add(culture.Name + raldaDex.g[230] + culture.DisplayName + raldaDex.g[332]);
            // The default string sort puts entries in order of the culture name at their start.
            cultures.Sort();

            var current = System.Globalization.CultureInfo.CurrentCulture.Name;
            foreach (var c in cultures)
            {
                AeQ9y1wB.Add(c);
                AeQY9wg.Add(c);
                // After the first match, current holds that whole entry, so a later entry matches
                // only if it begins with the full entry; in effect the first entry starting with
                // the culture name is chosen. If none matches, both defaults stay the bare culture
                // name.
                if (c.StartsWith(current)) current = c;
            }

            AeYy2j = current;
            AeY1wz = current;
        }
        /// <summary>
        /// Returns one of three raldaDex.g values by comparing StatusText with description and with
        /// the waiting text. Any other status, exception messages included, gives g[4808].
        /// </summary>
        public string AeKkQj
        {
            get
            {
                if (StatusText == description) return raldaDex.g[4806];
                else if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...") return raldaDex.g[4807];
                return raldaDex.g[4808];
            }
        }
        /// <summary>
        /// Raises a change only when the value actually changes. OnButtonClick sets it true before
        /// SetOptionsAsync, and LoadSelectedOptions sets it false when it finishes.
        /// </summary>
        public bool Aeq4kxq
        {
            get => settingOptions;
            set
            {
                if (settingOptions != value)
                {
                    settingOptions = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool settingOptions;
        /// <summary>
        /// Cleared by the Set action and set true at the end of LoadSelectedOptions; a change is
        /// raised only when the value differs.
        /// </summary>
        public bool AeQgVj
        {
            get => optionsLoaded;
            set
            {
                if (optionsLoaded != value)
                {
                    optionsLoaded = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool optionsLoaded;

        bool byName = true;
        /// <summary>
        /// Items of the column list. Their index order, columns then unmatched entries, is how
        /// Clear, Set and LoadSelectedOptions map an item back to a column.
        /// </summary>
        public ObservableCollection<string> Aeq4k1kV { get; set; } = new();


        /// <summary>
        /// Changing the mode rebuilds the list at once, because item texts differ between modes;
        /// the rebuild also clears the selection.
        /// </summary>
        public bool Ae0y9vx
        {
            get => byName;
            set
            {
                if (byName != value)
                {
                    byName = value;
                    OnPropertyChanged();
                    RefreshColumnList();
                }
            }
        }

        string[] selectedColumns;
        /// <summary>
        /// Every assignment, even of the same array, raises a change and reloads options from the
        /// first usable selected item.
        /// </summary>
        public string[] AeKW9x
        {
            get => selectedColumns;
            set
            {
                selectedColumns = value;
                OnPropertyChanged();

                LoadSelectedOptions();
            }
        }

        /// <summary>
        /// Awaits first, then prefers the data list of columnListBox when that reference is set,
        /// falling back to a copy of Aeq4k1kV. A null data list gives an empty list, and every
        /// index lookup then fails.
        /// </summary>
        async Task<List<string>> GetListItemsAsync()
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            List<string> items = Aeq4k1kV.ToList();

            if (columnListBox != null)
            {
                var dataList = columnListBox.GetDataList();
                if (dataList == null) items = new();
                else items = dataList.ToList();
            }

            return items;
        }


        bool showTextTabs = true;
        /// <summary>
        /// LoadSelectedOptions turns on exactly one of the three tab-group flags according to the
        /// type code; SetOptionsAsync writes options only in a branch whose flag is on. Text starts
        /// on and the other two off.
        /// </summary>
        public bool AeX2qXk
        {
            get => showTextTabs;
            set
            {
                if (showTextTabs != value)
                {
                    showTextTabs = value;
                    OnPropertyChanged();
                }
            }
        }

        bool showNumberTabs;
        public bool Aejb0q9v
        {
            get => showNumberTabs;
            set
            {
                if (showNumberTabs != value)
                {
                    showNumberTabs = value;
                    OnPropertyChanged();
                }
            }
        }

        bool showDateTabs;
        public bool Ae6jG9wK
        {
            get => showDateTabs;
            set
            {
                if (showDateTabs != value)
                {
                    showDateTabs = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The eight text flags feed the tab 0 branch for type code 1. The first three start on, so
        /// Set with no changes still writes their fragments for such a column.
        /// </summary>
        bool trimSpaces = true;
        public bool Aeq7v3w0j
        {
            get => trimSpaces;
            set
            {
                if (trimSpaces != value)
                {
                    trimSpaces = value;
                    OnPropertyChanged();
                }
            }
        }

        bool removeNewLines = true;
        public bool Ae8k4wq
        {
            get => removeNewLines;
            set
            {
                if (removeNewLines != value)
                {
                    removeNewLines = value;
                    OnPropertyChanged();
                }
            }
        }

        bool removeNonPrintable = true;
        public bool AeQ3bb
        {
            get => removeNonPrintable;
            set
            {
                if (removeNonPrintable != value)
                {
                    removeNonPrintable = value;
                    OnPropertyChanged();
                }
            }
        }

        bool truncate;
        public bool Ae3g9wW
        {
            get => truncate;
            set
            {
                if (truncate != value)
                {
                    truncate = value;
                    OnPropertyChanged();
                }
            }
        }

        string truncateLength;
        /// <summary>
        /// Entering a non-empty length also turns Ae3g9wW on, since a length is written only when
        /// that flag is on.
        /// </summary>
        public string AeJz0wv
        {
            get => truncateLength;
            set
            {
                if (truncateLength != value)
                {
                    truncateLength = value;
                    OnPropertyChanged();
                    if (!string.IsNullOrEmpty(value)) Ae3g9wW = true;
                }
            }
        }
        bool upperCase;
        public bool Aewb7q
        {
            get => upperCase;
            set
            {
                if (upperCase != value)
                {
                    upperCase = value;
                    OnPropertyChanged();
                }
            }
        }

        bool lowerCase;
        public bool AeWbz
        {
            get => lowerCase;
            set
            {
                if (lowerCase != value)
                {
                    lowerCase = value;
                    OnPropertyChanged();
                }
            }
        }


        bool urlEncode;
        public bool Ae7wB0x
        {
            get => urlEncode;
            set
            {
                if (urlEncode != value)
                {
                    urlEncode = value;
                    OnPropertyChanged();
                }
            }
        }

        bool urlDecode;
        public bool AeWbJ
        {
            get => urlDecode;
            set
            {
                if (urlDecode != value)
                {
                    urlDecode = value;
                    OnPropertyChanged();
                }
            }
        }

        string textToNumberMode = raldaDex.g[6580];
        /// <summary>
        /// SetOptionsAsync compares this with g[6580] and g[6582]; the setter always raises a
        /// change, even for the same value.
        /// </summary>
        public string AeVK0w2z
        {
            get => textToNumberMode;
            set
            {
                textToNumberMode = value;
                OnPropertyChanged();
            }
        }

        string textToNumberCulture;
        /// <summary>
        /// Picking a non-null culture switches AeVK0w2z to g[6580], the only mode that writes the
        /// culture.
        /// </summary>
        public string AeY1wz
        {
            get => textToNumberCulture;
            set
            {
                if (textToNumberCulture != value)
                {
                    textToNumberCulture = value;
                    OnPropertyChanged();
                    if (value != null) AeVK0w2z = raldaDex.g[6580];
                }
            }
        }

        public ObservableCollection<string> AeQY9wg { get; set; } = new();
        string textToDateFormat = "yyyy-MM-dd";
        /// <summary>
        /// Written after g[6586] on tab 2 for type code 1 whenever AeVqQ7x is not g[6584];
        /// LoadSelectedOptions reads it back from the text after the first ':'.
        /// </summary>
        public string Ae5qBG1q
        {
            get => textToDateFormat;
            set
            {
                if (textToDateFormat != value)
                {
                    textToDateFormat = value;
                    OnPropertyChanged();
                }
            }
        }

        string textToDateMode = raldaDex.g[6637];
        public string AeVqQ7x
        {
            get => textToDateMode;
            set
            {
                textToDateMode = value;
                OnPropertyChanged();
            }
        }

        string textToDateTimezone = raldaDex.g[5987];
        /// <summary>
        /// A timezone fragment is written only for g[6587] or g[6611]; the default g[5987] adds
        /// nothing.
        /// </summary>
        public string AeV5ky2g
        {
            get => textToDateTimezone;
            set
            {
                textToDateTimezone = value;
                OnPropertyChanged();
            }
        }

        string numberToTextFormat = raldaDex.g[107];
        public string AeJk3bW
        {
            get => numberToTextFormat;
            set
            {
                if (numberToTextFormat != value)
                {
                    numberToTextFormat = value;
                    OnPropertyChanged();
                }
            }
        }

        SfListBox<string[], string> columnListBox;
        public ObservableCollection<string> AeQ9y1wB { get; set; } = new();
        string numberToTextCulture;
        /// <summary>
        /// Set from the culture list by LoadCultures and needed, together with AeJk3bW, before
        /// SetOptionsAsync writes anything on tab 0 for type code 2.
        /// </summary>
        public string AeYy2j
        {
            get => numberToTextCulture;
            set
            {
                if (numberToTextCulture != value)
                {
                    numberToTextCulture = value;
                    OnPropertyChanged();
                }
            }
        }

        string roundingMode = raldaDex.g[6591];
        public string Ae5vkyW
        {
            get => roundingMode;
            set
            {
                roundingMode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Choices for AeBB8k; the default decimals value is the first item.
        /// </summary>
        public ObservableCollection<string> AeQvwG { get; set; } = new ObservableCollection<string>()
        {raldaDex.g[652],raldaDex.g[1830],raldaDex.g[1832],raldaDex.g[1834],raldaDex.g[1836],raldaDex.g[1838],raldaDex.g[1840]};
        string roundingDecimals = raldaDex.g[652];
        /// <summary>
        /// Changing the decimals switches the rounding mode to g[6591], the mode that writes them.
        /// </summary>
        public string AeBB8k
        {
            get => roundingDecimals;
            set
            {
                if (roundingDecimals != value)
                {
                    roundingDecimals = value;
                    OnPropertyChanged();
                    Ae5vkyW = raldaDex.g[6591];
                }
            }
        }
        string numberToDateMode = raldaDex.g[6601];
        public string Aev0kyy
        {
            get => numberToDateMode;
            set
            {
                numberToDateMode = value;
                OnPropertyChanged();
            }
        }
        public ObservableCollection<string> AeqyWv { get; set; } = new ObservableCollection<string>() 
        {raldaDex.g[1093],raldaDex.g[1095],raldaDex.g[1094],raldaDex.g[1096],raldaDex.g[1097],raldaDex.g[1098],raldaDex.g[1099],raldaDex.g[1100],raldaDex.g[1101],raldaDex.g[1102],raldaDex.g[1103],raldaDex.g[1104],raldaDex.g[1105],raldaDex.g[1106],raldaDex.g[1107],raldaDex.g[1108],raldaDex.g[422]};
        string numberToDateUnit = raldaDex.g[1093];
        /// <summary>
        /// Changing the unit selects mode g[6603], the mode that writes the unit.
        /// </summary>
        public string Ae6y8yQ
        {
            get => numberToDateUnit;
            set
            {
                if (numberToDateUnit != value)
                {
                    numberToDateUnit = value;
                    OnPropertyChanged();
                    Aev0kyy = raldaDex.g[6603];
                }
            }
        }
        DateTime? numberToDateStart = DateTime.Today;
        /// <summary>
        /// Picking a start date selects mode g[6605]. DateTime.Today is taken when the component is
        /// created.
        /// </summary>
        public DateTime? Ae6v9qv
        {
            get => numberToDateStart;
            set
            {
                if (numberToDateStart != value)
                {
                    numberToDateStart = value;
                    OnPropertyChanged();
                    Aev0kyy = raldaDex.g[6605];
                }
            }
        }

        bool extraOption = true;
        public bool AeQjWV
        {
            get => extraOption;
            set
            {
                if (extraOption != value)
                {
                    extraOption = value;
                    OnPropertyChanged();
                }
            }
        }

        string dateToTextFormat = "yyyy-MM-dd";
        /// <summary>
        /// Read once from the current culture when the component is created.
        /// </summary>
        string DatePickerFormat { get; }= System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        public string Aejk1bk
        {
            get => dateToTextFormat;
            set
            {
                if (dateToTextFormat != value)
                {
                    dateToTextFormat = value;
                    OnPropertyChanged();
                }
            }

        }
        /// <summary>
        /// These three are plain auto-properties that raise no change event; LoadSelectedOptions
        /// and the date setter below assign them directly.
        /// </summary>
        public string Ae5vqqq { get; set; } = raldaDex.g[586];
        public string Ae0vK9yb { get; set; } = raldaDex.g[5987];
        public string Ae2vKY3v { get; set; } = raldaDex.g[6601];
        DateTime? dateToNumberStart = DateTime.Today;
        /// <summary>
        /// Picking a date switches Ae2vKY3v to g[6605], the mode that writes it.
        /// </summary>
        public DateTime? AevQ8k
        {
            get => dateToNumberStart;
            set
            {
                if (dateToNumberStart != value)
                {
                    dateToNumberStart = value;
                    OnPropertyChanged();
                    Ae2vKY3v = raldaDex.g[6605];
                }
            }
        }


        public ObservableCollection<string> AeQyWj { get; set; } = new ObservableCollection<string>() 
        {raldaDex.g[998],raldaDex.g[1113],raldaDex.g[1114],raldaDex.g[1115],raldaDex.g[1115],raldaDex.g[1116],raldaDex.g[1117],raldaDex.g[406],raldaDex.g[419],raldaDex.g[420],raldaDex.g[421],raldaDex.g[422]};
        string dateToNumberUnit = raldaDex.g[998];
        /// <summary>
        /// Changing the unit sets AeQQwG but does not change Ae2vKY3v; LoadSelectedOptions sets
        /// that mode itself after assigning the unit.
        /// </summary>
        public string Ae7y8b3x
        {
            get => dateToNumberUnit;
            set
            {
                if (dateToNumberUnit != value)
                {
                    dateToNumberUnit = value;
                    OnPropertyChanged();
                    AeQQwG = true;
                }
            }
        }
        public string Ae5vk6yK { get; set; } = raldaDex.g[6615];
        bool dateUnitChanged;
        public bool AeQQwG
        {
            get => dateUnitChanged;
            set
            {
                dateUnitChanged = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Runs from the AeKW9x setter, which does not wait for it. It loads the stored options of
        /// the first selected item whose index is in ColumnTypeCodes into the option properties,
        /// shows only the tab group for its type code, and picks SelectedTab from the options
        /// prefix. Many assignments go through setters with side effects on related modes.
        /// </summary>
        internal async void LoadSelectedOptions()
        {
            if (AeKW9x == null) return;

            var table = popup.OpeningPane.NamedTables["ᴁ Current Table"];
            var columnTypes = table.ColumnTypeCodes;
            var columnNames = table.ColumnNames;

            var listItems = await GetListItemsAsync();

            for (int i = 0; i < AeKW9x.Length; i++)
            {
                var t = AeKW9x[i];
                if (string.IsNullOrEmpty(t)) continue;

                int index = -1;
                for (int j = 0; j < listItems.Count; j++)
                {
                    if (listItems[j] == t)
                    {
                        index = j;
                        break;
                    }
                }
                if (index < 0) continue;

                string options = null;
                // Unmatched entries sit beyond the end of columnTransforms, so their options stay
                // null.
                if (index < columnTransforms.Length)
                {
                    if (columnTransforms[index] != null && columnTransforms[index].StartsWith(raldaDex.MessageSeparator))
                    {
                        // Takes the stored value after its first three characters.
                        options = columnTransforms[index][3..];  
                    }
                }

                if (columnTypes.ContainsKey(index))
                {
                    var columnType = columnTypes[index];
                    if (columnType == 1)
                    {
                        AeX2qXk = true;
                        Aejb0q9v = false;
                        Ae6jG9wK = false;

                        if (string.IsNullOrEmpty(options))
                        {
                            SelectedTab = 0;
                        }
                        else if (options.StartsWith(raldaDex.g[6629]))
                        {
                            SelectedTab = 0;
                            // Flags are only switched on here; any flag already on from an earlier
                            // selection stays on.
                            if (options.Contains(raldaDex.g[1069])) Aeq7v3w0j = true;
                            if (options.Contains(raldaDex.g[1070])) Ae8k4wq = true;
                            if (options.Contains(raldaDex.g[1071])) AeQ3bb = true;
                            if (options.Contains(raldaDex.g[1072])) Aewb7q = true;
                            if (options.Contains(raldaDex.g[1073])) AeWbz = true;
                            if (options.Contains(raldaDex.g[1074])) Ae7wB0x = true;
                            if (options.Contains(raldaDex.g[1075])) AeWbJ = true;
                            if (options.Contains(raldaDex.g[1076]))
                            {
                                // The length is everything after the first ':' in options;
                                // assigning it also turns Ae3g9wW on through its setter.
                                AeJz0wv = options[(options.IndexOf(':') + 1)..];
                                Ae3g9wW = true;
                            }
                        }
                        else if (options.StartsWith(raldaDex.g[6630]))
                        {
                            SelectedTab = 1;
                            if (options.Contains(raldaDex.g[1077])) AeVK0w2z = raldaDex.g[6582];
                            if (options.Contains(raldaDex.g[1078]))
                            {
                                AeY1wz = options[(options.IndexOf(':') + 1)..];
                                AeVK0w2z = raldaDex.g[6580];
                            }
                        }
                        else if (options.StartsWith(raldaDex.g[6631]))
                        {
                            SelectedTab = 2;
                            var formatPart = options;
                            if (options.Contains(raldaDex.g[1079]))
                            {
                                AeV5ky2g = raldaDex.g[6587];
                                // The timezone fragment is after the last space, so it is cut off
                                // before the format is read.
                                formatPart = options[..options.LastIndexOf(' ')];
                            }
                            else if (options.Contains(raldaDex.g[1080]))
                            {
                                AeV5ky2g = raldaDex.g[6611];
                                formatPart = options[..options.LastIndexOf(' ')];
                            }
                            else AeV5ky2g = raldaDex.g[5987];

                            if (formatPart.Contains(raldaDex.g[1083])) Ae5qBG1q = formatPart[(formatPart.IndexOf(':') + 1)..];
                        }
                    }
                    else if (columnTypes[index] == 2)
                    {
                        AeX2qXk = false;
                        Aejb0q9v = true;
                        Ae6jG9wK = false;

                        if (string.IsNullOrEmpty(options))
                        {
                            SelectedTab = 0;
                        }
                        else if (options.StartsWith(raldaDex.g[6632]))
                        {
                            SelectedTab = 0;
                            if (options.Contains(raldaDex.g[1078]) && options.Contains(raldaDex.g[1085]))
                            {
                                // The culture starts eight characters past the start of g[1078]
                                // and runs up to g[1085]; the format starts eight characters past
                                // the start of g[1085].
                                var xx = options[(options.IndexOf(raldaDex.g[1078]) + 8)..];
                                var formatIndex = xx.IndexOf(raldaDex.g[1085]);
                                AeYy2j = xx[..(formatIndex)];
                                AeJk3bW = xx[(formatIndex + 8)..];
                            }
                        }
                        else if (options.StartsWith(raldaDex.g[6633]))
                        {
                            SelectedTab = 1;
                            if (options.Contains(raldaDex.g[1086]))
                            {
                                AeBB8k = options[(options.IndexOf(':') + 1)..];
                                Ae5vkyW = raldaDex.g[6591];
                            }
                            else if (options.Contains(raldaDex.g[1087])) Ae5vkyW = raldaDex.g[6593];
                            else if (options.Contains(raldaDex.g[1088])) Ae5vkyW = raldaDex.g[6595];
                            else if (options.Contains(raldaDex.g[1089])) Ae5vkyW = raldaDex.g[6597];
                            else if (options.Contains(raldaDex.g[1090])) Ae5vkyW = raldaDex.g[6599];
                        }
                        else if (options.StartsWith(raldaDex.g[6634]))
                        {
                            SelectedTab = 2;
                            if (options.Contains(raldaDex.g[1092]))
                            {
                                Ae6y8yQ = options[(options.IndexOf(':') + 1)..];
                                Aev0kyy = raldaDex.g[6603];
                            }
                            else if (options.Contains(raldaDex.g[1109]))
                            {
                                var dateText = options[(options.IndexOf(':') + 1)..];
                                DateTime date = DateTime.Today;
                                // A date that does not parse keeps the previous start date but
                                // still selects mode g[6605].
                                if (DateTime.TryParseExact(dateText, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
                                {
                                    Ae6v9qv = date;
                                }
                                Aev0kyy = raldaDex.g[6605];
                            }
                            else if (options.Contains(raldaDex.g[1091])) Aev0kyy = raldaDex.g[6601];
                        }
                    }
                    else if (columnTypes[index] == 3)
                    {
                        AeX2qXk = false;
                        Aejb0q9v = false;
                        Ae6jG9wK = true;

                        if (string.IsNullOrEmpty(options))
                        {
                            SelectedTab = 0;
                        }
                        else if (options.StartsWith(raldaDex.g[6608]))
                        {
                            SelectedTab = 0;
                            var formatPart = options;
                            if (options.Contains(raldaDex.g[406])) Ae5vqqq = raldaDex.g[6607];
                            else if (options.Contains(raldaDex.g[407])) Ae5vqqq = raldaDex.g[6609];
                            else
                            {
                                Ae5vqqq = raldaDex.g[586];
                                if (options.Contains(raldaDex.g[1079]))
                                {
                                    Ae0vK9yb = raldaDex.g[6587];
                                    formatPart = options[..options.LastIndexOf(' ')];
                                }
                                else if (options.Contains(raldaDex.g[1080]))
                                {
                                    Ae0vK9yb = raldaDex.g[6611];
                                    formatPart = options[..options.LastIndexOf(' ')];
                                }
                                else Ae0vK9yb = raldaDex.g[5987];

                                if (formatPart.Contains(raldaDex.g[1111])) Aejk1bk = formatPart[(formatPart.IndexOf(':') + 1)..];
                            }
                        }
                        else if (options.StartsWith(raldaDex.g[6635]))
                        {
                            SelectedTab = 1;
                            if (options.Contains(raldaDex.g[1112]))
                            {
                                var unit = options[(options.IndexOf(':') + 1)..];
                                // A unit equal to g[1119] is stored as g[407] before it is
                                // assigned.
                                if (unit == raldaDex.g[1119]) unit = raldaDex.g[407];
                                Ae7y8b3x = unit;
                                Ae2vKY3v = raldaDex.g[6580];
                            }
                            else if (options.Contains(raldaDex.g[1109]))
                            {
                                var dateText = options[(options.IndexOf(':') + 1)..];
                                DateTime date = DateTime.Today;
                                if (DateTime.TryParseExact(dateText, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
                                {
                                    AevQ8k = date;
                                }
                                Ae2vKY3v = raldaDex.g[6605];
                            }
                            else if (options.Contains(raldaDex.g[1091])) Ae2vKY3v = raldaDex.g[6601];
                        }
                        else if (options.StartsWith(raldaDex.g[6636]))
                        {
                            SelectedTab = 2;
                            if (options.Contains(raldaDex.g[1121])) Ae5vk6yK = raldaDex.g[6615];
                            else if (options.Contains(raldaDex.g[1122])) Ae5vk6yK = raldaDex.g[6617];
                            else if (options.Contains(raldaDex.g[1123])) Ae5vk6yK = raldaDex.g[6619];
                            else if (options.Contains(raldaDex.g[1124])) Ae5vk6yK = raldaDex.g[6621];
                            else if (options.Contains(raldaDex.g[1120])) Ae5vk6yK = raldaDex.g[6623];
                            else if (options.Contains(raldaDex.g[1125])) Ae5vk6yK = raldaDex.g[6625];
                            else if (options.Contains(raldaDex.g[1079])) Ae5vk6yK = raldaDex.g[6587];
                            else if (options.Contains(raldaDex.g[1080])) Ae5vk6yK = raldaDex.g[6611];
                        }
                    }
                    // Only the first selected item whose index is in ColumnTypeCodes is loaded;
                    // later selected items are ignored.
                    break;
                }
            }

            // Reached even when no selected item matched, so the two flags end in their loaded
            // state after every non-null selection.
            Aeq4kxq = false;
            AeQgVj = true;
        }
    }
}
