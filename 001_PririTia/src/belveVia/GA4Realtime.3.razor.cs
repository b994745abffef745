/*
 * Builds the GA4Realtime query as a list of text lines and handles the list controls that feed it.
 * BuildQueryAsync appends lines to StepLines in a fixed order and reports a missing part through
 * StatusText. GetSelectedItemsAsync and GetSelectedValuesAsync read the items from a control when
 * one is set, and otherwise from a local collection. OnItemSelectAsync and AddCustomItemAsync
 * change the component's state while IsBusy is set, then clear it in a finally block. Each method
 * awaits raldaDex.Ae6k6q7zK whenever raldaDex.Ae8xbQZ is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using PririTia;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.belveVia
{
    public partial class GA4Realtime : ComponentBase
    {
        /// <summary>
        /// Builds the query lines into StepLines in a fixed order. Returns false and sets StatusText
        /// when the property, the dimension source or the metrics are missing; the list may then
        /// hold a partial query.
        /// </summary>
        private async Task<bool> BuildQueryAsync()
        {
            // Waits for raldaDex to become ready before any raldaDex.g text is read.
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            // A new list is created on each call, so no lines from an earlier build remain.
            StepLines = new List<string>();
            // With Notes set, two lines end with the Notes text; with it empty, a single line
            // without notes is added instead.
            if (!string.IsNullOrEmpty(Notes))
            {
                StepLines.Add(raldaDex.g[5927] + Notes);
                StepLines.Add(raldaDex.g[4872] + Notes);
            }
            else
            {
                StepLines.Add(raldaDex.g[5928]);
            }

            // AccountValue takes precedence over AccountName. With neither set, the query cannot be
            // built.
            if (!string.IsNullOrEmpty(AccountValue))
            {
                StepLines.Add(raldaDex.g[2823]);
                StepLines.Add(raldaDex.g[2824] + AccountValue);
            }
            else if (!string.IsNullOrEmpty(AccountName))
            {
                StepLines.Add(raldaDex.g[2824] + AccountName);
            }
            else
            {
                StatusText = raldaDex.g[4855];
                return false;
            }

            // AeJwZ0z takes precedence over Ae5x6qvW, and its square brackets become braces, so
            // "[a]" is written as "{a}". Ae5x6qvW is used unchanged and without the
            // raldaDex.g[5929] line.
            if (!string.IsNullOrEmpty(AeJwZ0z))
            {
                string value = AeJwZ0z.Replace('[', '{').Replace(']', '}');
                StepLines.Add(raldaDex.g[5929]);
                StepLines.Add(raldaDex.g[5930] + value);
            }
            else if (!string.IsNullOrEmpty(Ae5x6qvW))
            {
                StepLines.Add(raldaDex.g[5930] + Ae5x6qvW);
            }
            else
            {
                StatusText = raldaDex.g[5931];
                return false;
            }

            // Keys are joined with raldaDex.g[219], the same separator used inside each per-item
            // line. For keys a and b the summary ends in "a" + separator + "b".
            var dimensionKeys = new StringBuilder();
            // Each item also gets its own line, made of raldaDex.g[5932], the Value, the separator
            // and the Key, in that order.
            foreach (Item item in await Aejjj())
            {
                if (dimensionKeys.Length > 0)
                {
                    dimensionKeys.Append(raldaDex.g[219]);
                }
                dimensionKeys.Append(item.Key);
                StepLines.Add(raldaDex.g[5932] + item.Value + raldaDex.g[219] + item.Key);
            }
            // An empty dimension list is not an error; only the summary line is left out, unlike
            // the metrics check below.
            if (dimensionKeys.Length > 0)
            {
                StepLines.Add(raldaDex.g[5933] + dimensionKeys.ToString());
            }

            var metricKeys = new StringBuilder();
            foreach (Item item in await AeK5xV())
            {
                if (metricKeys.Length > 0)
                {
                    metricKeys.Append(raldaDex.g[219]);
                }
                metricKeys.Append(item.Key);
                StepLines.Add(raldaDex.g[5932] + item.Value + raldaDex.g[219] + item.Key);
            }
            // Metrics are required: with no items, StatusText is set to raldaDex.g[5067] and the
            // build fails.
            if (metricKeys.Length > 0)
            {
                StepLines.Add(raldaDex.g[3091] + metricKeys.ToString());
            }
            else
            {
                StatusText = raldaDex.g[5067];
                return false;
            }

            // A non-empty AeQ9xv4j replaces both filter lists, so Ae2x0vW and Ae2xV8g are read
            // only when it is empty.
            if (!string.IsNullOrEmpty(AeQ9xv4j))
            {
                string filter = AeQ9xv4j;
                StepLines.Add(raldaDex.g[5819] + filter);
            }
            else
            {
                foreach (string entry in await Ae2x0vW())
                {
                    // The "» " and " †" display markers are swapped for raldaDex.g[325] before the
                    // entry goes into the query.
                    StepLines.Add(raldaDex.g[5934] + entry.Replace("» ", raldaDex.g[325]).Replace(" †", raldaDex.g[325]));
                }
                foreach (string entry in await Ae2xV8g())
                {
                    StepLines.Add(raldaDex.g[5935] + entry.Replace("» ", raldaDex.g[325]).Replace(" †", raldaDex.g[325]));
                }
            }

            // These entries are added in both filter branches, and their markers are not replaced.
            foreach (string entry in await AeY8wg())
            {
                StepLines.Add(raldaDex.g[5936] + entry);
            }

            // The limit line is skipped when the value is empty or equals raldaDex.g[652].
            if (!string.IsNullOrEmpty(Ae4qbWg) && Ae4qbWg != raldaDex.g[652])
            {
                StepLines.Add(raldaDex.g[5937] + Ae4qbWg);
            }
            // On success this line always comes last.
            StepLines.Add(raldaDex.g[5938]);
            return true;
        }

        /// <summary>
        /// Returns the data list of AeQZw4q when it is set, and otherwise a copy of AeQx3q1y. A
        /// null data list gives an empty list; it does not fall back to AeQx3q1y.
        /// </summary>
        private async Task<List<Item>> GetSelectedItemsAsync()
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            List<Item> items = AeQx3q1y.ToList();
            if (AeQZw4q != null)
            {
                IEnumerable<Item> data = AeQZw4q.GetDataList();
                items = data == null ? new List<Item>() : data.ToList();
            }
            return items;
        }

        /// <summary>
        /// Does nothing when args is null or AeJwZ0z is already set; BuildQueryAsync would prefer
        /// AeJwZ0z over the key stored here anyway.
        /// </summary>
        private async Task OnItemSelectAsync(SelectEventArgs<Item> args)
        {
            if (!string.IsNullOrEmpty(AeJwZ0z) || args == null)
            {
                return;
            }

            // After the render request, the 50 ms delay lets the busy state be shown before the
            // work continues.
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    using (new CancelScope(HostWindow.AebQxk))
                    {
                        // A null ItemData gives a null key, which clears both Ae8qZyW and
                        // Ae5x6qvW. With AeJwZ0z also empty, BuildQueryAsync then stops with
                        // raldaDex.g[5931].
                        string key = args.ItemData?.Key;
                        Ae8qZyW = key;
                        Ae5x6qvW = key;
                    }
                }
                catch (Exception ex)
                {
                    // The message is kept only when StatusText is not null; just before this it
                    // was set to description.
                    if (StatusText != null)
                    {
                        StatusText = "!Exception " + ex?.Message;
                    }
                }
            }
            finally
            {
                // Runs after an exception too, so IsBusy is always cleared and the component
                // renders again.
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Works like GetSelectedItemsAsync, but reads strings from Ae0qyxq or, as a fallback,
        /// copies AeJzXY.
        /// </summary>
        private async Task<List<string>> GetSelectedValuesAsync()
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            List<string> values = AeJzXY.ToList();
            if (Ae0qyxq != null)
            {
                IEnumerable<string> data = Ae0qyxq.GetDataList();
                values = data == null ? new List<string>() : data.ToList();
            }
            return values;
        }

        /// <summary>
        /// Adds AeqjK to AeQZw4q unless AeK5xV already holds an item with the same Key, then
        /// rebuilds AeQx3q1y from the updated list. Does nothing inside the try when AeqjK is null.
        /// </summary>
        private async Task AddCustomItemAsync()
        {
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            try
            {
                try
                {
                    Item newItem = AeqjK;
                    if (newItem != null)
                    {
                        using (new CancelScope(HostWindow.AebQxk))
                        {
                            List<Item> current = await AeK5xV();
                            bool exists = false;
                            // Only the Key is compared. For example, if an item with key "x"
                            // exists, a new item with key "x" and a different Value is not added.
                            foreach (Item item in current)
                            {
                                if (item.Key == newItem.Key)
                                {
                                    exists = true;
                                    break;
                                }
                            }

                            if (!exists)
                            {
                                // Assumes AeQZw4q is set. If it is null, the exception is caught
                                // and its message is stored in StatusText.
                                await AeQZw4q.AddItemsAsync(new Item[] { newItem }, null);
                                IEnumerable<Item> updated = await AeK5xV();
                                if (updated != null)
                                {
                                    // AeQx3q1y is cleared and filled again from the list read
                                    // after the add, so it matches AeK5xV. If that list is null,
                                    // AeQx3q1y is left unchanged.
                                    AeQx3q1y.Clear();
                                    foreach (Item item in updated)
                                    {
                                        AeQx3q1y.Add(item);
                                    }
                                }
                            }

                            // This step and the clearing of AeB9jK also run when the item was a
                            // duplicate and nothing was added.
                            await AeQVZ8v();
                            if (AeB9jK != null)
                            {
                                await AeB9jK.ClearAsync();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Same rule as in OnItemSelectAsync, but StatusText was not set by this
                    // method, so the message is dropped whenever it is still null.
                    if (StatusText != null)
                    {
                        StatusText = "!Exception " + ex?.Message;
                    }
                }
            }
            finally
            {
                // Runs on every path, including a null AeqjK or an exception, and leaves IsBusy
                // false before the final render.
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }
    }
}
