/*
 * Stores query definitions in a table whose first column, headed ᴁParameters, holds parameter
 * names and whose other columns, each headed by a target address such as "Data!B2", hold one
 * query's values lined up with those names by row. SaveQueryAsync flattens a StoredQuery's line
 * lists into name/value pairs through Ae5qZ6xz and upserts that query's column.
 * UpdateQueryAddressesAsync rewrites headers and values when cells move, and AeQXb8w drives it
 * together with sheet renames. Each change in this file turns the table into rows, hands it to
 * AeQV6jg or Ae2qQ7y under the sheet name "ᴁ PririTia Queries", and then calls ReloadQueriesAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Excel = Microsoft.Office.Interop.Excel;
namespace PririTia
{
    internal partial class WorkbookModel
    {
        internal List<string> SheetNames { get; set; } = new List<string>();
        internal List<string> ChangedSheetNames { get; set; } = new List<string>();
        internal List<string> HiddenSheetNames { get; set; } = new List<string>();
        internal Dictionary<string, Dictionary<string, string>> AeQjxy { get; set; } = new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<int, string> MacroColumns = new Dictionary<int, string>();
        internal List<string> MacroTargets = new List<string>();
        internal Dictionary<string, List<List<string>>> Aej1qQz = new Dictionary<string, List<List<string>>>();
        internal List<string> QueryCellReferences = new List<string>();
        internal Dictionary<string, StoredQuery> StoredQueries = new Dictionary<string, StoredQuery>();
        /// <summary>
        /// Type.Missing is the value COM interop accepts in place of an omitted optional argument.
        /// </summary>
        private object missing = Type.Missing;

        /// <summary>
        /// Builds a values column for the query, keyed by the address that its Report section
        /// names, and writes the whole table back.
        /// </summary>
        internal async Task SaveQueryAsync(string targetAddress, StoredQuery query, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return;

            // On the first save, a fresh table gets its name column, seeded from raldaDex.Ae4vQbK.
            if (queriesSheetTable == null) { queriesSheetTable = new DataFrame(); queriesSheetTable.addColumn(raldaDex.Ae4vQbK, "ᴁParameters"); }

            string worksheet = string.Empty;
            string topLeftCell = string.Empty;

            // Takes the text after the first '=' of the worksheet and top-left cell lines and
            // strips the listed markers from it. The cell is uppercased, so "set topleftcell=b2"
            // yields B2 when the stripped text does not occur in it.
            foreach (string x in query.Report)
                if (!string.IsNullOrEmpty(x))
                {
                    if (x.StartsWith("set worksheet="))
                        worksheet = x.Substring(x.IndexOf('=') + 1).Replace(raldaDex.g[168], string.Empty);
                    else if (x.StartsWith("set topleftcell="))
                        topLeftCell = x.Substring(x.IndexOf('=') + 1).Replace(raldaDex.g[169], string.Empty).ToUpper();
                }

            // The caller's address is replaced by the Report's, so worksheet Data and cell B2 key
            // the column as "Data!B2".
            if (targetAddress != worksheet + "!" + topLeftCell) targetAddress = worksheet + "!" + topLeftCell;

            List<string> parameterNames = queriesSheetTable.AekqZX[0];
            // One empty slot per existing name keeps values aligned with names by index. Ae5qZ6xz
            // fills these slots or appends new pairs.
            List<string> parameterValues = new List<string>();
            foreach (String y in parameterNames) parameterValues.Add(string.Empty);

            string connectorName = string.Empty;

            foreach (string x in query.Function)
                if (!string.IsNullOrEmpty(x))
                {
                    // The text after the first space goes into the first slot whose name is
                    // raldaDex.g[1257]. If no such name exists, it is dropped.
                    if (x.StartsWith("FUNCTION "))
                    {
                        string functionName = x.Substring(x.IndexOf(' ') + 1);
                        for (int i = 0; i < parameterNames.Count; i++)
                            if (parameterNames[i] == raldaDex.g[1257])
                            {
                                parameterValues[i] = functionName;
                                break;
                            }
                    }
                    else if (x.StartsWith(raldaDex.g[151]))
                    {
                        // The connector value also becomes part of the prefix used for the
                        // Function section on the next call.
                        string connectorValue = x.Substring(x.IndexOf(' ') + 1);
                        for (int i = 1; i < parameterNames.Count; i++)
                            if (parameterNames[i] == raldaDex.g[162])
                            {
                                connectorName = connectorValue;
                                parameterValues[i] = connectorValue;
                                break;
                            }
                    }
                }

            // Each section is given its own prefix, so the same key in two sections becomes two
            // distinct parameter names.
            Ae5qZ6xz(query.Function, "aeConnector" + connectorName + raldaDex.g[180], ref parameterNames, ref parameterValues);
            Ae5qZ6xz(query.Pivot, raldaDex.g[1238], ref parameterNames, ref parameterValues);
            Ae5qZ6xz(query.ColumnOperations, raldaDex.g[1239], ref parameterNames, ref parameterValues);
            Ae5qZ6xz(query.Filter, raldaDex.g[1240], ref parameterNames, ref parameterValues);
            Ae5qZ6xz(query.Sort, raldaDex.g[1241], ref parameterNames, ref parameterValues);
            Ae5qZ6xz(query.Top, raldaDex.g[1242], ref parameterNames, ref parameterValues);
            Ae5qZ6xz(query.TextFile, raldaDex.g[1243], ref parameterNames, ref parameterValues);

            // The prefix is chosen only by the first line of Report, so that list must not be
            // empty here.
            if (query.Report[0].Contains(raldaDex.g[539])) Ae5qZ6xz(query.Report, raldaDex.g[1247], ref parameterNames, ref parameterValues);
            else Ae5qZ6xz(query.Report, raldaDex.g[1244], ref parameterNames, ref parameterValues);

            // The name column is written back first, including any names appended above, so that
            // names and the new values share row positions.
            if (queriesSheetTable.AekqZX.ContainsKey(0)) queriesSheetTable.SetColumn(0, parameterNames); else queriesSheetTable.addColumn(parameterNames, "ᴁParameters");

            bool found = false;
            // The search starts at 1 because column 0 holds the names. A matching header is
            // overwritten in place; otherwise a new column is appended.
            for (int column = 1; column < queriesSheetTable.ColumnNames.Count; column++)
                if (queriesSheetTable.ColumnNames[column] == targetAddress)
                {
                    queriesSheetTable.SetColumn(column, parameterValues);
                    found = true;
                    break;
                }

            if (!found) queriesSheetTable.addColumn(parameterValues, targetAddress);

            queriesSheetTable.PadToLongestColumn();

            // Transposes the table for writing: each column becomes one list headed by its column
            // name. For example, ["ᴁParameters", n1, n2] is followed by ["Data!B2", v1, v2].
            List<List<string>> table = new List<List<string>>();

            for (int column = 0; column < queriesSheetTable.ColumnNames.Count; column++)
            {
                List<string> row = new List<string>();
                row.Add(queriesSheetTable.ColumnNames[column]);
                row.AddRange(queriesSheetTable.AekqZX[column]);
                table.Add(row);
            }

            await AeQV6jg("ᴁ PririTia Queries", table, cts);
            await ReloadQueriesAsync(cts);
        }

        /// <summary>
        /// Reloads first so that the header search runs against the stored table. Every path
        /// returns null.
        /// </summary>
        internal async Task<string> DeleteQueryAsync(string targetAddress, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            await ReloadQueriesAsync(cts);

            if (queriesSheetTable == null) return null;

            // If no header matches, this stays -1, and that value is still passed to Ae2qQ7y.
            int columnIndex = -1;

            for (int column = 1; column < queriesSheetTable.ColumnNames.Count; column++)
                if (queriesSheetTable.ColumnNames[column] == targetAddress)
                {
                    columnIndex = column;
                    break;
                }

            await Ae2qQ7y("ᴁ PririTia Queries", columnIndex, cts);
            await ReloadQueriesAsync(cts);

            return null;
        }

        internal async Task UpdateQueryAddressesAsync(Dictionary<string, string> addressChanges, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return;

            await ReloadQueriesAsync(cts);

            if (queriesSheetTable == null) return;

            List<string> parameterNames = queriesSheetTable.AekqZX[0];

            List<int> sheetRows = new List<int>();
            List<int> cellRows = new List<int>();
            // Sorts row indexes by the suffix of their parameter name. Rows in sheetRows hold a
            // sheet name alone, and rows in cellRows hold a cell alone.
            for (int index = 0; index < parameterNames.Count; index++)
            {
                string name = parameterNames[index];
                if (!string.IsNullOrEmpty(name))
                {
                    if (name.EndsWith(raldaDex.g[1258])) sheetRows.Add(index);
                    else if (name.EndsWith(raldaDex.g[1259])) cellRows.Add(index);
                }
            }

            int columnCount = queriesSheetTable.ColumnNames.Count;
            bool changed = false;

            // Every query column is checked against every old→new pair, so one column can be
            // rewritten by several pairs.
            for (int column = 1; column < columnCount; column++)
            {
                string header = queriesSheetTable.ColumnNames[column];

                int rowCount = queriesSheetTable.AekqZX[column].Count;

                foreach (string oldAddress in addressChanges.Keys)
                {
                    try
                    {
                        string newAddress = addressChanges[oldAddress];
                        // Splits each address at its first '!', so "Data!B2" gives "Data" and
                        // "B2". An address without '!' makes Substring throw, and the catch below
                        // then skips that pair for this column.
                        string newSheet = newAddress.Substring(0, newAddress.IndexOf(char.ToString('!')));
                        string newCell = newAddress.Substring(newAddress.IndexOf(char.ToString('!')) + 1);
                        string oldSheet = oldAddress.Substring(0, oldAddress.IndexOf(char.ToString('!')));
                        string oldCell = oldAddress.Substring(oldAddress.IndexOf(char.ToString('!')) + 1);

                        for (int row = 0; row < rowCount; row++)
                        {
                            // A column whose header is the old address is renamed, so the query
                            // follows its moved cell.
                            if (header == oldAddress)
                            {
                                header = newAddress;
                                queriesSheetTable.ColumnNames[column] = newAddress;
                                changed = true;
                            }

                            string value = queriesSheetTable.AekqZX[column][row];
                            if (value != null)
                            {
                                // A value that equals the whole old address once markers are
                                // stripped is replaced outright. Otherwise, sheet and cell rows
                                // are compared exactly. For "Data!B2"→"Out!C5", "Data" in a sheet
                                // row becomes "Out" and "B2" in a cell row becomes "C5".
                                if (value.Replace(raldaDex.g[168], string.Empty).Replace(raldaDex.g[169], string.Empty) == oldAddress)
                                {
                                    queriesSheetTable.AekqZX[column][row] = newAddress;
                                    changed = true;
                                }
                                else if (sheetRows.Contains(row) && value == oldSheet)
                                {
                                    queriesSheetTable.AekqZX[column][row] = newSheet;
                                    changed = true;
                                }
                                else if (cellRows.Contains(row) && value == oldCell)
                                {
                                    queriesSheetTable.AekqZX[column][row] = newCell;
                                    changed = true;
                                }
                            }
                        }
                    }
                    catch (Exception e) { var t = e.Message; }
                }
            }

            // The table is written and reloaded only when at least one header or value changed.
            if (changed)
            {
                List<List<string>> table = new List<List<string>>();

                for (int column = 0; column < queriesSheetTable.ColumnNames.Count; column++)
                {
                    List<string> row = new List<string>();
                    row.Add(queriesSheetTable.ColumnNames[column]);
                    row.AddRange(queriesSheetTable.AekqZX[column]);
                    table.Add(row);
                }

                await AeQV6jg("ᴁ PririTia Queries", table, cts);
                await ReloadQueriesAsync(cts);
            }
        }

        /// <summary>
        /// Turns each non-empty line that starts with raldaDex.g[173] and contains '=' into a
        /// name/value pair. The first four characters are dropped, so with prefix "P" the line
        /// "xxxxKey=Val" gives name "PKey" and value "Val".
        /// </summary>
        private void Ae5qZ6xz(List<string> lines, string prefix, ref List<string> names, ref List<string> values)
        {
            foreach (string x in lines)
                if (!string.IsNullOrEmpty(x))
                    if (x.StartsWith(raldaDex.g[173]))
                        if (x.Contains(char.ToString('=')))
                        {
                            string name = prefix + x.Substring(4, x.IndexOf('=') - 4);
                            string value = x.Substring(x.IndexOf('=') + 1) ?? string.Empty;
                            // A value that starts with raldaDex.g[168] gets another copy of it
                            // prepended.
                            if (value.StartsWith(raldaDex.g[168])) value = raldaDex.g[168] + value;

                            int index = -1;
                            // Only a same-named slot that is still empty is reused. A key repeated
                            // within a query therefore fills the next free slot or appends a
                            // further pair with the same name.
                            for (int i = 0; i < names.Count; i++)
                                if (names[i] == name && string.IsNullOrEmpty(values[i]))
                                {
                                    index = i;
                                    break;
                                }

                            if (index > -1) values[index] = value;
                            else
                            {
                                names.Add(name);
                                values.Add(value);
                            }
                        }
        }

        /// <summary>
        /// Binds the model to an open Excel workbook. A null workbook leaves SourcePath and
        /// WorkbookFileName null.
        /// </summary>
        internal WorkbookModel(WorkbookPane owner, Excel._Workbook workbook)
        {
            ownerPane = owner;
            Source = SourceKind.Excel;
            SourceName = null;
            SourcePath = workbook != null ? workbook.FullName : null;
            WorkbookFileName = workbook != null ? workbook.Name : null;
            ExcelWorkbook = workbook;
        }

        /// <summary>
        /// Does nothing when the value already matches ownerPane.AejjGV. Otherwise it stores the
        /// value, calls Ae5j0zG3q(false) for true or AeqG9gJ for false, and then calls Ae3gJx and
        /// Aebz0b in that order.
        /// </summary>
        internal async Task AeJb3vQ(bool value, CancellationTokenSource cts)
        {
            if (value == ownerPane.AejjGV) return;

            ownerPane.AejjGV = value;

            if (value) await Ae5j0zG3q(false, cts);
            else await AeqG9gJ(cts);

            await ownerPane.Ae5vj1jK.Ae3gJx();
            await ownerPane.Ae5vj1jK.Aebz0b();
        }

        /// <summary>
        /// Used for non-workbook sources: no Excel workbook or file name is set.
        /// </summary>
        internal WorkbookModel(WorkbookPane owner, SourceKind sourceType, string sourceName, string sourcePath)
        {
            ownerPane = owner;
            Source = sourceType;
            SourceName = sourceName;
            SourcePath = sourcePath;
            WorkbookFileName = null;
        }

        /// <summary>
        /// Forwards to the overload with the format "yyyy-MM-dd". It returns null if cancellation
        /// was already requested.
        /// </summary>
        internal async Task<string> AewgK(string reference, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            return await AewgK(reference, "yyyy-MM-dd", cts);
        }

        /// <summary>
        /// Applies renames and moves under one CancelScope, whose AebQxk token is passed to every
        /// step. Nothing runs when both dictionaries are empty.
        /// </summary>
        internal async void AeQXb8w(Dictionary<string, string> nameChanges, Dictionary<string, string> addressChanges)
        {
            using (CancelScope session = new CancelScope(raldaDex.Ae5vj1jK.AekzwG))
            {
                if (nameChanges.Count + addressChanges.Count > 0)
                {
                    // Paired with AeXvkW(13) in the finally block, which still runs when a step
                    // throws and the remaining steps are skipped.
                    raldaDex.Ae9xj4xg(13);
                    try
                    {
                        if (nameChanges.Count > 0)
                            foreach (string key in nameChanges.Keys)
                                await Ae6jGYG(nameChanges[key], key, session.AebQxk);

                        if (addressChanges.Count > 0)
                        {
                            // Stored query addresses are rewritten before CopyQueriesToNewRangesAsync runs with the
                            // same changes.
                            await UpdateQueryAddressesAsync(addressChanges, session.AebQxk);
                            await CopyQueriesToNewRangesAsync(addressChanges, session.AebQxk);
                            // After queries are moved, ownerPane.Ae8qx5jJ is called with the
                            // current macro name.
                            ownerPane.Ae8qx5jJ(ownerPane.CurrentMacroName);
                        }

                        // Runs after both kinds of change, with false as its first argument.
                        await Ae5j0zG3q(false, session.AebQxk);
                    }
                    catch { }
                    finally
                    {
                        raldaDex.AeXvkW(13);
                    }
                }
            }
        }
    }
}
