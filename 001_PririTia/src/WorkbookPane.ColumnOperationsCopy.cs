/*
 * Rebuilds the workbook's current table by the first column operation that the step settings
 * select: picking columns by name, picking them by position, reordering a chosen set of columns by
 * their names read as text, numbers or dates, or spreading columns whose names carry numeric
 * suffixes over extra rows. One method does all of it. It reads the table stored under the
 * current-table key of NamedTables, builds a fresh aeTable and stores that back under the same
 * key. Copies go by each column's type code (3 date, 2 number, 1 text, any other code an empty
 * column), so each copied column keeps its storage type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace PririTia
{
    public partial class WorkbookPane : INotifyPropertyChanged
    {
        /// <summary>
        /// On every path this returns null; its effect is the replacement of NamedTables'
        /// current-table entry, or no change when no branch key is set. Name and type lookups below
        /// index dt.ColumnNames and dt.ColumnTypeCodes by 0..Count-1, so they rely on those sorted
        /// dictionaries holding contiguous keys from zero.
        /// </summary>
        private string Ae7kv2v9w(string p)
        {
            // Creates an empty current table on first use, so the read on the next lines always
            // finds an entry.
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
            {
                NamedTables.Add("ᴁ Current Table", new aeTable());
            }

            // dt keeps the table as it was on entry; each branch reads from dt and swaps the
            // dictionary entry only at its end, so the source columns stay put while the new table
            // is filled.
            aeTable dt = NamedTables["ᴁ Current Table"];
            // Name branch: the setting list gives the wanted names in output order.
            if (StepSettings.ContainsKey(aeCore.g[641]))
            {
                aeTable dttemp = new aeTable();
                SortedDictionary<int, string> dtcolnames = dt.ColumnNames;
                SortedDictionary<int, int> dtcoltypes = dt.ColumnTypeCodes;

                int cols = dt.ColumnNames.Count;

                // Output order follows this list, not the source order; e.g. source [a, b, c] with
                // list [c, a] yields [c, a].
                List<string> cols2Choose = GetSettingList(aeCore.g[642]);

                // Entries are handled in turn, so a name listed twice is copied twice.
                foreach (string tm in cols2Choose)
                {
                    bool foundCol = false;
                    // The scan does not stop at the first match, so two source columns with the
                    // same name are both copied, each under the requested name.
                    for (int i = 0; i < cols; i++)
                    {
                        if (dtcolnames[i] == tm)
                        {
                            foundCol = true;
                            // Code 3 copies a date column, 2 a number column and 1 a text column;
                            // any other code gives an empty column that still carries the name.
                            if (dtcoltypes[i] == 3)
                            {
                                dttemp.addColumn(dt.GetDateColumn(i), tm);
                            }
                            else if (dtcoltypes[i] == 2)
                            {
                                dttemp.addColumn(dt.GetNumberColumn(i), tm);
                            }
                            else if (dtcoltypes[i] == 1)
                            {
                                dttemp.addColumn(dt.GetTextColumn(i), tm);
                            }
                            else
                            {
                                dttemp.AddEmptyColumn(tm);
                            }
                        }
                    }
                    // A requested name with no match still yields a column, so the output has at
                    // least one column per list entry.
                    if (foundCol == false)
                    {
                        // column to choose not in the table, return an empty column
                        dttemp.AddEmptyColumn(tm);
                    }
                }
                // Replaces the current table even when the list is empty, in which case the result
                // has no columns.
                NamedTables["ᴁ Current Table"] = dttemp;
            }
            else if (StepSettings.ContainsKey(aeCore.g[644]))
            {
                // Position branch: it runs only when this second key is also set; with just the
                // outer key present the current table is left as it is.
                if (StepSettings.ContainsKey(aeCore.g[645]))
                {
                    aeTable dttemp = new aeTable();

                    SortedDictionary<int, string> dtcolnames = dt.ColumnNames;
                    SortedDictionary<int, int> dtcoltypes = dt.ColumnTypeCodes;

                    // The positions arrive as one comma-separated string; e.g. "2,0,2" gives
                    // column 2, then column 0, then column 2 again, each under its original name.
                    string colIndices = Ae0qw5xK(aeCore.g[645]);

                    // A null or empty string skips the loop, and the table stored below then has
                    // no columns.
                    if (!string.IsNullOrEmpty(colIndices))
                    {

                        foreach (string tn in colIndices.Split(','))
                        {
                            // Each piece is turned into an int by aeCore.Aexz2vB before the range
                            // check.
                            int columnToChoose = aeCore.Aexz2vB(tn);
                            // Positions at or past the column count are skipped without adding a
                            // column, unlike unmatched names in the name branch.
                            if (columnToChoose < dt.ColumnNames.Count)
                            {
                                if (dtcoltypes[columnToChoose] == 1)
                                {
                                    dttemp.addColumn(dt.GetTextColumn(columnToChoose), dtcolnames[columnToChoose]);
                                }
                                else if (dtcoltypes[columnToChoose] == 2)
                                {
                                    dttemp.addColumn(dt.GetNumberColumn(columnToChoose), dtcolnames[columnToChoose]);
                                }
                                else if (dtcoltypes[columnToChoose] == 3)
                                {
                                    dttemp.addColumn(dt.GetDateColumn(columnToChoose), dtcolnames[columnToChoose]);
                                }
                                else
                                {
                                    dttemp.AddEmptyColumn(dtcolnames[columnToChoose]);
                                }
                            }
                        }
                    }

                    // Stored whenever the second key is set, even when every position was out of
                    // range.
                    NamedTables["ᴁ Current Table"] = dttemp;
                }
            }
            else if (StepSettings.ContainsKey(aeCore.g[646]))
            {

                // Reorder branch: a set of columns is chosen, then those columns are permuted
                // among their own slots by sorting their names; all other columns stay where they
                // were.
                int cols = dt.ColumnNames.Count;

                SortedDictionary<int, string> dtcolnames = dt.ColumnNames;
                SortedDictionary<int, int> dtcoltypes = dt.ColumnTypeCodes;

                List<int> colDropIndices = new List<int>();

                // Entries are column positions, except that the marker "ZZZ" widens the selection
                // to the end of the table (see below).
                List<string> cols2Move = GetSettingList(aeCore.g[591]);

                foreach (string tp in cols2Move)
                {
                    // The marker is not a position, so it is kept out of the index list.
                    if (tp != "ZZZ")
                    {
                        int moveColIndex = aeCore.Aexz2vB(tp);
                        // Positions at or past the column count are dropped; entry order does not
                        // matter, because the sort below sets the final order.
                        if (moveColIndex < cols)
                        {
                            colDropIndices.Add(moveColIndex);
                        }
                    }
                }

                // With the marker present, the selection becomes every column from the smallest
                // chosen position through the last; e.g. 6 columns and entries [4, 2, ZZZ] give
                // [2, 3, 4, 5]. With the marker but no valid position the selection stays empty
                // and nothing moves.
                if (cols2Move.Contains("ZZZ"))
                {
                    if (colDropIndices.Count > 0)
                    {
                        colDropIndices.Sort();
                        int minColIndex = colDropIndices[0];
                        if (minColIndex < cols)
                        {
                            colDropIndices.Clear();
                            for (int i = minColIndex; i < cols; i++)
                            {
                                colDropIndices.Add(i);
                            }
                        }
                    }
                }

                #region group by the variable
                // Sub-mode sorting the selected columns by their names as plain strings. If none
                // of the three sub-mode keys is set, the branch ends without touching the current
                // table.
                if (StepSettings.ContainsKey(aeCore.g[647]))
                {
                    bool descend;
                    // The same descending flag is read by all three sub-modes.
                    descend = IsSettingTrue(aeCore.g[648]);
                    // Groups the selected positions by name, each group keeping its positions in
                    // selection order, so columns sharing a name end up adjacent and in their
                    // former relative order.
                    Dictionary<string, List<int>> gpIndices = new Dictionary<string, List<int>>();
                    List<string> keyCols = new List<string>();
                    foreach (int tq in colDropIndices)
                    {
                        List<int> tmp;
                        if (gpIndices.TryGetValue(dtcolnames[tq], out tmp))
                        {
                            tmp.Add(tq);
                            gpIndices[dtcolnames[tq]] = tmp;
                        }
                        else
                        {
                            keyCols.Add(dtcolnames[tq]);
                            gpIndices.Add(dtcolnames[tq], new List<int>() { tq });
                        }
                    }
                    // Only distinct keys are sorted, with the default string comparer of
                    // List<string>.Sort, which is culture-sensitive; descending reverses the
                    // groups but not the order within a group.
                    keyCols.Sort();
                    if (descend)
                    {
                        keyCols.Reverse();
                    }


                    #region reorder
                    // Walks the output slots left to right and fills selected slots from the
                    // sorted groups in turn: key steps through groups, val through the positions
                    // of the current group.
                    aeTable dtreorder = new aeTable();
                    IEnumerator key = keyCols.GetEnumerator();
                    // Starts as an enumerator over an empty list so val.MoveNext() is valid even
                    // when there are no keys.
                    IEnumerator val = (new List<int>()).GetEnumerator();

                    // Primes the first group; with no selected columns this is skipped and every
                    // slot is copied in place.
                    if (key.MoveNext())
                    {
                        string k = (string)key.Current;
                        val = gpIndices[k].GetEnumerator();
                    }
                    // Worked example: names [id, c, a, b] with positions 1..3 selected give sorted
                    // keys [a, b, c], so slot 1 gets column 2, slot 2 gets column 3 and slot 3
                    // gets column 1, giving [id, a, b, c].
                    for (int i = 0; i < cols; i++)
                    {
                        // Unselected columns are copied to their own slot unchanged.
                        if (!colDropIndices.Contains(i))
                        {
                            if (dtcoltypes[i] == 1)
                            {
                                dtreorder.addColumn(dt.GetTextColumn(i), dtcolnames[i]);
                            }
                            else if (dtcoltypes[i] == 2)
                            {
                                dtreorder.addColumn(dt.GetNumberColumn(i), dtcolnames[i]);
                            }
                            else if (dtcoltypes[i] == 3)
                            {
                                dtreorder.addColumn(dt.GetDateColumn(i), dtcolnames[i]);
                            }
                            else
                            {
                                dtreorder.AddEmptyColumn(dtcolnames[i]);
                            }
                            continue;
                        }

                        // Falls back to the slot's own column when both enumerators are used up,
                        // so no slot is left unfilled.
                        int v = i;
                        // Takes the next position from the current group while any is left.
                        if (val.MoveNext())
                        {
                            v = (int)val.Current;
                        }
                        else
                        {
                            // When a group is used up, moves to the next group and takes its first
                            // position; groups are never empty, as each is created with one entry.
                            if (key.MoveNext())
                            {
                                string k = (string)key.Current;
                                val = gpIndices[k].GetEnumerator();
                                if (val.MoveNext())
                                {
                                    v = (int)val.Current;
                                }
                            }
                        }
                        if (dtcoltypes[v] == 1)
                        {
                            dtreorder.addColumn(dt.GetTextColumn(v), dtcolnames[v]);
                        }
                        else if (dtcoltypes[v] == 2)
                        {
                            dtreorder.addColumn(dt.GetNumberColumn(v), dtcolnames[v]);
                        }
                        else if (dtcoltypes[v] == 3)
                        {
                            dtreorder.addColumn(dt.GetDateColumn(v), dtcolnames[v]);
                        }
                        else
                        {
                            dtreorder.AddEmptyColumn(dtcolnames[v]);
                        }
                    }
                    #endregion
                    // Only whole columns move; names, types and row values travel together.
                    NamedTables["ᴁ Current Table"] = dtreorder;
                }
                #endregion
                #region convert to number then order
                else if (StepSettings.ContainsKey(aeCore.g[649]))
                {
                    // Sub-mode doing the same reorder with each selected name parsed as a double.
                    bool descend;
                    descend = IsSettingTrue(aeCore.g[648]);
                    Dictionary<double, List<int>> gpIndices = new Dictionary<double, List<int>>();
                    List<double> keyCols = new List<double>();
                    foreach (int tr in colDropIndices)
                    {
                        string v = dtcolnames[tr];
                        // Names that do not parse get double.MinValue and share one group that
                        // sorts first ascending and last descending; e.g. names "10", "x", "2"
                        // order as x, 2, 10. Parsing follows the current culture.
                        double vd = double.MinValue;
                        if (!double.TryParse(v, out vd))
                        {
                            vd = double.MinValue;
                        }
                        List<int> tmp;
                        if (gpIndices.TryGetValue(vd, out tmp))
                        {
                            tmp.Add(tr);
                            gpIndices[vd] = tmp;
                        }
                        else
                        {
                            keyCols.Add(vd);
                            gpIndices.Add(vd, new List<int>() { tr });
                        }
                    }
                    // Numeric sort, so "10" follows "2" here, unlike in the string sub-mode.
                    keyCols.Sort();
                    if (descend)
                    {
                        keyCols.Reverse();
                    }


                    #region reorder
                    // Same slot-filling walk as the string sub-mode, with double keys.
                    aeTable dtreorder = new aeTable();
                    IEnumerator key = keyCols.GetEnumerator();
                    IEnumerator val = (new List<int>()).GetEnumerator();

                    if (key.MoveNext())
                    {
                        double k = (double)key.Current;
                        val = gpIndices[k].GetEnumerator();
                    }
                    for (int i = 0; i < cols; i++)
                    {
                        if (!colDropIndices.Contains(i))
                        {
                            if (dtcoltypes[i] == 1)
                            {
                                
                                dtreorder.addColumn(dt.GetTextColumn(i), dtcolnames[i]);
                            }
                            else if (dtcoltypes[i] == 2)
                            {
                                dtreorder.addColumn(dt.GetNumberColumn(i), dtcolnames[i]);
                            }
                            else if (dtcoltypes[i] == 3)
                            {
                                dtreorder.addColumn(dt.GetDateColumn(i), dtcolnames[i]);
                            }
                            else
                            {
                                dtreorder.AddEmptyColumn(dtcolnames[i]);
                            }
                            continue;
                        }

                        int v = i;
                        if (val.MoveNext())
                        {
                            v = (int)val.Current;
                        }
                        else
                        {
                            if (key.MoveNext())
                            {
                                double k = (double)key.Current;
                                val = gpIndices[k].GetEnumerator();
                                if (val.MoveNext())
                                {
                                    v = (int)val.Current;
                                }
                            }
                        }
                        if (dtcoltypes[v] == 1)
                        {
                            dtreorder.addColumn(dt.GetTextColumn(v), dtcolnames[v]);
                        }
                        else if (dtcoltypes[v] == 2)
                        {
                            dtreorder.addColumn(dt.GetNumberColumn(v), dtcolnames[v]);
                        }
                        else if (dtcoltypes[v] == 3)
                        {
                            dtreorder.addColumn(dt.GetDateColumn(v), dtcolnames[v]);
                        }
                        else
                        {
                            dtreorder.AddEmptyColumn(dtcolnames[v]);
                        }
                    }
                    #endregion
                    NamedTables["ᴁ Current Table"] = dtreorder;
                }
                #endregion

                #region convert to date then order
                else if (StepSettings.ContainsKey(aeCore.g[650]))
                {
                    // Sub-mode doing the same reorder with each selected name parsed as a date.
                    bool descend;
                    descend = IsSettingTrue(aeCore.g[648]);
                    Dictionary<DateTime, List<int>> gpIndices = new Dictionary<DateTime, List<int>>();
                    List<DateTime> keyCols = new List<DateTime>();
                    foreach (int ts in colDropIndices)
                    {
                        string v = dtcolnames[ts];
                        DateTime vd = DateTime.MinValue;
                        // On failure TryParse leaves vd at DateTime.MinValue, so unparseable names
                        // share one group that sorts before every real date ascending. Parsing
                        // follows the current culture.
                        DateTime.TryParse(v, out vd);
                        List<int> tmp;
                        if (gpIndices.TryGetValue(vd, out tmp))
                        {
                            tmp.Add(ts);
                            gpIndices[vd] = tmp;
                        }
                        else
                        {
                            keyCols.Add(vd);
                            gpIndices.Add(vd, new List<int>() { ts });
                        }
                    }
                    // Chronological sort of the distinct dates; the same date written two ways
                    // lands in one group.
                    keyCols.Sort();
                    if (descend)
                    {
                        keyCols.Reverse();
                    }


                    #region reorder
                    // Same slot-filling walk as the other sub-modes, with DateTime keys.
                    aeTable dtreorder = new aeTable();
                    IEnumerator key = keyCols.GetEnumerator();
                    IEnumerator val = (new List<int>()).GetEnumerator();

                    if (key.MoveNext())
                    {
                        DateTime k = (DateTime)key.Current;
                        val = gpIndices[k].GetEnumerator();
                    }
                    for (int i = 0; i < cols; i++)
                    {
                        if (!colDropIndices.Contains(i))
                        {
                            if (dtcoltypes[i] == 1)
                            {
                                dtreorder.addColumn(dt.GetTextColumn(i), dtcolnames[i]);
                            }
                            else if (dtcoltypes[i] == 2)
                            {
                                dtreorder.addColumn(dt.GetNumberColumn(i), dtcolnames[i]);
                            }
                            else if (dtcoltypes[i] == 3)
                            {
                                dtreorder.addColumn(dt.GetDateColumn(i), dtcolnames[i]);
                            }
                            else
                            {
                                dtreorder.AddEmptyColumn(dtcolnames[i]);
                            }
                            continue;
                        }

                        int v = i;
                        if (val.MoveNext())
                        {
                            v = (int)val.Current;
                        }
                        else
                        {
                            if (key.MoveNext())
                            {
                                DateTime k = (DateTime)key.Current;
                                val = gpIndices[k].GetEnumerator();
                                if (val.MoveNext())
                                {
                                    v = (int)val.Current;
                                }
                            }
                        }
                        if (dtcoltypes[v] == 1)
                        {
                            dtreorder.addColumn(dt.GetTextColumn(v), dtcolnames[v]);
                        }
                        else if (dtcoltypes[v] == 2)
                        {
                            dtreorder.addColumn(dt.GetNumberColumn(v), dtcolnames[v]);
                        }
                        else if (dtcoltypes[v] == 3)
                        {
                            dtreorder.addColumn(dt.GetDateColumn(v), dtcolnames[v]);
                        }
                        else
                        {
                            dtreorder.AddEmptyColumn(dtcolnames[v]);
                        }
                    }
                    #endregion
                    NamedTables["ᴁ Current Table"] = dtreorder;
                }
                #endregion
            }
            else if (StepSettings.ContainsKey(aeCore.g[651]))
            {
                // Suffix branch: columns whose names end in "-n" after a known base name are
                // spread over extra rows, so each source row becomes a block of output rows.
                SortedDictionary<int, string> dtcolnames = dt.ColumnNames;
                SortedDictionary<int, int> dtcoltypes = dt.ColumnTypeCodes;
                int cols = dt.ColumnNames.Count;
                // First pass: names split on '/' into segments, and maxsegs is the largest segment
                // count; a null name counts as an empty one-segment name. With no columns maxsegs
                // is 0 and the arrays below are empty.
                int maxsegs = 0;
                for (int i = 0; i < cols; i++)
                {
                    string name = dtcolnames[i] ?? string.Empty;
                    int segs = 1;
                    if (name.Contains('/'))
                    {
                        segs = name.Split('/').Length;
                    }
                    if (segs > maxsegs)
                    {
                        maxsegs = segs;
                    }
                }

                // extraIds[i, s] holds the numeric suffix of segment s of column i, or 0 when it
                // has none; maxid[s] is the largest suffix at position s; idList[s] holds the
                // whole segments seen at position s that count as base names.
                int[,] extraIds = new int[cols, maxsegs];
                int[] maxid = new int[maxsegs];
                List<string>[] idList = new List<string>[maxsegs];
                for (int s = 0; s < maxsegs; s++)
                {
                    idList[s] = new List<string>();
                }

                // Second pass assigns suffixes, and column order matters: a suffix counts only if
                // its base already appeared as a whole segment in an earlier column. E.g. [score,
                // score-1, score-2] get 0, 1, 2, while [score-1, score-2] alone get 0 and 0 and
                // keep their full names.
                for (int i = 0; i < cols; i++)
                {
                    string name = dtcolnames[i] ?? string.Empty;
                    string[] segs;
                    if (name.Contains('/'))
                    {
                        segs = name.Split('/');
                    }
                    else
                    {
                        segs = new string[] { name };
                    }

                    for (int s = 0; s < segs.Length; s++)
                    {
                        string seg = segs[s];
                        // Only segments with a hyphen can carry a suffix; the rest go straight to
                        // the base list below.
                        if (seg.Contains(char.ToString('-')))
                        {
                            // The text after the last hyphen is the candidate number, so "a-b-3"
                            // splits into base "a-b" and 3.
                            string numstr = seg.Substring(seg.LastIndexOf('-') + 1);
                            int num;
                            // An empty tail fails int.TryParse too, so "score-" stays a plain
                            // name.
                            if (int.TryParse(numstr, out num))
                            {
                                string pref = seg.Substring(0, seg.LastIndexOf('-'));
                                // Known base: record the number. A suffix of 0 is stored the same
                                // as no suffix, and the later pass then keeps the whole segment,
                                // such as "score-0", as the name.
                                if (idList[s].Contains(pref))
                                {
                                    extraIds[i, s] = num;
                                    if (num > maxid[s])
                                    {
                                        maxid[s] = num;
                                    }
                                }
                                else
                                {
                                    // Unknown base: the whole segment, hyphen and digits included,
                                    // becomes a base for later columns.
                                    extraIds[i, s] = 0;
                                    if (!idList[s].Contains(seg))
                                    {
                                        idList[s].Add(seg);
                                    }
                                }
                            }
                            else
                            {
                                // The tail is not an integer, so the segment is an ordinary name
                                // and becomes a possible base.
                                extraIds[i, s] = 0;
                                if (!idList[s].Contains(seg))
                                {
                                    idList[s].Add(seg);
                                }
                            }
                        }
                        else
                        {
                            // No hyphen: registered as a base so later "name-n" segments can
                            // attach to it.
                            extraIds[i, s] = 0;
                            if (!idList[s].Contains(seg))
                            {
                                idList[s].Add(seg);
                            }
                        }
                    }
                }

                // maxval is the largest suffix over all positions, never below 1.
                int maxval = 1;
                foreach (int v in maxid)
                {
                    if (maxval < v)
                    {
                        maxval = v;
                    }
                }
                // sortlen is the digit count of maxval, so every suffix is padded to one width;
                // e.g. maxval 12 gives 2, and suffix 7 gets one pad copy before its digit. Values
                // above 9999 use 5, so longer suffixes are written unpadded.
                int sortlen = 6;
                if (maxval > 9999)
                {
                    sortlen = 5;
                }
                else if (maxval > 999)
                {
                    sortlen = 4;
                }
                else if (maxval > 99)
                {
                    sortlen = 3;
                }
                else if (maxval > 9)
                {
                    sortlen = 2;
                }
                else
                {
                    sortlen = 1;
                }

                // nonumnames lists the distinct base names in first-seen order and nonumname_type
                // their merged type codes.
                List<string> nonumnames = new List<string>();
                List<int> nonumname_type = new List<int>();
                // nameid[i] maps source column i to the index of its base name.
                int[] nameid = new int[cols];
                // sortnames maps each padded suffix key to the source columns sharing it, in
                // source order; as a SortedList its key order fixes the row order inside each
                // block.
                SortedList<string, List<int>> sortnames = new SortedList<string, List<int>>();

                for (int i = 0; i < cols; i++)
                {
                    string name = dtcolnames[i] ?? string.Empty;
                    string[] segs;
                    if (name.Contains('/'))
                    {
                        segs = name.Split('/');
                    }
                    else
                    {
                        segs = new string[] { name };
                    }

                    // nonum is the name with suffixes removed and segments rejoined with '/';
                    // withnum is the key built from the padded suffix of every segment position.
                    StringBuilder nonum = new StringBuilder();
                    StringBuilder withnum = new StringBuilder();
                    // Runs over maxsegs rather than this column's own segment count, so every key
                    // covers the same positions.
                    for (int s = 0; s < maxsegs; s++)
                    {
                        if (segs.Length > s)
                        {
                            // A zero suffix keeps the segment text whole; otherwise the "-n" tail
                            // is cut off.
                            if (extraIds[i, s] == 0)
                            {
                                if (nonum.Length > 0)
                                {
                                    nonum.Append('/');
                                }
                                nonum.Append(segs[s]);
                            }
                            else
                            {
                                // Cuts the tail with the same last-hyphen split as the second
                                // pass.
                                string seg = segs[s];
                                seg = seg.Substring(0, seg.LastIndexOf('-'));
                                if (nonum.Length > 0)
                                {
                                    nonum.Append('/');
                                }
                                nonum.Append(seg);
                            }

                            // The id is written even when it is 0, so unsuffixed columns still get
                            // a key of equal width.
                            char[] digs = extraIds[i, s].ToString().ToCharArray();
                            int pad = sortlen - digs.Length;
                            if (pad > 0)
                            {
                                for (int q = 0; q < pad; q++)
                                {
                                    withnum.Append(aeCore.g[652]);
                                }
                            }
                            withnum.Append(digs);
                        }
                        else
                        {
                            // Missing segment positions get sortlen pad copies, keeping keys
                            // aligned position by position across columns.
                            for (int q = 0; q < sortlen; q++)
                            {
                                withnum.Append(aeCore.g[652]);
                            }
                        }
                    }

                    // Columns sharing a base name write into one output column, so their types
                    // merge: an empty type takes the incoming type, and two different non-empty
                    // types become text.
                    if (nonumnames.Contains(nonum.ToString()))
                    {
                        for (int k = nonumnames.Count, j = 0; j < k; j++)
                        {
                            if (nonumnames[j] == nonum.ToString())
                            {
                                nameid[i] = j;
                                // An incoming code of 0 never changes the merged type.
                                if (dtcoltypes[i] != nonumname_type[j])
                                {
                                    if (nonumname_type[j] == 0)
                                    {
                                        nonumname_type[j] = dtcoltypes[i];
                                    }
                                    else if (dtcoltypes[i] > 0)
                                    {
                                        nonumname_type[j] = 1; // string
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A new base name takes the next output column index.
                        nonumnames.Add(nonum.ToString());
                        nameid[i] = nonumnames.Count - 1;
                        nonumname_type.Add(dtcoltypes[i]);
                    }

                    // Columns with identical keys fill the same row of each block.
                    if (sortnames.ContainsKey(withnum.ToString()))
                    {
                        sortnames[withnum.ToString()].Add(i);
                    }
                    else
                    {
                        sortnames.Add(withnum.ToString(), new List<int>() { i });
                    }
                }

                // outindex gives each source column the rank of its key, i.e. its row offset
                // within a source row's block.
                Dictionary<int, int> outindex = new Dictionary<int, int>();
                int index = 0;
                // prefercol collects the base names under the first-ranked key that appear under
                // no other key; their values are later copied into every filled row of the block.
                List<int> prefercol = new List<int>();
                foreach (string key in sortnames.Keys)
                {
                    foreach (int orig in sortnames[key])
                    {
                        outindex[orig] = index;
                        if (index == 0)
                        {
                            prefercol.Add(nameid[orig]);
                        }
                        else
                        {
                            // A base that also appears under a later key has values of its own
                            // there, so it is not copied across.
                            if (prefercol.Contains(nameid[orig]))
                            {
                                prefercol.Remove(nameid[orig]);
                            }
                        }
                    }
                    index++;
                }

                aeTable dtreorder = new aeTable();
                int seqcount = dt.RowCount;
                int sortcolcount = sortnames.Count;
                // numcols counts output rows: RowCount times the number of distinct keys, so
                // source row r owns rows r*sortcolcount through r*sortcolcount+sortcolcount-1.
                int numcols = seqcount * sortcolcount;
                int namecount = nonumnames.Count;
                // One output column per base name, of its merged type; a base whose columns all
                // have code 0 becomes an empty column.
                for (int i = 0; i < namecount; i++)
                {
                    int t = nonumname_type[i];
                    if (t == 1)
                    {
                        string[] newcol = new string[numcols];
                        dtreorder.addColumn(newcol, nonumnames[i]);
                    }
                    else if (t == 2)
                    {
                        double?[] newcol = new double?[numcols];
                        dtreorder.addColumn(newcol, nonumnames[i]);
                    }
                    else if (t == 3)
                    {
                        DateTime?[] newcol = new DateTime?[numcols];
                        dtreorder.addColumn(newcol, nonumnames[i]);
                    }
                    else
                    {
                        dtreorder.AddEmptyColumn(nonumnames[i]);
                    }
                }

                // Source columns whose type differs from their base's merged type are converted
                // inside dt, so the copy loop can read every column from the array matching the
                // merged type; this changes the table object held on entry, not only the result.
                for (int i = 0; i < cols; i++)
                {
                    int dest = nameid[i];
                    int tdest = nonumname_type[dest];
                    if (tdest != dtcoltypes[i])
                    {
                        if (tdest == 1)
                        {
                            dt.SetColumn(i, dt.ColumnAsText(i));
                        }
                        else if (tdest == 2)
                        {
                            dt.SetColumn(i, dt.ColumnAsNumbers(i));
                        }
                        else if (tdest == 3)
                        {
                            dt.SetColumn(i, dt.ColumnAsDates(i));
                        }
                    }
                }

                // Copy pass. Example: columns [id, score, score-1, score-2] over 2 rows give
                // maxval 2, sortlen 1, keys "0", "1", "2" with no padding, bases [id, score] and 6
                // output rows; source row 1 puts score values in rows 3, 4, 5 and id in row 3.
                for (int r = 0; r < seqcount; r++)
                {
                    // usedcols records which rows of this block received at least one value.
                    List<int> usedcols = new List<int>();
                    for (int i = 0; i < cols; i++)
                    {
                        int dest = nameid[i];
                        int tdest = nonumname_type[dest];
                        if (tdest == 1)
                        {
                            string[] src = dt.TextData[i];
                            // Nulls are skipped, so they never overwrite a value another column of
                            // the same base and key put there.
                            if (src[r] != null)
                            {
                                string[] dst = dtreorder.TextData[dest];
                                int outcol = outindex[i];
                                if (!usedcols.Contains(outcol))
                                {
                                    usedcols.Add(outcol);
                                }
                                // Within row r's block, outindex[i] picks the row; e.g. with 3
                                // keys, source row 1 and a column of rank 2 land at output row 5.
                                dst[r * sortcolcount + outcol] = src[r];
                            }
                        }
                        else if (tdest == 2)
                        {
                            double?[] src = dt.NumberData[i];
                            if (src[r].HasValue)
                            {
                                double?[] dst = dtreorder.NumberData[dest];
                                int outcol = outindex[i];
                                if (!usedcols.Contains(outcol))
                                {
                                    usedcols.Add(outcol);
                                }
                                dst[r * sortcolcount + outcol] = src[r];
                            }
                        }
                        else if (tdest == 3)
                        {
                            DateTime?[] src = dt.DateData[i];
                            if (src[r].HasValue)
                            {
                                DateTime?[] dst = dtreorder.DateData[dest];
                                int outcol = outindex[i];
                                if (!usedcols.Contains(outcol))
                                {
                                    usedcols.Add(outcol);
                                }
                                dst[r * sortcolcount + outcol] = src[r];
                            }
                        }
                    }

                    // Only when a source row filled two or more rows are preferred bases copied
                    // across; in the example above, id from row 3 is also written to rows 4 and 5.
                    if (usedcols.Count > 1)
                    {
                        foreach (int keep in prefercol)
                        {
                            // skeep is the first source column with this base name; its row-r
                            // value, null included, is written to every used row and replaces what
                            // other columns of that base put there.
                            int skeep = 0;
                            for (int t = 0; t < nameid.Length; t++)
                            {
                                if (nameid[t] == keep)
                                {
                                    skeep = t;
                                    break;
                                }
                            }

                            // The merged type of the base chooses which typed arrays are read and
                            // written.
                            int t1 = nonumname_type[keep];
                            if (t1 == 1)
                            {
                                string[] src = dt.TextData[skeep];
                                string[] dst = dtreorder.TextData[keep];
                                foreach (int u in usedcols)
                                {
                                    dst[r * sortcolcount + u] = src[r];
                                }
                            }
                            else if (t1 == 2)
                            {
                                double?[] src = dt.NumberData[skeep];
                                double?[] dst = dtreorder.NumberData[keep];
                                foreach (int u in usedcols)
                                {
                                    dst[r * sortcolcount + u] = src[r];
                                }
                            }
                            else if (t1 == 3)
                            {
                                DateTime?[] src = dt.DateData[skeep];
                                DateTime?[] dst = dtreorder.DateData[keep];
                                foreach (int u in usedcols)
                                {
                                    dst[r * sortcolcount + u] = src[r];
                                }
                            }
                        }
                    }
                }

                // The reshaped table goes through AeQ1z0xK(true, false), and that call's result,
                // not dtreorder itself, becomes the current table.
                aeTable dtcompress = dtreorder.AeQ1z0xK(true, false);
                NamedTables["ᴁ Current Table"] = dtcompress;
            }
            // Every path, including those that change nothing, ends here with null.
            return null;
        }
    }
}
