/*
 * Keeps Excel cell comments in step with the model's command cells, reads the active cell's key,
 * fills a DataFrame from a resolved sheet reference, deletes a worksheet and exports the workbook
 * as PDF. The comment sync scans each worksheet whose name does not start with "ᴁ" for comments
 * beginning "PririTiaReference=". It rewrites or deletes them by checking QueryCellReferences and
 * MacroTargets, then adds comments to listed cells where none was found. Each Excel step first
 * awaits aex.Ae6k6q7zK when aex.Ae8xbQZ is false. Cell keys share one "Sheet!ColumnRow" form built
 * with aex.Ae6jwK2w, and CurrentSheet, CurrentCell, CurrentCellKey, HiddenSheetNames and
 * ChangedSheetNames persist between calls.
 */
#pragma warning disable CS0657
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;
using aex = PririTia.aeCore;

namespace PririTia
{
    internal partial class WorkbookModel
    {
        internal async Task ReloadMacrosAndQueriesAsync(bool refreshFirst, CancellationTokenSource cts)
        {
            // Cancellation is checked only here; after this point cts reaches only AeJb3vQ, so the
            // comment pass runs to its end once started.
            if (cts.IsCancellationRequested) return;

            if (refreshFirst)
                await AeJb3vQ(true, cts);

            // Comment sync runs only when ownerPane.AejjGV is set; otherwise the method does
            // nothing beyond the optional refresh.
            if (ownerPane.AejjGV)
            {
                // Every Excel object model call below waits on aex.Ae6k6q7zK unless aex.Ae8xbQZ is
                // already true.
                if (!aex.Ae8xbQZ) await aex.Ae6k6q7zK;
                Excel.Application excelApp = (Excel.Application)ExcelDnaUtil.Application;
                // Many comment deletes and adds follow, and the finally block turns screen
                // updating back on whether the scan succeeds or throws.
                excelApp.ScreenUpdating = false;
                try
                {
                    // A key is added for every reference comment seen, even one deleted below, so
                    // the second pass treats that cell as already handled.
                    List<string> cmdsV2System = new List<string>();               // V2
                    List<string> cmdsExcelSheets = new List<string>();             // Excel sheet names
                    List<string> nonExistentCellComments = new List<string>();     // non-existent cells to remove comments from if somehow they
                                                                                   // got comment cells added manually by user
                    foreach (object objWorksheet in ExcelWorkbook.Worksheets)
                    {
                        // Sheets starting with "ᴁ" are neither scanned nor added to
                        // cmdsExcelSheets, so the second pass can never add a comment on them.
                        if (objWorksheet is Excel._Worksheet worksheet &&
                            worksheet.Name != null && !worksheet.Name.StartsWith("ᴁ", StringComparison.Ordinal))
                        {
                            cmdsExcelSheets.Add(worksheet.Name);

                            Excel.Range range = worksheet.UsedRange;
                            if (range != null)
                            {
                                // SpecialCells throws when the used range holds no comments; the
                                // empty catch at the end of this block absorbs that and moves on
                                // to the next sheet.
                                try
                                {
                                    foreach (Excel.Range cell in range.SpecialCells(Excel.XlCellType.xlCellTypeComments).Cells)
                                    {
                                        // A failure on one cell is logged through aex.Ae1qBky with
                                        // aex.g[1347], and the loop continues with the next
                                        // commented cell.
                                        try
                                        {
                                            Excel.Comment comment = cell.Comment;
                                            if (comment != null)
                                            {
                                                // Text() can come back null, so it is coalesced to
                                                // empty before StartsWith; comments without the
                                                // prefix are left untouched.
                                                string commentRef = (comment.Text() ?? string.Empty);
                                                if (commentRef.StartsWith("PririTiaReference="))
                                                {
                                                    // The key is the sheet name, "!", the column text
                                                    // from aex.Ae6jwK2w and the row number, the same
                                                    // form used in QueryCellReferences and MacroTargets.
                                                    string sheetRef = $"{worksheet.Name}!{aex.Ae6jwK2w(cell.Column)}{cell.Row}";
                                                    cmdsV2System.Add(sheetRef);

                                                    // trap for user comments to cells without commands
                                                    if (QueryCellReferences.Contains(sheetRef) || MacroTargets.Contains(sheetRef))
                                                    {
                                                        // taking no chances on V1/V2 mixtures, or
                                                        // reassigned command cells, let's delete any
                                                        // [existing] comment in the cell ... again ... just in case
                                                        if (!commentRef.Equals($"PririTiaReference={sheetRef}"))
                                                        {
                                                            // The cell is a known command but its comment text
                                                            // is not exactly "PririTiaReference=" plus its own
                                                            // key, for example text copied from another cell, so
                                                            // it is replaced with the exact text.
                                                            cell.Comment.Delete();
                                                            comment = null;
                                                            cell.AddComment($"PririTiaReference={sheetRef}");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        //It's truly nonexistent, so knock it out.
                                                        cell.Comment.Delete();
                                                        // The reference points at a cell that is neither a
                                                        // query nor a macro target, so its comment is
                                                        // removed.
                                                        comment = null;
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exCellComment) { aex.Ae1qBky(aex.g[1347], exCellComment); }
                                    }
                                }
                                catch { }
                            }
                        }
                    }

                    try
                    {
                        // look for cells that were supposed to have comments but didn't,
                        // and add any missing ones
                        foreach (string sheetRef in QueryCellReferences)
                        {
                            // Only keys with no reference comment found in the scan get a new one.
                            if (!cmdsV2System.Contains(sheetRef))
                            {
                                // The sheet part is everything before the first "!"; a key with no
                                // "!" makes Substring throw, which the catch around both loops
                                // absorbs and which ends both loops.
                                string cmdSheet = sheetRef.Substring(0, sheetRef.IndexOf(char.ToString('!')));
                                bool blnSheetFound = false;
                                foreach (string worksheetName in cmdsExcelSheets)
                                {
                                    // The sheet match ignores case, but the comment text uses
                                    // wsTarget.Name and the upper-cased cell part, so a key
                                    // "sheet1!b4" on a sheet named "Sheet1" gets
                                    // "PririTiaReference=Sheet1!B4".
                                    if (worksheetName.Equals(cmdSheet, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        Excel._Worksheet wsTarget = Ae0qKBx(worksheetName);
                                        string cmdCell = sheetRef.Substring(sheetRef.IndexOf(char.ToString('!')) + 1).ToUpper();
                                        try
                                        {
                                            // If AddComment throws, the key is recorded in
                                            // nonExistentCellComments and the search for this key
                                            // stops.
                                            wsTarget.Range[cmdCell].AddComment(
                                                $"PririTiaReference={wsTarget.Name}!{cmdCell}");
                                            blnSheetFound = true;
                                            // The query loop stops at the first matching sheet
                                            // name.
                                            break;
                                        }
                                        catch (Exception exAdd)
                                        {
                                            // no error notification
                                            string _ = exAdd?.Message;

                                            if (!nonExistentCellComments.Contains(sheetRef))
                                            {
                                                nonExistentCellComments.Add(sheetRef);
                                            }

                                            break;
                                        }
                                    }
                                }

                                // blnSheetFound stays false both when no sheet name matched and
                                // when adding the comment failed.
                                if (!blnSheetFound)
                                {
                                    if (!nonExistentCellComments.Contains(sheetRef))
                                    {
                                        nonExistentCellComments.Add(sheetRef);
                                    }
                                }
                            }
                        }

                        // Same pass for macro targets.
                        foreach (string sheetRef in MacroTargets)
                        {
                            if (!cmdsV2System.Contains(sheetRef))
                            {
                                string cmdSheet = sheetRef.Substring(0, sheetRef.IndexOf(char.ToString('!')));
                                bool blnSheetFound = false;
                                // Unlike the query loop, no break follows a match, so every sheet
                                // name equal to cmdSheet ignoring case is tried.
                                foreach (string worksheetName in cmdsExcelSheets)
                                {
                                    if (worksheetName.Equals(cmdSheet, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        Excel._Worksheet wsTarget = Ae0qKBx(worksheetName);
                                        string cmdCell = sheetRef.Substring(sheetRef.IndexOf(char.ToString('!')) + 1).ToUpper();
                                        try
                                        {
                                            wsTarget.Range[cmdCell].AddComment(
                                                $"PririTiaReference={wsTarget.Name}!{cmdCell}");
                                            blnSheetFound = true;
                                        }
                                        catch (Exception exAdd)
                                        {
                                            // no error notification
                                            string _ = exAdd?.Message;

                                            if (!nonExistentCellComments.Contains(sheetRef))
                                            {
                                                nonExistentCellComments.Add(sheetRef);
                                            }
                                        }
                                    }
                                }

                                if (!blnSheetFound)
                                {
                                    if (!nonExistentCellComments.Contains(sheetRef))
                                    {
                                        nonExistentCellComments.Add(sheetRef);
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
                catch
                {
                }
                finally
                {
                    excelApp.ScreenUpdating = true;
                }
            }
        }

        /// <summary>
        /// Current worksheet cell address captured on selection change.
        /// </summary>
        internal async Task<string> ReadCurrentCellKeyAsync()
        {
            // Same wait before reaching the Excel object model.
            if (!aex.Ae8xbQZ) await aex.Ae6k6q7zK;

            try
            {
                Excel.Application excelApp = (Excel.Application)ExcelDnaUtil.Application;
                object activeSheet = excelApp.ActiveSheet;
                if (activeSheet != null)
                {
                    // A chart sheet or an internal "ᴁ" sheet leaves CurrentSheet, CurrentCell and
                    // CurrentCellKey unchanged, so the previous key is returned.
                    Excel._Worksheet wsLookup = activeSheet as Excel._Worksheet;
                    if (wsLookup != null && !string.IsNullOrEmpty(wsLookup.Name) &&
                        !wsLookup.Name.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        CurrentSheet = wsLookup;
                        CurrentCell = excelApp.ActiveCell;
                        // A cell at column 1, row 1 is used when there is no active cell, giving a
                        // key of the sheet name plus aex.Ae6jwK2w(1) and "1".
                        if (CurrentCell == null)
                        {
                            // may be invoking from an object on a worksheet, not an actual worksheet, so no ActiveCell
                            CurrentCell = (Excel.Range)CurrentSheet.Cells[1, 1];
                        }
                        // Uses the same key form as the comment sync, so the result can be looked
                        // up in QueryCellReferences or MacroTargets.
                        CurrentCellKey = $"{CurrentSheet.Name}!{aex.Ae6jwK2w(CurrentCell.Column)}{Convert.ToString(CurrentCell.Row)}";
                    }
                }
            }
            catch (Exception exOther)
            {
                // Errors whose message contains aex.g[1353] or aex.g[1354], or that have no
                // message, are dropped without logging; CurrentSheet may already have been updated
                // while the key was not.
                string message = exOther?.Message;
                if (message != null &&
                    !message.Contains(aex.g[1353]) &&
                    !message.Contains(aex.g[1354]))
                {
                    aex.Ae1qBky(aex.g[1355], exOther);
                }
            }

            // The field is returned rather than a local, so a failed or skipped read yields
            // whatever key was stored last.
            return CurrentCellKey;
        }

        internal async Task<DataFrame> ResolveSheetReferenceAsync(string sheetName, CancellationTokenSource cts)
        {
            // Every path returns this instance, never null; it is empty when cancelled or when no
            // reference resolves.
            var blah = new DataFrame();

            if (cts.IsCancellationRequested) return blah;

            // AeqxY turns the sheet name into a reference string and receives the same token
            // source.
            string returnedReference = await AeqxY(sheetName, cts);
            // An empty or null reference leaves the result as a freshly built, unfilled DataFrame.
            if (!string.IsNullOrEmpty(returnedReference))
            {
                if (!aex.Ae8xbQZ) await aex.Ae6k6q7zK;
                // ReadSheetInto fills blah in place from the resolved reference.
                ReadSheetInto(blah, returnedReference);
            }
            return blah;
        }

        /// <summary>
        /// Delete a worksheet by name
        /// </summary>
        /// <param name="sheetName">
        /// The name of the sheet to be deleted
        /// </param>
        internal async Task<string> DeleteWorksheetAsync(string sheetName, CancellationTokenSource cts)
        {
            // Cancellation returns null, the same value a successful delete returns.
            if (cts.IsCancellationRequested) return null;

            string strReturn = null;

            if (!aex.Ae8xbQZ) await aex.Ae6k6q7zK;
            try
            {
                Excel.Application excelApp = (Excel.Application)ExcelDnaUtil.Application;
                // Alerts are turned off so Excel shows no prompt while deleting the sheet, and the
                // finally block restores them.
                excelApp.DisplayAlerts = false;
                try
                {
                    // The sheet is made visible before Delete; any failure here, such as an
                    // unknown name, is swallowed and strReturn stays null.
                    ExcelWorkbook.Worksheets[sheetName].Visible = Excel.XlSheetVisibility.xlSheetVisible;
                    ExcelWorkbook.Worksheets[sheetName].Delete();
                }
                catch (Exception exVeryHide)
                {
                    // no error notification
                    string _ = exVeryHide?.Message;
                }
                finally
                {
                    excelApp.DisplayAlerts = true;
                }
            }
            catch (Exception exHide)
            {
                // Only failures outside the inner try, such as getting the Application or setting
                // DisplayAlerts, produce the "!Exception " result.
                strReturn = "!Exception " + aex.g[1340] + aex.MessageSeparator + exHide?.Message;
            }

            // Sheet lists are re-read whether or not the delete succeeded.
            await ReadSheetListsAsync(cts);

            // The name is recorded in ChangedSheetNames even when the delete failed or the sheet did not
            // exist.
            if (!ChangedSheetNames.Contains(sheetName)) ChangedSheetNames.Add(sheetName);

            return strReturn;
        }


        /// <summary>
        /// Runs three steps in order: hide visible internal sheets, call AeJ8zB5k when
        /// ChangedSheetNames is not empty, then export to pdfPath.
        /// </summary>
        internal async Task<string> ExportPdfAsync(string pdfPath, bool includeDocProps, bool usePrintAreas, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string strReturn = null;

            //1. set the unplottables to visible so they'll print
            if (!aex.Ae8xbQZ) await aex.Ae6k6q7zK;
            foreach (object objWorksheet in ExcelWorkbook.Worksheets)
            {
                if (objWorksheet != null)
                {
                    // Each name is read once and reused for the prefix test, the macros-sheet test
                    // and the HiddenSheetNames entry.
                    Excel._Worksheet worksheet = (Excel._Worksheet)objWorksheet;
                    string wsName = worksheet.Name;
                    // This StartsWith uses the current culture, unlike the ordinal prefix checks
                    // in the other methods.
                    if (wsName.StartsWith("ᴁ"))
                    {
                        // Only sheets that are visible now are changed and recorded; internal
                        // sheets already hidden are left out of HiddenSheetNames.
                        if (worksheet.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            // The macros sheet is set very hidden and the other internal sheets
                            // plain hidden; both are recorded in HiddenSheetNames.
                            if (wsName == "ᴁ PririTia Macros")
                            {
                                // don't print, but still lookup
                                worksheet.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                                if (!HiddenSheetNames.Contains(wsName))
                                {
                                    HiddenSheetNames.Add(wsName);
                                }
                            }
                            else
                            {
                                worksheet.Visible = Excel.XlSheetVisibility.xlSheetHidden;
                                if (!HiddenSheetNames.Contains(wsName))
                                {
                                    HiddenSheetNames.Add(wsName);
                                }
                            }
                        }
                    }
                }
            }

            //2. bring back anything we've un-hidden
            if (ChangedSheetNames.Count > 0)
            {
                // AeJ8zB5k gets the PDF path and the token source, and its result becomes the
                // return value unless the export below throws.
                strReturn = await AeJ8zB5k(pdfPath, cts);
            }

            //3. export the workbook
            if (!aex.Ae8xbQZ) await aex.Ae6k6q7zK;
            try
            {
                // With From and To left as Type.Missing the whole workbook is exported; print
                // areas are ignored when usePrintAreas is false, and the file is not opened after
                // publishing.
                ExcelWorkbook.ExportAsFixedFormat(
                        Excel.XlFixedFormatType.xlTypePDF,
                        pdfPath,
                        Excel.XlFixedFormatQuality.xlQualityStandard,
                        includeDocProps,
                        !usePrintAreas,
                        Type.Missing,
                        Type.Missing,
                        false
                                         );
            }
            catch (Exception exPrint)
            {
                // A failed export replaces any message from AeJ8zB5k; on success strReturn is that
                // message, or null when AeJ8zB5k was not called.
                strReturn = "!Exception " + aex.g[1337] + aex.MessageSeparator + exPrint?.Message;
            }

            return strReturn;
        }
    }
}
