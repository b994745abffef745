/*
 * Rebuilds the report settings form from saved values, reading each one through StringValue,
 * BoolValue, DateValue or MultiValue with a key from raldaDex.g. The single method runs in a fixed
 * order: account, ad account, the campaign, ad set and ad selection for the saved level, flags and
 * text settings, breakdowns, time period, filters, output and mode. Each stage uses ids settled by
 * the stages before it, and the Current loaders are awaited in turn so later lookups run after
 * them. Saved values flagged for resolution go through HostWindow.ResolveInput, and the raw text
 * is first copied into a separate field.
 */
using PririTia;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using static PririTia.zenvoLor.Connector;

namespace PririTia.zenvoLor;

public partial class AdsReports : ComponentBase
{
    /// <summary>
    /// Cancellation is checked only once, on entry; after that, cts is handed to ResolveInput, the
    /// Current loaders and AeqwKw, but the method itself does not test it again between steps.
    /// </summary>
    [SuppressMessage("Usage", "CA2016:Forward the \'CancellationToken\' parameter to methods")]
    private async Task LoadParametersAsync(CancellationTokenSource cts, List<string> initialItems)
    {
        // Returning here leaves every field as it was, so a cancelled source never produces a
        // half-filled form.
        if (cts.IsCancellationRequested)    return;
        
        // A null argument becomes a new empty list, so StepLines is never null when it is cleared
        // at the end.
        if (initialItems == null) StepLines = new List<string>();
        else                      StepLines = initialItems;
        
        // AccountName is read before anything else because the ad account fetch, the object load,
        // the AdAccountsByLogin lookup and getPageData are all keyed by it.
        Notes = StringValue(raldaDex.g[4870]);
        AccountName = StringValue(raldaDex.g[580]);
        
        if (!string.IsNullOrEmpty(AccountName))
        {
            // A leading '*' picks the default account: the selection drops, the label reads "*
            // Default Account", and the id is replaced by what aeFacebookAdsLogin.GetTemplateCustomer returns.
            if (AccountName.StartsWith('*'))
            {
                Aeqxyv    = null;
                AejGZW    = "* Default Account";
                AccountName = aeFacebookAdsLogin.GetTemplateCustomer();
            }
            else if (BoolValue(raldaDex.g[581]))
            {
                Aeqxyv     = null;
                AccountValue = AccountName;
                // The raw saved value is kept in AccountValue before ResolveInput replaces AccountName, so the
                // text as first stored stays available.
                AccountName  = await HostWindow.ResolveInput(AccountName, cts);
            }
            else
            {
                // The plain name is tried before the starred form, so a saved "Shop" with only
                // "*Shop" in AccountNames selects "*Shop". If neither form is present, the
                // selection is cleared and the text is kept in AccountValue.
                if (AccountNames.Contains(AccountName))         SelectedAccount = AccountName;
                else if (AccountNames.Contains("*" + AccountName)) SelectedAccount = "*" + AccountName;
                else
                {
                    Aeqxyv = null;
                    AccountValue = AccountName;
                }
            }
        }
        
        // The account list fetched for the final AccountName goes to AeQbv8b. The next three calls
        // pass empty lists, which stay in place unless a level branch below replaces them with
        // sorted entries.
        var AdAccounts_List = await Current.GetAdAccountsAsync(AccountName, cts);
        AeQbv8b (AdAccounts_List);
        AeQwvb  (new List<string>());
        AejkjX  (new List<string>());
        Ae2xZgQ (new List<string>());
        
        // This value is either resolved through ResolveInput or matched by suffix against
        // Ae8jv4zy, as the comment below explains.
        AdAccountId = StringValue(raldaDex.g[3363]);
        // When the flag is set, the stored value is first resolved through ResolveInput. Otherwise it is
        // matched against the suffix of the known entries.
        if (BoolValue(raldaDex.g[3364]))
        {
            AejYJ3z = AdAccountId;
            AdAccountId = await HostWindow.ResolveInput(AdAccountId, cts);
        }
        else
        {
            var hasMatch = false;
            foreach (var item in Ae8jv4zy)
            {
                // Entries end in the separator followed by the id, so "Name" + MessageSeparator + "42"
                // matches a stored "42". The first match wins.
                if (item.EndsWith(raldaDex.MessageSeparator + AdAccountId))
                {
                    hasMatch = true;
                    Ae2qjKJ = item;
                    break;
                }
            }
            // With no suffix match, the value goes through the same ResolveInput resolution as the
            // flagged path.
            if (!hasMatch)
            {
                AejYJ3z = AdAccountId;
                AdAccountId = await HostWindow.ResolveInput(AdAccountId, cts);
            }
        }
        
        // Objects are loaded only when the ad account id is non-empty, and this call finishes
        // before the entity lookup in AdAccountsByLogin further down.
        if (!string.IsNullOrEmpty(AdAccountId))
            await Current.LoadAdAccountObjectsAsync(AccountName, AdAccountId, true, cts);

        // The saved level maps to one of four AeQg9gK values. A level that matches none of the
        // three compared keys, including an empty one, falls through to g[1805].
        var level = StringValue(raldaDex.g[3365]);
        if (level.Equals(raldaDex.g[580])) AeQg9gK = raldaDex.g[5671];
        else if (level.Equals(raldaDex.g[3366])) AeQg9gK   = raldaDex.g[1807];
        else if (level.Equals(raldaDex.g[3386])) AeQg9gK    = raldaDex.g[5672];
        else                                   AeQg9gK      = raldaDex.g[1805];
        
        // The three selection ids are set to null first, so in the branches below a null test
        // means that nothing has matched yet.
        var resolveAdId = BoolValue(raldaDex.g[3367]);
        var adid = StringValue(raldaDex.g[3366]);
        AeKk4xk     = null;
        AeVV6y2v = null;
        _ad      = null;

        // When resolution is flagged, only AeKk4xk is set, from ResolveInput, and the campaign, ad
        // set and ad lists keep the empty lists passed in above.
        if (resolveAdId)
        {
            AeJg3bQ = adid;
            AeKk4xk     = await HostWindow.ResolveInput(adid, cts);
        }
        else
        {
            // This indexer throws when AccountName is not a key of AdAccountsByLogin, so the account must
            // already be present there.
            var accountEntities = AdAccountsByLogin[AccountName];
            // An ad account id with no entry skips all matching, leaving the lists empty and the
            // current-selection fields untouched.
            if (accountEntities.ContainsKey(AdAccountId))
            {
                var adsEntities = accountEntities[AdAccountId];
                // At this level the saved id is tried as an ad, then as an ad set, then as a
                // campaign, matching either the bare id or the id with that type's prefix. An ad
                // hit fills all three ids, an ad set hit fills campaign and ad set, and a campaign
                // hit fills only the campaign.
                if (level == raldaDex.g[3394])
                {
                    foreach (var ad in adsEntities.ads)
                    {
                        if (adid == ad.id || adid == raldaDex.g[5673] + ad.id)
                        {
                            AeKk4xk     = ad.campaignId;
                            AeVV6y2v = ad.adSetId;
                            _ad      = ad.id;
                            break;
                        }
                    }

                    // This runs only when no ad matched, since an ad match has already set
                    // AeKk4xk.
                    if (AeKk4xk == null)
                    {
                        foreach (var adset in adsEntities.adSets)
                        {
                            if (adid == adset.id || adid == raldaDex.g[3500] + adset.id)
                            {
                                AeKk4xk     = adset.campaignId;
                                AeVV6y2v = adset.id;
                                break;
                            }
                        }
                    }

                    if (AeKk4xk == null)
                    {
                        foreach (var campaign in adsEntities.campaigns)
                        {
                            if (adid == campaign.id || adid == raldaDex.g[1432] + campaign.id)
                            {
                                AeKk4xk = campaign.id;
                                break;
                            }
                        }
                    }
                    

                    // Without a campaign id, the field gets AeVwG1k. Otherwise every campaign is
                    // listed as name + separator + id, for example "Spring" + separator + "7", and
                    // the list is sorted. The entry whose id equals AeKk4xk becomes current; if no
                    // campaign has that id, current stays AeVwG1k.
                    if (AeKk4xk == null) Aeq6kXV = AdsReports.AeVwG1k;
                    else
                    {
                        var vCampaignCurrent = AdsReports.AeVwG1k;
                        var vCampaign        = new List<string>();
                        foreach (var campaign in adsEntities.campaigns)
                        {
                            vCampaign.Add(campaign.name + raldaDex.MessageSeparator + campaign.id);
                            if (AeKk4xk == campaign.id) vCampaignCurrent = campaign.name + raldaDex.MessageSeparator + campaign.id;
                        }
                        vCampaign.Sort();
                        AeQwvb(vCampaign);
                        Aeq6kXV = vCampaignCurrent;
                    }

                    // This follows the same pattern for ad sets, keyed by AeVV6y2v: AeVwG1k when
                    // unset, otherwise a sorted name + separator + id list with the matching entry
                    // made current.
                    if (AeVV6y2v == null) AeQ4gkQ = AdsReports.AeVwG1k;
                    else
                    {
                        var vAdSetCurrent = AdsReports.AeVwG1k;
                        var vAdSet        = new List<string>();
                        foreach (var adset in adsEntities.adSets)
                        {
                            vAdSet.Add(adset.name + raldaDex.MessageSeparator + adset.id);
                            if (AeVV6y2v == adset.id) vAdSetCurrent = adset.name + raldaDex.MessageSeparator + adset.id;
                        }
                        vAdSet.Sort();
                        AejkjX(vAdSet);
                        AeQ4gkQ = vAdSetCurrent;
                    }

                    
                    // This is the same pattern again for ads, keyed by _ad, which only an ad match
                    // in the first loop sets.
                    if (_ad == null) AeJVqj = AeVwG1k;
                    else
                    {
                        var vAdCurrent = AdsReports.AeVwG1k;
                        var vAd        = new List<string>();
                        foreach (var ad in adsEntities.ads)
                        {
                            vAd.Add(ad.name + raldaDex.MessageSeparator + ad.id);
                            if (_ad == ad.id) vAdCurrent = ad.name + raldaDex.MessageSeparator + ad.id;
                        }
                        vAd.Sort();
                        Ae2xZgQ(vAd);
                        AeJVqj    = vAdCurrent;
                    }
                }
                else if (level == raldaDex.g[3386])
                {
                    // At this level only ad sets and campaigns are tried. The ad list stays empty
                    // and AeJVqj is not assigned.
                    foreach (var adset in adsEntities.adSets)
                    {
                        if (adid == adset.id || adid == raldaDex.g[3500] + adset.id)
                        {
                            AeKk4xk     = adset.campaignId;
                            AeVV6y2v = adset.id;
                            break;
                        }
                    }

                    if (AeKk4xk == null)
                    {
                        foreach (var campaign in adsEntities.campaigns)
                        {
                            if (adid == campaign.id || adid == raldaDex.g[1432] + campaign.id)
                            {
                                AeKk4xk = campaign.id;
                                break;
                            }
                        }
                    }
                    

                    if (AeKk4xk == null) Aeq6kXV = AdsReports.AeVwG1k;
                    else
                    {
                        string vCampaignCurrent = AdsReports.AeVwG1k;
                        List<string> vCampaign  = new List<string>();
                        foreach (var campaign in adsEntities.campaigns)
                        {
                            vCampaign.Add(campaign.name + raldaDex.MessageSeparator + campaign.id);
                            if (AeKk4xk == campaign.id) vCampaignCurrent = campaign.name + raldaDex.MessageSeparator + campaign.id;
                        }

                        vCampaign.Sort();
                        AeQwvb(vCampaign);
                        Aeq6kXV = vCampaignCurrent;
                    }

                    if (AeVV6y2v == null) AeQ4gkQ = AdsReports.AeVwG1k;
                    else
                    {
                        string vAdSetCurrent = AdsReports.AeVwG1k;
                        List<string> vAdSet  = new List<string>();
                        foreach (var adset in adsEntities.adSets)
                        {
                            vAdSet.Add(adset.name + raldaDex.MessageSeparator + adset.id);
                            if (AeVV6y2v == adset.id) vAdSetCurrent = adset.name + raldaDex.MessageSeparator + adset.id;
                        }

                        vAdSet.Sort();
                        AejkjX(vAdSet);
                        AeQ4gkQ = vAdSetCurrent;
                    }
                }
                else
                {
                    // Any other level matches campaigns only, so just the campaign list and its
                    // current entry are rebuilt.
                    foreach (var campaign in adsEntities.campaigns)
                    {
                        if (adid == campaign.id || adid == raldaDex.g[1432] + campaign.id)
                        {
                            AeKk4xk = campaign.id;
                            break;
                        }
                    }
                    

                    if (AeKk4xk == null) Aeq6kXV = AdsReports.AeVwG1k;
                    else
                    {
                        string vCampaignCurrent = AdsReports.AeVwG1k;
                        List<string> vCampaign  = new List<string>();
                        foreach (var campaign in adsEntities.campaigns)
                        {
                            vCampaign.Add(campaign.name + raldaDex.MessageSeparator + campaign.id);
                            if (AeKk4xk == campaign.id) vCampaignCurrent = campaign.name + raldaDex.MessageSeparator + campaign.id;
                        }

                        vCampaign.Sort();
                        AeQwvb(vCampaign);
                        Aeq6kXV = vCampaignCurrent;
                    }
                }
            }
        }
        // The two flags are always overwritten. The three text settings are copied only when
        // non-empty, so an empty saved value keeps the field's existing content.
        Aew6v3y   = BoolValue(raldaDex.g[3411]);
        Ae9qjv2g = BoolValue(raldaDex.g[3412]);
        var timezone = StringValue(raldaDex.g[3413]);
        if (!string.IsNullOrEmpty(timezone)) AeqJVJ = timezone;
        var functionName = StringValue(raldaDex.g[3414]);
        if (!string.IsNullOrEmpty(functionName)) AeqV3yv = functionName;
        var extraSetting = StringValue(raldaDex.g[3415]);
        if (!string.IsNullOrEmpty(extraSetting)) AeqGV5x     = extraSetting;
        // Page data is requested once both AccountName and AdAccountId have their final, possibly
        // resolved, values.
        await Current.getPageData(AccountName, AdAccountId, cts);

        // Breakdowns are stored comma-separated, and empty pieces from ",," or a trailing comma
        // are skipped. Each remaining name is treated as custom when it has the g[3450] prefix,
        // looked up by ApiName in Ae9k9kx9w otherwise, and added as-is when neither applies.
        string[] breakdownNames = StringValue(raldaDex.g[2227]).Split(',');
        bool    hasBreakdown = false, warned = false;
        foreach (var breakdownName in breakdownNames)
        {
            if (string.IsNullOrEmpty(breakdownName)) continue;
            bool hasCustom = false;
            if (breakdownName.StartsWith(raldaDex.g[3450]))
            {
                hasCustom = true;
                // A custom breakdown gets a display name on first sight: the text after the last
                // g[288] separator. The name is cached in nameMap, so repeated loads reuse it.
                if (!Current.nameMap.ContainsKey(breakdownName))
                {
                    var vClean = breakdownName.Substring(breakdownName.LastIndexOf(raldaDex.g[288]) + 1);
                    Current.nameMap.Add(breakdownName, vClean);
                }
            
                AeQx3q1y.Add(new Item(breakdownName, Current.nameMap[breakdownName]));
                hasBreakdown = true;
            }
            else
            {
                foreach (var breakdown in Ae9k9kx9w)
                {
                    if (breakdownName == breakdown.ApiName)
                    {
                        hasCustom = true;
                        // Known breakdowns whose category starts with either prefix go to AeGzJ
                        // instead of AeQx3q1y. The AeqwKw notice is raised at most once per load,
                        // and only when AeQx3q1y already got an entry earlier in the loop: for
                        // "a,b,c" with a regular and b and c in those categories, one notice
                        // appears at b and none at c.
                        if (breakdown.Category.StartsWith(raldaDex.g[5674]) || breakdown.Category.StartsWith(raldaDex.g[5675]))
                        {
                            AeGzJ.Add(new Item(breakdown.ApiName, breakdown.Title));
                            if (hasBreakdown && !warned)
                            {
                                await raldaDex.Ae5vj1jK.AeqwKw(raldaDex.g[5676], cts);
                                warned = true;
                            }
                        }
                        else
                        {
                            AeQx3q1y.Add(new Item(breakdown.ApiName, breakdown.Title));
                            hasBreakdown = true;
                        }
                        break;
                    }
                }
            }

            // hasCustom is also set by a known-name match, so only names found nowhere reach this
            // step. They are added with the raw name as both API name and title.
            if (!hasCustom)
            {
                AeQx3q1y.Add(new Item(breakdownName, breakdownName));
                hasBreakdown       = true;
            }
        }
        
        // A non-empty preset selects mode 0, and each listed key is renamed to its paired key. Any
        // other preset value is stored unchanged in Ae3kGQ.
        var datePreset = StringValue(raldaDex.g[1414]);
        if (!string.IsNullOrEmpty(datePreset))
        {
            TimePeriodMode = 0;
            if (datePreset == raldaDex.g[667]) datePreset     = raldaDex.g[423];
            else if (datePreset == raldaDex.g[424])   datePreset = raldaDex.g[669];
            else if (datePreset == raldaDex.g[2211])   datePreset = raldaDex.g[3430];
            else if (datePreset == raldaDex.g[3442])   datePreset = raldaDex.g[5677];
            else if (datePreset == raldaDex.g[5678])   datePreset = raldaDex.g[5679];
            else if (datePreset == raldaDex.g[3440])   datePreset = raldaDex.g[5680];
            else if (datePreset == raldaDex.g[5681])   datePreset = raldaDex.g[5682];
            else if (datePreset == raldaDex.g[3432])   datePreset = raldaDex.g[4879];
            else if (datePreset == raldaDex.g[3436])   datePreset = raldaDex.g[4880];
            else if (datePreset == raldaDex.g[5683])   datePreset = raldaDex.g[432];
            Ae3kGQ = datePreset;
        }
        else
        {
            // Without a preset, mode 1 rebuilds start, comparison and end from separate keys. Each
            // later start key that is present overwrites AeJB6x1x, so with both g[949] and g[951]
            // set it ends as g[951]. The end keys behave the same way for AeXzGW.
            TimePeriodMode = 1;
            if (!string.IsNullOrEmpty(StringValue(raldaDex.g[949])))
            {
                AeW9v1v      = true;
                AeJB6x1x = raldaDex.g[949];
                var  startDate = DateValue(raldaDex.g[949]);
                AegQK     = startDate;
            }

            if (!string.IsNullOrEmpty(StringValue(raldaDex.g[950])))
            {
                AeW9v1v = true;
                AeJB6x1x       = raldaDex.g[950];
                var startOption = StringValue(raldaDex.g[950]);
                // The option is copied only if Ae0q2q0jG contains it, yet AeW9v1v and AeJB6x1x are
                // set either way, so an unknown option keeps AekQG's previous value.
                if (Ae0q2q0jG.Contains(startOption)) AekQG = startOption;
            }

            var startOffset = StringValue(raldaDex.g[951]);
            // g[952] is read only when g[951] is empty, but AeJB6x1x records g[951] in both cases.
            if (string.IsNullOrEmpty(startOffset)) startOffset = StringValue(raldaDex.g[952]);
            if (!string.IsNullOrEmpty(startOffset))
            {
                AeW9v1v                = true;
                AeJB6x1x          = raldaDex.g[951];
                Ae2qbz5v = startOffset;
            }

            if (!string.IsNullOrEmpty(StringValue(raldaDex.g[789])))
            {
                AeV5vw = true;
                Aey3q0z = StringValue(raldaDex.g[789]);
                var compareOption = StringValue(raldaDex.g[961]);
                // The compare option is taken only when Ae9g3g8z contains it, while Aey3q0z takes
                // whatever was stored under g[789].
                if (Ae9g3g8z.Contains(compareOption)) Ae8xK4q = compareOption;
            }

            if (!string.IsNullOrEmpty(StringValue(raldaDex.g[954])))
            {
                Ae2qq8qy = true;
                AeXzGW = raldaDex.g[954];
                var  endDate = DateValue(raldaDex.g[954]);
                AeQqWx    = endDate;
            }

            if (!string.IsNullOrEmpty(StringValue(raldaDex.g[955])))
            {
                Ae2qq8qy = true;
                AeXzGW = raldaDex.g[955];
                var endOption = StringValue(raldaDex.g[955]);
                if (AeQk7kW.Contains(endOption)) Aev6bg = endOption;
            }

            var endOffset = StringValue(raldaDex.g[956]);
            // g[957] serves as the fallback for an empty g[956], mirroring the start offset, and
            // AeXzGW records g[956] either way.
            if (string.IsNullOrEmpty(endOffset)) endOffset = StringValue(raldaDex.g[957]);
            if (!string.IsNullOrEmpty(endOffset))
            {
                Ae2qq8qy          = true;
                AeXzGW     = raldaDex.g[956];
                Ae0qGW4y = endOffset;
            }
        }

        // Ae1qqwY is awaited after the whole time-period block and before any filter is read.
        await Ae1qqwY();

        var filters = MultiValue(raldaDex.g[1411]);
        foreach (var filter in filters)
        {
            // Filters with the g[3244] prefix are not added, and each one raises its own notice,
            // so two such filters give two notices.
            if (filter.StartsWith(raldaDex.g[3244]))
                await raldaDex.Ae5vj1jK.AeqwKw(raldaDex.g[5684], cts);
            else AeQ6bXG.Add(filter);
        }

        // The load waits until raldaDex reports Ae8xbQZ before calling AeqxXJ.
        if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

        // AeqxXJ runs only after the filters are in AeQ6bXG and after the raldaDex wait above.
        await AeqxXJ();

        var outputSpec = StringValue(raldaDex.g[1412]);
        if (!string.IsNullOrEmpty(outputSpec))
        {
            // AeQvQy takes the text before the last g[180], so "x" + sep + "y" + sep + "z" gives
            // "x" + sep + "y". The g[5685] test looks at the whole spec independently of that cut.
            if (outputSpec.Contains(raldaDex.g[180])) AeQvQy = outputSpec.Substring(0, outputSpec.LastIndexOf(raldaDex.g[180]));
            if (outputSpec.Contains(raldaDex.g[5685]))  Aeg1x2q    = raldaDex.g[4109];
        }
        
        // Ae9x2yq is replaced by a new array on every load, even when the stored list is empty.
        Ae9x2yq = MultiValue(raldaDex.g[3417]).ToArray();
        var mode = StringValue(raldaDex.g[5686]);
        // Only the two known mode values are copied, and any other value leaves AeQ2b5bx as it
        // was.
        if (mode == raldaDex.g[5687]) AeQ2b5bx = raldaDex.g[5687];
        else if (mode == raldaDex.g[5688]) AeQ2b5bx = raldaDex.g[5688];
        // This clears the list passed in as initialItems, because StepLines holds that same
        // instance, so the caller's list is emptied too.
        StepLines.Clear();
    }
}
