/*
 * Handles two tag-driven UI commands for a Blazor component, choosing each branch by comparing the
 * tag with entries of raldaDex.g. RemoveSelectedAsync takes the keys selected in Ae4jJv or
 * Ae8kx4y, removes the matching items from Ae0yXq or AeQZw4q, and refills AeGzJ or AeQx3q1y from a
 * reload call. OnCommandAsync writes values into LoginResult and may cancel ActionCancellation or
 * release ReferenceNameGate. Both methods share IsBusy and StatusText, and both wait on
 * raldaDex.Ae6k6q7zK when raldaDex.Ae8xbQZ is false before they clear IsBusy and re-render.
 */
using PririTia.lanreTec;
using PririTia.nordeLix;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace PririTia.belveVia
{
    public partial class GA4Realtime : ComponentBase
    {
        public async Task RemoveSelectedAsync(object tag)
        {
            // A call that arrives while IsBusy is set is dropped, not queued; this return happens
            // before IsBusy is set, so it leaves the running call's state alone.
            if (IsBusy)
            {
                return;
            }

            StatusText = description;
            IsBusy = true;
            // Renders the busy state and status first, and the short delay yields so that render
            // can happen before the removal work starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            // When Ae8xbQZ is false, both the work and the final reset wait on raldaDex.Ae6k6q7zK
            // first.
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            try
            {
                // Every return inside this block still disposes the scope and runs the finally
                // block, so IsBusy is cleared on every path past this point.
                using (CancelScope https_client = new CancelScope(HostWindow.AebQxk))
                {
                    // A tag that matches neither entry does no work but still passes through the
                    // finally reset.
                    if (tag.Equals(raldaDex.g[5045]))
                    {
                        if (Ae4jJv == null)
                        {
                            return;
                        }

                        // Copying the selection to a list means later changes to Ae4jJv do not
                        // alter the keys used in this pass.
                        List<string> itemsToRemove = Ae4jJv.ToList();

                        if (itemsToRemove.Count == 0)
                        {
                            return;
                        }

                        IEnumerable<Item> itemsToRemoveData = Ae0yXq.GetDataList();
                        List<Item> itemsToRemoveDataList = new List<Item>();
                        if (itemsToRemoveData != null)
                        {
                            itemsToRemoveDataList = itemsToRemoveData.ToList();
                        }

                        List<Item> itemsToRemoveList = new List<Item>();
                        // Keeps data-list order. For example, with selected keys "a" and "c" and
                        // items keyed a, b, c, the list holds items a and c. Every item whose key
                        // matches is taken, so duplicate keys are all removed.
                        foreach (Item itemToRemoveData in itemsToRemoveDataList)
                        {
                            if (itemsToRemove.Contains(itemToRemoveData.Key))
                            {
                                itemsToRemoveList.Add(itemToRemoveData);
                            }
                        }

                        if (itemsToRemoveList.Count > 0)
                        {
                            await Ae0yXq.RemoveItemAsync(itemsToRemoveList);

                            // AeGzJ is rebuilt only after a removal, and only when the reload
                            // returns non-null; a null result leaves its old contents in place.
                            IEnumerable<Item> pages_master_table = await Aejjj();
                            if (pages_master_table != null)
                            {
                                AeGzJ.Clear();
                                foreach (Item data in pages_master_table)
                                {
                                    AeGzJ.Add(data);
                                }
                            }
                        }

                        // Runs even when no item matched, but is skipped by the early returns for
                        // a null or empty selection.
                        await AeQVZ8v();
                    }
                    else if (tag.Equals(raldaDex.g[5046]))
                    {
                        if (Ae8kx4y == null)
                        {
                            return;
                        }

                        List<string> itemsToRemove = Ae8kx4y.ToList();

                        if (itemsToRemove.Count == 0)
                        {
                            return;
                        }

                        // Same steps as the first branch, using AeQZw4q as the source and AeQx3q1y
                        // as the rebuilt collection.
                        IEnumerable<Item> itemsToRemoveData = AeQZw4q.GetDataList();
                        List<Item> itemsToRemoveDataList = new List<Item>();
                        if (itemsToRemoveData != null)
                        {
                            itemsToRemoveDataList = itemsToRemoveData.ToList();
                        }

                        List<Item> itemsToRemoveList = new List<Item>();
                        foreach (Item itemToRemoveData in itemsToRemoveDataList)
                        {
                            if (itemsToRemove.Contains(itemToRemoveData.Key))
                            {
                                itemsToRemoveList.Add(itemToRemoveData);
                            }
                        }

                        if (itemsToRemoveList.Count > 0)
                        {
                            await AeQZw4q.RemoveItemAsync(itemsToRemoveList);

                            IEnumerable<Item> pages_master_table = await AeK5xV();
                            if (pages_master_table != null)
                            {
                                AeQx3q1y.Clear();
                                foreach (Item data in pages_master_table)
                                {
                                    AeQx3q1y.Add(data);
                                }
                            }
                        }

                        await AeQVZ8v();
                    }
                }
            }
            catch (Exception err)
            {
                // The error text is written only while StatusText is non-null.
                if (StatusText != null)
                {
                    StatusText = "!Exception " + err?.Message;
                }
            }
            finally
            {
                // The same wait as before the work, so IsBusy is not cleared until
                // raldaDex.Ae6k6q7zK has completed.
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }

                IsBusy = false;
                StateHasChanged();
            }
        } 
        
        public async Task OnCommandAsync(object tag)
        {
            StatusText = description;

            // This branch runs before the IsBusy check, so it can cancel ActionCancellation while
            // a busy operation is still running.
            if (tag.Equals(raldaDex.g[4868]))
            {
                // Update-or-insert, so the key appears only once in LoginResult.
                if (LoginResult.ContainsKey(raldaDex.g[47]))
                {
                    LoginResult[raldaDex.g[47]] = raldaDex.g[48];
                }
                else
                {
                    LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                }

                if (ActionCancellation != null)
                {
                    if (!ActionCancellation.IsCancellationRequested)
                    {
                        ActionCancellation.Cancel();
                    }
                }
            }

            if (IsBusy)
            {
                return;
            }

            // Runs only when Ae1kz9z holds text; an empty or null value leaves LoginResult, the
            // gate and AeQKqY unchanged.
            if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(Ae1kz9z))
            {
                if (LoginResult.ContainsKey(raldaDex.g[580]))
                {
                    LoginResult[raldaDex.g[580]] = Ae1kz9z;
                }
                else
                {
                    LoginResult.Add(raldaDex.g[580], Ae1kz9z);
                }

                if (ReferenceNameGate != null)
                {
                    // Releases only when CurrentCount is zero, so repeated commands do not release
                    // the gate again while its count is above zero.
                    if (ReferenceNameGate.CurrentCount == 0)
                    {
                        ReferenceNameGate.Release();
                    }
                }

                AeQKqY = false;
            }
            
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            // Clears IsBusy and re-renders so the StatusText set at the start is shown.
            IsBusy = false;
            StateHasChanged();
        }
    }
}
