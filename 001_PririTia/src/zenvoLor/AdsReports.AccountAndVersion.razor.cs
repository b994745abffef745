/*
 * Event handlers for the AdsReports component: one resolves a chosen ad account and rebuilds its
 * campaign list, one resolves a version input, and two run a command picked by a string tag. Every
 * handler sets IsBusy, renders, waits 50 ms, then works under a CancelScope built from
 * HostWindow.AebQxk. Exceptions become an "!Exception" message in StatusText. In finally each
 * handler awaits raldaDex.Ae6k6q7zK unless raldaDex.Ae8xbQZ is set, then clears IsBusy and renders
 * again.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;

namespace PririTia.zenvoLor;

public partial class AdsReports : ComponentBase
{
    /// <summary>
    /// Unlike the tag-driven handlers, this one does not return early when IsBusy is already set.
    /// </summary>
    private async Task AeEwtRefreshOn(string value)
    {
        IsBusy = true;
        // Rendering and then waiting 50 ms lets the busy state appear before the work starts.
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        try
        {
            // The raw input is stored before it is resolved, so it is kept even if ResolveInput
            // throws.
            Aej6kwQ = value;
            using var adsReport = new CancelScope(HostWindow.AebQxk);
            AdAccountId = await HostWindow.ResolveInput(value, adsReport.AebQxk);
            // The selections that depend on the account are cleared, so none of them refer to the
            // previous account.
            AeKk4xk = null;
            AeVV6y2v = null;
            _ad = null;
            var adNames = new List<string>();
            // A null or empty id leaves adNames empty, and that empty list clears the campaign
            // choices.
            if (!string.IsNullOrEmpty(AdAccountId))
            {
                await Connector.Current.LoadAdAccountObjectsAsync(AccountName, AdAccountId, true, adsReport.AebQxk);
                // After loading, the account is looked up by AccountName and then by AdAccountId;
                // if it is missing, the list stays empty.
                if (Connector.AdAccountsByLogin[AccountName]
                    .ContainsKey(AdAccountId))
                {
                    var adAccountData = Connector.AdAccountsByLogin[AccountName][AdAccountId];
                    foreach (var adsModelView in adAccountData.campaigns)
                    {
                        adNames.Add($"{adsModelView.name}{raldaDex.MessageSeparator}{adsModelView.id}");
                    }

                    // The entries are full "name, separator, id" strings, so sorting orders them
                    // by name text first.
                    adNames.Sort();
                }
            }

            // The campaign list is passed on, and the next two lists are reset to empty so that
            // lower-level choices start over.
            AeQwvb(adNames);
            AejkjX(new List<string>());
            Ae2xZgQ(new List<string>());
            adNames = null;
        }
        catch (Exception ex)
        {
            // Errors are shown in StatusText only when StatusText is non-null, and they are never
            // rethrown.
            if (StatusText != null) StatusText = "!Exception " + ex?.Message;
        }
        finally
        {
            // IsBusy stays true until Ae6k6q7zK completes, unless Ae8xbQZ is already set.
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// The tag is cast to string before each comparison, so a tag that is not a string throws
    /// InvalidCastException, which the catch below reports. The early return means a click made
    /// while busy is ignored.
    /// </summary>
    private async Task AeEwtAccountRefresh(object tag)
    {
        if (IsBusy) return;
        StatusText = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);

        try
        {
            using var adsReport = new CancelScope(HostWindow.AebQxk);
            // The token is exposed through ActionCancellation only while an action runs; finally
            // resets it to null.
            ActionCancellation = adsReport.AebQxk;
            if ((string)tag == raldaDex.g[5151])
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);

                await Aeqk4q0w(null, adsReport.AebQxk);
            }
            else if ((string)tag == raldaDex.g[5583])
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);

                if (string.IsNullOrEmpty(SelectedAccount))
                {
                    StatusText = raldaDex.g[4855];
                    // This return sits inside the try block, so finally still runs and clears
                    // IsBusy.
                    return;
                }

                var sedsAccountId = SelectedAccount;
                // Removing the cached entry first makes Aeqk4q0w work without the old data for
                // this account.
                if (Connector.AdAccountsByLogin.ContainsKey(sedsAccountId))
                {
                    Connector.AdAccountsByLogin.Remove(sedsAccountId);
                }

                await Aeqk4q0w(sedsAccountId, adsReport.AebQxk);
            }
            else if ((string)tag == raldaDex.g[5584])
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);

                if (string.IsNullOrEmpty(SelectedAccount))
                {
                    StatusText = raldaDex.g[4855];
                    return;
                }

                var cleanAccount = SelectedAccount;
                if (Connector.AdAccountsByLogin.ContainsKey(cleanAccount))
                {
                    Connector.AdAccountsByLogin.Remove(cleanAccount);
                }

                // The customer is removed, the account names are reloaded, and the selection is
                // cleared so that it does not point at the removed account.
                aeFacebookAdsLogin
                    .RemoveCustomer(cleanAccount);
                LoadAccountNames();
                SelectedAccount = null;
            }
            else if ((string)tag == raldaDex.g[5037])
            {
                // The next three branches each await WaitForMainWindowAsync and store the result
                // in a different property.
                var result = await WaitForMainWindowAsync(adsReport.AebQxk);
                AccountValue = result;
            }
            else if ((string)tag == raldaDex.g[5662])
            {
                var result2 = await WaitForMainWindowAsync(adsReport.AebQxk);
                AejYJ3z = result2;
            }
            else if ((string)tag == raldaDex.g[5663])
            {
                var result3 = await WaitForMainWindowAsync(adsReport.AebQxk);
                AeJg3bQ = result3;
            }
        }
        catch (Exception ex)
        {
            if (StatusText != null) StatusText = "!Exception " + ex?.Message;
        }
        finally
        {
            ActionCancellation = null;
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }

    private async Task AeEwtVersionRefresh(object tag)
    {
        if (IsBusy) return;
        StatusText = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        try
        {
            using var adsReport = new CancelScope(HostWindow.AebQxk);
            // Each branch stores the awaited result, sets a paired text from raldaDex.g and sets a
            // flag to true.
            if ((string)tag == raldaDex.g[5047])
            {
                var vers = await WaitForMainWindowAsync(adsReport.AebQxk);
                Ae2qbz5v = vers;
                AeJB6x1x = raldaDex.g[951];
                AeW9v1v = true;
            }
            else if ((string)tag == raldaDex.g[5048])
            {
                var technologicalVersion = await WaitForMainWindowAsync(adsReport.AebQxk);
                Ae0qGW4y = technologicalVersion;
                AeXzGW = raldaDex.g[956];
                Ae2qq8qy = true;
            }
        }
        catch (Exception ex)
        {
            if (StatusText != null) StatusText = "!Exception " + ex?.Message;
        }
        finally
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Resolves the input into AeKk4xk and clears AeVV6y2v and _ad, one level below the account
    /// handler's reset. It does not check IsBusy.
    /// </summary>
    private async Task AeEwtVersionOn(string value)
    {
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        try
        {
            AejbW6b = value;
            using var adsReport = new CancelScope(HostWindow.AebQxk);
            AeKk4xk = await HostWindow.ResolveInput(value, adsReport.AebQxk);
            AeVV6y2v = null;
            _ad = null;
        }
        catch (Exception ex)
        {
            if (StatusText != null) StatusText = "!Exception " + ex?.Message;
        }
        finally
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }
}
