/*
 * Handles user actions on a report page component: picking an Item from one dropdown, picking a
 * string from another, and list-button clicks that add, clear or remove entries. Two helpers also
 * return copies of list contents. Each handler follows the same shape: set StatusText and IsBusy,
 * render, pause briefly, and do its work inside a CancelScope. Any exception is reported in
 * StatusText; then, in finally, the handler waits on raldaDex.Ae6k6q7zK when raldaDex.Ae8xbQZ is
 * false and clears IsBusy. After the button handler changes the Ae0qyxq dropdown, it refills
 * AeJzXY from AeY8wg.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Text;
using System.Threading.Tasks;

namespace PririTia.belveVia;

public partial class GA4Reports : ComponentBase
{
    /// <summary>
    /// Stores the chosen item's Key in both AeQJ8j3x and Ae2xkky, then calls AeQ0q1wW; unlike
    /// OnListButtonClick it does not return early while IsBusy is set.
    /// </summary>
    private async Task OnItemSelected(SelectEventArgs<Item> args)
    {
        if (args is null) return;
        this.StatusText = description;
        this.IsBusy = true;
        // Renders the busy state first and then waits 50 ms, so the UI can show it before the work
        // below runs.
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);

        try
        {
            try
            {
                // Created for each call and disposed when the inner try block ends, whether or not
                // the work throws.
                using var log = new CancelScope(this.HostWindow.AebQxk);

                // Key is null when ItemData is null, and that null is still stored in both fields.
                string? key = args.ItemData?.Key;
                this.AeQJ8j3x = key;
                this.Ae2xkky = key;
                this.AeQ0q1wW();
            }
            catch (Exception ex)
            {
                // An exception only replaces StatusText when StatusText is non-null; for example,
                // a message "boom" becomes "!Exception boom".
                if (this.StatusText is not null)
                {
                    this.StatusText = "!Exception " + ex?.Message;
                }
            }
        }
        finally
        {
            // Runs on every exit path, so IsBusy is cleared even after an exception; the wait on
            // raldaDex.Ae6k6q7zK finishes before IsBusy is cleared.
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            this.IsBusy = false;
            this.StateHasChanged();
        }
    }

    /// <summary>
    /// Dispatches on tag against four fixed values; a tag matching none of them only goes through
    /// the busy cycle.
    /// </summary>
    private async Task OnListButtonClick(object? tag)
    {
        // Ignores clicks while another handler has IsBusy set; this check and the assignment below
        // run before the first await.
        if (this.IsBusy) return;

        this.StatusText = description;
        this.IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        // Unlike the other handlers, this one also waits here, before the work, as well as in
        // finally.
        if (!raldaDex.Ae8xbQZ)
        {
            await raldaDex.Ae6k6q7zK;
        }

        try
        {
            try
            {
                using var log = new CancelScope(this.HostWindow.AebQxk);

                if ((string?)tag == raldaDex.g[5916])
                {
                    // Does nothing when Aejqb has no entry in Connector.MetadataByApiName.
                    if (Connector.MetadataByApiName.ContainsKey(this.Aejqb))
                    {
                        var connection = Connector.MetadataByApiName[this.Aejqb];
                        // The prefix starts with one fixed piece. A second piece is chosen by
                        // connection.Kind and, when Kind matches, by Aey7yW. For any other Kind,
                        // the piece used in the first Aey7yW case is added.
                        StringBuilder prefix = new StringBuilder();
                        prefix.Append(raldaDex.g[1463]);
                        if (connection.Kind == raldaDex.g[3954])
                        {
                            if (this.Aey7yW == raldaDex.g[5913])
                            {
                                prefix.Append(raldaDex.g[3967]);
                            }
                            else if (this.Aey7yW == raldaDex.g[5915])
                            {
                                prefix.Append(raldaDex.g[5971]);
                            }
                            else
                            {
                                prefix.Append(raldaDex.g[5972]);
                            }
                        }
                        else
                        {
                            prefix.Append(raldaDex.g[3967]);
                        }
                        // Adds one entry, made of the prefix, a space and connection.ApiName, to
                        // the Ae0qyxq dropdown.
                        await ((SfDropDownBase<string>)this.Ae0qyxq).AddItemsAsync([prefix.ToString() + " " + connection.ApiName]);
                        // Refreshes AeJzXY in place from AeY8wg; a null result leaves AeJzXY
                        // unchanged.
                        var items = await this.AeY8wg();
                        if (items is not null)
                        {
                            this.AeJzXY.Clear();
                            foreach (var item in items)
                            {
                                this.AeJzXY.Add(item);
                            }
                        }
                    }
                }
                else if ((string?)tag == raldaDex.g[5917])
                {
                    if (Connector.MetadataByApiName.ContainsKey(this.Aejqb))
                    {
                        var connection = Connector.MetadataByApiName[this.Aejqb];
                        StringBuilder prefix = new StringBuilder();
                        // Same as the branch above, except the prefix starts with a different
                        // fixed piece.
                        prefix.Append(raldaDex.g[5057]);
                        if (connection.Kind == raldaDex.g[3954])
                        {
                            if (this.Aey7yW == raldaDex.g[5913])
                            {
                                prefix.Append(raldaDex.g[3967]);
                            }
                            else if (this.Aey7yW == raldaDex.g[5915])
                            {
                                prefix.Append(raldaDex.g[5971]);
                            }
                            else
                            {
                                prefix.Append(raldaDex.g[5972]);
                            }
                        }
                        else
                        {
                            prefix.Append(raldaDex.g[3967]);
                        }
                        await ((SfDropDownBase<string>)this.Ae0qyxq).AddItemsAsync([prefix.ToString() + " " + connection.ApiName]);
                        var items = await this.AeY8wg();
                        if (items is not null)
                        {
                            this.AeJzXY.Clear();
                            foreach (var item in items)
                            {
                                this.AeJzXY.Add(item);
                            }
                        }
                    }
                }
                else if ((string?)tag == raldaDex.g[5973])
                {
                    // Clears AeJzXY only; the Ae0qyxq dropdown items are not touched here.
                    this.AeJzXY.Clear();
                }
                else if ((string?)tag == raldaDex.g[5918])
                {
                    // Returning here still runs the finally block, so IsBusy is reset.
                    if (this.AeYgj == null) return;

                    // Copies AeYgj into a new list before passing it to RemoveItemAsync.
                    var selected = this.AeYgj.ToList();
                    await this.Ae0qyxq.RemoveItemAsync(selected);
                    var items = await this.AeY8wg();
                    if (items is not null)
                    {
                        this.AeJzXY.Clear();
                        foreach (var item in items)
                        {
                            this.AeJzXY.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.StatusText is not null)
                {
                    this.StatusText = "!Exception " + ex?.Message;
                }
            }
        }
        finally
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            this.IsBusy = false;
            this.StateHasChanged();
        }
    }

    /// <summary>
    /// Stores the selected string in Ae1qWW, which may be null, then calls AeBG7q.
    /// </summary>
    private async Task OnValueSelected(SelectEventArgs<string> args)
    {
        if (args is null) return;

        this.StatusText = description;
        this.IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);

        try
        {
            try
            {
                using var log = new CancelScope(this.HostWindow.AebQxk);

                string? value = args.ItemData;
                this.Ae1qWW = value;
                this.AeBG7q();
            }
            catch (Exception ex)
            {
                if (this.StatusText is not null)
                {
                    this.StatusText = "!Exception " + ex?.Message;
                }
            }
        }
        finally
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            this.IsBusy = false;
            this.StateHasChanged();
        }
    }

    /// <summary>
    /// Returns a new list: a copy of Aeqq6y2q when Aegv0v is null, otherwise a copy of
    /// Aegv0v.GetDataList(), or an empty list when that returns null. For example, once Aegv0v is
    /// set, the contents of Aeqq6y2q are ignored.
    /// </summary>
    private async Task<List<string>> GetFirstListItemsAsync()
    {
        if (!raldaDex.Ae8xbQZ)
        {
            await raldaDex.Ae6k6q7zK;
        }
        List<string> items = this.Aeqq6y2q.ToList();
        if (this.Aegv0v != null)
        {
            var dataList = this.Aegv0v.GetDataList();
            if (dataList is null)
            {
                items = new List<string>();
            }
            else
            {
                items = dataList.ToList();
            }
        }
        return items;
    }

    /// <summary>
    /// Follows the same rule as GetFirstListItemsAsync, using Ae9qq2yJ and AegVB.
    /// </summary>
    private async Task<List<string>> GetSecondListItemsAsync()
    {
        if (!raldaDex.Ae8xbQZ)
        {
            await raldaDex.Ae6k6q7zK;
        }
        List<string> items = this.Ae9qq2yJ.ToList();
        if (this.AegVB != null)
        {
            var dataList = this.AegVB.GetDataList();
            if (dataList is null)
            {
                items = new List<string>();
            }
            else
            {
                items = dataList.ToList();
            }
        }
        return items;
    }
}
