/*
 * Backs a Blazor report page where the user picks an account location and sees its metrics. On the
 * first render it loads either the connector's accounts or the locations of the first listed
 * account. Selecting a location fetches that location's metrics, and dialog buttons cancel, open
 * help or build a result before closing the host. Each async path sets IsBusy, catches errors into
 * StatusMessage, and in a finally block returns to the UI context before clearing IsBusy and
 * re-rendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using DynamicExperience;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.dorviRio
{
    [Route("/googlebusinessprofile/performancereport")]
    public partial class PerformanceReport : ComponentBase
    {
        /// <summary>
        /// Returns the grid's current rows when a grid exists, otherwise a copy of lItems.
        /// </summary>
        public async Task<List<Item>> GetData()
        {
            if (!raldaDex.SkipContextSwitch) await raldaDex.UiContext;

            var l = lItems.ToList();

            if (dgrDataGrid != null)
            {
                var la = dgrDataGrid.GetDataList();
                // A null grid list yields an empty list rather than falling back to lItems.
                l = la == null ? [] : la.ToList();
            }

            return l;
        }

        public async Task OnSchemaSelected(SelectEventArgs<string> args)
        {
            StatusMessage = BusyMessage;

            try
            {
                try
                {
                    using var scope = new CancellationScope(Host.Cancellation);

                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    // The short delay lets the busy state render before the metrics request
                    // starts.
                    await Task.Delay(50);

                    LocationId = args?.ItemData;
                    SelectedLocation = LocationId;

                    if (LocationId != null && LocationId.Contains(raldaDex.IdSeparator))
                    {
                        // Keeps the text starting three characters after where the separator
                        // begins; for example, a separator found at index 5 means the location id
                        // starts at index 8.
                        LocationId = LocationId.Substring(LocationId.IndexOf(raldaDex.IdSeparator) + 3);
                    }
                    var l = await Connector.Api.GetMetricsAsync(AccountId, LocationId, scope.Cancellation);
                    SetMetrics(l);
                }
                catch (Exception e)
                {
                    // The error text is written only when StatusMessage is not null, so a null
                    // status hides the exception.
                    if (StatusMessage != null)
                    {
                        StatusMessage = "!Exception " + e?.Message;
                    }
                }
            }
            finally
            {
                // Unless SkipContextSwitch is set, this resumes on the UI context before changing
                // component state and calling StateHasChanged.
                if (!raldaDex.SkipContextSwitch) await raldaDex.UiContext;

                IsBusy = false;
                StateHasChanged();
            }
        }

        public async Task ShowDialog(object tag)
        {
            // While a run is active, Cancel records an entry in Parameters and cancels only
            // RunCancellation. Otherwise it cancels the host token and closes the dialog.
            if (tag.Equals("Cancel"))
            {
                if (IsRunning)
                {
                    // Overwrites an existing entry or adds a new one, so Parameters never gets a
                    // duplicate key.
                    if (Parameters.ContainsKey(raldaDex.g[46]))
                    {
                        Parameters[raldaDex.g[46]] = raldaDex.g[47];
                    }
                    else
                    {
                        Parameters.Add(raldaDex.g[46], raldaDex.g[47]);
                    }

                    if (RunCancellation != null && !RunCancellation.IsCancellationRequested)
                    {
                        RunCancellation.Cancel();
                    }
                }
                else
                {
                    if (Host.Cancellation != null && !Host.Cancellation.IsCancellationRequested)
                    {
                        Host.Cancellation.Cancel();
                    }
                    await Host.CloseAsync();
                }
            }
            else
            {
                // Only one Help or OK action runs at a time, and later clicks are ignored while
                // IsBusy is set. Cancel is never blocked by this check.
                if (IsBusy) return;

                StatusMessage = BusyMessage;
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);

                try
                {
                    try
                    {
                        using var scope = new CancellationScope(Host.Cancellation);

                        if (tag.Equals("Help"))
                        {
                            raldaDex.OpenUrl("https://help.vendor-docs.example/function/" + FunctionName + raldaDex.HelpUrlSuffix);
                        }
                        else if (tag.Equals("OK"))
                        {
                            var result = await BuildFormulaAsync(scope.Cancellation);

                            // A false result leaves the dialog open so the user can correct the
                            // input.
                            if (result)
                            {
                                Host.Result = txtConnectorType;
                                await Host.CloseAsync();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (StatusMessage != null)
                        {
                            StatusMessage = "!Exception " + e?.Message;
                        }
                    }
                }
                finally
                {
                    if (!raldaDex.SkipContextSwitch) await raldaDex.UiContext;

                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The loading below runs only after the first render.
            if (!firstRender) return;

            using (var scope = new CancellationScope(Host.Cancellation))
            {
                IsBusy = true;
                await InvokeAsync(StateHasChanged);

                try
                {
                    try
                    {
                        // Lists are cleared first so a reload never mixes old entries with new
                        // ones.
                        ClearLists();

                        if (Connector.Accounts.Count > 0)
                        {
                            await LoadAccountsAsync(Connector.Accounts, scope.Cancellation);
                        }
                        else
                        {
                            if (AccountList.Count > 0)
                            {
                                aeLastClickedConnectorInstance = AccountList[0];
                                AccountId = aeLastClickedConnectorInstance;
                                // A leading '*' is dropped only from the id sent to the API, so
                                // "*123" queries "123". aeLastClickedConnectorInstance keeps the
                                // starred form.
                                if (AccountId.StartsWith('*')) AccountId = AccountId.Substring(1);
                                var l = await Connector.Api.GetLocationsAsync(AccountId, scope.Cancellation);
                                SetLocations(l);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (StatusMessage != null)
                        {
                            StatusMessage = "!Exception " + e?.Message;
                        }
                    }
                }
                finally
                {
                    if (!raldaDex.SkipContextSwitch) await raldaDex.UiContext;

                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }
    }
}
