/*
 * Collapses part of the current named table into one summary row or one summary column, using an
 * aggregate computed over its numeric columns. AexvXy reads the axis, position, amount, aggregate,
 * placement, label and keep-all choice from settings. It then splits the rows, or the numeric
 * columns, into a summarized range and a kept range, and fills a summary array. Finally it stores
 * a new table under the "ᴁ Current Table" key; one path changes the existing table instead.
 * Cancellation is polled between columns or rows: a cancelled run returns g[48] before the result
 * is stored, and a finished run returns null.
 */
using Microsoft.AspNetCore.Components;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Numerics;
using System.Security.Authentication.ExtendedProtection;
using System.Security.AccessControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class WorkbookPane : INotifyPropertyChanged
    {

        /// <summary>
        /// Works on the table stored under "ᴁ Current Table". It returns null when it finishes, or
        /// g[48] as soon as cts reports cancellation. Only the first cancellation check awaits
        /// anything, so apart from that Task.Yield the whole computation runs synchronously on the
        /// caller's thread. The result goes back under the same key, so a caller reads the
        /// summarized table from NamedTables, not from the return value.
        /// </summary>
        private async Task<string> AexvXy(string p, CancellationTokenSource cts)
        {
            // Guarantees the key exists, so the TryGetValue below finds a table. A freshly added
            // aeTable is then summarized with whatever an empty table holds.
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
            {
                NamedTables.Add("ᴁ Current Table", new aeTable());
            }
            // Settings are looked up by keys taken from raldaDex.g. Their values are later
            // compared only with other g entries, so a setting must match those entries exactly to
            // select a case.
            string axis = GetSetting(raldaDex.g[920]);
            // position falls back to an empty string so that the StartsWith calls below never run
            // on null.
            string position = GetSetting(raldaDex.g[921]) ?? string.Empty;
            // amount is the number of rows, or of numeric columns, that the position refers to.
            // Further down it is clamped only from above, to the size of the chosen axis.
            int amount = GetSettingInt(raldaDex.g[919]);
            // Parsed once here. The if/else chains below compare it with each enum member, and a
            // value that matches none of them leaves every summary entry null.
            var function = ParseAggregateFunction(GetSetting(raldaDex.g[701]));
            // placement is only ever compared with g[927]. That value selects the leading position
            // for the summary: row index 0, or ahead of the numeric columns. Any other value puts
            // the summary last.
            string placement = GetSetting(raldaDex.g[922]);
            // label is used once: in the row layouts it fills the summary cell of the first text
            // column, and in the column layouts it names the summary column.
            string label = GetSetting(raldaDex.g[699]);
            // keepAll chooses between keeping every original row or column next to the summary and
            // keeping only the range that was not summarized.
            bool keepAll = IsSettingTrue(raldaDex.g[923]);
            if (NamedTables != null && NamedTables.TryGetValue("ᴁ Current Table", out aeTable table))
            {
                // rowCount is captured before any column is replaced. Every row loop and every new
                // array size below is based on it.
                int rowCount = table.RowCount;
                // Further down, columns with code 1 are read from TextData, code 2 from NumberData
                // and code 3 from DateData. Code 0 is only looked for in this scan.
                int firstUnknown = -1;
                int firstText = -1;
                // Records the first key with code 0 and the first key with code 1, in the
                // dictionary's enumeration order. Once either one is set, later columns with that
                // code are passed over.
                foreach (int i in table.ColumnTypeCodes.Keys)
                {
                    if (table.ColumnTypeCodes[i] == 0 && firstUnknown < 0)
                    {
                        firstUnknown = i;
                    }
                    else if (table.ColumnTypeCodes[i] == 1 && firstText < 0)
                    {
                        firstText = i;
                    }
                }
                // Only when no code-1 column exists does the first code-0 column receive a string
                // array of RowCount nulls. The row layouts below write the label only into a
                // column with code 1.
                if (firstText == -1 && firstUnknown > -1)
                {
                    table.SetColumn(firstUnknown, new string[table.RowCount]);
                }
                // numericColumns holds the keys of code-2 columns in enumeration order. The row
                // layouts use each key directly. The column layouts treat positions in this list
                // as their axis, so start, end, keepStart and keepEnd there are list positions,
                // not keys.
                List<int> numericColumns = new List<int>();
                foreach (int i in table.ColumnTypeCodes.Keys)
                {
                    if (table.ColumnTypeCodes[i] == 2)
                    {
                        numericColumns.Add(i);
                    }
                }
                // numericCount bounds the per-column loops on the row axis and is the length of
                // the axis on the column axis.
                int numericCount = numericColumns.Count();
                // This early check is the only one that awaits. Task.Yield makes the method return
                // to its caller asynchronously before reporting g[48]. Nothing has been summarized
                // at this point, but the SetColumn call above has already run.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return raldaDex.g[48];
                }
                // Row axis: the aggregate runs down each numeric column over a range of rows and
                // gives one value per numeric column. Any other axis value takes the column branch
                // further down.
                if (axis == raldaDex.g[924]) // If Row
                {
                    // Clamping keeps rowCount - amount from going negative in the Bottom and Right
                    // cases. Example: with 4 rows and amount 10, amount becomes 4.
                    if (amount > rowCount)
                    {
                        amount = rowCount;
                    }
                    // start..end (end exclusive) is the range that is summarized;
                    // keepStart..keepEnd (end exclusive) is the range copied when keepAll is
                    // false. By default every row is summarized and the kept range is empty. Each
                    // matched prefix below splits the rows into two parts that together cover
                    // 0..rowCount.
                    int start = 0;
                    int end = rowCount;
                    int keepStart = rowCount;
                    int keepEnd = rowCount;
                    // Matching uses StartsWith, so a position that only begins with the g entry
                    // still selects this case. The tests run in this order and the first match
                    // wins.
                    if (position.StartsWith(raldaDex.g[435])) //Top 
                    {
                        // Example with rowCount 10 and amount 3: rows 0 to 2 are summarized and
                        // rows 3 to 9 are kept.
                        end = amount ;
                        keepStart = amount ;
                    }
                    else if (position.StartsWith(raldaDex.g[438])) //Bottom
                    {
                        // Example with rowCount 10 and amount 3: rows 7 to 9 are summarized and
                        // rows 0 to 6 are kept.
                        start = rowCount - amount ;
                        keepStart = 0 ;
                        keepEnd = rowCount - amount;
                    }
                    else if (position.StartsWith(raldaDex.g[925])) //Left
                    {
                        // Here amount counts the rows kept at the start. With rowCount 10 and
                        // amount 3, rows 0 to 2 are kept and rows 3 to 9 are summarized.
                        start = amount ;
                        keepStart = 0 ;
                        keepEnd = amount;
                    }
                    else if (position.StartsWith(raldaDex.g[926])) //Right
                    {
                        // Here amount counts the rows kept at the end. With rowCount 10 and amount
                        // 3, rows 0 to 6 are summarized and rows 7 to 9 are kept.
                        end = rowCount - amount ;
                        keepStart = end ;
                    }
                    // This array is indexed by column key, not by position in numericColumns, so
                    // every key must be below ColumnNames.Count. Entries for non-numeric keys stay
                    // null.
                    double?[] summary = new double?[table.ColumnNames.Count];
                    // Each aggregate branch below visits numericColumns in list order and checks
                    // cts after each column, so a cancelled run stops after at most one more
                    // column.
                    if (function == AggregateFunction.Aexj6kv) //First 
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            // NumberData is indexed by the column key, the same key that indexes
                            // summary, so the two arrays line up for each numeric column.
                            double?[] colData = table.NumberData[i];
                            double? value = null;
                            for (int j = start; j < end; j++)
                            {
                                // Nulls and zeros are both skipped, so the result is the first
                                // non-zero value in the range. Example: rows holding null, 0, 5, 7
                                // give 5. A range of only zeros and nulls gives null.
                                if (colData[j] != null && colData[j] != 0)
                                {
                                    value = colData[j];
                                    break;
                                }
                            }
                            summary[i] = value;
                            if (cts.IsCancellationRequested)
                            {
                                // Returning here leaves NamedTables untouched, because the new
                                // table is built only after all summaries are done.
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AexVkk) //Last 
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            double? value = null;
                            // There is no break, so each later non-null, non-zero value overwrites
                            // the previous one. Example: 4, 0, 9, null gives 9.
                            for (int j = start; j < end; j++)
                            {
                                if (colData[j] != null && colData[j] != 0)
                                {
                                    value = colData[j];
                                }
                            }
                            summary[i] = value;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.Ae1vb6bK) //Start 
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            // Reads the raw cell at the first summarized row, null included. An
                            // empty range, where start equals end, gives null instead of reading
                            // outside the range.
                            summary[i] = start < end ? colData[start] : null;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.Ae4v7gvb) //End 
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            // Reads the cell at the last summarized row, end - 1. An empty range
                            // gives null.
                            summary[i] = start < end ? colData[end - 1] : null;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AebJQv) //Sum
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            // value starts as null and stays null when every cell in the range is
                            // null. An all-null range therefore sums to null, not 0.
                            double? value = null;
                            for (int j = start; j < end; j++)
                            {
                                if (colData[j] != null)
                                {
                                    if (value == null)
                                    {
                                        value = colData[j];
                                    }
                                    else
                                    {
                                        // Nullable addition; both operands are non-null here, so
                                        // the sum never turns back into null.
                                        value = (value + colData[j]);
                                    }
                                }
                            }
                            summary[i] = value;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AekG9k0g) //Mean
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            double? value = null;
                            // total counts only non-null cells, so a null adds nothing to the sum
                            // and nothing to the divisor. Example: 2, null, 4 gives 6 / 2 = 3.
                            int total = 0;
                            for (int j = start; j < end; j++)
                            {
                                if (colData[j] != null)
                                {
                                    if (value == null)
                                    {
                                        value = colData[j];
                                    }
                                    else
                                    {
                                        value = (value + colData[j]);
                                    }
                                    total += 1;
                                }
                            }
                            // With no non-null cells, summary[i] is not assigned and keeps its
                            // initial null.
                            if (value != null && total > 0)
                            {
                                summary[i] = (value / total);
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AevXXj) //Median
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            // A new list is built for each column. Nulls are left out before
                            // sorting, so the middle is found among real values only.
                            List<double?> values = new List<double?>();
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            for (int j = start; j < end; j++)
                            {
                                double? v = colData[j];
                                if (v != null)
                                {
                                    values.Add(v);
                                }
                            }
                            // Sorting is required before indexing the middle. The list holds only
                            // non-null values, so the nullable comparison orders them as plain
                            // numbers.
                            values.Sort();
                            // Even count: the average of the two middle values; 1, 3, 4, 8 takes
                            // indices 1 and 2 and gives 3.5. Odd count: the value at index n / 2;
                            // 2, 5, 9 gives 5.
                            if (values.Count > 1)
                            {
                                if (values.Count % 2 == 0)
                                {
                                    int formerIndex = values.Count / 2 - 1;
                                    summary[i] = ((values[formerIndex] + values[formerIndex+1]) / 2);
                                }
                                else
                                {
                                    int formerIndex = values.Count / 2;
                                    summary[i] = values[formerIndex];
                                }
                            }
                            else if (values.Count > 0)
                            {
                                summary[i] = values[0] ;
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AeBJQZ) //Q1
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            // Values are unwrapped to double here, unlike the median's list,
                            // because the interpolation below uses plain double arithmetic.
                            List<double> values = new List<double>();
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            for (int j = start; j < end; j++)
                            {
                                double? v = colData[j];
                                if (v != null)
                                {
                                    values.Add((double)v);
                                }
                            }
                            values.Sort();
                            // For n above 2, the lower index is (n + 2) / 4 - 1 by integer
                            // division. The remainder (n + 2) % 4, in quarters, is the share of
                            // the gap to the next value that gets added. Example with values 1 to
                            // 5: index 0, adjustment 0.75, result 1.75. With n of 3 the index is
                            // 0, so formerIndex + 1 stays in range.
                            if (values.Count > 2)
                            {
                                int formerIndex = (values.Count + 2) / 4 - 1;
                                double spacing = values[formerIndex + 1] - values[formerIndex];
                                double adjustment = Convert.ToDouble((values.Count + 2) % 4) / 4 ;
                                summary[i] = values[formerIndex] + (adjustment * spacing);
                            }
                            else if (values.Count > 0)
                            {
                                summary[i] = values[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AeB9j1qQ) //Q3 
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            List<double> values = new List<double>();
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            for (int j = start; j < end; j++)
                            {
                                double? v = colData[j];
                                if (v != null)
                                {
                                    values.Add((double)v);
                                }
                            }
                            values.Sort();
                            if (values.Count > 2)
                            {
                                // The Q3 lower index is (3n + 2) / 4 - 1 by integer division, and
                                // the remainder of (3n + 2) % 4, in quarters, is the share of the
                                // gap added. Example with n = 5 and values 1..5: index 3,
                                // adjustment 0.25, result 4.25. For every n above 2 the index
                                // stays at most n - 2, so formerIndex + 1 is in range.
                                int formerIndex = (3*values.Count + 2) / 4 - 1;
                                double spacing = values[formerIndex + 1] - values[formerIndex];
                                double adjustment = Convert.ToDouble((3*values.Count + 2) % 4) / 4;
                                summary[i] = values[formerIndex] + (adjustment * spacing);
                            }
                            else if (values.Count > 1)
                            {
                                // With exactly two values, the larger one is used; the Q1 branch
                                // takes the smaller one in the same case.
                                summary[i] = values[1];
                            }
                            else if (values.Count > 0)
                            {
                                summary[i] = values[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.Aek2gV4y)
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            double? value = null;
                            for (int j = start; j < end; j++)
                            {
                                if (colData[j] != null)
                                {
                                    if (value == null)
                                    {
                                        value = colData[j];
                                    }
                                    else
                                    {
                                        if (value > colData[j])
                                        {
                                            value = colData[j];
                                        }
                                    }
                                }
                            }
                            summary[i] = value;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.Aek1g9vB)
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            double? value = null;
                            for (int j = start; j < end; j++)
                            {
                                if (colData[j] != null)
                                {
                                    if (value == null)
                                    {
                                        value = colData[j];
                                    }
                                    else
                                    {
                                        if (value < colData[j])
                                        {
                                            value = colData[j];
                                        }
                                    }
                                }
                            }
                            summary[i] = value;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AevB8b3j) //Count
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            int count = 0;
                            for (int j = start; j < end; j++)
                            {
                                if (colData[j] != null)
                                {
                                    count += 1;
                                }
                            }
                            summary[i] = count;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AexzzY)
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            int count = 0;
                            for (int j = start; j < end; j++)
                            {
                                if (colData[j] != null)
                                {
                                    count += 1;
                                }
                            }
                            summary[i] = count;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AexvkZ) //Distinct
                    {
                        for (int id = 0; id < numericCount; id++)
                        {
                            int i = numericColumns[id];
                            double?[] colData = table.NumberData[i];
                            // Distinctness is checked with List.Contains, a linear scan, so the
                            // cost grows with the square of the number of values per column.
                            // Example: 3, 3, null, 5 gives 2.
                            List<double?> distinct = new List<double?>();
                            for (int j = start; j < end; j++)
                            {
                                if (colData[j] != null)
                                {
                                    double? v = colData[j];
                                    if (!distinct.Contains(v))
                                    {
                                        distinct.Add(v);
                                    }
                                }
                            }
                            summary[i] = distinct.Count();
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    // Both layouts build a new aeTable from the original's columns in
                    // ColumnTypeCodes order. If cancellation interrupts the copy, the method
                    // returns before the stored table is replaced.
                    if (keepAll)
                    {
                        aeTable result = new aeTable();
                        // keepAll keeps every original row and adds one summary row. Example with
                        // rowCount 4: size is 5. With the g[927] placement the rows move to
                        // indices 1 to 4 and the summary sits at 0; otherwise the rows stay at 0
                        // to 3 and the summary sits at 4.
                        int size = rowCount + 1;
                        int offset = 0;
                        int summaryIndex = size - 1;
                        if (placement == raldaDex.g[927])
                        {
                            offset = 1;
                            summaryIndex = 0;
                        }
                        // first makes only the first text column carry the label. Other text
                        // columns keep null in the summary row.
                        bool first = true;
                        foreach (int i in table.ColumnTypeCodes.Keys)
                        {
                            if (table.ColumnTypeCodes[i] == 1)
                            {
                                string[] source = table.TextData[i];
                                string[] target = new string[size];
                                for (int j = 0; j < rowCount; j++)
                                {
                                    // offset shifts every copied row down by one when the summary
                                    // takes index 0.
                                    target[j + offset] = source[j];
                                }
                                if (first == true)
                                {
                                    target[summaryIndex] = label;
                                    first = false;
                                }
                                // Each new column keeps the original column's label, so names
                                // carry over while the data grows by one row.
                                result.addColumn(target, table.GetColumnLabel(i));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (table.ColumnTypeCodes[i] == 2)
                            {
                                double?[] source = table.NumberData[i];
                                double?[] target = new double?[size];
                                for (int j = 0; j < rowCount; j++)
                                {
                                    target[j + offset] = source[j];
                                }
                                // summary is indexed by column key, so each numeric column gets
                                // its own aggregate in the summary row. For an unmatched aggregate
                                // this is null.
                                target[summaryIndex] = summary[i];
                                result.addColumn(target, table.GetColumnLabel(i));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (table.ColumnTypeCodes[i] == 3)
                            {
                                // Date columns get no summary value; their summary cell stays
                                // null.
                                DateTime?[] source = table.DateData[i];
                                DateTime?[] target = new DateTime?[size];
                                for (int j = 0; j < rowCount; j++)
                                {
                                    target[j + offset] = source[j];
                                }
                                result.addColumn(target, table.GetColumnLabel(i));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else
                            {
                                // Columns with any other code are recreated from their label only,
                                // with no data copied.
                                result.AddEmptyColumn(table.GetColumnLabel(i));
                            }
                        }
                        // Only now does the key point at the new table. The original table object
                        // is left as it was, apart from the earlier SetColumn call.
                        NamedTables["ᴁ Current Table"] = result;
                    }
                    else
                    {
                        aeTable result = new aeTable();
                        // The new table holds the kept rows plus one summary row. Example with
                        // rowCount 10, amount 3 and the Top prefix: rows 3 to 9 are kept and size
                        // is 8, so the kept rows fill 0 to 6 or 1 to 7 depending on placement. If
                        // no prefix matched, keepStart equals keepEnd and the table holds only the
                        // summary row.
                        int size = keepEnd - keepStart + 1;
                        int offset = 0;
                        int summaryIndex = size - 1;
                        if (placement == raldaDex.g[927])
                        {
                            offset = 1;
                            summaryIndex = 0;
                        }
                        bool first = true;
                        foreach (int i in table.ColumnTypeCodes.Keys)
                        {
                            if (table.ColumnTypeCodes[i] == 1)
                            {
                                string[] source = table.TextData[i];
                                string[] target = new string[size];
                                // op is the write position in the new column, kept separate from
                                // j, because the kept range usually does not start at row 0.
                                int op = offset;
                                for (int j = keepStart; j < keepEnd; j++)
                                {
                                    target[op] = source[j];
                                    op += 1;
                                }
                                if (first == true)
                                {
                                    // The label goes into the summary cell of the first text
                                    // column only; the summary row has no other text.
                                    target[summaryIndex] = label;
                                    first = false;
                                }
                                result.addColumn(target, table.GetColumnLabel(i));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (table.ColumnTypeCodes[i] == 2)
                            {
                                double?[] source = table.NumberData[i];
                                double?[] target = new double?[size];
                                int op = offset;
                                for (int j = keepStart; j < keepEnd; j++)
                                {
                                    target[op] = source[j];
                                    op += 1;
                                }
                                // The summary cell sits either before or after the copied rows,
                                // depending on the offset chosen above.
                                target[summaryIndex] = summary[i];
                                result.addColumn(target, table.GetColumnLabel(i));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (table.ColumnTypeCodes[i] == 3)
                            {
                                DateTime?[] source = table.DateData[i];
                                DateTime?[] target = new DateTime?[size];
                                int op = offset;
                                for (int j = keepStart; j < keepEnd; j++)
                                {
                                    // Date cells are copied for kept rows only; the summary cell
                                    // stays null.
                                    target[op] = source[j];
                                    op += 1;
                                }
                                result.addColumn(target, table.GetColumnLabel(i));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else
                            {
                                result.AddEmptyColumn(table.GetColumnLabel(i));
                            }
                        }
                        // The summarized rows are dropped here; only the kept range and the
                        // summary row remain under the key.
                        NamedTables["ᴁ Current Table"] = result;
                    }

                }
                else //If Column
                {
                    // Column axis: the aggregate runs across numeric columns for each row and
                    // gives one value per row. amount is clamped to the number of numeric columns,
                    // so numericCount - amount stays non-negative.
                    if (amount > numericCount)
                    {
                        amount = numericCount;
                    }
                    // This is the same split as on the row axis, but over positions
                    // 0..numericCount. Example with keys 2, 4, 5, 7 and amount 1: Top summarizes
                    // position 0 (key 2) and keeps positions 1 to 3. By default every numeric
                    // column is summarized and none is kept.
                    int start = 0;
                    int end = numericCount;
                    int keepStart = numericCount;
                    int keepEnd = numericCount;
                    if (position.StartsWith(raldaDex.g[435])) //Top 
                    {
                        end = amount ;
                        keepStart = amount;
                    }
                    else if (position.StartsWith(raldaDex.g[438])) //Bottom
                    {
                        start = numericCount - amount;
                        keepStart = 0;
                        keepEnd = numericCount - amount;
                    }
                    else if (position.StartsWith(raldaDex.g[925])) //Left
                    {
                        start = amount;
                        keepStart = 0;
                        keepEnd = amount;
                    }
                    else if (position.StartsWith(raldaDex.g[926])) //Right
                    {
                        end = numericCount - amount;
                        keepStart = numericCount - amount;
                    }
                    // There is one summary value per row. An entry stays null wherever an
                    // aggregate finds nothing.
                    double?[] summary = new double?[rowCount];
                    if (function == AggregateFunction.Aexj6kv) //First 
                    {
                        // For each row, scans the summarized columns in list order and stores the
                        // first non-null, non-zero cell. Rows without one keep null.
                        for (int j = 0; j < rowCount; j++)
                        {
                            for (int c = start; c < end; c++)
                            {
                                int i = numericColumns[c];
                                double?[] colData = table.NumberData[i];
                                if (colData[j] != null && colData[j] != 0)
                                {
                                    summary[j] = colData[j];
                                    break;
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AexVkk) //Last 
                    {
                        // Overwrites on every non-null, non-zero cell, so the last such cell in
                        // list order remains.
                        for (int j = 0; j < rowCount; j++)
                        {
                            for (int c = start; c < end; c++)
                            {
                                int i = numericColumns[c];
                                double?[] colData = table.NumberData[i];
                                if (colData[j] != null && colData[j] != 0)
                                {
                                    summary[j] = colData[j];
                                }


                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.Ae1vb6bK) //Start 
                    {
                        // The start < end condition in the loop header skips the loop entirely for
                        // an empty range, leaving every row null. Otherwise each row takes its
                        // cell from the column at position start.
                        for (int j = 0; j < rowCount && start < end; j++)
                        {
                            int columnIndex = start;
                            int i = numericColumns[columnIndex];
                            double?[] colData = table.NumberData[i];
                            summary[j] = colData[j];
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.Ae4v7gvb) //End 
                    {
                        // Each row takes its cell from the column at position end - 1, the last
                        // summarized column.
                        for (int j = 0; j < rowCount && start < end; j++)
                        {
                            int columnIndex = end - 1;
                            int i = numericColumns[columnIndex];
                            double?[] colData = table.NumberData[i];
                            summary[j] = colData[j];
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AebJQv) //Sum 
                    {
                        // Columns form the outer loop and rows the inner one, so cancellation is
                        // checked once per column. Each row's sum stays null until a non-null cell
                        // reaches it.
                        for (int c = start; c < end; c++)
                        {
                            int i = numericColumns[c];
                            double?[] colData = table.NumberData[i];
                            for (int j = 0; j < rowCount; j++)
                            {
                                if (colData[j] != null)
                                {
                                    if (summary[j] == null)
                                    {
                                        summary[j] = colData[j];
                                    }
                                    else
                                    {
                                        summary[j] = (summary[j] + colData[j]);
                                    }
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AekG9k0g) //Mean 
                    {
                        // entries[j] counts the non-null cells added into row j. The division
                        // waits until every column has been added. Example: row cells 2, null, 7
                        // give 9 / 2 = 4.5.
                        int[] entries = new int[rowCount];
                        for (int c = start; c < end; c++)
                        {
                            int i = numericColumns[c];
                            double?[] colData = table.NumberData[i];
                            for (int j = 0; j < rowCount; j++)
                            {
                                if (colData[j] != null)
                                {
                                    if (summary[j] == null)
                                    {
                                        summary[j] = colData[j];
                                    }
                                    else
                                    {
                                        summary[j] = summary[j] + colData[j];
                                    }
                                    entries[j] += 1;
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                        // Runs only after all columns, because the sums are complete only then.
                        // Rows with no values keep null.
                        for (int j = 0; j < rowCount; j++)
                        {
                            if (summary[j] != null && entries[j] > 0)
                            {
                                summary[j] = summary[j] / entries[j];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AevXXj) //Median 
                    {
                        // Builds, for each row, a sorted list of its non-null cells across the
                        // summarized columns, then takes the middle the same way as the row-axis
                        // median. Example: cells 6, null, 2, 4 give 4.
                        for (int j = 0; j < rowCount; j++)
                        {
                            List<double?> values = new List<double?>();
                            for (int c = start; c < end; c++)
                            {
                                int i = numericColumns[c];
                                // Reads the cell for row j straight from the column's array,
                                // without keeping the array.
                                double? v = table.NumberData[i][j];
                                if (v != null)
                                {
                                    values.Add(v);
                                }
                            }
                            values.Sort();
                            if (values.Count > 1)
                            {
                                if (values.Count % 2 == 0)
                                {
                                    int formerIndex = values.Count / 2 - 1;
                                    summary[j] = ((values[formerIndex] + values[formerIndex + 1]) / 2);
                                }
                                else
                                {
                                    int formerIndex = values.Count / 2;
                                    summary[j] = values[formerIndex];
                                }
                            }
                            else if (values.Count == 1)
                            {
                                summary[j] = values[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AeBJQZ) //Q1 
                    {
                        // Q1 for each row across the summarized columns, with the same index and
                        // quarter adjustment as the row-axis Q1. One or two values give the
                        // smallest.
                        for (int j = 0; j < rowCount; j++)
                        {
                            List<double> values = new List<double>();
                            for (int c = start; c < end; c++)
                            {
                                int i = numericColumns[c];
                                double? v = table.NumberData[i][j];
                                if (v != null)
                                {
                                    values.Add((double)v);
                                }
                            }
                            values.Sort();
                            if (values.Count > 2)
                            {
                                // Example with 4 values 10, 20, 30, 40: index 0, adjustment 0.5,
                                // result 15.
                                int formerIndex = (values.Count + 2) / 4 - 1;
                                double spacing = values[formerIndex + 1] - values[formerIndex];
                                double adjustment = Convert.ToDouble((values.Count + 2) % 4) / 4;
                                summary[j] = values[formerIndex] + (adjustment * spacing);
                            }
                            else if (values.Count > 0)
                            {
                                summary[j] = values[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AeB9j1qQ) //Q3 
                    {
                        // Q3 for each row across the summarized columns. One value gives itself
                        // and two values give the larger.
                        for (int j = 0; j < rowCount; j++)
                        {
                            List<double> values = new List<double>();
                            for (int c = start; c < end; c++)
                            {
                                int i = numericColumns[c];
                                double? v = table.NumberData[i][j];
                                if (v != null)
                                {
                                    values.Add((double)v);
                                }
                            }
                            values.Sort();
                            if (values.Count > 2)
                            {
                                // This is the same formula as the row-axis Q3. With n of 3 the
                                // index is 1 and the adjustment 0.75, so values 1, 2, 3 give 2.75.
                                int formerIndex = (3 * values.Count + 2) / 4 - 1;
                                double spacing = values[formerIndex + 1] - values[formerIndex];
                                double adjustment = Convert.ToDouble((3 * values.Count + 2) % 4) / 4;
                                summary[j] = values[formerIndex] + (adjustment * spacing);
                            }
                            else if (values.Count > 1)
                            {
                                summary[j] = values[1];
                            }
                            else if (values.Count > 0)
                            {
                                summary[j] = values[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.Aek2gV4y)
                    {
                        for (int c = start; c < end; c++)
                        {
                            int i = numericColumns[c];
                            double?[] colData = table.NumberData[i];
                            for (int j = 0; j < rowCount; j++)
                            {
                                if (colData[j] != null)
                                {
                                    if (summary[j] == null)
                                    {
                                        summary[j] = colData[j];
                                    }
                                    else
                                    {
                                        if (summary[j] > colData[j])
                                        {
                                            summary[j] = colData[j];
                                        }
                                    }
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.Aek1g9vB)
                    {
                        for (int c = start; c < end; c++)
                        {
                            int i = numericColumns[c];
                            double?[] colData = table.NumberData[i];
                            for (int j = 0; j < rowCount; j++)
                            {
                                if (colData[j] != null)
                                {
                                    if (summary[j] == null)
                                    {
                                        summary[j] = colData[j];
                                    }
                                    else
                                    {
                                        if (summary[j] < colData[j])
                                        {
                                            summary[j] = colData[j];
                                        }
                                    }
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AevB8b3j) //Count 
                    {
                        for (int c = start; c < end; c++)
                        {
                            int i = numericColumns[c];
                            double?[] colData = table.NumberData[i];
                            for (int j = 0; j < rowCount; j++)
                            {
                                if (c == start)
                                {
                                    summary[j] = 0;
                                }
                                if (colData[j] != null)
                                {
                                    summary[j] = (summary[j] + 1);
                                }
                            }
                        }
                    }
                    else if (function == AggregateFunction.AexzzY)
                    {
                        for (int c = start; c < end; c++)
                        {
                            int i = numericColumns[c];
                            double?[] colData = table.NumberData[i];
                            for (int j = 0; j < rowCount; j++)
                            {
                                if (c == start)
                                {
                                    summary[j] = 0;
                                }
                                if (colData[j] != null)
                                {
                                    summary[j] = (summary[j] + 1);
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AggregateFunction.AexvkZ) //Distinct 
                    {
                        // Counts the distinct non-null values in each row across the summarized
                        // columns, using the same linear Contains check as the row axis. Example:
                        // 1, 1, 2 gives 2.
                        for (int j = 0; j < rowCount; j++)
                        {
                            List<double?> distinct = new List<double?>();
                            for (int c = start; c < end; c++)
                            {
                                int i = numericColumns[c];
                                double?[] colData = table.NumberData[i];
                                if (colData[j] != null && !distinct.Contains(colData[j]))
                                {
                                    distinct.Add(colData[j]);
                                }
                            }
                            summary[j] = distinct.Count();
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    if (keepAll)
                    {
                        // This is the only branch that changes the existing table in place instead
                        // of building a new one. With the g[927] placement, the summary goes to
                        // InsertColumn along with the key of the first numeric column. When there are no
                        // numeric columns it falls back to appending.
                        if (placement == raldaDex.g[927] && numericCount > 0)
                        {
                            int i = numericColumns[0];
                            // The summary column uses label as its name, and its length is
                            // rowCount, matching the table's other columns.
                            table.InsertColumn(i, summary, label);
                        }
                        else
                        {
                            // Any other placement, or a table without numeric columns, appends the
                            // summary after every existing column.
                            table.addColumn(summary, label);
                        }
                        // Reassigning the same instance keeps the key pointing at the table that
                        // now holds the summary column; nothing is dropped in this case.
                        NamedTables["ᴁ Current Table"] = table;
                    }
                    else
                    {
                        // The new table takes text and date columns whole, takes only the kept
                        // numeric columns, and adds the summary column in its chosen place.
                        aeTable result = new aeTable();
                        // Both bounds default to ColumnNames.Count. When keepStart equals
                        // numericCount (no position prefix matched), firstKept keeps that default
                        // and no numeric column passes the key test below. Text and date columns
                        // are always kept whole.
                        int firstKept = table.ColumnNames.Count;
                        int lastKept = table.ColumnNames.Count;
                        if (keepStart < numericCount)
                        {
                            // firstKept is the key at the first kept position. With keys 2, 4, 5,
                            // 7 and amount 1, Top gives keepStart 1 and firstKept 4, while Bottom
                            // gives keepStart 0 and firstKept 2.
                            firstKept = numericColumns[keepStart];
                        }
                        if (keepEnd < numericCount + 1)
                        {
                            // When keepEnd is within numericCount + 1, lastKept is the key at the
                            // last kept position. With the same keys, Top gives 7 and Bottom gives
                            // 5. A keepEnd of 0 means nothing is kept, and -1 makes the range test
                            // fail for every key.
                            lastKept = keepEnd > 0 ? numericColumns[keepEnd - 1] : -1;
                        }
                        bool first = true;
                        foreach (int i in table.ColumnTypeCodes.Keys)
                        {
                            if (table.ColumnTypeCodes[i] == 1)
                            {
                                // Text columns are passed to the new table unchanged, with no
                                // summary row added.
                                result.addColumn(table.TextData[i], table.GetColumnLabel(i));
                            }
                            else if (table.ColumnTypeCodes[i] == 2)
                            {
                                // With the g[927] placement, the summary column goes in just
                                // before the first numeric column reached, whether or not that
                                // column is kept.
                                if (first == true && placement == raldaDex.g[927])
                                {
                                    result.addColumn(summary, label);
                                    first = false;
                                }
                                // The test compares key values. It keeps exactly the kept
                                // positions when numericColumns lists its keys in ascending order,
                                // as in the examples above.
                                if (i >= firstKept && i <= lastKept)
                                {
                                    result.addColumn(table.NumberData[i], table.GetColumnLabel(i));
                                }
                            }
                            else if (table.ColumnTypeCodes[i] == 3)
                            {
                                // Date columns, like text columns, are kept whole whatever the
                                // position.
                                result.addColumn(table.DateData[i], table.GetColumnLabel(i));
                            }
                            else
                            {
                                result.AddEmptyColumn(table.GetColumnLabel(i));
                            }
                            // Cancellation here stops the copy before the result is stored, so the
                            // key keeps the original table.
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                        // Any other placement appends the summary as the last column, after every
                        // original column has been visited.
                        if (placement != raldaDex.g[927])
                        {
                            result.addColumn(summary, label);
                        }
                        // The dropped numeric columns are gone from the stored table; the original
                        // instance is no longer referenced by this key.
                        NamedTables["ᴁ Current Table"] = result;
                    }
                }
            }
            // Reached after the result has been stored. Null signals completion, while g[48]
            // signals cancellation.
            return null;
        }
    }
}
