/*
 * Handles button clicks for a GA4 reports component, choosing an action by comparing the button's
 * tag with entries of the raldaDex.g string table. Both handlers share one prelude: they return at
 * once while IsBusy is set, show description as the status, render, pause briefly, and then run
 * the action inside a CancelScope built from HostWindow.AebQxk. Ai covers sign-in, token refresh,
 * account removal, a delimited listing of account summaries and two actions that keep a
 * WaitForMainWindowAsync result, while AiiI only keeps such results in separate fields. Actions
 * that obtain tokens pass them through Aeqk4q0w, AnalyticsAccounts.SaveTokens, LoadAccountNames
 * and then AegQw. In finally, each handler awaits raldaDex.Ae6k6q7zK unless raldaDex.Ae8xbQZ is
 * set, then clears IsBusy and renders again.
 */
using PririTia;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;


namespace PririTia.belveVia
{
    public partial class GA4Reports : ComponentBase
    {
        #region aM = event handling
        /// <summary>
        /// The (string) casts sit inside the try, so a tag that is not a string throws
        /// InvalidCastException and ends in the catch block. A tag that matches no branch leaves
        /// only the prelude and finally block run.
        /// </summary>
        protected async Task Ai(object tag)
        {
            // A click that arrives while an action runs is dropped, not queued.
            if (IsBusy) return;
            StatusText = description;
            IsBusy = true;
            // Rendering the busy state through InvokeAsync and then waiting 50 ms lets the new
            // status appear before the action starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                // Every awaited call below gets the scope's AebQxk token, and the scope is
                // disposed when control leaves the block, including by return or exception.
                using (CancelScope ctx = new CancelScope(HostWindow.AebQxk))
                {
                    // The token stays visible in ActionCancellation only while the action runs,
                    // because finally sets it back to null.
                    ActionCancellation = ctx.AebQxk;

                    if ((string)tag == raldaDex.g[5151])
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
                        // Clearing AccountName first means the later checks see the name from this
                        // result only, not one left from an earlier action.
                        AccountName = null;
                        // Passing null for both the name and the stored value starts a sign-in
                        // with no prior account.
                        Dictionary<string, string> x = await Aeqk4q0w(null, null, ctx.AebQxk);
                        // A result can carry the lg[580] key and an lg[47] key together. The
                        // lg[47] text is shown and nothing is stored, even when AccountName was set.
                        if(x.ContainsKey(raldaDex.g[580]))
                        {
                            AccountName = x[raldaDex.g[580]];
                        }
                        if(x.ContainsKey(raldaDex.g[47]))
                        {
                            StatusText = x[raldaDex.g[47]];
                        }
                        else
                        {
                            // A result with neither key leaves AccountName null and shows the
                            // lg[4852] text.
                            if(string.IsNullOrEmpty(AccountName))
                            {
                                StatusText = raldaDex.g[4852];
                            }
                            else
                            {
                                // Tokens are saved under the account name before LoadAccountNames
                                // runs, so the reloaded list includes this account and it can then
                                // be selected and passed to AegQw.
                                AnalyticsAccounts.SaveTokens(AccountName, x);
                                LoadAccountNames();
                                SelectedAccount = AccountName;
                                await AegQw(ctx.AebQxk);
                            }
                        }
                        // Each sign-in branch returns from inside the using block, so ctx is
                        // disposed and the finally block still clears ActionCancellation and the busy state.
                        return;
                    }
                    else if ((string)tag == raldaDex.g[5583])
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);
                        // Refresh and revoke both need an earlier sign-in in SelectedAccount. Without it
                        // they show the lg[4855] text and call nothing.
                        if (SelectedAccount == null)
                        {
                            StatusText = raldaDex.g[4855];
                            return;
                        }
                        // SelectedAccount is known to be non-null here, so only an empty name can
                        // reach the g[4852] branch below.
                        AccountName = SelectedAccount;
                        // The stored value is looked up under the account name followed by the
                        // g[22] entry, so for an account named "alpha" the key is "alpha" + g[22].
                        // AeX7v1b1b converts it before it goes to Aeqk4q0w.
                        string Ar = raldaDex.AeX7v1b1b(AnalyticsAccounts.GetValue(AccountName + raldaDex.g[22]));
                        Dictionary<string, string> x = await Aeqk4q0w(AccountName, Ar, ctx.AebQxk);
                        if (x.ContainsKey(raldaDex.g[47]))
                        {
                            StatusText = x[raldaDex.g[47]];
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(AccountName))
                            {
                                StatusText = raldaDex.g[4852];
                            }
                            else
                            {
                                AnalyticsAccounts.SaveTokens(AccountName, x);
                                LoadAccountNames();
                                SelectedAccount = AccountName;
                                await AegQw(ctx.AebQxk);
                            }
                        }
                        return;
                    }
                    else if ((string)tag == raldaDex.g[5584])
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
                        if (SelectedAccount == null)
                        {
                            StatusText = raldaDex.g[4855];
                            return;
                        }
                        // The account is removed under the old selection before that selection is
                        // replaced.
                        AnalyticsAccounts.RemoveAccount(SelectedAccount);
                        // LoadAccountNames's return value replaces both AccountName and SelectedAccount after RemoveAccount
                        // runs on the old value.
                        AccountName = LoadAccountNames();
                        SelectedAccount = AccountName;
                        // AegQw runs with whatever LoadAccountNames returned, even when no
                        // accounts are left.
                        await AegQw(ctx.AebQxk);
                        return;
                    }
                    else if ((string)tag == raldaDex.g[5037])
                    {
                        // The value from WaitForMainWindowAsync is stored in AccountValue and is
                        // also handed straight to Aejq1jg with the same token.
                        AccountValue = await WaitForMainWindowAsync(ctx.AebQxk);
                        await Aejq1jg(AccountValue, ctx.AebQxk);
                    }
                    else if ((string)tag == raldaDex.g[5939])
                    {
                        AeJwZ0z = await WaitForMainWindowAsync(ctx.AebQxk);
                    }
                    else if ((string)tag == raldaDex.g[6078])
                    {
                        // The header row has four columns joined by g[219]. After it comes one row
                        // per property with the account id, account name, property id and property
                        // name. An account with two properties gives two rows that repeat its id
                        // and name. An account with no properties adds no row.
                        StringBuilder msg = new StringBuilder();
                        msg.Append(raldaDex.g[6079]);
                        msg.Append(raldaDex.g[219]); //delimiter
                        msg.Append(raldaDex.g[5728]);
                        msg.Append(raldaDex.g[219]); //delimiter
                        msg.Append(raldaDex.g[3851]);
                        msg.Append(raldaDex.g[219]); //delimiter
                        msg.AppendLine(raldaDex.g[3852]);
                        // A null Connector.Current or accountSummaries throws here, and the catch
                        // block handles it.
                        foreach(AnalyticsAccount account in Connector.Current.accountSummaries)
                        {
                            foreach(AnalyticsProperty property in account.Properties)
                            {
                                msg.Append(account.Id);
                                msg.Append(raldaDex.g[219]); //delimiter
                                msg.Append(account.Name);
                                msg.Append(raldaDex.g[219]); //delimiter
                                msg.Append(property.Id);
                                msg.Append(raldaDex.g[219]); //delimiter
                                msg.AppendLine(property.Name);
                            }
                        }
                        // The finished text and the scope's token are passed together to
                        // AeQ6k7k4x.
                        await raldaDex.AeQ6k7k4x(msg.ToString(), ctx.AebQxk);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text replaces the status only when a status is already present. A
                // null StatusText stays null.
                if (StatusText != null)
                {
                    // A cancellation through the scope's token also ends here as an
                    // OperationCanceledException and is shown like any other exception.
                    StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                ActionCancellation = null;
                if (!raldaDex.Ae8xbQZ)
                {
                    // IsBusy is cleared only after this awaited task finishes, so a new click
                    // stays blocked until then.
                    await raldaDex.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
            return;
        }

        /// <summary>
        /// Handles the second group of buttons, each of which stores the result of WaitForMainWindowAsync in its
        /// own field. It uses the same busy guard as Ai, but it never sets or clears ActionCancellation.
        /// </summary>
        protected async Task AiiI(object tag)
        {
            // The same prelude and busy guard as Ai run here before any tag is checked.
            if (IsBusy) return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                // The scope's token reaches only WaitForMainWindowAsync and is not published
                // anywhere else.
                using (CancelScope ctx = new CancelScope(HostWindow.AebQxk))
                {
                    if ((string)tag == raldaDex.g[5047])
                    {
                        Ae2qbz5v = await WaitForMainWindowAsync(ctx.AebQxk);
                    }
                    else if ((string)tag == raldaDex.g[5048])
                    {
                        Ae0qGW4y = await WaitForMainWindowAsync(ctx.AebQxk);
                    }
                    else if ((string)tag == raldaDex.g[6101])
                    {
                        AeXy5v = await WaitForMainWindowAsync(ctx.AebQxk);
                    }
                    else if ((string)tag == raldaDex.g[6102])
                    {
                        Ae4vj1b = await WaitForMainWindowAsync(ctx.AebQxk);
                    }
                }
            }
            catch (Exception ex)
            {
                // As in Ai, a null StatusText stays null.
                if (StatusText != null)
                {
                    StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // The wait on raldaDex.Ae6k6q7zK runs under the same condition as in Ai before the
                // busy state is cleared.
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
            return;
        }
        #endregion
    }
}
