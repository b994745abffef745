/*
 * A Blazor page component at /googleanalytics/ga4reports that handles Cancel, Help and OK buttons
 * and builds a GA4 report request. OnButtonClick uses IsBusy to turn away overlapping clicks. On
 * OK, once BuildScriptLinesAsync succeeds, it hands StepLines to the host window. AeBG7q gathers
 * site ids, deduplicated metric names and two filter lists, and turns each filter list into a JSON
 * fragment: dimensionFilter with string matches, metricFilter with numeric ones. It passes all of
 * this to Connector.Current.Aejq1kb and keeps the report in Ae3q7g5z6k. Each of the three methods
 * awaits raldaDex.Ae6k6q7zK while raldaDex.Ae8xbQZ is false.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.belveVia
{
    [Route("/googleanalytics/ga4reports")]
    public partial class GA4Reports : ComponentBase
    {
        /// <summary>
        /// Tag is compared with Equals, so it must be non-null. "Cancel" is tested before the
        /// IsBusy guard, so it takes effect even while another click is still being processed.
        /// </summary>
        public async Task OnButtonClick(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                // In this mode, cancelling records the value in the map, overwriting any earlier
                // entry, and signals ActionCancellation. It does not await anything.
                if (AeQKqY)
                {
                    if (LoginResult.ContainsKey(raldaDex.g[47]))
                    {
                        LoginResult[raldaDex.g[47]] = raldaDex.g[48];
                    }
                    else
                    {
                        LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                    }
                    if (ActionCancellation != null && !ActionCancellation.IsCancellationRequested) ActionCancellation.Cancel();
                    return;
                }
                else
                {
                    // Otherwise the shared token is cancelled first, so work tied to it stops
                    // before FinishPage runs.
                    if (HostWindow.AebQxk != null && !HostWindow.AebQxk.IsCancellationRequested) HostWindow.AebQxk.Cancel();

                    await HostWindow.FinishPage();
                    return;
                }
            }


            // A Help or OK click that arrives while one is running is dropped, not queued.
            if (IsBusy) return;

            StatusText = description;
            IsBusy = true;
            // The busy flag and status text are sent for rendering before any work starts, and the
            // 50 ms delay follows that render request.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                // The scope is disposed whenever the try block is left, including by the early
                // returns below, and before finally runs.
                using var scope = new CancelScope(HostWindow.AebQxk);

                if (tag.Equals("Help"))
                {
                    var helpFunc = raldaDex.g[6105];

                    // The help function id from raldaDex.g[6105] and the value of raldaDex.Aevjqx
                    // are appended to a fixed help address, which is then opened.
                    raldaDex.OpenUrl("https://help.priritia.com/function/" + helpFunc + raldaDex.Aevjqx);
                    return;
                }

                if (tag.Equals("OK"))
                {
                    // FinishPage runs only when BuildScriptLinesAsync reports success, and ResultLines is assigned just
                    // before it.
                    if (await BuildScriptLinesAsync())
                    {
                        HostWindow.ResultLines = StepLines;

                        await HostWindow.FinishPage();
                    }
                    // A false result from BuildScriptLinesAsync leaves the page open and
                    // ResultLines unchanged.
                    return;
                }

            }
            catch (Exception err)
            {
                // The message is stored only when StatusText is non-null, which depends on
                // description having been non-null.
                if (StatusText is not null)
                {
                    StatusText = "!Exception " + err?.Message;
                }
            }
            finally
            {
                // Finally runs after Help, OK, any other tag and caught exceptions alike. IsBusy
                // is cleared only after the readiness wait completes.
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }


        /// <summary>
        /// Returns at once if the token is already cancelled. Otherwise the same source is passed
        /// to both connector calls.
        /// </summary>
        async Task AeBG7q(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return;

            // Cleared first, so a run whose report request fails leaves null rather than an
            // earlier report.
            Ae3q7g5z6k = null;

            var err = await Connector.Current.AejzqW(AccountName, Ae5x6qvW, cts);
            // An error beginning with '!' is shown in StatusText, but the method carries on and
            // still requests the report.
            if (err != null && err.StartsWith('!'))
            {
                StatusText = err;
            }

            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

            List<string> siteId = new();
            // Aev6gv is included unless it equals raldaDex.g[5987]. The ids returned by Aejjj
            // follow it in their returned order.
            if (Aev6gv != raldaDex.g[5987])
            {
                siteId.Add(Aev6gv);
            }
            foreach (var row in await Aejjj())
            {
                siteId.Add(row.Id);
            }

            List<string> metrics = new();
            // Metric ids may be expressions. Splitting on these operators and skipping repeats
            // yields unique base names, so "sessions/users" followed by "users" gives [sessions,
            // users].
            char[] delimiterChars = { '/', '-', '*', '+' };
            foreach (var row in await AeK5xV())
            {
                foreach (var metric in row.Id?.Split(delimiterChars))
                {
                    if (!metrics.Contains(metric))
                    {
                        metrics.Add(metric);
                    }
                }
            }

            string? dimensionFilter = null;
            var filters = await Ae2x0vW();

            if (filters.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                try
                {
                    var orAnd = new List<string>();
                    var orOnly = new List<string>();

                    string? dimension = null;
                    bool lastOrAnd = false;
                    bool Or = false;

                    // Each filter is an optional OR, OR2 or AND prefix, then a name, a type and a
                    // value separated by the separator in raldaDex.g[287]. AND is stripped but
                    // behaves the same as no prefix. The value is everything after the second
                    // separator, so it may itself contain the separator.
                    foreach (var filter0 in filters)
                    {
                        var filter = filter0.Replace("» ", raldaDex.g[325]).Replace(" †", raldaDex.g[325]);

                        Or = false;

                        if (filter.StartsWith(OR))
                        {
                            Or = true;
                            filter = filter[OR.Length..];
                        }
                        else if (filter.StartsWith(OR2))
                        {
                            Or = true;
                            filter = filter[OR2.Length..];
                        }
                        else if (filter.StartsWith(AND))
                        {
                            filter = filter[AND.Length..];
                        }


                        // If the separator is missing, IndexOf returns -1 and the range throws.
                        // The empty catch below then leaves dimensionFilter as an empty string
                        // rather than null.
                        string name = filter[..filter.IndexOf(raldaDex.g[287])];
                        string temp = filter[(filter.IndexOf(raldaDex.g[287]) + 1)..];
                        string type = temp[..temp.IndexOf(raldaDex.g[287])];

                        bool caseSens = false;
                        // A type ending in Ae1bQ9bW marks a case-sensitive match, and one starting
                        // with NOT is wrapped in a notExpression. Replace removes every occurrence
                        // of these markers, not just the end or start.
                        if (type.EndsWith(this.Ae1bQ9bW))
                        {
                            caseSens = true;
                            type = type.Replace(this.Ae1bQ9bW, string.Empty);
                        }

                        bool exclude = false;
                        if (type.StartsWith(this.NOT))
                        {
                            exclude = true;
                            type = type.Replace(this.NOT, string.Empty);
                        }

                        string value = temp[(temp.IndexOf(raldaDex.g[287]) + 1)..];

                        StringBuilder fi = new StringBuilder();
                        fi.Append("{\"filter\":{\"fieldName\":\"");

                        fi.Append(name);
                        fi.Append("\",\"stringFilter\":{\"matchType\":\"");

                        fi.Append(type);
                        fi.Append("\",\"value\":\"");

                        // Only backslashes and double quotes in the value are escaped. Name and
                        // type are inserted as they are.
                        fi.Append(value.Replace("\\", "\\\\").Replace("\"", "\\\""));
                        fi.Append("\",\"caseSensitive\":");

                        fi.Append(caseSens.ToString().ToLower());
                        fi.Append(raldaDex.g[1312]);

                        if (exclude)
                        {
                            fi.Append(raldaDex.g[220]);

                            fi.Insert(0, "{\"notExpression\":");
                        }

                        // A filter without OR is joined to the current group, which sets
                        // lastOrAnd. An OR filter closes the current group, putting it in orAnd if
                        // it held several expressions or in orOnly if it held one, and then opens
                        // a new group.
                        if (string.IsNullOrEmpty(dimension))
                        {
                            dimension = fi.ToString();
                        }
                        else if (Or)
                        {
                            if (lastOrAnd)
                            {
                                orAnd.Add(dimension);
                            }
                            else
                            {
                                orOnly.Add(dimension);
                            }

                            dimension = fi.ToString();
                            lastOrAnd = false;
                        }
                        else
                        {
                            lastOrAnd = true;
                            dimension += raldaDex.g[219] + fi.ToString();
                        }
                    }

                    // The last open group is flushed the same way. Tracing A, B, then OR C: A
                    // opens the group and B joins it with lastOrAnd true. C moves the A and B
                    // group into orAnd and opens its own group, and the flush puts C into orOnly.
                    if (!string.IsNullOrEmpty(dimension))
                    {
                        if (lastOrAnd)
                        {
                            orAnd.Add(dimension);
                        }
                        else
                        {
                            orOnly.Add(dimension);
                        }
                    }


                    // With two or more groups the result is an orGroup in which every andGroup
                    // comes before every single expression, whatever the input order. The A, B, OR
                    // C example yields orGroup[andGroup[A,B], C].
                    if (orAnd.Count + orOnly.Count > 1)
                    {
                        sb.Append("\"dimensionFilter\":");

                        sb.Append("{\"orGroup\":{\"expressions\":[");

                        bool comma = false;

                        foreach (var filter in orAnd)
                        {
                            if (comma) sb.Append(raldaDex.g[219]);

                            comma = true;

                            sb.Append("{\"andGroup\":{\"expressions\":[");
                            sb.Append(filter);
                            sb.Append(raldaDex.g[3807]);
                        }

                        foreach (var filter in orOnly)
                        {
                            if (comma) sb.Append(raldaDex.g[219]);

                            comma = true;

                            sb.Append(filter);
                        }

                        sb.Append(raldaDex.g[3807]);
                    }
                    else if (orAnd.Count == 1)
                    {
                        sb.Append("\"dimensionFilter\":");

                        sb.Append("{\"andGroup\":{\"expressions\":[");
                        sb.Append(orAnd[0]);
                        sb.Append(raldaDex.g[3807]);
                    }
                    else if (orOnly.Count == 1)
                    {
                        sb.Append("\"dimensionFilter\":");
                        sb.Append(orOnly[0]);
                    }
                }
                catch
                {

                }

                // On success this holds the key and its value, ready to drop into the request.
                // After a caught exception it is empty.
                dimensionFilter = sb.ToString();
            }


            string? metricFilter = null;
            // Metric filters follow the same prefix, grouping and wrapping rules as dimension
            // filters. They differ in using numericFilter and in having no case-sensitivity
            // marker.
            var filters2 = await Ae2xV8g();

            if (filters2.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                try
                {
                    var orAnd = new List<string>();
                    var orOnly = new List<string>();

                    string? dimension = null;
                    bool lastOrAnd = false;
                    bool Or = false;

                    foreach (var filter0 in filters2)
                    {
                        var filter = filter0.Replace("» ", raldaDex.g[325]).Replace(" †", raldaDex.g[325]);

                        Or = false;

                        if (filter.StartsWith(OR))
                        {
                            Or = true;
                            filter = filter[OR.Length..];
                        }
                        else if (filter.StartsWith(OR2))
                        {
                            Or = true;
                            filter = filter[OR2.Length..];
                        }
                        else if (filter.StartsWith(AND))
                        {
                            filter = filter[AND.Length..];
                        }


                        string name = filter[..filter.IndexOf(raldaDex.g[287])];
                        string temp = filter[(filter.IndexOf(raldaDex.g[287]) + 1)..];
                        string type = temp[..temp.IndexOf(raldaDex.g[287])];

                        bool exclude = false;
                        if (type.StartsWith(this.NOT))
                        {
                            exclude = true;
                            type = type.Replace(this.NOT, string.Empty);
                        }

                        string value = temp[(temp.IndexOf(raldaDex.g[287]) + 1)..];

                        StringBuilder fi = new StringBuilder();
                        fi.Append("{\"filter\":{\"fieldName\":\"");

                        fi.Append(name);
                        fi.Append("\",\"numericFilter\":{\"operation\":\"");

                        fi.Append(type);
                        fi.Append("\",\"value\":{\"doubleValue\":");

                        // The value is written unquoted and unescaped as doubleValue, so it has to
                        // be numeric JSON text already for the fragment to be valid.
                        fi.Append(value);

                        fi.Append(raldaDex.g[220]);

                        fi.Append(raldaDex.g[1312]);

                        if (exclude)
                        {
                            fi.Append(raldaDex.g[220]);

                            fi.Insert(0, "{\"notExpression\":");
                        }

                        if (string.IsNullOrEmpty(dimension))
                        {
                            dimension = fi.ToString();
                        }
                        else if (Or)
                        {
                            if (lastOrAnd)
                            {
                                orAnd.Add(dimension);
                            }
                            else
                            {
                                orOnly.Add(dimension);
                            }

                            dimension = fi.ToString();
                            lastOrAnd = false;
                        }
                        else
                        {
                            lastOrAnd = true;
                            dimension += raldaDex.g[219] + fi.ToString();
                        }
                    }

                    if (!string.IsNullOrEmpty(dimension))
                    {
                        if (lastOrAnd)
                        {
                            orAnd.Add(dimension);
                        }
                        else
                        {
                            orOnly.Add(dimension);
                        }
                    }


                    if (orAnd.Count + orOnly.Count > 1)
                    {
                        sb.Append("\"metricFilter\":");

                        sb.Append("{\"orGroup\":{\"expressions\":[");

                        bool comma = false;

                        foreach (var filter in orAnd)
                        {
                            if (comma) sb.Append(raldaDex.g[219]);

                            comma = true;

                            sb.Append("{\"andGroup\":{\"expressions\":[");
                            sb.Append(filter);
                            sb.Append(raldaDex.g[3807]);
                        }

                        foreach (var filter in orOnly)
                        {
                            if (comma) sb.Append(raldaDex.g[219]);

                            comma = true;

                            sb.Append(filter);
                        }

                        sb.Append(raldaDex.g[3807]);
                    }
                    else if (orAnd.Count == 1)
                    {
                        sb.Append("\"metricFilter\":");

                        sb.Append("{\"andGroup\":{\"expressions\":[");
                        sb.Append(orAnd[0]);
                        sb.Append(raldaDex.g[3807]);
                    }
                    else if (orOnly.Count == 1)
                    {
                        sb.Append("\"metricFilter\":");
                        sb.Append(orOnly[0]);
                    }
                }
                catch
                {

                }

                metricFilter = sb.ToString();
            }


            // Each filter is null when its list was empty, and an empty string when parsing that
            // list threw.
            var report = await Connector.Current.Aejq1kb(AccountName, Ae5x6qvW, siteId, metrics, dimensionFilter, metricFilter, cts);
            if (!string.IsNullOrEmpty(report) && !report.StartsWith('!'))
            {
                // Only a non-empty result that does not start with '!' is kept. Any other result
                // leaves the null set at the start.
                Ae3q7g5z6k = report;

                AeBG7q();
            }
        }

        /// <summary>
        /// Returns a new list of picker items: by default a copy of AeQx3q1y, replaced by the data
        /// of AeQZw4q when AeQZw4q is set.
        /// </summary>
        public async Task<List<PickerItem>> AeLM2Y()
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

            List<PickerItem> result = AeQx3q1y.ToList();

            if (AeQZw4q is not null)
            {
                var d = AeQZw4q.GetDataList();

                // When AeQZw4q is set but GetDataList returns null, the result is an empty list,
                // not the default items.
                if (d is null)
                {
                    result = new();
                }
                else
                {
                    result = d.ToList();
                }
            }

            return result;
        }
    }
}
