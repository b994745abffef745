/*
 * Pulls post-level data and per-post metrics for one page from a Graph-style web service and
 * returns them as a table of objects. AeQxKJ first resolves the account, its access token and the
 * page id from settings, then turns either a relative or a custom period into a start and end
 * date, with optional prior-period or year-over-year shifting. It then fetches post pages one
 * after another, sends one insights request per dated post, and merges the metric values into that
 * page's table. The pages are appended into resultTable, and a fixed column layout is built from
 * it at the end. A QueryStatus dialog is shown during the loops and is closed on every return path
 * after it is created.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using PririTia.zenvoLor;

namespace PririTia.quameMex {
    internal partial class Connector {

        /// <summary>
        /// Runs the page posts query and returns the resulting table.
        /// </summary>
        public object AeQxKJ(string AeV9jgZ) {
            // Every relative range and the future-date cap below are measured from this UTC
            // calendar day, not from local time.
            DateTime today = DateTime.UtcNow.Date;

            // The account key comes from setting g[580]. When setting g[581] is present and the
            // value contains g[190], it is treated as a cell reference and replaced by what that
            // cell holds.
            string keySource = null;
            if (HasSetting(aeCore.g[581])) {
                keySource = GetSetting(aeCore.g[580]);

                if (keySource.Contains(aeCore.g[190])) {
                    keySource = ReadCellReference(keySource);
                }
            } else {
                keySource = GetSetting(aeCore.g[580]);
            }
            // An empty key, or one that starts with the g[182] marker, falls back to whichever
            // account is current, so the query still runs without an explicit account.
            if (String.IsNullOrEmpty(keySource) || keySource.StartsWith(aeCore.g[182])) {
                keySource = FacebookAccounts.GetCurrentAccount();
            }

            // The resolved key is made current before its token is read, so later account lookups
            // elsewhere see the same account.
            FacebookAccounts.SetCurrentAccount(keySource);

            string token = FacebookAccounts.GetAccessToken(keySource);

            // Without a token no request can be authorized, so the method stops with an error
            // table before touching the page id or dates.
            if (string.IsNullOrEmpty(token)) {
                return AeJWzb(aeCore.g[2877]);
            }
            string pageId = GetSetting(aeCore.g[2878]);
            // The page id follows the same rule as the account key: it is read from a cell only
            // when the g[2879] setting is present and the id contains g[190].
            if (HasSetting(aeCore.g[2879]) && pageId.Contains(aeCore.g[190])) {
                pageId = ReadCellReference(pageId);
            }
            if (pageId.Length == 0) {
                return AeJWzb(aeCore.g[2880]);
            }

            // metrics is appended unchanged into every insights URL. In single-metric mode it is
            // also the fallback column name.
            string metrics = GetSetting(aeCore.g[2227]);
            GetSetting(aeCore.g[2883]);
            // singleMetric selects the second parsing branch below, where only the first metric
            // object of each insights response is read.
            bool singleMetric = HasSetting(aeCore.g[2884]);
            bool includeDetails = HasSetting(aeCore.g[2885]);
            bool addLinks = HasSetting(aeCore.g[2886]);
            GetSetting(aeCore.g[2887]);
            HasSetting(aeCore.g[2888]);
            // priorPeriod is checked before yearOverYear, so when both are set only the
            // prior-period shift applies.
            bool priorPeriod = HasSetting(aeCore.g[2889]);
            bool yearOverYear = HasSetting(aeCore.g[2890]);
            string periodUnits = GetSetting(aeCore.g[1414]);

            DateTime startDate = today;
            DateTime endDate = today;
            //If the period units aren't set, it's a custom period so we should get the range by the period start and period end
            if (string.IsNullOrEmpty(periodUnits)) {
                // A custom period is read as two strings in the g[953] format.
                // FillDateRangeFromPeriod may rewrite either one by ref before parsing.
                string startDat = GetStartDate(aeCore.g[953]);
                string endDat = GetEndDate(aeCore.g[953]);
                FillDateRangeFromPeriod(ref startDat, ref endDat, aeCore.g[953]);

                bool startOk = DateTime.TryParseExact(startDat, aeCore.g[953], CultureInfo.InvariantCulture, DateTimeStyles.None,
                    out startDate);
                bool endOk = DateTime.TryParseExact(endDat, aeCore.g[953], CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate);

                // Both parses must succeed. The error text includes the raw strings, so a
                // maintainer can see which value failed the format.
                if (!startOk || !endOk) {
                    return AeJWzb(aeCore.g[2891] + startDat + aeCore.g[287] + endDat);
                }
            }
            // If the period units are set, it's a relative range, so generate start and end dates based on today.
            else {
                startDate = today;
                endDate = today;

                // Each unit name maps to a fixed window ending before today. For example, unit
                // g[2894] gives today-7 through today-1, a seven-day range. An unrecognised unit
                // leaves both dates at today.
                if (periodUnits == aeCore.g[2892]) {
                    startDate = today.AddDays(-1);
                    endDate = today.AddDays(-1);
                } else if (periodUnits == aeCore.g[2893]) {
                    startDate = today.AddDays(-4);
                    endDate = today.AddDays(-4);
                } else if (periodUnits == aeCore.g[2894]) {
                    startDate = today.AddDays(-7);
                    endDate = today.AddDays(-1);
                } else if (periodUnits == aeCore.g[2895]) {
                    startDate = today.AddDays(-14);
                    endDate = today.AddDays(-1);
                } else if (periodUnits == aeCore.g[2896]) {
                    startDate = today.AddDays(-28);
                    endDate = today.AddDays(-1);
                }
            }

            if (priorPeriod) { //Prior Period
                if (!string.IsNullOrEmpty(periodUnits)) {
                    // For relative units the prior range always ends the day before the current
                    // start. For example, today-7..today-1 becomes today-14..today-8.
                    endDate = startDate.AddDays(-1);
                    if (periodUnits == aeCore.g[2892]) {
                        startDate = startDate.AddDays(-1);
                    } else if (periodUnits == aeCore.g[2893]) {
                        startDate = startDate.AddDays(-1);
                    } else if (periodUnits == aeCore.g[2894]) {
                        startDate = startDate.AddDays(-7);
                    } else if (periodUnits == aeCore.g[2895]) {
                        startDate = startDate.AddDays(-14);
                    } else if (periodUnits == aeCore.g[2896]) {
                        // The 28-day relative range steps back 28 days here, so its prior period
                        // covers as many days as the current one. For example, a current range
                        // from today-28 to today-1 gives a prior range from today-56 to today-29.
                        startDate = startDate.AddDays(-28);
                    }
                } else if (!string.IsNullOrEmpty(GetSetting(aeCore.g[961]))) {
                    // For a custom range with setting g[961] present, the end is fixed at the day
                    // before the current start. FillDateRangeFromPeriod is left to fill the start
                    // from the g[325] seed before both strings are parsed again.
                    string startDat = aeCore.g[325];
                    DateTime dayBefore = startDate.AddDays(-1);
                    string end = dayBefore.ToString(aeCore.g[953]);
                    FillDateRangeFromPeriod(ref startDat, ref end, aeCore.g[953]);
                    bool startOk = DateTime.TryParseExact(startDat, aeCore.g[953], CultureInfo.InvariantCulture, DateTimeStyles.None,
                        out startDate);
                    bool endOk = DateTime.TryParseExact(end, aeCore.g[953], CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate);

                    if (!startOk || !endOk) {
                        return AeJWzb(aeCore.g[2891] + startDat + aeCore.g[287] + end);
                    }
                } else {

                    // A custom range with no g[961] setting keeps its length and ends just before
                    // itself. For example, day 10..day 16 spans 6 days, so it becomes day 3..day
                    // 9.
                    TimeSpan tspan = endDate - startDate;
                    endDate = startDate.AddDays(-1);
                    startDate = endDate.AddDays(-tspan.TotalDays);
                }
            } else if (yearOverYear) { //Year Over Year
                // AddYears keeps the calendar date where it exists; February 29 maps to February
                // 28 in a non-leap year.
                startDate = startDate.AddYears(-1);
                endDate = endDate.AddYears(-1);
            }
            // If the calculated end date is in the future, set to today.
            if (endDate > today) {
                // The end is capped at today because a range cannot ask for days that have not
                // happened yet.
                endDate = today;
            }
            // If the period start is after the period end, return an error
            if (startDate > endDate) {
                // This catches custom or shifted ranges that end up inverted, for example a custom
                // start that lies after today once the end was capped.
                return AeJWzb(aeCore.g[2897]);
            }

            // This must come after the checks above: the inclusive end is validated first, and
            // only the request's time range uses the exclusive form.
            endDate = endDate.AddDays(1); // The end date is exclusive so add one day to the end date for the range

            NameValueCollection optParm = new NameValueCollection();

            StringBuilder tokenBody = new StringBuilder();

            bool tokenFound = false;
            // A cached page token for this exact page id replaces the account token. An entry with
            // an empty token is skipped.
            foreach (FacebookObjectToken page in Aej0bWx) {
                if (pageId == page.id && !String.IsNullOrEmpty(page.AeJV7z3j)) {
                    token = page.AeJV7z3j;
                    tokenFound = true;
                    break;
                }
            }
            if (!tokenFound) {

                // With no cached token, one request asks the service for the page's token using
                // the account token. The response is passed to Ae8k6gKZ together with the query
                // text.
                StringBuilder tokenQuery = new StringBuilder(aeCore.g[2898]);
                tokenQuery.Append(pageId).Append(aeCore.g[2899]).Append(aeCore.AeX7v1b1b(token));
                string tokenResponse = PagesRequests.Send("GET", tokenQuery, optParm, tokenBody);
                Ae8k6gKZ(aeCore.g[2900], 0, 0, tokenResponse, tokenQuery.ToString());

                // If the response has no value under g[1], the account token stays in use for the
                // rest of the method.
                string pageToken = PagesJson.ReadValue(tokenResponse, aeCore.g[1]);
                if (!String.IsNullOrEmpty(pageToken)) {
                    // The page token is stored through EncryptString. Every later use passes token
                    // through AeX7v1b1b when the authorization header is built.
                    token = aeCore.EncryptString(pageToken);
                }
            }

            aeTable resultTable = new aeTable();
            WaitForRateLimit();
            // Paging stops once the accumulated row count reaches this limit. The check runs only
            // between pages, so the last page can push the total past it.
            int maxRows = 50000;

            NameValueCollection headers = new NameValueCollection();
            headers.Add(aeCore.g[183], aeCore.g[184] + aeCore.AeX7v1b1b(token));

            StringBuilder requestBody = new StringBuilder();
            StringBuilder postsQuery = new StringBuilder();
            postsQuery.Append(ApiBaseUrl);
            // The posts URL is the base URL, the page id, the posts path, and then a field list
            // that depends on includeDetails.
            postsQuery.Append(pageId).Append(aeCore.g[2901]);

            postsQuery.Append(aeCore.g[2909]);
            if (includeDetails) {
                postsQuery.Append(aeCore.g[2948]);
            } else {
                postsQuery.Append(aeCore.g[2949]);
            }

            StringBuilder timeRange = new StringBuilder(aeCore.g[2913]);
            // Both bounds go through Ae6b2w4k and the g[2914] number format. until uses the
            // exclusive end date, so the last requested day is fully covered.
            double since = Ae6b2w4k(startDate);
            timeRange.Append(since.ToString(aeCore.g[2914]));
            timeRange.Append(aeCore.g[2915]);
            double until = Ae6b2w4k(endDate);
            timeRange.Append(until.ToString(aeCore.g[2914]));

            postsQuery.Append(timeRange);
            // The list holds only the first query. Later pages are followed by replacing
            // currentQuery with the next-page link.
            List<StringBuilder> queries = new List<StringBuilder>();
            queries.Add(postsQuery);
            string method = "GET";
            MetricTitle[] metricAliases = GetFieldTitles();


            QueryStatus status = new QueryStatus();

            try {

                // stopRequested is set by an Abort in the insights loop. It only prevents fetching
                // further post pages; the page in hand is still appended.
                bool stopRequested = false;

                int queryIndex = 0;
                StringBuilder currentQuery = queries[queryIndex];
                int requestCount = 0;
                bool reachedStart = false;
                // The loop ends when currentQuery is left empty. It is cleared after each page and
                // refilled only with a next-page link.
                while (currentQuery.Length > 0) {

                    WaitForRateLimit();
                    string response = PagesRequests.Send(method, currentQuery, headers, requestBody);
                    Ae8k6gKZ(aeCore.g[2916], queryIndex, requestCount, response, currentQuery.ToString());
                    requestCount += 1;

                    // A response starting with '!' is taken as an error message and returned as
                    // is, after the dialog is closed.
                    if (!string.IsNullOrEmpty(response) && response.StartsWith('!')) {
                        status.Close();
                        return AeJWzb(response);
                    }

                    // Only the g[2919] array of the response is decoded into the page table.
                    aeTable pageData = new aeTable(PagesJson.JsonDecode(response, aeCore.g[2919], aeCore.g[325]), true);

                    // Used to check if a post date is before the desired start date, and stops paging at that point
                    for (int col = 0; col < pageData.ColumnNames.Count; col++) {
                        if (pageData.ColumnNames[col].Equals(aeCore.g[2513])) {
                            // Ae6jQ1y is called on the date column before its DateData values are
                            // compared with startDate.
                            pageData.Ae6jQ1y(col, aeCore.g[2920]);
                            for (int rc = 0; rc < pageData.RowCount; rc++) {
                                if (pageData.DateData[col][rc] != null) {
                                    System.DateTime rowDate = pageData.DateData[col][rc].Value;

                                    if (rowDate < startDate) {
                                        reachedStart = true;
                                    }
                                }
                            }
                        }
                    }

                    aeTable pageTable = new aeTable();
                    // Type code 3 marks date columns, 2 numeric columns and 1 text columns, as the
                    // arrays read for each code show. Only rows with a non-null date in the
                    // g[2513] column are kept. If no such column exists, every copied column has
                    // zero rows.
                    List<int> datedRows = new List<int>();
                    for (int i = 0; i < pageData.ColumnNames.Count(); i++) {
                        if (pageData.ColumnNames[i] == aeCore.g[2513] && pageData.ColumnTypeCodes[i] == 3) {
                            for (int rc = 0; rc < pageData.RowCount; rc++) {
                                if (pageData.DateData[i][rc] != null) {
                                    datedRows.Add(rc);
                                }
                            }
                        }
                    }
                    //Select the rows with a date from each column into the page table
                    for (int i = 0; i < pageData.ColumnNames.Count(); i++) {
                        if (pageData.ColumnTypeCodes[i] == 1) {
                            string[] raw = new string[datedRows.Count];
                            for (int rc = 0; rc < datedRows.Count; rc++) {
                                raw[rc] = pageData.TextData[i][datedRows[rc]];
                            }
                            pageTable.addColumn(raw, pageData.ColumnNames[i]);
                        } else if (pageData.ColumnTypeCodes[i] == 2) {
                            double?[] raw = new double?[datedRows.Count];
                            for (int rc = 0; rc < datedRows.Count; rc++) {
                                raw[rc] = pageData.NumberData[i][datedRows[rc]];
                            }
                            pageTable.addColumn(raw, pageData.ColumnNames[i]);
                        } else if (pageData.ColumnTypeCodes[i] == 3) {
                            DateTime?[] raw = new DateTime?[datedRows.Count];
                            for (int rc = 0; rc < datedRows.Count; rc++) {
                                raw[rc] = pageData.DateData[i][datedRows[rc]];
                            }
                            pageTable.addColumn(raw, pageData.ColumnNames[i]);
                        }
                    }

                    // postIds runs parallel to insightQueries: index n of both lists refers to the
                    // same post, and qIdx relies on that.
                    List<string> postIds = new List<string>();
                    // One insights request per post
                    List<StringBuilder> insightQueries = new List<StringBuilder>();
                    // Only the text column g[1267] feeds the insights URLs. Each row's id is
                    // placed between the base URL and the metrics path.
                    for (int i = 0; i < pageTable.ColumnNames.Count(); i++) {
                        if (pageTable.ColumnNames[i] == aeCore.g[1267] && pageTable.ColumnTypeCodes[i] == 1) {
                            for (int rc = 0; rc < pageTable.RowCount; rc++) {
                                StringBuilder insightQuery = new StringBuilder();

                                insightQuery.Append(ApiBaseUrl);
                                insightQuery.Append(pageTable.TextData[i][rc]);
                                postIds.Add(pageTable.TextData[i][rc]);
                                insightQuery.Append(aeCore.g[2950]);
                                insightQuery.Append(metrics);
                                insightQuery.Append(aeCore.g[2951]);
                                insightQueries.Add(insightQuery);
                            }
                        }
                    }

                    for (int qIdx = 0; qIdx < insightQueries.Count; qIdx++) {
                        try {

                            StringBuilder sPQ = insightQueries[qIdx];
                            string idKey = postIds[qIdx];

                            // The header is rebuilt for every insights request from the current
                            // token value.
                            headers = new NameValueCollection();
                            headers.Add(aeCore.g[183], aeCore.g[184] + aeCore.AeX7v1b1b(token));

                            WaitForRateLimit();
                            string idInsights = PagesRequests.Send(method, sPQ, headers, requestBody);

                            Ae8k6gKZ(aeCore.g[2952], qIdx, requestCount, idInsights, sPQ.ToString());
                            requestCount += 1;

                            // Responses beginning with '!' are skipped without ending the query,
                            // so that post keeps its row without metric values.
                            if (string.IsNullOrEmpty(idInsights) || !idInsights.StartsWith('!')) {
                                object decoded = JsonMapDecoder.JsonDecode(idInsights);

                                //Read the returned json and appropriately parse/store the information
                                if (decoded.GetType() == typeof(JsonObjectMap<string, object>)) {
                                    try {
                                        JsonObjectMap<string, object> root = (JsonObjectMap<string, object>)decoded;
                                        if (root.ContainsKey(aeCore.g[2919]) && root[aeCore.g[2919]].GetType() == typeof(System.Collections.ArrayList)) {
                                            System.Collections.ArrayList dataItems = (System.Collections.ArrayList)root[aeCore.g[2919]];
                                            int itemCount = dataItems.Count;
                                            // In multi-metric mode each metric object becomes its
                                            // own column. The column is named from g[699], or from
                                            // its alias if one matches.
                                            if (!singleMetric) {
                                                // Iterate through each metric object in the data collection
                                                for (int itemIndex = 0; itemIndex < itemCount; itemIndex++) {

                                                    if (dataItems[itemIndex] != null && dataItems[itemIndex].GetType() == typeof(JsonObjectMap<string, object>)) {
                                                        JsonObjectMap<string, object> metric = (JsonObjectMap<string, object>)dataItems[itemIndex];

                                                        if (metric != null) {
                                                            string mName = string.Empty;
                                                            if (metric.ContainsKey(aeCore.g[699])) {
                                                                mName = (string)metric[aeCore.g[699]];
                                                            }

                                                            // Replace metric names with metric aliases, if there is a match
                                                            foreach (MetricTitle alias in metricAliases) {
                                                                if (mName == alias.MetricName) {
                                                                    mName = alias.Title;
                                                                    break;
                                                                }
                                                            }

                                                            if (metric.ContainsKey(aeCore.g[776]) && metric[aeCore.g[776]].GetType() == typeof(System.Collections.ArrayList)) {
                                                                System.Collections.ArrayList values = (System.Collections.ArrayList)metric[aeCore.g[776]];
                                                                int valueCount = values.Count;
                                                                for (int valueIndex = 0; valueIndex < valueCount; valueIndex++) {
                                                                    // A value entry that has no numeric g[206] member is
                                                                    // still recorded, as null, so the post's cell for
                                                                    // that metric exists.
                                                                    double? value;
                                                                    value = null;
                                                                    if (values[valueIndex] != null && values[valueIndex].GetType() == typeof(JsonObjectMap<string, object>)) {
                                                                        JsonObjectMap<string, object> valueItem = (JsonObjectMap<string, object>)values[valueIndex];
                                                                        if (valueItem != null && valueItem.ContainsKey(aeCore.g[206]) && valueItem[aeCore.g[206]] != null && valueItem[aeCore.g[206]].GetType() == typeof(double)) {
                                                                            value = (double)valueItem[aeCore.g[206]];
                                                                        }
                                                                        // Each entry in the values list is passed to AeQKbK
                                                                        // in turn with the same post id and column name.
                                                                        pageTable.AeQKbK(idKey /*query id*/, mName, value);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            } else {
                                                // Only the first metric in the data collection is used; its value may be an object
                                                // containing all of the key/value pairs that need to be added
                                                if (itemCount > 0) {

                                                    // In single-metric mode the column name defaults to
                                                    // the whole metrics setting. It is overridden by
                                                    // g[2944] when the first metric object carries that
                                                    // member.
                                                    int firstIndex = 0;
                                                    if (dataItems[firstIndex] != null && dataItems[firstIndex].GetType() == typeof(JsonObjectMap<string, object>)) {
                                                        JsonObjectMap<string, object> firstMetric = (JsonObjectMap<string, object>)dataItems[firstIndex];
                                                        string mName = metrics;
                                                        if (firstMetric.ContainsKey(aeCore.g[2944])) {
                                                            mName = (string)firstMetric[aeCore.g[2944]];
                                                        }

                                                        if (firstMetric.ContainsKey(aeCore.g[776]) && firstMetric[aeCore.g[776]].GetType() == typeof(System.Collections.ArrayList)) {
                                                            System.Collections.ArrayList keyedValues = (System.Collections.ArrayList)firstMetric[aeCore.g[776]];
                                                            int keyedCount = keyedValues.Count;
                                                            for (int keyedIndex = 0; keyedIndex < keyedCount; keyedIndex++) {
                                                                if (keyedValues[keyedIndex] != null && keyedValues[keyedIndex].GetType() == typeof(JsonObjectMap<string, object>)) {
                                                                    JsonObjectMap<string, object> keyedItem = (JsonObjectMap<string, object>)keyedValues[keyedIndex];
                                                                    if (keyedItem != null) {
                                                                        if (keyedItem.ContainsKey(aeCore.g[206]) && keyedItem[aeCore.g[206]] != null) {
                                                                            if (keyedItem[aeCore.g[206]].GetType() == typeof(JsonObjectMap<string, object>)) {
                                                                                // When the value is itself an object, each numeric
                                                                                // member becomes its own column named by its key.
                                                                                // Members that are not numbers are ignored.
                                                                                JsonObjectMap<string, object> breakdown = (JsonObjectMap<string, object>)keyedItem[aeCore.g[206]];

                                                                                // The value of the metric is an object that has key/value pairs 
                                                                                foreach (string key2 in breakdown.KeysOrdered()) {
                                                                                    if (breakdown[key2] != null && breakdown[key2].GetType() == typeof(double)) {
                                                                                        pageTable.AeQKbK(idKey, key2, (double)breakdown[key2]);
                                                                                    }
                                                                                }
                                                                            } else if (keyedItem[aeCore.g[206]].GetType() == typeof(double)) {
                                                                                pageTable.AeQKbK(idKey /*query id*/, mName, (double)keyedItem[aeCore.g[206]]);
                                                                            }
                                                                        } else {
                                                                            // An entry with no usable g[206] value passes nulls
                                                                            // for both name and value to AeQKbK.
                                                                            pageTable.AeQKbK(idKey /*query id*/, null, null);

                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    } catch (Exception) {
                                    }
                                }
                            }

                            // The dialog is refreshed on the 1st, 11th, 21st and so on insights
                            // request, and clicks are processed only at those points. The total
                            // shown is rows collected so far plus this page's request count.
                            if (qIdx % 10 == 0) {
                                status.Ae9x1xgq(aeCore.g[2953] + (resultTable.RowCount + insightQueries.Count).ToString());
                                status.Ae0xXGZ(aeCore.g[2954] + (resultTable.RowCount + qIdx).ToString());
                                if (!status.AevVqK) { status.Show(); }
                                // DoEvents lets the status dialog handle a Cancel or Abort click
                                // while this method still holds the UI thread.
                                Application.DoEvents();

                                if (status.DialogResult == DialogResult.Cancel) {
                                    status.Close();
                                    // Cancel discards everything collected and returns the g[48]
                                    // result instead of a partial table.
                                    return AeJWzb(aeCore.g[48]);
                                } else if (status.DialogResult == DialogResult.Abort) {
                                    // Break out of this loop
                                    stopRequested = true;
                                    // Abort ends the insights loop by moving its index past the
                                    // end. The page's rows are still appended, and stopRequested
                                    // blocks further pages.
                                    qIdx = insightQueries.Count;
                                }
                            }
                        } catch (Exception e) {
                            // A failed request or a JSON shape that throws outside the inner try
                            // ends the whole query with the exception message.
                            status.Close();
                            return AeJWzb(aeCore.g[2925] + e.Message);
                        }
                    }

                    // While no rows have been collected, the page table simply replaces the empty
                    // result, so the first page fixes the initial column layout.
                    if (resultTable.RowCount == 0) {
                        //First page added.
                        resultTable = pageTable;
                    } else {
                        resultTable = resultTable.AppendTableRows(pageTable);
                    }


                    currentQuery = new StringBuilder();
                    // Another page is fetched only when no post before the start was seen, the row
                    // cap is not reached, and Abort was not chosen.
                    if (!reachedStart && maxRows > 0 && resultTable.RowCount < maxRows && !stopRequested) {
                        // The g[2921] value read from the raw response is used as the complete URL
                        // of the next request.
                        string nextPage = PagesRequests.ReadJsonValue(aeCore.g[2921], response);

                        if (!string.IsNullOrEmpty(nextPage)) {
                            status.Ae9x1xgq(aeCore.g[2922]);
                            status.Ae0xXGZ(resultTable.RowCount.ToString() + aeCore.g[2342]);
                            if (!status.AevVqK) { status.Show(); }
                            Application.DoEvents();

                            if (status.DialogResult == DialogResult.Cancel) {
                                status.Close();
                                return AeJWzb(aeCore.g[48]);
                            } else if (status.DialogResult == DialogResult.Abort) {
                                // Abort at this prompt leaves currentQuery empty, so the while
                                // loop exits and the rows gathered so far are kept.
                                status.Ae9x1xgq(aeCore.g[2923]);
                            } else {
                                currentQuery = new StringBuilder(nextPage);
                                // The counter is also incremented here. The next page's request
                                // then adds one more, so requestCount can run ahead of the number
                                // of requests sent.
                                requestCount += 1;
                            }
                        }
                    }
                }
            } catch (Exception e) {
                status.Close();
                return AeJWzb(aeCore.g[2925] + e.Message);
            }


            // The dialog is closed once on the normal path, before the output table is assembled.
            status.Close();


            // Build the output table from the collected post level data

            aeTable output = new aeTable();
            string[] column = new string[resultTable.RowCount];
            // With links requested, each non-empty id from the g[1267] column is prefixed with
            // g[2955]. Without that column, the link column is all nulls, one per row.
            if (addLinks) {
                column = new string[resultTable.RowCount];
                for (int i = 0; i < resultTable.ColumnNames.Count(); i++) {
                    if (resultTable.ColumnNames[i] == aeCore.g[1267] && resultTable.ColumnTypeCodes[i] == 1) {
                        column = resultTable.TextData[i];
                        for (int row = 0; row < column.Length; row++) {
                            if (!String.IsNullOrEmpty(column[row])) {
                                column[row] = aeCore.g[2955] + column[row];
                            }
                        }
                        break;
                    }
                }
                output.addColumn(column, aeCore.g[2956]);
            }

            // The date column is always present in the output. If no g[2513] date column exists,
            // its rows are null.
            DateTime?[] dates = new DateTime?[resultTable.RowCount];
            for (int i = 0; i < resultTable.ColumnNames.Count(); i++) {
                if (resultTable.ColumnNames[i] == aeCore.g[2513] && resultTable.ColumnTypeCodes[i] == 3) {
                    dates = resultTable.DateData[i];
                    break;
                }
            }
            output.addColumn(dates, aeCore.g[2513]);

            // These four text columns are always added, in this order. A missing one is filled
            // with nulls, so the layout stays fixed whatever the response contained.
            string[] countColumns = new string[] { aeCore.g[2957], aeCore.g[2958], aeCore.g[2959], aeCore.g[2960] };
            foreach (string name in countColumns) {
                column = new string[resultTable.RowCount];
                for (int i = 0; i < resultTable.ColumnNames.Count(); i++) {
                    if (resultTable.ColumnNames[i] == name && resultTable.ColumnTypeCodes[i] == 1) {
                        column = resultTable.TextData[i];
                        break;
                    }
                }
                output.addColumn(column, name);
            }

            string[] detailColumns = new string[] { aeCore.g[2961], aeCore.g[2962], aeCore.g[2963], aeCore.g[2964], aeCore.g[2965], aeCore.g[2966],
                aeCore.g[2967], aeCore.g[2968], aeCore.g[2969], aeCore.g[2970], aeCore.g[2971], aeCore.g[2972], aeCore.g[2973] };
            // The detail columns are added only when includeDetails is set, with the same
            // null-fill rule as the count columns.
            if (includeDetails) {
                foreach (string name in detailColumns) {
                    column = new string[resultTable.RowCount];
                    for (int i = 0; i < resultTable.ColumnNames.Count(); i++) {
                        if (resultTable.ColumnNames[i] == name && resultTable.ColumnTypeCodes[i] == 1) {
                            column = resultTable.TextData[i];
                            break;
                        }
                    }
                    output.addColumn(column, name);
                }
            }

            //Add the numeric columns
            for (int i = 0; i < resultTable.ColumnTypeCodes.Count; i++) {
                if (resultTable.ColumnTypeCodes[i] == 2) {
                    output.addColumn(resultTable.NumberData[i], resultTable.ColumnNames[i]);
                }
            }
            //Content Type
            for (int i = 0; i < resultTable.ColumnNames.Count(); i++) {
                if (resultTable.ColumnTypeCodes[i] == 1) {
                    string columnName = resultTable.ColumnNames[i];
                    if (!countColumns.Contains(columnName)) {
                        if (includeDetails) {
                            if (!detailColumns.Contains(columnName)) {
                                if (columnName != aeCore.g[1267]) {
                                    //Content Type
                                    column = new string[resultTable.RowCount];
                                    column = resultTable.TextData[i];
                                    output.addColumn(column, columnName);
                                    break;
                                }
                            }
                        }
                    }
                }
            }


            // The assembled table is returned through objects(), the form the error paths' AeJWzb
            // results are returned in as well.
            return output.objects();
        }
    }
}
