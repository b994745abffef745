/*
 * Both methods rebuild the table stored in Entries[CacheKey] and replace it with the new one,
 * returning null when they finish. ParseRecord2 builds a list of keys, either one per number
 * column or taken from a list variable. It passes them to EnumerateCombinations, which either
 * returns text or fills a list of row indexes; the table is then cut down to those rows.
 * ParseLayout groups rows on selected columns by index or name, keeps the first row's value of
 * each selected column, and appends an aggregate for every other number column. Column kinds 1, 2
 * and 3 hold text, nullable double and nullable DateTime arrays, as the casts show.
 */
namespace PririTia
{
    using ExcelDna.Integration;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal partial class ConfigParser
    {
        /// <summary>
        /// Returns the text from EnumerateCombinations when it is non-empty and otherwise null. The
        /// cached table is replaced only when that text is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ParseRecord2(string p)
        {
            // Placed between the parts of each generated key string.
            char separator = '♦';
            string mode = GetVariableAsString(AnalyticsPanel.Messages[244]);
            List<string> fields = GetStringListVariable(AnalyticsPanel.Messages[245]);
            bool appendKeys = HasVariable(AnalyticsPanel.Messages[246]);
            bool alternateSuffix = HasVariable(AnalyticsPanel.Messages[247]);
            string suffix = AnalyticsPanel.Messages[248];
            // The flag decides which of two message strings becomes the suffix built into every
            // key.
            if (alternateSuffix)
            {
                suffix = AnalyticsPanel.Messages[249];
            }

            ColumnParser table = Entries[CacheKey];
            // With no rows there is nothing to select, so the method stops early and leaves the
            // cached table as it is.
            if (GetRowCount(table) == 0)
            {
                return null;
            }

            List<string> keys = new List<string>();
            // A case-insensitive prefix match on mode builds keys from the table's columns. Any
            // other mode uses the list variable's values unchanged and in their listed order.
            if (StartsWithComparison(mode, AnalyticsPanel.Messages[250], StringComparison.OrdinalIgnoreCase))
            {
                for (int column = 0; column < GetColumnCount(table); column++)
                {
                    // Only number columns (kind 2) produce a key.
                    if (GetIntCell(table, column) != 2)
                    {
                        continue;
                    }
                    string key = (string)ConcatObjects(new object[]
                    {
                        CreateCoreItem(column), AnalyticsPanel.Messages[0], separator, AnalyticsPanel.Messages[251],
                        separator, suffix, separator, AnalyticsPanel.Messages[252]
                    });
                    // Appending keeps column order. Inserting at the front reverses it, so number
                    // columns 1, 4 and 6 give keys in the order 6, 4, 1.
                    if (appendKeys)
                    {
                        keys.Add(key);
                    }
                    else
                    {
                        keys.Insert(0, key);
                    }
                }
            }
            else
            {
                foreach (string field in fields)
                {
                    keys.Add(field);
                }
            }

            List<int> rows = new List<int>();
            // Starts the enumeration at position 0 with a null third argument. Row indexes come
            // back through the list passed by ref.
            string result = EnumerateCombinations(keys, 0, null, table, ref rows);
            // Non-empty text ends the method and leaves the table unchanged.
            if (!IsNullOrEmptyText(result))
            {
                return result;
            }

            ColumnParser filtered = new ColumnParser();
            // Each new column has one slot per entry in rows and follows that order, so rows [3,
            // 0] makes old row 3 the new row 0.
            int rowCount = GetIntListCount(rows);
            for (int column = 0; column < GetColumnCount(table); column++)
            {
                int kind = GetIntCell(table, column);
                // Each kind is read through its own accessor and copied entry by entry under the
                // same header taken from GetCell.
                if (kind == 1)
                {
                    string[] source = (string[])GetRow(table, column);
                    string[] values = new string[rowCount];
                    int index = 0;
                    foreach (int row in rows)
                    {
                        values[index] = source[row];
                        index++;
                    }
                    AddStringColumn(filtered, values, GetCell(table, column));
                }
                else if (kind == 2)
                {
                    double?[] source = (double?[])GetColumnValues(table, column);
                    double?[] values = new double?[rowCount];
                    int index = 0;
                    foreach (int row in rows)
                    {
                        values[index] = source[row];
                        index++;
                    }
                    AddDoubleColumn(filtered, values, GetCell(table, column));
                }
                else if (kind == 3)
                {
                    DateTime?[] source = (DateTime?[])GetValueAt(table, column);
                    DateTime?[] values = new DateTime?[rowCount];
                    int index = 0;
                    foreach (int row in rows)
                    {
                        values[index] = source[row];
                        index++;
                    }
                    AddDateColumn(filtered, values, GetCell(table, column));
                }
                else
                {
                    // A column of any other kind is not copied; RemoveColumnByName is called on
                    // the new table with that column's header.
                    RemoveColumnByName(filtered, GetCell(table, column));
                }
            }

            // The cached table is swapped only after every column has been handled.
            Entries[CacheKey] = filtered;
            return null;
        }

        /// <summary>
        /// Builds a grouped summary of the cached table and always returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ParseLayout(string p)
        {
            ColumnParser table = Entries[CacheKey];
            Dictionary<int, int> kinds = table.CopyColumnKinds();
            Dictionary<int, string> names = table.CopyColumnNames();
            // The flag chooses whether grouping columns come from index text or from column names.
            bool byIndex = HasVariable(AnalyticsPanel.Messages[81]);
            List<int> selected = new List<int>();
            int columnCount = GetColumnCount(table);

            if (byIndex)
            {
                List<string> indexes = GetStringListVariable(AnalyticsPanel.Messages[92]);
                foreach (string text in indexes)
                {
                    int column = GetCoreValue(text);
                    // Indexes at or past the column count are dropped.
                    if (column < columnCount)
                    {
                        selected.Add(column);
                    }
                }
            }
            else
            {
                List<string> columnNames = GetStringListVariable(AnalyticsPanel.Messages[102]);
                foreach (string name in columnNames)
                {
                    // The search stops at the first column whose name matches. A name that matches
                    // nothing adds nothing, and a name given twice adds its column twice.
                    for (int column = 0; column < GetIntStringMapCount(names); column++)
                    {
                        if (AreStringsEqual(name, names[column]))
                        {
                            selected.Add(column);
                            break;
                        }
                    }
                }
            }

            if (GetIntListCount(selected) > 0)
            {
                // Grouping columns end up in ascending column order whatever order they were
                // listed in, so "5", "2" becomes 2, 5.
                SortIntList(selected);
            }

            string metricText = GetVariableAsString(AnalyticsPanel.Messages[181]);
            // The metric is used only for the aggregated number columns further down.
            ColumnKind metric = ParseMetricKind(metricText);
            HasVariable(AnalyticsPanel.Messages[253]);
            GetVariableAsString(AnalyticsPanel.Messages[254]);
            HasVariable(AnalyticsPanel.Messages[255]);
            GetVariableAsString(AnalyticsPanel.Messages[256]);
            bool firstOption = HasVariable(AnalyticsPanel.Messages[136]);
            bool secondOption = HasVariable(AnalyticsPanel.Messages[137]);

            // GroupRows maps each group key to the row indexes in that group. The SortedList
            // orders output rows by group key.
            SortedList<int, List<int>> groups = table.GroupRows(selected, firstOption, secondOption, false);
            ColumnParser result = new ColumnParser();
            // The result table has one row per group.
            int groupCount = GetIntKeyedListCount(groups);

            foreach (int column in selected)
            {
                int kind = kinds[column];
                if (kind == 1)
                {
                    string[] source = table.TextColumns[column];
                    string[] values = new string[groupCount];
                    int index = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups)
                    {
                        List<int> rows = group.Value;
                        // A selected column takes the value from the group's first listed row, so
                        // group rows [4, 7, 9] take source[4].
                        values[index] = source[rows[0]];
                        index++;
                    }
                    string header = (string)GetCell(table, column);
                    AddStringColumn(result, values, header);
                }
                else if (kind == 2)
                {
                    double?[] source = table.NumberColumns[column];
                    double?[] values = new double?[groupCount];
                    int index = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups)
                    {
                        List<int> rows = group.Value;
                        values[index] = source[rows[0]];
                        index++;
                    }
                    string header = (string)GetCell(table, column);
                    AddDoubleColumn(result, values, header);
                }
                else if (kind == 3)
                {
                    DateTime?[] source = table.DateColumns[column];
                    DateTime?[] values = new DateTime?[groupCount];
                    int index = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups)
                    {
                        List<int> rows = group.Value;
                        values[index] = source[rows[0]];
                        index++;
                    }
                    string header = (string)GetCell(table, column);
                    AddDateColumn(result, values, header);
                }
            }

            // Number columns that are not grouping columns become aggregates, sorted into
            // ascending order and added after the grouping columns.
            List<int> numericColumns = new List<int>();
            foreach (int column in kinds.Keys)
            {
                if (kinds[column] != 2)
                {
                    continue;
                }
                if (selected.Contains(column))
                {
                    continue;
                }
                numericColumns.Add(column);
            }
            SortIntList(numericColumns);

            foreach (int column in numericColumns)
            {
                // Adds one aggregated value per group, computed from the group's rows with the
                // chosen metric.
                result.AddAggregatedColumn(table, column, groups, metric);
            }

            // The summary replaces the cached table, so text and date columns that were not
            // selected are left out.
            Entries[CacheKey] = result;
            return null;
        }
    }
}
