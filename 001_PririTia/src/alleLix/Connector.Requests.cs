/*
 * Runs batches of web API requests and merges each request's decoded table into one DataFrame, and
 * runs single-dimension report queries whose first column comes back as a list. The two batch
 * methods start one unawaited worker per input, throttled by a SemaphoreSlim. Each worker stores
 * its table in the shared requestStates map under its zero-based start index, and the caller then
 * polls that map in index order. The four list methods instead hand their request to
 * FetchAllPagesAsync and read back the single entry it leaves under a negative key. Each of these
 * methods clears requestStates before use, and sends made directly here first wait on a static
 * limiter that spaces calls by a fixed interval.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Compression;
using System.Management;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PririTia;
using ExcelDna.Integration;
using ListValueType = System.Collections.Generic.List<object>;
using System.Windows;
using System.Windows.Forms;
using MimeKit;
namespace PririTia.alleLix {
    ///<summary>
    ///Connector that retrieves data from Google Webmaster Tools
    ///</summary>

    internal partial class Connector {

        /// <summary>
        /// Inspects each URL in inspectionUrls for the given account and site with one POST apiece
        /// and returns the decoded rows of all answers, each row led by the URL it came from. Empty
        /// or null entries are skipped and take no index. A failure for one URL becomes an error
        /// frame in that URL's slot rather than stopping the batch.
        /// </summary>
        private async Task<DataFrame> Ae9jVwk(string account, string siteUrl, List<string> inspectionUrls, string languageCode, CancellationTokenSource cts) {
            var result = new DataFrame();
            // An already-cancelled source returns an empty frame before requestStates is cleared
            // or any progress is reported.
            if (cts.IsCancellationRequested) return result;
            try {
                string method = "POST";
                StringBuilder endpoint = new StringBuilder();
                endpoint.Append(raldaDex.g[4763]);
                // Reports the start through Ae5vj1jK.AeJ3y3jJ before any worker runs; the same
                // call later reports each start and each collected slot.
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4758]);
                var total = inspectionUrls.Count;
                // The worker limit is the input count capped at 50: 8 URLs give 8 slots and 120
                // give 50. An empty list gives a zero-count semaphore, which nothing waits on
                // because no worker starts.
                int concurrency = total;
                if (concurrency > 50) concurrency = 50;
                var throttle = new SemaphoreSlim(concurrency);
                // Clearing drops entries from an earlier batch, whose indices would otherwise
                // satisfy the wait loop below at once.
                requestStates.Clear();
                var started = 0;
                foreach (var inspectionUrl in inspectionUrls) {
                    if (!string.IsNullOrEmpty(inspectionUrl)) {
                        var url = inspectionUrl;
                        // An input lacking the g[1148] text gets g[1011] put in front before it is
                        // placed in the body.
                        if (!url.Contains(raldaDex.g[1148]))
                            url = raldaDex.g[1011] + url;
                        StringBuilder body = new StringBuilder();
                        body.Append("{\"inspectionUrl\":\"");
                        body.Append(url);
                        body.Append("\",\"siteUrl\":\"");
                        body.Append(siteUrl);
                        body.Append("\",\"languageCode\":\"");
                        body.Append(languageCode);
                        body.Append("\" }");
                        // The counter is copied before the lambda so each worker keeps its own
                        // slot; capturing started itself would let later increments change the
                        // index the worker sees.
                        int index = started;
                        // Fire-and-forget worker: the task is never awaited, so completion is seen
                        // only through the entry it stores in requestStates under its own index.
                        Task.Run(async () => {
                            // The wait takes no token, so a queued worker still waits for a free
                            // slot and then, if cancelled, skips its work and stores nothing.
                            await throttle.WaitAsync().ConfigureAwait(false);
                            if (!cts.IsCancellationRequested) {
                                DataFrame partialResult = new DataFrame();
                                try {
                                    // A token is fetched inside each worker rather than once per
                                    // batch; an empty one becomes an error frame that names the
                                    // account after MessageSeparator.
                                    string token = await SearchConsoleAccounts.GetTokenAsync(account, false, cts).ConfigureAwait(false);
                                    if (string.IsNullOrEmpty(token)) {
                                        partialResult = raldaDex.ErrorFrame(raldaDex.g[4252] + raldaDex.MessageSeparator + account);
                                    }
                                    else {
                                        // Waits for the 100 ms spacing shared by every worker of
                                        // every call of this method.
                                        await Aeq0vZG().ConfigureAwait(false);
                                        // The argument before cts joins g[4764] with the index,
                                        // giving each request its own label; the retry below uses
                                        // g[4765] with the same index.
                                        string response = await raldaDex.SendRequestAsync(method, endpoint.ToString(), token, null, "application/json", body.ToString(), false, 300, raldaDex.g[4764] + index.ToString(), cts).ConfigureAwait(false);
                                        if (cts.IsCancellationRequested) {
                                            partialResult = raldaDex.ErrorFrame(raldaDex.g[48]);
                                        }
                                        else {
                                            // One retry, with a fresh token and a new wait, when
                                            // the answer is empty or begins with g[4760]; the
                                            // second answer is used whatever it holds.
                                            if (string.IsNullOrEmpty(response) || response.StartsWith(raldaDex.g[4760])) {
                                                token = await SearchConsoleAccounts.GetTokenAsync(account, false, cts).ConfigureAwait(false);
                                                await Aeq0vZG().ConfigureAwait(false);
                                                response = await raldaDex.SendRequestAsync(method, endpoint.ToString(), token, null, "application/json", body.ToString(), false, 300, raldaDex.g[4765] + index.ToString(), cts).ConfigureAwait(false);
                                            }
                                            // An answer still empty after the retry is turned into
                                            // '!'-prefixed text, so the next check sends it down
                                            // the error path.
                                            if (string.IsNullOrEmpty(response))
                                                response = "!Error " + raldaDex.g[2098];
                                            // Any answer starting with '!' is treated as error
                                            // text and wrapped by ErrorFrame.
                                            if (response.StartsWith('!'))
                                                partialResult = raldaDex.ErrorFrame(response);
                                            else {
                                                var parser = new JsonTableDecoder();
                                                var parsed = Json.JsonDecode(response);
                                                // Only a JSON object is decoded into a table, using
                                                // g[4766] as the path. Any other top-level shape, or
                                                // a decoding error swallowed by the empty catch,
                                                // leaves partialResult as the empty frame made
                                                // above. A null from Json.JsonDecode throws here and
                                                // ends in the generic error frame.
                                                if (parsed.GetType() == typeof(Hashtable)) {
                                                    try {
                                                        object[,] values = parser.JsonDecode(response, raldaDex.g[4766], string.Empty);
                                                        partialResult = new DataFrame(values, true);
                                                    }
                                                    catch { }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (OperationCanceledException) {
                                    // Cancellation raised inside the worker becomes the g[48]
                                    // error frame. Any other exception gives a bare '!Error '
                                    // frame without its message, unlike the outer catch.
                                    partialResult = raldaDex.ErrorFrame(raldaDex.g[48]);
                                }
                                catch {
                                    partialResult = raldaDex.ErrorFrame("!Error ");
                                }
                                // Builds a column that repeats this worker's url once per row and
                                // inserts it first under g[902]; for an empty frame the list has
                                // no items.
                                var urlColumn = new List<string>();
                                for (int i = 0; i < partialResult.RowCount; i++) {
                                    urlColumn.Add(url);
                                }
                                partialResult.InsertColumn(0, urlColumn, raldaDex.g[902]);
                                // The entry stored here is what the collector waits for. A worker
                                // that found the source cancelled never reaches this line, so its
                                // slot stays empty.
                                requestStates.TryAdd(index, partialResult);
                            }
                            // Release runs whether or not the request was made, so queued workers
                            // drain quickly after cancellation.
                            throttle.Release();
                            return;
                        });
                        // On cancellation no more workers start, and started then counts only
                        // those already launched, which bounds the wait loop.
                        if (cts.IsCancellationRequested) {
                            break;
                        }
                        else {
                            // Progress reads as position over total; starting the third of 10
                            // reports g[3469] + "3" + g[2259] + "10".
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (started + 1).ToString() + raldaDex.g[2259] + total.ToString());
                            started += 1;
                            Aex7j6bg();
                        }
                    }
                }
                // Slot i is awaited before slot i + 1, so the merged frame follows input order
                // even when later workers finish first.
                for (int i = 0; i < started; i++) {
                    if (!cts.IsCancellationRequested) {
                        // Polls every 85 ms until slot i appears. Task.Delay with the token throws
                        // once the source is cancelled, and the outer catch turns that into an
                        // error frame.
                        while (true) {
                            if (requestStates.ContainsKey(i) || cts.IsCancellationRequested) break;
                            Aex7j6bg();
                            await Task.Delay(85, cts.Token).ConfigureAwait(false);
                        }
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + total.ToString());
                        if (!cts.IsCancellationRequested && requestStates.ContainsKey(i)) {
                            // Appends the slot's frame to result through Aeqgv7z, then nulls the
                            // entry so the map no longer refers to that table.
                            result.Aeqgv7z(requestStates[i]);
                            requestStates[i] = null;
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Cancellation, including the one thrown by the delay, yields the g[48] error
                // frame and drops rows already merged; any other exception yields '!Error ' with
                // its message.
                if (cts.IsCancellationRequested) return raldaDex.ErrorFrame(raldaDex.g[48]);
                else return raldaDex.ErrorFrame("!Error " + raldaDex.MessageSeparator + ex?.Message);
            }
            return result;
        }

        /// <summary>
        /// Sends one GET per item, built from g[4767] and the value derived from
        /// SearchConsoleAccounts.AeK3qkZ plus up to three optional parameters, and merges the
        /// decoded tables in item order, each row led by its item. Unlike Ae9jVwk it skips no
        /// items, caps concurrency at 20 and spaces sends through AeG6jj. When allFields is false,
        /// nine keys from g[4768] to g[4776] are handed to the decoder in skippedKeys.
        /// </summary>
        private async Task<DataFrame> AeQwjG(List<string> items, string firstOption, string secondOption, string thirdOption, bool allFields, CancellationTokenSource cts) {
            var result = new DataFrame();
            if (cts.IsCancellationRequested) {
                return result;
            }
            try {
                string method = "GET";
                StringBuilder endpoint = new StringBuilder();
                endpoint.Append(raldaDex.g[4767]);
                endpoint.Append(raldaDex.AeX7v1b1b(SearchConsoleAccounts.AeK3qkZ));
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4758]);
                var total = items.Count;
                // The same cap pattern with 20: 5 items give 5 slots and 35 give 20.
                int concurrency = total > 20 ? 20 : total;
                var throttle = new SemaphoreSlim(concurrency);
                requestStates.Clear();
                var skippedKeys = new List<string>();
                if (!allFields) {
                    skippedKeys.Add(raldaDex.g[4768]);
                    skippedKeys.Add(raldaDex.g[4769]);
                    skippedKeys.Add(raldaDex.g[4770]);
                    skippedKeys.Add(raldaDex.g[4771]);
                    skippedKeys.Add(raldaDex.g[4772]);
                    skippedKeys.Add(raldaDex.g[4773]);
                    skippedKeys.Add(raldaDex.g[4774]);
                    skippedKeys.Add(raldaDex.g[4775]);
                    skippedKeys.Add(raldaDex.g[4776]);
                }
                int started = 0;
                foreach (var item in items) {
                    // The query is g[2233] followed by the raw item; each option is added with its
                    // own prefix only when non-empty, so null or an empty string leaves it out.
                    StringBuilder query = new StringBuilder();
                    query.Append(raldaDex.g[2233]);
                    query.Append(item);
                    if (!string.IsNullOrEmpty(firstOption))
                        query.Append(raldaDex.g[4777]).Append(firstOption);
                    if (!string.IsNullOrEmpty(secondOption))
                        query.Append(raldaDex.g[4778]).Append(secondOption);
                    if (!string.IsNullOrEmpty(thirdOption))
                        query.Append(raldaDex.g[4779]).Append(thirdOption);
                    // A per-iteration copy keeps each worker on its own slot.
                    int index = started;
                    Task.Run(async () => {
                        await throttle.WaitAsync().ConfigureAwait(false);
                        if (!cts.IsCancellationRequested) {
                            DataFrame partialResult = new DataFrame();
                            try {
                                await AeG6jj().ConfigureAwait(false);
                                // This lookup passes no token; the request rests only on the
                                // endpoint and query built above, which include a value derived
                                // from SearchConsoleAccounts.AeK3qkZ.
                                string response = await raldaDex.SendRequestAsync(method, endpoint.ToString() + query.ToString(), null, null, "application/json", null, false, 600, raldaDex.g[4780] + index.ToString(), cts).ConfigureAwait(false);
                                if (cts.IsCancellationRequested) {
                                    partialResult = raldaDex.ErrorFrame(raldaDex.g[48]); }
                                else {
                                    // A single retry after another AeG6jj wait when the answer is
                                    // empty or starts with g[4760]; the label changes from g[4780]
                                    // to g[4781] with the same index.
                                    if (string.IsNullOrEmpty(response) || response.StartsWith(raldaDex.g[4760])) {
                                        await AeG6jj().ConfigureAwait(false);
                                        response = await raldaDex.SendRequestAsync(method, endpoint.ToString() + query.ToString(), null, null, "application/json", null, false, 600, raldaDex.g[4781] + index.ToString(), cts).ConfigureAwait(false);
                                    }
                                    if (string.IsNullOrEmpty(response))
                                        response = "!Error " + raldaDex.g[2098];
                                    if (response.StartsWith('!'))
                                        partialResult = raldaDex.ErrorFrame(response);
                                    else {
                                        var parser = new JsonTableDecoder();
                                        var parsed = Json.JsonDecode(response);
                                        // Objects are decoded with no path and with skippedKeys; a
                                        // swallowed decoding error leaves the empty frame.
                                        if (parsed.GetType() == typeof(Hashtable)) {
                                            try {
                                                var values = parser.JsonDecode(response, null, null, skippedKeys);
                                                partialResult = new DataFrame(values, true);
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                            catch (OperationCanceledException) {
                                partialResult = raldaDex.ErrorFrame(raldaDex.g[48]);
                            }
                            catch {
                                partialResult = raldaDex.ErrorFrame("!Error ");
                            }
                            // The first column repeats the item once per row under g[902],
                            // matching Ae9jVwk's layout.
                            var itemColumn = new List<string>();
                            for (int i = 0; i < partialResult.RowCount; i++) {
                                itemColumn.Add(item);
                            }
                            partialResult.InsertColumn(0, itemColumn, raldaDex.g[902]);
                            requestStates.TryAdd(index, partialResult);
                        }
                        throttle.Release();
                        return;
                    });
                    if (cts.IsCancellationRequested) {
                        break;
                    }
                    else {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (started + 1).ToString() + raldaDex.g[2259] + total.ToString());
                        started += 1;
                        Aex7j6bg();
                    }
                }
                // Counts up to total rather than started. Without cancellation every item was
                // started, so the two match; once cancelled, the outer check skips each remaining
                // slot.
                for (int i = 0; i < total; i++) {
                    if (!cts.IsCancellationRequested) {
                        while (true) {
                            if (requestStates.ContainsKey(i) || cts.IsCancellationRequested) break;
                            Aex7j6bg();
                            await Task.Delay(85, cts.Token).ConfigureAwait(false);
                        }
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + total.ToString());
                        if (!cts.IsCancellationRequested && requestStates.ContainsKey(i)) {
                            result.Aeqgv7z(requestStates[i]);
                            requestStates[i] = null;
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Same outcome as in Ae9jVwk: the g[48] frame on cancellation, otherwise '!Error '
                // with the exception message.
                if (cts.IsCancellationRequested) return raldaDex.ErrorFrame(raldaDex.g[48]);
                else return raldaDex.ErrorFrame("!Error " + raldaDex.MessageSeparator + ex?.Message);
            }
            return result;
        }

        /// <summary>
        /// Finds the newest date for which the site reports data, by requesting a date-dimension
        /// report over the ten days up to today, with dataState all when allData is set. The result
        /// falls back to yesterday on cancellation, on an empty token or answer, on an answer
        /// starting with '!', on an unexpected table and on any exception.
        /// </summary>
        private async Task<DateTime> Aeq2qB2b(string token, string siteUrl, bool allData, CancellationTokenSource cts) {
            DateTime latestDate = DateTime.Today.AddDays(-1);
            if (cts.IsCancellationRequested) return latestDate;
            if (string.IsNullOrEmpty(token)) return latestDate;
            try {
                StringBuilder body = new StringBuilder();
                StringBuilder url = new StringBuilder();
                string method = "POST";
                url.Append(ApiBaseUrl).Append(raldaDex.g[4244]);
                // The site is escaped as one path segment, so "x:y/z" becomes "x%3Ay%2Fz".
                url.Append(Uri.EscapeDataString(siteUrl));
                url.Append(raldaDex.g[4325]);
                url.Append(raldaDex.g[4240]);
                body.Append("{\"startDate\":\"");
                // The window runs from ten days before today to today, both written as yyyy-MM-dd
                // from the local date.
                body.Append(DateTime.Today.AddDays(-10).ToString("yyyy-MM-dd"));
                body.Append("\",\"endDate\":\"");
                body.Append(DateTime.Today.ToString("yyyy-MM-dd"));
                body.Append("\",\"dimensions\":[\"date\"]");
                if (allData)
                    body.Append(",\"dataState\":\"all\"");
                body.Append(raldaDex.g[220]);
                var parser = new JsonTableDecoder();
                // Waits for the 50 ms spacing shared with every other caller of WaitForRateLimit.
                await WaitForRateLimit();
                string response = await raldaDex.SendRequestAsync(method, url.ToString(), token, null, "application/json", body.ToString(), false, 100, raldaDex.g[4782], cts).ConfigureAwait(false);
                if (string.IsNullOrEmpty(response) || response.StartsWith('!'))
                    return latestDate;
                var parsed = Json.JsonDecode(response);
                if (parsed.GetType() == typeof(Hashtable)) {
                    try {
                        object[,] values = parser.JsonDecode(response, raldaDex.g[924], string.Empty);
                        // Row 0 holds headers, so more than one row means at least one data row,
                        // and the first header must equal g[4345]. The first cell of the last row
                        // is then parsed with the exact yyyy-MM-dd format; any other form throws
                        // and yesterday is kept.
                        if (values.GetLength(0) > 1 && values[0, 0].ToString() == raldaDex.g[4345]) {
                            string lastDate = values[values.GetLength(0) - 1, 0].ToString();
                            latestDate = DateTime.ParseExact(lastDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                            return latestDate;
                        }
                    }
                    catch { }
                }
            }
            catch { }
            return latestDate;
        }

        /// <summary>
        /// Lists the values of the country dimension for the site between startDate and endDate.
        /// The request goes to FetchAllPagesAsync under key -1, and the method returns AekqZX[0] of
        /// the one frame it leaves. There is no try block, so exceptions from the fetch reach the
        /// caller.
        /// </summary>
        private async Task<List<string>> AeQwxJ(string token, string siteUrl, string startDate, string endDate, List<string> filters, bool freshData, List<string> extraColumns, int rowLimit, CancellationTokenSource cts) {
            var countries = new List<string>();
            if (cts.IsCancellationRequested) return countries;
            string method = "POST";
            StringBuilder url = new StringBuilder();
            url.Append(ApiBaseUrl).Append(raldaDex.g[4244]);
            url.Append(Uri.EscapeDataString(siteUrl));
            url.Append(raldaDex.g[4325]);
            url.Append(raldaDex.g[4240]);
            StringBuilder body = new StringBuilder();
            body.Append("{\"startDate\":\"");
            body.Append(startDate);
            body.Append("\",\"endDate\":\"");
            body.Append(endDate);
            body.Append("\",\"dimensions\":[\"country\"]");
            // rowLimit goes into the body and is also passed on to FetchAllPagesAsync.
            body.Append(",\"rowLimit\":" + rowLimit.ToString());
            body.Append(raldaDex.g[220]);
            List<string> dimensions = new List<string>();
            // dimensions carries g[2273] to FetchAllPagesAsync alongside the body.
            dimensions.Add(raldaDex.g[2273]);
            DataFrame target = new DataFrame();
            // Cleared so that the count check below sees only what this fetch stored.
            requestStates.Clear();
            // The negative key marks the single combined result in requestStates, kept apart from the
            // zero-based slots used by the concurrent lookups.
            await FetchAllPagesAsync(token, method, url, body, -1, target, dimensions, filters, freshData, extraColumns, rowLimit, cts).ConfigureAwait(false);
            // Any count other than exactly one, including none, returns the empty list.
            if (requestStates.Count != 1) { return countries; }
            else return requestStates[-1].AekqZX[0];
        }

        /// <summary>
        /// Follows AeQwxJ's flow for the searchAppearance dimension under key -2 with column name
        /// g[4306]. Its body carries no rowLimit, though rowLimit is still passed to
        /// FetchAllPagesAsync.
        /// </summary>
        private async Task<List<string>> Aeq5zq3x(string token, string siteUrl, string startDate, string endDate, List<string> filters, bool freshData, List<string> extraColumns, int rowLimit, CancellationTokenSource cts) {
            var values = new List<string>();
            if (cts.IsCancellationRequested) return values;
            string method = "POST";
            StringBuilder url = new StringBuilder();
            url.Append(ApiBaseUrl).Append(raldaDex.g[4244]);
            url.Append(Uri.EscapeDataString(siteUrl));
            url.Append(raldaDex.g[4325]);
            url.Append(raldaDex.g[4240]);
            StringBuilder body = new StringBuilder();
            body.Append("{\"startDate\":\"");
            body.Append(startDate);
            body.Append("\",\"endDate\":\"");
            body.Append(endDate);
            body.Append("\",\"dimensions\":[\"searchAppearance\"]");
            body.Append(raldaDex.g[220]);
            List<string> dimensions = new List<string>();
            dimensions.Add(raldaDex.g[4306]);
            DataFrame target = new DataFrame();
            requestStates.Clear();
            await FetchAllPagesAsync(token, method, url, body, -2, target, dimensions, filters, freshData, extraColumns, rowLimit, cts).ConfigureAwait(false);
            if (requestStates.Count != 1) { return values; }
            else return requestStates[-2].AekqZX[0];
        }

        /// <summary>
        /// Follows the same flow for the page dimension with column name g[2242] and rowLimit in
        /// the body. It stores under key -2, the key Aeq5zq3x also uses; each call clears
        /// requestStates before fetching.
        /// </summary>
        private async Task<List<string>> Ae1jvwx(string token, string siteUrl, string startDate, string endDate, List<string> filters, bool freshData, List<string> extraColumns, int rowLimit, CancellationTokenSource cts) {
            var values = new List<string>();
            if (cts.IsCancellationRequested) return values;
            string method = "POST";
            StringBuilder url = new StringBuilder();
            url.Append(ApiBaseUrl).Append(raldaDex.g[4244]);
            url.Append(Uri.EscapeDataString(siteUrl));
            url.Append(raldaDex.g[4325]);
            url.Append(raldaDex.g[4240]);
            StringBuilder body = new StringBuilder();
            body.Append("{\"startDate\":\"");
            body.Append(startDate);
            body.Append("\",\"endDate\":\"");
            body.Append(endDate);
            body.Append("\",\"dimensions\":[\"page\"]");
            body.Append(",\"rowLimit\":" + rowLimit.ToString());
            body.Append(raldaDex.g[220]);
            List<string> dimensions = new List<string>();
            dimensions.Add(raldaDex.g[2242]);
            DataFrame target = new DataFrame();
            requestStates.Clear();
            await FetchAllPagesAsync(token, method, url, body, -2, target, dimensions, filters, freshData, extraColumns, rowLimit, cts).ConfigureAwait(false);
            if (requestStates.Count != 1) { return values; }
            else return requestStates[-2].AekqZX[0];
        }

        /// <summary>
        /// Follows the same flow for the query dimension with column name g[1396], rowLimit in the
        /// body and key -3.
        /// </summary>
        private async Task<List<string>> Ae5jq6g1q(string token, string siteUrl, string startDate, string endDate, List<string> filters, bool freshData, List<string> extraColumns, int rowLimit, CancellationTokenSource cts) {
            var values = new List<string>();
            if (cts.IsCancellationRequested) return values;
            string method = "POST";
            StringBuilder url = new StringBuilder();
            url.Append(ApiBaseUrl).Append(raldaDex.g[4244]);
            url.Append(Uri.EscapeDataString(siteUrl));
            url.Append(raldaDex.g[4325]);
            url.Append(raldaDex.g[4240]);
            StringBuilder body = new StringBuilder();
            body.Append("{\"startDate\":\"");
            body.Append(startDate);
            body.Append("\",\"endDate\":\"");
            body.Append(endDate);
            body.Append("\",\"dimensions\":[\"query\"]");
            body.Append(",\"rowLimit\":" + rowLimit.ToString());
            body.Append(raldaDex.g[220]);
            List<string> dimensions = new List<string>();
            dimensions.Add(raldaDex.g[1396]);
            DataFrame target = new DataFrame();
            requestStates.Clear();
            await FetchAllPagesAsync(token, method, url, body, -3, target, dimensions, filters, freshData, extraColumns, rowLimit, cts).ConfigureAwait(false);
            if (requestStates.Count != 1) { return values; }
            else return requestStates[-3].AekqZX[0];
        }

        /// <summary>
        /// Spaces passes at least 50 ms apart (500000 ticks of 100 ns) using the UTC tick stamp in
        /// Ae4jbG3w. If the last stamp is 30 ms old, 20 ms remain, so it waits 20 ms, recomputes,
        /// then stores the current time. With the initial stamp 0 the remainder is far below zero
        /// and there is no wait.
        /// </summary>
        private static async Task WaitForRateLimit() {
            var interval = TimeSpan.FromTicks(500000);
            var remaining = Interlocked.Read(ref Ae4jbG3w) + interval.Ticks - DateTime.UtcNow.Ticks;
            while (remaining > 0) {
                // The stamp is read again after each delay because another caller may have moved
                // it forward in the meantime.
                await Task.Delay(new TimeSpan(remaining)).ConfigureAwait(false);
                remaining = Interlocked.Read(ref Ae4jbG3w) + interval.Ticks - DateTime.UtcNow.Ticks;
            }
            // DateTimeOffset.UtcNow.Ticks and DateTime.UtcNow.Ticks count on the same UTC scale,
            // so the stored stamp matches the comparison above.
            Interlocked.Exchange(ref Ae4jbG3w, DateTimeOffset.UtcNow.Ticks);
        }

        /// <summary>
        /// The same scheme with a 100 ms interval and its own stamp Aebjg; Ae9jVwk waits on it
        /// before each send.
        /// </summary>
        private static async Task Aeq0vZG() {
            var interval = TimeSpan.FromTicks(1000000);
            var remaining = Interlocked.Read(ref Aebjg) + interval.Ticks - DateTime.UtcNow.Ticks;
            while (remaining > 0) {
                await Task.Delay(new TimeSpan(remaining)).ConfigureAwait(false);
                remaining = Interlocked.Read(ref Aebjg) + interval.Ticks - DateTime.UtcNow.Ticks;
            }
            Interlocked.Exchange(ref Aebjg, DateTimeOffset.UtcNow.Ticks);
        }

        /// <summary>
        /// The same scheme with a 400 ms interval (4000000 ticks) and its own stamp Ae3qGq4w.
        /// </summary>
        private static async Task Ae5x8xV9g() {
            var interval = TimeSpan.FromTicks(4000000);
            var remaining = Interlocked.Read(ref Ae3qGq4w) + interval.Ticks - DateTime.UtcNow.Ticks;
            while (remaining > 0) {
                await Task.Delay(new TimeSpan(remaining)).ConfigureAwait(false);
                remaining = Interlocked.Read(ref Ae3qGq4w) + interval.Ticks - DateTime.UtcNow.Ticks;
            }
            Interlocked.Exchange(ref Ae3qGq4w, DateTimeOffset.UtcNow.Ticks);
        }
        /// <summary>
        /// The same scheme with 100 ms and its own stamp AeXjv, so AeQwjG is paced apart from
        /// Ae9jVwk even at the same interval.
        /// </summary>
        private static async Task AeG6jj() {
            var interval = TimeSpan.FromTicks(1000000);
            var remaining = Interlocked.Read(ref AeXjv) + interval.Ticks - DateTime.UtcNow.Ticks;
            while (remaining > 0) {
                await Task.Delay(new TimeSpan(remaining)).ConfigureAwait(false);
                remaining = Interlocked.Read(ref AeXjv) + interval.Ticks - DateTime.UtcNow.Ticks;
            }
            Interlocked.Exchange(ref AeXjv, DateTimeOffset.UtcNow.Ticks);
        }
        /// <summary>
        /// Last-pass stamps in UTC ticks, one per limiter and static across all instances; 0 means
        /// no pass yet, so each limiter's first call never waits.
        /// </summary>
        private static long Ae4jbG3w = 0;
        private static long Aebjg = 0;
        private static long Ae3qGq4w = 0;
        private static long AeXjv = 0;

        public static Dictionary<string, string> CountryNames { get; set; } = new Dictionary<string, string>();
        public static Dictionary<string, string> SearchAppearanceNames { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Fixed pairs of g entries, each Item built from two strings, created once by the static
        /// initializer.
        /// </summary>
        internal static List<Item> Aek0y4gG { get; set; } = new List<Item> {
            new Item(raldaDex.g[4276], raldaDex.g[4356]),
            new Item(raldaDex.g[4277], raldaDex.g[4357]),
            new Item(raldaDex.g[4278], raldaDex.g[4358]),
            new Item(raldaDex.g[4279], raldaDex.g[4359]),
            new Item(raldaDex.g[4280], raldaDex.g[4360]),
            new Item(raldaDex.g[4281], raldaDex.g[4361])
        };

        /// <summary>
        /// A second fixed list of three pairs, built the same way.
        /// </summary>
        internal static List<Item> Ae5x5w2b1b { get; set; } = new List<Item> {
            new Item(raldaDex.g[4310], raldaDex.g[4362]),
            new Item(raldaDex.g[4311], raldaDex.g[4363]),
            new Item(raldaDex.g[4312], raldaDex.g[1795])
        };

        public static WorkbookPane Pane { get; set; } = null;

        internal static List<string> StepLines { get; set; } = new List<string>();

        public static string ServiceName { get; } = "Google Search";

        /// <summary>
        /// Prefix for the report URLs in Aeq2qB2b and the four list methods, followed by g[4244],
        /// the escaped site and two more fragments. It is a writable static field, so a change
        /// affects every later request.
        /// </summary>
        internal static string ApiBaseUrl = "https://www.googleapis.com/webmasters/v3/";
    }

}
