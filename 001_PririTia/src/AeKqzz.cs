using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using static PririTia.aeCore;

namespace PririTia
{
    internal partial class AeKqzz
    {
        /// <summary>
        /// Records one query's parameters as a column on the hidden "ᴁ PririTia Queries" sheet,
        /// keyed by "sheet!topleftcell"; an existing column with that key is overwritten rather
        /// than duplicated.
        /// </summary>
        internal async Task AeqZ7j9j(string queryKey, AevqgB aeq, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return; }
            if (Ae6q5yxk == null)
            {
                Ae6q5yxk = new AexY6bW();
                Ae6q5yxk.addColumn(Ae6v2qqv, "ᴁParameters");
            }
            string sheetName = string.Empty; // Excel worksheet name
            string topLeftCell = string.Empty; // Excel cell top left on sheet like $E$4
            foreach (string cmd in aeq.AeJb7yk)
            {
                if (!string.IsNullOrEmpty(cmd))
                {
                    if (cmd.StartsWith("set worksheet="))
                    {
                        sheetName = cmd.Substring(cmd.IndexOf('=') + 1).Replace(g[168], string.Empty);
                    }
                    else if (cmd.StartsWith("set topleftcell="))
                    {
                        topLeftCell = cmd.Substring(cmd.IndexOf('=') + 1).Replace(g[169], string.Empty).ToUpper();
                    }
                }
            }
            // The key is always rebuilt from the query's own worksheet and top-left cell settings,
            // so a stale key passed in by the caller cannot create a second column for the same
            // output location.
            if (queryKey != sheetName + "!" + topLeftCell)
            {
                queryKey = sheetName + "!" + topLeftCell;
            }
            // Get current data in ᴁ PririTia Queries
            List<string> headers = Ae6q5yxk.AekZBg[0];
            // Every known header gets a slot, even when empty, so this row lines up index for
            // index with the header column when it is written back.
            List<string> row = new List<string>(); // New datarow contents
            foreach (string header in headers)
            {
                row.Add(string.Empty);
            }
            string functionName = string.Empty; // Function name
            foreach (string line in aeq.Function)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    if (line.StartsWith("FUNCTION "))
                    {
                        string text = line.Substring(line.IndexOf(' ') + 1);
                        for (int i = 0; i < headers.Count; i++)
                        {
                            if (headers[i] == g[1220])
                            {
                                row[i] = text;
                                break;
                            }
                        }
                    }
                    else if (line.StartsWith(g[151]))
                    {
                        string text = line.Substring(line.IndexOf(' ') + 1);
                        // The search starts at 1, so the header in slot 0 is never matched here.
                        for (int i = 1; i < headers.Count; i++)
                        {
                            if (headers[i] == g[162])
                            {
                                functionName = text;
                                row[i] = text;
                                break;
                            }
                        }
                    }
                }
            }
            // The order of these calls sets the order in which new headers are appended, and so
            // the row order on the queries sheet for headers seen for the first time.
            Ae8qZ3j4q(aeq.Function, "aeConnector" + functionName + g[180], ref headers, ref row);
            Ae8qZ3j4q(aeq.Aebzqk, g[1202], ref headers, ref row);
            Ae8qZ3j4q(aeq.Aevjzk, g[1203], ref headers, ref row);
            Ae8qZ3j4q(aeq.Filter, g[1204], ref headers, ref row);
            Ae8qZ3j4q(aeq.Sort, g[1205], ref headers, ref row);
            Ae8qZ3j4q(aeq.Top, g[1206], ref headers, ref row);
            Ae8qZ3j4q(aeq.AeJ9wGZ, g[1207], ref headers, ref row);
            // Which header prefix the settings commands get depends on whether the first settings
            // command contains g[530]; this reads element 0 directly, so an empty settings list
            // throws here.
            if (aeq.AeJb7yk[0].Contains(g[530]))
            { Ae8qZ3j4q(aeq.AeJb7yk, g[1211], ref headers, ref row); }
            else
            { Ae8qZ3j4q(aeq.AeJb7yk, g[1208], ref headers, ref row); }
            // Update ᴁ PririTia Queries Tables
            if (Ae6q5yxk.AekZBg.ContainsKey(0))
            { Ae6q5yxk.Ae5x4k0bk(0, headers); }
            else
            { Ae6q5yxk.addColumn(headers, "ᴁParameters"); }
            bool found = false;
            // The search starts at 1 because column 0 is the header column, not a query.
            for (int column = 1; column < Ae6q5yxk.Ae5jBY2g.Count; column++)
            {
                if (Ae6q5yxk.Ae5jBY2g[column] == queryKey)
                {
                    Ae6q5yxk.Ae5x4k0bk(column, row);
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                Ae6q5yxk.addColumn(row, queryKey);
            }
            // Copy this abstract structure to column form
            Ae6q5yxk.AeyGx();
            //   Prepend column header as row header
            List<List<string>> sheetRows = new List<List<string>>();
            // Each table column becomes one sheet row, with its key placed first. For example, key
            // "Sheet1!$E$4" with values [a, b] becomes the row [Sheet1!$E$4, a, b].
            for (int column = 0; column < Ae6q5yxk.Ae5jBY2g.Count; column++)
            {
                List<string> values = new List<string>();
                values.Add(Ae6q5yxk.Ae5jBY2g[column]);
                values.AddRange(Ae6q5yxk.AekZBg[column]);
                sheetRows.Add(values);
            }
            await AeQ4vj0k("ᴁ PririTia Queries", sheetRows, cts);
            await Ae0w7zz(cts);
        }
        /// <summary>
        /// Looks up the column for the given query key and passes it to AeQQb on the queries sheet.
        /// When the key is not found, column stays -1 and is still passed on. This always returns
        /// null.
        /// </summary>
        internal async Task<string> AeyGg(string queryKey, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            // Refreshes the in-memory table from the workbook before searching, so the column
            // index matches what is currently stored.
            await Ae0w7zz(cts);

            if (Ae6q5yxk == null) { return null; }
            int column = -1;
            for (int i = 1; i < Ae6q5yxk.Ae5jBY2g.Count; i++)
            {
                if (Ae6q5yxk.Ae5jBY2g[i] == queryKey)
                {
                    column = i;
                    break;
                }
            }
            await AeQQb("ᴁ PririTia Queries", column, cts);
            await Ae0w7zz(cts);
            return null;
        }
        /// <summary>
        /// Keys and values in renames must have the form "sheet!range". An entry without '!' makes
        /// Substring throw; that entry is then skipped by the catch, and the remaining renames are
        /// still applied.
        /// </summary>
        internal async Task AeqYg(Dictionary<string, string> renames, CancellationTokenSource cts)
        {
            // This function replaces existing Excel object (sheet, range) names with update ones.
            if (cts.IsCancellationRequested) { return; }

            await Ae0w7zz(cts);

            if (Ae6q5yxk == null) { return; }
            List<string> headers = Ae6q5yxk.AekZBg[0];
            List<int> reactiveColumns = new List<int>();
            List<int> macroColumns = new List<int>();
            // Headers ending in g[1221] or g[1222] mark rows that hold only a sheet name or only a
            // range, so those rows also match a partial rename.
            for (int i = 0; i < headers.Count; i++)
            {
                string header = headers[i];
                if (!string.IsNullOrEmpty(header))
                {
                    if (header.EndsWith(g[1221]))
                    {
                        reactiveColumns.Add(i);
                    }
                    else if (header.EndsWith(g[1222]))
                    {
                        macroColumns.Add(i);
                    }
                }
            }
            int columnCount = Ae6q5yxk.Ae5jBY2g.Count;
            bool update = false;
            for (int column = 1; column < columnCount; column++)
            {
                string columnKey = Ae6q5yxk.Ae5jBY2g[column];
                int rowCount = Ae6q5yxk.AekZBg[column].Count;
                foreach (string oldName in renames.Keys)
                {
                    try
                    {
                        string newName = renames[oldName];
                        string newSheet = newName.Substring(0, newName.IndexOf(char.ToString('!')));
                        string newRange = newName.Substring(newName.IndexOf(char.ToString('!')) + 1);
                        string oldSheet = oldName.Substring(0, oldName.IndexOf(char.ToString('!')));
                        string oldRange = oldName.Substring(oldName.IndexOf(char.ToString('!')) + 1);
                        for (int row = 0; row < rowCount; row++)
                        {
                            // Both the local copy of the key and the stored column key are
                            // rewritten. It also sets update, so a save follows.
                            if (columnKey == oldName)
                            {
                                columnKey = newName;
                                Ae6q5yxk.Ae5jBY2g[column] = newName;
                                update = true;
                            }
                            string cell = Ae6q5yxk.AekZBg[column][row];
                            if (cell != null)
                            {
                                // Quote characters are stripped before comparing, so a stored
                                // reference in quotes still matches the unquoted old name; the
                                // replacement is written without quotes.
                                if (cell.Replace(g[168], string.Empty).Replace(g[169], string.Empty) == oldName)
                                {
                                    Ae6q5yxk.AekZBg[column][row] = newName;
                                    update = true;
                                }
                                else if (reactiveColumns.Contains(row) && cell == oldSheet)
                                {
                                    Ae6q5yxk.AekZBg[column][row] = newSheet;
                                    update = true;
                                }
                                else if (macroColumns.Contains(row) && cell == oldRange)
                                {
                                    Ae6q5yxk.AekZBg[column][row] = newRange;
                                    update = true;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        var _ = e.Message;
                    }
                }
            }
            // The sheet is rewritten only when something matched, which avoids a workbook write on
            // every rename event.
            if (update)
            {
                // Copy this abstract structure to column form
                //   Prepend column header as row header
                List<List<string>> sheetRows = new List<List<string>>();
                for (int column = 0; column < Ae6q5yxk.Ae5jBY2g.Count; column++)
                {
                    List<string> values = new List<string>();
                    values.Add(Ae6q5yxk.Ae5jBY2g[column]);
                    values.AddRange(Ae6q5yxk.AekZBg[column]);
                    sheetRows.Add(values);
                }
                await AeQ4vj0k("ᴁ PririTia Queries", sheetRows, cts);
                await Ae0w7zz(cts);
            }
        }
        /// <summary>
        /// Turns commands that start with g[173] and contain "name=value" into header/value pairs.
        /// The header is the prefix plus the text from index 4 up to '='. For example, with prefix
        /// "P_", the command "set Foo=1" gives header "P_Foo" and value "1". The two ref lists must
        /// stay the same length.
        /// </summary>
        private void Ae8qZ3j4q(List<string> commands, string prefix, ref List<string> headers, ref List<string> values)
        {
            foreach (string command in commands)
            {
                // The Substring(4, ...) below assumes '=' appears at or after index 4; an earlier
                // '=' gives a negative length and throws.
                if (!string.IsNullOrEmpty(command) && command.StartsWith(g[173]) && command.Contains(char.ToString('=')))
                {
                    string header = prefix + command.Substring(4, command.IndexOf('=') - 4);
                    string value = command.Substring(command.IndexOf('=') + 1) ?? string.Empty;
                    // A value that begins with g[168] gets a second g[168] added in front, so
                    // Excel keeps it as literal text when it is written to a cell.
                    if (value.StartsWith(g[168]))
                    {
                        value = g[168] + value;
                    }
                    int index = -1;
                    for (int i = 0; i < headers.Count; i++)
                    {
                        // Only an empty slot under a matching header is reused, so a repeated
                        // setting adds a further header rather than overwriting the first value.
                        if (headers[i] == header && string.IsNullOrEmpty(values[i]))
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index > -1)
                    {
                        values[index] = value;
                    }
                    else
                    {
                        headers.Add(header);
                        values.Add(value);
                    }
                }
            }
        }

        #region Workbook interactive

        /// <summary>
        /// List of worksheets in this Excel Workbook reserved for PririTia
        /// </summary>
        internal List<string> Ae2xQ3k0g { get; set; } = new List<string>();

        /// <summary>
        /// List of worksheets in this Excel Workbook deemed reactive
        /// </summary>
        internal List<string> Ae6jVZx { get; set; } = new List<string>();

        /// <summary>
        /// List of worksheets in this Excel Workbook not allowing direct changes to be saved
        /// </summary>
        internal List<string> Aej6yzX { get; set; } = new List<string>();

        /// <summary>
        /// Known Excel objects and their area information
        /// </summary>
        internal Dictionary<string, Dictionary<string, string>> Ae3qj4xq { get; set; } = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Index of worksheets by sheet number, worksheet name
        /// </summary>
        Dictionary<int, string> Ae4wx1x = new Dictionary<int, string>();

        /// <summary>
        /// List of names of PririTia worksheets created by PririTia that do not have source data in the current state of this Workbook.
        /// </summary>
        internal List<string> Ae2qy3xQ = new List<string>();

        /// <summary>
        /// List of sheets in this Excel Workbook that contain reactive ranges (key)
        /// </summary>
        internal Dictionary<string, List<List<string>>> Aej1q8qV = new Dictionary<string, List<List<string>>>();

        /// <summary>
        /// List of sheets in this Excel Workbook that are hidden.
        /// </summary>
        internal List<string> Ae5q4yx7x = new List<string>();

        /// <summary>
        /// List of PririTia commands in this Excel Workbook indexed by the topmost top left cell of it's reactive range.
        /// </summary>
        internal Dictionary<string, AevqgB> Aeq6g5j7z = new Dictionary<string, AevqgB>();

        /// <summary>
        /// Used in Excel Interop functions
        /// </summary>
        private object Ae4vxw6b = Type.Missing;
        #endregion // Workbook interactive

        #region Constructors

        /// <summary>
        /// Use upon opening a new PririTia Excel Workbook
        /// </summary>
        /// <param name="ae">PririTia Excel Object.</param>
        /// <param name="wb">Excel Workbook</param>
        internal AeKqzz(Aek6wZv ae, Microsoft.Office.Interop.Excel._Workbook wb)
        {
            AeKK7qZ = ae;
            Ae8vQWb = Ae3x5y5j0k.Excel;
            Ae9k9zYJ = null;
            Aevwkg = wb.FullName; // Excel's full path to file
            AeVqw1v = wb.Name;
            Ae1jW0gg = wb;
        }

        /// <summary>
        /// Does nothing when the flag already has this value. Otherwise it stores the flag, runs
        /// the matching enable or disable path, and then calls the two Ae1v5qyK methods afterwards.
        /// </summary>
        internal async Task Ae6jbKV(bool value, CancellationTokenSource cts)
        {
            if (value == AeKK7qZ.Ae9j2xz1q)
            { return; }
            AeKK7qZ.Ae9j2xz1q = value;
            if (value)
            { await AejzGb(false, cts); }
            else
            { await Aeqggq(cts); }
            AeKK7qZ.Ae1v5qyK.Aeq3zJG();
            AeKK7qZ.Ae1v5qyK.AeB9gV();
        }

        /// <summary>
        /// Use when querying an PririTia Excel Workbook based on incoming parameters
        /// </summary>
        /// <param name="ae">PririTia Excel Object.</param>
        /// <param name="linkType">Type of PririTia link.</param>
        /// <param name="sheetName">Name of the Excel Worksheet.</param>
        /// <param name="filePath">Workbook file path name.</param>
        internal AeKqzz(Aek6wZv ae, Ae3x5y5j0k linkType, string sheetName, string filePath)
        {
            AeKK7qZ = ae;
            Ae8vQWb = linkType;
            Ae9k9zYJ = sheetName;
            Aevwkg = filePath; // Expects full path to file
            AeVqw1v = null;
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Open this workbook
        /// </summary>
        /// <param name="isOpening">Is PririTia opening this file</param>
        /// <returns>Is error or empty string</returns>
        internal async Task<string> Aek3v1wZ(bool isOpening, CancellationTokenSource cts)
        {
            // Returns null on cancellation, null or empty on success, or an error message. All
            // Excel object access happens in the queued macro, which runs on Excel's main thread
            // as Interop requires.
            if (cts.IsCancellationRequested) { return null; }
            string err = null;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                // An already open workbook with the same full path is reused before any attempt to
                // open the file, so the same workbook is not opened twice.
                if (Ae1jW0gg == null)
                {
                    try
                    {
                        Microsoft.Office.Interop.Excel.Application excelApp = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
                        foreach (Microsoft.Office.Interop.Excel.Workbook wb in excelApp.Workbooks)
                        {
                            if (wb.FullName.Equals(Aevwkg, StringComparison.OrdinalIgnoreCase))
                            {
                                Ae1jW0gg = wb;
                                AeVqw1v = Ae1jW0gg.Name;
                                break;
                            }
                        }
                        // If this AeKqzz isn't open in excel and the file exists...
                        if (Ae1jW0gg == null && File.Exists(Aevwkg))
                        {
                            // After Open, the open workbooks are searched again by full path
                            // instead of using the return value. AeQ1gxK is set only in this
                            // branch, marking that this code opened the file itself.
                            excelApp.Workbooks.Open(Aevwkg, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b, Ae4vxw6b);
                            foreach (Microsoft.Office.Interop.Excel.Workbook wb in excelApp.Workbooks)
                            { // Cross validate via FullName in case a diferent workbook is already open with the same name
                                if (wb.FullName.Equals(Aevwkg, StringComparison.OrdinalIgnoreCase))
                                {
                                    Ae1jW0gg = wb;
                                    AeVqw1v = Ae1jW0gg.Name;
                                    AeQ1gxK = true;
                                    break;
                                }
                            }
                        }
                    }
                    catch { }
                }
                if (Ae1jW0gg == null)
                {
                    // When the workbook cannot be found, the message is built from the path before
                    // the link's path and names are cleared, and the link type is reset to None.
                    err = g[1295] + Aevwkg;
                    Ae8vQWb = Ae3x5y5j0k.None;
                    Ae9k9zYJ = null;
                    Aevwkg = null;
                    AeVqw1v = null;
                }
                are.Set();
            });
            // Waits until the queued macro has run. Cancelling the token ends the wait without
            // stopping the macro.
            await are.WaitAsync(cts.Token);
            if (string.IsNullOrEmpty(err))
            {
                aeCore.Ae1v5qyK.Ae4jy5qj(g[1296]);
                string result = await Ae1jzXy(cts);
                err = result;
                // The non-short-circuit & evaluates both operands; with bools the result is the
                // same as &&.
                if (string.IsNullOrEmpty(err) & isOpening)
                {
                    // On opening, the in-memory tables are loaded only from the reserved sheets
                    // that exist.
                    if (Ae2xQ3k0g.Contains("ᴁ PririTia Queries"))
                    {
                        aeCore.Ae1v5qyK.Ae4jy5qj(g[1297]);
                        await Ae0w7zz(cts);
                    }
                    if (Ae2xQ3k0g.Contains("ᴁ PririTia Macros"))
                    {
                        aeCore.Ae1v5qyK.Ae4jy5qj(g[1298]);
                        await Ae5byY(cts);
                    }
                }
            }
            return err;
        }

        internal async Task Ae4kz8w(CancellationTokenSource cts)
        {
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                try
                {
                    // Closes without saving changes; errors from an already closed workbook are
                    // ignored.
                    if (Ae1jW0gg != null) { Ae1jW0gg.Close(false); }
                }
                catch { }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
        }

        /// <summary>
        /// Activates the sheet, and then the cell, named in "sheet!cell". A null address
        /// reactivates the last sheet activated here. This returns true even when no sheet matched.
        /// </summary>
        internal async Task<bool> AebJy(string address, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return false; }
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                if (address != null)
                {
                    // An address without '!' makes addressParts[1] throw, which the catch below
                    // turns into clearing the remembered sheet.
                    string[] addressParts = address.Split('!');
                    foreach (object sheetObject in Ae1jW0gg.Worksheets)
                    {
                        if (sheetObject != null)
                        {
                            Microsoft.Office.Interop.Excel.Worksheet sheet = sheetObject as Microsoft.Office.Interop.Excel.Worksheet;
                            if (sheet.Name == addressParts[0])
                            {
                                try
                                {
                                    AeQG4qB = sheet;
                                    sheet.Activate();
                                    if (Ae2xw3w5x(addressParts[1]))
                                    {
                                        sheet.get_Range(addressParts[1]).Activate();
                                    }
                                }
                                catch
                                {
                                    AeQG4qB = null;
                                }
                            }
                        }
                    }
                }
                else if (AeQG4qB != null)
                {
                    AeQG4qB.Activate();
                }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            return true;
        }

        /// <summary>
        /// Validates that worksheet exists and is known
        /// </summary>
        /// <param name="sheetName">Worksheet name</param>
        /// <returns>Is error or null</returns>

        internal async Task<string> AejX3jk(string sheetName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            // Sheets already marked as reserved are assumed to exist, so no Excel call is made for
            // them.
            if (Ae2xQ3k0g.Contains(sheetName)) { return null; }
            string err = null;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                try
                {
                    // The new sheet is added after the current last sheet, and the name is
                    // assigned to it afterwards. If that name is already taken, the assignment
                    // throws and the error is returned.
                    Microsoft.Office.Interop.Excel.Worksheet newSheet = (Microsoft.Office.Interop.Excel.Worksheet)Ae1jW0gg.Worksheets.Add(Ae4vxw6b, Ae1jW0gg.Worksheets[Ae1jW0gg.Worksheets.Count]);
                    newSheet.Name = sheetName;
                    Ae2xQ3k0g.Add(sheetName); // Mark this sheet as PririTia (don't reprocess)
                    if (sheetName == "ᴁ PririTia Queries")
                    {
                        // The queries sheet is only hidden, while the macros sheet below is very
                        // hidden, which the normal Excel user interface cannot unhide. Both are
                        // listed as sheets whose direct changes are not saved.
                        newSheet.Visible = XlSheetVisibility.xlSheetHidden;
                        if (!Aej6yzX.Contains(sheetName)) { Aej6yzX.Add(sheetName); }
                    }
                    else if (sheetName == "ᴁ PririTia Macros")
                    {
                        newSheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
                        if (!Aej6yzX.Contains(sheetName)) { Aej6yzX.Add(sheetName); }
                    }
                    if (!Ae6jVZx.Contains(sheetName)) { Ae6jVZx.Add(sheetName); }
                }
                catch (Exception e)
                {
                    err = ("!Exception " + g[1274] + Aekbg1g + e.Message);
                }

                are.Set();
            });
            await are.WaitAsync(cts.Token);
            return err;
        }

        /// <summary>
        /// Saves the values of a range and ensures the macros sheet exists
        /// </summary>
        /// <param name="rangeName">Range name</param>
        /// <param name="values">Values in range</param>
        /// <returns>Is error or null</returns>
        internal async Task<string> Ae3qJk2x(string rangeName, List<List<string>> values, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }

            // First, save off any incoming array values...
            if (Aej1q8qV.ContainsKey(rangeName))
            {
                // The values are stored by reference, so later changes the caller makes to the
                // same list also show up here.
                Aej1q8qV[rangeName] = values;
            }
            else
            {
                Aej1q8qV.Add(rangeName, values);
            }


            // Setup array of range name and values
            List<string> macroValues = new List<string>();
            macroValues.Add(rangeName);
            foreach (List<string> valueRow in values)
            {
                foreach (string value in valueRow)
                {
                    macroValues.Add(value);
                }
            }

            // Now, restore the "ᴁ PririTia Macros" sheet if it is missing
            await AejX3jk("ᴁ PririTia Macros", cts);

            string err = null;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            // The queued macro only signals, so the caller resumes only after Excel has processed
            // the queue up to this point; macroValues is built but not written.
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            return err;
        }

        /// <summary>
        /// Copies PririTia command row data into a worksheet
        /// </summary>
        /// <param name="command">Command flag.</param>
        /// <param name="sheetName">Name of Excel worksheet.</param>
        /// <param name="outputRange">Location of output range.</param>
        /// <param name="clearWorkbookSheet">Clear all data on this workbook and this worksheet only first.</param>
        /// <param name="clearSheet">Clear any data in this worksheet if it exists.</param>
        /// <param name="table">aeTable from data loaded by PririTia link upon initiation.</param>
        /// <returns>Error or null if no error.</returns>
        internal async Task<string> Ae6q5kjk(bool command, string sheetName, string outputRange, bool clearWorkbookSheet, bool clearSheet, aeTable table, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            string err = null;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            // The delegate is async void, so are.Set() is what tells the caller that the awaited
            // write has finished.
            ExcelAsyncUtil.QueueAsMacro(async () =>
            {
                try
                {
                    // Uses the sheet's existing capitalisation when a sheet matches without regard
                    // to case, so the tracked names match what Excel reports.
                    string actualSheetName = sheetName; // Will use case used on sheet vs case used in parameter
                    foreach (object sheetObject in Ae1jW0gg.Worksheets)
                    {
                        if (sheetObject != null && ((Microsoft.Office.Interop.Excel.Worksheet)sheetObject).Name.Equals(sheetName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            actualSheetName = ((Microsoft.Office.Interop.Excel.Worksheet)sheetObject).Name;
                            break;
                        }
                    }
                    err = await AeyWQ(command, actualSheetName, outputRange, clearWorkbookSheet, clearSheet, table, cts);
                    if (!Ae6jVZx.Contains(actualSheetName)) { Ae6jVZx.Add(actualSheetName); }
                }
                catch (Exception e)
                {
                    err = "!Exception " + g[530] + Aekbg1g + e.Message;
                }
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            return err;
        }

        /// <summary>
        /// Ensures worksheet exists and is known to PririTia
        /// </summary>
        /// <param name="sheetName">Worksheet name</param>
        /// <param name="visible">Visible (if true, overrides other settings to make sheet visible)</param>
        /// <param name="veryHidden">Very Hidden</param>
        /// <returns>Result of the check</returns>
        internal async Task<bool> Aeqgv0b(string sheetName, bool visible, bool veryHidden, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return false; }
            bool exists = false;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                exists = Ae1rBkG(sheetName, visible, veryHidden);
                are.Set();
            });
            await are.WaitAsync(cts.Token);
            return exists;
        }

        /// <summary>
        /// Ensures range exists and is known to PririTia
        /// </summary>
        /// <param name="rangeName">Range name</param>
        internal async Task<string> AeWWW(string rangeName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            // Uses the "yyyy-MM-dd" format as the default for the overload that takes a date
            // format.
            return await AeWWW(rangeName, "yyyy-MM-dd", cts);
        }
        #endregion // Methods
    }
}
