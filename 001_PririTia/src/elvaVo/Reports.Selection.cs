/*
 * Handles two actions on the Reports component's dimension selectors, and both follow the same
 * busy cycle. Each sets IsBusy, re-renders, pauses and does its work. Its finally block then
 * awaits raldaDex.Ae6k6q7zK when raldaDex.Ae8xbQZ is false, clears IsBusy and re-renders.
 * AddSelectedItem adds the single PickedDimension through Ae0yXq unless its key is already listed,
 * then rebuilds AeGzJ from the refreshed list. ApplyTemplate rebuilds both the product lists
 * (AeGzJ, Ae0yXq) and the custom lists (AeQx3q1y, AeQZw4q) from a template name, then sets the
 * related view fields.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace PririTia.elvaVo
{
    public partial class Reports : ComponentBase
    {
        private async Task AddSelectedItem()
        {
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // Yields for 50 ms after requesting the render, so the busy state can be drawn before
            // the work starts.
            await Task.Delay(50);
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            try
            {
                if (PickedDimension == null)
                {
                    // Returning here still runs the finally block, so IsBusy is reset even when
                    // nothing is picked.
                    return;
                }
                Item selectedItem = PickedDimension;
                // PickedDimension is cleared before the awaits below, so a second call made during
                // them finds null and returns early.
                PickedDimension = null;
                if (selectedItem != null)
                {
                    var selectedList = await Aejjj();
                    bool found = false;
                    // The duplicate check compares only Key, so an item whose key is already
                    // listed is not added, even if its text differs.
                    foreach (var i in selectedList)
                    {
                        if (i.Key == selectedItem.Key)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        await Ae0yXq.AddItemsAsync(new[] { selectedItem });
                        // The list is fetched again after the add, and AeGzJ is rebuilt from it; a
                        // null result leaves AeGzJ as it was.
                        selectedList = await Aejjj();
                        if (selectedList != null)
                        {
                            AeGzJ.Clear();
                            foreach (var i in selectedList)
                            {
                                AeGzJ.Add(i);
                            }
                        }
                    }
                    // AeQVZ8v and the clear of Ae3x1wy run whether or not the item was new.
                    await AeQVZ8v();
                    if (Ae3x1wy != null)
                    {
                        await Ae3x1wy.ClearAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is only written when StatusText is already non-null; if it is null the
                // exception is swallowed silently.
                if (StatusText != null)
                {
                    StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }
        public async void ApplyTemplate(string reportTemplate)
        {
            // Awaiting first makes the method yield before the IsBusy check; as async void, its
            // caller cannot await it.
            await Task.Delay(1);
            // A call made while IsBusy is set is dropped, not queued, and leaves StatusText
            // untouched.
            if (IsBusy)
            {
                return;
            }
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                // A null or empty template skips every list and field change, so only StatusText
                // and the busy cycle apply.
                if (!string.IsNullOrEmpty(reportTemplate))
                {
                    string bareDimensions = "Campaigns";
                    string dateTabTitle = string.Empty;
                    string campSelected = "campaigns";
                    string groupSelected = "groups";
                    string filterAction = null;
                    string customAction = null;

                    // For example, "custom" gives "Campaigns,Campaign Groups", which is two
                    // entries; any other non-empty name except "adcreatives" keeps just
                    // "Campaigns" with null filter and custom actions.
                    if (reportTemplate == "custom")
                    {
                        bareDimensions = bareDimensions + ",Campaign Groups";
                        filterAction = "filterCampaignsforTheseGroups";
                        customAction = "refreshByGroupSelectionList_Campaigns";
                    }
                    else if (reportTemplate == "adcreatives")
                    {
                        bareDimensions = bareDimensions + ",Campaigns";
                        filterAction = "filterCampaignsforTheseGroups";
                        customAction = "refreshByGroupSelectionList_Campaigns";
                    }

                    var productList = new List<Item>();
                    var customList = new List<Item>();
                    if (!string.IsNullOrEmpty(bareDimensions))
                    {
                        var selected = bareDimensions.Split(',', StringSplitOptions.RemoveEmptyEntries);
                        foreach (var s in selected)
                        {
                            // Each entry is routed by its Connector.FieldKinds value: "custom"
                            // goes to customList and anything else to productList. An exception
                            // from the lookup or the name conversion skips only that entry.
                            try
                            {
                                if (Connector.FieldKinds[s] == "custom")
                                {
                                    customList.Add(new Item(s, Connector.DisplayNameFromCamelCase(s)));
                                }
                                else
                                {
                                    productList.Add(new Item(s, Connector.DisplayNameFromCamelCase(s)));
                                }
                            }
                            catch { }
                        }
                    }

                    AeGzJ.Clear();
                    foreach (var item in productList)
                    {
                        AeGzJ.Add(item);
                    }
                    if (Ae0yXq != null)
                    {
                        var dataList = Ae0yXq.GetDataList();
                        if (dataList != null)
                        {
                            // Existing items are removed first, so the control ends up holding
                            // only the template's items; the add is skipped when productList is
                            // empty.
                            await Ae0yXq.RemoveItemAsync(dataList);
                        }
                        if (productList.Count > 0)
                            await Ae0yXq.AddItemsAsync(productList);
                    }

                    AeQx3q1y.Clear();
                    foreach (var i in customList)
                    {
                        AeQx3q1y.Add(i);
                    }
                    if (AeQZw4q != null)
                    {
                        var dataList = AeQZw4q.GetDataList();
                        if (dataList != null)
                        {
                            // The custom control is reset the same way, from customList.
                            await AeQZw4q.RemoveItemAsync(dataList);
                        }
                        if (customList.Count > 0)
                            await AeQZw4q.AddItemsAsync(customList);
                    }

                    // These fields get fixed values for every non-empty template; only Aejqb and
                    // Ae4x1vZ vary, taking the actions chosen above.
                    TimePeriodMode = 1;
                    AeW9v1v = false;
                    AeV5vw = true;
                    Aey3q0z = campSelected;
                    Ae8xK4q = groupSelected;
                    Ae2qq8qy = true;
                    AeXzGW = "Campaigns";
                    Aev6bg = dateTabTitle;
                    Aejqb = customAction;
                    Ae4x1vZ = filterAction;
                    AeJ7b2v1z = new int[] { 2 };
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                {
                    StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Every path past the busy check reaches this block, so the IsBusy set at entry is
                // cleared even after an exception.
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
