/*
 * Computes running aggregates, changes from a previous value, and moving-window aggregates over
 * the listed columns of the table, using only columns whose ColumnTypeCodes entry is 2. Each
 * method reads a column through ColumnAsNumbers as an array of nullable doubles indexed by row,
 * and picks its operation by testing the mode string against prefixes held in aeCore.g. The
 * direction string picks one of two layouts. With the aeCore.g[1035] prefix, the columns are
 * sorted and combined with one another row by row. With the aeCore.g[1038] prefix, each column is
 * processed down its own rows. The methods share no state beyond the table's columns, which
 * ApplyRunningValues and ApplyMovingWindow write back through SetColumn or NumberData.
 */
using System;
using System.Collections.Generic;

namespace PririTia
{
    public partial class aeTable
    {
        /// <summary>
        /// Replaces each listed numeric column with a cumulative aggregate: sum, mean, minimum or
        /// maximum, chosen by the mode prefixes aeCore.g[1036], [1037], [1029] and [1028]. It
        /// returns aeCore.g[1034] when no columns are given and null in every other case, including
        /// a mode or direction that matches no prefix. Prefixes are compared case-insensitively
        /// with StartsWith, so any mode string that begins with a prefix selects that branch.
        /// </summary>
        public string ApplyRunningValues(List<int> columns, string mode, string direction)
        {
            // A null or empty column list is answered with a string before mode or direction are
            // looked at, so nothing in the table changes.
            if (columns == null || columns.Count == 0)
            {
                return aeCore.g[1034];
            }
            // An empty mode or direction returns null with no work done, which is the same result
            // the caller gets on success.
            if (string.IsNullOrEmpty(mode) || string.IsNullOrEmpty(direction))
            {
                return null;
            }
            // In this layout the aggregate runs across columns: for each row, a column's result
            // combines its own value with the values of every earlier column in the sorted list.
            if (direction.StartsWith(aeCore.g[1035], StringComparison.OrdinalIgnoreCase))
            {
                // Sorting changes the caller's list in place, and it fixes the order in which
                // columns accumulate, so the lowest index is always the start of the run.
                columns.Sort();
                // One accumulator slot per row, carried from one column to the next. totals starts
                // as all null, so the minimum and maximum branches can tell "no value seen yet"
                // apart from a real zero. counts is used only by the mean branch.
                var totals = new double?[RowCount];
                var counts = new double[RowCount];
                // Columns skipped by the check below add nothing to totals or counts, so the run
                // passes over them as if they were absent.
                foreach (var index in columns)
                {
                    // Only rows that are inside ColumnNames and whose ColumnTypeCodes flag is 2 are
                    // processed. Any other index is skipped without an error.
                    if (index >= ColumnNames.Count || ColumnTypeCodes[index] != 2)
                    {
                        continue;
                    }
                    var values = ColumnAsNumbers(index);
                    if (mode.StartsWith(aeCore.g[1036], StringComparison.OrdinalIgnoreCase))
                    {
                        // Running sum across columns, with null cells counted as 0, so every
                        // result cell is a number. For example, row values 1, null, 4 in three
                        // sorted columns become 1, 1, 5.
                        for (var i = 0; i < RowCount; i++)
                        {
                            var current = values[i] ?? 0;
                            var total = totals[i] ?? 0;
                            total += current;
                            totals[i] = total;
                            values[i] = total;
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1037], StringComparison.OrdinalIgnoreCase))
                    {
                        // Running mean across columns, counting only non-null cells. A cell stays
                        // null until its row has seen a value. For example, row values null, 2, 4
                        // become null, 2, 3, because the third cell is (2+4)/2.
                        for (var i = 0; i < RowCount; i++)
                        {
                            if (values[i] != null)
                            {
                                if (totals[i] != null)
                                {
                                    totals[i] = totals[i] + values[i];
                                }
                                else
                                {
                                    totals[i] = values[i];
                                }
                                counts[i] += 1;
                            }
                            if (counts[i] > 0)
                            {
                                values[i] = totals[i] / counts[i];
                            }
                            else
                            {
                                values[i] = null;
                            }
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1029], StringComparison.OrdinalIgnoreCase))
                    {
                        // Running minimum across columns. totals[i] holds the lowest non-null
                        // value seen so far in the row, and a null cell takes that value. A cell
                        // remains null only if no earlier or current column had a value in that
                        // row.
                        for (var i = 0; i < RowCount; i++)
                        {
                            var current = values[i];
                            if (current != null)
                            {
                                if (totals[i] != null)
                                {
                                    if (current < totals[i])
                                    {
                                        totals[i] = current;
                                    }
                                }
                                else
                                {
                                    totals[i] = current;
                                }
                            }
                            values[i] = totals[i];
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1028], StringComparison.OrdinalIgnoreCase))
                    {
                        // Running maximum across columns, the mirror of the minimum branch. For
                        // example, row values 3, null, 1, 5 become 3, 3, 3, 5.
                        for (var i = 0; i < RowCount; i++)
                        {
                            var current = values[i];
                            if (current != null)
                            {
                                if (totals[i] != null)
                                {
                                    if (current > totals[i])
                                    {
                                        totals[i] = current;
                                    }
                                }
                                else
                                {
                                    totals[i] = current;
                                }
                            }
                            values[i] = totals[i];
                        }
                    }
                    // The computed array is stored back as the column's content. When the type
                    // code is 2, the NumberData entry is replaced directly. If the mode matched no
                    // branch, the values read from ColumnAsNumbers are written back unchanged.
                    if (ColumnTypeCodes[index] != 2)
                    {
                        SetColumn(index, values);
                    }
                    else
                    {
                        NumberData[index] = values;
                    }
                }
            }
            else if (direction.StartsWith(aeCore.g[1038], StringComparison.OrdinalIgnoreCase))
            {
                foreach (var index in columns)
                {
                    if (index >= ColumnNames.Count || ColumnTypeCodes[index] != 2)
                    {
                        continue;
                    }
                    var values = ColumnAsNumbers(index);
                    var length = values.Length;
                    if (mode.StartsWith(aeCore.g[1036], StringComparison.OrdinalIgnoreCase))
                    {
                        // Running sum down the column, with null cells treated as 0. Leading nulls
                        // therefore become 0 rather than null. For example, null, 2, null, 3
                        // becomes 0, 2, 2, 5.
                        var running = 0.0;
                        for (var i = 0; i < length; i++)
                        {
                            if (values[i] != null)
                            {
                                running += (double)values[i];
                            }
                            values[i] = running;
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1037], StringComparison.OrdinalIgnoreCase))
                    {
                        // Running mean down the column over the non-null cells only. For example,
                        // null, 2, null, 3 becomes null, 2, 2, 2.5, because the last cell is
                        // (2+3)/2.
                        var running = 0.0;
                        var count = 0.0;
                        for (var i = 0; i < length; i++)
                        {
                            if (values[i] != null)
                            {
                                running += (double)values[i];
                                count += 1;
                            }
                            if (count > 0)
                            {
                                values[i] = running / count;
                            }
                            else
                            {
                                values[i] = null;
                            }
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1029], StringComparison.OrdinalIgnoreCase))
                    {
                        // double.MaxValue marks "no value yet", so rows before the first non-null
                        // cell become null. A cell whose real running minimum equals
                        // double.MaxValue is also reported as null.
                        var running = double.MaxValue;
                        for (var i = 0; i < length; i++)
                        {
                            var current = values[i];
                            if (current != null && (double)current < running)
                            {
                                running = (double)current;
                            }
                            if (running == double.MaxValue)
                            {
                                values[i] = null;
                            }
                            else
                            {
                                values[i] = running;
                            }
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1028], StringComparison.OrdinalIgnoreCase))
                    {
                        // double.MinValue marks "no value yet" for the running maximum, the mirror
                        // of the minimum branch. For example, null, 4, 2, 7 becomes null, 4, 4, 7.
                        var running = double.MinValue;
                        for (var i = 0; i < length; i++)
                        {
                            var current = values[i];
                            if (current != null && (double)current > running)
                            {
                                running = (double)current;
                            }
                            if (running == double.MinValue)
                            {
                                values[i] = null;
                            }
                            else
                            {
                                values[i] = running;
                            }
                        }
                    }
                    if (ColumnTypeCodes[index] != 2)
                    {
                        SetColumn(index, values);
                    }
                    else
                    {
                        NumberData[index] = values;
                    }
                }
            }
            // Null is returned on success and also when the direction matches neither prefix.
            return null;
        }
        /// <summary>
        /// Computes, for each listed numeric column, the change of each value from the value before
        /// it. The mode prefix picks the formula: aeCore.g[1040] gives the difference, [1041] the
        /// ratio, [1042] the ratio times 100, and [1043] the ratio minus 1. The previous value
        /// comes either from the previous column in the same row or from the previous row in the
        /// same column, depending on direction. Results are computed into the arrays returned by
        /// ColumnAsNumbers. An empty column list returns aeCore.g[1039], and every other path
        /// returns null.
        /// </summary>
        public string ApplyChangeFromPrevious(List<int> columns, string mode, string direction)
        {
            if (columns == null || columns.Count == 0)
            {
                return aeCore.g[1039];
            }
            if (string.IsNullOrEmpty(mode) || string.IsNullOrEmpty(direction))
            {
                return null;
            }
            // In the cross-column layout the outer loop runs over rows. Despite its name, col is a
            // row index.
            if (direction.StartsWith(aeCore.g[1035], StringComparison.OrdinalIgnoreCase))
            {
                // Sorting changes the caller's list in place, and it defines which column counts
                // as "previous" to another.
                columns.Sort();
                for (var col = 0; col < RowCount; col++)
                {
                    // previous is reset for every row, so the first numeric column in sorted order
                    // has no predecessor and its cell becomes null.
                    double? previous = null;
                    if (mode.StartsWith(aeCore.g[1040], StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var index in columns)
                        {
                            if (index >= ColumnNames.Count || ColumnTypeCodes[index] != 2)
                            {
                                continue;
                            }
                            // ColumnAsNumbers is called again for every row, and only the cell at
                            // position col of the returned array is computed.
                            var values = ColumnAsNumbers(index);
                            var current = values[col];
                            // Difference from the previous numeric column in the same row. The
                            // result is null when either value is null.
                            if (previous != null && values[col] != null)
                            {
                                values[col] = current - previous;
                            }
                            else
                            {
                                values[col] = null;
                            }
                            // previous takes the raw current value even when it is null, so the
                            // column after a null cell also gets null. Skipped columns never
                            // update previous.
                            previous = current;
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1041], StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var index in columns)
                        {
                            if (index >= ColumnNames.Count || ColumnTypeCodes[index] != 2)
                            {
                                continue;
                            }
                            var values = ColumnAsNumbers(index);
                            var current = values[col];
                            // Ratio to the previous column. A zero or null predecessor yields null
                            // instead of a division, so no infinity or NaN comes from a zero
                            // divisor.
                            if (previous != null && previous != 0 && values[col] != null)
                            {
                                values[col] = current / previous;
                            }
                            else
                            {
                                values[col] = null;
                            }
                            previous = current;
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1042], StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var index in columns)
                        {
                            if (index >= ColumnNames.Count || ColumnTypeCodes[index] != 2)
                            {
                                continue;
                            }
                            var values = ColumnAsNumbers(index);
                            var current = values[col];
                            if (previous != null && previous != 0 && values[col] != null)
                            {
                                // Ratio expressed as a percentage. For example, a predecessor of 4
                                // and a current value of 5 give 125.
                                values[col] = 100 * current / previous;
                            }
                            else
                            {
                                values[col] = null;
                            }
                            previous = current;
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1043], StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var index in columns)
                        {
                            if (index >= ColumnNames.Count || ColumnTypeCodes[index] != 2)
                            {
                                continue;
                            }
                            var values = ColumnAsNumbers(index);
                            var current = values[col];
                            if (previous != null && previous != 0 && values[col] != null)
                            {
                                // Relative change: a predecessor of 4 and a current value of 5
                                // give 0.25, and a predecessor of 4 and a current value of 3 give
                                // -0.25.
                                values[col] = current / previous - 1;
                            }
                            else
                            {
                                values[col] = null;
                            }
                            previous = current;
                        }
                    }
                }
            }
            else if (direction.StartsWith(aeCore.g[1038], StringComparison.OrdinalIgnoreCase))
            {
                // Each column is compared row to row down its own values. The first row always
                // becomes null because it has no predecessor.
                foreach (var index in columns)
                {
                    if (index >= ColumnNames.Count || ColumnTypeCodes[index] != 2)
                    {
                        continue;
                    }
                    var values = ColumnAsNumbers(index);
                    if (mode.StartsWith(aeCore.g[1040], StringComparison.OrdinalIgnoreCase))
                    {
                        // Difference from the row above. For example, 2, 3, null, 6 becomes null,
                        // 1, null, null: the null row breaks both its own difference and the
                        // difference of the row after it, because previous is set to null.
                        double? previous = null;
                        for (var i = 0; i < RowCount; i++)
                        {
                            var current = values[i];
                            if (previous != null && values[i] != null)
                            {
                                values[i] = current - previous;
                            }
                            else
                            {
                                values[i] = null;
                            }
                            previous = current;
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1041], StringComparison.OrdinalIgnoreCase))
                    {
                        // Ratio to the row above, with a zero or null predecessor giving null. For
                        // example, 2, 3, 0, 6 becomes null, 1.5, 0, null.
                        double? previous = null;
                        for (var i = 0; i < RowCount; i++)
                        {
                            var current = values[i];
                            if (previous != null && previous != 0 && values[i] != null)
                            {
                                values[i] = current / previous;
                            }
                            else
                            {
                                values[i] = null;
                            }
                            previous = current;
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1042], StringComparison.OrdinalIgnoreCase))
                    {
                        // Percentage of the row above. For example, 2, 3 becomes null, 150.
                        double? previous = null;
                        for (var i = 0; i < RowCount; i++)
                        {
                            var current = values[i];
                            if (previous != null && previous != 0 && values[i] != null)
                            {
                                values[i] = 100 * current / previous;
                            }
                            else
                            {
                                values[i] = null;
                            }
                            previous = current;
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1043], StringComparison.OrdinalIgnoreCase))
                    {
                        // Relative change from the row above. For example, 2, 3 becomes null, 0.5.
                        double? previous = null;
                        for (var i = 0; i < RowCount; i++)
                        {
                            var current = values[i];
                            if (previous != null && previous != 0 && values[i] != null)
                            {
                                values[i] = current / previous - 1;
                            }
                            else
                            {
                                values[i] = null;
                            }
                            previous = current;
                        }
                    }
                }
            }
            // Null is returned both after processing and when the direction matches neither
            // prefix.
            return null;
        }
        /// <summary>
        /// Replaces each listed numeric column with an aggregate over a sliding window of value
        /// cells: sum, mean, minimum or maximum, picked by the same mode prefixes as
        /// ApplyRunningValues. The window holds the current position plus up to span-1 earlier
        /// positions, where span is the magnitude of value. A negative value reverses the walk, so
        /// the window reaches toward the end instead of the start. An empty column list returns
        /// aeCore.g[1039], and every other path returns null.
        /// </summary>
        public string ApplyMovingWindow(List<int> columns, int value, string mode, string direction)
        {
            if (columns == null || columns.Count == 0)
            {
                return aeCore.g[1039];
            }
            // The sign of value only chooses the walk direction, and its magnitude is the window
            // size. For example, -3 means a window of 3 walked backwards.
            var reverse = false;
            if (value < 0)
            {
                reverse = true;
            }
            var span = Math.Abs(value);
            if (string.IsNullOrEmpty(mode) || string.IsNullOrEmpty(direction))
            {
                return null;
            }
            // In the cross-column layout the window slides over columns: each column's result
            // combines its own values with those of up to span-1 neighbouring numeric columns in
            // sorted order.
            if (direction.StartsWith(aeCore.g[1035], StringComparison.OrdinalIgnoreCase))
            {
                // Sorting changes the caller's list in place and defines which columns are
                // neighbours in the window.
                columns.Sort();
                // Holds one row-length snapshot per numeric column currently inside the window,
                // oldest first.
                var recentRows = new Queue<double?[]>();
                for (var position = 0; position < columns.Count; position++)
                {
                    int index;
                    if (reverse)
                    {
                        // For a reversed walk, columns are taken from the end of the sorted list
                        // (^1 is the last), so the window trails toward higher indexes.
                        index = columns[^(1 + position)];
                    }
                    else
                    {
                        index = columns[position];
                    }
                    if (index >= ColumnNames.Count || ColumnTypeCodes[index] != 2)
                    {
                        continue;
                    }
                    var values = ColumnAsNumbers(index);
                    // A clone is queued because values is overwritten in place below. Without the
                    // copy, later windows would aggregate already computed results instead of the
                    // input values.
                    recentRows.Enqueue((double?[])values.Clone());
                    // At most one snapshot is added per step, so a single dequeue keeps the window
                    // at span entries. With span 0 the queue is emptied at once, and every branch
                    // below then writes null.
                    if (recentRows.Count > span)
                    {
                        recentRows.Dequeue();
                    }
                    if (mode.StartsWith(aeCore.g[1036], StringComparison.OrdinalIgnoreCase))
                    {
                        // Sums each row over the window's snapshots, treating null cells as 0, so
                        // the result is null only when the window is empty.
                        var sums = new double?[RowCount];
                        for (var i = 0; i < RowCount; i++)
                        {
                            foreach (var row in recentRows)
                            {
                                sums[i] = sums[i].GetValueOrDefault() + row[i].GetValueOrDefault();
                            }
                            values[i] = sums[i];
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1037], StringComparison.OrdinalIgnoreCase))
                    {
                        // Averages each row over the non-null cells in the window. A row becomes
                        // null when every snapshot in the window is null there.
                        var totals = new double?[RowCount];
                        var counts = new double[RowCount];
                        for (var i = 0; i < RowCount; i++)
                        {
                            foreach (var row in recentRows)
                            {
                                if (row[i] != null)
                                {
                                    totals[i] = totals[i].GetValueOrDefault() + row[i].GetValueOrDefault();
                                    counts[i] += 1;
                                }
                            }
                            if (counts[i] > 0)
                            {
                                values[i] = totals[i] / counts[i];
                            }
                            else
                            {
                                values[i] = null;
                            }
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1029], StringComparison.OrdinalIgnoreCase))
                    {
                        // Minimum per row over the window, with double.MaxValue as the "nothing
                        // found" sentinel that maps to null.
                        var extremes = new double?[RowCount];
                        for (var i = 0; i < RowCount; i++)
                        {
                            extremes[i] = double.MaxValue;
                            foreach (var row in recentRows)
                            {
                                if (row[i] != null && (double)row[i] < extremes[i])
                                {
                                    extremes[i] = (double)row[i];
                                }
                            }
                            if (extremes[i] == double.MaxValue)
                            {
                                values[i] = null;
                            }
                            else
                            {
                                values[i] = extremes[i];
                            }
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1028], StringComparison.OrdinalIgnoreCase))
                    {
                        // Maximum per row over the window, with double.MinValue as the "nothing
                        // found" sentinel that maps to null.
                        var extremes = new double?[RowCount];
                        for (var i = 0; i < RowCount; i++)
                        {
                            extremes[i] = double.MinValue;
                            foreach (var row in recentRows)
                            {
                                if (row[i] != null && (double)row[i] > extremes[i])
                                {
                                    extremes[i] = (double)row[i];
                                }
                            }
                            if (extremes[i] == double.MinValue)
                            {
                                values[i] = null;
                            }
                            else
                            {
                                values[i] = extremes[i];
                            }
                        }
                    }
                    // The column's content is replaced with the windowed results. Later columns
                    // still read the original values through their queued clones.
                    if (ColumnTypeCodes[index] != 2)
                    {
                        SetColumn(index, values);
                    }
                    else
                    {
                        NumberData[index] = values;
                    }
                }
            }
            else if (direction.StartsWith(aeCore.g[1038], StringComparison.OrdinalIgnoreCase))
            {
                // In this layout the window slides down the rows of each column on its own. recent
                // holds the last span cells read, and those are the original values, because each
                // cell is captured before it is overwritten.
                foreach (var index in columns)
                {
                    if (index >= ColumnNames.Count || ColumnTypeCodes[index] != 2)
                    {
                        continue;
                    }
                    var values = ColumnAsNumbers(index);
                    if (mode.StartsWith(aeCore.g[1036], StringComparison.OrdinalIgnoreCase))
                    {
                        // A reversed walk starts at the last row, so each row's window covers that
                        // row and the rows after it.
                        if (reverse)
                        {
                            // Windowed sum with nulls as 0. With span 3, the values 1, 2, null, 4
                            // become 3, 6, 4, 4 walking upward, because row 0 sums null, 2, 1
                            // after 4 has left the window. With span 0 every row becomes 0.
                            var recent = new Queue<double?>();
                            for (var i = RowCount - 1; i >= 0; i--)
                            {
                                double sum = 0;
                                var current = values[i];
                                recent.Enqueue(current);
                                if (recent.Count > span)
                                {
                                    recent.Dequeue();
                                }
                                foreach (var item in recent)
                                {
                                    sum += item.GetValueOrDefault();
                                }
                                values[i] = sum;
                            }
                        }
                        else
                        {
                            // Forward windowed sum, so each row's window covers that row and the
                            // rows before it. With span 3, the values 1, 2, null, 4 become 1, 3,
                            // 3, 6, because the last row sums 2, null, 4.
                            var recent = new Queue<double?>();
                            for (var i = 0; i < RowCount; i++)
                            {
                                double sum = 0;
                                var current = values[i];
                                recent.Enqueue(current);
                                if (recent.Count > span)
                                {
                                    recent.Dequeue();
                                }
                                foreach (var item in recent)
                                {
                                    sum += item.GetValueOrDefault();
                                }
                                values[i] = sum;
                            }
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1037], StringComparison.OrdinalIgnoreCase))
                    {
                        // Windowed mean over the non-null cells only, giving null when the whole
                        // window is null. With span 2 forward, the values 2, null, null, 6 become
                        // 2, 2, null, 6.
                        if (reverse)
                        {
                            var recent = new Queue<double?>();
                            for (var i = RowCount - 1; i >= 0; i--)
                            {
                                double total = 0;
                                double count = 0;
                                var current = values[i];
                                recent.Enqueue(current);
                                if (recent.Count > span)
                                {
                                    recent.Dequeue();
                                }
                                foreach (var item in recent)
                                {
                                    if (item != null)
                                    {
                                        total += (double)item;
                                        count++;
                                    }
                                }
                                if (count > 0)
                                {
                                    values[i] = total / count;
                                }
                                else
                                {
                                    values[i] = null;
                                }
                            }
                        }
                        else
                        {
                            var recent = new Queue<double?>();
                            for (var i = 0; i < RowCount; i++)
                            {
                                double total = 0;
                                double count = 0;
                                var current = values[i];
                                recent.Enqueue(current);
                                if (recent.Count > span)
                                {
                                    recent.Dequeue();
                                }
                                foreach (var item in recent)
                                {
                                    if (item != null)
                                    {
                                        total += (double)item;
                                        count++;
                                    }
                                }
                                if (count > 0)
                                {
                                    values[i] = total / count;
                                }
                                else
                                {
                                    values[i] = null;
                                }
                            }
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1029], StringComparison.OrdinalIgnoreCase))
                    {
                        // Windowed minimum. A fresh sentinel is used for each row, so the result
                        // depends only on the cells currently in the window.
                        if (reverse)
                        {
                            var recent = new Queue<double?>();
                            for (var i = RowCount - 1; i >= 0; i--)
                            {
                                double extreme = double.MaxValue;
                                var current = values[i];
                                recent.Enqueue(current);
                                if (recent.Count > span)
                                {
                                    recent.Dequeue();
                                }
                                foreach (var item in recent)
                                {
                                    if (item != null && (double)item < extreme)
                                    {
                                        extreme = (double)item;
                                    }
                                }
                                if (extreme == double.MaxValue)
                                {
                                    values[i] = null;
                                }
                                else
                                {
                                    values[i] = extreme;
                                }
                            }
                        }
                        else
                        {
                            var recent = new Queue<double?>();
                            for (var i = 0; i < RowCount; i++)
                            {
                                double extreme = double.MaxValue;
                                var current = values[i];
                                recent.Enqueue(current);
                                if (recent.Count > span)
                                {
                                    recent.Dequeue();
                                }
                                foreach (var item in recent)
                                {
                                    if (item != null && (double)item < extreme)
                                    {
                                        extreme = (double)item;
                                    }
                                }
                                if (extreme == double.MaxValue)
                                {
                                    values[i] = null;
                                }
                                else
                                {
                                    values[i] = extreme;
                                }
                            }
                        }
                    }
                    else if (mode.StartsWith(aeCore.g[1028], StringComparison.OrdinalIgnoreCase))
                    {
                        // Windowed maximum, the mirror of the minimum branch. With span 2 forward,
                        // the values 5, 1, 3 become 5, 5, 3.
                        if (reverse)
                        {
                            var recent = new Queue<double?>();
                            for (var i = RowCount - 1; i >= 0; i--)
                            {
                                double extreme = double.MinValue;
                                var current = values[i];
                                recent.Enqueue(current);
                                if (recent.Count > span)
                                {
                                    recent.Dequeue();
                                }
                                foreach (var item in recent)
                                {
                                    if (item != null && (double)item > extreme)
                                    {
                                        extreme = (double)item;
                                    }
                                }
                                if (extreme == double.MinValue)
                                {
                                    values[i] = null;
                                }
                                else
                                {
                                    values[i] = extreme;
                                }
                            }
                        }
                        else
                        {
                            var recent = new Queue<double?>();
                            for (var i = 0; i < RowCount; i++)
                            {
                                double extreme = double.MinValue;
                                var current = values[i];
                                recent.Enqueue(current);
                                if (recent.Count > span)
                                {
                                    recent.Dequeue();
                                }
                                foreach (var item in recent)
                                {
                                    if (item != null && (double)item > extreme)
                                    {
                                        extreme = (double)item;
                                    }
                                }
                                if (extreme == double.MinValue)
                                {
                                    values[i] = null;
                                }
                                else
                                {
                                    values[i] = extreme;
                                }
                            }
                        }
                    }
                    // The windowed array replaces the column's data, through NumberData when the
                    // type code is 2.
                    if (ColumnTypeCodes[index] != 2)
                    {
                        SetColumn(index, values);
                    }
                    else
                    {
                        NumberData[index] = values;
                    }
                }
            }
            // Null is returned after processing and also when the direction matches neither
            // prefix.
            return null;
        }
    }
}
