/*
 * Runs workbook operations on Excel's main thread: reading the cell a defined name refers to,
 * building aeTable results from a worksheet, hiding and showing sheets whose names start with ᴁ,
 * saving a copy, exporting to PDF, and deleting and moving sheets. Each method returns early if
 * cts is already cancelled. The Excel work is queued with ExcelAsyncUtil.QueueAsMacro, and the
 * method awaits an AsyncAutoResetEvent that the queued delegate sets after its try/catch, so the
 * wait ends even when an Excel call throws. Shared state is the workbook in Ae1jW0gg and two name
 * lists: Aej6yzX records sheets these methods hid, and Ae6jVZx records sheets passed to AeKX1y,
 * which makes AeXz5gw save a copy before exporting.
 */
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ExcelDna.Integration;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using System.Linq;
using System.Net.Http;
using System.Linq.Expressions;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Threading;
using WinForms = System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32.TaskScheduler;
using Task = System.Threading.Tasks.Task;
using SystemTask = Microsoft.Win32.TaskScheduler.Task;
using System.Management;
using System.Drawing.Drawing2D;
using System.Text.Unicode;
using System.Runtime.CompilerServices;


namespace PririTia
{
    #region
    partial class AeKqzz
    {
        #region
        /// <summary>
        /// Returns the text of the cell a defined name points to, or the name's stored text when
        /// that text has no '!' or its sheet part cannot be resolved. Returns null for an empty
        /// name, a cancelled token, a non-string lookup result or an empty cell. DateTime cells are
        /// formatted with dateFormat.
        /// </summary>
        internal async Task<string> AeWWW(string name, string dateFormat, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            if (string.IsNullOrEmpty(name)) { return null; }
            string value = null;
            object reference = aeCore.AeJXyG(AeKK7qZ.AeJGJ2k, name);
            if (reference is string && reference != null)
            {
                value = reference as string;
                // Example: "='Data Sheet'!$b$2:$d$9" splits at the '!' into sheetPart "Data
                // Sheet", with the leading '=' and the apostrophes removed. It also gives
                // cellAddress "$B$2", because only the part before ':' is kept, so a range reads
                // its first cell.
                int separatorIndex = value.IndexOf(char.ToString('!'));
                if (separatorIndex >= 0)
                {
                    string sheetName = null, cellAddress = null;
                    try
                    {
                        string sheetPart = value.Substring(0, separatorIndex);
                        if (sheetPart == null) { sheetPart = string.Empty; }
                        if (sheetPart.StartsWith(char.ToString('='))) { sheetPart = sheetPart.Substring(1); }
                        if (sheetPart.Contains(char.ToString('\''))) { sheetPart = sheetPart.Replace(char.ToString('\''), string.Empty); }
                        cellAddress = value.Substring(separatorIndex + 1).ToUpper();
                        if (cellAddress.Contains(char.ToString(':'))) { cellAddress = cellAddress.Substring(0, cellAddress.IndexOf(char.ToString(':'))); }
                        sheetName = await AeQ3xb(sheetPart, cts); // worksheet name
                    }
                    catch { }
                    // Any exception in the parsing or in AeQ3xb leaves sheetName null, so the
                    // unparsed text is returned.
                    if (string.IsNullOrEmpty(sheetName)) { return value; }
                    // The delegate writes into the captured value variable, and the method returns
                    // that value once the event has been set.
                    AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
                    ExcelAsyncUtil.QueueAsMacro(delegate
                    {
                        try
                        {
                            Worksheet sheet = null;
                            try
                            {
                                // A sheet that is not in the workbook makes the indexer throw;
                                // this is caught, so value keeps the unparsed reference text.
                                sheet = (Worksheet)Ae1jW0gg.Worksheets[sheetName];
                            }
                            catch { sheet = null; }
                            if (sheet != null)
                            {
                                // The column and row that Ae0q3kXk gives for the address are used
                                // to index Cells with the row first.
                                aeCore.Ae0q3kXk(cellAddress, out int column, out int row);
                                dynamic cell = sheet.Cells[row, column];
                                // The cast to object makes this a plain reference test rather than
                                // a dynamic comparison; an empty cell yields null, not an empty
                                // string.
                                if ((object)cell.Value == null) { value = null; }
                                else if (cell.Value is DateTime) { value = cell.Value.ToString(dateFormat); }
                                else if (cell.Value is string) { value = cell.Value; }
                                else { value = cell.Value.ToString(); }
                            }
                        }
                        catch { }
                        are.Set();
                    });
                    await are.WaitAsync(cts.Token);
                }
                else { return value; }
            }
            return value;
        }
        #endregion

        #region
        /// <summary>
        /// Builds an aeTable by passing rangeText, optionText and both flags to AeqjW6w for the
        /// worksheet resolved from sheetReference, on Excel's thread. An unresolved sheet or any
        /// exception returns the empty table created at the start.
        /// </summary>
        internal async Task<aeTable> AeQXXj(string sheetReference, string rangeText, string optionText, bool firstFlag, bool secondFlag,
            CancellationTokenSource cts)
        {
            aeTable table = new aeTable(); if (cts.IsCancellationRequested) { return table; }
            string sheetName = await AeQ3xb(sheetReference, cts);  // worksheet name
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                if (!string.IsNullOrEmpty(sheetName))
                {
                    try
                    {
                        _Worksheet sheet = (_Worksheet)Ae1jW0gg.Worksheets[sheetName];
                        table = AeqjW6w(sheet, rangeText, optionText, firstFlag, secondFlag);
                    }
                    catch { }
                }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            return table;
        }
        #endregion

        #region
        /// <summary>
        /// Returns an aeTable for the resolved worksheet as filled by Aek9k8v. It stays empty on
        /// cancellation, on an unresolved name or on an exception.
        /// </summary>
        internal async Task<aeTable> AeqZ8jV(string sheetReference, CancellationTokenSource cts)
        {
            aeTable table = new aeTable(); if (cts.IsCancellationRequested) { return table; }
            string sheetName = await AeQ3xb(sheetReference, cts); // worksheet name
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                if (!string.IsNullOrEmpty(sheetName))
                {
                    try
                    {
                        // The discarded lookup is a presence check: indexing a sheet that is not
                        // in the workbook throws, and Aek9k8v is then skipped.
                        _ = (_Worksheet)Ae1jW0gg.Worksheets[sheetName];
                        Aek9k8v(table, sheetName);
                    }
                    catch { }
                }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            return table;
        }
        #endregion

        #region
        /// <summary>
        /// Exports the workbook to filePath as PDF and returns null or an error string. Visible ᴁ
        /// sheets are hidden first so they stay out of the export. If any sheet name was recorded
        /// by AeKX1y, a copy is saved through AeJzbB before the export.
        /// </summary>
        internal async Task<string> AeXz5gw(string filePath, bool includeDocProperties, bool usePrintAreas, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                try
                {
                foreach (_Worksheet sheet in Ae1jW0gg.Worksheets)
                {
                    if (sheet != null)
                    {
                        string sheetName = sheet.Name;
                        // Only visible sheets are hidden and recorded in Aej6yzX, which is how
                        // AegJw later decides what to show. The macros sheet becomes very hidden,
                        // which the Excel user interface cannot unhide; the others become plainly
                        // hidden.
                        if (sheetName.StartsWith("ᴁ")
                            && sheet.Visible == XlSheetVisibility.xlSheetVisible)
                        { if (sheetName == "ᴁ PririTia Macros") { sheet.Visible = XlSheetVisibility.xlSheetVeryHidden; if (!Aej6yzX.Contains(sheetName)) { Aej6yzX.Add(sheetName); } } else { sheet.Visible = XlSheetVisibility.xlSheetHidden; if (!Aej6yzX.Contains(sheetName)) { Aej6yzX.Add(sheetName); } } }
                    }
                }
                }
                catch { }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            string err = null;
            if (Ae6jVZx.Count > 0)  // there are sheets to be deleted
            {
                // AeJzbB clears Ae6jVZx on success, so later exports skip the copy until another
                // sheet is deleted.
                string copyError = await AeJzbB(filePath, cts); // save a copy of workbook
                err = copyError;
            }
            // The same event is reused: it reset itself when the first wait completed, so this
            // wait ends only when the export delegate sets it. An export error replaces any error
            // returned by the copy.
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                try  // export workbook as PDF   
                {
                    XlFixedFormatType formatType = XlFixedFormatType.xlTypePDF;
                    XlFixedFormatQuality quality = XlFixedFormatQuality.xlQualityStandard;
                    bool includeProperties = includeDocProperties;
                    // ExportAsFixedFormat takes IgnorePrintAreas, so usePrintAreas is inverted
                    // here; passing true honours the sheets' print areas.
                    bool ignorePrintAreas = !usePrintAreas;
                    object fromPage = Type.Missing;
                    object toPage = Type.Missing;
                    bool openAfterPublish = false; // After publishing, do not open the file.
                    Ae1jW0gg.ExportAsFixedFormat(formatType, filePath, quality, includeProperties, ignorePrintAreas, fromPage, toPage, openAfterPublish, Type.Missing);
                }
                catch (Exception ex) { err = "!Exception " + aeCore.g[1300] + aeCore.Aekbg1g + ex?.Message; }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            return err;
        }
        #endregion

        #region
        /// <summary>
        /// Saves a copy of the workbook to filePath without changing the open workbook's own path,
        /// then clears Ae6jVZx. Returns null on success or cancellation, otherwise an "!Exception "
        /// message.
        /// </summary>
        internal async Task<string> AeJzbB(string filePath, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            string err = null;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                try
                {
                    // DisplayAlerts is turned off so SaveCopyAs cannot stop on an overwrite
                    // prompt. If SaveCopyAs throws, Ae6jVZx is not cleared; DisplayAlerts is set
                    // back to true either way.
                    Application app = (Application)ExcelDnaUtil.Application; app.DisplayAlerts = false; try { Ae1jW0gg.SaveCopyAs(filePath); } finally { app.DisplayAlerts = true; } Ae6jVZx.Clear();
                }
                catch (Exception ex) { err = "!Exception " + aeCore.g[1301] + aeCore.Aekbg1g + ex?.Message; }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            return err;
        }
        #endregion

        #region
        /// <summary>
        /// Toggles the ᴁ sheets. If Aej6yzX lists the queries or macros sheet, every ᴁ sheet that
        /// is not visible is shown and removed from Aej6yzX. Otherwise the visible ones are hidden
        /// and recorded as in AeXz5gw. showSheets is decided from the list as it stood before the
        /// macro runs, and errors are swallowed.
        /// </summary>
        internal async Task AegJw(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return; }
            bool showSheets = false; foreach (string hiddenName in Aej6yzX) { if (hiddenName == "ᴁ PririTia Queries" || hiddenName == "ᴁ PririTia Macros") { showSheets = true; break; } }
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                try { foreach (_Worksheet sheet in Ae1jW0gg.Worksheets) { if (sheet != null) { string sheetName = sheet.Name; if (sheetName.StartsWith("ᴁ")) { if (showSheets) { if (sheet.Visible != XlSheetVisibility.xlSheetVisible) { sheet.Visible = XlSheetVisibility.xlSheetVisible; Aej6yzX.Remove(sheetName); } } else { if (sheet.Visible == XlSheetVisibility.xlSheetVisible) { if (sheetName == "ᴁ PririTia Macros") { sheet.Visible = XlSheetVisibility.xlSheetVeryHidden; if (!Aej6yzX.Contains(sheetName)) { Aej6yzX.Add(sheetName); } } else { sheet.Visible = XlSheetVisibility.xlSheetHidden; if (!Aej6yzX.Contains(sheetName)) { Aej6yzX.Add(sheetName); } } } } } } } } catch { }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
        }
        #endregion

        #region
        /// <summary>
        /// Deletes the named worksheet and records the name in Ae6jVZx, which makes the next
        /// AeXz5gw save a copy. The name is recorded even if deletion failed, because errors from
        /// Visible or Delete are caught and dropped; err is set only when the outer block fails.
        /// </summary>
        internal async Task<string> AeKX1y(string sheetName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            string err = null;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                try
                {
                    // With DisplayAlerts off, Excel does not ask the user to confirm the deletion.
                    // The finally block restores the setting even when Delete throws.
                    Application app = (Application)ExcelDnaUtil.Application; app.DisplayAlerts = false;
                    try
                    {
                        // The sheet is made visible before it is deleted; it may be one that
                        // AeXz5gw or AegJw hid.
                        Ae1jW0gg.Worksheets[sheetName].Visible = XlSheetVisibility.xlSheetVisible; Ae1jW0gg.Worksheets[sheetName].Delete();
                    }
                    catch (Exception deleteEx) { if (deleteEx != null) { _ = deleteEx.Message; } }
                    finally { app.DisplayAlerts = true; }
                }
                catch (Exception ex) { err = "!Exception " + aeCore.g[1303] + aeCore.Aekbg1g + ex?.Message; }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            await Ae1jzXy(cts);
            if (!Ae6jVZx.Contains(sheetName)) { Ae6jVZx.Add(sheetName); }
            return err;
        }
        #endregion

        #region
        /// <summary>
        /// Makes the named sheet visible and moves it in front of the sheet now at position, a
        /// 1-based index into Worksheets. With position 1 it becomes the first sheet. An index past
        /// the last sheet throws, and an "!Exception " message is returned.
        /// </summary>
        internal async Task<string> AeQQb(string sheetName, int position, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            string err = null;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                try
                {
                    _Worksheet sheet = Ae1jW0gg.Worksheets[sheetName];
                    sheet.Visible = XlSheetVisibility.xlSheetVisible;
                    _Worksheet target = Ae1jW0gg.Worksheets[position] as _Worksheet; sheet.Move(target);
                }
                catch (Exception ex) { err = "!Exception " + aeCore.g[1302] + aeCore.Aekbg1g + ex?.Message; }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            return err;
        }
        #endregion
    }
    #endregion
}
