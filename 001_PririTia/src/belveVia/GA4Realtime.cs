/*
 * Handles the action buttons of a dialog page that keeps a list of stored accounts and turns the
 * user's choices into script lines. RealtimeOKAsync picks a branch by comparing its tag with
 * entries of raldaDex.g: it adds an account, signs in again with the selected one, removes it, or
 * reads a value from the main window. RealtimeButtonAsync handles Cancel, Help and OK. Both
 * methods share the same pattern: they check IsBusy, set IsBusy and StatusText, repaint, do the
 * work inside a CancelScope, and reset IsBusy in finally. ActionCancellation and AeQKqY tie a
 * running action to the Cancel button.
 */
#pragma warning disable 4014

using System;
using System.Web;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Web;

using PririTia;
using Item = PririTia.raldaDex.Item;
using Syncfusion.Blazor.Navigations;
using ExcelDna.Integration;
using Syncfusion.Blazor.PivotView;

using Message = PririTia.belveVia.ConnectorMessageComponent;

namespace PririTia.belveVia
{
    public partial class GA4Realtime : ComponentBase
    {
        /// <summary>
        /// Runs one account action chosen by tag. Results reach the page through StatusText,
        /// AccountName, SelectedAccount, AccountValue and AeJwZ0z rather than through a return
        /// value.
        /// </summary>
        private async Task RealtimeOKAsync(object tag)
        {
            // A second click while an action runs is ignored, so two runs never share
            // ActionCancellation or the account fields.
            if (IsBusy)
            {
                return;
            }

            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // The short delay lets the busy state and the status text render before the long work
            // starts.
            await Task.Delay(50);

            try
            {
                try
                {
                    // The scope is built from the dialog's shared cancellation source, and its
                    // source is kept in ActionCancellation so that Cancel can stop this run alone.
                    using (CancelScope tca = new CancelScope(HostWindow.AebQxk))
                    {
                        ActionCancellation = tca.AebQxk;

                        // The tag is compared as a string against entries of raldaDex.g, and at
                        // most one branch runs. A tag that matches none of them still passes
                        // through the busy cycle and does nothing.
                        if ((string)tag == raldaDex.g[5151])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);

                            AccountName = null;

                            // Passing null for the name and the second value makes Aeqk4q0w start
                            // from nothing. The returned dictionary carries the account name under
                            // g[580] and, if a step failed, a status under g[47].
                            System.Collections.Generic.Dictionary<string, string> settings = await Aeqk4q0w(null, null, tca.AebQxk);
                            if (settings.ContainsKey(raldaDex.g[580]))
                            {
                                AccountName = settings[raldaDex.g[580]];
                            }

                            // A g[47] entry takes priority over everything else, so no tokens are
                            // saved when it is present, even if a name came back.
                            if (settings.ContainsKey(raldaDex.g[47]))
                            {
                                StatusText = settings[raldaDex.g[47]];
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(AccountName))
                                {
                                    StatusText = raldaDex.g[4852];
                                }
                                else
                                {
                                    // The order matters here. Tokens are saved first, then
                                    // LoadAccountNames rebuilds the list so that the new name
                                    // exists before it is selected and AegQw runs.
                                    AnalyticsAccounts.SaveTokens(AccountName, settings);

                                    LoadAccountNames();

                                    // now we have a valid query. set it.
                                    SelectedAccount = AccountName;

                                    await AegQw(tca.AebQxk);
                                }
                            }
                        }
                        else if ((string)tag == raldaDex.g[5583])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);

                            // Signing in again needs a selection, so with nothing selected only
                            // the status g[4855] is shown.
                            if(SelectedAccount == null)
                            {
                                StatusText = raldaDex.g[4855];
                            }
                            else
                            { 
                                // query name = last query
                                AccountName = SelectedAccount;

                                // The stored value is looked up under the account name joined with
                                // g[22]. It is passed through raldaDex.AeX7v1b1b before Aeqk4q0w
                                // receives it together with the name.
                                string Ae4vpYHaM = raldaDex.AeX7v1b1b(AnalyticsAccounts.GetValue(AccountName + raldaDex.g[22]));

                                System.Collections.Generic.Dictionary<string, string> settings = await Aeqk4q0w(AccountName, Ae4vpYHaM, tca.AebQxk);
                                if (settings.ContainsKey(raldaDex.g[47]))
                                {
                                    StatusText = settings[raldaDex.g[47]];
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(AccountName))
                                    {
                                        StatusText = raldaDex.g[4852];
                                    }
                                    else
                                    {
                                        AnalyticsAccounts.SaveTokens(AccountName, settings);

                                        LoadAccountNames();

                                        // now we have a valid query. set it.
                                        SelectedAccount = AccountName;

                                        await AegQw(tca.AebQxk);
                                    }
                                }
                            }
                        }
                        else if ((string)tag == raldaDex.g[5584])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);

                            if (SelectedAccount == null)
                            {
                                StatusText = raldaDex.g[4855];
                            }
                            else
                            {
                                // The account is removed before the list is reloaded, so the name
                                // LoadAccountNames settles on can no longer be the removed one.
                                AnalyticsAccounts.RemoveAccount(SelectedAccount);

                                // LoadAccountNames returns the query name it settles on, and that name
                                // replaces the current one.
                                AccountName = LoadAccountNames();

                                SelectedAccount = AccountName;

                                await AegQw(tca.AebQxk);
                            }
                        }
                        else if ((string)tag == raldaDex.g[5037])
                        {
                            // The string read from the main window is stored in AccountValue and
                            // then handed to Aejq1jg with the same token, so Cancel can still stop
                            // it.
                            string LAST_REFRESHED = await WaitForMainWindowAsync(tca.AebQxk);
                            AccountValue = LAST_REFRESHED;
                            await Aejq1jg(AccountValue, tca.AebQxk);
                        }
                        else if ((string)tag == raldaDex.g[5939])
                        {
                            // This branch only stores the main window's answer in AeJwZ0z and does
                            // nothing further.
                            string response = await WaitForMainWindowAsync(tca.AebQxk);
                            AeJwZ0z = response;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // StatusText was set to description before the run. If description is null,
                    // the exception message is not shown at all.
                    if (StatusText != null) StatusText = "!Exception " + ex.Message;
                }
            }
            finally
            {
                // Clearing the source here means Cancel finds no source for a run that has already
                // ended.
                ActionCancellation = null;

                // If raldaDex.Ae8xbQZ is not set, the code waits for raldaDex.Ae6k6q7zK before the
                // page is unlocked.
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

                // IsBusy is reset in finally, so the page unlocks even after an exception or a
                // cancellation.
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Cancel is checked before the IsBusy guard, so it still works while an action is running.
        /// Help and OK go through the same busy cycle as RealtimeOKAsync.
        /// </summary>
        private async Task RealtimeButtonAsync(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                // While AeQKqY is set, Cancel writes the status value into LoginResult, adding the
                // key if it is missing. It then stops only the current run and leaves the dialog
                // open.
                if(AeQKqY)
                {
                    // The key g[47] is either overwritten or added, so LoginResult ends up holding
                    // the value g[48] either way.
                    if (LoginResult.ContainsKey(raldaDex.g[47]))
                    {
                        LoginResult[raldaDex.g[47]] = raldaDex.g[48];
                    }
                    else
                    {
                        LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                    }

                    // The run is cancelled only once. A source that has already been cancelled, or
                    // a missing one, is left alone.
                    if (ActionCancellation != null && !ActionCancellation.IsCancellationRequested)
                    {
                        ActionCancellation.Cancel();
                    }

                    return;
                }

                // When no run is active, Cancel stops the shared source and closes the dialog
                // through FinishPage.
                if (HostWindow.AebQxk != null && !HostWindow.AebQxk.IsCancellationRequested)
                {
                    HostWindow.AebQxk.Cancel();
                }

                // FinishPage is called after the shared source is cancelled, so any work still
                // using that source sees the cancellation.
                await HostWindow.FinishPage();
                return;
            }

            // Only Help and OK reach this guard, and both are dropped while IsBusy is set.
            if (IsBusy)
            {
                return;
            }

            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            // The page waits for raldaDex.Ae6k6q7zK both before and after the work whenever
            // raldaDex.Ae8xbQZ is not set.
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

            try
            {
                try
                {
                    using (CancelScope tca = new CancelScope(HostWindow.AebQxk))
                    {
                        // The help address is built by joining a fixed prefix with AeBJxj and
                        // raldaDex.Aevjqx.
                        if (tag.Equals("Help"))
                        {
                            raldaDex.OpenUrl("https://help.product.example/function/" + AeBJxj + raldaDex.Aevjqx);
                        }
                        else if (tag.Equals("OK"))
                        {
                            // The dialog closes only when BuildScriptLinesAsync returns true, and ResultLines is set
                            // before FinishPage runs.
                            if (await BuildScriptLinesAsync())
                            {
                                // StepLines is handed to the host as ResultLines, and only after
                                // BuildScriptLinesAsync has filled it.
                                HostWindow.ResultLines = StepLines;
                                await HostWindow.FinishPage();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure from BuildScriptLinesAsync or FinishPage lands here, so the dialog
                    // stays open and the message appears in the status line.
                    if (StatusText != null) StatusText = "!Exception " + ex.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }
    }
}
