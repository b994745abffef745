/*
 * Reshapes the table stored under "ᴁ Current Table" in Ae3kJ6vk by dropping, keeping, reordering
 * or unpivoting its columns, and creates that table on first use. The first key found in Ae9jW4qV,
 * checked in the order Drop, Keep, CollapseCols, CollapseRows, picks the single step that runs.
 * Each step reads headers from AeJVy7y and type codes from AexJGg, copies column data by type into
 * a fresh aeTable, and stores that table back under the same key so the next call works on the
 * result. Options come from Aeqv5vY, AeQybZ and AeQ4qq3x, and column references become indices
 * through aeCore.AeJgjW. The method returns null after its step; only Drop has a path that returns
 * a message instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows;
using Syncfusion.Blazor;

namespace PririTia {
  public partial class AekBvg : INotifyPropertyChanged {
    /// <summary>
    /// Only one branch runs per call; when none of the four keys is present, the call only makes
    /// sure the table entry exists and returns null.
    /// </summary>
    private string Ae8kxBg(string p) {
                // Creating the entry here means the lookup below never fails, so every branch can
                // read current without a null or missing-key check.
                if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
                {
                    Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
                }
                aeTable current = Ae3kJ6vk["ᴁ Current Table"];

                if (Ae9jW4qV.ContainsKey("Drop"))
                {
                    // Drop
                    aeTable newTable = new aeTable(this);
                    // copy current cols
                    Dictionary<int, string> cols = current.AeJVy7y;
                    // types is keyed by the same column index as cols and holds each column's
                    // aeType code.
                    Dictionary<int, int> types = current.AexJGg;
                    // The loops below read cols[i] and types[i] for every i below Count, so the
                    // keys must run exactly from 0 to Count-1 or a lookup throws.
                    int colsCnt = current.AeJVy7y.Count;

                    // identify drops
                    List<string> drop = Aeqv5vY("drop");
                    bool newCol = false;    // do we throw an exception if drop doesn't exist
                    // The new table holds every column whose header is not listed, in the
                    // current order. A name matching several headers drops each of them.
                    foreach (string toDrop in drop)
                    {
                        bool dropped = false;
                        for (int i = 0; i < colsCnt; i++)
                        {
                            if (cols[i] == toDrop)
                            {
                                dropped = true;
                            }
                        }
                        // A name that matches no header is ignored unless newCol is set.
                        if (!dropped)
                        {
                            if (newCol)
                            {
                                return "Drop: Unable to drop non-existing column " + toDrop;
                            }
                        }
                    }
                    // Names are matched exactly and case-sensitively through List.Contains; for
                    // example, headers A, B, C with drop list [B] give a new table A, C with A and
                    // C in their old order.
                    for (int i = 0; i < colsCnt; i++)
                    {
                        if (drop.Contains(cols[i])) continue;
                        // Each known type copies the column's data through its own accessor under
                        // the same header; any other type code passes only the header to AeXZ3k0q.
                        if (types[i] == (int)aeType.Int)
                        newTable.addColumn(current.AeX2qXg(i), cols[i]);
                        else if (types[i] == (int)aeType.Double)
                        newTable.addColumn(current.Aejkwj(i), cols[i]);
                        else if (types[i] == (int)aeType.Text)
                        newTable.addColumn(current.Aexqkk(i), cols[i]);
                        else newTable.AeXZ3k0q(cols[i]);
                    }
                    // Replacing the stored entry is what makes the reduced table the input of the
                    // next call.
                    Ae3kJ6vk["ᴁ Current Table"] = newTable;
                }
                else if (Ae9jW4qV.ContainsKey("Keep"))
                {
                    if (Ae9jW4qV.ContainsKey("Keep"))
                    {
                        // Keep
                        aeTable newTable = new aeTable(this);
                        Dictionary<int, string> cols = current.AeJVy7y;
                        Dictionary<int, int> types = current.AexJGg;
                        // copy current cols
                        // identify keeps
                        string keep = AeQybZ("Keep");
                        // The value is a comma list of column references; the output order follows
                        // the list, so "2,0" puts column 2 first, and a reference given twice
                        // copies that column twice. A null or empty value still replaces the
                        // current table with a new one holding no columns.
                        if (!string.IsNullOrEmpty(keep))
                        {
                            string[] keeps = keep.Split(',');
                            foreach (string toKeep1 in keeps)
                            {
                                int toKeep = aeCore.AeJgjW(toKeep1);
                                // References at or beyond the column count are skipped without a
                                // message.
                                if (toKeep < current.AeJVy7y.Count)
                                {
                                    if (types[toKeep] == (int)aeType.Text)
                                        newTable.addColumn(current.Aexqkk(toKeep), cols[toKeep]);
                                    else if (types[toKeep] == (int)aeType.Double)
                                        newTable.addColumn(current.Aejkwj(toKeep), cols[toKeep]);
                                    else if (types[toKeep] == (int)aeType.Int)
                                        newTable.addColumn(current.AeX2qXg(toKeep), cols[toKeep]);
                                    else newTable.AeXZ3k0q(cols[toKeep]);
                                }
                            }
                        }
                        Ae3kJ6vk["ᴁ Current Table"] = newTable;
                    }
                }
                else if (Ae9jW4qV.ContainsKey("CollapseCols"))
                {
                    // CollapseCols
                    int colsCnt = current.AeJVy7y.Count;
                    Dictionary<int, string> cols = current.AeJVy7y;
                    Dictionary<int, int> types = current.AexJGg;
                    // copy current cols
                    List<int> toCollapse = new List<int>();
                    // identify collapse
                    List<string> collapse = Aeqv5vY("cols");
                    foreach (string toKeep1 in collapse)
                    {
                        // The marker is held back here because it is not a column reference; it is
                        // applied after all real indices are known.
                        if (toKeep1 != "ZZZ")
                        {
                            int toKeep = aeCore.AeJgjW(toKeep1);
                            if (toKeep < colsCnt)
                            {
                                toCollapse.Add(toKeep);
                            }
                        }
                    }

                    // With "ZZZ" present, only the smallest listed index matters: for 6 columns,
                    // the list 4, 2, ZZZ becomes 2, 3, 4, 5. "ZZZ" alone, with no index, leaves
                    // the set empty and the table is rebuilt unchanged.
                    if (collapse.Contains("ZZZ") && toCollapse.Count > 0)
                    {
                        toCollapse.Sort();
                        int start = toCollapse[0];
                        if (start < colsCnt)
                        {
                            toCollapse.Clear();
                            for (int colCnt = start; colCnt < colsCnt; colCnt++)
                            {
                                toCollapse.Add(colCnt);
                            }
                        }
                    }
                    // The sort key is chosen by Order, then NumOrder, then DateOrder; with none of
                    // them present this branch builds nothing and the current table stays in
                    // place.
                    if (Ae9jW4qV.ContainsKey("Order"))
                    {
                        // Ordered Collapse
                        bool desc = AeQ4qq3x("des");
                        // Columns are grouped by identical header text: toSort maps each header to
                        // its column indices, and toSortVals holds each distinct header once, in
                        // first-seen order until sorted.
                        Dictionary<string, List<int>> toSort = new Dictionary<string, List<int>>();
                        List<string> toSortVals = new List<string>();
                        foreach (int collapseCol in toCollapse)
                        {
                            string toSortTemp = cols[collapseCol];
                            if (toSort.ContainsKey(toSortTemp))
                            {
                                List<int> dupListTemp = toSort[toSortTemp];
                                dupListTemp.Add(collapseCol);
                                toSort[toSortTemp] = dupListTemp;
                            }
                            else
                            {
                                toSortVals.Add(toSortTemp);
                                toSort.Add(toSortTemp, new List<int> { collapseCol });
                            }
                        }
                        // List.Sort on strings uses the default culture-aware comparer, so headers
                        // sort as text and "10" comes before "9".
                        toSortVals.Sort();
                        if (desc) toSortVals.Reverse();
                        aeTable newTable = new aeTable(this);
                        // The outer enumerator walks sorted group keys and the inner one walks the
                        // columns of the current group; both are advanced by hand as collapse
                        // positions are met.
                        var iterOuter = toSortVals.GetEnumerator();
                        var iterInner = new List<int>().GetEnumerator();
                        if (iterOuter.MoveNext())
                        {
                            string keyTemp = iterOuter.Current;
                            iterInner = toSort[keyTemp].GetEnumerator();
                        }
                        // Columns outside the collapse set are copied at their own positions, and
                        // collapse positions are filled in turn from the sorted groups. Example:
                        // collapse set 1, 2, 3 with headers b, a, b gives groups a=[2] and
                        // b=[1,3], so positions 1, 2, 3 receive columns 2, 1, 3.
                        for (int col = 0; col < colsCnt; col++)
                        {
                            int toRead = col;
                            if (toCollapse.Contains(col))
                            {
                                // When the current group is used up, the next group is opened and
                                // its first column taken; if no group is left, toRead stays at the
                                // position's own column.
                                if (!iterInner.MoveNext())
                                {
                                    if (iterOuter.MoveNext())
                                    {
                                        string keyTemp = iterOuter.Current;
                                        iterInner = toSort[keyTemp].GetEnumerator();
                                        if (iterInner.MoveNext())
                                        {
                                            toRead = iterInner.Current;
                                        }
                                    }
                                }
                                else
                                {
                                    toRead = iterInner.Current;
                                }
                            }
                            // Copy by type as in the other branches, using the source column
                            // chosen above under that column's own header.
                            if (types[toRead] == (int)aeType.Text)
                                newTable.addColumn(current.Aexqkk(toRead), cols[toRead]);
                            else if (types[toRead] == (int)aeType.Double)
                                newTable.addColumn(current.Aejkwj(toRead), cols[toRead]);
                            else if (types[toRead] == (int)aeType.Int)
                                newTable.addColumn(current.AeX2qXg(toRead), cols[toRead]);
                            else newTable.AeXZ3k0q(cols[toRead]);
                        }
                        Ae3kJ6vk["ᴁ Current Table"] = newTable;
                    }
                    else if (Ae9jW4qV.ContainsKey("NumOrder"))
                    {
                        // Ordered Collapse
                        bool desc = AeQ4qq3x("des");
                        // Grouping by the parsed value means headers such as "1" and "1.0" land in
                        // one group when they parse to the same double.
                        Dictionary<double, List<int>> toSort = new Dictionary<double, List<int>>();
                        List<double> toSortVals = new List<double>();
                        foreach (int collapseCol in toCollapse)
                        {
                            string toSortTemp = cols[collapseCol];
                            double toSortTempVal = double.MinValue;
                            // Parsing follows the current culture. An unparsable header takes
                            // double.MinValue and sorts before every number.
                            if (!double.TryParse(toSortTemp, out toSortTempVal)) toSortTempVal = double.MinValue;
                            if (toSort.ContainsKey(toSortTempVal))
                            {
                                List<int> dupListTemp = toSort[toSortTempVal];
                                dupListTemp.Add(collapseCol);
                                toSort[toSortTempVal] = dupListTemp;
                            }
                            else
                            {
                                toSortVals.Add(toSortTempVal);
                                toSort.Add(toSortTempVal, new List<int> { collapseCol });
                            }
                        }
                        // Numeric order puts "9" before "10"; unparsable headers, all sharing
                        // double.MinValue, come first ascending and last when des reverses the
                        // list.
                        toSortVals.Sort();
                        if (desc) toSortVals.Reverse();
                        aeTable newTable = new aeTable(this);
                        var iterOuter = toSortVals.GetEnumerator();
                        var iterInner = new List<int>().GetEnumerator();
                        if (iterOuter.MoveNext())
                        {
                            double keyTempVal = iterOuter.Current;
                            iterInner = toSort[keyTempVal].GetEnumerator();
                        }
                        // Slot filling is the same as in the Order branch, only with numeric group
                        // keys.
                        for (int col = 0; col < colsCnt; col++)
                        {
                            int toRead = col;
                            if (toCollapse.Contains(col))
                            {
                                if (!iterInner.MoveNext())
                                {
                                    if (iterOuter.MoveNext())
                                    {
                                        double keyTempVal = iterOuter.Current;
                                        iterInner = toSort[keyTempVal].GetEnumerator();
                                        if (iterInner.MoveNext())
                                        {
                                            toRead = iterInner.Current;
                                        }
                                    }
                                }
                                else
                                {
                                    toRead = iterInner.Current;
                                }
                            }
                            if (types[toRead] == (int)aeType.Text)
                                newTable.addColumn(current.Aexqkk(toRead), cols[toRead]);
                            else if (types[toRead] == (int)aeType.Double)
                                newTable.addColumn(current.Aejkwj(toRead), cols[toRead]);
                            else if (types[toRead] == (int)aeType.Int)
                                newTable.addColumn(current.AeX2qXg(toRead), cols[toRead]);
                            else newTable.AeXZ3k0q(cols[toRead]);
                        }
                        Ae3kJ6vk["ᴁ Current Table"] = newTable;
                    }
                    else if (Ae9jW4qV.ContainsKey("DateOrder"))
                    {
                        // Ordered Collapse
                        bool desc = AeQ4qq3x("des");
                        // Headers are grouped by the date they parse to, so two texts naming the
                        // same moment share a group.
                        Dictionary<DateTime, List<int>> toSort = new Dictionary<DateTime, List<int>>();
                        List<DateTime> toSortVals = new List<DateTime>();
                        foreach (int collapseCol in toCollapse)
                        {
                            string toSortTemp = cols[collapseCol];
                            DateTime toSortTempVal = DateTime.MinValue;
                            // A failed parse sets the out value to DateTime.MinValue, so every
                            // unparsable header falls into one group that sorts earliest ascending
                            // and latest with des.
                            DateTime.TryParse(toSortTemp, out toSortTempVal);
                            if (toSort.ContainsKey(toSortTempVal))
                            {
                                List<int> dupListTemp = toSort[toSortTempVal];
                                dupListTemp.Add(collapseCol);
                                toSort[toSortTempVal] = dupListTemp;
                            }
                            else
                            {
                                toSortVals.Add(toSortTempVal);
                                toSort.Add(toSortTempVal, new List<int> { collapseCol });
                            }
                        }
                        toSortVals.Sort();
                        if (desc) toSortVals.Reverse();
                        aeTable newTable = new aeTable(this);
                        var iterOuter = toSortVals.GetEnumerator();
                        var iterInner = new List<int>().GetEnumerator();
                        if (iterOuter.MoveNext())
                        {
                            DateTime keyTempVal = iterOuter.Current;
                            iterInner = toSort[keyTempVal].GetEnumerator();
                        }
                        // Slot filling is the same as in the Order branch, only with date group
                        // keys.
                        for (int col = 0; col < colsCnt; col++)
                        {
                            int toRead = col;
                            if (toCollapse.Contains(col))
                            {
                                if (!iterInner.MoveNext())
                                {
                                    if (iterOuter.MoveNext())
                                    {
                                        DateTime keyTempVal = iterOuter.Current;
                                        iterInner = toSort[keyTempVal].GetEnumerator();
                                        if (iterInner.MoveNext())
                                        {
                                            toRead = iterInner.Current;
                                        }
                                    }
                                }
                                else
                                {
                                    toRead = iterInner.Current;
                                }
                            }
                            if (types[toRead] == (int)aeType.Text)
                                newTable.addColumn(current.Aexqkk(toRead), cols[toRead]);
                            else if (types[toRead] == (int)aeType.Double)
                                newTable.addColumn(current.Aejkwj(toRead), cols[toRead]);
                            else if (types[toRead] == (int)aeType.Int)
                                newTable.addColumn(current.AeX2qXg(toRead), cols[toRead]);
                            else newTable.AeXZ3k0q(cols[toRead]);
                        }
                        Ae3kJ6vk["ᴁ Current Table"] = newTable;
                    }
                }
                else if (Ae9jW4qV.ContainsKey("CollapseRows"))
                {
                    // CollapseRows
                    Dictionary<int, string> cols = current.AeJVy7y;
                    Dictionary<int, int> types = current.AexJGg;
                    int colsCnt = current.AeJVy7y.Count;

                    // split rows on '/'
                    int maxSplit = 0;
                    // maxSplit becomes the largest segment count of any header; with no columns it
                    // stays 0 and every per-segment array below is empty.
                    for (int i = 0; i < colsCnt; i++)
                    {
                        string row = cols[i] ?? string.Empty;
                        int count = 1;
                        if (row.Contains('/')) { count = row.Split('/').Length; }
                        if (count > maxSplit) { maxSplit = count; }
                    }

                    // toCollapse[column, segment] holds that segment's repeat number or 0; maxNums
                    // holds the largest number per segment position, and splitMarkers holds the
                    // base names seen at each position.
                    int[,] toCollapse = new int[colsCnt, maxSplit];
                    int[] maxNums = new int[maxSplit];
                    List<string>[] splitMarkers = new List<string>[maxSplit];
                    for (int i = 0; i < maxSplit; i++)
                        splitMarkers[i] = new List<string>();

                    for (int i = 0; i < colsCnt; i++)
                    {
                        string row = cols[i] ?? string.Empty;
                        string[] splitRows = row.Contains('/') ? row.Split('/') : new string[] { row };
                        for (int j = 0; j < splitRows.Length; j++)
                        {
                            string s = splitRows[j];
                            if (s.Contains(char.ToString('-')))
                            {
                                // The number is the text after the last '-', so "A-B-2" has base
                                // "A-B" and number 2.
                                string toUse = s.Substring(s.LastIndexOf('-') + 1);
                                int temp = 0;
                                if (int.TryParse(toUse, out temp))
                                {
                                    string marks = s.Substring(0, s.LastIndexOf('-'));
                                    // A segment counts as numbered only when its base was recorded
                                    // at the same position by an earlier column. Example: Sales,
                                    // Sales-2, Sales-3 give numbers 0, 2, 3, but a leading Sales-1
                                    // with no earlier Sales is kept whole as a new base name.
                                    if (splitMarkers[j].Contains(marks))
                                    {
                                        toCollapse[i, j] = temp;
                                        if (temp > maxNums[j])
                                            maxNums[j] = temp;
                                    }
                                    else
                                    {
                                        toCollapse[i, j] = 0;
                                        // The whole segment is recorded, so a later
                                        // "<segment>-<number>" can match it as its base.
                                        if (!splitMarkers[j].Contains(s)) splitMarkers[j].Add(s);
                                    }
                                }
                                else
                                {
                                    toCollapse[i, j] = 0;
                                    if (!splitMarkers[j].Contains(s)) splitMarkers[j].Add(s);
                                }
                            }
                            else
                            {
                                toCollapse[i, j] = 0;
                                if (!splitMarkers[j].Contains(s)) splitMarkers[j].Add(s);
                            }
                        }
                    }

                    // maxValue starts at 1, so the code width below is at least one digit even
                    // when nothing is numbered.
                    int maxValue = 1;
                    foreach (int val in maxNums)
                        if (maxValue < val) maxValue = val;

                    // digits is the decimal width of the largest repeat number, capped at 5; for
                    // example a largest number of 12 gives 2.
                    int digits;
                    if (maxValue < 10)
                        digits = 1;
                    else if (maxValue < 100)
                        digits = 2;
                    else if (maxValue < 1000)
                        digits = 3;
                    else if (maxValue < 10000)
                        digits = 4;
                    else
                        digits = 5;

                    // colStrings holds each distinct base header once, toSortInt its merged type
                    // code, parentIdxs maps every source column to its base, and sortedMarks
                    // groups source columns by their repeat code.
                    List<string> colStrings = new List<string>();
                    List<int> toSortInt = new List<int>();

                    int[] parentIdxs = new int[colsCnt];
                    SortedList<string, List<int>> sortedMarks = new SortedList<string, List<int>>();

                    // For each header this builds its base name, the segments with their repeat
                    // suffixes removed and joined by '/', and its repeat code.
                    for (int row = 0; row < colsCnt; row++)
                    {
                        string val = cols[row] ?? string.Empty;
                        string[] splitVals = val.Contains('/') ? val.Split('/') : new string[] { val };
                        StringBuilder colString = new StringBuilder();
                        StringBuilder rowString = new StringBuilder();

                        for (int j = 0; j < maxSplit; j++)
                        {
                            if (splitVals.Length > j)
                            {
                                if (toCollapse[row, j] == 0)
                                {
                                    if (colString.Length > 0) colString.Append("/");
                                    colString.Append(splitVals[j]);
                                }
                                else
                                {
                                    string str = splitVals[j];
                                    str = str.Substring(0, str.LastIndexOf('-'));
                                    if (colString.Length > 0) colString.Append("/");
                                    colString.Append(str);
                                }

                                // Each segment's number is zero-padded to digits characters and
                                // appended; with width 2, numbers 3 and 0 give the code "0300".
                                char[] chars = toCollapse[row, j].ToString().ToCharArray();
                                int pad = digits - chars.Length;
                                if (pad > 0)
                                {
                                    for (int i = 0; i < pad; i++)
                                        rowString.Append('0');
                                }
                                rowString.Append(chars);
                            }
                            else
                            {
                                // Missing segments add zeros, so every code has the same length
                                // and sorted string order matches numeric order.
                                for (int i = 0; i < digits; i++)
                                    rowString.Append('0');
                            }
                        }

                        if (colStrings.Contains(colString.ToString()))
                        {
                            int colCount = colStrings.Count;
                            for (int i = 0; i < colCount; i++)
                            {
                                if (colStrings[i] == colString.ToString())
                                {
                                    parentIdxs[row] = i;
                                    // The first column of a base sets its type. A later column
                                    // with a different type replaces a stored 0 with its own type;
                                    // otherwise, if its type is above 0, the base becomes Text,
                                    // and a type of 0 or below changes nothing.
                                    if (types[row] != toSortInt[i])
                                    {
                                        if (toSortInt[i] == 0)
                                            toSortInt[i] = types[row];
                                        else if (types[row] > 0)
                                            toSortInt[i] = (int)aeType.Text;
                                    }
                                }
                            }
                        }
                        else
                        {
                            colStrings.Add(colString.ToString());
                            parentIdxs[row] = colStrings.Count - 1;
                            toSortInt.Add(types[row]);
                        }
                        // Columns with the same repeat code are listed together; the SortedList
                        // keeps the codes in ascending order.
                        if (sortedMarks.ContainsKey(rowString.ToString()))
                            sortedMarks[rowString.ToString()].Add(row);
                        else
                            sortedMarks.Add(rowString.ToString(), new List<int> { row });
                    }

                    // markIdxToIdx gives each source column the rank of its code, 0 for the
                    // smallest. validIdxs ends up holding the bases that appear only at rank 0,
                    // i.e. columns with no numbered repeats. Example: Region, Sales, Sales-2,
                    // Sales-3 rank 0, 0, 1, 2, and only Region's base remains valid.
                    Dictionary<int, int> markIdxToIdx = new Dictionary<int, int>();
                    int index = 0;
                    List<int> validIdxs = new List<int>();
                    foreach (string key in sortedMarks.Keys)
                    {
                        foreach (int idx in sortedMarks[key])
                        {
                            markIdxToIdx[idx] = index;
                            if (index == 0)
                            {
                                validIdxs.Add(parentIdxs[idx]);
                            }
                            else if (validIdxs.Contains(parentIdxs[idx]))
                            {
                                validIdxs.Remove(parentIdxs[idx]);
                            }
                        }
                        index++;
                    }
                    aeTable newTable = new aeTable(this);
                    int rows = current.AekJbq;
                    int newColCnt = sortedMarks.Count;
                    // Each source row expands into one output row per distinct code; 4 rows with 3
                    // codes give 12 output rows.
                    int newRows = rows * newColCnt;
                    int typesCnt = colStrings.Count;
                    // One output column is created per base, sized for all output rows and typed
                    // by the merged type; an aeType.Int base gets DateTime? storage here, and an
                    // unknown type passes only the name to AeXZ3k0q.
                    for (int i = 0; i < typesCnt; i++)
                    {
                        int convertKey = toSortInt[i];
                        if (convertKey == (int)aeType.Text)
                        {
                            string[] tempCol = new string[newRows];
                            newTable.addColumn(tempCol, colStrings[i]);
                        }
                        else if (convertKey == (int)aeType.Double)
                        {
                            double?[] tempCol = new double?[newRows];
                            newTable.addColumn(tempCol, colStrings[i]);
                        }
                        else if (convertKey == (int)aeType.Int)
                        {
                            DateTime?[] tempCol = new DateTime?[newRows];
                            newTable.addColumn(tempCol, colStrings[i]);
                        }
                        else
                        {
                            newTable.AeXZ3k0q(colStrings[i]);
                        }
                    }

                    // This runs before the copy loop, which reads each source column from the
                    // array family of its base's merged type rather than its own. The calls go to
                    // current, so the source table itself is changed.
                    for (int colIdx = 0; colIdx < colsCnt; colIdx++)
                    {
                        int newTableColIdx = parentIdxs[colIdx];
                        int unknownStringsIdx = toSortInt[newTableColIdx];
                        if (unknownStringsIdx != types[colIdx])
                        {
                            if (unknownStringsIdx == (int)aeType.Text)
                                current.AeX5xk8y(colIdx, current.Ae1j6bwb(colIdx));
                            else if (unknownStringsIdx == (int)aeType.Double)
                                current.AeX5xk8y(colIdx, current.Ae0jQzW(colIdx));
                            else if (unknownStringsIdx == (int)aeType.Int)
                                current.AeX5xk8y(colIdx, current.Ae0j4bwv(colIdx));
                        }
                    }

                    // Each value lands at row * newColCnt + rank in its base's column; in the
                    // Region/Sales example, row 1's Sales-2 value goes to output row 4.
                    for (int row = 0; row < rows; row++)
                    {
                        List<int> collapsedIdx = new List<int>();
                        for (int colIdx = 0; colIdx < colsCnt; colIdx++)
                        {
                            int newTableColIdx = parentIdxs[colIdx];
                            int unknownStringsIdx = toSortInt[newTableColIdx];
                            if (unknownStringsIdx == (int)aeType.Text)
                            {
                                string[] srcVal = current.AeXbx1k[colIdx];
                                // Null values are skipped, so they neither write a cell nor count
                                // as a filled rank for this row.
                                if (srcVal[row] == null) continue;
                                string[] dest = newTable.AeXbx1k[newTableColIdx];
                                int destRow = markIdxToIdx[colIdx];
                                if (!collapsedIdx.Contains(destRow))
                                    collapsedIdx.Add(destRow);
                                dest[row * newColCnt + destRow] = srcVal[row];
                            }
                            else if (unknownStringsIdx == (int)aeType.Double)
                            {
                                double?[] srcVal = current.AejYgQ[colIdx];
                                if (!srcVal[row].HasValue) continue;
                                double?[] dest = newTable.AejYgQ[newTableColIdx];
                                int destRow = markIdxToIdx[colIdx];
                                if (!collapsedIdx.Contains(destRow))
                                    collapsedIdx.Add(destRow);
                                dest[row * newColCnt + destRow] = srcVal[row];
                            }
                            else if (unknownStringsIdx == (int)aeType.Int)
                            {
                                DateTime?[] srcVal = current.Aex4bQv[colIdx];
                                if (!srcVal[row].HasValue) continue;
                                DateTime?[] dest = newTable.Aex4bQv[newTableColIdx];
                                int destRow = markIdxToIdx[colIdx];
                                if (!collapsedIdx.Contains(destRow))
                                    collapsedIdx.Add(destRow);
                                dest[row * newColCnt + destRow] = srcVal[row];
                            }
                        }
                        // When a source row filled more than one rank, each non-repeating base
                        // copies its value into every filled rank, so Region's value is repeated
                        // beside Sales, Sales-2 and Sales-3. A row that filled only one rank is
                        // not spread.
                        if (collapsedIdx.Count > 1)
                        {
                            foreach (int drop in validIdxs)
                            {
                                int oldColPresent = 0;
                                // The value is read from the first source column mapped to that
                                // base; oldColPresent stays 0 if none is found.
                                for (int i = 0; i < parentIdxs.Length; i++)
                                    if (parentIdxs[i] == drop)
                                    {
                                        oldColPresent = i;
                                        break;
                                    }
                                int unknownStringsIdx = toSortInt[drop];
                                if (unknownStringsIdx == (int)aeType.Text)
                                {
                                    string[] srcVal = current.AeXbx1k[oldColPresent];
                                    string[] destVal = newTable.AeXbx1k[drop];
                                    foreach (int idxVisited in collapsedIdx)
                                    {
                                        destVal[row * newColCnt + idxVisited] = srcVal[row];
                                    }
                                }
                                else if (unknownStringsIdx == (int)aeType.Double)
                                {
                                    double?[] srcVal = current.AejYgQ[oldColPresent];
                                    double?[] destVal = newTable.AejYgQ[drop];
                                    foreach (int idxVisited in collapsedIdx)
                                    {
                                        destVal[row * newColCnt + idxVisited] = srcVal[row];
                                    }
                                }
                                else if (unknownStringsIdx == (int)aeType.Int)
                                {
                                    DateTime?[] srcVal = current.Aex4bQv[oldColPresent];
                                    DateTime?[] destVal = newTable.Aex4bQv[drop];
                                    foreach (int idxVisited in collapsedIdx)
                                    {
                                        destVal[row * newColCnt + idxVisited] = srcVal[row];
                                    }
                                }
                            }
                        }
                    }
                    // The table returned by Aeg4g9q with these flags, not newTable itself, becomes
                    // the current table.
                    aeTable shrunkTable = newTable.Aeg4g9q(true, false);

                    Ae3kJ6vk["ᴁ Current Table"] = shrunkTable;
                }
                // Every branch reaches this return, except the Drop branch's message return.
                return null;
    }
  }
}
