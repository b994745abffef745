/*
 * Replaces chosen columns of the cached ColumnParser with rank-based bucket numbers, working only
 * on the parser stored in Entries under CacheKey. Columns are picked either by index or by name,
 * and each is sorted with HeapSortIndices. Each value then gets a bucket number, and equal values
 * share one. The ranks go back into the parser as nullable doubles, and the parser is stored again
 * under CacheKey. A null return means success; any other return is a message string taken from
 * AnalyticsPanel.Messages.
 */
namespace PririTia
{
    using System;
    using System.Collections.Generic;

    partial class ConfigParser
    {
        private String BuildSummary(String input)
        {
            ColumnParser parser = this.Entries[CacheKey];
            // With no rows there is nothing to rank, so a message is returned before any variables
            // are read.
            if (GetRowCount(parser) == 0)
            {
                return AnalyticsPanel.Messages[185];
            }

            Dictionary<int, string> columnNames = parser.GetColumnNames();
            Dictionary<int, int> columnTypes = parser.GetColumnTypes();
            // This flag picks the selection mode: a list of column indexes, or else a list of
            // column names.
            bool useIndexes = HasVariable(AnalyticsPanel.Messages[81]);
            List<int> columns = new List<int>();
            int columnCount = GetColumnCount(parser);

            if (useIndexes)
            {
                foreach (String item in GetStringListVariable(AnalyticsPanel.Messages[92]))
                {
                    int column = GetCoreValue(item);
                    // Both bounds are checked at this point.
                    if (column < 0 || column >= columnCount)
                    {
                        return AnalyticsPanel.Messages[104];
                    }
                    columns.Add(column);
                }
            }
            else
            {
                foreach (String name in GetStringListVariable(AnalyticsPanel.Messages[102]))
                {
                    bool found = false;
                    // Linear search over keys 0 to count minus one. The first matching key is
                    // taken, and one unmatched name aborts the whole call.
                    for (int k = 0; k < GetIntStringMapCount(columnNames); k++)
                    {
                        if (AreStringsEqual(name, columnNames[k]))
                        {
                            found = true;
                            columns.Add(k);
                            break;
                        }
                    }
                    if (!found)
                    {
                        return AnalyticsPanel.Messages[104];
                    }
                }
            }

            String mode = GetVariableAsString(AnalyticsPanel.Messages[202]);
            String sortOrder = GetVariableAsString(AnalyticsPanel.Messages[83]);
            bool reverseOrder = StartsWithComparison(sortOrder, AnalyticsPanel.Messages[203], StringComparison.OrdinalIgnoreCase);

            // 100 is the default when the mode matches none of the known values. Only the integer
            // bucket count changes between modes.
            int buckets = 100;
            if (EqualsText(mode, AnalyticsPanel.Messages[204], StringComparison.OrdinalIgnoreCase))
            {
                // With buckets equal to the row count, a position i maps to i*count/count + 1 = i
                // + 1, so every distinct value keeps its own rank.
                buckets = GetRowCount(parser);
            }
            else if (EqualsText(mode, AnalyticsPanel.Messages[205], StringComparison.OrdinalIgnoreCase))
            {
                buckets = 4;
            }
            else if (EqualsText(mode, AnalyticsPanel.Messages[206], StringComparison.OrdinalIgnoreCase))
            {
                buckets = 10;
            }
            else if (EqualsText(mode, AnalyticsPanel.Messages[207], StringComparison.OrdinalIgnoreCase))
            {
                buckets = 100;
            }

            foreach (int column in columns)
            {
                // Indexes outside the column type map are caught here.
                if (column < 0 || column >= GetIntIntMapCount(columnTypes))
                {
                    return AnalyticsPanel.Messages[208];
                }

                int type = columnTypes[column];
                // Type codes 1, 2 and 3 are handled as string, double and DateTime columns, and
                // any other code is passed over without change.
                if (type == 1)
                {
                    String[] values = (String[])CloneArray(GetRow(parser, column));
                    // The loop below reads values in sorted position order, with sorted[i] as the
                    // original row of the i-th value, so each rank is written back to its original
                    // row.
                    List<int> sorted = HeapSortIndices<String>(ref values, reverseOrder);
                    int count = GetIntListCount(sorted);
                    if (count == 0)
                    {
                        // An empty sort result returns null, the same value as success, and
                        // columns ranked earlier in this call have already been written with
                        // SetRowDoubles.
                        return null;
                    }
                    if (count != values.Length)
                    {
                        return AnalyticsPanel.Messages[209];
                    }

                    Nullable<double>[] ranks = new Nullable<double>[values.Length];
                    // The first sorted value always gets rank 1.
                    ranks[sorted[0]] = 1d;
                    String previous = values[0];
                    for (int i = 1; i < ranks.Length; i++)
                    {
                        String current = values[i];
                        // Two nulls count as equal, but a null and a non-null never do.
                        bool same = previous == null
                            ? current == null
                            : current != null && AreStringsEqual(previous, current);
                        if (same)
                        {
                            // A tie copies the rank of the value before it, so a run of equal
                            // values all keep the rank of the run's first element.
                            ranks[sorted[i]] = ranks[sorted[i - 1]];
                        }
                        else
                        {
                            // The cast to long keeps i*buckets from overflowing int when buckets
                            // is the row count. For example, buckets 4 and count 10 with i = 3
                            // gives 12/10 = 1, plus 1 = 2; i = 9 gives 36/10 = 3, plus 1 = 4.
                            ranks[sorted[i]] = ConvertToDouble((int)((long)i * buckets / count) + 1);
                        }
                        previous = current;
                    }
                    SetRowDoubles(parser, column, ranks);
                }
                else if (type == 2)
                {
                    Nullable<double>[] values = (Nullable<double>[])CloneArray(GetColumnValues(parser, column));
                    List<int> sorted = HeapSortIndices<Nullable<double>>(ref values, reverseOrder);
                    int count = GetIntListCount(sorted);
                    if (count == 0)
                    {
                        return null;
                    }
                    if (count != values.Length)
                    {
                        return AnalyticsPanel.Messages[209];
                    }

                    Nullable<double>[] ranks = new Nullable<double>[values.Length];
                    ranks[sorted[0]] = 1d;
                    Nullable<double> previous = values[0];
                    for (int i = 1; i < ranks.Length; i++)
                    {
                        Nullable<double> current = values[i];
                        // Lifted == treats two nulls as equal. NaN never equals NaN, so each NaN
                        // starts a new rank.
                        if (previous == current)
                        {
                            ranks[sorted[i]] = ranks[sorted[i - 1]];
                        }
                        else
                        {
                            ranks[sorted[i]] = ConvertToDouble((int)((long)i * buckets / count) + 1);
                        }
                        previous = current;
                    }
                    SetRowDoubles(parser, column, ranks);
                }
                else if (type == 3)
                {
                    Nullable<DateTime>[] values = (Nullable<DateTime>[])CloneArray(GetValueAt(parser, column));
                    List<int> sorted = HeapSortIndices<Nullable<DateTime>>(ref values, reverseOrder);
                    int count = GetIntListCount(sorted);
                    if (count == 0)
                    {
                        return null;
                    }
                    if (count != values.Length)
                    {
                        return AnalyticsPanel.Messages[209];
                    }

                    Nullable<double>[] ranks = new Nullable<double>[values.Length];
                    ranks[sorted[0]] = 1d;
                    Nullable<DateTime> previous = values[0];
                    for (int i = 1; i < ranks.Length; i++)
                    {
                        Nullable<DateTime> current = values[i];
                        bool same;
                        // One value present and the other missing is a mismatch, two missing
                        // values tie, and only two present values reach AreDatesEqual.
                        if (previous.HasValue != current.HasValue)
                        {
                            same = false;
                        }
                        else if (!previous.HasValue)
                        {
                            same = true;
                        }
                        else
                        {
                            same = AreDatesEqual(previous.Value, current.Value);
                        }

                        if (same)
                        {
                            ranks[sorted[i]] = ranks[sorted[i - 1]];
                        }
                        else
                        {
                            ranks[sorted[i]] = ConvertToDouble((int)((long)i * buckets / count) + 1);
                        }
                        previous = current;
                    }
                    SetRowDoubles(parser, column, ranks);
                }
            }

            // The parser is written back under the same key it was read from before success is
            // reported.
            this.Entries[CacheKey] = parser;
            return null;
        }
    }
}
