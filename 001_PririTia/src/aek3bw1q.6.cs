using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// Utility function class.
    /// </summary>
    public partial class Aek3bw1q : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Assign bucket ordinals to the selected columns of the current table.
        /// </summary>
        /// <param name="p">Function parameter.</param>
        /// <param name="cts">Task cancellation manager.</param>
        /// <returns>Error message, if error. Otherwise, null.</returns>
        private async Task<string> Ordinal(string p, System.Threading.CancellationTokenSource cts)
        {
            // check whether the current table exists.
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table"))
            {
                // An empty table is registered first, so the lookup below never throws on a
                // missing key.
                Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
            }

            // detect the empty table.
            aeTable table = Ae9kjWb["ᴁ Current Table"];
            // A table with no rows is a silent success and nothing is reordered.
            if (table.Aekjgx == 0)
            {
                return null;
            }

            // the original column names keyed by the column index.
            Dictionary<int, string> columnNames = table.Aej0v9y5g;

            // the column data-types keyed by the column index.
            Dictionary<int, int> columnTypes = table.AeXx7zb;

            // the flag of whether the indices are used to find the column.
            bool useIndices = AeQ1qQW(raldaDex.g[572]);

            // the list to keep the column indices.
            List<int> columns = new List<int>();
            // The count is taken from the name map, and both the index list and the name list are
            // checked against it.
            int columnCount = table.Aej0v9y5g.Count;
            if (useIndices)
            {
                // to find the index-based column list.
                foreach (string item in Aeq3vb2x(raldaDex.g[575]))
                {
                    int index = raldaDex.AeJgX2v(item);
                    // Only the upper bound is checked here. A negative index passes and is later
                    // dropped by the range test in the loop below.
                    if (index < columnCount)
                    {
                        columns.Add(index);
                    }
                    else
                    {
                        // return an error if incorrect.
                        return raldaDex.g[604] + raldaDex.MessageSeparator + item;
                    }
                }
            }
            else
            {
                // to find the name-based column list.
                foreach (string item in Aeq3vb2x(raldaDex.g[603]))
                {
                    bool found = false;
                    for (int count = columnNames.Count, i = 0; i < count; i++)
                    {
                        // Name matching ignores case, and the first column with a matching name
                        // wins.
                        if (item.ToLower() == columnNames[i].ToLower())
                        {
                            found = true;
                            columns.Add(i);
                            break;
                        }
                    }

                    // One unknown name aborts the whole step before any column has been changed.
                    if (!found)
                    {
                        // return an error, if no valid column is found.
                        return raldaDex.g[604] + raldaDex.MessageSeparator + item;
                    }
                }
            }

            // the type of ordinal.
            string ordinalType = AexyyQ(raldaDex.g[724]);
            // A missing option becomes an empty string so the comparisons below can call Equals
            // and StartsWith without a null check.
            if (ordinalType == null)
            {
                ordinalType = string.Empty;
            }

            // the flag of whether the ordinals will be ascending or descending.
            string order = AexyyQ(raldaDex.g[573]);
            if (order == null)
            {
                order = string.Empty;
            }

            bool descending = false;
            // Only the prefix is compared, case-insensitively, so any value starting with that
            // text selects descending order.
            if (order.StartsWith(raldaDex.g[725], StringComparison.OrdinalIgnoreCase))
            {
                // if the descending order, set the flag as true. Otherwise, false is set.
                descending = true;
            }

            // the error message to return.
            string err = null;

            // the number of buckets. (by default, 100 buckets)
            int bucketCount = 100;
            // An empty or unrecognised ordinal type keeps the default of 100 buckets.
            if (ordinalType.Equals(raldaDex.g[726], StringComparison.OrdinalIgnoreCase))
            {
                // as many groups as records.
                bucketCount = table.Aekjgx;
            }
            else if (ordinalType.Equals(raldaDex.g[727], StringComparison.OrdinalIgnoreCase))
            {
                // a quartile group
                bucketCount = 4;
            }
            else if (ordinalType.Equals(raldaDex.g[728], StringComparison.OrdinalIgnoreCase))
            {
                // a decile group
                bucketCount = 10;
            }
            else if (ordinalType.Equals(raldaDex.g[729], StringComparison.OrdinalIgnoreCase))
            {
                // a percentile group
                bucketCount = 100;
            }

            List<int> rowOrder = new List<int>();
            foreach (int column in columns)
            {
                // An index outside the type map is skipped silently rather than reported, and so
                // are columns whose type is not 1, 2 or 3.
                if (column >= 0 && column < columnTypes.Count)
                {
                    if (columnTypes[column] == 1)
                    {
                        // for a text column.
                        // to clone the source column data.
                        string[] values = (string[])table.Ae6xqvZ(column).Clone();

                        // to sort the cloned values and get the row order.
                        rowOrder = Ae3k6w8xz(ref values, descending);

                        // to get the number of ordered rows.
                        int rowCount = rowOrder.Count;

                        // if no value, return null.
                        if (rowCount == 0)
                        {
                            return null;
                        }
                        else if (rowCount != values.Length)
                        {
                            // if the error, return the relevant error message.
                            return raldaDex.g[730];
                        }

                        // to assign the bucket number to each row.
                        double?[] ordinals = new double?[values.Length];
                        // The first sorted row always gets ordinal 1. The loop starts at 1 because
                        // position 0 has no predecessor to compare with.
                        ordinals[rowOrder[0]] = 1;
                        // values is read by sorted position here, because the sort call rewrote
                        // the cloned array in place through ref. rowOrder maps each sorted
                        // position back to its source row.
                        string previous = values[0];
                        for (int i = 1; i < ordinals.Length; i++)
                        {
                            string current = values[i];
                            if ((previous == null && current == null) || (previous != null && current != null && previous == current))
                            {
                                // if the same.
                                ordinals[rowOrder[i]] = ordinals[rowOrder[i - 1]];
                            }
                            else
                            {
                                // if not the same.
                                int bucket = (int)((long)i * bucketCount / rowCount + 1);
                                ordinals[rowOrder[i]] = Convert.ToDouble(bucket);
                            }

                            // for the next loop.
                            previous = current;
                        }

                        // to replace the column with its ordinals.
                        table.AeX9xvk(column, ordinals);
                    }
                    else if (columnTypes[column] == 2)
                    {
                        // for a numeric column.
                        // to clone the source column data.
                        double?[] values = (double?[])table.Ae6j0k0w0k(column).Clone();

                        // to sort the cloned values and get the row order.
                        rowOrder = Ae3k6w8xz(ref values, descending);

                        // to get the number of ordered rows.
                        int rowCount = rowOrder.Count;

                        // if no value, return null.
                        if (rowCount == 0)
                        {
                            return null;
                        }
                        else if (rowCount != values.Length)
                        {
                            // if the error, return the relevant error message.
                            return raldaDex.g[730];
                        }

                        // to assign the bucket number to each row.
                        double?[] ordinals = new double?[values.Length];
                        ordinals[rowOrder[0]] = 1;
                        double? previous = values[0];
                        for (int i = 1; i < ordinals.Length; i++)
                        {
                            double? current = values[i];
                            if ((previous == null && current == null) || (previous != null && current != null && previous == current))
                            {
                                // if the same.
                                ordinals[rowOrder[i]] = ordinals[rowOrder[i - 1]];
                            }
                            else
                            {
                                // if not the same.
                                int bucket = (int)((long)i * bucketCount / rowCount + 1);
                                ordinals[rowOrder[i]] = Convert.ToDouble(bucket);
                            }

                            // for the next loop.
                            previous = current;
                        }

                        // to replace the column with its ordinals.
                        table.AeX9xvk(column, ordinals);
                    }
                    else if (columnTypes[column] == 3)
                    {
                        // for a date column.

                        // to clone the source column data.
                        DateTime?[] values = (DateTime?[])table.Ae1xQkv(column).Clone();

                        // to sort the cloned values and get the row order.
                        rowOrder = Ae3k6w8xz(ref values, descending);

                        // to get the number of ordered rows.
                        int rowCount = rowOrder.Count;

                        // if no value, return null.
                        if (rowCount == 0)
                        {
                            return null;
                        }
                        else if (rowCount != values.Length)
                        {
                            // if the error, return the relevant error message.
                            return raldaDex.g[730];
                        }

                        // to assign the bucket number to each row.
                        double?[] ordinals = new double?[values.Length];
                        ordinals[rowOrder[0]] = 1;
                        DateTime? previous = values[0];
                        for (int i = 1; i < ordinals.Length; i++)
                        {
                            DateTime? current = values[i];
                            if ((previous == null && current == null) || (previous != null && current != null && previous == current))
                            {
                                // if the same.
                                ordinals[rowOrder[i]] = ordinals[rowOrder[i - 1]];
                            }
                            else
                            {
                                // if not the same.
                                int bucket = (int)((long)i * bucketCount / rowCount + 1);
                                ordinals[rowOrder[i]] = Convert.ToDouble(bucket);
                            }

                            // for the next loop.
                            previous = current;
                        }

                        // to replace the column with its ordinals.
                        table.AeX9xvk(column, ordinals);
                    }

                    // to check the cancellation.
                    if (cts.IsCancellationRequested)
                    {
                        await Task.Yield();
                        return raldaDex.g[47];
                    }
                }
            }

            // to update the current table.
            Ae9kjWb["ᴁ Current Table"] = table;

            return err;
        }

        /// <summary>
        /// List files in a folder into the current table.
        /// </summary>
        /// <param name="p">Function parameter.</param>
        /// <param name="cts">Task cancellation manager.</param>
        /// <returns>Error message, if error. Otherwise, null.</returns>
        private async Task<string> ListFiles(string p, System.Threading.CancellationTokenSource cts)
        {
            // check whether the current table exists.
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table"))
            {
                Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
            }

            // the folder path.
            string folderPath = AexyyQ(raldaDex.g[731]);

            // the first option of the listing.
            bool folderOption = false;

            // the file filter.
            string fileFilter = AexyyQ(raldaDex.g[732]);

            // the second option of the listing.
            bool filterOption = false;

            // check the validity of parameter values.
            if (string.IsNullOrEmpty(folderPath) || string.IsNullOrEmpty(fileFilter))
            {
                // Both the folder and the filter are required. Neither has a default value.
                return raldaDex.g[733];
            }

            // to get the files.
            string err = await raldaDex.AeW0bj(this, folderPath, folderOption, fileFilter, filterOption, cts);
            // Cancellation overrides whatever the listing returned. The cancel message is then
            // returned only if it starts with '!'.
            if (cts.IsCancellationRequested)
            {
                err = raldaDex.g[47];
            }

            // A result that starts with '!' is an error message. Any other result is the JSON
            // payload, and it is decoded below.
            if (!string.IsNullOrEmpty(err) && err.StartsWith($"{'!'}"))
            {
                return err;
            }

            // to decode the result into a two-dimensional array.
            Aev3kQW decoder = new Aev3kQW();
            object[,] cells = decoder.JsonDecode(err, raldaDex.g[702]);

            // to create a table from the two-dimensional array.
            aeTable fileTable = new aeTable(this);
            // No rows, or no result at all, still replaces the current table with an empty one.
            if (cells != null && cells.GetLength(0) > 0)
            {
                // The first row of the decoded cells is passed with true, so it is treated as the
                // header row.
                fileTable.Ae4qX4y(cells, true);
            }

            // to update the current table.
            Ae9kjWb["ᴁ Current Table"] = fileTable;

            return null;
        }

        /// <summary>
        /// Reformat a source text into the current table.
        /// </summary>
        /// <param name="p">Function parameter.</param>
        /// <param name="cts">Task cancellation manager.</param>
        /// <returns>Error message, if error. Otherwise, null.</returns>
        private async Task<string> Reformat(string p, System.Threading.CancellationTokenSource cts)
        {
            // the error message to return.
            string err = null;

            // the function parameters.
            string source = AexyyQ(raldaDex.g[734]);
            string textOption = AexyyQ(raldaDex.g[735]);
            bool firstFlag = AeQ1qQW(raldaDex.g[736]);
            bool secondFlag = AeQ1qQW(raldaDex.g[737]);
            bool thirdFlag = AeQ1qQW(raldaDex.g[738]);
            string form = AexyyQ(raldaDex.g[739]) ?? string.Empty;
            string subForm = AexyyQ(raldaDex.g[740]) ?? string.Empty;
            string formOption = AexyyQ(raldaDex.g[741]);
            string indexList = Aeqybb(raldaDex.g[742]);
            string delimiter = AexyyQ(raldaDex.g[673]) ?? string.Empty;
            // One keyword means the delimiter is read from a second parameter, and that value may
            // itself be one of the keywords mapped below.
            if (delimiter.Equals(raldaDex.g[674], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = AexyyQ(raldaDex.g[743]) ?? string.Empty;
            }

            // to assign a value corresponding to the special string.
            if (delimiter.Equals(raldaDex.g[677], StringComparison.OrdinalIgnoreCase))
            {
                // Keywords map to literal separators. Any other text is used as the delimiter
                // exactly as given.
                delimiter = char.ToString(' ');
            }
            else if (delimiter.Equals(raldaDex.g[678], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = char.ToString(',');
            }
            else if (delimiter.Equals(raldaDex.g[679], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = "\t";
            }
            else if (delimiter.Equals(raldaDex.g[680], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = raldaDex.g[681];
            }
            else if (delimiter.Equals(raldaDex.g[682], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = System.Environment.NewLine;
            }

            // to read a list of header names.
            Dictionary<int, string> headerNames = new Dictionary<int, string>();
            foreach (string item in Aeq3vb2x(raldaDex.g[744]))
            {
                // to split a string.
                if (item.Contains('♦'))
                {
                    // Each header entry has the form "index♦name". An entry without a valid
                    // integer before the first ♦ is ignored. Only the first name given for an
                    // index is kept.
                    bool parsed = int.TryParse(item.AsSpan(0, item.IndexOf('♦')), out int headerIndex);
                    string headerName = item.Substring(item.IndexOf('♦') + 1);
                    if (parsed && !headerNames.ContainsKey(headerIndex))
                    {
                        headerNames.Add(headerIndex, headerName);
                    }
                }
            }

            // to get header string.
            string headerText = AexyyQ(raldaDex.g[745]);
            string headerOption = AexyyQ(raldaDex.g[746]);
            string waitText = AexyyQ(raldaDex.g[747]);
            // Throttling works across calls. The time of the last call is kept in the shared
            // store, and this call sleeps only for the rest of the wait. For example, with a 1000
            // ms wait and 300 ms already passed, it sleeps 700 ms.
            if (!string.IsNullOrEmpty(waitText) && int.TryParse(waitText, out int waitMilliseconds))
            {
                string timerKey = "ᴁ" + raldaDex.g[748];
                if (AeJwJ6z.ContainsKey(timerKey))
                {
                    Ae4j7jq4z = (DateTime)AeJwJ6z[timerKey];
                }

                // If no earlier stamp is stored, the instance field is used as is. A negative or
                // zero elapsed time skips the sleep entirely.
                TimeSpan elapsed = DateTime.Now - Ae4j7jq4z;
                int elapsedMilliseconds = (int)elapsed.TotalMilliseconds;
                if (elapsedMilliseconds > 0 && elapsedMilliseconds < waitMilliseconds)
                {
                    // to lower the waiting time.
                    waitMilliseconds -= elapsedMilliseconds;
                    if (waitMilliseconds > 0)
                    {
                        // This blocks the calling thread instead of awaiting, so cancellation is
                        // not observed while it sleeps.
                        System.Threading.Thread.Sleep(waitMilliseconds);
                    }
                }

                // to update the waiting-time counter.
                Ae4j7jq4z = DateTime.Now;
                if (AeJwJ6z.ContainsKey(timerKey))
                {
                    AeJwJ6z[timerKey] = Ae4j7jq4z;
                }
                else
                {
                    AeJwJ6z.Add(timerKey, Ae4j7jq4z);
                }
            }

            // to parse the comma-separated indices.
            List<int> indices = new List<int>();
            if (!string.IsNullOrEmpty(indexList))
            {
                // Entries that do not parse as integers are dropped without an error. Duplicates
                // are kept.
                foreach (string part in indexList.Split(','))
                {
                    int index = 0;
                    if (int.TryParse(part, out index))
                    {
                        indices.Add(index);
                    }
                }
            }

            // The form and sub-form tests run in this order, and only the first match runs. If
            // nothing matches, the current table is left unchanged and null is returned.
            if (form.Equals(raldaDex.g[673], StringComparison.Ordinal))
            {
                aeTable newTable = new aeTable(this);
                err = await newTable.Aeqk3k8b(source, delimiter, textOption, firstFlag, secondFlag, thirdFlag, headerNames, headerText, headerOption, cts);
                Ae9kjWb["ᴁ Current Table"] = newTable;
            }
            else if (subForm.Equals(raldaDex.g[749], StringComparison.OrdinalIgnoreCase))
            {
                aeTable newTable = new aeTable();
                err = await newTable.AeJxkW(source, formOption, cts);
                // Only this branch keeps the previous current table when cancelled. The other
                // branches store the new table whatever the outcome.
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                {
                    err = raldaDex.g[47];
                }
                else
                {
                    Ae9kjWb["ᴁ Current Table"] = newTable;
                }
            }
            else if (subForm.Equals(raldaDex.g[750], StringComparison.Ordinal))
            {
                aeTable newTable = new aeTable(this);
                err = await newTable.AeQyGB(source, textOption, cts);
                Ae9kjWb["ᴁ Current Table"] = newTable;
            }
            else if (form.Equals(raldaDex.g[751], StringComparison.Ordinal))
            {
                aeTable newTable = new aeTable();
                err = await newTable.Ae8j0q8vx(source, indices, textOption, firstFlag, secondFlag, thirdFlag, headerNames, headerText, headerOption, cts);
                Ae9kjWb["ᴁ Current Table"] = newTable;
            }

            return err;
        }

        /// <summary>
        /// Read a table from the current or another workbook.
        /// </summary>
        /// <param name="p">Function parameter.</param>
        /// <param name="cts">Task cancellation manager.</param>
        /// <returns>Error message, if error. Otherwise, null.</returns>
        private async Task<string> ReadTable(string p, System.Threading.CancellationTokenSource cts)
        {
            // the function parameters.
            string sourceName = AexyyQ(raldaDex.g[564]);
            if (string.IsNullOrEmpty(sourceName))
            {
                return raldaDex.g[752];
            }

            // the function parameters.
            string rangeName = AexyyQ(raldaDex.g[335]);
            string rangeOption = AexyyQ(raldaDex.g[753]);
            bool firstFlag = AeQ1qQW(raldaDex.g[736]);
            bool secondFlag = AeQ1qQW(raldaDex.g[737]);
            string storeName = AexyyQ(raldaDex.g[754]);
            bool cacheColumns = AeQ1qQW(raldaDex.g[755]);

            // the error message to return.
            string err = null;

            // the path of the workbook to read from.
            string workbookPath = AexyyQ(raldaDex.g[756]);
            // An empty path, or a path equal to the current workbook's, reads from the open
            // workbook.
            if (string.IsNullOrEmpty(workbookPath) || workbookPath == AejjZy)
            {
                // to read from the current workbook.
                aeTable currentTable = await Aej7vwX.Aeqj0wz(sourceName, rangeName, rangeOption, firstFlag, secondFlag, cts);
                Ae9kjWb["ᴁ Current Table"] = currentTable;
            }
            else
            {
                // to open the other workbook.
                AexgGG workbook = new AexgGG(this, Aej7vwX.Ae5vZvk, Aej7vwX.AeXG4yX, workbookPath);
                raldaDex.usageLog.Add(raldaDex.g[97]);

                // to open without error throw.
                err = await workbook.Aek3kbx(false, cts);
                // If opening by the given path fails, a second attempt combines its file name with
                // the folder of the current workbook. Only the second error is returned.
                if (err != null)
                {
                    // to build up a full-qualified file path.
                    string fileName = raldaDex.Ae6qGXV(workbookPath);
                    string fullPath = raldaDex.AeJ0bY9v(System.IO.Path.GetDirectoryName(AejjZy), fileName);

                    // to open the other workbook by its full path.
                    workbook = new AexgGG(this, Aej7vwX.Ae5vZvk, Aej7vwX.AeXG4yX, fullPath);
                    raldaDex.usageLog.Add(raldaDex.g[757]);

                    // to open without error throw.
                    err = await workbook.Aek3kbx(false, cts);
                    if (err != null)
                    {
                        return err;
                    }
                }

                err = await workbook.AeQG2bv(cts);
                if (err != null)
                {
                    return err;
                }

                // to read from the workbook.
                aeTable workbookTable = await workbook.Aeqj0wz(sourceName, rangeName, rangeOption, firstFlag, secondFlag, cts);
                Ae9kjWb["ᴁ Current Table"] = workbookTable;

                // to close the instance if the file is a temporary copy.
                if (workbook.Ae7q5w3bv)
                {
                    await workbook.Aexg4z(cts);
                    workbook = null;
                }
            }

            // this section is to clone the table read just before and to save it in the name-value store.
            // to store the current table into the named memory.
            if (!string.IsNullOrEmpty(storeName))
            {
                // Any existing entry under the store name is replaced. The copy is cloned column
                // by column so later steps that change the current table do not alter the stored
                // one.
                Ae9kjWb.Remove(storeName);
                aeTable sourceTable = Ae9kjWb["ᴁ Current Table"];
                aeTable copyTable = new aeTable(this);

                // iterate all columns.
                for (int count = sourceTable.Aej0v9y5g.Count, i = 0; i < count; i++)
                {
                    if (sourceTable.Aex6qK1x(i) == 1)
                    {
                        string[] texts = (string[])sourceTable.Ae6xqvZ(i).Clone();
                        copyTable.addColumn(texts, sourceTable.AekQ3qy(i));
                    }
                    else if (sourceTable.Aex6qK1x(i) == 2)
                    {
                        double?[] numbers = (double?[])sourceTable.Ae6j0k0w0k(i).Clone();
                        copyTable.addColumn(numbers, sourceTable.AekQ3qy(i));
                    }
                    else if (sourceTable.Aex6qK1x(i) == 3)
                    {
                        DateTime?[] dates = (DateTime?[])sourceTable.Ae1xQkv(i).Clone();
                        copyTable.addColumn(dates, sourceTable.AekQ3qy(i));
                    }
                    else
                    {
                        // Columns of any other type keep only their header in the copy.
                        copyTable.AeXzKW(sourceTable.AekQ3qy(i));
                    }
                }

                // to store the cloned table into the named-value store.
                Ae9kjWb.Add(storeName, copyTable);
            }

            // Each column is cached as text under its header name with a prefix. The
            // remove-then-add order means a repeated header overwrites the earlier column's cache.
            if (cacheColumns)
            {
                aeTable currentTable = Ae9kjWb["ᴁ Current Table"];
                for (int count = currentTable.Aej0v9y5g.Count, i = 0; i < count; i++)
                {
                    string[] columnValues = currentTable.AeJ9bGJ(i);
                    string columnKey = "ᴁ" + currentTable.AekQ3qy(i);
                    List<string> valueList = columnValues.ToList();
                    AeJwJ6z.Remove(columnKey);
                    AeJwJ6z.Add(columnKey, valueList);
                }
            }

            return null;
        }

        /// <summary>
        /// Rank the text columns of the current table.
        /// </summary>
        /// <param name="p">Function parameter.</param>
        /// <param name="cts">Task cancellation manager.</param>
        /// <returns>Error message, if error. Otherwise, null.</returns>
        private async Task<string> Rank(string p, System.Threading.CancellationTokenSource cts)
        {
            // check whether the current table exists.
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table"))
            {
                Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
            }

            // detect the empty table.
            aeTable table = Ae9kjWb["ᴁ Current Table"];
            if (table.Aekjgx == 0)
            {
                return null;
            }

            // the error message to return.
            string err = null;

            // the original column names keyed by the column index.
            Dictionary<int, string> columnNames = table.Aej0v9y5g;

            // the column data-types keyed by the column index.
            Dictionary<int, int> columnTypes = table.AeXx7zb;

            // the flag of whether the indices are used to find the column.
            bool useIndices = AeQ1qQW(raldaDex.g[572]);

            // the flag of whether the character case is ignored or not.
            bool ignoreCase = AeQ1qQW("ignorecase");

            // the further ranking options.
            bool firstOption = AeQ1qQW(raldaDex.g[758]);
            bool secondOption = AeQ1qQW(raldaDex.g[759]);
            bool thirdOption = AeQ1qQW(raldaDex.g[760]);

            // the texts passed to the ranking.
            string firstText = AexyyQ(raldaDex.g[761]);
            string secondText = AexyyQ(raldaDex.g[762]);
            // The alternative texts are used only when the third option is set and the parameter
            // is present. Otherwise the primary texts stay in effect.
            if (thirdOption)
            {
                // to take the alternative texts, if given.
                if (AeJJ8gg(raldaDex.g[763]))
                {
                    firstText = AexyyQ(raldaDex.g[763]);
                }
                if (AeJJ8gg(raldaDex.g[764]))
                {
                    secondText = AexyyQ(raldaDex.g[764]);
                }
            }

            // the list to keep the column indices.
            List<int> columns = new List<int>();
            int columnCount = table.Aej0v9y5g.Count;
            if (useIndices)
            {
                // to find the index-based column list.
                foreach (string item in Aeq3vb2x(raldaDex.g[575]))
                {
                    int index = raldaDex.AeJgX2v(item);
                    // Here an out-of-range index is skipped, not reported, unlike in the ordinal
                    // step.
                    if (index >= 0 && index < columnCount)
                    {
                        // To create the column when the column is empty.
                        if (columnTypes[index] == 0)
                        {
                            table.AeX9xvk(index, new string[table.Aekjgx]);
                        }

                        if (columnTypes[index] == 1)
                        {
                            columns.Add(index);
                        }
                    }
                }
            }
            else
            {
                // to find the name-based column list.
                foreach (string item in Aeq3vb2x(raldaDex.g[603]))
                {
                    for (int count = columnNames.Count, i = 0; i < count; i++)
                    {
                        // Name matching is case-sensitive here, unlike in the ordinal step. A
                        // matching column that is not text is skipped.
                        if (item == columnNames[i])
                        {
                            // To create the column when the column is empty.
                            if (columnTypes[i] == 0)
                            {
                                table.AeX9xvk(i, new string[table.Aekjgx]);
                            }
                            if (columnTypes[i] != 1)
                            {
                                // restrict to find a string data-type column.
                                break;
                            }

                            columns.Add(i);
                            break;
                        }
                    }
                }
            }

            // With no eligible text column, this is a silent success and the table is unchanged.
            if (columns.Count == 0)
            {
                return null;
            }

            // to rank the column data.
            aeTable rankedTable = await table.AeqVVV(columns, ignoreCase, firstOption, secondOption, thirdOption, firstText, secondText, cts);

            // Errors come back on the returned table rather than as a return value. The current
            // table is replaced only on success.
            if (string.IsNullOrEmpty(rankedTable.AeVy7bq))
            {
                // to update the current table.
                Ae9kjWb["ᴁ Current Table"] = rankedTable;
            }
            else
            {
                // pass the error from the aeTable instance.
                return rankedTable.AeVy7bq;
            }

            return err;
        }

        /// <summary>
        /// Run a nested script, a sub-command or an external application and load its output into the current table.
        /// </summary>
        /// <param name="p">Full-qualified param string.</param>
        /// <param name="cts">Task cancellation manager.</param>
        /// <returns>Error message. If succeeded, null when returned.</returns>
        private async Task<string> RunExternal(string p, System.Threading.CancellationTokenSource cts)
        {
            // the error message to return.
            string err = null;

            // the script to run in a nested instance.
            string script = AexyyQ(raldaDex.g[765]);

            // the sub-command to run.
            string subCommand = AexyyQ(raldaDex.g[766]);

            // the path of the application to call.
            string applicationPath = AexyyQ(raldaDex.g[767]);
            if (string.IsNullOrEmpty(applicationPath))
            {
                applicationPath = AexyyQ(raldaDex.g[768]);
            }

            // the string of the arguments.
            string arguments = AexyyQ(raldaDex.g[769]);
            if (string.IsNullOrEmpty(arguments))
            {
                arguments = AexyyQ(raldaDex.g[770]);
            }

            // get the flag columns that decide whether to run.
            List<string> flagColumns = Aeq3vb2x(raldaDex.g[661]);

            // When flag columns are given, an empty table or flags that disallow the run skip the
            // whole step silently.
            if (flagColumns.Count > 0)
            {
                aeTable currentTable = Ae9kjWb["ᴁ Current Table"];
                if (currentTable.Aekjgx == 0)
                {
                    // pass the process as empty table.
                    return null;
                }
                if (!currentTable.AeXBZ8q(flagColumns))
                {
                    // if the flag columns do not allow it, pass the process.
                    return null;
                }
            }

            // The script takes precedence over the sub-command, and the sub-command over the
            // application.
            if (!string.IsNullOrEmpty(script))
            {
                // to run the script in a nested instance.
                try
                {
                    Aek3bw1q nestedRunner = new Aek3bw1q(AeV3zk2j, Aej7vwX);
                    err = await nestedRunner.Aeqg3bY(script, cts);
                    // Reporting the nested messages must not fail the step, so its errors are
                    // swallowed.
                    try
                    {
                        if (!string.IsNullOrEmpty(err))
                        {
                            nestedRunner.Ae5jzx3b.Add(err);
                        }
                        raldaDex.AeQ3ywY(raldaDex.g[771], nestedRunner?.Ae5jzx3b?.ToArray());
                    }
                    catch
                    {
                    }

                    // A result with this prefix counts as success and is cleared. The check is
                    // repeated after the catch so that it also covers that path.
                    if (!string.IsNullOrEmpty(err) && err.StartsWith($"{raldaDex.g[103]}"))
                    {
                        err = null;
                    }

                    // check cancel
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                    {
                        err = raldaDex.g[47];
                    }

                    // to generate a table from the result string.
                    aeTable resultTable = raldaDex.Ae9jBG3v(err);
                    Ae9kjWb["ᴁ Current Table"] = resultTable;
                }
                catch (Exception ex)
                {
                    // log.
                    raldaDex.AeQ8vyG(raldaDex.g[542], ex);

                    // handle the exception.
                    err = $"!Exception {raldaDex.g[542]}{raldaDex.MessageSeparator}{ex?.Message}";
                }

                if (err != null && err.StartsWith($"{raldaDex.g[103]}"))
                {
                    err = null;
                }
            }
            else if (!string.IsNullOrEmpty(subCommand))
            {
                // to run the sub-command.
                err = await Ae8j0vX2b(subCommand);
            }
            else if (!string.IsNullOrEmpty(applicationPath))
            {
                // to update the current table given the process output string.
                try
                {
                    // The short delays before and after give the process launch some breathing
                    // room. They do not observe cancellation.
                    await Task.Delay(50);

                    // to create a process instance.
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(applicationPath, arguments);
                    // Standard output is redirected, so the shell cannot be used. The output is
                    // read fully to its end before the table is built, and the process exit code
                    // is not checked.
                    startInfo.RedirectStandardOutput = true;
                    startInfo.UseShellExecute = false;
                    System.Diagnostics.Process process = new System.Diagnostics.Process()
                    {
                        StartInfo = startInfo
                    };

                    // to run the process.
                    process.Start();

                    // read a process standard output.
                    aeTable resultTable = raldaDex.Ae9jBG3v(process.StandardOutput.ReadToEnd());

                    // to update the table.
                    Ae9kjWb["ᴁ Current Table"] = resultTable;

                    await Task.Delay(50);
                }
                catch (Exception ex)
                {
                    // log
                    raldaDex.AeQ8vyG(raldaDex.g[772], ex);

                    // handle the exception
                    err = $"!Exception {raldaDex.g[772]}{raldaDex.MessageSeparator}{ex?.Message}";
                }
            }

            return err;
        }
    }
}
