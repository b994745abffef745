/*
 * Drives a report-running page in three parts. RunActionAsync builds the report arguments through
 * AdsConnector and works out a destination from the workbook id, the target id or a connector
 * lookup. Without a workbook id, it then pauses on FormSignal until the form releases it or the
 * run is cancelled, and writes the final destination back into ReportArgs. ProcessAsync runs a
 * request through a ConnectorWrapper and always clears IsBusy afterwards. LoadReportListsAsync
 * rebuilds the report, query and runnable lists for SelectedAccount from the Connector registries,
 * leaving out reports that belong to selected groups.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.FileManager;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.brabeBex
{
    [Route("/googleadwords/adsreports")]
    public partial class AdsReports : ComponentBase
    {
        /// <summary>
        /// Returns without touching any state when cts is null or already cancelled. Past that
        /// check cts is known to be non-null, which the later cts.Token use relies on. The indexer
        /// on parameters throws KeyNotFoundException when the g[46] entry is absent.
        /// </summary>
        private async Task RunActionAsync(Dictionary<string, string> parameters, string workbookId, string targetId, CancellationTokenSource cts)
        {
            if (cts != null && !cts.IsCancellationRequested)
            {
                var args = parameters[raldaDex.g[46]];

                // First UI phase: shows the action panel with the argument text and turns syncing
                // off. Destination is set to either workbookId or null, so a value left over from
                // an earlier run cannot carry into this one.
                ActionInProcess = raldaDex.g[4860];
                IsActionVisible = true;
                ActionText = args.ToString();
                Status = raldaDex.g[4861];
                IsSyncing = false;
                if (!string.IsNullOrEmpty(workbookId))
                {
                    Destination = workbookId;
                }
                else
                {
                    Destination = null;
                }
                raldaDex.Log(args.ToString());
                // InvokeAsync routes the re-render through the component's dispatcher, because
                // this method can be resumed on a thread-pool thread.
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                return;
            }
            // ConfigureAwait(false) means the following lines may run off the renderer's context,
            // which is why later UI updates go through UiContext or InvokeAsync. The g[47] key is
            // the same one set after a cancelled wait, so its presence here stops the run before
            // any destination handling.
            ReportArgs = await AdsConnector.GetArgumentsAsync(parameters, cts).ConfigureAwait(false);
            if (ReportArgs.ContainsKey(raldaDex.g[47]))
            {
                return;
            }
            // Second phase: ActionInProcess and Status trade the two strings they held in the
            // first phase, the action panel is hidden and syncing turns on.
            ActionInProcess = raldaDex.g[4861];
            IsActionVisible = false;
            ActionText = raldaDex.g[4865];
            Status = raldaDex.g[4860];
            IsSyncing = true;
            // With a workbook id, both ids are stored and the method returns without opening the
            // form. For example, workbookId "W" and an empty targetId set ReportArgs[g[580]] =
            // "W", leave g[33] untouched, and keep Destination at "W" from the first phase.
            if (!string.IsNullOrEmpty(workbookId))
            {
                if (ReportArgs.ContainsKey(raldaDex.g[580]))
                {
                    ReportArgs[raldaDex.g[580]] = workbookId;
                }
                else
                {

                    ReportArgs.Add(raldaDex.g[580], workbookId);
                }
                if (!string.IsNullOrEmpty(targetId))
                {
                    if (ReportArgs.ContainsKey(raldaDex.g[33]))
                    {
                        ReportArgs[raldaDex.g[33]] = targetId;
                    }
                    else
                    {

                        ReportArgs.Add(raldaDex.g[33], targetId);
                    }
                }
                return;
            }
            else
            {
                // Without a workbook id, an explicit targetId is used directly. Otherwise the
                // connector is asked for one. If both are empty, Destination stays null until the
                // fallback below.
                if (!string.IsNullOrEmpty(targetId))
                {
                    if (ReportArgs.ContainsKey(raldaDex.g[33]))
                    {
                        ReportArgs[raldaDex.g[33]] = targetId;
                    }
                    else
                    {

                        ReportArgs.Add(raldaDex.g[33], targetId);
                    }
                    Destination = targetId; // It is already filled in, so if there is no workbook id, use this one
                }
                else
                {
                    // GetTargetAsync receives ReportArgs as already returned by GetArgumentsAsync,
                    // so the target it picks can depend on those arguments.
                    targetId = await AdsConnector.GetTargetAsync(ReportArgs, cts).ConfigureAwait(false);

                    if (!string.IsNullOrEmpty(targetId))
                    {
                        if (ReportArgs.ContainsKey(raldaDex.g[33]))
                        {
                            ReportArgs[raldaDex.g[33]] = targetId;
                        }
                        else
                        {
                            ReportArgs.Add(raldaDex.g[33], targetId);
                        }
                        Destination = targetId;
                    }
                }
            }

            // Gives the form a destination to show when neither a workbook nor a target supplied
            // one.
            if (string.IsNullOrEmpty(Destination))
            {
                Destination = raldaDex.g[181];
            }
            try
            {
                try
                {
                    // A count of 1 means the semaphore holds a free slot, for example from a
                    // Release with no waiter. Replacing it with a fresh zero-count semaphore makes
                    // the WaitAsync below actually block until the form releases it. A null
                    // FormSignal skips the wait entirely.
                    if (FormSignal != null && FormSignal.CurrentCount == 1)
                    {
                        FormSignal = new SemaphoreSlim(0, 1);
                    }
                    // The direct StateHasChanged call below does not switch contexts itself,
                    // unlike InvokeAsync, so the await on UiContext comes first unless
                    // SkipContextSwitch is set.
                    if (!raldaDex.SkipContextSwitch)
                        await raldaDex.UiContext;
                    // Clearing IsBusy hands control to the form while this method waits.
                    // Cancelling cts makes WaitAsync throw OperationCanceledException, which the
                    // empty catch absorbs so execution falls through to the cancellation check
                    // below.
                    IsBusy = false;
                    StateHasChanged();
                    if (FormSignal != null)
                    {
                        await FormSignal.WaitAsync(cts.Token);
                    }
                }
                catch
                {
                }
            }
            finally
            {
                // Runs whether the wait ended by release, cancellation or any other exception, so
                // the page always returns to busy before the arguments are finalised.
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }
            // Cancellation writes g[48] under g[47] through the indexer, which adds or overwrites
            // the key. Otherwise Destination is re-read, because the form may have changed it
            // during the wait. For example, "  X " is trimmed to "X" and stored under g[580],
            // while an all-blank value falls back to g[181].
            if (cts == null || cts.IsCancellationRequested)
            {
                ReportArgs[raldaDex.g[47]] = raldaDex.g[48];
            }
            else if (!ReportArgs.ContainsKey(raldaDex.g[47]))
            {
                workbookId = Destination?.Trim();
                if (string.IsNullOrWhiteSpace(workbookId))
                {
                    workbookId = raldaDex.g[181];
                }
                if (ReportArgs.ContainsKey(raldaDex.g[580]))
                {
                    ReportArgs[raldaDex.g[580]] = workbookId;
                }
                else
                {
                    ReportArgs.Add(raldaDex.g[580], workbookId);
                }
            }
        }

        /// <summary>
        /// The using block disposes the wrapper even when ExecuteAsync throws. An exception is
        /// recorded only when ErrorMessage is already non-null; when it is null, the exception is
        /// dropped with no message.
        /// </summary>
        private async Task ProcessAsync(string args)
        {
            try
            {
                try
                {
                    using (var wrapper = new ConnectorWrapper(Host.Handle))
                    {
                        await ExecuteAsync(args, wrapper.Handle);
                    }
                }
                catch (Exception ex)
                {
                    if (ErrorMessage != null) { ErrorMessage = "!Exception " + ex?.Message; }
                }
            }
            finally
            {
                // Runs after success and after failure alike, so IsBusy is always cleared and the
                // page re-rendered on the UI context.
                if (!raldaDex.SkipContextSwitch)
                    await raldaDex.UiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Mutates the bound lists, so it first moves to the UI context unless SkipContextSwitch is
        /// set. With no SelectedAccount the five lists stay empty, while RunnableReports and
        /// SelectedReport keep their previous values because the return comes before they are
        /// rebuilt.
        /// </summary>
        private async Task LoadReportListsAsync()
        {
            if (!raldaDex.SkipContextSwitch)
                await raldaDex.UiContext;
            ReportItems.Clear();
            OtherReportItems.Clear();
            QueryItems.Clear();
            ColumnItems.Clear();
            FilterItems.Clear();
            if (SelectedAccount == null)
            {
                return;
            }
            string account = SelectedAccount;
            // An account missing from Connector.Accounts skips all list building but still reaches
            // the RunnableReports rebuild below.
            if (Connector.Accounts.ContainsKey(account))
            {
                var cs = Connector.Accounts[account];
                // For accounts ending in g[5889], AccountInfo is g[5890] followed by the
                // sub-accounts joined with g[1331]. For example, sub-accounts ["a","b"] give
                // g[5890] + "a" + g[1331] + "b", and no sub-accounts leaves just g[5890].
                if (account.EndsWith(raldaDex.g[5889]))
                {
                    AccountInfo = raldaDex.g[5890];
                    for (int i = 0; i < cs.SubAccounts.Count; i++)
                    {
                        if (i > 0)
                        {
                            AccountInfo += raldaDex.g[1331];
                        }
                        AccountInfo += cs.SubAccounts[i];
                    }
                }
                else
                {
                    AccountInfo = raldaDex.g[5891];
                }
                if (cs.Reports.Contains(raldaDex.g[5892]))
                {
                    HasFlaggedReport = true;
                }
                else
                {
                    HasFlaggedReport = false;
                }
                // Collects every report name belonging to a group picked in either selector,
                // without duplicates. Groups G1 = [r1, r2] and G2 = [r2, r3] give [r1, r2, r3].
                // Names in this list are kept out of the listings below, so a report already
                // covered by a selected group is not offered again.
                List<string> rpts = new List<string>();
                foreach (Item item in await GetSelectedReportsAsync())
                {
                    if (item?.Key != null && cs.ReportGroups.ContainsKey(item.Key))
                    {
                        foreach (var r in cs.ReportGroups[item.Key])
                        {
                            if (!rpts.Contains(r))
                            {
                                rpts.Add(r);
                            }
                        }
                    }
                }
                foreach (Item item in await GetSelectedExtraReportsAsync())
                {
                    if (item?.Key != null && cs.ReportGroups.ContainsKey(item.Key))
                    {
                        foreach (var r in cs.ReportGroups[item.Key])
                        {
                            if (!rpts.Contains(r))
                            {
                                rpts.Add(r);
                            }
                        }
                    }
                }
                // AdsReportTypes is checked before AnalyticsReportTypes. The label comes from
                // GetDisplayName after Replace removes every g[3605]. Names not starting with
                // g[3605] get the g[5893] prefix, and g[3606] is then removed from the label. The
                // same Item can go into both QueryItems and ReportItems.
                foreach (string r in cs.Reports)
                {
                    if (!rpts.Contains(r))
                    {
                        if (Connector.AdsReportTypes.ContainsKey(r))
                        {
                            ReportDefinition rpt = Connector.AdsReportTypes[r];
                            string value = Connector.GetDisplayName(r.Replace(raldaDex.g[3605], string.Empty));
                            if (!r.StartsWith(raldaDex.g[3605]))
                            {
                                value = raldaDex.g[5893] + value;
                            }
                            Item rp = new Item(r, value.Replace(raldaDex.g[3606], string.Empty));
                            if (rpt.InQueryList)
                            {
                                QueryItems.Add(rp);
                            }
                            if (rpt.InReportList)
                            {
                                ReportItems.Add(rp);
                            }

                        }
                        else if (Connector.AnalyticsReportTypes.ContainsKey(r))
                        {
                            ReportDefinition rpt = Connector.AnalyticsReportTypes[r];
                            string value = Connector.GetDisplayName(r.Replace(raldaDex.g[3605], string.Empty));
                            if (!r.StartsWith(raldaDex.g[3605]))
                            {
                                value = raldaDex.g[5893] + value;
                            }
                            Item rp = new Item(r, value.Replace(raldaDex.g[3606], string.Empty));
                            if (rpt.InQueryList)
                            {
                                QueryItems.Add(rp);
                            }
                            if (rpt.InReportList)
                            {
                                ReportItems.Add(rp);
                            }
                        }
                    }

                }
                // The account prefix is account + g[288] and is removed only from the start
                // through Substring, unlike the Replace used above. For example, a name equal to
                // the account, g[288] and then "Sales" is labelled from "Sales", while a name
                // without that prefix keeps its full text and gets g[5893].
                foreach (string r in cs.AnalyticsReports)
                {
                    if (!rpts.Contains(r))
                    {
                        if (Connector.AnalyticsReportTypes.ContainsKey(r))
                        {
                            ReportDefinition rpt = Connector.AnalyticsReportTypes[r];
                            string raw = r;
                            if (raw.StartsWith(account + raldaDex.g[288]))
                            {
                                raw = raw.Substring((account + raldaDex.g[288]).Length);
                            }
                            string value = Connector.GetDisplayName(raw);
                            if (!r.StartsWith(account + raldaDex.g[288]))
                            {
                                value = raldaDex.g[5893] + value;
                            }
                            Item rp = new Item(r, value.Replace(raldaDex.g[3606], string.Empty));
                            if (rpt.InQueryList)
                            {
                                QueryItems.Add(rp);
                            }
                            if (rpt.InReportList)
                            {
                                // A report with sub-reports is replaced in ReportItems by its
                                // sub-reports, and continue keeps the parent out. It can still
                                // have been added to QueryItems just before. The discarded indexer
                                // lookup throws KeyNotFoundException for any sub-report missing
                                // from AnalyticsReportTypes. Sub-reports without the account
                                // prefix are labelled with their raw name rather than a display
                                // name.
                                if (rpt.SubReports.Count > 0)
                                {
                                    foreach (string rpt2 in rpt.SubReports)
                                    {
                                        _ = Connector.AnalyticsReportTypes[rpt2];
                                        string val = rpt2;
                                        if (rpt2.StartsWith(account + raldaDex.g[288]))
                                        {
                                            val = Connector.GetDisplayName(rpt2.Substring((account + raldaDex.g[288]).Length));
                                        }
                                        else
                                        {
                                            val = raldaDex.g[5893] + rpt2;
                                        }
                                        Item rp3 = new Item(rpt2, val.Replace(raldaDex.g[3606], string.Empty));
                                        ReportItems.Add(rp3);
                                    }
                                    continue;
                                }
                                ReportItems.Add(rp);
                            }
                        }
                    }
                }
                // Here the rpts check is made against the related account's name, not a report
                // name. Each related account's analytics reports get the same labelling, with the
                // prefix still taken from the selected account, so their reports carry g[5893]
                // unless their names start with it.
                foreach (string r in cs.RelatedAccounts)
                {
                    if (!rpts.Contains(r))
                    {
                        if (Connector.Accounts.ContainsKey(r))
                        {
                            foreach (string r2 in Connector.Accounts[r].AnalyticsReports)
                            {
                                if (Connector.AnalyticsReportTypes.ContainsKey(r2))
                                {
                                    ReportDefinition rpt = Connector.AnalyticsReportTypes[r2];
                                    string raw = r2;
                                    if (raw.StartsWith(account + raldaDex.g[288]))
                                    {
                                        raw = raw.Substring((account + raldaDex.g[288]).Length);
                                    }
                                    string value = Connector.GetDisplayName(raw);
                                    if (!r2.StartsWith(account + raldaDex.g[288]))
                                    {
                                        value = raldaDex.g[5893] + value;
                                    }
                                    Item rp = new Item(r2, value.Replace(raldaDex.g[3606], string.Empty));
                                    if (rpt.InQueryList)
                                    {
                                        QueryItems.Add(rp);
                                    }
                                    if (rpt.InReportList)
                                    {
                                        ReportItems.Add(rp);
                                    }
                                }
                            }
                        }
                    }
                }
                // Follows the same steps as the related-account loop, taking its accounts from
                // cs.SubAccounts instead.
                foreach (string r in cs.SubAccounts)
                {
                    if (!rpts.Contains(r))
                    {
                        if (Connector.Accounts.ContainsKey(r))
                        {
                            foreach (string r2 in Connector.Accounts[r].AnalyticsReports)
                            {
                                if (Connector.AnalyticsReportTypes.ContainsKey(r2))
                                {
                                    ReportDefinition rpt = Connector.AnalyticsReportTypes[r2];
                                    string raw = r2;
                                    if (raw.StartsWith(account + raldaDex.g[288]))
                                    {
                                        raw = raw.Substring((account + raldaDex.g[288]).Length);
                                    }
                                    string value = Connector.GetDisplayName(raw);
                                    if (!r2.StartsWith(account + raldaDex.g[288]))
                                    {
                                        value = raldaDex.g[5893] + value;
                                    }
                                    Item rp = new Item(r2, value.Replace(raldaDex.g[3606], string.Empty));
                                    if (rpt.InQueryList)
                                    {
                                        QueryItems.Add(rp);
                                    }
                                    if (rpt.InReportList)
                                    {
                                        ReportItems.Add(rp);
                                    }
                                }
                            }
                        }
                    }
                }
                // Extra reports use g[3604] as their prefix, and their report-list entries go to
                // OtherReportItems rather than ReportItems.
                foreach (string r in cs.ExtraReports)
                {
                    if (!rpts.Contains(r))
                    {
                        if (Connector.ExtraReportTypes.ContainsKey(r))
                        {
                            ReportDefinition rpt = Connector.ExtraReportTypes[r];
                            string value = Connector.GetDisplayName(r.Replace(raldaDex.g[3604], string.Empty));
                            if (!r.StartsWith(raldaDex.g[3604]))
                            {
                                value = raldaDex.g[5893] + value;
                            }
                            Item rp = new Item(r, value.Replace(raldaDex.g[3606], string.Empty));
                            if (rpt.InQueryList)
                            {
                                QueryItems.Add(rp);
                            }
                            if (rpt.InReportList)
                            {
                                OtherReportItems.Add(rp);
                            }

                        }
                    }

                }


            }
            // The groups are read again after the lists are rebuilt. When a key exists in both
            // AdsReportTypes and AnalyticsReportTypes, the analytics definition wins because it is
            // assigned second. Only definitions with IsRunnable set are kept.
            RunnableReports.Clear();
            foreach (Item item in await GetSelectedReportsAsync())
            {
                if (item?.Key != null)
                {
                    ReportDefinition rpt = null;
                    if (Connector.AdsReportTypes.ContainsKey(item.Key))
                    {
                        rpt = Connector.AdsReportTypes[item.Key];
                    }
                    if (Connector.AnalyticsReportTypes.ContainsKey(item.Key))
                    {
                        rpt = Connector.AnalyticsReportTypes[item.Key];
                    }

                    if (rpt != null && rpt.IsRunnable)
                    {
                        RunnableReports.Add(new Item(item.Key, item.Value));
                    }

                }
            }
            // Extra selections are looked up only in ExtraReportTypes, so a key registered only
            // elsewhere is never treated as runnable here.
            foreach (Item item in await GetSelectedExtraReportsAsync())
            {
                if (item?.Key != null)
                {
                    ReportDefinition rpt = null;
                    if (Connector.ExtraReportTypes.ContainsKey(item.Key))
                    {
                        rpt = Connector.ExtraReportTypes[item.Key];
                    }
                    if (rpt != null && rpt.IsRunnable)
                    {
                        RunnableReports.Add(new Item(item.Key, item.Value));
                    }
                }
            }
            // The first runnable report becomes the selection. When none are runnable,
            // SelectedReport keeps whatever value it had before.
            if (RunnableReports.Count > 0)
            {
                SelectedReport = RunnableReports[0].Key;
            }
        }
    }
}
