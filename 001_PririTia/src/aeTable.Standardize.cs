/*
 * Rewrites selected columns of the table in place against a reference value. After dropping keys
 * that are out of range or whose ColumnTypeCodes flag is not 2, it picks one of three directions,
 * each by case-insensitive comparison with an entry of aeCore.g: a reference per position j shared
 * across all keys, one per key over its RowCount entries, or one over every selected cell. The
 * reference is a sum, mean, minimum or maximum of the values from ColumnAsNumbers. Each key's
 * values then become a scaled deviation, a difference, a ratio or a percentage of it, and are
 * written back through NumberData or SetColumn.
 */
#pragma warning disable CS0168
using System;
using System.Collections.Generic;

namespace PririTia
{
    public partial class aeTable
    {
        //<aeFunctionIndex>
        //aeTable
        //</aeFunctionIndex>

        //aeFunctionStart<AeTable1,1>
        //aeTable,aeTB_Standardize
        public string StandardizeColumns(List<int> columns, string operation, string direction, string statistic)
        {            
            //<aeFunctionDesc language="en-US">
            //This function does cross-sectional standardization on a subset table.
            //</aeFunctionDesc>

            #region errorcheck
            if (columns == null || columns.Count == 0)
            {
                // An empty or null list is the only case that returns something other than null.
                // Every other path ends at the final return null, including those that change
                // nothing.
                return aeCore.g[1039];
            }
            #endregion

            //collect the valid keys
            columns.Sort();
            // The list was sorted in place just above, so the caller's list is reordered and keys
            // come out ascending. Duplicates are not removed. In the shared-reference directions a
            // repeated key adds its values to the reference twice, and in every direction it is
            // processed once per occurrence.
            List<int> keys = new List<int>();
            for (int i = 0; i < columns.Count; i++)
            {
                // The same key is later held in the variable row and passed to ColumnAsNumbers and
                // used to index ColumnTypeCodes and NumberData.
                var key = columns[i];
                // Only keys below ColumnNames.Count whose ColumnTypeCodes flag is 2 are kept. Keys that fail
                // either test are dropped without notice, so keyCount can be zero and every later
                // loop then does nothing.
                if (key < ColumnNames.Count && ColumnTypeCodes[key] == 2)
                {
                    keys.Add(columns[i]);
                }
            }
            // Every later loop runs over keys, not columns, so dropped entries never reach
            // ColumnAsNumbers.
            int keyCount = keys.Count;
            // If any of the three strings is null or empty, all work is skipped and the method
            // returns null with the table unchanged. Direction and statistic are matched whole
            // with Equals, while operation is matched only by prefix.
            if (!String.IsNullOrEmpty(operation) && !string.IsNullOrEmpty(direction) && !string.IsNullOrEmpty(statistic))
            {
                // This branch takes one reference value per column, so aggregates and counts are
                // indexed by column j over RowCount entries.
                if (direction.Equals(aeCore.g[1044], StringComparison.OrdinalIgnoreCase))
                {
                    // Both arrays hold one slot per position j. Aggregates starts all null, so the
                    // minimum and maximum passes can tell an unseen position from a real value.
                    // Counts starts at zero for the mean.
                    var aggregates = new double?[RowCount];
                    var counts = new double[RowCount];
                    if (statistic.Equals(aeCore.g[1036], StringComparison.OrdinalIgnoreCase))
                    {
                        // Each key adds its values position by position, so aggregates[j] ends as
                        // the sum at position j across all kept keys.
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];
                            // Values is indexed by j up to RowCount in every loop that reads it.
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                // Nulls add zero, and the slot becomes non-null on the first key,
                                // so a position with no values at all ends with a sum of 0 rather
                                // than null. Example: 3, null, 5 at one position give 8.
                                aggregates[j] = aggregates[j].GetValueOrDefault() + values[j].GetValueOrDefault();
                            }
                        }
                    }
                    else if (statistic.Equals(aeCore.g[1037], StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                // Only present values feed the mean and its count, so nulls
                                // neither add zero nor pull the average down.
                                if (values[j].HasValue)
                                {
                                    aggregates[j] = aggregates[j].GetValueOrDefault() + values[j];
                                    counts[j]++;
                                }
                                // The division runs inside the last key's pass, so no separate
                                // loop is needed; with a single key it happens on that same pass.
                                // Example: 2, null, 6 across three keys give 8 / 2 = 4.
                                if (i == keyCount - 1)
                                {
                                    if (counts[j] > 0)
                                    {
                                        aggregates[j] = aggregates[j] / counts[j];
                                    }
                                    else
                                    {
                                        // A position with no present value across all keys gets a
                                        // null mean. Later, difference, ratio and percentage then
                                        // produce null there, and the scaled deviation produces 0.
                                        aggregates[j] = null;
                                    }
                                }
                            }
                        }
                    }
                    else if (statistic.Equals(aeCore.g[1029], StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // The first present value seeds the minimum; after that a
                                    // value replaces it only when strictly smaller, and nulls are
                                    // skipped. Example: null, 5, 2, 7 give 2.
                                    if (aggregates[j].HasValue)
                                    {
                                        if (values[j] < aggregates[j])
                                        {
                                            aggregates[j] = values[j];
                                        }
                                    }
                                    else
                                    {
                                        aggregates[j] = values[j];
                                    }
                                }
                            }
                        }
                    }
                    else if (statistic.Equals(aeCore.g[1028], StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // This mirrors the minimum pass with the comparison reversed,
                                    // so null, 5, 2, 7 give 7.
                                    if (aggregates[j].HasValue)
                                    {
                                        if (values[j] > aggregates[j])
                                        {
                                            aggregates[j] = values[j];
                                        }
                                    }
                                    else
                                    {
                                        aggregates[j] = values[j];
                                    }
                                }
                            }
                        }
                    }

                    // The operation is matched with StartsWith, so any string that begins with the
                    // expected word selects that operation. If statistic matched none of the four
                    // reference kinds, aggregates stays all null and the operations fall back to
                    // their null-reference results.
                    if (operation.StartsWith(aeCore.g[1045], StringComparison.OrdinalIgnoreCase))
                    {
                        // stdDevs first collects squared deviations from each position's reference
                        // and then holds their square root. stdCounts counts the present values at
                        // each position.
                        var stdDevs = new double[RowCount];
                        var stdCounts = new double[RowCount];
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // A null reference is read as 0 here. The rewrite step below
                                    // still forces such positions to 0, so this deviation only
                                    // matters where a reference exists.
                                    var diff = values[j].GetValueOrDefault() - aggregates[j].GetValueOrDefault();
                                    stdDevs[j] = diff * diff + stdDevs[j];
                                    stdCounts[j]++;
                                }
                            }
                        }
                        // The sum of squares is divided by the count, not the count minus one,
                        // giving the population form. Example: 2, 4, 6 around the mean 4 give
                        // squares 4, 0, 4, so sqrt(8 / 3) is about 1.633.
                        for (int j = 0; j < RowCount; j++)
                        {
                            if (stdCounts[j] > 0d)
                            {
                                stdDevs[j] = Math.Sqrt(stdDevs[j] / stdCounts[j]);                      
                            }
                            else
                            {
                                stdDevs[j] = 0d;
                            }
                        }
                        // This second pass reads each row again with ColumnAsNumbers, because rows were
                        // not kept from the first pass.
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // Present values become (value - reference) / stdDev, so with
                                    // the example above 2, 4, 6 become about -1.22, 0 and 1.22. A
                                    // missing reference or a zero spread sets the value to 0,
                                    // while null values stay null.
                                    if (aggregates[j].HasValue && stdDevs[j] != 0d)
                                    {
                                        values[j] = (values[j] - aggregates[j]) / stdDevs[j];
                                    }
                                    else
                                    {
                                        values[j] = 0d;
                                    }
                                }
                            }
                            // Keys were filtered to ColumnTypeCodes == 2, so the else branch writes the row
                            // to NumberData. The SetColumn branch runs only if the flag has changed
                            // during this call.
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                    }
                    else if (operation.StartsWith(aeCore.g[1040], StringComparison.OrdinalIgnoreCase))
                    {
                        // Each present value loses its position's reference, and a null reference
                        // turns the value null. Example: 6 with a reference of 4 becomes 2.
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    if (aggregates[j].HasValue)
                                    {
                                        values[j] = values[j] - aggregates[j];
                                    }
                                    else
                                    {
                                        values[j] = null;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                    }
                    else if (operation.StartsWith(aeCore.g[1041], StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // aggregates[j] is nullable, so a null reference also passes
                                    // this test and the division yields null. That is the same
                                    // outcome as a zero reference in the else branch. Example: 6
                                    // over 4 gives 1.5.
                                    if (aggregates[j] != 0d)
                                    {
                                        values[j] = values[j] / aggregates[j];
                                    }
                                    else
                                    {
                                        values[j] = null;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                    }
                    else if (operation.StartsWith(aeCore.g[1046], StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // This uses the same guard as the ratio and scales the result
                                    // by 100, so 6 over a reference of 4 gives 150.
                                    if (aggregates[j] != 0d)
                                    {
                                        values[j] = 100 * values[j] / aggregates[j];
                                    }
                                    else
                                    {
                                        values[j] = null;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                    }
                }
                else if (direction.Equals(aeCore.g[740], StringComparison.OrdinalIgnoreCase))
                {
                    // Here each key gets its own reference from its own RowCount entries. Keys
                    // never share a value, and the reference is computed and applied within the
                    // same iteration.
                    for (int i = 0; i < keyCount; i++)
                    {
                        // rowAggregate and rowCount are reset for each key, so one key's statistic
                        // never carries into the next. If statistic matches none of the four,
                        // rowAggregate stays null.
                        double? rowAggregate = null;
                        var rowCount = 0d;
                        int row = keys[i];                       
                        var values = ColumnAsNumbers(row);
                        if (statistic.Equals(aeCore.g[1036], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int j = 0; j < RowCount; j++)
                            {
                                // As in the per-position sum, nulls add zero. The sum is therefore
                                // 0 rather than null when RowCount is above zero and every entry
                                // is missing.
                                rowAggregate = rowAggregate.GetValueOrDefault() + values[j].GetValueOrDefault();
                            }
                        }
                        else if (statistic.Equals(aeCore.g[1037], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    rowAggregate = rowAggregate.GetValueOrDefault() + values[j];
                                    rowCount++;
                                }
                            }
                            // rowCount counts only present entries, and a key with none gets a
                            // null mean. Example: 1, null, 5 give 6 / 2 = 3.
                            if (rowCount > 0d)
                            {
                                rowAggregate = rowAggregate / rowCount;
                            }
                            else
                            {
                                rowAggregate = null;
                            }
                        }
                        else if (statistic.Equals(aeCore.g[1029], StringComparison.OrdinalIgnoreCase))
                        {
                            // This is a running minimum over the key's entries, seeded by the
                            // first present one, and only strictly smaller values replace it.
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    if (rowAggregate.HasValue)
                                    {
                                        if (values[j] < rowAggregate)
                                        {
                                            rowAggregate = values[j];
                                        }
                                    }
                                    else
                                    {
                                        rowAggregate = values[j];
                                    }
                                }
                            }
                        }
                        else if (statistic.Equals(aeCore.g[1028], StringComparison.OrdinalIgnoreCase))
                        {
                            // This is a running maximum over the key's entries, seeded the same
                            // way.
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    if (rowAggregate.HasValue)
                                    {
                                        if (values[j] > rowAggregate)
                                        {
                                            rowAggregate = values[j];
                                        }
                                    }
                                    else
                                    {
                                        rowAggregate = values[j];
                                    }
                                }
                            }
                        }

                        // The operation is chosen per key after its reference is known. If no
                        // operation matches, the key's values are read but never written back.
                        if (operation.StartsWith(aeCore.g[1045], StringComparison.OrdinalIgnoreCase))
                        {
                            // The spread of this key's present values around its own reference is
                            // finished before any value is rewritten. This lets the rewrite pass
                            // divide by the full spread.
                            var rowStdDev = 0d;
                            var stdCount = 0;
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    var diff = values[j].GetValueOrDefault() - rowAggregate.GetValueOrDefault();
                                    rowStdDev = diff * diff + rowStdDev;
                                    stdCount++;
                                }
                            }
                            // With no present values the spread stays 0, and the rewrite pass then
                            // has nothing to change.
                            if (stdCount > 0)
                            {
                                rowStdDev = Math.Sqrt(rowStdDev / stdCount);
                            }
                            else
                            {
                                rowStdDev = 0d;
                            }
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // Example: a key holding 1, 3, 5 with the mean 3 has a spread
                                    // of sqrt(8 / 3), about 1.633. Its values become about -1.22,
                                    // 0 and 1.22.
                                    if (rowAggregate.HasValue && rowStdDev != 0d)
                                    {
                                        values[j] = (values[j] - rowAggregate) / rowStdDev;
                                    }
                                    else
                                    {
                                        values[j] = 0d;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                        else if (operation.StartsWith(aeCore.g[1040], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    if (rowAggregate.HasValue)
                                    {
                                        // Example: entries 1, 3, 5 with the maximum 5 as reference
                                        // become -4, -2 and 0.
                                        values[j] = values[j] - rowAggregate;
                                    }
                                    else
                                    {
                                        values[j] = null;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                        else if (operation.StartsWith(aeCore.g[1041], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // rowAggregate is nullable, so a null reference passes this
                                    // test and the division returns null, matching the zero case
                                    // below.
                                    if (rowAggregate != 0d)
                                    {
                                        values[j] = values[j] / rowAggregate;
                                    }
                                    else
                                    {
                                        values[j] = null;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                        else if (operation.StartsWith(aeCore.g[1046], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    if (rowAggregate != 0d)
                                    {
                                        // Example: entries 1, 3, 5 with the sum 9 as reference
                                        // become about 11.1, 33.3 and 55.6.
                                        values[j] = 100 * values[j] / rowAggregate;
                                    }
                                    else
                                    {
                                        values[j] = null;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                    }
                }
                else if (direction.Equals(aeCore.g[636], StringComparison.OrdinalIgnoreCase))
                {
                    // One reference covers every present cell of every kept key. tableCount feeds
                    // only the mean.
                    double? tableAggregate = null;
                    double tableCount = 0d;
                    if (statistic.Equals(aeCore.g[1036], StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                // Nulls add zero, so with at least one key and RowCount above zero
                                // the sum is never null.
                                tableAggregate = tableAggregate.GetValueOrDefault() + values[j].GetValueOrDefault();
                            }
                        }
                    }
                    else if (statistic.Equals(aeCore.g[1037], StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    tableAggregate = tableAggregate.GetValueOrDefault() + values[j];
                                    tableCount++;
                                }
                            }
                        }
                        // Example: two keys holding 2, null and 4, 6 give 12 / 3 = 4. When there
                        // is no present cell at all, the mean is null.
                        if (tableCount > 0d)
                        {
                            tableAggregate = tableAggregate / tableCount;
                        }
                        else
                        {
                            tableAggregate = null;
                        }
                    }
                    else if (statistic.Equals(aeCore.g[1029], StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // The first present cell across all keys seeds the minimum,
                                    // and only strictly smaller cells replace it.
                                    if (tableAggregate.HasValue)
                                    {
                                        if (values[j] < tableAggregate)
                                        {
                                            tableAggregate = values[j];
                                        }
                                    }
                                    else
                                    {
                                        tableAggregate = values[j];
                                    }
                                }
                            }
                        }
                    }
                    else if (statistic.Equals(aeCore.g[1028], StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                            
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // This is a running maximum over all kept cells, seeded the
                                    // same way as the minimum.
                                    if (tableAggregate.HasValue)
                                    {
                                        if (values[j] > tableAggregate)
                                        {
                                            tableAggregate = values[j];
                                        }
                                    }
                                    else
                                    {
                                        tableAggregate = values[j];
                                    }
                                }
                            }
                        }
                    }

                    // tableStdDev is declared outside the operation test so the rewrite loop below
                    // can read it. It stays 0 for every operation other than the one matched by
                    // aeCore.g[1045].
                    double tableStdDev = 0d;
                    if (operation.StartsWith(aeCore.g[1045], StringComparison.OrdinalIgnoreCase))
                    {
                        int stdCount = 0;
                        // All keys are read once more here because the spread needs the finished
                        // reference.
                        for (int i = 0; i < keyCount; i++)
                        {
                            int row = keys[i];                           
                            var values = ColumnAsNumbers(row);
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // Example: the cells 2, 4, 6 around a mean of 4 give squares
                                    // summing to 8 over 3 cells, so the spread is about 1.633.
                                    var diff = values[j].GetValueOrDefault() - tableAggregate.GetValueOrDefault();
                                    tableStdDev = diff * diff + tableStdDev;
                                    stdCount++;
                                }
                            }
                        }
                        if (stdCount > 0)
                        {
                            tableStdDev = Math.Sqrt(tableStdDev / stdCount);
                        }
                        else
                        {
                            tableStdDev = 0d;
                        }
                    }
                    // Each key is read a final time and rewritten. The operation string is
                    // compared on every iteration, so when no operation matches, every key is read
                    // and left unchanged.
                    for (int i = 0; i < keyCount; i++)
                    {
                        int row = keys[i];                       
                        var values = ColumnAsNumbers(row);
                        if (operation.StartsWith(aeCore.g[1045], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // A null reference or a zero spread sets each present value to
                                    // 0. With the example above, 2, 4, 6 become about -1.22, 0 and
                                    // 1.22.
                                    if (tableAggregate.HasValue && tableStdDev != 0d)
                                    {
                                        values[j] = (values[j] - tableAggregate) / tableStdDev;
                                    }
                                    else
                                    {
                                        values[j] = 0d;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                        else if (operation.StartsWith(aeCore.g[1040], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    if (tableAggregate.HasValue)
                                    {
                                        // Example: 6 minus a reference of 4 gives 2. A null
                                        // reference makes every present value null.
                                        values[j] = values[j] - tableAggregate;
                                    }
                                    else
                                    {
                                        values[j] = null;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                        else if (operation.StartsWith(aeCore.g[1041], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    // This is a nullable comparison: a null reference passes it
                                    // and the division gives null. A zero reference gives null
                                    // through the else branch.
                                    if (tableAggregate != 0d)
                                    {
                                        values[j] = values[j] / tableAggregate;
                                    }
                                    else
                                    {
                                        values[j] = null;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                        else if (operation.StartsWith(aeCore.g[1046], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int j = 0; j < RowCount; j++)
                            {
                                if (values[j].HasValue)
                                {
                                    if (tableAggregate != 0d)
                                    {
                                        // Example: 6 with a reference of 4 gives 150.
                                        values[j] = 100 * values[j] / tableAggregate;
                                    }
                                    else
                                    {
                                        values[j] = null;
                                    }
                                }
                            }
                            if (ColumnTypeCodes[row] != 2)
                            {
                                SetColumn(row, values);
                            }
                            else
                            {
                                NumberData[row] = values;
                            }
                        }
                    }
                }
            }
            // Control reaches this line after any direction, including one that matches none of
            // the three entries, in which case the table is unchanged.
            return null;
        }
        //aeFunctionEnd<AeTable1>
    }
}
