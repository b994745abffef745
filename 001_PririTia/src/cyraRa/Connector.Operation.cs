/*
 * Runs one configured operation against a web API for a pane step and returns the result as a
 * table of objects, or as an error table. AeYzk reads the operation and the connection from Pane
 * settings and gets an access token from ConstantContactAccounts. It then builds the request URLs
 * and takes one of three paths: a POST that starts a job and polls it until it finishes, a GET of
 * rows for one id, or a general request whose JSON replies are decoded and merged into one table.
 * Each request waits on WaitForRateLimit first. AeQqB3j turns each row of a named table into a
 * JSON object body, reading fixed groups of columns by name, and collects each row's id into a
 * list the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.cyraRa
{
	internal partial class Connector
	{
		/// <summary>
		/// Returns null when cancellation was already requested, or when an exception reaches the
		/// outer catch. A missing token, a failed request or a failed job gives an error table
		/// instead.
		/// </summary>
		public async Task<object> AeYzk(string AeV9jgZ, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested)
			{
				return null;
			}
			try
			{
				string connection = aeCore.g[182];
				string operation = aeCore.g[325];
				if (Pane.StepSettings.ContainsKey(aeCore.g[712]))
				{
					operation = (string)Pane.StepSettings[aeCore.g[712]];
				}
				// Both branches read setting g[580]. Only this branch passes a value containing
				// '!' through Pane.Ae7jb3gq.AewgK, so in the else branch such a value is used as
				// written.
				if (Pane.HasSetting(aeCore.g[581]))
				{
					connection = Pane.GetSetting(aeCore.g[580]);
					if (connection.Contains('!'))
					{
						connection = await Pane.Ae7jb3gq.AewgK(connection, cts);
					}
				}
				else
				{
					connection = Pane.GetSetting(aeCore.g[580]);
				}
				// A connection starting with '*' is swapped for the one ConstantContactAccounts.GetDefaultAccount returns.
				if (connection.StartsWith('*'))
				{
					connection = ConstantContactAccounts.GetDefaultAccount();
				}
				// An empty or null token ends the call with an error table naming the resolved
				// connection, before any URL is built.
				string accessToken = await ConstantContactAccounts.GetTokenAsync(connection, false, cts);
				if (string.IsNullOrEmpty(accessToken))
				{
					return aeCore.ErrorTable(aeCore.g[2339] + aeCore.MessageSeparator + connection);
				}
				// Only three operations build a request URL. For any other operation the list
				// stays empty, the request loops below run zero times, and an empty table comes
				// back. arrayPath stays null when no URL was built.
				List<StringBuilder> requests = new List<StringBuilder>();
				StringBuilder url = new StringBuilder();
				url.Append(ApiBaseUrl);
				StringBuilder body = new StringBuilder();
				string arrayPath = null;
				if (operation == aeCore.g[2435])
				{
					url.Append(aeCore.g[2436]).Append(ConstantContactAccounts.Ae4qwK4g);
					AppendExtraParameter(url, aeCore.g[2388]);
					AppendExtraParameter(url, aeCore.g[2437]);
					arrayPath = aeCore.g[325];
					requests.Add(url);
				}
				else if (operation == aeCore.g[2438])
				{
					// A value holding '!' is resolved and written back into StepSettings, so later
					// reads of that setting key get the resolved value.
					string listValue = Pane.GetSetting(aeCore.g[2439]);
					if (listValue.Contains('!'))
					{
						Pane.StepSettings[aeCore.g[2439]] = await Pane.Ae7jb3gq.AewgK(listValue, cts);
					}
					url.Append(aeCore.g[2440]).Append(ConstantContactAccounts.Ae4qwK4g);
					// The POST body is built once. A fixed opening pair comes first, then the body
					// goes in turn through Ae2kjYg, AexGJ9x and AejZXz with one setting key each,
					// and the builder each returns replaces body.
					body.Append(aeCore.g[218]);
					body.Append("\"").Append(aeCore.g[2441]).Append("\"");
					body.Append(aeCore.g[936]);
					body.Append("\"").Append(aeCore.g[2442]).Append("\"");
					body = Ae2kjYg(body, aeCore.g[2443]);
					body = AexGJ9x(body, aeCore.g[2444]);
					body = AexGJ9x(body, aeCore.g[2445]);
					body = AejZXz(body, aeCore.g[2439]);
					body = AejZXz(body, aeCore.g[2446]);
					body.Append(aeCore.g[220]);
					arrayPath = aeCore.g[325];
					requests.Add(url);
				}
				else if (operation == aeCore.g[2447])
				{
					// Resolved the same way as the list value, before AppendSettingValue appends it to the
					// URL.
					string idValue = Pane.GetSetting(aeCore.g[2448]);
					if (idValue.Contains('!'))
					{
						Pane.StepSettings[aeCore.g[2448]] = await Pane.Ae7jb3gq.AewgK(idValue, cts);
					}
					url.Append(aeCore.g[2449]);
					AppendSettingValue(url, aeCore.g[2448]);
					url.Append(aeCore.g[2450]).Append(ConstantContactAccounts.Ae4qwK4g);
					arrayPath = aeCore.g[325];
					requests.Add(url);
				}
				string method = null;
				aeTable table;
				// This branch returns from inside its block, so the verb selection further down
				// never runs for this operation.
				if (operation == aeCore.g[2438])
				{
					method = "POST";
					table = new aeTable();
					try
					{
						_ = aeCore.g[325];
						if (Pane.StepSettings.ContainsKey(aeCore.g[2338]))
						{
							_ = (string)Pane.StepSettings[aeCore.g[2338]];
						}
						// attempt counts every send for this request and is part of the request
						// tag. For operation X at index 0 after two retries, the tag is g[2340] +
						// "X-0-2".
						int index = 0;
						while (index < requests.Count)
						{
							StringBuilder request = requests[index];
							int attempt = 0;
							if (request.Length > 0)
							{
								aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2453]);
								if (cts.IsCancellationRequested)
								{
									return aeCore.ErrorTable(aeCore.g[48]);
								}
								await WaitForRateLimit();
								string response = await aeCore.SendRequestAsync(method, request.ToString(), accessToken, null, "application/json", body.ToString(), useGzip: false, 100, aeCore.g[2340] + operation + "-" + index + "-" + attempt, cts).ConfigureAwait(continueOnCapturedContext: false);
								// After an empty or '!' reply, the request is resent once a second
								// until the reply is null, no longer starts with '!', or lacks the
								// g[2351] marker. No count caps these retries, and an empty-string
								// reply also ends the loop because it does not start with '!'.
								if (string.IsNullOrEmpty(response) || response.StartsWith('!'))
								{
									while (true)
									{
										await Task.Delay(1000);
										attempt++;
										response = await aeCore.SendRequestAsync(method, request.ToString(), accessToken, null, "application/json", body.ToString(), useGzip: false, 100, aeCore.g[2340] + operation + "-" + index + "-" + attempt, cts).ConfigureAwait(continueOnCapturedContext: false);
										if (response == null || !response.StartsWith('!') || !response.Contains(aeCore.g[2351]))
										{
											break;
										}
									}
								}
								// A null or empty reply becomes a '!' error string, so the next
								// check turns it into an error table.
								if (string.IsNullOrEmpty(response))
								{
									response = "!Error " + aeCore.g[2098];
								}
								if (response.StartsWith('!'))
								{
									return aeCore.ErrorTable(aeCore.g[2454] + response);
								}
								string jobId = aeCore.g[325];
								// The job id is the text between the 7-character {"id":" prefix
								// and the next quote: the reply {"id":"ab12","x":1} gives ab12. A
								// reply with no closing quote makes Substring throw, and the catch
								// below turns that into an error table.
								if (response.StartsWith("{\"id\":\""))
								{
									jobId = response.Substring(7);
									jobId = jobId.Substring(0, jobId.IndexOf("\""));
								}
								else
								{
									return aeCore.ErrorTable(aeCore.g[2455]);
								}
								// Polling allows 180 rounds at 5000 ms, about 15 minutes, before
								// giving up.
								int poll = 0;
								int maxPolls = 180;
								int pollDelay = 5000;
								string status = null;
								while (poll < maxPolls)
								{
									request = new StringBuilder(aeCore.g[2456] + jobId);
									request.Append(aeCore.g[2375]).Append(ConstantContactAccounts.Ae4qwK4g);
									// Only the part of the 5 s interval not already spent since
									// LastRequestTime is waited. If 2000 ms have passed, the wait is 3000
									// ms; if 5000 ms or more have passed, there is no wait.
									int millisecondsDelay = pollDelay;
									TimeSpan timeSpan = DateTime.Now - LastRequestTime;
									int TicksDiff = (int)timeSpan.TotalMilliseconds;
									if (TicksDiff < millisecondsDelay)
									{
										millisecondsDelay -= TicksDiff;
										await Task.Delay(millisecondsDelay);
									}
									// Before the first status arrives, a plain waiting message is
									// shown. After that the message carries the last status and
									// the seconds left, (maxPolls - poll) * 5000 / 1000, so at
									// poll 10 it reports 850.
									if (status == null)
									{
										aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2457]);
									}
									else
									{
										aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[189] + status + aeCore.MessageSeparator + aeCore.g[2458] + (maxPolls - poll) * pollDelay / 1000 + aeCore.g[2459]);
									}
									if (cts.IsCancellationRequested)
									{
										return aeCore.ErrorTable(aeCore.g[48]);
									}
									await WaitForRateLimit();
									// Status replies follow the same once-a-second retry rule as
									// the POST.
									string text = await aeCore.SendRequestAsync("GET", request.ToString(), accessToken, null, "application/json", null, useGzip: false, 100, aeCore.g[2340] + operation + "-" + index + "-" + attempt, cts).ConfigureAwait(continueOnCapturedContext: false);
									if (string.IsNullOrEmpty(text) || text.StartsWith('!'))
									{
										while (true)
										{
											await Task.Delay(1000);
											attempt++;
											text = await aeCore.SendRequestAsync("GET", request.ToString(), accessToken, null, "application/json", null, useGzip: false, 100, aeCore.g[2340] + aeCore.g[2340] + operation + "-" + index + "-" + attempt, cts).ConfigureAwait(continueOnCapturedContext: false);
											if (text == null || !text.StartsWith('!') || !text.Contains(aeCore.g[2351]))
											{
												break;
											}
										}
									}
									// attempt also grows once per poll round, so consecutive polls
									// carry different request tags.
									attempt++;
									if (string.IsNullOrEmpty(text))
									{
										text = "!Error " + aeCore.g[2098];
									}
									// A reply without the status marker leaves status at its
									// previous value, so the checks below act on the last status
									// seen.
									if (text.Contains("\"status\":\""))
									{
										// The status is read as up to 15 characters after the
										// 10-character "status":" marker and cut at the closing
										// quote. Longer status values arrive truncated to 15
										// characters.
										int statusStart = text.IndexOf("\"status\":\"") + 10;
										status = text.Substring(statusStart, Math.Min(15, text.Length - statusStart));
										if (status.Contains("\""))
										{
											status = status.Substring(0, status.IndexOf("\""));
										}
									}
									// Status g[2460], compared ignoring case, ends polling with
									// poll still below 180. Status g[575] fails the job with one
									// of two errors, chosen by whether the reply contains g[2461].
									// Both checks come before the '!' test.
									if (string.Equals(status, aeCore.g[2460], StringComparison.OrdinalIgnoreCase))
									{
										break;
									}
									if (string.Equals(status, aeCore.g[575], StringComparison.OrdinalIgnoreCase))
									{
										if (text.Contains(aeCore.g[2461]))
										{
											return aeCore.ErrorTable(aeCore.g[2462]);
										}
										return aeCore.ErrorTable(aeCore.g[2463]);
									}
									if (text.StartsWith('!'))
									{
										return aeCore.ErrorTable(aeCore.g[2454] + text);
									}
									poll++;
								}
								// Results are fetched only when polling stopped early. If all 180
								// polls pass, an error is returned.
								if (poll < maxPolls)
								{
									// Results come from a separate URL built from the job id. They
									// are read through Ae3j8kv7v and added to the table by Aegqb
									// with headers set.
									request = new StringBuilder(aeCore.g[2464] + jobId + aeCore.g[2465]);
									request.Append(aeCore.g[2375]).Append(ConstantContactAccounts.Ae4qwK4g);
									List<List<string>> rows = await Ae3j8kv7v(request, accessToken, cts);
									table.Aegqb(rows, headers: true, aeCore.g[2466], null, aeCore.g[288], aeCore.g[219]);
								}
								else
								{
									return aeCore.ErrorTable("!Error Job " + jobId + " did not finish within the polling time.");
								}
								// status is reset so the next request, if any, starts with the
								// plain waiting message again.
								status = null;
							}
							index++;
						}
					}
					catch (Exception ex3)
					{
						// Any exception in the job flow becomes an error table with the exception
						// message, rather than reaching the outer catch that returns null.
						return aeCore.ErrorTable(aeCore.g[2467] + aeCore.MessageSeparator + ex3?.Message);
					}
					return table.objects();
				}
				// Here Ae3j8kv7v does the fetch itself. No retry loop or cancellation check wraps
				// it in this loop.
				if (operation == aeCore.g[2447])
				{
					method = "GET";
					table = new aeTable();
					try
					{
						_ = aeCore.g[325];
						if (Pane.StepSettings.ContainsKey(aeCore.g[2338]))
						{
							_ = (string)Pane.StepSettings[aeCore.g[2338]];
						}
						int index = 0;
						while (index < requests.Count)
						{
							StringBuilder request = requests[index];
							if (request.Length > 0)
							{
								await WaitForRateLimit();
								List<List<string>> rows = await Ae3j8kv7v(request, accessToken, cts);
								table.Aegqb(rows, headers: true, aeCore.g[2466], null, aeCore.g[288], aeCore.g[219]);
							}
							index++;
						}
					}
					catch (Exception ex4)
					{
						return aeCore.ErrorTable(aeCore.g[2467] + aeCore.MessageSeparator + ex4?.Message);
					}
					return table.objects();
				}
				// Other operations get a verb by their leading prefix, tested in this order, so an
				// operation matching several prefixes takes the first. With no match, method stays
				// null.
				if (operation.StartsWith(aeCore.g[2337]))
				{
					method = "GET";
				}
				else if (operation.StartsWith(aeCore.g[2411]))
				{
					method = "POST";
				}
				else if (operation.StartsWith(aeCore.g[2412]))
				{
					method = "PUT";
				}
				else if (operation.StartsWith(aeCore.g[654]))
				{
					method = "DELETE";
				}
				// The chosen verb only decides whether this branch runs; each request in it is
				// sent with GET.
				if (!string.IsNullOrEmpty(method))
				{
					table = new aeTable();
					try
					{
						// rootKey defaults to g[325] and can be set per step through setting
						// g[2338]. It goes to JsonParser.JsonDecode together with arrayPath.
						string rootKey = aeCore.g[325];
						if (Pane.StepSettings.ContainsKey(aeCore.g[2338]))
						{
							rootKey = (string)Pane.StepSettings[aeCore.g[2338]];
						}
						int index = 0;
						while (index < requests.Count)
						{
							StringBuilder request = requests[index];
							// nxt numbers retries for the request tag, as attempt does in the job
							// branch.
							int nxt = 0;
							int PagedCount = 0;
							// The inner loop runs once per request: request is emptied after each
							// reply, so no follow-up request is made.
							while (request.Length > 0)
							{
								await WaitForRateLimit();
								string text = await aeCore.SendRequestAsync("GET", request.ToString(), accessToken, null, "application/json", null, useGzip: false, 100, aeCore.g[2340] + operation + "-" + index + "-" + nxt, cts).ConfigureAwait(continueOnCapturedContext: false);
								if (string.IsNullOrEmpty(text) || text.StartsWith('!'))
								{
									while (true)
									{
										await Task.Delay(1000);
										nxt++;
										text = await aeCore.SendRequestAsync("GET", request.ToString(), accessToken, null, "application/json", null, useGzip: false, 100, aeCore.g[2340] + operation + "-" + index + "-" + nxt, cts).ConfigureAwait(continueOnCapturedContext: false);
										if (text == null || !text.StartsWith('!') || !text.Contains(aeCore.g[2351]))
										{
											break;
										}
									}
								}
								if (string.IsNullOrEmpty(text))
								{
									text = "!Error " + aeCore.g[2098];
								}
								if (text.StartsWith('!'))
								{
									return aeCore.ErrorTable(aeCore.g[2454] + text);
								}
								object[,] obj = JsonParser.JsonDecode(text, rootKey, new List<string> { arrayPath });
								// The first reply creates the table with its headers; later
								// replies are appended through AppendArrayRows.
								if (table.RowCount == 0)
								{
									table = new aeTable(obj, true);
								}
								else
								{
									table = table.AppendArrayRows(obj);
								}
								request = new StringBuilder();
								// PagedCount adds the rows of each reply apart from row 0, which
								// the table takes as headers. A decoded array of 11 rows adds 10;
								// a null or single-row result adds nothing.
								if (obj != null && obj.GetLength(0) > 1)
								{
									PagedCount += obj.GetLength(0) - 1;
								}
							}
							// With more than one request, a progress message with the index and
							// the running row count is shown, and cancellation is checked between
							// requests. A single request skips both.
							if (requests.Count > 1)
							{
								aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2256] + index + aeCore.g[2259] + requests.Count + aeCore.MessageSeparator + table.RowCount + aeCore.g[2342]);
								if (cts.IsCancellationRequested)
								{
									return aeCore.ErrorTable(aeCore.g[48]);
								}
							}
							index++;
						}
					}
					catch (Exception ex2)
					{
						return aeCore.ErrorTable(aeCore.g[2467] + aeCore.MessageSeparator + ex2?.Message);
					}
					// This runs on the merged table, so every column whose name ends with g[2382]
					// is passed to Ae6jQ1y with g[2358], covering rows from all requests.
					for (int i = 0; i < table.ColumnNames.Count; i++)
					{
						if (table.ColumnNames[i].EndsWith(aeCore.g[2382]))
						{
							table.Ae6jQ1y(i, aeCore.g[2358]);
						}
					}
					return table.objects();
				}
				// Reached when no verb prefix matched; the result is an empty table, not null.
				aeTable aeTable = new aeTable();
				return aeTable.objects();
			}
			catch (Exception ex)
			{
				// Only exceptions outside the inner catches reach here, such as one from the token
				// lookup or a settings read. They are logged, and null is returned.
				aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[2415] + ex?.Message);
				return null;
			}
		}

		/// <summary>
		/// Returns an empty list when Pane.NamedTables has no table under tableName. Each row's
		/// g[1267] value, when that column exists, is added to ids even if the row yields no body,
		/// so ids can hold more entries than the list. Empty cells are left out, and values are
		/// escaped with JsonEncodedText.Encode while field names are written as is.
		/// </summary>
		private List<StringBuilder> AeQqB3j(string tableName, ref List<string> ids)
		{
			List<StringBuilder> list = new List<StringBuilder>();
			if (!Pane.NamedTables.ContainsKey(tableName))
			{
				return list;
			}
			aeTable table = Pane.NamedTables[tableName];
			// Maps column names to column indexes for lookups by name. Two columns with the same
			// name make Dictionary.Add throw ArgumentException, which is not caught here.
			Dictionary<string, int> columns = new Dictionary<string, int>();
			foreach (int key3 in table.ColumnNames.Keys)
			{
				columns.Add(table.ColumnNames[key3], key3);
			}
			int rowCount = table.RowCount;
			for (int k = 0; k < rowCount; k++)
			{
				StringBuilder stringBuilder = new StringBuilder();
				if (columns.ContainsKey(aeCore.g[1267]))
				{
					int key = columns[aeCore.g[1267]];
					string item = table.ColumnAsText(key)[k];
					ids.Add(item);
				}
				StringBuilder stringBuilder2 = new StringBuilder();
				// In the first group, a column name is objectName, the g[59] separator and a field
				// name. The loop over l runs only for l = 0, so the suffix stays empty and the
				// group holds at most one object.
				string objectName = aeCore.g[2468];

				string[] add = new string[2] { aeCore.g[2469], aeCore.g[2470] };
				string text = string.Empty;
				for (int l = 0; l < 1; l++)
				{
					if (l > 0)
					{
						text = aeCore.g[1416] + l;
					}
					StringBuilder stringBuilder3 = new StringBuilder();
					string[] array2 = add;
					// Fields are read in array order, and reading stops at the first field whose
					// column is missing. A later field that is present is then ignored, while an
					// empty cell is only skipped.
					foreach (string text2 in array2)
					{
						string key2 = text2 + text;
						if (!columns.ContainsKey(objectName + aeCore.g[59] + key2))
						{
							break;
						}
						int key4 = columns[objectName + aeCore.g[59] + key2];
						string[] add2 = table.ColumnAsText(key4);
						if (!string.IsNullOrEmpty(add2[k]))
						{
							if (stringBuilder3.Length > 0)
							{
								stringBuilder3.Append(aeCore.g[219]);
							}
							stringBuilder3.Append("\"").Append(text2).Append("\"");
							stringBuilder3.Append(aeCore.g[936]);
							stringBuilder3.Append("\"").Append(JsonEncodedText.Encode(add2[k]).ToString()).Append("\"");
						}
					}
					// A row with no values for this group adds nothing, not even the group name.
					if (stringBuilder3.Length == 0)
					{
						break;
					}
					if (l > 0)
					{
						stringBuilder2.Append(aeCore.g[219]);
					}
					stringBuilder2.Append(aeCore.g[218]).Append(stringBuilder3);
					stringBuilder2.Append(aeCore.g[220]);
				}
				if (stringBuilder2.Length > 0)
				{
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append(aeCore.g[219]);
					}
					// The group is written as its quoted name, g[2471], the wrapped objects and
					// g[171], with g[219] between it and anything already in the row body.
					stringBuilder.Append("\"").Append(objectName).Append("\"");
					stringBuilder.Append(aeCore.g[2471]);
					stringBuilder.Append(stringBuilder2).Append(aeCore.g[171]);
				}
				StringBuilder stringBuilder4 = new StringBuilder();
				// The second group follows the same rules with ten fields and also holds at most
				// one object.
				string secondObjectName = aeCore.g[2472];

				string[] add3 = new string[10] { aeCore.g[2473], aeCore.g[2474], aeCore.g[2475], aeCore.g[2476], aeCore.g[2477], aeCore.g[2478], aeCore.g[2479], aeCore.g[43], aeCore.g[2480], aeCore.g[2481] };
				string text3 = string.Empty;
				for (int n = 0; n < 1; n++)
				{
					if (n > 0)
					{
						text3 = aeCore.g[1416] + n;
					}
					StringBuilder stringBuilder5 = new StringBuilder();
					string[] array3 = add3;
					foreach (string text4 in array3)
					{
						string key5 = text4 + text3;
						if (!columns.ContainsKey(secondObjectName + aeCore.g[59] + key5))
						{
							break;
						}
						int key6 = columns[secondObjectName + aeCore.g[59] + key5];
						string[] add4 = table.ColumnAsText(key6);
						if (!string.IsNullOrEmpty(add4[k]))
						{
							if (stringBuilder5.Length > 0)
							{
								stringBuilder5.Append(aeCore.g[219]);
							}
							stringBuilder5.Append("\"").Append(text4).Append("\"");
							stringBuilder5.Append(aeCore.g[936]);
							stringBuilder5.Append("\"").Append(JsonEncodedText.Encode(add4[k]).ToString()).Append("\"");
						}
					}
					if (stringBuilder5.Length == 0)
					{
						break;
					}
					if (n > 0)
					{
						stringBuilder4.Append(aeCore.g[219]);
					}
					stringBuilder4.Append(aeCore.g[218]).Append(stringBuilder5);
					stringBuilder4.Append(aeCore.g[220]);
				}
				if (stringBuilder4.Length > 0)
				{
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append(aeCore.g[219]);
					}
					stringBuilder.Append("\"").Append(secondObjectName).Append("\"");
					stringBuilder.Append(aeCore.g[2471]);
					stringBuilder.Append(stringBuilder4).Append(aeCore.g[171]);
				}
				StringBuilder stringBuilder6 = new StringBuilder();
				// The third group loops over up to 100 indexes: index 0 uses suffix g[325], and
				// index n uses g[1416] + n. An index with no values does not stop this loop, so
				// with columns for indexes 0 and 2 only, both are written.
				string idListName = aeCore.g[2439];

				string[] add5 = new string[1] { aeCore.g[1267] };
				string text5 = aeCore.g[325];
				for (int num = 0; num < 100; num++)
				{
					if (num > 0)
					{
						text5 = aeCore.g[1416] + num;
					}
					StringBuilder stringBuilder7 = new StringBuilder();
					string[] array4 = add5;
					foreach (string text6 in array4)
					{
						string key7 = text6 + text5;
						if (!columns.ContainsKey(idListName + aeCore.g[59] + key7))
						{
							break;
						}
						int key8 = columns[idListName + aeCore.g[59] + key7];
						string[] add6 = table.ColumnAsText(key8);
						if (!string.IsNullOrEmpty(add6[k]))
						{
							if (stringBuilder7.Length > 0)
							{
								stringBuilder7.Append(aeCore.g[219]);
							}
							stringBuilder7.Append("\"").Append(text6).Append("\"");
							stringBuilder7.Append(aeCore.g[936]);
							stringBuilder7.Append("\"").Append(JsonEncodedText.Encode(add6[k]).ToString()).Append("\"");
						}
					}
					if (stringBuilder7.Length > 0)
					{
						if (stringBuilder6.Length > 0)
						{
							stringBuilder6.Append(aeCore.g[219]);
						}
						stringBuilder6.Append(aeCore.g[218]).Append(stringBuilder7);
						stringBuilder6.Append(aeCore.g[220]);
					}
				}
				if (stringBuilder6.Length > 0)
				{
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append(aeCore.g[219]);
					}
					stringBuilder.Append("\"").Append(idListName).Append("\"");
					stringBuilder.Append(aeCore.g[2471]);
					stringBuilder.Append(stringBuilder6).Append(aeCore.g[171]);
				}
				StringBuilder stringBuilder8 = new StringBuilder();
				// The fourth group also loops up to 100 indexes but stops at the first index with
				// no values. With columns for indexes 0 and 2 only, index 2 is never read.
				string arrayName = aeCore.g[2482];

				string[] add7 = new string[3] { aeCore.g[2483], aeCore.g[699], aeCore.g[206] };
				string text7 = aeCore.g[325];
				for (int num2 = 0; num2 < 100; num2++)
				{
					if (num2 > 0)
					{
						text7 = aeCore.g[1416] + num2;
					}
					StringBuilder stringBuilder9 = new StringBuilder();
					string[] array5 = add7;
					foreach (string text8 in array5)
					{
						string key9 = text8 + text7;
						if (!columns.ContainsKey(arrayName + aeCore.g[59] + key9))
						{
							break;
						}
						int key10 = columns[arrayName + aeCore.g[59] + key9];
						string[] add8 = table.ColumnAsText(key10);
						if (!string.IsNullOrEmpty(add8[k]))
						{
							if (stringBuilder9.Length > 0)
							{
								stringBuilder9.Append(aeCore.g[219]);
							}
							stringBuilder9.Append("\"").Append(text8).Append("\"");
							stringBuilder9.Append(aeCore.g[936]);
							stringBuilder9.Append("\"").Append(JsonEncodedText.Encode(add8[k]).ToString()).Append("\"");
						}
					}
					if (stringBuilder9.Length == 0)
					{
						break;
					}
					if (num2 > 0)
					{
						stringBuilder8.Append(aeCore.g[219]);
					}
					stringBuilder8.Append(aeCore.g[218]).Append(stringBuilder9);
					stringBuilder8.Append(aeCore.g[220]);
				}
				if (stringBuilder8.Length > 0)
				{
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append(aeCore.g[219]);
					}
					stringBuilder.Append("\"").Append(arrayName).Append("\"");
					stringBuilder.Append(aeCore.g[2471]);
					stringBuilder.Append(stringBuilder8).Append(aeCore.g[171]);
				}
				StringBuilder stringBuilder10 = new StringBuilder();
				// Ten top-level fields are read by bare column name and stop at the first missing
				// column. They are written into the body directly, without a group name.
				string[] array6 = new string[10] { aeCore.g[2484], aeCore.g[2485], aeCore.g[2486], aeCore.g[2487], aeCore.g[2488], aeCore.g[2489], aeCore.g[2490], aeCore.g[2491], aeCore.g[2492], aeCore.g[2493] };
				foreach (string text9 in array6)
				{
					if (!columns.ContainsKey(text9))
					{
						break;
					}
					int key11 = columns[text9];
					string[] array7 = table.ColumnAsText(key11);
					if (!string.IsNullOrEmpty(array7[k]))
					{
						if (stringBuilder10.Length > 0)
						{
							stringBuilder10.Append(aeCore.g[219]);
						}
						stringBuilder10.Append("\"").Append(text9).Append("\"");
						stringBuilder10.Append(aeCore.g[936]);
						stringBuilder10.Append("\"").Append(JsonEncodedText.Encode(array7[k]).ToString()).Append("\"");
					}
				}
				if (stringBuilder10.Length > 0)
				{
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append(aeCore.g[219]);
					}
					stringBuilder.Append(stringBuilder10);
				}
				// The row body is wrapped between g[218] and g[220] only when some value was
				// found. Rows with no values add no entry to the list.
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Insert(0, aeCore.g[218]);
					stringBuilder.Append(aeCore.g[220]);
					list.Add(stringBuilder);
				}
			}
			return list;
		}
	}
}
