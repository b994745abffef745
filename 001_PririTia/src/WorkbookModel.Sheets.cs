/*
 * Reads and updates an Excel workbook's sheet state over COM interop. It rebuilds the lists of
 * sheet names and non-visible sheets, resolves cell links around the current cell, switches the
 * visibility of sheets whose names start with "ᴁ", saves a copy and closes the workbook. Ae3xdN
 * first calls ReadSheetListsAsync, because its cross-sheet check reads SheetNames.
 * ToggleAddInSheets decides its direction from HiddenSheetNames, so it relies on those lists being
 * current.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;

namespace PririTia;

internal partial class WorkbookModel
{
    /// <summary>
    /// Returns null on success, or when cancelled before it starts. On any interop failure it
    /// returns an "!Error" message and writes the same text into WorkbookFileName. Cancellation is
    /// checked only at entry.
    /// </summary>
    public async Task<string> ReadSheetListsAsync(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested)
            return null;

        string error = null;

        // Each interop step waits until raldaDex.Ae8xbQZ is set before it touches the workbook.
        if (!raldaDex.Ae8xbQZ)
            await raldaDex.Ae6k6q7zK;

        // The lists are cleared before the loop. If the loop fails midway, they hold only the
        // sheets read before the failure.
        AeKkvz = null;
        Ae3x2yWb = null;
        SheetNames.Clear();
        HiddenSheetNames.Clear();

        if (!raldaDex.Ae8xbQZ)
            await raldaDex.Ae6k6q7zK;

        try
        {
            foreach (Microsoft.Office.Interop.Excel._Worksheet item in ExcelWorkbook.Worksheets)
            {
                if (item != null)
                {
                    string sheetName = item.Name;
                    if (!string.IsNullOrEmpty(sheetName))
                    {
                        // A name that is already present is skipped, so each name appears once.
                        if (!SheetNames.Contains(sheetName))
                        {
                            SheetNames.Add(sheetName);
                        }

                        // Any state other than xlSheetVisible counts, so both hidden and very
                        // hidden sheets are recorded. These sheets also stay in SheetNames.
                        if (item.Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && !HiddenSheetNames.Contains(sheetName))
                        {
                            HiddenSheetNames.Add(sheetName);
                        }
                    }
                }
            }
        }
        catch
        {
            WorkbookFileName = "!Error " + raldaDex.g[1352];
            error = "!Error " + raldaDex.g[1352];
        }

        return error;
    }

    /// <summary>
    /// Returns without doing anything when there is no named current sheet or reading the cell
    /// throws. Link handling runs only when ownerPane.AejjGV is true.
    /// </summary>
    public async Task Ae3xdN(CancellationTokenSource cts)
    {
        if (!raldaDex.Ae8xbQZ)
            await raldaDex.Ae6k6q7zK;

        try
        {
            if (CurrentSheet == null || string.IsNullOrEmpty(CurrentSheet.Name))
                return;

            if (CurrentCell == null)
            {
                // Falls back to cell A1 when no cell is set.
                CurrentCell = (Microsoft.Office.Interop.Excel.Range) CurrentSheet.Cells[1, 1];
            }

            // Builds a key of the form sheet name, "!", the column number passed through
            // raldaDex.Ae6jwK2w, then the row. For row 5 the key ends in "5".
            CurrentCellKey = CurrentSheet.Name + "!" + raldaDex.Ae6jwK2w(CurrentCell.Column) + CurrentCell.Row;
        }
        catch
        {
            return;
        }

        // The sheet lists are rebuilt before link handling, because the cross-sheet check and the
        // sheet loop both read SheetNames.
        await ReadSheetListsAsync(cts);

        if (ownerPane.AejjGV)
        {
            Dictionary<string, string> downstreamLinks = new Dictionary<string, string>();
            Dictionary<string, string> upstreamLinks = new Dictionary<string, string>();

            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;

            // links maps a source address to a target address in "sheet!cell" form. An entry that
            // maps to itself has no upstream link.
            var links = Ae4wgZ(CurrentSheet);
            var refersToOtherSheets = false;

            foreach (var key in links.Keys)
            {
                var target = links[key];

                if (key != target)
                {
                    // The sheet part is the text before the first "!" of the target.
                    var targetSheet = target.Substring(0, target.IndexOf(char.ToString('!')));

                    // Only targets naming a sheet in SheetNames trigger the wider scan. The first
                    // such target ends the search.
                    if (targetSheet != CurrentSheet.Name && SheetNames.Contains(targetSheet))
                    {
                        refersToOtherSheets = true;
                        break;
                    }
                }
            }

            // If there are references to other sheets. Check backward links.
            if (refersToOtherSheets)
            {
                // Links from every other sheet are merged in, and keys already present keep their
                // earlier target.
                foreach (var sheetName in SheetNames)
                {
                    if (sheetName != CurrentSheet.Name)
                    {
                        Microsoft.Office.Interop.Excel._Worksheet sheet = null;

                        try
                        {
                            // A sheet that cannot be fetched is skipped.
                            sheet = (Microsoft.Office.Interop.Excel._Worksheet) ExcelWorkbook.Worksheets[sheetName];
                        }
                        catch
                        {
                            sheet = null;
                        }

                        if (sheet != null)
                        {
                            var sheetLinks = Ae4wgZ(sheet);

                            foreach (var sheetKey in sheetLinks.Keys)
                            {
                                if (!links.ContainsKey(sheetKey))
                                {
                                    links.Add(sheetKey, sheetLinks[sheetKey]);
                                }
                            }
                        }
                    }
                }
            }


            foreach (var source in links.Keys)
            {
                var upstream = links[source];

                // Skip if no upstream link found
                if (source == upstream) continue;

                // Downstream pair/cousin if upstream address matches both sheet name and cell address
                if (links.TryGetValue(upstream, out var upstreamTarget) && upstream == upstreamTarget)
                {
                    downstreamLinks.TryAdd(source, upstream);
                }
                // Otherwise upstream marriage/brother
                else
                {
                    // TryAdd keeps only the first source per upstream address, so later sources
                    // that point at the same target are dropped.
                    upstreamLinks.TryAdd(upstream, source);
                }
            }

            if (downstreamLinks.Count > 0)
            {
                foreach (var key in downstreamLinks.Keys)
                {
                    // Pairs are processed one at a time, passing the target first and then the
                    // source.
                    await Ae6jGYG(downstreamLinks[key], key, cts);
                }

                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
            }

            if (upstreamLinks.Count > 0)
            {
                // Query addresses are updated before the queries are copied to new ranges.
                await UpdateQueryAddressesAsync(upstreamLinks, cts);

                await CopyQueriesToNewRangesAsync(upstreamLinks, cts);

                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                ownerPane.Ae8qx5jJ(ownerPane.CurrentMacroName);
            }

            if (downstreamLinks.Count + upstreamLinks.Count > 0)
            {
                // Runs once when either dictionary found any link.
                await Ae5j0zG3q(false, cts);
            }

            downstreamLinks = null;
            upstreamLinks = null;
        }
    }

    /// <summary>
    /// If either of the two named add-in sheets is listed as hidden, every "ᴁ" sheet is made
    /// visible. Otherwise every visible "ᴁ" sheet is hidden. HiddenSheetNames is kept in step with
    /// each change.
    /// </summary>
    public async Task ToggleAddInSheets(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested)
            return;

        bool showSheets = false;
        foreach (var hiddenName in HiddenSheetNames)
        {
            if (hiddenName == "ᴁ PririTia Queries" || hiddenName == "ᴁ PririTia Macros")
            {
                showSheets = true;
                break;
            }
        }

        if (!raldaDex.Ae8xbQZ)
            await raldaDex.Ae6k6q7zK;

        foreach (object item in ExcelWorkbook.Worksheets)
        {
            if (item != null)
            {
                var sheet = (Microsoft.Office.Interop.Excel._Worksheet) item;
                string sheetName = sheet.Name;
                if (sheetName.StartsWith("ᴁ"))
                {
                    if (showSheets)
                    {
                        if (sheet.Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            sheet.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                            HiddenSheetNames.Remove(sheetName);
                        }
                    }
                    else if (sheet.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                    {
                        // The macros sheet becomes very hidden, which Excel's own unhide command
                        // does not offer. Other "ᴁ" sheets become normally hidden.
                        if (sheetName == "ᴁ PririTia Macros")
                        {
                            sheet.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden;
                            if (!HiddenSheetNames.Contains(sheetName))
                            {
                                HiddenSheetNames.Add(sheetName);
                            }
                        }
                        else
                        {
                            sheet.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
                            if (!HiddenSheetNames.Contains(sheetName))
                            {
                                HiddenSheetNames.Add(sheetName);
                            }
                        }
                    }
                }
            }
        }
    }

    public async Task<string> SaveCopyAsync(string filePath, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested)
            return null;

        string error = null;

        if (!raldaDex.Ae8xbQZ)
            await raldaDex.Ae6k6q7zK;

        Microsoft.Office.Interop.Excel.Application application = null;
        try
        {
            application = (Microsoft.Office.Interop.Excel.Application) ExcelDnaUtil.Application;
            // Alerts are switched off so SaveCopyAs raises no prompts. They are switched back on
            // after a successful save and also in the catch block.
            application.DisplayAlerts = false;
            ExcelWorkbook.SaveCopyAs(filePath);
            application.DisplayAlerts = true;

            // ChangedSheetNames is cleared only after the copy is saved.
            ChangedSheetNames.Clear();
        }
        catch (Exception ex)
        {
            if (application != null)
                application.DisplayAlerts = true;

            // The message joins an "!Exception" prefix, the raldaDex.g[1338] text,
            // raldaDex.MessageSeparator and the exception message.
            error = "!Exception " + raldaDex.g[1338] + raldaDex.MessageSeparator + ex?.Message;
        }

        return error;
    }

    public async Task CloseWorkbookAsync()
    {
        if (!raldaDex.Ae8xbQZ)
            await raldaDex.Ae6k6q7zK;

        try
        {
            // Passing false closes the workbook without saving changes. Any exception from closing
            // is swallowed.
            if (ExcelWorkbook != null)
                ExcelWorkbook.Close(false);
        }
        catch
        {
        }
    }
}
