/*
 * Handles three events on a partial component: a combo selection, an add-item action and an input
 * value change. Each handler catches exceptions and turns them into "!Exception" status text. In
 * its finally block, each one waits for raldaDex's pending task whenever Ae8xbQZ is false, then
 * clears IsBusy and re-renders. Aejjj supplies the current item list. AeOpTest uses it to skip
 * duplicate keys before adding PickedDimension, then copies the result back into AeGzJ.
 */
using PririTia.belveVia.Data;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Lists;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace PririTia.belveVia;

/// <summary>
/// Google-Analytics
/// </summary>
public partial class GA4Realtime : ComponentBase
{
    public async Task OnComboSelected(SelectEventArgs<string> args)
    {
        // A null argument returns before any busy state is set, so nothing has to be undone.
        if (args is null) return;
        StatusText = description;
        IsBusy = true;
        // Rendering and then yielding for 50 ms lets the status text and busy state appear before
        // the longer work starts.
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        try
        {
            using var scope = new CancelScope(HostWindow.AebQxk);
            {
                var itemData = args.ItemData;
                AccountName = itemData;
                Aeqxyv = itemData;
                // AccountValue is cleared so that no value from the earlier selection is kept
                // while AegQw runs.
                AccountValue = null;
                // Only AccountName loses a leading '*'. For example, "*Main" gives AccountName
                // "Main" while Aeqxyv keeps "*Main".
                if (AccountName.StartsWith('*'))
                {
                    AccountName = AccountName.Substring(1);
                }
                await AegQw(scope.AebQxk);
            }
        }
        catch (Exception ex)
        {
            // The error text is written only when StatusText is non-null, so a null there suppresses
            // the message.
            if (StatusText != null) StatusText = "!Exception " + ex.Message;
        }
        finally
        {
            // Waits for raldaDex's pending task before IsBusy is cleared, so the busy state lasts
            // until that work finishes.
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// List
    /// </summary>
    public async Task<List<Item>> Aejjj()
    {
        // Waiting first means the list is read only after raldaDex's pending task completes.
        if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
        var items = AeGzJ.ToList();
        // When Ae0yXq is set, its data list replaces the AeGzJ copy. A null list from it gives an
        // empty list rather than AeGzJ.
        if (Ae0yXq is not null)
        {
            var target = Ae0yXq.GetDataList();
            if (target == null) items = new List<Item>();
            else items = target.ToList();
        }
        return items;
    }
    /// <summary>
    ///get
    /// </summary>
    public async Task AeOpTest()
    {
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
        try
        {
            var item = PickedDimension;
            if (item != null)
            {
                using var scope = new CancelScope(HostWindow.AebQxk);
                //add new item 
                var durdation = await Aejjj();
                // A linear scan by Key, so an item whose Key is already listed is not added again.
                var isExists = false;
                foreach (var itemValue in durdation)
                {
                    if (itemValue.Key == item.Key)
                    {
                        isExists = true;
                        break;

                    }
                }
                if (isExists == false)
                {
                    await Ae0yXq.AddItemsAsync(new List<Item> { item });

                    // The list is read back after the add, and AeGzJ's contents are replaced so
                    // they match it.
                    var availableItems = await Aejjj();
                    //from available items
                    if (availableItems != null)
                    {
                        AeGzJ.Clear();
                        foreach (var ai in availableItems)
                        {
                            AeGzJ.Add(ai);
                        }
                    }
                }
                // AeQVZ8v and clearing Ae3x1wy run whether or not the item was new.
                await AeQVZ8v();

                if (Ae3x1wy != null)
                {
                    await Ae3x1wy.ClearAsync();
                }
            }

        }
        catch (Exception ex)
        {
            if (StatusText != null) StatusText = "!Exception " + ex.Message;
        }
        finally
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }
    /// <summary>
    /// This handler never sets IsBusy itself, but its finally block still clears IsBusy and
    /// re-renders.
    /// </summary>
    async Task OnValueChange(string args)
    {
        try
        {
            using var scope = new CancelScope(HostWindow.AebQxk);
            var value = args;
            AeJK6gZ = value;
            Ae8qZyW = null;
            string result;
            // The raw input is stored in AeJK6gZ before resolution, and the resolved text is
            // stored in Ae5x6qvW.
            result = await HostWindow.ResolveInput(value, scope.AebQxk);
            Ae5x6qvW = result;
            // A result containing a dot, such as "a.b", clears AeQJ8j3x. An empty or dot-free
            // result leaves AeQJ8j3x as it is.
            if (!string.IsNullOrEmpty(Ae5x6qvW)
            && Ae5x6qvW.Contains('.'))
            {
                AeQJ8j3x = null;

            }
        }
        catch (Exception ex)
        {
            if (StatusText != null) StatusText = "!Exception " + ex.Message;
        }
        finally
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }

}
