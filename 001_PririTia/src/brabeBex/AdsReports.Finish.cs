/*
 * Runs the finishing step of a report-manager component: a tag chosen by the caller picks one of
 * three actions, which are removing selected campaign rows, removing selected ad group rows, or
 * refreshing account data through Connector.Current. CompleteAsync runs these under an IsBusy
 * guard and a CancelScope, and puts status text or an exception message in Ae1j1bbW. CancelAsync
 * handles the other tags. It can cancel ActionCancellation even while busy, and when idle it
 * stores an entered value in LoginResult and releases ReferenceNameGate. Both methods await
 * raldaDex.Ae6k6q7zK while raldaDex.Ae8xbQZ is false before clearing IsBusy and re-rendering.
 */
using Microsoft.AspNetCore.Components;

namespace PririTia.brabeBex
{
    /// <summary>
    /// Manager to manage the reports of CampaignReports and AdgroupReports.
    /// </summary>
    public partial class AdsReports : ComponentBase
    {
        #region private functions

        /// <summary>
        /// Handles the action given by the tag.
        /// </summary>
        /// <param name="tag">The tag of action.</param>
        /// <returns>The asynchronous task.</returns>
        private async Task CompleteAsync(object tag)
        {
            try
            {
                // A second call while busy returns here, before any state is changed, so the
                // running action keeps IsBusy and its status text.
                if (IsBusy)
                {
                    return;
                }
                Ae1j1bbW = description;
                IsBusy = true;
                // The busy state is rendered first, and the short delay yields so the page can
                // show it before the long work starts.
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);
                using CancelScope cancelScope = new(HostWindow.AebQxk);
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }
                if (tag.Equals(raldaDex.g[5045]))
                {
                    if (Ae4jJv != null)
                    {
                        // Example: selected keys ["a","c"] against rows a, b, c give itemset [a,
                        // c]. Keys with no matching row are ignored.
                        List<string> listitemKey = Ae4jJv.ToList();
                        if (listitemKey.Count > 0)
                        {
                            List<Item>? campaignReports = Ae0yXq.GetDataList()?.ToList() ?? [];
                            List<Item> itemset = [];
                            foreach (Item item in campaignReports)
                            {
                                if (listitemKey.Contains(item.Key))
                                {
                                    itemset.Add(item);
                                }
                            }
                            if (itemset.Count > 0)
                            {
                                // Rows are removed only when at least one key matched. AeGzJ is
                                // then rebuilt from Aejjj, and if Aejjj returns null the old AeGzJ
                                // rows stay.
                                await Ae0yXq.RemoveItemAsync(itemset);
                                List<Item>? campaignItems = await Aejjj();
                                if (campaignItems != null)
                                {
                                    AeGzJ.Clear();
                                    foreach (Item item in campaignItems)
                                    {
                                        AeGzJ.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (tag.Equals(raldaDex.g[5046]))
                {
                    if (Ae8kx4y != null)
                    {
                        // Works like the campaign branch, but on AeQZw4q, with the reload from
                        // AeK5xV filling AeQx3q1y.
                        List<string>? listitemKey = Ae8kx4y.ToList();
                        if (listitemKey.Count > 0)
                        {
                            List<Item>? adgroupReports = AeQZw4q.GetDataList()?.ToList() ?? [];
                            List<Item> itemset = [];
                            foreach (Item item in adgroupReports)
                            {
                                if (listitemKey.Contains(item.Key))
                                {
                                    itemset.Add(item);
                                }
                            }
                            if (itemset.Count > 0)
                            {
                                await AeQZw4q.RemoveItemAsync(itemset);
                                List<Item>? adgroupItems = await AeK5xV();
                                if (adgroupItems != null)
                                {
                                    AeQx3q1y.Clear();
                                    foreach (Item item in adgroupItems)
                                    {
                                        AeQx3q1y.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (tag.Equals(raldaDex.g[5894]))
                {
                    // test stays null unless both AccountName and Ae2x0yBX are found, and the null
                    // is then passed to every Connector call below.
                    string? test = null;
                    if (Connector.CustomersByProfile.ContainsKey(AccountName))
                    {
                        Dictionary<string, AdsCustomer>? montageSet = Connector.CustomersByProfile[AccountName];
                        if (montageSet.ContainsKey(Ae2x0yBX))
                        {
                            test = montageSet[Ae2x0yBX].loginCustomerId;
                        }
                    }
                    Ae1j1bbW = raldaDex.g[5895];
                    await InvokeAsync(StateHasChanged);
                    if (!string.IsNullOrEmpty(AccountName))
                    {
                        // The file under raldaDex.UserRoot is first handled with a null value, and
                        // then AeqjgB gets a single line holding raldaDex.g[3598] followed by the
                        // quoted ApiBaseUrl.
                        string tblName = raldaDex.CombinePath(raldaDex.UserRoot, raldaDex.g[3596]);
                        raldaDex.AekVGY(tblName, null);
                        List<string> valueset =
                        [
                            raldaDex.g[3598] + "\"" + Connector.Current.ApiBaseUrl + "\""
                        ];
                        raldaDex.AeqjgB(tblName, valueset);
                        // The nine calls run one after another with the same account, customer and
                        // token, so a cancellation or exception stops the rest and goes to the
                        // catch.
                        await Connector.Current.AeVV5x(AccountName, cancelScope.AebQxk);
                        await Connector.Current.AeYKB(AccountName, Ae2x0yBX, test, cancelScope.AebQxk);
                        await Connector.Current.Aeb1xG(AccountName, Ae2x0yBX, test, cancelScope.AebQxk);
                        await Connector.Current.AeBkZ(AccountName, Ae2x0yBX, test, cancelScope.AebQxk);
                        await Connector.Current.Ae1qZ7j(AccountName, Ae2x0yBX, test, cancelScope.AebQxk);
                        await Connector.Current.Ae7x1xq(AccountName, Ae2x0yBX, test, cancelScope.AebQxk);
                        await Connector.Current.AeX0z(AccountName, Ae2x0yBX, test, cancelScope.AebQxk);
                        await Connector.Current.AeX8q(AccountName, Ae2x0yBX, test, cancelScope.AebQxk);
                        await Connector.Current.AeGyQ(AccountName, Ae2x0yBX, test, cancelScope.AebQxk);
                        if (!raldaDex.Ae8xbQZ)
                        {
                            await raldaDex.Ae6k6q7zK;
                        }
                        // Aewyv is refilled from the ResourceFields keys, sorted with the default
                        // string comparer, and each Item pairs a key with its display name from
                        // DisplayNameFromSnakeCase.
                        Aewyv.Clear();
                        List<string> optionsetStr = [];
                        foreach (string optionStr in Connector.ResourceFields.Keys)
                        {
                            optionsetStr.Add(optionStr);
                        }
                        optionsetStr.Sort();
                        foreach (string optionStr in optionsetStr)
                        {
                            Aewyv.Add(new Item(optionStr, Connector.DisplayNameFromSnakeCase(optionStr)));
                        }
                        Ae7jyY = raldaDex.g[3366];
                        await AevK();
                        // This status is set only when every step above has finished without
                        // throwing.
                        Ae1j1bbW = raldaDex.g[5896];
                    }
                }
            }
            catch (Exception err)
            {
                // The exception text replaces the status only when the status is not null.
                if (Ae1j1bbW != null)
                {
                    Ae1j1bbW = "!Exception " + err?.Message;
                }
            }
            // This runs after success and after a caught exception, so IsBusy is always cleared
            // once the guard at the top has been passed.
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>
        /// Cancels the running action or goes on with the entered value.
        /// </summary>
        /// <param name="tag">The tag of action.</param>
        /// <returns>The asynchronous task.</returns>
        private async Task CancelAsync(object tag)
        {
            // The status goes back to description on every call, before any tag check.
            Ae1j1bbW = description;
            // This branch comes before the busy check so that a running CompleteAsync can be
            // cancelled. LoginResult is added to or updated, so repeated calls never throw on a
            // duplicate key.
            if (tag.Equals(raldaDex.g[4868]))
            {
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
                    // Cancel is skipped when it was already requested, so a second cancel request
                    // has no further effect.
                    if (!ActionCancellation.IsCancellationRequested)
                    {
                        ActionCancellation.Cancel();
                    }
                }
            }
            // A value tag that arrives while busy is dropped, so LoginResult and the gate stay
            // unchanged.
            if (IsBusy)
            {
                return;
            }
            // An empty or null Ae1kz9z leaves LoginResult, the gate and AeQKqY as they are.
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
                    // Release is called only when the count is 0, so repeated calls from here
                    // never raise the gate's count above 1.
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
            IsBusy = false;
            StateHasChanged();
        }
        #endregion private functions
    }
}
