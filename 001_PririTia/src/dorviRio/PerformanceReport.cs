/*
 * Event handlers for a Blazor page's drop-downs and action buttons, built on the same pattern.
 * Most handlers first copy Ae0x6y4j6b into AeJVBq, set IsBusy, and re-render. They then do their
 * work inside a PageActionScope that is disposed in a finally block. Any exception message is
 * written into AeJVBq. Each handler then returns to raldaDex.MainThreadContext when not on the
 * main thread, clears IsBusy and re-renders. AeViAffGu4K and AeMHdSuY both pass the business
 * account names they load to Aeq6yWg, and AehTryw4 passes values to other work through the AeQz9vQ
 * dictionary, a cancellation source and a semaphore.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.dorviRio
{
    public partial class PerformanceReport : ComponentBase
    {
        /// <summary>
        /// Handles a selection in the first drop-down: stores the picked text, then keeps only what
        /// follows the raldaDex.MessageSeparator marker. The scope is always disposed, and the busy flag is
        /// always cleared, even when the work throws.
        /// </summary>
        private async Task AeA0yGn4F1_
        (SelectEventArgs<string?>? args)
        {
            try
            {
                AeJVBq = Ae0x6y4j6b;

                // The scope is built outside the inner try, so if construction throws, the outer
                // catch handles it and there is nothing to dispose.
                var scope = new PageActionScope(Aev7xg5y.Ae6vGJ3g);

                try
                {
                    IsBusy = true;

                    await InvokeAsync(StateHasChanged);

                    await Task.Delay(50); // Ensures the UI updates and the busy indicator is displayed

                    Aexb2k9z = args?.ItemData;

                    // Ae5q6qy6y keeps the full selected text before it is trimmed.
                    Ae5q6qy6y = Aexb2k9z;

                    if (Aexb2k9z != null && Aexb2k9z.Contains(raldaDex.MessageSeparator))
                    {
                        // Skips three characters from where the first separator starts, so only
                        // the text after that point is kept.
                        Aexb2k9z = Aexb2k9z.Substring(Aexb2k9z.IndexOf(raldaDex.MessageSeparator) + 3);
                    }
                }
                finally
                {
                    scope?.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The message is recorded only when AeJVBq is non-null; if Ae0x6y4j6b was null,
                // the exception is swallowed.
                if (AeJVBq != null) AeJVBq = $@"!Exception {ex?.Message}";
            }

            // Waits for raldaDex.MainThreadContext whenever raldaDex.IsOnMainThread is false, before the busy
            // indicator is cleared.
            if (!raldaDex.IsOnMainThread) await raldaDex.MainThreadContext;

            IsBusy = false;

            StateHasChanged();
        }

        private async Task AehTryw4(object tag)
        {
            AeJVBq = Ae0x6y4j6b;

            // This branch runs before the IsBusy check, so it can set the AeQz9vQ entry and cancel
            // Ae7xG9vZ even while another handler is busy.
            if (tag.Equals(raldaDex.g[4895]))
            {
                // Inserts or overwrites, so repeated calls leave a single entry under
                // raldaDex.g[46].
                if (AeQz9vQ.ContainsKey(raldaDex.g[46]))
                {
                    AeQz9vQ[raldaDex.g[46]] = raldaDex.g[47];
                }
                else
                {
                    AeQz9vQ.Add(raldaDex.g[46], raldaDex.g[47]);
                }

                // The source is cancelled only once; later calls see IsCancellationRequested and
                // skip it.
                if (Ae7xG9vZ != null && !Ae7xG9vZ.IsCancellationRequested) Ae7xG9vZ.Cancel();
            }

            // Returning here leaves IsBusy set and skips the re-render, so the flag stays owned by
            // the handler that set it.
            if (IsBusy) return;

            if (tag.Equals(raldaDex.g[4896]))
            {
                // An empty or null AeXYG leaves the dictionary, the semaphore and AeQXvB
                // unchanged.
                if (!string.IsNullOrEmpty(AeXYG))
                {
                    if (AeQz9vQ.ContainsKey(raldaDex.g[787]))
                    {
                        AeQz9vQ[raldaDex.g[787]] = AeXYG;
                    }
                    else
                    {
                        AeQz9vQ.Add(raldaDex.g[787], AeXYG);
                    }

                    // The semaphore is released only when its count is zero, so a repeat call does
                    // not release it again while a release is still pending.
                    if (AeW7qJ != null && AeW7qJ.CurrentCount == 0) AeW7qJ.Release();

                    AeQXvB = false;
                }
            }

            if (!raldaDex.IsOnMainThread) await raldaDex.MainThreadContext;

            IsBusy = false;

            StateHasChanged();
        }

        public async Task AeViAffGu4K
        (SelectEventArgs<string?>? args)
        {
            try
            {
                AeJVBq = Ae0x6y4j6b;

                var scope = new PageActionScope(Aev7xg5y.Ae6vGJ3g);

                try
                {
                    IsBusy = true;

                    await InvokeAsync(StateHasChanged);

                    await Task.Delay(50); // Ensures the UI updates and the busy indicator is displayed

                    Aek3b3vG = args?.ItemData;

                    Aeq4xqj = Aek3b3vG;

                    // A leading asterisk is dropped before the lookup, for example "*abc" becomes
                    // "abc"; Aeq4xqj still holds the text with the asterisk.
                    if (Aek3b3vG != null && Aek3b3vG.StartsWith('*'))
                    {
                        Aek3b3vG = Aek3b3vG.Substring(1);
                    }

                    // The scope's Ae6vGJ3g is passed to the connector, so the request is tied to
                    // this scope, which is disposed in the finally block.
                    List<string?> names = await Connector.Current.GetBusinessAccountsAsync(Aek3b3vG, scope.Ae6vGJ3g);

                    Aeq6yWg(names);
                }
                finally
                {
                    scope?.Dispose();
                }
            }
            catch (Exception ex)
            {
                if (AeJVBq != null) AeJVBq = $@"!Exception {ex?.Message}";
            }

            if (!raldaDex.IsOnMainThread) await raldaDex.MainThreadContext;

            IsBusy = false;

            StateHasChanged();
        }

        /// <summary>
        /// Resolves the value through Aev7xg5y.ResolveInput and loads names for the result. It never sets
        /// IsBusy itself but clears it on exit.
        /// </summary>
        private async Task AeMHdSuY(string value)
        {
            try
            {
                var scope = new PageActionScope(Aev7xg5y.Ae6vGJ3g);

                try
                {
                    Aej2yg9q = value;

                    // Aej2yg9q keeps the raw value, while Aek3b3vG receives the resolved one that
                    // the account lookup uses.
                    Aek3b3vG = await Aev7xg5y.ResolveInput(value, scope.Ae6vGJ3g);

                    List<string?> names = await Connector.Current.GetBusinessAccountsAsync(Aek3b3vG, scope.Ae6vGJ3g);

                    Aeq6yWg(names);
                }
                finally
                {
                    scope?.Dispose();
                }
            }
            catch (Exception ex)
            {
                if (AeJVBq != null) AeJVBq = $@"!Exception {ex?.Message}";
            }

            if (!raldaDex.IsOnMainThread) await raldaDex.MainThreadContext;

            IsBusy = false;

            StateHasChanged();
        }

        private async Task Aek0qQ_()
        {
            IsBusy = true;

            await InvokeAsync(StateHasChanged);

            await Task.Delay(50); // Ensures the UI updates and the busy indicator is displayed

            // Switches to the main thread before reading AeQ5j4z and calling the drop-down
            // component methods.
            if (!raldaDex.IsOnMainThread) await raldaDex.MainThreadContext;

            try
            {
                var item = AeQ5j4z;

                if (item != null)
                {
                    var userValues = await Aek0qQ();

                    // Check if the item already exists in the list
                    var exists = false;
                    // Items are matched by Key only, so an item with the same key but a different
                    // value counts as present and is not added.
                    foreach (var existingItem in userValues)
                    {
                        if (existingItem.Key == item.Key)
                        {
                            exists = true;
                            break;
                        }
                    }

                    // Add the item to the dropdown if it doesn't exist
                    if (!exists)
                    {
                        // After the new item is added to the drop-down, its items are read again
                        // so that AeQjB3z mirrors them exactly instead of having the item appended
                        // by hand.
                        await Aeqz4xg.AddItemsAsync(new[] { item });

                        // Replace the list with the updated list
                        var userValues2 = await Aek0qQ();
                        // If the second read returns null, AeQjB3z keeps its earlier contents.
                        if (userValues2 != null)
                        {
                            AeQjB3z.Clear();
                            foreach (var userValue in userValues2)
                            {
                                AeQjB3z.Add(userValue);
                            }
                        }
                    }

                    //Clear any filter
                    if (AeVgj != null)
                    {
                        // Clearing runs whether or not an item was added, so any typed filter is
                        // removed after every non-null selection.
                        await AeVgj.ClearAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                if (AeJVBq != null) AeJVBq = $@"!Exception {ex?.Message}";
            }

            if (!raldaDex.IsOnMainThread) await raldaDex.MainThreadContext;

            IsBusy = false;

            StateHasChanged();
        }
    }
}
