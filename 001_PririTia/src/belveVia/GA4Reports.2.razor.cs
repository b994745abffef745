/*
 * Handles removal, cancel and resume actions for the report's field and filter grids, picking the
 * branch by comparing the tag with entries of aeCore.Strings. RemoveSelected runs under the IsBusy
 * flag and renders before and after the work. It moves onto aeCore.UiContext, removes the selected
 * rows from a grid, reloads the matching collection, and refreshes the report and state.
 * RemoveSelectedCancel checks for cancellation before its busy check, so a running operation can
 * be stopped, but it handles resume only when the component is idle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using PririTia;

namespace PririTia.belveVia
{
    public partial class GA4Reports
    {
        /// <summary>
        /// Removes the selected rows from the field or filter grid, or queues the removal action.
        /// </summary>
        private async Task RemoveSelected(object tag)
        {
            // A second call while a removal is running returns at once, so the grids are never
            // edited by two overlapping calls.
            if (IsBusy)
            {
                return;
            }

            StatusText = description;
            IsBusy = true;

            // Renders the busy flag and status text, then yields for 50 ms before the removal
            // starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            if (!aeCore.IsOnUiThread)
            {
                await aeCore.UiContext;
            }

            object? ex = null;
            // bnu becomes 1 only when the chosen grid has no selected ids; it leads only to an
            // early return after cleanup.
            int bnu = 0;

            try
            {
                try
                {
                    // The scope is disposed when the inner try ends, and its Key is passed to
                    // RefreshReportAsync in both grid branches.
                    using var _gsc = new BusyScope(ReportContext.Key);

                    // A tag that matches none of the three strings leaves everything unchanged
                    // apart from the busy cycle.
                    if (tag.Equals(aeCore.Strings[5045]))
                    {
                        if (SelectedFieldIds is null || SelectedFieldIds.ToList().Count == 0) { bnu = 1; }
                        else
                        {
                            // Rows come from the grid's own data list, and a null list counts as
                            // empty; e.g. rows A, B, C with selected ids {B, D} give lstItems =
                            // [B], and D is ignored.
                            var mem = FieldGrid.GetDataList();
                            List<DataItem> rowItems = new List<DataItem>();
                            if (mem is not null)
                            {
                                rowItems = mem.ToList();
                            }
                            List<DataItem> lstItems = new List<DataItem>();

                            foreach (var item in rowItems)
                            {
                                if (SelectedFieldIds.ToList().Contains(item.Id))
                                {
                                    lstItems.Add(item);
                                }

                            }

                            // Fields is cleared and refilled in place, so the same collection
                            // instance is kept; a null result from LoadFieldsAsync leaves the old
                            // contents.
                            if (lstItems.Count > 0)
                            {
                                await FieldGrid.RemoveItemAsync(lstItems);
                                var fields = await LoadFieldsAsync();
                                if (fields is not null)
                                {
                                    Fields.Clear();
                                    foreach (var field in fields)
                                    {
                                        Fields.Add(field);
                                    }
                                }
                            }

                            // Runs for any non-empty selection, even when no row matched.
                            await RefreshReportAsync(_gsc.Key);
                            await RefreshStateAsync();
                        }
                    }
                    else if (tag.Equals(aeCore.Strings[5046]))
                    {
                        // Same steps as the field branch, applied to FilterGrid, SelectedFilterIds
                        // and Filters.
                        if (SelectedFilterIds is null || SelectedFilterIds.ToList().Count == 0) { bnu = 1; }
                        else
                        {
                            var mem = FilterGrid.GetDataList();
                            List<DataItem> rowItems = new List<DataItem>();
                            if (mem is not null)
                            {
                                rowItems = mem.ToList();
                            }
                            List<DataItem> lstItems = new List<DataItem>();

                            foreach (var item in rowItems)
                            {
                                if (SelectedFilterIds.ToList().Contains(item.Id))
                                {
                                    lstItems.Add(item);
                                }
                            }

                            if (lstItems.Count > 0)
                            {
                                await FilterGrid.RemoveItemAsync(lstItems);
                                var filters = await LoadFiltersAsync();
                                if (filters is not null)
                                {
                                    Filters.Clear();
                                    foreach (var filter in filters)
                                    {
                                        Filters.Add(filter);
                                    }
                                }
                            }

                            await RefreshReportAsync(_gsc.Key);
                            await RefreshStateAsync();
                        }
                    }
                    else if (tag.Equals(aeCore.Strings[6086]))
                    {
                        // Only records pending action 8; nothing is removed here.
                        this.PendingActions = new int[] { 8 };
                    }
                }
                catch (Exception nwex)
                {
                    // Errors from the branches are shown in StatusText, prefixed with "!Exception
                    // ", and are not rethrown; the status is left alone when StatusText is null.
                    if (StatusText is not null)
                    {
                        StatusText = "!Exception " + nwex.Message;
                    }
                }
            }
            catch (Exception outerEx)
            {
                // The exception is held so that IsBusy is cleared and a render happens before it
                // is rethrown.
                ex = outerEx;
            }

            if (!aeCore.IsOnUiThread)
            {
                await aeCore.UiContext;
            }

            IsBusy = false;
            StateHasChanged();

            if (ex is not null)
            {
                var __nwpfex = ex as Exception;
                if (__nwpfex is not null)
                {
                    // Rethrowing through ExceptionDispatchInfo keeps the original stack trace.
                    ExceptionDispatchInfo.Capture(__nwpfex).Throw();
                }
                else
                {
                    throw (Exception)ex;
                }
            }

            if (bnu == 1)
            {
                return;
            }

            ex = null;
        }

        private async Task RemoveSelectedCancel(object tag)
        {
            StatusText = description;

            // Writes Strings[48] under key Strings[47] in Settings and cancels CancellationSource
            // unless cancellation was already requested.
            if (tag.Equals(aeCore.Strings[4868]))
            {
                if (Settings.ContainsKey(aeCore.Strings[47])) { Settings[aeCore.Strings[47]] = aeCore.Strings[48]; }
                else { Settings.Add(aeCore.Strings[47], aeCore.Strings[48]); }

                if (CancellationSource is not null && CancellationSource.IsCancellationRequested == false) { CancellationSource.Cancel(); }
            }

            // Any other tag is ignored while an operation is busy.
            if (IsBusy)
            {
                return;
            }

            // Resume needs a non-empty ResumeOption: it is stored in Settings, PauseSemaphore is
            // released only when its count is 0 so a waiter can go on, and IsPaused is cleared.
            if (tag.Equals(aeCore.Strings[4869]))
            {
                if (!string.IsNullOrEmpty(ResumeOption))
                {
                    if (Settings.ContainsKey(aeCore.Strings[580])) { Settings[aeCore.Strings[580]] = ResumeOption; }
                    else { Settings.Add(aeCore.Strings[580], ResumeOption); }

                    if (PauseSemaphore is not null && PauseSemaphore.CurrentCount == 0)
                    {
                        PauseSemaphore.Release();
                    }
                    IsPaused = false;
                }
            }

            if (!aeCore.IsOnUiThread)
            {
                await aeCore.UiContext;
            }

            // Re-renders so the new status and pause state show.
            IsBusy = false;
            StateHasChanged();
        }
    }
}
