/*
 * Runs six table steps that read their options through the settings accessors, change the table
 * kept under "ᴁ Current Table" in NamedTables, and return null on success or a message string
 * otherwise. Each step first adds an empty current table when the key is missing, so the indexing
 * that follows cannot throw, and every step but KeepColumnsStepAsync returns null untouched when
 * that table has no rows. Columns are picked either from index text passed to Aexz2vB or by
 * matching names against ColumnNames, and most unmatched columns end the step with an error
 * string. Table methods that return a new aeTable report errors through Status, and the current
 * table is swapped only when Status is empty; LookupStepAsync stores the same object back, and
 * CompareTablesStepAsync stores a freshly filled result table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    using static aeCore;

    public partial class WorkbookPane : INotifyPropertyChanged
    {
        /// <summary>
        /// Calls AddRuleColumn on the current table. With a frame name in g[740], each listed column is
        /// first prefixed with that name and MessageSeparator.
        /// </summary>
        private async Task<string> RuleColumnStepAsync(string p, CancellationTokenSource cts)
        {
            // Creates an empty current table when none exists, so the lookup below cannot fail. A
            // zero RowCount ends the step with null and no change.
            if (!NamedTables.ContainsKey("ᴁ Current Table")) NamedTables.Add("ᴁ Current Table", new aeTable());
            aeTable t = NamedTables["ᴁ Current Table"];
            if (t.RowCount == 0) return null;

            string keepremoveframe = GetSetting(g[740]);
            string dataframe = GetSetting(g[741]);
            string rowtype = GetSetting(g[742]);
            List<string> columndatarow = GetSettingList(g[743]);

            // A cancellation requested before the table call yields once and returns g[48] rather
            // than null, leaving the current table as it was.
            if (cts.IsCancellationRequested) { await Task.Yield(); return g[48]; }

            if (!string.IsNullOrEmpty(keepremoveframe))
            {
                //adding data frame name to columndatarow
                List<string> cdrdfn = new List<string>();
                // Example: with frame name F and listed columns A and B, the list passed on holds
                // F joined to A and F joined to B, each with MessageSeparator between, in the
                // listed order.
                foreach (string s in columndatarow)
                    cdrdfn.Add(keepremoveframe + MessageSeparator + s);
                aeTable tt = await t.AddRuleColumn(dataframe, rowtype, cdrdfn, cts);
                // The current table is replaced only on success. Otherwise Status is returned as
                // the error and the old table stays.
                if (string.IsNullOrEmpty(tt.Status)) NamedTables["ᴁ Current Table"] = tt;
                else return tt.Status;
            }
            else
            {
                // Without a frame name the listed columns go to AddRuleColumn as read; the same
                // Status rule decides whether the current table is replaced.
                aeTable tt = await t.AddRuleColumn(dataframe, rowtype, columndatarow, cts);
                if (string.IsNullOrEmpty(tt.Status)) NamedTables["ᴁ Current Table"] = tt;
                else return tt.Status;
            }

            return null;
        }


        /// <summary>
        /// Keeps or reorders the columns listed in g[758] and replaces the current table only when
        /// ConcatenateColumns reports no error.
        /// </summary>
        private async Task<string> KeepColumnsStepAsync(string p, CancellationTokenSource cts)
        {
            // No RowCount check is made in this step, so an empty table reaches the column
            // matching below with no columns to match.
            if (!NamedTables.ContainsKey("ᴁ Current Table")) NamedTables.Add("ᴁ Current Table", new aeTable());
            aeTable t = NamedTables["ᴁ Current Table"];

            string err = null;
            // lc and colname are read once and are not changed in this method, so the loops below
            // can rely on them.
            int lc = t.ColumnNames.Count;
            SortedDictionary<int, string> colname = t.ColumnNames;

            bool namefirst = IsSettingTrue(g[644]);
            bool dnl = IsSettingTrue(g[744]); //delete not listed
            bool caseInsensitive = IsSettingTrue(g[745]);
            string orderName = GetSetting(g[699]);

            //Get delimiter
            string sep = GetSetting(g[746]);

            // The delimiter setting is compared, ignoring case, with a series of choice entries;
            // the first match replaces it with the mapped separator, and text matching none is
            // used as the separator just as written. The Custom choice takes the real separator
            // from a second setting.
            if (sep.Equals(g[747], StringComparison.OrdinalIgnoreCase)) sep = GetSetting(g[748]); //Custom
            else if (sep.Equals(g[749], StringComparison.OrdinalIgnoreCase)) sep = string.Empty; //None
            else if (sep.Equals(g[750], StringComparison.OrdinalIgnoreCase)) sep = " "; //Space
            else if (sep.Equals(g[751], StringComparison.OrdinalIgnoreCase)) sep = ","; //Comma
            else if (sep.Equals(g[752], StringComparison.OrdinalIgnoreCase)) sep = "\t"; //Tab
            else if (sep.Equals(g[753], StringComparison.OrdinalIgnoreCase)) sep = g[754];
            else if (sep.Equals(g[755], StringComparison.OrdinalIgnoreCase)) sep = "\n"; //NewLine
            else if (sep.Equals(g[756], StringComparison.OrdinalIgnoreCase)) sep = g[757];

            // An absent or empty list ends the step with g[759] before any column is resolved.
            List<string> keepcols = GetSettingList(g[758]);
            if (keepcols == null || keepcols.Count == 0) return g[759];
            List<int> koutput = new List<int>();
            if (namefirst)
            {
                // Index mode: only the text before the first space goes to Aexz2vB, so an entry
                // such as X Sales passes X. A result at or past the column count returns g[760]
                // with the whole original entry attached.
                foreach (string txt in keepcols)
                {
                    string temp = txt;
                    if (temp.Contains(char.ToString(' '))) temp = temp.Substring(0, temp.IndexOf(' '));
                    int idx = Aexz2vB(temp);
                    if (idx >= lc) return g[760] + MessageSeparator + txt;
                    koutput.Add(idx);
                }
            }
            else
            {
                // Name mode: the text after the first space is compared, through ToLower on both
                // sides, with each column name in index order and the first match wins; an entry
                // with no space is used whole. An unmatched name returns g[760] with the stripped
                // name attached.
                foreach (string txt in keepcols)
                {
                    string temp = txt;
                    if (temp.Contains(char.ToString(' '))) temp = temp.Substring(temp.IndexOf(' ') + 1);
                    bool found = false;
                    for (int i = 0; i < lc; ++i)
                    {
                        if (temp.ToLower() == colname[i].ToLower())
                        {
                            koutput.Add(i);
                            found = true;
                            break;
                        }
                    }
                    if (!found) return g[760] + MessageSeparator + temp;
                }
            }

            // koutput keeps the listed order and repeats an index when an entry is listed twice;
            // ConcatenateColumns gets that list together with the separator and the three flags.
            aeTable tt = await t.ConcatenateColumns(koutput, sep, dnl, caseInsensitive, orderName, cts);
            if (string.IsNullOrEmpty(tt.Status)) NamedTables["ᴁ Current Table"] = tt;
            else return tt.Status;

            // err is not assigned after its declaration, so a successful run returns null here.
            return err;
        }


        /// <summary>
        /// Matches the current table with a second table on one key column from each side and hands
        /// the chosen columns and three aggregate relations to LookupColumns, which is called on
        /// the current table object.
        /// </summary>
        private async Task<string> LookupStepAsync(string p, CancellationTokenSource cts)
        {
            if (!NamedTables.ContainsKey("ᴁ Current Table")) NamedTables.Add("ᴁ Current Table", new aeTable());
            aeTable table = NamedTables["ᴁ Current Table"];
            if (table.RowCount == 0) return null;

            string leftFrame = GetSetting(g[636]);
            // Both frame names pass through AevWk, and its results, not the raw settings, decide
            // which branch below runs.
            leftFrame = await AevWk(leftFrame, cts);
            string rightFrame = GetSetting(g[637]);
            rightFrame = await AevWk(rightFrame, cts);
            aeTable other = null;
            // A right frame is loaded through Ae7jb3gq; otherwise a named left frame must already
            // be in NamedTables. With neither, other stays null and g[705] is returned.
            if (!string.IsNullOrEmpty(rightFrame))
            {
                // When both names are set, the right frame is taken and the left name is not
                // looked up.
                other = await Ae7jb3gq.Ae0q1zxx(rightFrame, cts);
            }
            else if (!string.IsNullOrEmpty(leftFrame) && !NamedTables.TryGetValue(leftFrame, out other)) return g[704];

            // other is also null here when both names are empty, or when Ae0q1zxx returns null for
            // the right frame.
            if(other == null) return g[705];

            List<string> columns = GetSettingList(g[642]);

            string leftColumn = GetSetting(g[761]);
            int leftIndex = -1;
            // An explicit index setting takes precedence over a column name; otherwise the first
            // column whose label equals the name exactly, case included, is taken.
            if(HasSetting(g[762]))
                leftIndex = GetSettingInt(g[762]);
            else if (!string.IsNullOrEmpty(leftColumn))
            {
                int count = table.ColumnNames.Count;
                for (int i = 0; i < count; ++i)
                    if (table.GetColumnLabel(i) == leftColumn)
                    {
                        leftIndex = i;
                        break;
                    }
            }
            // -1 remains when neither setting is present or the name matches no label, and the
            // step returns g[763] before the table is touched.
            if (leftIndex == -1) return g[763];

            // The key column of the other table is resolved by the same rules and fails with
            // g[766].
            string rightColumn = GetSetting(g[764]);
            int rightIndex = -1;
            if (HasSetting(g[765]))
                rightIndex = GetSettingInt(g[765]);
            else if(!string.IsNullOrEmpty(rightColumn))
            {
                int count = other.ColumnNames.Count;
                for (int i = 0; i < count; ++i)
                    if (other.GetColumnLabel(i) == rightColumn)
                    {
                        rightIndex = i;
                        break;
                    }
            }
            if (rightIndex == -1) return g[766];

            IsSettingTrue(g[707]);
            // The ignorecase setting is read by its literal key rather than through g.
            bool ignoreCase = IsSettingTrue("ignorecase");
            bool option = IsSettingTrue(g[708]);
            //relation
            AggregateFunction relation1 = ParseAggregateFunction(GetSetting(g[709]));
            AggregateFunction relation2 = ParseAggregateFunction(GetSetting(g[710]));
            AggregateFunction relation3 = ParseAggregateFunction(GetSetting(g[711]));

            string result = null;
            // Example: type codes 3 and 3 reach LookupColumns, 3 and 1 end with g[767], and a 0 on
            // either side leaves result null.
            int leftType = table.GetColumnType(leftIndex);
            int rightType = other.GetColumnType(rightIndex);
            // Positive types must match. When either type is not positive, LookupColumns is skipped and
            // the step returns null.
            if (leftType > 0 && rightType > 0 && leftType != rightType) return g[767];
            if (leftType > 0 && rightType > 0)
            {
                result = await table.LookupColumns(other, leftIndex, rightIndex, columns, ignoreCase,
                option, relation1, relation2, relation3, cts);
            }

            // The same table object is stored back, so whatever LookupColumns did to it stays current.
            NamedTables["ᴁ Current Table"] = table;
            // result holds what LookupColumns returned, or null when the call was skipped.
            return result;
        }


        /// <summary>
        /// Filters the current table by the keys listed in g[590] against a second table chosen as
        /// in LookupStepAsync, then makes the filled resultTable current.
        /// </summary>
        private async Task<string> CompareTablesStepAsync(string p, CancellationTokenSource cts)
        {
            if (!NamedTables.ContainsKey("ᴁ Current Table")) NamedTables.Add("ᴁ Current Table", new aeTable());
            aeTable table = NamedTables["ᴁ Current Table"];
            if (table.RowCount == 0) return null;

            // Frame resolution follows LookupStepAsync: the right frame through Ae0q1zxx first,
            // else a table named by the left frame in NamedTables, else g[705].
            string leftFrame = GetSetting(g[636]);
            leftFrame = await AevWk(leftFrame, cts);
            string rightFrame = GetSetting(g[637]);
            rightFrame = await AevWk(rightFrame, cts);
            aeTable other = null;
            if (!string.IsNullOrEmpty(rightFrame))
            {
                other = await Ae7jb3gq.Ae0q1zxx(rightFrame, cts);
            }
            else if (!string.IsNullOrEmpty(leftFrame) && !NamedTables.TryGetValue(leftFrame, out other)) return g[704];
            if (other == null) return g[705];

            // resultTable starts empty and is handed to FilterByKeyTable to be filled.
            aeTable resultTable = new aeTable(); //result
            List<string> keys = GetSettingList(g[590]);

            // An absent or empty key list returns g[768] and the current table is kept.
            if (keys == null || keys.Count == 0) return g[768];

            bool caseInsensitive = IsSettingTrue("ignorecase");
            bool checkValueType = IsSettingTrue(g[708]);
            bool option1 = IsSettingTrue(g[769]);
            bool option2 = IsSettingTrue(g[770]);

            // The returned string becomes the step result, but the assignment below runs whatever
            // it holds, so resultTable becomes current even when a message comes back.
            string result = await table.FilterByKeyTable(other, resultTable, keys, caseInsensitive, checkValueType, option1, option2, cts);

            NamedTables["ᴁ Current Table"] = resultTable;
            return result;
        }

        /// <summary>
        /// Pivots the current table on keyIndex, combining targetIndex by the chosen aggregate. On the massive
        /// dated path it passes a window from dDT to bDT to PivotByIndexColumn.
        /// </summary>
        private async Task<string> PivotStepAsync(string p, bool massive, CancellationTokenSource cts)
        {
            if (!NamedTables.ContainsKey("ᴁ Current Table")) NamedTables.Add("ᴁ Current Table", new aeTable());
            aeTable table = NamedTables["ᴁ Current Table"];
            if (table.RowCount == 0) return null;

            // byName starts true. When g[644] is set, it decides alone, with true meaning index
            // mode; otherwise byName holds only while g[641] is true. Example: g[644] absent and
            // g[641] false gives index mode.
            bool byName = true;
            if (HasSetting(g[644]))
                byName = !IsSettingTrue(g[644]);
            else if(!IsSettingTrue(g[641]))
                byName = false;

            // Only the massive path reads the comma-separated rows text, ignoreCase and the three
            // options; otherwise they keep their empty or false defaults.
            string rows = string.Empty; //rows
            if (massive) rows = Ae0qw5xK(g[645]);

            List<string> textRows = GetSettingList(g[771]); //text rows

            bool ignoreCase = false;
            if (massive) ignoreCase = IsSettingTrue("ignorecase");

            string keyColumn = GetSetting(g[772]);

            bool option1 = false;
            if (massive) option1 = IsSettingTrue(g[773]);

            bool option2 = false;
            if (massive) option2 = IsSettingTrue(g[774]);

            bool option3 = false;
            if (massive) option3 = IsSettingTrue(g[775]);

            string targetColumn = GetSetting(g[776]);

            AggregateFunction relation = ParseAggregateFunction(GetSetting(g[777]));

            // The format comes from its setting only on the massive path, is swapped for a second
            // setting when it equals the g[779] entry, and falls back to yyyy-MM-dd when still
            // empty.
            string dateFormat = null;
            if (massive) dateFormat = GetSetting(g[778]);
            if (dateFormat == g[779]) dateFormat = GetSetting(g[780]);
            if (string.IsNullOrEmpty(dateFormat)) dateFormat = "yyyy-MM-dd";

            List<int> columns = new List<int>();
            // Row columns come from the comma list in rows, which only the massive path fills,
            // else from each text row through Aexz2vB, else from the text rows matched by exact
            // name.
            if (!byName && !string.IsNullOrEmpty(rows))
            {
                if(massive)
                foreach (string s in rows.Split(','))
                {
                    int seq = Aexz2vB(s);
                    columns.Add(seq);
                }
            }
            else if (!byName)     //supplied rows
                foreach (string s in textRows)
                {
                    int seq = Aexz2vB(s);
                    columns.Add(seq);
                }
            else //named column
                foreach (string s in textRows)
                {
                    // Names are compared exactly, case included, and the first matching index is
                    // kept.
                    int rw = -1;
                    for(int i = 0, lc = table.ColumnNames.Count; i < lc; ++i)
                        if(table.ColumnNames[i] == s)
                        {
                            rw = i;
                            break;
                        }
                    // A listed name missing from the table is added through AddEmptyColumn, and the last
                    // column index is taken as its position.
                    if (rw > -1) columns.Add(rw);
                    else
                    {
                        // The column is added to the current table object itself, before the key
                        // and target checks below, so it stays in that table even when the step
                        // then returns an error.
                        table.AddEmptyColumn(s);
                        columns.Add(table.ColumnNames.Count - 1);
                    }
                }

            int keyIndex = 0;
            int targetIndex = 0;
            // By name, key and target are found by exact comparison; a missing name leaves -1,
            // which the checks below turn into g[781] or g[782].
            if (byName)
            {
                int foundKey = -1;
                int lc = table.ColumnNames.Count;
                for (int i = 0; i < lc; ++i)
                    if (table.ColumnNames[i] == keyColumn)
                    {
                        foundKey = i;
                        break;
                    }

                keyIndex = foundKey;

                int foundTarget = -1;
                lc = table.ColumnNames.Count;
                for (int i = 0; i < lc; ++i)
                    if (table.ColumnNames[i] == targetColumn)
                    {
                        foundTarget = i;
                        break;
                    }

                targetIndex = foundTarget;

                table.GetColumnType(targetIndex);
            }
            else
            {
                // By index, only the text before the first space goes to Aexz2vB, for both the key
                // and the target setting.
                if (keyColumn.Contains(char.ToString(' '))) keyColumn = keyColumn.Substring(0, keyColumn.IndexOf(' '));
                keyIndex = Aexz2vB(keyColumn);

                if (targetColumn.Contains(char.ToString(' '))) targetColumn = targetColumn.Substring(0, targetColumn.IndexOf(' '));
                targetIndex = Aexz2vB(targetColumn);

                table.GetColumnType(targetIndex);

            }
            
            // A negative index from either mode stops the step here with no change beyond any
            // empty columns added above.
            if (keyIndex < 0) return g[781]; //Column does not exist
            if (targetIndex < 0) return g[782]; //Column does not exist

            // When g[783] is true on the massive path, a date window is built from the key column
            // and the settings before pivoting.
            if (IsSettingTrue(g[783]))
            {
                if (massive) //MASSIVE
                {
                    // The end of the window is settled first, and the start is then derived from
                    // it.
                    DatePeriod mode = ParseDatePeriod(GetSetting(g[784]));
                    IsSettingTrue(g[785]);
                    string startText = GetSetting(g[786]);
                    bool rolling = IsSettingTrue(g[787]);
                    bool wholePeriods = IsSettingTrue(g[788]);
                    int periods = GetSettingInt(g[789]);
                    DatePeriodUnit periodUnit = ParseDatePeriodUnit(GetSetting(g[790]));
                    IsSettingTrue(g[791]);
                    string endText = GetSetting(g[792]);
                    EndDateAnchor anchor = ParseEndDateAnchor(GetSetting(g[793]));

                    // iDT and fDT start at the extremes; they change only through Ae5xv9w5z, which
                    // runs when the key column has type code 3, and an extreme left in place makes
                    // the checks below return null.
                    DateTime iDT = DateTime.MaxValue;
                    DateTime fDT = DateTime.MinValue;
                    if(table.GetColumnType(keyIndex)==3)
                    table.Ae5xv9w5z(keyIndex, out iDT, out fDT);
                    // End order: endText through Convert.ToDateTime, else a non-default anchor
                    // counted from today, else fDT. Text that Convert.ToDateTime cannot parse
                    // throws FormatException out of the step.
                    DateTime bDT = fDT;
                    if (!string.IsNullOrEmpty(endText)) bDT = Convert.ToDateTime(endText);
                    else if (anchor != default(EndDateAnchor))
                    {
                        DateTime todayDT = DateTime.Today;
                        // AevBYv ends today and Ae0kj4k6x ends yesterday.
                        if(anchor == EndDateAnchor.AevBYv)
                            bDT = todayDT;
                        else if(anchor == EndDateAnchor.Ae0kj4k6x)
                            bDT = todayDT.AddDays(-1);
                        else if (anchor == EndDateAnchor.Aek2vwZ)
                        {
                            // DayOfWeek runs from Sunday 0 to Saturday 6, so 6 minus it counts the
                            // days to the Saturday on or after today. Example: a Wednesday (3)
                            // gives 3 days later; a Saturday gives today.
                            int offset = 6 - (int)todayDT.DayOfWeek;
                            if (offset < 0) offset += 7;
                            bDT = todayDT.AddDays(offset);
                        }
                        else if (anchor == EndDateAnchor.Aex9v8vK)
                        {
                            // Sunday on or after today: on a Wednesday, 0 - 3 = -3 becomes 4; on a
                            // Sunday the offset stays 0.
                            int offset = 0 - (int)todayDT.DayOfWeek;
                            if (offset < 0) offset += 7;
                            bDT = todayDT.AddDays(offset);
                        }
                        else if (anchor == EndDateAnchor.Aek2j0x0v)
                        {
                            // The first of this month plus one month, minus one day, is the last
                            // day of this month whatever its length.
                            DateTime tmp = new DateTime(todayDT.Year, todayDT.Month, 1);
                            tmp = tmp.AddMonths(1);
                            bDT = tmp.AddDays(-1);
                        }
                        else if (anchor == EndDateAnchor.AeX9vVv)
                        {
                            // quarter holds the month, and the end is the day before the next
                            // quarter begins. Example: month 5 gives the last day of June; months
                            // 10 to 12 use the first of January of the next year.
                            int quarter = todayDT.Month;
                            if (quarter >= 1 && quarter <= 3)
                            {
                                DateTime tmp = new DateTime(todayDT.Year, 4, 1);
                                bDT = tmp.AddDays(-1);
                            }
                            else if (quarter >= 4 && quarter <= 6)
                            {
                                DateTime tmp = new DateTime(todayDT.Year, 7, 1);
                                bDT = tmp.AddDays(-1);
                            }
                            else if (quarter >= 7 && quarter <= 9)
                            {
                                DateTime tmp = new DateTime(todayDT.Year, 10, 1);
                                bDT = tmp.AddDays(-1);
                            }
                            else if (quarter >= 10 && quarter <= 12)
                            {
                                DateTime tmp = new DateTime(todayDT.Year + 1, 1, 1);
                                bDT = tmp.AddDays(-1);
                            }
                        }
                        else if (anchor == EndDateAnchor.Ae8kVW5q)
                        {
                            // The day before the first of January of next year, the last day of
                            // this year.
                            DateTime tmp = new DateTime(todayDT.Year + 1, 1, 1);
                            bDT = tmp.AddDays(-1);
                        }
                        else if (anchor == EndDateAnchor.AeKvBY)
                        {
                            // Saturday on or before today: on a Wednesday 6 - 3 = 3 becomes -4; on
                            // a Saturday the offset is 0, so the end is today.
                            int offset = 6 - (int)todayDT.DayOfWeek;
                            if (offset > 0) offset -= 7;
                            bDT = todayDT.AddDays(offset);
                        }
                        else if (anchor == EndDateAnchor.Aex8vKX)
                        {
                            // Sunday on or before today: the offset starts at 0 or below, so on a
                            // Wednesday it is -3.
                            int offset = 0 - (int)todayDT.DayOfWeek;
                            if (offset > 0) offset -= 7;
                            bDT = todayDT.AddDays(offset);
                        }
                        else if (anchor == EndDateAnchor.AeKJJW)
                        {
                            // The day before the first of this month, the last day of the previous
                            // month.
                            DateTime tmp = new DateTime(todayDT.Year, todayDT.Month, 1);
                            bDT = tmp.AddDays(-1);
                        }
                        else if (anchor == EndDateAnchor.AeXV5kV)
                        {
                            // The day before the current quarter begins, the last day of the
                            // previous quarter. Example: month 2 gives the last day of December of
                            // the previous year.
                            int quarter = todayDT.Month;
                            if (quarter >= 1 && quarter <= 3)
                            {
                                DateTime tmp = new DateTime(todayDT.Year, 1, 1);
                                bDT = tmp.AddDays(-1);
                            }
                            else if (quarter >= 4 && quarter <= 6)
                            {
                                DateTime tmp = new DateTime(todayDT.Year, 4, 1);
                                bDT = tmp.AddDays(-1);
                            }
                            else if (quarter >= 7 && quarter <= 9)
                            {
                                DateTime tmp = new DateTime(todayDT.Year, 7, 1);
                                bDT = tmp.AddDays(-1);
                            }
                            else if (quarter >= 10 && quarter <= 12)
                            {
                                DateTime tmp = new DateTime(todayDT.Year, 10, 1);
                                bDT = tmp.AddDays(-1);
                            }
                        }
                        else if (anchor == EndDateAnchor.AeK1v0b5w)
                        {
                            // The day before the first of January of this year, the last day of
                            // the previous year.
                            DateTime tmp = new DateTime(todayDT.Year, 1, 1);
                            bDT = tmp.AddDays(-1);
                        }
                    }

                    // With no end found (still MinValue) the step returns null and the current
                    // table stays as it was.
                    if (bDT == DateTime.MinValue) return null;

                    // Start order: startText, else a rolling count back from bDT, else whole
                    // periods ending with the period that holds bDT, else iDT. A unit that matches
                    // no branch leaves iDT.
                    DateTime dDT = iDT;
                    if (!string.IsNullOrEmpty(startText)) dDT = Convert.ToDateTime(startText);
                    else if (rolling)
                    {
                        // Rolling days include bDT itself, so periods 7 ending on a Friday start
                        // on the Saturday before, bDT minus 6 days. Weeks and fiscal weeks step
                        // back 7 days per period, months 1, quarters 3 and years 12 months.
                        if (periodUnit == DatePeriodUnit.Ae7b6jZ7v)
                            dDT = bDT.AddDays(-1 * periods + 1); //Day(s)
                        else if (periodUnit == DatePeriodUnit.AeV5gyq)
                            dDT = bDT.AddDays(-7 * periods); //Week/s
                        else if (periodUnit == DatePeriodUnit.AeK2g6vZ)
                            dDT = bDT.AddDays(-7 * periods); //Fiscal Week/s
                        else if (periodUnit == DatePeriodUnit.Ae3vb7bb)
                            dDT = bDT.AddMonths(-1 * periods); //Month/s
                        else if (periodUnit == DatePeriodUnit.AeK6g3bW)
                            dDT = bDT.AddMonths(-3 * periods); //Quarter/s
                        else if (periodUnit == DatePeriodUnit.AeV2gyX)
                            dDT = bDT.AddYears(-1 * periods); //Year/s
                    }
                    else if (wholePeriods)
                    {
                        // Whole days match rolling days; the other units start from the first day
                        // of the period after the one holding bDT and step back periods whole
                        // units from there.
                        if (periodUnit == DatePeriodUnit.Ae7b6jZ7v)
                            dDT = bDT.AddDays(-1 * periods + 1); //Day(s)
                        else if (periodUnit == DatePeriodUnit.AeV5gyq)
                        {
                            // Week start: the day after the Saturday on or after bDT, a Sunday,
                            // minus 7 days per period. Example: bDT on a Wednesday with periods 2
                            // gives offset 3, tmp the Sunday 4 days later, and a start on the
                            // Sunday 10 days before bDT.
                            int offset = 6 - (int)bDT.DayOfWeek;
                            if (offset < 0) offset += 7;
                            DateTime tmp = bDT.AddDays(offset + 1);
                            dDT = tmp.AddDays(-7 * periods); //Week/s
                        }
                        else if (periodUnit == DatePeriodUnit.AeK2g6vZ)
                        {
                            // Fiscal week start: the day after the Sunday on or after bDT, a
                            // Monday, minus 7 days per period; a bDT on a Sunday makes tmp the
                            // next day.
                            int offset = 0 - (int)bDT.DayOfWeek;
                            if (offset < 0) offset += 7;
                            DateTime tmp = bDT.AddDays(offset+1);
                            dDT = tmp.AddDays(-7 * periods); //Fiscal Week/s
                        }
                        else if (periodUnit == DatePeriodUnit.Ae3vb7bb)
                        {
                            // Month start: the first of the month after bDT's, minus periods
                            // months; periods 1 gives the first of bDT's own month.
                            DateTime tmp = new DateTime(bDT.Year, bDT.Month, 1);
                            tmp = tmp.AddMonths(1);
                            dDT = tmp.AddMonths(-1 * periods); //Month/s
                        }
                        else if (periodUnit == DatePeriodUnit.AeK6g3bW)
                        {
                            // Quarter start: the first day of the next quarter minus 3 months per
                            // period. Example: bDT in month 8 with periods 1 gives the first of
                            // October minus 3 months, the first of July.
                            int quarter = bDT.Month;
                            if (quarter >= 1 && quarter <= 3)
                            {
                                DateTime tmp = new DateTime(bDT.Year, 4, 1);
                                dDT = tmp.AddMonths(-3 * periods);
                            }
                            else if (quarter >= 4 && quarter <= 6)
                            {
                                DateTime tmp = new DateTime(bDT.Year, 7, 1);
                                dDT = tmp.AddMonths(-3 * periods);
                            }
                            else if (quarter >= 7 && quarter <= 9)
                            {
                                DateTime tmp = new DateTime(bDT.Year, 10, 1);
                                dDT = tmp.AddMonths(-3 * periods);
                            }
                            else if (quarter >= 10 && quarter <= 12)
                            {
                                DateTime tmp = new DateTime(bDT.Year + 1, 1, 1);
                                dDT = tmp.AddMonths(-3 * periods);
                            }
                        }
                        //Year/s
                        else if (periodUnit == DatePeriodUnit.AeV2gyX)
                        {

                            // Year start: the first of January after bDT's year, minus periods
                            // years; periods 1 gives the first of January of bDT's own year.
                            DateTime tmp = new DateTime(bDT.Year + 1, 1, 1);
                            dDT = tmp.AddYears(-1 * periods);
                        }
                    }

                    // Keeps the start from passing the end, as with periods 0 for days, where the
                    // start would fall one day after bDT. A start still at MaxValue is left for the
                    // check below.
                    if (dDT > bDT && dDT != DateTime.MaxValue) dDT = bDT;

                    // Either bound still at its extreme returns null and leaves the current table
                    // unchanged.
                    if (dDT == DateTime.MaxValue || bDT == DateTime.MinValue)
                        return null;

                    // The pivot yields a new table; a non-empty Status is returned and the current
                    // table is kept, otherwise the copy becomes current.
                    aeTable copy = await table.PivotByIndexColumn(columns, ignoreCase, option1, keyIndex, targetIndex, relation, dateFormat,
                        mode, dDT, bDT, option2, option3, cts);
                    if (!string.IsNullOrEmpty(copy.Status)) return copy.Status;
                    NamedTables["ᴁ Current Table"] = copy;
                }
            }
            else //pure replacement
            {
                // The plain pivot passes DatePeriod.Aevg1bJ and null for both window bounds, with
                // the same Status rule.
                aeTable copy = await table.PivotByIndexColumn(columns, ignoreCase, option1, keyIndex, targetIndex, relation, dateFormat,
                    DatePeriod.Aevg1bJ, null, null, option2, option3, cts);
                if (!string.IsNullOrEmpty(copy.Status)) return copy.Status;
                NamedTables["ᴁ Current Table"] = copy;
            }

            // Reached after a successful pivot, or when neither pivot call ran.
            return null;

        }


        /// <summary>
        /// Merges columns that share one type code through Ae8qKW2q, picking them by index text or
        /// by name and optionally widening the set with later columns.
        /// </summary>
        private async Task<string> CombineColumnsStepAsync(string p, CancellationTokenSource cts)
        {
            if (!NamedTables.ContainsKey("ᴁ Current Table")) NamedTables.Add("ᴁ Current Table", new aeTable());
            aeTable table = NamedTables["ᴁ Current Table"];
            if (table.RowCount == 0) return null;

            SortedDictionary<int, string> names = table.ColumnNames;
            SortedDictionary<int, int> types = table.ColumnTypeCodes;

            bool namefirst = IsSettingTrue(g[644]);
            bool lastColumn = false;

            List<int> cols = new List<int>();
            int lc = table.ColumnNames.Count;

            if (namefirst)
            {
                // Index mode reads g[591]; a ZZZ entry anywhere in the list turns on lastColumn
                // before the loop, so out-of-range indexes are then skipped rather than returning
                // g[794].
                List<string> colList = GetSettingList(g[591]);
                if (colList.Contains("ZZZ")) lastColumn = true;
                foreach (string s in colList)
                    if (s != "ZZZ")
                    {
                        int col = Aexz2vB(s);
                        if (col < lc)
                            cols.Add(col);
                        else if(!lastColumn)
                            return g[794] + MessageSeparator + s;
                    }
            }
            else
            {
                // Name mode reads g[590] and matches ignoring case through ToLower. An unknown
                // name returns g[794] unless a LastColumn entry is present and at least one column
                // was already found before it.
                List<string> nameList = GetSettingList(g[590]);
                if (nameList.Contains("LastColumn")) lastColumn = true;
                foreach (string s in nameList)
                    if(s != "LastColumn")
                    {
                        bool found = false;
                        for (int i = 0, lc2 = names.Count; i < lc2; ++i)
                            if (s.ToLower() == names[i].ToLower())
                            {
                                found = true;
                                cols.Add(i);
                                break;
                            }
                        if (!found)
                        {
                            if (cols.Count == 0 || !lastColumn)
                                return g[794] + MessageSeparator + s;
                        }
                    }
            }

            // Extension adds every column from the lowest chosen index to the end whose type code
            // is 2 or 0. Example: chosen 3 and 1, column 2 of type 1 and column 4 of type 2 give
            // 1, 3, 4.
            if (lastColumn && cols.Count > 0)
            {
                // The first sort makes cols[0] the lowest index to start from; the second puts the
                // added columns in order.
                cols.Sort();
                int start = cols[0];
                for (int i = start, lc1 = table.ColumnNames.Count; i < lc1; ++i)
                {
                    if (types[i] == 2 || types[i] == 0)
                    {
                        if (!cols.Contains(i))
                            cols.Add(i);
                    }
                }
                cols.Sort();

            }

            // Both settings go to Ae8qKW2q as read.
            string first = GetSetting(g[795]);
            string second = GetSetting(g[796]);
            
            // An empty selection, such as an empty list or only skipped entries, returns g[798].
            if (cols.Count > 0)
            {
                // Each chosen column must have the type code of cols[0], the lowest one when
                // extension sorted the list; one mismatch returns g[797] before any merge.
                foreach(int i in cols)
                    if(types[cols[0]] != types[i])
                        return g[797];

                // An empty Status swaps in the merged table; otherwise Status is returned and the
                // old table stays.
                aeTable tt = await table.Ae8qKW2q(cols, first, second, cts);
                if (string.IsNullOrEmpty(tt.Status)) NamedTables["ᴁ Current Table"] = tt;
                else return tt.Status;
            }
            else
                return g[798];


            return null;
        }

    }
}
