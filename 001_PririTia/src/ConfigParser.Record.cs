/*
 * Summarises the numeric columns of the ColumnParser cached in Entries under CacheKey, either down
 * its rows or across its columns, and writes the outcome back under the same key. ParseRecord
 * reads its options from variables keyed by AnalyticsPanel.Messages entries and turns a count into
 * a half-open range to summarise and a range to keep. It hands each group of values to Summarize.
 * It then builds a new ColumnParser, or in one case updates the cached one, with the summary added
 * as a row or a column. Every return path gives null; the result exists only as the replaced cache
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace PririTia
{
    internal partial class ConfigParser
    {
        // Summarises the numeric columns of the cached record, either down the
        // rows (one result per column) or across the columns (one result per
        // row), and stores the record with the summary in the cache again.
        private string ParseRecord(string input)
        {
            // A missing count variable is clamped to the range 0 to total further down, so a value
            // out of range cannot index past the data.
            string direction = GetVariableAsString(AnalyticsPanel.Messages[262]);
            string range = GetVariableAsString(AnalyticsPanel.Messages[263]);
            int count = GetIntVariable(AnalyticsPanel.Messages[261]);
            string kindName = GetVariableAsString(AnalyticsPanel.Messages[130]);
            ColumnKind kind = ParseMetricKind(kindName);
            string position = GetVariableAsString(AnalyticsPanel.Messages[264]);
            string label = GetVariableAsString(AnalyticsPanel.Messages[127]);
            bool keepAll = HasVariable(AnalyticsPanel.Messages[265]);

            // With nothing cached there is nothing to summarise, and the cache is left untouched.
            if (Entries == null || !Entries.ContainsKey(CacheKey))
            {
                return null;
            }

            ColumnParser source = Entries[CacheKey];
            int columnCount = GetColumnCount(source);
            int rowCount = GetRowCount(source);

            // Column type 2 marks a number column read through NumberColumns; types 1 and 3 are
            // read later through TextColumns and DateColumns.
            List<int> numericColumns = new List<int>();
            for (int column = 0; column < GetColumnCount(source); column++)
            {
                if (GetIntCell(source, column) == 2)
                {
                    numericColumns.Add(column);
                }
            }

            // Without any number column there is nothing to total, so the cached record stays as
            // it was.
            int numericCount = numericColumns.Count();
            if (numericCount == 0)
            {
                return null;
            }

            bool byRows = AreStringsEqual(direction, AnalyticsPanel.Messages[266]);
            // Row ranges index rows of the number arrays, while column ranges index positions in
            // numericColumns, not raw column indices.
            int total = byRows ? rowCount : numericCount;

            // [first, last) is summarised, [keepFrom, keepTo) is kept
            int first = 0;
            // By default everything is summarised and the kept range is empty, since keepFrom
            // equals keepTo equals total.
            int last = total;
            int keepFrom = total;
            int keepTo = total;
            count = Math.Max(0, Math.Min(count, total));
            // With total 10 and count 3, this option summarises [0,3) and keeps [3,10), and the
            // next one summarises [7,10) and keeps [0,7).
            if (IsSameText(range, AnalyticsPanel.Messages[267]))
            {
                last = count;
                keepFrom = count;
            }
            else if (IsSameText(range, AnalyticsPanel.Messages[268]))
            {
                first = total - count;
                keepFrom = 0;
                keepTo = total - count;
            }
            else if (IsSameText(range, AnalyticsPanel.Messages[269]))
            {
                // This option summarises from count to the end and keeps the first count entries,
                // the reverse of the option above it.
                first = count;
                keepFrom = 0;
                keepTo = count;
            }
            else if (IsSameText(range, AnalyticsPanel.Messages[270]))
            {
                // Here all but the last count entries are summarised and those last count are
                // kept.
                last = total - count;
                keepFrom = total - count;
            }

            if (byRows)
            {
                // The totals array is indexed by raw column index, so it lines up with the column
                // loop below; non-numeric slots stay null.
                double?[] totals = new double?[columnCount];
                foreach (int column in numericColumns)
                {
                    double?[] data = source.NumberColumns[column];
                    List<double?> values = new List<double?>();
                    for (int row = first; row < last; row++)
                    {
                        values.Add(data[row]);
                    }
                    totals[column] = Summarize(kind, values);
                }

                // keepAll widens only the kept rows; the summarised range stays as the option
                // chose it.
                if (keepAll)
                {
                    keepFrom = 0;
                    keepTo = rowCount;
                }

                ColumnParser result = new ColumnParser();
                // One slot is added for the summary row. With keepFrom 3 and keepTo 10, size is 8:
                // kept rows fill slots 0 to 6 and the summary goes in slot 7, or with the leading
                // position they fill 1 to 7 and the summary takes slot 0.
                int size = keepTo - keepFrom + 1;
                int offset = 0;
                int summaryRow = size - 1;
                if (AreStringsEqual(position, AnalyticsPanel.Messages[271]))
                {
                    offset = 1;
                    summaryRow = 0;
                }

                bool labelPending = true;
                for (int column = 0; column < GetColumnCount(source); column++)
                {
                    int type = GetIntCell(source, column);
                    if (type == 1)
                    {
                        string[] text = source.TextColumns[column];
                        string[] values = new string[size];
                        for (int row = keepFrom; row < keepTo; row++)
                        {
                            values[row - keepFrom + offset] = text[row];
                        }
                        // Only the first text column gets the label in its summary row; later text
                        // columns leave that slot null.
                        if (labelPending)
                        {
                            values[summaryRow] = label;
                            labelPending = false;
                        }
                        AddStringColumn(result, values, GetCell(source, column));
                    }
                    else if (type == 2)
                    {
                        double?[] numbers = source.NumberColumns[column];
                        double?[] values = new double?[size];
                        for (int row = keepFrom; row < keepTo; row++)
                        {
                            values[row - keepFrom + offset] = numbers[row];
                        }
                        values[summaryRow] = totals[column];
                        AddDoubleColumn(result, values, GetCell(source, column));
                    }
                    else if (type == 3)
                    {
                        DateTime?[] dates = source.DateColumns[column];
                        DateTime?[] values = new DateTime?[size];
                        for (int row = keepFrom; row < keepTo; row++)
                        {
                            values[row - keepFrom + offset] = dates[row];
                        }
                        // Date columns get no summary value, so their summary slot stays null.
                        AddDateColumn(result, values, GetCell(source, column));
                    }
                    else
                    {
                        // Columns of any other type are not copied; their names are passed to
                        // RemoveColumnByName on the new record.
                        RemoveColumnByName(result, GetCell(source, column));
                    }
                }

                Entries[CacheKey] = result;
                return null;
            }

            // Across columns, each row gets one total drawn from the numeric columns at positions
            // first to last-1 of numericColumns.
            double?[] rowTotals = new double?[rowCount];
            for (int row = 0; row < rowCount; row++)
            {
                List<double?> values = new List<double?>();
                for (int index = first; index < last; index++)
                {
                    values.Add(source.NumberColumns[numericColumns[index]][row]);
                }
                // For an empty range with the Option12 kind, the row total stays null instead of a
                // count of 0.
                if (first < last || kind != ColumnKind.Option12)
                {
                    rowTotals[row] = Summarize(kind, values);
                }
            }

            // keepAll writes into the cached source itself rather than building a new record.
            if (keepAll)
            {
                if (AreStringsEqual(position, AnalyticsPanel.Messages[271]))
                {
                    // With the leading position, the totals go to SetDoubleColumnData along with
                    // the index of the first number column and the label; otherwise they are
                    // appended as a new column.
                    SetDoubleColumnData(source, numericColumns[0], rowTotals, label);
                }
                else
                {
                    AddDoubleColumn(source, rowTotals, label);
                }
                Entries[CacheKey] = source;
                return null;
            }

            ColumnParser record = new ColumnParser();
            int firstKept = columnCount;
            int lastKept = columnCount;
            // The kept positions are turned into raw column indices. Columns are numbered in
            // ascending order, so every number column between firstKept and lastKept is kept. If
            // keepFrom is not below keepTo, firstKept stays columnCount, which no column reaches,
            // so no number column is kept.
            if (keepFrom < keepTo && keepFrom < numericCount)
            {
                firstKept = numericColumns[keepFrom];
            }
            // For numericColumns [1,3,4,6] with the first option and count 2, columns 1 and 3 are
            // summarised and keepFrom 2 and keepTo 4 give firstKept 4 and lastKept 6.
            if (keepTo > 0 && keepTo < numericCount + 1)
            {
                lastKept = numericColumns[keepTo - 1];
            }

            bool summaryPending = true;
            for (int column = 0; column < columnCount; column++)
            {
                int type = GetIntCell(source, column);
                if (type == 1)
                {
                    AddStringColumn(record, source.TextColumns[column], GetCell(source, column));
                }
                else if (type == 2)
                {
                    // The leading position puts the summary column just before the first number
                    // column, whether or not that column is kept.
                    if (summaryPending && AreStringsEqual(position, AnalyticsPanel.Messages[271]))
                    {
                        AddDoubleColumn(record, rowTotals, label);
                        summaryPending = false;
                    }
                    // Text and date columns are always copied in full; only number columns are
                    // filtered by the kept range.
                    if (column >= firstKept && column <= lastKept)
                    {
                        AddDoubleColumn(record, source.NumberColumns[column], GetCell(source, column));
                    }
                }
                else if (type == 3)
                {
                    AddDateColumn(record, source.DateColumns[column], GetCell(source, column));
                }
                else
                {
                    RemoveColumnByName(record, GetCell(source, column));
                }
            }

            // Any other position appends the summary column after all copied columns.
            if (AreStringsDifferent(position, AnalyticsPanel.Messages[271]))
            {
                AddDoubleColumn(record, rowTotals, label);
            }

            Entries[CacheKey] = record;
            return null;
        }

        // Sum, average, maximum, minimum, count or distinct count of the
        // values that are set; null for an unknown kind.
        private static double? Summarize(ColumnKind kind, List<double?> values)
        {
            // Values that are not set are skipped, so they count neither towards found nor towards
            // the average's divisor.
            double? result = null;
            int found = 0;
            List<double?> distinct = new List<double?>();

            foreach (double? value in values)
            {
                if (!value.HasValue)
                {
                    continue;
                }

                found++;
                // Duplicates are found by value equality, so two entries of 2.0 count once for
                // Option13.
                if (!distinct.Contains(value))
                {
                    distinct.Add(value);
                }

                // Option10 and Option11 both accumulate a sum; Option11 divides it by found
                // afterwards. With 2, null and 4 that gives 6 and then 3.
                if (kind == ColumnKind.Option10 || kind == ColumnKind.Option11)
                {
                    result = result.HasValue ? result + value : value;
                }
                else if (kind == ColumnKind.Option16)
                {
                    if (!result.HasValue || result < value)
                    {
                        result = value;
                    }
                }
                else if (kind == ColumnKind.Option15)
                {
                    if (!result.HasValue || result > value)
                    {
                        result = value;
                    }
                }
            }

            if (kind == ColumnKind.Option11)
            {
                return found > 0 ? result / found : null;
            }
            // Option12 returns 0 when no value is set, whereas the sum, maximum and minimum kinds
            // return null.
            if (kind == ColumnKind.Option12)
            {
                return found;
            }
            if (kind == ColumnKind.Option13)
            {
                return distinct.Count;
            }
            // For any kind other than the six handled here, result is never assigned, so null
            // comes back.
            return result;
        }
    }
}
