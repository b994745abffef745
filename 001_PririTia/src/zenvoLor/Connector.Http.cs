/*
 * Fetches paged JSON results by POSTing to a URL, builds a DataFrame from each page's row array
 * and appends it to the running result. For each row, Aej3bJW fills dictionaries keyed by column
 * index: text columns, numeric columns and column names. The AexKV6g field is also passed by
 * reference. After each page, the "next" link under "paging" is cut out of the raw response text.
 * If it contains the g[260] separator, it is split into a new URL and post body. Paging stops when
 * no such link remains, cancellation is requested, or an error response arrives.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia.zenvoLor
{
    partial class Connector
   {

	    /// <summary>
	    /// Passed by reference into Aej3bJW for every row, so its value carries across rows, pages
	    /// and calls.
	    /// </summary>
	    private bool AexKV6g;

        private async Task<DataFrame> AeX2xyx(string auth, string url, string postData, bool option, CancellationTokenSource cts)
        {
            DataFrame result = new DataFrame();

            try
            {
                int nxt = 0;
                // url and postData are cleared after each page and set again only when a
                // splittable next link is found.
                while (url != null && url.Length > 0)
                {
                    if (cts.IsCancellationRequested)
                        break;
                    DataFrame page = new DataFrame();

                    string response = await aeCore.SendRequestAsync("POST", url, auth, null, "application/json", postData, false, 100, aeCore.g[3470] + nxt.ToString(), cts).ConfigureAwait(false);
                    // An empty response ends paging but keeps the pages already gathered.
                    if (string.IsNullOrEmpty(response))
                        return result;
                    // A response starting with '!' is treated as an error; pages already gathered
                    // are dropped and an error frame is returned instead.
                    if (response.StartsWith('!'))
                    {
                        if (response.Contains(aeCore.g[2917]))
                            response = "!Error " + aeCore.g[3471];
                        return aeCore.ErrorFrame(aeCore.g[3472] + response);
                    }

                    var decoded = JsonMapDecoder.JsonDecode(response);
                    if (decoded.GetType() == typeof(JsonObjectMap<string, object>))
                    {
                        try
                        {
                            Dictionary<int, List<string>> textColumns = new Dictionary<int, List<string>>();
                            Dictionary<int, List<double?>> numberColumns = new Dictionary<int, List<double?>>();
                            Dictionary<int, string> columnNames = new Dictionary<int, string>();

                            JsonObjectMap<string, object> root = (JsonObjectMap<string, object>)decoded;
                            ArrayList rows = new ArrayList();
                            if (root.ContainsKey(aeCore.g[2919]))
                                rows = (ArrayList)root[aeCore.g[2919]];
                            foreach (var row in rows)
                            {
                                Dictionary<int, object> values = new Dictionary<int, object>();


                                Aej3bJW(row, ref values, ref columnNames, ref AexKV6g, 
                                    ref textColumns, ref numberColumns, aeCore.g[325], false, option);
                            }




                            // Each index is looked up in the text dictionary first, so a column
                            // present in both is added as text.
                            for (int col = 0; col < columnNames.Count; col++)
                            {
                                if (textColumns.ContainsKey(col))
                                {
                                    // These four named columns are added as text and then
                                    // converted in place to dates.
                                    if (columnNames[col] == aeCore.g[3313] || columnNames[col] == aeCore.g[3314] || columnNames[col] == aeCore.g[3212] ||
                                        columnNames[col] == aeCore.g[2513])
                                    {
                                        page.addColumn(textColumns[col], columnNames[col]);
                                        var dates = page.ColumnAsDates(col);
                                        page.SetColumn(col, dates);
                                    }
                                    else
                                        page.addColumn(textColumns[col], columnNames[col]);
                                }
                                else if (numberColumns.ContainsKey(col))
                                    page.addColumn(numberColumns[col], columnNames[col]);
                            }
                            // Rows may lack some fields, so columns can differ in length; padding
                            // gives them all the longest length.
                            page.PadToLongestColumn();
                        }
                        catch
                        {
                        }
                    }



                    // The first page with rows becomes the result and later pages are merged into
                    // it with Aeqgv7z; an empty result is simply replaced.
                    if (result.RowCount == 0)
                    {
                        result = page;
                    }
                    else
                    {
                        result.Aeqgv7z(page);
                    }

                    url = null;
                    postData = null;
                    if (response.Contains("\"next\""))
                    {
                        //Use index as pointer so that not all that rests must be searched...
                        int pos = response.LastIndexOf("\"paging\"") + 8;
                        pos = response.IndexOf("\"next\"", pos) + 6;
                        pos = response.IndexOf('"', pos) + 1;
                        int length = response.IndexOf('"', pos) - pos;
                        string nextUrl = new StringBuilder(response, pos, length, length).ToString().Replace("\\/", "/");

                        //See if it's actually a url containing an internal url
                        aeCore.AeKwz0v(nextUrl);
                        nextUrl = Regex.Unescape(nextUrl);
                        nextUrl = aeCore.AeKwz0v(nextUrl);

						// Without the separator, url stays null and the loop ends after this page.
						if (!string.IsNullOrEmpty(nextUrl))
							if (nextUrl.Contains(aeCore.g[260]))
							{
								// The text before the separator becomes the URL; the text after
								// it, prefixed with g[3054], becomes the next post body.
								url = nextUrl.Substring(0, nextUrl.IndexOf(aeCore.g[260]));
								postData = aeCore.g[3054] + nextUrl.Substring(nextUrl.IndexOf(aeCore.g[260]) + 1);
							}
						// nxt counts the pages followed and is appended to the request label
						// passed to SendRequestAsync.
						nxt++;
					}
					// The running row count is reported only when another page will be requested.
					if (url != null && url.Length > 0)
						aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[3380] + result.RowCount.ToString());
				}
			}
			catch (Exception ex)
			{
				// Exceptions from the request or link parsing drop the gathered pages and return
				// an error frame carrying the message.
				return aeCore.ErrorFrame(aeCore.g[3473] + ex?.Message);
			}
			
            return result;
        }

   }

}
