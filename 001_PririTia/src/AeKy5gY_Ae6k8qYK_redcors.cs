/*
 * Cuts the current table down to one contiguous block of rows. A count setting and two flags
 * decide whether the first or last count rows are kept or removed. The start index, end index and
 * new row count are worked out once and applied to every column, which is copied by type into a
 * new aeTable. That table replaces "ᴁ Current Table" only after all columns are copied, and a
 * count of zero or less leaves the current table unchanged.
 */
using System;
using ExcelDna.Integration;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia {
    public partial class AeKy5gY {
        private async Task<string> Ae6k8qYK(string p, bool readOptions, CancellationTokenSource cts) { // \aE[truncate]
            if (!AeKXw1b.ContainsKey("ᴁ Current Table")) {
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = AeKXw1b["ᴁ Current Table"];
            if (table.AekXg1x == 0) {
                return null;
            }
            // Both flags default to true when options are not read, so by default the top count
            // rows are kept.
            bool keepRows = true;
            if (readOptions) { keepRows = AeQq8v2x(raldaDex.g[909]); }
            bool fromTop = true;
            if (readOptions) { fromTop = AeQq8v2x(raldaDex.g[910]); }
            int count = Ae3x9zZ3x(raldaDex.g[911]);
            if (count > 0) {
                aeTable result = new aeTable(this);
                int rowCount = table.AekXg1x;
                if (count > rowCount) { count = rowCount; } // cannot truncate more rows than are available
                // The default range keeps the top rows: with 10 rows and count 3, rows 0 to 2
                // survive.
                int start = 0;
                int end = count - 1;
                int newCount = count;
                // For 10 rows and count 3, removing from the top keeps rows 3 to 9 (7 rows),
                // keeping from the bottom keeps rows 7 to 9 (3 rows), and removing from the bottom
                // keeps rows 0 to 6 (7 rows).
                if (fromTop && !keepRows) {
                    start = count;
                    end = rowCount - 1;
                    newCount = rowCount - count;
                }
                else if (!fromTop & keepRows) {
                    start = rowCount - count;
                    end = rowCount - 1;
                    newCount = count;
                }
                else if (!fromTop && !keepRows) {
                    start = 0;
                    end = rowCount - 1 - count;
                    newCount = rowCount - count;
                }

                int columnCount = table.Ae3j9bbx.Count;
                for (int i = 0; i < columnCount; i++) {
                    // When newCount is 0, as when every row is removed, each column falls through
                    // to the last branch and keeps only its header.
                    if ((newCount > 0) && (table.Aex4jKZ(i) == 1)) {
                        string[] newStrings = new string[newCount];
                        string[] strings = table.AeXyKz[i];
                        int j = 0;
                        for (int k = start; k <= end; k++) {
                            newStrings[j] = strings[k];
                            j++;
                        }
                        result.addColumn(newStrings, table.Ae7kjqQ(i));
                    }
                    else if ((newCount > 0) && (table.Aex4jKZ(i) == 2)) {
                        double?[] newDoubles = new double?[newCount];
                        double?[] doubles = table.Ae6jwW4v[i];
                        int j = 0;
                        for (int k = start; k <= end; k++) {
                            newDoubles[j] = doubles[k];
                            j++;
                            if (j >= newCount) { break; }
                        }
                        result.addColumn(newDoubles, table.Ae7kjqQ(i));
                    }
                    else if ((newCount > 0) && (table.Aex4jKZ(i) == 3)) {
                        DateTime?[] newDates = new DateTime?[newCount];
                        DateTime?[] dates = table.Ae6xYjq[i];
                        int j = 0;
                        for (int k = start; k <= end; k++) {
                            newDates[j] = dates[k];
                            j++;
                        }
                        result.addColumn(newDates, table.Ae7kjqQ(i));
                    }
                    else {
                        result.AeXQK6k(table.Ae7kjqQ(i));
                    }
                    // Returning on cancellation happens before the replacement, so the current
                    // table stays intact.
                    if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.g[48]; }
                }
                AeKXw1b["ᴁ Current Table"] = result;
            }
            return null;
        }
    }
}
