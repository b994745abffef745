/*
 * Rebuilds the table stored under "ᴁ Current Table" in dicTable in one of four ways. The way is
 * chosen by which key is present in dicCurrent: copying columns in the order of a label list,
 * copying columns picked by reference, sorting the headers of a chosen range of columns as text,
 * numbers or dates, or unstacking headers made of '/'-separated parts with '-n' suffixes into
 * stacked output rows. Each branch reads headers from Aej0v9y5g and type codes from AeXx7zb (1
 * text, 2 number, 3 date). It pulls typed columns from the source table, adds them to a new
 * aeTable, and that table then replaces the stored one. The branches are tested in a fixed order
 * and the first matching key wins; if no key matches, the stored table is left as it was. Options
 * come through Aeq3vb2x, Aeqybb and AeQ1qQW, keyed by entries of raldaDex.g.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using MimeKit;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ExcelDna.Integration.CustomUI;
using Microsoft.Extensions.Primitives;

namespace PririTia
{
    public partial class Aek3bw1q : INotifyPropertyChanged
    {
        /// <summary>
        /// Rearranges the columns of the current table. Depending on the options set, columns are
        /// reordered by label, selected by position, sorted by their headers (as text, number or date),
        /// or columns whose headers hold '/'-separated parts are spread over stacked rows.
        /// </summary>
        /// <returns>A string that represents an error or null if there is no error.</returns>

        private string Aek6xg3w(string p)
        {
            // If the default table doesn't exist, add the current table as the default table.
            if (!dicTable.ContainsKey("ᴁ Current Table"))
            {
                // Every branch below reads from this entry, so one built from this instance is
                // stored when none exists yet.
                dicTable.Add("ᴁ Current Table", new aeTable(this));
            }

            // Set the current table variable
            aeTable thisTable = dicTable["ᴁ Current Table"];

            // Branch by label: the output holds only columns whose header equals an entry of the
            // label list, in list order, and columns not named are dropped. Example: headers A, B,
            // C with labels C, A give a table of C then A, with B gone.
            if (dicCurrent.ContainsKey(raldaDex.g[569]))
            {
                // Retrieve the information from the current table.

                aeTable returnTable = new aeTable(this);
                // These are the dictionaries held by thisTable itself, looked up by column index
                // from 0 to iC-1, so every index in that range must have an entry in both.
                Dictionary<int, string> currentHeaders = thisTable.Aej0v9y5g;
                Dictionary<int, int> currentFC_Type = thisTable.AeXx7zb;

                int iC = thisTable.Aej0v9y5g.Count;

                // labels identified by row as the basis of comparison
                List<string> sortLabels = Aeq3vb2x(raldaDex.g[570]);

                // This stays false, so the early return with the g[571] message below is not taken
                // and an unmatched label goes to AeXzKW instead.
                bool allowRepeatHeaders = false; // We can either throw an error or ignore.

                // Add columns according to sortLabels order.
                foreach (string label in sortLabels)
                {
                    // Set when at least one column carries the label; it stays false for a label
                    // that matches nothing.
                    bool columnExists = false;

                    // The scan does not stop at the first match, so a label shared by several
                    // headers copies every one of them, in their original left-to-right order.
                    for (int iC1 = 0; iC1 < iC; iC1++)
                    {
                        if (currentHeaders[iC1] == label)
                        {
                            columnExists = true; // this is a valid header.

                            // copy the column in the order given in 'sortLabels'.
                            if (currentFC_Type[iC1] == 3) // date column
                            {
                                // Each type code has its own getter, so the copy keeps its typed
                                // storage in the new table; a code other than 1, 2 or 3 sends only
                                // the label to AeXzKW.
                                returnTable.addColumn(thisTable.Ae1xQkv(iC1), label);
                            }
                            else if (currentFC_Type[iC1] == 2) // numeric column
                            {
                                returnTable.addColumn(thisTable.Ae6j0k0w0k(iC1), label);
                            }
                            else if (currentFC_Type[iC1] == 1) // string column
                            {
                                returnTable.addColumn(thisTable.Ae6xqvZ(iC1), label);
                            }
                            else
                            {
                                returnTable.AeXzKW(label); // Error: invalid type.
                            }
                        }
                    }

                    // Reached for a label that named no column; the label is still passed to
                    // AeXzKW at its place in list order, the same call used for an unknown type
                    // code.
                    if (!columnExists)
                    {
                        // check to see if a different message is required
                        if (allowRepeatHeaders)
                        {
                            return raldaDex.g[571] + label;
                        }
                        returnTable.AeXzKW(label); // Error: Invalid type.
                    }

                }

                // Replace table
                dicTable["ᴁ Current Table"] = returnTable;

            }
            else if (dicCurrent.ContainsKey(raldaDex.g[572]))
            {
                #region PivotRows
                // Branch by column reference. It only acts when the g[573] option is also present;
                // without it, the table stays as it is even though the g[572] key was found.
                if (dicCurrent.ContainsKey(raldaDex.g[573]))
                {
                    aeTable returnTable = new aeTable(this);
                    Dictionary<int, string> currentHeaders = thisTable.Aej0v9y5g;
                    Dictionary<int, int> currentFC_Type = thisTable.AeXx7zb;

                    // A comma-separated list of column references. A null or empty list still
                    // replaces the stored table below, with an aeTable that received no columns.
                    string cList = Aeqybb(raldaDex.g[573]);
                    if (!string.IsNullOrEmpty(cList))
                    {
                        foreach (string columnRef in cList.Split(','))
                        {
                            // Each reference is turned into an index by raldaDex.AeJgX2v.
                            // References at or past the column count are skipped, and a reference
                            // listed twice copies that column twice, in list order. Example: with
                            // 4 columns, references giving indices 2, 0, 7 yield column 2 then
                            // column 0.
                            int iC = raldaDex.AeJgX2v(columnRef);
                            if (iC < thisTable.Aej0v9y5g.Count)
                            {
                                // Copy type data with column header name.
                                if (currentFC_Type[iC] == 1) // string column
                                {
                                    // Headers come along unchanged, so repeating a reference gives
                                    // the output repeated headers.
                                    returnTable.addColumn(thisTable.Ae6xqvZ(iC), currentHeaders[iC]);
                                }
                                else if (currentFC_Type[iC] == 2) // Numeric column
                                {
                                    returnTable.addColumn(thisTable.Ae6j0k0w0k(iC), currentHeaders[iC]);
                                }
                                else if (currentFC_Type[iC] == 3) // Date column
                                {
                                    returnTable.addColumn(thisTable.Ae1xQkv(iC), currentHeaders[iC]);
                                }
                                else
                                {
                                    returnTable.AeXzKW(currentHeaders[iC]); // add error message
                                }
                            }
                        }
                    }

                    // Replace the current table.
                    dicTable["ᴁ Current Table"] = returnTable;
                }
                #endregion
            }
            else if (dicCurrent.ContainsKey(raldaDex.g[574]))
            {
                #region Table Pivot
                // Sort branch: the chosen columns are sorted by header and written back into the
                // chosen positions only, while every unchosen column keeps its place.
                int iC = thisTable.Aej0v9y5g.Count;
                Dictionary<int, string> curHdr = thisTable.Aej0v9y5g;
                Dictionary<int, int> curFC = thisTable.AeXx7zb;
                // Indices of the chosen columns, in the order the option lists them; this order
                // also settles the order among columns that share a header key.
                List<int> columnToCopy = new List<int>();

                // Collect the column index values of the chosen columns.
                List<string> sortLabels = Aeq3vb2x(raldaDex.g[575]);
                foreach (string columnString in sortLabels)
                {
                    // ZZZ is a marker meaning through the last column, not a column itself; it is
                    // handled after this loop.
                    if (columnString != "ZZZ")
                    {
                        int columnIndex = raldaDex.AeJgX2v(columnString);

                        // Indices at or beyond the column count are ignored.
                        if (columnIndex < iC)
                        {
                            columnToCopy.Add(columnIndex);
                        }
                    }
                }

                // If 'All' columns are selected, then start at selection until we hit the last column.
                if (sortLabels.Contains("ZZZ"))
                {
                    // With ZZZ present, the chosen set becomes every column from the lowest chosen
                    // index to the last. Example: 6 columns with choices 4 and 2 plus ZZZ give 2,
                    // 3, 4, 5. ZZZ alone leaves the set empty, so no column moves.
                    if (columnToCopy.Count > 0)
                    {
                        columnToCopy.Sort();
                        int startingColumnIndex = columnToCopy[0];
                        if (startingColumnIndex < iC)
                        {
                            columnToCopy.Clear();
                            for (int i = startingColumnIndex; i < iC; i++)
                            {
                                columnToCopy.Add(i);
                            }
                        }
                    }
                }

                // Now check if SortRowsBy header is available
                if (dicCurrent.ContainsKey(raldaDex.g[576]))
                {
                    // When true, the ascending key order is reversed to give descending output;
                    // the three sort branches read this option the same way.
                    bool vC = AeQ1qQW(raldaDex.g[577]);

                    // Go through the columns that are chosen and sort them.
                    // The sorting is done in two steps: key build-up followed by sorting.
                    // Key build-up
                    Dictionary<string, List<int>> orderedList = new Dictionary<string, List<int>>();
                    // Distinct header texts in first-seen order. orderedList maps each text to the
                    // chosen indices that carry it, so equal headers stay together and keep their
                    // relative order.
                    List<string> keys = new List<string>();

                    foreach (int iC1 in columnToCopy)
                    {
                        List<int> placeholder;
                        if (orderedList.TryGetValue(curHdr[iC1], out placeholder))
                        {
                            placeholder.Add(iC1);
                            // The list fetched is the object already stored, so this reassignment
                            // leaves the entry as the Add made it.
                            orderedList[curHdr[iC1]] = placeholder;
                        }
                        else
                        {
                            keys.Add(curHdr[iC1]);
                            orderedList.Add(curHdr[iC1], new List<int> { iC1 });
                        }

                    }

                    // Sorting
                    keys.Sort();

                    // keys.Sort above uses the default string comparer, which is
                    // culture-sensitive, not ordinal. Numeric-looking headers compare as text, so
                    // 10 sorts before 9.
                    if (vC)
                    {
                        keys.Reverse();
                    }

                    // Build the output table
                    aeTable returnTable = new aeTable(this);
                    // Two cursors walk the result: enumerator over the sorted keys and colListEnum
                    // over the index group of the current key. The first group is loaded here, and
                    // colListEnum starts on an empty list so the loop always has a cursor to call.
                    IEnumerator enumerator = keys.GetEnumerator();
                    IEnumerator colListEnum = new List<int>().GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        string key = (string)enumerator.Current;
                        colListEnum = orderedList[key].GetEnumerator();
                    }


                    // Positions are rebuilt left to right. Example: headers Id, B, A, C with
                    // positions 1 to 3 chosen, ascending: position 0 keeps Id, then positions 1, 2
                    // and 3 receive A, B and C, taken from columns 2, 1 and 3.
                    for (int i = 0; i < iC; i++)
                    {
                        // An unchosen position copies its own column with the usual type dispatch.
                        if (!columnToCopy.Contains(i))
                        {
                            if (curFC[i] == 1)
                            {
                                returnTable.addColumn(thisTable.Ae6xqvZ(i), curHdr[i]);
                            }
                            else if (curFC[i] == 2)
                            {
                                returnTable.addColumn(thisTable.Ae6j0k0w0k(i), curHdr[i]);
                            }
                            else if (curFC[i] == 3)
                            {
                                returnTable.addColumn(thisTable.Ae1xQkv(i), curHdr[i]);
                            }
                            else
                            {
                                returnTable.AeXzKW(curHdr[i]);
                            }
                        }
                        else
                        {
                            // Check if there are more columns left with the current column header.
                            int newColumn = i;
                            // The next column of the current header group is used first, and when
                            // that group runs out the next key's group is opened. When the chosen
                            // indices are distinct, chosen positions and group entries match one
                            // for one, so each chosen column is placed once. If both cursors are
                            // spent, newColumn stays i and the position keeps its own column.
                            if (colListEnum.MoveNext())
                            {
                                newColumn = (int)colListEnum.Current;
                            }
                            else
                            {
                                // A newly opened group always yields an index, because a key is
                                // only added together with its first index.
                                if (enumerator.MoveNext())
                                {
                                    string key = (string)enumerator.Current;
                                    colListEnum = orderedList[key].GetEnumerator();
                                    if (colListEnum.MoveNext())
                                    {
                                        newColumn = (int)colListEnum.Current;
                                    }
                                }
                            }


                            // The column placed here comes from newColumn, not i, so its own type
                            // code and header travel with it.
                            if (curFC[newColumn] == 1)
                            {
                                returnTable.addColumn(thisTable.Ae6xqvZ(newColumn), curHdr[newColumn]);
                            }
                            else if (curFC[newColumn] == 2)
                            {
                                returnTable.addColumn(thisTable.Ae6j0k0w0k(newColumn), curHdr[newColumn]);
                            }
                            else if (curFC[newColumn] == 3)
                            {
                                returnTable.addColumn(thisTable.Ae1xQkv(newColumn), curHdr[newColumn]);
                            }
                            else
                            {
                                returnTable.AeXzKW(curHdr[newColumn]);
                            }
                        }
                    }

                    // Replace table
                    dicTable["ᴁ Current Table"] = returnTable;

                }
                else if (dicCurrent.ContainsKey(raldaDex.g[578]))
                {
                    // Sort by number based on the columns chosen.
                    // Convert the strings to numbers and add them to a dictionary, along with the column index.

                    bool vC = AeQ1qQW(raldaDex.g[577]);
                    // Go through the columns that are chosen and sort them.
                    // The sorting is done in two steps: key build-up followed by sorting.
                    // Key build-up
                    Dictionary<double, List<int>> orderedList = new Dictionary<double, List<int>>();
                    // Numeric keys, built as in the text branch but from headers parsed as
                    // doubles.
                    List<double> keys = new List<double>();

                    foreach (int iC1 in columnToCopy)
                    {
                        string value = curHdr[iC1];

                        Double decValue = Double.MinValue;

                        // Parsing follows the current culture. A header that does not parse gets
                        // the key 0, because TryParse sets its out value to zero on failure, so it
                        // groups with headers that read as zero.
                        Double.TryParse(value, out decValue);

                        List<int> placeholder;
                        if (orderedList.TryGetValue(decValue, out placeholder))
                        {
                            placeholder.Add(iC1);
                            orderedList[decValue] = placeholder;
                        }
                        else
                        {
                            keys.Add(decValue);
                            orderedList.Add(decValue, new List<int> { iC1 });
                        }

                    }

                    // Sorting
                    keys.Sort();

                    // Example ascending: chosen headers 10, 2, 2.5 give keys 2, 2.5, 10, where the
                    // text branch would have put 10 first.
                    if (vC)
                    {
                        keys.Reverse();
                    }

                    // Build the output table
                    aeTable returnTable = new aeTable(this);
                    // Same two-cursor walk as the text branch, with double keys. Grouping uses
                    // equality of the parsed values, so headers 2 and 2.0 share one group and keep
                    // their chosen order.
                    IEnumerator enumerator = keys.GetEnumerator();
                    IEnumerator colListEnum = new List<int>().GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        double key = (double)enumerator.Current;
                        colListEnum = orderedList[key].GetEnumerator();
                    }

                    // iC is the number of columns. We will re-order them here.
                    for (int i = 0; i < iC; i++)
                    {
                        // if the column is not in our orderedlist, just put it back as is.
                        if (!columnToCopy.Contains(i))
                        {
                            if (curFC[i] == 1)
                            {
                                returnTable.addColumn(thisTable.Ae6xqvZ(i), curHdr[i]);
                            }
                            else if (curFC[i] == 2)
                            {
                                returnTable.addColumn(thisTable.Ae6j0k0w0k(i), curHdr[i]);
                            }
                            else if (curFC[i] == 3)
                            {
                                returnTable.addColumn(thisTable.Ae1xQkv(i), curHdr[i]);
                            }
                            else
                            {
                                returnTable.AeXzKW(curHdr[i]);
                            }
                        }
                        else
                        {
                            // Verify if there are sequence of duplicates and process them.
                            int newColumn = i;
                            // As in the text branch: take the next column of the current group,
                            // else open the next key's group, else keep column i.
                            if (colListEnum.MoveNext())
                            {
                                newColumn = (int)colListEnum.Current;
                            }
                            else
                            {
                                if (enumerator.MoveNext())
                                {
                                    double key = (double)enumerator.Current;
                                    colListEnum = orderedList[key].GetEnumerator();
                                    if (colListEnum.MoveNext())
                                    {
                                        newColumn = (int)colListEnum.Current;
                                    }
                                }
                            }

                            // Type dispatch uses the moved column's own code, so a numeric column
                            // placed into a text column's old position stays numeric.
                            if (curFC[newColumn] == 1)
                            {
                                returnTable.addColumn(thisTable.Ae6xqvZ(newColumn), curHdr[newColumn]);
                            }
                            else if (curFC[newColumn] == 2)
                            {
                                returnTable.addColumn(thisTable.Ae6j0k0w0k(newColumn), curHdr[newColumn]);
                            }
                            else if (curFC[newColumn] == 3)
                            {
                                returnTable.addColumn(thisTable.Ae1xQkv(newColumn), curHdr[newColumn]);
                            }
                            else
                            {
                                returnTable.AeXzKW(curHdr[newColumn]);
                            }
                        }
                    }

                    // Replace current table
                    dicTable["ᴁ Current Table"] = returnTable;
                }
                else if (dicCurrent.ContainsKey(raldaDex.g[579]))
                {
                    // Sort by Date based on the columns chosen.
                    // Convert the strings to Dates and add them to a Date Dictionary.
                    // Key of the Dictionary is the date and the Value is the list of columns that have the same date.
                    // The keys of the Dictionary are also added to a list, so that the date can be sorted easily and the key 
                    // can be accessed.

                    bool vC = AeQ1qQW(raldaDex.g[577]);
                    // Go through the columns that are chosen and sort them.
                    // The sorting is done in two steps: key build-up followed by sorting.
                    // Key build-up
                    Dictionary<DateTime, List<int>> orderedList = new Dictionary<DateTime, List<int>>();
                    // Date keys follow the same layout. Headers whose text differs but parses to
                    // the same date share one group and keep their chosen order.
                    List<DateTime> keys = new List<DateTime>();

                    foreach (int iC1 in columnToCopy)
                    {
                        string value = curHdr[iC1];

                        DateTime dateValue = DateTime.MinValue;

                        // DateTime.TryParse uses the current culture, so one header can read
                        // differently under other regional settings. A header that fails gets
                        // DateTime.MinValue and sorts first when ascending.
                        DateTime.TryParse(value, out dateValue);

                        List<int> placeholder;
                        if (orderedList.TryGetValue(dateValue, out placeholder))
                        {
                            placeholder.Add(iC1);
                            orderedList[dateValue] = placeholder;
                        }
                        else
                        {
                            keys.Add(dateValue);
                            orderedList.Add(dateValue, new List<int> { iC1 });
                        }

                    }

                    // Sorting
                    keys.Sort();

                    if (vC)
                    {
                        keys.Reverse();
                    }

                    // Build the output table
                    aeTable returnTable = new aeTable(this);
                    // Same two-cursor walk as the other sort branches, with DateTime keys.
                    IEnumerator enumerator = keys.GetEnumerator();
                    IEnumerator colListEnum = new List<int>().GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        DateTime key = (DateTime)enumerator.Current;
                        colListEnum = orderedList[key].GetEnumerator();
                    }

                    // iC is the number of columns. We will re-order them here.
                    for (int i = 0; i < iC; i++)
                    {
                        // if the column is not in our orderedlist, just put it back as is.
                        if (!columnToCopy.Contains(i))
                        {
                            if (curFC[i] == 1)
                            {
                                returnTable.addColumn(thisTable.Ae6xqvZ(i), curHdr[i]);
                            }
                            else if (curFC[i] == 2)
                            {
                                returnTable.addColumn(thisTable.Ae6j0k0w0k(i), curHdr[i]);
                            }
                            else if (curFC[i] == 3)
                            {
                                returnTable.addColumn(thisTable.Ae1xQkv(i), curHdr[i]);
                            }
                            else
                            {
                                returnTable.AeXzKW(curHdr[i]);
                            }
                        }
                        else
                        {
                            // Verify if there are sequence of duplicates and process them.
                            int newColumn = i;
                            // Next column of the current date group, else the next date's group,
                            // else column i itself.
                            if (colListEnum.MoveNext())
                            {
                                newColumn = (int)colListEnum.Current;
                            }
                            else
                            {
                                if (enumerator.MoveNext())
                                {
                                    DateTime key = (DateTime)enumerator.Current;
                                    colListEnum = orderedList[key].GetEnumerator();
                                    if (colListEnum.MoveNext())
                                    {
                                        newColumn = (int)colListEnum.Current;
                                    }
                                }
                            }

                            if (curFC[newColumn] == 1)
                            {
                                returnTable.addColumn(thisTable.Ae6xqvZ(newColumn), curHdr[newColumn]);
                            }
                            else if (curFC[newColumn] == 2)
                            {
                                returnTable.addColumn(thisTable.Ae6j0k0w0k(newColumn), curHdr[newColumn]);
                            }
                            else if (curFC[newColumn] == 3)
                            {
                                returnTable.addColumn(thisTable.Ae1xQkv(newColumn), curHdr[newColumn]);
                            }
                            else
                            {
                                returnTable.AeXzKW(curHdr[newColumn]);
                            }
                        }
                    }

                    // Replace current table
                    dicTable["ᴁ Current Table"] = returnTable;
                }
                #endregion
            }
            else if (dicCurrent.ContainsKey(raldaDex.g[580]))
            {
                #region POST
                // Unstacking branch. Each header is split at '/' into positions. At a given
                // position, a part label-n gets order n only when an earlier column already had
                // the bare label there. Columns with equal orders at every position form one
                // group. Each group becomes one output row per source row, and columns whose
                // rebuilt headers match share one output column.
                Dictionary<int, string> curHdr = thisTable.Aej0v9y5g;
                Dictionary<int, int> curFC = thisTable.AeXx7zb;
                int iC = thisTable.Aej0v9y5g.Count;

                //-----------------------------------
                // maximum number of sets of columns
                //-----------------------------------
                int iColumnSetCount = 0;
                // Finds the largest number of '/' parts among all headers, a null header counting
                // as one empty part. Example: headers Name and Sales/East give 2.
                for (int iC1 = 0; iC1 < iC; iC1++)
                {
                    string hrd = curHdr[iC1] ?? String.Empty;
                    int iSet = 1;
                    if (hrd.Contains('/'))
                    {
                        iSet = hrd.Split('/').Length;
                    }
                    if (iSet > iColumnSetCount)
                    {
                        iColumnSetCount = iSet;
                    }
                }

                //---------------------------------------------
                // Determine maximum sort order for each set
                //---------------------------------------------
                int[,] sortArray = new int[iC, iColumnSetCount];
                // sortArray holds the order of every column at every position, with 0 meaning
                // none. maxSortOrderByColumn holds the largest order per position, and
                // columnLabels the labels seen so far per position.
                int[] maxSortOrderByColumn = new int[iColumnSetCount];
                List<string>[] columnLabels = new List<string>[iColumnSetCount];
                for (int i = 0; i < iColumnSetCount; i++)
                {
                    columnLabels[i] = new List<string>();
                }
                for (int iC1 = 0; iC1 < iC; iC1++)
                {
                    string hrd = curHdr[iC1] ?? String.Empty;
                    string[] labelSet;
                    if (hrd.Contains('/'))
                    {
                        labelSet = hrd.Split('/');
                    }
                    else
                    {
                        labelSet = new string[] { hrd };
                    }
                    // Example at position 0 with columns in order Sales, Sales-2, Sales-3: Sales
                    // is recorded as a label, then Sales-2 and Sales-3 find bare Sales already
                    // recorded and get orders 2 and 3. A Sales-2 that comes before any bare Sales
                    // is taken as a plain label with order 0.
                    for (int iLS = 0; iLS < labelSet.Length; iLS++)
                    {
                        string singleLabel = labelSet[iLS];
                        if (singleLabel.Contains(char.ToString('-')))
                        {
                            //get the sort order
                            string sortStr = singleLabel.Substring(singleLabel.LastIndexOf('-') + 1);
                            int sortOrder = 0;
                            // A suffix that is not an integer, as in North-East, leaves the part a
                            // plain label with order 0.
                            if (int.TryParse(sortStr, out sortOrder))
                            {
                                string labelStr = singleLabel.Substring(0, singleLabel.LastIndexOf('-'));
                                if (columnLabels[iLS].Contains(labelStr))
                                {
                                    sortArray[iC1, iLS] = sortOrder;
                                    if (sortOrder > maxSortOrderByColumn[iLS])
                                    {
                                        maxSortOrderByColumn[iLS] = sortOrder;
                                    }
                                }
                                else
                                {
                                    // A numbered part whose bare label was not seen is stored
                                    // whole, so a later Q-3 still finds no bare Q and also stays
                                    // plain.
                                    sortArray[iC1, iLS] = 0;
                                    if (!(columnLabels[iLS].Contains(singleLabel)))
                                    {
                                        columnLabels[iLS].Add(singleLabel);
                                    }
                                }
                            }
                            else
                            {
                                sortArray[iC1, iLS] = 0;
                                if (!(columnLabels[iLS].Contains(singleLabel)))
                                {
                                    columnLabels[iLS].Add(singleLabel);
                                }
                            }
                        }
                        else
                        {
                            //No sorting
                            sortArray[iC1, iLS] = 0;
                            if (!(columnLabels[iLS].Contains(singleLabel)))
                            {
                                columnLabels[iLS].Add(singleLabel);
                            }
                        }
                    }
                }

                //-------------------------
                //Add sort order labels
                //-------------------------
                int globalMaxOrder = 1;
                // globalMaxOrder starts at 1, so with no numbered parts the width below is 1.
                foreach (int maxO in maxSortOrderByColumn)
                {
                    if (globalMaxOrder < maxO)
                    {
                        globalMaxOrder = maxO;
                    }
                }
                //check magnitude of global max order
                int sortOrderMag = 6;
                // The width is the digit count of the largest order across all positions, from 1
                // to 5. Example: a largest order of 150 gives 3.
                if (globalMaxOrder > 9999)
                {
                    sortOrderMag = 5;
                }
                else if (globalMaxOrder > 999)
                {
                    sortOrderMag = 4;
                }
                else if (globalMaxOrder > 99)
                {
                    sortOrderMag = 3;
                }
                else if (globalMaxOrder > 9)
                {
                    sortOrderMag = 2;
                }
                else
                {
                    sortOrderMag = 1;
                }

                //-------------------------------------------
                // now build the new output header columns
                //-------------------------------------------
                List<string> topRow = new List<string>();
                // topRow lists the distinct rebuilt headers, which become the output columns.
                // colRows holds the merged type code of each, and mapToBeBuilt gives each source
                // column its output column.
                List<int> colRows = new List<int>();
                int[] mapToBeBuilt = new int[iC];

                //combine labels and sort orders into sets
                SortedList<string, List<int>> sortedColumns = new SortedList<string, List<int>>();
                // For each source column this builds its output header, with numbered suffixes
                // stripped and parts rejoined with '/', and its composite key, one fixed-width
                // order per position. Example with width 1: Sales-2/East, with bare Sales seen
                // earlier, gives header Sales/East and key 20.
                for (int i = 0; i < iC; i++)
                {
                    string hrd = curHdr[i] ?? String.Empty;
                    string[] labelSet;
                    if (hrd.Contains('/'))
                    {
                        labelSet = hrd.Split('/');
                    }
                    else
                    {
                        labelSet = new string[] { hrd };
                    }
                    //build output label and sort order
                    StringBuilder output = new StringBuilder();
                    StringBuilder outputSort = new StringBuilder();
                    for (int iC2 = 0; iC2 < iColumnSetCount; iC2++)
                    {
                        if (labelSet.Length > iC2)
                        {
                            //get sort order
                            if (sortArray[i, iC2] == 0)
                            {
                                // Order 0 keeps the part whole. This includes a part such as Q-0,
                                // whose parsed order is 0, so it keeps its suffix in the header.
                                if (output.Length > 0)
                                {
                                    output.Append('/');
                                }
                                output.Append(labelSet[iC2]);
                            }
                            else
                            {
                                string currLabel = labelSet[iC2];
                                // Reached only for a part with a nonzero order, which was parsed
                                // from text after a '-', so LastIndexOf finds one.
                                currLabel = currLabel.Substring(0, currLabel.LastIndexOf('-'));
                                if (output.Length > 0)
                                {
                                    output.Append('/');
                                }
                                output.Append(currLabel);

                            }
                            // Each position's order is written at a fixed width, sortOrderMag
                            // characters, padded in front with raldaDex.g[581]. Positions a header
                            // lacks get a full-width run of padding. This keeps the composite keys
                            // equal in length, so the string order follows the numeric order. For
                            // example, a max of 12 gives width 2, so order 3 becomes two
                            // characters, not one.
                            char[] soAry = sortArray[i, iC2].ToString().ToCharArray();
                            int reqZeroes = sortOrderMag - soAry.Length;
                            if (reqZeroes > 0)
                            {
                                for (int iZ = 0; iZ < reqZeroes; iZ++)
                                {
                                    outputSort.Append(raldaDex.g[581]);
                                }
                            }
                            outputSort.Append(soAry);
                        }
                        else
                        {
                            //pad zero
                            for (int iZ = 0; iZ < sortOrderMag; iZ++)
                            {
                                outputSort.Append(raldaDex.g[581]);
                            }
                        }
                    }
                    // Columns whose rebuilt headers match share one output column. If their type
                    // codes differ, a 0 code takes the other code, and two different nonzero codes
                    // make the merged column text (1). Example: number (2) met by date (3) becomes
                    // 1, while 0 met by 2 becomes 2.
                    if (topRow.Contains(output.ToString()))
                    {
                        int len = topRow.Count;
                        for (int i1 = 0; i1 < len; i1++)
                        {
                            if (topRow[i1] == output.ToString())
                            {
                                mapToBeBuilt[i] = i1;
                                if (curFC[i] != colRows[i1])
                                {
                                    if (colRows[i1] == 0)
                                    {
                                        colRows[i1] = curFC[i];
                                    }
                                    else if (curFC[i] > 0)
                                    {
                                        colRows[i1] = 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A new output column starts with the type code of the first source column
                        // that maps to it.
                        topRow.Add(output.ToString());
                        mapToBeBuilt[i] = topRow.Count - 1;
                        colRows.Add(curFC[i]);
                    }

                    // Columns with equal composite keys form one group, and SortedList keeps the
                    // groups in key order.
                    if (sortedColumns.ContainsKey(outputSort.ToString()))
                    {
                        sortedColumns[outputSort.ToString()].Add(i);
                    }
                    else
                    {
                        sortedColumns.Add(outputSort.ToString(), new List<int> { i });
                    }
                }

                //-------------------------------
                // build final output
                //-------------------------------
                {
                    //build table in the following three step procedure
                    //-----------------------------------------------
                    //build a remap column that maps to the new table
                    //-----------------------------------------------
                    Dictionary<int, int> remapColumn = new Dictionary<int, int>();
                    // aLC is a group's rank in key order, 0 for the lowest key. remapColumn sends
                    // each source column to its rank, which is its row offset within each block of
                    // stacked rows.
                    int aLC = 0;
                    List<int> newUniqueColumns = new List<int>();
                    // Output columns fed by the lowest group and by no later group end up in
                    // newUniqueColumns, and these are repeated into every stacked row. For Name,
                    // Sales, Sales-2 the first group holds Name and Sales and the second holds
                    // Sales-2, which maps to Sales, so only Name remains.
                    foreach (string key in sortedColumns.Keys)
                    {
                        foreach (int cl in sortedColumns[key])
                        {
                            remapColumn[cl] = aLC;
                            if (aLC == 0)
                            {
                                newUniqueColumns.Add(mapToBeBuilt[cl]);
                            }
                            else
                            {
                                if (newUniqueColumns.Contains(mapToBeBuilt[cl]))
                                {
                                    newUniqueColumns.Remove(mapToBeBuilt[cl]);
                                }
                            }

                        }
                        aLC = aLC + 1;
                    }

                    //-----------------------------------------------
                    // build final table
                    // with missing column cells repeated as needed
                    //-----------------------------------------------
                    aeTable outputTable = new aeTable(this);
                    // nR is the source row count read in the fill loop. Each source row expands
                    // into nR2 rows, one per group, so every new column holds nR times nR2 cells,
                    // named nC here. Example: 2 rows and 2 groups give 4 cells, and row 1 of rank
                    // 1 lands at index 3.
                    int nR = thisTable.Aekjgx;
                    int nR2 = sortedColumns.Count;
                    int nC = nR * nR2;
                    int nC2 = topRow.Count;

                    // Each output column is created empty with its merged type; a code other than
                    // 1, 2 or 3 sends only the header to AeXzKW.
                    for (int i = 0; i < nC2; i++)
                    {
                        int type = colRows[i];
                        if (type == 1)
                        {
                            string[] d = new string[nC];
                            outputTable.addColumn(d, topRow[i]);
                        }
                        else if (type == 2)
                        {
                            double?[] d = new double?[nC];
                            outputTable.addColumn(d, topRow[i]);
                        }
                        else if (type == 3)
                        {
                            DateTime?[] d = new DateTime?[nC];
                            outputTable.addColumn(d, topRow[i]);
                        }
                        else
                        {
                            outputTable.AeXzKW(topRow[i]);
                        }
                    }

                    //initialize cells with columns from the original table
                    for (int i = 0; i < iC; i++)
                    {
                        // Source columns whose type differs from their output column are passed to
                        // thisTable.AeX9xvk with the data returned by AeJ9bGJ, Aej4qqy or Ae2jbgq
                        // for codes 1, 2 and 3. The fill below reads each source column through
                        // the array of the merged type, so this step must come first. It acts on
                        // thisTable itself, the table still stored under the current key.
                        int toHere = mapToBeBuilt[i];
                        int checkType = colRows[toHere];
                        if (checkType != curFC[i])
                        {
                            if (checkType == 1)
                            {
                                thisTable.AeX9xvk(i, thisTable.AeJ9bGJ(i));
                            }
                            else if (checkType == 2)
                            {
                                thisTable.AeX9xvk(i, thisTable.Aej4qqy(i));
                            }
                            else if (checkType == 3)
                            {
                                thisTable.AeX9xvk(i, thisTable.Ae2jbgq(i));
                            }
                        }
                    }

                    //third step now fill in missing cells
                    for (int i = 0; i < nR; i++)
                    {
                        // Collects the group ranks that received a non-empty cell from this source
                        // row.
                        List<int> matched = new List<int>();
                        for (int i2 = 0; i2 < iC; i2++)
                        {
                            int toHere = mapToBeBuilt[i2];
                            int checkType = colRows[toHere];
                            // Null strings and values without HasValue are skipped, so a group
                            // with no data in this row leaves its stacked row blank.
                            if (checkType == 1)
                            {
                                string[] currColumn = thisTable.Aexb7vX[i2];
                                if (currColumn[i] != null)
                                {
                                    string[] nCol = outputTable.Aexb7vX[toHere];
                                    int tm = remapColumn[i2];
                                    if (!matched.Contains(tm))
                                    {
                                        matched.Add(tm);
                                    }
                                    // Cell of source row i for rank tm; when two source columns
                                    // share both output column and rank, the later one overwrites
                                    // the earlier.
                                    nCol[i * nR2 + tm] = currColumn[i];
                                }
                            }
                            else if (checkType == 2)
                            {
                                double?[] currColumn = thisTable.Ae1jY7gY[i2];
                                if (currColumn[i].HasValue)
                                {
                                    double?[] nCol = outputTable.Ae1jY7gY[toHere];
                                    int tm = remapColumn[i2];
                                    if (!matched.Contains(tm))
                                    {
                                        matched.Add(tm);
                                    }
                                    nCol[i * nR2 + tm] = currColumn[i];
                                }
                            }
                            else if (checkType == 3)
                            {
                                DateTime?[] currColumn = thisTable.AeXbXx[i2];
                                if (currColumn[i].HasValue)
                                {
                                    DateTime?[] nCol = outputTable.AeXbXx[toHere];
                                    int tm = remapColumn[i2];
                                    if (!matched.Contains(tm))
                                    {
                                        matched.Add(tm);
                                    }
                                    nCol[i * nR2 + tm] = currColumn[i];
                                }
                            }
                        }
                        // Unique columns are copied only when the row filled more than one group;
                        // with one filled group nothing is copied here.
                        if (matched.Count > 1)
                        {
                            foreach (int unmatchedColumn in newUniqueColumns)
                            {
                                // Finds the first source column mapped to this output column,
                                // whose row-i value is then written into each filled rank, so Name
                                // repeats beside every Sales value.
                                int unColIdx = 0;
                                for (int un = 0; un < mapToBeBuilt.Length; un++)
                                {
                                    if (mapToBeBuilt[un] == unmatchedColumn)
                                    {
                                        unColIdx = un;
                                        break;
                                    }
                                }
                                // The merged type selects which typed arrays are read and written,
                                // matching the conversion done before the fill.
                                int checkType = colRows[unmatchedColumn];
                                if (checkType == 1)
                                {
                                    string[] currColumn = thisTable.Aexb7vX[unColIdx];
                                    string[] nCol = outputTable.Aexb7vX[unmatchedColumn];
                                    foreach (int newIndex in matched)
                                    {
                                        nCol[i * nR2 + newIndex] = currColumn[i];
                                    }
                                }
                                else if (checkType == 2)
                                {
                                    double?[] currColumn = thisTable.Ae1jY7gY[unColIdx];
                                    double?[] nCol = outputTable.Ae1jY7gY[unmatchedColumn];
                                    foreach (int newIndex in matched)
                                    {
                                        nCol[i * nR2 + newIndex] = currColumn[i];
                                    }
                                }
                                else if (checkType == 3)
                                {
                                    DateTime?[] currColumn = thisTable.AeXbXx[unColIdx];
                                    DateTime?[] nCol = outputTable.AeXbXx[unmatchedColumn];
                                    foreach (int newIndex in matched)
                                    {
                                        nCol[i * nR2 + newIndex] = currColumn[i];
                                    }
                                }
                            }
                        }
                    }

                    //remove empty columns
                    aeTable newOutputTable = outputTable.Ae3gGb(true, false);

                    //replace original table
                    dicTable["ᴁ Current Table"] = newOutputTable;
                }
                #endregion
            }

            // Reached by every branch, and also when no option key matched and the stored table
            // was not touched.
            return null;
        }
    }
}
