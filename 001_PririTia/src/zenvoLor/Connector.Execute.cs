/*
 * Fetches paged rows from a remote HTTP API and returns them as one table. It settles an account
 * identifier and validates its token, then reads the object IDs, request mode and action list from
 * settings, and runs one of five request branches chosen by the mode. Each branch builds a start
 * URL and requests one page at a time after WaitForRateLimit. It flattens the decoded JSON data
 * array into per-page column dictionaries through Aej3bJW and turns each page into a DataFrame
 * that is merged into the accumulator MonitorMe. The next URL is cut from the raw response text,
 * so the loop ends when a page has no next entry. A final pass coerces columns by name before
 * MonitorMe.objects() is returned.
 */
#pragma warning disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.zenvoLor
{
    partial class Connector
    {
        /// <summary>
        /// Passed by ref to every Aej3bJW call in all five branches. Whatever Aej3bJW leaves in it
        /// therefore stays in effect for later rows, later pages and later Execute calls on the
        /// same instance. This method never resets it.
        /// </summary>
        private bool bSplitAttributionWindow = false;

        /// <summary>
        /// Returns MonitorMe.objects() on success, a raldaDex.ErrorTable result on most failures,
        /// and null only when cancellation was already requested on entry. The identifier must be
        /// settled before ValidateAccessTokenAsync and every GetAccessToken call, because all of
        /// them use the final sUID.
        /// </summary>
        public async Task<object> Execute(string sConnString, CancellationTokenSource cts)
        {
            // A source that is already cancelled returns null rather than an error table. No
            // setting is read and no request is sent in that case.
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string sUID;
            // When setting g[581] is true, the value of setting g[580] is treated as a possible
            // reference. Only a value containing g[190] is passed to Pane.GetReferenceValueAsync,
            // and the resolved text replaces it. When the setting is false, the raw value is used
            // as it is.
            if (IsSettingTrue(raldaDex.g[581]))
            {
                sUID = GetSetting(raldaDex.g[580]);
                if (sUID.Contains(raldaDex.g[190]))
                {
                    sUID = await Pane.GetReferenceValueAsync(sUID, cts);
                }
            }
            else
            {
                sUID = GetSetting(raldaDex.g[580]);
            }

            // A blank identifier, or one starting with '*', is replaced with the value from
            // aeFacebookAdsLogin.GetTemplateCustomer(). That replacement is the one validated below and used for the
            // token.
            if (string.IsNullOrEmpty(sUID) || sUID.StartsWith('*'))
            {
                sUID = aeFacebookAdsLogin.GetTemplateCustomer();
            }

            // The rejected identifier is appended to the error text, so the returned table shows
            // which value failed. No data request is made in that case.
            if (!await ValidateAccessTokenAsync(sUID, cts))
            {
                return raldaDex.ErrorTable(raldaDex.g[3362] + sUID);
            }

            // The object IDs go straight into the URL path in the g[3366] branch and in the final
            // else branch. The reference lookup runs only when setting g[3364] is true and the
            // value contains g[190], the same marker used for the identifier.
            string sObjectIDs = GetSetting(raldaDex.g[3363]);
            if (IsSettingTrue(raldaDex.g[3364]) && sObjectIDs.Contains(raldaDex.g[190]))
            {
                sObjectIDs = await Pane.GetReferenceValueAsync(sObjectIDs, cts);
            }

            // sResponse picks the branch below by exact string equality. Any value matching none
            // of g[580], g[3366], g[3386] or g[3394] falls through to the final else branch.
            string sResponse = GetSetting(raldaDex.g[3365]);
            // sResponse1 becomes the URL path in the g[3386] and g[3394] branches. It is resolved
            // as a reference only under setting g[3367], then cut down by the two steps below.
            string sResponse1 = GetSetting(raldaDex.g[3366]);
            if (IsSettingTrue(raldaDex.g[3367]) && sResponse1.Contains(raldaDex.g[190]))
            {
                sResponse1 = await Pane.GetReferenceValueAsync(sResponse1, cts);
            }
            if (!string.IsNullOrEmpty(sResponse1))
            {
                // Keeps only the text after the last g[287]. Substring starts one character past
                // that index, so for a value made of three parts joined by a one-character g[287],
                // only the third part remains.
                if (sResponse1.Contains(raldaDex.g[287]))
                {
                    sResponse1 = sResponse1.Substring(sResponse1.LastIndexOf(raldaDex.g[287]) + 1);
                }
                // This second cut runs on the result of the first. It keeps the text after the
                // last g[180], but is skipped entirely whenever the remaining text also contains
                // g[1433].
                if (sResponse1.Contains(raldaDex.g[180]) && (!sResponse1.Contains(raldaDex.g[1433])))
                {
                    sResponse1 = sResponse1.Substring(sResponse1.LastIndexOf(raldaDex.g[180]) + 1);
                }
            }

            // Unlike the other references above, the action list is resolved whenever it contains
            // g[190], with no separate setting gating the lookup.
            string actionList = GetSetting(raldaDex.g[1411]);
            if (actionList.Contains(raldaDex.g[190]))
            {
                actionList = await Pane.GetReferenceValueAsync(actionList, cts);
            }

            bool actionUsed = false;
            // Trim makes a whitespace-only list count as empty, so only a list with visible
            // characters switches filtering on. Only the g[580] branch reads actionUsed.
            if (!string.IsNullOrEmpty(actionList.Trim()))
            {
                actionUsed = true;
            }

            // isVmApi is read only in the g[3394] branch. isVarianceUsed chooses the longer query
            // suffix in every branch.
            bool isVmApi = IsSettingTrue(raldaDex.g[2765]);
            bool isVarianceUsed = IsSettingTrue(raldaDex.g[3368]);

            // Accumulates the pages. While it has no rows (RowCount == 0), the first non-empty
            // page replaces it instead of being appended. That way the first page also supplies
            // the column layout.
            DataFrame MonitorMe = new DataFrame();

            // First branch: the path is the fixed fragment g[3370] under ApiBaseUrl, with no
            // object ID in it. It is also the only branch that filters each page through the
            // action list.
            if (sResponse == raldaDex.g[580])
            {
                try
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3369]);
                    // ApiBaseUrl and g[3370] are joined with no separator inserted, so any slash
                    // between them must come from the two parts themselves.
                    StringBuilder sbURL = new StringBuilder(ApiBaseUrl + raldaDex.g[3370]);
                    if (isVarianceUsed)
                    {
                        // With variance on, five more fragments follow g[3371] and g[3372];
                        // without it only those two are appended. This start URL is used once.
                        // Every later page uses the full next URL taken from the previous
                        // response.
                        sbURL.Append(raldaDex.g[3371] + raldaDex.g[3372] + raldaDex.g[3373] + raldaDex.g[3374] + raldaDex.g[3375] + raldaDex.g[3376] + raldaDex.g[3377]);
                    }
                    else
                    {
                        sbURL.Append(raldaDex.g[3371] + raldaDex.g[3372]);
                    }

                    // These outer dictionaries are overwritten before anything reads them. They
                    // exist here only so the names are in scope for the page loop.
                    Dictionary<int, List<string>> dictionaryColumnValuesStr = new Dictionary<int, List<string>>();
                    Dictionary<int, List<double?>> dictionaryColumnValuesDbl = new Dictionary<int, List<double?>>();
                    Dictionary<int, string> dictionaryColumnTypes = new Dictionary<int, string>();

                    // The token is fetched once per branch and reused for every page request in
                    // the loop.
                    string sToken = aeFacebookAdsLogin.GetAccessToken(sUID);

                    // nCounter counts the next URLs taken so far. It makes each request's string
                    // argument differ and drives the progress figure logged at the end of each
                    // pass.
                    int nCounter = 0;

                    // The loop runs while a URL is pending. A reply starting with '!' or an
                    // exception ends the whole method instead.
                    while (sbURL.Length > 0)
                    {
                        DataFrame returnTable = new DataFrame();

                        // The wait runs before each page request, and the request is awaited at
                        // once, so only one page is in flight at a time.
                        await WaitForRateLimit();
                        // The string argument joins g[3378] with the page counter, so each page
                        // call carries a distinct value. The other branches use their own prefixes
                        // for this argument.
                        var result = raldaDex.SendRequestAsync(
                            "GET", sbURL.ToString(), sToken, null, "application/json", null, false, 100, raldaDex.g[3378] + nCounter, cts).ConfigureAwait(false);

                        // ConfigureAwait(false) lets the code after this await continue on a
                        // thread-pool thread rather than the caller's context.
                        string s = await result;

                        // A null or empty reply is turned into a message starting with '!'. It
                        // then takes the same error path as a reply that the request helper
                        // already marked with '!'.
                        if (string.IsNullOrEmpty(s)) s = "!Error " + raldaDex.g[2098];
                        // Any such error ends the method with an error table. Pages already merged
                        // into MonitorMe are discarded.
                        if (s.StartsWith('!'))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(s);
                            return raldaDex.ErrorTable(raldaDex.g[3379] + s);
                        }

                        // Converts JSON array into .NET object.
                        object actPortObj = JsonMapDecoder.JsonDecode(s);

                        // Only a top-level value whose exact type is JsonObjectMap<string, object>
                        // is read. Any other decoded shape leaves returnTable empty, and that
                        // empty table still goes through the merge below.
                        if (actPortObj.GetType() == typeof(JsonObjectMap<string, object>))
                        {
                            try
                            {
                                // Fresh dictionaries at the start of each page make column indices
                                // restart at 0, so values from one page never carry into the next.
                                dictionaryColumnValuesStr = new Dictionary<int, List<string>>();
                                dictionaryColumnValuesDbl = new Dictionary<int, List<double?>>();
                                dictionaryColumnTypes = new Dictionary<int, string>();

                                JsonObjectMap<string, object> jsonData = (JsonObjectMap<string, object>)actPortObj;

                                ArrayList data = new ArrayList();
                                // Without the g[2919] key, the empty ArrayList is kept and the
                                // page yields no columns. If the value under that key is not an
                                // ArrayList, the cast throws and the empty catch around this block
                                // takes over.
                                if (jsonData.ContainsKey(raldaDex.g[2919]))
                                {
                                    data = (ArrayList)jsonData[raldaDex.g[2919]];
                                }

                                // Read each JSON array.
                                foreach (object o in data)
                                {
                                    Dictionary<int, object> dictionaryJSON = new Dictionary<int, object>();
                                    // Each element goes to Aej3bJW together with the page
                                    // dictionaries by ref. The code after this loop expects
                                    // dictionaryColumnTypes to be keyed by column index, with each
                                    // index's values in either the string or the double
                                    // dictionary. The trailing g[325] and both false flags are
                                    // passed identically in every branch.
                                    Aej3bJW(o, ref dictionaryJSON,
                                        ref dictionaryColumnTypes, ref bSplitAttributionWindow,
                                        ref dictionaryColumnValuesStr, ref dictionaryColumnValuesDbl, raldaDex.g[325], false, false);
                                }

                                // Indices run from 0 to Count-1 of the type dictionary. The string
                                // dictionary is checked first, so an index present in both is
                                // added as text. An index found in neither adds no column.
                                for (int i = 0; i < dictionaryColumnTypes.Count; i++)
                                {
                                    if (dictionaryColumnValuesStr.ContainsKey(i))
                                    {
                                        // Only these four type values turn a text column into
                                        // dates. Every other string column is added as text
                                        // unchanged.
                                        if (dictionaryColumnTypes[i] == raldaDex.g[3313] ||
                                           dictionaryColumnTypes[i] == raldaDex.g[3314] ||
                                           dictionaryColumnTypes[i] == raldaDex.g[3212] ||
                                           dictionaryColumnTypes[i] == raldaDex.g[2513])
                                        {
                                            // The column is added as text first, then converted in
                                            // place to dates using the table's own parser.
                                            // ColumnAsDates reads the column by index, so the add
                                            // must happen before the conversion.
                                            returnTable.addColumn(dictionaryColumnValuesStr[i], dictionaryColumnTypes[i]);
                                            List<System.DateTime?> dtConvertedCols = returnTable.ColumnAsDates(i);
                                            returnTable.SetColumn(i, dtConvertedCols);
                                        }
                                        else
                                        {
                                            returnTable.addColumn(dictionaryColumnValuesStr[i], dictionaryColumnTypes[i]);
                                        }
                                    }
                                    else if (dictionaryColumnValuesDbl.ContainsKey(i))
                                    {
                                        // Numeric columns are added directly from the
                                        // nullable-double lists, with no conversion step.
                                        returnTable.addColumn(dictionaryColumnValuesDbl[i], dictionaryColumnTypes[i]);
                                    }
                                }
                                // Runs once per page, after every column has been added. If
                                // anything earlier in this block throws, the empty catch keeps
                                // returnTable with whatever columns it had by then, and that
                                // partial page is still merged.
                                returnTable.PadToLongestColumn();
                            }
                            catch
                            { }
                        }

                        // With an action list, each page is filtered through FilterRows before
                        // merging. Only the filtered rows are kept, and the unfiltered page is
                        // discarded.
                        if (actionUsed)
                        {
                            // FilterRows receives the page, the column name g[699] and the action
                            // list. Its result then takes the page's place in the same
                            // replace-or-merge step the unfiltered path uses.
                            DataFrame actionTable = FilterRows(returnTable, raldaDex.g[699], actionList);
                            // A filter result with no rows leaves the accumulator's row count at
                            // 0. The next non-empty result therefore replaces it instead of being
                            // passed to Aeqgv7z.
                            if (MonitorMe.RowCount == 0)
                            {
                                MonitorMe = actionTable;
                            }
                            else
                            {
                                MonitorMe.Aeqgv7z(actionTable);
                            }
                        }
                        else if (MonitorMe.RowCount == 0)
                        {
                            // An empty page also replaces an empty accumulator. If every page is
                            // empty, MonitorMe ends up as the last page's table.
                            MonitorMe = returnTable;
                        }
                        else
                        {
                            // From the second non-empty page on, the page goes to Aeqgv7z on the
                            // accumulator rather than replacing it.
                            MonitorMe.Aeqgv7z(returnTable);
                        }

                        // Cleared before the paging check, so a page without a next entry leaves
                        // the builder empty and the while condition ends the loop.
                        sbURL = new StringBuilder();

                        // Paging reads the raw text, not the decoded object. Worked example: in
                        // text ending ,"paging":{"next":"X"}}, the first +8 skips the eight
                        // characters of the quoted key paging. The +6 skips the quoted key next.
                        // The following quote opens X, +1 lands on X, and count is the distance to
                        // the closing quote, so exactly X is copied. LastIndexOf picks the final
                        // paging block in the text, passing over any earlier ones.
                        if (s.Contains("\"next\""))
                        {
                            // Find index of paging section.
                            int anchor = s.LastIndexOf("\"paging\"") + 8;

                            // Find index of next section.
                            anchor = s.IndexOf("\"next\"", anchor) + 6;

                            // Find beginning double quote for next URL.
                            anchor = s.IndexOf('"', anchor) + 1;

                            // Find ending double quote for next URL.
                            int count = s.IndexOf('"', anchor) - anchor;

                            // Extract next URL.
                            var task = new StringBuilder(s, anchor, count, count).ToString().Replace("\\/", "/");
                            raldaDex.AeKwz0v(task);
                            task = System.Text.RegularExpressions.Regex.Unescape(task);
                            // The value AeKwz0v returns after unescaping is the text that becomes
                            // the next request URL.
                            task = raldaDex.AeKwz0v(task);

                            // Refilling the builder keeps the while condition true, so the loop
                            // fetches this URL next.
                            sbURL = new StringBuilder(task);

                            // Counted only when another page is queued, so nCounter is 1 after the
                            // first next URL has been taken.
                            nCounter++;
                        }

                        if (sbURL.Length > 0)
                        {
                            // Logs g[3380] followed by 250 times the page counter, for example 500
                            // once two next URLs have been taken. It is only logged when another
                            // request follows.
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + (250 * nCounter));
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any exception that escapes the inner catch ends up here, from URL building,
                    // the request, decoding or paging. The message is logged and returned in an
                    // error table, and the collected pages are discarded.
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(ex.Message);
                    return raldaDex.ErrorTable(raldaDex.g[3379] + ex.Message);
                }
            }
            else if (sResponse == raldaDex.g[3366])
            {
                // Second branch: the path is the object IDs setting followed by g[3382]. Pages
                // here are never filtered through the action list.
                try
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3381]);
                    StringBuilder sbURL = new StringBuilder(ApiBaseUrl + sObjectIDs + raldaDex.g[3382]);
                    if (isVarianceUsed)
                    {
                        // Here variance adds only g[3384] after g[3383].
                        sbURL.Append(raldaDex.g[3383] + raldaDex.g[3384]);
                    }
                    else
                    {
                        sbURL.Append(raldaDex.g[3383]);
                    }

                    Dictionary<int, List<string>> dictionaryColumnValuesStr = new Dictionary<int, List<string>>();
                    Dictionary<int, List<double?>> dictionaryColumnValuesDbl = new Dictionary<int, List<double?>>();
                    Dictionary<int, string> dictionaryColumnTypes = new Dictionary<int, string>();

                    string sToken = aeFacebookAdsLogin.GetAccessToken(sUID);

                    int nCounter = 0;

                    while (sbURL.Length > 0)
                    {
                        DataFrame returnTable = new DataFrame();

                        await WaitForRateLimit();
                        // Same request pattern as the first branch, but the string argument is
                        // g[3385] plus the page counter.
                        var result = raldaDex.SendRequestAsync(
                            "GET", sbURL.ToString(), sToken, null, "application/json", null, false, 100, raldaDex.g[3385] + nCounter, cts).ConfigureAwait(false);

                        string s = await result;

                        if (string.IsNullOrEmpty(s)) s = "!Error " + raldaDex.g[2098];
                        // As in every branch, a reply starting with '!' ends the method with an
                        // error table.
                        if (s.StartsWith('!'))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(s);
                            return raldaDex.ErrorTable(raldaDex.g[3379] + s);
                        }

                        // Converts JSON array into .NET object.
                        object actPortObj = JsonMapDecoder.JsonDecode(s);

                        if (actPortObj.GetType() == typeof(JsonObjectMap<string, object>))
                        {
                            try
                            {
                                dictionaryColumnValuesStr = new Dictionary<int, List<string>>();
                                dictionaryColumnValuesDbl = new Dictionary<int, List<double?>>();
                                dictionaryColumnTypes = new Dictionary<int, string>();

                                JsonObjectMap<string, object> jsonData = (JsonObjectMap<string, object>)actPortObj;

                                ArrayList data = new ArrayList();
                                if (jsonData.ContainsKey(raldaDex.g[2919]))
                                {
                                    data = (ArrayList)jsonData[raldaDex.g[2919]];
                                }

                                // Read each JSON array.
                                foreach (object o in data)
                                {
                                    Dictionary<int, object> dictionaryJSON = new Dictionary<int, object>();
                                    Aej3bJW(o, ref dictionaryJSON,
                                        ref dictionaryColumnTypes, ref bSplitAttributionWindow,
                                        ref dictionaryColumnValuesStr, ref dictionaryColumnValuesDbl, raldaDex.g[325], false, false);
                                }

                                for (int i = 0; i < dictionaryColumnTypes.Count; i++)
                                {
                                    if (dictionaryColumnValuesStr.ContainsKey(i))
                                    {
                                        // This branch converts a different pair of type values,
                                        // g[3208] and g[3209], to dates.
                                        if (dictionaryColumnTypes[i] == raldaDex.g[3208] ||
                                            dictionaryColumnTypes[i] == raldaDex.g[3209])
                                        {
                                            returnTable.addColumn(dictionaryColumnValuesStr[i], dictionaryColumnTypes[i]);
                                            List<System.DateTime?> dtConvertedCols = returnTable.ColumnAsDates(i);
                                            returnTable.SetColumn(i, dtConvertedCols);
                                        }
                                        else
                                        {
                                            returnTable.addColumn(dictionaryColumnValuesStr[i], dictionaryColumnTypes[i]);
                                        }
                                    }
                                    else if (dictionaryColumnValuesDbl.ContainsKey(i))
                                    {
                                        returnTable.addColumn(dictionaryColumnValuesDbl[i], dictionaryColumnTypes[i]);
                                    }
                                }
                                // Same as the first branch: a partially built page survives the
                                // empty catch below and is still merged.
                                returnTable.PadToLongestColumn();
                            }
                            catch
                            { }
                        }

                        // With no action filter, each page either becomes the accumulator or goes
                        // to Aeqgv7z.
                        if (MonitorMe.RowCount == 0)
                        {
                            MonitorMe = returnTable;
                        }
                        else
                        {
                            MonitorMe.Aeqgv7z(returnTable);
                        }

                        sbURL = new StringBuilder();

                        // The next URL is extracted with exactly the offset arithmetic shown in
                        // the first branch.
                        if (s.Contains("\"next\""))
                        {
                            // Find index of paging section.
                            int anchor = s.LastIndexOf("\"paging\"") + 8;

                            // Find index of next section.
                            anchor = s.IndexOf("\"next\"", anchor) + 6;

                            // Find beginning double quote for next URL.
                            anchor = s.IndexOf('"', anchor) + 1;

                            // Find ending double quote for next URL.
                            int count = s.IndexOf('"', anchor) - anchor;

                            // Extract next URL.
                            var task = new StringBuilder(s, anchor, count, count).ToString().Replace("\\/", "/");
                            raldaDex.AeKwz0v(task);
                            task = System.Text.RegularExpressions.Regex.Unescape(task);
                            task = raldaDex.AeKwz0v(task);

                            sbURL = new StringBuilder(task);

                            nCounter++;
                        }

                        if (sbURL.Length > 0)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + (250 * nCounter));
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Logs the message and returns an error table, as the first branch does.
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(ex.Message);
                    return raldaDex.ErrorTable(raldaDex.g[3379] + ex.Message);
                }
            }
            else if (sResponse == raldaDex.g[3386])
            {
                // Third branch: the path comes from the trimmed sResponse1 plus g[3388], not from
                // the object IDs. Its outer catch is empty, so an exception here produces no error
                // table. The method then goes on to the final column pass with whatever MonitorMe
                // holds at that point.
                try
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3387]);
                    StringBuilder sbURL = new StringBuilder(ApiBaseUrl + sResponse1 + raldaDex.g[3388]);
                    if (isVarianceUsed)
                    {
                        // The suffix differs in both length and last fragment: variance adds
                        // g[3390] and g[3391] after g[3389], while the plain form adds only
                        // g[3392].
                        sbURL.Append(raldaDex.g[3389] + raldaDex.g[3390] + raldaDex.g[3391]);
                    }
                    else
                    {
                        sbURL.Append(raldaDex.g[3389] + raldaDex.g[3392]);
                    }

                    Dictionary<int, List<string>> dictionaryColumnValuesStr = new Dictionary<int, List<string>>();
                    Dictionary<int, List<double?>> dictionaryColumnValuesDbl = new Dictionary<int, List<double?>>();
                    Dictionary<int, string> dictionaryColumnTypes = new Dictionary<int, string>();

                    string sToken = aeFacebookAdsLogin.GetAccessToken(sUID);

                    int nCounter = 0;

                    while (sbURL.Length > 0)
                    {
                        DataFrame returnTable = new DataFrame();

                        await WaitForRateLimit();
                        // The string argument for each page here is g[3393] plus the page counter.
                        var result = raldaDex.SendRequestAsync(
                            "GET", sbURL.ToString(), sToken, null, "application/json", null, false, 100, raldaDex.g[3393] + nCounter, cts).ConfigureAwait(false);

                        string s = await result;

                        if (string.IsNullOrEmpty(s)) s = "!Error " + raldaDex.g[2098];
                        // A reply starting with '!' still returns an error table in this branch.
                        // Only exceptions are swallowed by the outer catch.
                        if (s.StartsWith('!'))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(s);
                            return raldaDex.ErrorTable(raldaDex.g[3379] + s);
                        }

                        // Converts JSON array into .NET object.
                        object actPortObj = JsonMapDecoder.JsonDecode(s);

                        if (actPortObj.GetType() == typeof(JsonObjectMap<string, object>))
                        {
                            try
                            {
                                dictionaryColumnValuesStr = new Dictionary<int, List<string>>();
                                dictionaryColumnValuesDbl = new Dictionary<int, List<double?>>();
                                dictionaryColumnTypes = new Dictionary<int, string>();

                                JsonObjectMap<string, object> jsonData = (JsonObjectMap<string, object>)actPortObj;

                                ArrayList data = new ArrayList();
                                if (jsonData.ContainsKey(raldaDex.g[2919]))
                                {
                                    data = (ArrayList)jsonData[raldaDex.g[2919]];
                                }

                                // Read each JSON array.
                                foreach (object o in data)
                                {
                                    Dictionary<int, object> dictionaryJSON = new Dictionary<int, object>();
                                    Aej3bJW(o, ref dictionaryJSON,
                                        ref dictionaryColumnTypes, ref bSplitAttributionWindow,
                                        ref dictionaryColumnValuesStr, ref dictionaryColumnValuesDbl, raldaDex.g[325], false, false);
                                }

                                for (int i = 0; i < dictionaryColumnTypes.Count; i++)
                                {
                                    if (dictionaryColumnValuesStr.ContainsKey(i))
                                    {
                                        // In this branch the text columns converted to dates are
                                        // those typed g[3208] or g[2946].
                                        if (dictionaryColumnTypes[i] == raldaDex.g[3208] ||
                                           dictionaryColumnTypes[i] == raldaDex.g[2946])
                                        {
                                            returnTable.addColumn(dictionaryColumnValuesStr[i], dictionaryColumnTypes[i]);
                                            List<System.DateTime?> dtConvertedCols = returnTable.ColumnAsDates(i);
                                            returnTable.SetColumn(i, dtConvertedCols);
                                        }
                                        else
                                        {
                                            returnTable.addColumn(dictionaryColumnValuesStr[i], dictionaryColumnTypes[i]);
                                        }
                                    }
                                    else if (dictionaryColumnValuesDbl.ContainsKey(i))
                                    {
                                        returnTable.addColumn(dictionaryColumnValuesDbl[i], dictionaryColumnTypes[i]);
                                    }
                                }
                                returnTable.PadToLongestColumn();
                            }
                            catch
                            { }
                        }

                        // Pages are merged without action filtering, the same way as in the second
                        // branch.
                        if (MonitorMe.RowCount == 0)
                        {
                            MonitorMe = returnTable;
                        }
                        else
                        {
                            MonitorMe.Aeqgv7z(returnTable);
                        }

                        sbURL = new StringBuilder();

                        if (s.Contains("\"next\""))
                        {
                            // Find index of paging section.
                            int anchor = s.LastIndexOf("\"paging\"") + 8;

                            // Find index of next section.
                            anchor = s.IndexOf("\"next\"", anchor) + 6;

                            // Find beginning double quote for next URL.
                            anchor = s.IndexOf('"', anchor) + 1;

                            // Find ending double quote for next URL.
                            int count = s.IndexOf('"', anchor) - anchor;

                            // Extract next URL.
                            var task = new StringBuilder(s, anchor, count, count).ToString().Replace("\\/", "/");
                            raldaDex.AeKwz0v(task);
                            task = System.Text.RegularExpressions.Regex.Unescape(task);
                            task = raldaDex.AeKwz0v(task);

                            sbURL = new StringBuilder(task);

                            nCounter++;
                        }

                        if (sbURL.Length > 0)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + (250 * nCounter));
                        }
                    }
                }
                catch { }
            }
            else if (sResponse == raldaDex.g[3394])
            {
                // Fourth branch: the path is the trimmed sResponse1 plus g[3396], and the same
                // four date type values as the first branch apply. It is the only branch followed
                // by the per-row lookups gated by isVmApi.
                try
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3395]);
                    StringBuilder sbURL = new StringBuilder(ApiBaseUrl + sResponse1 + raldaDex.g[3396]);
                    if (isVarianceUsed)
                    {
                        // The variance suffix g[3397] + g[3398] is the same one the final else
                        // branch appends.
                        sbURL.Append(raldaDex.g[3397] + raldaDex.g[3398]);
                    }
                    else
                    {
                        sbURL.Append(raldaDex.g[3397]);
                    }

                    Dictionary<int, List<string>> dictionaryColumnValuesStr = new Dictionary<int, List<string>>();
                    Dictionary<int, List<double?>> dictionaryColumnValuesDbl = new Dictionary<int, List<double?>>();
                    Dictionary<int, string> dictionaryColumnTypes = new Dictionary<int, string>();

                    string sToken = aeFacebookAdsLogin.GetAccessToken(sUID);

                    int nCounter = 0;

                    while (sbURL.Length > 0)
                    {
                        DataFrame returnTable = new DataFrame();

                        await WaitForRateLimit();
                        // The string argument for each page here is g[3399] plus the page counter.
                        var result = raldaDex.SendRequestAsync(
                            "GET", sbURL.ToString(), sToken, null, "application/json", null, false, 100, raldaDex.g[3399] + nCounter, cts).ConfigureAwait(false);

                        string s = await result;

                        if (string.IsNullOrEmpty(s)) s = "!Error " + raldaDex.g[2098];
                        if (s.StartsWith('!'))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(s);
                            return raldaDex.ErrorTable(raldaDex.g[3379] + s);
                        }

                        // Converts JSON array into .NET object.
                        object actPortObj = JsonMapDecoder.JsonDecode(s);

                        if (actPortObj.GetType() == typeof(JsonObjectMap<string, object>))
                        {
                            try
                            {
                                dictionaryColumnValuesStr = new Dictionary<int, List<string>>();
                                dictionaryColumnValuesDbl = new Dictionary<int, List<double?>>();
                                dictionaryColumnTypes = new Dictionary<int, string>();

                                JsonObjectMap<string, object> jsonData = (JsonObjectMap<string, object>)actPortObj;

                                ArrayList data = new ArrayList();
                                if (jsonData.ContainsKey(raldaDex.g[2919]))
                                {
                                    data = (ArrayList)jsonData[raldaDex.g[2919]];
                                }

                                // Read each JSON array.
                                foreach (object o in data)
                                {
                                    Dictionary<int, object> dictionaryJSON = new Dictionary<int, object>();
                                    Aej3bJW(o, ref dictionaryJSON,
                                        ref dictionaryColumnTypes, ref bSplitAttributionWindow,
                                        ref dictionaryColumnValuesStr, ref dictionaryColumnValuesDbl, raldaDex.g[325], false, false);
                                }

                                for (int i = 0; i < dictionaryColumnTypes.Count; i++)
                                {
                                    if (dictionaryColumnValuesStr.ContainsKey(i))
                                    {
                                        if (dictionaryColumnTypes[i] == raldaDex.g[3313] ||
                                           dictionaryColumnTypes[i] == raldaDex.g[3314] ||
                                           dictionaryColumnTypes[i] == raldaDex.g[3212] ||
                                           dictionaryColumnTypes[i] == raldaDex.g[2513])
                                        {
                                            returnTable.addColumn(dictionaryColumnValuesStr[i], dictionaryColumnTypes[i]);
                                            List<System.DateTime?> dtConvertedCols = returnTable.ColumnAsDates(i);
                                            returnTable.SetColumn(i, dtConvertedCols);
                                        }
                                        else
                                        {
                                            returnTable.addColumn(dictionaryColumnValuesStr[i], dictionaryColumnTypes[i]);
                                        }
                                    }
                                    else if (dictionaryColumnValuesDbl.ContainsKey(i))
                                    {
                                        returnTable.addColumn(dictionaryColumnValuesDbl[i], dictionaryColumnTypes[i]);
                                    }
                                }
                                // Same partial-page rule as the other branches: whatever was built
                                // before an exception is kept and merged.
                                returnTable.PadToLongestColumn();
                            }
                            catch
                            { }
                        }

                        if (MonitorMe.RowCount == 0)
                        {
                            MonitorMe = returnTable;
                        }
                        else
                        {
                            MonitorMe.Aeqgv7z(returnTable);
                        }

                        sbURL = new StringBuilder();

                        if (s.Contains("\"next\""))
                        {
                            // Find index of paging section.
                            int anchor = s.LastIndexOf("\"paging\"") + 8;

                            // Find index of next section.
                            anchor = s.IndexOf("\"next\"", anchor) + 6;

                            // Find beginning double quote for next URL.
                            anchor = s.IndexOf('"', anchor) + 1;

                            // Find ending double quote for next URL.
                            int count = s.IndexOf('"', anchor) - anchor;

                            // Extract next URL.
                            var task = new StringBuilder(s, anchor, count, count).ToString().Replace("\\/", "/");
                            raldaDex.AeKwz0v(task);
                            task = System.Text.RegularExpressions.Regex.Unescape(task);
                            task = raldaDex.AeKwz0v(task);

                            sbURL = new StringBuilder(task);

                            nCounter++;
                        }

                        if (sbURL.Length > 0)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + (250 * nCounter));
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Returning here also skips the per-row lookups below.
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(ex.Message);
                    return raldaDex.ErrorTable(raldaDex.g[3379] + ex.Message);
                }

                // Reached only when paging finished without an exception, because the catch above
                // returns.
                if (isVmApi)
                {
                    // Any exception during the lookups is swallowed by the empty catch. MonitorMe
                    // keeps any columns already added by then.
                    try
                    {
                        // n1 walks MonitorMe's columns, and Count is read again on every pass. A
                        // column added further down is therefore visited as well, but is only
                        // processed if its name also equals g[1267].
                        int n1 = 0;
                        string sVurl;
                        while (n1 < MonitorMe.ColumnNames.Count)
                        {
                            // Each column named g[1267] gets its own lookup pass and its own added
                            // column.
                            if (MonitorMe.ColumnNames[n1] == raldaDex.g[1267])
                            {
                                sVurl = raldaDex.g[3400];
                                // AekqZX[n1] gives the column's values as strings. ColDataAll
                                // starts as the same number of null entries, so its positions line
                                // up with the source rows even when a lookup yields nothing.
                                List<string> ColData = MonitorMe.AekqZX[n1];
                                List<string> ColDataAll = new List<string>(new string[ColData.Count]);

                                // The token is fetched again for each matching column and reused
                                // for every row lookup in it.
                                string sToken = aeFacebookAdsLogin.GetAccessToken(sUID);

                                int nCounter = 0;
                                // One request per row with no paging. A table with N rows issues N
                                // extra calls. Unlike the page loop, no call to WaitForRateLimit is made
                                // between them.
                                foreach (var c in ColData)
                                {
                                    // Each row value becomes part of the path, followed by
                                    // g[3401]. A null value concatenates as empty text, so it
                                    // still produces a request.
                                    StringBuilder sbUrl = new StringBuilder(ApiBaseUrl + c + raldaDex.g[3401]);

                                    // The string argument joins g[3402] with the row position, so
                                    // here it counts rows rather than pages.
                                    var result = raldaDex.SendRequestAsync(
                                        "GET", sbUrl.ToString(), sToken, null, "application/json", null, false, 100, raldaDex.g[3402] + nCounter, cts).ConfigureAwait(false);

                                    string jSonData = await result;

                                    if (!string.IsNullOrEmpty(jSonData))
                                    {
                                        // ReadJsonValue pulls the value for the key g[3403] out of the
                                        // raw response text. The value is then prefixed with sVurl
                                        // to form the stored link.
                                        string t = ReadJsonValue(raldaDex.g[3403], jSonData);
                                        // Only a non-empty value is stored. An empty reply or a
                                        // missing value leaves that row's entry null.
                                        if (!string.IsNullOrEmpty(t))
                                        {
                                            // Example: for the row at position 2, a value t is
                                            // stored at position 2 as sVurl followed by t.
                                            ColDataAll[nCounter] = sVurl + t;
                                        }
                                    }
                                    // Incremented for every row, including rows whose lookup gave
                                    // nothing, so positions stay aligned with ColData.
                                    ++nCounter;
                                }

                                // Added to MonitorMe under the name g[2765] once every row of the
                                // source column has been looked up.
                                MonitorMe.addColumn(ColDataAll, raldaDex.g[2765]);
                            }

                            ++n1;
                        }
                    }
                    catch
                    { }
                }
            }
            else
            {
                // Fallback branch for every other sResponse value: the object IDs plus g[3405]
                // form the path.
                try
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3404]);
                    StringBuilder sbURL = new StringBuilder(ApiBaseUrl + sObjectIDs + raldaDex.g[3405]);
                    if (isVarianceUsed)
                    {
                        // With variance on, the same suffix as the fourth branch is appended;
                        // without it, only g[3406].
                        sbURL.Append(raldaDex.g[3397] + raldaDex.g[3398]);
                    }
                    else
                    {
                        sbURL.Append(raldaDex.g[3406]);
                    }

                    Dictionary<int, List<string>> dictionaryColumnValuesStr = new Dictionary<int, List<string>>();
                    Dictionary<int, List<double?>> dictionaryColumnValuesDbl = new Dictionary<int, List<double?>>();
                    Dictionary<int, string> dictionaryColumnTypes = new Dictionary<int, string>();

                    string sToken = aeFacebookAdsLogin.GetAccessToken(sUID);

                    int nCounter = 0;

                    while (sbURL.Length > 0)
                    {
                        DataFrame returnTable = new DataFrame();

                        await WaitForRateLimit();
                        // The string argument for each page here is g[3407] plus the page counter.
                        var result = raldaDex.SendRequestAsync(
                            "GET", sbURL.ToString(), sToken, null, "application/json", null, false, 100, raldaDex.g[3407] + nCounter, cts).ConfigureAwait(false);

                        string s = await result;

                        if (string.IsNullOrEmpty(s)) s = "!Error " + raldaDex.g[2098];
                        if (s.StartsWith('!'))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(s);
                            return raldaDex.ErrorTable(raldaDex.g[3379] + s);
                        }

                        // Converts JSON array into .NET object.
                        object actPortObj = JsonMapDecoder.JsonDecode(s);

                        if (actPortObj.GetType() == typeof(JsonObjectMap<string, object>))
                        {
                            try
                            {
                                dictionaryColumnValuesStr = new Dictionary<int, List<string>>();
                                dictionaryColumnValuesDbl = new Dictionary<int, List<double?>>();
                                dictionaryColumnTypes = new Dictionary<int, string>();

                                JsonObjectMap<string, object> jsonData = (JsonObjectMap<string, object>)actPortObj;

                                ArrayList data = new ArrayList();
                                if (jsonData.ContainsKey(raldaDex.g[2919]))
                                {
                                    data = (ArrayList)jsonData[raldaDex.g[2919]];
                                }

                                // Read each JSON array.
                                foreach (object o in data)
                                {
                                    Dictionary<int, object> dictionaryJSON = new Dictionary<int, object>();
                                    Aej3bJW(o, ref dictionaryJSON,
                                        ref dictionaryColumnTypes, ref bSplitAttributionWindow,
                                        ref dictionaryColumnValuesStr, ref dictionaryColumnValuesDbl, raldaDex.g[325], false, false);
                                }

                                for (int i = 0; i < dictionaryColumnTypes.Count; i++)
                                {
                                    if (dictionaryColumnValuesStr.ContainsKey(i))
                                    {
                                        // The same four type values as the first branch mark text
                                        // columns that are converted to dates.
                                        if (dictionaryColumnTypes[i] == raldaDex.g[3313] ||
                                           dictionaryColumnTypes[i] == raldaDex.g[3314] ||
                                           dictionaryColumnTypes[i] == raldaDex.g[3212] ||
                                           dictionaryColumnTypes[i] == raldaDex.g[2513])
                                        {
                                            returnTable.addColumn(dictionaryColumnValuesStr[i], dictionaryColumnTypes[i]);
                                            List<System.DateTime?> dtConvertedCols = returnTable.ColumnAsDates(i);
                                            returnTable.SetColumn(i, dtConvertedCols);
                                        }
                                        else
                                        {
                                            returnTable.addColumn(dictionaryColumnValuesStr[i], dictionaryColumnTypes[i]);
                                        }
                                    }
                                    else if (dictionaryColumnValuesDbl.ContainsKey(i))
                                    {
                                        returnTable.addColumn(dictionaryColumnValuesDbl[i], dictionaryColumnTypes[i]);
                                    }
                                }
                                returnTable.PadToLongestColumn();
                            }
                            catch
                            { }
                        }

                        // Pages are merged without action filtering.
                        if (MonitorMe.RowCount == 0)
                        {
                            MonitorMe = returnTable;
                        }
                        else
                        {
                            MonitorMe.Aeqgv7z(returnTable);
                        }

                        sbURL = new StringBuilder();

                        if (s.Contains("\"next\""))
                        {
                            // Find index of paging section.
                            int anchor = s.LastIndexOf("\"paging\"") + 8;

                            // Find index of next section.
                            anchor = s.IndexOf("\"next\"", anchor) + 6;

                            // Find beginning double quote for next URL.
                            anchor = s.IndexOf('"', anchor) + 1;

                            // Find ending double quote for next URL.
                            int count = s.IndexOf('"', anchor) - anchor;

                            // Extract next URL.
                            var task = new StringBuilder(s, anchor, count, count).ToString().Replace("\\/", "/");
                            raldaDex.AeKwz0v(task);
                            task = System.Text.RegularExpressions.Regex.Unescape(task);
                            task = raldaDex.AeKwz0v(task);

                            sbURL = new StringBuilder(task);

                            nCounter++;
                        }

                        if (sbURL.Length > 0)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3380] + (250 * nCounter));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs the message and returns an error table, discarding the pages collected
                    // so far.
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(ex.Message);
                    return raldaDex.ErrorTable(raldaDex.g[3379] + ex.Message);
                }
            }

            // Change certain columns.
            for (int i = 0; i < MonitorMe.ColumnNames.Count; i++)
            {
                // Runs on the merged table after every branch, including the third branch that
                // swallows exceptions. A name containing g[3408] is checked first, so such a
                // column becomes dates even if adFields lists it; the conversion is skipped when
                // its type code is already 3. Other columns not listed in adFields go through
                // Ae0ywW unless their type code is already 2. Columns listed in adFields keep
                // their current form.
                if (MonitorMe.ColumnNames[i].Contains(raldaDex.g[3408]))
                {
                    if (MonitorMe.ColumnTypeCodes[i] != 3) MonitorMe.SetColumn(i, MonitorMe.ColumnAsDates(i));
                }
                else if (!adFields.Contains(MonitorMe.ColumnNames[i]))
                {
                    // Is number but not a column that needs to be a string.
                    if (MonitorMe.ColumnTypeCodes[i] != 2) MonitorMe.SetColumn(i, MonitorMe.Ae0ywW(i));
                }
            }

            // Reached on every path that did not return earlier, including one whose pages were
            // all empty.
            return MonitorMe.objects();
        }
    }
}
