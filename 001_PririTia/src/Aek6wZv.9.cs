/*
 * Runs four operations on the working table stored under "ᴁ Current Table" in Aek3x1gV: reordering
 * rows by sort keys, grouping rows with aggregation, copying tables between named slots, and
 * keeping or dropping rows from the top or bottom. Each gets or creates that table, reads its
 * options through Aex5w1b7y, Ae3qq6vg, Aeq0b6jw or AeX3zqY, and builds a new aeTable column by
 * column. Type code 1 columns hold string[], 2 hold double?[] and 3 hold DateTime?[], while any
 * other type is passed to Ae0x5qvx by header alone. The new table replaces the old one only after
 * every column is built. A null result means success, and aeCore.g[48] is returned on cancellation
 * with the working table left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

namespace PririTia;

public partial class Aek6wZv : INotifyPropertyChanged
{
    private async Task<string> Aexwx2x(string p, bool readOptions, CancellationTokenSource cts)
    {
        if (!Aek3x1gV.ContainsKey("ᴁ Current Table")) Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
        aeTable table = Aek3x1gV["ᴁ Current Table"];
        // A table with no rows needs no reordering and counts as success.
        if (table.AeKk5zj == 0) return null;
        string sortMode = Aex5w1b7y(aeCore.g[688]);
        if (sortMode == null) sortMode = string.Empty;
        List<string> sortKeys = Aeq0b6jw(aeCore.g[877]);
        // Without readOptions, appendKeys and reverse both stay false, so the ascending direction
        // g[880] is used.
        bool appendKeys = false; if (readOptions) appendKeys = Ae3qq6vg(aeCore.g[878]);
        bool reverse = false; if (readOptions) reverse = Ae3qq6vg(aeCore.g[879]);
        string direction = aeCore.g[880]; if (reverse) direction = aeCore.g[881];
        List<string> keys = new List<string>();
        // The prefix test ignores case. When it matches, keys are built only from type 2 columns
        // and only if readOptions is set, so otherwise keys stays empty. The sortKeys read above
        // are used only in the else branch.
        if (sortMode.StartsWith(aeCore.g[882], StringComparison.OrdinalIgnoreCase))
        {
            if (readOptions)
            {
                for (int columnCount = table.Ae5jBY2g.Count, column = 0; column < columnCount; column++)
                {
                    if (table.Ae1x1jv0x(column) == 2)
                    {
                        // Each key joins the column letters, g[883], the direction and g[884] with
                        // Aekbg1g. Inserting at 0 reverses priority: with numeric columns 1 and 4,
                        // appendKeys false gives [column 4 key, column 1 key] and true gives
                        // [column 1 key, column 4 key].
                        if (appendKeys) keys.Add(aeCore.IndexToLetters(column) + aeCore.Aekbg1g + aeCore.g[883] + aeCore.Aekbg1g + direction + aeCore.Aekbg1g + aeCore.g[884]);
                        else keys.Insert(0, aeCore.IndexToLetters(column) + aeCore.Aekbg1g + aeCore.g[883] + aeCore.Aekbg1g + direction + aeCore.Aekbg1g + aeCore.g[884]);
                    }
                }
            }
        }
        else
        {
            foreach (string key in sortKeys) keys.Add(key);
        }
        List<int> rowOrder = new List<int>();
        // Ae9kXV9x fills rowOrder through ref. A non-empty error returns before anything is built,
        // so the table stays as it was.
        string error = Ae9kXV9x(keys, 0, null, table, ref rowOrder);
        if (!string.IsNullOrEmpty(error)) return error;
        aeTable sorted = new aeTable(this);
        // Each new column has rowCount slots and receives one value per rowOrder entry, so
        // rowOrder must hold at most rowCount indexes, each a valid source row.
        int rowCount = table.AeKk5zj;
        {
            int columnCount = table.Ae5jBY2g.Count;
            for (int column = 0; column < columnCount; column++)
            {
                int columnType = table.Ae1x1jv0x(column);
                if (columnType == 1) {
                    string[] texts = table.Ae2xjBz(column);
                    string[] sortedTexts = new string[rowCount];
                    int index = 0;
                    // New row i takes source row rowOrder[i]: with rowOrder [2, 0, 1], new row 0
                    // is old row 2.
                    foreach (int row in rowOrder)
                    {
                        sortedTexts[index] = texts[row];
                        index++;
                    }
                    sorted.addColumn(sortedTexts, table.AeKJ2jk(column));
                }
                else if (columnType == 2) {
                    double?[] numbers = table.Ae7jVw1x(column);
                    double?[] sortedNumbers = new double?[rowCount];
                    int index = 0;
                    foreach (int row in rowOrder)
                    {
                        sortedNumbers[index] = numbers[row];
                        index++;
                    }
                    sorted.addColumn(sortedNumbers, table.AeKJ2jk(column));
                }
                else if (columnType == 3) {
                    DateTime?[] dates = table.Aex7j3vv(column);
                    DateTime?[] sortedDates = new DateTime?[rowCount];
                    int index = 0;
                    foreach (int row in rowOrder)
                    {
                        sortedDates[index] = dates[row];
                        index++;
                    }
                    sorted.addColumn(sortedDates, table.AeKJ2jk(column));
                }
                else sorted.Ae0x5qvx(table.AeKJ2jk(column));
                // The check runs after each column. Returning here skips the assignment below, so
                // the unsorted table remains current.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return aeCore.g[48];
                }
            }
        }
        Aek3x1gV["ᴁ Current Table"] = sorted;
        return null;
    }

    private async Task<string> AeJY7b0v(string p, CancellationTokenSource cts)
    {
        if (!Aek3x1gV.ContainsKey("ᴁ Current Table")) Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
        aeTable table = Aek3x1gV["ᴁ Current Table"];
        if (table.AeKk5zj == 0) return null;
        SortedDictionary<int, int> columnTypes = table.Aex1kqV;
        SortedDictionary<int, string> columnNames = table.Ae5jBY2g;
        // The option chooses whether key columns come from the address list g[578] or the header
        // name list g[577].
        bool useAddresses = Ae3qq6vg(aeCore.g[623]);
        List<int> keyColumns = new List<int>();
        int columnCount = table.Ae5jBY2g.Count;
        if (useAddresses)
        {
            foreach (string address in Aeq0b6jw(aeCore.g[578]))
            {
                int index = aeCore.Ae2xZxg(address);
                // aeCore.Ae2xZxg turns an address into a column index, and indexes at or beyond
                // the column count are skipped.
                if (index < columnCount) keyColumns.Add(index);
            }
        }
        else
        {
            foreach (string name in Aeq0b6jw(aeCore.g[577]))
            {
                // Matching is exact and case-sensitive, takes the first column with that header,
                // and ignores names that match nothing. It looks headers up by keys 0 to count-1.
                for (int count = columnNames.Count, column = 0; column < count; column++)
                {
                    if (name == columnNames[column])
                    {
                        keyColumns.Add(column);
                        break;
                    }
                }
            }
        }
        if (keyColumns.Count > 0)
        {
            // After sorting, the output key columns follow table order rather than the order in
            // which they were listed.
            keyColumns.Sort();
        }
        string functionName = Aex5w1b7y(aeCore.g[753]);
        Aek6wZv.Aejyq0v function = AeJ0qgJ(functionName);
        Ae3qq6vg(aeCore.g[885]);
        Aex5w1b7y(aeCore.g[886]);
        Ae3qq6vg(aeCore.g[887]);
        Aex5w1b7y(aeCore.g[888]);
        bool ignoreCase = Ae3qq6vg("ignorecase");
        bool groupOption = Ae3qq6vg(aeCore.g[684]);
        // Each group is a list of source row indexes. The SortedList iterates in ascending int key
        // order, which sets the output row order.
        SortedList<int, List<int>> groups = table.Ae8qB0jQ(keyColumns, ignoreCase, groupOption, false);
        if (cts.IsCancellationRequested)
        {
            await Task.Yield();
            return aeCore.g[48];
        }
        aeTable result = new aeTable(this);
        int groupCount = groups.Count;
        foreach (int column in keyColumns)
        {

            int type = columnTypes[column];
            if (type == 1)
            {
                string[] source = table.AexY4v6q[column];
                string[] values = new string[groupCount];
                int index = 0;
                foreach (KeyValuePair<int, List<int>> group in groups)
                {
                    List<int> rows = group.Value;
                    // A key column takes its value from the group's first row: for rows [5, 9],
                    // row 5's value is used. Every group must therefore hold at least one row.
                    values[index] = source[rows[0]];
                    index++;
                }
                string header = table.AeKJ2jk(column);
                result.addColumn(values, header);
                // This cancellation return has no Task.Yield, unlike the checks elsewhere, and it
                // leaves the ungrouped table current.
                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[48];
                }
            }
            else if (type == 2)
            {
                double?[] source = table.Ae0j2g9zz[column];
                double?[] values = new double?[groupCount];
                int index = 0;
                foreach (KeyValuePair<int, List<int>> group in groups)
                {
                    List<int> rows = group.Value;
                    values[index] = source[rows[0]];
                    index++;
                }
                string header = table.AeKJ2jk(column);
                result.addColumn(values, header);
                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[48];
                }
            }
            else if (type == 3)
            {
                DateTime?[] source = table.Ae7x2yXJ[column];
                DateTime?[] values = new DateTime?[groupCount];
                int index = 0;
                foreach (KeyValuePair<int, List<int>> group in groups)
                {
                    List<int> rows = group.Value;
                    values[index] = source[rows[0]];
                    index++;
                }
                string header = table.AeKJ2jk(column);
                result.addColumn(values, header);
                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[48];
                }
            }
            else
            {
                result.Ae0x5qvx(table.AeKJ2jk(column));
            }
        }
        // Only numeric columns outside the keys are aggregated. Text and date columns that are not
        // keys do not appear in the result.
        List<int> otherColumns = new List<int>();
        foreach (int column in columnTypes.Keys)
        {
            if (columnTypes[column] == 2)
            {
                if (!keyColumns.Contains(column))
                {
                    otherColumns.Add(column);
                }
            }
        }
        otherColumns.Sort();
        foreach (int column in otherColumns)
        {
            // Ae7xg5w appends to the result one column aggregated from this source column over the
            // groups, using the function resolved from g[753].
            await result.Ae7xg5w(table, column, groups, function, cts);
            if (cts.IsCancellationRequested)
            {
                return aeCore.g[48];
            }
        }
        Aek3x1gV["ᴁ Current Table"] = result;
        return null;
    }

    private async Task<string> AejV8v0w(string p, CancellationTokenSource cts)
    {
        if (!Aek3x1gV.ContainsKey("ᴁ Current Table")) Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
        string targetName = Aex5w1b7y(aeCore.g[615]); string sourceName = Aex5w1b7y(aeCore.g[889]);
        bool asLists = Ae3qq6vg(aeCore.g[806]);
        string fromName = null; string toName = null;
        if (Aek3x1gV != null && Aek3x1gV.ContainsKey("ᴁ Current Table") && !string.IsNullOrEmpty(targetName)) { fromName = "ᴁ Current Table"; toName = targetName; }
        else if (Aek3x1gV != null && !string.IsNullOrEmpty(sourceName) && Aek3x1gV.ContainsKey(sourceName)) { fromName = sourceName; toName = "ᴁ Current Table"; }
        // List mode takes precedence and returns before any copy. Each column's strings from
        // AeJYgQ are stored in AeJGJ2k under "ᴁ" plus the header, replacing any list already under
        // that key.
        if (Aek3x1gV != null & asLists && Aek3x1gV.TryGetValue("ᴁ Current Table", out aeTable current))
        {
            for (int count = current.Ae5jBY2g.Count, column = 0; column < count; column++)
            {
                string[] values = current.AeJYgQ(column);
                string key = "ᴁ" + current.AeKJ2jk(column);
                List<string> list = values.ToList<string>();
                AeJGJ2k.Remove(key);
                AeJGJ2k.Add(key, list);
            }
            return null;
        }
        if (!string.IsNullOrEmpty(fromName) && !string.IsNullOrEmpty(toName))
        {
            // The old table is kept in replaced so it can be restored on cancellation, and
            // replaced is null when no entry existed.
            Aek3x1gV.Remove(toName, out aeTable replaced);
            aeTable source = Aek3x1gV[fromName];
            aeTable copy = new aeTable(this);
            for (int count = source.Ae5jBY2g.Count, column = 0; column < count; column++)
            {
                if (source.Ae1x1jv0x(column) == 1)
                {
                    // Clone gives the copy its own arrays, so setting a slot in one table's column
                    // does not change the other table.
                    string[] texts = (string[])source.Ae2xjBz(column).Clone();
                    copy.addColumn(texts, source.AeKJ2jk(column));
                }
                else if (source.Ae1x1jv0x(column) == 2)
                {
                    double?[] numbers = (double?[])source.Ae7jVw1x(column).Clone();
                    copy.addColumn(numbers, source.AeKJ2jk(column));
                }
                else if (source.Ae1x1jv0x(column) == 3)
                {
                    DateTime?[] dates = (DateTime?[])source.Aex7j3vv(column).Clone();
                    copy.addColumn(dates, source.AeKJ2jk(column));
                }
                else copy.Ae0x5qvx(source.AeKJ2jk(column));
                if (cts.IsCancellationRequested)
                {
                    // The destination gets its previous table back. If it had none, it is simply
                    // left without an entry.
                    if (replaced != null) Aek3x1gV[toName] = replaced;
                    await Task.Yield();
                    return aeCore.g[48];
                }
            }
            // Add cannot clash with an existing key because toName was removed before the copy
            // began.
            Aek3x1gV.Add(toName, copy);
            return null;
        }
        // Neither a usable target nor an existing source was given, so this message is returned
        // and nothing changes.
        return aeCore.g[890];
    }

    private async Task<string> AekqwY(string p, bool readOptions, CancellationTokenSource cts)
    {
        if (!Aek3x1gV.ContainsKey("ᴁ Current Table")) Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
        aeTable table = Aek3x1gV["ᴁ Current Table"];
        if (table.AeKk5zj == 0) return null;
        // Without readOptions, keep and top both stay true, so the first count rows are kept.
        bool keep = true; if (readOptions) keep = Ae3qq6vg(aeCore.g[891]);
        bool top = true; if (readOptions) top = Ae3qq6vg(aeCore.g[892]);
        int count = AeX3zqY(aeCore.g[893]);
        // A count of zero or below leaves the table as it is and still reports success.
        if (count > 0)
        {
            aeTable result = new aeTable(this);
            int total = table.AeKk5zj;
            if (count > total) count = total;
            int first = 0; int last = count - 1; int length = count;
            // With 10 rows and count 3, keeping from the top takes rows 0 to 2 and dropping from
            // the top takes rows 3 to 9. Keeping from the bottom takes rows 7 to 9, and dropping
            // from the bottom takes rows 0 to 6.
            if (top && !keep) { first = count; last = total - 1; length = total - count; }
            else if (!top & keep) { first = total - count; last = total - 1; length = count; }
            else if (!top && !keep) { first = 0; last = total - 1 - count; length = total - count; }
            for (int columnCount = table.Ae5jBY2g.Count, column = 0; column < columnCount; column++)
            {
                // Length is 0 when rows are dropped and count is at least the total. Every column
                // then goes to Ae0x5qvx with only its header.
                if (length > 0 && table.Ae1x1jv0x(column) == 1)
                {
                    string[] values = new string[length]; string[] source = table.AexY4v6q[column]; int index = 0;
                    for (int row = first; row <= last; row++) { values[index] = source[row]; index++; }
                    result.addColumn(values, table.AeKJ2jk(column));
                }
                else if (length > 0 && table.Ae1x1jv0x(column) == 2)
                {
                    double?[] values = new double?[length]; double?[] source = table.Ae0j2g9zz[column]; int index = 0;
                    // The range first..last already holds exactly length rows, so this break only
                    // ends the loop at the same point.
                    for (int row = first; row <= last; row++) { values[index] = source[row]; index++; if (index >= length) break; }
                    result.addColumn(values, table.AeKJ2jk(column));
                }
                else if (length > 0 && table.Ae1x1jv0x(column) == 3)
                {
                    DateTime?[] values = new DateTime?[length]; DateTime?[] source = table.Ae7x2yXJ[column]; int index = 0;
                    for (int row = first; row <= last; row++) { values[index] = source[row]; index++; }
                    result.addColumn(values, table.AeKJ2jk(column));
                }
                else result.Ae0x5qvx(table.AeKJ2jk(column));
                // Cancellation leaves the full table current, because the sliced result is stored
                // only after all columns are built.
                if (cts.IsCancellationRequested) { await Task.Yield(); return aeCore.g[48]; }
            }
            Aek3x1gV["ᴁ Current Table"] = result;
        }
        return null;
    }


}
