/*
 * Event handlers for an ads-report page: choosing a report, choosing a user, choosing an ad set,
 * and adding the selected report to the report dropdown. Every handler follows one pattern. It
 * sets the busy flag, renders, and pauses briefly before doing the work inside an inner try. Any
 * exception becomes a "!Exception" status message. The finally block then returns to the UI
 * context, clears the busy flag and renders again. The user and ad-set handlers cascade through
 * shared selection fields (userKey, accountId, adSetId, _ad), so a higher-level choice resets or
 * filters the lists below it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.zenvoLor;

public partial class AdsReports : ComponentBase
{
    #region Private Methods

    private async Task OnReportSelectedAsync(SelectEventArgs<Item> args)
    {
        StatusText = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        // The short delay lets the busy state rendered just above reach the page before the work
        // starts.
        await Task.Delay(50);

        try
        {
            try
            {
                Item? selectedData = args?.ItemData;
                // The token comes from a CancellationScope over cancellationSource, and the scope
                // is disposed when the inner try block ends.
                selectedReportKey = selectedData.Key;
                using CancellationScope converter = new(cancellationSource.Token);

                await LoadReportAsync(converter.Token);
            }
            catch (Exception ex)
            {
                // The error is written only when StatusText is non-null; since it was just set to
                // description, a null description hides the exception.
                if (StatusText is not null) { StatusText = $"!Exception {ex?.Message}"; }
            }
        }
        finally
        {
            // StateHasChanged must run on the renderer's context, so the finally block first
            // returns to it if an await resumed elsewhere.
            if (!raldaDex.IsUiThread)
            {
                await raldaDex.UiContext;
            }

            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Picking a user clears the account, campaign, ad set and ad selections, then reloads accounts
    /// and empties the lower lists so no stale entries remain.
    /// </summary>
    private async Task OnUserSelectedAsync(SelectEventArgs<string> args)
    {
        StatusText = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);

        try
        {
            try
            {
                selectedUserText = args?.ItemData;
                using CancellationScope converter = new(cancellationSource.Token);

                userKey = selectedUserText;
                // A leading '*' is dropped from the key, so "*u1" is looked up as "u1".
                if (userKey.StartsWith('*'))
                {
                    userKey = userKey.Substring(1);
                }
                accountId = null;
                campaignId = null;
                adSetId = null;
                _ad = null;

                List<string> accountsData = await Connector.Api.GetAccountsAsync(userKey, converter.Token);
                SetAccountList(accountsData);
                SetCampaignList(new());
                SetAdSetList(new());
                SetAdList(new());
            }
            catch (Exception ex)
            {
                if (StatusText is not null) { StatusText = $"!Exception {ex?.Message}"; }
            }
        }
        finally
        {
            if (!raldaDex.IsUiThread)
            {
                await raldaDex.UiContext;
            }

            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Filters the ads cached for the current user and account down to those in the chosen ad set.
    /// </summary>
    private async Task OnAdSetSelectedAsync(SelectEventArgs<string> args)
    {
        StatusText = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);

        try
        {
            try
            {
                selectedAdSetText = args?.ItemData;
                using CancellationScope converter = new(cancellationSource.Token);

                // Only the text after the separator is kept as the ad set id; text without a
                // separator is used whole.
                adSetId = selectedAdSetText;
                if (adSetId != null && adSetId.Contains(raldaDex.ItemSeparator))
                {
                    adSetId = adSetId.Substring(adSetId.IndexOf(raldaDex.ItemSeparator) + 3);
                }
                _ad = null;

                List<string> accounts = new();
                Dictionary<string, AccountData> accountsList = Connector.AdsByUser[userKey];
                // If the account is not cached, the ad list is set to empty.
                if (accountsList.ContainsKey(accountId))
                {
                    foreach (AdData ad in accountsList[accountId].ads)
                    {
                        if (ad.adset_id == adSetId)
                        {
                            // Entries use the same "name, separator, id" shape that the handlers
                            // parse back into ids.
                            accounts.Add($"{ad.name}{raldaDex.ItemSeparator}{ad.id}");
                        }
                    }
                    accounts.Sort();
                }

                SetAdList(accounts);
            }
            catch (Exception ex)
            {
                if (StatusText is not null) { StatusText = $"!Exception {ex?.Message}"; }
            }
        }
        finally
        {
            if (!raldaDex.IsUiThread)
            {
                await raldaDex.UiContext;
            }

            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Adds the selected report to the dropdown unless an item with the same key already exists,
    /// then resyncs reportItems and refreshes the report and field views.
    /// </summary>
    private async Task AddSelectedReportAsync()
    {
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        if (!raldaDex.IsUiThread)
        {
            await raldaDex.UiContext;
        }

        try
        {
            try
            {
                if (selectedReport is not { } report)
                {
                    // Returning here still runs the finally block, so the busy flag is cleared.
                    return;
                }

                bool found = false;
                foreach (Item item in await GetReportItemsAsync())
                {
                    if (item.Key == report.Id)
                    {
                        found = true; break;
                    }
                }

                if (!found)
                {
                    Item item = new(report.Id, report.Name);
                    SfDropDownBase<Item> reportsSourceToUse = (SfDropDownBase<Item>)reportsDropDown;
                    await reportsSourceToUse.AddItemsAsync(new[] { item });
                    // GetReportItemsAsync returns a new list, so clearing reportItems below does
                    // not disturb the loop over dataList.
                    IEnumerable<Item>? dataList = await GetReportItemsAsync();
                    if (dataList is not null)
                    {
                        reportItems.Clear();
                        foreach (Item itm in dataList)
                        {
                            reportItems.Add(itm);
                        }
                    }
                }

                await RefreshReportListAsync();
                await RefreshReportFieldsAsync();

                if (fieldsDropDown is not null)
                {
                    await fieldsDropDown.ClearAsync();
                }
            }
            catch (Exception ex)
            {
                if (StatusText is not null)
                { StatusText = $"!Exception {ex?.Message}"; }
            }
        }
        finally
        {
            if (!raldaDex.IsUiThread)
            {
                await raldaDex.UiContext;
            }

            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Prefers the dropdown's data and falls back to a copy of reportItems only when there is no
    /// dropdown. If the dropdown exists but has no data, the result is an empty list.
    /// </summary>
    private async Task<List<Item>> GetReportItemsAsync()
    {
        if (!raldaDex.IsUiThread)
        {
            await raldaDex.UiContext;
        }

        List<Item> items = new(reportItems);
        if (reportsDropDown is not null)
        {
            IEnumerable<Item>? dataList = reportsDropDown.GetDataList();
            if (dataList != null)
            {
                items = new(dataList);
            }
            else
            {
                items = new();
            }
        }
        return items;
    }

    #endregion
}
