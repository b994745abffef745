/*
 * Runs the Reports component's async flows: finishing an account login, running a report, reading
 * the data list and refreshing. Most flows set IsBusy and push StateHasChanged through InvokeAsync
 * so the view re-renders around the work. RunReportAsync and RefreshAsync run their work inside a
 * CancelScope built from HostWindow.AebQxk and turn exceptions into a StatusText prefixed with
 * "!Exception". In their finally blocks they clear IsBusy and then await raldaDex.Ae6k6q7zK unless
 * raldaDex.Ae8xbQZ is set. UpdateAccountAsync fills LoginResult and can pause on ReferenceNameGate
 * until the gate is released or cts is cancelled.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.JSInterop;
using System.Dynamic;
using System.Text.Json;

namespace PririTia.talnoTra
{
    public partial class Reports : ComponentBase
    {
        private async Task UpdateAccountAsync(Dictionary<string, string> settings, CancellationTokenSource cts, string userName, string accountName)
        {
            if (cts == null || cts.IsCancellationRequested) return;

            // settings must hold the g[46] key; a missing key makes the indexer throw
            // KeyNotFoundException before any state changes.
            var account = settings[raldaDex.g[46]];
            Ae4wQ = raldaDex.g[4860];
            AeXJw = true;
            Ae4j3x7qQ = account;
            Aewj = raldaDex.g[4861];
            AeXJg = false;
            // An empty userName becomes null so the later fallback can fill Ae1kz9z.
            Ae1kz9z = !string.IsNullOrEmpty(userName) ? userName : null;

            /* Set User */
            raldaDex.OpenUrl(account);
            await InvokeAsync(StateHasChanged);

            // LoginResult is replaced by the authorization result; if it holds the g[47] key the
            // method returns and the second set of flag changes is skipped.
            LoginResult = await BingAdsOAuth.CompleteAuthorizationAsync(settings, cts);
            if (LoginResult.ContainsKey(raldaDex.g[47])) return;

            Ae4wQ = raldaDex.g[4861];
            AeXJw = false;
            Ae4j3x7qQ = raldaDex.g[4865];
            Aewj = raldaDex.g[4860];
            AeXJg = true;

            // A supplied userName ends the method here, writing it and any accountName to
            // LoginResult and skipping the token and gate steps.
            if (!string.IsNullOrEmpty(userName))
            {
                LoginResult[raldaDex.g[580]] = userName;
                if (!string.IsNullOrEmpty(accountName))
                {
                    LoginResult[raldaDex.g[33]] = accountName;
                }
                return;
            }

            // With no account name given, it is taken from the first g[4867] claim of the token
            // stored under g[4866]; a token that fails to parse is ignored and accountName stays
            // empty.
            if (string.IsNullOrEmpty(accountName) && LoginResult.ContainsKey(raldaDex.g[4866]))
            {
                try
                {
                    foreach (var claim in new JsonWebTokenHandler().ReadJsonWebToken(LoginResult[raldaDex.g[4866]]).Claims)
                    {
                        if (claim.Type == raldaDex.g[4867])
                        {
                            accountName = claim.Value;
                            break;
                        }
                    }
                }
                catch
                {
                }
            }

            if (!string.IsNullOrEmpty(accountName))
            {
                LoginResult[raldaDex.g[33]] = accountName;
                Ae1kz9z = accountName;
            }

            if (string.IsNullOrEmpty(Ae1kz9z))
            {
                Ae1kz9z = raldaDex.g[181];
            }

            try
            {
                // A gate at count 1 would let WaitAsync pass at once, so it is swapped for a new
                // semaphore at 0 of max 1 and the await below blocks until released.
                if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 1)
                {
                    ReferenceNameGate = new SemaphoreSlim(0, 1);
                }
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();

                if (ReferenceNameGate != null)
                {
                    // Cancelling cts throws here, the empty catch swallows it, and the check below
                    // then writes g[48] under g[47].
                    await ReferenceNameGate.WaitAsync(cts.Token);
                }
            }
            catch
            {
            }
            finally
            {
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }

            if (cts == null || cts.IsCancellationRequested)
            {
                LoginResult[raldaDex.g[47]] = raldaDex.g[48];
            }
            else if (!LoginResult.ContainsKey(raldaDex.g[47]))
            {
                // Otherwise the trimmed Ae1kz9z becomes the user name; a blank value such as "  "
                // falls back to g[181].
                userName = Ae1kz9z?.Trim();
                if (string.IsNullOrWhiteSpace(userName))
                {
                    userName = raldaDex.g[181];
                }
                LoginResult[raldaDex.g[580]] = userName;
            }
        }

        private async Task RunReportAsync(string args)
        {
            // Calls while IsBusy is set or with null args do nothing, so runs never overlap.
            if (IsBusy || args == null) return;

            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);

            await Task.Delay(50);

            try
            {
                using (var client = new CancelScope(HostWindow.AebQxk))
                {
                    await Aejq1jg(args, client.AebQxk);
                }
            }
            catch (Exception ex)
            {
                // The exception text replaces StatusText only while StatusText is non-null.
                if (StatusText != null)
                {
                    StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            }
        }

        private async Task<List<string>> GetDataListAsync()
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

            // Starts from a copy of AeQ6bXG, but a set Ae3q3k4zq wins outright, and its null
            // result yields an empty list rather than that copy.
            var list = AeQ6bXG.ToList();
            if (Ae3q3k4zq is not null)
            {
                var data = Ae3q3k4zq.GetDataList();
                list = data == null ? new List<string>() : data.ToList();
            }
            return list;
        }

        private async Task RefreshAsync(bool refresh)
        {
            if (!refresh) return;

            IsBusy = true;
            await InvokeAsync(StateHasChanged);

            try
            {
                using (var client = new CancelScope(HostWindow.AebQxk))
                {
                    // AeJ7b2v1z is reset to a one-element array before the token tasks load.
                    AeJ7b2v1z = new int[1];
                    LoadTokenTasks();

                    // Step lines take priority; otherwise the first account is selected and a
                    // leading '*' is stripped for AccountName, e.g. "*Main" gives SelectedAccount
                    // "*Main" and AccountName "Main". With neither, nothing runs.
                    if (Connector.StepLines.Count > 0)
                    {
                        await Aeq7zQG(Connector.StepLines, client.AebQxk);
                    }
                    else if (AccountNames.Count > 0)
                    {
                        SelectedAccount = AccountNames[0];
                        AccountName = SelectedAccount;
                        if (AccountName.StartsWith('*'))
                        {
                            AccountName = AccountName.Substring(1);
                        }
                        await AeQZj1y(client.AebQxk);
                        Ae5k5g1x = raldaDex.g[1464];
                    }
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                {
                    StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            }
        }
    }
}
