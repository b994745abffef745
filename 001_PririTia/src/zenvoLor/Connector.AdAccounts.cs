/*
 * Calls a paged JSON web API with a per-login access token and turns each page into
 * FacebookAdAccount, FacebookCampaign, FacebookAdSet and FacebookAd objects. GetAdAccountsAsync
 * fills the AdAccountsByLogin cache for a login key. LoadAdAccountObjectsAsync then reads that
 * cache and fills the chosen account's campaigns, adSets and ads lists in place, so it does
 * nothing for a login or account the cache lacks. GetCampaignsAsync and GetAdSetsAsync page the
 * same way without touching the cache. Every paging loop waits on WaitForRateLimit, sends a GET,
 * decodes the page, then cuts the next URL out of the raw response text and stops when none is
 * found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;

namespace PririTia.zenvoLor
{
    internal partial class Connector
    {
        /// <summary>
        /// Checks a login's token with one GET to ApiBaseUrl plus g[2871], and without the
        /// WaitForRateLimit wait the paging methods use. It returns false only for an empty
        /// response, or for one that starts with '!' and also contains g[3484]. Any other reply
        /// yields true, including a '!' reply without that text.
        /// </summary>
        internal async Task<bool> ValidateAccessTokenAsync(string accountKey, CancellationTokenSource cts)
        {
            string url = ApiBaseUrl + raldaDex.g[2871];
            string accessToken = aeFacebookAdsLogin.GetAccessToken(accountKey);
            // ConfigureAwait(false) lets the rest of the method resume off the calling context, so
            // code placed after this await cannot assume it runs on the Windows Forms thread.
            string response = await raldaDex.SendRequestAsync("GET", url, accessToken, null, "application/json", null, false, 100, raldaDex.g[3483], cts).ConfigureAwait(continueOnCapturedContext: false);
            if (string.IsNullOrEmpty(response) || (response.StartsWith('!') && response.Contains(raldaDex.g[3484])))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the login's ad accounts as strings of name, raldaDex.MessageSeparator and id,
        /// sorted. The first successful call for a key pages through the API and stores the result
        /// in AdAccountsByLogin. Later calls for that key are served from the cache without any
        /// request.
        /// </summary>
        internal async Task<List<string>> GetAdAccountsAsync(string accountKey, CancellationTokenSource cts)
        {
            List<string> accountNames = new List<string>();
            // On a cache hit the stored accounts are formatted exactly like freshly fetched ones
            // and sorted below.
            if (AdAccountsByLogin.ContainsKey(accountKey))
            {
                foreach (FacebookAdAccount item in AdAccountsByLogin[accountKey].Values)
                {
                    accountNames.Add(item.name + raldaDex.MessageSeparator + item.id);
                }
            }
            else
            {
                // Keyed by account id, so an id seen on more than one page yields one entry, and
                // the last copy read wins.
                Dictionary<string, FacebookAdAccount> accounts = new Dictionary<string, FacebookAdAccount>();
                try
                {
                    StringBuilder nextUrl = new StringBuilder(ApiBaseUrl + raldaDex.g[3485]);
                    string accessToken = aeFacebookAdsLogin.GetAccessToken(accountKey);
                    // Each pass clears nextUrl and sets it again only when the response carries a
                    // next link, so a page without one ends the loop.
                    while (nextUrl.Length > 0)
                    {
                        // Every page request waits on WaitForRateLimit first, the first page
                        // included.
                        await WaitForRateLimit();
                        // The label g[3486] is the same for every page here, unlike the object
                        // loaders below, which append a page number to theirs.
                        string response = await raldaDex.SendRequestAsync("GET", nextUrl.ToString(), accessToken, null, "application/json", null, false, 100, raldaDex.g[3486], cts).ConfigureAwait(continueOnCapturedContext: false);
                        // An empty or '!'-prefixed response aborts the whole fetch. accountNames
                        // is still empty at this point because names are only added after the
                        // loop, so accounts from earlier pages are dropped and nothing is cached.
                        // The next call for this key starts again from the first page.
                        if (string.IsNullOrEmpty(response) || response.StartsWith('!'))
                        {
                            return accountNames;
                        }
                        // The type test is exact, so only a JsonObjectMap<string, object> top
                        // level is read. Any other decoded shape adds no accounts, but the next
                        // link is still looked for in the raw text.
                        object parsed = JsonMapDecoder.JsonDecode(response);
                        if (parsed.GetType() == typeof(JsonObjectMap<string, object>))
                        {
                            // A bad entry, for instance a non-string id that makes a cast throw,
                            // stops reading the rest of this page. Items already taken from the
                            // page are kept, and paging goes on.
                            try
                            {
                                JsonObjectMap<string, object> root = (JsonObjectMap<string, object>)parsed;
                                // The item array sits under root key g[2919] and must be an
                                // ArrayList exactly. Otherwise the page adds nothing.
                                if (root.ContainsKey(raldaDex.g[2919]) && root[raldaDex.g[2919]].GetType() == typeof(ArrayList))
                                {
                                    ArrayList items = (ArrayList)root[raldaDex.g[2919]];
                                    for (int count = items.Count, i = 0; i < count; i++)
                                    {
                                        if (items[i] != null && items[i].GetType() == typeof(JsonObjectMap<string, object>))
                                        {
                                            JsonObjectMap<string, object> item = (JsonObjectMap<string, object>)items[i];
                                            // Entries without g[1267] are skipped, since that
                                            // value becomes both the id and the dictionary key.
                                            if (item != null && item.ContainsKey(raldaDex.g[1267]))
                                            {
                                                FacebookAdAccount account = new FacebookAdAccount();
                                                account.id = (string)item[raldaDex.g[1267]];
                                                // A missing name or g[3202] becomes an empty string,
                                                // so formatting below never meets null from an
                                                // absent key.
                                                if (item.ContainsKey(raldaDex.g[699])) account.name = (string)item[raldaDex.g[699]];
                                                else account.name = string.Empty;
                                                // ToString is used instead of a cast, so a
                                                // non-string g[3202] value, such as a number, is
                                                // still accepted.
                                                if (item.ContainsKey(raldaDex.g[3202])) account.Ae3qzBQ = item[raldaDex.g[3202]].ToString();
                                                else account.Ae3qzBQ = string.Empty;
                                                if (accounts.ContainsKey(account.id)) accounts[account.id] = account;
                                                else accounts.Add(account.id, account);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception) { }
                        }
                        // Cleared first, so the while condition fails unless a next link is
                        // extracted below.
                        nextUrl = new StringBuilder();
                        if (response.Contains("\"next\""))
                        {
                            // Worked trace: "paging" with its quotes is 8 characters and "next"
                            // with its quotes is 6, so these additions step past each token. For a
                            // tail such as "paging":{"next":"https:\/\/h\/p?a=1"}, start moves
                            // past "paging", then past "next", then past the value's opening
                            // quote, landing on 'h'. The closing quote gives length 18.
                            // LastIndexOf takes the last "paging" in the text.
                            int start = response.LastIndexOf("\"paging\"") + 8;
                            start = response.IndexOf("\"next\"", start) + 6;
                            start = response.IndexOf('"', start) + 1;
                            int length = response.IndexOf('"', start) - start;
                            string link = new StringBuilder(response, start, length, length).ToString().Replace("\\/", "/");
                            raldaDex.AeKwz0v(link);
                            link = Regex.Unescape(link);
                            link = raldaDex.AeKwz0v(link);
                            nextUrl = new StringBuilder(link);
                        }
                        // Only when another page follows are g[3380] and the running account count
                        // passed to raldaDex.Ae5vj1jK.AeJ3y3jJ.
                        if (nextUrl.Length > 0)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + accounts.Count);
                        }
                    }
                    // Caching happens only after the last page. Dictionary.Add throws if this key
                    // was stored in the meantime, and that exception lands in the empty catch
                    // below.
                    AdAccountsByLogin.Add(accountKey, accounts);
                }
                catch
                {
                }
                // Reached after success or after any exception in the fetch, so names come from
                // whatever accounts were collected, even when they were not cached.
                foreach (FacebookAdAccount value in accounts.Values)
                {
                    accountNames.Add(value.name + raldaDex.MessageSeparator + value.id);
                }
            }
            // Default string sort. Each entry starts with the name, so the list is ordered mainly
            // by account name.
            accountNames.Sort();
            return accountNames;
        }

        /// <summary>
        /// Fills the cached account's campaigns, adSets and ads lists in that order, each only
        /// while it is still empty. It does nothing and returns true when GetAdAccountsAsync has
        /// not cached this login key or account id. A failed response in any stage returns false at
        /// once and skips the later stages.
        /// </summary>
        internal async Task<bool> LoadAdAccountObjectsAsync(string accountKey, string adAccountId, bool refresh, CancellationTokenSource cts)
        {
            if (AdAccountsByLogin.ContainsKey(accountKey))
            {
                Dictionary<string, FacebookAdAccount> accounts = AdAccountsByLogin[accountKey];
                if (accounts.ContainsKey(adAccountId))
                {
                    FacebookAdAccount adAccount = accounts[adAccountId];
                    // campaigns is the account's own list, so items are added straight into the
                    // cached object.
                    List<FacebookCampaign> campaigns = adAccount.campaigns;
                    // The fetch runs only on an empty list. If a later page fails, items added
                    // from earlier pages stay in place. A following call then sees a non-empty
                    // list and does not fetch campaigns again.
                    if (campaigns.Count == 0)
                    {
                        try
                        {
                            // Status text g[3487] goes to raldaDex.Ae5vj1jK.AeJ3y3jJ before this
                            // stage's first request.
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3487]);
                            // The first URL is ApiBaseUrl, then the ad account id, then suffix
                            // g[3488]. Later pages use the next link taken from each response.
                            StringBuilder nextUrl = new StringBuilder(ApiBaseUrl);
                            nextUrl.Append(adAccountId);
                            nextUrl.Append(raldaDex.g[3488]);
                            // The token is read once per stage and reused for all of its pages.
                            string accessToken = aeFacebookAdsLogin.GetAccessToken(accountKey);
                            // The counter starts at 0 and is appended to the request label, so the
                            // pages carry g[3489]+0, g[3489]+1 and so on.
                            int page = 0;
                            while (nextUrl.Length > 0)
                            {
                                await WaitForRateLimit();
                                string response = await raldaDex.SendRequestAsync("GET", nextUrl.ToString(), accessToken, null, "application/json", null, false, 100, raldaDex.g[3489] + page, cts).ConfigureAwait(continueOnCapturedContext: false);
                                // Returning false here also skips the ad set and ad stages.
                                if (string.IsNullOrEmpty(response) || response.StartsWith('!'))
                                {
                                    return false;
                                }
                                object parsed = JsonMapDecoder.JsonDecode(response);
                                if (parsed.GetType() == typeof(JsonObjectMap<string, object>))
                                {
                                    try
                                    {
                                        JsonObjectMap<string, object> root = (JsonObjectMap<string, object>)parsed;
                                        if (root.ContainsKey(raldaDex.g[2919]) && root[raldaDex.g[2919]].GetType() == typeof(ArrayList))
                                        {
                                            ArrayList items = (ArrayList)root[raldaDex.g[2919]];
                                            for (int count = items.Count, i = 0; i < count; i++)
                                            {
                                                if (items[i] != null && items[i].GetType() == typeof(JsonObjectMap<string, object>))
                                                {
                                                    JsonObjectMap<string, object> item = (JsonObjectMap<string, object>)items[i];
                                                    if (item != null)
                                                    {
                                                        FacebookCampaign campaign = new FacebookCampaign();
                                                        // A campaign object is built for every map entry,
                                                        // but only entries with a g[1267] id are added to
                                                        // the list.
                                                        if (item.ContainsKey(raldaDex.g[1267]))
                                                        {
                                                            campaign.id = (string)item[raldaDex.g[1267]];
                                                            if (item.ContainsKey(raldaDex.g[699])) campaign.name = (string)item[raldaDex.g[699]];
                                                            else campaign.name = string.Empty;
                                                            // Ae2kqqv keeps the campaign object's initial value
                                                            // when g[3164] is absent, unlike the other text
                                                            // fields, which default to empty strings.
                                                            if (item.ContainsKey(raldaDex.g[3164])) campaign.Ae2kqqv = (string)item[raldaDex.g[3164]];
                                                            if (item.ContainsKey(raldaDex.g[3207])) campaign.AeJVBZ = (string)item[raldaDex.g[3207]];
                                                            else campaign.AeJVBZ = string.Empty;
                                                            if (item.ContainsKey(raldaDex.g[3208])) campaign.AekXg1q = (string)item[raldaDex.g[3208]];
                                                            else campaign.AekXg1q = string.Empty;
                                                            if (item.ContainsKey(raldaDex.g[3209])) campaign.createdTime = (string)item[raldaDex.g[3209]];
                                                            else campaign.createdTime = string.Empty;
                                                            campaigns.Add(campaign);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception) { }
                                }
                                // Same next-link extraction as in GetAdAccountsAsync. The page
                                // counter advances only when a link is found.
                                nextUrl = new StringBuilder();
                                if (response.Contains("\"next\""))
                                {
                                    int start = response.LastIndexOf("\"paging\"") + 8;
                                    start = response.IndexOf("\"next\"", start) + 6;
                                    start = response.IndexOf('"', start) + 1;
                                    int length = response.IndexOf('"', start) - start;
                                    string link = new StringBuilder(response, start, length, length).ToString().Replace("\\/", "/");
                                    raldaDex.AeKwz0v(link);
                                    link = Regex.Unescape(link);
                                    link = raldaDex.AeKwz0v(link);
                                    nextUrl = new StringBuilder(link);
                                    page++;
                                }
                                if (nextUrl.Length > 0)
                                {
                                    // The count is the running total across all campaign pages
                                    // read so far.
                                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + campaigns.Count);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The ad set stage runs even if the campaign stage ended in an exception,
                    // because that catch absorbs it and falls through.
                    List<FacebookAdSet> adSets = adAccount.adSets;
                    if (adSets.Count == 0)
                    {
                        try
                        {
                            // Status text g[3490] marks the start of the ad set stage, and suffix
                            // g[3491] selects its endpoint.
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3490]);
                            StringBuilder nextUrl = new StringBuilder(ApiBaseUrl);
                            nextUrl.Append(adAccountId);
                            nextUrl.Append(raldaDex.g[3491]);
                            string accessToken = aeFacebookAdsLogin.GetAccessToken(accountKey);
                            int page = 0;
                            while (nextUrl.Length > 0)
                            {
                                await WaitForRateLimit();
                                string response = await raldaDex.SendRequestAsync("GET", nextUrl.ToString(), accessToken, null, "application/json", null, false, 100, raldaDex.g[3492] + page, cts).ConfigureAwait(continueOnCapturedContext: false);
                                // As in the campaign stage, a failed response returns false,
                                // leaving any ad sets already added in the cached list.
                                if (string.IsNullOrEmpty(response) || response.StartsWith('!'))
                                {
                                    return false;
                                }
                                object parsed = JsonMapDecoder.JsonDecode(response);
                                if (parsed.GetType() == typeof(JsonObjectMap<string, object>))
                                {
                                    try
                                    {
                                        JsonObjectMap<string, object> root = (JsonObjectMap<string, object>)parsed;
                                        if (root.ContainsKey(raldaDex.g[2919]) && root[raldaDex.g[2919]].GetType() == typeof(ArrayList))
                                        {
                                            ArrayList items = (ArrayList)root[raldaDex.g[2919]];
                                            for (int count = items.Count, i = 0; i < count; i++)
                                            {
                                                if (items[i] != null && items[i].GetType() == typeof(JsonObjectMap<string, object>))
                                                {
                                                    JsonObjectMap<string, object> item = (JsonObjectMap<string, object>)items[i];
                                                    if (item != null)
                                                    {
                                                        FacebookAdSet adSet = new FacebookAdSet();
                                                        if (item.ContainsKey(raldaDex.g[1267]))
                                                        {
                                                            // name, Ae2kqqv and campaignId are set only when
                                                            // their keys exist. Only AeJVBZ is defaulted to an
                                                            // empty string.
                                                            adSet.id = (string)item[raldaDex.g[1267]];
                                                            if (item.ContainsKey(raldaDex.g[699])) adSet.name = (string)item[raldaDex.g[699]];
                                                            if (item.ContainsKey(raldaDex.g[3164])) adSet.Ae2kqqv = (string)item[raldaDex.g[3164]];
                                                            if (item.ContainsKey(raldaDex.g[2498])) adSet.campaignId = (string)item[raldaDex.g[2498]];
                                                            if (item.ContainsKey(raldaDex.g[3207])) adSet.AeJVBZ = (string)item[raldaDex.g[3207]];
                                                            else adSet.AeJVBZ = string.Empty;
                                                            adSets.Add(adSet);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception) { }
                                }
                                nextUrl = new StringBuilder();
                                if (response.Contains("\"next\""))
                                {
                                    // The next link is cut from the raw text with the same offsets
                                    // as above. Page labels here use g[3492].
                                    int start = response.LastIndexOf("\"paging\"") + 8;
                                    start = response.IndexOf("\"next\"", start) + 6;
                                    start = response.IndexOf('"', start) + 1;
                                    int length = response.IndexOf('"', start) - start;
                                    string link = new StringBuilder(response, start, length, length).ToString().Replace("\\/", "/");
                                    raldaDex.AeKwz0v(link);
                                    link = Regex.Unescape(link);
                                    link = raldaDex.AeKwz0v(link);
                                    nextUrl = new StringBuilder(link);
                                    page++;
                                }
                                if (nextUrl.Length > 0)
                                {
                                    // Reports the running ad set total, and only when another page
                                    // follows.
                                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + adSets.Count);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The ad stage has the same empty-list guard, so ads are fetched once per
                    // cached account unless the list stays empty.
                    List<FacebookAd> ads = adAccount.ads;
                    if (ads.Count == 0)
                    {
                        try
                        {
                            // Status text g[3395] marks the start of the ad stage, and suffix
                            // g[3493] selects its endpoint.
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3395]);
                            StringBuilder nextUrl = new StringBuilder(ApiBaseUrl);
                            nextUrl.Append(adAccountId);
                            nextUrl.Append(raldaDex.g[3493]);
                            string accessToken = aeFacebookAdsLogin.GetAccessToken(accountKey);
                            int page = 0;
                            while (nextUrl.Length > 0)
                            {
                                await WaitForRateLimit();
                                string response = await raldaDex.SendRequestAsync("GET", nextUrl.ToString(), accessToken, null, "application/json", null, false, 100, raldaDex.g[3494] + page, cts).ConfigureAwait(continueOnCapturedContext: false);
                                if (string.IsNullOrEmpty(response) || response.StartsWith('!'))
                                {
                                    return false;
                                }
                                object parsed = JsonMapDecoder.JsonDecode(response);
                                if (parsed.GetType() == typeof(JsonObjectMap<string, object>))
                                {
                                    try
                                    {
                                        JsonObjectMap<string, object> root = (JsonObjectMap<string, object>)parsed;
                                        if (root.ContainsKey(raldaDex.g[2919]) && root[raldaDex.g[2919]].GetType() == typeof(ArrayList))
                                        {
                                            ArrayList items = (ArrayList)root[raldaDex.g[2919]];
                                            for (int count = items.Count, i = 0; i < count; i++)
                                            {
                                                if (items[i] != null && items[i].GetType() == typeof(JsonObjectMap<string, object>))
                                                {
                                                    JsonObjectMap<string, object> item = (JsonObjectMap<string, object>)items[i];
                                                    if (item != null)
                                                    {
                                                        FacebookAd ad = new FacebookAd();
                                                        if (item.ContainsKey(raldaDex.g[1267]))
                                                        {
                                                            ad.id = (string)item[raldaDex.g[1267]];
                                                            // The ?? covers a name value that casts to null.
                                                            // "\n" is then replaced by a space, so
                                                            // "Spring\nSale" becomes "Spring Sale", while "\r"
                                                            // characters are left as they are.
                                                            if (item.ContainsKey(raldaDex.g[699])) ad.name = (string)item[raldaDex.g[699]] ?? string.Empty;
                                                            else ad.name = string.Empty;
                                                            ad.name = ad.name.Replace("\n", " ");
                                                            if (item.ContainsKey(raldaDex.g[3164])) ad.Ae2kqqv = (string)item[raldaDex.g[3164]];
                                                            if (item.ContainsKey(raldaDex.g[2498])) ad.campaignId = (string)item[raldaDex.g[2498]];
                                                            // Each ad takes campaignId from g[2498] and adSetId
                                                            // from g[3221], only when present.
                                                            if (item.ContainsKey(raldaDex.g[3221])) ad.adSetId = (string)item[raldaDex.g[3221]];
                                                            if (item.ContainsKey(raldaDex.g[3207])) ad.AeJVBZ = (string)item[raldaDex.g[3207]];
                                                            else ad.AeJVBZ = string.Empty;
                                                            ads.Add(ad);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception) { }
                                }
                                nextUrl = new StringBuilder();
                                if (response.Contains("\"next\""))
                                {
                                    // Same offset-based link extraction as the other loops, with
                                    // page labels from g[3494].
                                    int start = response.LastIndexOf("\"paging\"") + 8;
                                    start = response.IndexOf("\"next\"", start) + 6;
                                    start = response.IndexOf('"', start) + 1;
                                    int length = response.IndexOf('"', start) - start;
                                    string link = new StringBuilder(response, start, length, length).ToString().Replace("\\/", "/");
                                    raldaDex.AeKwz0v(link);
                                    link = Regex.Unescape(link);
                                    link = raldaDex.AeKwz0v(link);
                                    nextUrl = new StringBuilder(link);
                                    page++;
                                }
                                if (nextUrl.Length > 0)
                                {
                                    // Reports the running ad total between pages.
                                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + ads.Count);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // True means no failed response was seen. Stages that ended in an exception still
            // count as success here, as does a login or account missing from the cache.
            return true;
        }

        /// <summary>
        /// Fetches campaigns fresh on every call, with the same paging and field rules as the
        /// campaign stage of LoadAdAccountObjectsAsync. The results go into a new list that is
        /// neither cached nor attached to any account, and page labels use g[3495] instead of
        /// g[3489].
        /// </summary>
        internal async Task<List<FacebookCampaign>> GetCampaignsAsync(string accountKey, string adAccountId, CancellationTokenSource cts)
        {
            List<FacebookCampaign> campaigns = new List<FacebookCampaign>();
            try
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3487]);
                StringBuilder nextUrl = new StringBuilder(ApiBaseUrl);
                nextUrl.Append(adAccountId);
                nextUrl.Append(raldaDex.g[3488]);
                string accessToken = aeFacebookAdsLogin.GetAccessToken(accountKey);
                int page = 0;
                while (nextUrl.Length > 0)
                {
                    await WaitForRateLimit();
                    string response = await raldaDex.SendRequestAsync("GET", nextUrl.ToString(), accessToken, null, "application/json", null, false, 100, raldaDex.g[3495] + page, cts).ConfigureAwait(continueOnCapturedContext: false);
                    // On a failed response, the campaigns gathered from earlier pages are
                    // returned, so the result may be a partial list.
                    if (string.IsNullOrEmpty(response) || response.StartsWith('!'))
                    {
                        return campaigns;
                    }
                    object parsed = JsonMapDecoder.JsonDecode(response);
                    if (parsed.GetType() == typeof(JsonObjectMap<string, object>))
                    {
                        try
                        {
                            JsonObjectMap<string, object> root = (JsonObjectMap<string, object>)parsed;
                            if (root.ContainsKey(raldaDex.g[2919]) && root[raldaDex.g[2919]].GetType() == typeof(ArrayList))
                            {
                                ArrayList items = (ArrayList)root[raldaDex.g[2919]];
                                for (int count = items.Count, i = 0; i < count; i++)
                                {
                                    if (items[i] != null && items[i].GetType() == typeof(JsonObjectMap<string, object>))
                                    {
                                        JsonObjectMap<string, object> item = (JsonObjectMap<string, object>)items[i];
                                        if (item != null)
                                        {
                                            FacebookCampaign campaign = new FacebookCampaign();
                                            if (item.ContainsKey(raldaDex.g[1267]))
                                            {
                                                campaign.id = (string)item[raldaDex.g[1267]];
                                                if (item.ContainsKey(raldaDex.g[699])) campaign.name = (string)item[raldaDex.g[699]];
                                                else campaign.name = string.Empty;
                                                if (item.ContainsKey(raldaDex.g[3164])) campaign.Ae2kqqv = (string)item[raldaDex.g[3164]];
                                                if (item.ContainsKey(raldaDex.g[3207])) campaign.AeJVBZ = (string)item[raldaDex.g[3207]];
                                                else campaign.AeJVBZ = string.Empty;
                                                if (item.ContainsKey(raldaDex.g[3208])) campaign.AekXg1q = (string)item[raldaDex.g[3208]];
                                                else campaign.AekXg1q = string.Empty;
                                                if (item.ContainsKey(raldaDex.g[3209])) campaign.createdTime = (string)item[raldaDex.g[3209]];
                                                else campaign.createdTime = string.Empty;
                                                campaigns.Add(campaign);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                    // Paging ends once a response has no next link. The counter only feeds the
                    // request label.
                    nextUrl = new StringBuilder();
                    if (response.Contains("\"next\""))
                    {
                        int start = response.LastIndexOf("\"paging\"") + 8;
                        start = response.IndexOf("\"next\"", start) + 6;
                        start = response.IndexOf('"', start) + 1;
                        int length = response.IndexOf('"', start) - start;
                        string link = new StringBuilder(response, start, length, length).ToString().Replace("\\/", "/");
                        raldaDex.AeKwz0v(link);
                        link = Regex.Unescape(link);
                        link = raldaDex.AeKwz0v(link);
                        nextUrl = new StringBuilder(link);
                        page++;
                    }
                    if (nextUrl.Length > 0)
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + campaigns.Count);
                    }
                }
            }
            catch
            {
            }
            // Also reached after an exception, with everything added before it.
            return campaigns;
        }

        /// <summary>
        /// Fetches ad sets fresh on every call, using the ad set stage's paging and field rules,
        /// into a new uncached list. Page labels use g[3496].
        /// </summary>
        internal async Task<List<FacebookAdSet>> GetAdSetsAsync(string accountKey, string adAccountId, CancellationTokenSource cts)
        {
            List<FacebookAdSet> adSets = new List<FacebookAdSet>();
            try
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3490]);
                StringBuilder nextUrl = new StringBuilder(ApiBaseUrl);
                nextUrl.Append(adAccountId);
                nextUrl.Append(raldaDex.g[3491]);
                string accessToken = aeFacebookAdsLogin.GetAccessToken(accountKey);
                int page = 0;
                while (nextUrl.Length > 0)
                {
                    await WaitForRateLimit();
                    string response = await raldaDex.SendRequestAsync("GET", nextUrl.ToString(), accessToken, null, "application/json", null, false, 100, raldaDex.g[3496] + page, cts).ConfigureAwait(continueOnCapturedContext: false);
                    // As with campaigns, a failed response returns the ad sets from earlier pages
                    // instead of signalling failure.
                    if (string.IsNullOrEmpty(response) || response.StartsWith('!'))
                    {
                        return adSets;
                    }
                    object parsed = JsonMapDecoder.JsonDecode(response);
                    if (parsed.GetType() == typeof(JsonObjectMap<string, object>))
                    {
                        try
                        {
                            JsonObjectMap<string, object> root = (JsonObjectMap<string, object>)parsed;
                            if (root.ContainsKey(raldaDex.g[2919]) && root[raldaDex.g[2919]].GetType() == typeof(ArrayList))
                            {
                                ArrayList items = (ArrayList)root[raldaDex.g[2919]];
                                for (int count = items.Count, i = 0; i < count; i++)
                                {
                                    if (items[i] != null && items[i].GetType() == typeof(JsonObjectMap<string, object>))
                                    {
                                        JsonObjectMap<string, object> item = (JsonObjectMap<string, object>)items[i];
                                        if (item != null)
                                        {
                                            FacebookAdSet adSet = new FacebookAdSet();
                                            if (item.ContainsKey(raldaDex.g[1267]))
                                            {
                                                adSet.id = (string)item[raldaDex.g[1267]];
                                                // name stays unset here when g[699] is absent,
                                                // whereas campaigns and ads default it to an empty
                                                // string.
                                                if (item.ContainsKey(raldaDex.g[699])) adSet.name = (string)item[raldaDex.g[699]];
                                                if (item.ContainsKey(raldaDex.g[3164])) adSet.Ae2kqqv = (string)item[raldaDex.g[3164]];
                                                if (item.ContainsKey(raldaDex.g[2498])) adSet.campaignId = (string)item[raldaDex.g[2498]];
                                                if (item.ContainsKey(raldaDex.g[3207])) adSet.AeJVBZ = (string)item[raldaDex.g[3207]];
                                                else adSet.AeJVBZ = string.Empty;
                                                adSets.Add(adSet);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                    nextUrl = new StringBuilder();
                    if (response.Contains("\"next\""))
                    {
                        // Same next-link extraction, and the page counter advances with each link
                        // found.
                        int start = response.LastIndexOf("\"paging\"") + 8;
                        start = response.IndexOf("\"next\"", start) + 6;
                        start = response.IndexOf('"', start) + 1;
                        int length = response.IndexOf('"', start) - start;
                        string link = new StringBuilder(response, start, length, length).ToString().Replace("\\/", "/");
                        raldaDex.AeKwz0v(link);
                        link = Regex.Unescape(link);
                        link = raldaDex.AeKwz0v(link);
                        nextUrl = new StringBuilder(link);
                        page++;
                    }
                    if (nextUrl.Length > 0)
                    {
                        // Reports the running ad set total only between pages.
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + adSets.Count);
                    }
                }
            }
            catch
            {
            }
            // Returned after the last page or after an exception, holding whatever ad sets were
            // added.
            return adSets;
        }
    }
}
