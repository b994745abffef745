/*
 * Writes worksheet data for a workbook model: a list of string lists is written as text columns,
 * header cells are set, sheets are created or activated, and entries are removed from the macros
 * sheet. Each method returns early when the token source is already cancelled, then awaits
 * aeCore.Ae6k6q7zK unless aeCore.Ae8xbQZ is set, before it touches Excel objects. Every sheet a
 * method writes to or creates is recorded once in ChangedSheetNames. Methods returning a string
 * give null on success, and most give text starting with "!Exception" when an Excel call throws.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Syncfusion.Blazor;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    internal partial class WorkbookModel
    {
        private async Task<string> WriteQueriesSheetAsync(string sheetName, System.Collections.Generic.List<System.Collections.Generic.List<string>> columns, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string text = null;

            // An empty result from AeqxY leads to AejXQw; any non-empty text from that call is
            // returned as it stands, otherwise sheetName itself becomes the target sheet.
            var backup = await AeqxY(sheetName, cts);


            if (String.IsNullOrEmpty(backup)) { text = await AejXQw(sheetName, cts); if (!String.IsNullOrEmpty(text)) return text; backup = sheetName; }

            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK; // Switch to the main thread

            try
            {
                if ((columns != null) && columns.Count > 0)
                {
                    // Each inner list becomes one worksheet column, so the outer count is the
                    // number of columns written, and columns[0].Count only decides whether
                    // anything is written and whether the warning fires.
                    int TotalCellRows = columns.Count,
                        TotalCellColumns = columns[0].Count;

                    // These are Excel's column and row limits, lowered to 256 and 65536 in
                    // compatibility mode; if the mode check throws, the error is passed to
                    // aeCore.Ae1qBky and the larger limits stay.
                    int BatchThresholdRows = 16384,
                        BatchThresholdColumns = 1048576;

                    try { if (ExcelWorkbook.Excel8CompatibilityMode) { BatchThresholdRows = 256; BatchThresholdColumns = 65536;} }

                    catch (Exception e) { aeCore.Ae1qBky(aeCore.g[1343], e); }

                    bool BatchWarning = false;


                    // Example: 300 lists in compatibility mode exceed 256, so only the first 256
                    // are written and the warning is set.
                    if (TotalCellRows > BatchThresholdRows)
                    {
                        TotalCellRows = BatchThresholdRows;
                        BatchWarning = true;
                    }

                    if (TotalCellColumns > BatchThresholdColumns)
                    {
                        TotalCellColumns = BatchThresholdColumns;
                        BatchWarning = true;
                    }

                    dynamic WriteBackSheet = null;
                    // Looking up a missing sheet by name throws; it is treated as null, so nothing
                    // is written and no error text is returned.
                    try { WriteBackSheet = (dynamic)ExcelWorkbook.Worksheets[backup]; } catch { WriteBackSheet = null; }

                    if (WriteBackSheet != null)
                    {
                        {
                            // Clearing the whole sheet first means old values beyond the new
                            // data's extent do not remain.
                            WriteBackSheet.Cells.Clear();

                            if (TotalCellColumns > 0)
                            {
                                for (int i = 0; i < TotalCellRows; i++)
                                {
                                    var rslt = columns[i];
                                    // Each list is capped on its own, so a longer list later in
                                    // the outer list still triggers the warning.
                                    int cellCount = Math.Min(rslt.Count, BatchThresholdColumns);
                                    if (rslt.Count > BatchThresholdColumns) BatchWarning = true;
                                    // A single-column two-dimensional array lets one Value
                                    // assignment write a whole column in one call.
                                    var data = new object[cellCount, 1];
                                    for (int j = 0; j < cellCount; j++) { data[j, 0] = (rslt)[j]; }

                                    dynamic dataRange = WriteBackSheet.Range[WriteBackSheet.Cells[1, i + 1], WriteBackSheet.Cells[cellCount, i + 1]];
                                    // The text format is set before the values, so strings such as
                                    // "007" are stored as text rather than converted to numbers.
                                    dataRange.NumberFormat = "@";
                                    dataRange.Value = data;
                                }


                            }


                            // text is still empty here, so the limit warning is returned as the
                            // result.
                            if (BatchWarning && String.IsNullOrEmpty(text)) text = aeCore.g[1344] + BatchThresholdRows.ToString() + aeCore.g[1345] + BatchThresholdColumns.ToString();

                            if (!ChangedSheetNames.Contains(backup)) ChangedSheetNames.Add(backup);
                        }
                    }

                }
            }
            catch (Exception e) { text = "!Exception " + aeCore.g[1346] + aeCore.MessageSeparator + e?.Message; }

            // Runs after both success and a caught exception, but not after the early returns
            // above.
            await AeJb3vQ(true, cts);

            return text;
        }

        private async Task<string> RemoveMacroAsync(string macroName, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            if (string.IsNullOrEmpty(macroName)) return null;
            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK; // Switch to the main thread

            // The indexes from Ae0bY are handled highest first when other entries remain in
            // Aej1qQz; once none remain, Ae7kkz is called for the macros sheet instead.
            var lst = await Ae0bY(macroName, cts);

            if (Aej1qQz.ContainsKey(macroName)) Aej1qQz.Remove(macroName);

            if (Aej1qQz.Count > 0)
            {
                lst.Sort();
                lst.Reverse();
                foreach (var sheetidx in lst) await Ae2qQ7y("ᴁ PririTia Macros", sheetidx, cts);
            }
            else await Ae7kkz("ᴁ PririTia Macros", cts);

            // The result is always null; callers get no error text from this method.
            await ReloadMacrosAsync(cts);

            return null;
        }

        private async Task<bool> ActivateAddressAsync(string address, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return false;
            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK; // Switch to the main thread
            
            if (address != null)
            {
                // For "Sheet1!B3", n[0] is "Sheet1" and n[1] is "B3"; the cell is activated only
                // when aeCore.AeXGJz accepts n[1].
                var n = address.Split('!');
                // The loop checks every sheet even after a match, and the method returns true
                // whether or not a sheet was found.
                foreach (var w in ExcelWorkbook.Worksheets)
                {
                    if (w != null)
                    {
                        var sheet = w as _Worksheet;
                        if (sheet.Name == n[0])
                        {
                            try
                            {
                                CurrentSheet = sheet;
                                sheet.Activate();
                                if (aeCore.AeXGJz(n[1])) ((dynamic)sheet.Cells[n[1], System.Reflection.Missing.Value]).Activate();
                            }
                            catch
                            {
                                CurrentSheet = null;
                            }
                        }
                    }
                }
            }
            else if (CurrentSheet != null) CurrentSheet.Activate();

            return true;
        }

        private async Task<string> WriteHeaderCellAsync(string sheetName, int column, string value, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string text = null;

            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK; // Switch to the main thread


            try
            {
                dynamic queriesSheet = null;
                try { queriesSheet = (dynamic)ExcelWorkbook.Worksheets[sheetName]; } catch { queriesSheet = null; }

                if (queriesSheet != null)
                {
                    ((dynamic)queriesSheet.Cells[1, column + 1]).Value2 = value;
                    if (!ChangedSheetNames.Contains(sheetName)) ChangedSheetNames.Add(sheetName);
                }
            }
            catch (Exception e) { text = "!Exception " + aeCore.g[1342] + aeCore.MessageSeparator + e?.Message; }

            return text;
        }

        private async Task<string> AddSheetIfMissingAsync(string sheetName, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            // The check uses the cached SheetNames list, so the sheet must be added to it below
            // for the next call to skip creation.
            if (SheetNames.Contains(sheetName)) return null;

            string text = null;

            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK; // Switch to the main thread

            try
            {
                // Passing Missing for Before and the last sheet for After appends the new sheet at
                // the end of the workbook.
                dynamic queriesSheet = (dynamic)ExcelWorkbook.Worksheets.Add(System.Reflection.Missing.Value, ExcelWorkbook.Worksheets[ExcelWorkbook.Worksheets.Count]);
                queriesSheet.Name = sheetName;

                SheetNames.Add(sheetName);

                if (sheetName == "ᴁ PririTia Queries")
                {
                    // The queries sheet can still be unhidden from Excel's interface, while the
                    // macros sheet below is very hidden and can only be made visible from code.
                    queriesSheet.Visible = XlSheetVisibility.xlSheetHidden;
                    if (!HiddenSheetNames.Contains(sheetName)) HiddenSheetNames.Add(sheetName);
                }
                else if (sheetName == "ᴁ PririTia Macros")
                {
                    queriesSheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
                    if (!HiddenSheetNames.Contains(sheetName)) HiddenSheetNames.Add(sheetName);
                }

                if (!ChangedSheetNames.Contains(sheetName)) ChangedSheetNames.Add(sheetName);
            }
            catch (Exception e) { text = "!Exception " + aeCore.g[1311] + aeCore.MessageSeparator + e?.Message; }

            return text;
        }
    }
}
