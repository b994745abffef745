/*
 * Runs a Blazor component's sign-in and the load steps around it, sharing IsBusy, StatusText,
 * LoginResult and the display name in Ae1kz9z. Ae5wbkeh opens the authorization URL from settings,
 * waits on OAuthTokenManager, writes the account name and id into LoginResult, and may hold on
 * ReferenceNameGate before the final name is stored. AejyyRD and AejyyRH wrap one call each in a
 * CancelScope and report exceptions through StatusText. Ae5wbkRP builds the metric and dimension
 * lists from Connector.FieldKinds, then either replays Connector.StepLines or selects the first
 * account. Each finally block awaits aeCore.Ae6k6q7zK while aeCore.Ae8xbQZ is false, then clears
 * IsBusy.
 */
using PririTia.elvaVo;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace PririTia.elvaVo
{
    public partial class Reports : ComponentBase
    {
        /// <summary>
        /// Results go into LoginResult, not a return value: an existing g[47] entry ends the method
        /// early, and cancellation during the gate wait sets g[47] to g[48].
        /// </summary>
        public async Task Ae5wbkeh(CancellationTokenSource cts, Dictionary<string, string> settings, string accountName, string accountId)
        {
            if (cts == null || cts.IsCancellationRequested) return;

            // The indexer throws KeyNotFoundException if settings has no g[46] entry; the same
            // value is shown in Ae4j3x7qQ and passed to OpenUrl.
            string norm = settings[aeCore.g[46]];

            // Load UI state quickly
            Ae4wQ = aeCore.g[4860];
            AeXJw = true;
            Ae4j3x7qQ = norm.ToString();
            Aewj = aeCore.g[4861];
            AeXJg = false;

            // A null here lets the branches below fill Ae1kz9z from the account id or from g[181].
            if (!string.IsNullOrEmpty(accountName))
                Ae1kz9z = accountName;
            else
                Ae1kz9z = null;

            aeCore.OpenUrl(norm.ToString());

            await InvokeAsync(StateHasChanged);

            // Because of ConfigureAwait(false), later code may run off the renderer's context,
            // which is why later UI refreshes go through InvokeAsync.
            LoginResult = await OAuthTokenManager.WaitForAuthorizationAsync(settings, cts).ConfigureAwait(false);

            if (LoginResult.ContainsKey(aeCore.g[47]))
                return;

            Ae4wQ = aeCore.g[4861];
            AeXJw = false;

            Ae4j3x7qQ = aeCore.g[4865];
            Aewj = aeCore.g[4860];
            AeXJg = true;

            // If AccountName was passed
            if (!string.IsNullOrEmpty(accountName))
            {
                // A caller-supplied name and id overwrite whatever the token response holds, and
                // the early return skips the gate wait and the trimming step below.
                if (LoginResult.ContainsKey(aeCore.g[580]))
                    LoginResult[aeCore.g[580]] = accountName;
                else
                    LoginResult.Add(aeCore.g[580], accountName);

                if (!string.IsNullOrEmpty(accountId))
                {
                    if (LoginResult.ContainsKey(aeCore.g[33]))
                        LoginResult[aeCore.g[33]] = accountId;
                    else
                        LoginResult.Add(aeCore.g[33], accountId);
                }

                return;
            }

            // No AccountName provided: check input or get account from server
            if (!string.IsNullOrEmpty(accountId))
            {
                if (LoginResult.ContainsKey(aeCore.g[33]))
                    LoginResult[aeCore.g[33]] = accountId;
                else
                    LoginResult.Add(aeCore.g[33], accountId);

                Ae1kz9z = accountId;
            }
            else
            {
                // When the user info call returns an empty id, LoginResult gets no g[33] entry.
                // Ae1kz9z stays null, and the check below replaces it with g[181].
                accountId = await OAuthTokenManager.GetUserInfoAsync(LoginResult, cts).ConfigureAwait(false);

                if (!string.IsNullOrEmpty(accountId))
                {
                    if (LoginResult.ContainsKey(aeCore.g[33]))
                        LoginResult[aeCore.g[33]] = accountId;
                    else
                        LoginResult.Add(aeCore.g[33], accountId);

                    Ae1kz9z = accountId;
                }
            }

            if (string.IsNullOrEmpty(Ae1kz9z))
                Ae1kz9z = aeCore.g[181];

            // The inner catch swallows any exception, including OperationCanceledException from
            // WaitAsync, so the finally re-sets IsBusy and the cancellation check below still
            // runs.
            try
            {
                // prepare UI for action
                try
                {
                    // A gate with a free slot is replaced by one with count 0, so the WaitAsync
                    // below blocks until Release is called on it. A gate already at 0 is reused,
                    // and a null gate means no wait.
                    if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 1)
                    {
                        ReferenceNameGate = new SemaphoreSlim(0, 1);
                    }
                    if (!aeCore.Ae8xbQZ)
                    {
                        await aeCore.Ae6k6q7zK;
                    }
                    IsBusy = false;
                    // Clearing IsBusy hands the UI back to the user while the method waits on the
                    // gate.
                    await InvokeAsync(StateHasChanged);

                    // wait for lock
                    if (ReferenceNameGate != null)
                        await ReferenceNameGate.WaitAsync(cts.Token);
                }
                catch {}
            }
            finally
            {
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }

            // cts was already checked for null at entry, so in practice only cancellation takes
            // this branch. For example, an Ae1kz9z of "  Sales " is stored under g[580] as
            // "Sales", and a blank name becomes g[181].
            if (cts == null || cts.IsCancellationRequested)
            {
                if (LoginResult.ContainsKey(aeCore.g[47]))
                    LoginResult[aeCore.g[47]] = aeCore.g[48];
                else
                    LoginResult.Add(aeCore.g[47], aeCore.g[48]);
            }
            else if (!LoginResult.ContainsKey(aeCore.g[47]))
            {
                accountName = Ae1kz9z?.Trim();

                if (string.IsNullOrWhiteSpace(accountName))
                    accountName = aeCore.g[181];

                if (LoginResult.ContainsKey(aeCore.g[580]))
                    LoginResult[aeCore.g[580]] = accountName;
                else
                    LoginResult.Add(aeCore.g[580], accountName);
            }
        }

        /// <summary>
        /// Runs Ae5qGxG under a CancelScope tied to HostWindow.AebQxk and stores its string in
        /// Aexk5xG.
        /// </summary>
        public async Task AejyyRD(string args)
        {
            try
            {
                try
                {
                    using (var sso = new CancelScope(HostWindow.AebQxk))
                    {
                        string result = await Ae5qGxG(args, sso.AebQxk);
                        Aexk5xG = result;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is reported only when StatusText is non-null; otherwise it is
                    // dropped.
                    if (StatusText != null)
                        StatusText = string.Concat("!Exception ", ex?.Message);
                }
            }
            finally
            {
                if (!aeCore.Ae8xbQZ)
                {
                    await aeCore.Ae6k6q7zK;
                }
                IsBusy = false;
                // The awaits here have no ConfigureAwait(false), so this continuation stays on the
                // component's context and can call StateHasChanged directly.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Same flow as AejyyRD, but Aejq1jg returns nothing to store.
        /// </summary>
        public async Task AejyyRH(string args)
        {
            try
            {
                try
                {
                    using (var sso = new CancelScope(HostWindow.AebQxk))
                    {
                        await Aejq1jg(args, sso.AebQxk);
                    }
                }
                catch (Exception ex)
                {
                    if (StatusText != null)
                        StatusText = string.Concat("!Exception ", ex?.Message);
                }
            }
            finally
            {
                if (!aeCore.Ae8xbQZ)
                {
                    await aeCore.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// With load false the method does nothing and leaves IsBusy unchanged.
        /// </summary>
        public async Task Ae5wbkRP(bool load)
        {
            if (load)
            {
                using (var sso = new CancelScope(HostWindow.AebQxk))
                {
                    // Show spinning wheel
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);

                    try
                    {
                        try
                        {
                            AeJ7b2v1z = new int[1];
                            LoadAccountNames();

                            // With fewer than 10 kinds, a two-list table is merged in from a file
                            // under UserRoot. Index 0 of each list is skipped, ids already present
                            // are kept, and tokenTypes must be at least as long as propertyIDs.
                            if (Connector.FieldKinds.Count < 10)
                            {
                                var lists = aeCore.AeYwb(aeCore.CombinePath(aeCore.UserRoot, aeCore.g[4164]));
                                if (lists.Count > 1)
                                {
                                    var propertyIDs = lists[0];
                                    var tokenTypes = lists[1];

                                    for (int i = 1; i < propertyIDs.Count; i++)
                                    {
                                        string prop = propertyIDs[i];
                                        if (!Connector.FieldKinds.ContainsKey(prop))
                                            Connector.FieldKinds.Add(prop, tokenTypes[i]);
                                    }
                                }
                            }

                            OfferedMetrics.Clear();
                            OfferedDimensions.Clear();

                            // Only more than 10 kinds fills the lists. With exactly 10, the file
                            // load above is skipped and both lists stay empty.
                            if (Connector.FieldKinds.Count > 10)
                            {
                                foreach (string key in Connector.FieldKinds.Keys)
                                {
                                    // Kinds equal to g[6108] become metrics; every other kind
                                    // becomes a dimension.
                                    if (Connector.FieldKinds[key] == aeCore.g[6108])
                                        OfferedMetrics.Add(new Item(key, Connector.DisplayNameFromCamelCase(key)));
                                    else
                                        OfferedDimensions.Add(new Item(key, Connector.DisplayNameFromCamelCase(key)));
                                }
                            }

                            // Saved StepLines take precedence over picking an account.
                            if (Connector.StepLines.Count > 0)
                            {
                                await Ae7qWKb(Connector.StepLines, sso.AebQxk);
                            }
                            else if (AccountNames.Count > 0)
                            {
                                SelectedAccount = AccountNames[0];
                                AccountName = SelectedAccount;
                                // SelectedAccount keeps the leading '*', and AccountName drops it:
                                // "*Main" becomes "Main".
                                if (AccountName.StartsWith('*'))
                                    AccountName = AccountName.Substring(1);

                                await Ae3wZz(sso.AebQxk);

                                // The three follow-up loads run only when Ae3wZz produced entries,
                                // starting from the first key.
                                if (Aejy5qg.Count > 0)
                                {
                                    Ae5q5kQG = Aejy5qg[0].Key;
                                    await AekY7x(sso.AebQxk);
                                    await Ae8qB(sso.AebQxk);
                                    await Aebk(sso.AebQxk);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            if (StatusText != null)
                                StatusText = string.Concat("!Exception ", ex?.Message);
                        }
                    }
                    finally
                    {
                        // Clearing IsBusy here also stops the spinner shown at the start, whether
                        // or not loading failed.
                        if (!aeCore.Ae8xbQZ)
                        {
                            await aeCore.Ae6k6q7zK;
                        }
                        IsBusy = false;
                        StateHasChanged();
                    }
                }
            }
        }
    }
}
