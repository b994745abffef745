/*
 * Builds one new column in this table from a column of another table, using groups of row indices
 * whose keys set the output order. AddGroupAggregateColumn reduces each group of a number, text or
 * date column to one nullable double, chosen by the aggregation value. AddGroupDateColumn reduces
 * each group to one date, and AddGroupFirstValueColumn copies each group's first row.
 * AddGroupRowsColumn instead copies whole groups, kept by whether they hold one row or more. The
 * type code from GetColumnType picks the source array: 1 for text, 2 for numbers and 3 for dates.
 * Unless cancelled, each method finishes by passing the built array and the source label to
 * addColumn or AddEmptyColumn.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia;

public partial class aeTable {

    /// <summary>
    /// Computes one value per group into results, indexed in the key order of groups, then appends
    /// it as a column named after the source column. Everything up to Task.Yield runs synchronously
    /// on the caller. The token is polled after each group, and cancellation returns a string at
    /// once without adding any column. An aggregation that the column type does not handle sets the
    /// returned error and leaves that group null, but the column is still added. A type code other
    /// than 1, 2 or 3 adds a column of all nulls and returns null.
    /// </summary>
    public async Task<string?> AddGroupAggregateColumn(aeTable source, int columnIndex, SortedList<int, List<int>> groups, WorkbookPane.AggregateFunction aggregation, CancellationTokenSource cts) {
        string error = null;
        int groupCount = groups.Count;
        // One slot per group; a slot stays null for a group that yields no value.
        double?[] results = new double?[groupCount];
        // Type code 2 selects the nullable number array; codes 1 and 3 below select the text and
        // date arrays.
        if (source.GetColumnType(columnIndex) == 2) {
            double?[] numbers = source.NumberData[columnIndex];
            int index = 0;
            // SortedList enumerates by ascending key, so index i is the group with the i-th
            // smallest key.
            foreach (var group in groups) {
                List<int> rows = group.Value;
                double? value = null;
                switch (aggregation) {
                    // Scans rows in list order and takes the first number that is present and not
                    // zero. Null and zero entries are skipped, and a group with neither kind of
                    // value yields null. For rows holding null, 0, 4, 7 the result is 4.
                    case WorkbookPane.AggregateFunction.Aexj6kv: {
                        value = null;
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                double? current = number;
                                double zero = 0.0;
                                if (!(current.GetValueOrDefault() == zero && current.HasValue)) {
                                    value = number;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                    // Uses the same filter as the case above but has no break, so the last present
                    // nonzero number wins. For null, 0, 4, 7, 0 the result is 7.
                    case WorkbookPane.AggregateFunction.AexVkk: {
                        value = null;
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                double? current = number;
                                double zero = 0.0;
                                if (!(current.GetValueOrDefault() == zero && current.HasValue)) {
                                    value = number;
                                }
                            }
                        }
                        break;
                    }
                    // Takes the value at the group's first row as it stands, null included.
                    // rows[0] throws on an empty group, so every group must hold at least one row
                    // here.
                    case WorkbookPane.AggregateFunction.Ae1vb6bK: {
                        value = numbers[rows[0]];
                        break;
                    }
                    // Mirror of the case above, using the last row in the list.
                    case WorkbookPane.AggregateFunction.Ae4v7gvb: {
                        value = numbers[rows[rows.Count - 1]];
                        break;
                    }
                    // Sum of the present numbers. sum starts null, so a group with no numbers
                    // yields null rather than 0. For null, 2, 3 the sum is 5.
                    case WorkbookPane.AggregateFunction.AebJQv: {
                        double? sum = null;
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                if (!sum.HasValue) {
                                    sum = number;
                                }
                                else {
                                    double? left = sum;
                                    double? right = number;
                                    double? total = left.HasValue & right.HasValue
                                        ? left.GetValueOrDefault() + right.GetValueOrDefault()
                                        : null;
                                    sum = total;
                                }
                            }
                        }
                        value = sum;
                        break;
                    }
                    // Mean of the present numbers only: nulls count in neither the sum nor the
                    // divisor. For 2, null, 4 the sum is 6 and the count is 2, giving 3.
                    case WorkbookPane.AggregateFunction.AekG9k0g: {
                        double? sum = null;
                        double count = 0;
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                if (!sum.HasValue) {
                                    sum = number;
                                }
                                else {
                                    double? left = sum;
                                    double? right = number;
                                    double? total = left.HasValue & right.HasValue
                                        ? left.GetValueOrDefault() + right.GetValueOrDefault()
                                        : null;
                                    sum = total;
                                }

                                count++;
                            }
                        }

                        double? numerator = sum;
                        double divisor = count;
                        // count is zero only when sum is still null, so the division is skipped in
                        // that case and never divides by zero.
                        double? average = !numerator.HasValue ? null : numerator.GetValueOrDefault() / divisor;
                        value = average;
                        break;
                    }
                    // Median of the present numbers after an ascending sort. With an even count
                    // the two middle values are averaged: for 1, 3, 8, 9 middle is 1, giving (3 +
                    // 8) / 2 = 5.5. With an odd count the single middle value is taken; for five
                    // values that is index 2. A single value returns itself, and no values leave
                    // null.
                    case WorkbookPane.AggregateFunction.AevXXj: {
                        List<double?> present = new List<double?>();
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                present.Add(number);
                            }
                        }

                        present.Sort();
                        if (present.Count > 1) {
                            int middle;
                            if (present.Count % 2 == 0) {
                                middle = present.Count / 2 - 1;
                                double? lower = present[middle];
                                double? upper = present[middle + 1];
                                double? pairSum = lower.HasValue & upper.HasValue
                                    ? lower.GetValueOrDefault() + upper.GetValueOrDefault()
                                    : null;
                                double? numerator = pairSum;
                                double divisor = 2;
                                double? median = !numerator.HasValue ? null : numerator.GetValueOrDefault() / divisor;
                                value = median;
                            }
                            else {
                                middle = present.Count / 2;
                                value = present[middle];
                            }
                        }
                        else {
                            if (present.Count == 1) {
                                value = present[0];
                            }
                        }

                        break;
                    }
                    // Interpolates between two sorted present numbers about a quarter of the way
                    // up. For n values, position is (n + 2) / 4 - 1 in integer division and the
                    // fraction is ((n + 2) % 4) / 4. For n = 5 that gives position 0 and fraction
                    // 0.75, so the result is s[0] + 0.75 * (s[1] - s[0]). One or two values return
                    // the smallest, and no values leave null.
                    case WorkbookPane.AggregateFunction.AeBJQZ: {
                        List<double> sorted = new List<double>();
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                sorted.Add((double)number.Value);
                            }
                        }

                        sorted.Sort();
                        if (sorted.Count > 2) {
                            // Requiring n > 2 keeps position + 1 in range. For n = 3, position is
                            // 0, so index 1 is read; in general (n + 2) / 4 stays at or below n -
                            // 1.
                            int position = (sorted.Count + 2) / 4 - 1;
                            double step = sorted[position + 1] - sorted[position];
                            double fraction = Convert.ToDouble((sorted.Count + 2) % 4) / 4;
                            value = sorted[position] + fraction * step;
                        }
                        else {
                            if (sorted.Count > 0) {
                                value = sorted[0];
                            }
                        }

                        break;
                    }
                    // Same interpolation about three quarters of the way up, with position (3n +
                    // 2) / 4 - 1 and fraction ((3n + 2) % 4) / 4. For n = 5, 17 / 4 - 1 = 3 and 17
                    // % 4 = 1, giving s[3] + 0.25 * (s[4] - s[3]). For n = 3 the result is s[1] +
                    // 0.75 * (s[2] - s[1]). Two values return the larger, one value returns
                    // itself, and no values leave null.
                    case WorkbookPane.AggregateFunction.AeB9j1qQ: {
                        List<double> sorted = new List<double>();
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                sorted.Add((double)number.Value);
                            }
                        }

                        sorted.Sort();
                        if (sorted.Count > 2) {
                            int position = (3 * sorted.Count + 2) / 4 - 1;
                            double step = sorted[position + 1] - sorted[position];
                            double fraction = Convert.ToDouble((3 * sorted.Count + 2) % 4) / 4;
                            value = sorted[position] + fraction * step;
                        }
                        else if (sorted.Count > 1) {
                            value = sorted[1];
                        }
                        else if (sorted.Count > 0) {
                            value = sorted[0];
                        }

                        break;
                    }
                    // Minimum of the present numbers, starting from double.MaxValue as a sentinel.
                    // The discarded rows[0] read throws on an empty group before the loop runs. A
                    // group with no numbers keeps the sentinel, and the final test turns it into
                    // null.
                    case WorkbookPane.AggregateFunction.Aek2gV4y: {
                        double? smallest = double.MaxValue;
                        _ = rows[0];
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                double? current = number;
                                double? best = smallest;
                                if ((current.GetValueOrDefault() < best.GetValueOrDefault()) & (current.HasValue & best.HasValue)) {
                                    smallest = number;
                                }
                            }
                        }

                        double? found = smallest;
                        double limit = double.MaxValue;
                        value = !(found.GetValueOrDefault() < limit & found.HasValue) ? null : smallest;
                        break;
                    }
                    // Maximum, built the same way with double.MinValue as the sentinel, which
                    // becomes null when no number replaced it.
                    case WorkbookPane.AggregateFunction.Aek1g9vB: {
                        double? largest = double.MinValue;
                        _ = rows[0];
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                double? current = number;
                                double? best = largest;
                                if ((current.GetValueOrDefault() > best.GetValueOrDefault()) & (current.HasValue & best.HasValue)) {
                                    largest = number;
                                }
                            }
                        }

                        double? found = largest;
                        double limit = double.MinValue;
                        value = !(found.GetValueOrDefault() > limit & found.HasValue) ? null : largest;
                        break;
                    }
                    // Counts the rows whose number is present. An all-null group gives 0, not
                    // null.
                    case WorkbookPane.AggregateFunction.AevB8b3j: {
                        double count = 0;
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                count++;
                            }
                        }

                        value = count;
                        break;
                    }
                    // Counts the present numbers exactly as the case above does for number
                    // columns.
                    case WorkbookPane.AggregateFunction.AexzzY: {
                        double count = 0;
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue) {
                                count++;
                            }
                        }

                        value = count;

                        break;
                    }
                    // Counts distinct present numbers by a linear search in seen, so a repeated
                    // value counts once: 2, 2, null, 5 gives 2.
                    case WorkbookPane.AggregateFunction.AexvkZ: {
                        double distinct = 0;
                        List<double?> seen = new List<double?>();
                        foreach (int row in rows) {
                            double? number = numbers[row];
                            if (number.HasValue && !seen.Contains(number)) {
                                seen.Add(number);
                                distinct++;
                            }
                        }

                        value = distinct;
                        break;
                    }
                    // An aggregation not handled for numbers records the error and leaves this
                    // group null. The loop keeps going, so every group is still written.
                    default: {
                        error = aeCore.g[1014];
                        break;
                    }
                }

                results[index] = value;
                index++;
                
                // Polled only after a group is finished, so a long group runs to completion before
                // cancellation is seen.
                if (cts.IsCancellationRequested) {
                    return aeCore.g[48];
                }

            }
        }
        else if (source.GetColumnType(columnIndex) == 1) {
            string[] texts = source.TextData[columnIndex];
            int index = 0;
            foreach (var group in groups) {
                List<int> rows = group.Value;
                double? value = null;
                switch (aggregation) {
                    case WorkbookPane.AggregateFunction.AevB8b3j: {
                        // Counts non-null strings. count starts at 0.0, so the nullable addition
                        // never produces null.
                        double? count = 0.0;
                        foreach (int row in rows) {
                            if (texts[row] != null) {
                                double? previous = count;
                                double? one = 1.0;
                                double? next = previous.HasValue ? previous.GetValueOrDefault() + one : null;
                                count = next;
                            }
                        }

                        value = count;
                        break;
                    }
                    case WorkbookPane.AggregateFunction.AexzzY: {
                        double? count = 0.0;
                        foreach (int row in rows) {
                            if (texts[row] != null) {
                                double? previous = count;
                                double? one = 1.0;
                                double? next = previous.HasValue ? previous.GetValueOrDefault() + one : null;
                                count = next;
                            }
                        }

                        value = count;
                        break;
                    }
                    // Counts distinct non-null strings by string equality, so "a", "a", "b" gives
                    // 2.
                    case WorkbookPane.AggregateFunction.AexvkZ: {
                        double distinct = 0;
                        List<string> seen = new List<string>();
                        foreach (int row in rows) {
                            string text = texts[row];
                            if (text != null && !seen.Contains(text)) {
                                seen.Add(text);
                                distinct++;
                            }
                        }

                        value = distinct;
                        break;
                    }
                    default: {
                        error = aeCore.g[1015];
                        break;
                    }
                }

                results[index] = value;
                index++;
                
                if (cts.IsCancellationRequested) {
                    return aeCore.g[48];
                }

            }
        }
        else if (source.GetColumnType(columnIndex) == 3) {
            // Date columns here only support counting; earliest, latest, first and last dates go
            // through AddGroupDateColumn because they produce dates, not numbers.
            DateTime?[] dates = source.DateData[columnIndex];
            int index = 0;
            foreach (var group in groups) {
                List<int> rows = group.Value;
                double? value = null;
                switch (aggregation) {
                    case WorkbookPane.AggregateFunction.AevB8b3j: {
                        double count = 0;
                        foreach (int row in rows) {
                            var date = dates[row];
                            if (date.HasValue) {
                                count++;
                            }
                        }

                        value = count;
                        break;
                    }
                    case WorkbookPane.AggregateFunction.AexzzY: {
                        double count = 0;
                        foreach (int row in rows) {
                            var date = dates[row];
                            if (date.HasValue) {
                                count++;
                            }
                        }

                        value = count;
                        break;
                    }
                    // Counts distinct present dates by DateTime equality, which compares ticks.
                    case WorkbookPane.AggregateFunction.AexvkZ: {
                        double distinct = 0;
                        DateTime? date;
                        List<DateTime?> seen = new List<DateTime?>();
                        foreach (int row in rows) {
                            date = dates[row];
                            if (date.HasValue && !seen.Contains(date)) {
                                seen.Add(date);
                                distinct++;
                            }
                        }

                        value = distinct;
                        break;
                    }
                    // Date columns reject every other aggregation here, with an error entry
                    // separate from the number and text branches.
                    default: {
                        error = aeCore.g[1016];
                        break;
                    }
                }

                results[index] = value;
                index++;
                
                if (cts.IsCancellationRequested) {
                    return aeCore.g[48];
                }

            }
        }

        // The method returns an unfinished task to its caller here. The column is added when the
        // method resumes, and all group values are already complete by then.
        await Task.Yield();
        string columnName = source.GetColumnLabel(columnIndex); // Column name
        // The column is added even when error has been set, so the caller gets both the column and
        // the message.
        addColumn(results, columnName);
        return error;
    }

    /// <summary>
    /// Builds one date per group, in key order, from the source date column. The column type is not
    /// checked here, so the caller must pass the index of a date column. An unsupported aggregation
    /// leaves nulls and sets the returned error, yet the column is still added. No cancellation is
    /// polled.
    /// </summary>
    private string? AddGroupDateColumn(aeTable source, int columnIndex, SortedList<int, List<int>> groups, WorkbookPane.AggregateFunction aggregation) {
        string error = null;
        int groupCount = groups.Count;
        DateTime?[] dates = source.DateData[columnIndex];
        // One slot per group, filled in key order; a group that yields nothing keeps null.
        DateTime?[] results = new DateTime?[groupCount];
        int index = 0;
        foreach (var group in groups) {
            List<int> rows = group.Value;
            DateTime? value = null;
            switch (aggregation) {
                // Keeps the first present date. If none is present, date holds the last row's
                // null, so the result is null; an empty group also gives null.
                case WorkbookPane.AggregateFunction.Aex8z5z6w: {
                    DateTime? date = null;
                    foreach (int row in rows) {
                        date = dates[row];
                        if (date.HasValue) {
                            break;
                        }
                    }

                    value = date;
                    break;
                }
                // The last present date wins because the loop does not break. All-null or empty
                // groups leave value null.
                case WorkbookPane.AggregateFunction.Aexj8k7y: {
                    DateTime? date = null;
                    foreach (int row in rows) {
                        date = dates[row];
                        if (date.HasValue) {
                            value = date;
                        }
                    }

                    break;
                }
                // Takes the first row's date as it stands, null included, and requires a non-empty
                // group. The case below does the same with the last row.
                case WorkbookPane.AggregateFunction.Ae1vb6bK: {
                    value = dates[rows[0]];
                    break;
                }
                case WorkbookPane.AggregateFunction.Ae4v7gvb: {
                    value = dates[rows[rows.Count - 1]];
                    break;
                }
                // Earliest present date, with DateTime.MaxValue as the sentinel. rows[0] throws on
                // an empty group, and a group with no dates keeps the sentinel and ends null.
                case WorkbookPane.AggregateFunction.AeK7vBK: {
                    DateTime? earliest = DateTime.MaxValue;
                    _ = rows[0];
                    foreach (int row in rows) {
                        DateTime? date = dates[row];
                        if (date.HasValue) {
                            DateTime? current = date;
                            DateTime? best = earliest;
                            if ((current.HasValue & best.HasValue ? current.GetValueOrDefault() < best.GetValueOrDefault() : false)) {
                                earliest = date;
                            }
                        }
                    }

                    DateTime? found = earliest;
                    value = found.GetValueOrDefault() < DateTime.MaxValue & found.HasValue ? earliest : null;
                    break;
                }
                // Latest present date, the mirror of the case above, with DateTime.MinValue as the
                // sentinel.
                case WorkbookPane.AggregateFunction.Ae7vXj3g: {
                    DateTime? latest = DateTime.MinValue;
                    _ = rows[0];
                    foreach (int row in rows) {
                        DateTime? date = dates[row];
                        if (date.HasValue) {
                            DateTime? current = date;
                            DateTime? best = latest;
                            if ((current.HasValue & best.HasValue ? current.GetValueOrDefault() > best.GetValueOrDefault() : false)) {
                                latest = date;
                            }
                        }
                    }

                    DateTime? found = latest;
                    value = found.GetValueOrDefault() > DateTime.MinValue & found.HasValue ? latest : null;
                    break;
                }
                default: {
                    error = aeCore.g[1017];
                    break;
                }
            }

            results[index] = value;
            index++;
        }

        string columnName = source.GetColumnLabel(columnIndex);
        addColumn(results, columnName);
        return error;
    }

    /// <summary>
    /// Copies the value at each group's first row into a column of the matching type, one entry per
    /// group in key order. Nulls are copied as they stand, and an empty group throws at rows[0].
    /// Every path returns null.
    /// </summary>
    public string? AddGroupFirstValueColumn(aeTable source, int columnIndex, SortedList<int, List<int>> groups) {
        int groupCount = groups.Count;
        int columnType = source.GetColumnType(columnIndex);
        string columnName = source.GetColumnLabel(columnIndex);
        if (columnType == 1) {
            string[] texts = source.TextData[columnIndex];
            string[] firsts = new string[groupCount];
            int index = 0;
            foreach (var group in groups) {
                List<int> rows = group.Value;
                firsts[index] = texts[rows[0]];
                index++;
            }

            addColumn(firsts, columnName);
        }
        else if (columnType == 2) {
            double?[] numbers = source.NumberData[columnIndex];
            double?[] firsts = new double?[groupCount];
            int index = 0;
            foreach (var group in groups) {
                List<int> rows = group.Value;
                firsts[index] = numbers[rows[0]];
                index++;
            }

            addColumn(firsts, columnName);
        }
        else if (columnType == 3) {
            DateTime?[] dates = source.DateData[columnIndex];
            DateTime?[] firsts = new DateTime?[groupCount];
            int index = 0;
            foreach (var group in groups) {
                List<int> rows = group.Value;
                firsts[index] = dates[rows[0]];
                index++;
            }

            addColumn(firsts, columnName);
        }
        else {
            // Other column types are passed to AddEmptyColumn by name instead of being copied.
            AddEmptyColumn(columnName);
        }

        return null;
    }

    /// <summary>
    /// Copies source values for whole groups. A group with exactly one row is kept when keepSingles
    /// is set, and a group of any other size when keepMultiples is set. Output follows key order
    /// and, within a group, row-list order. For groups of sizes 1, 3, 1 with only keepMultiples
    /// set, three values are copied. Empty groups pass the multiples test but add nothing. error is
    /// never assigned, so the result is null.
    /// </summary>
    public string? AddGroupRowsColumn(aeTable source, int columnIndex, SortedList<int, List<int>> groups, bool keepSingles, bool keepMultiples) {
        string error = null;
        int columnType = source.GetColumnType(columnIndex);
        string columnName = source.GetColumnLabel(columnIndex);
        if (columnType == 1) {
            string[] texts = source.TextData[columnIndex];
            List<string> kept = new List<string>();
            int index = 0;
            foreach (var group in groups) {
                List<int> rows = group.Value;
                var single = rows.Count == 1;
                if ((single & keepSingles) || (!single & keepMultiples)) {
                    foreach (int row in rows) {
                        kept.Add(texts[row]);
                        index++;
                    }
                }
            }

            // ToArray fixes the length at the number of copied rows, which can differ from both
            // the source row count and the group count.
            addColumn(kept.ToArray(), columnName);
        }
        else if (columnType == 2) {
            double?[] numbers = source.NumberData[columnIndex];
            List<double?> kept = new List<double?>();
            int index = 0;
            foreach (var group in groups) {
                List<int> rows = group.Value;
                var single = rows.Count == 1;
                if ((single & keepSingles) || (!single & keepMultiples)) {
                    foreach (int row in rows) {
                        kept.Add(numbers[row]);
                        index++;
                    }
                }
            }

            addColumn(kept.ToArray(), columnName);
        }
        else if (columnType == 3) {
            DateTime?[] dates = source.DateData[columnIndex];
            List<DateTime?> kept = new List<DateTime?>();
            int index = 0;
            foreach (var group in groups) {
                List<int> rows = group.Value;
                var single = rows.Count == 1;
                if ((single & keepSingles) || (!single & keepMultiples)) {
                    foreach (int row in rows) {
                        kept.Add(dates[row]);
                        index++;
                    }
                }
            }

            addColumn(kept.ToArray(), columnName);
        }
        else {
            // Same handling of other column types as in AddGroupFirstValueColumn: an empty column
            // carrying the source label.
            AddEmptyColumn(columnName);
        }

        return error;
    }
}
