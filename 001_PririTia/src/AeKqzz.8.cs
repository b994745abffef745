/*
 * Worksheet helpers that locate, activate, delete and write sheets in the workbook held by
 * Ae1jW0gg. AeYX7y brings a results sheet, or a fallback sheet, to the front, and Ae9qbbx removes
 * the "ᴁ Step Results" sheet. The nested classes ij, ik, im and io are single-use workers: a
 * caller fills their public fields, runs their method, and waits on the AsyncAutoResetEvent `are`,
 * which the method signals once its sheet work is done. Failures are passed back as text in `err`.
 * The workers ij, im and io also add the sheet they changed to the owner's shared Ae6jVZx
 * collection, adding each name at most once.
 */
using System;
using System.Collections.Generic;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using ScriptProgress;
using Application = Microsoft.Office.Interop.Excel.Application;
using Excel = Microsoft.Office.Interop.Excel;
using Exception = System.Exception;
using String = System.String;
#pragma warning disable SYSLIB0014, SYSLIB0011
namespace PririTia
{
    internal partial class AeKqzz
    {
        /// <summary>
        /// Returns the name of the sheet from AeQJGx as read through AebB2k, and activates that
        /// sheet. If there is no such sheet, it activates AeQG4qB instead. It returns null when
        /// there is no output sheet or when the lookup throws, because the outer catch swallows
        /// every error.
        /// </summary>
        internal string AeYX7y()
        {
            string outputSheetName = null;
            try
            {
                var outputSheet = AeQJGx();
                if (outputSheet != null)
                {
                    outputSheetName = AebB2k(outputSheet);
                    try
                    {
                        // The check is against the literal results-sheet name, so nothing is
                        // activated while that sheet is already in front.
                        if (Ae1jW0gg.ActiveSheet.Name != "ᴁ Step Results") outputSheet.Activate();
                    }
                    catch
                    {
                        outputSheet = null;
                    }
                }
                else if (AeQG4qB != null)
                {
                    try
                    {
                        if (Ae1jW0gg.ActiveSheet.Name != AeQG4qB.Name) AeQG4qB.Activate();
                    }
                    catch
                    {
                        // Drops the fallback reference once activating it fails, so later calls do
                        // not try that sheet again.
                        AeQG4qB = null;
                    }
                }
            }
            catch
            {
            }
            return outputSheetName;
        }

        /// <summary>
        /// Returns true only when the "ᴁ Step Results" sheet was found and deleted. A missing sheet
        /// makes the name lookup throw, which ends in false.
        /// </summary>
        internal bool Ae9qbbx()
        {
            var xlApp = (Application)ExcelDnaUtil.Application;
            // Excel would otherwise ask for confirmation before Delete. The finally block sets
            // alerts back to true whether or not the delete worked.
            xlApp.DisplayAlerts = false;
            try
            {
                Excel._Worksheet errorSheet = Ae1jW0gg.Worksheets["ᴁ Step Results"];
                if (errorSheet != null)
                {
                    errorSheet.Delete();
                    return true;
                }
            }
            catch (Exception e)
            {
                _ = e?.Message;
            }
            finally
            {
                xlApp.DisplayAlerts = true;
            }
            return false;
        }
///////////////////////////////////////////////////////////////////////////////

        private sealed class ij
        {
            /// <summary>
            /// The owning instance, which supplies the workbook and the Ae6jVZx collection.
            /// </summary>
            public AeKqzz gqx;
            public String Ae4kyzx;
            /// <summary>
            /// Zero-based column index; the +1 below turns it into Excel's one-based column number,
            /// so 0 deletes column A.
            /// </summary>
            public Int32 Ae4x4y2g0g;
            public String err;
            /// <summary>
            /// Signalled when gqy finishes, so a waiting caller can read `err`.
            /// </summary>
            public AsyncAutoResetEvent are;

            public ij()
            {
            }

            /// <summary>
            /// Deletes one entire column of the named sheet, which shifts the columns to its right
            /// one place left. A missing sheet is not treated as an error: nothing happens apart
            /// from the signal.
            /// </summary>
            internal void gqy()
            {
                try
                {
                    Excel.Worksheet wsToDelete = null;
                    try
                    {
                        wsToDelete = gqx.Ae1jW0gg.Worksheets[Ae4kyzx];
                    }
                    catch
                    {
                        wsToDelete = null;
                    }
                    if (wsToDelete != null)
                    {
                        wsToDelete.Cells[1, Ae4x4y2g0g + 1].EntireColumn.Delete();
                        if (!gqx.Ae6jVZx.Contains(Ae4kyzx)) gqx.Ae6jVZx.Add(Ae4kyzx);
                    }
                }
                catch (Exception e)
                {
                    err = "!Exception " + raldaDex.g[1304] + raldaDex.Aekbg1g + e?.Message;
                }
                // Placed after the try/catch so the waiter is released after a failure as well as
                // after success.
                are.Set();
            }
        }
///////////////////////////////////////////////////////////////////////////////

        private sealed class ik
        {
            public AeKqzz gqz;
            public String Aek2bqJ;
            public List<Int32> AejyK2v;
            public AsyncAutoResetEvent are;

            public ik()
            {
            }

            /// <summary>
            /// Scans row 1 of "ᴁ PririTia Macros" for headers equal to Aek2bqJ or to Aek2bqJ
            /// prefixed with "ᴂ", and appends each matching zero-based column index to AejyK2v.
            /// </summary>
            internal void gra()
            {
                Excel.Worksheet wsMacros = null;
                try
                {
                    wsMacros = gqz.Ae1jW0gg.Worksheets["ᴁ PririTia Macros"];
                }
                catch
                {
                    wsMacros = null;
                }
                try
                {
                    if (wsMacros != null)
                    {
                        Excel.Range macroRange = wsMacros.UsedRange;
                        // Example: if the used range is C1:E10, then Column is 3 and Count is 3,
                        // giving 3-1+3+1 = 6, so columns A through F are read.
                        var lastCol = macroRange.Column -1 + macroRange.Columns.Count + 1;
                        for (var iCol = 0; iCol < lastCol; iCol++)
                        {
                            var cellValue = wsMacros.Cells[1, iCol + 1].Text;
                            if (cellValue == Aek2bqJ || cellValue == "ᴂ" + Aek2bqJ) AejyK2v.Add(iCol);
                        }
                    }
                }
                finally
                {
                    // In a finally block so the waiter is released even if an exception leaves
                    // this method, because this worker has no catch.
                    are.Set();
                }
            }
        }
///////////////////////////////////////////////////////////////////////////////

        private sealed class im
        {
            public AeKqzz grd;
            public String Ae4kyzx;
            /// <summary>
            /// Zero-based column index; the text goes into row 1 of column AeJwgQ+1.
            /// </summary>
            public Int32 AeJwgQ;
            public String Ae8vX0wG;
            public String err;
            public AsyncAutoResetEvent are;

            public im()
            {
            }

            /// <summary>
            /// Writes Ae8vX0wG into the first-row cell of one column on the named sheet, and
            /// records the sheet as changed.
            /// </summary>
            internal void gre()
            {
                try
                {
                    Excel.Worksheet wsToWrite = null;
                    try
                    {
                        wsToWrite = grd.Ae1jW0gg.Worksheets[Ae4kyzx];
                    }
                    catch
                    {
                        wsToWrite = null;
                    }
                    if (wsToWrite != null)
                    {
                        wsToWrite.Cells[1, AeJwgQ + 1].Value2 = Ae8vX0wG;
                        if (!grd.Ae6jVZx.Contains(Ae4kyzx)) grd.Ae6jVZx.Add(Ae4kyzx);
                    }
                }
                catch (Exception e)
                {
                    err = "!Exception " + raldaDex.g[1305] + raldaDex.Aekbg1g + e?.Message;
                }
                are.Set();
            }
        }
///////////////////////////////////////////////////////////////////////////////

        private sealed class io
        {
            /// <summary>
            /// Column-major data: each inner list is one column, and its items are that column's
            /// rows from the top.
            /// </summary>
            public List<List<String>> Ae0x0zkx;
            public AeKqzz grf;
            public String Ae4kyzx;
            public String err;
            public AsyncAutoResetEvent are;

            public io()
            {
            }

            /// <summary>
            /// Clears the named sheet and writes the data one column at a time, truncated to the
            /// grid limits, with every cell stored as text. `err` reports either an exception or
            /// the truncation.
            /// </summary>
            internal void grg()
            {
                try
                {
                    if (Ae0x0zkx is { Count: > 0 })
                    {
                        var numCols = Ae0x0zkx.Count;
                        var numRows = Ae0x0zkx[0].Count;
                        var maxRows = 1048576;
                        var maxCols = 16384;
                        try
                        {
                            // Compatibility-mode workbooks use the smaller 65536 x 256 grid. If
                            // this property cannot be read, the failure is logged and the larger
                            // limits stay in force.
                            if (grf.Ae1jW0gg.Excel8CompatibilityMode)
                            {
                                maxRows = 65536;
                                maxCols = 256;
                            }
                        }
                        catch (Exception eae1)
                        {
                            raldaDex.AeQb0kK(raldaDex.g[1306], eae1);
                        }
                        var exceed = false;
                        // The first column's count is tested here and each column's own count is
                        // tested in the loop. For example, 70000 rows in compatibility mode are
                        // cut to 65536 and set `exceed`.
                        if (numRows > maxRows)
                        {
                            numRows = maxRows;
                            exceed = true;
                        }
                        if (numCols > maxCols)
                        {
                            numCols = maxCols;
                            exceed = true;
                        }
                        Excel.Worksheet wsOutput = null;
                        try
                        {
                            wsOutput = grf.Ae1jW0gg.Worksheets[Ae4kyzx];
                        }
                        catch
                        {
                            wsOutput = null;
                        }
                        if (wsOutput != null)
                        {
                            // Clears the whole sheet first so that no cells from an earlier,
                            // larger output are left behind.
                            wsOutput.Cells.Clear();
                            // numRows comes from the first column only, so an empty first column
                            // means nothing is written.
                            if (numRows > 0)
                            {
                                for (var iCol = 0; iCol < numCols; iCol++)
                                {
                                    var pIn1 = Ae0x0zkx[iCol];
                                    var colRows = Math.Min(pIn1.Count, maxRows);
                                    if (pIn1.Count > maxRows) exceed = true;
                                    // An n x 1 array lets each column be written with one Value
                                    // assignment instead of one call per cell.
                                    var pOut = new object[colRows, 1];
                                    for (var jRow = 0; jRow < colRows; jRow++)  pOut[jRow, 0] = pIn1[jRow];
                                    Excel.Range outputRange = wsOutput.Range[wsOutput.Cells[1, iCol + 1], wsOutput.Cells[colRows, iCol + 1]];
                                    // Setting the text format before the values stops Excel from
                                    // turning strings such as numbers or dates into other types.
                                    outputRange.NumberFormat = @"@";
                                    outputRange.Value = pOut;
                                }
                            }
                            // The truncation notice is added only when no other message is already
                            // in `err`.
                            if (exceed &&
                                String.IsNullOrEmpty(err)) err = raldaDex.g[1307] + maxCols + raldaDex.g[1308] + maxRows;
                            if (!grf.Ae6jVZx.Contains(Ae4kyzx)) grf.Ae6jVZx.Add(Ae4kyzx);
                        }
                    }
                }
                catch (Exception e)
                {
                    err = "!Exception " + raldaDex.g[1309] + raldaDex.Aekbg1g + e?.Message;
                }
                are.Set();
            }
        }
///////////////////////////////////////////////////////////////////////////////

        private sealed partial class ip
        {
            /// <summary>
            /// Carries the owning instance and the completion event, in the same way as the other
            /// workers.
            /// </summary>
            public AeKqzz grh;
            public AsyncAutoResetEvent are;

            public ip()
            {
            }
        }
///////////////////////////////////////////////////////////////////////////////
    }
}
#pragma warning restore SYSLIB0014, SYSLIB0011
