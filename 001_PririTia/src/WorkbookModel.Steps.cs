using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Application = Microsoft.Office.Interop.Excel.Application;



namespace PririTia
{
    internal partial class WorkbookModel
    {
        public async Task<string> OpenLinkedWorkbookAsync(bool updatePath, CancellationTokenSource cts)
        {
            // A cancelled token makes every method here return null, which callers cannot tell
            // apart from success without checking the token.
            if (cts.IsCancellationRequested) return null;

            string result = null;

            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK; // In case we are executing on a non-UI thread

            if (ExcelWorkbook == null)
            {
                try
                {
                    Application excelApp = (Application)ExcelDna.Integration.ExcelDnaUtil.Application;

                    // Use foreach with explicit type cast for COM interop enumeration
                    // Excel COM interface returns object type, need explicit conversion
                    foreach (_Workbook workbook in excelApp.Workbooks)
                    {
                        if (workbook.FullName.Equals(SourcePath, StringComparison.OrdinalIgnoreCase))
                        {
                            ExcelWorkbook = workbook;
                            WorkbookFileName = ExcelWorkbook.Name;
                            break;
                        }
                    }

                    //If startup is from a workbook (and not a query) then the first call to *Ae3WfX* from the PQ side may attempt to use the code before Excel has opened the workbook so need to check "on file-system" just in case
                    if (ExcelWorkbook == null && File.Exists(SourcePath))
                    {
                        // The same argument is passed for every optional Open parameter.
                        excelApp.Workbooks.Open(SourcePath, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
                        // Open's return value is not used; the workbook is found again by full
                        // path so the same match rule applies as above.
                        foreach (_Workbook workbook in excelApp.Workbooks)
                        {
                            if (workbook.FullName.Equals(SourcePath, StringComparison.OrdinalIgnoreCase))
                            {
                                ExcelWorkbook = workbook;
                                WorkbookFileName = ExcelWorkbook.Name;
                                // Marks that this code opened the workbook rather than finding it
                                // already open.
                                OpenedByModel = true;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // Failed to find workbook or initialize workbook - will be reported below
                }
            }
            // Also reached when the lookup threw, since the catch above leaves the workbook unset;
            // the linked path is cleared only after it is copied into the message.
            if (ExcelWorkbook == null)
            {
                result = aeCore.g[1332] + SourcePath;
                Source = SourceKind.None;
                SourceName = null;
                SourcePath = null;
                WorkbookFileName = null;
            }
            if (string.IsNullOrEmpty(result))
            {
                aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[1333]);
                // Queries and macros are registered only when macro registration returned no error
                // and the caller asked for it.
                result = await ReadSheetListsAsync(cts);                                                 //register the macros first
                if (string.IsNullOrEmpty(result) && updatePath)
                {
                    if (SheetNames.Contains("ᴁ PririTia Queries"))
                    {
                        aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[1334]);
                        await ReloadQueriesAsync(cts);
                    }

                    if (SheetNames.Contains("ᴁ PririTia Macros"))
                    {
                        aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[1335]);
                        await RewriteMacrosAsync(cts);
                    }
                }
            }
            return result;
        }

        public async Task<string> StoreMacroAsync(string name, List<List<string>> steps, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string result = null;

            //saved into a list at the start of the macro processing (in *Ae3WfX*) so that in batch mode the variables can be used for the correct *file*
            //Importantly if the list contains multiple lists - so use *AdbA* to get at the correct list
            if (Aej1qQz.ContainsKey(name)) Aej1qQz[name] = steps; else Aej1qQz.Add(name, steps);

            // Row 1 holds the macro key, so the column header is what later searches and
            // blank-header checks read; the nested lists are flattened below it.
            List<string> values = new List<string> { name };
            foreach (List<string> valueList in steps)
            {
                foreach (string value in valueList)
                {
                    values.Add(value);
                }
            }

            await AejXQw("ᴁ PririTia Macros", cts);

            result = null;

            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK; // in case we are executing on a non-UI thread

            try
            {
                Worksheet sheet = null;
                try
                {
                    sheet = (Worksheet)ExcelWorkbook.Worksheets["ᴁ PririTia Macros"];
                }
                catch { sheet = null; }
                if (sheet != null)
                {
                    Range usedRange = sheet.UsedRange;
                    //Figure out where we write the new data
                    int lastColumn = usedRange.Column - 1 + usedRange.Columns.Count;
                    // Default target is the first column past the used range; a used range
                    // starting at column 3 with 4 columns gives lastColumn 6 and target 7.
                    int targetColumn = lastColumn + 1;
                    // Reuse the first column whose header cell (row 1) is blank, so gaps left
                    // inside the used range are filled before the sheet grows wider.
                    for (int col = 1; col <= lastColumn; col++)
                    {
                        Range cell = sheet.Cells[1, col];
                        if (string.IsNullOrEmpty(cell.Value2))
                        {
                            targetColumn = col;
                            break;
                        }
                    }
                    int rowCount = values.Count;
                    // A two-dimensional rows-by-1 array lets the whole column be written in one
                    // Value2 assignment instead of one COM call per cell.
                    object[,] data = new object[rowCount, 1];
                    for (int row = 0; row < rowCount; row++)
                    {
                        data[row, 0] = values[row];
                    }
                    Range startCell = sheet.Cells[1, targetColumn];
                    Range endCell = sheet.Cells[rowCount, targetColumn];
                    Range target = sheet.Range[startCell, endCell];
                    // Text format is set before the values are written, so variable values are
                    // stored as typed and not converted to numbers or dates.
                    target.NumberFormat = "@";
                    target.Value2 = data;

                    // Records the macro sheet once, without duplicate entries, before RebuildMacroTargets runs.
                    if (!ChangedSheetNames.Contains("ᴁ PririTia Macros")) ChangedSheetNames.Add("ᴁ PririTia Macros");
                    RebuildMacroTargets();
                }
            }
            catch (Exception ex)
            {
                result = "!Exception " + aeCore.g[1336] + aeCore.MessageSeparator + ex?.Message;
            }
            return result;
        }

        public async Task<string> WriteTableByNameAsync(string sheetName, string topLeftCell, bool noHeader, bool append, bool optDate, bool wholeSheet, aeTable table, bool textColumns, bool transpose, bool insertColumns, string format, bool useConverters, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string result = null;

            string shortName = await AeqxY(sheetName, cts);          // Find the short name

            // Falls back to the name as given when no short name is found, so a null or empty
            // lookup still runs a query.
            if (string.IsNullOrEmpty(shortName)) shortName = sheetName;

            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK; // In case we are executing on a non-UI thread
            try
            {
                result = await WriteTableToWorksheetAsync(shortName, topLeftCell, noHeader, append, optDate, wholeSheet, table, textColumns, transpose, insertColumns, format, useConverters, cts);
            }
            catch (Exception ex)
            {
                result = "!Exception " + aeCore.g[1339] + aeCore.MessageSeparator + ex?.Message;
            }
            return result;
        }

    }
}
