using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class WorkbookPane : INotifyPropertyChanged
    {
        /// <summary>
        /// Emails either the shared link or the file to the listed recipients. It returns null on
        /// success, in report mode or on a non-error result, and otherwise returns an error text.
        /// </summary>
        private async Task<String> MailStepAsync(string p, System.Threading.CancellationTokenSource cts)
        {
            String err = null;
            String filePath = GetSetting(raldaDex.g[580]);
            String sharedPath = GetSetting(raldaDex.g[865]);
            String recipientList = Ae0qw5xK(raldaDex.g[866]);
            String[] recipientParts;
            String displayName;

            // A non-empty shared path takes precedence. The file path is used only when the shared
            // path is empty.
            if (!String.IsNullOrEmpty(sharedPath))
            {
                recipientParts = recipientList.Split(',');

                displayName = null;
                // The display name starts as the path itself. The lookup below replaces it only
                // when it returns non-empty text.
                if (IsSettingTrue(raldaDex.g[869]))
                    displayName = sharedPath;
                if (IsSettingTrue(raldaDex.g[869]))
                {
                    String info = GoogleAccountStore.GetValue(sharedPath + raldaDex.g[22]);
                    if (!String.IsNullOrEmpty(info))
                        displayName = raldaDex.AeX7v1b1b(info);
                }

                List<string> recipients = new List<string>();
                for (int i = 0; i < recipientParts.Count(); i++)
                {
                    // An entry is kept only if it is non-blank after trimming and contains '@'.
                    // For "a@x, ,b" only "a@x" survives. Duplicates are kept.
                    if (!String.IsNullOrEmpty(recipientParts[i].Trim()) && recipientParts[i].Contains('@'))
                        recipients.Add(recipientParts[i].Trim());
                }

                String subject = GetSetting(raldaDex.g[870]);
                List<string> bodyLines = GetSettingList(raldaDex.g[871]);
                String body = String.Empty;
                // Each line gets a trailing newline, so two lines give "l1\nl2\n" and an empty
                // list gives an empty body.
                foreach (string ln in bodyLines)
                {
                    body += (ln + Environment.NewLine);
                }

                Boolean isHtml = IsSettingTrue(raldaDex.g[872]);

                // In this mode only the recipient list is reported. Nothing is read or sent, and
                // the step succeeds.
                if (Debugging)
                {
                    StringBuilder report = new StringBuilder();
                    report.Append(raldaDex.g[873]);
                    foreach (String r in recipients)
                        report.Append(Environment.NewLine).Append(r);
                    Ae5vj1jK.AeJ3y3jJ(raldaDex.g[874] + report.ToString());
                    return null;
                }

                // Cancellation is checked before and after the read so a cancelled run never
                // sends.
                if (cts.IsCancellationRequested) return raldaDex.g[48];

                Ae5vj1jK.AeJ3y3jJ(raldaDex.g[875]);

                if (String.IsNullOrEmpty(sharedPath)) return raldaDex.g[876];

                String file_content = await GoogleAccountStore.GetTokenAsync(sharedPath, false, cts);

                if (cts.IsCancellationRequested) return raldaDex.g[48];

                // Empty content counts as a failure, and no message is sent.
                if (String.IsNullOrEmpty(file_content))
                    return raldaDex.g[877] + sharedPath;

                String result = await AeQ2qw(file_content, sharedPath, recipients, displayName, subject, body, null, isHtml, cts);
                // Only results starting with "!" are errors. Any other result is dropped, and the
                // step returns null.
                if (result != null && result.StartsWith("!")) err = result;

            }
            else
            {
                recipientParts = recipientList.Split(',');

                displayName = null;
                if (IsSettingTrue(raldaDex.g[869]))
                    displayName = filePath;
                if (IsSettingTrue(raldaDex.g[869]))
                {
                    String info = MailAccountStore.GetValue(filePath + raldaDex.g[22]);
                    if (!String.IsNullOrEmpty(info))
                        displayName = raldaDex.AeX7v1b1b(info);
                }

                List<string> recipients = new List<string>();
                for (int i = 0; i < recipientParts.Count(); i++)
                {
                    if (!String.IsNullOrEmpty(recipientParts[i].Trim()) && recipientParts[i].Contains('@'))
                        recipients.Add(recipientParts[i].Trim());
                }

                String subject = GetSetting(raldaDex.g[870]);
                List<string> bodyLines = GetSettingList(raldaDex.g[871]);
                String body = String.Empty;

                foreach (string ln in bodyLines)
                {
                    body += (ln + Environment.NewLine);
                }

                Boolean isHtml = IsSettingTrue(raldaDex.g[872]);

                if (Debugging)
                {
                    StringBuilder report = new StringBuilder();
                    report.Append(raldaDex.g[873]);
                    foreach (String r in recipients)
                        report.Append(Environment.NewLine).Append(r);
                    Ae5vj1jK.AeJ3y3jJ(raldaDex.g[874] + report.ToString());
                    return null;
                }

                if (cts.IsCancellationRequested) return raldaDex.g[48];

                Ae5vj1jK.AeJ3y3jJ(raldaDex.g[875]);

                if (String.IsNullOrEmpty(filePath)) return raldaDex.g[895];

                String file_content = await MailAccountStore.GetTokenAsync(filePath, false, cts);

                if (cts.IsCancellationRequested) return raldaDex.g[48];

                // Empty content counts as a failure, and no message is sent.
                if (String.IsNullOrEmpty(file_content))
                    return raldaDex.g[896] + raldaDex.MessageSeparator + filePath;

                String result = await AeYZy(file_content, filePath, recipients, displayName, subject, body, null, isHtml, cts);
                if (result != null && result.StartsWith("!")) err = result;
            }


            return err;
        }

        /// <summary>
        /// Splits one column of the current table, chosen by letter or by header, into a new table.
        /// The new table replaces the current one only when it carries no error text.
        /// </summary>
        private async Task<String> SplitColumnStepAsync(string p, System.Threading.CancellationTokenSource cts)
        {
            // The current table is created if absent so the lookup below cannot throw. A table
            // with no rows makes the step a no-op.
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
                NamedTables.Add("ᴁ Current Table", new aeTable());
            aeTable table = NamedTables["ᴁ Current Table"];
            if (table.RowCount == 0) return null;

            String err = null;
            SortedDictionary<int, String> columnNames = table.ColumnNames;
            _ = table.ColumnTypeCodes;
            Boolean byLetter = IsSettingTrue(raldaDex.g[644]);
            Boolean firstOption = IsSettingTrue(raldaDex.g[744]);
            Boolean secondOption = IsSettingTrue(raldaDex.g[898]);
            Boolean thirdOption = IsSettingTrue(raldaDex.g[899]);

            String mode = GetSetting(raldaDex.g[815]);
            String positionList = Ae0qw5xK(raldaDex.g[818]);
            String dlm = GetSetting(raldaDex.g[746]);
            // The custom delimiter is substituted first, so a custom value that equals one of the
            // names below is still mapped to its character.
            if (dlm.Equals(raldaDex.g[747], StringComparison.OrdinalIgnoreCase))
                dlm = GetSetting(raldaDex.g[819]);
            if (dlm.Equals(raldaDex.g[750], StringComparison.OrdinalIgnoreCase))
                dlm = " ";
            else if (dlm.Equals(raldaDex.g[751], StringComparison.OrdinalIgnoreCase))
                dlm = ",";
            else if (dlm.Equals(raldaDex.g[752], StringComparison.OrdinalIgnoreCase))
                dlm = "\t";
            else if (dlm.Equals(raldaDex.g[753], StringComparison.OrdinalIgnoreCase))
                dlm = raldaDex.g[754];
            else if (dlm.Equals(raldaDex.g[755], StringComparison.OrdinalIgnoreCase))
                dlm = "\n";
            else if (dlm.Equals(raldaDex.g[756], StringComparison.OrdinalIgnoreCase))
                dlm = raldaDex.g[757];

            int columnIndex = -1;
            int columnCount = table.ColumnNames.Count;

            if (byLetter)
            {
                String columnName = GetSetting(raldaDex.g[591]);
                columnIndex = raldaDex.Aexz2vB(columnName);
                // The letter must resolve to an existing column. Unknown letters and letters past
                // the last column both return the error.
                if (columnIndex == -1 || columnIndex >= columnCount) return raldaDex.g[900] + raldaDex.MessageSeparator + columnName;
            }
            else
            {
                String columnName = GetSetting(raldaDex.g[590]);
                int count = columnNames.Count;

                // Headers match case-insensitively and the first match wins. This assumes header
                // keys run 0..count-1 without gaps.
                for (int i = 0; i < count; i++)
                {
                    if (columnName.ToLower() == columnNames[i].ToLower())
                    {
                        columnIndex = i;
                        break;
                    }
                }

                if (columnIndex == -1) return raldaDex.g[900] + raldaDex.MessageSeparator + columnName;
            }

            List<int> positions = new List<int>();

            // Positions are comma-separated integers. Entries that fail to parse are skipped
            // silently, so "3,x,7" gives [3, 7].
            if (!String.IsNullOrEmpty(positionList))
            {
                String[] parts = positionList.Split(',');
                foreach (String s in parts)
                {
                    int t = 0;
                    if (int.TryParse(s, out t))
                        positions.Add(t);
                }

            }

            // Modes compare case-sensitively. An unrecognised mode leaves the table unchanged and
            // returns null.
            if (mode.Equals(raldaDex.g[746], StringComparison.Ordinal))
            {
                aeTable result = await table.Aej7zjZ(columnIndex, dlm, firstOption, secondOption, thirdOption, cts);

                // On error text the old table stays current and the text is returned.
                if (String.IsNullOrEmpty(result.Status))
                    NamedTables["ᴁ Current Table"] = result;
                else
                    return result.Status;
            }
            else if (mode.Equals(raldaDex.g[826], StringComparison.Ordinal))
            {
                aeTable result = await table.Aej7zjZ(columnIndex, dlm, positions, firstOption, secondOption, thirdOption, cts);

                if (String.IsNullOrEmpty(result.Status))
                    NamedTables["ᴁ Current Table"] = result;
                else
                    return result.Status;
            }
            else if (mode.Equals(raldaDex.g[901], StringComparison.Ordinal))
            {
                aeTable result = await table.Ae1b3yv(columnIndex, firstOption, cts);

                if (String.IsNullOrEmpty(result.Status))
                    NamedTables["ᴁ Current Table"] = result;
                else
                    return result.Status;
            }
            else if (mode.Equals(raldaDex.g[902], StringComparison.Ordinal))
            {
                aeTable result = await table.AeQk2yG(columnIndex, firstOption, cts);

                if (String.IsNullOrEmpty(result.Status))
                    NamedTables["ᴁ Current Table"] = result;
                else
                    return result.Status;
            }


            return err;
        }

        /// <summary>
        /// Sorts the current table by the given criteria lines. In the numeric mode it builds one
        /// criterion per numeric column instead.
        /// </summary>
        private async Task<String> SortStepAsync(string p, Boolean useOptions, System.Threading.CancellationTokenSource cts)
        {
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
                NamedTables.Add("ᴁ Current Table", new aeTable());
            aeTable table = NamedTables["ᴁ Current Table"];
            if (table.RowCount == 0) return null;

            String mode = GetSetting(raldaDex.g[712]);
            // Null is turned into empty so StartsWith below cannot throw.
            if (mode == null) mode = String.Empty;
            List<String> lines = GetSettingList(raldaDex.g[903]);
            Boolean appendLast = false;
            if (useOptions)
                appendLast = IsSettingTrue(raldaDex.g[904]);
            Boolean reverse = false;
            if (useOptions)
                reverse = IsSettingTrue(raldaDex.g[905]);
            String direction = raldaDex.g[906];
            if (reverse)
                direction = raldaDex.g[907];

            List<String> criteria = new List<string>();

            // Without options this mode gets no criteria at all.
            if (mode.StartsWith(raldaDex.g[908], StringComparison.OrdinalIgnoreCase))
            {
                if (useOptions)
                {
                    int count = table.ColumnNames.Count;
                    for (int col = 0; col < count; col++)
                    {
                        if (table.GetColumnType(col) == 2)
                        {
                            // Appending keeps column order. Inserting at the front reverses it, so
                            // with numeric columns 1 and 4 the criteria order becomes 4, 1.
                            if (appendLast)
                                criteria.Add(raldaDex.IndexToLetters(col) + raldaDex.MessageSeparator + raldaDex.g[909] + raldaDex.MessageSeparator + direction + raldaDex.MessageSeparator + raldaDex.g[910]);
                            else
                                criteria.Insert(0, raldaDex.IndexToLetters(col) + raldaDex.MessageSeparator + raldaDex.g[909] + raldaDex.MessageSeparator + direction + raldaDex.MessageSeparator + raldaDex.g[910]);
                        }
                    }
                }
            }
            else
            {
                foreach (String ln in lines)
                {
                    criteria.Add(ln);
                }
            }

            List<int> rowOrder = new List<int>();
            // On error the current table is left as it was.
            String error = Ae8kx1wW(criteria, 0, null, table, ref rowOrder);
            if (!String.IsNullOrEmpty(error)) return error;

            aeTable output = new aeTable();
            int rowCount = table.RowCount;
            int columnCount = table.ColumnNames.Count;
            // Type 1 columns hold strings, 2 nullable doubles and 3 nullable dates. Any other type
            // is carried over as a header only.
            for (int col = 0; col < columnCount; col++)
            {
                int type = table.GetColumnType(col);
                if (type == 1)
                {
                    String[] source = table.GetTextColumn(col);
                    // rowOrder is expected to hold exactly one source row index per row. For
                    // rowOrder [2,0,1], target is [s[2], s[0], s[1]].
                    String[] target = new String[rowCount];

                    int k = 0;
                    foreach (int row in rowOrder)
                    {
                        target[k] = source[row];
                        k++;
                    }
                    output.addColumn(target, table.GetColumnLabel(col));
                }
                else if (type == 2)
                {
                    Double?[] source = table.GetNumberColumn(col);
                    Double?[] target = new Double?[rowCount];

                    int k = 0;
                    foreach (int row in rowOrder)
                    {
                        target[k] = source[row];
                        k++;
                    }
                    output.addColumn(target, table.GetColumnLabel(col));
                }
                else if (type == 3)
                {
                    DateTime?[] source = table.GetDateColumn(col);
                    DateTime?[] target = new DateTime?[rowCount];

                    int k = 0;
                    foreach (int row in rowOrder)
                    {
                        target[k] = source[row];
                        k++;
                    }
                    output.addColumn(target, table.GetColumnLabel(col));
                }
                else
                {
                    output.AddEmptyColumn(table.GetColumnLabel(col));
                }

                // Cancellation is checked after each column. The current table is replaced only
                // after all columns are done, so a cancel leaves it intact.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return raldaDex.g[48];
                }
            }

            NamedTables["ᴁ Current Table"] = output;
            return null;
        }

        /// <summary>
        /// Groups rows by the chosen columns and aggregates every other numeric column with the
        /// named function.
        /// </summary>
        private async Task<String> AggregateStepAsync(string p, System.Threading.CancellationTokenSource cts)
        {
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
                NamedTables.Add("ᴁ Current Table", new aeTable());
            aeTable table = NamedTables["ᴁ Current Table"];
            if (table.RowCount == 0) return null;

            SortedDictionary<int, int> columnTypes = table.ColumnTypeCodes;
            SortedDictionary<int, String> columnNames = table.ColumnNames;

            Boolean byLetter = IsSettingTrue(raldaDex.g[644]);

            List<int> groupColumns = new List<int>();
            int columnCount = table.ColumnNames.Count;
            if (byLetter)
            {
                foreach (String colname in GetSettingList(raldaDex.g[591]))
                {
                    int n = raldaDex.Aexz2vB(colname);
                    if (n == -1) return raldaDex.g[900] + raldaDex.MessageSeparator + colname;
                    if (n < columnCount)
                        groupColumns.Add(n);
                }
            }
            else
            {
                foreach (String colname in GetSettingList(raldaDex.g[590]))
                {
                    // Unlike the split step, header matching here is exact and case-sensitive.
                    for (int count = columnNames.Count, i = 0; i < count; i++)
                    {
                        if (colname == columnNames[i])
                        {
                            groupColumns.Add(i);
                            break;
                        }
                    }
                }
            }

            if (groupColumns.Count > 0)
            {
                // Sorting makes the output list group columns in table order, whatever order they
                // were named in.
                groupColumns.Sort();
            }

            // Get the Aggregation function.
            String summaryName = GetSetting(raldaDex.g[777]);
            WorkbookPane.AggregateFunction aggregate = ParseAggregateFunction(summaryName);

            IsSettingTrue(raldaDex.g[911]);
            GetSetting(raldaDex.g[912]);
            IsSettingTrue(raldaDex.g[913]);
            GetSetting(raldaDex.g[914]);
            Boolean ignoreCase = IsSettingTrue("ignorecase");
            Boolean matchOption = IsSettingTrue(raldaDex.g[708]);
            // Output rows follow the ascending keys of this list, one row per group.
            SortedList<int, List<int>> groups = table.GroupRows(groupColumns, ignoreCase, matchOption, false);

            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[48];
            }

            aeTable output = new aeTable();
            int groupCount = groups.Count();

            // Deal with columns being processed.
            foreach (int col in groupColumns)
            {
                int type = columnTypes[col];

                if (type == 1)
                {
                    String[] source = table.TextData[col];
                    String[] values = new String[groupCount];

                    int row = 0;
                    foreach (KeyValuePair<int, List<int>> kvp in groups)
                    {
                        List<int> members = kvp.Value;
                        // A group is represented by the value in its first member row.
                        values[row] = source[members[0]];
                        row++;
                    }

                    String header = table.GetColumnLabel(col);
                    output.addColumn(values, header);

                    // Returning here leaves the current table untouched.
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
                else if (type == 2)
                {
                    Double?[] source = table.NumberData[col];
                    Double?[] values = new Double?[groupCount];

                    int row = 0;
                    foreach (KeyValuePair<int, List<int>> kvp in groups)
                    {
                        List<int> members = kvp.Value;
                        values[row] = source[members[0]];
                        row++;
                    }

                    String header = table.GetColumnLabel(col);
                    output.addColumn(values, header);

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
                else if (type == 3)
                {
                    DateTime?[] source = table.DateData[col];
                    DateTime?[] values = new DateTime?[groupCount];

                    int row = 0;
                    foreach (KeyValuePair<int, List<int>> kvp in groups)
                    {
                        List<int> members = kvp.Value;
                        values[row] = source[members[0]];
                        row++;
                    }

                    String header = table.GetColumnLabel(col);
                    output.addColumn(values, header);

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
                else
                    output.AddEmptyColumn(table.GetColumnLabel(col));

            }

            // Only numeric columns outside the grouping are aggregated. Text and date columns that
            // are not grouped are dropped from the output.
            List<int> valueColumns = new List<int>();
            foreach (int key in columnTypes.Keys)
            {
                if (columnTypes[key] == 2)
                    if (!groupColumns.Contains(key))
                        valueColumns.Add(key);
            }

            valueColumns.Sort();
            foreach (int col in valueColumns)
            {
                await output.AddGroupAggregateColumn(table, col, groups, aggregate, cts);
                if (cts.IsCancellationRequested)
                {
                    return raldaDex.g[48];
                }
            }

            // The output holds the group columns first, then one aggregated column per value
            // column.
            NamedTables["ᴁ Current Table"] = output;
            return null;
        }

        /// <summary>
        /// Copies the current table to a named table, copies a named table into the current one, or
        /// turns each current column into a named list.
        /// </summary>
        private async Task<String> CopyTableStepAsync(string p, System.Threading.CancellationTokenSource cts)
        {
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
                NamedTables.Add("ᴁ Current Table", new aeTable());
            String targetName = GetSetting(raldaDex.g[636]);
            String sourceName = GetSetting(raldaDex.g[915]);
            Boolean asLists = IsSettingTrue(raldaDex.g[829]);
            String fromName = null;
            String toName = null;
            // The current table always exists by this point, so a non-empty target name wins over
            // a source name.
            if (NamedTables != null && NamedTables.ContainsKey("ᴁ Current Table") && !String.IsNullOrEmpty(targetName))
            {
                fromName = "ᴁ Current Table";
                toName = targetName;
            }
            else if (NamedTables != null && !String.IsNullOrEmpty(sourceName) && NamedTables.ContainsKey(sourceName))
            {
                fromName = sourceName;
                toName = "ᴁ Current Table";
            }
            aeTable current;
            // List mode takes priority over copying and returns without touching any table.
            if (NamedTables != null & asLists && NamedTables.TryGetValue("ᴁ Current Table", out current))
            {
                int count = current.ColumnNames.Count;
                for (int i = 0; i < count; i++)
                {
                    String[] texts = current.ColumnAsText(i);
                    // Lists are named after headers, so a repeated header overwrites the list from
                    // the earlier column.
                    String listName = "ᴁ" + current.GetColumnLabel(i);
                    List<String> values = texts.ToList();
                    // Removing first lets Add put a list in place of an existing one with the same
                    // name.
                    StepSettings.Remove(listName);
                    StepSettings.Add(listName, values);
                }
                return null;
            }
            else if (!String.IsNullOrEmpty(fromName) && !String.IsNullOrEmpty(toName))
            {
                // The target is removed before copying. A cancel during the loop puts the removed
                // table back.
                NamedTables.Remove(toName, out aeTable replaced);
                aeTable source = NamedTables[fromName];
                aeTable copy = new aeTable();
                int count = source.ColumnNames.Count;
                for (int i = 0; i < count; i++)
                {
                    if (source.GetColumnType(i) == 1)
                    {
                        // Cloned arrays keep the copy from sharing column storage with its source.
                        String[] texts = (String[])source.GetTextColumn(i).Clone();
                        copy.addColumn(texts, source.GetColumnLabel(i));
                    }
                    else if (source.GetColumnType(i) == 2)
                    {
                        Double?[] numbers = (Double?[])source.GetNumberColumn(i).Clone();
                        copy.addColumn(numbers, source.GetColumnLabel(i));
                    }
                    else if (source.GetColumnType(i) == 3)
                    {
                        DateTime?[] dates = (DateTime?[])source.GetDateColumn(i).Clone();
                        copy.addColumn(dates, source.GetColumnLabel(i));
                    }
                    else
                        copy.AddEmptyColumn(source.GetColumnLabel(i));
                    if (cts.IsCancellationRequested)
                    {
                        if (replaced != null) NamedTables[toName] = replaced;
                        await Task.Yield();
                        return raldaDex.g[48];
                    }
                }
                NamedTables.Add(toName, copy);

                return null;
            }
            // Neither a target name nor an existing source name was given.
            return raldaDex.g[916];
        }

        /// <summary>
        /// Keeps or drops a number of rows from the top or bottom of the current table.
        /// </summary>
        private async Task<String> KeepRowsStepAsync(string p, Boolean useOptions, System.Threading.CancellationTokenSource cts)
        {
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
                NamedTables.Add("ᴁ Current Table", new aeTable());
            aeTable table = NamedTables["ᴁ Current Table"];
            if (table.RowCount == 0) return null;

            // Without options the step keeps rows from the top.
            Boolean keepRows = true;
            if (useOptions)
                keepRows = IsSettingTrue(raldaDex.g[917]);
            Boolean fromTop = true;
            if (useOptions)
                fromTop = IsSettingTrue(raldaDex.g[918]);

            int count = GetSettingInt(raldaDex.g[919]);

            // A count of zero or less leaves the table as it is. A count above the row count is
            // clamped to it.
            if (count > 0)
            {
                aeTable output = new aeTable();

                int rowCount = table.RowCount;
                if (count > rowCount)
                    count = rowCount;

                // With 10 rows and a count of 3: keep top gives rows 0–2, drop top gives 3–9, keep
                // bottom gives 7–9, drop bottom gives 0–6.
                int start = 0;
                int end = count - 1;
                int length = count;

                if (fromTop && !keepRows)
                {
                    start = count;
                    end = rowCount - 1;
                    length = rowCount - count;
                }
                else if (!fromTop & keepRows)
                {
                    start = rowCount - count;
                    end = rowCount - 1;
                    length = count;
                }
                else if (!fromTop && !keepRows)
                {
                    start = 0;
                    end = rowCount - 1 - count;
                    length = rowCount - count;
                }

                int columnCount = table.ColumnNames.Count;
                for (int col = 0; col < columnCount; col++)
                {
                    // When every row is dropped, each column is carried over as a header with no
                    // data.
                    if (length > 0 && table.GetColumnType(col) == 1)
                    {
                        String[] target = new String[length];
                        String[] source = table.TextData[col];

                        int k = 0;
                        for (int row = start; row <= end; row++)
                        {
                            target[k] = source[row];
                            k++;
                        }

                        output.addColumn(target, table.GetColumnLabel(col));
                    }
                    else if (length > 0 && table.GetColumnType(col) == 2)
                    {
                        Double?[] target = new Double?[length];
                        Double?[] source = table.NumberData[col];

                        int k = 0;
                        for (int row = start; row <= end; row++)
                        {
                            target[k] = source[row];
                            k++;
                            if (k >= length)
                                break;
                        }

                        output.addColumn(target, table.GetColumnLabel(col));
                    }
                    else if (length > 0 && table.GetColumnType(col) == 3)
                    {
                        DateTime?[] target = new DateTime?[length];
                        DateTime?[] source = table.DateData[col];

                        int k = 0;
                        for (int row = start; row <= end; row++)
                        {
                            target[k] = source[row];
                            k++;
                        }

                        output.addColumn(target, table.GetColumnLabel(col));
                    }
                    else
                        output.AddEmptyColumn(table.GetColumnLabel(col));

                    if (cts.IsCancellationRequested)
                    {
                        await Task.Yield();
                        return raldaDex.g[48];
                    }
                }

                NamedTables["ᴁ Current Table"] = output;
            }

            return null;
        }

    }
}
