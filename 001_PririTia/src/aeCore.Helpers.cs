/*
 * Handles the aeCore add-in's workbook context, selected-cell tracking, workbook rescans, ribbon
 * invalidation and clipboard clearing. SetAddinContextAsync stores the active WorkbookPane in
 * AekK1x8j, and UpdateSelectedCellAsync and RescanWorkbook both read that field.
 * UpdateSelectedCellAsync records the selected sheet, cell and key, moves a stored query whose
 * note names a different cell onto the current key, and keeps Aej8kw2w in step with whether the
 * current key has a stored query. RescanWorkbook runs Aex0zJ8g and then that selection update
 * under one cancellation scope. Most Excel, ribbon and clipboard steps first await Ae6k6q7zK
 * unless Ae8xbQZ is set.
 */
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class aeCore : ExcelRibbon, IExcelAddIn, INotifyPropertyChanged
    {
        #region ────────────────  private helpers   ───────────────────────────────
        // Switch the active workbook context; hide the task pane when it is cleared
        private async Task SetAddinContextAsync(WorkbookPane addin)
        {
            if (addin == null)
            {
                if (AekK1x8j != null)
                {
                    if (!Ae8xbQZ)
                        await Ae6k6q7zK;
                    if (AekK1x8j.TaskPane is not null)
                        ((ICustomTaskPane)AekK1x8j.TaskPane).Visible = false;
                }
                // The field is cleared before Ae3gJx runs, so Ae3gJx sees no context.
                AekK1x8j = null;
                await Ae3gJx();
                return;
            }

            // Same WorkbookPath means the same workbook context, so nothing is rebuilt and the ribbon is
            // not refreshed again.
            if (AekK1x8j != null && AekK1x8j.WorkbookPath == addin.WorkbookPath)
                return;
            // The new pane is stored before Ae3gJx and AeJ9y9 run, so both see the new context.
            AekK1x8j = addin;
            await Ae3gJx();
            // The current workbook's task pane is made the first time and shown (AeJ9y9 sets AeJzgg).
            await addin.AeJ9y9(true);
            // Only a pane that AeJ9y9 marked through AeJzgg is switched to Macro mode, passed to
            // Aeb7qQ(true) and followed by Aebz3v.
            if (addin.AeJzgg)
            {
                addin.Ae0jj1gb = WorkbookPane.RunMode.Macro;
                await addin.Aeb7qQ(true);
                await Aebz3v();
            }
        }

        #region ────────────────  cell-change handlers   ───────────────────────────────

        // Track the selected cell and re-key a note that was moved to another cell
        private async Task UpdateSelectedCellAsync(_Worksheet _sht, Microsoft.Office.Interop.Excel.Range _cellTarget, CancellationTokenSource cts)
        {
            // With a null sheet or cell nothing is recorded and Aej8kw2w keeps its value.
            if (_sht is null || _cellTarget is null) return;
            // Collects whether Aej8kw2w changed, so Aebz0b runs at most once, in the finally
            // block, after the await.
            bool refreshRibbon = false;
            try
            {
                var sheetName = _sht.Name;
                // Comments and markdown
                if (!sheetName.StartsWith("ᴁ", StringComparison.Ordinal))
                {
                    // Capture current sheet/cell before any await
                    AekK1x8j.Ae7jb3gq.CurrentSheet = _sht;
                    // Sheet, cell and key are stored together so CurrentCellKey always matches the cell
                    // held, e.g. "Sheet1!" + column letters + 5.
                    AekK1x8j.Ae7jb3gq.CurrentCell = _cellTarget;
                    AekK1x8j.Ae7jb3gq.CurrentCellKey = AekK1x8j.Ae7jb3gq.CurrentSheet.Name + "!" + Ae6jwK2w(AekK1x8j.Ae7jb3gq.CurrentCell.Column) + AekK1x8j.Ae7jb3gq.CurrentCell.Row;
                    // Notes are re-keyed only when AejjGV is set; selection tracking still runs
                    // when it is not.
                    if (AekK1x8j.AejjGV)
                    {
                        try
                        {
                            var _comment = _cellTarget.Comment;
                            if (_comment != null)
                            {
                                string _text = _comment?.Text() ?? string.Empty;
                                // A note is handled only if its text starts with Ae6jgY9j followed
                                // by a cell key; when that key already equals this cell's key,
                                // nothing is moved.
                                if (_text.StartsWith(Ae6jgY9j))
                                {
                                    string newCellKey = sheetName + "!" + Ae6jwK2w(_cellTarget.Column) + _cellTarget.Row;
                                    if (_text != Ae6jgY9j + newCellKey)
                                    {
                                        // Replace with a null new value removes every occurrence
                                        // of the prefix, leaving the old key, e.g. "Sheet1!" +
                                        // letters + "2".
                                        var noteCell = _text.Replace(Ae6jgY9j, null);
                                        // The query moves only if the old key has one and the new
                                        // key has none, so an existing query at the destination is
                                        // never overwritten.
                                        if (AekK1x8j.Ae7jb3gq.StoredQueries.ContainsKey(noteCell) && !AekK1x8j.Ae7jb3gq.StoredQueries.ContainsKey(newCellKey))
                                        {
                                            var aeG = AekK1x8j.Ae7jb3gq.Ae4j1zvv(noteCell);
                                            aeG.Name = newCellKey;
                                            if (aeG.Report.Count > 0)
                                            {
                                                var newDependencies = new List<string>();
                                                foreach (var dep in aeG.Report)
                                                {
                                                    // Entries containing Ae1qW9yV are checked first and
                                                    // rebuilt with the sheet part of the new key; for
                                                    // "Sheet2!D7", the result is Ae1qW9yV + "Sheet2". An
                                                    // entry containing both markers takes this branch.
                                                    if (dep.Contains(Ae1qW9yV)) // Column reference
                                                    {
                                                        newDependencies.Add(Ae1qW9yV + newCellKey.Substring(0, newCellKey.IndexOf('!')));
                                                    }
                                                    else if (dep.Contains(Ae5qV5qv)) // Row/Column reference
                                                    {
                                                        // Uses the text after '!', e.g. Ae5qV5qv + "D7" for
                                                        // "Sheet2!D7".
                                                        newDependencies.Add(Ae5qV5qv + newCellKey.Substring(newCellKey.IndexOf('!') + 1));
                                                    }
                                                    else
                                                    {
                                                        newDependencies.Add(dep);
                                                    }
                                                }
                                                aeG.Report = newDependencies;
                                            }
                                            // The save is gated on Ae5vj1jK.AekzwG, not on cts,
                                            // and the save itself receives cts.
                                            if (!Ae5vj1jK.AekzwG.IsCancellationRequested)
                                                await AekK1x8j.Ae7jb3gq.SaveQueryAsync(newCellKey, aeG, cts);
                                        }
                                    }
                                }
                                // Runs for every cell that has a comment, whether or not a query
                                // was moved.
                                await AekK1x8j.Ae7jb3gq.Ae5j0zG3q(false, cts);
                            }
                        }
                        catch { }
                    }
                    // refreshRibbon is set only when Aej8kw2w changes state, so moving between two
                    // cells that both have queries causes no ribbon refresh.
                    if (AekK1x8j.Ae7jb3gq.StoredQueries.ContainsKey(AekK1x8j.Ae7jb3gq.CurrentCellKey))
                    {
                        if (!Aej8kw2w)
                        {
                            Aej8kw2w = true;
                            refreshRibbon = true;
                        }
                    }
                    else if (Aej8kw2w)
                    {
                        Aej8kw2w = false;
                        refreshRibbon = true;
                    }
                }
                else
                {
                    // Sheets whose name starts with the marker character skip tracking entirely
                    // and only clear the flag.
                    if (Aej8kw2w)
                    {
                        Aej8kw2w = false;
                        refreshRibbon = true;
                    }
                }
            }
            catch (Exception _err)
            {
                var _ = _err?.Message;
            }
            finally
            {
                // The await and the ribbon refresh also run after a caught exception, so a flag
                // change made before the error still reaches the ribbon.
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;
                if (refreshRibbon)
                    Aebz0b();
            }
        }
        #endregion

        // Rescan the workbook, then refresh the selected cell
        private async void RescanWorkbook(_Workbook wb)
        {
            // Paired with AeXvkW(3) in the finally block, so the call is undone even when the scan
            // throws.
            Ae9xj4xg(3);
            bool completed = false;
            try
            {
                // A single token from this scope is shared by the scan and the selection update.
                using (var ts = new CancelScope(Ae4xKkQ))
                {
                    await Aex0zJ8g(wb, false, ts.AebQxk);
                    // The selection is refreshed only if a workbook context still exists after the
                    // scan.
                    if (AekK1x8j != null)
                    {
                        AeJ3y3jJ("...workbook activate");
                        if (!Ae8xbQZ)
                            await Ae6k6q7zK;
                        var excelApp = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
                        await UpdateSelectedCellAsync((_Worksheet)excelApp.ActiveSheet, excelApp.ActiveCell, ts.AebQxk);
                    }
                }
                completed = true;
            }
            catch (Exception _err)
            {
                var _ = _err?.Message;
            }
            finally
            {
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;
                AeXvkW(3);
                // Ae1j1jky runs only when both the scan and the selection update finished without
                // an exception.
                if (completed)
                    Ae1j1jky(false, false);
            }
        }
        #endregion

        #region ────────────────  ribbon UI invalidation  ─────────────────────────────
        /// <summary>
        /// Invalidates the whole ribbon; the two methods below invalidate only named controls and
        /// ignore errors raised by the invalidation.
        /// </summary>
        private async Task RefreshRibbonAsync()
        {
            if (!Ae8xbQZ)
                await Ae6k6q7zK;
            // IsRibbonLoaded gates every use of _ribbonUi; before it is set, invalidation is skipped.
            if (IsRibbonLoaded)
                InvalidateRibbon(_ribbonUi);
        }

        private async Task InvalidatePasteControlsAsync()
        {
            if (!Ae8xbQZ)
                await Ae6k6q7zK;
            if (IsRibbonLoaded)
            {
                try
                {
                    _ribbonUi.InvalidateControl("aeCoreEditQueryPaste");
                    _ribbonUi.InvalidateControl("aeCoreEditQueryPaste1");
                }
                catch { }
            }
        }

        private async Task InvalidateLicenseControlsAsync()
        {
            if (!Ae8xbQZ)
                await Ae6k6q7zK;
            if (IsRibbonLoaded)
            {
                try
                {
                    _ribbonUi.InvalidateControl("aeAddinRegister");
                    _ribbonUi.InvalidateControl("aeAddinLicenseGroup");
                }
                catch { }
            }
        }
        #endregion

        #region ────────────────  clipboard  ─────────────────────────────────────────
        private static async Task ClearClipboardAsync(CancellationTokenSource cts)
        {
            // A cancelled token returns before any await; cts is dereferenced directly and so must
            // not be null.
            if (cts.IsCancellationRequested)
                return;
            if (!Ae8xbQZ)
                await Ae6k6q7zK;
            System.Windows.Forms.Clipboard.Clear();
        }
        #endregion
    }
}
