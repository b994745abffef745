/*
 * Runs table steps for AeKyQV against a shared "ᴁ Current Table" entry in Aekxz5w, and reads each
 * step's parameters from the AeJWBz argument dictionary. ParseArgument fills AeJWBz from
 * "name=value" lines. GetString, GetFlag, GetInt, GetIntList, GetList and GetListLine read it
 * back, converting between the string, List<string> and other stored forms. The step methods
 * (apply, combine, web request, import, save, write sheet) read their arguments, call helpers on
 * other objects, and most of them replace the current table with their result, returning null or
 * an error text that callers recognize by a leading '!'. ReplaceBracketedNames and
 * ResolveValueAsync substitute bracketed names with values from "ᴁ"-prefixed arguments or
 * current-table columns. KeepScriptVariables prunes AeJWBz down to its "ᴁ" keys, and GetDateAsync
 * turns date arguments into a formatted string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using PririTia;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs AeqJbx on the current table and installs the returned table only when its Aevw5qy
        /// text is empty. A non-empty Aevw5qy is returned as the error, and the current table stays
        /// as it was. When Aek3xqV is zero the call is skipped and null is returned, which callers
        /// cannot tell apart from success.
        /// </summary>
        private async Task<string> ApplyCurrentTableAsync(string argument, CancellationTokenSource cts)
        {
            // Creates an empty table on first use so that the indexer on the next line cannot
            // throw KeyNotFoundException.
            if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Aekxz5w["ᴁ Current Table"];
            if (currentTable.Aek3xqV == 0)
            {
                return null; 
            }
            aeTable result = await currentTable.AeqJbx(cts);
            // Success is signalled by an empty Aevw5qy; only then does the new table replace the
            // old one under the shared key.
            if (string.IsNullOrEmpty(result.Aevw5qy))
            {
                Aekxz5w["ᴁ Current Table"] = result;
            }
            else
            {
                return result.Aevw5qy ?? string.Empty;
            }
            return null;  
        }
        /// <summary>
        /// Combines the current table with a second table through Aeq7ywg, writing into a fresh
        /// result table that then becomes the current table. The second table comes either from a
        /// range read by Ae2jBjj.Aeg8gy or from a named entry already held in Aekxz5w. Both inputs
        /// are resolved with ResolveValueAsync first, so bracketed names and expressions inside
        /// them are expanded.
        /// </summary>
        private async Task<string> CombineTablesAsync(string argument, CancellationTokenSource cts)
        {
            if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Aekxz5w["ᴁ Current Table"];
            string dataName = GetString(raldaDex.g[614]); //data name
            // ResolveValueAsync returns null on cancellation; IsNullOrEmpty below then treats the
            // value as absent, which ends in the raldaDex.g[680] error.
            dataName = await ResolveValueAsync(dataName, cts);
            string range = GetString(raldaDex.g[615]);//range
            range = await ResolveValueAsync(range, cts);
            aeTable otherTable = null;
            // A non-empty range wins, and dataName is ignored even when it is also given.
            if (!string.IsNullOrEmpty(range))
            {
                otherTable = await Ae2jBjj.Aeg8gy(range, cts);
            }
            else if (!string.IsNullOrEmpty(dataName))
            {
                // A name that was given but is not a key in Aekxz5w is reported with its own
                // error, separately from the case where nothing at all was supplied.
                if (!Aekxz5w.TryGetValue(dataName, out otherTable))
                {
                    return raldaDex.g[679];
                }
            }
            // Catches both a null returned by Aeg8gy and the case where neither range nor data
            // name was set.
            if (otherTable == null)
            {
                return raldaDex.g[680];
            }
            aeTable result = new aeTable(this);
            // Each flag is true only when its argument holds a string equal to raldaDex.g[175]
            // (see GetFlag); a missing argument reads as false.
            List<string> columns = GetList(raldaDex.g[576]);//columns
            bool vertical = GetFlag(raldaDex.g[901]);//vertical
            bool caseSensitive = GetFlag(raldaDex.g[902]);//case sensitive
            // Unlike the others, this flag is looked up by the literal key "ignorecase" rather
            // than by a raldaDex.g entry.
            bool ignoreCase = GetFlag("ignorecase");//ignore case
            bool ignoreNull = GetFlag(raldaDex.g[683]);//ignore null
            bool left = GetFlag(raldaDex.g[681]);//left
            bool right = GetFlag(raldaDex.g[682]);//right
            string err = await currentTable.Aeq7ywg(otherTable, result, columns, vertical, caseSensitive, ignoreCase, ignoreNull, left, right, cts);
            // The result replaces the current table before err is looked at, so after a failed
            // combine the current table holds whatever Aeq7ywg left in result.
            Aekxz5w["ᴁ Current Table"] = result;
            return err;
        }
        /// <summary>
        /// Sends an HTTP request built from the arguments through raldaDex.Ae3kkWK and turns the
        /// response text into a new table, which then replaces the current table. It does not read
        /// the existing current table. An empty response or one starting with '!' returns an error
        /// and leaves the current table untouched. JSON decoding, delimited parsing or
        /// raldaDex.AeJYxJ is chosen according to the json pointer, data field and delimiter
        /// arguments.
        /// </summary>
        private async Task<string> WebRequestAsync(string p, CancellationTokenSource cts)
        {
            string httpVerb = GetString(raldaDex.g[687]); //http verb
            string url = GetString(raldaDex.g[875]);
            url = await AeqxW1z(url, cts);
            List<string> headers = GetList(raldaDex.g[903]);//headers
            // A single header entry containing '!' is treated as a reference and expanded by
            // AeqxW1z, and the expanded text is split into one header per line.
            if (headers.Count == 1 && headers[0] != null && headers[0].Contains('!'))
            {
                string headerText = await AeqxW1z(headers[0], cts);
                if (!string.IsNullOrEmpty(headerText))
                {
                    // Split takes the characters of Environment.NewLine one at a time, so on
                    // Windows "A: 1\r\nB: 2" gives "A: 1", "" and "B: 2". The empty entry has no
                    // separator, and the header loop skips it.
                    headers = headerText.Split(Environment.NewLine.ToCharArray()).ToList();
                }
            }
            string contentType = GetString(raldaDex.g[904]); //content type
            List<string> bodyLines = GetList(raldaDex.g[584]);// body
            // The body gets the same single-reference expansion as the headers; the empty entries
            // the split creates are dropped when the body is joined below.
            if (bodyLines.Count == 1 && bodyLines[0] != null && bodyLines[0].Contains('!'))
            {
                string bodyText = await AeqxW1z(bodyLines[0], cts);
                if (!string.IsNullOrEmpty(bodyText))
                {
                    bodyLines = bodyText.Split(Environment.NewLine.ToCharArray()).ToList();
                }
            }
            string delimiter = GetString(raldaDex.g[721]); //delim
            // Maps delimiter keywords to the actual separator text. The checks are separate ifs,
            // so each one sees the value the previous check left.
            if (delimiter == raldaDex.g[905])
            { 
                delimiter = raldaDex.g[218];
            }
            if (delimiter == raldaDex.g[906])
            {
                delimiter = "\t";
            }
            if (delimiter == raldaDex.g[907])
            {
                delimiter = raldaDex.g[729];
            }
            string jsonPointer = GetString(raldaDex.g[791]);//json pointer
            string dataField = GetString(raldaDex.g[792]);//data field
            // build NameValueCollection
            NameValueCollection headerCollection = new NameValueCollection();
            foreach (var header in headers)
            {
                // Lines without raldaDex.g[908] are not headers and are skipped. The name is the
                // text before the first ':', and the value is the trimmed text after the first
                // raldaDex.g[908].
                if (header.Contains(raldaDex.g[908]))
                {
                    string name = header.Substring(0, header.IndexOf(':'));
                    string value = header.Substring(header.IndexOf(raldaDex.g[908]) + 1)?.Trim();
                    headerCollection.Add(name, value);
                }
            }
            StringBuilder body = new StringBuilder();
            // Non-empty lines are joined with a line break between them and blank lines are
            // dropped, so "a", "", "b" becomes "a" + NewLine + "b".
            foreach (var line in bodyLines)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    if (body.Length > 0)
                    {
                        body.AppendLine();
                    }
                    body.Append(line);
                }
            }
            aeTable resultTable = new aeTable();
            string response = await raldaDex.Ae3kkWK(httpVerb, url, null, headerCollection, contentType, body.ToString(), false, 100, raldaDex.g[909],cts).ConfigureAwait(false);
            // An empty response is an error, and the current table keeps its previous content.
            if (string.IsNullOrEmpty(response))
            {
                return raldaDex.g[910];
            }
            // A response starting with '!' is passed back unchanged as the error text.
            if (response.StartsWith('!'))
            {
                return response;
            }
            // The JSON path runs when the json pointer argument equals raldaDex.g[911] or a data
            // field is named. When the decoded array has no columns, it falls back to AeJYxJ on
            // the raw text.
            if (jsonPointer == raldaDex.g[911] || !string.IsNullOrEmpty(dataField))
            {
                //probably expect a json response
                object?[,] decoded = raldaDex.AeV3z8wZ.JsonDecode(response, dataField);
                if (decoded != null && decoded.GetLength(1) > 0)
                {
                    resultTable.Ae7qqKv(decoded, true);
                }
                else
                {
                    resultTable = raldaDex.AeJYxJ(response);
                }
            }
            else
            {
                // With a delimiter, the response is wrapped in a stream and parsed into rows using
                // the "yyyy-MM-dd" date format. AeQ1jw0k then loads those rows, with "." and ","
                // passed as its two separator strings.
                if (!string.IsNullOrEmpty(delimiter))
                {
                    using (Stream respStream = raldaDex.Ae7q5qq6y(response))
                    {
                        List<List<string>> rows = new List<List<string>>();
                        using (StreamReader sr = new StreamReader(respStream))
                        {
                            rows = raldaDex.Ae4k4q(sr, delimiter, "yyyy-MM-dd", false, false);
                            resultTable.AeQ1jw0k(rows,true, "yyyy-MM-dd", new Dictionary<int, string>(), '.'.ToString(), ','.ToString());
                        }
                    }
                }
                else
                {
                    resultTable = raldaDex.AeJYxJ(response);
                }
            }
            // Reached only after a usable response, so the current table is replaced only on
            // success.
            Aekxz5w["ᴁ Current Table"] = resultTable;
            return null;
        }
        /// <summary>
        /// Builds a file path from the folder and file name arguments, maps the delimiter keyword,
        /// and loads the file through AeQwVz on the current table. Afterwards the current table
        /// entry is replaced by a new one-column table whose single cell holds AeQwVz's returned
        /// text, under the column name raldaDex.g[912]. Only texts starting with '!' are returned
        /// as errors; any other text stays in that table and the method reports success with null.
        /// </summary>
        private async Task<string> ImportFileAsync(string p, bool useOptions, CancellationTokenSource cts)
        {
            if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
            }
            string? error = null;
            string folder = GetString(raldaDex.g[825]);
            string fullFileName = GetString(raldaDex.g[785]);
            // The folder is optional. Path.Combine returns the file name unchanged when the name
            // is already a rooted path.
            if (!string.IsNullOrEmpty(folder))
            {
                fullFileName = Path.Combine(folder, fullFileName);
            }
            string delimiter = GetString(raldaDex.g[721]); //delim
            // When the delimiter argument equals raldaDex.g[722], the real value comes from the
            // raldaDex.g[794] argument. That value then goes through the keyword mapping below
            // like any other.
            if (delimiter.Equals(raldaDex.g[722], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = GetString(raldaDex.g[794]);//delim interpreted
            }
            // Keywords are matched case-insensitively, and only the first match in the chain
            // applies. Text that matches no keyword is used literally as the delimiter.
            if (delimiter.Equals(raldaDex.g[725], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = " ";
            }
            else if (delimiter.Equals(raldaDex.g[726], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = ",";
            }
            else if (delimiter.Equals(raldaDex.g[727], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = "\t";
            }
            else if (delimiter.Equals(raldaDex.g[728], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = raldaDex.g[729];
            }
            else if (delimiter.Equals(raldaDex.g[730], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = Environment.NewLine;
            }
            string dateFormat = GetString(raldaDex.g[786]);//date format
            bool headers = false;
            bool skipBlanks = false;
            // Without useOptions, headers and skipBlanks stay false whatever the arguments say.
            if (useOptions)
            {
                headers = GetFlag(raldaDex.g[787]);//headers
                skipBlanks = GetFlag(raldaDex.g[788]);//skip blanks
            }
            if (string.IsNullOrEmpty(dateFormat))
            {
                dateFormat = "yyyy-MM-dd";
            }
            // AeQwVz works on the table currently stored under the shared key, which the check at
            // the top guarantees exists.
            error = await Aekxz5w["ᴁ Current Table"].AeQwVz(fullFileName, delimiter, headers, skipBlanks, dateFormat, cts);
            aeTable table = new aeTable(this);
            table.addColumn(new string?[1] { error }, raldaDex.g[912]);
            Aekxz5w["ᴁ Current Table"] = table;
            // Messages that do not start with '!' are informational: they stay in the result
            // table, but the caller sees null.
            if (error != null && !error.StartsWith('!'))
            {
                error = null;
            }
            return error;
        }
        /// <summary>
        /// Hands the current table to raldaDex.Ae1vV2w under the name given in the raldaDex.g[782]
        /// argument, written to the target in raldaDex.g[783]. Both arguments must be non-empty,
        /// otherwise raldaDex.g[784] is returned before any work is done. If cancellation was
        /// requested by the time the save returns, the save's own result is replaced by
        /// raldaDex.g[48].
        /// </summary>
        private async Task<string> SaveTableAsync(string p, CancellationTokenSource cts)
        {
            if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Aekxz5w["ᴁ Current Table"];
            string name = GetString(raldaDex.g[782]);
            string target = GetString(raldaDex.g[783]);
            bool resolveTarget = false;
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(target))
            {
                return raldaDex.g[784];
            }
            string dateFormat = GetString(raldaDex.g[786]);
            string tableName = null;
            if (string.IsNullOrEmpty(tableName))
            {
                tableName = name;
            }
            if (string.IsNullOrEmpty(tableName))
            {
                return raldaDex.g[913];
            }
            string? resolvedTarget = null;
            if (resolveTarget && target.Contains('!'))
            {
                resolvedTarget = await AeqxW1z(target, cts) ?? string.Empty;
            }
            // Falls back to the raw target text whenever no resolved target was produced.
            if (string.IsNullOrEmpty(resolvedTarget))
            {
                resolvedTarget = target;
            }
            if (string.IsNullOrEmpty(resolvedTarget))
            {
                return raldaDex.g[914] + target;
            }
            string result= await raldaDex.Ae1vV2w(this, currentTable, tableName, resolvedTarget, dateFormat, cts);
            // Checked after the awaited save, so a cancelled run reports raldaDex.g[48] even if
            // Ae1vV2w returned something else.
            if (cts.IsCancellationRequested)
            {
                result = raldaDex.g[48];
            }
            return result;
        }
        /// <summary>
        /// Writes the current table to a worksheet through Ae2jBjj.AeqBVJ. The sheet name comes
        /// from the raldaDex.g[615] argument, which is resolved and then cleaned by ToSheetName. On
        /// success, and when the sheet name does not start with "ᴁ", a sheet reference is passed to
        /// raldaDex.Aevz9y3g.AeJbV8q. Ae2jBjj.AeQG8w9g is awaited afterwards whether the write
        /// succeeded or not.
        /// </summary>
        private async Task<string> WriteSheetAsync(bool useOptions, CancellationTokenSource cts)
        {
            if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Aekxz5w["ᴁ Current Table"];
            string sheetName = GetString(raldaDex.g[615]);
            sheetName = await ResolveValueAsync(sheetName, cts);
            sheetName = ToSheetName(sheetName);
            // A name that resolves to empty, either blank input or nothing left after resolution,
            // is rejected before any write.
            if (string.IsNullOrEmpty(sheetName))
            {
                return raldaDex.g[616];
            }
            bool defaultStart = false;
            string startCell = GetString(raldaDex.g[340]);
            // With no start cell given, raldaDex.g[339] is used, and defaultStart tells AeqBVJ
            // that the default was applied.
            if (string.IsNullOrEmpty(startCell))
            {
                defaultStart = true;
                startCell = raldaDex.g[339];
            }
            bool replaceOption = GetFlag(raldaDex.g[915]);
            bool headers = GetFlag(raldaDex.g[787]);
            bool formatOption = GetFlag(raldaDex.g[334]);
            bool skipBlanks = GetFlag(raldaDex.g[788]);
            bool extraOption1 = GetFlag(raldaDex.g[916]);
            bool extraOption2 = GetFlag(raldaDex.g[917]);
            string extraText = GetString(raldaDex.g[918]);
            bool extraOption3 = GetFlag(raldaDex.g[919]);
            // Without useOptions, five options are forced off or null, while the replace, headers
            // and format flags still come from the arguments.
            if (!useOptions)
            {
                extraOption1 = false;
                skipBlanks = false;
                extraOption2 = false;
                extraText = null;
                extraOption3 = false;
            }
            string err = await Ae2jBjj.AeqBVJ(Aek3xQ9w, sheetName, startCell,
                headers, formatOption, replaceOption, defaultStart, currentTable,
                extraOption1, skipBlanks, extraOption2, extraText, extraOption3,
                cts);
            // A null, empty, or non-'!' result counts as success.
            if (string.IsNullOrEmpty(err) || !err.StartsWith('!'))
            {
                if (!sheetName.StartsWith("ᴁ"))
                {
                    // Builds a sheet!cell reference after raldaDex.g[920]; sheet "Data" with start
                    // cell "B2" gives "Data!B2".
                    raldaDex.Aevz9y3g.AeJbV8q(raldaDex.g[920] + sheetName + "!" + startCell);
                }
            }
            // Runs after both successful and failed writes, before err is returned.
            await Ae2jBjj.AeQG8w9g(cts);
            return err;
        }
        /// <summary>
        /// Replaces AeJWBz with a new dictionary that holds only the entries whose keys start with
        /// "ᴁ", using an ordinal match. Values are carried over by reference. When AeJWBz is null,
        /// nothing happens.
        /// </summary>
        private void KeepScriptVariables()
        {
            //gather up the scriptwide variables into a separate Dictionary and clear the others
            if (AeJWBz != null)
            {
                Dictionary<string, object> kept = new Dictionary<string, object>();
                foreach (string key in AeJWBz.Keys)
                {
                    if (key != null && key.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        kept.Add(key, AeJWBz[key]);
                    }
                }
                AeJWBz = kept;
            }
        }
        /// <summary>
        /// Splits a "name=value" line at its first '=' and stores the result in AeJWBz. Plain
        /// values repeated under the same name accumulate into a List&lt;string&gt;, while values
        /// wrapped in braces pull a list from an "ᴁ" argument or a current-table column. Every path
        /// returns null, both when the line is rejected and when it was stored.
        /// </summary>
        private string? ParseArgument(string line) //argument line to name and value, they are separated by '='
        {
            //split by '='
            int i = line.IndexOf('=');
            // An index of -1 (no '=') or 0 (empty name) rejects the line. For "x==y" the index is
            // 1, giving name "x" and value "=y".
            if (i < 1)
            {
                return null;
            }
            string name = line[0..(i)];
            string value = line[(i + 1)..];
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }
            // These three names always overwrite an earlier value instead of accumulating, and
            // their value is stored without bracket substitution.
            if ((name == raldaDex.g[711]) || (name == raldaDex.g[813]) || (name == raldaDex.g[814]))
            {
                //they are obviously strings, plain text
                AeJWBz.Remove(name);
                AeJWBz.Add(name, value);
            }
            else if (value.StartsWith('{') && value.EndsWith('}'))
            {
                //indicates a column, fetch values from current table
                bool found = false;
                // First pass over the "ᴁ" arguments: key "ᴁCust" produces the token "{Cust}". A
                // single string is wrapped in a one-item list, and a stored list is shared as the
                // same instance.
                foreach (string key in AeJWBz.Keys)
                {
                    if (!string.IsNullOrEmpty(key) && key.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        string token = '{' + key[1..] + '}';
                        if (value.Contains(token))
                        {
                            found = true;
                            object stored = AeJWBz[key];
                            if (stored.GetType() == typeof(List<string>))
                            {
                                AeJWBz.Remove(name);
                                AeJWBz.Add(name, stored);
                                break;
                            }
                            else if (stored.GetType() == typeof(string))
                            {
                                AeJWBz.Remove(name);
                                AeJWBz.Add(name, new List<string>() { (string)stored });
                                break;
                            }
                        }
                    }
                }
                // Second pass over current-table columns: the token is "{" + column name + "}",
                // and the column's values are copied into a new list.
                if (!found)
                {
                    aeTable currentTable = Aekxz5w["ᴁ Current Table"];
                    int columnCount = currentTable.AeJBQ6w.Count;
                    for (int i1 = 0; i1 < columnCount; i1++)
                    {
                        string token = '{' + currentTable.AekqkZ(i1) + '}';
                        if (value.Contains(token))
                        {
                            found = true;
                            List<string> stored = currentTable.Ae5j2yj8g(i1).ToList();
                            AeJWBz.Remove(name);
                            AeJWBz.Add(name, stored);
                            break;
                        }
                    }
                }
                // With no matching variable or column, the value is stored literally, braces
                // included.
                if (!found)
                {
                    AeJWBz.Add(name, value);
                }
            }
            else
            {
                // Bracketed names are expanded before storing. Repeating a name builds a list, so
                // "col=A" then "col=B" leaves ["A","B"]. A stored list is copied before appending,
                // so a list shared from another entry is not changed.
                value = ReplaceBracketedNames(value); 
                if (AeJWBz.TryGetValue(name, out var temp))
                {
                    if (temp.GetType() == typeof(string))
                    {
                        List<string> values = new List<string>();
                        values.Add((string)temp);
                        values.Add(value);
                        AeJWBz.Remove(name);
                        AeJWBz.Add(name, values);
                    }
                    else if (temp.GetType() == typeof(List<string>))
                    {
                        List<string> values = new List<string>((List<string>)temp);
                        values.Add(value);
                        AeJWBz.Remove(name);
                        AeJWBz.Add(name, values);
                    }
                }
                else
                {
                    AeJWBz.Add(name, value);
                }
            }
            return null; //'means all OK'
        }
        /// <summary>
        /// Replaces each "[name]" with a single value: first from "ᴁ"-prefixed arguments, using the
        /// first list item or the string itself, and then from current-table columns, using the
        /// column's first value. Replace swaps every occurrence of a matched token, and names with
        /// no match stay in place. For example, with "ᴁregion" holding ["North","South"], "to
        /// [region]" becomes "to North".
        /// </summary>
        internal string ReplaceBracketedNames(string value) //replace bracketed column names with the first value of those columns in the aeTable
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            string result = value;
            // Cheap precheck: the first '[' must come before the first ']', so "x]y[z]" is
            // returned unchanged.
            if (result.Contains('[') && result.Contains(']') && (result.IndexOf('[') < result.IndexOf(']')))
            {
                //A) first fixed vars
                foreach (string key in AeJWBz.Keys)
                {
                    if (key.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        string token = '[' + key[1..] + ']';
                        if (result.Contains(token))
                        {
                            object stored = AeJWBz[key];
                            if (stored.GetType() == typeof(List<string>))
                            {
                                List<string> temp = (List<string>)stored;
                                string replacement = string.Empty;
                                if (temp.Count > 0)
                                {
                                    replacement = temp[0];
                                }
                                result = result.Replace(token, replacement);
                                // Once no '[' remains, further tokens cannot match, so the scan
                                // stops early.
                                if (!result.Contains('['))
                                {
                                    break;
                                }
                                if (result.Contains(']'))
                                {
                                    continue; //there may be another replace
                                }
                                break; //there cant be another in this case
                            }
                            else if (stored.GetType() == typeof(string))
                            {
                                string temp = (string)stored;
                                if (string.IsNullOrEmpty(temp))
                                {
                                    temp = string.Empty;
                                }
                                result = result.Replace(token, temp);
                                if (!result.Contains('['))
                                {
                                    break;
                                }
                                if (!result.Contains(']'))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                //B) columns of current table
                if (result.Contains('[') && result.Contains(']') && (result.IndexOf('[') < result.IndexOf(']')))
                {
                    aeTable currentTable = Aekxz5w["ᴁ Current Table"];
                    int columnCount = currentTable.AeJBQ6w.Count;
                    for (int i1 = 0; i1 < columnCount; i1++)
                    {
                        string token = '[' + currentTable.AekqkZ(i1) + ']';
                        if (result.Contains(token))
                        {
                            // An empty column gives an empty replacement, so the token is removed
                            // rather than left in place.
                            List<string> stored = currentTable.Ae5j2yj8g(i1).ToList();
                            string replacement = string.Empty;
                            if (stored.Count > 0)
                            {
                                replacement = stored[0];
                            }
                            result = result.Replace(token, replacement);
                            if (!result.Contains('[') || !result.Contains(']'))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return result; 
        }
        /// <summary>
        /// Returns null when cancellation was already requested. A value that raldaDex.AeqG9yw
        /// accepts is first evaluated by Ae2jBjj.AeW8bq, and then bracketed names are replaced.
        /// Because of that order, bracket tokens produced by the evaluation are substituted too.
        /// </summary>
        internal async Task<string?> ResolveValueAsync(string value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            if (raldaDex.AeqG9yw(value))
            {
                value = await Ae2jBjj.AeW8bq(value, cts);
            }
            value = ReplaceBracketedNames(value);
            return value;
        }
        /// <summary>
        /// Keeps at most the first 31 characters and then turns each of : \ / ? * [ ] into '_'. The
        /// replacement is one character for one, so the length limit still holds afterwards. For
        /// example, "Q1: Sales/Costs" becomes "Q1_ Sales_Costs".
        /// </summary>
        private string ToSheetName(string name) //excel worksheet name restrictions, not that there isnt also an underlying filename restriction for invalid char : < > / \ | ? *
        {
            StringBuilder builder;
            if (name.Length <= 31)
            {
                builder = new StringBuilder(name);
            }
            else
            {
                builder = new StringBuilder(name, 0, 31, 31);
            }
            for (int i = 0; i < builder.Length; i++)
            {
                if (builder[i] == ':' || builder[i] == '\\' ||
                    builder[i] == '/' || builder[i] == '?' ||
                    builder[i] == '*' || builder[i] == '[' ||
                    builder[i] == ']')
                {
                    builder[i] = '_';
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// Reduces a stored argument to one string. A missing key or a null value gives empty text,
        /// a list gives its first item or empty text, and any other type gives its ToString result.
        /// </summary>
        internal string GetString(string name) //value or case insensitive default to string
        {
            if (AeJWBz.TryGetValue(name, out var temp))
            {
                if (temp == null)
                {
                    return string.Empty;
                }
                else if (temp.GetType() == typeof(string))
                {
                    return (string)temp;
                }
                else if (temp.GetType() == typeof(List<string>))
                {
                    if (((List<string>)temp).Count > 0)
                    {
                        return ((List<string>)temp)[0];
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return temp.ToString() ?? string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Same reduction as the one-argument GetString, except that a stored DateTime is rendered
        /// with the given format string.
        /// </summary>
        internal string GetString(string name, string format) //value or case insensitive default to string
        {
            if (AeJWBz.TryGetValue(name, out var temp))
            {
                if (temp == null)
                {
                    return string.Empty;
                }
                else if (temp.GetType() == typeof(string))
                {
                    return (string)temp;
                }
                else if (temp.GetType() == typeof(List<string>))
                {
                    if (((List<string>)temp).Count > 0)
                    {
                        return ((List<string>)temp)[0];
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else if (temp.GetType() == typeof(DateTime))
                {
                    return ((DateTime)temp).ToString(format);
                }
                else
                {
                    return temp.ToString() ?? string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
        internal bool GetFlag(string name)
        {
            if (AeJWBz.TryGetValue(name, out var temp))
            {
                // A value counts as set only when it is a string equal to raldaDex.g[175],
                // ignoring case. Lists, other types and missing keys all read as false.
                if (string.Equals(temp as string, raldaDex.g[175], StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks presence only, so an argument with an empty or null value still counts as
        /// present.
        /// </summary>
        internal bool HasArgument(string name)
        {
            if (AeJWBz.ContainsKey(name))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A string is parsed as is, a list gives its first item that parses (["x","12","7"] gives
        /// 12), and a stored int is returned directly. Every other case gives 0, which is the same
        /// value a stored zero produces.
        /// </summary>
        internal int GetInt(string name)
        {
            if (AeJWBz.TryGetValue(name, out var temp))
            {
                if (temp.GetType() == typeof(string))
                {
                    if (int.TryParse((string)temp, out int number))
                    {
                        return number;
                    }
                    return 0;
                }
                else if (temp.GetType() == typeof(List<string>))
                {
                    foreach (string value in (List<string>)temp)
                    {
                        if (int.TryParse((string)value, out int number2))
                        {
                            return number2;
                        }
                    }
                    return 0;
                }
                else if (temp.GetType() == typeof(int))
                {
                    return (int)temp;
                }
            }
            return 0;
        }
        /// <summary>
        /// Collects every item that parses and skips the rest, so ["1","a","3"] gives [1,3]. A
        /// stored List&lt;int&gt; is returned as the same instance, so changing it changes the
        /// argument.
        /// </summary>
        internal List<int> GetIntList(string name) //returns list on int
        {
            if (AeJWBz.TryGetValue(name, out var temp))
            {
                if (temp.GetType() == typeof(string))
                {
                    List<int> numbers = new List<int>();
                    if (int.TryParse((string)temp, out int number))
                    {
                        numbers.Add(number);
                    }
                    return numbers;
                }
                else if (temp.GetType() == typeof(List<string>))
                {
                    List<int> numbers = new List<int>();
                    foreach (string value in (List<string>)temp)
                    {
                        if (int.TryParse((string)value, out int number2))
                        {
                            numbers.Add(number2);
                        }
                    }
                    return numbers;
                }
                else if (temp.GetType() == typeof(int))
                {
                    return new List<int>() { (int)temp };
                }
                else if (temp.GetType() == typeof(List<int>))
                {
                    return (List<int>)temp;
                }
                return new List<int>();
            }
            return new List<int>();
        }
        /// <summary>
        /// A string is wrapped in a new one-item list, but a stored List&lt;string&gt; is returned
        /// as the same instance. Callers that modify the result also modify AeJWBz.
        /// </summary>
        internal List<string> GetList(string name)
        {
            if (AeJWBz.TryGetValue(name, out var stored))
            {
                if (stored.GetType() == typeof(string))
                {
                    return new List<string>() { (string)stored };
                }
                else if (stored.GetType() == typeof(List<string>))
                {
                    return (List<string>)stored;
                }
                else
                {
                    return new List<string>();
                }
            }
            return new List<string>();
        }
        /// <summary>
        /// A string is returned unescaped. A list is joined with commas, and each item passes
        /// through EscapeValue, so ["a","b,c"] gives a,"b,c".
        /// </summary>
        internal string GetListLine(string name) //returns a "c" formatted list column line
        {
            if (AeJWBz.TryGetValue(name, out var stored))
            {
                if (stored.GetType() == typeof(string))
                {
                    return (string)stored;
                }
                else if (stored.GetType() == typeof(List<string>))
                {
                    List<string> values = (List<string>)stored;
                    string result = string.Empty;
                    foreach (string s in values)
                    {
                        if (!string.IsNullOrEmpty(result))
                        {
                            result += ",";
                        }
                        result += EscapeValue(s);
                    }
                    return result;
                }
                else
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }
        internal string EscapeValue(string v) //format a value for a c parameter, escape stuff that needs escaping, extra level of care for comma
        {
            // Text containing a quote or a comma is wrapped in quotes, with each inner quote
            // doubled: say "x" becomes "say ""x""".
            if (v.Contains(char.ToString('"')) || v.Contains(char.ToString(',')))
            {
                return "\"" + v.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')) + "\"";
            }
            return v;
        }
        /// <summary>
        /// Produces a date string. A fixed date argument is returned as given. Otherwise a period
        /// keyword is resolved relative to DateTime.Today, and after that comes the default date,
        /// expanded through AeqxW1z when it contains '!'. A period that matches no keyword falls
        /// through to the error value instead of reaching the default date. Returns null when
        /// cancellation was already requested.
        /// </summary>
        internal async Task<string?> GetDateAsync(string format, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string fixedDate = GetString(raldaDex.g[921]);
            string period = GetString(raldaDex.g[922]);
            // The raldaDex.g[924] argument is used only when raldaDex.g[923] gives empty text. A
            // default stored as a DateTime is formatted with the caller's format.
            string defaultDate = GetString(raldaDex.g[923],format);
            if (string.IsNullOrEmpty(defaultDate))
            {
                defaultDate = GetString(raldaDex.g[924], format);
            }
            if (!string.IsNullOrEmpty(fixedDate))
            {
                return fixedDate;
            }
            else if (!string.IsNullOrEmpty(period))
            {
                DateTime today = DateTime.Today;
                // Some keywords must match exactly, while those checked with StartsWith also
                // accept extra text after the keyword.
                if (period.Equals(raldaDex.g[418], StringComparison.Ordinal))
                {
                    return today.ToString(format);
                }
                else if (period.Equals(raldaDex.g[419], StringComparison.Ordinal))
                {
                    DateTime date = today.AddDays(-1);
                    return date.ToString(format);
                }
                else if (period.Equals(raldaDex.g[420], StringComparison.Ordinal))
                {
                    //sunday of current week
                    int monthOffset = 0 - (int)today.DayOfWeek; //sunday is zero
                    // DayOfWeek counts Sunday as 0, so on a Wednesday (3) the offset is -3, and on
                    // a Sunday it is 0, giving today.
                    DateTime date = today.AddDays(monthOffset);
                    return date.ToString(format);
                }
                else if (period.Equals(raldaDex.g[421], StringComparison.Ordinal))
                {
                    //monday of week starting last monday
                    int monthOffset = 1 - (int)today.DayOfWeek;
                    // 1 - DayOfWeek gives 0 on Monday (today) and -2 on Wednesday; only Sunday
                    // gives +1, which becomes -6, the Monday before.
                    if (monthOffset > 0)
                    {
                        monthOffset = monthOffset - 7;
                    }
                    DateTime date = today.AddDays(monthOffset);
                    return date.ToString(format);
                }
                else if (period.StartsWith(raldaDex.g[422], StringComparison.Ordinal))
                {
                    //first of current month
                    int monthOffset = 1 - today.Day;
                    // Day 17 gives an offset of -16, landing on day 1 of the same month.
                    DateTime date = today.AddDays(monthOffset);
                    return date.ToString(format);
                }
                else if (period.StartsWith(raldaDex.g[423], StringComparison.Ordinal))
                {
                    //first of current quarter
                    int hmm2 = today.Month;
                    // Months 1-3, 4-6, 7-9 and 10-12 map to quarters starting on the first day of
                    // months 1, 4, 7 and 10.
                    if (hmm2 < 4)
                    {
                        DateTime sillyname = new DateTime(today.Year, 1, 1);
                        return sillyname.ToString(format);
                    }
                    else if (hmm2 < 7)
                    {
                        DateTime sillyname = new DateTime(today.Year, 4, 1);
                        return sillyname.ToString(format);
                    }
                    else if (hmm2 < 10)
                    {
                        DateTime sillyname = new DateTime(today.Year, 7, 1);
                        return sillyname.ToString(format);
                    }
                    else
                    {
                        DateTime sillyname = new DateTime(today.Year, 10, 1);
                        return sillyname.ToString(format);
                    }
                }
                else if (period.StartsWith(raldaDex.g[424], StringComparison.Ordinal))
                {
                    //first of year
                    DateTime sillyname = new DateTime(today.Year, 1, 1);
                    return sillyname.ToString(format);
                }
                else if (period.Equals(raldaDex.g[425], StringComparison.Ordinal))
                {
                    //previous week sunday
                    int monthOffset = (0 - (int)today.DayOfWeek) - 7; //sunday is zero
                    // Sunday of the previous week: on a Wednesday the offset is -3 - 7 = -10.
                    DateTime date = today.AddDays(monthOffset);
                    return date.ToString(format);
                }
                else if (period.Equals(raldaDex.g[426], StringComparison.Ordinal))
                {
                    //monday of week starting two mondays ago
                    int monthOffset = 1 - (int)today.DayOfWeek;
                    if (monthOffset > 0)
                    {
                        monthOffset = monthOffset - 7;
                    }
                    // One week before the Monday computed above: on a Wednesday the offset is -2 -
                    // 7 = -9.
                    monthOffset -= 7;
                    DateTime date = today.AddDays(monthOffset);
                    return date.ToString(format);
                }
                else if (period.Equals(raldaDex.g[427], StringComparison.Ordinal))
                {
                    //first of previous month
                    int monthOffset = 1 - today.Day;
                    DateTime date = today.AddDays(monthOffset);
                    // Moving to day 1 before AddMonths matters because AddMonths clamps a day that
                    // the target month lacks to that month's last day.
                    date = date.AddMonths(-1);
                    return date.ToString(format);
                }
                else if (period.StartsWith(raldaDex.g[428], StringComparison.Ordinal))
                {
                    //first of previous quarter
                    int hmm2 = today.Month;
                    if (hmm2 < 4)
                    {
                        // January to March steps back into the fourth quarter of the previous
                        // year.
                        DateTime sillyname = new DateTime(today.Year - 1, 10, 1);
                        return sillyname.ToString(format);
                    }
                    else if (hmm2 < 7)
                    {
                        DateTime sillyname = new DateTime(today.Year, 1, 1);
                        return sillyname.ToString(format);
                    }
                    else if (hmm2 < 10)
                    {
                        DateTime sillyname = new DateTime(today.Year, 4, 1);
                        return sillyname.ToString(format);
                    }
                    else
                    {
                        DateTime sillyname = new DateTime(today.Year, 7, 1);
                        return sillyname.ToString(format);
                    }
                }
                else if (period.StartsWith(raldaDex.g[429], StringComparison.Ordinal))
                {
                    //first of last year
                    DateTime sillyname = new DateTime(today.Year - 1, 1, 1);
                    return sillyname.ToString(format);
                }
            }
            else if (!string.IsNullOrEmpty(defaultDate))
            {
                if (defaultDate.Contains('!'))
                {
                    // A '!' marks a reference, resolved by the three-argument AeqxW1z overload
                    // with raldaDex.g[925] as its middle argument.
                    return await AeqxW1z(defaultDate, raldaDex.g[925],cts);
                }
                return defaultDate;
            }
            // Reached when no date argument is set, or when the period matched no keyword.
            return raldaDex.g[319]; //error value
        }
    }
}
