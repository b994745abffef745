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
    /// (Ae0qx7q.Quartus.cs, Aek0qx7q.8-.12.cs): the called name forwards to that body. The rest
    /// are written from the twin model AeKqzz with this model's names.
    /// </summary>
    internal partial class Aek0qx7q
    {
        #region other names of declared members

        /// <summary>Finds (or opens) the linked workbook, then registers its macros and queries.</summary>
        internal Task<string> AeKBJy(bool updatePath, CancellationTokenSource cts) => AeVANs(updatePath, cts);

        /// <summary>Stores one macro's steps and writes them as a column of "ᴁ PririTia Macros".</summary>
        internal Task<string> AeQ5jK8g(string name, List<List<string>> steps, CancellationTokenSource cts) => AezCdM(name, steps, cts);

        /// <summary>Writes a table to a worksheet, the sheet given by its short name (the options as Aew1w6y takes them).</summary>
        internal Task<string> AeQ9bg3y(string sheetName, string topLeftCell, bool noHeader, bool append, bool optDate, bool wholeSheet, aeTable table, bool textColumns, bool transpose, bool insertColumns, string format, bool useConverters, CancellationTokenSource cts)
            => AezH4X(sheetName, topLeftCell, noHeader, append, optDate, wholeSheet, table, textColumns, transpose, insertColumns, format, useConverters, cts);

        /// <summary>Reloads the stored macros and queries.</summary>
        internal Task Ae5j0zG3q(bool refreshFirst, CancellationTokenSource cts) => AeJYG0v(refreshFirst, cts);

        /// <summary>Reads a sheet of the workbook into a list-based table.</summary>
        internal Task<DataFrame> Ae6qQ5gZ(string sheetName, CancellationTokenSource cts) => ResolveSheetReferenceAsync(sheetName, cts);

        /// <summary>Writes a header cell (row 1) of a column.</summary>
        internal Task<string> Aebwb(string sheetName, int column, string value, CancellationTokenSource cts) => AecYGdl(sheetName, column, value, cts);

        /// <summary>Writes the query table (one list per column) into the queries sheet.</summary>
        internal Task<string> AeQV6jg(string sheetName, List<List<string>> columns, CancellationTokenSource cts) => AeX6k7Z(sheetName, columns, cts);

        /// <summary>Adds the sheet when the workbook does not have it yet.</summary>
        internal Task<string> AejXQw(string sheetName, CancellationTokenSource cts) => AewcEAs(sheetName, cts);

        /// <summary>Deletes one column of a sheet.</summary>
        internal Task<string> Ae2qQ7y(string sheetName, int column, CancellationTokenSource cts) => AeFk0AD(sheetName, cts, column);

        /// <summary>Deletes a whole sheet.</summary>
        internal Task<string> Ae7kkz(string sheetName, CancellationTokenSource cts) => Ae6kYKG(sheetName, cts);

        /// <summary>Column indexes of a macro on the macros sheet.</summary>
        internal Task<List<int>> Ae0bY(string macroName, CancellationTokenSource cts) => AeqyNq(macroName);

        /// <summary>Removes a macro, its columns or, for the last one, the macros sheet.</summary>
        internal Task<string> AeY6gB(string macroName, CancellationTokenSource cts) => AeV9bXU(macroName, cts);

        /// <summary>Activates the sheet and cell of an address, or the last active sheet for null.</summary>
        internal Task<bool> AebXV(string address, CancellationTokenSource cts) => AevJ1(address, cts);

        /// <summary>Writes text content (or a table) into a sheet.</summary>
        internal Task<string> AexvV(string sheetName, string content, bool firstOption, bool secondOption, aeTable table, CancellationTokenSource cts)
            => AeOGusd(sheetName, cts, content, firstOption, secondOption, table);

        /// <summary>Exports the workbook as PDF.</summary>
        internal Task<string> Ae7x6q5qY(string pdfPath, bool includeDocProps, bool usePrintAreas, CancellationTokenSource cts) => ExportPdfAsync(pdfPath, includeDocProps, usePrintAreas, cts);

        /// <summary>Saves the workbook to the file path.</summary>
        internal Task<string> AeJ8zB5k(string filePath, CancellationTokenSource cts) => Ae4wpf7s(filePath, cts);

        /// <summary>Closes the workbook this model opened, without saving.</summary>
        internal Task AeK4qq(CancellationTokenSource cts) => Ae4wH();

        /// <summary>Refreshes the active cell's address (the link tracking is off).</summary>
        internal Task AeqG9gJ(CancellationTokenSource cts) => Ae3xdN(cts);

        /// <summary>The value of a reference (cell, name), dates written with the format.</summary>
        internal Task<string> AewgK(string reference, string dateFormat, CancellationTokenSource cts) => Ae3W3ket6f(reference, dateFormat, cts);

        /// <summary>
        /// Shows the step results (Ae5y8k0j: the results sheet, or the sheet of the last output)
        /// on the add-in's main thread; the text read from the results sheet.
        /// </summary>
        internal async Task<string> Aeqj1k4q(CancellationTokenSource cts)
        {
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            return Ae5y8k0j();
        }

        #endregion

        #region written from the twin model AeKqzz

        /// <summary>
        /// The sheet's actual name when one matches without regard to case (quotes around the name
        /// are ignored), or null when none does.
        /// </summary>
        internal async Task<string> AeqxY(string sheetName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(sheetName) || AeJ3g2q9x == null)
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
                foreach (object item in AeJ3g2q9x.Worksheets)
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
            if (AeJ3g2q9x == null || string.IsNullOrEmpty(sheetName))
            {
                return null;
            }
            foreach (object item in AeJ3g2q9x.Worksheets)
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
        /// workbook does not have gives null (its callers report g[487] then, Ae4kwVq.16.cs and
        /// .23.cs); a cancelled call or a failed read give an empty table.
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
                _Worksheet sheet = (_Worksheet)AeJ3g2q9x.Worksheets[sheetName];
                table = Aeqj4gX(sheet, topLeftCell, rangeAddress, noHeaders, transpose);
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
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(sheetName) || AeJ3g2q9x == null)
            {
                return false;
            }
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            try
            {
                _Worksheet sheet = Ae4v7zK(sheetName);
                if (sheet == null)
                {
                    return false;
                }
                ((Worksheet)sheet).Visible = visible ? XlSheetVisibility.xlSheetVisible : veryHidden ? XlSheetVisibility.xlSheetVeryHidden : XlSheetVisibility.xlSheetHidden;
                if (!Ae1xQY5x.Contains(sheet.Name))
                {
                    Ae1xQY5x.Add(sheet.Name);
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

        /// <summary>Address of the selected cell (Aej6q6z6j), null when none.</summary>
        internal string Aeb7k() => Aej6q6z6j?.Address;

        /// <summary>Name of the active sheet (Ae6q3g7qb), null when none.</summary>
        internal string Ae7j0bb() => Ae6q3g7qb?.Name;

        /// <summary>The active cell's key, "Sheet!Cell" (Aej6vz5z).</summary>
        internal string Ae5q5kk() => Aej6vz5z;

        /// <summary>The name the active table goes by: the active cell's key, "Sheet!Cell".</summary>
        internal string AezB92w() => Aej6vz5z;

        #endregion

        #region the new-worksheet report step

        /// <summary>
        /// The new-worksheet report step (the pane's Ae5q0qk3g, verb g[539]), written from its twin
        /// AeKqzz.Ae6q5kjk (Aek6wZv.3.cs calls it at the same place): the table goes to the sheet
        /// (under the case the workbook uses, added when missing) at the output range through the
        /// model's writer, after clearing the sheet when either option is set (the twin's
        /// clearWorkbookSheet and clearSheet; how the two differ lies in the twin's AeyWQ, which is
        /// not in the source). Returns null, or the error text.
        /// </summary>
        internal Task<string> Ae4q6k7jw(string sheetName, string outputRange, bool clearWorkbookSheet, bool clearSheet, aeTable table, CancellationTokenSource cts)
            => AezH4X(sheetName, outputRange, false, false, false, clearWorkbookSheet || clearSheet, table, false, false, false, null, false, cts);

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
            if (!Aeq0g0jQ.TryGetValue(sourceCell, out Aev7j1kb source))
            {
                return;
            }
            Aev7j1kb copy = new Aev7j1kb { Name = targetCell };
            copy.Function.AddRange(source.Function);
            copy.AeB0zbJ.AddRange(source.AeB0zbJ);
            copy.AeV3jv9k.AddRange(source.AeV3jv9k);
            copy.Sort.AddRange(source.Sort);
            copy.Filter.AddRange(source.Filter);
            copy.Top.AddRange(source.Top);
            copy.AeJGzB.AddRange(source.AeJGzB);
            string sheetName = targetCell.Substring(0, targetCell.IndexOf('!'));
            string cellAddress = targetCell.Substring(targetCell.IndexOf('!') + 1).ToUpper();
            foreach (string setting in source.AeJ3b2wJ)
            {
                if (string.IsNullOrEmpty(setting))
                {
                    continue;
                }
                if (setting.StartsWith("set worksheet=")) { copy.AeJ3b2wJ.Add("set worksheet=" + sheetName); continue; }
                if (setting.StartsWith("set topleftcell=")) { copy.AeJ3b2wJ.Add("set topleftcell=" + cellAddress); continue; }
                copy.AeJ3b2wJ.Add(setting);
            }
            await AeqzxQ(targetCell, copy, cts);
        }

        #endregion

        /// <summary>The used-area measure without a column limit (Excel's last column, 16384).</summary>
        internal void AeQ3kb7j(_Worksheet ws, string startCell, bool useCurrentRegion, bool useUsedRange, out int startColumn, out int startRow, out int endColumn, out int endRow)
            => AeQ3kb7j(ws, startCell, useCurrentRegion, useUsedRange, out startColumn, out startRow, out endColumn, out endRow, 16384);

        /// <summary>
        /// Writes a table to a sheet (added when missing) at topLeftCell (g[345] when none), with
        /// the options in the order the write step passes them (Ae4kwVq.11.cs, through AezH4X):
        /// Ae0vZyk leaves the header row out and AekYgV writes one sheet row per column, the header
        /// first, as the file writer Aeq1wGY and the readers (aeTable.AeqVq4q, the aeTable
        /// constructor, Aeq5w5jV, Aeqj4gX) take the two. AeKb9yY appends below the used area (to
        /// its right when transposed) without the header; AexqvQ, which the write step sets when no
        /// top-left cell is given and the macros rewrite AebwV always sets, clears the sheet first
        /// (values and formats, as AeX6k7Z clears the queries sheet), so nothing of an earlier,
        /// larger table stays; not with AeKb9yY. AeKj2bw formats the text columns as text. The
        /// options Aex0zgx, Ae8x7jb8y, Aex1qXj and Ae4kq2k1y are taken and not acted on (README).
        /// Returns null, or the error text.
        /// </summary>
        internal async Task<string> Aew1w6y(string sheetName, string topLeftCell, bool Ae0vZyk, bool AeKb9yY, bool Aex0zgx, bool AexqvQ, aeTable table, bool AeKj2bw, bool AekYgV, bool Ae8x7jb8y, string Aex1qXj, bool Ae4kq2k1y, CancellationTokenSource cts)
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
                _Worksheet sheet = Ae4v7zK(sheetName);
                if (sheet == null)
                {
                    return null;
                }
                if (AexqvQ && !AeKb9yY)
                {
                    sheet.Cells.Clear();
                }
                aeCore.Ae3q4kXw(string.IsNullOrEmpty(topLeftCell) ? aeCore.g[345] : topLeftCell, out int column, out int row);
                if (column < 1) column = 1;
                if (row < 1) row = 1;
                if (AeKb9yY)
                {
                    Range used = sheet.UsedRange;
                    int lastRow = used.Row + used.Rows.Count - 1;
                    int lastColumn = used.Column + used.Columns.Count - 1;
                    if (!AekYgV && lastRow >= row)
                    {
                        row = lastRow + 1;
                    }
                    else if (AekYgV && lastColumn >= column)
                    {
                        column = lastColumn + 1;
                    }
                }
                // Formula columns (kind 10) number their rows from the cell the table starts at.
                object[,] values = table.Aeqkyy(!Ae0vZyk && !AeKb9yY, true, aeCore.Ae6jwK2w(column) + row.ToString(), new List<int>());
                if (AekYgV)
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
                if (AeKj2bw)
                {
                    for (int c = 0; c < table.Ae6j8b7wY.Count; c++)
                    {
                        if (table.Ae0x2jyK(c) == 1)
                        {
                            Range textCells = AekYgV ? sheet.Range[sheet.Cells[row + c, column], sheet.Cells[row + c, column + columns - 1]]
                                : sheet.Range[sheet.Cells[row, column + c], sheet.Cells[row + rows - 1, column + c]];
                            textCells.NumberFormat = "@";
                        }
                    }
                }
                target.Value2 = values;
                if (!AejV5zq.Contains(sheet.Name))
                {
                    AejV5zq.Add(sheet.Name);
                }
                return null;
            }
            catch (Exception ex)
            {
                return "!Exception " + aeCore.g[1339] + aeCore.AeKYKV + ex.Message;
            }
        }
    }
}
