/*
 * Two button handlers for a Blazor component share the IsBusy flag, the message field and the
 * raldaDex UI thread. OnCompleteBtb compares its tag with entries of raldaDex.g to pick one of two
 * data sets. It removes the items whose Key is in the selected key collection through the matching
 * data manager, reloads the bound collection and then calls GetPropertySubjectDetails. OnDialogBtn
 * writes a value into parameters and either cancels the pending token source or stores inputValue,
 * releases the dialog semaphore and hides the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace PririTia.alleLix
{
    public partial class SearchAnalytics : ComponentBase
    {
        /// <summary>
        /// Calls made while IsBusy is set are ignored. The finally block clears IsBusy and
        /// rerenders even when a branch returns early or an exception is caught.
        /// </summary>
        private async Task OnCompleteBtb(object tag)
        {
            if (IsBusy)
                return;
            message = description;
            IsBusy = true;
            // The component rerenders before the work starts so the busy state and message show
            // first, and the short delay gives that render a chance to run.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            if (!raldaDex.DesignMode)
                await raldaDex.UIThread;
            try
            {
                try
                {
                    using (new ActivityScope(connector.Name))
                    {
                        // Any tag other than these two entries only goes through the busy cycle.
                        if (tag.Equals(raldaDex.g[5045]))
                        {
                            // delete handling
                            if (itemKey == null)
                                return;
                            // An empty selection returns early, and the finally block still resets
                            // IsBusy.
                            var removeKeys = itemKey.ToList();
                            if (removeKeys.Count == 0)
                                return;
                            var items = dataManager.GetDataList();
                            var all = new List<Item>();
                            // A null list is treated as empty, so nothing is removed.
                            if (items != null)
                                all = items.ToList();
                            var toRemove = new List<Item>();
                            // List.Contains makes this scan items times keys; for example, 3
                            // selected keys over 100 items means up to 300 comparisons.
                            foreach (var it in all)
                            {
                                if (removeKeys.Contains(it.Key))
                                    toRemove.Add(it);
                            }
                            if (toRemove.Count > 0)
                            {
                                await dataManager.RemoveItemAsync(toRemove);
                                // reload data into grid to reflect deletions
                                var newItems = await GetDictionaryItemsAsync();
                                if (newItems != null)
                                {
                                    // The collection is cleared and refilled, so the same object
                                    // stays bound; if the reload returns null, the old contents
                                    // remain.
                                    tagInternal.Clear();
                                    foreach (var it in newItems)
                                        tagInternal.Add(it);
                                }
                            }
                            // This refresh runs even when no item matched a selected key.
                            await GetPropertySubjectDetails();
                        }
                        else if (tag.Equals(raldaDex.g[5046]))
                        {
                            // delete handling
                            if (key == null)
                                return;
                            // This mirrors the dictionary branch, using key, dataManagerDataFrame
                            // and tagDataFrame.
                            var removeKeys = key.ToList();
                            if (removeKeys.Count == 0)
                                return;
                            var items = dataManagerDataFrame.GetDataList();
                            var all = new List<Item>();
                            if (items != null)
                                all = items.ToList();
                            var toRemove = new List<Item>();
                            foreach (var it in all)
                            {
                                if (removeKeys.Contains(it.Key))
                                    toRemove.Add(it);
                            }
                            if (toRemove.Count > 0)
                            {
                                await dataManagerDataFrame.RemoveItemAsync(toRemove);
                                var newItems = await GetDataFrameItemsAsync();
                                if (newItems != null)
                                {
                                    tagDataFrame.Clear();
                                    foreach (var it in newItems)
                                        tagDataFrame.Add(it);
                                }
                            }
                            await GetPropertySubjectDetails();
                        }
                    }
                }
                catch (Exception err)
                {
                    // The exception text replaces message only when message is not null; message
                    // was set from description on entry.
                    if (message != null)
                        message = $"!Exception {err?.Message}";
                }
            }
            finally
            {
                // Outside design mode the handler resumes on the UI thread before it changes
                // IsBusy and rerenders.
                if (!raldaDex.DesignMode)
                    await raldaDex.UIThread;
                IsBusy = false;
                StateHasChanged();
            }
        }

        private async Task OnDialogBtn(object tag)
        {
            message = description;
            // The cancel tag is handled before the IsBusy check, so it can cancel an operation
            // that is still running.
            if (tag.Equals(raldaDex.g[4868]))
            {
                // The key is updated in place when present, so repeated clicks do not throw on a
                // duplicate key.
                if (parameters.ContainsKey(raldaDex.g[47]))
                    parameters[raldaDex.g[47]] = raldaDex.g[48];
                else
                    parameters.Add(raldaDex.g[47], raldaDex.g[48]);
                if (cancellationTokenSource != null && !cancellationTokenSource.IsCancellationRequested)
                    cancellationTokenSource.Cancel();
            }
            if (IsBusy)
                return;
            // Only a non-empty inputValue confirms; with empty input the dialog stays open.
            if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(inputValue))
            {
                if (parameters.ContainsKey(raldaDex.g[580]))
                    parameters[raldaDex.g[580]] = inputValue;
                else
                    parameters.Add(raldaDex.g[580], inputValue);
                // The release happens only when CurrentCount is 0, so repeated confirms do not add
                // further releases.
                if (dialogSemaphore != null && dialogSemaphore.CurrentCount == 0)
                    dialogSemaphore.Release();
                showDialog = false;
            }
            if (!raldaDex.DesignMode)
                await raldaDex.UIThread;
            IsBusy = false;
            StateHasChanged();
        }
    }
}
