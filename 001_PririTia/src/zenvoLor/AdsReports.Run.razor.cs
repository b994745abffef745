using System;
using System.Management;
using System.Net.Http.Json;
using System.Text.Json;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;

namespace PririTia.zenvoLor
{
    public partial class AdsReports : ComponentBase
    {
        /// <summary>
        /// Starts a report request and waits until it finishes, is cancelled or fails, then returns
        /// the collected results; the result dictionary is cleared first, so callers must not keep
        /// a reference from an earlier run.
        /// </summary>
        public async Task<Dictionary<string,string>>AeQ6k7k4x(CancellationTokenSource cts)
        {
            LoginResult.Clear();

            // An already cancelled source returns a new empty dictionary, leaving the timer
            // unstarted and the busy state unchanged.
            if (cts.IsCancellationRequested)
            {
                return new Dictionary<string, string>();
            }
            ActionCancellation = cts;

            await aeCore.AeQ6k7k4x(Ae4j3x7qQ, cts);

            Ae4wQ = aeCore.g[4861];

            AeXJw = false;
            AeK6zb9g = false;

            // The polling interval is given in seconds while the timer expects milliseconds, so a
            // value of 5 becomes 5000.
            this.Ae8vW1bJ.Interval = AeBXVg * 1000;
            // The handler is detached before it is attached, so repeated runs on the same timer
            // keep a single attachment.
            this.Ae8vW1bJ.Elapsed -= new System.Timers.ElapsedEventHandler(this.AeKzbw);
            this.Ae8vW1bJ.Elapsed += new System.Timers.ElapsedEventHandler(this.AeKzbw);
            this.Ae8vW1bJ.Start();

            if (string.IsNullOrEmpty(Ae4j8byW))
            {
                Ae4j8byW = aeCore.g[5626];
            }

            aeCore.OpenUrl(Ae4j8byW);

            try
            {
                // A semaphore that still has its slot free is replaced with one that starts at
                // zero, so the wait below blocks until something releases it instead of passing
                // straight through.
                if (ReferenceNameGate != null)
                {
                    if (ReferenceNameGate.CurrentCount == 1)
                    {
                        ReferenceNameGate = new SemaphoreSlim(0, 1);
                    }
                }

                IsBusy = true;
                await InvokeAsync(() => StateHasChanged());
                // The short delay gives the renderer a chance to show the busy state before the
                // long wait starts.
                await Task.Delay(50);

                if (!aeCore.Ae8xbQZ)
                {
                    await aeCore.Ae6k6q7zK;
                }

                if (ReferenceNameGate != null)
                {
                    // Cancelling the token throws here; the empty catch turns cancellation and any
                    // other failure into a normal return of whatever results were gathered.
                    await ReferenceNameGate.WaitAsync(cts.Token);
                }
            }
            catch
            {
            }

            // This check runs again after the try block, because the wait inside it may have been
            // skipped by an exception.
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }

            IsBusy = false;
            StateHasChanged();

            return LoginResult;
        }

        /// <summary>
        /// Handles picking a saved report definition: the chosen item's key is stored before the
        /// definition is loaded.
        /// </summary>
        async Task Ae1yv7nk3(Syncfusion.Blazor.DropDowns.SelectEventArgs<Item> args)
        {
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(() => StateHasChanged());
            await Task.Delay(50);

            try
            {
                var item = args?.ItemData;
                // A null argument or item throws here and is reported through the status message,
                // not rethrown.
                AeQz2bY = item.Key;

                using var h = new CancelScope(HostWindow.AebQxk);

                await this.AeG7q2g(h.AebQxk);
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                {
                    // Error text is written only when a status message is already set; the leading
                    // "!" marks it as an error.
                    StatusText = "!Exception " + ex?.Message;
                }
            }

            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }

            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>
        /// Removes the selected entries from one of two lists, chosen by the tag, then refreshes
        /// the dependent state.
        /// </summary>
        async Task AekrvwA3n(object tag)
        {
            // Ignored while another operation is running, so overlapping removals cannot
            // interleave.
            if (IsBusy) return;

            StatusText = description;
            IsBusy = true;
            await InvokeAsync(() => StateHasChanged());
            await Task.Delay(50);

            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }

            try
            {
                try
                {
                    using var h = new CancelScope(HostWindow.AebQxk);

                    if (tag.Equals(aeCore.g[5045]))
                    {
                        // These early returns still pass through the finally block, so the busy
                        // state is always cleared.
                        if (Ae4jJv == null) return;

                        var selectedValues = Ae4jJv.ToList();

                        if (selectedValues.Count == 0) return;

                        var items = Ae0yXq.GetDataList();        // Get the data that is currently in the list of items.
                        var itemList = new List<Item>();

                        if (items != null)
                        {
                            itemList = items.ToList();
                        }

                        var RemoveItems = new List<Item>();

                        foreach (var item in itemList)
                        {
                            if (selectedValues.Contains(item.Key))
                            {
                                RemoveItems.Add(item);
                            }
                        }

                        if (RemoveItems.Count > 0)
                        {
                            // Only entries whose keys are selected and still present are removed;
                            // if nothing matches, the list is left alone but the refresh steps
                            // below still run.
                            await this.Ae0yXq.RemoveItemAsync(RemoveItems);

                            var fl = await this.AeqxXJ();
                            if (fl != null)
                            {
                                AeGzJ.Clear();
                                foreach (var item in fl)
                                {
                                    AeGzJ.Add(item);
                                }
                            }
                        }

                        if (!aeCore.Ae8xbQZ)
                        {
                            await aeCore.Ae6k6q7zK;
                        }

                        await this.Ae1qqwY();
                        await this.AeqxXJ();
                    }

                    if (tag.Equals(aeCore.g[5046]))
                    {
                        if (Ae8kx4y == null) return;

                        var selectedValues = Ae8kx4y.ToList();

                        if (selectedValues.Count == 0) return;

                        var items = AeQZw4q.GetDataList();        // Get the data that is currently in the list of items.
                        var itemList = new List<Item>();

                        if (items != null)
                        {
                            itemList = items.ToList();
                        }

                        var RemoveItems = new List<Item>();

                        foreach (var item in itemList)
                        {
                            if (selectedValues.Contains(item.Key))
                            {
                                RemoveItems.Add(item);
                            }
                        }

                        if (RemoveItems.Count > 0)
                        {
                            await this.AeQZw4q.RemoveItemAsync(RemoveItems);

                            var fl = await this.GetReportItemsAsync();
                            if (fl != null)
                            {
                                AeQx3q1y.Clear();
                                foreach (var item in fl)
                                {
                                    AeQx3q1y.Add(item);
                                }
                            }
                        }

                        if (!aeCore.Ae8xbQZ)
                        {
                            await aeCore.Ae6k6q7zK;
                        }

                        await this.Ae1qqwY();
                        await this.AeqxXJ();
                    }

                }
                catch (Exception ex)
                {
                    if (StatusText != null)
                    {
                        StatusText = "!Exception " + ex?.Message;
                    }
                }
            }
            finally
            {
                if (!aeCore.Ae8xbQZ)
                {
                    await aeCore.Ae6k6q7zK;
                }

                IsBusy = false;
                StateHasChanged();
            }

            return;
        }
    }
}
