/*
 * Reads Constant Contact API data into a single table. Each reader resolves an account key, gets
 * an auth token and builds request URLs from the step's method setting. It then sends rate-limited
 * GET requests, retrying after one-second pauses, and decodes each JSON reply into rows appended
 * to one aeTable. It follows "next_link" cursors until paging ends or the row limit is reached.
 * AeQ5q3gv picks one of three readers from the method setting. The readers share
 * Pane.StepSettings: they read it, and they also write resolved replacement values and capped row
 * limits back into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
namespace PririTia.cyraRa
{
	internal partial class Connector
	{
		/// <summary>
		/// Read Constant Contact API.
		/// </summary>
		public async Task<object> Aeb0zY(string AeV9jgZ, CancellationTokenSource cts)
		{
			// Returns null, not an error table, when cancellation was already requested before any
			// work starts.
			if (cts.IsCancellationRequested) return null;
			string apiKey = aeCore.g[182];
			string method = aeCore.g[325];
			// A method stored in StepSettings overrides the default; it selects both the URL setup
			// and whether any request is made.
			if (Pane.StepSettings.ContainsKey(aeCore.g[712])) method = (string)Pane.StepSettings[aeCore.g[712]];
			// A key containing '!' is resolved through AewgK only when the g[581] setting exists;
			// without that setting the raw g[580] value is used as is.
			if (Pane.HasSetting(aeCore.g[581])) {
				apiKey = Pane.GetSetting(aeCore.g[580]);
				if (apiKey.Contains('!')) {
					apiKey = await Pane.Ae7jb3gq.AewgK(apiKey, cts);
				}
			}
			else apiKey = Pane.GetSetting(aeCore.g[580]);
			// A key starting with '*' is replaced by the default account before the token is
			// requested.
			if (apiKey.StartsWith('*')) apiKey = ConstantContactAccounts.GetDefaultAccount();
			string authToken = await ConstantContactAccounts.GetTokenAsync(apiKey, false, cts);
			// A missing token ends the read with an error table that includes the key that failed.
			if (string.IsNullOrEmpty(authToken)) return aeCore.ErrorTable(aeCore.g[2339] + aeCore.MessageSeparator + apiKey);

			// Each StringBuilder in urls starts its own paging chain; the list helpers below
			// return a list that replaces urls.
			List<StringBuilder> urls = new List<StringBuilder>();
			StringBuilder url = new StringBuilder();
			url.Append(ApiBaseUrl);

			// Zero means no row limit; a setting that does not parse as an int also falls back to
			// zero.
			int maxRows = 0; // rows maximum limit
			if (Pane.StepSettings.ContainsKey(aeCore.g[1413]))
				if (!int.TryParse(Pane.StepSettings[aeCore.g[1413]].ToString(), out maxRows)) maxRows = 0;
			string jsonPath = null; // JsonPath selector

			// Should we do replacements?
			string replacements = Pane.GetSetting(aeCore.g[2346]);
			// The resolved value is written back to StepSettings so that AppendSettingValueToEach,
			// which reads the setting by key, sees the resolved text.
			if (replacements.Contains('!')) {
				replacements = await Pane.Ae7jb3gq.AewgK(replacements, cts);
				Pane.StepSettings[aeCore.g[2346]] = replacements;
			}
			// A value starting with '*' triggers one lookup request, and the value extracted by
			// JsonParser.GetValue overwrites the replacements setting.
			if (replacements.StartsWith('*')) {
				StringBuilder url2 = new StringBuilder(ApiBaseUrl);
				url2.Append(aeCore.g[2347]);
				url2.Append(ConstantContactAccounts.Ae4qwK4g);
				url2.Append(aeCore.g[2348]);
				await WaitForRateLimit();
				string jsonret = await aeCore.SendRequestAsync("GET", url2.ToString(), authToken, null, "application/json", null, false, 100, aeCore.g[2383], cts).ConfigureAwait(false);
				// After an empty or '!'-prefixed reply, the request is always retried at least
				// once after one second; it repeats only while the reply is '!'-prefixed and
				// contains g[2351], and a null reply ends the loop.
				if (string.IsNullOrEmpty(jsonret) || jsonret.StartsWith('!')) {
					do {
						await Task.Delay(1000);
						jsonret = await aeCore.SendRequestAsync("GET", url2.ToString(), authToken, null, "application/json", null, false, 100, aeCore.g[2384], cts).ConfigureAwait(false);
					}
					while (jsonret != null && jsonret.StartsWith('!') && jsonret.Contains(aeCore.g[2351]));
				}
				// An empty reply becomes an error string so GetValue always receives text.
				if (string.IsNullOrEmpty(jsonret)) jsonret = "!Error " + aeCore.g[2098];
				Pane.StepSettings[aeCore.g[2346]] = JsonParser.GetValue(jsonret, aeCore.g[1267]);
			}

			// Setup
			if (method.Equals(aeCore.g[2344])) {
				// Only the setting is capped here; the local maxRows keeps the parsed value, which
				// still governs paging and the final trim.
				if (maxRows > 50 || maxRows == 0) Pane.StepSettings[aeCore.g[1413]] = aeCore.g[2385];

				url.Append(aeCore.g[2347]);
				url.Append(ConstantContactAccounts.Ae4qwK4g);

				urls.Add(url);
				urls = AeQ0bG3x(urls, aeCore.g[1413]);

				// add arguments
				string include = await GetSettingValueAsync(aeCore.g[2358], cts);
				// A non-empty include value is added with the g[2386] prefix; otherwise the
				// g[2387] setting is appended instead.
				if (!string.IsNullOrEmpty(include))
					urls = AeJj0bj(urls, aeCore.g[2386] + include);
				else urls = AeQ0bG3x(urls, aeCore.g[2387]);
				urls = AeQ0bG3x(urls, aeCore.g[2388]);

				jsonPath = aeCore.g[2361];
			}
			else if (method.Equals(aeCore.g[2345])) {
				// The URL for this method is completed per entry from the replacements setting and
				// the account value.
				url.Append(aeCore.g[2353]);
				urls.Add(url);

				// add replacements: field
				urls = AppendSettingValueToEach(urls, aeCore.g[2346]);
				urls = AppendToEach(urls, aeCore.g[2375] + ConstantContactAccounts.Ae4qwK4g);
				urls = AeQ0bG3x(urls, aeCore.g[2389]);

				jsonPath = aeCore.g[325];
			}

			// Start API calls/unwrap JSON responses
			string httpMethod = null;
			// Only methods starting with g[2337] get an HTTP method; any other method skips all
			// requests and returns an empty aeTable.
			if (method.StartsWith(aeCore.g[2337])) httpMethod = "GET";
			if (!string.IsNullOrEmpty(httpMethod)) {
				aeTable table = new aeTable();

				try {
					string dateFormat = aeCore.g[325]; // default date format
					if (Pane.StepSettings.ContainsKey(aeCore.g[2338]))
						dateFormat = (string)Pane.StepSettings[aeCore.g[2338]];

					// The inner loop runs while sb is non-empty; sb is cleared after every reply
					// and refilled only from a next_link, so each URL pages until no cursor is
					// found.
					for (int i = 0; i < urls.Count; i++) {
						StringBuilder sb = urls[i];
						int rowCount = 0;
						while (sb.Length > 0) {
							await WaitForRateLimit();
							string jsonret = await aeCore.SendRequestAsync("GET", sb.ToString(), authToken, null, "application/json", null, false, 100, aeCore.g[2390], cts).ConfigureAwait(false);
							if (string.IsNullOrEmpty(jsonret) || jsonret.StartsWith('!')) {
								do {
									await Task.Delay(1000);
									jsonret = await aeCore.SendRequestAsync("GET", sb.ToString(), authToken, null, "application/json", null, false, 100, aeCore.g[2391], cts).ConfigureAwait(false);
								}
								while (jsonret != null && jsonret.StartsWith('!') && jsonret.Contains(aeCore.g[2351]));
							}

							if (string.IsNullOrEmpty(jsonret)) jsonret = "!Error " + aeCore.g[2098];
							// With several URLs, a g[2392] error skips just that URL; a g[2393]
							// reply means no rows and skips it for any URL count; any other error
							// aborts the whole read.
							if (jsonret.StartsWith('!')) {
								if (urls.Count > 1 && jsonret.Contains(aeCore.g[2392])) { // not table 1 - there was an error - must be something wrong in argument
									sb = new StringBuilder();
									continue;
								}
								else if (jsonret.Contains(aeCore.g[2393])) { // there are no rows
									sb = new StringBuilder();
									continue;
								}
								else {
									return aeCore.ErrorTable(aeCore.g[2394] + jsonret);
								}
							}
							// Data rows are counted as GetLength(0) - 1, so the first decoded row
							// is treated as the header.
							object[,] data = JsonParser.JsonDecode(jsonret, dateFormat, new List<string>() { jsonPath });

							// Add new downloaded object rows to main aeTable
							// copy first table to aeTable
							if (table.RowCount == 0) {
								table = new aeTable(data, true);
							}
							else {
								// Add new rows in aeTable
								table = table.AppendArrayRows(data);
							}
							sb = new StringBuilder();

							// Get cursor and make another call for next rows (if the API row limit is reached while downloading)
							if (data != null && data.GetLength(0) > 1) {
								rowCount += data.GetLength(0) - 1;
								if (maxRows == 0 || rowCount < maxRows) {
									if (jsonret.Contains("\"next_link\"")) {
										aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2256] + i.ToString() + aeCore.g[2259] + urls.Count.ToString() + aeCore.MessageSeparator + table.RowCount.ToString() + aeCore.g[2342]);
										if (cts.IsCancellationRequested) return aeCore.ErrorTable(aeCore.g[48]);

										// find the beginning and end of the next_link...
										int start = jsonret.IndexOf("\"next_link\"") + 11; // after the "next_link" key
										start = jsonret.IndexOf('"', start) + 1; // beginning of the URL value
										int length = jsonret.IndexOf('"', start) - start; // length of the URL value

										// Copies only the URL substring, then wraps it with the
										// g[2379] prefix and the g[2380] suffix plus the account
										// value to form the next request.
										sb = new StringBuilder(jsonret, start, length, length);
										sb.Insert(0, aeCore.g[2379]);
										sb.Append(aeCore.g[2380]).Append(ConstantContactAccounts.Ae4qwK4g);
									}
								}
							}
						}
						// With several URLs, progress is reported and cancellation is checked
						// after each URL finishes paging.
						if (urls.Count > 1) {
							aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2256] + i.ToString() + aeCore.g[2259] + urls.Count.ToString() + aeCore.MessageSeparator + table.RowCount.ToString() + aeCore.g[2342]);
							if (cts.IsCancellationRequested) return aeCore.ErrorTable(aeCore.g[48]);
						}
					}
				}
				catch (Exception e) {
					// Any exception in the request or decode loop becomes an error table carrying
					// the exception message.
					return aeCore.ErrorTable(aeCore.g[2395] + aeCore.MessageSeparator + e?.Message);
				}

				// convert string timestamps to numbers
				for (int col = 0; col < table.ColumnNames.Count; col++) {
					if (table.ColumnNames[col].EndsWith(aeCore.g[2382]))
						table.Ae6jQ1y(col, aeCore.g[2358]);
				}

				// remove rows above limit
				if (maxRows > 0) table.AeVJ6zk(maxRows);
				// Returns the table's object array rather than the aeTable itself; only the
				// no-method path returns an aeTable.
				return table.objects();
			}
			return new aeTable();
		} // end Aeb0zY

		/// <summary>
		/// Read Constant Contact API 2.0.
		/// </summary>
		public async Task<object> AeQ5q3gv(string AeV9jgZ, CancellationTokenSource cts)
		{
			// Same early null return on cancellation as the other readers.
			if (cts.IsCancellationRequested) return null;
			string method = string.Empty;
			if (Pane.StepSettings.ContainsKey(aeCore.g[712])) method = (string)Pane.StepSettings[aeCore.g[712]];

			// Five method values route to AeYZj and five to AeY6zX; any other value, including a
			// missing setting (empty string), goes to AeV9jq.
			if (method == aeCore.g[2396] || method == aeCore.g[2397] || method == aeCore.g[2398] || method == aeCore.g[2399] || method == aeCore.g[2400]) {
				return await AeYZj(AeV9jgZ, cts);
			}
			else if (method == aeCore.g[2401] || method == aeCore.g[2402] || method == aeCore.g[2403] || method == aeCore.g[2404] || method == aeCore.g[2405]) {
				return await AeY6zX(AeV9jgZ, cts);
			}
			else {
				return await AeV9jq(AeV9jgZ, cts);
			}
		} // end AeQ5q3gv

		/// <summary>
		/// Read Constant Contact API.
		/// </summary>
		public async Task<object> AeYZj(string AeV9jgZ, CancellationTokenSource cts)
		{
			// The whole reader runs inside a try; setup failures are logged and turned into a null
			// result at the outer catch.
			if (cts.IsCancellationRequested) return null;
			try {
				string apiKey = aeCore.g[182];
				string method = aeCore.g[325];
				if (Pane.StepSettings.ContainsKey(aeCore.g[712])) method = (string)Pane.StepSettings[aeCore.g[712]];
				if (Pane.HasSetting(aeCore.g[581])) {
					apiKey = Pane.GetSetting(aeCore.g[580]);
					if (apiKey.Contains('!')) {
						apiKey = await Pane.Ae7jb3gq.AewgK(apiKey, cts);
					}
				}
				else apiKey = Pane.GetSetting(aeCore.g[580]);
				if (apiKey.StartsWith('*')) apiKey = ConstantContactAccounts.GetDefaultAccount();
				string authToken = await ConstantContactAccounts.GetTokenAsync(apiKey, false, cts);
				if (string.IsNullOrEmpty(authToken)) return aeCore.ErrorTable(aeCore.g[2339] + aeCore.MessageSeparator + apiKey);

				// Should we do replacements?
				string replacements = Pane.GetSetting(aeCore.g[2406]);
				// Resolves and stores the g[2406] replacements; unlike Aeb0zY, a '*' prefix
				// triggers no lookup here.
				if (replacements.Contains('!')) {
					replacements = await Pane.Ae7jb3gq.AewgK(replacements, cts);
					Pane.StepSettings[aeCore.g[2406]] = replacements;
				}

				List<StringBuilder> urls = new List<StringBuilder>();
				StringBuilder url = new StringBuilder();
				url.Append(ApiBaseUrl);

				int maxRows = 0; // rows maximum limit
				if (Pane.StepSettings.ContainsKey(aeCore.g[1413]))
					if (!int.TryParse(Pane.StepSettings[aeCore.g[1413]].ToString(), out maxRows)) maxRows = 0;

				List<StringBuilder> listIds = new List<StringBuilder>(); // list ID for each URL
				string jsonPath = null; // JsonPath selector

				// Setup
				if (method == aeCore.g[2396]) {
					// The capped limit is written to StepSettings before the g[1413] parameter is
					// appended.
					if (maxRows > 500 || maxRows == 0) Pane.StepSettings[aeCore.g[1413]] = aeCore.g[2356];

					url.Append(aeCore.g[2407]);
					url.Append(ConstantContactAccounts.Ae4qwK4g);

					// add arguments
					AppendExtraParameter(url, aeCore.g[33]);
					AppendExtraParameter(url, aeCore.g[1413]);
					string customField = await GetSettingValueAsync(aeCore.g[2358], cts);
					if (!string.IsNullOrEmpty(customField))
						Aexq9k7y(url, aeCore.g[2386] + customField);
					else AppendExtraParameter(url, aeCore.g[2387]);
					AppendExtraParameter(url, aeCore.g[2388]);

					jsonPath = aeCore.g[2361];
					urls.Add(url);
				}
				else if (method == aeCore.g[2397]) {
					url.Append(aeCore.g[2407]);
					url.Append(ConstantContactAccounts.Ae4qwK4g);
					AppendExtraParameter(url, aeCore.g[2408]);

					jsonPath = aeCore.g[325]; // default selection

					// The g[2409] setting supplies the list IDs; an empty result produces no URLs,
					// so no requests are sent and an empty table is returned.
					string listIdsText = Pane.GetSetting(aeCore.g[2409]);
					List<string> listNames = new List<string>();
					// listNames receives the id column of the named table: the list IDs.
					listIds = AeQqB3j(listIdsText, ref listNames);

					// Duplicate the url for each list ID
					for (int i = 0; i < listNames.Count; i++) {
						// Each URL copies the base text, so appending one list ID never changes
						// the base or the other URLs.
						urls.Add(new StringBuilder(url.ToString()).Append(listNames[i]));
					}
				}
				else if (method == aeCore.g[2398]) {
					url.Append(aeCore.g[2410]);
					urls.Add(url);

					// add replacements: field
					urls = AppendSettingValueToEach(urls, aeCore.g[2406]);
					urls = AppendToEach(urls, aeCore.g[2375] + ConstantContactAccounts.Ae4qwK4g);
					jsonPath = aeCore.g[325]; // JsonPath selector
				}

				string httpMethod = null;
				// A method matching none of the four prefixes skips all requests and returns an
				// empty aeTable.
				if (method.StartsWith(aeCore.g[2337])) httpMethod = "GET";
				else if (method.StartsWith(aeCore.g[2411])) httpMethod = "POST";
				else if (method.StartsWith(aeCore.g[2412])) httpMethod = "PUT";
				else if (method.StartsWith(aeCore.g[654])) httpMethod = "DELETE";

				if (!string.IsNullOrEmpty(httpMethod)) {
					aeTable table = new aeTable(); // create a new empty table for return

					try {
						string dateFormat = aeCore.g[325]; // default date format
						if (Pane.StepSettings.ContainsKey(aeCore.g[2338]))
							dateFormat = (string)Pane.StepSettings[aeCore.g[2338]];

						for (int i = 0; i < urls.Count; i++) {
							StringBuilder requestUrl = urls[i];
							// nxt counts the cursors followed for this URL and becomes part of the
							// request tag, together with the method and the URL index.
							int nxt = 0;
							int rowCount = 0;
							while (requestUrl.Length > 0) {
								await WaitForRateLimit();
								string jsonret = await aeCore.SendRequestAsync("GET", requestUrl.ToString(), authToken, null, "application/json", null, false, 100, aeCore.g[2340] + method + "-" + i.ToString() + "-" + nxt.ToString(), cts).ConfigureAwait(false);

								if (string.IsNullOrEmpty(jsonret) || jsonret.StartsWith('!')) {
									do {
										await Task.Delay(1000);
										jsonret = await aeCore.SendRequestAsync("GET", requestUrl.ToString(), authToken, null, "application/json", null, false, 100, aeCore.g[2340] + method + "-" + i.ToString() + "-" + nxt.ToString(), cts).ConfigureAwait(false);
									}
									while (jsonret != null && jsonret.StartsWith('!') && jsonret.Contains(aeCore.g[2351]));
								}

								// Cleared before the reply is checked, so a continue on error ends
								// paging for this URL.
								requestUrl = new StringBuilder();
								if (string.IsNullOrEmpty(jsonret)) jsonret = "!Error " + aeCore.g[2098];
								if (jsonret.StartsWith('!')) { // if there is any error, exit
									// A single URL aborts on error, while with several URLs the
									// failing one is skipped and the rest are still read.
									if (urls.Count == 1) return aeCore.ErrorTable(aeCore.g[2413] + jsonret);
									continue;
								}
								object[,] data = JsonParser.JsonDecode(jsonret, dateFormat, new List<string>() { jsonPath });

								// Add new downloaded object rows to main aeTable
								if (table.RowCount == 0) {
									table = new aeTable(data, true);
								}
								else {
									table = table.AppendArrayRows(data);
								}
								if (data != null && data.GetLength(0) > 1) {
									rowCount += data.GetLength(0) - 1;
									if (maxRows == 0 || rowCount < maxRows) {
										// Get cursor and make another call for next rows (if the API row limit is reached while downloading)
										if (jsonret.Contains("\"next_link\"")) {
											aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2256] + i.ToString() + aeCore.g[2259] + urls.Count.ToString() + aeCore.MessageSeparator + table.RowCount.ToString() + aeCore.g[2342]);
											if (cts.IsCancellationRequested) return aeCore.ErrorTable(aeCore.g[48]);

											// find the beginning and end of the next_link (a null value ends paging)...
											int start = jsonret.IndexOf("\"next_link\"") + 11; // after the "next_link" key
											// Parses from the colon and skips whitespace, so a
											// value such as "next_link" : null reaches 'n', gets
											// no new URL and ends paging.
											start = jsonret.IndexOf(':', start) + 1; // after the colon
											while (start > 0 && start < jsonret.Length && char.IsWhiteSpace(jsonret[start])) start++;
											if (start > 0 && start < jsonret.Length && jsonret[start] == '"') {
												start++; // beginning of the URL value
												int length = jsonret.IndexOf('"', start) - start; // length of the URL value

												requestUrl = new StringBuilder(jsonret, start, length, length);
												requestUrl.Insert(0, aeCore.g[2379]);
												requestUrl.Append(aeCore.g[2380]).Append(ConstantContactAccounts.Ae4qwK4g);
												// Counted only when a cursor URL was actually built.
												nxt++;
											}
										}
									}
								}
							}
							// After each URL in a multi-URL read, progress is reported and
							// cancellation ends the read with an error table.
							if (urls.Count > 1) {
								aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2256] + i.ToString() + aeCore.g[2259] + urls.Count.ToString() + aeCore.MessageSeparator + table.RowCount.ToString() + aeCore.g[2342]);
								if (cts.IsCancellationRequested) return aeCore.ErrorTable(aeCore.g[48]);
							}
						}
					}
					catch (Exception e) {
						// Exceptions during requests or decoding return an error table, while
						// earlier setup failures fall to the outer catch and return null.
						return aeCore.ErrorTable(aeCore.g[2414] + aeCore.MessageSeparator + e?.Message);
					}

					// convert string timestamps to numbers
					for (int col = 0; col < table.ColumnNames.Count; col++) {
						if (table.ColumnNames[col].EndsWith(aeCore.g[2382]))
							table.Ae6jQ1y(col, aeCore.g[2358]);
					}

					// remove rows above limit
					if (maxRows > 0) table.AeVJ6zk(maxRows);
					return table.objects();
				}
				return new aeTable();
			}
			catch (Exception e) {
				// Logs the message and returns null instead of an error table.
				aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2415] + e?.Message);
				return null;
			}
		}
	}
}
