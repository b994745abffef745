/*
 * Builds one report request per dimension, runs each through AeFetchAnalyticsAsync and merges the
 * outputs into a single result. Connect first resolves the endpoint token and validates the
 * dimensions. It then reads the metrics, segments, order-by rows and header setting, and turns the
 * dimension and metric filter rows into a JSON fragment nested with orGroup, andGroup and
 * notExpression keys. Each fetch leaves its output in the shared requestStates map under a handle,
 * and Connect reads it back from there, maps its error texts through the Translate table and
 * appends it to AeReturn. AeParseGAFilters repeats the same filter-to-JSON rules as a static
 * helper that returns the fragment or an error string.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using static PririTia.raldaDex;
using static PririTia.AeStats;
using static PririTia.AeOAuth2;
using static PririTia.AeFile;
using static PririTia.AeText;
using static PririTia.AeOAuth2GoogleStorage;

namespace PririTia.belveVia
{
    internal partial class Connector
    {
        /// <summary>
        /// Steps run in a fixed order: token, dimensions, metrics and filters, then one fetch per
        /// dimension. Each later step relies on values the earlier ones settle, such as the
        /// accountSummaries search needing the profile info and the filters needing the resolved
        /// AeFilters text.
        /// </summary>
        public async Task<object> Connect(string AeUri, CancellationTokenSource cts)
        {
            #region Beginning of Every Connector
            // A token already cancelled on entry returns null rather than an error result; the
            // later cancellation checks return AeReturnError(g[48]) instead.
            if (cts.IsCancellationRequested) { return null; }
            // A dictionary of error messages and their replacements.
            Dictionary<string, string> Translate = new Dictionary<string, string>() {
                {g[3868], g[3869]},
                {g[3870], g[3871]},
                {g[3872], g[3873]},
                {g[2474], g[3874]},
                {g[3875], g[3876]},
                {g[2273], g[3877]},
                {g[3878], g[3879]},
                {g[3880], g[3881]},
                {g[3882], g[3883]},
                {g[3884], g[3885]},
                {g[3886], g[3887]},
                {g[3888], g[3889]},
                {g[3890], g[3891]},
                {g[3892], g[3893]},
                {g[3894], g[3895]},
                {g[3256], g[3896]},
                { g[3897],g[3898]},
                { g[3899],g[3900]}
            };
            // Collect the data outputs from the individual API calls.
            AeResult AeReturn = new AeResult();
            // Both branches read g[580], but only when g[581] is present is the value checked for
            // being a reference and resolved.
            string AeUriToken = null;
            if (AeContains(g[581]))
            {
                AeUriToken = AeGet(g[580]);
                // A value containing g[190] is looked up through AeGetAsync, and a null lookup
                // becomes an empty string so the fallback below still applies.
                if (!string.IsNullOrEmpty(AeUriToken) && AeUriToken.Contains(g[190]))
                {   // AeUriToken is referenced from an AExcel cell.
                    string AeCallResult = await AeGetAsync(AeUriToken, cts);
                    AeUriToken = AeCallResult ?? string.Empty;
                }   // Else AUriToken is an actual Uri
            }
            else
            {
                AeUriToken = AeGet(g[580]);
            }
            // An empty token or one starting with '*' is replaced by AeGet_Uri(), so both "" and
            // "*" use that default.
            if (string.IsNullOrEmpty(AeUriToken) || AeUriToken.StartsWith('*')) { AeUriToken = AeGet_Uri(); }
            // Anything that still fails AeIsUri stops the call, and the rejected token is appended
            // to the error text after AeErrorBreak.
            if (!AeIsUri(AeUriToken)) { return AeReturnError(g[3901] + AeErrorBreak + AeUriToken); }
            #endregion

            // Get the dimensions and process them for errors.
            List<string> AeDimensions = AeDataTable(g[3783]);
            // Under the g[3784] setting only the first dimension is normalised and empty entries
            // stay in the list; without it the empty entries are removed instead.
            if (AeDimensions.Count > 0)
            {
                if (AeContains(g[3784]))
                {
                    // The profile info is loaded before the search of accountSummaries below, which depends
                    // on it.
                    await AeGetProfileInfoAsync(AeUriToken, cts);
                    // The first entry may be null, so it is coalesced to empty before any string
                    // test.
                    string AeDimension = AeDimensions[0] ?? string.Empty;
                    if (!string.IsNullOrEmpty(AeDimension) && AeDimension.Contains(g[190]))
                    {
                        // A first dimension containing g[190] is resolved the same way as the
                        // token, with a null lookup becoming empty.
                        AeDimension = await AeGetAsync(AeDimension, cts) ?? string.Empty;
                    }
                    // Everything up to and including the first dot is dropped, so "a.b.c" becomes
                    // "b.c"; text without a dot is kept as it is.
                    if (!string.IsNullOrEmpty(AeDimension) && AeDimension.Contains('.'))
                    {
                        AeDimension = AeDimension.Substring(AeDimension.IndexOf('.') + 1);
                    }
                    // AeQAlive carries a match out of the inner loop so the outer loop stops too;
                    // only the first matching sub-item is used.
                    bool AeQAlive = false;
                    foreach (var AeItem in accountSummaries)
                    {
                        foreach (var AeSubItem in AeItem.AeSubItems)
                        {
                            // A dimension may be given either as a sub-item's name or as its
                            // value, and either way it is rewritten to the name. With no match it
                            // stays unchanged.
                            if (AeDimension == AeSubItem.AeName || AeDimension == AeSubItem.AeValue)
                            {
                                AeDimension = AeSubItem.AeName;
                                AeQAlive = true;
                                break;
                            }
                        }
                        if (AeQAlive) { break; }
                    }
                    // Writes the normalised text back into slot 0, so later steps see the resolved
                    // name and not the original entry.
                    AeDimensions[0] = AeDimension;
                }
                else
                {
                    // Walking backwards keeps the unvisited indexes valid after RemoveAt; for
                    // example ["a","","b",""] becomes ["a","b"].
                    for (int i = AeDimensions.Count - 1; i >= 0; i--)
                    {
                        if (string.IsNullOrEmpty(AeDimensions[i])) { AeDimensions.RemoveAt(i); }
                    }
                }
            }
            // With more than one dimension the profile info is loaded again. A non-empty return
            // string is treated as an error message, and cancellation is checked before that
            // message.
            if (AeDimensions.Count > 1)
            {
                string AeError = await AeGetProfileInfoAsync(AeUriToken, cts);
                if (cts.IsCancellationRequested) { return AeReturnError(g[48]); }
                if (!string.IsNullOrEmpty(AeError)) { return AeReturnError(g[3902] + AeError); }
            }
            else if (AeDimensions.Count == 1)
            {
                // A single dimension must be non-blank after trimming, so "   " fails; an empty
                // list fails with g[3904].
                string AeDimensionCheck = (AeDimensions[0] ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(AeDimensionCheck)) { return AeReturnError(g[3903]); }
            }
            else { return AeReturnError(g[3904]); }

            // Process the AeMetric list for errors.
            // Variables
            string AeMetric = AeGet(g[2227]);
            // Splitting on commas drops empty parts but does not trim, so "a,,b" gives two metrics
            // while "a, b" keeps " b" with its space. Segments below follow the same rule.
            List<string> AeMetrics = new List<string>();
            if (!string.IsNullOrEmpty(AeMetric)) { AeMetrics = AeMetric.Split(',', System.StringSplitOptions.RemoveEmptyEntries).ToList(); }
            string AeSegment = AeGet(g[3789]);
            List<string> AeSegments = new List<string>();
            if (!string.IsNullOrEmpty(AeSegment)) { AeSegments = AeSegment.Split(',', System.StringSplitOptions.RemoveEmptyEntries).ToList(); }
            if (cts.IsCancellationRequested) { return AeReturnError(g[48]); }
            // A g[734] value is replaced by whatever AeGetAsync returns for it. A dimension filter
            // below overwrites this text completely, while a metric filter is appended to it.
            string AeFilters = AeGet(g[734]);
            if (!string.IsNullOrEmpty(AeFilters))
            {
                string AeRangeFilters = await AeGetAsync(AeFilters, cts);
                AeFilters = AeRangeFilters;
            }
            // These three lists come straight from AeDataTable; each row of the two filter tables
            // is one filter expression.
            List<string> AeDimensionFilterExpressions = AeDataTable(g[3794]);
            List<string> AeMetricFilterExpressions = AeDataTable(g[3795]);
            List<string> AeOrderBy = AeDataTable(g[3796]);
            string tag = AeGet(g[3798]);
            int AetableHeader = 0;
            // A missing or non-numeric header value leaves AetableHeader at 0.
            if (!int.TryParse(tag, out AetableHeader)) { AetableHeader = 0; }
            // The metrics check comes only after the filter lookup above, so an empty metric list
            // still costs that lookup before failing with g[3905].
            if (AeMetrics.Count(X => true) == 0) { return AeReturnError(g[3905]); }

            // Filter expressions
            string AeNot = g[1126];
            // AeOperator marks a row that starts a new group, and AeNot is a prefix that is only
            // stripped. A match type starting with AeCS sets the negation flag, and one ending
            // with AeIntConv sets caseSensitive.
            string AeOperator = g[3803];
            string AeCS = g[3804];
            string AeIntConv = g[3805];
            // Process AeDimensionFilterExpressions
            if (AeDimensionFilterExpressions.Count > 0)
            {
                // Rows are grouped as follows: a row without the AeOperator prefix is joined to
                // the current group, and a prefixed row closes the current group and starts
                // another. Closed groups of several rows go to AeOR, and single-row groups go to
                // AeAND.
                StringBuilder AeDFE = new StringBuilder();
                try
                {
                    var AeOR = new List<string>();
                    var AeAND = new List<string>();
                    string AeCurrent = null;
                    bool AeJoin = false;
                    bool AeOrAnd = false;

                    // Each row is read as "name matchType value"; the value may itself contain
                    // spaces.
                    foreach (string AeFilterString in AeDimensionFilterExpressions)
                    {
                        // Per-row flags are reset here, while AeCurrent and AeJoin carry across
                        // rows until a group is committed.
                        AeOrAnd = false;
                        bool AeNotx = false;
                        bool AeCSx = false;
                        string AeX = AeFilterString;
                        if (AeX.StartsWith(AeOperator))
                        {
                            AeOrAnd = true;
                            AeX = AeX.Substring(AeOperator.Length);
                        }
                        else if (AeX.StartsWith(AeNot)) { AeX = AeX.Substring(AeNot.Length); }
                        // The first space ends the field name. A row with no space makes IndexOf
                        // return -1 and Substring throw, which the catch below turns into the
                        // g[3906] error.
                        string AeDimensionName = AeX.Substring(0, AeX.IndexOf(' '));
                        string AeMatchExpression = AeX.Substring(AeX.IndexOf(' ') + 1);
                        string AeMatchType = AeMatchExpression;
                        // Without a second space the whole rest of the row is the match type and
                        // AeMatchValue stays null.
                        if (AeMatchExpression.Contains(' ')) { AeMatchType = AeMatchExpression.Substring(0, AeMatchExpression.IndexOf(' ')); }
                        // Replace removes every occurrence of the marker, not only the suffix or
                        // prefix, so a marker appearing inside the type text is also removed.
                        if (AeMatchType.EndsWith(AeIntConv)) { AeCSx = true; AeMatchType = AeMatchType.Replace(AeIntConv, string.Empty); }
                        if (AeMatchType.StartsWith(AeCS)) { AeNotx = true; AeMatchType = AeMatchType.Replace(AeCS, string.Empty); }
                        string AeMatchValue = null;
                        // The value is everything after the second space, so "city EXACT New York"
                        // gives the value "New York".
                        if (AeMatchExpression.Contains(' ')) { AeMatchValue = AeMatchExpression.Substring(AeMatchExpression.IndexOf(' ') + 1); }
                        // Surrounding double quotes are stripped from the value, so "\"abc\""
                        // becomes abc. Quotes inside the value are escaped when written into the
                        // JSON.
                        if (AeMatchValue != null && AeMatchValue.StartsWith('\"') && AeMatchValue.EndsWith('\"'))
                        {
                            AeMatchValue = AeMatchValue.Substring(1, AeMatchValue.Length - 2);
                        }
                        // A null value appends nothing, which leaves an empty JSON string for
                        // value.
                        StringBuilder AeOut = new StringBuilder();
                        // The name and match type are inserted into the JSON text as they are;
                        // the value is escaped.
                        AeOut.Append("{\"filter\":{\"fieldName\":\"").Append(AeDimensionName).Append("\",\"stringFilter\":{\"matchType\":\"")
                        .Append(AeMatchType).Append("\",\"value\":\"")
                        .Append(AeMatchValue?.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append("\",\"caseSensitive\":")
                        .Append(AeCSx.ToString().ToLower()).Append(g[1312]);
                        // A negated row is closed with g[220] and then wrapped by inserting the
                        // notExpression key at position 0, so the whole filter object becomes its
                        // operand.
                        if (AeNotx)
                        {
                            AeOut.Append(g[220]);
                            AeOut.Insert(0, "{\"notExpression\":");
                        }
                        // The first row always opens AeCurrent, even when it carries the
                        // AeOperator prefix, so that prefix has no effect on row one.
                        if (string.IsNullOrEmpty(AeCurrent)) { AeCurrent = AeOut.ToString(); }
                        else
                        {
                            // Committing routes a group by size: AeJoin is true only after at
                            // least one row was joined, so groups of several rows go to AeOR and
                            // single rows go to AeAND.
                            if (AeOrAnd) // Start a new logic structure
                            {   // Commit
                                if (AeJoin) { AeOR.Add(AeCurrent); }
                                else { AeAND.Add(AeCurrent); }
                                AeCurrent = AeOut.ToString();
                                AeJoin = false;
                            }
                            else
                            {
                                // The rows are joined with the g[219] separator into one string
                                // that later becomes the expressions of an andGroup.
                                AeJoin = true;
                                AeCurrent = AeCurrent + g[219] + AeOut.ToString();
                            }
                        }
                    }
                    // The last open group is committed here. Without this step the final group, or
                    // a single row on its own, would never reach either list.
                    if (!string.IsNullOrEmpty(AeCurrent))
                    {   // Final commit
                        if (AeJoin) { AeOR.Add(AeCurrent); }
                        else { AeAND.Add(AeCurrent); }
                    }
                    // Take the rows A, B, then C with the prefix: A and B are joined into AeOR and
                    // C goes to AeAND. Two outputs therefore give an orGroup holding an andGroup
                    // of A and B, followed by C.
                    if (AeOR.Count + AeAND.Count > 1)
                    {   // Multiple outputs - OR
                        AeDFE.Append("\"dimensionFilter\":");
                        AeDFE.Append("{\"orGroup\":{\"expressions\":[");
                        bool AeComma = false;
                        foreach (var X in AeOR)
                        {
                            if (AeComma) { AeDFE.Append(g[219]); }
                            AeComma = true;
                            AeDFE.Append("{\"andGroup\":{\"expressions\":[");
                            AeDFE.Append(X);
                            AeDFE.Append(g[3807]);
                        }
                        foreach (var X in AeAND)
                        {
                            if (AeComma) { AeDFE.Append(g[219]); }
                            AeComma = true;
                            AeDFE.Append(X);
                        }
                        AeDFE.Append(g[3807]);
                    }
                    else if (AeOR.Count == 1)
                    {   // Single output - OR
                        // A single joined group becomes one andGroup holding all of its rows.
                        AeDFE.Append("\"dimensionFilter\":");
                        AeDFE.Append("{\"andGroup\":{\"expressions\":[");
                        AeDFE.Append(AeOR[0]);
                        AeDFE.Append(g[3807]);
                    }
                    else if (AeAND.Count == 1)
                    {   // Single output - AND
                        // A single lone row is written as the dimensionFilter value with no group
                        // around it.
                        AeDFE.Append("\"dimensionFilter\":");
                        AeDFE.Append(AeAND[0]);
                    }
                }
                catch { return AeReturnError(g[3906]); }
                // The built dimension filter replaces any text that the g[734] lookup put into
                // AeFilters.
                AeFilters = AeDFE.ToString();
            }
            // Process AeMetricFilterExpressions 
            if (AeMetricFilterExpressions.Count > 0)
            {
                // The metric rows are grouped and nested exactly as the dimension rows are. There
                // is no caseSensitive flag here, so only the AeCS negation marker is read from the
                // operation.
                StringBuilder AeMFE = new StringBuilder();
                try
                {
                    var AeOR = new List<string>();
                    var AeAND = new List<string>();
                    string AeCurrent = null;
                    bool AeJoin = false;
                    bool AeOrAnd = false;

                    foreach (string AeFilterString in AeMetricFilterExpressions)
                    {
                        // As above, per-row flags are reset here while the group state carries
                        // across rows until a commit.
                        AeOrAnd = false;
                        bool AeNotx = false;
                        string AeX = AeFilterString;
                        if (AeX.StartsWith(AeOperator))
                        {
                            AeOrAnd = true;
                            AeX = AeX.Substring(AeOperator.Length);
                        }
                        else if (AeX.StartsWith(AeNot)) { AeX = AeX.Substring(AeNot.Length); }
                        // A row without a space throws here, and the catch returns the g[3907]
                        // error for the whole call.
                        string AeMetricName = AeX.Substring(0, AeX.IndexOf(' '));
                        string AeMatchExpression = AeX.Substring(AeX.IndexOf(' ') + 1);
                        string AeOperation = AeMatchExpression;
                        if (AeMatchExpression.Contains(' ')) { AeOperation = AeMatchExpression.Substring(0, AeMatchExpression.IndexOf(' ')); }
                        // An operation starting with AeCS wraps this row in notExpression.
                        if (AeOperation.StartsWith(AeCS)) { AeNotx = true; AeOperation = AeOperation.Replace(AeCS, string.Empty); }
                        string AeMetricValue = null;
                        // The value is the text after the second space, or null when the row has
                        // only a name and an operation.
                        if (AeMatchExpression.Contains(' ')) { AeMetricValue = AeMatchExpression.Substring(AeMatchExpression.IndexOf(' ') + 1); }
                        StringBuilder AeOut = new StringBuilder();
                        // The value is appended unquoted and unescaped as doubleValue, so it must
                        // already be numeric text such as 10 or 2.5; a null value leaves it empty.
                        AeOut.Append("{\"filter\":{\"fieldName\":\"").Append(AeMetricName).Append("\",\"numericFilter\":{\"operation\":\"")
                        .Append(AeOperation).Append("\",\"value\":{\"doubleValue\":")
                        .Append(AeMetricValue).Append(g[220]).Append(g[1312]);
                        // Negation wraps the row in the same way as for dimension rows.
                        if (AeNotx)
                        {
                            AeOut.Append(g[220]);
                            AeOut.Insert(0, "{\"notExpression\":");
                        }
                        // The same commit rules apply: rows are joined until a row with the
                        // AeOperator prefix closes the group.
                        if (string.IsNullOrEmpty(AeCurrent)) { AeCurrent = AeOut.ToString(); }
                        else
                        {
                            if (AeOrAnd) // Start a new logic structure
                            {   // Commit
                                if (AeJoin) { AeOR.Add(AeCurrent); }
                                else { AeAND.Add(AeCurrent); }
                                AeCurrent = AeOut.ToString();
                                AeJoin = false;
                            }
                            else
                            {
                                AeJoin = true;
                                AeCurrent = AeCurrent + g[219] + AeOut.ToString();
                            }
                        }
                    }
                    // Commits the last open group so it is included in the output.
                    if (!string.IsNullOrEmpty(AeCurrent))
                    {   // Final commit
                        if (AeJoin) { AeOR.Add(AeCurrent); }
                        else { AeAND.Add(AeCurrent); }
                    }
                    // The output takes one of three shapes: an orGroup over all groups, a single
                    // andGroup, or a lone expression.
                    if (AeOR.Count + AeAND.Count > 1)
                    {   // Multiple outputs - OR
                        AeMFE.Append("\"metricFilter\":");
                        AeMFE.Append("{\"orGroup\":{\"expressions\":[");
                        bool AeComma = false;
                        foreach (var X in AeOR)
                        {
                            if (AeComma) { AeMFE.Append(g[219]); }
                            AeComma = true;
                            AeMFE.Append("{\"andGroup\":{\"expressions\":[");
                            AeMFE.Append(X);
                            AeMFE.Append(g[3807]);
                        }
                        foreach (var X in AeAND)
                        {
                            if (AeComma) { AeMFE.Append(g[219]); }
                            AeComma = true;
                            AeMFE.Append(X);
                        }
                        AeMFE.Append(g[3807]);
                    }
                    else if (AeOR.Count == 1)
                    {   // Single output - OR
                        AeMFE.Append("\"metricFilter\":");
                        AeMFE.Append("{\"andGroup\":{\"expressions\":[");
                        AeMFE.Append(AeOR[0]);
                        AeMFE.Append(g[3807]);
                    }
                    else if (AeAND.Count == 1)
                    {   // Single output - AND
                        AeMFE.Append("\"metricFilter\":");
                        AeMFE.Append(AeAND[0]);
                    }
                }
                catch { return AeReturnError(g[3907]); }
                // Metric filters are appended after any existing filter text with the g[219]
                // separator, or stand alone when there is none.
                if (string.IsNullOrEmpty(AeFilters)) { AeFilters = AeMFE.ToString(); }
                else { AeFilters = AeFilters + g[219] + AeMFE.ToString(); }
            }

            // API call method - POST
            string AeMethod = "POST";

            // Any exception inside the loop, including one thrown by a fetch task and rethrown by
            // WhenAll, becomes the g[3908] error with its message.
            try
            {
                // The count includes empty entries that the loop skips, while AeIndex advances
                // only for processed ones, so the shown total may exceed the last index.
                int AeDimensionCount = AeDimensions.Count(X => true);
                int AeIndex = 1;
                foreach (var AeDimension in AeDimensions)
                {
                    if (!string.IsNullOrEmpty(AeDimension))
                    {
                        // Progress text is built from the running index and the total before each
                        // dimension is fetched.
                        raldaDex.AeStatus.AePolyP(g[2256] + AeIndex.ToString() + g[2259] + AeDimensionCount.ToString());
                        if (cts.IsCancellationRequested) { return AeReturnError(g[48]); }
                        AeIndex++;
                        // g[325] is the fallback for the second repeated column when no name match
                        // is found below.
                        string AeDesiredMetrics = g[325];
                        try
                        {
                            bool AeQA = false;
                            // AeDesiredMetrics keeps its g[325] default unless the dimension
                            // exactly matches an AeName in accountSummaries. Only names are compared here,
                            // not values.
                            foreach (var AeItem in accountSummaries)
                            {
                                foreach (var AeSubItem in AeItem.AeSubItems)
                                {
                                    if (AeDimension == AeSubItem.AeName)
                                    {
                                        AeDesiredMetrics = AeSubItem.AeValue;
                                        AeQA = true;
                                        break;
                                    }
                                }
                                if (AeQA) { break; }
                            }
                        }
                        catch { }
                        // Typical empty data container
                        AeResult Ae = new AeResult();
                        // Manage parallelized request handles
                        List<Task> Ats_Chunk = new List<Task>();

                        // Concurrent downloads of sections.
                        int AeHandle = 0;
                        // Clear the previous outputs
                        requestStates.Clear();
                        // Threaded data fetch
                        SemaphoreSlim throttler = new SemaphoreSlim(16);
                        // Both builders are filled through ref by AeGenerateOptsBodyAndSortStr and
                        // then passed to the fetch as the request body and sort text.
                        var AeLBSBuild = new StringBuilder();
                        var AeSortStr = new StringBuilder();
                        // Data fetch
                        AeGenerateOptsBodyAndSortStr(AeDimension, AeSegments, AeMetrics, null, AetableHeader, AeFilters, AeOrderBy, ref AeLBSBuild, ref AeSortStr);
                        // The handle is copied to a local so the lambda captures the value at
                        // queue time; AeHandle is incremented before the task may run.
                        int Handle = AeHandle;
                        await throttler.WaitAsync();
                        Ats_Chunk.Add(
                            Task.Run(async () =>
                            {
                                try
                                {
                                    await AeFetchAnalyticsAsync(AeUriToken, AeMethod, AeDimension, AeLBSBuild, AeSortStr, Handle, true, false, null, AetableHeader, cts);
                                }
                                finally
                                {
                                    // Releasing in finally returns the slot even when the fetch
                                    // throws.
                                    throttler.Release();
                                }
                                return;
                            }));
                        AeHandle++;
                        // Waiting here makes the output for this dimension complete before it is
                        // assembled; a task failure is rethrown and reaches the outer catch.
                        await Task.WhenAll(Ats_Chunk);
                        if (cts.IsCancellationRequested) { return AeReturnError(g[48]); }
                        // Assemble the sections
                        for (int i = 0; i < AeHandle; i++)
                        {
                            // Handles are read in order from 0 to AeHandle - 1, which is only 0
                            // here; a handle with no stored state adds nothing.
                            if (requestStates.ContainsKey(i)) { Ae.AeAppendResult(requestStates[i]); }
                        }
                        // Translate the error messages
                        var AeErrors = Ae.AeError;
                        // Errors are keyed by integer, and the key bound is the count, so keys at
                        // or above the count are never visited.
                        for (int x = 0; x < AeErrors.Count(); x++)
                        {
                            if (AeErrors.ContainsKey(x) && !string.IsNullOrEmpty(AeErrors[x]))
                            {
                                string AeErrMsg = AeErrors[x];
                                // Each headerLabels value is replaced by its key before the lookup, so
                                // the message can match the text used as a Translate key.
                                foreach (var k in headerLabels.Keys)
                                {
                                    // Every headerLabels value found in the message is replaced by
                                    // its key, which restores the form that the Translate keys
                                    // use.
                                    AeErrMsg = AeErrMsg.Replace(headerLabels[k], k);
                                }
                                // Only an exact whole-message match is translated; any other
                                // message is kept as it is.
                                if (Translate.ContainsKey(AeErrMsg)) { AeErrors[x] = Translate[AeErrMsg]; }
                            }
                        }
                        // Repeat column names for multiple dimensions.
                        if (AeDimensions.Count > 1)
                        {
                            // One copy per row keeps the column lengths equal to the row count;
                            // for example, 3 rows give 3 copies of the dimension and of the
                            // desired metrics.
                            List<string> AeRep = new List<string>();
                            List<string> AeOs = new List<string>();
                            for (int period = Ae.AeRows, j = 0; j < period; j++)
                            {
                                AeRep.Add(AeDimension);
                                AeOs.Add(AeDesiredMetrics);
                            }

                            // Columns 0 and 1 are set with the labels g[3851] and g[3852], so
                            // merged rows show which dimension and metrics they came from.
                            Ae.AeEditColumn(0, AeRep, g[3851]);
                            Ae.AeEditColumn(1, AeOs, g[3852]);
                        }
                        // The first result becomes the container; the rest are appended.
                        if (AeReturn.AeRows == 0) { AeReturn = Ae; }
                        else { AeReturn.AeAppendResult(Ae); }
                    }
                }
            }
            catch (System.Exception Ar1) { return AeReturnError(g[3908] + AeErrorBreak + Ar1?.Message); }
            // Garbage cleanup after all call operations.
            System.GC.WaitForPendingFinalizers();
            // Pending finalizers are awaited before the collection, after all fetches have
            // finished.
            System.GC.Collect();
            // AeReturn stays the empty container created at the start when no dimension produced
            // rows.
            return AeReturn.objects();
        }   // Connect

        /// <summary>
        /// Returns null when both lists are empty, the filter fragment on success, or a string
        /// starting with "!Exception " when parsing fails. Unlike Connect, surrounding quotes are
        /// not stripped from dimension values here, so they are escaped into the JSON.
        /// </summary>
        public static string AeParseGAFilters(List<string> AeDimensionFilterExpressions, List<string> AeMetricFilterExpressions)
        {
            // Stays null unless one of the two sections below builds text.
            string AeFilters = null;
            string AeNot = g[1126];
            string AeOperator = g[3803];
            string AeCS = g[3804];
            string AeIntConv = g[3805];
            // Process AeDimensionFilterExpressions
            if (AeDimensionFilterExpressions.Count > 0)
            {
                StringBuilder AeDFE = new StringBuilder();
                try
                {
                    var AeOR = new List<string>();
                    var AeAND = new List<string>();
                    string AeCurrent = null;
                    bool AeJoin = false;
                    bool AeOrAnd = false;

                    // Rows use the same "name matchType value" form and the same grouping markers
                    // as in Connect.
                    foreach (string AeFilterString in AeDimensionFilterExpressions)
                    {
                        // Flags are reset per row; only a leading AeOperator changes the grouping.
                        AeOrAnd = false;
                        bool AeNotx = false;
                        bool AeCSx = false;
                        string AeX = AeFilterString;
                        if (AeX.StartsWith(AeOperator))
                        {
                            AeOrAnd = true;
                            AeX = AeX.Substring(AeOperator.Length);
                        }
                        else if (AeX.StartsWith(AeNot)) { AeX = AeX.Substring(AeNot.Length); }

                        // A row with no space throws, and the returned "!Exception" text uses
                        // g[3909]; the metric rows are then never processed.
                        string AeDimensionName = AeX.Substring(0, AeX.IndexOf(' '));
                        string AeMatchExpression = AeX.Substring(AeX.IndexOf(' ') + 1);
                        string AeMatchType = AeMatchExpression;
                        if (AeMatchExpression.Contains(' ')) { AeMatchType = AeMatchExpression.Substring(0, AeMatchExpression.IndexOf(' ')); }
                        // The AeIntConv suffix sets caseSensitive and the AeCS prefix sets
                        // negation, with every occurrence of each marker removed from the type.
                        if (AeMatchType.EndsWith(AeIntConv)) { AeCSx = true; AeMatchType = AeMatchType.Replace(AeIntConv, string.Empty); }
                        if (AeMatchType.StartsWith(AeCS)) { AeNotx = true; AeMatchType = AeMatchType.Replace(AeCS, string.Empty); }

                        string AeMatchValue = null;
                        // The value keeps any quotes around it; backslashes and quotes are escaped
                        // when it is written below.
                        if (AeMatchExpression.Contains(' ')) { AeMatchValue = AeMatchExpression.Substring(AeMatchExpression.IndexOf(' ') + 1); }
                        StringBuilder AeOut = new StringBuilder();
                        AeOut.Append("{\"filter\":{\"fieldName\":\"").Append(AeDimensionName).Append("\",\"stringFilter\":{\"matchType\":\"")
                        .Append(AeMatchType).Append("\",\"value\":\"")
                        .Append(AeMatchValue?.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append("\",\"caseSensitive\":")
                        .Append(AeCSx.ToString().ToLower()).Append(g[1312]);
                        if (AeNotx)
                        {
                            AeOut.Append(g[220]);
                            AeOut.Insert(0, "{\"notExpression\":");
                        }
                        // The first row opens the first group regardless of any prefix.
                        if (string.IsNullOrEmpty(AeCurrent)) { AeCurrent = AeOut.ToString(); }
                        else
                        {
                            // A prefixed row commits the open group, to AeOR if several rows were
                            // joined or to AeAND if it holds one row.
                            if (AeOrAnd) // Start a new logic structure
                            {   // Commit
                                if (AeJoin) { AeOR.Add(AeCurrent); }
                                else { AeAND.Add(AeCurrent); }
                                AeCurrent = AeOut.ToString();
                                AeJoin = false;
                            }
                            else
                            {
                                AeJoin = true;
                                AeCurrent = AeCurrent + g[219] + AeOut.ToString();
                            }
                        }
                    }
                    // The final commit includes the last group in the output.
                    if (!string.IsNullOrEmpty(AeCurrent))
                    {   // Final commit
                        if (AeJoin) { AeOR.Add(AeCurrent); }
                        else { AeAND.Add(AeCurrent); }
                    }
                    // For two or more groups the result is an orGroup in which the AeOR groups
                    // come first, each wrapped in an andGroup, followed by the lone AeAND rows.
                    if (AeOR.Count + AeAND.Count > 1)
                    {   // Multiple outputs - OR
                        AeDFE.Append("\"dimensionFilter\":");
                        AeDFE.Append("{\"orGroup\":{\"expressions\":[");
                        bool AeComma = false;
                        foreach (var X in AeOR)
                        {
                            if (AeComma) { AeDFE.Append(g[219]); }
                            AeComma = true;
                            AeDFE.Append("{\"andGroup\":{\"expressions\":[");
                            AeDFE.Append(X);
                            AeDFE.Append(g[3807]);
                        }
                        foreach (var X in AeAND)
                        {
                            if (AeComma) { AeDFE.Append(g[219]); }
                            AeComma = true;
                            AeDFE.Append(X);
                        }
                        AeDFE.Append(g[3807]);
                    }
                    else if (AeOR.Count == 1)
                    {   // Single output - OR
                        AeDFE.Append("\"dimensionFilter\":");
                        AeDFE.Append("{\"andGroup\":{\"expressions\":[");
                        AeDFE.Append(AeOR[0]);
                        AeDFE.Append(g[3807]);
                    }
                    else if (AeAND.Count == 1)
                    {   // Single output - AND
                        AeDFE.Append("\"dimensionFilter\":");
                        AeDFE.Append(AeAND[0]);
                    }
                }
                catch (System.Exception Af) { return "!Exception " + g[3909] + AeErrorBreak + Af?.Message; }
                // Dimension text is stored first so that metric text can be appended after it.
                AeFilters = AeDFE.ToString();
            }
            // Process AeMetricFilterExpressions
            if (AeMetricFilterExpressions.Count > 0)
            {
                StringBuilder AeMFE = new StringBuilder();
                try
                {
                    var AeOR = new List<string>();
                    var AeAND = new List<string>();
                    string AeCurrent = null;
                    bool AeJoin = false;
                    bool AeOrAnd = false;

                    // The metric rows are grouped just like the dimension rows, but carry no
                    // caseSensitive flag.
                    foreach (string AeFilterString in AeMetricFilterExpressions)
                    {
                        AeOrAnd = false;
                        bool AeNotx = false;
                        string AeX = AeFilterString;
                        if (AeX.StartsWith(AeOperator))
                        {
                            AeOrAnd = true;
                            AeX = AeX.Substring(AeOperator.Length);
                        }
                        else if (AeX.StartsWith(AeNot)) { AeX = AeX.Substring(AeNot.Length); }

                        // A row without a space throws, and the returned "!Exception" text uses
                        // g[3910].
                        string AeMetricName = AeX.Substring(0, AeX.IndexOf(' '));
                        string AeMatchExpression = AeX.Substring(AeX.IndexOf(' ') + 1);
                        string AeOperation = AeMatchExpression;
                        if (AeMatchExpression.Contains(' ')) { AeOperation = AeMatchExpression.Substring(0, AeMatchExpression.IndexOf(' ')); }
                        if (AeOperation.StartsWith(AeCS)) { AeNotx = true; AeOperation = AeOperation.Replace(AeCS, string.Empty); }
                        string AeMetricValue = null;
                        if (AeMatchExpression.Contains(' ')) { AeMetricValue = AeMatchExpression.Substring(AeMatchExpression.IndexOf(' ') + 1); }
                        StringBuilder AeOut = new StringBuilder();
                        // The value goes into doubleValue unquoted, so text such as 100 is passed
                        // through as it is.
                        AeOut.Append("{\"filter\":{\"fieldName\":\"").Append(AeMetricName).Append("\",\"numericFilter\":{\"operation\":\"")
                        .Append(AeOperation).Append("\",\"value\":{\"doubleValue\":")
                        .Append(AeMetricValue).Append(g[220]).Append(g[1312]);
                        // Negated rows are wrapped in notExpression after being closed with
                        // g[220].
                        if (AeNotx)
                        {
                            AeOut.Append(g[220]);
                            AeOut.Insert(0, "{\"notExpression\":");
                        }
                        if (string.IsNullOrEmpty(AeCurrent)) { AeCurrent = AeOut.ToString(); }
                        else
                        {
                            if (AeOrAnd) // Start a new logic structure
                            {   // Commit
                                if (AeJoin) { AeOR.Add(AeCurrent); }
                                else { AeAND.Add(AeCurrent); }
                                AeCurrent = AeOut.ToString();
                                AeJoin = false;
                            }
                            else
                            {
                                AeJoin = true;
                                AeCurrent = AeCurrent + g[219] + AeOut.ToString();
                            }
                        }
                    }
                    // Commits the last open metric group.
                    if (!string.IsNullOrEmpty(AeCurrent))
                    {   // Final commit
                        if (AeJoin) { AeOR.Add(AeCurrent); }
                        else { AeAND.Add(AeCurrent); }
                    }
                    // The output takes the same three shapes as for dimension filters, keyed as
                    // metricFilter.
                    if (AeOR.Count + AeAND.Count > 1)
                    {   // Multiple outputs - OR
                        AeMFE.Append("\"metricFilter\":");
                        AeMFE.Append("{\"orGroup\":{\"expressions\":[");
                        bool AeComma = false;
                        foreach (var X in AeOR)
                        {
                            if (AeComma) { AeMFE.Append(g[219]); }
                            AeComma = true;
                            AeMFE.Append("{\"andGroup\":{\"expressions\":[");
                            AeMFE.Append(X);
                            AeMFE.Append(g[3807]);
                        }
                        foreach (var X in AeAND)
                        {
                            if (AeComma) { AeMFE.Append(g[219]); }
                            AeComma = true;
                            AeMFE.Append(X);
                        }
                        AeMFE.Append(g[3807]);
                    }
                    else if (AeOR.Count == 1)
                    {   // Single output - OR
                        AeMFE.Append("\"metricFilter\":");
                        AeMFE.Append("{\"andGroup\":{\"expressions\":[");
                        AeMFE.Append(AeOR[0]);
                        AeMFE.Append(g[3807]);
                    }
                    else if (AeAND.Count == 1)
                    {   // Single output - AND
                        AeMFE.Append("\"metricFilter\":");
                        AeMFE.Append(AeAND[0]);
                    }
                }
                catch (System.Exception Af) { return "!Exception " + g[3910] + AeErrorBreak + Af?.Message; }
                // When both sections exist they are joined with the g[219] separator, dimension
                // filter first.
                if (string.IsNullOrEmpty(AeFilters)) { AeFilters = AeMFE.ToString(); }
                else { AeFilters = AeFilters + g[219] + AeMFE.ToString(); }

            }
            // The result is ready to be passed as the filters text, or it is an error string the
            // caller must check for the "!Exception " prefix.
            return AeFilters;
        }
    }
}
