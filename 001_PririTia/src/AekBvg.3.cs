/*
 * Routes a text command to a handler chosen by its leading word, and implements two handlers: one
 * appends another table's rows to the current table, the other hands a named query and the current
 * table to AejV9w9q.AeQxBk. AeQyXb records each command in AejzjY, cuts out the function name, and
 * compares it case-insensitively against entries of aeCore.g. In table mode, names missing from
 * Ae7qKJz go to AeG4gB; outside table mode, names missing from Aeqk0j0q do. The current table
 * lives in Ae3kJ6vk under the key "ᴁ Current Table", and AeX1qZ5q builds its result as a new table
 * that replaces that entry only at the end. An empty dispatch result makes AeQyXb post a status
 * message with the current table's row and column counts.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the handler's text, or null or empty when the handler reports nothing. In that
        /// case the table-size status message is sent instead. The same CancellationTokenSource is
        /// passed to every handler, so a cancel during one handler is seen by the checks made after
        /// it returns.
        /// </summary>
        private async Task<string> AeQyXb(string command, bool tableMode, System.Threading.CancellationTokenSource cts)
        {
            // A cancel before dispatch returns null right away. The command is then not added to
            // AejzjY, and no status message is sent.
            if (cts.IsCancellationRequested) { return null; }
            await Task.Delay(50);
            string result = null;
            AejzjY.Add(command);
            // The name ends at the first '.', then at the first ',', then at the first space. For
            // example, "abc def.x,y" becomes "abc def" and then "abc"; a command with none of
            // these characters is used whole.
            string functionName = command;
            if (functionName.Contains('.')) { functionName = functionName.Substring(0, functionName.IndexOf('.')); }
            if (functionName.Contains(',')) { functionName = functionName.Substring(0, functionName.IndexOf(',')); }
            if (functionName.Contains(' ')) { functionName = functionName.Substring(0, functionName.IndexOf(' ')); }
            // A non-empty Ae3v9zjZ.Aejv4wv comes before every name check, so while it is set, no
            // handler runs and that value is returned for any command.
            if (!string.IsNullOrEmpty(Ae3v9zjZ.Aejv4wv)) { result = Ae3v9zjZ.Aejv4wv; }
            else if (tableMode && !Ae7qKJz.Contains(functionName)) { result = await AeG4gB(tableMode, command, cts); if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) { result = aeCore.g[48]; } }
            else if (!tableMode && !Aeqk0j0q.Contains(functionName)) { result = await AeG4gB(tableMode, command, cts); if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) { result = aeCore.g[48]; } }
            // handle special functions
            else if (functionName.Equals(aeCore.g[519], StringComparison.OrdinalIgnoreCase))
            {
                // A cancel that leaves the handler's result empty turns into aeCore.g[48]. A
                // non-empty result is kept even if cancelled.
                result = await Ae9qJXj(tableMode, cts);
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) { result = aeCore.g[48]; }
            }
            else if (functionName.Equals(aeCore.g[520], StringComparison.OrdinalIgnoreCase))
            {
                // These shared handlers run in both modes, and each gets true as its second
                // argument whatever tableMode is.
                result = await Ae9xx7w0y(command, true, cts);
            }
            else if (functionName.Equals(aeCore.g[521], StringComparison.OrdinalIgnoreCase))
            {
                result = await Ae7jWB7y(command, true, cts);
            }
            else if (functionName.Equals(aeCore.g[522], StringComparison.OrdinalIgnoreCase))
            {
                result = await AexqZ3j(command, true, cts);
            }
            else if (functionName.Equals(aeCore.g[523], StringComparison.OrdinalIgnoreCase))
            {
                result = await Ae0x5y6qj(command, true, cts);
            }
            else if (functionName.Equals(aeCore.g[524], StringComparison.OrdinalIgnoreCase))
            {
                result = await Ae8kzvq(command, true, cts);
            }
            else if (functionName.Equals(aeCore.g[525], StringComparison.OrdinalIgnoreCase))
            {
                result = await AeQxGY(command, true, cts);
            }
            else if (functionName.Equals(aeCore.g[526], StringComparison.OrdinalIgnoreCase))
            {
                // Only this shared branch passes tableMode through. See AeqZgB below.
                result = await AeqZgB(tableMode, cts);
            }
            else if (tableMode == false) { result = aeCore.g[558]; }
            else
            {
                // Reached only in table mode, for names listed in Ae7qKJz that matched none of the
                // shared names above; an unknown name yields aeCore.g[557].
                if (functionName.Equals(aeCore.g[527], StringComparison.OrdinalIgnoreCase)) { result = await AeJK0v0v(command, cts); }
                else if (functionName.Equals(aeCore.g[528], StringComparison.OrdinalIgnoreCase)) { result = await AeX1qZ5q(command, cts); }
                else if (functionName.Equals(aeCore.g[529], StringComparison.OrdinalIgnoreCase)) { result = await AeJKV5b(command, cts); }
                else if (functionName.Equals(aeCore.g[530], StringComparison.OrdinalIgnoreCase)) { result = await AejwBG(command, cts); }
                else if (functionName.Equals(aeCore.g[531], StringComparison.OrdinalIgnoreCase)) { result = null; }
                else if (functionName.Equals(aeCore.g[532], StringComparison.OrdinalIgnoreCase)) { result = await Ae9jwy9z(command, cts); }
                else if (functionName.Equals(aeCore.g[533], StringComparison.OrdinalIgnoreCase)) { result = await AeJ6w6yQ(command, cts); }
                else if (functionName.Equals(aeCore.g[534], StringComparison.OrdinalIgnoreCase)) { result = await AeJj0yz(command, cts); }
                else if (functionName.Equals(aeCore.g[535], StringComparison.OrdinalIgnoreCase)) { result = await AeJ8wYj(command, cts); }
                else if (functionName.Equals(aeCore.g[536], StringComparison.OrdinalIgnoreCase)) { result = await Ae7x4x3wv(command, cts); }
                else if (functionName.Equals(aeCore.g[537], StringComparison.OrdinalIgnoreCase)) { result = await AexyQZ(command, cts); }
                else if (functionName.Equals(aeCore.g[538], StringComparison.OrdinalIgnoreCase)) { result = await Ae6xQZx(command, cts); }
                else if (functionName.Equals(aeCore.g[539], StringComparison.OrdinalIgnoreCase)) { result = await Ae9x9x0w7b(command, cts); }
                else if (functionName.Equals(aeCore.g[540], StringComparison.OrdinalIgnoreCase)) { result = await AeX4yQ8q(command, cts); }
                else if (functionName.Equals(aeCore.g[541], StringComparison.OrdinalIgnoreCase)) { result = await AeQX6gB(command, cts); }
                else if (functionName.Equals(aeCore.g[542], StringComparison.OrdinalIgnoreCase)) { result = await AeqGqw(command, cts); }
                else if (functionName.Equals(aeCore.g[543], StringComparison.OrdinalIgnoreCase)) { result = await AeQYjG(command, cts); }
                else if (functionName.Equals(aeCore.g[544], StringComparison.OrdinalIgnoreCase)) { result = await AeJ8w2yx(command, cts); }
                else if (functionName.Equals(aeCore.g[545], StringComparison.OrdinalIgnoreCase)) { result = await AeQJx9q(command, cts); }
                else if (functionName.Equals(aeCore.g[546], StringComparison.OrdinalIgnoreCase)) { result = await Ae8qYX2z(command, cts); }
                else if (functionName.Equals(aeCore.g[547], StringComparison.OrdinalIgnoreCase)) { result = await AeQVXK(command, cts); }
                else if (functionName.Equals(aeCore.g[548], StringComparison.OrdinalIgnoreCase)) { result = await Ae1xx3ww(command, cts); }
                else if (functionName.Equals(aeCore.g[549], StringComparison.OrdinalIgnoreCase)) { result = await AeJ0b3b3z(command, cts); }
                else if (functionName.Equals(aeCore.g[550], StringComparison.OrdinalIgnoreCase)) { result = await Aejk1vY(command, cts); }
                else if (functionName.Equals(aeCore.g[524], StringComparison.OrdinalIgnoreCase)) { result = await Ae8kzvq(command, true, cts); }
                else if (functionName.Equals(aeCore.g[551], StringComparison.OrdinalIgnoreCase)) { result = await AexxWg(command, cts); }
                else if (functionName.Equals(aeCore.g[552], StringComparison.OrdinalIgnoreCase)) { result = await AejkVw(command, cts); }
                else if (functionName.Equals(aeCore.g[553], StringComparison.OrdinalIgnoreCase)) { result = await AeJWy6k(command, cts); }
                else if (functionName.Equals(aeCore.g[554], StringComparison.OrdinalIgnoreCase)) { result = await AexQ0z7k(command, cts); }
                else if (functionName.Equals(aeCore.g[555], StringComparison.OrdinalIgnoreCase)) { result = await Ae0jJYq(command, cts); }
                else if (functionName.Equals(aeCore.g[556], StringComparison.OrdinalIgnoreCase)) { result = await AeGBZ(command, cts); }
                else { result = aeCore.g[557]; }
                // Same cancel rule as above, applied once to whichever table-only handler ran. The
                // g[531] name sets null on purpose, so under cancellation it also becomes
                // aeCore.g[48].
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) { result = aeCore.g[48]; }
            }
            // Handlers such as AeX1qZ5q return null on success, so this branch gives the user a
            // size report after a table change. The report is skipped when any text result came
            // back.
            if (string.IsNullOrEmpty(result))
            {
                // This lookup needs the current-table entry to exist. As in AeX1qZ5q and AeqZgB,
                // it is created when it is missing.
                if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table")) { Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this)); }
                aeTable currentTable = Ae3kJ6vk["ᴁ Current Table"];
                // For a current table with 3 rows and 2 columns, the message is aeCore.g[559]
                // followed by "3/2".
                aeCore.Ae3v9zjZ.AeJb2qz(aeCore.g[559] + currentTable.AekJbq.ToString() + "/" + currentTable.AeJVy7y.Count.ToString());
            }
            return result;
        }
        /// <summary>
        /// Stacks the rows of a source table under the current table's rows and keeps the columns
        /// of both. Columns are paired by exact, case-sensitive name and by matching type code (1
        /// text, 2 number, 3 date, 0 untyped); each unmatched column is filled with nulls for the
        /// other table's rows. Returns null on success and also when no source is found.
        /// </summary>
        private async Task<string> AeX1qZ5q(string command, System.Threading.CancellationTokenSource cts)
        {
            // A cancel here returns aeCore.g[48] before anything is read or created.
            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table")) { Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this)); }
            // Both option values are taken from the command with Aex0yKK and then resolved with
            // Ae8vV6k before use.
            string oldTableName = Aex0yKK(aeCore.g[611]); oldTableName = await Ae8vV6k(oldTableName, cts);
            string sourceName = Aex0yKK(aeCore.g[612]); sourceName = await Ae8vV6k(sourceName, cts);
            aeTable source = null;
            // A source name from g[612] takes precedence and is loaded through AejV9w9q. Only when
            // it is empty is the g[611] name looked up among the tables already held in Ae3kJ6vk.
            if (!string.IsNullOrEmpty(sourceName)) { source = await AejV9w9q.Aeg7gz(sourceName, cts); }
            else if (!string.IsNullOrEmpty(oldTableName)) { Ae3kJ6vk.TryGetValue(oldTableName, out source); }
            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
            // With no source, or with both names empty, the current table is left as is, and the
            // null return still triggers the status message in AeQyXb.
            if (source == null) { return null; }
            aeTable current = Ae3kJ6vk["ᴁ Current Table"];
            // All columns are written into this new table, so a cancel in either loop below leaves
            // the stored current table unchanged.
            aeTable merged = new aeTable(this);


            // Current rows occupy indices 0 to currentRows-1 and source rows follow. With 3
            // current rows and 2 source rows, the arrays are 5 long and the source rows land at
            // indices 3 and 4.
            int totalRows = current.AekJbq + source.AekJbq;
            int currentColumnCount = current.AeJVy7y.Count;
            int sourceColumnCount = source.AeJVy7y.Count;
            int currentRows = current.AekJbq; int sourceRows = source.AekJbq;

            // Columns are read by position 0 to Count-1, in the current table's order, so the
            // merged table lists the current table's columns first.
            for (int column = 0; column < currentColumnCount; column++)
            {
                if (cts.IsCancellationRequested) { return null; }
                int columnType = current.AeX9qxY(column);
                string columnName = current.AeKz7w7y(column);
                if (columnType == 1)
                {
                    string[] currentValues = current.Aexqkk(column);
                    string[] values = new string[totalRows];
                    // Rows not copied from either table stay null, the default for these array
                    // types.
                    for (int row = 0; row < currentRows; row++) { values[row] = currentValues[row]; }
                    foreach (int sourceColumn in source.AeJVy7y.Keys)
                    {
                        // Every source column with the same name and type code 1 is copied into
                        // the lower rows. If several match, the last one in key order wins. A
                        // same-named source column of a different type leaves these rows null and
                        // is added as its own column by the second loop.
                        if (columnName == source.AeKz7w7y(sourceColumn)) { if (source.AeX9qxY(sourceColumn) == 1) { string[] sourceValues = source.Aexqkk(sourceColumn); for (int row = 0; row < sourceRows; row++) { values[row + currentRows] = sourceValues[row]; } } }
                    }
                    merged.addColumn(values, columnName);
                }
                else if (columnType == 2)
                {
                    double?[] currentValues = current.Aejkwj(column);
                    double?[] values = new double?[totalRows];
                    for (int row = 0; row < currentRows; row++) { values[row] = currentValues[row]; }
                    foreach (int sourceColumn in source.AeJVy7y.Keys)
                    {
                        if (columnName == source.AeKz7w7y(sourceColumn)) { if (source.AeX9qxY(sourceColumn) == 2) { double?[] sourceValues = source.Aejkwj(sourceColumn); for (int row = 0; row < sourceRows; row++) { values[row + currentRows] = sourceValues[row]; } } }
                    }
                    merged.addColumn(values, columnName);
                }
                else if (columnType == 3)
                {
                    DateTime?[] currentValues = current.AeX2qXg(column);
                    DateTime?[] values = new DateTime?[totalRows];
                    for (int row = 0; row < currentRows; row++) { values[row] = currentValues[row]; }
                    foreach (int sourceColumn in source.AeJVy7y.Keys)
                    {
                        if (columnName == source.AeKz7w7y(sourceColumn)) { if (source.AeX9qxY(sourceColumn) == 3) { DateTime?[] sourceValues = source.AeX2qXg(sourceColumn); for (int row = 0; row < sourceRows; row++) { values[row + currentRows] = sourceValues[row]; } } }
                    }
                    merged.addColumn(values, columnName);
                }
                else if (columnType == 0)
                {
                    // A type 0 column takes its type from each same-named source column and holds
                    // only source rows. With no such source column it is added without values.
                    // With several, it yields several columns.
                    int columnsBefore = merged.AeJVy7y.Count;
                    foreach (int sourceColumn in source.AeJVy7y.Keys)
                    {
                        if (columnName == source.AeKz7w7y(sourceColumn))
                        {
                            if (source.AeX9qxY(sourceColumn) == 1)
                            {
                                string[] values = new string[totalRows];
                                string[] sourceValues = source.Aexqkk(sourceColumn);
                                for (int row = 0; row < sourceRows; row++) { values[row + currentRows] = sourceValues[row]; }
                                merged.addColumn(values, columnName);
                            }
                            else if (source.AeX9qxY(sourceColumn) == 2)
                            {
                                double?[] values = new double?[totalRows];
                                double?[] sourceValues = source.Aejkwj(sourceColumn);
                                for (int row = 0; row < sourceRows; row++) { values[row + currentRows] = sourceValues[row]; }
                                merged.addColumn(values, columnName);
                            }
                            else if (source.AeX9qxY(sourceColumn) == 3)
                            {
                                DateTime?[] values = new DateTime?[totalRows];
                                DateTime?[] sourceValues = source.AeX2qXg(sourceColumn);
                                for (int row = 0; row < sourceRows; row++) { values[row + currentRows] = sourceValues[row]; }
                                merged.addColumn(values, columnName);
                            }
                        }
                    }
                    // Here AeXZ3k0q adds the current column's name with no values. This also
                    // covers a type 0 source column of that name, since the loop above copies only
                    // types 1 to 3.
                    if (merged.AeJVy7y.Count == columnsBefore) { merged.AeXZ3k0q(columnName); }
                }
            }


            // Adds only the source columns that the first loop did not already take up, with
            // source values in the lower rows and nulls above. A cancel here returns aeCore.g[48],
            // while a cancel in the first loop returns null.
            for (int column = 0; column < sourceColumnCount; column++)
            {
                if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                int columnType = source.AeX9qxY(column);
                string columnName = source.AeKz7w7y(column);
                if (columnType == 1)
                {
                    bool found = false;
                    // A current column of the same name counts as a match when its type is 1 or is
                    // 0, because the first loop has already merged those. A same-named current
                    // column of type 2 or 3 does not match, so the result holds two columns of
                    // that name.
                    foreach (int currentColumn in current.AeJVy7y.Keys) { if (current.AeKz7w7y(currentColumn) == columnName) { if (current.AeX9qxY(currentColumn) == 1 || current.AeX9qxY(currentColumn) == 0) { found = true; } } }
                    if (!found)
                    {
                        string[] values = new string[totalRows];
                        string[] sourceValues = source.Aexqkk(column);
                        for (int row = 0; row < sourceRows; row++) { values[row + currentRows] = sourceValues[row]; }
                        merged.addColumn(values, columnName);
                    }
                }
                else if (columnType == 2)
                {
                    bool found = false; foreach (int currentColumn in current.AeJVy7y.Keys) { if (current.AeKz7w7y(currentColumn) == columnName) { if (current.AeX9qxY(currentColumn) == 2 || current.AeX9qxY(currentColumn) == 0) { found = true; } } }
                    if (!found)
                    {
                        double?[] values = new double?[totalRows];
                        double?[] sourceValues = source.Aejkwj(column);
                        for (int row = 0; row < sourceRows; row++) { values[row + currentRows] = sourceValues[row]; }
                        merged.addColumn(values, columnName);
                    }
                }
                else if (columnType == 3)
                {
                    bool found = false;
                    foreach (int currentColumn in current.AeJVy7y.Keys) { if (current.AeKz7w7y(currentColumn) == columnName) { if (current.AeX9qxY(currentColumn) == 3 || current.AeX9qxY(currentColumn) == 0) { found = true; } } }
                    if (!found)
                    {
                        DateTime?[] values = new DateTime?[totalRows];
                        DateTime?[] sourceValues = source.AeX2qXg(column);
                        for (int row = 0; row < sourceRows; row++) { values[row + currentRows] = sourceValues[row]; }
                        merged.addColumn(values, columnName);
                    }
                }
                else if (columnType == 0)
                {
                    bool found = false;
                    // An untyped source column is skipped when any current column has its name,
                    // whatever that column's type.
                    foreach (int currentColumn in current.AeJVy7y.Keys) { if (current.AeKz7w7y(currentColumn) == columnName) { found = true; } }
                    if (!found) { merged.AeXZ3k0q(columnName); }
                }
            }
            // Swapping in the finished table at the end keeps the stored current table whole until
            // the merge completes.
            Ae3kJ6vk["ᴁ Current Table"] = merged;
            return null;
        }
        /// <summary>
        /// Reads a query name from the g[612] option and passes it to AejV9w9q.AeQxBk with the
        /// current table. Its result text is returned unchanged.
        /// </summary>
        private async Task<string> AeqZgB(bool tableMode, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
            // The current table is created empty if missing, so AeQxBk always receives a table
            // object.
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table")) { Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this)); }
            aeTable currentTable = Ae3kJ6vk["ᴁ Current Table"];
            // The name is resolved through Ae8vV6k before use, as in AeX1qZ5q.
            string queryName = Aex0yKK(aeCore.g[612]); queryName = await Ae8vV6k(queryName, cts);
            // An empty query name stops the call and returns aeCore.g[613] instead.
            if (string.IsNullOrEmpty(queryName)) { return aeCore.g[613]; }
            // The g[337] option is used as given, without resolving through Ae8vV6k, and defaults
            // to aeCore.g[336] when empty.
            string targetName = Aex0yKK(aeCore.g[337]); if (string.IsNullOrEmpty(targetName)) { targetName = aeCore.g[336]; }
            bool firstOption = AeQ4qq3x(aeCore.g[614]);
            bool secondOption = AeQ4qq3x(aeCore.g[615]);
            // The two flags come from AeQ4qq3x for the g[614] and g[615] options.
            return await AejV9w9q.AeQxBk(AeK5jbk, queryName, targetName, firstOption, secondOption, currentTable, cts);
        }
    }
}
