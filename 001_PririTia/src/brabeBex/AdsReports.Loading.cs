/*
 * Prepares the AdsReports component on its first render. InitializeAsync loads account names and
 * fills Aewyv with the ResourceFields keys in sorted order, each paired with its display name. It
 * then either hands Connector.StepLines to Ae7qWKb or, when there are no step lines, restores
 * state for the first account through AeQZj1y and AevK. IsBusy stays true for the whole run and is
 * cleared only after the shared raldaDex load has finished, the same load LoadListAsync waits for.
 */
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using PririTia.brabeBex;

namespace PririTia.brabeBex
{
    #region Razor Formatting

    public partial class AdsReports : ComponentBase
    {

        /// <summary>
        /// Waits for the shared raldaDex load to finish before reading AeQ6bXG, so the list is
        /// never built from half-loaded data.
        /// </summary>
        private async Task<List<string>> LoadListAsync()
        {
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;

            // The spread makes a new list, so later changes to LDataList leave AeQ6bXG untouched.
            List<string> LDataList = [.. AeQ6bXG];
            // When Ae3q3k4zq is set, its list replaces AeQ6bXG outright, and a null result gives
            // an empty list rather than the default one.
            if (Ae3q3k4zq != null)
            {
                IEnumerable<string> CustomTaskList = Ae3q3k4zq.GetDataList();
                if (CustomTaskList == null)
                    LDataList = [];
                else
                    LDataList = [.. CustomTaskList];
            }
            return LDataList;
        }

        private async Task InitializeAsync(bool firstRender)
        {
            // Only the first render loads data; later renders return at once and leave IsBusy
            // unchanged.
            if (!firstRender)
                return;

            IsBusy = true;

            try
            {
                try
                {
                    LoadAccountNames();

                    // Fewer than 10 entries in ResourceFields triggers a refill before the keys are read.
                    if (Connector.ResourceFields.Count < 10)
                        Connector.Current.Ae6q2vq7z();

                    List<string> LSortedList = [];
                    foreach (string LKey in Connector.ResourceFields.Keys)
                        LSortedList.Add(LKey);
                    // Sorting puts Aewyv in alphabetical order, whatever order the dictionary
                    // yields its keys in.
                    LSortedList.Sort();

                    foreach (string S in LSortedList)
                        Aewyv.Add(new Item(S, Connector.DisplayNameFromSnakeCase(S)));

                    LoadAccountNames();

                    // When Connector.StepLines has entries, they take over and the stored-task
                    // restore below is skipped.
                    if (Connector.StepLines.Count > 0)
                    {
                        await Ae7qWKb(Connector.StepLines, HostWindow.AebQxk);
                        return;
                    }

                    if (AccountNames.Count > 0)
                    {
                        SelectedAccount = AccountNames[0];
                        AccountName = SelectedAccount;
                        // A leading '*' is dropped from AccountName, while SelectedAccount keeps
                        // the name as it appears in AccountNames.
                        if (AccountName.StartsWith('*'))
                            AccountName = AccountName.Substring(1);
                        Aeqb4z0k = await AeQZj1y(HostWindow.AebQxk);
                        if (Aeqb4z0k == raldaDex.g[47])
                        {
                            Ae2x0yBX = null;
                        }
                        else
                            Ae2x0yBX = Aeqb4z0k;

                        Ae7jyY = raldaDex.g[3366];
                        await AevK();
                    }
                }
                catch (Exception ex)
                {
                    // The message, prefixed with '!', is written only when Ae1j1bbW already holds
                    // a value.
                    if (Ae1j1bbW != null)
                        Ae1j1bbW = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Runs on every path, including the early return after Ae7qWKb and after an
                // exception, so IsBusy is cleared only once the raldaDex load is done.
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }
    }
    #endregion
}
