/*
 * Selects columns of the cached entry either by index or by name, checks that the selection is
 * usable, and replaces the cached entry with a name/value form built from those columns. Each
 * failure returns a message from AnalyticsPanel.Messages, and success returns null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace PririTia
{
    internal partial class ConfigParser
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ResolveText(string text)
        {
            ColumnParser entry = Entries[CacheKey];
            // An entry with no rows is rejected before any column lookup is done.
            if (GetRowCount(entry) == 0)
            {
                return AnalyticsPanel.Messages[185];
            }

            Dictionary<int, string> columnNames = entry.CopyColumnNames();
            Dictionary<int, int> columnKinds = entry.CopyColumnKinds();
            bool byIndex = HasVariable(AnalyticsPanel.Messages[81]);
            bool extendToEnd = false;
            List<int> selected = new List<int>();
            int columnCount = GetColumnCount(entry);

            if (byIndex)
            {
                List<string> indexes = GetStringListVariable(AnalyticsPanel.Messages[92]);
                // The marker is checked for before the loop, so if it appears anywhere in the
                // list, out-of-range indexes are dropped rather than treated as an error.
                if (indexes.Contains(AnalyticsPanel.Messages[93]))
                {
                    extendToEnd = true;
                }
                foreach (string item in indexes)
                {
                    // The marker itself is skipped, since it is not a column index.
                    if (!AreStringsDifferent(item, AnalyticsPanel.Messages[93]))
                    {
                        continue;
                    }
                    int index = GetCoreValue(item);
                    if (index < columnCount)
                    {
                        selected.Add(index);
                    }
                    else if (!extendToEnd)
                    {
                        return AnalyticsPanel.Messages[104];
                    }
                }
            }
            else
            {
                List<string> names = GetStringListVariable(AnalyticsPanel.Messages[102]);
                foreach (string name in names)
                {
                    bool found = false;
                    for (int i = 0; i < GetIntStringMapCount(columnNames); i++)
                    {
                        if (!AreStringsEqual(name, columnNames[i]))
                        {
                            continue;
                        }
                        found = true;
                        // Columns chosen by name must be of kind 2. Indexes chosen by the other
                        // path are not held to this rule.
                        if (columnKinds[i] != 2)
                        {
                            return AnalyticsPanel.Messages[197];
                        }
                        selected.Add(i);
                        break;
                    }
                    if (found)
                    {
                        continue;
                    }
                    // A name that matches no column is accepted only if the name list contains the
                    // marker and at least one column is already selected. In that case the
                    // selection is extended to the end instead.
                    if (!names.Contains(AnalyticsPanel.Messages[103]) || GetIntListCount(selected) <= 0)
                    {
                        return AnalyticsPanel.Messages[104];
                    }
                    extendToEnd = true;
                }
            }

            if (extendToEnd && GetIntListCount(selected) > 0)
            {
                int last = selected[GetIntListCount(selected) - 1];
                // Extension appends only kind-2 columns after the last selected one. For example,
                // with selected [1] and kinds {0:2, 1:2, 2:0, 3:2}, the result is [1, 3].
                for (int i = last + 1; i < GetIntStringMapCount(columnNames); i++)
                {
                    if (columnKinds[i] == 2)
                    {
                        selected.Add(i);
                    }
                }
            }

            string firstOption = GetVariableAsString(AnalyticsPanel.Messages[198]);
            string secondOption = GetVariableAsString(AnalyticsPanel.Messages[199]);
            if (GetIntListCount(selected) <= 0)
            {
                return AnalyticsPanel.Messages[201];
            }

            // Every selected column must share the first column's kind, so mixed selections are
            // rejected.
            foreach (int index in selected)
            {
                if (columnKinds[selected[0]] != columnKinds[index])
                {
                    return AnalyticsPanel.Messages[200];
                }
            }

            ColumnParser updated = entry.ToNameValueColumns(selected, firstOption, secondOption);
            // Overwriting the cache means later calls see the converted entry, not the original.
            Entries[CacheKey] = updated;
            return null;
        }
    }
}
