using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PririTia
{
    /// <summary>
    /// Members of the workbook model that the pane and the model's own pieces call and that
    /// nothing declares. Most stand in the model's other pieces under other names
    /// (WorkbookModel.Steps.cs, WorkbookModel.SheetContent.cs, .SyncExport.cs, .Sheets.cs, .QueriesSheet.cs, .CellLookup.cs): the called name forwards to that body. The rest
    /// are written from the twin model AeKqzz with this model's names.
    /// </summary>
    internal partial class WorkbookModel
    {
        #region other names of declared members

        /// <summary>Finds (or opens) the linked workbook, then registers its macros and queries.</summary>
        internal Task<string> AeKBJy(bool updatePath, CancellationTokenSource cts) => OpenLinkedWorkbookAsync(updatePath, cts);

        /// <summary>Stores one macro's steps and writes them as a column of "ᴁ PririTia Macros".</summary>
        internal Task<string> AeQ5jK8g(string name, List<List<string>> steps, CancellationTokenSource cts) => StoreMacroAsync(name, steps, cts);

        /// <summary>Writes a table to a worksheet, the sheet given by its short name (the options as WriteTableToWorksheetAsync takes them).</summary>
        internal Task<string> AeQ9bg3y(string sheetName, string topLeftCell, bool noHeader, bool append, bool optDate, bool wholeSheet, aeTable table, bool textColumns, bool transpose, bool insertColumns, string format, bool useConverters, CancellationTokenSource cts)
            => WriteTableByNameAsync(sheetName, topLeftCell, noHeader, append, optDate, wholeSheet, table, textColumns, transpose, insertColumns, format, useConverters, cts);

        /// <summary>Reloads the stored macros and queries.</summary>
        internal Task Ae5j0zG3q(bool refreshFirst, CancellationTokenSource cts) => ReloadMacrosAndQueriesAsync(refreshFirst, cts);

        /// <summary>Reads a sheet of the workbook into a list-based table.</summary>
        internal Task<DataFrame> Ae6qQ5gZ(string sheetName, CancellationTokenSource cts) => ResolveSheetReferenceAsync(sheetName, cts);

        /// <summary>Writes a header cell (row 1) of a column.</summary>
        internal Task<string> Aebwb(string sheetName, int column, string value, CancellationTokenSource cts) => WriteHeaderCellAsync(sheetName, column, value, cts);

        /// <summary>Writes the query table (one list per column) into the queries sheet.</summary>
        internal Task<string> AeQV6jg(string sheetName, List<List<string>> columns, CancellationTokenSource cts) => WriteQueriesSheetAsync(sheetName, columns, cts);

        /// <summary>Adds the sheet when the workbook does not have it yet.</summary>
        internal Task<string> AejXQw(string sheetName, CancellationTokenSource cts) => AddSheetIfMissingAsync(sheetName, cts);

        /// <summary>Deletes one column of a sheet.</summary>
        internal Task<string> Ae2qQ7y(string sheetName, int column, CancellationTokenSource cts) => DeleteSheetColumnAsync(sheetName, cts, column);

        /// <summary>Deletes a whole sheet.</summary>
        internal Task<string> Ae7kkz(string sheetName, CancellationTokenSource cts) => DeleteWorksheetAsync(sheetName, cts);

        /// <summary>Column indexes of a macro on the macros sheet.</summary>
        internal Task<List<int>> Ae0bY(string macroName, CancellationTokenSource cts) => GetMacroColumnsAsync(macroName);

        /// <summary>Removes a macro, its columns or, for the last one, the macros sheet.</summary>
        internal Task<string> AeY6gB(string macroName, CancellationTokenSource cts) => RemoveMacroAsync(macroName, cts);

        /// <summary>Activates the sheet and cell of an address, or the last active sheet for null.</summary>
        internal Task<bool> AebXV(string address, CancellationTokenSource cts) => ActivateAddressAsync(address, cts);

        /// <summary>Writes text content (or a table) into a sheet.</summary>
        internal Task<string> AexvV(string sheetName, string content, bool firstOption, bool secondOption, aeTable table, CancellationTokenSource cts)
            => AeOGusd(sheetName, cts, content, firstOption, secondOption, table);

        /// <summary>Exports the workbook as PDF.</summary>
        internal Task<string> Ae7x6q5qY(string pdfPath, bool includeDocProps, bool usePrintAreas, CancellationTokenSource cts) => ExportPdfAsync(pdfPath, includeDocProps, usePrintAreas, cts);

        /// <summary>Saves the workbook to the file path.</summary>
        internal Task<string> AeJ8zB5k(string filePath, CancellationTokenSource cts) => SaveCopyAsync(filePath, cts);

        /// <summary>Closes the workbook this model opened, without saving.</summary>
        internal Task AeK4qq(CancellationTokenSource cts) => CloseWorkbookAsync();

        /// <summary>Refreshes the active cell's address (the link tracking is off).</summary>
        internal Task AeqG9gJ(CancellationTokenSource cts) => Ae3xdN(cts);

        /// <summary>The value of a reference (cell, name), dates written with the format.</summary>
        internal Task<string> AewgK(string reference, string dateFormat, CancellationTokenSource cts) => ReadReferenceValueAsync(reference, dateFormat, cts);

        /// <summary>
        /// Shows the step results (ShowStepResults: the results sheet, or the sheet of the last output)
        /// on the add-in's main thread; the text read from the results sheet.
        /// </summary>
        internal async Task<string> Aeqj1k4q(CancellationTokenSource cts)
        {
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            return ShowStepResults();
        }

        #endregion

        #region written from the twin model AeKqzz

        /// <summary>
        /// The sheet's actual name when one matches without regard to case (quotes around the name
        /// are ignored), or null when none does.
        /// </summary>
        internal async Task<string> AeqxY(string sheetName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(sheetName) || ExcelWorkbook == null)
            {
                return null;
            }
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            string name = sheetName.Trim('\'');
            try
            {
                foreach (object item in ExcelWorkbook.Worksheets)
                {
                    if (item is _Worksheet sheet && sheet.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return sheet.Name;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>The worksheet of that name (any case), or null.</summary>
        internal _Worksheet Ae0qKBx(string sheetName)
        {
            if (ExcelWorkbook == null || string.IsNullOrEmpty(sheetName))
            {
                return null;
            }
            foreach (object item in ExcelWorkbook.Worksheets)
            {
                if (item is _Worksheet sheet && sheet.Name.Equals(sheetName.Trim('\''), StringComparison.CurrentCultureIgnoreCase))
                {
                    return sheet;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a range of a sheet into an aeTable: from topLeftCell (or the range given) over the
        /// used area, without headers when noHeaders, transposed when transpose. A sheet the
        /// workbook does not have gives null (its callers report g[487] then, WorkbookPane.Replay.cs and
        /// WorkbookPane.BatchRun.cs); a cancelled call or a failed read give an empty table.
        /// </summary>
        internal async Task<aeTable> AeqXXy(string sheetReference, string topLeftCell, string rangeAddress, bool noHeaders, bool transpose, CancellationTokenSource cts)
        {
            aeTable table = new aeTable();
            if (cts.IsCancellationRequested)
            {
                return table;
            }
            string sheetName = await AeqxY(sheetReference, cts);
            if (string.IsNullOrEmpty(sheetName))
            {
                return null;
            }
            try
            {
                _Worksheet sheet = (_Worksheet)ExcelWorkbook.Worksheets[sheetName];
                table = ReadRangeTable(sheet, topLeftCell, rangeAddress, noHeaders, transpose);
            }
            catch
            {
            }
            return table;
        }

        /// <summary>
        /// Makes sure the sheet exists and is known to the model: adds it when missing, then shows
        /// it (visible), or hides it, very hidden when veryHidden. Returns whether the sheet is
        /// there.
        /// </summary>
        internal async Task<bool> Aeq1gv8b(string sheetName, bool visible, bool veryHidden, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(sheetName) || ExcelWorkbook == null)
            {
                return false;
            }
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            try
            {
                _Worksheet sheet = GetOrAddSheet(sheetName);
                if (sheet == null)
                {
                    return false;
                }
                ((Worksheet)sheet).Visible = visible ? XlSheetVisibility.xlSheetVisible : veryHidden ? XlSheetVisibility.xlSheetVeryHidden : XlSheetVisibility.xlSheetHidden;
                if (!SheetNames.Contains(sheet.Name))
                {
                    SheetNames.Add(sheet.Name);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>The open workbooks, full name to name (the pane's workbook list).</summary>
        internal async Task<Dictionary<string, string>> Aeq6bjq(CancellationTokenSource cts)
        {
            Dictionary<string, string> workbooks = new Dictionary<string, string>();
            if (cts.IsCancellationRequested)
            {
                return workbooks;
            }
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            if (ExcelDna.Integration.ExcelDnaUtil.Application is Application application)
            {
                foreach (Workbook workbook in application.Workbooks)
                {
                    workbooks[workbook.FullName] = workbook.Name;
                }
            }
            return workbooks;
        }

        #endregion

        #region the selection the pane records with each step

        /// <summary>Address of the selected cell (CurrentCell), null when none.</summary>
        internal string Aeb7k() => CurrentCell?.Address;

        /// <summary>Name of the active sheet (CurrentSheet), null when none.</summary>
        internal string Ae7j0bb() => CurrentSheet?.Name;

        /// <summary>The active cell's key, "Sheet!Cell" (CurrentCellKey).</summary>
        internal string Ae5q5kk() => CurrentCellKey;

        /// <summary>The name the active table goes by: the active cell's key, "Sheet!Cell".</summary>
        internal string AezB92w() => CurrentCellKey;

        #endregion

        #region the new-worksheet report step

        /// <summary>
        /// The new-worksheet report step (the pane's NewWorksheetReportStepAsync, verb g[539]), written from its twin
        /// AeKqzz.Ae6q5kjk (Aek6wZv.3.cs calls it at the same place): the table goes to the sheet
        /// (under the case the workbook uses, added when missing) at the output range through the
        /// model's writer, after clearing the sheet when either option is set (the twin's
        /// clearWorkbookSheet and clearSheet; how the two differ lies in the twin's AeyWQ, which is
        /// not in the source). Returns null, or the error text.
        /// </summary>
        internal Task<string> Ae4q6k7jw(string sheetName, string outputRange, bool clearWorkbookSheet, bool clearSheet, aeTable table, CancellationTokenSource cts)
            => WriteTableByNameAsync(sheetName, outputRange, false, false, false, clearWorkbookSheet || clearSheet, table, false, false, false, null, false, cts);

        #endregion

        #region written from PririTia.Core.cs, the model's readable piece (left out: it needs the grid types of another version)

        /// <summary>
        /// The reference comments of a sheet: for each cell whose comment starts with
        /// "PririTiaReference=", its key "Sheet!Cell" and the cell the comment names. Add-in
        /// sheets ("ᴁ") are not scanned.
        /// </summary>
        internal Dictionary<string, string> Ae4wgZ(_Worksheet worksheet)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                string sheetName = worksheet.Name ?? string.Empty;
                if (sheetName.StartsWith("ᴁ", StringComparison.Ordinal))
                {
                    return result;
                }
                Range commentCells = worksheet.UsedRange.SpecialCells(XlCellType.xlCellTypeComments);
                foreach (Range cell in commentCells.Cells)
                {
                    string text = cell.Comment?.Text() ?? string.Empty;
                    if (!text.StartsWith("PririTiaReference="))
                    {
                        continue;
                    }
                    string key = sheetName + "!" + aeCore.Ae6jwK2w(cell.Column) + cell.Row.ToString();
                    string value = text.Substring("PririTiaReference=".Length).Replace(aeCore.g[169], string.Empty).Trim();
                    result.TryAdd(key, value);
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Copies the stored query of sourceCell to targetCell, its output settings pointed at the
        /// target; an unknown source is left alone.
        /// </summary>
        internal async Task Ae6jGYG(string sourceCell, string targetCell, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(sourceCell) || string.IsNullOrEmpty(targetCell) || !targetCell.Contains('!'))
            {
                return;
            }
            if (!StoredQueries.TryGetValue(sourceCell, out StoredQuery source))
            {
                return;
            }
            StoredQuery copy = new StoredQuery { Name = targetCell };
            copy.Function.AddRange(source.Function);
            copy.Pivot.AddRange(source.Pivot);
            copy.ColumnOperations.AddRange(source.ColumnOperations);
            copy.Sort.AddRange(source.Sort);
            copy.Filter.AddRange(source.Filter);
            copy.Top.AddRange(source.Top);
            copy.TextFile.AddRange(source.TextFile);
            string sheetName = targetCell.Substring(0, targetCell.IndexOf('!'));
            string cellAddress = targetCell.Substring(targetCell.IndexOf('!') + 1).ToUpper();
            foreach (string setting in source.Report)
            {
                if (string.IsNullOrEmpty(setting))
                {
                    continue;
                }
                if (setting.StartsWith("set worksheet=")) { copy.Report.Add("set worksheet=" + sheetName); continue; }
                if (setting.StartsWith("set topleftcell=")) { copy.Report.Add("set topleftcell=" + cellAddress); continue; }
                copy.Report.Add(setting);
            }
            await SaveQueryAsync(targetCell, copy, cts);
        }

        #endregion

        /// <summary>The used-area measure without a column limit (Excel's last column, 16384).</summary>
        internal void GetRangeBounds(_Worksheet ws, string startCell, bool useCurrentRegion, bool useUsedRange, out int startColumn, out int startRow, out int endColumn, out int endRow)
            => GetRangeBounds(ws, startCell, useCurrentRegion, useUsedRange, out startColumn, out startRow, out endColumn, out endRow, 16384);

        /// <summary>
        /// Writes a table to a sheet (added when missing) at topLeftCell (g[345] when none), with
        /// the options in the order the write step passes them (WorkbookPane.Settings.cs, through WriteTableByNameAsync):
        /// noHeader leaves the header row out and transpose writes one sheet row per column, the header
        /// first, as the file writer Aeq1wGY and the readers (aeTable.AeqVq4q, the aeTable
        /// constructor, HeadersArray, ReadRangeTable) take the two. append appends below the used area (to
        /// its right when transposed) without the header; wholeSheet, which the write step sets when no
        /// top-left cell is given and the macros rewrite RewriteMacrosAsync always sets, clears the sheet first
        /// (values and formats, as WriteQueriesSheetAsync clears the queries sheet), so nothing of an earlier,
        /// larger table stays; not with append. textColumns formats the text columns as text. The
        /// options optDate, insertColumns, format and useConverters are taken and not acted on (README).
        /// Returns null, or the error text.
        /// </summary>
        internal async Task<string> WriteTableToWorksheetAsync(string sheetName, string topLeftCell, bool noHeader, bool append, bool optDate, bool wholeSheet, aeTable table, bool textColumns, bool transpose, bool insertColumns, string format, bool useConverters, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || table == null)
            {
                return null;
            }
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            try
            {
                _Worksheet sheet = GetOrAddSheet(sheetName);
                if (sheet == null)
                {
                    return null;
                }
                if (wholeSheet && !append)
                {
                    sheet.Cells.Clear();
                }
                aeCore.Ae3q4kXw(string.IsNullOrEmpty(topLeftCell) ? aeCore.g[345] : topLeftCell, out int column, out int row);
                if (column < 1) column = 1;
                if (row < 1) row = 1;
                if (append)
                {
                    Range used = sheet.UsedRange;
                    int lastRow = used.Row + used.Rows.Count - 1;
                    int lastColumn = used.Column + used.Columns.Count - 1;
                    if (!transpose && lastRow >= row)
                    {
                        row = lastRow + 1;
                    }
                    else if (transpose && lastColumn >= column)
                    {
                        column = lastColumn + 1;
                    }
                }
                // Formula columns (kind 10) number their rows from the cell the table starts at.
                object[,] values = table.ToSheetArray(!noHeader && !append, true, aeCore.Ae6jwK2w(column) + row.ToString(), new List<int>());
                if (transpose)
                {
                    object[,] byColumn = new object[values.GetLength(1), values.GetLength(0)];
                    for (int r = 0; r < values.GetLength(0); r++)
                    {
                        for (int c = 0; c < values.GetLength(1); c++)
                        {
                            byColumn[c, r] = values[r, c];
                        }
                    }
                    values = byColumn;
                }
                int rows = values.GetLength(0);
                int columns = values.GetLength(1);
                if (rows == 0 || columns == 0)
                {
                    return null;
                }
                Range target = sheet.Range[sheet.Cells[row, column], sheet.Cells[row + rows - 1, column + columns - 1]];
                if (textColumns)
                {
                    for (int c = 0; c < table.ColumnNames.Count; c++)
                    {
                        if (table.GetColumnType(c) == 1)
                        {
                            Range textCells = transpose ? sheet.Range[sheet.Cells[row + c, column], sheet.Cells[row + c, column + columns - 1]]
                                : sheet.Range[sheet.Cells[row, column + c], sheet.Cells[row + rows - 1, column + c]];
                            textCells.NumberFormat = "@";
                        }
                    }
                }
                target.Value2 = values;
                if (!ChangedSheetNames.Contains(sheet.Name))
                {
                    ChangedSheetNames.Add(sheet.Name);
                }
                return null;
            }
            catch (Exception ex)
            {
                return "!Exception " + aeCore.g[1339] + aeCore.MessageSeparator + ex.Message;
            }
        }
    }
}
