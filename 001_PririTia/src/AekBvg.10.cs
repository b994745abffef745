/*
 * Reshapes the table stored under "ᴁ Current Table" in the shared dictionary Ae3kJ6vk. Ae0x5y6qj
 * rebuilds it with its rows in the order AeKjQ6q computes from column specs. AeJ0b3b3z collapses
 * it to one row per group and aggregates the numeric columns. Aejk1vY copies a whole table between
 * that key and another name, or exports its columns to Ae9jW4qV, and Ae8kzvq keeps or drops a
 * count of leading or trailing rows. Each builds a fresh aeTable column by column and stores it
 * only after the last column, so cancelling leaves the stored tables unchanged. Each returns null
 * when finished or when there is nothing to do, and otherwise a message string.
 */
namespace PririTia
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Management;
    using System.Security.Cryptography;
    using System.Net.Http;
    using System.Windows.Forms;
    public partial class AekBvg : INotifyPropertyChanged
    {
        /// <summary>
        /// Rebuilds the current table with its rows rearranged into the order that AeKjQ6q writes
        /// into rowOrder. That order comes from a list of spec strings, which are either generated
        /// for every type-2 column or taken as given from the option list.
        /// </summary>
        private async Task<string> Ae0x5y6qj(string p, bool readOptions, CancellationTokenSource cts)    //Columns
        {
            // Creating an empty table when the key is missing lets the indexer on the next line
            // succeed instead of throwing.
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = Ae3kJ6vk["ᴁ Current Table"];
            // AekJbq serves as the row count, so a table with no rows is left untouched and counts
            // as success.
            if (table.AekJbq == 0)
                return null;
            string mode = Aex0yKK(raldaDex.g[684]);
            if (mode == null)
                mode = String.Empty;
            List<string> columnList = Aeqv5vY(raldaDex.g[867]);
            // Without readOptions, both addLast and alternate stay false, so the default direction
            // and front insertion apply.
            bool addLast = false;
            if (readOptions)
                addLast = AeQ4qq3x(raldaDex.g[868]);
            bool alternate = false;
            if (readOptions)
                alternate = AeQ4qq3x(raldaDex.g[869]);
            string direction = raldaDex.g[870];
            if (alternate)
                direction = raldaDex.g[871];
            List<string> specs = new List<string>();
            // When mode matches but readOptions is false, specs stays empty and AeKjQ6q receives
            // no specs.
            if (mode.StartsWith(raldaDex.g[872], StringComparison.OrdinalIgnoreCase) == true)
            {
                if (readOptions == true)
                {
                    int columnCount = table.AeJVy7y.Count;
                    for (int column = 0; column < columnCount; column++)
                    {
                        if (table.AeX9qxY(column) == 2)
                        {
                            // Appending keeps the specs in column order, while inserting at index
                            // 0 reverses them. With type-2 columns 1 and 3, addLast gives the
                            // order 1, 3, and otherwise 3, 1.
                            if (addLast == true)
                                specs.Add(raldaDex.IndexToLetters(column) + raldaDex.AekvV7k + raldaDex.g[873] + raldaDex.AekvV7k + direction + raldaDex.AekvV7k + raldaDex.g[874]);
                            else
                                specs.Insert(0, raldaDex.IndexToLetters(column) + raldaDex.AekvV7k + raldaDex.g[873] + raldaDex.AekvV7k + direction + raldaDex.AekvV7k + raldaDex.g[874]);
                        }
                    }
                }
            }
            else
            {
                foreach (string spec in columnList)
                    specs.Add(spec);
            }
            List<int> rowOrder = new List<int>();
            // AeKjQ6q fills rowOrder by ref, and any non-empty string it returns is passed back
            // unchanged before the table is touched.
            string error = AeKjQ6q(specs, 0, null, table, ref rowOrder);
            if (string.IsNullOrEmpty(error) == false)
                return error;
            // Each target array has rowCount slots filled in rowOrder sequence, so row k of the
            // result is source row rowOrder[k]. Slots that rowOrder does not reach stay null.
            var result = new aeTable(this);
            int rowCount = table.AekJbq;
            int totalColumns = table.AeJVy7y.Count;
            for (int col = 0; col < totalColumns; col++)      //old table
            {
                int type = table.AeX9qxY(col);
                if (type == 1)   //string
                {
                    string[] source = table.Aexqkk(col);
                    string[] target = new string[rowCount];
                    int index = 0;
                    foreach (int row in rowOrder)
                    {
                        target[index] = source[row];
                        index++;
                    }
                    result.addColumn(target, table.AeKz7w7y(col));
                }
                else if (type == 2)   //double
                {
                    double?[] source = table.Aejkwj(col);
                    double?[] target = new double?[rowCount];
                    int index = 0;
                    foreach (int row in rowOrder)
                    {
                        target[index] = source[row];
                        index++;
                    }
                    result.addColumn(target, table.AeKz7w7y(col));
                }
                else if (type == 3)   //date
                {
                    DateTime?[] source = table.AeX2qXg(col);
                    DateTime?[] target = new DateTime?[rowCount];
                    int index = 0;
                    foreach (int row in rowOrder)
                    {
                        target[index] = source[row];
                        index++;
                    }
                    result.addColumn(target, table.AeKz7w7y(col));
                }
                else
                {
                    result.AeXZ3k0q(table.AeKz7w7y(col));
                }
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return raldaDex.g[48];
                }
            }
            Ae3kJ6vk["ᴁ Current Table"] = result;
            return null;
        }
        /// <summary>
        /// Groups the current table by the chosen key columns. Each key column contributes its
        /// value from the first row of every group. Every other type-2 column is aggregated per
        /// group by AeXw0z. Unselected columns of other types are left out of the result.
        /// </summary>
        private async Task<string> AeJ0b3b3z(string p, CancellationTokenSource cts)                 //Columnsf
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }
            var table = Ae3kJ6vk["ᴁ Current Table"];
            if (table.AekJbq == 0)
                return null;
            Dictionary<int, int> columnTypes = table.AexJGg;
            Dictionary<int, string> columnNames = table.AeJVy7y;
            bool byLetters = AeQ4qq3x(raldaDex.g[619]);
            List<int> selected = new List<int>();
            int columnCount = table.AeJVy7y.Count;
            // Columns are chosen either by letter codes, converted to indexes by AeJgjW, or by
            // exact, case-sensitive name match. A name takes the first column with that name, and
            // names or indexes that match no column are skipped.
            if (byLetters == true)
            {
                List<string> letterList = Aeqv5vY(raldaDex.g[574]);
                foreach (string letters in letterList)
                {
                    int index = raldaDex.AeJgjW(letters);
                    if (index < columnCount)
                        selected.Add(index);
                }
            }
            else
            {
                List<string> nameList = Aeqv5vY(raldaDex.g[573]);
                foreach (string name in nameList)
                {
                    int count = columnNames.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (name == columnNames[i])
                        {
                            selected.Add(i);
                            break;
                        }
                    }
                }
            }
            // Sorting puts the key columns in table order whatever order they were listed in.
            if (selected.Count > 0)
                selected.Sort();
            string aggregateName = Aex0yKK(raldaDex.g[747]);
            AejbqX aggregate = AeJ9qz0y(aggregateName);
            AeQ4qq3x(raldaDex.g[875]);
            Aex0yKK(raldaDex.g[876]);
            AeQ4qq3x(raldaDex.g[877]);
            Aex0yKK(raldaDex.g[878]);
            bool ignoreCase = AeQ4qq3x("ignorecase");
            bool groupOption = AeQ4qq3x(raldaDex.g[680]);
            // groups maps a key to the list of row indexes in that group. Every column loop below
            // enumerates this same dictionary, so position i refers to the same group in every
            // result column.
            var groups = table.AeqvVZ(selected, ignoreCase, groupOption, false);
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[48];
            }
            var result = new aeTable(this);
            int groupCount = groups.Count;
            foreach (int column in selected)
            {
                int type = columnTypes[column];
                if (type == 1)
                {
                    string[] source = table.AeXbx1k[column];
                    string[] values = new string[groupCount];
                    int i = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups)
                    {
                        List<int> rows = group.Value;
                        // rows[0] is the first row recorded for the group, and its value stands
                        // for the whole group.
                        values[i] = source[rows[0]];
                        i++;
                    }
                    string name = table.AeKz7w7y(column);
                    result.addColumn(values, name);
                    if (cts.IsCancellationRequested)
                        return raldaDex.g[48];
                }
                else if (type == 2)
                {
                    double?[] source = table.AejYgQ[column];
                    double?[] values = new double?[groupCount];
                    int i = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups)
                    {
                        List<int> rows = group.Value;
                        values[i] = source[rows[0]];
                        i++;
                    }
                    string name = table.AeKz7w7y(column);
                    result.addColumn(values, name);
                    if (cts.IsCancellationRequested)
                        return raldaDex.g[48];
                }
                else if (type == 3)
                {
                    DateTime?[] source = table.Aex4bQv[column];
                    DateTime?[] values = new DateTime?[groupCount];
                    int i = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups)
                    {
                        List<int> rows = group.Value;
                        values[i] = source[rows[0]];
                        i++;
                    }
                    string name = table.AeKz7w7y(column);
                    result.addColumn(values, name);
                    if (cts.IsCancellationRequested)
                        return raldaDex.g[48];
                }
                else
                {
                    result.AeXZ3k0q(table.AeKz7w7y(column));
                }
            }
            // Only numeric columns that are not keys get aggregated. With string key column 0,
            // numeric columns 1 and 3 and string column 2, the result is column 0 followed by
            // aggregates of 1 and 3.
            List<int> remaining = new List<int>();
            foreach (int key in columnTypes.Keys)
            {
                if (columnTypes[key] == 2 && !selected.Contains(key))
                    remaining.Add(key);
            }
            remaining.Sort();
            foreach (int column in remaining)
            {
                // AeXw0z appends the aggregated column to result, using the same groups and the
                // aggregate built from the option value read earlier.
                await result.AeXw0z(table, column, groups, aggregate, cts);
                if (cts.IsCancellationRequested)
                    return raldaDex.g[48];
            }
            Ae3kJ6vk["ᴁ Current Table"] = result;
            return null;
        }
        /// <summary>
        /// Copies a whole table in one of two directions. A non-empty target name copies the
        /// current table to that name, which takes precedence. Otherwise an existing source name is
        /// copied into the current table. With toLists set, it instead exports every current column
        /// to Ae9jW4qV.
        /// </summary>
        private async Task<string> Aejk1vY(string p, CancellationTokenSource cts)                   //DuplicateTab
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }
            string targetName = Aex0yKK(raldaDex.g[611]);
            string sourceName = Aex0yKK(raldaDex.g[879]);
            bool toLists = AeQ4qq3x(raldaDex.g[798]);
            string from = null;
            string to = null;
            if ((Ae3kJ6vk != null) && Ae3kJ6vk.ContainsKey("ᴁ Current Table") && !string.IsNullOrEmpty(targetName))
            {
                from = "ᴁ Current Table";
                to = targetName;
            }
            else if ((Ae3kJ6vk != null) && !string.IsNullOrEmpty(sourceName) && Ae3kJ6vk.ContainsKey(sourceName))
            {
                from = sourceName;
                to = "ᴁ Current Table";
            }
            // The export returns immediately, so when toLists is set no table copy happens even if
            // from and to were resolved.
            if (((Ae3kJ6vk != null) && toLists == true) && Ae3kJ6vk.TryGetValue("ᴁ Current Table", out var current))
            {
                int count = current.AeJVy7y.Count;
                for (int i = 0; i < count; i++)
                {
                    string[] values = current.Ae1j6bwb(i);
                    // Each list is keyed by "ᴁ" plus the column name. Removing the key first lets
                    // Add replace an existing list instead of throwing on the duplicate key.
                    string key = "ᴁ" + current.AeKz7w7y(i);
                    List<string> list = values.ToList();
                    Ae9jW4qV.Remove(key);
                    Ae9jW4qV.Add(key, list);
                }
                return null;
            }
            if (string.IsNullOrEmpty(from) == false && string.IsNullOrEmpty(to) == false)
            {
                // Removing the target first lets the Add below succeed when the name is already
                // taken. A copy cancelled part way puts the removed table back.
                Ae3kJ6vk.Remove(to, out aeTable replaced);
                // Read after the removal, so source still refers to the table under from.
                var source = Ae3kJ6vk[from];
                var copy = new aeTable(this);
                int count = source.AeJVy7y.Count;
                for (int i = 0; i < count; i++)               //old table
                {
                    if (source.AeX9qxY(i) == 1)      //string
                    {
                        // Cloning gives the copy its own arrays, so later edits to one table's
                        // cells do not show in the other.
                        string[] values = (string[])source.Aexqkk(i).Clone();
                        copy.addColumn(values, source.AeKz7w7y(i));
                    }
                    else if (source.AeX9qxY(i) == 2)      //double
                    {
                        double?[] values = (double?[])source.Aejkwj(i).Clone();
                        copy.addColumn(values, source.AeKz7w7y(i));
                    }
                    else if (source.AeX9qxY(i) == 3)     //date
                    {
                        DateTime?[] values = (DateTime?[])source.AeX2qXg(i).Clone();
                        copy.addColumn(values, source.AeKz7w7y(i));
                    }
                    else
                    {
                        copy.AeXZ3k0q(source.AeKz7w7y(i));
                    }
                    if (cts.IsCancellationRequested)
                    {
                        // If to held nothing before, replaced is null, and the name stays absent
                        // after cancelling.
                        if (replaced != null) Ae3kJ6vk[to] = replaced;
                        await Task.Yield();
                        return raldaDex.g[48];
                    }
                }
                Ae3kJ6vk.Add(to, copy);
                return null;
            }
            else
            {
                // Returned when neither a target name nor an existing source name was supplied.
                return raldaDex.g[880];
            }
        }
        /// <summary>
        /// Keeps or drops count rows at the top or bottom of the current table. With readOptions
        /// false, both flags stay true and the first count rows are kept.
        /// </summary>
        private async Task<string> Ae8kzvq(string p, bool readOptions, CancellationTokenSource cts)    //TopRows
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = Ae3kJ6vk["ᴁ Current Table"];
            if (table.AekJbq == 0)
                return null;
            bool keep = true;
            if (readOptions)
                keep = AeQ4qq3x(raldaDex.g[881]);
            bool top = true;
            if (readOptions)
                top = AeQ4qq3x(raldaDex.g[882]);
            // A count of zero or less leaves the table unchanged, and a count above the row count
            // is clamped to it.
            int count = AeJGzB(raldaDex.g[883]);
            if (count > 0)
            {
                var result = new aeTable(this);
                int rowCount = table.AekJbq;
                if (count > rowCount)
                    count = rowCount;
                // Trace with 10 rows and count 3: keeping the top gives rows 0 to 2, dropping the
                // top gives 3 to 9, keeping the bottom gives 7 to 9, and dropping the bottom gives
                // 0 to 6. The copied size is 3 or 7 to match.
                int start = 0;
                int end = count - 1;
                int size = count;
                if (top && !keep)
                {
                    start = count;
                    end = rowCount - 1;
                    size = rowCount - count;
                }
                else if (!top && keep)
                {
                    start = rowCount - count;
                    end = rowCount - 1;
                    size = count;
                }
                else if (!top && !keep)
                {
                    start = 0;
                    end = rowCount - 1 - count;
                    size = rowCount - count;
                }
                int columnCount = table.AeJVy7y.Count;
                for (int col = 0; col < columnCount; col++)               //old table
                {
                    // When every row is dropped, size is 0, so each column falls through to
                    // AeXZ3k0q and keeps only its name.
                    if ((size > 0) && table.AeX9qxY(col) == 1)      //string
                    {
                        string[] target = new string[size];
                        string[] source = table.AeXbx1k[col];
                        int index = 0;
                        for (int row = start; row <= end; row++)
                        {
                            target[index] = source[row];
                            index++;
                        }
                        result.addColumn(target, table.AeKz7w7y(col));
                    }
                    else if ((size > 0) && table.AeX9qxY(col) == 2)      //double
                    {
                        double?[] target = new double?[size];
                        double?[] source = table.AejYgQ[col];
                        int index = 0;
                        for (int row = start; row <= end; row++)
                        {
                            target[index] = source[row];
                            index++;
                            if (index >= size)
                                break;
                        }
                        result.addColumn(target, table.AeKz7w7y(col));
                    }
                    else if ((size > 0) && table.AeX9qxY(col) == 3)     //date
                    {
                        DateTime?[] target = new DateTime?[size];
                        DateTime?[] source = table.Aex4bQv[col];
                        int index = 0;
                        for (int row = start; row <= end; row++)
                        {
                            target[index] = source[row];
                            index++;
                        }
                        result.addColumn(target, table.AeKz7w7y(col));
                    }
                    else
                    {
                        result.AeXZ3k0q(table.AeKz7w7y(col));
                    }
                    if (cts.IsCancellationRequested)
                    {
                        await Task.Yield();
                        return raldaDex.g[48];
                    }
                }
                // The new table replaces the current one only when the count is positive and no
                // cancellation occurred.
                Ae3kJ6vk["ᴁ Current Table"] = result;
            }
            return null;
        }
    }
}
