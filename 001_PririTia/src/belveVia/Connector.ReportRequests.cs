/*
 * Builds request URLs and JSON bodies for three kinds of analytics report, sends them, and turns
 * the replies into DataFrame tables. The three Build methods append a URL and a complete body
 * object to the caller's StringBuilders. FetchReportAsync takes such a URL and body, requests them
 * page by page, retries some error replies once, parses each page through ParseReport, and stores
 * either the merged table or a one-cell error table in requestStates under the group index.
 * CheckCompatibilityAsync builds and sends its own request and returns the raw reply text. Every
 * send in this code is preceded by ThrottleAsync, which spaces requests using the shared timestamp
 * Ae4jbG3w.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.belveVia
{
    internal partial class Connector
    {
        /// <summary>
        /// Appends to url the base Ae0qj8kY, a fixed path piece, propertyId and a fixed suffix.
        /// Writes one whole object to body, in this order: an optional funnel breakdown, metrics,
        /// date range, offset, limit, optional filter, optional sort, and two fixed flags. Neither
        /// builder is cleared first, so any text already in them stays in front. Returns true on
        /// every path that finishes.
        /// </summary>
        private bool BuildFunnelRequest(string propertyId, List<string> breakdownDimensions, int breakdownLimit, List<string> metrics, string dateRange,
                int maxResults, string filterJson, List<string> sortOrders,
                ref StringBuilder url, ref StringBuilder body)
        {
            url.Append(Ae0qj8kY);
            url.Append(raldaDex.g[3938]).Append(propertyId);
            url.Append(raldaDex.g[3964]);
            body.Append(raldaDex.g[218]);

            // The breakdown block is written only for a non-empty list. Every name goes into the
            // same breakdownDimension object, with the separator text in front of each name but
            // the first. The limit is written as a quoted string.
            if (breakdownDimensions.Count > 0)
            {
                body.Append("\"funnelBreakdown\":{\"breakdownDimension\":{");
                bool hasDimension = false;
                foreach (string s in breakdownDimensions)
                {
                    if (hasDimension) { body.Append(raldaDex.g[219]); }
                    else { hasDimension = true; }
                    body.Append("\"name\":\""); body.Append(s).Append("\"");
                }
                body.Append("},\"limit\":\"");
                body.Append(breakdownLimit).Append("\"},");
            }

            // The metrics array is always written. An empty metrics list gives an empty array.
            body.Append("\"metrics\":[");
            bool hasMetric = false;
            foreach (string m in metrics)
            {
                if (hasMetric) { body.Append(raldaDex.g[219]); }
                else { hasMetric = true; }
                string metricName = m;
                bool isExpression = false;
                // A metric containing any key of headerLabels is sent as an expression. Its name has
                // every key replaced by the mapped text, while the expression keeps the text as
                // written. ParseReport maps the name back.
                foreach (string key in headerLabels.Keys)
                {
                    if (metricName.Contains(key))
                    {
                        isExpression = true;
                        metricName = metricName.Replace(key, headerLabels[key]);
                    }
                }
                if (isExpression)
                {
                    body.Append("{\"name\":\""); body.Append(metricName); body.Append("\",");
                    body.Append("\"expression\":\"");
                    body.Append(m).Append("\"}");
                }
                else
                {
                    body.Append("{\"name\":\"");
                    body.Append(m).Append("\"}");

                }
            }
            body.Append(raldaDex.g[622]);

            // dateRange is inserted as is between the braces, so it must already be the member
            // text of one range object, without braces of its own.
            body.Append("\"dateRanges\":[{");
            body.Append(dateRange);
            body.Append(raldaDex.g[3965]);

            // The offset is written as the literal text [OFFSET], not as a number, and leaves this
            // method unfilled.
            body.Append("\"offset\":\"[OFFSET]\",");

            body.Append("\"limit\":\"");
            // Zero, or anything above the cap PageSizeLimit, requests the cap itself. Requested sizes
            // never exceed the cap, and the paging loop relies on full pages being cap-sized.
            if (maxResults == 0 || maxResults > PageSizeLimit)
            { body.Append(PageSizeLimit.ToString()); }
            else { body.Append(maxResults.ToString()); }
            body.Append("\",");

            // filterJson must be one or more complete body members. The separator is appended
            // unless the filter already ends with it, so the next member joins correctly.
            if (!String.IsNullOrEmpty(filterJson))
            {
                body.Append(filterJson);
                if (!filterJson.EndsWith(raldaDex.g[219])) { body.Append(raldaDex.g[219]); }
            }

            // Each sort entry is split at the first raldaDex.g[287]. The text before it is the
            // prefix and the text after it is the field name. An entry without that separator
            // makes IndexOf return -1, and Substring then throws.
            if (sortOrders.Count > 0)
            {
                bool hasSort = false;
                body.Append("\"orderBys\":[");
                foreach (string s in sortOrders)
                {
                    if (hasSort) { body.Append(raldaDex.g[219]); }
                    hasSort = true;
                    string sortPrefix = s.Substring(0, s.IndexOf(raldaDex.g[287]));
                    // A prefix starting with raldaDex.g[1463] gives desc false. Any other prefix
                    // gives desc true.
                    if (sortPrefix.StartsWith(raldaDex.g[1463]))
                        body.Append("{\"desc\":false,");
                    else
                        body.Append("{\"desc\":true,");
                    // Only the prefix length decides the kind of sort. Longer than 4 characters
                    // gives a dimension sort, so a 5-character prefix sorts a dimension. A prefix
                    // of 4 or fewer characters, such as a 3-character one, sorts a metric.
                    if (sortPrefix.Length > 4)
                    {
                        body.Append("\"dimension\":{\"dimensionName\":\"");
                        string dimensionName = s.Substring(s.IndexOf(raldaDex.g[287]) + 1);
                        body.Append(dimensionName);
                        body.Append("\",\"orderType\":\"");
                        // The order type comes from the first marker found in the prefix, checked
                        // in this order. A prefix with neither marker gets the third value.
                        if (sortPrefix.Contains(raldaDex.g[3805]))
                        {
                            body.Append(raldaDex.g[3966]);
                        }
                        else if (sortPrefix.Contains(raldaDex.g[3967]))
                        {
                            body.Append(raldaDex.g[3968]);
                        }
                        else
                        {
                            body.Append(raldaDex.g[3969]);
                        }
                        body.Append("\"}}");
                    }
                    else
                    {
                        body.Append("\"metric\":{\"metricName\":\"");
                        string sortMetricName = s.Substring(s.IndexOf(raldaDex.g[287]) + 1);
                        body.Append(sortMetricName);
                        body.Append("\"}}");
                    }
                }
                body.Append(raldaDex.g[622]);
            }
            body.Append("\"keepEmptyRows\":true,\"returnPropertyQuota\":true}");

            return true;
        }

        // This is for the newer generation of Data API. 
        private bool BuildReportRequest(string propertyId, List<string> dimensions, List<string> metrics, string dateRange,
                int maxResults, string filterJson, List<string> sortOrders,
                ref StringBuilder url, ref StringBuilder body)
        {
            // Uses the same body layout as BuildFunnelRequest, with three differences: a plain
            // dimensions array instead of a breakdown, a different URL suffix, and sort kinds
            // taken from metadata instead of prefix length. Returns true on every path that
            // finishes.
            url.Append(Ae0qj8kY);
            url.Append(raldaDex.g[3938]).Append(propertyId);
            url.Append(raldaDex.g[3970]);

            body.Append(raldaDex.g[218]);
            if (dimensions.Count > 0)
            {
                body.Append("\"dimensions\":[");
                bool hasDimension = false;
                foreach (string s in dimensions)
                {
                    // A dimension starting with raldaDex.g[3971] is left out and does not count
                    // for separator placement. If every entry is skipped, the array is written
                    // empty.
                    if (!s.StartsWith(raldaDex.g[3971]))
                    {
                        if (hasDimension) { body.Append(raldaDex.g[219]); }
                        else { hasDimension = true; }
                        body.Append("{\"name\":\""); body.Append(s).Append("\"}");
                    }
                }
                body.Append(raldaDex.g[622]);
            }

            body.Append("\"metrics\":[");
            bool hasMetric = false;
            foreach (string m in metrics)
            {
                if (hasMetric) { body.Append(raldaDex.g[219]); }
                else { hasMetric = true; }
                string metricName = m;
                bool isExpression = false;
                // A metric containing any key of headerLabels is sent as an expression. Its name has
                // every key replaced by the mapped text, while the expression keeps the text as
                // written.
                foreach (string key in headerLabels.Keys)
                {
                    if (metricName.Contains(key))
                    {
                        isExpression = true;
                        metricName = metricName.Replace(key, headerLabels[key]);
                    }
                }
                if (isExpression)
                {
                    body.Append("{\"name\":\""); body.Append(metricName); body.Append("\",");
                    body.Append("\"expression\":\"");
                    body.Append(m).Append("\"}");
                }
                else
                {
                    body.Append("{\"name\":\"");
                    body.Append(m).Append("\"}");

                }
            }
            body.Append(raldaDex.g[622]);


            // The date range, offset placeholder, limit and filter are written exactly as in
            // BuildFunnelRequest.
            body.Append("\"dateRanges\":[{");
            body.Append(dateRange);
            body.Append(raldaDex.g[3965]);

            body.Append("\"offset\":\"[OFFSET]\",");

            body.Append("\"limit\":\"");
            // Zero, or anything above the cap PageSizeLimit, requests the cap itself. Requested sizes
            // never exceed the cap, and the paging loop relies on full pages being cap-sized.
            if (maxResults == 0 || maxResults > PageSizeLimit)
            { body.Append(PageSizeLimit.ToString()); }
            else { body.Append(maxResults.ToString()); }
            body.Append("\",");

            if (!String.IsNullOrEmpty(filterJson))
            {
                body.Append(filterJson);
                if (!filterJson.EndsWith(raldaDex.g[219])) { body.Append(raldaDex.g[219]); }
            }

            if (sortOrders.Count > 0)
            {
                bool hasSort = false;
                body.Append("\"orderBys\":[");
                foreach (string s in sortOrders)
                {
                    if (hasSort) { body.Append(raldaDex.g[219]); }
                    hasSort = true;
                    // Here the entry is split on a space, and the field after it decides dimension
                    // versus metric by lookup in MetadataByApiName. A field not found there is treated as a
                    // dimension.
                    string sortPrefix = s.Substring(0, s.IndexOf(" "));
                    if (sortPrefix.StartsWith(raldaDex.g[1463]))
                        body.Append("{\"desc\":false,");
                    else
                        body.Append("{\"desc\":true,");
                    string sortField = s.Substring(s.IndexOf(" ") + 1);
                    bool isDimension = true;
                    if (sortField != null)
                    {
                        if (MetadataByApiName.ContainsKey(sortField))
                        {
                            // Only an entry found in MetadataByApiName whose Kind differs from
                            // raldaDex.g[3954] becomes a metric sort. So a Kind equal to that
                            // value marks a dimension.
                            if (MetadataByApiName[sortField].Kind != raldaDex.g[3954])
                            {
                                isDimension = false;
                            }
                        }
                    }
                    if (isDimension)
                    {
                        body.Append("\"dimension\":{\"dimensionName\":\"");
                        string dimensionName = s.Substring(s.IndexOf(raldaDex.g[287]) + 1);
                        body.Append(dimensionName);
                        body.Append("\",\"orderType\":\"");
                        if (sortPrefix.Contains(raldaDex.g[3805]))
                        {
                            body.Append(raldaDex.g[3966]);
                        }
                        else if (sortPrefix.Contains(raldaDex.g[3967]))
                        {
                            body.Append(raldaDex.g[3968]);
                        }
                        else
                        {
                            body.Append(raldaDex.g[3969]);
                        }
                        body.Append("\"}}");
                    }
                    else
                    {
                        body.Append("\"metric\":{\"metricName\":\"");
                        string sortMetricName = s.Substring(s.IndexOf(raldaDex.g[287]) + 1);
                        body.Append(sortMetricName);
                        body.Append("\"}}");
                    }

                }
                body.Append(raldaDex.g[622]);
            }
            body.Append("\"keepEmptyRows\":true,\"returnPropertyQuota\":true}");
            return true;
        }

        // This is for the newer generation of User Activity Data API
        private bool BuildUserActivityRequest(string propertyId, List<string> dimensions, List<string> metrics,
                string dateRange,
                int maxResults, string filterJson, List<string> sortOrders,
                ref StringBuilder url, ref StringBuilder body)
        {
            // Shares the metric, filter and sort handling of BuildFunnelRequest, including the
            // prefix-length rule for sort kind. It differs in four ways: its own URL suffix, no
            // dimension is skipped, no offset member is written, and the body ends with
            // returnPropertyQuota alone, without keepEmptyRows. Returns true on every path that
            // finishes.
            url.Append(Ae0qj8kY);
            url.Append(raldaDex.g[3938]).Append(propertyId);
            url.Append(raldaDex.g[3972]);

            body.Append(raldaDex.g[218]);
            if (dimensions.Count > 0)
            {
                body.Append("\"dimensions\":[");
                bool hasDimension = false;
                foreach (string s in dimensions)
                {
                    if (hasDimension) { body.Append(raldaDex.g[219]); }
                    else { hasDimension = true; }
                    body.Append("{\"name\":\""); body.Append(s).Append("\"}");
                }
                body.Append(raldaDex.g[622]);
            }

            body.Append("\"metrics\":[");
            bool hasMetric = false;
            foreach (string m in metrics)
            {
                if (hasMetric) { body.Append(raldaDex.g[219]); }
                else { hasMetric = true; }
                string metricName = m;
                bool isExpression = false;
                // A metric containing any key of headerLabels is sent as an expression. Its name has
                // every key replaced by the mapped text, while the expression keeps the text as
                // written.
                foreach (string key in headerLabels.Keys)
                {
                    if (metricName.Contains(key))
                    {
                        isExpression = true;
                        metricName = metricName.Replace(key, headerLabels[key]);
                    }
                }
                if (isExpression)
                {
                    body.Append("{\"name\":\""); body.Append(metricName); body.Append("\",");
                    body.Append("\"expression\":\"");
                    body.Append(m).Append("\"}");
                }
                else
                {
                    body.Append("{\"name\":\"");
                    body.Append(m).Append("\"}");

                }
            }
            body.Append(raldaDex.g[622]);

            // No offset member precedes the limit here, so the body has nothing for a per-page
            // offset to fill.
            body.Append("\"limit\":\"");
            // Zero, or anything above the cap PageSizeLimit, requests the cap itself.
            if (maxResults == 0 || maxResults > PageSizeLimit)
            { body.Append(PageSizeLimit.ToString()); }
            else { body.Append(maxResults.ToString()); }
            body.Append("\",");

            if (!String.IsNullOrEmpty(filterJson))
            {
                body.Append(filterJson);
                if (!filterJson.EndsWith(raldaDex.g[219])) { body.Append(raldaDex.g[219]); }
            }

            if (sortOrders.Count > 0)
            {
                bool hasSort = false;
                body.Append("\"orderBys\":[");
                foreach (string s in sortOrders)
                {
                    if (hasSort) { body.Append(raldaDex.g[219]); }
                    hasSort = true;
                    string sortPrefix = s.Substring(0, s.IndexOf(raldaDex.g[287]));
                    if (sortPrefix.StartsWith(raldaDex.g[1463]))
                        body.Append("{\"desc\":false,");
                    else
                        body.Append("{\"desc\":true,");
                    if (sortPrefix.Length > 4)
                    {
                        body.Append("\"dimension\":{\"dimensionName\":\"");
                        string dimensionName = s.Substring(s.IndexOf(raldaDex.g[287]) + 1);
                        body.Append(dimensionName);
                        body.Append("\",\"orderType\":\"");
                        if (sortPrefix.Contains(raldaDex.g[3805]))
                        {
                            body.Append(raldaDex.g[3966]);
                        }
                        else if (sortPrefix.Contains(raldaDex.g[3967]))
                        {
                            body.Append(raldaDex.g[3968]);
                        }
                        else
                        {
                            body.Append(raldaDex.g[3969]);
                        }
                        body.Append("\"}}");
                    }
                    else
                    {
                        body.Append("\"metric\":{\"metricName\":\"");
                        string sortMetricName = s.Substring(s.IndexOf(raldaDex.g[287]) + 1);
                        body.Append(sortMetricName);
                        body.Append("\"}}");
                    }
                }
                body.Append(raldaDex.g[622]);
            }
            body.Append("\"returnPropertyQuota\":true}");

            return true;
        }

        #region Main Connector
        /// <summary>
        /// Sends one compatibility request for the given dimensions, metrics and filters, and
        /// returns the reply text. It returns null when already cancelled or when anything throws.
        /// It returns a message made of fixed text, MessageSeparator and accountId when no token is
        /// available, and fixed text when cancelled after sending.
        /// </summary>
        internal async Task<string> CheckCompatibilityAsync(
                string accountId,
                string propertyId,
                List<string> dimensions,
                List<string> metrics,
                string dimensionFilter,
                string metricFilter,
                CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            try
            {
                // The URL uses the same base and propertyId as the report builders, with its own
                // suffix.
                string url = Ae0qj8kY + raldaDex.g[3938] + propertyId + raldaDex.g[4009];

                string accessToken = await AnalyticsAccounts.GetTokenAsync(accountId, false, cts).ConfigureAwait(false);


                // A missing token gives a message naming the account instead of null, so this case
                // can be told apart from a thrown error.
                if (String.IsNullOrEmpty(accessToken)) { return raldaDex.g[3782] + raldaDex.MessageSeparator + accountId; }

                StringBuilder body = new StringBuilder(raldaDex.g[218]);

                // Dimensions starting with raldaDex.g[3971] are skipped, as in BuildReportRequest.
                // Unlike the builders, an empty metrics list writes no metrics member at all.
                if (dimensions.Count > 0)
                {
                    body.Append("\"dimensions\":[");
                    foreach (string s in dimensions)
                    {
                        if (!s.StartsWith(raldaDex.g[3971]))
                        {
                            body.Append("{\"name\":\"");
                            body.Append(s);
                            body.Append("\"},");
                        }
                    }
                    body.Append(raldaDex.g[622]);
                }

                if (metrics.Count > 0)
                {
                    body.Append("\"metrics\":[");
                    foreach (string m in metrics)
                    {
                        body.Append("{\"name\":\"");
                        body.Append(m);
                        body.Append("\"},");
                    }
                    body.Append(raldaDex.g[622]);
                }
                // Each filter is followed by the separator unconditionally, unlike the builders,
                // which check for it first.
                if (!String.IsNullOrEmpty(dimensionFilter))
                {
                    body.Append(dimensionFilter);
                    body.Append(raldaDex.g[219]);
                }

                if (!String.IsNullOrEmpty(metricFilter))
                {
                    body.Append(metricFilter);
                    body.Append(raldaDex.g[219]);
                }

                // compatibilityFilter is the last member and closes the object, which is why every
                // member written before it ends with the separator.
                body.Append("\"compatibilityFilter\":\"COMPATIBLE\"}");

                string requestBody = body.ToString();
                await ThrottleAsync();
                string response = await raldaDex.SendRequestAsync(
                        "POST",
                        url,
                        accessToken,
                        null,
                        "application/json",
                        requestBody,
                        false,
                        100,
                        raldaDex.g[4010],
                        cts).ConfigureAwait(false);

                // Cancellation noticed after the send returns fixed text, not null and not the
                // reply.
                if (cts.IsCancellationRequested) { return raldaDex.g[48]; }

                // When the reply contains raldaDex.g[666] in quotes, three quoted annotation names
                // are appended. Any later search of the returned text for those names then finds
                // them.
                if (response.Contains("\"" + raldaDex.g[666] + "\""))
                {
                    response += " \"annotationTitle\" \"annotationDescription\" \"annotationColor\" ";
                }

                return response;
            }
            catch { }
            // Reached only when the try block throws, since every path that completes inside it
            // returns earlier.
            return null;
        }

        private async Task<bool> FetchReportAsync(
                string accountId,
                string requestName,
                string queryId,
                StringBuilder url,
                StringBuilder body,
                int groupIndex,
                bool convertDurationToDays,
                bool datesAsText,
                DataFrame resultTable,
                int maxRows,
                CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return false; }
            // Holds all pages fetched so far. It is stored only after the last page, so an early
            // return leaves nothing of this request in requestStates.
            DataFrame combined = new DataFrame();
            // nxt numbers the attempts in the request label, group-nxt. It rises on each retry and
            // each new page, so a group of 3 gives labels 3-0, 3-1 and so on.
            int nxt = 0;
            int totalRows = 0;
            int offset = 0;
            bool morePages = false;
            do
            {
                morePages = false;
                DataFrame page = new DataFrame();
                // Each page body is rebuilt from the unchanged stored body, with the
                // raldaDex.g[3973] text replaced by the current offset. Offsets run 0, then
                // PageSizeLimit, then twice PageSizeLimit, and so on.
                string requestBody = body.ToString().Replace(
                        raldaDex.g[3973], offset.ToString());

                // A token is requested for every page, not once per report.
                string accessToken = await AnalyticsAccounts.GetTokenAsync(accountId, false, cts).ConfigureAwait(false);

                // A missing token or a cancellation returns false without storing anything under
                // groupIndex.
                if ((String.IsNullOrEmpty(accessToken)) || (cts.IsCancellationRequested)) { return false; }

                await ThrottleAsync();
                string response = await raldaDex.SendRequestAsync(
                        "POST",
                        url.ToString(),
                        accessToken,
                        null,
                        "application/json",
                        requestBody.ToString(),
                        false,
                        100,
                        raldaDex.g[3974] + groupIndex.ToString() + "-" + nxt.ToString(),
                        cts).ConfigureAwait(false);
                if ((String.IsNullOrEmpty(response)) || (cts.IsCancellationRequested)) { return false; }

                // A reply starting with '!' is handled as an error. Two groups of error text get
                // exactly one resend before the error path below.
                if (response.StartsWith('!'))
                {
                    // Replies containing either of these markers wait 10 seconds and are resent
                    // once, passing 600 where the first send passed 100. Whatever comes back goes
                    // on to the checks below, so there is no second retry.
                    if (response.Contains(raldaDex.g[3975]) || response.Contains(raldaDex.g[3976]))
                    {
                        await Task.Delay(10000);
                        await ThrottleAsync();
                        nxt++;
                        response = await raldaDex.SendRequestAsync(
                            "POST",
                            url.ToString(),
                            accessToken,
                            null,
                            "application/json",
                            requestBody.ToString(),
                            false,
                            600,
                            raldaDex.g[3974] + groupIndex.ToString() + "-" + nxt.ToString(),
                            cts).ConfigureAwait(false);
                        if (cts.IsCancellationRequested) { return false; }
                    }
                    else if (response.StartsWith(raldaDex.g[3977]) || response.StartsWith(raldaDex.g[3978]))
                    {
                        // Reached only when neither of the first markers is present. These are
                        // matched at the start of the reply, and get a 1-second wait before their
                        // single resend.
                        await Task.Delay(1000);
                        await ThrottleAsync();
                        nxt++;
                        response = await raldaDex.SendRequestAsync(
                            "POST",
                            url.ToString(),
                            accessToken,
                            null,
                            "application/json",
                            requestBody.ToString(),
                            false,
                            600,
                            raldaDex.g[3974] + groupIndex.ToString() + "-" + nxt.ToString(),
                            cts).ConfigureAwait(false);
                        if (cts.IsCancellationRequested) { return false; }
                    }
                }

                // An empty reply after a resend is replaced by fixed text, so the error check
                // below always has text to inspect.
                if (String.IsNullOrEmpty(response)) { response = raldaDex.g[2762]; }

                if (response.StartsWith('!'))
                {
                    if (response.Contains(' '))
                    {
                        // The part after the first space is read as the error body only when it
                        // starts with the same text that opens each request body. The code and
                        // message are read from it. The reply is rewritten only when the message
                        // is non-empty; otherwise the raw reply is kept.
                        string errorJson = response.Substring(response.IndexOf(' ') + 1);
                        if (errorJson.StartsWith(raldaDex.g[218]))
                        {
                            string errorCode = ReadJsonValue(raldaDex.g[3046], errorJson);
                            string errorMessage = ReadJsonValue(raldaDex.g[3047], errorJson);
                            if (!String.IsNullOrEmpty(errorMessage))
                            {
                                response = raldaDex.g[190] + errorCode + raldaDex.g[3979] + errorMessage;
                            }
                        }
                    }

                    // The error is stored as a one-row table whose single column and Status both
                    // hold the error text. Any pages already gathered for this group are
                    // discarded, and false is returned.
                    List<string> errorColumn = new List<string>();
                    errorColumn.Add(response);
                    page.addColumn(errorColumn, raldaDex.g[172]);
                    page.PadToLongestColumn();
                    page.Status = errorColumn[0];
                    requestStates.TryAdd(groupIndex, page);
                    return false;
                }
                // A decoded value that is not a Hashtable leaves page empty, and morePages stays
                // false, so paging ends.
                object parsed = Json.JsonDecode(response);
                if ((parsed != null) && (parsed.GetType() == typeof(Hashtable)))
                {
                    Hashtable report = (Hashtable)parsed;
                    page = ParseReport(
                                report,
                                convertDurationToDays,
                                datesAsText);
                    int pageRows = page.RowCount;
                    totalRows += pageRows;
                    // maxRows 0 means no row limit. Otherwise the limit only stops further
                    // requests: the page that crosses it is kept whole. With maxRows 150 and a
                    // first page of 200 rows, all 200 are kept and no second request is made.
                    if ((maxRows == 0) || (totalRows < maxRows))
                    {
                        // A page counts as full when it has more than PageSizeLimit minus 100
                        // rows. Then the offset moves on by a whole PageSizeLimit and another page
                        // is requested. A page of exactly PageSizeLimit minus 100 rows ends
                        // paging.
                        if (pageRows > PageSizeLimit - 100)
                        {
                            offset += PageSizeLimit;
                            morePages = true;
                            nxt++;
                        }
                    }

                    // Inside the metadata object, the first sampling entry is logged when it can
                    // be read. If the sampling key is missing, or reading it throws, a fixed
                    // message is logged instead.
                    bool samplingLogged = false;
                    if (report.ContainsKey(raldaDex.g[3790]))
                    {
                        Hashtable metadata = (Hashtable)report[raldaDex.g[3790]];
                        if (metadata.ContainsKey(raldaDex.g[3980]))
                        {
                            try
                            {
                                Hashtable sampling = (Hashtable)((ArrayList)metadata[raldaDex.g[3980]])[0];
                                object samplesRead = sampling[raldaDex.g[3981]];
                                object samplingSpace = sampling[raldaDex.g[3982]];
                                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3983] + samplesRead?.ToString()
                                    + raldaDex.g[491] + samplingSpace?.ToString());
                                samplingLogged = true;
                            }
                            catch { }
                        }
                        if (!samplingLogged)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3984]);
                        }
                    }

                    if (report.ContainsKey(raldaDex.g[3985]))
                    {
                        try
                        {
                            // Aejb3yQ is set before any quota value is read, so it takes the new
                            // queryId even when a read below fails.
                            Aejb3yQ = queryId;
                            Hashtable quota = (Hashtable)report[raldaDex.g[3985]];
                            // Each of the four fields reads the raldaDex.g[3987] value of its own
                            // quota sub-object, and each is logged as it is read. A missing
                            // sub-object or a non-double value throws into the empty catch. Fields
                            // read earlier keep their new values and later ones keep their old
                            // values.
                            AeQvJB = (double)((Hashtable)quota[raldaDex.g[3986]])[raldaDex.g[3987]];
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[189] + AeQvJB.ToString() + raldaDex.g[3988]);
                            AeQX8bx = (double)((Hashtable)quota[raldaDex.g[3989]])[raldaDex.g[3987]];
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[189] + AeQX8bx.ToString() + raldaDex.g[3990]);
                            Aex5zJ = (double)((Hashtable)quota[raldaDex.g[3991]])[raldaDex.g[3987]];
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[189] + Aex5zJ.ToString() + raldaDex.g[3992]);
                            AeyJ = (double)((Hashtable)quota[raldaDex.g[3993]])[raldaDex.g[3987]];

                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[189] + AeyJ.ToString() + raldaDex.g[3994]);

                        }
                        catch { }
                    }

                }
                // While combined has no rows, each page replaces it outright, so the first
                // non-empty page becomes combined itself. Every later page is passed to
                // combined.Aeqgv7z.
                if (combined.RowCount == 0) { combined = page; }
                else
                {
                    combined.Aeqgv7z(page);
                }
            }
            while (morePages);
            // Only a request that finishes every page reaches this line, which stores the merged
            // table under groupIndex and returns true.
            requestStates.TryAdd(groupIndex, combined);
            return true;
        }

        /// <summary>
        /// Builds one column for each dimension header, then one for each metric header, in reply
        /// order, and records a type tag for each column position in columnTypes. Each row's
        /// dimension cells and then metric cells are filled by the same positions. Any exception
        /// ends only the section it occurs in, and the table keeps what was filled before it.
        /// </summary>
        private DataFrame ParseReport(
                    Hashtable ht,
                    bool convertDurationToDays,
                    bool datesAsText)
        {
            DataFrame table = new DataFrame();
            // Maps a column position to its type tag. Metric positions follow the dimension
            // positions because columnCount carries on from the header loop.
            Dictionary<int, string> columnTypes = new Dictionary<int, string>();
            int columnCount = 0;
            if (ht.ContainsKey(raldaDex.g[3995]))
            {
                try
                {
                    foreach (Hashtable header in (ArrayList)ht[raldaDex.g[3995]])
                    {
                        string headerName = (string)header[raldaDex.g[699]];
                        // Date, hour and minute headers get DateTime? columns unless datesAsText
                        // is set. With datesAsText set, they fall to the text branch and keep the
                        // reply text.
                        if (((headerName == raldaDex.g[666]) || (headerName == raldaDex.g[3996])) && (!datesAsText))
                        {
                            columnTypes.Add(columnCount, raldaDex.g[3607]);
                            var dateColumn = new List<DateTime?>();
                            table.addColumn(dateColumn, headerName);
                        }
                        else if ((headerName == raldaDex.g[3997]) && (!datesAsText))
                        {
                            columnTypes.Add(columnCount, raldaDex.g[3998]);
                            var hourColumn = new List<DateTime?>();
                            table.addColumn(hourColumn, headerName);
                        }
                        else if ((headerName == raldaDex.g[3999]) && (!datesAsText))
                        {
                            columnTypes.Add(columnCount, raldaDex.g[4000]);
                            var minuteColumn = new List<DateTime?>();
                            table.addColumn(minuteColumn, headerName);
                        }
                        else
                        {
                            columnTypes.Add(columnCount, raldaDex.g[1425]);
                            var textColumn = new List<string>();
                            table.addColumn(textColumn, headerName);
                        }
                        columnCount++;

                    }
                    table.PadToLongestColumn();
                }
                catch { }
            }
            if (ht.ContainsKey(raldaDex.g[4001])) // Metrics
            {
                try
                {
                    foreach (Hashtable metricHeader in (ArrayList)ht[raldaDex.g[4001]])
                    {
                        string metricName = (string)metricHeader[raldaDex.g[699]];
                        // Reverses the renaming made by the builders. The first label whose mapped
                        // text appears in the name is replaced back by its key, and the search
                        // stops there, so at most one label is restored per name.
                        foreach (string key in headerLabels.Keys)
                        {
                            if (metricName.Contains(headerLabels[key]))
                            {
                                metricName = metricName.Replace(headerLabels[key], key);
                                break;
                            }
                        }
                        // A metric keeps the type given in its header, except that a name
                        // containing raldaDex.g[4002] is tagged raldaDex.g[4003]. That tag is what
                        // later enables the day conversion.
                        string metricType = (string)metricHeader[raldaDex.g[2437]];
                        if (metricName.Contains(raldaDex.g[4002]))
                        { metricType = raldaDex.g[4003]; }
                        // Every metric column holds double? values, whatever its type tag.
                        var values = new List<double?>();
                        table.addColumn(values, metricName);
                        columnTypes.Add(columnCount, metricType);
                        columnCount++;
                    }
                }
                catch { }
            }
            if (ht.ContainsKey(raldaDex.g[924])) //Rows
            {
                try
                {
                    foreach (Hashtable row in (ArrayList)ht[raldaDex.g[924]])
                    {
                        // column restarts at 0 for each row. Dimension cells fill positions from 0
                        // upward, and metric cells continue from where the dimensions stopped.
                        int column = 0;
                        if (row.ContainsKey(raldaDex.g[4004]))
                        { //Dimensions
                            foreach (Hashtable cell in (ArrayList)row[raldaDex.g[4004]])
                            {
                                string value = cell[raldaDex.g[206]].ToString();
                                if (columnTypes[column] == raldaDex.g[3607])
                                {
                                    DateTime? date = DataFrame.Aevw9b8k(value, raldaDex.g[1842]);
                                    table.AeKZgX[column].Add(date);
                                }
                                else if (columnTypes[column] == raldaDex.g[3998])
                                {
                                    DateTime? hour = DataFrame.Aevw9b8k(value, raldaDex.g[4005]);
                                    table.AeKZgX[column].Add(hour);
                                }
                                else if (columnTypes[column] == raldaDex.g[4000])
                                {
                                    DateTime? minute = DataFrame.Aevw9b8k(value, raldaDex.g[4006]);
                                    table.AeKZgX[column].Add(minute);
                                }
                                else if (columnTypes[column] == raldaDex.g[4007])
                                {
                                    double? number = DataFrame.AeKYgJ(value);
                                    table.AeXqB5q[column].Add(number);
                                }
                                else
                                {
                                    table.AekqZX[column].Add(value);
                                }
                                column++;
                            }

                        }
                        if (row.ContainsKey(raldaDex.g[4008])) // Metrics
                        {
                            foreach (Hashtable metricCell in (ArrayList)row[raldaDex.g[4008]])
                            {
                                string metricValue = metricCell[raldaDex.g[206]].ToString();
                                // With convertDurationToDays set, values in tagged columns are
                                // divided by 86400, the number of seconds in a day. So 43200
                                // becomes 0.5 and 172800 becomes 2. A value that fails to parse
                                // stays null.
                                if (columnTypes[column] == raldaDex.g[4003] & convertDurationToDays)
                                {
                                    double? days = DataFrame.AeKYgJ(metricValue);
                                    if (days != null)
                                    {
                                        days = days / 86400;
                                    }
                                    table.AeXqB5q[column].Add(days);
                                }
                                else
                                {
                                    double? number = DataFrame.AeKYgJ(metricValue);
                                    table.AeXqB5q[column].Add(number);
                                }
                                column++;

                            }
                        }
                        table.PadToLongestColumn();
                        if (column > columnCount) { break; }
                    }
                }
                catch { }
            }
            // Returns whatever was filled before any exception, including an empty table when the
            // reply has none of the expected keys.
            return table;
        }

        /// <summary>
        /// Holds each send until at least 1050000 ticks (105 ms) have passed since the time stored
        /// in the shared static Ae4jbG3w. If the last send was at T and it is now T+40 ms, the
        /// first wait is 65 ms.
        /// </summary>
        private static async Task ThrottleAsync()
        {
            long minIntervalTicks = 1050000;
            long wait = Interlocked.Read(ref Ae4jbG3w) + minIntervalTicks - DateTime.UtcNow.Ticks;
            while (wait > 0)
            {
                await Task.Delay(new TimeSpan(wait));
                // The stored time is read again after each wait, so a newer time recorded
                // meanwhile by another caller makes this caller wait longer.
                wait = Interlocked.Read(ref Ae4jbG3w) + minIntervalTicks - DateTime.UtcNow.Ticks;
            }
            // Records the current time as the new reference, so the next caller waits 105 ms from
            // this moment.
            Interlocked.Exchange(ref Ae4jbG3w, DateTimeOffset.UtcNow.Ticks);
        }
        #endregion
    }
}
