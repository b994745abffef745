/*
 * Part of the GA4Reports component that drives its query workflow and its busy state.
 * LoadQueryAsync reads a config through ConfigStore and fills in the account keys. It then clears
 * IsBusy and waits on _waitSemaphore until that is released or the token cancels, and afterwards
 * marks the config as cancelled or records the chosen account. ExecuteAsync, ModelsChangedAsync
 * and RefreshAsync each wrap their work in an OperationScope built from _scope.Token. Each turns
 * an exception into an "!Exception" message only when qryMessage is already non-null, and in
 * finally returns to the UI context, clears IsBusy and re-renders.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.RichTextEditor;

namespace PririTia.belveVia;

public partial class GA4Reports : ComponentBase
{
    private async Task LoadQueryAsync(Dictionary<string, string?> args, string? account, string? accountId, CancellationTokenSource? cts)
    {
        // A null or already cancelled source returns before any state is touched, which also lets
        // the later WaitAsync use cts.Token without a null check.
        if (cts == null || cts.IsCancellationRequested) { return; }


        // The dictionary indexer throws KeyNotFoundException if args lacks this key, and nothing
        // in this method catches it.
        var spPath = args[raldaDex.Strings[46]];
        _activity = raldaDex.Strings[4860];
        _ActivityVisible = true;
        _ActivityText = spPath.ToString();
        _ActivityColor = raldaDex.Strings[4861];
        _ActivityColorVisible = false;

        if (!string.IsNullOrEmpty(account)) {
            qryAccountSelected = account;
        } else
        {
            qryAccountSelected = null;
        }

        raldaDex.SetActivityPath(spPath.ToString());
        await InvokeAsync(StateHasChanged);
        qryConfig = await ConfigStore.ReadConfigAsync(args, cts).ConfigureAwait(false);

        // A config that already carries the Strings[47] key ends the load here, leaving the
        // activity fields as they were just set.
        if (qryConfig.ContainsKey(raldaDex.Strings[47])) { return; }

        // These swap the two Strings values used above for _activity and _ActivityColor and flip
        // both visibility flags.
        _activity = raldaDex.Strings[4861];
        _ActivityVisible = false;
        _ActivityText = raldaDex.Strings[4865];
        _ActivityColor = raldaDex.Strings[4860];
        _ActivityColorVisible = true;

        // An explicit account takes the short path: it and any accountId are written into the
        // config, and the method returns without the wait below, so qryAccountSelected keeps the
        // account set earlier.
        if (!string.IsNullOrEmpty(account))
        {
            if (qryConfig.ContainsKey(raldaDex.Strings[580]))
            {
                qryConfig[raldaDex.Strings[580]] = account;
            }
            else
            {
                qryConfig.Add(raldaDex.Strings[580], account);
            }

            if (!string.IsNullOrEmpty(accountId))
            {
                if (qryConfig.ContainsKey(raldaDex.Strings[33]))
                {
                    qryConfig[raldaDex.Strings[33]] = accountId;
                }
                else
                {
                    qryConfig.Add(raldaDex.Strings[33], accountId);
                }
            }

            return;
        }

        // With no account, a supplied accountId wins, and otherwise ConfigStore is asked for one;
        // either way a non-empty id is upserted under Strings[33] and becomes qryAccountSelected.
        if (!string.IsNullOrEmpty(accountId))
        {
            if (qryConfig.ContainsKey(raldaDex.Strings[33]))
            {
                qryConfig[raldaDex.Strings[33]] = accountId;
            }
            else
            {
                qryConfig.Add(raldaDex.Strings[33], accountId);
            }

            qryAccountSelected = accountId;

        } else
        {
            accountId = await ConfigStore.ReadAccountAsync(qryConfig, cts).ConfigureAwait(false);
            if (!string.IsNullOrEmpty(accountId))
            {
                if (qryConfig.ContainsKey(raldaDex.Strings[33]))
                {
                    qryConfig[raldaDex.Strings[33]] = accountId;
                }
                else
                {
                    qryConfig.Add(raldaDex.Strings[33], accountId); 
                }

                qryAccountSelected = accountId;
            }
        }

        // If neither route produced a selection, the Strings[181] default is used.
        if (string.IsNullOrEmpty(qryAccountSelected))
        {
            qryAccountSelected = raldaDex.Strings[181];
        }

        try
        {
            // A semaphore with a free slot would let WaitAsync return at once, so it is replaced
            // by one with count 0 and max 1; the wait then blocks until other code calls Release
            // or the token cancels. A null _waitSemaphore skips the wait entirely.
            if (_waitSemaphore != null && _waitSemaphore.CurrentCount == 1)
            {
                _waitSemaphore = new SemaphoreSlim(0, 1);
            }

            if (!raldaDex.IsUiThread) { await raldaDex.UiContext; }

            // IsBusy is cleared for the length of the wait and set back in finally, so the UI is
            // not marked busy while this method waits.
            IsBusy = false;
            StateHasChanged();

            if (_waitSemaphore != null)
            {
                // Cancellation throws OperationCanceledException here, which the empty catch
                // swallows; the token state is checked again after finally instead.
                await _waitSemaphore.WaitAsync(cts.Token);
            }
        }
        catch
        { }
        finally
        {
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
        }

        // A cancelled wait is recorded by setting the Strings[47] key to Strings[48], the same key
        // that ends this method early right after ReadConfigAsync.
        if (cts == null || cts.IsCancellationRequested) 
        {
            if (qryConfig.ContainsKey(raldaDex.Strings[47]))
            {
                qryConfig[raldaDex.Strings[47]] = raldaDex.Strings[48];
            } 
            else
            {
                qryConfig.Add(raldaDex.Strings[47], raldaDex.Strings[48]);
            }
        } 
        else if (!qryConfig.ContainsKey(raldaDex.Strings[47]))
        {
            // Otherwise the selection, which may have changed during the wait, is trimmed, and a
            // blank one falls back to Strings[181] before it is stored under Strings[580]; for
            // example " 123 " is stored as "123".
            account = qryAccountSelected?.Trim();

            if (string.IsNullOrWhiteSpace(account))
            {
                account = raldaDex.Strings[181];
            }

            if (qryConfig.ContainsKey(raldaDex.Strings[580]))
            {
                qryConfig[raldaDex.Strings[580]] = account;
            }
            else
            {
                qryConfig.Add(raldaDex.Strings[580], account);
            }
        }
    }


    /// <summary>
    /// Runs RunReportAsync under a new OperationScope; it never sets IsBusy itself but clears it
    /// when finished.
    /// </summary>
    private async Task ExecuteAsync(string args)
    {
        try
        {
            using OperationScope scope = new OperationScope(_scope.Token);
            await RunReportAsync(args, scope.Token);
        }
        catch (Exception ex)
        {
            // The exception is only reported when qryMessage is already non-null; a null message
            // leaves it unreported.
            if (qryMessage != null)
            {
                qryMessage = "!Exception " + ex?.Message;
            }
        }
        finally
        {
            // StateHasChanged is called directly here rather than through InvokeAsync, so
            // execution first returns to the UI context.
            if (!raldaDex.IsUiThread) { await raldaDex.UiContext; }

            IsBusy = false;
            StateHasChanged();
        }
    }


    /// <summary>
    /// Adds or removes property model entries depending on tag, then rebuilds
    /// Connector.ga4PropertyProperties from qryModels_Properties and saves it.
    /// </summary>
    private async Task ModelsChangedAsync(object tag)
    {

        // A call made while IsBusy is true is dropped, not queued.
        if (IsBusy == true) { return; }


        qryMessage = description;

        IsBusy = true;
        await InvokeAsync(StateHasChanged);

        await Task.Delay(50);

        if (!raldaDex.IsUiThread) { await raldaDex.UiContext; }

        try
        {
            using OperationScope scope = new OperationScope(_scope.Token);
            // The cast throws InvalidCastException for a non-string tag, which the catch turns
            // into a message; a tag matching neither string does nothing.
            if ((string)tag == raldaDex.Strings[6087])
            {
                // Entries are stored as prefix + Separator + name; the loop below splits them
                // back, and a name containing the separator would be cut at parts[1]. A prefix
                // appearing twice in the list keeps its later entry in the map.
                qryModels_Properties.Add(qryModelNamePrefix + raldaDex.Separator + qryModelNameSelected);
                // The map is cleared and refilled from the whole list, so after the save it holds
                // exactly what the list splits into.
                Connector.ga4PropertyProperties.Clear();

                foreach (string pmn in qryModels_Properties)
                {
                    var parts = pmn.Split(raldaDex.Separator);
                    Connector.ga4PropertyProperties[parts[0]] = parts[1];
                }

                Connector.Service.SaveProperties();
            }
            else if ((string)tag == raldaDex.Strings[6088])
            {
                // A null deleted list skips both the rebuild and the save, and paths that are not
                // in the list are ignored.
                if (qryModels_PropertiesDeleted != null)
                {
                    foreach (string path in qryModels_PropertiesDeleted)
                    {
                        if (qryModels_Properties.Contains(path))
                        {
                            qryModels_Properties.Remove(path);
                        }
                    }
                    Connector.ga4PropertyProperties.Clear();

                    foreach (string pmn in qryModels_Properties)
                    {
                        var parts = pmn.Split(raldaDex.Separator);
                        Connector.ga4PropertyProperties[parts[0]] = parts[1];
                    }

                    Connector.Service.SaveProperties();
                }
            }
        }
        catch (Exception ex)
        {
            if (qryMessage != null)
            {
                qryMessage = "!Exception " + ex?.Message;
            }
        }
        finally
        {
            if (!raldaDex.IsUiThread) { await raldaDex.UiContext; }

            IsBusy = false;
            StateHasChanged();
        }

    }


    /// <summary>
    /// Reloads property, device and time selections and the report views; a false argument returns
    /// before IsBusy is set.
    /// </summary>
    public async Task RefreshAsync(bool enabled)
    {
        if (!enabled) { return; }


        IsBusy = true;
        await InvokeAsync(StateHasChanged);

        try
        {
            using OperationScope scope = new OperationScope(_scope.Token);

            _ga4Reports = new int[1];
            ClearReports();

            // Properties are loaded from the service only when the map is empty, so entries
            // already in memory are kept.
            if (Connector.ga4PropertyProperties.Count == 0)
            {
                Connector.Service.LoadProperties();
            }

            // Property tree nodes drive the load when there are any; otherwise the first entry of
            // _ga4PropertyNames is used.
            if (Connector.ga4PropertyTreeNodes.Count > 0)
            {
                await LoadPropertiesAsync(Connector.ga4PropertyTreeNodes, scope.Token);
                await LoadReportsAsync(scope.Token);
            }
            else
            {
                if (_ga4PropertyNames.Count > 0)
                {
                    qryExport = _ga4PropertyNames[0];
                    qryPropertySelected = qryExport;

                    // A leading '*' stays in qryExport but is stripped from the selected property;
                    // for example "*123" exports as "*123" and selects "123".
                    if (qryPropertySelected.StartsWith('*'))
                    {
                        qryPropertySelected = qryPropertySelected.Substring(1);
                    }

                    await LoadDevicesAsync(scope.Token);

                    // The first device and then the first time entry become the defaults; an empty
                    // device list leaves both selections as they were, and metadata is still
                    // loaded with them.
                    if (_ga4Devices.Count > 0)
                    {
                        qryDeviceSelected = _ga4Devices[0]?.Key;
                        qryDeviceNameTag = qryDeviceSelected;
                        UpdateInTimes();

                        if (_ga4inTimes.Count > 0)
                        {
                            qryinTimeSelected = _ga4inTimes[0]?.Key;
                            qryinTimeTag = qryinTimeSelected;
                        }
                    }

                    string? msg = await Connector.Service.LoadMetadataAsync(qryPropertySelected, qryinTimeSelected, scope.Token);
                    // Only a result starting with '!' replaces qryMessage; null or any other text
                    // is ignored.
                    if (msg != null && msg.StartsWith('!')) { qryMessage = msg; }
                }
            }


            // The list, grid and selection are refreshed after either branch, including when
            // neither found any data.
            UpdateReportList();
            UpdateReportGrid();
            UpdateReportSelection();
        }
        catch (Exception ex)
        {
            if (qryMessage != null) { qryMessage = "!Exception " + ex?.Message; }
        }
        finally
        {
            if (!raldaDex.IsUiThread) { await raldaDex.UiContext; }

            IsBusy = false;
            StateHasChanged();
        }

    }


}
