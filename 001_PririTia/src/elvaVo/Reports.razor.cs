/*
 * Drives a routed Blazor report page. Button clicks and dropdown selections set a busy flag,
 * re-render, run their work inside a TokenScope built from Params.TokenSource, and clear the busy
 * flag in a finally block. On OK, Validate turns the component's account, campaign group,
 * campaign, field, date, location and output settings into prefixed argument strings in JsonData,
 * which are handed to Params before Params.GetMetaData runs. Validate stops early with a message
 * in Description when no campaign group is given or fewer than two date parts are set. Cancel
 * either records a custom export as cancelled or cancels the Params token source and fetches
 * metadata again.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PririTia.elvaVo
{
    [Route("/linkedinads/reports")]
    public partial class Reports : ComponentBase
    {
        /// <summary>
        /// Handles the page's buttons by tag. Cancel is checked before the IsBusy guard, so it
        /// still runs while another click's work is in progress. Any other tag is ignored while
        /// IsBusy is true, which keeps two runs from overlapping.
        /// </summary>
        private async Task OnButtonClick(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                // Cancel
                if (this.IsCustomReport)
                {
                    // For a custom report, the cancel state is written to ExportProgress under a
                    // fixed key, replacing an existing entry or adding one. The HTTP cancellation
                    // source is then signalled unless it is null or already cancelled.
                    if (this.ExportProgress.ContainsKey($"{raldaDex.g[47]}")) { this.ExportProgress[$"{raldaDex.g[47]}"] = $"{raldaDex.g[48]}"; } else { this.ExportProgress.Add($"{raldaDex.g[47]}", $"{raldaDex.g[48]}"); }
                    if (this.HttpCancelTokenSource != null && !this.HttpCancelTokenSource.IsCancellationRequested) { this.HttpCancelTokenSource.Cancel(); }
                }
                else
                {
                    // Otherwise the Params token source is cancelled under the same null and
                    // already-cancelled checks, and GetMetaData on Params is awaited again.
                    if (this.Params.TokenSource != null && !this.Params.TokenSource.IsCancellationRequested) { this.Params.TokenSource.Cancel(); }
                    await this.Params.GetMetaData();
                }
            }
            else if (!this.IsBusy)
            {
                var help = "";

                // Resetting Description, setting IsBusy and re-rendering, then yielding for 50 ms,
                // lets the page show the busy state before the long-running calls start.
                this.Description = Reports.description;
                this.IsBusy = true;
                await this.InvokeAsync(this.StateHasChanged);
                await Task.Delay(50);

                // wait for token
                if (!raldaDex.TokenBusy) { await raldaDex.Token; }

                try
                {
                    // Exceptions from the work become a Description message starting with
                    // "!Exception", but only when Description is not null. The outer finally still
                    // runs either way.
                    try
                    {
                        // The scope is built from Params.TokenSource and disposed when the block
                        // ends, whether it completes or throws.
                        using (TokenScope scope = new TokenScope(this.Params.TokenSource))
                        {
                            // Help
                            if (tag.Equals("Help")) { help = $"{raldaDex.g[6143]}"; raldaDex.GoToWebPage($"https://help.priritia.com/function/{help}{raldaDex.HelpUrlSuffix}"); }
                            else if (tag.Equals("OK"))
                            {
                                // Validate
                                bool isValidated = await this.Validate();

                                // OK
                                if (isValidated)
                                {
                                    // Report
                                    this.Params.JsonData = this.JsonData;
                                    // Only a validated run copies the freshly built JsonData to
                                    // Params before GetMetaData. When Validate fails, its message
                                    // stays in Description and Params is not touched.
                                    await this.Params.GetMetaData();
                                }
                            }
                        }
                    }
                    catch (Exception ex) { if (this.Description != null) { this.Description = $"!Exception {ex.Message}"; } }
                }
                finally
                {
                    // wait for token
                    if (!raldaDex.TokenBusy) { await raldaDex.Token; }

                    // IsBusy is cleared and the page re-rendered in every case, including after an
                    // exception, so later clicks pass the IsBusy guard again.
                    this.IsBusy = false;
                    this.StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Rebuilds JsonData from scratch on each call. It returns true only when a campaign group
        /// value exists and at least two date parts are present. Otherwise it sets Description and
        /// returns false, leaving JsonData partly filled.
        /// </summary>
        private async Task<bool> Validate()
        {
            // wait for token
            if (!raldaDex.TokenBusy) { await raldaDex.Token; }

            // Arguments
            this.JsonData = new List<string>();

            // Check required
            if (!String.IsNullOrEmpty(this.AccountId))
            {
                // An account id adds two entries, each a different prefix followed by the id.
                // Without one, a single entry with no value is added instead, so the account is
                // not required here.
                this.JsonData.Add($"{raldaDex.g[6112]}{this.AccountId}");
                this.JsonData.Add($"{raldaDex.g[4872]}{this.AccountId}");
            }
            else
            {
                this.JsonData.Add($"{raldaDex.g[6113]}");
            }

            // Check required
            if (!String.IsNullOrEmpty(this.CampaignGroupId))
            {
                // A single CampaignGroupId takes precedence over CampaignGroupIds: it adds a flag
                // entry and then the prefixed id. The list form adds only the prefixed list value.
                // With neither set, validation fails.
                this.JsonData.Add($"{raldaDex.g[2823]}");
                this.JsonData.Add($"{raldaDex.g[2824]}{this.CampaignGroupId}");
            }
            else if (!String.IsNullOrEmpty(this.CampaignGroupIds))
            {
                this.JsonData.Add($"{raldaDex.g[2824]}{this.CampaignGroupIds}");
            }
            else
            {
                this.Description = $"{raldaDex.g[4855]}";
                return false;
            }

            // Check required
            if (!String.IsNullOrEmpty(this.CampaignId))
            {
                // Campaigns use the same single-over-list order but are optional; with neither
                // set, nothing is added.
                this.JsonData.Add($"{raldaDex.g[6114]}");
                this.JsonData.Add($"{raldaDex.g[4884]}{this.CampaignId}");
            }
            else if (this.CampaignIds.Length > 0)
            {
                this.JsonData.Add($"{raldaDex.g[4884]}{this.CampaignIds}");
            }

            // Add fields
            foreach (Item item in await this.GetDataSource())
            {
                // Every key from the dimension source and then the metric source is added with the
                // same prefix, in that order. A null item adds the prefix with an empty key.
                this.JsonData.Add($"{raldaDex.g[5611]}{item?.Key}");
            }
            foreach (Item item in await this.GetMetricDataSource())
            {
                this.JsonData.Add($"{raldaDex.g[5611]}{item?.Key}");
            }

            // Add dates
            int dateCount = 0;
            // Mode 0 compares the selected preset against eleven preset strings and adds the
            // matching fixed entry. It counts as two date parts whether or not any preset matched.
            if (this.DateRangeMode == 0)
            {
                if (this.SelectedDateRange == $"{raldaDex.g[423]}") { this.JsonData.Add($"{raldaDex.g[6115]}"); }
                if (this.SelectedDateRange == $"{raldaDex.g[424]}") { this.JsonData.Add($"{raldaDex.g[6116]}"); }
                if (this.SelectedDateRange == $"{raldaDex.g[2211]}") { this.JsonData.Add($"{raldaDex.g[6117]}"); }
                if (this.SelectedDateRange == $"{raldaDex.g[4879]}") { this.JsonData.Add($"{raldaDex.g[6118]}"); }
                if (this.SelectedDateRange == $"{raldaDex.g[4880]}") { this.JsonData.Add($"{raldaDex.g[6119]}"); }
                if (this.SelectedDateRange == $"{raldaDex.g[2217]}") { this.JsonData.Add($"{raldaDex.g[6120]}"); }
                if (this.SelectedDateRange == $"{raldaDex.g[427]}") { this.JsonData.Add($"{raldaDex.g[6121]}"); }
                if (this.SelectedDateRange == $"{raldaDex.g[5677]}") { this.JsonData.Add($"{raldaDex.g[6122]}"); }
                if (this.SelectedDateRange == $"{raldaDex.g[5679]}") { this.JsonData.Add($"{raldaDex.g[6123]}"); }
                if (this.SelectedDateRange == $"{raldaDex.g[5680]}") { this.JsonData.Add($"{raldaDex.g[6124]}"); }
                if (this.SelectedDateRange == $"{raldaDex.g[6111]}") { this.JsonData.Add($"{raldaDex.g[6125]}"); }
                dateCount = 2;
            }
            else
            {
                // Start date
                if (this.UseStartDate)
                {
                    // In custom mode, start, duration and end each add one to dateCount only when
                    // they produce an entry, so any two of the three pass the check below. For
                    // example, a start and a duration give 2 and pass, while a start alone gives 1
                    // and fails. A fixed-date type with no StartDate value adds nothing. Dates are
                    // written as yyyy-MM-dd.
                    if (this.StartDateType == $"{raldaDex.g[949]}" && this.StartDate.HasValue)
                    {
                        this.JsonData.Add($"{raldaDex.g[4895]}{this.StartDate.Value.ToString("yyyy-MM-dd")}");
                        dateCount++;
                    }
                    else if (this.StartDateType == $"{raldaDex.g[950]}")
                    {
                        this.JsonData.Add($"{raldaDex.g[4896]}{this.StartDateDaysAgo}");
                        dateCount++;
                    }
                    else if (this.StartDateType == $"{raldaDex.g[951]}")
                    {
                        this.JsonData.Add($"{raldaDex.g[4897]}{this.StartDateExpression}");
                        dateCount++;
                    }
                }

                // Duration
                if (this.UseDuration)
                {
                    // Duration writes count and unit as two entries but counts as only one date
                    // part.
                    this.JsonData.Add($"{raldaDex.g[4898]}{this.DurationCount}");
                    this.JsonData.Add($"{raldaDex.g[4899]}{this.DurationUnit}");
                    dateCount++;
                }

                // End date
                if (this.UseEndDate)
                {
                    if (this.EndDateType == $"{raldaDex.g[954]}" && this.EndDate.HasValue)
                    {
                        this.JsonData.Add($"{raldaDex.g[4900]}{this.EndDate.Value.ToString("yyyy-MM-dd")}");
                        dateCount++;
                    }
                    else if (this.EndDateType == $"{raldaDex.g[955]}")
                    {
                        this.JsonData.Add($"{raldaDex.g[4901]}{this.EndDateDaysAgo}");
                        dateCount++;
                    }
                    else if (this.EndDateType == $"{raldaDex.g[956]}")
                    {
                        this.JsonData.Add($"{raldaDex.g[4902]}{this.EndDateExpression}");
                        dateCount++;
                    }
                }
            }
            // Fewer than two date parts sets the date error message and fails validation.
            if (dateCount < 2)
            {
                this.Description = $"{raldaDex.g[5637]}";
                return false;
            }

            // Add accounts
            if (this.AccountLoc != this.DefaultLoc)
            {
                string accountLoc = this.AccountLoc;
                if (!String.IsNullOrEmpty(accountLoc))
                {
                    // Only the text after the last separator is kept. If the separator is absent,
                    // LastIndexOf gives -1 and the whole string is used. Nothing is added when the
                    // location equals DefaultLoc or is empty.
                    this.JsonData.Add($"{raldaDex.g[6126]}{accountLoc.Substring((accountLoc.LastIndexOf(raldaDex.g[288]) + 1))}");
                }
            }

            // Add campaigns
            if (this.CampaignIdLoc != this.DefaultLoc)
            {
                string campaignIdLoc = this.CampaignIdLoc;
                if (!String.IsNullOrEmpty(campaignIdLoc))
                {
                    // Campaign locations use the same trimming and skip rules as accounts.
                    this.JsonData.Add($"{raldaDex.g[6127]}{campaignIdLoc.Substring((campaignIdLoc.LastIndexOf(raldaDex.g[288]) + 1))}");
                }
            }

            // Add creatives
            if (this.CreativeIdLoc != this.DefaultLoc)
            {
                string creativeIdLoc = this.CreativeIdLoc;
                if (!String.IsNullOrEmpty(creativeIdLoc))
                {
                    // Creative locations use the same trimming and skip rules as accounts.
                    this.JsonData.Add($"{raldaDex.g[6128]}{creativeIdLoc.Substring((creativeIdLoc.LastIndexOf(raldaDex.g[288]) + 1))}");
                }
            }

            // Add output
            string output = this.OutputLoc;
            if (!String.IsNullOrEmpty(output))
            {
                this.JsonData.Add($"{raldaDex.g[5936]}{output}");
                // Output is optional. When it is set, the location entry is followed by one of two
                // type entries, chosen by whether SelectedTypeLoc matches a given type string.
                if (this.SelectedTypeLoc == $"{raldaDex.g[906]}") { this.JsonData.Add($"{raldaDex.g[6129]}"); } else { this.JsonData.Add($"{raldaDex.g[6130]}"); }
            }

            // Add note
            this.JsonData.Add($"{raldaDex.g[6131]}");

            // wait for token
            if (!raldaDex.TokenBusy) { await raldaDex.Token; }

            // OK
            return true;
        }

        /// <summary>
        /// Returns a copy of DataSource. When DataSourceBox exists, its GetDataList result is used
        /// instead, and a null list gives an empty list rather than falling back to DataSource.
        /// </summary>
        private async Task<List<Item>> GetDataSource()
        {
            // wait for token
            if (!raldaDex.TokenBusy) { await raldaDex.Token; }

            List<Item> items = this.DataSource.ToList();
            if (this.DataSourceBox != null)
            {
                IEnumerable<Item> list = this.DataSourceBox.GetDataList();
                if (list == null) { items = new List<Item>(); } else { items = list.ToList(); }
            }
            return items;
        }

        /// <summary>
        /// Handles a dropdown selection. It stores the chosen item's key as SelectedDimension (null
        /// when ItemData is null) and reloads account rows with the scope's token source. It uses
        /// the same busy, error and finally handling as OnButtonClick. A null args does nothing,
        /// not even a re-render.
        /// </summary>
        private async Task OnSelected(Syncfusion.Blazor.DropDowns.SelectEventArgs<Item> args)
        {
            if (args != null)
            {
                this.Description = Reports.description;
                this.IsBusy = true;
                await this.InvokeAsync(this.StateHasChanged);
                await Task.Delay(50);

                try
                {
                    try
                    {
                        using (TokenScope scope = new TokenScope(this.Params.TokenSource))
                        {
                            // Selected
                            string key = args.ItemData?.Key;

                            // Set
                            this.SelectedDimension = key;

                            // Get filters
                            await this.GetAccountRows(scope.TokenSource);
                        }
                    }
                    catch (Exception ex) { if (this.Description != null) { this.Description = $"!Exception {ex.Message}"; } }
                }
                finally
                {
                    // wait for token
                    if (!raldaDex.TokenBusy) { await raldaDex.Token; }

                    this.IsBusy = false;
                    this.StateHasChanged();
                }
            }
        }
    }
}
