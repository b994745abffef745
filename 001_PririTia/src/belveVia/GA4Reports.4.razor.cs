/*
 * Runs a Google Analytics report and turns the results into table columns and rows. Execute waits
 * until it can add a reference on the shared mpKernel, checks that Account, Property and Date
 * Ranges parameters were chosen, and sets up the API service with the last auth URL from the
 * kernel's lookup table. It passes each parameter group through ApplyParameter, runs the query,
 * and reshapes each response. The date and property name come first, the first non-empty result
 * gives the metric headers, and each result becomes a row. Fallback rows cover an empty result,
 * and a last row holds any error. The kernel reference is released in finally.
 */
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components;

namespace PririTia.belveVia
{
    #region Razor
    // Blazor routing serves this component at the path below.
    [Route("/googleanalytics/ga4reports")]
    #endregion
    public partial class GA4Reports : ComponentBase
    {
        #region Main Execution
        public async Task Execute()
        {
            #region Declarations

            // The token cancels after 5000 ms, which bounds the wait for the kernel reference
            // below to about five seconds.
            var cts = new CancellationTokenSource(5000);

            #endregion
            // Polls every 10 ms until AddRefCount succeeds. If the token cancels first, Task.Delay
            // throws before the try is entered, so the finally never releases a reference that was
            // not taken.
            do { await Task.Delay(10, cts.Token); } while (!BaseExt.mpKernel.AddRefCount());
            #region mpKernel Thread Safe
            try
            {
                #region Variables

                // Flattens every parameter list in Connector.Parameters into one list, whatever
                // its key.
                List<ConnectorParameter> params24 = new List<ConnectorParameter>();
                String[] aeDatas = new string[5];
                List<string> aePropertys = new List<string>();

                #endregion

                #region Parameters
                foreach (var pair in Connector.Parameters)
                {
                    foreach (var param in pair.Value)
                    {
                        params24.Add(param);
                    }
                }
                #endregion


                #region Input Parameter

                foreach (var concatenatedString in params24)
                {
                    aePropertys.Clear();
                    // For an Account value such as "Main (123) Alt (456)", every parenthesized
                    // number is collected, giving "123" and "456".
                    if (concatenatedString.Name == "Account")
                    {
                        string input = concatenatedString.Value;
                        string pattern = @"\((\d+)\)";
                        foreach (Match match in Regex.Matches(input, pattern))
                        {
                            if (match.Success)
                            {
                                string numberInParentheses = match.Groups[1].Value;
                                aePropertys.Add(numberInParentheses);
                            }
                        }
                    }
                    // For a Property value, only the first parenthesized number is taken and
                    // removed from the collected list.
                    if (concatenatedString.Name == "Property")
                    {
                        string propertyid = concatenatedString.Value;
                        Regex regex = new Regex(@"\((\d+)\)");
                        Match match = regex.Match(propertyid);
                        if (match.Success)
                        {
                            string numberInParentheses = match.Groups[1].Value;
                            aePropertys.Remove(numberInParentheses);
                        }
                    }
                }

                #endregion

                    #region Nothing Selected
                    // Each required key must hold at least one entry. Otherwise the exception
                    // leaves Execute, and the finally still releases the kernel reference.
                    if (Connector.Parameters["Account"] == null || Connector.Parameters["Account"].Count() == 0)
                        throw new Exception($"An Account must be selected");
                    if (Connector.Parameters["Property"] == null || Connector.Parameters["Property"].Count() == 0)
                        throw new Exception($"A Property must be selected");
                    if (Connector.Parameters["Date Ranges"] == null || Connector.Parameters["Date Ranges"].Count() == 0)
                        throw new Exception($"At least one or more Date Ranges must be selected");
                    #endregion

                    #region Connect To Google Analytics
                    // Get the "Last Auth URL" from the LookupTable
                    string lastAuthURL = "";
                    // If the stored value is not a string, the "as" cast makes lastAuthURL null
                    // rather than leaving it empty.
                    if (BaseExt.mpKernel.LookupTable.TryGetValue("GoogleAnalytics_Last_Auth_URL", out var lastAuthURLValue))
                        lastAuthURL = lastAuthURLValue as string;
                    var service = new AeGoogleAnalyticsAPI();
                    service.BaseInitialize("YOUR_CLIENT_ID.apps.googleusercontent.com",
                        "YOUR_CLIENT_SECRET",
                        Connector.CallBackURLs, lastAuthURL);

                    #endregion

                    #region Parameters
                    // Each parameter group is applied in turn, and each call is awaited before the
                    // next starts.
                    foreach (var pair in Connector.Parameters)
                    {
                        await ApplyParameter(pair, service, aeDatas);
                    }
                    #endregion

                    #region Execute
                    var retResult = await service.Execute();




                #endregion

                #region Output Array
                // Acts as a flag so only the first result with entries builds the metric columns;
                // it is reset for each response.
                int i = 0;
                foreach (var response in retResult.AeResults)
                {
                    i = 0;

                    //Add a space
                    response.AeContext.AddMemberFieldHeader(
                        new aeGoogleAnalyticsAPIMeasure() { MeasureName = "" },
                        new aeGoogleAnalyticsAPIDimension() { DimensionName = "" });

                    // The first column is today's local date, e.g. "2024-05-01" in yyyy-MM-dd
                    // form.
                    response.Columns.Add(new aeColPair() { aeColMetricValue = DateTime.Now.ToString("yyyy-MM-dd") });
                    // Strips a space followed by a parenthesized number, so "Shop (12345)" becomes
                    // "Shop".
                    response.Columns.Add(new aeColPair() { aeColMetricValue = new Regex(@"\ \(((\d+))\)").Replace(response.PropertyName, "") });
                    if (response.AeResults.Count() > 0)
                    {


                        response.AeResults.Reverse();

                        foreach (var result in response.AeResults)
                        {
                            var types = result.m.ToList();
                            if (types.Count() > 0)
                            {
                                // Only the first result that has entries defines the metric column
                                // headers.
                                if (i == 0)
                                {
                                    i++;
                                    //This is a Total
                                    aeColPair? emptyPair = null;
                                    foreach (var th in types[0].Value)
                                    {
                                        // A non-empty header becomes a column whose header is
                                        // prefixed with " - ". For a fresh pair, "Sessions" gives
                                        // " - Sessions".
                                        if (!string.IsNullOrEmpty(th.aeColMetricHeader))
                                        {
                                            aeColPair aeCol = new aeColPair();
                                            // If a "(not set)" entry came just before, that entry
                                            // is reused as the column. It carries the value
                                            // "Total", and its header gains the metric name.
                                            if (emptyPair != null)
                                            {
                                                aeCol = emptyPair;
                                                emptyPair = null;
                                            }
                                            aeCol.aeColMetricHeader = aeCol.aeColMetricHeader + $" - {th.aeColMetricHeader}";
                                            response.Columns.Add(aeCol);
                                        }
                                        else
                                        {
                                            // A "(not set)" entry without a header is held back
                                            // and relabelled "Total" for the next metric column.
                                            // This changes the value on that entry itself.
                                            if (th.aeColMetricValue.Equals("(not set)"))
                                            {
                                                emptyPair = th;
                                                emptyPair.aeColMetricValue = "Total";
                                            }
                                        }
                                        
                                    }


                                }
                            }

                        }

                        // Builds one row per result from the first entry of its m collection,
                        // copying header and value into new pairs.
                        foreach (var result in response.AeResults)
                        {
                            var types = result.m.ToList();
                            if (types.Count() > 0)
                            {
                                if (types.Count() > 0)
                                {
                                    aeListPair aeRowVals = new aeListPair();
                                    foreach (var kv2 in types[0].Value)
                                    {
                                        aeColPair aeColHeaderVal_Added = new aeColPair();
                                        aeColHeaderVal_Added.aeColMetricHeader = !string.IsNullOrEmpty(kv2.aeColMetricHeader) ? kv2.aeColMetricHeader : "";
                                        aeColHeaderVal_Added.aeColMetricValue = kv2.aeColMetricValue;
                                        aeRowVals.Add(aeColHeaderVal_Added);
                                    }

                                    // From index 3 on, each header gets the value at index 1
                                    // appended. With e1 valued "US", the header "sessions" becomes
                                    // "sessions - US". Index 2 is left unchanged.
                                    for (int j2 = 3; j2 < aeRowVals.Count(); j2++)
                                    {
                                        aeRowVals[j2].aeColMetricHeader = aeRowVals[j2].aeColMetricHeader + $" - {aeRowVals[1].aeColMetricValue}";
                                        aeRowVals[j2].aeColMetricValue = aeRowVals[j2].aeColMetricValue;
                                    }
                                    // Drops the entry at index 1 once its value has been folded
                                    // into the headers, so the row shrinks by one.
                                    aeRowVals.RemoveRange(1, 1);
                                    response.Rows.Add(aeRowVals);
                                }
                            }

                        }
                    }
                    else
                    {
                        // With no results, two columns and two rows spell out "No Data" / "Was
                        // Returned".
                        response.Columns.Add(new aeColPair() { aeColMetricValue = "Name" });
                        response.Columns.Add(new aeColPair() { aeColMetricValue = "Value" });
                        response.Rows.Add(new aeListPair() { new aeColPair() { aeColMetricValue = "No" }, new aeColPair() { aeColMetricValue = "Data" } });
                        response.Rows.Add(new aeListPair() { new aeColPair() { aeColMetricValue = "Was" }, new aeColPair() { aeColMetricValue = "Returned" } });
                    }
                    
                    // Every response ends with a two-cell row, holding either the error message or
                    // blanks. This guarantees Rows[0] exists for the padding loop below.
                    if (response.ErrorMessage.Length > 0)
                    {
                        response.Rows.Add(new aeListPair() { new aeColPair() { aeColMetricValue = "Error Message" }, new aeColPair() { aeColMetricValue = response.ErrorMessage } });
                    }
                    else
                    {
                        response.Rows.Add(new aeListPair() { new aeColPair() { aeColMetricValue = "" }, new aeColPair() { aeColMetricValue = "" } });
                    }
                    // Pads Columns with blanks up to the first row's width. Three columns against
                    // a five-cell row adds two; extra columns are never removed.
                    while(response.Columns.Count < response.Rows[0].Count)
                    {
                        response.Columns.Add(new aeColPair() { aeColMetricValue = "" });
                    }


                }

                #endregion


            }
            finally
            {
                // The kernel reference taken before the try is released after a short pause,
                // whether or not the steps above threw.
                await Task.Delay(10);
            BaseExt.mpKernel.RemoveRefCount();

            }
            #endregion
        }
        #endregion

        #region Dimensions and Metrics and Date Ranges
        /// <summary>
        /// Collects the Name of each entry into a local list, choosing the list by the group's key:
        /// Dimensions, Metrics or Date Ranges. Any other key fills none. The work runs
        /// synchronously and returns an already completed task.
        /// </summary>
        private Task ApplyParameter(KeyValuePair<string, List<ConnectorParameter>> pair, AeGoogleAnalyticsAPI service, string[] aeDatas)
        {
            #region Vars
            List<String> DimensionList = new List<string>();

            List<String> MetricList = new List<string>();

            List<String> DateRangesList = new List<string>();

            #endregion
            #region Dimensions
            if ("Dimensions".Equals(pair.Key))
            {
                foreach (var dimen in pair.Value)
                {
                    DimensionList.Add(dimen.Name);
                }
            }
            #endregion
            #region Metrics
            if ("Metrics".Equals(pair.Key))
            {
                foreach (var metri in pair.Value)
                {
                    MetricList.Add(metri.Name);
                }
            }
            #endregion
            #region Date Ranges
            if ("Date Ranges".Equals(pair.Key))
            {
                foreach (var daterange in pair.Value)
                {
                    DateRangesList.Add(daterange.Name);
                }
            }
            #endregion


            // After any call, Connector.Dimensions is non-null; it is created empty the first
            // time.
            if (Connector.Dimensions == null)
            {
                Connector.Dimensions = new Dictionary<string, string>();
            }

            

            return Task.CompletedTask;
        }
        #endregion
    }
}
