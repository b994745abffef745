/*
 * Implements workflow steps that act on a shared dictionary of named tables, where the working
 * data always sits under the key "ᴁ Current Table" and each step normally replaces it with its
 * output. Steps read their options from StepSettings through the GetSetting family. AeV1gKG fills
 * StepSettings from name=value text. AeqByV and AevWk expand [token] placeholders from ᴁ-prefixed
 * settings or from columns of the current table. Ae6j4x3wq turns date settings into a formatted
 * date. Each step returns null on success, or otherwise an error or status string, which is often
 * '!'-prefixed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia {
	public partial class WorkbookPane : INotifyPropertyChanged {

		private async Task<string> AeJVvw(string parameter, CancellationTokenSource cts) {
			// Creates an empty current table when none exists, so the indexer on the next lines
			// cannot throw KeyNotFoundException; the other steps repeat this guard.
			if (!NamedTables.ContainsKey("ᴁ Current Table")) {
				NamedTables.Add("ᴁ Current Table", new aeTable());
			}
			aeTable currentTable = NamedTables["ᴁ Current Table"];
			// An empty current table is left as it is and counts as success, without calling
			// AeQX1zy.
			if(currentTable.RowCount == 0) {
				return null;
			}
			aeTable result = await currentTable.AeQX1zy(cts);
			// An empty Status means success and the result becomes the current table; otherwise
			// the old table stays and the status is returned.
			if (string.IsNullOrEmpty(result.Status)) {
				NamedTables["ᴁ Current Table"] = result;
			} else {
				return result.Status;
			}
			return null;
		}
		private async Task<string> Ae7xJKX(string parameter, CancellationTokenSource cts) {
			if (!NamedTables.ContainsKey("ᴁ Current Table")) {
				NamedTables.Add("ᴁ Current Table", new aeTable());
			}
			aeTable currentTable = NamedTables["ᴁ Current Table"];
			string sourceName = GetSetting(aeCore.g[636]);
			// Both settings pass through AevWk, so they may hold references or [token]
			// placeholders that are resolved before use.
			sourceName = await AevWk(sourceName, cts);
			string sourceData = GetSetting(aeCore.g[637]);
			sourceData = await AevWk(sourceData, cts);
			aeTable source = null;
			if (!string.IsNullOrEmpty(sourceData)) {
				// inline data takes precedence over a named table
				source = await Ae7jb3gq.Ae0q1zxx(sourceData, cts);
			} else {
				if (!string.IsNullOrEmpty(sourceName)) {
					if (!NamedTables.TryGetValue(sourceName, out source)) {
						// The step fails when a source name is given but no table is registered
						// under it.
						return aeCore.g[704];
					}
				}
			}
			// Reached when both settings are empty, or when parsing the inline data produced null.
			if (source == null) {
				return aeCore.g[705];
			}
			aeTable appended = new aeTable();
			List<string> columns = GetSettingList(aeCore.g[590]);
			bool firstOption = IsSettingTrue(aeCore.g[928]);
			bool secondOption = IsSettingTrue(aeCore.g[929]);
			bool ignoreCase = IsSettingTrue("ignorecase");
			bool fourthOption = IsSettingTrue(aeCore.g[708]);
			bool fifthOption = IsSettingTrue(aeCore.g[706]);
			bool sixthOption = IsSettingTrue(aeCore.g[707]);
			// UpdateFromTable writes into the fresh table `appended` rather than into
			// currentTable.
			string err = await currentTable.UpdateFromTable(source, appended, columns, firstOption, secondOption, ignoreCase, fourthOption, fifthOption, sixthOption, cts);
			// The current table is replaced even when err is non-null, so a failed update still
			// leaves whatever was put into appended.
			NamedTables["ᴁ Current Table"] = appended;
			return err;
		}
		/// <summary>
		/// Sends an HTTP request built from settings and turns the response into the new current
		/// table, decoding it as JSON or as delimited text.
		/// </summary>
		private async Task<string> Ae6j2xvw(string p, CancellationTokenSource cts) {
			string method = GetSetting(aeCore.g[712]);
			string url = await GetReferenceValueAsync(GetSetting(aeCore.g[902]), cts);
			List<string> headerLines = GetSettingList(aeCore.g[930]);
			// A single entry containing '!' is treated as a reference, and its resolved text is
			// split into lines; splitting on each newline character can give empty entries, which
			// the header and body loops below skip.
			if ((headerLines.Count == 1) && (headerLines[0] != null) && (headerLines[0].Contains('!'))) {
				string resolved = await GetReferenceValueAsync(headerLines[0], cts);
				if (!string.IsNullOrEmpty(resolved)) {
					headerLines = resolved.Split(Environment.NewLine.ToCharArray()).ToList();
				}
			}
			string contentType = GetSetting(aeCore.g[931]);
			List<string> bodyLines = GetSettingList(aeCore.g[932]);
			if ((bodyLines.Count == 1) && (bodyLines[0] != null) && (bodyLines[0].Contains('!'))) {
				string resolved = await GetReferenceValueAsync(bodyLines[0], cts);
				if (!string.IsNullOrEmpty(resolved)) {
					bodyLines = resolved.Split(Environment.NewLine.ToCharArray()).ToList();
				}
			}
			string delimiter = GetSetting(aeCore.g[746]);
			// The three checks run one after another rather than as else-if, so each sees the
			// value left by the one before.
			if (delimiter == aeCore.g[933]) {
				delimiter = aeCore.g[219];
			}
			if (delimiter == aeCore.g[934]) {
				delimiter = "\t";
			}
			if (delimiter == aeCore.g[935]) {
				delimiter = aeCore.g[754];
			}
			string format = GetSetting(aeCore.g[816]);
			string jsonPath = GetSetting(aeCore.g[817]);
			NameValueCollection headers = new NameValueCollection();
			foreach (string line in headerLines) {
				// Lines without the g[936] marker are dropped; the header name is the text before
				// the first ':'.
				if (line.Contains(aeCore.g[936])) {
					string key = line.Substring(0, line.IndexOf(':'));
					string value = line.Substring(line.IndexOf(aeCore.g[936])+1)?.Trim();
					headers.Add(key, value);
				}
			}
			StringBuilder body = new StringBuilder();
			// Non-empty lines are joined with newlines, so blank lines vanish; for example
			// ["a","","b"] becomes "a", a newline, then "b".
			foreach (string v in bodyLines) {
				if (!string.IsNullOrEmpty(v)) {
					if (body.Length > 0) {
						body.AppendLine();
					}
					body.Append(v);
				}
			}
			aeTable table = new aeTable();
			string response = await aeCore.SendRequestAsync(method, url, null, headers, contentType, body.ToString(), false, 100, aeCore.g[937], cts).ConfigureAwait(false);
			// An empty response and a '!'-prefixed response both end the step before the current
			// table is touched.
			if (string.IsNullOrEmpty(response)) {
				return aeCore.g[938];
			}
			if (response.StartsWith('!')) {
				return response;
			}

			// A JSON path forces JSON decoding whatever the format. A decode with no columns falls
			// back to aeCore.ErrorTable.
			if ((format == aeCore.g[939]) || !string.IsNullOrEmpty(jsonPath)) {
				object[,] values = aeCore.AeVJJv.JsonDecode(response, jsonPath);
				if ((values != null) && (values.GetLength(1) > 0)) {
					table.AeqQwB(values, true);
				} else {
					table = aeCore.ErrorTable(response);
				}
			} else {
				// Delimited text is read through a stream into rows, with dates in yyyy-MM-dd, '.'
				// as decimal separator and ',' as the other separator passed to Ae3q9xJW.
				if (!string.IsNullOrEmpty(delimiter)) {
					using (Stream stream = aeCore.AeQ0qV3w(response)) {
						List<List<string>> rows = new List<List<string>>();
						using (StreamReader reader = new StreamReader(stream)) {
							rows = aeCore.Ae2kq(reader, delimiter, "yyyy-MM-dd", false, false);
							table.Ae3q9xJW(rows, true, "yyyy-MM-dd", new Dictionary<int, string>(), '.'.ToString(), ','.ToString());
						}
					}
				} else {
					// With no delimiter the raw response is wrapped by ErrorTable; the step still
					// returns null, so that table becomes current.
					table = aeCore.ErrorTable(response);
				}
			}
			NamedTables["ᴁ Current Table"] = table;
			return null;
		}
		/// <summary>
		/// Writes the current table to a text file through Aeq1wGY, then replaces the current table
		/// with one cell holding Aeq1wGY's result string, so later steps see the outcome instead of
		/// the data.
		/// </summary>
		private async Task<string> WriteTextFileStepAsync(string p, bool allowOptions, CancellationTokenSource cts) {
			if (!NamedTables.ContainsKey("ᴁ Current Table")) {
				NamedTables.Add("ᴁ Current Table", new aeTable());
			}
			string result = null;
			string folder = GetSetting(aeCore.g[849]);
			string fileName = GetSetting(aeCore.g[810]);
			if (!string.IsNullOrEmpty(folder)) {
				// Path.Combine returns fileName unchanged when fileName is already rooted.
				fileName = Path.Combine(folder, fileName);
			}
			string delimiter = GetSetting(aeCore.g[746]);
			// One keyword redirects to the g[819] setting, and that value then goes through the
			// same keyword mapping below; GetSetting never returns null, so Equals cannot throw
			// here.
			if (delimiter.Equals(aeCore.g[747], StringComparison.OrdinalIgnoreCase)) {
				delimiter = GetSetting(aeCore.g[819]);
			}
			if (delimiter.Equals(aeCore.g[750], StringComparison.OrdinalIgnoreCase)) {
				delimiter = char.ToString(' ');
			} else if (delimiter.Equals(aeCore.g[751], StringComparison.OrdinalIgnoreCase)) {
				delimiter = char.ToString(',');
			} else if (delimiter.Equals(aeCore.g[752], StringComparison.OrdinalIgnoreCase)) {
				delimiter = "\t";
			} else if (delimiter.Equals(aeCore.g[753], StringComparison.OrdinalIgnoreCase)) {
				delimiter = aeCore.g[754];
			} else if (delimiter.Equals(aeCore.g[755], StringComparison.OrdinalIgnoreCase)) {
				delimiter = Environment.NewLine;
			}
			string dateFormat = GetSetting(aeCore.g[811]);
			bool firstOption = false;
			bool secondOption = false;
			// Without allowOptions both flags stay false whatever the settings hold.
			if (allowOptions) {
				firstOption = IsSettingTrue(aeCore.g[812]);
				secondOption = IsSettingTrue(aeCore.g[813]);
			}
			if (string.IsNullOrEmpty(dateFormat)) {
				dateFormat = "yyyy-MM-dd";
			}
			result = await NamedTables["ᴁ Current Table"].Aeq1wGY(fileName, delimiter, firstOption, secondOption, dateFormat, cts);
			aeTable resultTable = new aeTable();
			resultTable.addColumn(new string[1] { result }, aeCore.g[940]);
			NamedTables["ᴁ Current Table"] = resultTable;
			// Only a '!'-prefixed result is reported as an error; any other text stays in the
			// result table while the step returns null.
			if ((result != null) && !result.StartsWith('!')) {
				result = null;
			}
			return result;
		}

		private async Task<string> Aeqzz2x(string p, CancellationTokenSource cts) {
			if (!NamedTables.ContainsKey("ᴁ Current Table")) {
				NamedTables.Add("ᴁ Current Table", new aeTable());
			}
			aeTable currentTable = NamedTables["ᴁ Current Table"];
			string name = GetSetting(aeCore.g[807]);
			string readFrom = GetSetting(aeCore.g[808]);
			// Both settings are required; when either is empty the step fails with g[809].
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(readFrom)) {
				return aeCore.g[809];
			}
			string dateFormat = GetSetting(aeCore.g[811]);
			string tableName = null;
			if (string.IsNullOrEmpty(tableName)) {
				tableName = name;
			}
			if (string.IsNullOrEmpty(tableName)) {
				return aeCore.g[941];
			}
			string source = null;
			if (string.IsNullOrEmpty(source)) {
				source = readFrom;
			}
			if (string.IsNullOrEmpty(source)) {
				return aeCore.g[942] + readFrom;
			}
			// The current table, target name, source and date format are all handed to
			// aeCore.Ae4v4wy, whose string is the step's result.
			string result = await aeCore.Ae4v4wy(this, currentTable, tableName, source, dateFormat, cts);
			// Cancellation overrides whatever Ae4v4wy returned with g[48].
			if (cts.IsCancellationRequested) {
				result = aeCore.g[48];
			}
			return result;
		}
		private async Task<string> WriteSheetStepAsync(bool allowOptions, CancellationTokenSource cts) {
			if (!NamedTables.ContainsKey("ᴁ Current Table")) {
				NamedTables.Add("ᴁ Current Table", new aeTable());
			}
			aeTable currentTable = NamedTables["ᴁ Current Table"];
			string targetName = GetSetting(aeCore.g[637]);
			// The target is resolved and mapped, then coerced to a valid sheet name; only an empty
			// name fails the step.
			targetName = await AevWk(targetName, cts);
			targetName = AeCoerceSpreadsheetName(targetName);
			if (string.IsNullOrEmpty(targetName)) {
				return aeCore.g[638];
			}
			bool defaultSheet = false; //set when no sheet name is given
			string sheetName = GetSetting(aeCore.g[346]);
			// A missing sheet name falls back to g[345], and defaultSheet tells AeQ9bg3y that no
			// name was given.
			if (string.IsNullOrEmpty(sheetName)) {
				defaultSheet = true;
				sheetName = aeCore.g[345];
			}
			bool firstOption = IsSettingTrue(aeCore.g[943]);
			bool secondOption = IsSettingTrue(aeCore.g[812]);
			bool thirdOption = IsSettingTrue(aeCore.g[340]);
			bool fourthOption = IsSettingTrue(aeCore.g[813]);
			bool fifthOption = IsSettingTrue(aeCore.g[944]);
			bool sixthOption = IsSettingTrue(aeCore.g[945]);
			string optionText = GetSetting(aeCore.g[946]);
			bool seventhOption = IsSettingTrue(aeCore.g[947]);
			// Without allowOptions five of the settings are cleared; the first three options
			// always apply.
			if (!allowOptions) {
				fifthOption = false;
				fourthOption = false;
				sixthOption = false;
				optionText = null;
				seventhOption = false;
			}

			string err = await Ae7jb3gq.AeQ9bg3y(targetName, sheetName, secondOption, thirdOption, firstOption, defaultSheet, currentTable, fifthOption, fourthOption, sixthOption, optionText, seventhOption, cts);

			// On success, and only for targets not starting with ᴁ, a "g[948]target!sheet" string
			// is passed to Ae5vj1jK.
			if (string.IsNullOrEmpty(err) || !err.StartsWith('!')) {
				if (!targetName.StartsWith("ᴁ")) {
					aeCore.Ae5vj1jK.AeJ3y3jJ(string.Format("{0}{1}!{2}", aeCore.g[948], targetName, sheetName));
				}
			}
			// The sheet lists are re-read even when the write failed.
			await Ae7jb3gq.ReadSheetListsAsync(cts);
			return err;
		}
		/// <summary>
		/// Resets StepSettings to only its ᴁ-prefixed entries; those are the entries that AeV1gKG
		/// and AeqByV use as token sources, so they carry over while ordinary settings are dropped.
		/// A null StepSettings stays null.
		/// </summary>
		private void Aeqwb2x() {
			if (StepSettings != null) {
				Dictionary<string, object> kept = new();
				foreach (string key in StepSettings.Keys) {
					if ((key != null) && key.StartsWith("ᴁ", StringComparison.Ordinal)) {
						kept.Add(key, StepSettings[key]);
					}
				}
				StepSettings = kept;
			}
		}
		/// <summary>
		/// Parses "name=value" into StepSettings and always returns null; text with no '=' or with
		/// '=' first is ignored, and the value is everything after the first '='.
		/// </summary>
		private string AeV1gKG(string assignment) {
			int separator = assignment.IndexOf('=');
			if (separator < 1) {
				return null;
			}
			string name = assignment.Substring(0, separator);
			string value = assignment.Substring(separator + 1);
			if (string.IsNullOrWhiteSpace(name)) {
				return null;
			}
			// These three names are stored raw, replacing any earlier value, with no expansion or
			// list building.
			if ((name == aeCore.g[736]) || (name == aeCore.g[837]) || (name == aeCore.g[838])) {
				StepSettings.Remove(name); //overwrite an existing setting
				StepSettings.Add(name, value);
				return null;
			} else if (value.StartsWith(char.ToString('{')) && value.EndsWith(char.ToString('}'))) {
				bool found = false;
				foreach (var key in StepSettings.Keys) {
					if (!string.IsNullOrEmpty(key)) {
						if (key.StartsWith("ᴁ", StringComparison.Ordinal)) {
							string token = "{" + key.Substring(1) + "}";
							if (value.Contains(token)) {
								found = true;
								object existing = StepSettings[key];
								if (existing.GetType() == typeof(List<string>)) {
									StepSettings.Remove(name); //overwrite an existing setting
									// The same list object is stored under both keys, so the two
									// entries share one list.
									StepSettings.Add(name, existing);
									break;
								} else if (existing.GetType() == typeof(string)) {
									StepSettings.Remove(name); //overwrite an existing setting
									StepSettings.Add(name, new List<string> { (string)existing });
									break;
								}
							}
						}
					}
				}
				if (!found) {
					aeTable currentTable = NamedTables["ᴁ Current Table"];
					int columnCount = currentTable.ColumnNames.Count;
					for (int column = 0; column < columnCount; column++) {
						// A matching column stores all its values; for example "{Price}" with a
						// three-row Price column gives a three-item list.
						string token = "{" + currentTable.GetColumnLabel(column) + "}";
						if (value.Contains(token)) {
							found = true;
							List<string> columnValues = currentTable.ColumnAsText(column).ToList();
							StepSettings.Remove(name); //overwrite an existing setting
							StepSettings.Add(name, columnValues);
							break;
						}
					}
				}
				if (!found) {
					StepSettings.Remove(name); //overwrite an existing setting
					StepSettings.Add(name, value);
				}
				return null;
			}

			//Do one mapping on the value just to make it more extensible and useful
			value = AeqByV(value);

			// A repeated name collects its values into a list
			if (StepSettings.TryGetValue(name, out object current)) {
				// A repeated name turns into a list; for example "x=1" then "x=2" leaves
				// ["1","2"].
				if (current.GetType() == typeof(string)) {
					List<string> values = new List<string>();
					values.Add((string)current);
					values.Add(value);
					StepSettings.Remove(name); //overwrite an existing setting
					StepSettings.Add(name, values);
				} else if (current.GetType() == typeof(List<string>)) {
					// The list is copied before adding, so a list shared with a ᴁ entry is not
					// changed.
					List<string> values = new((List<string>)current);
					values.Add(value);
					StepSettings.Remove(name); //overwrite an existing setting
					StepSettings.Add(name, values);
				}
			} else { //Create a simple assignment
				StepSettings.Add(name, value);
			}
			return null;
		}
		/// <summary>
		/// Replaces [token] placeholders in value, trying ᴁ-prefixed settings first and
		/// current-table columns second; every occurrence of a token is replaced. For example, with
		/// StepSettings["ᴁday"]="Mon", "Report [day]" becomes "Report Mon".
		/// </summary>
		internal string AeqByV(string value) {
			//Unmap the value from a string
			if (string.IsNullOrEmpty(value)) {
				return value;
			}
			string mapped = value;
			// Only the first '[' and first ']' are compared, so "]x[" is returned unmapped.
			if (mapped.Contains('[') && mapped.Contains(']') && (mapped.IndexOf('[') < mapped.IndexOf(']'))) {
				// Check if there are any existing tokens
				foreach (string key in StepSettings.Keys) {
					if (key.StartsWith("ᴁ", StringComparison.Ordinal)) {
						string token = "[" + key.Substring(1) + "]";
						if (mapped.Contains(token)) {
							object tokenValue = StepSettings[key];
							if (tokenValue.GetType() == typeof(List<string>)) {
								// only the first value of a list is used
								List<string> l = (List<string>)tokenValue;
								string s = string.Empty;
								if (l.Count > 0) {
									s = l[0];
								}
								mapped = mapped.Replace(token, s);
								// The loop goes on only while both brackets remain; otherwise it
								// stops early.
								if (!mapped.Contains('[')) {
									break;
								} else if (mapped.Contains(']')) {
									continue;
								}
								break; //NB: If this happens break to prevent a deadloop
							} else if (tokenValue.GetType() == typeof(string)) {
								// do a straight replacement
								string text = (string)tokenValue;
								if (string.IsNullOrEmpty(text)) {
									text = string.Empty;
								}
								mapped = mapped.Replace(token, text);
								if (!mapped.Contains('[')) {
									break;
								} else if (!mapped.Contains(']')) {
									break;
								}
							}
						}
					}
				}
				//Check all table columns now
				if (mapped.Contains('[') && mapped.Contains(']') && (mapped.IndexOf('[') < mapped.IndexOf(']'))) {
					// Each matching column contributes its first value, or an empty string when
					// the column has no rows.
					aeTable currentTable = NamedTables["ᴁ Current Table"];
					int columnCount = currentTable.ColumnNames.Count;
					for (int column = 0; column < columnCount; column++) {
						string token = "[" + currentTable.GetColumnLabel(column) + "]";
						if (mapped.Contains(token)) {
							List<string> columnValues = currentTable.ColumnAsText(column).ToList();
							// only the first value of the column is used
							string first = string.Empty;
							if (columnValues.Count > 0) {
								first = columnValues[0];
							}
							mapped = mapped.Replace(token, first);
							if (!mapped.Contains('[') || !mapped.Contains(']')) {
								break; //NB: If this happens break to prevent a deadloop
							}
						}
					}
				}
			}
			return mapped;
		}
		/// <summary>
		/// Returns null once cancellation is requested; otherwise a value that Ae5jZ5j3w accepts is
		/// first resolved by AewgK, and the resolved text is then bracket-mapped.
		/// </summary>
		internal async Task<string> AevWk(string value, CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return null;
			}
			if (aeCore.Ae5jZ5j3w(value)) {
				value = await Ae7jb3gq.AewgK(value, cts);
			}
			value = AeqByV(value);
			return value;
		}

		/// <summary>
		/// Limits the name to 31 characters before replacing each forbidden character with '_'; for
		/// example "Sales/Q1 [draft]" becomes "Sales_Q1 _draft_".
		/// </summary>
		private string AeCoerceSpreadsheetName(string name) {
			//Replace all characters that Excel doesn't like, such as: : \ / ? * [ ]
			if (string.IsNullOrEmpty(name)) {
				return name;
			}
			StringBuilder coerced;
			if (name.Length <= 31) {
				coerced = new StringBuilder(name);
			} else {
				coerced = new StringBuilder(name, 0, 31, 31);
			}
			for (int index = 0; index < coerced.Length; index++) {
				if (coerced[index] == ':' || coerced[index] == '\\' || coerced[index] == '/' || coerced[index] == '?' || coerced[index] == '*' || coerced[index] == '[' || coerced[index] == ']') {
					coerced[index] = '_';
				}
			}
			return coerced.ToString();
		}
		/// <summary>
		/// Never returns null: a missing or null setting gives an empty string, a list gives its
		/// first item or an empty string, and any other type gives ToString().
		/// </summary>
		internal string GetSetting(string name) {
			if (StepSettings.TryGetValue(name, out object obj)) {
				if (obj == null) {
					return string.Empty;
				}
				if (obj.GetType() == typeof(string)) {
					return (string)obj;
				} else if (obj.GetType() == typeof(List<string>)) {
					if (((List<string>)obj).Count > 0) {
						return ((List<string>)obj)[0];
					}
					return string.Empty;
				} else {
					return obj.ToString();
				}
			}
			return string.Empty;
		}
		/// <summary>
		/// Same as GetSetting(name), except that a stored DateTime is formatted with format.
		/// </summary>
		internal string GetSetting(string name, string format) {
			if (StepSettings.TryGetValue(name, out object obj)) {
				if (obj == null) {
					return string.Empty;
				}
				if (obj.GetType() == typeof(string)) {
					return (string)obj;
				} else if (obj.GetType() == typeof(List<string>)) {
					if (((List<string>)obj).Count > 0) {
						return ((List<string>)obj)[0];
					}
					return string.Empty;
				} else if (obj.GetType() == typeof(DateTime)) {
					return ((DateTime)obj).ToString(format);
				} else {
					return obj.ToString();
				}
			}
			return string.Empty;
		}
		internal bool IsSettingTrue(string name) {
			// True only for a string value equal to g[175], ignoring case; a list is false even
			// when its first item matches.
			if (StepSettings.TryGetValue(name, out object obj) && string.Equals(obj as string, aeCore.g[175], StringComparison.InvariantCultureIgnoreCase)) {
				return true;
			}
			return false;
		}
		internal bool HasSetting(string name) {
			if (StepSettings.ContainsKey(name)) {
				return true;
			} else {
				return false;
			}
		}
		/// <summary>
		/// A string is parsed, giving 0 when it fails; a list gives its first parseable item, so
		/// ["a","7","9"] gives 7; an int is returned as it is; anything else gives 0.
		/// </summary>
		internal int GetSettingInt(string name) {
			if (StepSettings.TryGetValue(name, out object obj)) {
				if (obj.GetType() == typeof(string)) {
					if (int.TryParse((string)obj, out int number)) {
						return number;
					} else {
						return 0;
					}
				} else if (obj.GetType() == typeof(List<string>)) {
					foreach (string v in (List<string>)obj) {
						if (int.TryParse(v, out int number)) {
							return number;
						}
					}
					return 0;
				} else if (obj.GetType() == typeof(int)) {
					return (int)obj;
				}
			}
			return 0;
		}
		/// <summary>
		/// Collects every parseable integer, so ["1","x","3"] gives [1,3]; a stored List&lt;int&gt;
		/// is returned as the same instance.
		/// </summary>
		internal List<int> Ae1j5qgX(string name) {
			if (StepSettings.TryGetValue(name, out object obj)) {
				if (obj.GetType() == typeof(string)) {
					List<int> numbers = new();
					if (int.TryParse((string)obj, out int number)) {
						numbers.Add(number);
					}
					return numbers;
				} else if (obj.GetType() == typeof(List<string>)) {
					List<int> numbers = new();
					foreach (string v in (List<string>)obj) {
						if (int.TryParse(v, out int number)) {
							numbers.Add(number);
						}
					}
					return numbers;
				} else if (obj.GetType() == typeof(int)) {
					return new List<int> { (int)obj };
				} else if (obj.GetType() == typeof(List<int>)) {
					return (List<int>)obj;
				}
			}
			return new List<int>();
		}
		/// <summary>
		/// A stored list is returned as the same instance, so changing it changes StepSettings; a
		/// string is wrapped in a new list, and any other type gives an empty list.
		/// </summary>
		internal List<string> GetSettingList(string name) {
			if (StepSettings.TryGetValue(name, out object obj)) {
				if (obj.GetType() == typeof(string)) {
					return new List<string> { (string)obj };
				} else if (obj.GetType() == typeof(List<string>)) {
					return (List<string>)obj;
				}
			}
			return new List<string>();
		}
		internal string Ae0qw5xK(string name) {  //return the values of 'name' as a comma separated line
			if (StepSettings.TryGetValue(name, out object obj)) {
				if (obj.GetType() == typeof(string)) {
					return (string)obj;
				} else if (obj.GetType() == typeof(List<string>)) {
					// Each list item is quoted by AebKZQ when needed, so ["a","b,c"] becomes
					// a,"b,c"; a single string is returned unquoted.
					List<string> values = (List<string>)obj;
					string line = string.Empty;
					foreach (string item in values) {
						if (!string.IsNullOrEmpty(line)) {
							line += ",";
						}
						line += AebKZQ(item);
					}
					return line;
				} else {
					return string.Empty;
				}
			} else {
				return string.Empty;
			}
		}
		/// <summary>
		/// CSV-style quoting: a value with a quote or comma is wrapped in quotes and its quotes
		/// doubled, so say "hi", x becomes "say ""hi"", x".
		/// </summary>
		internal string AebKZQ(string v) {
			if (v.Contains(char.ToString('"')) || v.Contains(char.ToString(','))) {
				return '"' + v.Replace(char.ToString('"'), '"' + char.ToString('"')) + '"';
			} else {
				return v;
			}
		}
		/// <summary>
		/// Chooses a date by priority: the g[949] text as given, then a relative keyword in g[950],
		/// then the g[951] value with g[952] as fallback. Returns null once cancelled, and g[325]
		/// when nothing applies.
		/// </summary>
		internal async Task<string> Ae6j4x3wq(string format, CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return null;
			}
			((string fixedDate, string relativeDate), string dateValue) = (
				(GetSetting(aeCore.g[949]),
					GetSetting(aeCore.g[950])),
				GetSetting(aeCore.g[951], format)
			);
			// Both date settings are read with format, so a stored DateTime comes back already
			// formatted.
			if (string.IsNullOrEmpty(dateValue)) {
				dateValue = GetSetting(aeCore.g[952], format);
			}
			if (!string.IsNullOrEmpty(fixedDate)) {
				return fixedDate;
			} else if (!string.IsNullOrEmpty(relativeDate)) {
				DateTime today = DateTime.Today;
				if (relativeDate.Equals(aeCore.g[423], StringComparison.Ordinal)) {
					return today.ToString(format); //Today
				} else if (relativeDate.Equals(aeCore.g[424], StringComparison.Ordinal)) {
					return today.AddDays(-1).ToString(format); //Yesterday
				} else if (relativeDate.Equals(aeCore.g[425], StringComparison.Ordinal)) {
					// DayOfWeek counts Sunday as 0, so on a Wednesday (3) this goes back 3 days.
					return today.AddDays(0 - (int)today.DayOfWeek).ToString(format); //This week starting Sunday
				} else if (relativeDate.Equals(aeCore.g[426], StringComparison.Ordinal)) {
					// 1 minus the weekday gives the offset to Monday; Sunday gives +1, so 7 is
					// taken off to reach the Monday six days before, while Wednesday gives -2.
					int offset = 1 - (int)today.DayOfWeek;
					if (offset > 0) {
						offset -= 7;
					}
					return today.AddDays(offset).ToString(format); //This week starting Monday
				} else if (relativeDate.StartsWith(aeCore.g[427], StringComparison.Ordinal)) {
					// Goes back to day 1; on the 17th this adds -16.
					return today.AddDays(1 - today.Day).ToString(format); //This month
				} else if (relativeDate.StartsWith(aeCore.g[428], StringComparison.Ordinal)) {
					int month = today.Month;
					if (month < 4) {
						return new DateTime(today.Year, 1, 1).ToString(format); //This quarter Jan to Mar
					} else if (month < 7) {
						return new DateTime(today.Year, 4, 1).ToString(format); //This quarter Apr to Jun
					} else if (month < 10) {
						return new DateTime(today.Year, 7, 1).ToString(format); //This quarter Jul to Sep
					} else {
						return new DateTime(today.Year, 10, 1).ToString(format); //This quarter Oct to Dec
					}
				} else if (relativeDate.StartsWith(aeCore.g[429], StringComparison.Ordinal)) {
					return new DateTime(today.Year, 1, 1).ToString(format); //This year
				} else if (relativeDate.Equals(aeCore.g[430], StringComparison.Ordinal)) {
					// One week before the most recent Sunday.
					return today.AddDays(0 - (int)today.DayOfWeek - 7).ToString(format); //Last week starting Sunday
				} else if (relativeDate.Equals(aeCore.g[431], StringComparison.Ordinal)) {
					int offset = 1 - (int)today.DayOfWeek;
					if (offset > 0) {
						offset -= 7;
					}
					return today.AddDays(offset - 7).ToString(format); //Last week starting Monday
				} else if (relativeDate.Equals(aeCore.g[432], StringComparison.Ordinal)) {
					// Moves to day 1 first, then back one month, giving the first day of the
					// previous month.
					return today.AddDays(1 - today.Day).AddMonths(-1).ToString(format); //Last month
				} else if (relativeDate.StartsWith(aeCore.g[433], StringComparison.Ordinal)) {
					int month = today.Month;
					// January to March maps to 1 October of the year before.
					if (month < 4) {
						return new DateTime(today.Year - 1, 10, 1).ToString(format); //Last quarter Oct to Dec
					} else if (month < 7) {
						return new DateTime(today.Year, 1, 1).ToString(format); //Last quarter Jan to Mar
					} else if (month < 10) {
						return new DateTime(today.Year, 4, 1).ToString(format); //Last quarter Apr to Jun
					} else {
						return new DateTime(today.Year, 7, 1).ToString(format); //Last quarter Jul to Sep
					}
				} else if (relativeDate.StartsWith(aeCore.g[434], StringComparison.Ordinal)) {
					return new DateTime(today.Year - 1, 1, 1).ToString(format); //Last year
				}
			} else if (!string.IsNullOrEmpty(dateValue)) {
				// A value containing '!' is resolved through GetReferenceValueAsync and not returned as text.
				if (dateValue.Contains('!')) {
					return await GetReferenceValueAsync(dateValue, aeCore.g[953], cts);
				} else {
					return dateValue;
				}
			}
			return aeCore.g[325];
		}
	}
}
