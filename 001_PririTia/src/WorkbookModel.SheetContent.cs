/*
 * Moves between and edits worksheets of the Excel workbook through the Excel interop object model.
 * It brings a step-results sheet or the current sheet to the front, and deletes the step-results
 * sheet. It finds macro columns by their header text, fills a table for a name, deletes a sheet
 * column and passes content to AexvV for a sheet. The async methods await aeCore.Ae6k6q7zK before
 * touching the workbook whenever aeCore.Ae8xbQZ is false, and return early when cancellation was
 * already requested. Methods that change a sheet record its name in ChangedSheetNames once, and
 * many failures come back as null, false, an empty result or an "!Exception" message instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace PririTia
{
    internal partial class WorkbookModel
    {
        /// <summary>
        /// Returns the text from WriteCurrentTable when PrepareStepResultsSheet gives a sheet,
        /// otherwise null; the outer catch swallows every exception, so callers get null rather
        /// than an error.
        /// </summary>
        internal string ShowStepResults()
        {
            string result = null;
            // Make the steps sheet active in case the user interacted with the workbook. 
            try
            {
                _Worksheet stepsSheet = PrepareStepResultsSheet();

                if (stepsSheet != null)
                {
                    result = WriteCurrentTable(stepsSheet);
                    // A failure while reading or activating clears only the local reference, and
                    // the text from WriteCurrentTable is still returned.
                    try { if (ExcelWorkbook.ActiveSheet.Name != "ᴁ Step Results") stepsSheet.Activate(); } catch { stepsSheet = null; }
                }

                // Make the sheet with a single last output active
                else if (CurrentSheet != null)
                {
                    try
                    {
                        // If reading or activating the current sheet fails, CurrentSheet is
                        // cleared so later calls skip it.
                        if (ExcelWorkbook.ActiveSheet.Name != CurrentSheet.Name)
                            CurrentSheet.Activate();
                    }
                    catch { CurrentSheet = null; }
                }
            }
            catch
            {
            }
            return result;
        }

        internal bool DeleteStepResultsSheet()
        {
            Application xlApp = (Application)ExcelDnaUtil.Application;
            // Alerts are turned off so Excel does not ask for confirmation before deleting, and
            // the finally block restores them whether deletion succeeds or throws.
            xlApp.DisplayAlerts = false;
            try
            {
                // Indexing Worksheets by a name that isn't present throws, so a missing sheet ends
                // in the catch and the method returns false.
                _Worksheet resultsSheet = (_Worksheet)ExcelWorkbook.Worksheets["ᴁ Step Results"];
                if (resultsSheet != null)
                {
                    resultsSheet.Delete();
                    return true;
                }
            }
            catch (Exception ex)
            {
                var message = ex?.Message;
            }            
            finally
            {
                xlApp.DisplayAlerts = true;
            }
            return false;
        }
        /// <summary>
        /// Returns zero-based indexes of columns whose row-1 text equals macroName or macroName
        /// prefixed with "ᴂ"; the list is empty when the macros sheet is absent.
        /// </summary>
        internal async Task<List<int>> GetMacroColumnsAsync(string macroName)
        {
            List<int> columns = new List<int>();

            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            Worksheet macrosSheet;
            try
            {
                macrosSheet = (Worksheet)ExcelWorkbook.Worksheets["ᴁ PririTia Macros"];
            }
            catch
            {
                macrosSheet = null;
            }
            if (macrosSheet != null)
            {
                Range usedRange = macrosSheet.UsedRange;

                // The bound is the last used column number plus one; for a used range starting at
                // column 3 and spanning 4 columns, (3-1)+(4+1)=7, so indexes 0 to 6 are checked.
                for (int columnCount = (usedRange.Column - 1) + (usedRange.Columns.Count + 1), column = 0; column < columnCount; column++)
                {


                    // Cells is 1-based while column is 0-based, hence the +1; the index added to
                    // the list stays 0-based.
                    Range cell = (Range)macrosSheet.Cells[1, column + 1];
                    if (
                    cell.Text == macroName
                    ||
                    cell.Text == "ᴂ" + macroName)
                    {
                        columns.Add(column);
                    }
                }
            }

            return columns;
        }
        /// <summary>
        /// Returns an empty table when cancellation was already requested or AeqxY resolves no
        /// sheet name; otherwise AekK6w fills the table for that sheet, and an exception leaves
        /// whatever was filled so far.
        /// </summary>
        internal async Task<aeTable> ReadNameTableAsync(string name, CancellationTokenSource cts)
        {
            aeTable table = new aeTable();
            if (cts.IsCancellationRequested)
            {
                return table;
            }
            string sheetName = await AeqxY(name, cts);
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            if (!(string.IsNullOrEmpty(sheetName)))
            {
                try
                {
                    // The lookup throws for a sheet that isn't in the workbook, so AekK6w is
                    // reached only when the sheet exists.
                    _Worksheet sheet = (_Worksheet)ExcelWorkbook.Worksheets[sheetName];
                    AekK6w(table, sheetName);
                }
                catch { }

            }
            return table;
        }
        /// <summary>
        /// Returns null on success, when cancelled, or when the sheet is missing; only an exception
        /// during deletion yields the "!Exception" message with its text.
        /// </summary>
        internal async Task<string> DeleteSheetColumnAsync(string sheetName, CancellationTokenSource cts, int columnIndex = -1)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string result = null;
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            try
            {
                Worksheet sheet = null;
                try
                {
                    sheet = (Worksheet)ExcelWorkbook.Worksheets[sheetName];
                }
                catch
                {
                    sheet = null;
                }

                // The column deleted is the 1-based columnIndex + 1, and columns to its right
                // shift left.
                if (sheet != null)
                {
                    ((Range)sheet.Cells[1, columnIndex + 1]).EntireColumn.Delete(Type.Missing);
                    // Each sheet name is recorded in ChangedSheetNames once, whether or not it was already
                    // listed.
                    if (!this.ChangedSheetNames.Contains(sheetName))
                    {
                        this.ChangedSheetNames.Add(sheetName);
                    }
                }
            }            
            catch (Exception ex)
            {
                result = "!Exception " + aeCore.g[1341] + aeCore.MessageSeparator + ex?.Message;
            }

            return result;
        }
        /// <summary>
        /// Returns AexvV's result, null if cancelled, or an "!Exception" message when anything
        /// throws.
        /// </summary>
        internal async Task<string> AeOGusd(string sheetName, CancellationTokenSource cts, string content, bool firstOption = false, bool secondOption = false, aeTable table = null)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string result = null;
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            try
            {
                string actualName = sheetName;

                        foreach (Worksheet sheet in ExcelWorkbook.Worksheets)
                        {
                            if (sheet != null)
                            {

                                // Matching ignores case, so "data" finds a sheet named "Data";
                                // actualName takes the sheet's own casing, and the first match
                                // ends the loop. With no match, sheetName is used unchanged.
                                if (sheet.Name.Equals(sheetName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    actualName = sheet.Name;
                                    break;
                                }
                            }
                        }
                        result = await AexvV(actualName, content, firstOption, secondOption, table, cts);
                        // The name recorded is the matched casing, so differently cased requests
                        // for one sheet add a single entry.
                        if (!this.ChangedSheetNames.Contains(actualName))
                        {
                            this.ChangedSheetNames.Add(actualName);
                        }
                        actualName = null;
            }
            catch (Exception ex)
            {
                result = "!Exception " + aeCore.g[539] + aeCore.MessageSeparator + ex?.Message;
            }
            return result;
        }

    }
}
