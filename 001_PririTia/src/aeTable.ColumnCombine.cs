/*
 * Derives column data from existing table columns, row by row over RowCount, treating a null cell
 * as a missing value rather than zero. AddTwoColumnResult combines exactly two columns, choosing a
 * date-date, date-number or numeric path from ColumnTypeCodes and then a per-row rule from the
 * NumberFormatKind value. AddRowAggregateColumn folds any number of columns into one numeric
 * result per row. Both of these hand the finished array to addColumn. ApplyConstantOperation
 * instead rewrites one existing column with a constant: it writes back into DateData, into
 * NumberData or through SetColumn. All three read the shared ColumnNames, ColumnTypeCodes,
 * DateData and RowCount state, so those must describe the same number of rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NumberFormatKind = PririTia.WorkbookPane.NumberFormatKind;

namespace PririTia
{
    public partial class aeTable
    {
        /// <summary>
        /// Adds one derived column built from exactly two source columns. The type code 3 in ColumnTypeCodes
        /// marks a date column held in DateData; other columns are read as doubles through ColumnAsNumbers.
        /// Returns a message from raldaDex.g when the index list is not usable, otherwise null,
        /// including when an index is out of range and nothing is added.
        /// </summary>
        public String AddTwoColumnResult(List<int> columns, string name, NumberFormatKind operation)
        {
            // A list of one or three indices is rejected here even when every index is valid. In
            // that case no column is added and raldaDex.g[1018] is returned.
            if (columns == null || columns.Count != 2)
            {
                return raldaDex.g[1018];
            }
            // Index order is significant for the asymmetric operations. For example, the Aek7vYG
            // branches compute first minus second, while Ae9xVV3j computes second minus first.
            int firstIndex = columns[0];
            int secondIndex = columns[1];
            // Both indices must be below ColumnNames.Count, but negative indices are not checked
            // here. Branch order matters: date-date is tried first, then date-number, then the
            // numeric case catches every remaining pair.
            if (firstIndex < ColumnNames.Count && secondIndex < ColumnNames.Count && ColumnTypeCodes[firstIndex] == 3 && ColumnTypeCodes[secondIndex] == 3)
            {
                // The loops below read positions 0 to RowCount-1, so each source array must hold
                // at least RowCount entries.
                DateTime?[] first = DateData[firstIndex];
                DateTime?[] second = DateData[secondIndex];
                // The Aek7vYG branch produces a numeric column of day differences, not dates. If
                // the first value is 36 hours after the second, the row gets 1.5; if it is
                // earlier, the row gets a negative number. A row where either date is missing
                // stays null.
                if (operation.Equals(NumberFormatKind.Aek7vYG))
                {
                    double?[] result = new double?[RowCount];
                    for (int i = 0; i < RowCount; i++)
                    {
                        if (first[i].HasValue && second[i].HasValue)
                        {
                            result[i] = (first[i] - second[i]).Value.TotalDays;
                        }
                    }
                    addColumn(result, name);
                }
                else if (operation.Equals(NumberFormatKind.Aek2gV4y))
                {
                    // The Aek2gV4y branch keeps the earlier of the two dates. When only one date
                    // is present it passes through unchanged, and when both are missing the row
                    // stays null.
                    DateTime?[] result = new DateTime?[RowCount];
                    for (int i = 0; i < RowCount; i++)
                    {
                        if (first[i].HasValue)
                        {
                            if (second[i].HasValue)
                            {
                                result[i] = first[i] < second[i] ? first[i].Value : second[i].Value;
                            }
                            else
                            {
                                result[i] = first[i].Value;
                            }
                        }
                        else
                        {
                            if (second[i].HasValue)
                            {
                                result[i] = second[i].Value;
                            }
                        }
                    }
                    addColumn(result, name);
                }
                else if (operation.Equals(NumberFormatKind.Aek1g9vB))
                {
                    // The Aek1g9vB branch mirrors the branch above and keeps the later date. When
                    // the two dates are equal, the second is taken, which is the same value.
                    DateTime?[] result = new DateTime?[RowCount];
                    for (int i = 0; i < RowCount; i++)
                    {
                        if (first[i].HasValue)
                        {
                            if (second[i].HasValue)
                            {
                                result[i] = first[i] > second[i] ? first[i].Value : second[i].Value;
                            }
                            else
                            {
                                result[i] = first[i].Value;
                            }
                        }
                        else
                        {
                            if (second[i].HasValue)
                            {
                                result[i] = second[i].Value;
                            }
                        }
                    }
                    // If the operation matches none of these three values, the date-date path adds
                    // no column at all, yet the method still returns null.
                    addColumn(result, name);
                }
            }
            else if (firstIndex < ColumnNames.Count && secondIndex < ColumnNames.Count && ColumnTypeCodes[firstIndex] == 3 && ColumnTypeCodes[secondIndex] != 3)
            {
                // A date column is paired with any non-date column here. The second column is read
                // through ColumnAsNumbers, and its values are treated as day counts.
                DateTime?[] first = DateData[firstIndex];
                double?[] second = ColumnAsNumbers(secondIndex);
                // The result array is allocated before the operation is tested. Any operation
                // other than Ae6b8jZX or Aek7vYG therefore still adds an all-null date column
                // below.
                DateTime?[] result = new DateTime?[RowCount];
                if (operation.Equals(NumberFormatKind.Ae6b8jZX))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        if (first[i].HasValue)
                        {
                            if (second[i].HasValue)
                            {
                                // AddDays accepts fractional days, so 0.25 shifts the date by six
                                // hours. A missing number keeps the date as it is, and a missing
                                // date leaves the row null whatever the number is.
                                result[i] = first[i].Value.AddDays(second[i].Value);
                            }
                            else
                            {
                                result[i] = first[i].Value;
                            }
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.Aek7vYG))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        if (first[i].HasValue)
                        {
                            if (second[i].HasValue)
                            {
                                // The day count is negated, so a value of 3 moves the date three
                                // days back and a value of -3 moves it three days forward.
                                result[i] = first[i].Value.AddDays(-second[i].Value);
                            }
                            else
                            {
                                result[i] = first[i].Value;
                            }
                        }
                    }
                }
                addColumn(result, name);
            }
            else if (firstIndex < ColumnNames.Count && secondIndex < ColumnNames.Count)
            {
                // This path also catches a non-date first column paired with a date second column,
                // because the date-number test above requires the first column to be the date.
                double?[] first = ColumnAsNumbers(firstIndex);
                double?[] second = ColumnAsNumbers(secondIndex);
                // Rows default to null. An operation matching no branch leaves the whole array
                // null, and it is still added as a column below.
                double?[] result = new double?[RowCount];
                if (operation.Equals(NumberFormatKind.Ae6b8jZX))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        // Addition treats a missing side as absent rather than zero: 5 and null
                        // give 5, while null and null stay null.
                        if (first[i].HasValue)
                        {
                            if (second[i].HasValue)
                            {
                                result[i] = first[i] + second[i];
                            }
                            else
                            {
                                result[i] = first[i];
                            }
                        }
                        else if (second[i].HasValue)
                        {
                            result[i] = second[i];
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.Aek7vYG))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        // Unlike addition, subtraction needs the first value. A row of 7 and null
                        // gives 7, but null and 4 gives null, not -4.
                        if (first[i].HasValue)
                        {
                            if (second[i].HasValue)
                            {
                                result[i] = first[i] - second[i];
                            }
                            else
                            {
                                result[i] = first[i];
                            }
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.Ae9xVV3j))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        // This is the mirror of the branch above: second minus first, with a
                        // missing second value leaving the row null. For example, 3 and 10 gives
                        // 7.
                        if (second[i].HasValue)
                        {
                            if (first[i].HasValue)
                            {
                                result[i] = second[i] - first[i];
                            }
                            else
                            {
                                result[i] = second[i];
                            }
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.AeK4vY0j))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        // Multiplication needs both values; a row with either value missing stays
                        // null.
                        if (first[i].HasValue && second[i].HasValue)
                        {
                            result[i] = first[i] * second[i];
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.Ae6vxJv))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        // A zero divisor leaves the row null instead of producing infinity or NaN.
                        // For example, 6 and 3 gives 2, while 6 and 0 gives null.
                        if (first[i].HasValue && second[i].HasValue && second[i].Value != 0)
                        {
                            result[i] = first[i] / second[i];
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.AeK0jjV))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        // The reversed division divides the second value by the first, so here the
                        // first value must be non-zero.
                        if (second[i].HasValue && first[i].HasValue && first[i].Value != 0)
                        {
                            result[i] = second[i] / first[i];
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.Ae9vx1jy))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        // This gives the change from the first value to the second, relative to
                        // the first. With first 50 and second 60 the row gets 0.2; a first value
                        // of 0 leaves the row null.
                        if (first[i].HasValue && second[i].HasValue && first[i].Value != 0)
                        {
                            result[i] = (second[i] - first[i]) / first[i];
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.Ae7k1jj5y))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        // This gives the change relative to the second value. With first 60 and
                        // second 50 the row gets 0.2; a second value of 0 leaves the row null.
                        if (second[i].HasValue && second[i].Value != 0 && first[i].HasValue)
                        {
                            result[i] = (first[i] - second[i]) / second[i];
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.AekG9k0g))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        if (first[i].HasValue)
                        {
                            if (second[i].HasValue)
                            {
                                // The mean uses only the values that are present. A row of 4 and
                                // null gives 4, not 2, and 4 and 8 gives 6.
                                result[i] = (first[i] + second[i]) / 2;
                            }
                            else
                            {
                                result[i] = first[i];
                            }
                        }
                        else
                        {
                            if (second[i].HasValue)
                            {
                                result[i] = second[i];
                            }
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.Aek2gV4y))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        if (first[i].HasValue)
                        {
                            if (second[i].HasValue)
                            {
                                // The smaller value wins, and ties take the second value, which is
                                // equal anyway. A single present value passes through.
                                if ((first[i] < second[i]))
                                {
                                    result[i] = first[i];
                                }
                                else
                                {
                                    result[i] = second[i];
                                }
                            }
                            else
                            {
                                result[i] = first[i];
                            }
                        }
                        else
                        {
                            if (second[i].HasValue)
                            {
                                result[i] = second[i];
                            }
                        }
                    }
                }
                else if (operation.Equals(NumberFormatKind.Aek1g9vB))
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        if (first[i].HasValue)
                        {
                            if (second[i].HasValue)
                            {
                                // The larger value wins, with the same handling of ties and single
                                // values as the minimum branch above.
                                if ((first[i] > second[i]))
                                {
                                    result[i] = first[i];
                                }
                                else
                                {
                                    result[i] = second[i];
                                }
                            }
                            else
                            {
                                result[i] = first[i];
                            }
                        }
                        else
                        {
                            if (second[i].HasValue)
                            {
                                result[i] = second[i];
                            }
                        }
                    }
                }
                // This runs for every numeric operation, whether or not it matched a branch.
                addColumn(result, name);

            }

            // Null comes back both when a column was added and when an index at or above
            // ColumnNames.Count meant nothing was done, so the caller cannot tell the two cases
            // apart.
            return null;
        }

        /// <summary>
        /// Aggregates any number of columns row by row into a new column. Indices at or above
        /// ColumnNames.Count are skipped silently, and a duplicated index is counted twice. Returns a
        /// message only when the list is null or empty.
        /// </summary>
        public String AddRowAggregateColumn(List<int> columns, string name, NumberFormatKind operation)
        {
            // A list that is not empty passes this check even if every index is out of range. Such
            // a list adds a column in which every row is null.
            if (columns == null || columns.Count == 0)
            {
                return raldaDex.g[1025];
            }
            // Every operation starts from null rows. A null result therefore means no selected
            // column had a value in that row, which differs from a sum or count of zero.
            double?[] result = new double?[RowCount];
            if (operation.Equals(NumberFormatKind.AebJQv))
            {
                // The AebJQv branch sums the present values per row. Values of 2, null and 3 give
                // 5, and a row where every value is missing stays null rather than 0.
                foreach (int i in columns)
                {
                    if (i < ColumnNames.Count)
                    {
                        double?[] column = ColumnAsNumbers(i);
                        for (int row = 0; row < RowCount; row++)
                        {
                            if (column[row].HasValue)
                            {
                                if (!result[row].HasValue)
                                {
                                    result[row] = column[row];
                                }
                                else
                                {
                                    result[row] += column[row];
                                }
                            }
                        }
                    }
                }
            }
            else if (operation.Equals(NumberFormatKind.AekG9k0g))
            {
                // counts tracks how many values were present in each row, so the mean divides by
                // that number rather than by the column count. Values of 2, null and 4 give 3, not
                // 2.
                double[] counts = new double[RowCount];
                foreach (int i in columns)
                {
                    if (i < ColumnNames.Count)
                    {
                        double?[] column = ColumnAsNumbers(i);
                        for (int row = 0; row < RowCount; row++)
                        {
                            if (column[row].HasValue)
                            {
                                counts[row]++;
                                if (!result[row].HasValue)
                                {
                                    result[row] = column[row];
                                }
                                else
                                {
                                    result[row] = result[row] + column[row];
                                }
                            }
                        }
                    }
                }
                // Division happens only after every column has been added into result. Dividing
                // inside the loop above would average the running sums incorrectly.
                for (int row = 0; row < RowCount; row++)
                {
                    if (result[row].HasValue && counts[row] > 0)
                    {
                        result[row] = result[row] / counts[row];
                    }
                }
            }
            else if (operation.Equals(NumberFormatKind.Aek2gV4y))
            {
                // The Aek2gV4y branch keeps the smallest present value in each row. The first
                // present value seeds the row, and later values replace it only when they are
                // smaller.
                foreach (int i in columns)
                {
                    if (i < ColumnNames.Count)
                    {
                        double?[] column = ColumnAsNumbers(i);
                        for (int row = 0; row < RowCount; row++)
                        {
                            if (column[row].HasValue)
                            {
                                if (!result[row].HasValue)
                                {
                                    result[row] = column[row];
                                }
                                else
                                {
                                    if ((result[row] > column[row]))
                                    {
                                        result[row] = column[row];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (operation.Equals(NumberFormatKind.Aek1g9vB))
            {
                // The Aek1g9vB branch keeps the largest present value in each row, seeded the same
                // way as the minimum.
                foreach (int i in columns)
                {
                    if (i < ColumnNames.Count)
                    {
                        double?[] column = ColumnAsNumbers(i);
                        for (int row = 0; row < RowCount; row++)
                        {
                            if (column[row].HasValue)
                            {
                                if (!result[row].HasValue)
                                {
                                    result[row] = column[row];
                                }
                                else
                                {
                                    if (result[row] < column[row])
                                    {
                                        result[row] = column[row];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (operation.Equals(NumberFormatKind.AevB8b3j))
            {
                // The AevB8b3j branch counts the present values per row. Passing the same index
                // twice counts each of its values twice: indices 1 and 1, with a value in that
                // row, give 2.
                foreach (int i in columns)
                {
                    if (i < ColumnNames.Count)
                    {
                        double?[] column = ColumnAsNumbers(i);
                        for (int row = 0; row < RowCount; row++)
                        {
                            if (column[row].HasValue)
                            {
                                if (!result[row].HasValue)
                                {
                                    result[row] = 1;
                                }
                                else
                                {
                                    result[row] = result[row] + 1;
                                }
                            }
                        }
                    }
                }
            }
            // An operation that matches no branch still adds a column, with every row null.
            addColumn(result, name);
            return null;
        }

        /// <summary>
        /// Applies a constant operation to one column in place. The operation is chosen by a
        /// case-insensitive prefix of operation against entries in raldaDex.g, and the first match
        /// wins, so the order of these tests matters if one prefix starts another. Always returns
        /// null.
        /// </summary>
        public string ApplyConstantOperation(int column, string operation, string value)
        {
            // When value does not parse as a double, amount is 0. The add, subtract and multiply
            // branches then use 0, and the fill branch writes 0.
            double amount = 0;
            if (!(Double.TryParse(value, out amount)))
            {
                amount = 0;
            }
            // An index at or above ColumnNames.Count changes nothing and still returns null.
            if (column < ColumnNames.Count)
            {
                // The type here comes from GetColumnType, while the write-back below reads ColumnTypeCodes
                // directly.
                if (GetColumnType(column) == 3)
                {
                    // The date rows are edited in this array, then stored back into DateData after
                    // the prefix tests.
                    DateTime?[] dates = DateData[column];
                    if (!string.IsNullOrEmpty(operation))
                    {
                        // The same raldaDex.g prefixes select matching steps in the date and
                        // numeric paths. On dates the amount is read as a number of days.
                        if (operation.StartsWith(raldaDex.g[1026], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                if (dates[i].HasValue)
                                {
                                    // A fractional amount is applied as part of a day, so 0.5 adds
                                    // twelve hours. Null dates are left untouched.
                                    dates[i] = dates[i].Value.AddDays(amount);
                                }
                            }
                        }
                        else if (operation.StartsWith(raldaDex.g[1027], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                if (dates[i].HasValue)
                                {
                                    dates[i] = dates[i].Value.AddDays(-amount);
                                }
                            }
                        }
                        else if (operation.StartsWith(raldaDex.g[1028], StringComparison.OrdinalIgnoreCase))
                        {
                            // This branch parses value a second time, as a date, instead of using
                            // amount. If that parse fails, no row changes. Otherwise each present
                            // date earlier than the parsed date is raised to it.
                            DateTime limit = DateTime.MinValue;
                            if (DateTime.TryParse(value, out limit))
                            {
                                for (int i = 0; i < RowCount; i++)
                                {
                                    if (dates[i].HasValue)
                                    {
                                        if (limit > dates[i])
                                        {
                                            dates[i] = limit;
                                        }
                                    }
                                }
                            }
                        }
                        else if (operation.StartsWith(raldaDex.g[1029], StringComparison.OrdinalIgnoreCase))
                        {
                            // This branch is the upper-bound counterpart: each present date later
                            // than the parsed date is lowered to it, and nothing changes if the
                            // parse fails.
                            DateTime limit = DateTime.MinValue;
                            if (DateTime.TryParse(value, out limit))
                            {
                                for (int i = 0; i < RowCount; i++)
                                {
                                    if (dates[i].HasValue)
                                    {
                                        if (limit < dates[i])
                                        {
                                            dates[i] = limit;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    DateData[column] = dates;
                }
                else
                {
                    // The numeric path edits the values array and writes it back after the prefix
                    // tests.
                    double?[] values = ColumnAsNumbers(column);
                    if (!string.IsNullOrEmpty(operation))
                    {
                        if (operation.StartsWith(raldaDex.g[1026], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                if (values[i].HasValue)
                                {
                                    values[i] = values[i].Value + amount;
                                }
                            }
                        }
                        else if (operation.StartsWith(raldaDex.g[1027], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                if (values[i].HasValue)
                                {
                                    values[i] = values[i].Value - amount;
                                }
                            }
                        }
                        else if (operation.StartsWith(raldaDex.g[1030], StringComparison.OrdinalIgnoreCase))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                if (values[i].HasValue)
                                {
                                    values[i] = values[i].Value * amount;
                                }
                            }
                        }
                        else if (operation.StartsWith(raldaDex.g[1031], StringComparison.OrdinalIgnoreCase) && amount != 0)
                        {
                            // This loop runs only when amount is non-zero. With an amount of 0 the
                            // condition is false, and the later prefix tests are still tried in
                            // order.
                            for (int i = 0; i < RowCount; i++)
                            {
                                if (values[i].HasValue)
                                {
                                    values[i] = values[i].Value / amount;
                                }
                            }
                        }
                        else if (operation.StartsWith(raldaDex.g[1028], StringComparison.OrdinalIgnoreCase))
                        {
                            // Values below amount are raised to it, so with amount 5 a value of 3
                            // becomes 5. A null cell compares false and stays null.
                            for (int i = 0; i < RowCount; i++)
                            {
                                if ((values[i] < amount))
                                {
                                    values[i] = amount;
                                }
                            }
                        }
                        else if (operation.StartsWith(raldaDex.g[1029], StringComparison.OrdinalIgnoreCase))
                        {
                            // Values above amount are lowered to it, so with amount 5 a value of 8
                            // becomes 5. Null cells stay null.
                            for (int i = 0; i < RowCount; i++)
                            {
                                if ((values[i] > amount))
                                {
                                    values[i] = amount;
                                }
                            }
                        }
                        else if (operation.StartsWith(raldaDex.g[1032], StringComparison.OrdinalIgnoreCase))
                        {
                            // This branch fills only the missing cells with amount and leaves
                            // every present value as it is.
                            for (int i = 0; i < RowCount; i++)
                            {
                                if (!values[i].HasValue)
                                {
                                    values[i] = amount;
                                }
                            }
                        }
                        else if (operation.StartsWith(raldaDex.g[1033], StringComparison.OrdinalIgnoreCase))
                        {
                            // Present values become their magnitude, so -4 becomes 4. This branch
                            // ignores amount.
                            for (int i = 0; i < RowCount; i++)
                            {
                                if (values[i].HasValue)
                                {
                                    values[i] = Math.Abs((double)values[i]);
                                }
                            }
                        }
                    }
                    // Where the values are written back depends on the column's type code. Code 2
                    // stores the array straight into NumberData; every other code goes through
                    // SetColumn.
                    if (ColumnTypeCodes[column] != 2)
                    {
                        SetColumn(column, values);
                    }
                    else
                    {
                        NumberData[column] = values;
                    }
                }
            }
            return null;
        }
    }
}
