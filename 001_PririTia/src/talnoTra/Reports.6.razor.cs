/*
 * Loads the column setup for the report type in Globals.SelectedReportType on the Bing Ads reports
 * page. It picks a fixed list of field names for that type and resolves each name to a display
 * name through FieldDefinitions. The results go into ReportItems, FilterItems and AllItems, and
 * into the RSM and MFSM components when they exist. It then sets the page options and calls
 * SyncSettings. IsBusy keeps calls from overlapping and is always cleared at the end, and the page
 * is re-rendered before and after the work.
 */
using System;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.talnoTra
{
    [Route("/bingads/reports")]
    public partial class Reports : ComponentBase
    {
        public async void LoadReportInfo()
        {
            // Yields once, so the caller gets control back before the busy check and the rest of
            // the work run.
            await Task.Delay(1);

            // A call made while a load is still running returns here without changing anything.
            if (IsBusy) return;
            Description = description;
            IsBusy = true;
            // Re-renders so the busy state shows, then waits 50 ms before the list work starts.
            await InvokeAsync(StateHasChanged);

            await Task.Delay(50);

            try
            {
                // The scope is disposed when the try block ends, whether it completes or throws.
                using var scope = new OperationScope(Session.Handle);

                // When no report type is selected, nothing is loaded, but the finally block still
                // clears IsBusy and re-renders.
                if (!string.IsNullOrEmpty(Globals.SelectedReportType))
                {
                    List<string> ItemsC = new();
                    List<string> ItemsR = new();
                    string DBE = "'";
                    string STR = '"'.ToString();
                    string COMMA = ",";
                    // The account performance report maps to "ACC_MGMT". Every other type uses its
                    // own name, so "KeywordPerformanceReport" gives LASPName
                    // "KeywordPerformanceReport".
                    if (Globals.SelectedReportType == "AccountPerformanceReport") LASPName = "ACC_MGMT";
                    else LASPName = Globals.SelectedReportType;
                    // Only one branch matches. A type not named in this chain leaves ItemsR empty,
                    // so no report items are produced.
                    if (Globals.SelectedReportType == "AccountPerformanceReport") ItemsR = new() { "CurrencyCode", "PhoneImpressions", "PhoneCalls", "Ptr" };
                    else if (Globals.SelectedReportType == "AdDynamicTextPerformanceReport") ItemsR = new() { "CurrencyCode", "TextPart1", "TextPart2", "TextPart3", "TextPart4", "Headline", "DisplayUrl", "Description" };
                    else if (Globals.SelectedReportType == "AudiencePerformanceReport") ItemsR = new() { "CurrencyCode", "AccountStatus", "CampaignId", "CampaignStatus", "BidAdjustment", "BidMatchType", "AssignedUserName", "LastModifiedUserName", "LastModifiedTime", "BiddableAdGroupCriterionId", "TopImpressionRatePercent", "AverageAdPosition" };
                    else if (Globals.SelectedReportType == "CallDetailReport") ItemsR = new() { "CustomerName", "CurrencyCode" };
                    else if (Globals.SelectedReportType == "CampaignPerformanceReport") ItemsR = new() { "CurrencyCode", "CampaignStatus", "TopImpressionRatePercent", "AverageAdPosition", "AssociatedStoreName", "FinalAppUrl" };
                    else if (Globals.SelectedReportType == "DestinationUrlPerformanceReport") ItemsR = new() { "CurrencyCode", "DestinationUrl", "TopImpressionRatePercent", "AverageAdPosition" };
                    else if (Globals.SelectedReportType == "KeywordPerformanceReport") ItemsR = new() { "CurrencyCode", "KeywordId" };
                    else if (Globals.SelectedReportType == "LocationPerformanceReport") ItemsR = new() { "CurrencyCode" };
                    else if (Globals.SelectedReportType == "PmaxSearchQueryReport") ItemsR = new() { "CurrencyCode" };
                    else if (Globals.SelectedReportType == "ProductMatchCountReport") ItemsR = new() { "AccountStatus", "MerchantCenterAccountId", "NonDimensionApplied" };
                    else if (Globals.SelectedReportType == "ProductNegativeKeywordConflictReport") ItemsR = new() { "AccountStatus", "AdGroupStatus", "CampaignId" };
                    else if (Globals.SelectedReportType == "ProductPartitionPerformanceReport") ItemsR = new() { "AccountStatus", "MerchantCenterAccountId", "ProductType" };
                    else if (Globals.SelectedReportType == "ProductSearchQueryPerformanceReport") ItemsR = new() { "CurrencyCode", "QueryClickQueryUrl", "QueryClickCampaignId", "QueryClickCampaignStatus" };
                    else if (Globals.SelectedReportType == "ProductSearchTermGroupPerformanceReport") ItemsR = new() { "CurrencyCode", "BidMatchType", "AssignedUserName", "LastModifiedUserName", "LastModifiedTime" };
                    else if (Globals.SelectedReportType == "ProfessionalDemographicsAudienceReport") ItemsR = new() { "AccountStatus", "Bid", "BidStrategyId", "BiddableAdGroupCriterionVersion" };
                    else if (Globals.SelectedReportType == "PublisherUsagePerformanceReport") ItemsR = new() { "CurrencyCode", "ConversionRevenue" };
                    else if (Globals.SelectedReportType == "SearchCampaignChangeHistoryReport") ItemsR = new() { "CurrencyCode", "CustomerId", "CommissionType", "LineItemCommissionRate", "LineItemCommissionRateUnit", "OrderStatus", "OrderTransactionTimeUtc", "PublisherSessionId", "QueryUrl", "CampaignId", "CampaignStatus", "AdGroupStatus", "EntityType" };
                    else if (Globals.SelectedReportType == "ShoppingSearchQueryReport") ItemsR = new() { "CurrencyCode", "QueryClickQueryUrl", "QueryClickCampaignId", "QueryClickCampaignStatus" };
                    else if (Globals.SelectedReportType == "UrlPerformanceReport") ItemsR = new() { "CurrencyCode", "DestinationUrl", "TopImpressionRatePercent", "AverageAdPosition" };
                    else if (Globals.SelectedReportType == "AdEditorReportRequest") ItemsR = new() { "CurrencyCode", "DynamicTextAdKeywordText", "DynamicTextAdKeywordQueryUrl", "DynamicTextAdKeywordStatus", "DynamicTextAdKeywordEditorialStatus", "DynamicTextAsset", "Domain", "SubType", "Language" };
                    // AllItems is refilled below with the report items first, then the filter
                    // items.
                    AllItems.Clear();
                    List<Item> ITEM = new();
                    // Each non-empty name takes the display name of the first FieldDefinitions
                    // entry with an exactly equal name (case-sensitive). With no match, the name
                    // is used as both key and value, so an undefined "CurrencyCode" becomes
                    // Item("CurrencyCode", "CurrencyCode").
                    foreach (var item in ItemsR)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            bool found = false;
                            foreach (var LASP in FieldDefinitions)
                            {
                                if (item == LASP.name)
                                {
                                    found = true;
                                    ITEM.Add(new Item(LASP.name, LASP.DisplayName));
                                    break;
                                }
                            }
                            if (!found) ITEM.Add(new Item(item, item));
                        }
                    }
                    // ReportItems is rebuilt from the resolved list with a new Item for each key
                    // and value.
                    ReportItems.Clear();
                    foreach (var item in ITEM)
                    {
                        ReportItems.Add(new Item(item.Key, item.Value));
                    }
                    if (RSM != null)
                    {
                        // Removes whatever data RSM holds before adding the new items. If the list
                        // is empty, RSM is left with nothing.
                        if (RSM.GetDataList() != null) await RSM.RemoveItemAsync(RSM.GetDataList());
                        if (ITEM.Count > 0) await RSM.AddItemsAsync(ITEM);
                    }
                    foreach (var item in ITEM)
                    {
                        AllItems.Add(new Item(item.Key, item.Value));
                    }
                    ITEM = null;
                    // Starts a new list, so the filter items do not include the report items.
                    ITEM = new();
                    foreach (var item in ItemsC)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            // A name containing a single quote, a double quote or a comma is kept
                            // as written, for both key and value, with no FieldDefinitions lookup.
                            if (item.Contains(DBE) || item.Contains(STR) || item.Contains(COMMA))
                            {
                                ITEM.Add(new Item(item, item));
                            }
                            else
                            {
                                bool found = false;
                                foreach (var LASP in FieldDefinitions)
                                {
                                    if (item == LASP.name)
                                    {
                                        found = true;
                                        ITEM.Add(new Item(LASP.name, LASP.DisplayName));
                                        break;
                                    }
                                }
                                if (!found) ITEM.Add(new Item(item, item));
                            }
                        }
                    }
                    FilterItems.Clear();
                    foreach (var item in ITEM)
                    {
                        FilterItems.Add(new Item(item.Key, item.Value));
                    }
                    if (MFSM != null)
                    {
                        // Clears MFSM the same way as RSM and adds the filter items only when
                        // there are any.
                        if (MFSM.GetDataList() != null) await MFSM.RemoveItemAsync(MFSM.GetDataList());
                        if (ITEM.Count > 0) await MFSM.AddItemsAsync(ITEM);
                    }
                    foreach (var item in ITEM)
                    {
                        AllItems.Add(new Item(item.Key, item.Value));
                    }
                    ITEM = null;
                    // For the account report this gives "L_SP: ACC_MGMT".
                    LASPDescription = "L_SP: " + LASPName;
                    pLASPName = 1;
                    RcbV_IndicatorAllDimensionMetrics = false;
                    RcbV_IndicatorDimensionFilters = true;
                    // The row and header settings come from BODYPEM, HEASER, OMITROWS and
                    // SendHEADER. SyncSettings runs only after every assignment above it, so it
                    // sees the final values.
                    ARsT = BODYPEM;
                    ADsT = HEASER;
                    RcbV_AutoDownloadFiles = true;
                    ARsTDescription = OMITROWS;
                    ADsTDescription = SendHEADER;
                    SyncSettings();
                    // Leaves tab index 2 as the only selected tab.
                    aeZWIndexSelectedTabs = new int[] { 2 };
                    ItemsC = null;
                    ItemsR = null;
                }
            }
            catch (Exception ex)
            {
                // The error text replaces Description only when Description is not null, and gets
                // the prefix "!Exception ".
                if (Description != null) Description = $"!Exception {ex?.Message}";
            }
            finally
            {
                // Runs on success, on exception and on the early skip, so a later call is never
                // blocked by a stale busy flag.
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                // If execution is not on the UI context, it awaits raldaDex.UiContext before the
                // method ends.
                if (!raldaDex.IsOnUiContext) await raldaDex.UiContext;
            }
        }
    }
}
