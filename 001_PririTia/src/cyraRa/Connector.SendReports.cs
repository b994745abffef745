/*
 * Builds request URLs for a chosen endpoint, fetches JSON pages from them and gathers the decoded
 * rows into one table. AeY6zX and AeV9jq follow the same path. They resolve the credential path
 * and read a token, then resolve the access token setting. They pick the URL pattern and data key
 * from the endpoint setting. They then request each URL in turn, following next_link values page
 * by page until the data ends or the row limit is reached. Both read and write Pane.StepSettings,
 * and values are written there before the helper calls that are given the same keys.
 * GetSendFailureAsync only checks cancellation and hands off to AeYzk.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace PririTia.cyraRa
{
    internal partial class Connector
    {
        /// <summary>
        /// Returns null when cancelled before starting or when setup throws. Returns an error table
        /// for a missing token or failed requests, and an empty aeTable when the endpoint has none
        /// of the verb prefixes. Otherwise it returns the collected rows from table.objects().
        /// Requests are made one after another, and each first attempt at a URL or page waits on
        /// WaitForRateLimit.
        /// </summary>
        public async Task<object> AeY6zX(string AeV9jgZ, System.Threading.CancellationTokenSource cts)
        {
            // Always begin with a cancellation check so the script can instantly be terminated using the terminate button
            if (cts.IsCancellationRequested) return null;

            try
            {
                // Both defaults are replaced below: the path is always replaced by the g[580]
                // setting, and the endpoint only when the step carries the g[712] key.
                string credentialsPath = aeCore.g[182];
                string endpoint = aeCore.g[325];
                if (Pane.StepSettings.ContainsKey(aeCore.g[712])) endpoint = (string)Pane.StepSettings[aeCore.g[712]];
                // Determine location of the credential file and read it in
                if (Pane.HasSetting(aeCore.g[581]))
                {
                    // A path containing '!' is passed through Pane.Ae7jb3gq.AewgK only when the
                    // g[581] setting exists; in the else branch the same g[580] value is used as
                    // it stands.
                    credentialsPath = Pane.GetSetting(aeCore.g[580]);
                    if (credentialsPath.Contains('!')) // assume it has ! for named directory
                        credentialsPath = await Pane.Ae7jb3gq.AewgK(credentialsPath, cts);
                }
                else credentialsPath = Pane.GetSetting(aeCore.g[580]);
                // A leading '*' swaps the path for the default account before the token lookup.
                if (credentialsPath.StartsWith('*')) credentialsPath = ConstantContactAccounts.GetDefaultAccount();
                // The token read here is sent as the credentials argument of every request below,
                // including retries and followed pages.
                string credentials = await ConstantContactAccounts.GetTokenAsync(credentialsPath, false, cts);
                // A null or empty token stops here with an error table naming the path that was
                // tried, before any URL is built.
                if (string.IsNullOrEmpty(credentials)) return aeCore.ErrorTable(aeCore.g[2339] + aeCore.MessageSeparator + credentialsPath);

                // host-provided access token
                string accessToken = Pane.GetSetting(aeCore.g[2416]);
                // The resolved value is written back to StepSettings under the same key.
                // AppendSettingValueToEach is later given that key, so by then the settings
                // already hold the resolved token.
                if (accessToken.Contains('!'))
                {
                    accessToken = await Pane.Ae7jb3gq.AewgK(accessToken, cts);
                    Pane.StepSettings[aeCore.g[2416]] = accessToken;
                }

                // Each entry is one starting URL. The branches add the single builder url and then
                // pass the list through helpers whose returned list is used from then on.
                List<StringBuilder> urls = new List<StringBuilder>(); // URL(s)   
                StringBuilder url = new StringBuilder();
                url.Append(ApiBaseUrl); // base URL
                // limit stays 0 when the g[1413] setting is absent or not an integer. A limit of 0
                // means no row cap in the paging loop and no trimming at the end.
                int limit = 0;
                if (Pane.StepSettings.ContainsKey(aeCore.g[1413]))
                {
                    if (!int.TryParse((Pane.StepSettings[aeCore.g[1413]]).ToString(), out limit))
                        limit = 0;
                }
                // Create the URL
                string dataKey = null;
                // Each branch picks a URL pattern and the dataKey for JsonDecode. An endpoint
                // matching none of them, including the two empty branches, leaves urls empty, so
                // if it still has a verb prefix no request is made and an empty table's objects
                // are returned.
                if (endpoint == aeCore.g[2401])
                {
                    // This branch extends url directly with Aexq9k7y or AppendExtraParameter
                    // instead of the list helpers, and url is added to urls only afterwards.
                    url.Append(aeCore.g[2417]).Append(ConstantContactAccounts.Ae4qwK4g);
                    string accountId = await GetSettingValueAsync(aeCore.g[2358], cts);
                    if (!String.IsNullOrEmpty(accountId))
                        Aexq9k7y(url, aeCore.g[2386] + accountId);
                    else AppendExtraParameter(url, aeCore.g[2387]);
                    // dataKey is the single name passed to JsonDecode: branches with a row limit
                    // use g[2361], the others g[325].
                    dataKey = aeCore.g[325];
                    urls.Add(url);
                }
                else if (endpoint == aeCore.g[2402])
                {
                }
                else if (endpoint == aeCore.g[2403])
                {
                    url.Append(aeCore.g[2418]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2416]);
                    urls = AppendToEach(urls, aeCore.g[2375] + ConstantContactAccounts.Ae4qwK4g);
                    dataKey = aeCore.g[325];
                }
                else if (endpoint == aeCore.g[2404])
                {
                }
                else if (endpoint == aeCore.g[2405])
                {
                    // A limit above 500 or an unset limit replaces the stored setting with g[2356]
                    // before AeQ0bG3x receives the g[1413] key. The local limit keeps its parsed
                    // value, so with a limit of 800, paging still runs until 800 rows and the
                    // final trim still uses 800.
                    if (limit > 500 || limit == 0)
                        Pane.StepSettings[aeCore.g[1413]] = aeCore.g[2356];

                    url.Append(aeCore.g[2418]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2416]);
                    urls = AppendToEach(urls, aeCore.g[2419] + ConstantContactAccounts.Ae4qwK4g);
                    urls = AeQ0bG3x(urls, aeCore.g[1413]);
                    // The account id decides between AeJj0bj with the g[2386] prefix plus the id,
                    // and AeQ0bG3x with the g[2387] key.
                    string accountId = await GetSettingValueAsync(aeCore.g[2358], cts);
                    if (!String.IsNullOrEmpty(accountId))
                        urls = AeJj0bj(urls, aeCore.g[2386] + accountId);
                    else urls = AeQ0bG3x(urls, aeCore.g[2387]);

                    AppendExtraParameter(url, aeCore.g[1413]);
                    AppendExtraParameter(url, aeCore.g[2387]);
                    dataKey = aeCore.g[2361];
                }

                // httpMethod depends only on the endpoint's prefix and is used only as a gate:
                // when it stays null nothing is fetched. Every request below goes out as GET.
                string httpMethod = null;
                if (endpoint.StartsWith(aeCore.g[2337]))
                {
                    httpMethod = "GET";
                }
                else if (endpoint.StartsWith(aeCore.g[2411]))
                {
                    httpMethod = "POST";
                }
                else if (endpoint.StartsWith(aeCore.g[2412]))
                {
                    httpMethod = "PUT";
                }
                if (!String.IsNullOrEmpty(httpMethod))
                {
                    // Get the data URL by URL
                    aeTable table = new aeTable();
                    try
                    {
                        string selection = aeCore.g[325];
                        // selection defaults to g[325] and is overridden by the g[2338] step
                        // setting; it is passed with dataKey to JsonDecode for every page.
                        if (Pane.StepSettings.ContainsKey(aeCore.g[2338])) selection = (string)Pane.StepSettings[aeCore.g[2338]];

                        // failures counts failed replies across all URLs, not per URL, and is
                        // compared with half the URL count.
                        int failures = 0;
                        for (int urlIndex = 0; urlIndex < urls.Count; urlIndex++)
                        {
                            StringBuilder currentUrl = urls[urlIndex];
                            int nxt = 0;
                            int rowCount = 0;
                            // Each pass sends one page request. currentUrl is left empty after a
                            // failure, a page with no data rows, the row limit being reached, or a
                            // reply without a usable next_link, and that ends the loop.
                            while (currentUrl.Length > 0)
                            {
                                await WaitForRateLimit(); // ensure a minimum interval without a new request being sent
                                // The label ends in urlIndex and nxt, so each retry and each
                                // followed page carries its own label. For endpoint E and the
                                // first URL, the first request ends E-0-0, a retry ends E-0-1, and
                                // the next page after that ends E-0-2.
                                string json = await aeCore.SendRequestAsync("GET", currentUrl.ToString(), credentials, null, "application/json", null, false, 100,
                                  aeCore.g[2340] + endpoint + "-" + urlIndex.ToString() + "-" + nxt.ToString(), cts).ConfigureAwait(false);
                                // An empty reply or one starting with '!' is retried at least once
                                // after a fixed one-second pause. Further retries happen only
                                // while the reply is non-null, starts with '!' and contains
                                // g[2351], so a null, empty or other '!' reply ends the loop.
                                if (String.IsNullOrEmpty(json) || json.StartsWith('!'))
                                {
                                    // Poll/retry
                                    do
                                    {
                                        await Task.Delay(1000);
                                        nxt++;
                                        json = await aeCore.SendRequestAsync("GET", currentUrl.ToString(), credentials, null, "application/json", null, false, 100, aeCore.g[2340] + endpoint + "-" + urlIndex.ToString() + "-" + nxt.ToString(), cts).ConfigureAwait(false);
                                    } while (json != null && json.StartsWith('!') && json.Contains(aeCore.g[2351]));
                                }
                                // Cleared before the reply is examined, so every path that does
                                // not set a next link ends the while loop.
                                currentUrl = new StringBuilder();
                                // A null or empty reply left after retrying becomes an '!' error
                                // string, so the failure check below handles it.
                                if (String.IsNullOrEmpty(json)) json = "!Error " + aeCore.g[2098];
                                if (json.StartsWith('!'))
                                {
                                    failures++;
                                    // With a single URL the first failure ends the method. With
                                    // several URLs, the method ends only once failures exceed half
                                    // of them: 4 URLs stop at the third failure, since 3 > 2.0.
                                    // Otherwise continue leaves the while loop, because currentUrl
                                    // is empty, and moves on to the next URL.
                                    if (urls.Count == 1 || failures > 0.5 * urls.Count) return aeCore.ErrorTable(aeCore.g[2420] + json);
                                    else continue;
                                }
                                // Row 0 of the decoded array is taken as the header: the table is
                                // built with the header flag and only GetLength(0) - 1 rows are
                                // counted.
                                object[,] rows = JsonParser.JsonDecode(json, selection, new List<string>() { dataKey });
                                if (table.RowCount == 0) table = new aeTable(rows, true); else table = table.AppendArrayRows(rows);
                                // Paging goes on only when a page held at least one data row and
                                // this URL's count is still under the limit. With a limit of 250
                                // and 100-row pages, links are followed after 100 and 200 rows,
                                // and paging stops at 300. rowCount restarts at 0 for each URL,
                                // while the final trim applies to the whole table.
                                if (rows != null && rows.GetLength(0) > 1)
                                {
                                    rowCount += rows.GetLength(0) - 1;
                                    if (limit == 0 || rowCount < limit)
                                    {
                                        // Continue collecting data
                                        if (json.Contains("\"next_link\""))
                                        {
                                            // A message with the URL index, URL count and rows so
                                            // far is logged before each followed page, and then
                                            // cancellation is checked, so a long paging run can
                                            // stop between pages.
                                            aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2256] + urlIndex.ToString() + aeCore.g[2259] + urls.Count.ToString() + aeCore.MessageSeparator + table.RowCount.ToString() + aeCore.g[2342]);
                                            if (cts.IsCancellationRequested) return aeCore.ErrorTable(aeCore.g[48]);
                                            // The 11 skipped is the length of "next_link" with its
                                            // quotes; the value follows the colon after that and
                                            // is used only when it is a quoted string, so the link
                                            // is the text between its two quotes.
                                            int start = json.IndexOf("\"next_link\"") + 11;
                                            start = json.IndexOf(':', start) + 1;
                                            while (start > 0 && start < json.Length && char.IsWhiteSpace(json[start])) start++;
                                            if (start > 0 && start < json.Length && json[start] == '"')
                                            {
                                                start++;
                                                int length = json.IndexOf('"', start) - start;
                                                // The builder holds exactly the quoted link text. It
                                                // is then wrapped with g[2379] in front and g[2380]
                                                // plus Ae4qwK4g behind, and nxt advances so the next
                                                // request gets a new label.
                                                currentUrl = new StringBuilder(json, start, length, length);
                                                currentUrl.Insert(0, aeCore.g[2379]);
                                                currentUrl.Append(aeCore.g[2380]).Append(ConstantContactAccounts.Ae4qwK4g);
                                                nxt++;
                                            }
                                        }
                                    }
                                }

                            }
                            // After each URL, runs with several URLs log the same message and
                            // check cancellation; single-URL runs skip this.
                            if (urls.Count > 1)
                            {
                                aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2256] + urlIndex.ToString() + aeCore.g[2259] + urls.Count.ToString() + aeCore.MessageSeparator + table.RowCount.ToString() + aeCore.g[2342]);
                                if (cts.IsCancellationRequested) return aeCore.ErrorTable(aeCore.g[48]);
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception during fetching, decoding or paging becomes an error table
                        // here instead of reaching the outer catch.
                        return aeCore.ErrorTable(aeCore.g[2421] + aeCore.MessageSeparator + ex?.Message);
                    }

                    // Each column whose name ends with g[2382] is passed to Ae6jQ1y together with
                    // g[2358]. This runs after all URLs have been fetched and before the row limit
                    // is applied.
                    for (int column = 0; column < table.ColumnNames.Count; column++)
                    {
                        if (table.ColumnNames[column].EndsWith(aeCore.g[2382]))
                            table.Ae6jQ1y(column, aeCore.g[2358]);
                    }
                    if (limit > 0) table.AeVJ6zk(limit); // Ensure only the requested maximum rows are returned
                    // The collected data is returned as table.objects(), whereas the no-verb path
                    // below returns an aeTable instance.
                    return table.objects();
                }
                // Reached only when the endpoint has none of the three verb prefixes; no request
                // is made.
                return new aeTable();
            }
            catch (Exception ex)
            {
                // Exceptions outside the fetching block, such as while resolving credentials or
                // building URLs, are logged and give null rather than an error table.
                aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2415] + ex?.Message);
                return null;
            }
        }

        /// <summary>
        /// Follows the same flow as AeY6zX, with differences in the access token key (g[2406]), the
        /// endpoint set and URL parts, and a fourth DELETE prefix. Failed replies are also handled
        /// differently: there is no failure counter, and a failed reply either ends paging for that
        /// URL or ends the whole method.
        /// </summary>
        public async Task<object> AeV9jq(string AeV9jgZ, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            try
            {
                string credentialsPath = aeCore.g[182];
                string endpoint = aeCore.g[325];
                if (Pane.StepSettings.ContainsKey(aeCore.g[712])) endpoint = (string)Pane.StepSettings[aeCore.g[712]];
                // Determine location of the credential file and read it in
                if (Pane.HasSetting(aeCore.g[581]))
                {
                    credentialsPath = Pane.GetSetting(aeCore.g[580]);
                    if (credentialsPath.Contains('!')) // assume it has ! for named directory
                        credentialsPath = await Pane.Ae7jb3gq.AewgK(credentialsPath, cts);
                }
                else credentialsPath = Pane.GetSetting(aeCore.g[580]);
                if (credentialsPath.StartsWith('*')) credentialsPath = ConstantContactAccounts.GetDefaultAccount();
                string credentials = await ConstantContactAccounts.GetTokenAsync(credentialsPath, false, cts);
                if (string.IsNullOrEmpty(credentials)) return aeCore.ErrorTable(aeCore.g[2339] + aeCore.MessageSeparator + credentialsPath);

                // host-provided access token
                string accessToken = Pane.GetSetting(aeCore.g[2406]);
                if (accessToken.Contains('!'))
                {
                    accessToken = await Pane.Ae7jb3gq.AewgK(accessToken, cts);
                    Pane.StepSettings[aeCore.g[2406]] = accessToken;
                }

                List<StringBuilder> urls = new List<StringBuilder>(); // URL(s)   
                StringBuilder url = new StringBuilder();
                url.Append(ApiBaseUrl); // base URL
                int limit = 0;
                if (Pane.StepSettings.ContainsKey(aeCore.g[1413]))
                {
                    if (!int.TryParse((Pane.StepSettings[aeCore.g[1413]]).ToString(), out limit))
                        limit = 0;
                }
                // Create the URL
                string dataKey = null;

                // These branches share one pattern: the base segment g[2410], the access token
                // value, then an endpoint-specific segment with Ae4qwK4g. Branches with a limit
                // then add the row-limit and account parameters and use dataKey g[2361]. The two
                // branches without a limit step add neither parameter and use g[325].
                if (endpoint == aeCore.g[2422])
                {
                    // As in AeY6zX, the stored limit setting is replaced when above 500 or unset,
                    // while the local limit keeps its parsed value for paging and trimming.
                    if (limit > 500 || limit == 0)
                        Pane.StepSettings[aeCore.g[1413]] = aeCore.g[2356];

                    url.Append(aeCore.g[2410]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2406]);
                    urls = AppendToEach(urls, aeCore.g[2423] + ConstantContactAccounts.Ae4qwK4g);
                    urls = AeQ0bG3x(urls, aeCore.g[1413]);
                    // This method builds the account parameter from g[2359] and g[2360], where
                    // AeY6zX used g[2386] and g[2387].
                    string accountId = await GetSettingValueAsync(aeCore.g[2358], cts);
                    if (!String.IsNullOrEmpty(accountId))
                        urls = AeJj0bj(urls, aeCore.g[2359] + accountId);
                    else urls = AeQ0bG3x(urls, aeCore.g[2360]);

                    dataKey = aeCore.g[2361];
                }
                else if (endpoint == aeCore.g[2424])
                {
                    url.Append(aeCore.g[2410]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2406]);
                    urls = AppendToEach(urls, aeCore.g[2425] + ConstantContactAccounts.Ae4qwK4g);
                    dataKey = aeCore.g[325];

                }
                else if (endpoint == aeCore.g[2426])
                {
                    url.Append(aeCore.g[2410]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2406]);
                    urls = AppendToEach(urls, aeCore.g[2354] + ConstantContactAccounts.Ae4qwK4g);
                    dataKey = aeCore.g[325];
                }
                else if (endpoint == aeCore.g[2427])
                {
                    if (limit > 500 || limit == 0)
                        Pane.StepSettings[aeCore.g[1413]] = aeCore.g[2356];

                    url.Append(aeCore.g[2410]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2406]);
                    urls = AppendToEach(urls, aeCore.g[2357] + ConstantContactAccounts.Ae4qwK4g);
                    urls = AeQ0bG3x(urls, aeCore.g[1413]);
                    string accountId = await GetSettingValueAsync(aeCore.g[2358], cts);
                    if (!String.IsNullOrEmpty(accountId))
                        urls = AeJj0bj(urls, aeCore.g[2359] + accountId);
                    else urls = AeQ0bG3x(urls, aeCore.g[2360]);

                    dataKey = aeCore.g[2361];
                }
                else if (endpoint == aeCore.g[2428])
                {
                    if (limit > 500 || limit == 0)
                        Pane.StepSettings[aeCore.g[1413]] = aeCore.g[2356];

                    url.Append(aeCore.g[2410]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2406]);
                    urls = AppendToEach(urls, aeCore.g[2363] + ConstantContactAccounts.Ae4qwK4g);
                    urls = AeQ0bG3x(urls, aeCore.g[1413]);
                    string accountId = await GetSettingValueAsync(aeCore.g[2358], cts);
                    if (!String.IsNullOrEmpty(accountId))
                        urls = AeJj0bj(urls, aeCore.g[2359] + accountId);
                    else urls = AeQ0bG3x(urls, aeCore.g[2360]);

                    dataKey = aeCore.g[2361];
                }
                else if (endpoint == aeCore.g[2429])
                {
                    if (limit > 500 || limit == 0)
                        Pane.StepSettings[aeCore.g[1413]] = aeCore.g[2356];

                    url.Append(aeCore.g[2410]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2406]);
                    urls = AppendToEach(urls, aeCore.g[2365] + ConstantContactAccounts.Ae4qwK4g);
                    urls = AeQ0bG3x(urls, aeCore.g[1413]);
                    string accountId = await GetSettingValueAsync(aeCore.g[2358], cts);
                    if (!String.IsNullOrEmpty(accountId))
                        urls = AeJj0bj(urls, aeCore.g[2359] + accountId);
                    else urls = AeQ0bG3x(urls, aeCore.g[2360]);

                    dataKey = aeCore.g[2361];
                }
                else if (endpoint == aeCore.g[2430])
                {
                    if (limit > 500 || limit == 0)
                        Pane.StepSettings[aeCore.g[1413]] = aeCore.g[2356];

                    url.Append(aeCore.g[2410]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2406]);
                    urls = AppendToEach(urls, aeCore.g[2367] + ConstantContactAccounts.Ae4qwK4g);
                    urls = AeQ0bG3x(urls, aeCore.g[1413]);
                    string accountId = await GetSettingValueAsync(aeCore.g[2358], cts);
                    if (!String.IsNullOrEmpty(accountId))
                        urls = AeJj0bj(urls, aeCore.g[2359] + accountId);
                    else urls = AeQ0bG3x(urls, aeCore.g[2360]);

                    dataKey = aeCore.g[2361];
                }
                else if (endpoint == aeCore.g[2431])
                {
                    if (limit > 500 || limit == 0)
                        Pane.StepSettings[aeCore.g[1413]] = aeCore.g[2356];

                    url.Append(aeCore.g[2410]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2406]);
                    urls = AppendToEach(urls, aeCore.g[2369] + ConstantContactAccounts.Ae4qwK4g);
                    urls = AeQ0bG3x(urls, aeCore.g[1413]);
                    string accountId = await GetSettingValueAsync(aeCore.g[2358], cts);
                    if (!String.IsNullOrEmpty(accountId))
                        urls = AeJj0bj(urls, aeCore.g[2359] + accountId);
                    else urls = AeQ0bG3x(urls, aeCore.g[2360]);

                    dataKey = aeCore.g[2361];
                }
                else if (endpoint == aeCore.g[2432])
                {
                    if (limit > 500 || limit == 0)
                        Pane.StepSettings[aeCore.g[1413]] = aeCore.g[2356];

                    url.Append(aeCore.g[2410]);
                    urls.Add(url);
                    urls = AppendSettingValueToEach(urls, aeCore.g[2406]);
                    urls = AppendToEach(urls, aeCore.g[2371] + ConstantContactAccounts.Ae4qwK4g);
                    urls = AeQ0bG3x(urls, aeCore.g[1413]);
                    string accountId = await GetSettingValueAsync(aeCore.g[2358], cts);
                    if (!String.IsNullOrEmpty(accountId))
                        urls = AeJj0bj(urls, aeCore.g[2359] + accountId);
                    else urls = AeQ0bG3x(urls, aeCore.g[2360]);

                    dataKey = aeCore.g[2361];
                }

                string httpMethod = null;
                // Besides the three prefixes checked by AeY6zX, a g[654] prefix also enables
                // fetching; the requests themselves are still sent as GET.
                if (endpoint.StartsWith(aeCore.g[2337])) httpMethod = "GET";
                else if (endpoint.StartsWith(aeCore.g[2411])) httpMethod = "POST";
                else if (endpoint.StartsWith(aeCore.g[2412])) httpMethod = "PUT";
                else if (endpoint.StartsWith(aeCore.g[654])) httpMethod = "DELETE";

                if (!String.IsNullOrEmpty(httpMethod))
                {
                    // Get the data URL by URL
                    aeTable table = new aeTable();
                    try
                    {
                        string selection = aeCore.g[325];
                        if (Pane.StepSettings.ContainsKey(aeCore.g[2338])) selection = (string)Pane.StepSettings[aeCore.g[2338]];
                        for (int urlIndex = 0; urlIndex < urls.Count; urlIndex++)
                        {
                            StringBuilder currentUrl = urls[urlIndex];
                            int nxt = 0;
                            int rowCount = 0;
                            while (currentUrl.Length > 0)
                            {
                                await WaitForRateLimit(); // ensure a minimum interval without a new request being sent
                                string json = await aeCore.SendRequestAsync("GET", currentUrl.ToString(), credentials, null, "application/json", null, false, 100,
                                  aeCore.g[2340] + endpoint + "-" + urlIndex.ToString() + "-" + nxt.ToString(), cts).ConfigureAwait(false);
                                // The retry rule matches AeY6zX: at least one retry after a
                                // one-second pause, and more only while the reply starts with '!'
                                // and contains g[2351].
                                if (String.IsNullOrEmpty(json) || json.StartsWith('!'))
                                {
                                    // Poll/retry
                                    do
                                    {
                                        await Task.Delay(1000);
                                        nxt++;
                                        json = await aeCore.SendRequestAsync("GET", currentUrl.ToString(), credentials, null, "application/json", null, false, 100, aeCore.g[2340] + endpoint + "-" + urlIndex.ToString() + "-" + nxt.ToString(), cts).ConfigureAwait(false);
                                    } while (json != null && json.StartsWith('!') && json.Contains(aeCore.g[2351]));
                                }
                                currentUrl = new StringBuilder();
                                if (String.IsNullOrEmpty(json)) json = "!Error " + aeCore.g[2098];
                                // Successful replies are decoded, counted and paged the same way
                                // as in AeY6zX.
                                if (json.StartsWith('!') == false)
                                {
                                    object[,] rows = JsonParser.JsonDecode(json, selection, new List<string>() { dataKey });
                                    if (table.RowCount == 0) table = new aeTable(rows, true); else table = table.AppendArrayRows(rows);
                                    currentUrl = new StringBuilder();
                                    if (rows != null && rows.GetLength(0) > 1)
                                    {
                                        rowCount += rows.GetLength(0) - 1;
                                        if (limit == 0 || rowCount < limit)
                                        {
                                            if (json.Contains("\"next_link\""))
                                            {
                                                aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2256] + urlIndex.ToString() + aeCore.g[2259] + urls.Count.ToString() + aeCore.MessageSeparator + table.RowCount.ToString() + aeCore.g[2342]);
                                                if (cts.IsCancellationRequested) return aeCore.ErrorTable(aeCore.g[48]);
                                                // Here the link is taken between the first two quote
                                                // characters found after the key, without searching
                                                // for the colon or skipping whitespace.
                                                int start = json.IndexOf("\"next_link\"") + 11;
                                                start = json.IndexOf('"', start) + 1;
                                                int length = json.IndexOf('"', start) - start;
                                                currentUrl = new StringBuilder(json, start, length, length);
                                                currentUrl.Insert(0, aeCore.g[2379]);
                                                currentUrl.Append(aeCore.g[2380]).Append(ConstantContactAccounts.Ae4qwK4g);
                                                nxt++;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A failed reply containing g[2392] only ends paging for this
                                    // URL and moves on to the next one. Any other failure returns
                                    // an error table at once, however many URLs remain.
                                    if (!json.Contains(aeCore.g[2392]))
                                        return aeCore.ErrorTable(aeCore.g[2433] + json);
                                    else currentUrl = new StringBuilder();
                                }
                            }
                            if (urls.Count > 1)
                            {
                                aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2256] + urlIndex.ToString() + aeCore.g[2259] + urls.Count.ToString() + aeCore.MessageSeparator + table.RowCount.ToString() + aeCore.g[2342]);
                                if (cts.IsCancellationRequested) return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions during fetching are reported under g[2434] here, where AeY6zX
                        // uses g[2421].
                        return aeCore.ErrorTable(aeCore.g[2434] + aeCore.MessageSeparator + ex?.Message);
                    }
                    // The column pass and the limit trim run once, after all URLs are done,
                    // exactly as in AeY6zX.
                    for (int column = 0; column < table.ColumnNames.Count; column++)
                    {
                        if (table.ColumnNames[column].EndsWith(aeCore.g[2382]))
                            table.Ae6jQ1y(column, aeCore.g[2358]);
                    }
                    if (limit > 0) table.AeVJ6zk(limit); // Ensure only the requested maximum rows are returned
                    return table.objects();
                }
                return new aeTable();
            }
            catch (Exception ex)
            {
                aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2415] + ex?.Message);
                return null;
            }
        }

        /// <summary>
        /// Checks cancellation before handing off, so a cancelled run returns null without calling
        /// AeYzk; otherwise the awaited result of AeYzk is returned directly.
        /// </summary>
        public async Task<object> GetSendFailureAsync(string AeV9jgZ, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            return await AeYzk(AeV9jgZ, cts);
        }
    }
}
