/*
 * Filters the current table, stored in AeKXw1b under "ᴁ Current Table", by a list of rules and
 * rebuilds it from the rows that pass. The rules come from a list setting, or are generated one
 * per column of type code 2 when the mode setting starts with a given prefix and options are read.
 * AekxkJ applies the rules to the table and fills a list of matching row indices. Each column is
 * then copied, in that row order, into a new aeTable that replaces the current one. An error text
 * from AekxkJ or the cancellation text is returned instead, and null means success.
 */
using System;
using System.Collections.Generic;
using ExcelDna.Integration;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using WinFormsApp = System.Windows.Forms.Application;
using System.Windows.Forms;

namespace PririTia {
    public partial class AeKy5gY {
        private async Task<string> Ae3x4wJy(string p, bool readOptions, CancellationTokenSource cts) { // \aE[rules]
            // A missing current table is created empty so the lookup below cannot throw; a table
            // with zero rows by AekXg1x returns null unchanged.
            if (!AeKXw1b.ContainsKey("ᴁ Current Table")) {
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = AeKXw1b["ᴁ Current Table"];
            if (table.AekXg1x == 0) {
                return null;
            }
            string mode = AeXW2bZ(raldaDex.g[707]);
            // A null mode becomes empty so StartsWith cannot throw.
            if (mode == null) { mode = string.Empty; }
            List<string> rules = Ae3qBQX(raldaDex.g[895]);
            bool append = false;
            if (readOptions) { append = AeQq8v2x(raldaDex.g[896]); }
            bool alternative = false;
            if (readOptions) { alternative = AeQq8v2x(raldaDex.g[897]); }
            string condition = raldaDex.g[898];
            if (alternative) { condition = raldaDex.g[899]; }
            List<string> ruleList = new List<string>();
            // Each generated rule joins the column letters, fixed parts and the chosen condition
            // with AeKbGq. With append the rules stay in column order; otherwise each is inserted
            // at the front, so for columns A and C the rule for C comes first.
            if (mode.StartsWith(raldaDex.g[900], StringComparison.OrdinalIgnoreCase)) {
                if (readOptions) {
                    int count = table.Ae3j9bbx.Count;
                    for (int i = 0; i < count; i++) {
                        if (table.Aex4jKZ(i) == 2) {
                            if (append) { ruleList.Add(raldaDex.IndexToLetters(i) + raldaDex.AeKbGq + raldaDex.g[901] + raldaDex.AeKbGq + condition + raldaDex.AeKbGq + raldaDex.g[902]); }
                            else { ruleList.Insert(0, raldaDex.IndexToLetters(i) + raldaDex.AeKbGq + raldaDex.g[901] + raldaDex.AeKbGq + condition + raldaDex.AeKbGq + raldaDex.g[902]); }
                        }
                    }
                }
            }
            else { foreach (string rule in rules) { ruleList.Add(rule); } }
            List<int> rowIndices = new List<int>();
            // rowIndices is filled through ref; any error text aborts before the current table is
            // touched.
            string error = AekxkJ(ruleList, 0, null, table, ref rowIndices); if (!string.IsNullOrEmpty(error)) { return error; }
            aeTable result = new aeTable(this);
            int rowCount = rowIndices.Count;
            int columnCount = table.Ae3j9bbx.Count;
            // Type codes 1, 2 and 3 copy string, double? and DateTime? arrays, and any other code
            // adds only the header via AeXQK6k. Each new array has one slot per matched row, so
            // rowIndices [0, 3] over a 5-row column yield a 2-element array holding rows 0 and 3.
            for (int i = 0; i < columnCount; i++) {
                int columnType = table.Aex4jKZ(i);
                if (columnType == 1) {
                    string[] colString = table.Aex4jKy(i);
                    string[] newStrings = new string[rowCount];
                    int idxNewStrings = 0;
                    foreach (int n in rowIndices) { newStrings[idxNewStrings] = colString[n]; idxNewStrings++; }
                    result.addColumn(newStrings, table.Ae7kjqQ(i));
                }
                else if (columnType == 2) {
                    double?[] lDoubles = table.Ae6jvbz(i);
                    double?[] newDoubles = new double?[rowCount];
                    int idxNewDoubles = 0;
                    foreach (int n in rowIndices) { newDoubles[idxNewDoubles] = lDoubles[n]; idxNewDoubles++; }
                    result.addColumn(newDoubles, table.Ae7kjqQ(i));
                }
                else if (columnType == 3) {
                    DateTime?[] dates = table.Aex9jk7j(i);
                    DateTime?[] newDates = new DateTime?[rowCount];
                    int idxNewDates = 0;
                    foreach (int n in rowIndices) { newDates[idxNewDates] = dates[n]; idxNewDates++; }
                    result.addColumn(newDates, table.Ae7kjqQ(i));
                }
                else {
                    result.AeXQK6k(table.Ae7kjqQ(i));
                }
                // Cancellation is checked after each column, and returning here leaves the current
                // table as it was, since it is only replaced at the end.
                if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.g[48]; }
            }
            AeKXw1b["ᴁ Current Table"] = result;
            return null;
        }
    }
}
