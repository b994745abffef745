/*
 * Handles selections in a Blazor component's pickers. Two of the methods take a picked item and
 * add it to a component's data only when no entry with the same Key exists there. They then copy
 * the re-read list into a local collection, call AeQVZ8v and clear a second component.
 * InFirm_OpeningCustomer instead takes a chosen account name and fetches a related value with
 * AeQZj1y. All three set IsBusy, request a render and wait 50 ms before working, and in finally
 * await Ae6k6q7zK when Ae8xbQZ is false, then clear IsBusy and render again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System.Net.Http.Headers;
using System.Numerics;
using static PririTia.aeCore;

namespace PririTia.brabeBex
{
    public partial class AdsReports
    {

        /// <summary>
        /// The busy render is requested and 50 ms pass before AeqjK is read. The early return on a
        /// null AeqjK still runs the finally block, so IsBusy is reset on that path too.
        /// </summary>
        private async Task ReloadSelectedItemAsync()
        {
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            if (!Ae8xbQZ) await Ae6k6q7zK;

            try
            {
                if (AeqjK == null) return;
                var selectedItem = AeqjK;
                if (selectedItem != null)
                {
                    List<Item> tabItemsCollection = await AeK5xV();

                    // Presence is judged by Key alone, so an item sharing a Key with an existing
                    // entry counts as present and is not added, even if its other fields differ.
                    var itemExist = false;
                    foreach (var item in tabItemsCollection)
                    {
                        if (item.Key == selectedItem.Key)
                        {
                            itemExist = true;
                            break;
                        }
                    }
                    // Only an absent item is added, and only then is AeQx3q1y rebuilt from the
                    // re-read list. When the item was present, AeQx3q1y is left as is, but AeQVZ8v
                    // and the clearing of AeB9jK still run.
                    if (!itemExist)
                    {
                        await AeQZw4q.AddItemsAsync(new[] { selectedItem });
                        tabItemsCollection = await AeK5xV();

                        var dataList = tabItemsCollection;
                        if (dataList != null)
                        {
                            AeQx3q1y.Clear();
                            foreach (Item insertedItem in dataList)
                            {
                                AeQx3q1y.Add(insertedItem);
                            }
                        }
                    }
                    await AeQVZ8v();
                    if (AeB9jK != null)
                        await AeB9jK.ClearAsync();
                }
            }
            catch (Exception exception)
            {
                // The message is stored only when Ae1j1bbW is already non-null; when it is null
                // the exception is swallowed and leaves no trace.
                if (Ae1j1bbW != null) Ae1j1bbW = "!Exception " + exception?.Message;
            }
            finally
            {
                if (!Ae8xbQZ) await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        private async Task InFirm_OpeningCustomer(SelectEventArgs<string> args)
        {
            // Runs only while AccountValue is empty and an event was given; otherwise nothing changes,
            // not even the busy state.
            if (!String.IsNullOrEmpty(AccountValue) || args == null) return;

            // Unlike the other two methods, this one first sets Ae1j1bbW to description, so a
            // non-null description lets a later exception message be recorded.
            Ae1j1bbW = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                // The scope built from HostWindow.AebQxk supplies the AebQxk passed to AeQZj1y. It
                // is disposed when the block ends, including when an exception is thrown inside
                // it.
                using (CancelScope d = new CancelScope(HostWindow.AebQxk))
                {
                    // A null ItemData makes the StartsWith call below throw; control then goes to
                    // the catch block with AccountName and Aeqxyv already null and AejGZW cleared.
                    AccountName = args.ItemData;
                    Aeqxyv = args.ItemData;
                    AejGZW = null;
                    // A leading '*' is stripped from AccountName, so "*abc" becomes "abc"; Aeqxyv
                    // keeps the raw text.
                    if (AccountName.StartsWith('*')) AccountName = AccountName.Substring(1);
                    Aeqb4z0k = await AeQZj1y(d.AebQxk);
                    // A result equal to g[47] leaves Ae2x0yBX null; any other result is copied
                    // into it unchanged.
                    if (Aeqb4z0k == g[47])
                        Ae2x0yBX = null;
                    else
                        Ae2x0yBX = Aeqb4z0k;
                }
            }
            catch (Exception exception)
            {
                if (Ae1j1bbW != null) Ae1j1bbW = "!Exception " + exception?.Message;
            }
            finally
            {
                if (!Ae8xbQZ) await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Account counterpart of ReloadSelectedItemAsync, working on PickedDimension, Ae0yXq, AeGzJ and
        /// Ae3x1wy.
        /// </summary>
        private async Task billingAccount_OpeningCustomer()
        {
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            if (!Ae8xbQZ) await Ae6k6q7zK;

            try
            {
                if (PickedDimension == null) return;
                var selectedItem = PickedDimension;
                if (selectedItem != null)
                {
                    List<Item> tabItemsCollection = await GetAccountItemsAsync();

                    var itemExist = false;
                    foreach (var item in tabItemsCollection)
                    {
                        if (item.Key == selectedItem.Key)
                        {
                            itemExist = true;
                            break;
                        }
                    }
                    if (!itemExist)
                    {
                        await Ae0yXq.AddItemsAsync(new[] { selectedItem });
                        tabItemsCollection = await GetAccountItemsAsync();

                        var dataList = tabItemsCollection;
                        if (dataList != null)
                        {
                            // AeGzJ is cleared and refilled in place rather than replaced, so code
                            // holding the same list instance sees the new contents.
                            AeGzJ.Clear();
                            foreach (Item insertedItem in dataList)
                            {
                                AeGzJ.Add(insertedItem);
                            }
                        }
                    }
                    await AeQVZ8v();
                    if (Ae3x1wy != null)
                        await Ae3x1wy.ClearAsync();
                }
            }
            catch (Exception exception)
            {
                if (Ae1j1bbW != null) Ae1j1bbW = "!Exception " + exception?.Message;
            }
            finally
            {
                if (!Ae8xbQZ) await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Returns a new list. When Ae0yXq exists, it holds that component's GetDataList contents,
        /// or is empty if GetDataList returns null; otherwise it is a copy of AeGzJ. Callers can
        /// change the list, though not its items, without touching either source.
        /// </summary>
        private async Task<List<Item>> GetAccountItemsAsync()
        {
            if (!Ae8xbQZ) await Ae6k6q7zK;
            var cachedItems = AeGzJ.ToList();
            if (Ae0yXq != null)
            {
                var value = Ae0yXq.GetDataList();
                cachedItems = value is null ? new List<Item>() : value.ToList();
            }

            return cachedItems;
        }
    }
}
