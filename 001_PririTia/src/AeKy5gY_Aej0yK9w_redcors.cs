/*
 * Collapses the current table to one output row per row group and aggregates the remaining numeric
 * columns. The selected columns come from column letters or exact header names, are sorted, and
 * are passed with the ignore-case and ignore-blanks flags to aeTable.Aeq2bZ7b, which returns a
 * sorted list of row-index lists. Each list becomes one output row. The result holds each selected
 * column, valued from the first row of each list, followed by each unselected column of type code
 * 2 in index order, filled by Ae1x0gB with the aggregation type from Ae0jqyQ. The new table
 * replaces "ᴁ Current Table" only if no cancellation occurs.
 */
using System;
using System.Collections.Generic;
using ExcelDna.Integration;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia {
    public partial class AeKy5gY {
        private async Task<string> Aej0yK9w(string p, CancellationTokenSource cts) { // \aE[remove/keep duplicate data]
            if (!AeKXw1b.ContainsKey("ᴁ Current Table")) {
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = AeKXw1b["ᴁ Current Table"];
            if (table.AekXg1x == 0) {
                return null;
            }
            SortedDictionary<int, int> types = table.AexK6zk;
            SortedDictionary<int, string> names = table.Ae3j9bbx;
            bool useColumnLetters = AeQq8v2x(raldaDex.g[639]); // column indices or letters
            List<int> ignoredIndices = new List<int>();
            int columnCount = table.Ae3j9bbx.Count;
            if (useColumnLetters) {
                List<string> columns = Ae3qBQX(raldaDex.g[585]);
                foreach (string col in columns) {
                    int index = raldaDex.AeXzj0y(col);
                    // Indices at or past columnCount are dropped.
                    if (index < columnCount) {
                        ignoredIndices.Add(index);
                    }

                }
            }
            else {
                List<string> columns = Ae3qBQX(raldaDex.g[584]);
                foreach (string col in columns) {
                    int nameCount = names.Count;
                    for (int i = 0; i < nameCount; i++) {
                        // Header matching here is exact and case-sensitive, and names that match
                        // no header are skipped.
                        if (col == names[i]) {
                            ignoredIndices.Add(i);
                            break;
                        }
                    }
                }
            }

            // Sorting puts the selected columns in source order, so letters C, A give output
            // columns A then C.
            if (ignoredIndices.Count > 0) { ignoredIndices.Sort(); }
            string aggregation = AeXW2bZ(raldaDex.g[772]);
            Ae5jbGG aggregationType = Ae0jqyQ(aggregation);
            AeQq8v2x(raldaDex.g[903]);
            AeXW2bZ(raldaDex.g[904]);
            AeQq8v2x(raldaDex.g[905]);
            AeXW2bZ(raldaDex.g[906]);
            bool ignoreCase = AeQq8v2x("ignorecase");
            bool ignoreBlanks = AeQq8v2x(raldaDex.g[703]);

            SortedList<int, List<int>> groups =
                            table.Aeq2bZ7b(ignoredIndices, ignoreCase, ignoreBlanks, false);
            if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.g[48]; }
            aeTable result = new aeTable(this);
            int groupCount = groups.Count;
            foreach (int index in ignoredIndices) {
                int columnType = types[index];
                if (columnType == 1) {
                    string[] strings = table.AeXyKz[index];
                    string[] newStrings = new string[groupCount];
                    int idx = 0;
                    // SortedList enumerates groups in key order, and rows[0] picks each group's
                    // first row; groups {0: [0, 4], 2: [2]} yield values from source rows 0 and 2.
                    foreach (KeyValuePair<int, List<int>> group in groups) {
                        List<int> rows = group.Value;
                        newStrings[idx] = strings[rows[0]];
                        idx++;
                    }
                    string name = table.Ae7kjqQ(index);
                    result.addColumn(newStrings, name);
                    if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
                }
                else if (columnType == 2) {
                    double?[] doubles = table.Ae6jwW4v[index];
                    double?[] newDoubles = new double?[groupCount];
                    int idx = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups) {
                        List<int> rows = group.Value;
                        newDoubles[idx] = doubles[rows[0]];
                        idx++;
                    }
                    string name = table.Ae7kjqQ(index);
                    result.addColumn(newDoubles, name);
                    if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
                }
                else if (columnType == 3) {
                    DateTime?[] dates = table.Ae6xYjq[index];
                    DateTime?[] newDates = new DateTime?[groupCount];
                    int idx = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups) {
                        List<int> rows = group.Value;
                        newDates[idx] = dates[rows[0]];
                        idx++;
                    }
                    string name = table.Ae7kjqQ(index);
                    result.addColumn(newDates, name);
                    if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
                }
                else {
                    // Columns of any other type keep only their header.
                    result.AeXQK6k(table.Ae7kjqQ(index));
                }
            }
            List<int> numericIndices = new List<int>();
            // Only unselected columns of type code 2 are aggregated; unselected columns of other
            // types are left out of the result, and sorting keeps the aggregated columns in source
            // order after the selected ones.
            foreach (int key in types.Keys) { if (types[key] == 2 && !ignoredIndices.Contains(key)) { numericIndices.Add(key); } }
            numericIndices.Sort();
            foreach (int index in numericIndices) {
                await result.Ae1x0gB(table, index, groups, aggregationType, cts);
                if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
            }

            AeKXw1b["ᴁ Current Table"] = result;
            return null;
        }
    }
}
