/*
 * Handles the report page's list buttons: adding and removing metric entries, removing dimension
 * entries, and the dialog's close and execute actions. AeY9l and AeD share the same guard pattern.
 * They return at once if IsBusy is set, set the status and busy flag, let the page re-render, and
 * run their work inside a CancelScope tied to HostWindow.AebQxk. Exceptions are turned into a
 * status message, and a finally block clears IsBusy again. After each change to a list control,
 * the matching backing collection is cleared and refilled from a reload call. XwEmptyHandler does
 * not take the busy flag. It records the dialog outcome in LoginResult and signals
 * ActionCancellation or ReferenceNameGate.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace PririTia.talnoTra
{
    public partial class Reports : ComponentBase
    {
        #region async task

        public async Task AeY9l(object tag)
        {
            // A second click while work is running is ignored rather than queued.
            if (IsBusy) return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // The short pause gives the renderer a chance to show the busy state before the work
            // starts.
            await Task.Delay(50);
            // When raldaDex.Ae8xbQZ is false, the method waits on raldaDex.Ae6k6q7zK before doing
            // anything. This wait is repeated inside the scope and again in finally.
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            try
            {
                #region get data
                try
                {
                    // The scope is disposed when the block ends, including on an early return or
                    // an exception.
                    using (new CancelScope(HostWindow.AebQxk))
                    {
                        if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                        #region metrics
                        // The tag picks the action by comparing it with fixed table entries. A
                        // null tag throws here and is reported through the catch below.
                        if (tag.Equals(raldaDex.g[5056]))
                        {
                            // add add
                            foreach (var items in Ae9k9kx9w)
                            {
                                // Only the first item whose DisplayName matches Ae2v3yY is used.
                                // Both breaks leave the loop after that one item, whether or not
                                // the reload returned data.
                                if (items.DisplayName == Ae2v3yY)
                                {
                                    // The entry text is the item's name, a space, and a suffix
                                    // chosen by Ae3k8xZ. For example, name "x" gives "x " followed
                                    // by either g[1463] or g[5057].
                                    StringBuilder sb = new StringBuilder(items.name);
                                    sb.Append(' ');
                                    if (Ae3k8xZ == raldaDex.g[906])
                                    {
                                        sb.Append(raldaDex.g[1463]);
                                    }
                                    else
                                    {
                                        sb.Append(raldaDex.g[5057]);
                                    }
                                    await Ae0qyxq.AddItemsAsync(new[] { sb.ToString() });
                                    // The list is reloaded through AeY8wg. A null result leaves
                                    // AeJzXY as it was.
                                    var metrics = await AeY8wg();
                                    if (metrics != null)
                                    {
                                        AeJzXY.Clear();
                                        foreach (var item in metrics)
                                        {
                                            AeJzXY.Add(item);
                                        }
                                        break;
                                    }
                                    break;
                                }
                            }

                        }
                        else if (tag.Equals(raldaDex.g[5058]))
                        {
                            AeJzXY.Clear();
                        }
                        else if (tag.Equals(raldaDex.g[5059]))
                        {
                            // remove
                            if (AeYgj != null)
                            {
                                // ToList copies the selection, so RemoveItemAsync gets its own
                                // list rather than the live selection.
                                List<string> review = AeYgj.ToList();
                                await Ae0qyxq.RemoveItemAsync(review);
                                var metrics = await AeY8wg();
                                if (metrics != null)
                                {
                                    AeJzXY.Clear();
                                    foreach (var item in metrics)
                                    {
                                        AeJzXY.Add(item);
                                    }
                                }
                            }
                            else return;

                        }
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    // The message is only written when StatusText is non-null. Otherwise the
                    // exception is swallowed silently.
                    if(StatusText!=null) StatusText = "!Exception " + ex?.Message;
                }

                #endregion
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                // StateHasChanged is called directly here, while the busy render at the start was
                // posted through InvokeAsync.
                StateHasChanged();
            }
        }

        public async Task AeD(object tag)
        {
            if (IsBusy) return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                #region get data
                try
                {
                    using (new CancelScope(HostWindow.AebQxk))
                    {
                        if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                        #region dimensions
                        // The two branches have the same shape but work on different pairs. One
                        // uses selection Ae4jJv, control Ae0yXq and collection AeGzJ. The other
                        // uses selection Ae8kx4y, control AeQZw4q and collection AeQx3q1y.
                        if (tag.Equals(raldaDex.g[5045]))
                        {
                            // A null or empty selection returns early, and finally still resets
                            // the busy state.
                            if (Ae4jJv == null) return;
                            var newie = Ae4jJv.ToList();
                            if (newie.Count == 0) return;
                            var items = Ae0yXq.GetDataList();

                            // A null data list is treated as empty, so no items match.
                            var review = new List<Item>();
                            if (items != null)
                            {
                                review = items.ToList();
                            }
                            var clrn = new List<Item>();

                            // This keeps the data items whose Key is selected. For example, keys
                            // A, B and C with selection {A, C} gives clrn = [A, C].
                            foreach (var countsingly in review)
                            {
                                if (newie.Contains(countsingly.Key))
                                    clrn.Add(countsingly);
                            }
                            // remove 
                            if (clrn.Count > 0)
                            {
                                await Ae0yXq.RemoveItemAsync(clrn);
                                var dimensions = await AeQVZ8v();
                                if (dimensions != null)
                                {
                                    AeGzJ.Clear();
                                    foreach (var item in dimensions)
                                    {
                                        AeGzJ.Add(item);
                                    }
                                }
                            }

                            // AeQVZ8v is awaited here whether or not anything was removed, and its
                            // result is discarded.
                            await AeQVZ8v();
                        }
                        else if (tag.Equals(raldaDex.g[5046]))
                        {
                            if (Ae8kx4y == null) return;
                            var newie = Ae8kx4y.ToList();
                            if (newie.Count == 0) return;
                            var items = AeQZw4q.GetDataList();

                            var review = new List<Item>();
                            if (items != null)
                            {
                                review = items.ToList();
                            }
                            var clrn = new List<Item>();
                            foreach (var countsingly in review)
                            {
                                if (newie.Contains(countsingly.Key))
                                    clrn.Add(countsingly);
                            }
                            // remove 
                            if (clrn.Count > 0)
                            {
                                await AeQZw4q.RemoveItemAsync(clrn);
                                // This branch refills AeQx3q1y from Aejjj. It then awaits AeQVZ8v
                                // and discards that result as well.
                                var dimensions = await Aejjj();
                                if (dimensions != null)
                                {
                                    AeQx3q1y.Clear();
                                    foreach (var item in dimensions)
                                    {
                                        AeQx3q1y.Add(item);
                                    }
                                }
                            }

                            await AeQVZ8v();
                        }
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    if (StatusText != null) StatusText = "!Exception " + ex?.Message;
                }

                #endregion
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        #endregion


        #region async dialog

        /// <summary>
        /// The handler runs without checking or setting IsBusy. This lets the close action get
        /// through while a button task is still running.
        /// </summary>
        private async Task XwEmptyHandler(object tag)
        {
            StatusText = description;

            // Close writes g[48] under key g[47] in LoginResult, overwriting any earlier value. It
            // then requests cancellation once, skipping the call if cancellation was already
            // requested.
            if (tag.Equals(raldaDex.g[4868]))
            {
                // Close dialog
                if (LoginResult.ContainsKey(raldaDex.g[47]))
                {
                    LoginResult[raldaDex.g[47]] = raldaDex.g[48];
                }
                else
                {
                    LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                }
                if(ActionCancellation!=null && !ActionCancellation.IsCancellationRequested) ActionCancellation.Cancel();

            }
            else if (!IsBusy)
            {
                // Execute needs a non-empty Ae1kz9z. That value is stored under key g[580],
                // replacing any previous entry.
                if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(Ae1kz9z))
                {
                    // Execute dialog
                    if (LoginResult.ContainsKey(raldaDex.g[580]))
                    {
                        LoginResult[raldaDex.g[580]] = Ae1kz9z;
                    }
                    else
                    {
                        LoginResult.Add(raldaDex.g[580], Ae1kz9z);
                    }
                    // The gate is released only while its count is zero, so repeated executes here
                    // never raise it above one.
                    if (ReferenceNameGate!=null && ReferenceNameGate.CurrentCount == 0) ReferenceNameGate.Release();
                }
                else
                {
                    // Any other tag, or an empty Ae1kz9z, only waits on raldaDex.Ae6k6q7zK when
                    // raldaDex.Ae8xbQZ is false.
                    if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                }

            }
        }
        #endregion
    }
}
