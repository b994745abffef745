/*
 * Runs a chain of quick-function stages for a Blazor component against one table snapshot. Each
 * stage has three steps: a parse step turns a stored command list into dropdown and selection
 * state, a build step writes the list back from the current selections, and a run step hands the
 * list to HostWindow.OpeningPane.Aeq9qvk. OnInitialized binds HostWindow by page key. RunStages
 * first stores the snapshot under "ᴁ Current Table" and then walks the pivot, arrange and later
 * stages in order, stopping at the first failure. The command lists AebZB9q, AeVJv1x and
 * Ae2v4bw5v, the selection collections, StatusText and lastError are shared by all methods here,
 * so parse, build and run steps read what the others wrote.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.Function
{
    public partial class QuickFunctions : ComponentBase
    {
        #region INotifyPropertyChanged
        /// <summary>
        /// Raised by OnPropertyChanged. In the code shown, IsBusy is the only property that raises
        /// it.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName fills name with the calling member's name, so a call from IsBusy's
        /// setter raises "IsBusy". An explicit null raises nothing.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including one that stores the
        /// same value again. The value itself is kept in AeV6jx2z.
        /// </summary>
        internal bool IsBusy { get { return AeV6jx2z; } set { AeV6jx2z = value; OnPropertyChanged(); } }
        #endregion

        /// <summary>
        /// Runs once when the component is initialized. It binds HostWindow and StepLines before
        /// any stage method reads them.
        /// </summary>
        protected override void OnInitialized()
        {
            // The page key is the current URI with the base URI swapped out. It must match a key
            // in raldaDex.OpenPopups, or the page keeps its defaults.
            PageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            // An unknown key leaves HostWindow unset, and the later steps that read it would then
            // fail inside their try blocks.
            if (raldaDex.OpenPopups.ContainsKey(PageKey))
            {
                // Every stage reads and runs its lists through this host entry,
                // HostWindow.OpeningPane.
                HostWindow = raldaDex.OpenPopups[PageKey];
                // StepLines is taken from the same host entry, so it is only set when the key is
                // known.
                StepLines = HostWindow.StepLines;
            }
        }

        /// <summary>
        /// Full run of the quick functions. Each stage parses its command list into UI state, then
        /// runs the next list. The run stops at the first stage that returns an error text or
        /// reports false. lastError ends as null on success, and as the error text otherwise.
        /// </summary>
        private async Task RunStages(CancellationTokenSource cts)
        {
            // The status starts as description. Stages may overwrite it: parse steps write
            // not-found notes and exception texts there, and each else branch below copies that
            // text into err.
            StatusText = description;
            // A null or empty err means success. Each step checks string.IsNullOrEmpty before
            // going on to the next stage.
            string err = null;
            try
            {
                // A fresh table snapshot is filled from queryTable and stored under "ᴁ Current
                // Table". Every later step reads headers and column types from that key, so this
                // must come first.
                aeTable at = new aeTable();
                // AeJw5bJ fills the new aeTable from queryTable. The table is then stored by
                // reference under the shared key that the parse steps read.
                HostWindow.OpeningPane.AeJw5bJ(queryTable, at);
                HostWindow.OpeningPane.NamedTables["ᴁ Current Table"] = at;

                // Each stage pairs a parse gate with a run. A false parse copies StatusText into
                // err, and a non-empty run result stops the chain with that result as err.
                if (await ParsePivotList())
                {
                    // RunPivotList returns null without running anything when the primary column
                    // is still NoPivotEntry, so the chain goes on to the arrange stage.
                    err = await RunPivotList(cts);
                    if (string.IsNullOrEmpty(err))
                    {
                        if (await ParseArrangeList())
                        {
                            err = await RunArrangeList(cts);
                            if (string.IsNullOrEmpty(err))
                            {
                                // The third stage parses synchronously. Aejj5zV returns false only
                                // from its catch block, after writing the exception text to
                                // StatusText.
                                if (Aejj5zV())
                                {
                                    // Ae7q5vQj runs Ae2v4bw5v only when AevWv returns at least one
                                    // item.
                                    err = await Ae7q5vQj(cts);
                                    if (string.IsNullOrEmpty(err))
                                    {
                                        if (Ae2jbzv())
                                        {
                                            err = await AeqW0bg(cts);
                                            if (string.IsNullOrEmpty(err))
                                            {
                                                if (AejWKq())
                                                {
                                                    err = await Ae0jZBX(cts);
                                                    if (string.IsNullOrEmpty(err))
                                                    {
                                                        if (AeYgx())
                                                        {
                                                            err = await Ae2k1vx(cts);
                                                            if (string.IsNullOrEmpty(err))
                                                            {
                                                                // Whatever AeJwk4j returns, err is null or empty
                                                                // here because of the check just above, so this last
                                                                // gate decides nothing about the error result.
                                                                if (AeJwk4j())
                                                                    err = null;
                                                            }
                                                        }
                                                        else
                                                            err = StatusText;
                                                    }
                                                }
                                                else
                                                    err = StatusText;
                                            }
                                        }
                                        else
                                            err = StatusText;

                                    }
                                }
                                else
                                    err = StatusText;
                            }
                        }
                        else
                            err = StatusText;
                    }
                }
                else
                    err = StatusText;
            }
            catch (Exception ex)
            {
                // Any exception thrown by a stage, including one from the snapshot step, ends the
                // chain. Its message becomes the error.
                err = ex.Message;
            }
            // StatusText is only replaced when there is an error, so after a successful run it
            // keeps the last text a stage wrote, or description.
            if (!string.IsNullOrEmpty(err))
            {
                StatusText = err;
            }
            // lastError is written on every path, including the exception path, after StatusText.
            lastError = err;
        }

        /// <summary>
        /// Writes every command list back from the current selections, in stage order: pivot,
        /// arrange, AeQ6q7zB, then Ae8qk6xZ. Each build is awaited before the next starts. After
        /// that it runs AeJvjX and AejVj3k and clears lastError. Nothing is run here; RunStages
        /// does that.
        /// </summary>
        private async Task RebuildStageLists()
        {
            await BuildPivotList();
            await BuildArrangeList();
            await AeQ6q7zB();
            await Ae8qk6xZ();

            AeJvjX();
            AejVj3k();
            lastError = null;
        }

        /// <summary>
        /// Reads AebZB9q into local lists and selections, then copies them into the bound
        /// collections AeG7gB, AeQkVJ and AeGZ5v and the selections AeJvB and Aevy1v. It returns
        /// false only when an exception is caught. Unknown names still return true, with a note in
        /// StatusText.
        /// </summary>
        private async Task<bool> ParsePivotList()
        {
            List<string> allVariables = new List<string>();
            List<string> b = new List<string>();
            List<string> c = new List<string>();

            // e starts as the placeholder, so a list with no primary-column command leaves the
            // pivot off, and RunPivotList then skips the run.
            string e = NoPivotEntry;
            string f = null;

            // AewVW picks name mode (true) or letter mode (false). The checks are whole-entry
            // Contains tests taken in order, so an entry equal to g[6377] wins over the others. A
            // list with none of the three entries gives letter mode, and an empty list gives name
            // mode.
            if (AebZB9q.Count > 0)
            {
                if (AebZB9q.Contains(raldaDex.g[6377]))
                    AewVW = false;
                else if (AebZB9q.Contains(raldaDex.g[6716]))
                    AewVW = true;
                else if (AebZB9q.Contains(raldaDex.g[6378]))
                    AewVW = true;
                else
                    AewVW = false;
            }
            else
                AewVW = true; // default


            // b starts with the NoPivotEntry placeholder, so header i sits at b[i + 1]. c has no
            // placeholder, so header i sits at c[i]. Example: with headers {0:"Name", 1:"Age"} in
            // name mode, b = [placeholder, "Name", "Age"] and c = ["Name", "Age"].
            b.Add(NoPivotEntry);
            // Headers are keyed by column index. The loops below read headers[i] for i from 0 to
            // Count - 1, which expects the keys to run 0, 1, 2 and so on with no gaps.
            SortedDictionary<int, string> headers = HostWindow.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;// Get current table headers.
            foreach (int a in headers.Keys)
            {
                // Empty header names appear as "~" in both selection lists, but allVariables and
                // the match loops below use the raw headers[i].
                headers.TryGetValue(a, out string v);
                if (string.IsNullOrEmpty(v))
                    v = "~";

                // w is the lettered label: raldaDex.IndexToLetters of the index, followed by the
                // header text in parentheses. It is only used in letter mode.
                string w = raldaDex.IndexToLetters(a) + " (" + v + ")";

                if (AewVW)
                {
                    b.Add(v);
                    c.Add(v);
                }
                else
                {
                    b.Add(w);
                    c.Add(w);
                }
            }

            if (AebZB9q.Count > 0)
            {
                try
                {
                    // For every prefixed command, the value is the text after the first '='. When
                    // there is no '=', IndexOf returns -1, so Substring(0) yields the whole
                    // command.
                    foreach (string s in AebZB9q)
                    {
                        // A variable command adds one entry to allVariables. Repeated commands add
                        // repeated entries.
                        if (s.StartsWith(raldaDex.g[6717], StringComparison.OrdinalIgnoreCase))
                        {
                            string xx = s.Substring(s.IndexOf('=') + 1);
                            bool found = false;
                            if (AewVW)
                            {
                                // Name matching is exact and case-sensitive, and the first
                                // matching index is used.
                                for (int i = 0; i < headers.Count; i++)
                                {
                                    if (headers[i] == xx)
                                    {
                                        found = true;
                                        allVariables.Add(headers[i]);
                                        break;
                                    }
                                }
                                // An unknown name is still listed, so the selection keeps it.
                                // StatusText gets raldaDex.g[7234] followed by the value, and
                                // parsing continues.
                                if (!found)
                                {
                                    allVariables.Add(xx);
                                    StatusText = raldaDex.g[7234] + xx;
                                }
                            }
                            else
                            {

                                // In letter mode the value is compared with each index's letter
                                // label, and the stored entry is rebuilt as the letters followed
                                // by the header in parentheses.
                                for (int i = 0; i < headers.Count; i++)
                                {
                                    if (raldaDex.IndexToLetters(i) == xx)
                                    {
                                        found = true;
                                        string yy = xx + " (" + headers[i] + ")";
                                        allVariables.Add(yy);
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    string yy = xx + " (~)";
                                    allVariables.Add(yy);
                                    StatusText = raldaDex.g[7234] + xx;
                                }
                            }

                        }
                        else if (s.StartsWith(raldaDex.g[6719], StringComparison.OrdinalIgnoreCase))
                        {
                            // A primary-column command sets e. When there are several, the last
                            // one wins.
                            string x = s.Substring(s.IndexOf('=') + 1);
                            bool found = false;
                            if (AewVW)
                            {
                                for (int i = 0; i < headers.Count; i++)
                                {
                                    if (headers[i] == x)
                                    {
                                        found = true;
                                        // The + 1 skips the NoPivotEntry placeholder at b[0], so
                                        // header i is taken from b[i + 1].
                                        e = b[i + 1];
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    // An unknown primary column is added to b so that e names an
                                    // entry the selection list contains.
                                    b.Add(x);
                                    e = x;
                                    StatusText = raldaDex.g[7234] + x;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < headers.Count; i++)
                                {
                                    if (raldaDex.IndexToLetters(i) == x)
                                    {
                                        found = true;
                                        e = b[i + 1];
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    string xx = x + " (~)";
                                    b.Add(xx);
                                    e = xx;
                                    StatusText = raldaDex.g[7234] + x;
                                }
                            }
                        }
                        else if (s.StartsWith(raldaDex.g[6723], StringComparison.OrdinalIgnoreCase))
                        {
                            // A consolidation command sets f and, through FillPivotAggregations,
                            // the aggregation list for that column's type.
                            string x = s.Substring(s.IndexOf('=') + 1);
                            bool found = false;
                            // indx stays -1 when the column is not found. FillPivotAggregations then leaves the
                            // method list empty.
                            int indx = -1;
                            if (AewVW)
                            {
                                for (int i = 0; i < headers.Count; i++)
                                {
                                    if (headers[i] == x)
                                    {
                                        found = true;
                                        // c has no placeholder, so index i is used directly.
                                        f = c[i];
                                        indx = i;
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    c.Add(x);
                                    f = x;
                                    StatusText = raldaDex.g[7234] + x;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < headers.Count; i++)
                                {
                                    if (raldaDex.IndexToLetters(i) == x)
                                    {
                                        found = true;
                                        string xx = x + " (" + headers[i] + ")";
                                        f = xx;
                                        indx = i;
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    string xx = x + " (~)";
                                    c.Add(xx);
                                    f = xx;
                                    StatusText = raldaDex.g[7234] + x;
                                }
                            }
                            // This call clears AeY8yX and resets Ae0jq1x to the type's default. A
                            // method command that comes later in the list then overrides that
                            // default.
                            FillPivotAggregations(indx);
                        }
                        else if (s.StartsWith(raldaDex.g[4887], StringComparison.OrdinalIgnoreCase))
                        {
                            // A method command stores its value in Ae0jq1x and sets Ae7jzxV to
                            // true.
                            string x = s.Substring(s.IndexOf('=') + 1);
                            Ae0jq1x = x;
                            Ae7jzxV = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception stops parsing before any bound collection is touched. The
                    // message is put in StatusText, which RunStages copies into err.
                    StatusText = "!Exception " + ex.Message;
                    return false;
                }
            }
            else
            {
                // With no commands, defaults come from the snapshot's column type codes.
                SortedDictionary<int, int> columnTypes = HostWindow.OpeningPane.NamedTables["ᴁ Current Table"].ColumnTypeCodes;

                for (int i = 0; i < headers.Count; i++)
                {
                    // The first column whose type code is 2 becomes the consolidation column, and
                    // its aggregation list is filled. Example: with codes {0:1, 1:2, 2:2}, f is
                    // headers[1].
                    if (columnTypes[i] == 2)
                    {
                        f = headers[i];
                        FillPivotAggregations(i);
                        break;
                    }
                }

                #region Assign All Columns Variables
                // Every column name is added to allVariables in index order.
                for (int i = 0; i < headers.Count; i++)
                    allVariables.Add(headers[i]);
                // When no column has type code 2, f falls back to the first header.
                // FillPivotAggregations is not called in that case, so AeY8yX keeps its earlier
                // contents.
                if (f == null && allVariables.Count > 0)
                    f = allVariables[0];
                #endregion
            }

            // Set Column selection List
            bool ok = true;
            // AeG7gB is cleared and refilled only when its count or any element differs from b. An
            // equal list is left untouched.
            if (AeG7gB.Count != b.Count)
                ok = false;
            else
                for (int i = 0; i < b.Count; i++)
                    if (AeG7gB[i] != b[i])
                    {
                        ok = false;
                        break;
                    }
            if (!ok)
            {
                AeG7gB.Clear();
                foreach (string s in b)
                    AeG7gB.Add(s);
            }

            // Set Primary Column Selection
            if (Aexk8y != e)
                AeJvB = e;

            // Set Consol Variables Selection List
            ok = true;
            // The same compare-and-refill is done for the consolidation list, AeQkVJ against c.
            if (AeQkVJ.Count != c.Count)
                ok = false;
            else
                for (int i = 0; i < c.Count; i++)
                    if (AeQkVJ[i] != c[i])
                    {
                        ok = false;
                        break;
                    }
            if (!ok)
            {
                AeQkVJ.Clear();
                foreach (string s in c)
                    AeQkVJ.Add(s);
            }

            // Set Consol Variabl Selection 
            Aevy1v = f;

            // Set All Variables Selection List
            ok = true;
            // The comparison reads the list returned by AeJJ4x, while the refill writes AeGZ5v.
            List<string> d1 = await AeJJ4x();
            if (d1.Count != allVariables.Count)
                ok = false;
            else
                for (int i = 0; i < allVariables.Count; i++)
                    if (allVariables[i] != d1[i])
                    {
                        ok = false;
                        break;
                    }
            if (!ok)
            {
                AeGZ5v.Clear();
                foreach (string s in allVariables)
                    AeGZ5v.Add(s);
            }
            // Reached even when some names were not found. Those names are reported through
            // StatusText, not through the return value.
            return true;
        }

        /// <summary>
        /// Writes AebZB9q from the current selections. When the primary selection is empty or the
        /// placeholder, the list is left empty, and ParsePivotList then falls back to its defaults.
        /// </summary>
        private async Task BuildPivotList()
        {
            try
            {
                AebZB9q.Clear();
                if (!string.IsNullOrEmpty(Aexk8y) && Aexk8y != NoPivotEntry)
                {
                    // a holds the selected variables. One variable command is written for each of
                    // them.
                    List<string> a = await AeJJ4x();
                    if (AewVW)
                    {
                        // Name mode writes the FUNCTION line, the name-mode entry g[6378], the
                        // variables, the primary column and then the consolidation column, in that
                        // order.
                        AebZB9q.Add("FUNCTION " + raldaDex.g[6744] + Aexk8y);
                        AebZB9q.Add(raldaDex.g[6378]);
                        foreach (string v in a)
                            AebZB9q.Add(raldaDex.g[6717] + v);
                        if (Aexk8y != null)
                            AebZB9q.Add(raldaDex.g[6719] + Aexk8y);
                        if (Aevy1v != null)
                            AebZB9q.Add(raldaDex.g[6723] + Aevy1v);
                    }
                    else
                    {
                        // Letter mode writes no mode entry. On the next parse, a non-empty list
                        // without any of the three mode entries gives AewVW false, so the mode is
                        // kept.
                        string v = Aexk8y;
                        // In letter mode, each entry is cut at the raldaDex.g[287] separator, so
                        // only the part before the header text is written.
                        if (v.Contains(raldaDex.g[287]))
                            v = v.Substring(0, v.IndexOf(raldaDex.g[287]));
                        string w = Aevy1v;
                        if (w != null && w.Contains(raldaDex.g[287]))
                            w = w.Substring(0, w.IndexOf(raldaDex.g[287]));

                        // The FUNCTION line carries only the letter part of the primary column.
                        AebZB9q.Add("FUNCTION " + raldaDex.g[6744] + v);

                        for (int i = 0; i < a.Count; i++)
                        {
                            string x = a[i];
                            if (x.Contains(raldaDex.g[287]))
                                x = x.Substring(0, x.IndexOf(raldaDex.g[287]));
                            AebZB9q.Add(raldaDex.g[6717] + x);
                        }

                        // An empty primary or consolidation value writes no command, so on parse e
                        // stays the placeholder or f stays null.
                        if (!string.IsNullOrEmpty(v))
                            AebZB9q.Add(raldaDex.g[6719] + v);

                        if (!string.IsNullOrEmpty(w))
                            AebZB9q.Add(raldaDex.g[6723] + w);
                    }
                    // The method line always comes after the consolidation line, so FillPivotAggregations's reset
                    // during parsing is overridden.
                    AebZB9q.Add(raldaDex.g[4887] + Ae0jq1x);
                    // raldaDex.g[1250] is written as the last line of every non-empty pivot list.
                    AebZB9q.Add(raldaDex.g[1250]);
                }
            }
            catch (Exception ex)
            {
                // The exception text is only written when StatusText is not null.
                if (StatusText != null)
                    StatusText = "!Exception " + ex.Message;
            }
        }

        /// <summary>
        /// Runs AebZB9q only while a real primary column is selected. A non-empty result comes back
        /// prefixed with raldaDex.g[7235], and null means nothing ran or no error was reported.
        /// </summary>
        private async Task<string> RunPivotList(CancellationTokenSource cts)
        {
            string result = null;

            if (Aexk8y != NoPivotEntry)
            {
                // The list is passed with false and the caller's cts, so cancellation goes through
                // to the pane.
                result = await HostWindow.OpeningPane.Aeq9qvk(AebZB9q, false, cts);
                if (!string.IsNullOrEmpty(result))
                    return raldaDex.g[7235] + result;
            }
            return result;
        }

        /// <summary>
        /// Fills AeY8yX with the aggregation choices for one column's type code and sets the
        /// default choice in Ae0jq1x. An index that is not a key in the type map, such as -1,
        /// leaves the list empty and Ae0jq1x unchanged.
        /// </summary>
        private void FillPivotAggregations(int columnIndex)
        {
            SortedDictionary<int, int> columnTypes = HostWindow.OpeningPane.NamedTables["ᴁ Current Table"].ColumnTypeCodes;
            AeY8yX.Clear();
            if (columnTypes.ContainsKey(columnIndex))
            {
                // Type code 1 gets seven choices, with g[436] as the default.
                if (columnTypes[columnIndex] == 1)
                {
                    #region String Methods
                    string[] methods = new string[]
                    {
                        raldaDex.g[6532],
                        raldaDex.g[436],
                        raldaDex.g[439],
                        raldaDex.g[443],
                        raldaDex.g[442],
                        raldaDex.g[447],
                        raldaDex.g[448],
                    };
                    foreach (string s in methods)
                        AeY8yX.Add(s);

                    Ae0jq1x = raldaDex.g[436];
                    #endregion
                }
                else if (columnTypes[columnIndex] == 2)
                {
                    #region Number Methods
                    // Type code 2 gets thirteen choices, with g[444] as the default.
                    string[] methods = new string[]
                    {
                        raldaDex.g[437],
                        raldaDex.g[440],
                        raldaDex.g[435],
                        raldaDex.g[438],
                        raldaDex.g[444],
                        raldaDex.g[445],
                        raldaDex.g[450],
                        raldaDex.g[449],
                        raldaDex.g[451],
                        raldaDex.g[452],
                        raldaDex.g[453],
                        raldaDex.g[447],
                        raldaDex.g[448],
                    };
                    foreach (string s in methods)
                        AeY8yX.Add(s);

                    Ae0jq1x = raldaDex.g[444];
                    #endregion
                }
                else if (columnTypes[columnIndex] == 3)
                {
                    #region DateTime Methode
                    // Type code 3 gets six choices, with g[436] as the default.
                    string[] methods = new string[]
                    {
                        raldaDex.g[436],
                        raldaDex.g[439],
                        raldaDex.g[454],
                        raldaDex.g[455],
                        raldaDex.g[447],
                        raldaDex.g[448],
                    };
                    foreach (string s in methods)
                        AeY8yX.Add(s);

                    Ae0jq1x = raldaDex.g[436];
                    #endregion
                }
                else
                {
                    #region Else
                    // Any other type code gets the longest list, eighteen entries, with g[436] as
                    // the default.
                    string[] methods = new string[]
                    {
                        raldaDex.g[6532],
                        raldaDex.g[436],
                        raldaDex.g[439],
                        raldaDex.g[443],
                        raldaDex.g[442],
                        raldaDex.g[447],
                        raldaDex.g[448],
                        raldaDex.g[435],
                        raldaDex.g[438],
                        raldaDex.g[444],
                        raldaDex.g[445],
                        raldaDex.g[450],
                        raldaDex.g[449],
                        raldaDex.g[451],
                        raldaDex.g[452],
                        raldaDex.g[453],
                        raldaDex.g[454],
                        raldaDex.g[455]
                    };
                    foreach (string s in methods)
                        AeY8yX.Add(s);

                    Ae0jq1x = raldaDex.g[436];
                    #endregion
                }
            }
        }

        /// <summary>
        /// Reads AeVJv1x into the arrange mode Ae0xBYk, the column list Ae7jKZQ, the options
        /// Aek8q3v and Ae9j7zk, and the selected columns Ae0qz8q1w. It returns false only when an
        /// exception is caught.
        /// </summary>
        private async Task<bool> ParseArrangeList()
        {
            try
            {
                // AeqxwV holds the snapshot's column-name map, which is read by index below.
                AeqxwV = HostWindow.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;
                Ae7jKZQ.Clear();
                // An empty list selects the default mode g[5987] and lists every column.
                // RunArrangeList skips the run in that mode.
                if (AeVJv1x.Count == 0)
                {
                    Ae0xBYk = raldaDex.g[5987];
                    for (int i = 0; i < AeqxwV.Count; i++)
                        Ae7jKZQ.Add(AeqxwV[i]);
                }
                List<string> selectedColumns = new List<string>();
                // Ae0xBYk is only set by mode commands. A non-empty list without one keeps the
                // mode from before.
                foreach (string s in AeVJv1x)
                {
                    if (s.StartsWith(raldaDex.g[6377], StringComparison.OrdinalIgnoreCase))
                        Ae0xBYk = raldaDex.g[7236];
                    else if (s.StartsWith(raldaDex.g[6384], StringComparison.OrdinalIgnoreCase))
                    {
                        string colstr = s.Substring(s.IndexOf('=') + 1) ?? string.Empty;
                        // The value is split at commas. Each part is turned into an index by
                        // raldaDex.Aexz2vB, and an index at or past the column count is shown with
                        // "(~)".
                        string[] val = colstr.Split(',');
                        foreach (string s0 in val)
                        {
                            int indx = raldaDex.Aexz2vB(s0);
                            if (indx < AeqxwV.Count)
                                Ae7jKZQ.Add(s0 + " (" + AeqxwV[indx] + ")");
                            else
                                Ae7jKZQ.Add(s0 + " (~)");
                        }
                    }
                    else if (s.StartsWith(raldaDex.g[6378], StringComparison.OrdinalIgnoreCase))
                        Ae0xBYk = raldaDex.g[7237];
                    else if (s.StartsWith(raldaDex.g[6385], StringComparison.OrdinalIgnoreCase))
                    {
                        string aax = s.Substring(s.IndexOf('=') + 1);
                        bool found = false;
                        // The search goes from the last column to the first, so a duplicated name
                        // matches its highest index.
                        for (int i = AeqxwV.Count - 1; i >= 0; i--)
                            if (AeqxwV[i] == aax)
                            {
                                Ae7jKZQ.Add(AeqxwV[i]);
                                found = true;
                                break;
                            }

                        // A name that matches no column is still listed, as it stands.
                        if (!found)
                            Ae7jKZQ.Add(aax);
                    }
                    else if (s.StartsWith(raldaDex.g[6381], StringComparison.OrdinalIgnoreCase))
                    {
                        Ae0xBYk = raldaDex.g[7238];
                        // This mode lists every column in lettered form, then adds the ZZZ entry.
                        for (int i = 0; i < AeqxwV.Count; i++)
                            Ae7jKZQ.Add(raldaDex.IndexToLetters(i) + " (" + AeqxwV[i] + ")");
                        // The "ZZZ" pseudo entry stands for the last column. BuildArrangeList skips it when
                        // writing letter lists.
                        Ae7jKZQ.Add("ZZZ (LastColumn)");
                    }
                    else if (s.StartsWith(raldaDex.g[6395], StringComparison.OrdinalIgnoreCase))
                    {
                        // These three commands each set Aek8q3v. BuildArrangeList maps the values
                        // back to the same commands.
                        Aek8q3v = raldaDex.g[7239];
                    }
                    else if (s.StartsWith(raldaDex.g[6396], StringComparison.OrdinalIgnoreCase))
                    {
                        Aek8q3v = raldaDex.g[5913];
                    }
                    else if (s.StartsWith(raldaDex.g[6397], StringComparison.OrdinalIgnoreCase))
                    {
                        Aek8q3v = raldaDex.g[1461];
                    }
                    else if (s.StartsWith(raldaDex.g[6398], StringComparison.OrdinalIgnoreCase))
                    {
                        // This flag is only written back to the list when it still equals
                        // raldaDex.g[907].
                        Ae9j7zk = raldaDex.g[907];
                    }
                    else if (s.StartsWith(raldaDex.g[6313], StringComparison.OrdinalIgnoreCase))
                    {
                        // The value is compared with the part of each Aeq7zqJ entry before the
                        // raldaDex.g[287] separator. A match goes to selectedColumns, and a value
                        // with no match goes to Ae7jKZQ instead.
                        string value = s.Substring(s.IndexOf('=') + 1);
                        bool found = false;
                        foreach (string y in await Aeq7zqJ())
                        {
                            string x = y;
                            if (x != null && x.Contains(raldaDex.g[287]))
                            {
                                x = x.Substring(0, x.IndexOf(raldaDex.g[287]));
                                if (value == x)
                                {
                                    found = true;
                                    selectedColumns.Add(y);
                                    break;
                                }
                            }
                        }

                        if (!found)
                            Ae7jKZQ.Add(value);
                    }
                    else if (s.StartsWith(raldaDex.g[6382], StringComparison.OrdinalIgnoreCase))
                    {
                        Ae0xBYk = raldaDex.g[7240];
                    }
                }
                // Ae0qz8q1w is null, not empty, when nothing was matched. BuildArrangeList relies on that
                // null check.
                if (selectedColumns.Count > 0)
                    Ae0qz8q1w = selectedColumns.ToArray();
                else
                    Ae0qz8q1w = null;
            }
            catch (Exception ex)
            {
                // The exception text goes to StatusText, and the false return makes RunStages copy
                // it into err.
                StatusText = "!Exception " + ex.Message;
                return false;
            }
            // Reached even when some names were not found in the snapshot.
            return true;
        }

        /// <summary>
        /// Writes AeVJv1x from the mode parsed by ParseArrangeList. The default mode writes nothing, so
        /// RunArrangeList skips the run.
        /// </summary>
        private async Task BuildArrangeList()
        {
            // The list is cleared first, so the default mode, or any mode not handled below,
            // leaves it empty.
            AeVJv1x.Clear();
            if (Ae0xBYk == raldaDex.g[7237])
            {
                // Mode g[7237] writes one name command for each non-empty entry from Aeq7zqJ.
                AeVJv1x.Add("FUNCTION " + raldaDex.g[6401]);
                AeVJv1x.Add(raldaDex.g[6378]);
                List<string> a = await Aeq7zqJ();
                foreach (string s in a)
                {
                    if (!string.IsNullOrEmpty(s))
                        AeVJv1x.Add(raldaDex.g[6385] + s);
                }
                AeVJv1x.Add(raldaDex.g[1251]);
            }
            else if (Ae0xBYk == raldaDex.g[7236])
            {
                // Mode g[7236] writes a single comma-joined command. Entries without the separator
                // are skipped, and so is the ZZZ entry. Example: cut parts X, ZZZ and Y give
                // "X,Y".
                AeVJv1x.Add("FUNCTION " + raldaDex.g[6400]);
                AeVJv1x.Add(raldaDex.g[6377]);
                List<string> columns = await Aeq7zqJ();
                StringBuilder sb = new StringBuilder();
                foreach (string s in columns)
                {
                    string x = s;
                    if (x != null && x.Contains(raldaDex.g[287]))
                    {
                        x = x.Substring(0, x.IndexOf(raldaDex.g[287]));
                        if (x != "ZZZ")
                        {
                            if (sb.Length > 0)
                                sb.Append(',');
                            sb.Append(x);
                        }
                    }
                }
                AeVJv1x.Add(raldaDex.g[6384] + sb.ToString());
                AeVJv1x.Add(raldaDex.g[1251]);
            }
            else if (Ae0xBYk == raldaDex.g[7238])
            {
                // Mode g[7238] writes the option entry from Aek8q3v, the optional flag and the
                // selected columns. Any other Aek8q3v value falls through to g[6395].
                AeVJv1x.Add("FUNCTION " + raldaDex.g[7241]);
                AeVJv1x.Add(raldaDex.g[6381]);
                if (Aek8q3v == raldaDex.g[5913])
                    AeVJv1x.Add(raldaDex.g[6396]);
                else if (Aek8q3v == raldaDex.g[1461])
                    AeVJv1x.Add(raldaDex.g[6397]);
                else
                    AeVJv1x.Add(raldaDex.g[6395]);

                if (Ae9j7zk == raldaDex.g[907])
                    AeVJv1x.Add(raldaDex.g[6398]);

                // Selected columns are written in Aeq7zqJ's list order, not in the order they were
                // chosen, and only the part before the separator is kept.
                if (Ae0qz8q1w != null)
                {
                    List<string> columns = await Aeq7zqJ();
                    foreach (string y in columns)
                    {
                        if (Ae0qz8q1w.Contains(y))
                        {
                            string x = y;
                            if (x != null && x.Contains(raldaDex.g[287]))
                            {
                                x = x.Substring(0, x.IndexOf(raldaDex.g[287]));
                                AeVJv1x.Add(raldaDex.g[6313] + x);
                            }
                        }
                    }
                }
                AeVJv1x.Add(raldaDex.g[1251]);
            }
            else if (Ae0xBYk == raldaDex.g[7240])
            {
                // Mode g[7240] writes just its entry and the closing line, without a FUNCTION
                // line.
                AeVJv1x.Add(raldaDex.g[6382]);
                AeVJv1x.Add(raldaDex.g[1251]);
            }
        }

        /// <summary>
        /// Runs AeVJv1x unless the default mode g[5987] is set. A non-empty result comes back
        /// prefixed with raldaDex.g[7242].
        /// </summary>
        private async Task<string> RunArrangeList(CancellationTokenSource cts)
        {
            string result = null;
            if (Ae0xBYk != raldaDex.g[5987])
            {
                result = await HostWindow.OpeningPane.Aeq9qvk(AeVJv1x, false, cts);
                if (!string.IsNullOrEmpty(result))
                    return raldaDex.g[7242] + result;
            }
            return result;
        }

        /// <summary>
        /// Parses the third-stage list Ae2v4bw5v. It rebuilds the column list AeQqxJ in name or
        /// lettered form depending on AeY5vv, restores the earlier column choice when it is still
        /// in the list, reads the items into AeQ6bXG and sets the mode in Ae8k2z1qz.
        /// </summary>
        private bool Aejj5zV()
        {
            try
            {
                AeQVXx = HostWindow.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;
                string previous = AekJ1x;
                AekJ1x = null;
                AeQqxJ.Clear();
                bool firstMode;
                // Ae9yG8g is called for each index that matches the earlier choice, so if the name
                // appears twice, the last match is the one that stays selected.
                if (AeY5vv)
                {
                    for (int i = 0; i < AeQVXx.Count; i++)
                    {
                        AeQqxJ.Add(AeQVXx[i]);
                        if (AeQVXx[i] == previous)
                        {
                            AekJ1x = AeQVXx[i];
                            Ae9yG8g(i, null);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < AeQVXx.Count; i++)
                    {
                        // The earlier choice is held in this lettered form, as the list shows it.
                        string label = raldaDex.IndexToLetters(i) + " (" + AeQVXx[i] + ")";
                        AeQqxJ.Add(label);
                        if (label == previous)
                        {
                            AekJ1x = label;
                            Ae9yG8g(i, null);
                        }
                    }
                }
                // When the earlier choice is gone, the first column is selected and Ae9yG8g is
                // called with index 0.
                if (AekJ1x == null && AeQqxJ.Count > 0)
                {
                    AekJ1x = AeQqxJ[0];
                    Ae9yG8g(0, null);
                }
                // AeQWwb is cleared on every parse, so a to-value typed earlier does not carry
                // over.
                AeQWwb = null;
                firstMode = true;
                AeQ6bXG.Clear();
                foreach (string s in Ae2v4bw5v)
                {
                    if (s.StartsWith(raldaDex.g[5819], StringComparison.OrdinalIgnoreCase))
                    {
                        string item = s.Substring(s.IndexOf('=') + 1);
                        // An item ending in " ♦" gets one more space appended. Example: "x ♦" is
                        // stored as "x ♦ ".
                        if (item != null && item.EndsWith(" ♦"))
                            item += " ";
                        AeQ6bXG.Add(item);
                    }
                    else if (s.StartsWith(raldaDex.g[6649], StringComparison.OrdinalIgnoreCase))
                        firstMode = true;
                    else if (s.StartsWith(raldaDex.g[6651], StringComparison.OrdinalIgnoreCase))
                        firstMode = false;
                }
                // firstMode starts true, and the last mode command in the list decides its value.
                if (firstMode)
                    Ae8k2z1qz = raldaDex.g[6650];
                else
                    Ae8k2z1qz = raldaDex.g[6652];
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes Ae2v4bw5v from AevWv's items. With no items the list stays empty, and Ae7q5vQj
        /// then skips the run.
        /// </summary>
        private async Task AeQ6q7zB()
        {
            Ae2v4bw5v.Clear();
            List<string> items = await AevWv();
            if (items.Count > 0)
            {
                Ae2v4bw5v.Add("FUNCTION " + raldaDex.g[535]);
                // When Ae8k2z1qz matches neither value, no mode line is written, and the next
                // parse falls back to firstMode true.
                if (Ae8k2z1qz == raldaDex.g[6650])
                    Ae2v4bw5v.Add(raldaDex.g[6649]);
                else if (Ae8k2z1qz == raldaDex.g[6652])
                    Ae2v4bw5v.Add(raldaDex.g[6651]);
                foreach (string item in items)
                    Ae2v4bw5v.Add(raldaDex.g[5819] + item);
                Ae2v4bw5v.Add(raldaDex.g[1252]);
            }
        }

        /// <summary>
        /// A non-empty result comes back prefixed with raldaDex.g[7243].
        /// </summary>
        private async Task<string> Ae7q5vQj(CancellationTokenSource cts)
        {
            string err = null;
            // The check asks AevWv for its items again rather than looking at Ae2v4bw5v.
            if ((await AevWv()).Count > 0)
            {
                err = await HostWindow.OpeningPane.Aeq9qvk(Ae2v4bw5v, false, cts);
                if (!string.IsNullOrEmpty(err))
                    return raldaDex.g[7243] + err;
            }
            return err;
        }

        /// <summary>
        /// Adds one item built from the column and the from and to values, joined by
        /// raldaDex.MessageSeparator. It then rebuilds the list, reruns the whole pipeline and calls
        /// Aeqj1k4q. A cancelled token stops it before any change.
        /// </summary>
        private async Task Ae2wvq(CancellationTokenSource cts)
        {
            // The check comes before any read or change, so a cancelled token leaves everything as
            // it was.
            if (cts.IsCancellationRequested)
                return;

            // Both values are read before the first await.
            string fromValue = AexkV;
            string toValue = AeQWwb;
            try
            {
                StringBuilder sb = new StringBuilder();
                // With no column selected, no item is added, but the list is still rebuilt and the
                // stages still run.
                if (AekJ1x != null)
                {
                    if (AeY5vv)
                    {
                        // Name mode joins three parts. Letter mode cuts the column at the
                        // separator and appends raldaDex.g[910] as a fourth part. Example: column
                        // part C, from 1 and to 5 give C, 1, 5 and g[910], joined by
                        // MessageSeparator.
                        sb.Append(AekJ1x);
                        sb.Append(raldaDex.MessageSeparator).Append(fromValue);
                        sb.Append(raldaDex.MessageSeparator).Append(toValue);
                    }
                    else
                    {
                        string column = AekJ1x;
                        if (column != null && column.Contains(raldaDex.g[287]))
                            column = column.Substring(0, column.IndexOf(raldaDex.g[287]));
                        sb.Append(column);
                        sb.Append(raldaDex.MessageSeparator).Append(fromValue);
                        sb.Append(raldaDex.MessageSeparator).Append(toValue);
                        sb.Append(raldaDex.MessageSeparator).Append(raldaDex.g[910]);
                    }

                    // The first item goes in without a prefix. Every later item is prefixed with
                    // raldaDex.g[1126].
                    if ((await AevWv()).Count > 0)
                    {
                        // Ae3q3k4zq is cast to SfDropDownBase<string> to call AddItemsAsync.
                        // AeQ6bXG is then refilled from AevWv so that it matches the dropdown.
                        await ((SfDropDownBase<string>)Ae3q3k4zq).AddItemsAsync(new string[] { raldaDex.g[1126] + sb.ToString() }, null);
                        IEnumerable<string> items = await AevWv();
                        if (items != null)
                        {
                            AeQ6bXG.Clear();
                            foreach (string item in items)
                                AeQ6bXG.Add(item);
                        }
                    }
                    else
                    {
                        await ((SfDropDownBase<string>)Ae3q3k4zq).AddItemsAsync(new string[] { sb.ToString() }, null);
                        IEnumerable<string> items = await AevWv();
                        if (items != null)
                        {
                            AeQ6bXG.Clear();
                            foreach (string item in items)
                                AeQ6bXG.Add(item);
                        }
                    }
                }
                // The order matters: the list must be rebuilt before RunStages parses it, and
                // Aeqj1k4q is only called after the whole run has finished.
                await AeQ6q7zB();
                await RunStages(cts);
                await HostWindow.OpeningPane.Aeqj1k4q(cts);
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex.Message;
            }
        }

        /// <summary>
        /// Clears the third-stage list, rebuilds it from AevWv, and reruns every stage under a
        /// CancelScope made from HostWindow.AebQxk. The scope is disposed when the run ends.
        /// </summary>
        private async Task AeY4kG()
        {
            Ae2v4bw5v.Clear();
            using (CancelScope tokenSource = new CancelScope(HostWindow.AebQxk))
            {
                await AeQ6q7zB();
                // The scope's AebQxk is passed as the run's CancellationTokenSource.
                await RunStages(tokenSource.AebQxk);
            }
        }
    }
}
