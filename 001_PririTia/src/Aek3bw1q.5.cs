/*
 * Applies one column-level operation to the table stored under "ᴁ Current Table" in Ae9kjWb. The
 * operation is picked by the first of several aeCore.g keys found in AeJwJ6z: pick listed columns,
 * reorder a block of columns by header text, number or date, fold suffixed headers into grouped
 * rows, remove columns, insert a filled column, or rename and then select columns. Most branches
 * copy columns one by one into a fresh aeTable and store it back under the same key, so the next
 * call starts from the result. The rename step and the type conversions in the folding branch
 * change the current table in place instead. The result is null on success, aeCore.g[47] when cts
 * is cancelled at any checkpoint, and aeCore.g[571] followed by a column name when a required
 * column is missing.
 */
using System;
using System.Numerics;
using System.Text.Json;
using System.Threading.Tasks;
using System.Text;
using System.Net.Http;
using MimeKit;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Syncfusion.Blazor;
using System.Threading;
using System.Windows.Forms;
using ExcelDna.Integration;
using System.Text.Json.Serialization;
using System.Windows.Media.Media3D;
using System.Globalization;

namespace PririTia
{
    public partial class Aek3bw1q : INotifyPropertyChanged
    {
        /// <summary>
        /// Works only through shared state: it reads and replaces Ae9kjWb["ᴁ Current Table"] and
        /// reads options from AeJwJ6z, mostly through Aeq3vb2x, AeQ1qQW, AexyyQ and Aeqybb. The
        /// branches are checked in a fixed order and at most one runs per call. isPreview gates the
        /// remove and insert branches and the missing-column failure of the first branch. A null
        /// result means the call finished, even when no branch matched and nothing changed.
        /// </summary>
        private async Task<string> Ae8jw1yX(string p, bool isPreview, CancellationTokenSource cts)
        {
            // Checked before anything else, so a call made after cancellation creates no table and
            // changes nothing.
            if (cts.IsCancellationRequested)
            {
                return aeCore.g[47];
            }

            // Creating an empty aeTable on first use means every later branch can read headers,
            // types and row count without a null check.
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table"))
            {
                Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
            }

            // This is the live object held in Ae9kjWb. Any in-place change to it, such as the
            // rename or the type conversion further down, is visible to later calls even if this
            // call returns early.
            aeTable currentTable = Ae9kjWb["ᴁ Current Table"];

            // Builds a table made only of the columns named in the aeCore.g[570] list, in list
            // order. Columns not listed are dropped. A listed name that appears twice yields two
            // copies.
            if (AeJwJ6z.ContainsKey(aeCore.g[569]))
            {
                aeTable newTable = new aeTable(this);

                // Every branch assumes these dictionaries are keyed 0 to Count-1 with one entry
                // per column. They are indexed directly by position, so a gap would throw
                // KeyNotFoundException.
                Dictionary<int, string> headers = currentTable.Aej0v9y5g;
                Dictionary<int, int> columnTypes = currentTable.AeXx7zb;

                // The count is taken once. The loops below read only currentTable, which this
                // branch does not change, so the count stays valid.
                int columnCount = currentTable.Aej0v9y5g.Count;

                // Add New Columns
                List<string> newColumns = Aeq3vb2x(aeCore.g[570]);
                // The missing-column failure is possible only in preview. Outside preview an
                // unknown name always becomes an empty column.
                bool failOnMissing = false;
                if (isPreview) // if preview
                {
                    failOnMissing = AeQ1qQW(aeCore.g[582]);
                }

                // The outer loop follows the requested list, so the order of newTable's columns is
                // the order of the names, not their order in currentTable.
                foreach (string columnName in newColumns)
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[47];
                    }

                    bool found = false;
                    // The scan does not stop at the first match. When two source columns share a
                    // header, both are copied under that name, one after the other.
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (headers[i] == columnName)
                        {
                            found = true;
                            // This dispatch on the type code repeats throughout the method: 3
                            // copies the date array, 2 the numeric array, 1 the text array, and
                            // any other code adds a column through AeXzKW with the header only.
                            if (columnTypes[i] == 3) // Date/time values
                            {
                                newTable.addColumn(currentTable.Ae1xQkv(i), columnName);
                            }
                            else if (columnTypes[i] == 2) // Numeric values
                            {
                                newTable.addColumn(currentTable.Ae6j0k0w0k(i), columnName);
                            }
                            else if (columnTypes[i] == 1) // Text only
                            {
                                newTable.addColumn(currentTable.Ae6xqvZ(i), columnName);
                            }
                            else // Error
                            {
                                newTable.AeXzKW(columnName);
                            }
                        }
                    }
                    // found is set only by an exact, case-sensitive header match. For example,
                    // "Total" does not match "total".
                    if (!found)
                    {
                        // Add new column
                        if (failOnMissing)
                        {
                            // Returning here skips the store below, so the current table stays
                            // exactly as it was and the caller gets the error text with the
                            // missing name appended.
                            return aeCore.g[571] + columnName;
                        }
                        newTable.AeXzKW(columnName);
                    }
                }
                // Replacing the dictionary entry, not editing currentTable, is what discards the
                // unlisted columns.
                Ae9kjWb["ᴁ Current Table"] = newTable;
            }
            else if (AeJwJ6z.ContainsKey(aeCore.g[574]))
            {
                // Sort columns
                int columnCount = currentTable.Aej0v9y5g.Count;
                Dictionary<int, string> headers = currentTable.Aej0v9y5g;
                Dictionary<int, int> columnTypes = currentTable.AeXx7zb;
                // sortColumns holds the positions whose columns get reordered. Every other
                // position keeps its column in place.
                List<int> sortColumns = new List<int>();

                // Each reference is turned into a zero-based index by aeCore.AeJgX2v. Only the
                // upper bound is checked, so a reference whose index reaches columnCount is
                // silently skipped.
                List<string> sortColumnRefs = Aeq3vb2x(aeCore.g[575]);
                foreach (string columnRef in sortColumnRefs)
                {
                    // "ZZZ" is a marker, not a column reference, so it is kept out of the index
                    // conversion and handled as a whole below.
                    if (columnRef != "ZZZ")
                    {
                        int columnIndex = aeCore.AeJgX2v(columnRef);
                        if (columnIndex < columnCount)
                        {
                            sortColumns.Add(columnIndex);
                        }
                    }
                }

                // With the marker present, the block runs from the smallest listed index to the
                // last column. For example, with 6 columns and refs giving indexes 3 and 1 plus
                // "ZZZ", the list becomes [1,3] after sorting and is then replaced by [1,2,3,4,5].
                // With no valid index the marker has no effect.
                if (sortColumnRefs.Contains("ZZZ"))
                {
                    // Add remaining columns right to the sort columns
                    if (sortColumns.Count > 0)
                    {
                        sortColumns.Sort();

                        int firstIndex = sortColumns[0];
                        if (firstIndex < columnCount)
                        {
                            sortColumns.Clear();
                            for (int i = firstIndex; i < columnCount; i++)
                            {
                                sortColumns.Add(i);
                            }
                        }
                    }
                }

                // Text ordering: header values are the sort keys. Columns with equal headers are
                // grouped under one key, and their indexes are kept in the order they appear in
                // sortColumns.
                if (AeJwJ6z.ContainsKey(aeCore.g[576]))
                {
                    bool descending = AeQ1qQW(aeCore.g[577]);

                    // sortedTexts receives each distinct header only once, so the later walk
                    // consumes the keys one by one and drains each key's index list before moving
                    // on.
                    Dictionary<string, List<int>> indexesByText = new Dictionary<string, List<int>>();
                    List<string> sortedTexts = new List<string>();

                    List<int> indexes;

                    foreach (int columnIndex in sortColumns)
                    {
                        // A header seen before adds its column to the existing list. A new header
                        // starts a list and adds one key to sortedTexts.
                        if (indexesByText.TryGetValue(headers[columnIndex], out indexes))
                        {
                            indexes.Add(columnIndex);
                            indexesByText[headers[columnIndex]] = indexes;
                        }
                        else
                        {
                            sortedTexts.Add(headers[columnIndex]);
                            indexesByText.Add(headers[columnIndex], new List<int>() { columnIndex });
                        }
                    }
                    // List<string>.Sort without a comparer uses the default culture-sensitive
                    // string comparison, so the order can differ between cultures and is not plain
                    // ordinal order.
                    sortedTexts.Sort();
                    // Only the key order is reversed. Columns sharing one header keep their
                    // original relative order even in descending mode.
                    if (descending)
                    {
                        sortedTexts.Reverse();
                    }

                    aeTable sortedTable = new aeTable(this);

                    // The index enumerator is primed with the first key's list. It starts as an
                    // empty list so the MoveNext below simply fails when there are no keys.
                    IEnumerator textEnumerator = sortedTexts.GetEnumerator();
                    IEnumerator indexEnumerator = new List<int>().GetEnumerator();
                    if (textEnumerator.MoveNext())
                    {
                        string firstText = (string)textEnumerator.Current;
                        indexEnumerator = indexesByText[firstText].GetEnumerator();
                    }

                    // Positions are rebuilt left to right. A position in sortColumns is filled
                    // with the next column in key order, so the block keeps its place while its
                    // contents are permuted. For example, positions 1,2,3 with headers "b","a","c"
                    // receive columns 2,1,3.
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[47];
                        }

                        // Columns outside the block are copied at their own position with their
                        // own header and type.
                        if (!sortColumns.Contains(i))
                        {
                            // Add other unsorted columns
                            if (columnTypes[i] == 1) // Text only
                            {
                                sortedTable.addColumn(currentTable.Ae6xqvZ(i), headers[i]);
                            }
                            else if (columnTypes[i] == 2) // Numeric values
                            {
                                sortedTable.addColumn(currentTable.Ae6j0k0w0k(i), headers[i]);
                            }
                            else if (columnTypes[i] == 3) // Date/time values
                            {
                                sortedTable.addColumn(currentTable.Ae1xQkv(i), headers[i]);
                            }
                            else // Error
                            {
                                sortedTable.AeXzKW(headers[i]);
                            }
                        }
                        else
                        {
                            // sourceIndex starts at i, so if both enumerators are exhausted the
                            // column already at this position is copied unchanged.
                            int sourceIndex = i;
                            if (indexEnumerator.MoveNext())
                            {
                                // Add sorted columns for same value
                                sourceIndex = (int)indexEnumerator.Current;
                            }
                            else
                            {
                                // Move to next string value
                                if (textEnumerator.MoveNext())
                                {
                                    string nextText = (string)textEnumerator.Current;
                                    indexEnumerator = indexesByText[nextText].GetEnumerator();
                                    if (indexEnumerator.MoveNext())
                                    {
                                        sourceIndex = (int)indexEnumerator.Current;
                                    }
                                }
                            }
                            if (columnTypes[sourceIndex] == 1) // Text only
                            {
                                sortedTable.addColumn(currentTable.Ae6xqvZ(sourceIndex), headers[sourceIndex]);
                            }
                            else if (columnTypes[sourceIndex] == 2) // Numeric values
                            {
                                sortedTable.addColumn(currentTable.Ae6j0k0w0k(sourceIndex), headers[sourceIndex]);
                            }
                            else if (columnTypes[sourceIndex] == 3) // Date/time values
                            {
                                sortedTable.addColumn(currentTable.Ae1xQkv(sourceIndex), headers[sourceIndex]);
                            }
                            else // Error
                            {
                                sortedTable.AeXzKW(headers[sourceIndex]);
                            }
                        }
                    }
                    // The reordered copy replaces the current table. The source table object is no
                    // longer referenced from Ae9kjWb.
                    Ae9kjWb["ᴁ Current Table"] = sortedTable;
                }
                else if (AeJwJ6z.ContainsKey(aeCore.g[578]))
                {
                    // Numeric ordering follows the same pattern as the text case, but the headers
                    // are parsed as doubles and equal numeric values share one key.
                    bool descending = AeQ1qQW(aeCore.g[577]);

                    Dictionary<double, List<int>> indexesByNumber = new Dictionary<double, List<int>>();
                    List<double> sortedNumbers = new List<double>();

                    List<int> indexes;

                    foreach (int columnIndex in sortColumns)
                    {
                        string headerText = headers[columnIndex];
                        // A header that does not parse becomes double.MinValue, so such columns
                        // sort before every number. Parsing uses the current culture.
                        double number = double.MinValue;
                        // double.TryParse writes 0 to number when it fails, so the reset is what
                        // keeps unparsable headers apart from a real "0" header.
                        if (!double.TryParse(headerText, out number))
                        {
                            number = double.MinValue;
                        }

                        if (indexesByNumber.TryGetValue(number, out indexes))
                        {
                            indexes.Add(columnIndex);
                            indexesByNumber[number] = indexes;
                        }
                        else
                        {
                            sortedNumbers.Add(number);
                            indexesByNumber.Add(number, new List<int>() { columnIndex });
                        }
                    }
                    // double sorting is numeric, so "10" follows "9". In descending mode the
                    // reverse moves the double.MinValue group of unparsable headers to the end.
                    sortedNumbers.Sort();
                    if (descending)
                    {
                        sortedNumbers.Reverse();
                    }

                    aeTable sortedTable = new aeTable(this);

                    // The enumerator handling and the position walk below are the same as in the
                    // text case, with doubles as keys.
                    IEnumerator numberEnumerator = sortedNumbers.GetEnumerator();
                    IEnumerator indexEnumerator = new List<int>().GetEnumerator();
                    if (numberEnumerator.MoveNext())
                    {
                        double firstNumber = (double)numberEnumerator.Current;
                        indexEnumerator = indexesByNumber[firstNumber].GetEnumerator();
                    }

                    // Cancellation is checked once per position. An early return leaves the
                    // current table untouched because sortedTable is stored only after the loop.
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[47];
                        }

                        if (!sortColumns.Contains(i))
                        {
                            // Add other unsorted columns
                            if (columnTypes[i] == 1) // Text only
                            {
                                sortedTable.addColumn(currentTable.Ae6xqvZ(i), headers[i]);
                            }
                            else if (columnTypes[i] == 2) // Numeric values
                            {
                                sortedTable.addColumn(currentTable.Ae6j0k0w0k(i), headers[i]);
                            }
                            else if (columnTypes[i] == 3) // Date/time values
                            {
                                sortedTable.addColumn(currentTable.Ae1xQkv(i), headers[i]);
                            }
                            else // Error
                            {
                                sortedTable.AeXzKW(headers[i]);
                            }
                        }
                        else
                        {
                            int sourceIndex = i;
                            if (indexEnumerator.MoveNext())
                            {
                                // Add sorted columns for same value
                                sourceIndex = (int)indexEnumerator.Current;
                            }
                            else
                            {
                                // Move to next double value
                                if (numberEnumerator.MoveNext())
                                {
                                    double nextNumber = (double)numberEnumerator.Current;
                                    indexEnumerator = indexesByNumber[nextNumber].GetEnumerator();
                                    if (indexEnumerator.MoveNext())
                                    {
                                        sourceIndex = (int)indexEnumerator.Current;
                                    }
                                }
                            }
                            if (columnTypes[sourceIndex] == 1) // Text only
                            {
                                sortedTable.addColumn(currentTable.Ae6xqvZ(sourceIndex), headers[sourceIndex]);
                            }
                            else if (columnTypes[sourceIndex] == 2) // Numeric values
                            {
                                sortedTable.addColumn(currentTable.Ae6j0k0w0k(sourceIndex), headers[sourceIndex]);
                            }
                            else if (columnTypes[sourceIndex] == 3) // Date/time values
                            {
                                sortedTable.addColumn(currentTable.Ae1xQkv(sourceIndex), headers[sourceIndex]);
                            }
                            else // Error
                            {
                                sortedTable.AeXzKW(headers[sourceIndex]);
                            }
                        }
                    }
                    // The numerically reordered copy replaces the current table.
                    Ae9kjWb["ᴁ Current Table"] = sortedTable;
                }
                else if (AeJwJ6z.ContainsKey(aeCore.g[579]))
                {
                    // Date ordering: headers are parsed with DateTime.TryParse and equal
                    // timestamps share one key.
                    bool descending = AeQ1qQW(aeCore.g[577]);

                    Dictionary<DateTime, List<int>> indexesByDate = new Dictionary<DateTime, List<int>>();
                    List<DateTime> sortedDates = new List<DateTime>();

                    List<int> indexes;

                    foreach (int columnIndex in sortColumns)
                    {
                        string headerText = headers[columnIndex];
                        DateTime date = DateTime.MinValue;
                        // On failure TryParse writes default(DateTime), which is
                        // DateTime.MinValue. Unparsable headers therefore sort first ascending and
                        // last descending. Parsing follows the current culture.
                        DateTime.TryParse(headerText, out date);

                        if (indexesByDate.TryGetValue(date, out indexes))
                        {
                            indexes.Add(columnIndex);
                            indexesByDate[date] = indexes;
                        }
                        else
                        {
                            sortedDates.Add(date);
                            indexesByDate.Add(date, new List<int>() { columnIndex });
                        }
                    }
                    // DateTime compares by ticks, so the order is chronological regardless of how
                    // the header text was written.
                    sortedDates.Sort();
                    if (descending)
                    {
                        sortedDates.Reverse();
                    }

                    aeTable sortedTable = new aeTable(this);

                    // The walk below mirrors the text and numeric cases. If none of the three sort
                    // keys is present, the branch ends without changing the table.
                    IEnumerator dateEnumerator = sortedDates.GetEnumerator();
                    IEnumerator indexEnumerator = new List<int>().GetEnumerator();
                    if (dateEnumerator.MoveNext())
                    {
                        DateTime firstDate = (DateTime)dateEnumerator.Current;
                        indexEnumerator = indexesByDate[firstDate].GetEnumerator();
                    }

                    for (int i = 0; i < columnCount; i++)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[47];
                        }

                        if (!sortColumns.Contains(i))
                        {
                            // Add other unsorted columns
                            if (columnTypes[i] == 1) // Text only
                            {
                                sortedTable.addColumn(currentTable.Ae6xqvZ(i), headers[i]);
                            }
                            else if (columnTypes[i] == 2) // Numeric values
                            {
                                sortedTable.addColumn(currentTable.Ae6j0k0w0k(i), headers[i]);
                            }
                            else if (columnTypes[i] == 3) // Date/time values
                            {
                                sortedTable.addColumn(currentTable.Ae1xQkv(i), headers[i]);
                            }
                            else // Error
                            {
                                sortedTable.AeXzKW(headers[i]);
                            }
                        }
                        else
                        {
                            // Same fallback as before: with no key left, the column at position i
                            // stays where it is.
                            int sourceIndex = i;
                            if (indexEnumerator.MoveNext())
                            {
                                // Add sorted columns for same value
                                sourceIndex = (int)indexEnumerator.Current;
                            }
                            else
                            {
                                // Move to next DateTime
                                if (dateEnumerator.MoveNext())
                                {
                                    DateTime nextDate = (DateTime)dateEnumerator.Current;
                                    indexEnumerator = indexesByDate[nextDate].GetEnumerator();
                                    if (indexEnumerator.MoveNext())
                                    {
                                        sourceIndex = (int)indexEnumerator.Current;
                                    }
                                }
                            }
                            if (columnTypes[sourceIndex] == 1) // Text only
                            {
                                sortedTable.addColumn(currentTable.Ae6xqvZ(sourceIndex), headers[sourceIndex]);
                            }
                            else if (columnTypes[sourceIndex] == 2) // Numeric values
                            {
                                sortedTable.addColumn(currentTable.Ae6j0k0w0k(sourceIndex), headers[sourceIndex]);
                            }
                            else if (columnTypes[sourceIndex] == 3) // Date/time values
                            {
                                sortedTable.addColumn(currentTable.Ae1xQkv(sourceIndex), headers[sourceIndex]);
                            }
                            else // Error
                            {
                                sortedTable.AeXzKW(headers[sourceIndex]);
                            }
                        }
                    }
                    // The chronologically reordered copy replaces the current table.
                    Ae9kjWb["ᴁ Current Table"] = sortedTable;
                }
            }
            else if (AeJwJ6z.ContainsKey(aeCore.g[580]))
            {
                // Folds columns whose headers differ only by a numeric "-n" suffix into one
                // column, spreading each source row over one output row per distinct suffix
                // pattern. Example: headers "Id","Q","Q-2","Q-3" give output columns "Id" and "Q"
                // with three rows per source row. Q's values go to rows 3r, 3r+1 and 3r+2, and Id
                // is repeated into each of them.
                Dictionary<int, string> headers = currentTable.Aej0v9y5g;
                Dictionary<int, int> columnTypes = currentTable.AeXx7zb;

                int columnCount = currentTable.Aej0v9y5g.Count;
                // maxParts is the largest number of '/'-separated parts in any header, at least 1.
                // It sizes the per-part arrays, so a part position j in one header lines up with
                // position j in every other header.
                int maxParts = 0;
                for (int i = 0; i < columnCount; i++)
                {
                    string header = headers[i] ?? string.Empty;
                    int partCount = 1;
                    if (header.Contains(char.ToString('/')))
                    {
                        // Split keeps empty pieces, so "a//b" counts as 3 parts and "a/" counts as
                        // 2.
                        partCount = header.Split('/').Length;
                    }
                    if (partCount > maxParts)
                    {
                        maxParts = partCount;
                    }
                }

                // suffixNumbers[i, j] holds the suffix found in part j of column i, with 0 meaning
                // none. maxSuffix[j] tracks the largest suffix per part position, and baseNames[j]
                // the bare names seen there so far.
                int[,] suffixNumbers = new int[columnCount, maxParts];
                int[] maxSuffix = new int[maxParts];
                List<string>[] baseNames = new List<string>[maxParts];
                for (int i = 0; i < maxParts; i++)
                {
                    baseNames[i] = new List<string>();
                }

                // Headers are scanned left to right, and this order matters: a suffix is
                // recognised only when its bare base name already appeared at the same part
                // position in an earlier column.
                for (int i = 0; i < columnCount; i++)
                {
                    string header = headers[i] ?? string.Empty;
                    string[] parts;
                    if (header.Contains(char.ToString('/')))
                    {
                        parts = header.Split('/');
                    }
                    else
                    {
                        parts = new string[] { header };
                    }

                    for (int j = 0; j < parts.Length; j++)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[47];
                        }

                        string part = parts[j];
                        // The number is taken from after the last '-', so "A-B-3" has base "A-B"
                        // and suffix 3. Text after the dash that is not an int, such as "Q-x" or
                        // "Q-", means no suffix.
                        if (part.Contains(char.ToString('-')))
                        {
                            string suffixText = part.Substring(part.LastIndexOf('-') + 1);
                            int suffix = 0;
                            if (int.TryParse(suffixText, out suffix))
                            {
                                string baseName = part.Substring(0, part.LastIndexOf('-'));
                                // Example: after "Q" has been seen, "Q-2" gives suffix 2 for this
                                // position. Had "Q-2" come first, it would itself become a base
                                // name with suffix 0.
                                if (baseNames[j].Contains(baseName))
                                {
                                    suffixNumbers[i, j] = suffix;
                                    if (suffix > maxSuffix[j])
                                    {
                                        maxSuffix[j] = suffix;
                                    }
                                }
                                else
                                {
                                    // A suffixed part whose base has not been seen is treated as a
                                    // plain name. The full text, dash included, is stored so later
                                    // parts can match only against it.
                                    suffixNumbers[i, j] = 0;
                                    if (!baseNames[j].Contains(part))
                                    {
                                        baseNames[j].Add(part);
                                    }
                                }
                            }
                            else
                            {
                                suffixNumbers[i, j] = 0;
                                if (!baseNames[j].Contains(part))
                                {
                                    baseNames[j].Add(part);
                                }
                            }
                        }
                        else
                        {
                            suffixNumbers[i, j] = 0;

                            if (!baseNames[j].Contains(part))
                            {
                                baseNames[j].Add(part);
                            }
                        }
                    }
                }

                // The starting value of 1 ensures at least one digit even when no suffix was
                // found.
                int largestSuffix = 1;
                foreach (int value in maxSuffix)
                {
                    if (largestSuffix < value)
                    {
                        largestSuffix = value;
                    }
                }

                // digits is the decimal width of the largest suffix: 1 for up to 9, 2 for up to
                // 99, 3 for up to 999, 4 for up to 9999, and 5 for anything larger. The initial 6
                // is always overwritten.
                int digits = 6;
                if (largestSuffix > 9999)
                {
                    digits = 5;
                }
                else if (largestSuffix > 999)
                {
                    digits = 4;
                }
                else if (largestSuffix > 99)
                {
                    digits = 3;
                }
                else if (largestSuffix > 9)
                {
                    digits = 2;
                }
                else
                {
                    digits = 1;
                }

                // groupNames holds one output column per distinct trimmed header. groupTypes holds
                // that column's merged type code, and groupOfColumn maps each source column to its
                // group index.
                List<string> groupNames = new List<string>();
                List<int> groupTypes = new List<int>();
                int[] groupOfColumn = new int[columnCount];

                // SortedList orders the suffix keys with the default string comparer. Because
                // every key has the same fixed width per part, the ordering is consistent across
                // columns, and each distinct key becomes one output slot in this order.
                SortedList<string, List<int>> columnsBySuffix = new SortedList<string, List<int>>();
                for (int i = 0; i < columnCount; i++)
                {
                    string header = headers[i] ?? string.Empty;
                    string[] parts;
                    if (header.Contains(char.ToString('/')))
                    {
                        parts = header.Split('/');
                    }
                    else
                    {
                        parts = new string[] { header };
                    }

                    // groupName rebuilds the header with suffixes removed. suffixKey concatenates
                    // one fixed-width field per part position, so headers differing only in their
                    // suffixes share a group but get different keys.
                    StringBuilder groupName = new StringBuilder();
                    StringBuilder suffixKey = new StringBuilder();

                    for (int j = 0; j < maxParts; j++)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[47];
                        }

                        if (parts.Length > j)
                        {
                            // A part without a recognised suffix goes into the group name
                            // unchanged, including any dash it contains.
                            if (suffixNumbers[i, j] == 0)
                            {
                                if (groupName.Length > 0)
                                {
                                    groupName.Append('/');
                                }
                                groupName.Append(parts[j]);
                            }
                            else
                            {
                                // Only the last "-n" is cut, matching the way the suffix was
                                // detected above.
                                string trimmed = parts[j];
                                trimmed = trimmed.Substring(0, trimmed.LastIndexOf('-'));
                                if (groupName.Length > 0)
                                {
                                    groupName.Append('/');
                                }
                                groupName.Append(trimmed);
                            }

                            // Each suffix is left-padded with aeCore.g[581] up to digits
                            // characters. With digits 2, for example, suffix 3 gets one padding
                            // unit before "3".
                            char[] suffixChars = suffixNumbers[i, j].ToString().ToCharArray();
                            int padding = digits - suffixChars.Length;
                            if (padding > 0)
                            {
                                for (int k = 0; k < padding; k++)
                                {
                                    suffixKey.Append(aeCore.g[581]);
                                }
                            }
                            suffixKey.Append(suffixChars);
                        }
                        else
                        {
                            // A header with fewer parts than maxParts is padded with a whole empty
                            // field per missing position, so its key has the same length as the
                            // others.
                            for (int k = 0; k < digits; k++)
                            {
                                suffixKey.Append(aeCore.g[581]);
                            }
                        }
                    }

                    // The first column to produce a group name fixes the group's index and initial
                    // type. Later columns only join the group and may change its type.
                    if (groupNames.Contains(groupName.ToString()))
                    {
                        int groupCount = groupNames.Count;
                        for (int j = 0; j < groupCount; j++)
                        {
                            if (groupNames[j] == groupName.ToString())
                            {
                                groupOfColumn[i] = j;
                                if (columnTypes[i] != groupTypes[j])
                                {
                                    // Merge rules: an untyped group (0) takes the column's type, a
                                    // clash between two real types falls back to text (1), and an
                                    // untyped column never changes a typed group.
                                    if (groupTypes[j] == 0)
                                    {
                                        // Overwrite
                                        groupTypes[j] = columnTypes[i];
                                    }
                                    else if (columnTypes[i] > 0)
                                    {
                                        // Set to text only
                                        groupTypes[j] = 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // New column group
                        groupNames.Add(groupName.ToString());
                        // The new group's index is its position in groupNames, and that position
                        // is also the order of the output columns.
                        groupOfColumn[i] = groupNames.Count - 1;
                        groupTypes.Add(columnTypes[i]);
                    }

                    // Columns with identical suffix keys share a bucket. They fill the same slot,
                    // each in its own group column.
                    if (columnsBySuffix.ContainsKey(suffixKey.ToString()))
                    {
                        columnsBySuffix[suffixKey.ToString()].Add(i);
                    }
                    else
                    {
                        columnsBySuffix.Add(suffixKey.ToString(), new List<int>() { i });
                    }
                }

                // The slot is the rank of the key in sorted order. sharedGroups collects the
                // groups whose columns all sit in the first slot, such as unsuffixed "Id" in the
                // example above.
                Dictionary<int, int> slotOfColumn = new Dictionary<int, int>();
                int slot = 0;
                List<int> sharedGroups = new List<int>();

                foreach (string key in columnsBySuffix.Keys)
                {
                    foreach (int columnIndex in columnsBySuffix[key])
                    {
                        slotOfColumn[columnIndex] = slot;
                        // Keys are visited in order, so every first-slot group is added before any
                        // later slot is seen. A group that also appears in a later slot is then
                        // taken out, which leaves only groups that exist in the first slot alone.
                        if (slot == 0)
                        {
                            sharedGroups.Add(groupOfColumn[columnIndex]);
                        }
                        else
                        {
                            if (sharedGroups.Contains(groupOfColumn[columnIndex]))
                            {
                                sharedGroups.Remove(groupOfColumn[columnIndex]);
                            }
                        }
                    }
                    slot++;
                }

                aeTable combinedTable = new aeTable(this);

                // Add new columns
                int rowCount = currentTable.Aekjgx;
                int slotCount = columnsBySuffix.Count;
                // Each source row expands into slotCount output rows. In the "Id/Q" example, 4
                // source rows and 3 slots give 12 rows per output column.
                int totalRows = rowCount * slotCount;
                int newColumnCount = groupNames.Count;
                // The output arrays start as all null. Only cells that receive a value below are
                // filled, and the rest stay empty.
                for (int i = 0; i < newColumnCount; i++)
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[47];
                    }

                    int groupType = groupTypes[i];
                    if (groupType == 1)
                    {
                        string[] textValues = new string[totalRows];
                        combinedTable.addColumn(textValues, groupNames[i]);
                    }
                    else if (groupType == 2)
                    {
                        double?[] numberValues = new double?[totalRows];
                        combinedTable.addColumn(numberValues, groupNames[i]);
                    }
                    else if (groupType == 3)
                    {
                        DateTime?[] dateValues = new DateTime?[totalRows];
                        combinedTable.addColumn(dateValues, groupNames[i]);
                    }
                    else
                    {
                        combinedTable.AeXzKW(groupNames[i]);
                    }
                }

                // Source columns are converted in place on currentTable, so the typed arrays the
                // fill loop reads match their group's type. This happens even if the call is later
                // cancelled, because currentTable is the stored object.
                for (int i = 0; i < columnCount; i++)
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[47];
                    }

                    int groupIndex = groupOfColumn[i];
                    int targetType = groupTypes[groupIndex];
                    // A column of type 0, or one whose group is type 0, is not converted and is
                    // skipped by the fill loop, since no branch there handles type 0.
                    if (targetType != columnTypes[i])
                    {
                        // Convert data type
                        if (targetType == 1)
                        {
                            currentTable.AeX9xvk(i, currentTable.AeJ9bGJ(i));
                        }
                        else if (targetType == 2)
                        {
                            currentTable.AeX9xvk(i, currentTable.Aej4qqy(i));
                        }
                        else if (targetType == 3)
                        {
                            currentTable.AeX9xvk(i, currentTable.Ae2jbgq(i));
                        }
                    }
                }

                for (int i = 0; i < rowCount; i++)
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[47];
                    }

                    // usedSlots records which of this row's slots received at least one non-null
                    // value.
                    List<int> usedSlots = new List<int>();

                    for (int j = 0; j < columnCount; j++)
                    {
                        int groupIndex = groupOfColumn[j];
                        int targetType = groupTypes[groupIndex];
                        if (targetType == 1)
                        {
                            string[] textValues = currentTable.Aexb7vX[j];
                            if (!(textValues[i] is null))
                            {
                                string[] targetTexts = combinedTable.Aexb7vX[groupIndex];

                                int columnSlot = slotOfColumn[j];
                                if (!usedSlots.Contains(columnSlot))
                                {
                                    usedSlots.Add(columnSlot);
                                }

                                // The target row is i * slotCount + slot. With 3 slots, source row
                                // 2 in slot 1 lands in output row 7.
                                targetTexts[i * slotCount + columnSlot] = textValues[i];
                            }
                        }
                        else if (targetType == 2)
                        {
                            double?[] numberValues = currentTable.Ae1jY7gY[j];
                            if (numberValues[i] != null)
                            {
                                double?[] targetNumbers = combinedTable.Ae1jY7gY[groupIndex];

                                int columnSlot = slotOfColumn[j];
                                if (!usedSlots.Contains(columnSlot))
                                {
                                    usedSlots.Add(columnSlot);
                                }

                                targetNumbers[i * slotCount + columnSlot] = numberValues[i];
                            }
                        }
                        else if (targetType == 3)
                        {
                            DateTime?[] dateValues = currentTable.AeXbXx[j];
                            if (dateValues[i] != null)
                            {
                                DateTime?[] targetDates = combinedTable.AeXbXx[groupIndex];

                                int columnSlot = slotOfColumn[j];
                                if (!usedSlots.Contains(columnSlot))
                                {
                                    usedSlots.Add(columnSlot);
                                }

                                targetDates[i * slotCount + columnSlot] = dateValues[i];
                            }
                        }
                    }

                    // Shared values are spread only when a row uses more than one slot. A row with
                    // values in a single slot keeps its shared values only where they were
                    // written.
                    if (usedSlots.Count > 1)
                    {
                        foreach (int sharedGroup in sharedGroups)
                        {
                            // The value comes from the first source column in the group, the one
                            // with the lowest index. Other columns of a shared group are not used
                            // for spreading.
                            int sourceColumn = 0;
                            for (int k = 0; k < groupOfColumn.Length; k++)
                            {
                                if (groupOfColumn[k] == sharedGroup)
                                {
                                    sourceColumn = k;
                                    break;
                                }
                            }
                            int sharedType = groupTypes[sharedGroup];
                            if (sharedType == 1) // string
                            {
                                string[] textValues = currentTable.Aexb7vX[sourceColumn];
                                string[] targetTexts = combinedTable.Aexb7vX[sharedGroup];
                                foreach (int usedSlot in usedSlots)
                                {
                                    targetTexts[i * slotCount + usedSlot] = textValues[i];
                                }
                            }
                            else if (sharedType == 2) // double
                            {
                                double?[] numberValues = currentTable.Ae1jY7gY[sourceColumn];
                                double?[] targetNumbers = combinedTable.Ae1jY7gY[sharedGroup];
                                foreach (int usedSlot in usedSlots)
                                {
                                    targetNumbers[i * slotCount + usedSlot] = numberValues[i];
                                }
                            }
                            else if (sharedType == 3) // DateTime
                            {
                                DateTime?[] dateValues = currentTable.AeXbXx[sourceColumn];
                                DateTime?[] targetDates = combinedTable.AeXbXx[sharedGroup];
                                foreach (int usedSlot in usedSlots)
                                {
                                    targetDates[i * slotCount + usedSlot] = dateValues[i];
                                }
                            }
                        }
                    }
                }
                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[47];
                }

                // The combined table passes through Ae3gGb(true, false) before being stored, and
                // that returned table becomes the current table.
                aeTable resultTable = combinedTable.Ae3gGb(true, false);

                Ae9kjWb["ᴁ Current Table"] = resultTable;
            }
            else if (AeJwJ6z.ContainsKey(aeCore.g[583]))
            {
                // Remove selected columns
                if (isPreview)
                {
                    // Removal happens only in preview. Otherwise the branch returns null with the
                    // table unchanged.
                    aeTable keptTable = new aeTable(this);

                    Dictionary<int, string> headers = currentTable.Aej0v9y5g;
                    Dictionary<int, int> columnTypes = currentTable.AeXx7zb;

                    // Names take precedence: the letter list is used only when the name list is
                    // empty. With both lists empty no column is copied, and the stored table ends
                    // up with no columns.
                    List<string> removeNames = Aeq3vb2x(aeCore.g[584]);
                    List<string> removeLetters = Aeq3vb2x(aeCore.g[585]);
                    if (removeNames.Count > 0)
                    {
                        for (int i = headers.Count, j = 0; j < i; j++)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                return aeCore.g[47];
                            }

                            // Every column whose header is in the list is dropped, so duplicated
                            // headers are all removed together.
                            if (!removeNames.Contains(headers[j]))
                            {
                                if (columnTypes[j] == 3) // Date/time values
                                {
                                    keptTable.addColumn(currentTable.Ae1xQkv(j), headers[j]);
                                }
                                else if (columnTypes[j] == 2) // Numeric values
                                {
                                    keptTable.addColumn(currentTable.Ae6j0k0w0k(j), headers[j]);
                                }
                                else if (columnTypes[j] == 1) // Text only
                                {
                                    keptTable.addColumn(currentTable.Ae6xqvZ(j), headers[j]);
                                }
                                else // Error
                                {
                                    keptTable.AeXzKW(headers[j]);
                                }
                            }
                        }
                    }
                    else if (removeLetters.Count > 0)
                    {
                        for (int i = headers.Count, j = 0; j < i; j++)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                return aeCore.g[47];
                            }

                            // Letters are produced from each position by aeCore.IndexToLetters and
                            // compared as text against the entries of the aeCore.g[585] list.
                            string columnLetter = aeCore.IndexToLetters(j);
                            if (!removeLetters.Contains(columnLetter))
                            {
                                if (columnTypes[j] == 3) // Date/time values
                                {
                                    keptTable.addColumn(currentTable.Ae1xQkv(j), headers[j]);
                                }
                                else if (columnTypes[j] == 2) // Numeric values
                                {
                                    keptTable.addColumn(currentTable.Ae6j0k0w0k(j), headers[j]);
                                }
                                else if (columnTypes[j] == 1) // Text only
                                {
                                    keptTable.addColumn(currentTable.Ae6xqvZ(j), headers[j]);
                                }
                                else // Error
                                {
                                    keptTable.AeXzKW(headers[j]);
                                }
                            }
                        }
                    }
                    // The kept columns keep their original order and headers.
                    Ae9kjWb["ᴁ Current Table"] = keptTable;
                }
            }
            else if (AeJwJ6z.ContainsKey(aeCore.g[586]))
            {
                // Insert a new column next to the chosen columns
                if (isPreview)
                {
                    // Insertion also happens only in preview. Each original column is copied, and
                    // a new column is added before or after every column that matches an anchor.
                    aeTable resultTable = new aeTable(this);

                    Dictionary<int, string> headers = currentTable.Aej0v9y5g;
                    Dictionary<int, int> columnTypes = currentTable.AeXx7zb;

                    int rowCount = currentTable.Aekjgx;

                    List<string> anchorNames = Aeq3vb2x(aeCore.g[587]);
                    List<string> anchorLetters = Aeq3vb2x(aeCore.g[588]);

                    // A header or fill value containing '!' is replaced by the awaited result of
                    // Aeqxbq. This await is the only suspension point in the method.
                    string newHeader = AexyyQ(aeCore.g[589]);
                    if (newHeader.Contains(char.ToString('!')))
                    {
                        newHeader = await Aeqxbq(newHeader, cts);
                    }

                    string fillValue = AexyyQ(aeCore.g[590]);
                    if (fillValue.Contains(char.ToString('!')))
                    {
                        fillValue = await Aeqxbq(fillValue, cts);
                    }

                    // An empty fill type falls back to aeCore.g[592], which selects the text fill
                    // below.
                    string fillType = AexyyQ(aeCore.g[591]);
                    if (string.IsNullOrEmpty(fillType))
                    {
                        fillType = aeCore.g[592];
                    }

                    // addAfter decides whether the new column goes before the matched column
                    // (first block) or after it (second block) in the loop.
                    bool addAfter = AeQ1qQW(aeCore.g[593]);

                    if (anchorNames.Count > 0)
                    {
                        for (int i = headers.Count, j = 0; j < i; j++)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                return aeCore.g[47];
                            }

                            // Every anchor that matches inserts its own copy of the new column, so
                            // two matching columns give two columns both named newHeader.
                            if (addAfter == false) // Adding column first
                            {
                                if (anchorNames.Contains(headers[j]))
                                {
                                    // The aeCore.g[594] fill type is checked before fillValue, so
                                    // it numbers the rows 1 to rowCount as doubles even when no
                                    // fill value is given.
                                    if (fillType == aeCore.g[594])
                                    {
                                        double?[] numbers = new double?[rowCount];
                                        for (int k = 0; k < rowCount; k++)
                                        {
                                            numbers[k] = k + 1;
                                        }
                                        resultTable.addColumn(numbers, newHeader);
                                    }
                                    else if (!string.IsNullOrEmpty(fillValue))
                                    {
                                        // With a non-empty fill value the type picks the array:
                                        // text repeats the value, while numeric and date convert
                                        // it once per row. A fill type matching none of the three
                                        // adds no column at all.
                                        if (fillType == aeCore.g[592])
                                        {
                                            string[] texts = new string[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                texts[k] = fillValue;
                                            }
                                            resultTable.addColumn(texts, newHeader);
                                        }
                                        else if (fillType == aeCore.g[595])
                                        {
                                            double?[] numbers = new double?[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                numbers[k] = Convert.ToDouble(fillValue, CultureInfo.CurrentCulture);
                                            }
                                            resultTable.addColumn(numbers, newHeader);
                                        }
                                        else if (fillType == aeCore.g[596])
                                        {
                                            DateTime?[] dates = new DateTime?[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                dates[k] = Convert.ToDateTime(fillValue, CultureInfo.CurrentCulture);
                                            }
                                            resultTable.addColumn(dates, newHeader);
                                        }
                                    }
                                    else
                                    {
                                        // An empty fill value adds the header only, through
                                        // AeXzKW, with no data array.
                                        resultTable.AeXzKW(newHeader);
                                    }
                                }
                            }
                            // The original column is always copied, whether or not it matched an
                            // anchor, so insertion never removes data.
                            if (columnTypes[j] == 3) // Date/time values
                            {
                                resultTable.addColumn(currentTable.Ae1xQkv(j), headers[j]);
                            }
                            else if (columnTypes[j] == 2) // Numeric values
                            {
                                resultTable.addColumn(currentTable.Ae6j0k0w0k(j), headers[j]);
                            }
                            else if (columnTypes[j] == 1) // Text only
                            {
                                resultTable.addColumn(currentTable.Ae6xqvZ(j), headers[j]);
                            }
                            else // Error
                            {
                                resultTable.AeXzKW(headers[j]);
                            }
                            // In after mode the inserted column follows the column just copied,
                            // which places it to the right of its anchor.
                            if (addAfter == true) // Adding column later
                            {
                                if (anchorNames.Contains(headers[j]))
                                {
                                    if (fillType == aeCore.g[594])
                                    {
                                        double?[] numbers = new double?[rowCount];
                                        for (int k = 0; k < rowCount; k++)
                                        {
                                            numbers[k] = k + 1;
                                        }
                                        resultTable.addColumn(numbers, newHeader);
                                    }
                                    else if (!string.IsNullOrEmpty(fillValue))
                                    {
                                        if (fillType == aeCore.g[592])
                                        {
                                            string[] texts = new string[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                texts[k] = fillValue;
                                            }
                                            resultTable.addColumn(texts, newHeader);
                                        }
                                        else if (fillType == aeCore.g[595])
                                        {
                                            double?[] numbers = new double?[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                numbers[k] = Convert.ToDouble(fillValue, CultureInfo.CurrentCulture);
                                            }
                                            resultTable.addColumn(numbers, newHeader);
                                        }
                                        else if (fillType == aeCore.g[596])
                                        {
                                            DateTime?[] dates = new DateTime?[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                dates[k] = Convert.ToDateTime(fillValue, CultureInfo.CurrentCulture);
                                            }
                                            resultTable.addColumn(dates, newHeader);
                                        }
                                    }
                                    else
                                    {
                                        resultTable.AeXzKW(newHeader);
                                    }
                                }
                            }
                        }
                    }
                    else if (anchorLetters.Count > 0)
                    {
                        // The letter-based path behaves exactly like the name-based one. It is
                        // used only when no anchor names were given, and with neither list the
                        // stored table ends up with no columns.
                        for (int i = headers.Count, j = 0; j < i; j++)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                return aeCore.g[47];
                            }

                            // The letters for this position are computed once and used for both
                            // the before and the after check.
                            string columnLetter = aeCore.IndexToLetters(j);
                            if (addAfter == false) // Adding column first
                            {
                                if (anchorLetters.Contains(columnLetter))
                                {
                                    if (fillType == aeCore.g[594])
                                    {
                                        double?[] numbers = new double?[rowCount];
                                        for (int k = 0; k < rowCount; k++)
                                        {
                                            numbers[k] = k + 1;
                                        }
                                        resultTable.addColumn(numbers, newHeader);
                                    }
                                    else if (!string.IsNullOrEmpty(fillValue))
                                    {
                                        if (fillType == aeCore.g[592])
                                        {
                                            string[] texts = new string[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                texts[k] = fillValue;
                                            }
                                            resultTable.addColumn(texts, newHeader);
                                        }
                                        else if (fillType == aeCore.g[595])
                                        {
                                            double?[] numbers = new double?[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                numbers[k] = Convert.ToDouble(fillValue, CultureInfo.CurrentCulture);
                                            }
                                            resultTable.addColumn(numbers, newHeader);
                                        }
                                        else if (fillType == aeCore.g[596])
                                        {
                                            DateTime?[] dates = new DateTime?[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                dates[k] = Convert.ToDateTime(fillValue, CultureInfo.CurrentCulture);
                                            }
                                            resultTable.addColumn(dates, newHeader);
                                        }
                                    }
                                    else
                                    {
                                        resultTable.AeXzKW(newHeader);
                                    }
                                }
                            }
                            if (columnTypes[j] == 3) // Date/time values
                            {
                                resultTable.addColumn(currentTable.Ae1xQkv(j), headers[j]);
                            }
                            else if (columnTypes[j] == 2) // Numeric values
                            {
                                resultTable.addColumn(currentTable.Ae6j0k0w0k(j), headers[j]);
                            }
                            else if (columnTypes[j] == 1) // Text only
                            {
                                resultTable.addColumn(currentTable.Ae6xqvZ(j), headers[j]);
                            }
                            else // Error
                            {
                                resultTable.AeXzKW(headers[j]);
                            }
                            if (addAfter == true) // Adding column later
                            {
                                if (anchorLetters.Contains(columnLetter))
                                {
                                    if (fillType == aeCore.g[594])
                                    {
                                        double?[] numbers = new double?[rowCount];
                                        for (int k = 0; k < rowCount; k++)
                                        {
                                            numbers[k] = k + 1;
                                        }
                                        resultTable.addColumn(numbers, newHeader);
                                    }
                                    else if (!string.IsNullOrEmpty(fillValue))
                                    {
                                        if (fillType == aeCore.g[592])
                                        {
                                            string[] texts = new string[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                texts[k] = fillValue;
                                            }
                                            resultTable.addColumn(texts, newHeader);
                                        }
                                        else if (fillType == aeCore.g[595])
                                        {
                                            double?[] numbers = new double?[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                numbers[k] = Convert.ToDouble(fillValue, CultureInfo.CurrentCulture);
                                            }
                                            resultTable.addColumn(numbers, newHeader);
                                        }
                                        else if (fillType == aeCore.g[596])
                                        {
                                            DateTime?[] dates = new DateTime?[rowCount];
                                            for (int k = 0; k < rowCount; k++)
                                            {
                                                dates[k] = Convert.ToDateTime(fillValue, CultureInfo.CurrentCulture);
                                            }
                                            resultTable.addColumn(dates, newHeader);
                                        }
                                    }
                                    else
                                    {
                                        resultTable.AeXzKW(newHeader);
                                    }
                                }
                            }
                        }
                    }
                    // The rebuilt table, with the inserted columns, replaces the current table.
                    Ae9kjWb["ᴁ Current Table"] = resultTable;
                }
            }
            else if (AeJwJ6z.ContainsKey(aeCore.g[572]))
            {
                // The rename and selection steps can both run in one call. Renaming goes first and
                // works in place, so the selection sees the new names and any columns added here.
                if (AeJwJ6z.ContainsKey(aeCore.g[597]))
                {
                    // Change column name
                    List<string> renames = Aeq3vb2x(aeCore.g[597]);
                    foreach (string rename in renames)
                    {
                        // Each entry is split at its first space into a column reference and a new
                        // name. An entry with no space, or with a space as its last character, is
                        // ignored.
                        int spaceIndex = (rename ?? string.Empty).IndexOf(' ');
                        if (spaceIndex > -1 && spaceIndex < rename.Length - 1)
                        {
                            string columnRef = rename.Substring(0, spaceIndex);
                            string newName = rename.Substring(spaceIndex + 1);

                            int columnIndex = aeCore.AeJgX2v(columnRef);
                            // When the reference points past the last column, empty-named columns
                            // are appended one at a time until that index exists. For example,
                            // renaming index 5 in a 3-column table first adds columns 3, 4 and 5.
                            while (columnIndex > currentTable.Aej0v9y5g.Count - 1)
                            {
                                // add new table headers (all text)
                                currentTable.AeXzKW(string.Empty);
                            }
                            // Renaming changes currentTable directly, so the new name persists
                            // even when no selection follows.
                            currentTable.AeK0jx5x(columnIndex, newName);
                        }
                    }
                }

                // Builds a table holding only the referenced columns, in the given order. A column
                // referenced twice appears twice.
                if (AeJwJ6z.ContainsKey(aeCore.g[573]))
                {
                    // Keep the listed columns in the listed order
                    aeTable selectedTable = new aeTable(this);

                    Dictionary<int, string> headers = currentTable.Aej0v9y5g;
                    Dictionary<int, int> columnTypes = currentTable.AeXx7zb;

                    // The raw option text is split on commas without trimming. A null value
                    // becomes one empty reference.
                    foreach (string columnRef in (Aeqybb(aeCore.g[573]) ?? string.Empty).Split(','))
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[47];
                        }

                        int columnIndex = aeCore.AeJgX2v(columnRef);
                        // Only the upper bound is checked here, just as in the sort branch.
                        if (columnIndex < currentTable.Aej0v9y5g.Count)
                        {
                            if (columnTypes[columnIndex] == 1) // Text only
                            {
                                selectedTable.addColumn(currentTable.Ae6xqvZ(columnIndex), headers[columnIndex]);
                            }
                            else if (columnTypes[columnIndex] == 2) // Numeric values
                            {
                                selectedTable.addColumn(currentTable.Ae6j0k0w0k(columnIndex), headers[columnIndex]);
                            }
                            else if (columnTypes[columnIndex] == 3) // Date/time values
                            {
                                selectedTable.addColumn(currentTable.Ae1xQkv(columnIndex), headers[columnIndex]);
                            }
                            else // Error
                            {
                                selectedTable.AeXzKW(headers[columnIndex]);
                            }
                        }
                    }
                    // The selection replaces the renamed table in Ae9kjWb.
                    Ae9kjWb["ᴁ Current Table"] = selectedTable;
                }
            }

            // null signals success. It is also returned when no recognised key was present and
            // nothing was done.
            return null;
        }
    }
}
