/*
 * Rebuilds the table stored under "ᴁ Current Table" in Aek3x1gV with its columns rearranged. It
 * picks one of four modes by the first of the keys raldaDex.g[620], g[623], g[625] and g[630] that
 * AeJGJ2k holds. The modes pick columns by name, pick them by position, sort a chosen run of
 * columns by header text, number or date, or fold headers of the form name-N (with '/'-separated
 * parts) into shared columns stacked over several output rows per source row. Each mode builds a
 * fresh aeTable from the current one, copying a column through the getter that matches its type
 * code in Aex1kqV (1, 2 or 3), or adding it by name alone through Ae0x5qvx for any other code, and
 * then stores the new table under the same key. Only the folding mode converts source columns
 * before copying and runs its result through Ae0qZjB. The method returns null when it finishes,
 * and returns a non-null string only from the early exit in the first mode.
 */
#nullable disable
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Management;
using System.Text;

namespace PririTia
{
    /// <summary>
    /// Methods that can be triggered by apps.
    /// </summary>
    public partial class Aek6wZv : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Rearrange the columns.
        /// </summary>
        /// <param name="p">Parameter.</param>
        private string AekVqQ(string p)
        {
            // Adds a new table when none is stored yet, so the read on the next line finds an
            // entry and each mode works on a table with no columns.
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            // From here on current is only read, except in the folding mode, which passes
            // converted columns back to it through Ae5x4k0bk.
            aeTable current = Aek3x1gV["ᴁ Current Table"];
            // The branches exclude each other and are checked in this order, so when AeJGJ2k holds
            // several mode keys only the first one found here takes effect.
            if (AeJGJ2k.ContainsKey(raldaDex.g[620]))
            {
                // Mode by name: the result gets only the columns named in the list from
                // Aeq0b6jw(raldaDex.g[621]), in the list's order, and every column that is not
                // named is dropped.
                aeTable resultTable = new aeTable(this);

                #region Get column names
                // Both maps are keyed by column position, and the loops below read keys 0 to Count
                // - 1, so every mode assumes positions run without gaps from zero.
                SortedDictionary<int, string> colNames = current.Ae5jBY2g;
                SortedDictionary<int, int> colType = current.Aex1kqV;

                int colCount = current.Ae5jBY2g.Count;
                List<string> params_1 = Aeq0b6jw(raldaDex.g[621]);
                bool mustMatch = false;

                // A name that matches several columns copies each of them in their original order,
                // and a name given twice copies its columns twice. Example: names B, A over
                // columns A, B, A give B, A, A.
                foreach (string name in params_1)
                {
                    bool found = false;
                    for (int col = 0; col < colCount; col++)
                    {
                        if (colNames[col] == name)
                        {
                            found = true;
                            // Code 3 copies through Aex7j3vv, 2 through Ae7jVw1x and 1 through
                            // Ae2xjBz; any other code, such as 0, adds the column through Ae0x5qvx
                            // with the name alone and copies no data.
                            if (colType[col] == 3)
                            {
                                resultTable.addColumn(current.Aex7j3vv(col), name);
                            }
                            else if (colType[col] == 2)
                            {
                                resultTable.addColumn(current.Ae7jVw1x(col), name);
                            }
                            else if (colType[col] == 1)
                            {
                                resultTable.addColumn(current.Ae2xjBz(col), name);
                            }
                            else
                            {
                                resultTable.Ae0x5qvx(name);
                            }
                        }
                    }

                    // A name that matches no column still adds a column by that name through
                    // Ae0x5qvx, so the result has at least one column per requested name.
                    if (!found)
                    {
                        if (mustMatch)
                        {
                            return raldaDex.g[622] + name;
                        }
                        else
                        {
                            resultTable.Ae0x5qvx(name);
                        }
                    }
                }
                #endregion

                // The old table is not changed here; it just loses its place under the key.
                Aek3x1gV["ᴁ Current Table"] = resultTable;
            }
            else if (AeJGJ2k.ContainsKey(raldaDex.g[623]))
            {
                // Mode by position runs only when raldaDex.g[624] is also present; with g[623]
                // alone nothing is changed and null is returned.
                if (AeJGJ2k.ContainsKey(raldaDex.g[624]))
                {
                    aeTable resultTable = new aeTable(this);

                    #region Get column names
                    SortedDictionary<int, string> colNames = current.Ae5jBY2g;
                    SortedDictionary<int, int> colType = current.Aex1kqV;

                    // The value for raldaDex.g[624] is a comma-separated list whose entries
                    // raldaDex.Ae2xZxg turns into positions; an empty or null value leaves a
                    // result with no columns.
                    string params_2 = Ae1qwXB(raldaDex.g[624]);
                    if (!string.IsNullOrEmpty(params_2))
                    {
                        // Entries are not trimmed, so any spaces around commas reach Ae2xZxg as
                        // part of the entry.
                        string[] cols = params_2.Split(',');
                        foreach (string col in cols)
                        {
                            int index = raldaDex.Ae2xZxg(col);
                            // Positions at or past the column count are skipped without error, and
                            // order and repeats follow the list, so a position given twice copies
                            // that column twice.
                            if (index < current.Ae5jBY2g.Count)
                            {
                                // Same type dispatch as the name mode, but each copied column
                                // keeps its original header.
                                if (colType[index] == 1)
                                {
                                    resultTable.addColumn(current.Ae2xjBz(index), colNames[index]);
                                }
                                else if (colType[index] == 2)
                                {
                                    resultTable.addColumn(current.Ae7jVw1x(index), colNames[index]);
                                }
                                else if (colType[index] == 3)
                                {
                                    resultTable.addColumn(current.Aex7j3vv(index), colNames[index]);
                                }
                                else
                                {
                                    resultTable.Ae0x5qvx(colNames[index]);
                                }
                            }
                        }
                    }
                    #endregion

                    // Stored even when every entry was skipped, which leaves a table without
                    // columns.
                    Aek3x1gV["ᴁ Current Table"] = resultTable;
                }
            }
            else if (AeJGJ2k.ContainsKey(raldaDex.g[625]))
            {
                // Sort mode: a chosen set of columns is reordered among their own positions by
                // header value, while every other column stays where it was.
                int colCount = current.Ae5jBY2g.Count;
                SortedDictionary<int, string> colNames = current.Ae5jBY2g;
                SortedDictionary<int, int> colType = current.Aex1kqV;
                List<int> rowsToKeep = new List<int>();


                #region Get columns that are mentioned by the user
                // The selection comes from Aeq0b6jw(raldaDex.g[578]); the literal entry ZZZ is not
                // a column but a marker handled below.
                List<string> params_1 = Aeq0b6jw(raldaDex.g[578]);

                foreach (string item in params_1)
                {
                    if (item != "ZZZ")
                    {
                        // Positions at or past colCount are ignored, and entries keep the list's
                        // order, which later decides the order of columns with equal headers.
                        int index = raldaDex.Ae2xZxg(item);
                        if (index < colCount)
                        {
                            rowsToKeep.Add(index);
                        }
                    }
                }

                // With ZZZ present, the selection becomes every column from the smallest selected
                // position to the last. Example: entries giving positions 4 and 2 in a 6-column
                // table, plus ZZZ, select 2, 3, 4 and 5. ZZZ with no other usable entry selects
                // nothing.
                if (params_1.Contains("ZZZ"))
                {
                    if (rowsToKeep.Count > 0)
                    {
                        rowsToKeep.Sort();
                        int temp = rowsToKeep[0];
                        if (temp < colCount)
                        {
                            rowsToKeep.Clear();
                            for (int i = temp; i < colCount; i++)
                            {
                                rowsToKeep.Add(i);
                            }
                        }
                    }
                }
                #endregion

                // Only one of three sort kinds runs: by header text, by header read as a number,
                // or by header read as a date; with none of their keys present the stored table is
                // left as it was.
                if (AeJGJ2k.ContainsKey(raldaDex.g[626]))
                {
                    // A true result reverses the order of the distinct header values.
                    bool desc = Ae3qq6vg(raldaDex.g[627]);

                    // temp groups the selected positions by header, each group in selection order,
                    // and cellValues keeps one entry per distinct header, so equal headers stay
                    // together and keep their relative order.
                    Dictionary<string, List<int>> temp = new Dictionary<string, List<int>>();
                    List<string> cellValues = new List<string>();
                    foreach (int col in rowsToKeep)
                    {
                        List<int> arr;
                        if (temp.TryGetValue(colNames[col], out arr))
                        {
                            arr.Add(col);
                            temp[colNames[col]] = arr;
                        }
                        else
                        {
                            cellValues.Add(colNames[col]);
                            temp.Add(colNames[col], new List<int> { col });
                        }
                    }


                    // The default string comparer used here compares by the current culture.
                    // Reverse runs after the sort, so in descending mode the groups flip but
                    // positions inside a group keep selection order.
                    cellValues.Sort();
                    if (desc)
                    {
                        cellValues.Reverse();
                    }

                    aeTable resultTable = new aeTable(this);

                    // enm walks the sorted headers and itr the positions of the current header
                    // group; itr starts on an empty list so it is assigned before the loop, and is
                    // replaced by the first group's enumerator, not yet advanced, when there is a
                    // first header.
                    var enm = cellValues.GetEnumerator();
                    var itr = new List<int>().GetEnumerator();
                    if (enm.MoveNext())
                    {
                        string cellValue = enm.Current;
                        itr = temp[cellValue].GetEnumerator();
                    }

                    // Each position either copies its own column or, when selected, takes the next
                    // column from the sorted groups. Example: selected positions 1, 2 and 3 with
                    // headers b, a, b give groups a: [2] and b: [1, 3], so slots 1, 2 and 3
                    // receive columns 2, 1 and 3; in descending order they receive 1, 3 and 2.
                    for (int i = 0; i < colCount; i++)
                    {
                        if (!rowsToKeep.Contains(i))
                        {
                            #region Add column
                            if (colType[i] == 1)
                            {
                                resultTable.addColumn(current.Ae2xjBz(i), colNames[i]);
                            }
                            else if (colType[i] == 2)
                            {
                                resultTable.addColumn(current.Ae7jVw1x(i), colNames[i]);
                            }
                            else if (colType[i] == 3)
                            {
                                resultTable.addColumn(current.Aex7j3vv(i), colNames[i]);
                            }
                            else
                            {
                                resultTable.Ae0x5qvx(colNames[i]);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Query columns
                            int index = i;
                            // When the current group is used up, the next header's group is taken;
                            // if every group is used up, index stays at i and the slot copies its
                            // own column.
                            if (itr.MoveNext())
                            {
                                index = (int)itr.Current;
                            }
                            else
                            {
                                if (enm.MoveNext())
                                {
                                    string cellValue = enm.Current;
                                    itr = temp[cellValue].GetEnumerator();
                                    if (itr.MoveNext())
                                    {
                                        index = (int)itr.Current;
                                    }
                                }
                            }

                            // The chosen column is copied with its own type and header, so headers
                            // move together with their data.
                            if (colType[index] == 1)
                            {
                                resultTable.addColumn(current.Ae2xjBz(index), colNames[index]);
                            }
                            else if (colType[index] == 2)
                            {
                                resultTable.addColumn(current.Ae7jVw1x(index), colNames[index]);
                            }
                            else if (colType[index] == 3)
                            {
                                resultTable.addColumn(current.Aex7j3vv(index), colNames[index]);
                            }
                            else
                            {
                                resultTable.Ae0x5qvx(colNames[index]);
                            }
                            #endregion
                        }
                    }

                    // The stored table is replaced even when the order comes out unchanged.
                    Aek3x1gV["ᴁ Current Table"] = resultTable;
                }
                else if (AeJGJ2k.ContainsKey(raldaDex.g[628]))
                {
                    // Same grouping as the text sort, keyed by the header read as a double, so
                    // headers that read as the same number share one group.
                    bool desc = Ae3qq6vg(raldaDex.g[627]);

                    Dictionary<double, List<int>> temp = new Dictionary<double, List<int>>();
                    List<double> cellValues = new List<double>();

                    foreach (int col in rowsToKeep)
                    {
                        string thisValue = colNames[col];
                        double value = double.MinValue;
                        // Parsing follows the current culture, so separators in headers are read
                        // by its rules. Headers that are no number take MinValue.
                        if (!double.TryParse(thisValue, out value))
                        {
                            value = double.MinValue;
                        }
                        List<int> arr;
                        if (temp.TryGetValue(value, out arr))
                        {
                            arr.Add(col);
                            temp[value] = arr;
                        }
                        else
                        {
                            cellValues.Add(value);
                            temp.Add(value, new List<int> { col });
                        }
                    }
                    // Doubles sort by value, and every header that is not a number shares the
                    // MinValue group, so those columns come first when ascending and last when
                    // descending.
                    cellValues.Sort();
                    if (desc)
                    {
                        cellValues.Reverse();
                    }

                    aeTable resultTable = new aeTable(this);

                    var enm = cellValues.GetEnumerator();
                    var itr = new List<int>().GetEnumerator();
                    if (enm.MoveNext())
                    {
                        double cellValue = enm.Current;
                        itr = temp[cellValue].GetEnumerator();
                    }

                    // Slots are filled exactly as in the text sort, only from numeric groups.
                    for (int i = 0; i < colCount; i++)
                    {
                        if (!rowsToKeep.Contains(i))
                        {
                            #region Add column
                            if (colType[i] == 1)
                            {
                                resultTable.addColumn(current.Ae2xjBz(i), colNames[i]);
                            }
                            else if (colType[i] == 2)
                            {
                                resultTable.addColumn(current.Ae7jVw1x(i), colNames[i]);
                            }
                            else if (colType[i] == 3)
                            {
                                resultTable.addColumn(current.Aex7j3vv(i), colNames[i]);
                            }
                            else
                            {
                                resultTable.Ae0x5qvx(colNames[i]);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Query columns
                            int index = i;
                            if (itr.MoveNext())
                            {
                                index = (int)itr.Current;
                            }
                            else
                            {
                                if (enm.MoveNext())
                                {
                                    double cellValue = enm.Current;
                                    itr = temp[cellValue].GetEnumerator();
                                    if (itr.MoveNext())
                                    {
                                        index = (int)itr.Current;
                                    }
                                }
                            }

                            if (colType[index] == 1)
                            {
                                resultTable.addColumn(current.Ae2xjBz(index), colNames[index]);
                            }
                            else if (colType[index] == 2)
                            {
                                resultTable.addColumn(current.Ae7jVw1x(index), colNames[index]);
                            }
                            else if (colType[index] == 3)
                            {
                                resultTable.addColumn(current.Aex7j3vv(index), colNames[index]);
                            }
                            else
                            {
                                resultTable.Ae0x5qvx(colNames[index]);
                            }
                            #endregion
                        }
                    }

                    Aek3x1gV["ᴁ Current Table"] = resultTable;
                }
                else if (AeJGJ2k.ContainsKey(raldaDex.g[629]))
                {
                    bool desc = Ae3qq6vg(raldaDex.g[627]);

                    // Dates that parse to the same instant share one group even when their header
                    // text differs.
                    Dictionary<DateTime, List<int>> temp = new Dictionary<DateTime, List<int>>();
                    List<DateTime> cellValues = new List<DateTime>();

                    foreach (int col in rowsToKeep)
                    {
                        string thisValue = colNames[col];
                        DateTime value = DateTime.MinValue;
                        // Parsing follows the current culture, and on failure TryParse sets value
                        // to DateTime.MinValue, so all headers that are not dates share that group
                        // and sort first when ascending.
                        DateTime.TryParse(thisValue, out value);
                        List<int> arr;
                        if (temp.TryGetValue(value, out arr))
                        {
                            arr.Add(col);
                            temp[value] = arr;
                        }
                        else
                        {
                            cellValues.Add(value);
                            temp.Add(value, new List<int> { col });
                        }
                    }
                    // DateTime values sort chronologically, so reversing afterwards puts the
                    // latest first.
                    cellValues.Sort();
                    if (desc)
                    {
                        cellValues.Reverse();
                    }

                    aeTable resultTable = new aeTable(this);

                    var enm = cellValues.GetEnumerator();
                    var itr = new List<int>().GetEnumerator();
                    if (enm.MoveNext())
                    {
                        DateTime cellValue = enm.Current;
                        itr = temp[cellValue].GetEnumerator();
                    }

                    for (int i = 0; i < colCount; i++)
                    {
                        if (!rowsToKeep.Contains(i))
                        {
                            #region Add column
                            if (colType[i] == 1)
                            {
                                resultTable.addColumn(current.Ae2xjBz(i), colNames[i]);
                            }
                            else if (colType[i] == 2)
                            {
                                resultTable.addColumn(current.Ae7jVw1x(i), colNames[i]);
                            }
                            else if (colType[i] == 3)
                            {
                                resultTable.addColumn(current.Aex7j3vv(i), colNames[i]);
                            }
                            else
                            {
                                resultTable.Ae0x5qvx(colNames[i]);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Query columns
                            int index = i;
                            if (itr.MoveNext())
                            {
                                index = (int)itr.Current;
                            }
                            else
                            {
                                if (enm.MoveNext())
                                {
                                    DateTime cellValue = enm.Current;
                                    itr = temp[cellValue].GetEnumerator();
                                    if (itr.MoveNext())
                                    {
                                        index = (int)itr.Current;
                                    }
                                }
                            }

                            if (colType[index] == 1)
                            {
                                resultTable.addColumn(current.Ae2xjBz(index), colNames[index]);
                            }
                            else if (colType[index] == 2)
                            {
                                resultTable.addColumn(current.Ae7jVw1x(index), colNames[index]);
                            }
                            else if (colType[index] == 3)
                            {
                                resultTable.addColumn(current.Aex7j3vv(index), colNames[index]);
                            }
                            else
                            {
                                resultTable.Ae0x5qvx(colNames[index]);
                            }
                            #endregion
                        }
                    }

                    Aek3x1gV["ᴁ Current Table"] = resultTable;
                }
            }
            else if (AeJGJ2k.ContainsKey(raldaDex.g[630]))
            {
                // Fold mode: headers are split on '/', and a part written as name-N, where name
                // already appeared as a plain part in the same slot of an earlier column, counts
                // as repeat N of that name. Columns that reduce to the same name share one output
                // column, and each distinct combination of N values becomes its own output row
                // under every source row.
                SortedDictionary<int, string> colNames = current.Ae5jBY2g;
                SortedDictionary<int, int> colType = current.Aex1kqV;
                int colCount = current.Ae5jBY2g.Count;
                int splitCount = 0; // maximum number of columns in all the "/" split

                #region Calculate number of columns to be created
                // A header without '/' counts as one part and a null header as one empty part, so
                // splitCount is at least 1 whenever the table has columns.
                for (int col = 0; col < colCount; col++)
                {
                    string colName = colNames[col] ?? string.Empty;
                    int tempCount = 1;
                    if (colName.Contains('/'))
                    {
                        tempCount = colName.Split('/').Length;
                    }

                    if (tempCount > splitCount)
                    {
                        splitCount = tempCount;
                    }
                }
                #endregion

                #region Split the columns and identify non standard columns
                // ColSetCnt holds, per column and part slot, the repeat number N or 0 for a part
                // that is not a repeat; tempSetSP holds the largest N per slot, and colSetList the
                // plain parts seen so far per slot.
                int[,] ColSetCnt = new int[colCount, splitCount];
                int[] tempSetSP = new int[splitCount];
                List<string>[] colSetList = new List<string>[splitCount];
                for (int i = 0; i < splitCount; i++)
                {
                    colSetList[i] = new List<string>();
                }
                // Columns are scanned left to right, so a numbered part only counts when its bare
                // name appeared in an earlier column. Example: headers Date, Value, Value-1,
                // Value-2 give N = 0, 0, 1, 2 in slot 0; had Value-1 come before Value, it would
                // be kept as the plain name Value-1.
                for (int col = 0; col < colCount; col++)
                {
                    string colName = colNames[col] ?? string.Empty;
                    string[] colSplit;
                    #region Split the column names and store information
                    if (colName.Contains('/'))
                    {
                        colSplit = colName.Split('/');
                    }
                    else
                    {
                        colSplit = new string[] { colName };
                    }
                    for (int c = 0; c < colSplit.Length; c++)
                    {
                        string s = colSplit[c];
                        if (s.Contains(char.ToString('-')))
                        {
                            // Only the text after the last '-' is tried as a number, so Rate-per-3
                            // counts as Rate-per with repeat 3 once Rate-per has been seen. A
                            // suffix of 0 stores 0, which later steps read as not numbered, so
                            // such a part keeps its full text.
                            string num = s.Substring(s.LastIndexOf('-') + 1);
                            int symCnt = 0;
                            if (int.TryParse(num, out symCnt))
                            {
                                string numSep = s.Substring(0, s.LastIndexOf('-'));
                                if (colSetList[c].Contains(numSep))
                                {
                                    ColSetCnt[col, c] = symCnt;
                                    if (symCnt > tempSetSP[c])
                                    {
                                        tempSetSP[c] = symCnt;
                                    }
                                }
                                else
                                {
                                    // A numbered part whose bare name has not been seen in this
                                    // slot is recorded whole as a plain part with N = 0.
                                    ColSetCnt[col, c] = 0;
                                    if (!colSetList[c].Contains(s))
                                    {
                                        colSetList[c].Add(s);
                                    }
                                }
                            }
                            else
                            {
                                ColSetCnt[col, c] = 0;
                                if (!colSetList[c].Contains(s))
                                {
                                    colSetList[c].Add(s);
                                }
                            }
                        }
                        else
                        {
                            ColSetCnt[col, c] = 0;
                            if (!colSetList[c].Contains(s))
                            {
                                colSetList[c].Add(s);
                            }
                        }
                    }
                    #endregion
                }
                #endregion

                #region Recalculate space to be reserved for each set of symbols
                // maxSetLength is the largest N over all slots, at least 1, and sets the width
                // every N takes in the sort key.
                int maxSetLength = 1;
                foreach (int tempVar in tempSetSP)
                {
                    if (maxSetLength < tempVar)
                    {
                        maxSetLength = tempVar;
                    }
                }
                #endregion

                #region Recalculate padding required
                // The width is the digit count of maxSetLength, capped at five, and the starting 6
                // is always overwritten. Example: a largest N of 12 gives a width of 2.
                int thisPad = 6; // 6 digits
                if (maxSetLength > 9999)
                {
                    thisPad = 5; // 5 digits
                }
                else if (maxSetLength > 999)
                {
                    thisPad = 4; // 4 digits
                }
                else if (maxSetLength > 99)
                {
                    thisPad = 3; // 3 digits
                }
                else if (maxSetLength > 9)
                {
                    thisPad = 2; // 2 digits
                }
                else
                {
                    thisPad = 1; // 1 digit
                }
                #endregion

                #region New column name lookup table
                // lnkColNames lists the distinct reduced names, one per output column, lnkColType
                // their merged type codes, and colReLnk maps each source column to its output
                // column.
                List<string> lnkColNames = new List<string>();
                List<int> lnkColType = new List<int>();
                int[] colReLnk = new int[colCount];
                #endregion

                #region Create column with row indexes
                // sortIdx groups source columns by a key built from their N values and keeps the
                // keys ordered with the default string comparer.
                SortedList<string, List<int>> sortIdx = new SortedList<string, List<int>>();
                // Here row is a column position, not a table row.
                for (int row = 0; row < colCount; row++)
                {
                    string col = colNames[row] ?? string.Empty;
                    string[] colSplit;
                    if (col.Contains('/'))
                    {
                        colSplit = col.Split('/');
                    }
                    else
                    {
                        colSplit = new string[] { col };
                    }

                    StringBuilder newColName = new StringBuilder();
                    StringBuilder sortString = new StringBuilder();

                    // Each slot adds its reduced part to the new name and adds its N, prefixed
                    // with enough copies of raldaDex.g[631] to reach the width, to the sort key; a
                    // slot the header lacks adds width copies of g[631] to the key and nothing to
                    // the name. Columns with the same N in every slot get equal keys, so Value-1
                    // and Price-1 land in the same set.
                    for (int csi = 0; csi < splitCount; csi++)
                    {
                        if (colSplit.Length > csi)
                        {
                            if (ColSetCnt[row, csi] == 0)// Not a numbered name
                            {
                                if (newColName.Length > 0)
                                {
                                    newColName.Append('/');
                                }
                                newColName.Append(colSplit[csi]);
                            }
                            else
                            {
                                string tempColName = colSplit[csi];
                                tempColName = tempColName.Substring(0, tempColName.LastIndexOf('-')); // Revert back to the name itself
                                if (newColName.Length > 0)
                                {
                                    newColName.Append('/');
                                }
                                newColName.Append(tempColName);
                            }
                            char[] temVar = ColSetCnt[row, csi].ToString().ToCharArray();
                            int padNeed = thisPad - temVar.Length;
                            if (padNeed > 0)
                            {
                                for (int tempVar = 0; tempVar < padNeed; tempVar++)
                                {
                                    sortString.Append(raldaDex.g[631]);
                                }
                            }
                            sortString.Append(temVar);
                        }
                        else
                        {
                            for (int tempVar = 0; tempVar < thisPad; tempVar++)
                            {
                                sortString.Append(raldaDex.g[631]);
                            }
                        }
                    }

                    // A reduced name seen before reuses its output column and merges the type
                    // codes: a stored code of 0 takes the column's code, two different nonzero
                    // codes become 1, and a column with code 0 never changes a code already set.
                    // Example: Value with code 2 and Value-1 with code 3 give an output column of
                    // code 1.
                    if (lnkColNames.Contains(newColName.ToString()))
                    {
                        int tempCount = lnkColNames.Count;
                        for (int i = 0; i < tempCount; i++)
                        {
                            if (lnkColNames[i] == newColName.ToString())
                            {
                                colReLnk[row] = i;
                                if (colType[row] != lnkColType[i])
                                {
                                    if (lnkColType[i] == 0)
                                    {
                                        lnkColType[i] = colType[row];
                                    }
                                    else
                                    {
                                        if (colType[row] > 0)
                                        {
                                            lnkColType[i] = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        lnkColNames.Add(newColName.ToString());
                        colReLnk[row] = lnkColNames.Count - 1;
                        lnkColType.Add(colType[row]);
                    }

                    // Columns sharing a sort key join the same list, in position order.
                    if (sortIdx.ContainsKey(sortString.ToString()))
                    {
                        sortIdx[sortString.ToString()].Add(row);
                    }
                    else
                    {
                        sortIdx.Add(sortString.ToString(), new List<int> { row });
                    }
                }
                #endregion

                #region Create a table link
                // Sets are numbered 0, 1, 2 and so on in key order, and colGrp maps each source
                // column to its set. colGrpStd keeps the output columns reached from set 0 that no
                // later set reaches; their values are repeated below when a source row fills more
                // than one set.
                Dictionary<int, int> colGrp = new Dictionary<int, int>();
                int set = 0;
                List<int> colGrpStd = new List<int>();
                foreach (string key in sortIdx.Keys)
                {
                    foreach (int row in sortIdx[key])
                    {
                        colGrp[row] = set;
                        if (set == 0)
                        {
                            colGrpStd.Add(colReLnk[row]);
                        }
                        else
                        {
                            if (colGrpStd.Contains(colReLnk[row]))
                            {
                                colGrpStd.Remove(colReLnk[row]);
                            }
                        }
                    }
                    set += 1;
                }
                #endregion

                aeTable resultTable = new aeTable(this);
                // Each source row becomes setCount output rows, the one for set s of source row r
                // sitting at r * setCount + s. Example: with 3 sets, source row 4 uses output rows
                // 12, 13 and 14.
                int rowCount = current.AeKk5zj;
                int setCount = sortIdx.Count;
                int newRowCount = rowCount * setCount;
                int lnkColCount = lnkColNames.Count;

                #region Create new columns
                // Slots that no source column fills keep the default null of the new arrays.
                for (int col = 0; col < lnkColCount; col++)
                {
                    int curColType = lnkColType[col];
                    if (curColType == 1)
                    {
                        string[] temp = new string[newRowCount];
                        resultTable.addColumn(temp, lnkColNames[col]);
                    }
                    else if (curColType == 2)
                    {
                        double?[] temp = new double?[newRowCount];
                        resultTable.addColumn(temp, lnkColNames[col]);
                    }
                    else if (curColType == 3)
                    {
                        DateTime?[] temp = new DateTime?[newRowCount];
                        resultTable.addColumn(temp, lnkColNames[col]);
                    }
                    else
                    {
                        resultTable.Ae0x5qvx(lnkColNames[col]);
                    }
                }
                #endregion

                #region Convert columns to the type of their linked column
                // The loop below reads each source column from the array set of its output
                // column's type, so columns whose code differs from the merged code are converted
                // first through AeJYgQ, Aej5q4g8x or Ae1jygZ and passed to Ae5x4k0bk.
                for (int col = 0; col < colCount; col++)
                {
                    int reLnk = colReLnk[col];
                    int lnkColDT = lnkColType[reLnk];
                    if (lnkColDT != colType[col])
                    {
                        if (lnkColDT == 1) //Convert to String
                        {
                            current.Ae5x4k0bk(col, current.AeJYgQ(col));
                            continue;
                        }
                        if (lnkColDT == 2) //Convert to Double
                        {
                            current.Ae5x4k0bk(col, current.Aej5q4g8x(col));
                            continue;
                        }
                        if (lnkColDT == 3) //Convert to DateTime
                        {
                            current.Ae5x4k0bk(col, current.Ae1jygZ(col));
                        }
                    }
                }
                #endregion

                #region Populate the link table
                // cg collects the sets that get at least one non-null value from this source row;
                // null cells are skipped and never overwrite a value another column placed in the
                // same slot, and output columns of code 0 receive nothing.
                for (int row = 0; row < rowCount; row++)
                {
                    List<int> cg = new List<int>();

                    #region Create a new row
                    for (int col = 0; col < colCount; col++)
                    {
                        int reLnk = colReLnk[col];
                        int lnkColDT = lnkColType[reLnk];
                        if (lnkColDT == 1) //String
                        {
                            string[] cC = current.AexY4v6q[col];
                            if (cC[row] != null)
                            {
                                string[] n = resultTable.AexY4v6q[reLnk];
                                int rowSet = colGrp[col];
                                if (!cg.Contains(rowSet))
                                {
                                    cg.Add(rowSet);
                                }
                                // Example: with setCount 3, the value of a set-1 column in source
                                // row 2 lands in output row 7.
                                n[row * setCount + rowSet] = cC[row];
                            }
                        }
                        else if (lnkColDT == 2) //Double
                        {
                            double?[] cC = current.Ae0j2g9zz[col];
                            if (cC[row].HasValue)
                            {
                                double?[] n = resultTable.Ae0j2g9zz[reLnk];
                                int rowSet = colGrp[col];
                                if (!cg.Contains(rowSet))
                                {
                                    cg.Add(rowSet);
                                }
                                n[row * setCount + rowSet] = cC[row];
                            }
                        }
                        else if (lnkColDT == 3) //DateTime
                        {
                            DateTime?[] cC = current.Ae7x2yXJ[col];
                            if (cC[row].HasValue)
                            {
                                DateTime?[] n = resultTable.Ae7x2yXJ[reLnk];
                                int rowSet = colGrp[col];
                                if (!cg.Contains(rowSet))
                                {
                                    cg.Add(rowSet);
                                }
                                n[row * setCount + rowSet] = cC[row];
                            }
                        }
                    }
                    #endregion

                    #region Copy the std columns
                    // Only a row that spread over two or more sets copies its shared columns into
                    // each of them, so each of its output rows carries them; otherwise they stay
                    // where the loop above put them.
                    if (cg.Count > 1)
                    {
                        foreach (int vc in colGrpStd)
                        {
                            int colIndex = 0;
                            // The value is read from the first source column linked to the shared
                            // output column.
                            for (int i = 0; i < colReLnk.Length; i++)
                            {
                                if (colReLnk[i] == vc)
                                {
                                    colIndex = i;
                                    break;
                                }
                            }

                            int dt = lnkColType[vc];
                            if (dt == 1)
                            {
                                string[] cC = current.AexY4v6q[colIndex];
                                string[] cc = resultTable.AexY4v6q[vc];
                                // Only the sets in cg get the value, so output rows this source
                                // row left empty stay empty.
                                foreach (int cv in cg)
                                {
                                    cc[row * setCount + cv] = cC[row];
                                }
                            }
                            else if (dt == 2)
                            {
                                double?[] cC = current.Ae0j2g9zz[colIndex];
                                double?[] cc = resultTable.Ae0j2g9zz[vc];
                                foreach (int cv in cg)
                                {
                                    cc[row * setCount + cv] = cC[row];
                                }
                            }
                            else if (dt == 3)
                            {
                                DateTime?[] cC = current.Ae7x2yXJ[colIndex];
                                DateTime?[] cc = resultTable.Ae7x2yXJ[vc];
                                foreach (int cv in cg)
                                {
                                    cc[row * setCount + cv] = cC[row];
                                }
                            }
                        }
                    }
                    #endregion
                }
                #endregion

                #region Store the result table
                // The stored table is the result of Ae0qZjB(true, false) on the new table, not the
                // new table itself.
                aeTable finalT = resultTable.Ae0qZjB(true, false);
                Aek3x1gV["ᴁ Current Table"] = finalT;
                #endregion
            }

            // Every path without an early exit ends here, including when no mode key or no sort
            // kind is present.
            return null;
        }
    }
}
