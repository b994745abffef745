/*
 * Reshapes the current table around one source column by handing it to one of aeTable's AeJ0z7zx
 * overloads, AeBBb or AeQ9kbX, chosen by the reference setting. First the separator setting is
 * mapped from named choices to actual characters. The source column is then resolved from column
 * letters or from a case-insensitive header match, and a comma list of integer column indices is
 * parsed. Each aeTable call returns a new table whose AeVg3zv holds an error text. When that text
 * is empty the new table becomes "ᴁ Current Table"; otherwise the text is returned and the current
 * table stays. A reference matching none of the choices returns null with nothing changed.
 */
using System;
using System.Collections.Generic;
using ExcelDna.Integration;
using System.Text.Json;
using System.Dynamic;
using System.Windows.Forms;

using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace PririTia {
    public delegate void InvokeDelegate();
    public partial class AeKy5gY {
        private async Task<string> Ae8xKgk(string p, CancellationTokenSource cts) {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table")) {
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = AeKXw1b["ᴁ Current Table"];
            if (table.AekXg1x == 0) {
                return null;
            }
            string error = null;
            SortedDictionary<int, string> names = table.Ae3j9bbx;
            SortedDictionary<int, int> types = table.AexK6zk;
            bool useColumnLetter = AeQq8v2x(raldaDex.g[639]);
            bool displayComputed = AeQq8v2x(raldaDex.g[739]);
            bool useOriginalInFirstRow = AeQq8v2x(raldaDex.g[890]);
            bool useOriginalInSubsequentRows = AeQq8v2x(raldaDex.g[891]);
            string reference = AeXW2bZ(raldaDex.g[810]);
            string nullcolumnIndices = AeQ8wQW(raldaDex.g[813]);
            string separator = AeXW2bZ(raldaDex.g[741]);
            // This choice redirects to a second setting, and that value then passes through the
            // named-choice mapping below like any other.
            if (separator.Equals(raldaDex.g[742], StringComparison.OrdinalIgnoreCase)) {
                separator = AeXW2bZ(raldaDex.g[814]);
            }
            // https://stackoverflow.com/questions/5490312/separator-for-the-join-function-in-vba-the-tab-character
            if (separator.Equals(raldaDex.g[745], StringComparison.OrdinalIgnoreCase)) {
                // Code 32 is a space; code 44 below is a comma.
                separator = char.ToString((char)32);
            }
            else if (separator.Equals(raldaDex.g[746], StringComparison.OrdinalIgnoreCase)) {
                separator = char.ToString((char)44);
            }
            else if (separator.Equals(raldaDex.g[747], StringComparison.OrdinalIgnoreCase)) {
                separator = "\t";
            }
            else if (separator.Equals(raldaDex.g[748], StringComparison.OrdinalIgnoreCase)) {
                separator = raldaDex.g[749];
            }
            else if (separator.Equals(raldaDex.g[750], StringComparison.OrdinalIgnoreCase)) {
                separator = "\n";
            }
            else if (separator.Equals(raldaDex.g[751], StringComparison.OrdinalIgnoreCase)) {
                separator = raldaDex.g[752];
            }

            int sourceIndex = -1; // column index on source table
            int columnCount = table.Ae3j9bbx.Count;

            if (useColumnLetter) {
                string columnLetter = AeXW2bZ(raldaDex.g[585]); // convert column letter to column index
                // AeXzj0y turns the letters into an index; -1 or an index past the last column
                // returns an error text with the letters appended after AeKbGq.
                sourceIndex = raldaDex.AeXzj0y(columnLetter);
                if (sourceIndex == -1 || sourceIndex >= columnCount) { return raldaDex.g[892] + raldaDex.AeKbGq + columnLetter; }
            }
            else {
                // source column is given by its header name
                string header = AeXW2bZ(raldaDex.g[584]);
                // Headers are compared lowercased and the first match wins, so with duplicate
                // headers the leftmost column is used; names[i] relies on keys running 0 to
                // count-1.
                int count = table.Ae3j9bbx.Count;
                for (int i = 0; i < count; i++) {
                    if (header.ToLower() == names[i].ToLower()) {
                        sourceIndex = i;
                        break;
                    }
                }
                if (sourceIndex == -1) {
                    return raldaDex.g[892] + raldaDex.AeKbGq + header;
                }
            }

            List<int> nullColumns = new();

            // build the nulls array
            if (!string.IsNullOrEmpty(nullcolumnIndices)) {
                // Entries that do not parse as integers are skipped, so "1,x,3" gives [1, 3];
                // int.TryParse accepts surrounding spaces, so "1, 3" also works.
                foreach (string col in nullcolumnIndices.Split(',')) {
                    int xs = 0;
                    if (int.TryParse(col, out xs)) {
                        nullColumns.Add(xs);
                    }
                }
            }



            // The reference is compared ordinally, so its case must match exactly; only this
            // second overload receives nullColumns.
            if (reference.Equals(raldaDex.g[741], StringComparison.Ordinal)) {
                aeTable result = await table.AeJ0z7zx(sourceIndex, separator, displayComputed, useOriginalInFirstRow, useOriginalInSubsequentRows, cts);
                if (string.IsNullOrEmpty(result.AeVg3zv)) {
                    AeKXw1b["ᴁ Current Table"] = result;
                }
                else {
                    return result.AeVg3zv;
                }
            }
            else if (reference.Equals(raldaDex.g[821], StringComparison.Ordinal)) {
                aeTable result = await table.AeJ0z7zx(sourceIndex, separator, nullColumns, displayComputed, useOriginalInFirstRow, useOriginalInSubsequentRows, cts);
                if (string.IsNullOrEmpty(result.AeVg3zv)) {
                    AeKXw1b["ᴁ Current Table"] = result;
                }
                else {
                    return result.AeVg3zv;
                }
            }
            else if (reference.Equals(raldaDex.g[893], StringComparison.Ordinal)) {
                aeTable result = await table.AeBBb(sourceIndex, displayComputed, cts);
                if (string.IsNullOrEmpty(result.AeVg3zv)) {
                    AeKXw1b["ᴁ Current Table"] = result;
                }
                else {
                    return result.AeVg3zv;
                }
            }
            else if (reference.Equals(raldaDex.g[894], StringComparison.Ordinal)) {
                aeTable result = await table.AeQ9kbX(sourceIndex, displayComputed, cts);
                if (string.IsNullOrEmpty(result.AeVg3zv)) {
                    AeKXw1b["ᴁ Current Table"] = result;
                }
                else {
                    return result.AeVg3zv;
                }
            }
            return error;
        }
    }
}
