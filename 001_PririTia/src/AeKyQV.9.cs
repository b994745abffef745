/*
 * Summarises the table stored under "ᴁ Current Table" in Aekxz5w, adds the result as one extra row
 * or one extra column, and writes the resulting table back under the same key. The settings are
 * read first through Ae7xY5gk, AeJ0gv6x, Ae5j0qKj and AeQ8q1jB. The type codes in table.Ae7x4xK0v
 * then decide how each column is treated: code 2 is numeric (Ae2jw3x0b), code 1 is text (Aexbw3z)
 * and code 3 is date (Aex5bBq). A range option and rangeCount split either the rows or the numeric
 * columns into a summarised slice and a kept slice, and one AeJ8bvk function turns the summarised
 * slice into a results array. The table is then rebuilt from the kept slice plus the results. The
 * token is polled after each column or row, and a cancelled run returns raldaDex.g[48] before the
 * stored entry is replaced, apart from any effect of the Ae7x7xGx call made before the first
 * check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {


        /// <summary>
        /// Summarises the current table in one of two modes and replaces the entry under "ᴁ Current
        /// Table" with the result. In row mode each numeric column is summarised over a range of
        /// rows, and the results form one extra row. Otherwise each row is summarised over a range
        /// of numeric columns, and the results form one extra column. Returns null when finished
        /// and raldaDex.g[48] when cancellation is seen.
        /// </summary>
        private async Task<string?> AexkxV(string p, CancellationTokenSource cts)
        {
            // If no entry exists, an empty aeTable built with this owner is stored first, so the
            // lookup below finds one.
            if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
            }
            // Each setting is fetched with a key from raldaDex.g. aggregateMode is compared with
            // g[897] to choose row or column mode. rangeOption and rangeCount set the split,
            // function picks the summary, position is compared with g[900] to place the result,
            // label goes into the result's text cell or is passed with the result column, and
            // keepAll decides whether unsummarised data survives.
            string aggregateMode = Ae7xY5gk(raldaDex.g[893]);
            // The empty-string fallback lets the StartsWith tests below run without a separate
            // null check.
            string rangeOption = Ae7xY5gk(raldaDex.g[894]) ?? string.Empty;
            int rangeCount = AeJ0gv6x(raldaDex.g[892]);
            AeJ8bvk function = Ae5j0qKj(Ae7xY5gk(raldaDex.g[676]));
            string position = Ae7xY5gk(raldaDex.g[895]);
            string label = Ae7xY5gk(raldaDex.g[674]);
            bool keepAll = AeQ8q1jB(raldaDex.g[896]);
            // All the work happens inside this block, and the method returns null when it ends.
            if (Aekxz5w != null && Aekxz5w.TryGetValue("ᴁ Current Table", out aeTable? table))
            {
                // rowCount comes from the table itself, and every column array below is read from
                // index 0 to rowCount - 1, so each array is expected to hold at least that many
                // entries.
                int rowCount = table.Aek3xqV;
                // One pass over the type codes records the first key with code 0 and the first
                // with code 1. A value of -1 means none was found, and the < 0 tests keep only the
                // first key of each code in the dictionary's enumeration order.
                int firstEmptyColumn = -1;
                int firstTextColumn = -1;
                foreach (int column in table.Ae7x4xK0v.Keys)
                {
                    if (table.Ae7x4xK0v[column] == 0 && firstEmptyColumn < 0)
                    {
                        firstEmptyColumn = column;
                    }
                    else if (table.Ae7x4xK0v[column] == 1 && firstTextColumn < 0)
                    {
                        firstTextColumn = column;
                    }
                }
                // When the table has no code-1 column but does have a code-0 column, the first
                // such column is handed a new string array of rowCount null entries through
                // Ae7x7xGx. The label written later goes only into the first code-1 column.
                if (firstTextColumn == -1 && firstEmptyColumn > -1)
                {
                    table.Ae7x7xGx(firstEmptyColumn, new string[table.Aek3xqV]);
                }
                // numericColumns holds the code-2 keys in enumeration order. Row mode walks this
                // list, and column mode treats its ranges as positions in the list, not as keys.
                List<int> numericColumns = new List<int>();
                foreach (int column in table.Ae7x4xK0v.Keys)
                {
                    if (table.Ae7x4xK0v[column] == 2)
                    {
                        numericColumns.Add(column);
                    }
                }
                int numericCount = numericColumns.Count();
                // This is the only await in the method. When no cancellation is pending the whole
                // method runs synchronously on the caller's thread and the returned task is
                // already complete. Later checks return g[48] directly without yielding.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return raldaDex.g[48];
                }
                // Row mode. Each range option splits the rows into a summarised slice [startRow,
                // endRow) and a kept slice [keepStart, keepEnd). When no option matches, all rows
                // are summarised and none are kept. Example with rowCount 10 and rangeCount 3: the
                // raldaDex.g[430] option summarises rows 0-2 and keeps 3-9; g[433] summarises 7-9
                // and keeps 0-6; g[898] summarises 3-9 and keeps 0-2; g[899] summarises 0-6 and
                // keeps 7-9.
                if (aggregateMode == raldaDex.g[897])
                {
                    // Clamping keeps the range inside the rows: with rowCount 4 and rangeCount 10,
                    // the g[430] option summarises rows 0-3 and keeps none.
                    if (rangeCount > rowCount)
                    {
                        rangeCount = rowCount;
                    }
                    // These defaults cover the case where no option matches. The whole table is
                    // summarised, and keepStart equals keepEnd, so the kept slice is empty.
                    int startRow = 0;
                    int endRow = rowCount;
                    int keepStart = rowCount;
                    int keepEnd = rowCount;
                    // StartsWith means the option only has to begin with the listed value, and the
                    // first match in this order wins. Under g[430] the first rangeCount rows are
                    // summarised and the rest kept.
                    if (rangeOption.StartsWith(raldaDex.g[430]))
                    {
                        endRow = rangeCount;
                        keepStart = rangeCount;
                    }
                    else if (rangeOption.StartsWith(raldaDex.g[433]))
                    {
                        // Under g[433] the last rangeCount rows are summarised. With rowCount 6
                        // and rangeCount 2, rows 4-5 are summarised and 0-3 kept.
                        startRow = rowCount - rangeCount;
                        keepStart = 0;
                        keepEnd = rowCount - rangeCount;
                    }
                    else if (rangeOption.StartsWith(raldaDex.g[898]))
                    {
                        // Under g[898] the first rangeCount rows are kept. With rowCount 6 and
                        // rangeCount 2, rows 0-1 are kept and 2-5 summarised.
                        startRow = rangeCount;
                        keepStart = 0;
                        keepEnd = rangeCount;
                    }
                    else if (rangeOption.StartsWith(raldaDex.g[899]))
                    {
                        // Under g[899] the last rangeCount rows are kept. With rowCount 6 and
                        // rangeCount 2, rows 0-3 are summarised and 4-5 kept, because keepEnd
                        // stays at rowCount.
                        endRow = rowCount - rangeCount;
                        keepStart = endRow;
                    }
                    // results is indexed by column key, not by position in numericColumns, so
                    // every code-2 key must be below table.AeJBQ6w.Count. Entries for other
                    // columns stay null, and if function matches no branch below, every entry
                    // stays null.
                    double?[] results = new double?[table.AeJBQ6w.Count];
                    // Zero counts as empty here. The loop takes the first value in the slice that
                    // is neither null nor 0 and stops. Values 0, null, 5, 7 give 5, and an
                    // all-zero column gives null.
                    if (function == AeJ8bvk.Aex0qV1x)
                    {
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            double? found = null;
                            for (int row = startRow; row < endRow; row++)
                            {
                                if (values[row] != null && values[row] != 0d)
                                {
                                    found = values[row];
                                    break;
                                }
                            }
                            results[column] = found;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeX4k0kQ)
                    {
                        // This uses the same filter as the previous branch but without the break,
                        // so the last non-null, non-zero value wins: 0, 5, null, 7, 0 give 7.
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            double? found = null;
                            for (int row = startRow; row < endRow; row++)
                            {
                                if (values[row] != null && values[row] != 0d)
                                {
                                    found = values[row];
                                }
                            }
                            results[column] = found;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeVv8qW)
                    {
                        // The value at startRow is taken as stored, null included. An empty slice,
                        // where startRow equals endRow, yields null.
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            results[column] = startRow < endRow ? values[startRow] : null;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.Aev0wz8b)
                    {
                        // This mirrors the previous branch using the last row of the slice, endRow
                        // - 1. For 10 rows with rangeCount 3 under g[430], that is row 2.
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            results[column] = startRow < endRow ? values[endRow - 1] : null;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.Ae3bZ4bV)
                    {
                        // Nulls are skipped and the sum starts from the first non-null value, so a
                        // slice with no values gives null rather than 0. For example, 2, null, 4
                        // gives 6.
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            double? sum = null;
                            for (int row = startRow; row < endRow; row++)
                            {
                                if (values[row] != null)
                                {
                                    if (sum == null)
                                    {
                                        sum = values[row];
                                    }
                                    else
                                    {
                                        sum = sum + values[row];
                                    }
                                }
                            }
                            results[column] = sum;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeKw5zW)
                    {
                        // Sum and count cover only non-null cells, so nulls do not pull the mean
                        // down: 2, null, 4 gives 6 / 2 = 3. With no non-null values the entry
                        // stays null.
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            double? sum = null;
                            int count = 0;
                            for (int row = startRow; row < endRow; row++)
                            {
                                if (values[row] != null)
                                {
                                    if (sum == null)
                                    {
                                        sum = values[row];
                                    }
                                    else
                                    {
                                        sum = sum + values[row];
                                    }
                                    count++;
                                }
                            }
                            if (sum != null && count > 0)
                            {
                                results[column] = sum / count;
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeVqwV)
                    {
                        // The median sorts the slice's non-null values. An even count averages the
                        // two middle values, so 1, 3, 8, 9 gives (3 + 8) / 2 = 5.5, and an odd
                        // count takes the centre, so 1, 3, 8 gives 3. A single value is returned
                        // as is, and no values leave null.
                        for (int i = 0; i < numericCount; i++)
                        {
                            List<double?> sorted = new List<double?>();
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            for (int row = startRow; row < endRow; row++)
                            {
                                double? value = values[row];
                                if (value != null)
                                {
                                    sorted.Add(value);
                                }
                            }
                            sorted.Sort();
                            if (sorted.Count > 1)
                            {
                                if (sorted.Count % 2 == 0)
                                {
                                    int middle = sorted.Count / 2 - 1;
                                    results[column] = (sorted[middle] + sorted[middle + 1]) / 2;
                                }
                                else
                                {
                                    int middle = sorted.Count / 2;
                                    results[column] = sorted[middle];
                                }
                            }
                            else if (sorted.Count > 0)
                            {
                                results[column] = sorted[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.Ae8b1zbz)
                    {
                        // Values are cast to double only after the null test, so this list sorts
                        // plain doubles.
                        for (int i = 0; i < numericCount; i++)
                        {
                            List<double> sorted = new List<double>();
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            for (int row = startRow; row < endRow; row++)
                            {
                                double? value = values[row];
                                if (value != null)
                                {
                                    sorted.Add((double)value);
                                }
                            }
                            sorted.Sort();
                            if (sorted.Count > 2)
                            {
                                // For the lower quartile, the index is (n + 2) / 4 - 1 in integer
                                // division and the weight is ((n + 2) % 4) / 4. For n = 5 that
                                // gives index 0 and weight 0.75, so the result is s[0] + 0.75 *
                                // (s[1] - s[0]). For n = 6 the weight is 0 and the result is s[1].
                                // With one or two values the smallest is returned.
                                int index = (sorted.Count + 2) / 4 - 1;
                                double gap = sorted[index + 1] - sorted[index];
                                double weight = Convert.ToDouble((sorted.Count + 2) % 4) / 4;
                                results[column] = sorted[index] + weight * gap;
                            }
                            else if (sorted.Count > 0)
                            {
                                results[column] = sorted[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.Ae2b6zbQ)
                    {
                        for (int i = 0; i < numericCount; i++)
                        {
                            List<double> sorted = new List<double>();
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            for (int row = startRow; row < endRow; row++)
                            {
                                double? value = values[row];
                                if (value != null)
                                {
                                    sorted.Add((double)value);
                                }
                            }
                            sorted.Sort();
                            if (sorted.Count > 2)
                            {
                                // Upper quartile: index = (3n + 2) / 4 - 1, and the weight comes
                                // from (3n + 2) % 4, mirroring the lower quartile. For n = 5
                                // this gives index 3 and weight 0.25, so the result is s[3] + 0.25
                                // * (s[4] - s[3]). For n = 3 it gives index 1 and weight 0.75.
                                // index + 1 stays inside the list for every n above 2.
                                int index = (3 * sorted.Count + 2) / 4 - 1;
                                double gap = sorted[index + 1] - sorted[index];
                                // For n = 4 the index is 2 and the weight 0.5, so the result is
                                // the midpoint of s[2] and s[3].
                                double weight = Convert.ToDouble((3 * sorted.Count + 2) % 4) / 4;
                                results[column] = sorted[index] + weight * gap;
                            }
                            else if (sorted.Count > 1)
                            {
                                // With exactly two values the larger one, sorted[1], is returned,
                                // whereas the lower quartile returns sorted[0] in that case.
                                results[column] = sorted[1];
                            }
                            else if (sorted.Count > 0)
                            {
                                results[column] = sorted[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeK7w0q1b)
                    {
                        // This is a running minimum over non-null cells, seeded by the first one,
                        // so an all-null slice gives null. Both sides of the comparison are
                        // non-null when it runs.
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            double? minimum = null;
                            for (int row = startRow; row < endRow; row++)
                            {
                                if (values[row] != null)
                                {
                                    if (minimum == null)
                                    {
                                        minimum = values[row];
                                    }
                                    else if (minimum > values[row])
                                    {
                                        minimum = values[row];
                                    }
                                }
                            }
                            results[column] = minimum;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeKW6q7v)
                    {
                        // This is a running maximum, built the same way as the minimum with the
                        // comparison reversed.
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            double? maximum = null;
                            for (int row = startRow; row < endRow; row++)
                            {
                                if (values[row] != null)
                                {
                                    if (maximum == null)
                                    {
                                        maximum = values[row];
                                    }
                                    else if (maximum < values[row])
                                    {
                                        maximum = values[row];
                                    }
                                }
                            }
                            results[column] = maximum;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.Aevvqb)
                    {
                        // This counts non-null cells, zeros included. Unlike the sum, an all-null
                        // slice gives 0, not null.
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            int count = 0;
                            for (int row = startRow; row < endRow; row++)
                            {
                                if (values[row] != null)
                                {
                                    count++;
                                }
                            }
                            results[column] = count;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeJ2g0j6w)
                    {
                        // This branch computes the same non-null count as the previous one.
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            int count = 0;
                            for (int row = startRow; row < endRow; row++)
                            {
                                if (values[row] != null)
                                {
                                    count++;
                                }
                            }
                            results[column] = count;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeXkX8y)
                    {
                        // Distinct non-null values are gathered in a list checked with Contains,
                        // so each cell costs a scan of the values seen so far. For example, 2, 2,
                        // null, 3 gives 2.
                        for (int i = 0; i < numericCount; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            List<double?> distinct = new List<double?>();
                            for (int row = startRow; row < endRow; row++)
                            {
                                if (values[row] != null && !distinct.Contains(values[row]))
                                {
                                    distinct.Add(values[row]);
                                }
                            }
                            results[column] = distinct.Count();
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    // With keepAll every source row is kept and the summary row is added.
                    // Otherwise only the kept slice survives, together with the summary row.
                    if (keepAll)
                    {
                        aeTable newTable = new aeTable(this);
                        // The new table is one row longer than the source. When position matches
                        // raldaDex.g[900], the source rows shift down by one and the summary row
                        // comes first; otherwise it comes last.
                        int length = rowCount + 1;
                        int offset = 0;
                        int labelIndex = length - 1;
                        if (position == raldaDex.g[900])
                        {
                            offset = 1;
                            labelIndex = 0;
                        }
                        // Only the first code-1 column in key order receives label at labelIndex.
                        // Other text columns and every date column get null in the summary row.
                        bool firstText = true;
                        // Columns are rebuilt in the source's key order, so the new table keeps
                        // the same column order. The source table is only read in this branch.
                        foreach (int column in table.Ae7x4xK0v.Keys)
                        {
                            if (table.Ae7x4xK0v[column] == 1)
                            {
                                string[] source = table.Aexbw3z[column];
                                string[] target = new string[length];
                                for (int row = 0; row < rowCount; row++)
                                {
                                    // With rowCount 3 and offset 1, target[1..3] is filled from
                                    // source rows 0-2 and target[0] is left for the label.
                                    target[row + offset] = source[row];
                                }
                                if (firstText)
                                {
                                    target[labelIndex] = label;
                                    firstText = false;
                                }
                                newTable.addColumn(target, table.AekqkZ(column));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (table.Ae7x4xK0v[column] == 2)
                            {
                                double?[] source = table.Ae2jw3x0b[column];
                                double?[] target = new double?[length];
                                for (int row = 0; row < rowCount; row++)
                                {
                                    target[row + offset] = source[row];
                                }
                                // The column's summary value sits at labelIndex. A column whose
                                // result was never set gets null there.
                                target[labelIndex] = results[column];
                                newTable.addColumn(target, table.AekqkZ(column));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (table.Ae7x4xK0v[column] == 3)
                            {
                                DateTime?[] source = table.Aex5bBq[column];
                                DateTime?[] target = new DateTime?[length];
                                for (int row = 0; row < rowCount; row++)
                                {
                                    target[row + offset] = source[row];
                                }
                                newTable.addColumn(target, table.AekqkZ(column));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else
                            {
                                // Codes other than 1, 2 and 3 pass only AekqkZ(column) to
                                // Ae2xZ3wW, and no row data is passed for them.
                                newTable.Ae2xZ3wW(table.AekqkZ(column));
                            }
                        }
                        // The new table replaces the stored one only after every column is built,
                        // so a cancelled run leaves the stored entry unchanged.
                        Aekxz5w["ᴁ Current Table"] = newTable;
                    }
                    else
                    {
                        aeTable newTable = new aeTable(this);
                        // The kept slice holds keepEnd - keepStart rows plus one for the summary.
                        // With rowCount 10, rangeCount 3 and g[430], keepStart is 3, keepEnd 10
                        // and length 8. Rows 3-9 go to indices 0-6 and the summary to 7, or to 1-7
                        // and 0 when position matches g[900]. With no option matched, length is 1
                        // and only the summary row remains.
                        int length = keepEnd - keepStart + 1;
                        int offset = 0;
                        int labelIndex = length - 1;
                        if (position == raldaDex.g[900])
                        {
                            offset = 1;
                            labelIndex = 0;
                        }
                        bool firstText = true;
                        foreach (int column in table.Ae7x4xK0v.Keys)
                        {
                            if (table.Ae7x4xK0v[column] == 1)
                            {
                                string[] source = table.Aexbw3z[column];
                                string[] target = new string[length];
                                // index walks the target separately from row, starting at offset,
                                // so the first kept row lands right after a leading summary row.
                                int index = offset;
                                for (int row = keepStart; row < keepEnd; row++)
                                {
                                    target[index] = source[row];
                                    index++;
                                }
                                if (firstText)
                                {
                                    target[labelIndex] = label;
                                    firstText = false;
                                }
                                newTable.addColumn(target, table.AekqkZ(column));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (table.Ae7x4xK0v[column] == 2)
                            {
                                double?[] source = table.Ae2jw3x0b[column];
                                double?[] target = new double?[length];
                                int index = offset;
                                for (int row = keepStart; row < keepEnd; row++)
                                {
                                    target[index] = source[row];
                                    index++;
                                }
                                // Every code-2 column is kept in row mode; only its rows are cut
                                // down to the kept slice.
                                target[labelIndex] = results[column];
                                newTable.addColumn(target, table.AekqkZ(column));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (table.Ae7x4xK0v[column] == 3)
                            {
                                DateTime?[] source = table.Aex5bBq[column];
                                DateTime?[] target = new DateTime?[length];
                                int index = offset;
                                for (int row = keepStart; row < keepEnd; row++)
                                {
                                    target[index] = source[row];
                                    index++;
                                }
                                // Date columns get no summary value, so their cell at labelIndex
                                // stays null.
                                newTable.addColumn(target, table.AekqkZ(column));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else
                            {
                                newTable.Ae2xZ3wW(table.AekqkZ(column));
                            }
                        }
                        // As in the keepAll branch, the stored entry changes only once all columns
                        // are built.
                        Aekxz5w["ᴁ Current Table"] = newTable;
                    }

                }
                else
                {
                    // Column mode: ranges count positions in numericColumns, using the same split
                    // as rows. With numericCount 5 and rangeCount 2, the raldaDex.g[430] option
                    // summarises positions 0-1 and keeps 2-4.
                    if (rangeCount > numericCount)
                    {
                        // This is clamped to numericCount. With 3 numeric columns and rangeCount
                        // 5, the g[433] option sets startColumn to 0 and keepEnd to 0, so it
                        // summarises all three positions and keeps none.
                        rangeCount = numericCount;
                    }
                    // As in row mode, when no option matches every numeric column is summarised
                    // and none kept.
                    int startColumn = 0;
                    int endColumn = numericCount;
                    int keepStart = numericCount;
                    int keepEnd = numericCount;
                    if (rangeOption.StartsWith(raldaDex.g[430]))
                    {
                        endColumn = rangeCount;
                        keepStart = rangeCount;
                    }
                    else if (rangeOption.StartsWith(raldaDex.g[433]))
                    {
                        startColumn = numericCount - rangeCount;
                        keepStart = 0;
                        keepEnd = numericCount - rangeCount;
                    }
                    else if (rangeOption.StartsWith(raldaDex.g[898]))
                    {
                        startColumn = rangeCount;
                        keepStart = 0;
                        keepEnd = rangeCount;
                    }
                    else if (rangeOption.StartsWith(raldaDex.g[899]))
                    {
                        endColumn = numericCount - rangeCount;
                        // Under g[899] keepEnd stays at numericCount. With numericCount 5 and
                        // rangeCount 2, positions 0-2 are summarised and 3-4 kept.
                        keepStart = numericCount - rangeCount;
                    }

                    // results holds one value per row and starts all null. Some branches below
                    // loop over rows first and others over columns, but all fill this same per-row
                    // array.
                    double?[] results = new double?[rowCount];
                    // For each row, the in-range columns are scanned in numericColumns order and
                    // the first non-null, non-zero cell is kept. A row whose in-range cells are
                    // all null or 0 stays null.
                    if (function == AeJ8bvk.Aex0qV1x)
                    {
                        for (int row = 0; row < rowCount; row++)
                        {
                            for (int i = startColumn; i < endColumn; i++)
                            {
                                // numericColumns maps a range position to a key, and that key
                                // indexes Ae2jw3x0b.
                                int column = numericColumns[i];
                                double?[] values = table.Ae2jw3x0b[column];
                                if (values[row] != null && values[row] != 0d)
                                {
                                    results[row] = values[row];
                                    break;
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeX4k0kQ)
                    {
                        // With no break, the last qualifying column in the range overwrites
                        // earlier ones.
                        for (int row = 0; row < rowCount; row++)
                        {
                            for (int i = startColumn; i < endColumn; i++)
                            {
                                int column = numericColumns[i];
                                double?[] values = table.Ae2jw3x0b[column];
                                if (values[row] != null && values[row] != 0d)
                                {
                                    results[row] = values[row];
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeVv8qW)
                    {
                        // The startColumn < endColumn test in the loop condition leaves every row
                        // null when the range is empty, so numericColumns is not indexed at a
                        // position such as numericCount.
                        for (int row = 0; row < rowCount && startColumn < endColumn; row++)
                        {
                            int index = startColumn;
                            int column = numericColumns[index];
                            double?[] values = table.Ae2jw3x0b[column];
                            results[row] = values[row];
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.Aev0wz8b)
                    {
                        // Each row's cell is taken from the last in-range column, endColumn - 1,
                        // null included.
                        for (int row = 0; row < rowCount && startColumn < endColumn; row++)
                        {
                            int index = endColumn - 1;
                            int column = numericColumns[index];
                            double?[] values = table.Ae2jw3x0b[column];
                            results[row] = values[row];
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.Ae3bZ4bV)
                    {
                        // The outer loop runs over columns, so results serves as a running per-row
                        // sum, and cancellation is polled after each column. A row whose in-range
                        // cells are all null stays null.
                        for (int i = startColumn; i < endColumn; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            for (int row = 0; row < rowCount; row++)
                            {
                                if (values[row] != null)
                                {
                                    if (results[row] == null)
                                    {
                                        results[row] = values[row];
                                    }
                                    else
                                    {
                                        results[row] = results[row] + values[row];
                                    }
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeKw5zW)
                    {
                        // counts records how many non-null cells each row contributed. Division
                        // happens only after all columns are summed, so a row with 2, null, 7
                        // gives 9 / 2 = 4.5.
                        int[] counts = new int[rowCount];
                        for (int i = startColumn; i < endColumn; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            for (int row = 0; row < rowCount; row++)
                            {
                                if (values[row] != null)
                                {
                                    if (results[row] == null)
                                    {
                                        results[row] = values[row];
                                    }
                                    else
                                    {
                                        results[row] = results[row] + values[row];
                                    }
                                    counts[row]++;
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                        for (int row = 0; row < rowCount; row++)
                        {
                            if (results[row] != null && counts[row] > 0)
                            {
                                results[row] = results[row] / counts[row];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeVqwV)
                    {
                        // Each row's median over its in-range cells follows the same even and odd
                        // rule as in row mode. Cells 4, 1, 6, 2 sort to 1, 2, 4, 6 and give 3.
                        for (int row = 0; row < rowCount; row++)
                        {
                            List<double?> sorted = new List<double?>();
                            for (int i = startColumn; i < endColumn; i++)
                            {
                                int column = numericColumns[i];
                                double? value = table.Ae2jw3x0b[column][row];
                                if (value != null)
                                {
                                    sorted.Add(value);
                                }
                            }
                            sorted.Sort();
                            if (sorted.Count > 1)
                            {
                                if (sorted.Count % 2 == 0)
                                {
                                    int middle = sorted.Count / 2 - 1;
                                    results[row] = (sorted[middle] + sorted[middle + 1]) / 2;
                                }
                                else
                                {
                                    int middle = sorted.Count / 2;
                                    results[row] = sorted[middle];
                                }
                            }
                            else if (sorted.Count == 1)
                            {
                                results[row] = sorted[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.Ae8b1zbz)
                    {
                        // Each row's lower quartile uses the row-mode formula. For 3 non-null
                        // cells the index is 0 and the weight 0.25, giving s[0] + 0.25 * (s[1] -
                        // s[0]).
                        for (int row = 0; row < rowCount; row++)
                        {
                            List<double> sorted = new List<double>();
                            for (int i = startColumn; i < endColumn; i++)
                            {
                                int column = numericColumns[i];
                                double? value = table.Ae2jw3x0b[column][row];
                                if (value != null)
                                {
                                    sorted.Add((double)value);
                                }
                            }
                            sorted.Sort();
                            if (sorted.Count > 2)
                            {
                                int index = (sorted.Count + 2) / 4 - 1;
                                double gap = sorted[index + 1] - sorted[index];
                                double weight = Convert.ToDouble((sorted.Count + 2) % 4) / 4;
                                results[row] = sorted[index] + weight * gap;
                            }
                            else if (sorted.Count > 0)
                            {
                                results[row] = sorted[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.Ae2b6zbQ)
                    {
                        for (int row = 0; row < rowCount; row++)
                        {
                            List<double> sorted = new List<double>();
                            for (int i = startColumn; i < endColumn; i++)
                            {
                                int column = numericColumns[i];
                                double? value = table.Ae2jw3x0b[column][row];
                                if (value != null)
                                {
                                    sorted.Add((double)value);
                                }
                            }
                            sorted.Sort();
                            if (sorted.Count > 2)
                            {
                                // Same index and weight as the row-mode upper quartile, taken over
                                // the non-null cells of this row. For 5 values: s[3] + 0.25 *
                                // (s[4] - s[3]).
                                int index = (3 * sorted.Count + 2) / 4 - 1;
                                double gap = sorted[index + 1] - sorted[index];
                                double weight = Convert.ToDouble((3 * sorted.Count + 2) % 4) / 4;
                                results[row] = sorted[index] + weight * gap;
                            }
                            else if (sorted.Count > 1)
                            {
                                // With two non-null cells the larger one is returned, as in row
                                // mode.
                                results[row] = sorted[1];
                            }
                            else if (sorted.Count > 0)
                            {
                                results[row] = sorted[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeK7w0q1b)
                    {
                        // Each row keeps a running minimum across the in-range columns, seeded by
                        // its first non-null cell.
                        for (int i = startColumn; i < endColumn; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            for (int row = 0; row < rowCount; row++)
                            {
                                if (values[row] != null)
                                {
                                    if (results[row] == null)
                                    {
                                        results[row] = values[row];
                                    }
                                    else if (results[row] > values[row])
                                    {
                                        results[row] = values[row];
                                    }
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeKW6q7v)
                    {
                        // Each row keeps a running maximum across the in-range columns, seeded by
                        // its first non-null cell.
                        for (int i = startColumn; i < endColumn; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            for (int row = 0; row < rowCount; row++)
                            {
                                if (values[row] != null)
                                {
                                    if (results[row] == null)
                                    {
                                        results[row] = values[row];
                                    }
                                    else if (results[row] < values[row])
                                    {
                                        results[row] = values[row];
                                    }
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.Aevvqb)
                    {
                        // Each row is set to 0 while the first in-range column is processed and
                        // then incremented for each non-null cell, so all-null rows read 0. An
                        // empty range leaves every row null.
                        for (int i = startColumn; i < endColumn; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            for (int row = 0; row < rowCount; row++)
                            {
                                if (i == startColumn)
                                {
                                    results[row] = 0d;
                                }
                                if (values[row] != null)
                                {
                                    results[row] = results[row] + 1;
                                }
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeJ2g0j6w)
                    {
                        // This is the same count as the previous branch, with a cancellation check
                        // after each column.
                        for (int i = startColumn; i < endColumn; i++)
                        {
                            int column = numericColumns[i];
                            double?[] values = table.Ae2jw3x0b[column];
                            for (int row = 0; row < rowCount; row++)
                            {
                                if (i == startColumn)
                                {
                                    results[row] = 0d;
                                }
                                if (values[row] != null)
                                {
                                    results[row] = results[row] + 1;
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    else if (function == AeJ8bvk.AeXkX8y)
                    {
                        // Distinct non-null values are counted across the row's in-range cells, so
                        // a row of 3, 3, 5 gives 2 and an all-null row gives 0.
                        for (int row = 0; row < rowCount; row++)
                        {
                            List<double?> distinct = new List<double?>();
                            for (int i = startColumn; i < endColumn; i++)
                            {
                                int column = numericColumns[i];
                                double?[] values = table.Ae2jw3x0b[column];
                                if (values[row] != null && !distinct.Contains(values[row]))
                                {
                                    distinct.Add(values[row]);
                                }
                            }
                            // Count() returns an int, which is stored in the double? result.
                            results[row] = distinct.Count();
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }

                    }
                    // With keepAll, column mode changes the stored table object itself instead of
                    // building a new one.
                    if (keepAll)
                    {
                        // With position g[900] and at least one numeric column, the first numeric
                        // key, results and label go to AeX3vZj; otherwise results and label go to
                        // addColumn. The numericCount test keeps numericColumns[0] from being read
                        // on an empty list.
                        if (position == raldaDex.g[900] && numericCount > 0)
                        {
                            int firstNumericColumn = numericColumns[0];
                            table.AeX3vZj(firstNumericColumn, results, label);
                        }
                        else
                        {
                            table.addColumn(results, label);
                        }
                        // This stores the same table object the entry already held.
                        Aekxz5w["ᴁ Current Table"] = table;
                    }
                    else
                    {
                        aeTable newTable = new aeTable(this);
                        // firstKept and lastKept become the keys at the first and last kept
                        // positions. When the kept slice is empty both stay at AeJBQ6w.Count,
                        // which no numeric key reaches under the results indexing rule, so no
                        // numeric column passes the test below.
                        int firstKept = table.AeJBQ6w.Count;
                        int lastKept = table.AeJBQ6w.Count;
                        if (keepStart < keepEnd)
                        {
                            firstKept = numericColumns[keepStart];
                        }
                        if (keepStart < keepEnd)
                        {
                            lastKept = numericColumns[keepEnd - 1];
                        }
                        bool firstNumeric = true;
                        foreach (int column in table.Ae7x4xK0v.Keys)
                        {
                            if (table.Ae7x4xK0v[column] == 1)
                            {
                                newTable.addColumn(table.Aexbw3z[column], table.AekqkZ(column));
                            }
                            else if (table.Ae7x4xK0v[column] == 2)
                            {
                                // When position matches raldaDex.g[900], the result column is
                                // added just before the first numeric column, whether or not that
                                // column is kept. Otherwise it is appended after all other
                                // columns.
                                if (firstNumeric && position == raldaDex.g[900])
                                {
                                    newTable.addColumn(results, label);
                                    firstNumeric = false;
                                }
                                // The kept test compares keys, not positions, so it selects
                                // exactly the kept slice when numericColumns lists keys in
                                // ascending order. With keys 1, 2, 4, 5, 7, rangeCount 2 and
                                // g[433], firstKept is 1 and lastKept 4, so columns 1, 2 and 4 are
                                // kept.
                                if (column >= firstKept && column <= lastKept)
                                {
                                    newTable.addColumn(table.Ae2jw3x0b[column], table.AekqkZ(column));
                                }
                            }
                            else if (table.Ae7x4xK0v[column] == 3)
                            {
                                newTable.addColumn(table.Aex5bBq[column], table.AekqkZ(column));
                            }
                            else
                            {
                                newTable.Ae2xZ3wW(table.AekqkZ(column));
                            }
                            // Cancellation is checked after each column, before the stored entry
                            // is touched.
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                        if (position != raldaDex.g[900])
                        {
                            newTable.addColumn(results, label);
                        }
                        Aekxz5w["ᴁ Current Table"] = newTable;
                    }

                }

            }
            // null marks a completed run; a cancelled run returns raldaDex.g[48] instead.
            return null;

        }


    }
}
