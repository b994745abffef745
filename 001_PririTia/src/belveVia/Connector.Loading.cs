/*
 * Flattens decoded JSON trees into column-oriented tables, and loads account lists, annotations
 * and field metadata over HTTP for this connector. FlattenJson walks nested maps and gives each
 * leaf path a column index in columnNames. It stages values in a row dictionary, then commits that
 * row into textColumns or numberColumns, padding with nulls so every list index is a row number.
 * Get_Specific_Data_From_Family sends a request key to one of four loaders. Both list loaders
 * follow next-page tokens until none comes back, and Load_Metadata caches by property id. Errors
 * come back as strings, many starting with '!', and null means success or nothing to do.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.belveVia
{
	internal partial class Connector
	{
		private void FlattenJson(object value, ref Dictionary<int, object> row, string path, bool isNested)
		{
			string prefix = path;
			if (value == null)
			{
				string columnName = prefix;

				// Finds or assigns the column for this path. The search starts at Count, fills any
				// missing key below Count with a null placeholder so indices stay dense, and stops
				// at the first matching name. For example, with {0:"a",1:"b"}, path "b" resolves
				// to 1, while path "c" is not found and is appended as 2.
				int columnIndex = columnNames.Count;
				for (int i = 0; i < columnNames.Count; i++)
				{
					if (columnNames.ContainsKey(i) == false)
					{
						columnNames.Add(i, null);
					}
					if ((columnName == columnNames[i]))
					{
						columnIndex = i;
						break;
					}
				}
				if ((columnIndex == columnNames.Count))
				{
					columnNames.Add(columnIndex, columnName);
				}

				row.Add(columnIndex, null);
				// Marks the row as holding at least one value to commit.
				AexKV6g = true;
			}
			else if (value.GetType() == typeof(System.String) | value.GetType() == typeof(System.Double) | value.GetType() == typeof(System.Boolean))
			{
				string columnName = prefix;

				int columnIndex = columnNames.Count;
				for (int i = 0; i < columnNames.Count; i++)
				{
					if (columnNames.ContainsKey(i) == false)
					{
						columnNames.Add(i, null);
					}
					if ((columnName == columnNames[i]))
					{
						columnIndex = i;
						break;
					}
				}
				if ((columnIndex == columnNames.Count))
				{
					columnNames.Add(columnIndex, columnName);
				}

				row.Add(columnIndex, value);
				AexKV6g = true;
			}
			else if (value.GetType() == typeof(JsonObjectMap<string, object>))
			{
				if (!string.IsNullOrEmpty(path))
				{
					// A non-empty path gets a separator before child keys. A root value passed
					// with an empty path therefore uses the bare key as the column name.
					prefix = path + aeCore.g[59];
				}

				JsonObjectMap<string, object> map = value as JsonObjectMap<string, object>;
				foreach (string key in map.Keys)
				{
					// Keys in ignoredKeys are skipped at every nesting level, in all three passes.
					if (!ignoredKeys.Contains(key))
					{
						if (map[key] == null)
						{
							string columnName = prefix + key;

							int columnIndex = columnNames.Count;
							for (int i = 0; i < columnNames.Count; i++)
							{
								if (columnNames.ContainsKey(i) == false)
								{
									columnNames.Add(i, null);
								}
								if ((columnName == columnNames[i]))
								{
									columnIndex = i;
									break;
								}
							}
							if ((columnIndex == columnNames.Count))
							{
								columnNames.Add(columnIndex, columnName);
							}

							row.Add(columnIndex, null);
							AexKV6g = true;
						}
						else if (map[key].GetType() == typeof(System.String) | map[key].GetType() == typeof(System.Double) | map[key].GetType() == typeof(System.Boolean))
						{
							string columnName = prefix + key;

							int columnIndex = columnNames.Count;
							for (int i = 0; i < columnNames.Count; i++)
							{
								if (columnNames.ContainsKey(i) == false)
								{
									columnNames.Add(i, null);
								}
								if ((columnName == columnNames[i]))
								{
									columnIndex = i;
									break;
								}
							}
							if ((columnIndex == columnNames.Count))
							{
								columnNames.Add(columnIndex, columnName);
							}

							row.Add(columnIndex, map[key]);
							AexKV6g = true;
						}
					}
				}

				foreach (string key in map.Keys)
				{
					// Nested maps are flattened after this map's own scalars, into the same row
					// and under the extended prefix.
					if ((!ignoredKeys.Contains(key)) && map[key] != null && (map[key].GetType() == typeof(JsonObjectMap<string, object>)))
					{
						FlattenJson(map[key], ref row, prefix + key, true);
					}
				}

				foreach (string key in map.Keys)
				{
					if ((!ignoredKeys.Contains(key)) && map[key] != null && (map[key].GetType() == typeof(ArrayList)))
					{
						foreach (object item in (ArrayList)map[key])
						{
							// Each element starts from a copy of everything staged so far, so
							// sibling elements do not see each other's values.
							Dictionary<int, object> itemRow = new Dictionary<int, object>();
							foreach (int columnKey in row.Keys)
							{
								itemRow.Add(columnKey, row[columnKey]);
							}
							FlattenJson(item, ref itemRow, prefix + key, false);
						}

					}

				}
			}

			// Commits only from a top-level call or an array element, never from a nested-map
			// call.
			if (AexKV6g & isNested == false)
			{

				// The number of rows committed so far is taken from the longest column in either
				// table. Shorter columns are padded with nulls up to this
				// count before the new value is appended, so every column's list index matches the
				// row number.
				int rowCount = 0;
				foreach (List<string> list in textColumns.Values)
				{
					rowCount = Math.Max(rowCount, list.Count);
				}
				foreach (List<double?> list in numberColumns.Values)
				{
					rowCount = Math.Max(rowCount, list.Count);
				}

				// this section matches Dimensions and Metrics up to the correct
				// column, because some columns don't have values all the way down.
				for (int column = 0; column <= columnNames.Count - 1; column++)
				{
					// A missing or null value only pads a column that already has a list. A column
					// is given its list, and with it its type, by its first non-null value.
					if (row.ContainsKey(column) == false || (row[column] == null))
					{
						if ((textColumns.ContainsKey(column)))
						{
							// Pads up to the committed row count before appending. For example,
							// with rowCount 5 and 3 entries, nulls go in at indices 3 and 4, and
							// this row's null lands at index 5.
							if (rowCount > textColumns[column].Count())
							{
								for (int fill = textColumns[column].Count; fill <= rowCount - 1; fill++)
								{
									textColumns[column].Add(null);
								}
							}
							textColumns[column].Add(null);
						}
						else if ((numberColumns.ContainsKey(column)))
						{
							if (rowCount > numberColumns[column].Count())
							{
								for (int fill = numberColumns[column].Count; fill <= rowCount - 1; fill++)
								{
									numberColumns[column].Add(null);
								}
							}
							numberColumns[column].Add(null);
						}
					}
					else if (row[column].GetType() == typeof(System.String))
					{
						// Strings and booleans share textColumns, so a column's list is chosen by
						// the first value type committed to it.
						if ((textColumns.ContainsKey(column) == false))
						{
							textColumns.Add(column, new List<string>());
						}
						if (rowCount > textColumns[column].Count())
						{
							for (int fill = textColumns[column].Count; fill <= rowCount - 1; fill++)
							{
								textColumns[column].Add(null);
							}
						}
						textColumns[column].Add((row[column] as string));
					}
					else if (row[column].GetType() == typeof(System.Boolean))
					{
						if ((textColumns.ContainsKey(column) == false))
						{
							textColumns.Add(column, new List<string>());
						}
						if (rowCount > textColumns[column].Count())
						{
							for (int fill = textColumns[column].Count; fill <= rowCount - 1; fill++)
							{
								textColumns[column].Add(null);
							}
						}

						// Booleans are stored as the text "true" or "false".
						textColumns[column].Add(((bool)row[column]).ToString().ToLower());
					}
					else if (row[column].GetType() == typeof(System.Double))
					{
						if ((numberColumns.ContainsKey(column) == false))
						{
							numberColumns.Add(column, new List<double?>());
						}
						if (rowCount > numberColumns[column].Count())
						{
							for (int fill = numberColumns[column].Count; fill <= rowCount - 1; fill++)
							{
								numberColumns[column].Add(null);
							}
						}

						// Only an exact Double reaches here, so the unboxing cast cannot fail.
						double? number = (double)row[column];
						numberColumns[column].Add(number);
					}
				}

				// Cleared so the next top-level call starts with nothing pending. The row
				// dictionary itself belongs to the caller and is not cleared.
				AexKV6g = false;
			}
		}

		private JsonTableDecoder jsonParser = new JsonTableDecoder();

		internal ConcurrentDictionary<int, DataFrame> requestStates = new ConcurrentDictionary<int, DataFrame>();

		private string headersKey = aeCore.g[3762];

		/// <summary>
		/// Column index to text values, one entry per committed row.
		/// </summary>
		private Dictionary<int, List<string>> textColumns = new Dictionary<int, List<string>>();

		/// <summary>
		/// Column index to numeric values, one entry per committed row, with null for a missing
		/// value.
		/// </summary>
		private Dictionary<int, List<double?>> numberColumns = new Dictionary<int, List<double?>>();

		/// <summary>
		/// Column index to flattened path. Entries added as placeholders hold null.
		/// </summary>
		private Dictionary<int, string> columnNames = new Dictionary<int, string>();

		/// <summary>
		/// Keys that FlattenJson skips wherever they appear.
		/// </summary>
		private string[] ignoredKeys = { aeCore.g[3911], aeCore.g[3912], aeCore.g[3913], aeCore.g[3914], aeCore.g[2584] };

		internal List<AnalyticsAccount> accountSummaries = new List<AnalyticsAccount>();
		internal List<ReportingDataAnnotation> annotations = new List<ReportingDataAnnotation>();

		private int maxResults = 50000;

		private Dictionary<string, string> headerLabels = new Dictionary<string, string>() { { aeCore.g[182], aeCore.g[3945] }, { aeCore.g[59], aeCore.g[3946] }, { aeCore.g[208], aeCore.g[3947] }, { aeCore.g[1416], aeCore.g[3948] }, { aeCore.g[2815], aeCore.g[3949] }, { aeCore.g[332], aeCore.g[3950] } };

		public Connector()
		{

		}

		/// <summary>
		/// Registers this instance as Current and keeps the settings pane that the loaders read.
		/// </summary>
		public Connector(WorkbookPane settings)
		{
			Current = this;
			Pane = settings;
		}

		private bool FamilyRequestActive { get; set; }

		///////////////////////////////////////////////////////////////////////////////////////
		/// Connector Authorization                                                          ///
		///////////////////////////////////////////////////////////////////////////////////////

		public string Get_Connector_Name()
		{
			return Connector_Name;
		}

		public string Connector_Set_Authorization_Tokens()
		{
			return ServiceName;
		}

		public NameValueCollection Get_Connection_Names_and_Values()
		{
			return Connector_Auth_Parameters;
		}

		///////////////////////////////////////////////////////////////////////////////////////
		/// Connector Main Functions                                                         ///
		///////////////////////////////////////////////////////////////////////////////////////

		public async Task<object> Get_Specific_Data_From_Family(string request, string connectionName, CancellationTokenSource cts)
		{

			if ((cts.IsCancellationRequested))
			{
				return null;
			}

			FamilyRequestActive = true;
			object result = null;
			if ((request == aeCore.g[2693]))
			{
				result = await AeQ0q5g5k(connectionName, cts);

			}
			else if ((request == aeCore.g[3922]))
			{
				result = await Aew1qk(connectionName, cts);

			}
			else if ((request == aeCore.g[3923]))
			{
				result = await Ae8gxZ(connectionName, cts);

			}
			else if ((request == aeCore.g[3924]))
			{
				result = await AeWq0y(connectionName, cts);
			}

			return result;
		}

		public static string Connector_Name
		{
			get
			{
				// Derived from this class's namespace, with every occurrence of a fixed string
				// removed.
				return typeof(Connector).Namespace.Replace(aeCore.g[367], string.Empty);
			}
		}

		public static NameValueCollection Connector_Auth_Parameters
		{
			get
			{
				// A new collection is built on each read, so callers can change it without
				// affecting later reads.
				return new NameValueCollection() { { aeCore.g[2084], "ᴁ" + aeCore.g[2084] }, { aeCore.g[2710], aeCore.g[3925] }, { aeCore.g[3926], aeCore.g[3927] }, { aeCore.g[3928], aeCore.g[3929] } };
			}
		}

		/// <summary>
		/// Fills accountSummaries, reusing the list cached for the connection when there is one.
		/// Returns null on success or on that cache hit, and otherwise an error string.
		/// </summary>
		internal async Task<string> Load_Account_Summaries(string connectionName, CancellationTokenSource cts)
		{
			if ((cts.IsCancellationRequested))
			{
				return null;
			}

			if (AccountSummariesByConnection.ContainsKey(connectionName))
			{
				accountSummaries = AccountSummariesByConnection[connectionName];
				return null;
			}

			accountSummaries = new List<AnalyticsAccount>();

			string result;
			try
			{
				string separator = aeCore.g[59];

				string url = AeQQ9z1j + aeCore.g[3930];

				// An extra query part is appended only when the pane's setting is non-empty.
				if (!string.IsNullOrEmpty(Pane.Aej2vqX))
				{
					url = url + aeCore.g[3931] + Pane.Aej2vqX;
				}

				string token = await AnalyticsAccounts.GetTokenAsync(connectionName, false, cts);
				if (string.IsNullOrEmpty(token))
				{
					// With no token, no request is sent, and the message names the connection.
					return aeCore.g[3782] + aeCore.MessageSeparator + connectionName;
				}

				string error = null;
				string nextPageToken = null;
				string baseUrl = url;
				// Each page is requested with the same token. The loop ends when no next-page
				// token is found, on an empty or '!' response, or on cancellation.
				do
				{

					string response = await aeCore.SendRequestAsync("GET", url, token, null, "application/json", null, false, 100, aeCore.g[3932], cts).ConfigureAwait(false);
					if (cts.IsCancellationRequested)
					{
						error = aeCore.g[48];
						nextPageToken = null;
					}
					else if (string.IsNullOrEmpty(response))
					{
						nextPageToken = null;
					}
					else if (response.StartsWith('!'))
					{
						error = response;
						nextPageToken = null;
					}
					else
					{
						object[,] table = jsonParser.JsonDecode(response, aeCore.g[3933], aeCore.g[325]);
						// Row 0 of the decoded table holds the column names, so a table with only
						// that row adds no accounts.
						if (table != null && table.GetLength(0) > 1)
						{
							Dictionary<string, int> columns = new Dictionary<string, int>();
							for (int column = 0; column < table.GetLength(1); column++)
							{
								if (table[0, column] != null)
								{
									// Maps each header name to its column. A repeated header name
									// throws here and ends in the catch's message.
									columns.Add(table[0, column].ToString(), column);
								}
							}

							for (int rowIndex = 1; rowIndex < table.GetLength(0); rowIndex++)
							{
								AnalyticsAccount account = new AnalyticsAccount();
								string accountId = AeJq4gj(columns, table, aeCore.g[580], rowIndex);
								if (accountId != null)
								{
									account.Id = accountId.Replace(aeCore.g[3934], aeCore.g[325]);
									account.Name = AeJq4gj(columns, table, aeCore.g[3935], rowIndex);
									account.Properties = new List<AnalyticsProperty>();

									// Property columns are found by probing a prefix plus a
									// suffix: no suffix for the first property, then the separator
									// text plus 1, 2 and so on. The loop stops at the first suffix
									// with no id.
									int propertyCount = 0;
									string suffix = string.Empty;
									while (true)
									{
										string propertyPrefix = aeCore.g[3936] + suffix + separator;
										AnalyticsProperty property = new AnalyticsProperty();
										string propertyId = AeJq4gj(columns, table, propertyPrefix + aeCore.g[3937], rowIndex);
										if (propertyId == null)
										{
											break;
										}
										property.Id = propertyId.Replace(aeCore.g[3938], aeCore.g[325]);
										property.Name = AeJq4gj(columns, table, propertyPrefix + aeCore.g[3935], rowIndex);
										account.Properties.Add(property);
										propertyCount++;
										suffix = aeCore.g[1416] + propertyCount.ToString();
									}

									accountSummaries.Add(account);
								}
							}
						}

						// Stores the same list object each page, so later pages keep adding to the
						// cached entry.
						if (AccountSummariesByConnection.ContainsKey(connectionName))
						{
							AccountSummariesByConnection.Remove(connectionName);
						}
						AccountSummariesByConnection.Add(connectionName, accountSummaries);

						nextPageToken = null;
						// Decodes the response again without a root, to read the next-page token
						// from row 1 of its column.
						table = jsonParser.JsonDecode(response, null);
						if (table != null && table.GetLength(0) > 1)
						{
							for (int column = 0; column < table.GetLength(1); column++)
							{
								if (table[0, column]?.ToString() == aeCore.g[1264])
								{
									nextPageToken = table[1, column]?.ToString();
									break;
								}
							}
						}
					}

					// Rebuilt from baseUrl every time, so page tokens never stack up in the URL.
					url = baseUrl + aeCore.g[1265] + nextPageToken;
				}
				while (string.IsNullOrEmpty(nextPageToken) == false);

				result = error;
			}
			catch
			{
				// Any exception gives the same message as a missing token.
				result = aeCore.g[3782] + aeCore.MessageSeparator + connectionName;
			}

			return result;
		}

		internal async Task<string> Load_Annotations(string connectionName, string viewId, string startDate, string endDate, CancellationTokenSource cts)
		{
			// Cleared before the cancellation check, so a cancelled call still leaves the list
			// empty.
			annotations.Clear();

			if ((cts.IsCancellationRequested))
			{
				return null;
			}

			try
			{
				string url = AeQ1g7yzUrl();

				url = url + viewId + aeCore.g[3940] + startDate + aeCore.g[3941] + endDate + aeCore.g[3942];

				string token = await AnalyticsAccounts.GetTokenAsync(connectionName, false, cts);
				if (string.IsNullOrEmpty(token))
				{
					return aeCore.g[3782] + aeCore.MessageSeparator + connectionName;
				}

				string error = null;
				string nextPageToken = null;
				string baseUrl = url;
				do
				{

					string response = await aeCore.SendRequestAsync("GET", url, token, null, "application/json", null, false, 100, aeCore.g[3943], cts).ConfigureAwait(false);
					if (cts.IsCancellationRequested)
					{
						error = aeCore.g[48];
						nextPageToken = null;
					}
					else if (string.IsNullOrEmpty(response))
					{
						nextPageToken = null;
					}
					else if (response.StartsWith('!'))
					{
						error = response;
						nextPageToken = null;
					}
					else
					{
						// Deserialized with default options, so the JSON names must match the page
						// type's member names exactly, with matching case.
						AnnotationsPage obj = JsonSerializer.Deserialize<AnnotationsPage>(response, (JsonSerializerOptions)null);
						nextPageToken = obj.nextPageToken;
						if (obj.reportingDataAnnotations != null)
						{
							// Annotations from every page are appended in page order.
							annotations.AddRange(obj.reportingDataAnnotations);
						}

					}

					url = baseUrl + aeCore.g[1265] + nextPageToken;
				}
				while (string.IsNullOrEmpty(nextPageToken) == false);

				return error;
			}
			catch (Exception ex)
			{
				// An exception's own message is returned after a fixed prefix.
				return aeCore.g[3944] + aeCore.MessageSeparator + ex.Message;

			}
		}

		private static string AeQ1g7yzUrl()
		{
			return Ae1g7yz + aeCore.g[3939];
		}

		internal async Task<string> Load_Metadata(string connectionName, string propertyId, CancellationTokenSource cts)
		{
			if ((cts.IsCancellationRequested))
			{
				return null;
			}

			// An empty property id falls back to a fixed default, so the cache check below
			// compares against that default.
			if (String.IsNullOrEmpty(propertyId))
			{
				propertyId = aeCore.g[652];
			}

			// AeQX3gG holds the property id whose metadata is loaded. A match returns at once with
			// no request.
			if (AeQX3gG == propertyId)
			{
				return null;
			}
			MetadataByApiName.Clear();
			ApiNamesByDeprecatedName.Clear();
			// Cleared before fetching, so if the load fails early the next call tries again
			// instead of finding a cache hit.
			AeQX3gG = null;

			string url = Ae0qj8kY + aeCore.g[3938] + propertyId + aeCore.g[3951];
			string token = await AnalyticsAccounts.GetTokenAsync(connectionName, false, cts);
			if (string.IsNullOrEmpty(token))
			{
				return aeCore.g[3782] + aeCore.MessageSeparator + connectionName;
			}

			await WaitForRateLimit();

			string tableData = await aeCore.SendRequestAsync("GET", url, token, null, "application/json", null, false, 100, aeCore.g[3952], cts).ConfigureAwait(false);
			if (cts.IsCancellationRequested)
			{
				return aeCore.g[48];
			}

			if (string.IsNullOrEmpty(tableData))
			{
				return "!Error " + aeCore.g[2098];
			}

			if (tableData.StartsWith('!'))
			{
				return tableData;
			}

			// Shared by both tables, so display names are unique across both.
			List<string> usedNames = new List<string>();
			string kwargs_sep = aeCore.g[219];
			string qt = "\"";

			try
			{
				// Rows of the first table all get the same fixed Kind. The second table reads Kind
				// from its own column.
				object[,] table = jsonParser.JsonDecode(tableData, aeCore.g[3789], aeCore.g[325]);
				int rowCount = table.GetLength(0);
				int columnCount = table.GetLength(1);
				for (int i = 1, loopTo = rowCount - 1; i <= loopTo; i++)
				{
					MetadataField item = new MetadataField();
					string tColumnString = null;
					for (int j = 0, loopTo1 = columnCount - 1; j <= loopTo1; j++)
					{
						if ((table[0, j]?.ToString() == aeCore.g[3953]))
						{
							item.ApiName = table[i, j]?.ToString();
							item.Kind = aeCore.g[3954];
						}
						else if (table[0, j]?.ToString() == aeCore.g[3955])
						{
							string tName = table[i, j]?.ToString();
							if (!usedNames.Contains(tName))
							{
								if (tName.Contains(aeCore.g[3956]))
								{
									tName = tName.Replace(aeCore.g[3956], aeCore.g[325]);
								}

								item.UiName = tName;
								usedNames.Add(tName);
							}
							else
							{
								// A repeated display name gets the lowest free numeric suffix. For
								// example, a second "Users" becomes "Users1", and a third becomes
								// "Users2".
								int counter = 1;
								while (usedNames.Contains(tName + counter.ToString()))
									counter += 1;
								item.UiName = tName + counter.ToString();
								usedNames.Add(tName + counter.ToString());
							}

						}
						else if (table[0, j]?.ToString() == aeCore.g[3014])
						{
							string tDescription = table[i, j]?.ToString();
							if (!string.IsNullOrEmpty(tDescription))
							{
								// Quotes the description in CSV style when it holds a quote, the
								// separator or a line break. For example, a "b" becomes "a ""b""".
								if (tDescription.Contains(qt) | tDescription.Contains(kwargs_sep) | tDescription.Contains('\r') | tDescription.Contains('\n'))
								{
									tDescription = qt + tDescription.Replace(qt, qt + qt) + qt;
								}
							}
							item.description = tDescription;
						}
						else if (table[0, j]?.ToString() == aeCore.g[3505])
						{
							item.Category = table[i, j]?.ToString();
						}
						else if (table[0, j]?.ToString() == aeCore.g[3957])
						{
							item.CustomDefinition = table[i, j]?.ToString();
						}
						else
						{
							string tGroup = table[0, j]?.ToString();
							if (tGroup != null && tGroup.StartsWith(aeCore.g[3958]))
							{
								string tGroup1 = table[i, j]?.ToString();
								if ((tGroup1 != null))
								{
									// Maps each older name to item.ApiName as it stands at this
									// point. That is the API name only when its column comes
									// before these columns. The first mapping for a name wins.
									if (!ApiNamesByDeprecatedName.ContainsKey(tGroup1))
									{
										ApiNamesByDeprecatedName.Add(tGroup1, item.ApiName);
									}

									if (string.IsNullOrEmpty(tColumnString))
									{
										tColumnString = tGroup1;
									}
									else
									{
										tColumnString = tColumnString + kwargs_sep + tGroup1;
									}
								}
							}

							// DeprecatedNames is set only when the last column falls into this
							// branch. Otherwise it stays null.
							if (j == columnCount - 1)
							{
								item.DeprecatedNames = tColumnString;
							}
						}

					}

					// The first row for an API name wins, so entries from the first table take
					// precedence over the second.
					if (!MetadataByApiName.ContainsKey(item.ApiName))
					{
						MetadataByApiName.Add(item.ApiName, item);
					}

				}

				// An exception anywhere in either table ends parsing in the empty catch, keeping
				// the entries added so far.
				table = jsonParser.JsonDecode(tableData, aeCore.g[2227], aeCore.g[325]);
				rowCount = table.GetLength(0);
				columnCount = table.GetLength(1);
				for (int i = 1, loopTo2 = rowCount - 1; i <= loopTo2; i++)
				{
					MetadataField item = new MetadataField();
					string tColumnString = null;
					for (int j = 0, loopTo3 = columnCount - 1; j <= loopTo3; j++)
					{
						if ((table[0, j]?.ToString() == aeCore.g[3953]))
						{
							item.ApiName = table[i, j]?.ToString();
							if (item.ApiName.StartsWith(aeCore.g[3959]))
							{
								await Task.Yield();
							}
						}
						else if (table[0, j]?.ToString() == aeCore.g[3955])
						{
							string tName = table[i, j]?.ToString();
							if (!usedNames.Contains(tName))
							{
								item.UiName = tName;
								usedNames.Add(tName);
							}
							else
							{
								int counter = 1;
								while (usedNames.Contains(tName + counter.ToString()))
									counter += 1;
								item.UiName = tName + counter.ToString();
								usedNames.Add(tName + counter.ToString());
							}

						}
						else if (table[0, j]?.ToString() == aeCore.g[3014])
						{
							string tDescription = table[i, j]?.ToString();
							if (!string.IsNullOrEmpty(tDescription))
							{
								if (tDescription.Contains(qt) | tDescription.Contains(kwargs_sep) | tDescription.Contains('\r') | tDescription.Contains('\n'))
								{
									tDescription = qt + tDescription.Replace(qt, qt + qt) + qt;
								}
							}
							item.description = tDescription;
						}
						else if (table[0, j]?.ToString() == aeCore.g[2437])
						{
							item.Kind = table[i, j]?.ToString();
						}
						else if (table[0, j]?.ToString() == aeCore.g[3505])
						{
							item.Category = table[i, j]?.ToString();
						}
						else if (table[0, j]?.ToString() == aeCore.g[3957])
						{
							item.CustomDefinition = table[i, j]?.ToString();
						}
						else
						{
							string tGroup = table[0, j]?.ToString();
							if (tGroup != null && tGroup.StartsWith(aeCore.g[3958]))
							{
								string tGroup1 = table[i, j]?.ToString();
								if ((tGroup1 != null))
								{
									if (!ApiNamesByDeprecatedName.ContainsKey(tGroup1))
									{
										ApiNamesByDeprecatedName.Add(tGroup1, item.ApiName);
									}

									if (string.IsNullOrEmpty(tColumnString))
									{
										tColumnString = tGroup1;
									}
									else
									{
										tColumnString = tColumnString + kwargs_sep + tGroup1;
									}
								}
							}

							if (j == columnCount - 1)
							{
								item.DeprecatedNames = tColumnString;
							}
						}

					}

					if (!MetadataByApiName.ContainsKey(item.ApiName))
					{
						MetadataByApiName.Add(item.ApiName, item);
					}
				}

			}
			catch
			{
			}

			// The three fixed fields are added after parsing, whether or not it succeeded.
			MetadataField currDate = new MetadataField(aeCore.g[3843], aeCore.g[3960], null, aeCore.g[3954], aeCore.g[3961], null);
			MetadataByApiName.Add(currDate.ApiName, currDate);

			MetadataField currTime = new MetadataField(aeCore.g[3844], aeCore.g[3962], null, aeCore.g[3954], aeCore.g[3961], null);
			MetadataByApiName.Add(currTime.ApiName, currTime);

			MetadataField currDateTime = new MetadataField(aeCore.g[3845], aeCore.g[3963], null, aeCore.g[3954], aeCore.g[3961], null);
			MetadataByApiName.Add(currDateTime.ApiName, currDateTime);

			// Recorded only on reaching the end, so a later call for the same property returns
			// straight away.
			AeQX3gG = propertyId;
			return null;
		}
	}
}
