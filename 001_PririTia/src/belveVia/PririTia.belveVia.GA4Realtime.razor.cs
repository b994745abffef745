/*
 * Code-behind for a Razor component that loads parameters through GA4Service, runs commands and
 * reloads account, property and stream selections. InitializeParametersAsync shows a status panel,
 * fetches a parameter dictionary and adds the query and token to it. It then hands control to the
 * UI and waits on the grid semaphore. Afterwards it writes either a cancellation marker or the
 * selected name into CustomV4Parameters. ExecuteAsync and ReloadAsync both work under a
 * LinkedCancellation built from PageCancellation.Source, then return to the UI context, clear
 * IsBusy and rethrow any captured exception.
 */
using PririTia.belveVia;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.belveVia;

public partial class GA4Realtime : Microsoft.AspNetCore.Components.ComponentBase
{
    async Task InitializeParametersAsync(Dictionary<string, string> args, CancellationTokenSource cts, string query, string token)
    {
        // Returns before touching any UI state when there is no source or it is already cancelled.
        if (cts == null || cts.IsCancellationRequested)
            return;
        // The indexer throws KeyNotFoundException if args lacks this key.
        var json = args[raldaDex.Strings[46]];
        StatusStyle = raldaDex.Strings[4860];
        StatusVisible = true;
        StatusText = json.ToString();
        ContentStyle = raldaDex.Strings[4861];
        ContentVisible = false;
        if (!string.IsNullOrEmpty(query))
            SelectedName = query;
        else
            SelectedName = null;
        raldaDex.Log(json.ToString());
        await InvokeAsync(StateHasChanged);
        // Because of ConfigureAwait(false), the code after this may run off the UI thread, so
        // later redraws go through InvokeAsync or raldaDex.UiContext.
        var dict = await GA4Service.GetParametersAsync(args, cts).ConfigureAwait(false);
        CustomV4Parameters = dict;
        if (!CustomV4Parameters.ContainsKey(raldaDex.Strings[47]))
        {
            StatusStyle = raldaDex.Strings[4861];
            StatusVisible = false;
            StatusText = raldaDex.Strings[4865];
            ContentStyle = raldaDex.Strings[4860];
            ContentVisible = true;

            // When a query is given, it is stored under its key, the token is added if present,
            // and the method returns without waiting on grid.
            if (!string.IsNullOrEmpty(query))
            {
                if (CustomV4Parameters.ContainsKey(raldaDex.Strings[580]))
                    CustomV4Parameters[raldaDex.Strings[580]] = query;
                else
                    CustomV4Parameters.Add(raldaDex.Strings[580], query);
                if (!string.IsNullOrEmpty(token))
                {
                    if (CustomV4Parameters.ContainsKey(raldaDex.Strings[33]))
                        CustomV4Parameters[raldaDex.Strings[33]] = token;
                    else
                        CustomV4Parameters.Add(raldaDex.Strings[33], token);
                }
                return;
            }
            else
            {
                // Without a query, the token comes from the argument or from GetTokenAsync, and it
                // also becomes SelectedName.
                if (!string.IsNullOrEmpty(token))
                {
                    if (CustomV4Parameters.ContainsKey(raldaDex.Strings[33]))
                        CustomV4Parameters[raldaDex.Strings[33]] = token;
                    else
                        CustomV4Parameters.Add(raldaDex.Strings[33], token);
                    SelectedName = token;
                }
                else
                {
                    token = await GA4Service.GetTokenAsync(CustomV4Parameters, cts).ConfigureAwait(false);
                    if (!string.IsNullOrEmpty(token))
                    {
                        if (CustomV4Parameters.ContainsKey(raldaDex.Strings[33]))
                            CustomV4Parameters[raldaDex.Strings[33]] = token;
                        else
                            CustomV4Parameters.Add(raldaDex.Strings[33], token);
                        SelectedName = token;
                    }
                }

                // Falls back to a default name when no token produced one.
                if (string.IsNullOrEmpty(SelectedName)) SelectedName = raldaDex.Strings[181];
            }
            System.Exception ex = null;
            //grid busy
            try
            {
                try
                {
                    // A grid with a free slot is replaced by an empty semaphore, so the wait below
                    // blocks until something calls Release; a null grid skips the wait.
                    if (grid != null && grid.CurrentCount == 1)
                        grid = new SemaphoreSlim(0, 1);
                    //main busy
                    if (!raldaDex.IsOnUiThread)
                        await raldaDex.UiContext;
                    // IsBusy is cleared so the user can work with the grid while this method
                    // waits.
                    IsBusy = false;
                    StateHasChanged();
                    if (grid != null)
                        await grid.WaitAsync(cts.Token);
                    //main busy
                }
                catch { }
            }
            catch (System.Exception e) { ex = e; }

            // After the wait, the component is marked busy again.
            IsBusy = true;
            await InvokeAsync(StateHasChanged);

            // Capture and Throw rethrow the exception with its original stack trace.
            if (ex != null) ExceptionDispatchInfo.Capture(ex).Throw();

            if (cts == null || cts.IsCancellationRequested)
            {
                if (CustomV4Parameters.ContainsKey(raldaDex.Strings[47]))
                    CustomV4Parameters[raldaDex.Strings[47]] = raldaDex.Strings[48];
                else
                    CustomV4Parameters.Add(raldaDex.Strings[47], raldaDex.Strings[48]);
            }
            else
            {
                // Otherwise the trimmed SelectedName, or the default when it is blank, is stored
                // under the query key.
                if (!CustomV4Parameters.ContainsKey(raldaDex.Strings[47]))
                {
                    query = SelectedName?.Trim();
                    if (string.IsNullOrWhiteSpace(query)) query = raldaDex.Strings[181];
                    if (CustomV4Parameters.ContainsKey(raldaDex.Strings[580]))
                        CustomV4Parameters[raldaDex.Strings[580]] = query;
                    else
                        CustomV4Parameters.Add(raldaDex.Strings[580], query);
                }
            }
        }
    }
    async Task ExecuteAsync(string args)
    {
        System.Exception ex = null;
        try
        {
            try
            {
                // Disposing the LinkedCancellation when the using block ends ties its lifetime to
                // this single call.
                using (var ctsx = new LinkedCancellation(PageCancellation.Source))
                {
                    await ExecuteCoreAsync(args, ctsx.Source);
                }
            }
            catch (System.Exception e)
            {
                // A failure in ExecuteCoreAsync becomes message text instead of propagating.
                if (ErrorMessage != null)
                    ErrorMessage = "!Exception " + e?.Message;
            }
        }
        catch (System.Exception e) { ex = e; }
        // StateHasChanged is called synchronously here, so execution must first return to the UI
        // context.
        if (!raldaDex.IsOnUiThread)
            await raldaDex.UiContext;
        IsBusy = false;
        StateHasChanged();
        if (ex != null) ExceptionDispatchInfo.Capture(ex).Throw();
    }
    async Task ReloadAsync(bool refresh = false)
    {
        // With the default refresh of false, the method does nothing.
        if (!refresh)
            return;
        //main busy
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        //main busy
        System.Exception ex = null;
        try
        {
            try
            {
                using (var ctsx = new LinkedCancellation(PageCancellation.Source))
                {
                    // A fresh one-element counter array is made for each reload.
                    PendingLoads = new int[1];
                    ResetSelections();
                    // Saved queries take precedence; otherwise the first account is selected.
                    if (Connector.SavedQueries.Count > 0)
                    {
                        await RestoreQueriesAsync(Connector.SavedQueries, ctsx.Source);
                    }
                    else if (Accounts.Count > 0)
                    {
                        SelectedAccount = Accounts[0];
                        AccountId = SelectedAccount;
                        // A leading '*' is stripped only from AccountId; for example, "*123" gives
                        // AccountId "123" while SelectedAccount keeps "*123".
                        if (AccountId.StartsWith('*'))
                            AccountId = AccountId.Substring(1);
                        await LoadPropertiesAsync(ctsx.Source);
                        // The selection cascades: first property, then its streams, then the first
                        // stream.
                        if (Properties.Count > 0)
                        {
                            SelectedProperty = Properties[0].Key;
                            PropertyId=SelectedProperty;
                            LoadStreams();
                            if (Streams.Count > 0)
                            {
                                SelectedStream = Streams[0].Key;
                                StreamId = SelectedStream;
                            }
                        }
                        // The query is rebuilt only after an account-based selection, not after
                        // restoring saved queries.
                        UpdateQuery();
                    }
                }
            }
            catch (System.Exception e)
            {
                if (ErrorMessage != null)
                    ErrorMessage = "!Exception " + e?.Message;
            }
        }
        catch (System.Exception e) { ex = e; }
        // Same UI-thread handoff as ExecuteAsync, so IsBusy is cleared even after a caught error.
        if (!raldaDex.IsOnUiThread)
            await raldaDex.UiContext;
        IsBusy = false;
        StateHasChanged();
        if (ex != null) ExceptionDispatchInfo.Capture(ex).Throw();
    }
}
