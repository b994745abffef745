/*
 * Builds request text from the step settings held in Pane.StepSettings, where a setting value may
 * be a string or a List<string>. The single-builder helpers append one setting to a StringBuilder,
 * a NameValueCollection or a JSON-like fragment. The List<StringBuilder> helpers instead let a
 * multi-valued setting fan one request out into several. Each helper returns the collection it was
 * given, or a new list when it expands, so calls can be chained. ReadCellReference first resolves
 * placeholders through AeJXyY and then reads a worksheet cell of the active workbook through Excel
 * interop.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;

using ExcelDna.Integration;

namespace PririTia.quameMex {
	partial class Connector {
		/// <summary>
		/// Returns empty for a null or empty reference. Text without an aeCore.g[190] separator
		/// comes back as resolved. Otherwise the part before the first separator names the sheet
		/// and the rest is the cell address.
		/// </summary>
		internal string ReadCellReference(string reference, string format) {
			if (string.IsNullOrEmpty(reference))
				return string.Empty;
			var resolved = AeJXyY(reference) ?? string.Empty;
			int separator = resolved.IndexOf(aeCore.g[190]);
			if (separator < 0)
				return resolved;

			try {
				// The sheet name loses one leading aeCore.g[174] and every aeCore.g[168]. The
				// address is upper-cased and cut at aeCore.g[936], so the lookup matches cells
				// whatever the case.
				string sheetName = resolved.Substring(0, separator);
				if (sheetName.StartsWith(aeCore.g[174]))
					sheetName = sheetName.Substring(1);
				if (sheetName.Contains(aeCore.g[168]))
					sheetName = sheetName.Replace(aeCore.g[168], string.Empty);
				string address = resolved.Substring(separator + 1).ToUpper();
				if (address.Contains(aeCore.g[936]))
					address = address.Substring(0, address.IndexOf(aeCore.g[936]));
				// Sheet names are compared case-insensitively by upper-casing both sides, and the
				// first match wins.
				foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in ((Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application).ActiveWorkbook.Worksheets) {
					if (sheet.Name.ToUpper() == sheetName.ToUpper()) {
						Microsoft.Office.Interop.Excel.Range range = sheet.get_Range(address, address);
						if (range == null)
							return string.Empty;
						object value = range.Value;
						if (value == null)
							return string.Empty;
						// A multi-cell range yields an array of values, which is returned as empty
						// rather than as one value.
						if (value.GetType().IsArray)
							return string.Empty;
						if (value.GetType().IsArray == false && value.GetType() == typeof(string))
							return (string)value;
						else if (value.GetType().IsArray == false && value.GetType() == typeof(DateTime))
							return ((DateTime)value).ToString(format);
						else
							return value.ToString();
					}
				}
			} catch {
			}
			// Reached when no sheet matches or when an interop call throws. The resolved text is
			// then handed back as it is.
			return resolved;
		}

		/// <summary>
		/// A p wrapped in aeCore.g[170] and aeCore.g[171] is compared against each settings key
		/// that starts with ae, with the key's first character dropped. For example, a key "Xabc"
		/// matches the wrapped text "abc". On a match the setting's value is returned: a string
		/// directly, the first entry of a list, null for an empty list, or ToString for any other
		/// type. Any other p comes back unchanged.
		/// </summary>
		internal string AeJXyY(string p) {
			if (p.StartsWith(aeCore.g[170]) && p.EndsWith(aeCore.g[171]))
				foreach (string key in Pane.StepSettings.Keys)
					if (key.StartsWith(ae)) {
						string p0 = aeCore.g[170] + key.Substring(1) + aeCore.g[171];
						if (p == p0) {
							object o = Pane.StepSettings[key];
							if (o.GetType() == typeof(List<string>)) {
								List<string> ol = (List<string>)o;
								if (ol.Count > 0)
									return ol[0];
								else
									return null;
							} else if (o.GetType() == typeof(string))
								return (string)o;
							else
								return o.ToString();
						}
					}
			return p;
		}

		/// <summary>
		/// Wraps an error text in a one-column aeTable headed aeCore.g[172]. The table also carries
		/// the text in Ae5vgBY, and the method returns the table's object form so the error travels
		/// like ordinary table output.
		/// </summary>
		private object[] AeJWzb(string err) {
			aeTable table = new aeTable();
			string[] values = { err };
			table.addColumn(values, aeCore.g[172]);
			table.Ae5vgBY = values[0];
			return table.objects();
		}

		/// <summary>
		/// Appends the bare value only. A list contributes its first entry, and a missing key, an
		/// empty list or another type appends nothing.
		/// </summary>
		private StringBuilder AppendSettingValue(StringBuilder q, string key) {
			if (Pane.StepSettings.ContainsKey(key)) {
				if (Pane.StepSettings[key].GetType() == typeof(string)) {
					q.Append((string)Pane.StepSettings[key]);
				} else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0) {
					q.Append(((List<string>)Pane.StepSettings[key])[0]);
				}
			}
			return q;
		}

		private StringBuilder Aexq9k7y(StringBuilder q, string p) {
			// The first parameter gets aeCore.g[260] as its separator. Once the builder already
			// contains that text, every later parameter uses aeCore.g[259] instead, so the order
			// of calls decides which parameter comes first.
			string separator = aeCore.g[260];
			if (q.ToString().Contains(separator))
				separator = aeCore.g[259];
			q.Append(separator).Append(p);
			return q;
		}

		/// <summary>
		/// Writes name, aeCore.g[174] and the setting's value. A list setting contributes only its
		/// first entry, and a missing key or an empty list leaves q untouched.
		/// </summary>
		private StringBuilder AppendQueryParameter(StringBuilder q, string name, string key) {
			string separator = aeCore.g[260];
			if (q.ToString().Contains(separator))
				separator = aeCore.g[259];
			if (Pane.StepSettings.ContainsKey(key)) {
				if (Pane.StepSettings[key].GetType() == typeof(string)) {
					q.Append(separator).Append(name);
					q.Append(aeCore.g[174]).Append((string)Pane.StepSettings[key]);
				} else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0) {
					q.Append(separator).Append(name);
					q.Append(aeCore.g[174]).Append(((List<string>)Pane.StepSettings[key])[0]);
				}
			}
			return q;
		}

		/// <summary>
		/// Same as the named overload, but the key itself serves as the parameter name.
		/// </summary>
		private StringBuilder AppendQueryParameter(StringBuilder q, string key) {
			string separator = aeCore.g[260];
			if (q.ToString().Contains(separator))
				separator = aeCore.g[259];
			if (Pane.StepSettings.ContainsKey(key)) {
				if (Pane.StepSettings[key].GetType() == typeof(string)) {
					q.Append(separator).Append(key);
					q.Append(aeCore.g[174]).Append((string)Pane.StepSettings[key]);
				} else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0) {
					q.Append(separator).Append(key);
					q.Append(aeCore.g[174]).Append(((List<string>)Pane.StepSettings[key])[0]);
				}
			}
			return q;
		}

		/// <summary>
		/// Unlike AppendQueryParameter, every entry of a list setting is kept. The entries are
		/// joined with aeCore.g[219], so the list [a, b] gives the key, aeCore.g[174], then a,
		/// aeCore.g[219], b.
		/// </summary>
		private StringBuilder AeQ0bG3x(StringBuilder q, string key) {
			string separator = aeCore.g[260];
			if (q.ToString().Contains(separator))
				separator = aeCore.g[259];
			if (Pane.StepSettings.ContainsKey(key)) {
				if (Pane.StepSettings[key].GetType() == typeof(string)) {
					q.Append(separator).Append(key);
					q.Append(aeCore.g[174]).Append((string)Pane.StepSettings[key]);
				} else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0) {
					q.Append(separator).Append(key).Append(aeCore.g[174]);
					var joined = new StringBuilder();
					foreach (var item in (List<string>)Pane.StepSettings[key]) {
						if (joined.Length > 0)
							joined.Append(aeCore.g[219]);
						joined.Append(item);
					}

					q.Append(joined);
				}
			}
			return q;
		}

		/// <summary>
		/// Both keys must exist and hold the same kind of value. A string paired with a list, or
		/// either list empty, appends nothing. The two values are joined with aeCore.g[287] under
		/// one name.
		/// </summary>
		private StringBuilder AppendQueryParameter(StringBuilder q, string name, string key, string secondKey) {
			string separator = aeCore.g[260];
			if (q.ToString().Contains(separator))
				separator = aeCore.g[259];
			if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings.ContainsKey(secondKey)) {
				if (Pane.StepSettings[key].GetType() == typeof(string) && Pane.StepSettings[secondKey].GetType() == typeof(string)) {
					q.Append(separator).Append(name);
					q.Append(aeCore.g[174]).Append((string)Pane.StepSettings[key]);
					q.Append(aeCore.g[287]).Append((string)Pane.StepSettings[secondKey]);
				} else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && Pane.StepSettings[secondKey].GetType() == typeof(List<string>)
					&& ((List<string>)Pane.StepSettings[key]).Count > 0 && ((List<string>)Pane.StepSettings[secondKey]).Count > 0) {
					q.Append(separator).Append(name);
					q.Append(aeCore.g[174]).Append(((List<string>)Pane.StepSettings[key])[0]);
					q.Append(aeCore.g[287]).Append(((List<string>)Pane.StepSettings[secondKey])[0]);
				}
			}
			return q;
		}

		private StringBuilder AppendText(StringBuilder sb,string p) {
			sb.Append(p);
			return sb;
		}

		private List<StringBuilder> AppendToEach(List<StringBuilder> q, string p) {
			foreach (StringBuilder sb in q)
				sb.Append(p);
			return q;
		}

		/// <summary>
		/// A string setting or a one-entry list is appended to every builder. A longer list applied
		/// to a single builder splits it: the list [a, b, c] on "x" gives three new builders "xa",
		/// "xb" and "xc", and the original stays as it is.
		/// </summary>
		private List<StringBuilder> AppendSettingValueToEach(List<StringBuilder> q, string key) {
			if (Pane.StepSettings.ContainsKey(key)) {
				if (Pane.StepSettings[key].GetType() == typeof(string)) {
					for (int i = 0; i < q.Count; i++)
						q[i].Append((string)Pane.StepSettings[key]);
					return q;
				} else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0) {
					List<string> values = (List<string>)Pane.StepSettings[key];
					if (values.Count == 1) {
						for (int i = 0; i < q.Count; i++)
							q[i].Append(values[0]);
						return q;
					} else if (q.Count == 1) {
						List<StringBuilder> expanded = new List<StringBuilder>();
						for (int i = 0; i < values.Count; i++) {
							StringBuilder sb = new StringBuilder();
							sb.Append(q[0]);
							sb.Append(values[i]);
							expanded.Add(sb);
						}
						return expanded;
					} else
						for (int i = 0; i < values.Count; i++) {
							if (i < q.Count)
								q[i].Append(values[i]);
						}
					return q;
				}
			}
			return q;
		}

		private List<StringBuilder> AeJj0bj(List<StringBuilder> q, string p) {
			for (int i = 0; i < q.Count; i++) {
				// The separator is chosen per builder, so builders that already hold parameters
				// get aeCore.g[259] while empty ones still start with aeCore.g[260].
				string separator = aeCore.g[260];
				if (q[i].ToString().Contains(separator))
					separator = aeCore.g[259];
				q[i].Append(separator).Append(p);
			}
			return q;
		}

		/// <summary>
		/// Like AppendSettingValueToEach, but appends key, aeCore.g[174] and value, choosing the separator per
		/// builder.
		/// </summary>
		private List<StringBuilder> AeQ0bG3x(List<StringBuilder> q, string key) {
			if (Pane.StepSettings.ContainsKey(key)) {
				if (Pane.StepSettings[key].GetType() == typeof(string)) {
					for (int i = 0; i < q.Count; i++) {
						string separator = aeCore.g[260];
						if (q[i].ToString().Contains(separator))
							separator = aeCore.g[259];
						q[i].Append(separator).Append(key);
						q[i].Append(aeCore.g[174]).Append((string)Pane.StepSettings[key]);
					}
					return q;
				} else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0) {
					List<string> values = (List<string>)Pane.StepSettings[key];
					if (values.Count == 1) {
						for (int i = 0; i < q.Count; i++) {
							string separator = aeCore.g[260];
							if (q[i].ToString().Contains(separator))
								separator = aeCore.g[259];
							q[i].Append(separator).Append(key);
							q[i].Append(aeCore.g[174]).Append(values[0]);
						}
						return q;
					} else if (q.Count == 1) {
						List<StringBuilder> expanded = new List<StringBuilder>();
						for (int i = 0; i < values.Count; i++) {
							// During the split the separator is judged from q[0] before copying,
							// so every copy starts the same way.
							string separator = aeCore.g[260];
							if (q[0].ToString().Contains(separator))
								separator = aeCore.g[259];
							StringBuilder sb = new StringBuilder();
							sb.Append(q[0]);
							sb.Append(separator).Append(key);
							sb.Append(aeCore.g[174]).Append(values[i]);
							expanded.Add(sb);
						}
						return expanded;
					} else
						for (int i = 0; i < values.Count; i++) {
							if (i < q.Count) {
								string separator = aeCore.g[260];
								if (q[i].ToString().Contains(separator))
									separator = aeCore.g[259];
								q[i].Append(separator).Append(key);
								q[i].Append(aeCore.g[174]).Append(values[i]);
							}
						}
					return q;
				}
			}
			return q;
		}

		/// <summary>
		/// NameValueCollection.Add keeps earlier values under the same key, so repeated calls build
		/// up values instead of replacing them. A list setting adds only its first entry.
		/// </summary>
		private NameValueCollection AddParameter(NameValueCollection nvc, string key) {
			if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings[key].GetType() == typeof(string)) {
				string value = (string)Pane.StepSettings[key];
				nvc.Add(key, value);
			} else if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0) {
				string value = ((List<string>)Pane.StepSettings[key])[0];
				nvc.Add(key, value);
			}
			return nvc;
		}

		/// <summary>
		/// Writes "key":value fragments only for values equal to aeCore.g[175] or aeCore.g[984],
		/// and every other value is skipped. List entry i goes to builder i, after aeCore.g[219]
		/// when that builder already has text.
		/// </summary>
		private List<StringBuilder> AeJWJW(List<StringBuilder> q, string key) {
			if (Pane.StepSettings.ContainsKey(key)) {
				if (Pane.StepSettings[key].GetType() == typeof(List<string>)) {
					List<string> values = (List<string>)Pane.StepSettings[key];
					for (int i = 0; i < values.Count; i++) {
						if (values[i] == aeCore.g[175] || values[i] == aeCore.g[984]) {
							if (i < q.Count) {
								if (q[i].Length > 0)
									q[i].Append(aeCore.g[219]);
								q[i].Append("\"").Append(key).Append("\":").Append(values[i]);
							} else
								q.Add(new StringBuilder("\"").Append(key).Append("\":").Append(values[i]));
						}
					}
				} else if (Pane.StepSettings[key].GetType() == typeof(string)) {
					// A string setting always targets the first builder, or creates it when q is
					// empty.
					string value = (string)Pane.StepSettings[key];
					if (value == aeCore.g[175] || value == aeCore.g[984]) {
						if (0 < q.Count) {
							if (q[0].Length > 0)
								q[0].Append(aeCore.g[219]);
							q[0].Append("\"").Append(key).Append("\":").Append(value);
						} else
							q.Add(new StringBuilder("\"").Append(key).Append("\":").Append(value));
					}
				}
			}
			return q;
		}
	}
}
