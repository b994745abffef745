/*
 * Worksheet helpers for the project workbook: clearing sheets, resolving sheet names, stripping
 * tagged comments, letting the user pick a range, listing open workbooks and reading a validated
 * table. Each method first moves onto Excel's main thread by awaiting aeCore.MainThreadContext,
 * since the Excel COM objects are used from there. Most failures are swallowed by empty catch
 * blocks and surface only as null, false, an empty table or a skipped step. Sheets that
 * ExcelRangeCleaner finds are recorded in IntermediateWs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using static PririTia.aeCore;
using static PririTia.aeSpreadsheetLocationUtils;
using static PririTia.aeSpreadsheetRefreshUtils;
using static PririTia.aeSpreadsheetUtils;
using _Excel = Microsoft.Office.Interop.Excel;

namespace PririTia
{
    internal partial class aeWorkbookProject
    {
        /// <summary>
        /// Returns true whenever the named sheet exists and cancellation was not requested, even if
        /// the clear itself threw, because the inner catches hide those errors.
        /// </summary>
        public async Task<bool> ExcelRangeCleaner(string Location, bool SplittrTableHeaders, bool WinFormsDisplay, bool RemoveWsComments, bool RemoveWsContents, CancellationTokenSource cts)
        {
            bool RangeCleanCompleted = false;
            if (!cts.IsCancellationRequested)
            {
                if (!aeCore.OnMainThread) await aeCore.MainThreadContext;

                try
                {
                    _Excel.Worksheet xlWorkSheet = null;
                    // Indexing Worksheets by a missing name throws, so a missing sheet becomes
                    // null and the method returns false.
                    try { xlWorkSheet = (_Excel.Worksheet)ProjectWb.Worksheets[Location]; }
                    catch
                    {
                        xlWorkSheet = null;
                    }

                    if (xlWorkSheet != null)
                    {
                        if (WinFormsDisplay)
                        {
                            try
                            {
                                // Clears from row 2 down to the last used row and column, keeping
                                // row 1. Example: a used range starting at B3 with 5 rows and 4
                                // columns gives LastWsRow = 2 + 5 = 7 and LastWsCol = 2 - 1 + 4 =
                                // 5, so A2:E7 is cleared.
                                _Excel.Range UsedRange = xlWorkSheet.UsedRange;
                                int WsRowOffset = UsedRange.Row;
                                int WsColOffset = UsedRange.Column;
                                int xlWsRowOffset = WsRowOffset - 1;

                                int LastWsRow = xlWsRowOffset + Convert.ToInt32((long)UsedRange.Rows.CountLarge);
                                int LastWsCol = WsColOffset - 1 + UsedRange.Columns.Count;

                                Range xlFirstRange = xlWorkSheet.Cells[2, 1];
                                Range xlLastRange = xlWorkSheet.Cells[LastWsRow, LastWsCol];
                                _Excel.Range xlItemRange = xlWorkSheet.Range[xlFirstRange, xlLastRange];

                                if (LastWsRow < 2)
                                {
                                    // Only the header row is in use, so there is nothing below it to clear.
                                }
                                else if (RemoveWsContents)
                                {
                                    // ClearContents keeps cell formatting, while Clear below also
                                    // removes formats.
                                    xlItemRange.ClearContents();
                                }
                                else
                                {
                                    xlItemRange.Clear();
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            try
                            {
                                // Without the WinForms display the whole sheet is cleared, header
                                // row included.
                                if (RemoveWsContents) { xlWorkSheet.Cells.ClearContents(); }
                                else { xlWorkSheet.Cells.Clear(); }
                            }
                            catch { }
                        }

                        // The name is recorded once, as passed in, whichever clearing branch ran.
                        if (!IntermediateWs.Contains(Location)) { IntermediateWs.Add(Location); }
                        RangeCleanCompleted = true;
                    }
                }
                catch { }
            }

            return RangeCleanCompleted;
        }

        /// <summary>
        /// Returns the sheet's actual name when one matches Location ignoring case under the
        /// current culture, or null if none matches. For example "data" can return "Data".
        /// </summary>
        public async Task<string> IdentifyWorksheet(string Location)
        {
            string SheetName = null;

            if (!aeCore.OnMainThread) await aeCore.MainThreadContext;

            try
            {
                foreach (_Excel.Worksheet sheet in ProjectWb.Worksheets)
                {
                    // The `== true` comparison turns a null sheet into a non-match instead of an
                    // error.
                    if (sheet?.Name.Equals(Location, StringComparison.CurrentCultureIgnoreCase) == true)
                    {
                        SheetName = sheet.Name;
                        break;
                    }
                }
            }
            catch { }

            return SheetName;
        }

        /// <summary>
        /// Deletes only comments whose text starts with "PririTiaReference=" and leaves all other
        /// comments in place.
        /// </summary>
        public async Task AutoRemoveExcelComments()
        {
            // Screen updating is turned off while comments are deleted and turned back on in the
            // finally block, even if the loop throws.
            if (!aeCore.OnMainThread) await aeCore.MainThreadContext;

            _Excel.Application xlExcel = (_Excel.Application)ExcelDnaUtil.Application;
            xlExcel.ScreenUpdating = false;

            try
            {
                try
                {
                    // Safely iterate through worksheets
                    foreach (object worksheet in ProjectWb.Worksheets)
                    {
                        if (worksheet is not _Excel._Worksheet xlWS)
                            continue;

                        // Skip certain sheets or null names
                        if (string.IsNullOrEmpty(xlWS.Name) || xlWS.Name.StartsWith("ᴁ", StringComparison.Ordinal))
                            continue;

                        Range usedRange = xlWS.UsedRange;
                        if (usedRange == null)
                            continue;

                        Range commentCells;
                        // SpecialCells throws when the used range holds no comments, so such
                        // sheets are skipped.
                        try { commentCells = usedRange.SpecialCells(XlCellType.xlCellTypeComments); }
                        catch { continue; }

                        // Safely iterate through cells with comments
                        foreach (Range cell in commentCells.Cells)
                        {
                            try
                            {
                                Comment comment = cell.Comment;
                                if (comment == null)
                                    continue;

                                string commentText = comment.Text() ?? string.Empty;

                                // The prefix test uses the current culture, not an ordinal
                                // comparison.
                                if (commentText.StartsWith("PririTiaReference="))
                                {
                                    comment.Delete();
                                }
                            }
                            catch { }
                        }
                    }
                }
                catch { }
            }
            finally
            {
                xlExcel.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// Asks the user to select a range and returns the sheet name with the top-left cell, for
        /// example "Sheet1!B2" for a selection of B2:D5. With CellLocation the workbook name is put
        /// in front, giving "[Book1.xlsx]Sheet1!B2".
        /// </summary>
        public async Task<string> PickWorksheet(bool CellLocation = false)
        {
            string ws = null;
            if (!aeCore.OnMainThread) await aeCore.MainThreadContext;
            try
            {
                string loctext = aeCore.UiStrings[1348];
                string titletext = aeCore.UiStrings[1349];
                try
                {
                    AddInGlue();
                    _Excel.Application xlExcel = (_Excel.Application)ExcelDnaUtil.Application;
                    // InputBox type 8 returns a Range. If the user cancels, a non-Range value
                    // comes back, so the cast throws and the catch leaves ws null.
                    _Excel.Range Range = (_Excel.Range)xlExcel.InputBox(loctext, titletext, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8);
                    if (Range != null)
                    {
                        // Arguments false, false give a relative address without $ signs.
                        ws = Range.get_Address(false, false);
                        if (ws.Contains(char.ToString(':')))
                        {
                            // Only the text before the colon is kept, which is the top-left cell
                            // of a multi-cell selection.
                            ws = ws.Substring(0, ws.IndexOf(char.ToString(':')));
                        }

                        var sh = Range.Worksheet;
                        ws = sh.Name + "!" + ws;

                        if (CellLocation)
                        {
                            var wb = (_Excel._Workbook)sh.Parent;
                            ws = "[" + wb.Name + "]" + ws;
                        }
                    }
                }
                catch { }
                if (CellLocation && !string.IsNullOrEmpty(ws))
                {
                    // Removes any text equal to the project workbook's name followed by "!".
                    ws = ws.Replace(this.ProjectWb.Name + "!", string.Empty);
                }
            }
            catch { }
            return ws;
        }

        /// <summary>
        /// Works like PickWorksheet but keeps the whole range. A single cell is widened to range
        /// form, so a C4 selection returns "Sheet1!C4:C4".
        /// </summary>
        public async Task<string> PickCell(bool CellLocation = false)
        {
            string ws = null;
            if (!aeCore.OnMainThread) await aeCore.MainThreadContext;
            try
            {
                string loctext = aeCore.UiStrings[1350];
                string titletext = aeCore.UiStrings[1351];
                try
                {
                    AddInGlue();
                    _Excel.Application xlExcel = (_Excel.Application)ExcelDnaUtil.Application;
                    _Excel.Range Range = (_Excel.Range)xlExcel.InputBox(loctext, titletext, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8);
                    if (Range != null)
                    {
                        ws = Range.get_Address(false, false);
                        if (!ws.Contains(char.ToString(':')))
                        {
                            ws = ws + ":" + ws;
                        }

                        var sh = Range.Worksheet;
                        ws = sh.Name + "!" + ws;

                        if (CellLocation)
                        {
                            var wb = (_Excel._Workbook)sh.Parent;
                            ws = "[" + wb.Name + "]" + ws;
                        }
                    }
                }
                catch { }
                if (CellLocation && !string.IsNullOrEmpty(ws))
                {
                    ws = ws.Replace(this.ProjectWb.Name + "!", string.Empty);
                }
            }
            catch { }
            return ws;
        }

        /// <summary>
        /// Maps each open workbook's full path to its file name. An exception from Excel or from
        /// Add is not caught here, so it faults the returned task.
        /// </summary>
        public async Task<Dictionary<string, string>> GetOpenWorkbooks()
        {
            var paths = new Dictionary<string, string>();
            if (!aeCore.OnMainThread) await aeCore.MainThreadContext;
            _Excel.Application xlExcel = (_Excel.Application)ExcelDnaUtil.Application;
            foreach (_Excel.Workbook wb in xlExcel.Workbooks)
            {
                paths.Add(wb.FullName, wb.Name);
            }

            return paths;
        }

        /// <summary>
        /// Returns an empty aeTable when cancellation was requested, when ValidateTable gives no
        /// sheet name, or when reading throws.
        /// </summary>
        private async Task<aeTable> GetAETableFromRange(string Location, string ReadOption1, string ReadOption2, bool ReadFlag1, bool ReadFlag2, CancellationTokenSource cts)
        {
            aeTable xlRangeTable = new aeTable();
            if (!cts.IsCancellationRequested)
            {
                // ValidateTable is awaited before the thread check, because it may finish off the
                // main thread and the sheet access below must run on it.
                string GetWorksheetName = await ValidateTable(Location, cts);
                if (!aeCore.OnMainThread) await aeCore.MainThreadContext;

                if (!string.IsNullOrEmpty(GetWorksheetName))
                {
                    try
                    {
                        _Excel._Worksheet ExReference = (_Excel._Worksheet)ProjectWb.Worksheets[GetWorksheetName];
                        // The read options and flags go straight to PririTiaRead, which builds the
                        // table from the sheet.
                        xlRangeTable = PririTiaRead(ExReference, ReadOption1, ReadOption2, ReadFlag1, ReadFlag2);
                    }
                    catch { }
                }
            }
            return xlRangeTable;
        }
    }
}
