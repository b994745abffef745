/*
 * Runs commands that read their settings from the shared parameter dictionary AejGqZ and work on
 * the table stored under "ᴁ Current Table" in AeKXw1b, most of them replacing that entry with the
 * table they produce. The commands can transform the table, merge it with another table, fill it
 * from an HTTP response, write it to a file, write it to a worksheet, or pass it to
 * raldaDex.Ae1v8y9w. Each returns null on success or error text, and several treat only text that
 * starts with '!' as a failure. The parameter helpers parse "key=value" assignments into AejGqZ.
 * Keys that start with "ᴁ" act as variables, and "{name}" or "[name]" placeholders are resolved
 * against those variables or against columns of the current table. The helpers also read a stored
 * value as a string, flag, number or list and compute dates relative to today.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ExcelDna.Integration;
using System.Threading;
using System.Threading.Tasks;
using System.Text;
using System.Linq;
using System.IO;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs AeQJGK on the current table. If the returned table's AeVg3zv is empty, that table
        /// becomes the current one; otherwise AeVg3zv is returned as the error and the current
        /// table is left as it was.
        /// </summary>
        private async Task<string> Aejv4xy(string parameter, CancellationTokenSource cts)
        {
            // Each command creates an empty current table when none is stored, so the indexer on
            // the next line cannot throw KeyNotFoundException.
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            var currentTable = AeKXw1b["ᴁ Current Table"];
            // When AekXg1x is zero, AeQJGK is never called and null is returned, which callers
            // read the same as success.
            if (currentTable.AekXg1x == 0)
                return null;
            var result = await currentTable.AeQJGK(cts);
            // only replace if no errors
            if (string.IsNullOrEmpty(result.AeVg3zv))
                AeKXw1b["ᴁ Current Table"] = result;
            else
                return result.AeVg3zv;
            return null;
        }

        /// <summary>
        /// Builds a new table from the current table and a second table, using the column list and
        /// six flags read from the parameters. The result becomes the current table even when
        /// AeQw2qY returns an error.
        /// </summary>
        private async Task<string> AeXj2z4g(string parameter, CancellationTokenSource cts)
        {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            var currentTable = AeKXw1b["ᴁ Current Table"];


            string otherTableName = AeXW2bZ(raldaDex.g[631]);
            // Both names go through AeVyV, so they may be resolved or contain "[name]"
            // placeholders before use.
            otherTableName = await AeVyV(otherTableName, cts);
            string worksheetName = AeXW2bZ(raldaDex.g[632]);
            worksheetName = await AeVyV(worksheetName, cts);

            aeTable otherTable = null;
            // A worksheet name wins over a stored table name when both are given. With neither
            // name, or when the worksheet load yields null, otherTable stays null and g[700] is
            // returned.
            if (!string.IsNullOrEmpty(worksheetName))
                otherTable = await Ae0j7bb4y.AeQZ0jz(worksheetName, cts);
            else if (!string.IsNullOrEmpty(otherTableName))
            {
                // A stored table name that is not in AeKXw1b gives error g[699] before anything is
                // changed.
                if (!AeKXw1b.TryGetValue(otherTableName, out otherTable))
                    return raldaDex.g[699];
            }
            if (otherTable == null)
                return raldaDex.g[700];

            // Filled in by AeQw2qY; the current table itself is only read here.
            var resultTable = new aeTable(this);

            List<string> columns = Ae3qBQX(raldaDex.g[584]);
            bool firstFlag = AeQq8v2x(raldaDex.g[920]);
            bool secondFlag = AeQq8v2x(raldaDex.g[921]);
            // This flag is looked up by its literal key, unlike the others, which come from
            // raldaDex.g.
            bool ignoreCase = AeQq8v2x("ignorecase");
            bool thirdFlag = AeQq8v2x(raldaDex.g[703]);
            bool fourthFlag = AeQq8v2x(raldaDex.g[701]);
            bool fifthFlag = AeQq8v2x(raldaDex.g[702]);
           
            string err = await currentTable.AeQw2qY(otherTable, resultTable, columns, firstFlag, secondFlag, ignoreCase, thirdFlag, fourthFlag, fifthFlag, cts);

            AeKXw1b["ᴁ Current Table"] = resultTable;

            return err;
        }

        /// <summary>
        /// Sends an HTTP request built from the parameters and turns the response into a new
        /// current table. The body is parsed as JSON when a JSON format or a JSON path is set, as
        /// delimited text when a delimiter is set, and otherwise by raldaDex.AeJ6yy3w.
        /// </summary>
        private async Task<string> AeJXk7q(string p, CancellationTokenSource cts)
        {
            // get the data
            string method = AeXW2bZ(raldaDex.g[707]);
            // The raw URL parameter goes through AeQ1kZB before it is used.
            string url = await AeQ1kZB(AeXW2bZ(raldaDex.g[894]), cts);

            // A header list with one entry containing '!' is treated as a reference. Its loaded
            // text replaces the list, split on each newline character. With a two-character
            // newline, "A: 1\r\nB: 2" splits into "A: 1", "", "B: 2"; the empty entry is dropped
            // later because it has no separator.
            List<string> headerLines = Ae3qBQX(raldaDex.g[922]);
            // if it is a single reference then load its contents
            if (headerLines.Count == 1 && headerLines[0] != null && headerLines[0].Contains('!'))
            {
                string s = await AeQ1kZB(headerLines[0], cts);
                // When the reference loads as empty, the original one-entry list is kept.
                if (!string.IsNullOrEmpty(s))
                    headerLines = s.Split(Environment.NewLine.ToCharArray()).ToList();
            }
            string contentType = AeXW2bZ(raldaDex.g[923]);
            List<string> bodyLines = Ae3qBQX(raldaDex.g[924]);
            // if it is a single reference then load its contents
            if (bodyLines.Count == 1 && bodyLines[0] != null && bodyLines[0].Contains('!'))
            {
                string s = await AeQ1kZB(bodyLines[0], cts);
                if (!string.IsNullOrEmpty(s))
                    bodyLines = s.Split(Environment.NewLine.ToCharArray()).ToList();
            }
            string delimiter = AeXW2bZ(raldaDex.g[741]);
            // Three named choices are mapped to real delimiter strings, one of them tab. Any other
            // text is used as the delimiter itself, and an empty delimiter sends non-JSON
            // responses to AeJ6yy3w.
            if (delimiter == raldaDex.g[925])
                delimiter = raldaDex.g[218];
            if (delimiter == raldaDex.g[926])
                delimiter = "\t";
            if (delimiter == raldaDex.g[927])
                delimiter = raldaDex.g[749];

            // json or excel
            string format = AeXW2bZ(raldaDex.g[811]);
            // json path
            string jsonPath = AeXW2bZ(raldaDex.g[812]);

            NameValueCollection headers = new NameValueCollection();
            // Only lines containing g[928] become headers. The key is the text before the first
            // ':' and the value is the trimmed text after the first g[928]. NameValueCollection
            // keeps repeated header names under a single key.
            foreach (var item in headerLines)
            {
                if (item.Contains(raldaDex.g[928]))
                {
                    string key = item.Substring(0, item.IndexOf(':'));
                    string value = item.Substring(item.IndexOf(raldaDex.g[928]) + 1)?.Trim();
                    headers.Add(key, value);
                }
            }


            // Non-empty lines are joined with a newline only between them, so ["a", "", "b"]
            // becomes "a", newline, "b" with no trailing newline.
            StringBuilder body = new StringBuilder();
            foreach (var item in bodyLines)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    if (body.Length > 0)
                        body.AppendLine();
                    body.Append(item);
                }
            }

            aeTable table = new aeTable();
            // After this ConfigureAwait(false), the rest of the method, including the write to
            // AeKXw1b, may run away from the calling synchronization context. An empty response
            // returns g[930], and a response starting with '!' is returned as the error. In both
            // cases the current table is unchanged.
            string response = await raldaDex.AekvbW(method, url, null, headers, contentType, body.ToString(), false, 100, raldaDex.g[929], cts).ConfigureAwait(false);
            if (string.IsNullOrEmpty(response))
                return raldaDex.g[930];
            if (response.StartsWith('!'))
                return response;

            // json or excel
            if (format == raldaDex.g[931] || !string.IsNullOrEmpty(jsonPath))
            {
                var values = raldaDex.Aev4qbB.JsonDecode(response, jsonPath);
                if (values != null && values.GetLength(1) > 0)
                    table.Ae3q8qyj(values, true);
                else
                    table = raldaDex.AeJ6yy3w(response);
            }
            else
            {
                // Delimited text is read with a fixed "yyyy-MM-dd" date format and passed to
                // Ae2q6x7qV with '.' and ',' as its last two arguments.
                if (!string.IsNullOrEmpty(delimiter))
                {
                    using (var stream = raldaDex.AeQ4q0k0k(response))
                    {
                        List<List<string>> rows = new List<List<string>>();
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            rows = raldaDex.Ae1kq(reader, delimiter, "yyyy-MM-dd", false, false);
                            table.Ae2q6x7qV(rows, true, "yyyy-MM-dd", new Dictionary<int, string>(), '.'.ToString(), ','.ToString());
                        }
                    }
                }
                else
                    table = raldaDex.AeJ6yy3w(response);
            }

            // Reached only after a usable response, so every earlier error return leaves the
            // previous current table in place.
            AeKXw1b["ᴁ Current Table"] = table;

            return null;
        }

        /// <summary>
        /// Writes the current table to a file through AeQwwz, then replaces the current table with
        /// a one-column table holding AeQwwz's result text. Commands run after this one therefore
        /// see that status table, not the data that was written.
        /// </summary>
        private async Task<string> Ae2qkkv(string p, bool useOptions, CancellationTokenSource cts)
        {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));

            string result = null;

            // get the data
            string folder = AeXW2bZ(raldaDex.g[844]);
            string fileName = AeXW2bZ(raldaDex.g[805]);
            // Path.Combine ignores the folder when fileName is itself a rooted path.
            if (!string.IsNullOrEmpty(folder))
                fileName = Path.Combine(folder, fileName);


            string delimiter = AeXW2bZ(raldaDex.g[741]);
            // The raldaDex.g[742] choice reads a custom delimiter from raldaDex.g[814]; that value
            // then passes through the same named mappings below.
            if (delimiter.Equals(raldaDex.g[742], StringComparison.OrdinalIgnoreCase))
                delimiter = AeXW2bZ(raldaDex.g[814]);
            // Only the first matching name is mapped. So a custom delimiter taken from g[814] is
            // mapped too when it equals one of these names, and any unrecognized text stays as the
            // literal delimiter.
            if (delimiter.Equals(raldaDex.g[745], StringComparison.OrdinalIgnoreCase))
                delimiter = ' '.ToString();
            else if (delimiter.Equals(raldaDex.g[746], StringComparison.OrdinalIgnoreCase))
                delimiter = ','.ToString();
            else if (delimiter.Equals(raldaDex.g[747], StringComparison.OrdinalIgnoreCase))
                delimiter = "\t";
            else if (delimiter.Equals(raldaDex.g[748], StringComparison.OrdinalIgnoreCase))
                delimiter = raldaDex.g[749];
            else if (delimiter.Equals(raldaDex.g[750], StringComparison.OrdinalIgnoreCase))
                delimiter = Environment.NewLine;

            string dateFormat = AeXW2bZ(raldaDex.g[806]);
            bool firstOption = false;
            bool secondOption = false;
            // Without useOptions, both options stay false whatever the parameters say.
            if (useOptions)
            {
                firstOption = AeQq8v2x(raldaDex.g[807]);
                secondOption = AeQq8v2x(raldaDex.g[808]);
            }
            // Also applied when the date-format parameter exists but is empty.
            if (string.IsNullOrEmpty(dateFormat))
                dateFormat = "yyyy-MM-dd";

            result = await AeKXw1b["ᴁ Current Table"].AeQwwz(fileName, delimiter, firstOption, secondOption, dateFormat, cts);

            aeTable resultTable = new aeTable(this);
            // Results that are null or not marked with '!' are still stored in this table before
            // being reported as success.
            resultTable.addColumn(new string [] { result }, raldaDex.g[932]);
            AeKXw1b["ᴁ Current Table"] = resultTable;

            // Only results starting with '!' are returned as errors; any other text is dropped and
            // null is returned.
            if (result != null && !result.StartsWith('!'))
                result = null;
            return result;
        }

        /// <summary>
        /// Passes the current table, the target and content parameters, and the date format to
        /// raldaDex.Ae1v8y9w. Both target and content are required, and g[804] is returned when
        /// either is empty.
        /// </summary>
        private async Task<string> AegGQ(string p, CancellationTokenSource cts)
        {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            aeTable currentTable = AeKXw1b["ᴁ Current Table"];

            string target = AeXW2bZ(raldaDex.g[802]);
            string content = AeXW2bZ(raldaDex.g[803]);
            if (string.IsNullOrEmpty(target) || string.IsNullOrEmpty(content))
                return raldaDex.g[804];

            string dateFormat = AeXW2bZ(raldaDex.g[806]);

            string destination = null;
            if (string.IsNullOrEmpty(destination))
                destination = target;

            if (string.IsNullOrEmpty(destination))
                return raldaDex.g[933];

            string text = null;
            if (string.IsNullOrEmpty(text))
                text = content;
            if (string.IsNullOrEmpty(text))
                return raldaDex.g[934] + content;

            // At this point destination holds the target parameter and text holds the content
            // parameter.
            string err = await raldaDex.Ae1v8y9w(this, currentTable, destination, text, dateFormat, cts);
            // Checked after the await, so a cancellation during the call replaces whatever it
            // returned with g[48].
            if (cts.IsCancellationRequested)
                err = raldaDex.g[48];
            return err;
        }

        /// <summary>
        /// Writes the current table to a worksheet through Ae0j7bb4y.Ae6qb8w1z, using a cleaned
        /// sheet name, a range and a set of flags from the parameters. Ae0j7bb4y.Ae0jZ3j2q is
        /// awaited afterwards on both the success and the error path.
        /// </summary>
        private async Task<string> Aeqjy6b(bool useOptions, CancellationTokenSource cts)
        {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            aeTable currentTable = AeKXw1b["ᴁ Current Table"];

            string worksheetName = AeXW2bZ(raldaDex.g[632]);
            worksheetName = await AeVyV(worksheetName, cts);
            // The null check matters because AeVyV returns null on cancellation and Ae8qbQJ reads
            // name.Length. A cancelled or empty name ends here with g[633].
            worksheetName = Ae8qbQJ(worksheetName ?? string.Empty);
            if (string.IsNullOrEmpty(worksheetName))
                return raldaDex.g[633];

            // When no range is given, g[343] is used as the range name and useDefaultRange is
            // true.
            bool useDefaultRange = false;
            string rangeName = AeXW2bZ(raldaDex.g[344]);
            if (string.IsNullOrEmpty(rangeName))
            {
                useDefaultRange = true;
                rangeName = raldaDex.g[343];
            }

            bool firstFlag = AeQq8v2x(raldaDex.g[935]);
            bool secondFlag = AeQq8v2x(raldaDex.g[807]);
            bool thirdFlag = AeQq8v2x(raldaDex.g[338]);
            bool fourthFlag = AeQq8v2x(raldaDex.g[808]);
            bool fifthFlag = AeQq8v2x(raldaDex.g[936]);
            bool sixthFlag = AeQq8v2x(raldaDex.g[937]);
            string extraSetting = AeXW2bZ(raldaDex.g[938]);
            bool seventhFlag = AeQq8v2x(raldaDex.g[939]);

            // Without useOptions, five of the settings are reset, while the first three flags are
            // still read from the parameters.
            if (!useOptions)
            {
                fifthFlag = false;
                fourthFlag = false;
                sixthFlag = false;
                extraSetting = null;
                seventhFlag = false;
            }

            string err = await Ae0j7bb4y.Ae6qb8w1z(worksheetName, rangeName, secondFlag, thirdFlag, firstFlag, useDefaultRange, currentTable, fifthFlag, fourthFlag, sixthFlag, extraSetting, seventhFlag, cts);

            // Any result that is empty or does not start with '!' counts as success.
            if (string.IsNullOrEmpty(err) || !err.StartsWith('!'))
            {
                // Sheets whose names begin with "ᴁ" are left out of this call; the others are
                // passed as g[940] + "sheet!range".
                if (!worksheetName.StartsWith("ᴁ"))
                    raldaDex.AevQbV.AeJ7b5g8b(raldaDex.g[940] + worksheetName + "!" + rangeName);
            }

            await Ae0j7bb4y.Ae0jZ3j2q(cts);
            return err;
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Parameter Parsing
        ///////////////////////////////////////////////////////////////////////////////////////////////
        private void Aeq3w7k9b()
        {
            // Keeps only the "ᴁ"-prefixed variables and drops every other parameter. A new
            // dictionary is built so that nothing is removed from AejGqZ while its keys are being
            // enumerated.
            if (AejGqZ != null)
            {
                var variables = new Dictionary<string, object>();
                foreach (var item in AejGqZ.Keys)
                {
                    if (item != null && item.StartsWith("ᴁ", StringComparison.Ordinal))
                        variables.Add(item, AejGqZ[item]);
                }
                AejGqZ = variables;
            }
        }

        /// <summary>
        /// Parses one "key=value" assignment into AejGqZ and always returns null. The key is the
        /// text before the first '=' and the value is all the rest, so "a=b=c" stores "b=c" under
        /// "a". No '=' (index -1) or a leading '=' (index 0) stores nothing.
        /// </summary>
        private string AeV4wwy(string assignment)
        {
            int separator = assignment.IndexOf('=');
            if (separator < 1)
                return null;
            string key;
            
            key = assignment.Substring(0, separator);
            string value;
            value = assignment.Substring(separator + 1, assignment.Length - (separator + 1));
            if (string.IsNullOrWhiteSpace(key))
                return null;
            // These three keys store the raw value, without placeholder substitution, and replace
            // any earlier value.
            if (key == raldaDex.g[731] || key == raldaDex.g[832] || key == raldaDex.g[833])
            {
                AejGqZ.Remove(key);
                AejGqZ.Add(key, value);
            }
            else if (value.StartsWith('{') && value.EndsWith('}'))
            {
                // A variable key "ᴁx" matches "{x}" anywhere in the value. A list value is stored
                // under the key as the same list instance, and a string is wrapped in a
                // one-element list. The break right after changing AejGqZ is needed because its
                // Keys are being enumerated, and continuing after Add would throw.
                bool found = false;
                foreach (var item in AejGqZ.Keys)
                {
                    if (!string.IsNullOrEmpty(item) && item.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        string placeholder = '{' + item.Substring(1) + '}';
                        if (value.Contains(placeholder))
                        {
                            found = true;
                            object variable;
                            variable = AejGqZ[item];
                            if (variable.GetType() == typeof(List<string>))
                            {
                                AejGqZ.Remove(key);
                                AejGqZ.Add(key, variable);
                                break;
                            }
                            else if (variable.GetType() == typeof(string))
                            {
                                AejGqZ.Remove(key);
                                AejGqZ.Add(key, new List<string> { (string)variable });
                                break;
                            }
                        }
                    }
                }
                // Needs a current table to be stored, because the indexer throws if it is missing.
                // A value naming a column, as in "{Price}", stores that whole column as a
                // List<string> under the key.
                if (!found)
                {
                    // look up the columns in current data table
                    aeTable table = AeKXw1b["ᴁ Current Table"];
                    int columnCount;
                    columnCount = table.Ae3j9bbx.Count;
                    for (int i = 0; i < columnCount; i++)
                    {
                        string columnName = '{' + table.Ae7kjqQ(i) + '}';
                        if (value.Contains(columnName))
                        {
                            found = true;
                            List<string> columnValues = table.AeJyYV(i).ToList<string>();
                            AejGqZ.Remove(key);
                            AejGqZ.Add(key, columnValues);
                            break;
                        }
                    }
                }
                // When neither a variable nor a column matches, the literal braced text is stored,
                // replacing any earlier value.
                if (!found)
                    AejGqZ[key] = value;
            }
            else
            {
                // Plain values get "[name]" substitution. A repeated key then accumulates: "k=a"
                // stores "a", a second "k=b" stores ["a","b"], and a third adds to a new copy of
                // that list. Building a new list keeps lists shared with another key through the
                // braced path from changing.
                value = AeqB0vw(value);
                if (AejGqZ.TryGetValue(key, out var existing))
                {
                    if (existing.GetType() == typeof(string))
                    {
                        List<string> values = new List<string>();
                        values.Add((string)existing);
                        values.Add(value);
                        AejGqZ.Remove(key);
                        AejGqZ.Add(key, values);
                    }
                    else if (existing.GetType() == typeof(List<string>))
                    {
                        List<string> values = new List<string>((List<string>)existing);
                        values.Add(value);
                        AejGqZ.Remove(key);
                        AejGqZ.Add(key, values);
                    }
                }
                else
                    AejGqZ.Add(key, value);
            }

            return null;
        }

        /// <summary>
        /// Replaces "[name]" placeholders, first with variables and then with columns of the
        /// current table, using only the first value of each list or column. With variable ᴁx = "1"
        /// and ᴁy = ["2","3"], "[x]-[y]" becomes "1-2". An empty list or an empty column gives an
        /// empty string.
        /// </summary>
        internal string AeqB0vw(string value)
        {


            if (string.IsNullOrEmpty(value))
                return value;
            string result = value;
            // Runs only if the first '[' comes before the first ']', so text such as "]a[" is
            // returned unchanged.
            if (result.Contains('[') && result.Contains(']') && (result.IndexOf('[') < result.IndexOf(']')))
            {


                // needs to check for variable replace
                // [ and ]
                foreach (var item in AejGqZ.Keys)
                {
                    if (item.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        string placeholder = '[' + item.Substring(1) + ']';
                        if (result.Contains(placeholder))
                        {
                            object variable;
                            variable = AejGqZ[item];
                            if (variable.GetType() == typeof(List<string>))
                            {
                                List<string> values = (List<string>)variable;
                                string replacement = string.Empty;
                                if (values.Count > 0)
                                    replacement = values[0];

                                result = result.Replace(placeholder, replacement);

                                // The scan stops early once no '[' or no ']' is left, since no
                                // placeholder can remain.
                                if (!result.Contains('['))
                                    break;
                                if (!result.Contains(']'))
                                    break;
                            }
                            else if (variable.GetType() == typeof(string))
                            {
                                string text = (string)variable;
                                if (string.IsNullOrEmpty(text))
                                    text = string.Empty;

                                result = result.Replace(placeholder, text);
                                if (!result.Contains('['))
                                    break;
                                if (!result.Contains(']'))
                                    break;
                            }
                        }
                    }
                }

                // look up the columns in current data table
                if (result.Contains('[') && result.Contains(']') && (result.IndexOf('[') < result.IndexOf(']')))
                {
                    aeTable table = AeKXw1b["ᴁ Current Table"];
                    int columnCount;
                    columnCount = table.Ae3j9bbx.Count;
                    for (int i = 0; i < columnCount; i++)
                    {
                        string columnName = '[' + table.Ae7kjqQ(i) + ']';
                        if (result.Contains(columnName))
                        {
                            List<string> values = table.AeJyYV(i).ToList<string>();
                            string replacement = string.Empty;
                            if (values.Count > 0)
                                replacement = values[0];
                            result = result.Replace(columnName, replacement);
                            if (!result.Contains('[') || !result.Contains(']'))
                                break;
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Returns null at once if cancellation was requested. Otherwise a value that
        /// raldaDex.AeJZ2q7q accepts is first resolved through Ae0j7bb4y.AeWW5b, and bracket
        /// substitution runs on the result.
        /// </summary>
        internal async Task<string> AeVyV(string value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            if (raldaDex.AeJZ2q7q(value))
                value = await Ae0j7bb4y.AeWW5b(value, cts);
            value = AeqB0vw(value);
            return value;
        }

        /// <summary>
        /// Makes a name usable as an Excel sheet name. It keeps at most the first 31 characters and
        /// turns each of : \ / ? * [ ] into '_', so "Q1/Q2 [draft]" becomes "Q1_Q2 _draft_". The
        /// name must not be null.
        /// </summary>
        private string Ae8qbQJ(string name)
        {
            StringBuilder input;
            if (name.Length <= 31)
                input = new StringBuilder(name);
            else
                input = new StringBuilder(name, 0, 31, 31);
            for (int i = 0; i < input.Length; i++)
            {
                //:\/?*[]
                if (input[i] == ':' || input[i] == '\\' || input[i] == '/'
                    || input[i] == '?' || input[i] == '*' || input[i] == '['
                    || input[i] == ']')
                    input[i] = '_';
            }
            return input.ToString();
        }


        /// <summary>
        /// Reads a parameter as a single string. A missing key or a null value gives "", a list
        /// gives its first item or "", and any other type gives its ToString().
        /// </summary>
        internal string AeXW2bZ(string name)
        {
            if (AejGqZ.TryGetValue(name, out object value))
            {
                if (value == null)
                    return string.Empty;
                if (value.GetType() == typeof(string))
                    return (string)value;
                if (value.GetType() == typeof(List<string>))
                {
                    if (((List<string>)value).Count > 0)
                        return ((List<string>)value)[0];
                    return string.Empty;
                }

                return value.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Works like the one-argument overload, except that a stored DateTime is formatted with
        /// dateFormat instead of falling through to its default ToString().
        /// </summary>
        internal string AeXW2bZ(string name, string dateFormat)
        {
            if (AejGqZ.TryGetValue(name, out object value))
            {
                if (value == null)
                    return string.Empty;
                if (value.GetType() == typeof(string))
                    return (string)value;
                if (value.GetType() == typeof(List<string>))
                {
                    if (((List<string>)value).Count > 0)
                        return ((List<string>)value)[0];
                    return string.Empty;
                }
                if (value.GetType() == typeof(DateTime))
                    return ((DateTime)value).ToString(dateFormat);
                return value.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// True only when the stored value equals raldaDex.g[175], ignoring case; a missing key
        /// gives false.
        /// </summary>
        internal bool AeQq8v2x(string name)
        {
            // A flag stored as a List<string>, as after a repeated key, is not a string here, so
            // it reads as false.
            if (AejGqZ.TryGetValue(name, out object value) && 
                string.Equals(value as string, raldaDex.g[175], StringComparison.InvariantCultureIgnoreCase))
                return true;
            return false;
        }

        /// <summary>
        /// Tests only for the key's presence, so a key stored with an empty value still gives true.
        /// </summary>
        internal bool AejxB0b(string name)
        {
            if (AejGqZ.ContainsKey(name))
                return true;
            return false;
        }

        /// <summary>
        /// A string is parsed as an int, falling back to 0. For a list, the first item that parses
        /// wins: ["x","7","9"] gives 7. A boxed int is returned as is, and any other case gives 0.
        /// </summary>
        internal int Ae3x9zZ3x(string name)
        {
            if (AejGqZ.TryGetValue(name, out object value))
            {
                if (value.GetType() == typeof(string))
                {
                    if (int.TryParse((string)value, out int i))
                        return i;
                    return 0;
                }
                if (value.GetType() == typeof(List<string>))
                {
                    foreach (var item in (List<string>)value)
                    {
                        if (int.TryParse(item, out int i))
                            return i;
                    }
                    return 0;
                }
                if (value.GetType() == typeof(int))
                    return (int)value;
            }
            return 0;
        }

        /// <summary>
        /// Items that do not parse are skipped: ["1","x","3"] gives [1,3]. A stored List&lt;int&gt;
        /// is returned as the same instance, so changing the result changes the stored parameter.
        /// </summary>
        internal List<int> AejqYy(string name)
        {
            if (AejGqZ.TryGetValue(name, out object value))
            {
                if (value.GetType() == typeof(string))
                {
                    List<int> numbers = new List<int>();
                    if (int.TryParse((string)value, out int i))
                        numbers.Add(i);
                    return numbers;
                }

                if (value.GetType() == typeof(List<string>))
                {
                    List<int> numbers = new List<int>();
                    foreach (var item in (List<string>)value)
                    {
                        if (int.TryParse(item, out int i))
                            numbers.Add(i);
                    }
                    return numbers;
                }

                if (value.GetType() == typeof(int))
                    return new List<int>() { (int)value };

                if (value.GetType() == typeof(List<int>))
                    return (List<int>)value;

                return new List<int>();
            }

            return new List<int>();
        }

        /// <summary>
        /// A string becomes a new one-element list, but a stored List&lt;string&gt; is returned as
        /// the same instance. Callers that change the result therefore change the parameter itself.
        /// </summary>
        internal List<string> Ae3qBQX(string name)
        {
            if (AejGqZ.TryGetValue(name, out object value))
            {
                if (value.GetType() == typeof(string))
                    return new List<string>() { (string)value };

                if (value.GetType() == typeof(List<string>))
                    return (List<string>)value;

                return new List<string>();
            }

            return new List<string>();
        }

        /// <summary>
        /// A string is returned as it is. A list is joined with commas, each item quoted by
        /// AeBXx7v, so ["a","b,c"] gives a,"b,c". A comma is added only once the result is
        /// non-empty, so ["","b"] gives "b".
        /// </summary>
        internal string AeQ8wQW(string name)
        {
            if (AejGqZ.TryGetValue(name, out object value))
            {
                if (value.GetType() == typeof(string))
                    return (string)value;

                if (value.GetType() == typeof(List<string>))
                {
                    List<string> items = (List<string>)value;
                    string result = string.Empty;
                    foreach (var item in items)
                    {
                        if (!string.IsNullOrEmpty(result))
                            result += ",";
                        result += AeBXx7v(item);
                    }
                    return result;
                }

                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Wraps a value in double quotes when it contains a quote or a comma and doubles the
        /// quotes inside it, so a"b becomes "a""b".
        /// </summary>
        internal string AeBXx7v(string v)
        {
            if (v.Contains('"'.ToString()) || v.Contains(','.ToString()))
                return "\"" + v.Replace('"'.ToString(), '"'.ToString() + '"'.ToString()) + "\"";
            return v;
        }

        /// <summary>
        /// Produces a date or value from the parameters. A fixed value wins first, then a named
        /// date relative to today's local date, then a function parameter. A named date that
        /// matches no branch does not fall through to the function; it ends at g[323], as does an
        /// empty setup.
        /// </summary>
        internal async Task<string> Ae1j9x1bx(string dateFormat, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string fixedValue = AeXW2bZ(raldaDex.g[941]); // value
            string dynamicDate = AeXW2bZ(raldaDex.g[942]); // dynamic
            // The function parameter is read with dateFormat, so a stored DateTime comes back
            // already formatted. When it is empty, g[944] is tried instead.
            string function = AeXW2bZ(raldaDex.g[943], dateFormat); // function
            if (string.IsNullOrEmpty(function))
                function = AeXW2bZ(raldaDex.g[944], dateFormat);
            if (!string.IsNullOrEmpty(fixedValue)) // value
                return fixedValue;
            if (!string.IsNullOrEmpty(dynamicDate))
            {
                DateTime today = DateTime.Today;
                // Checks run from top to bottom and the first match wins. The month, quarter and
                // year choices match by prefix, while the others need an exact match.
                if (dynamicDate.Equals(raldaDex.g[422], StringComparison.Ordinal))
                    return today.ToString(dateFormat);
                else if (dynamicDate.Equals(raldaDex.g[423], StringComparison.Ordinal))
                    return today.AddDays(-1).ToString(dateFormat);
                else if (dynamicDate.Equals(raldaDex.g[424], StringComparison.Ordinal))
                {
                    // DayOfWeek counts Sunday as 0, so this goes back to the most recent Sunday,
                    // or stays on today if it is Sunday. A Wednesday (3) gives -3.
                    int offset = 0 - (int)today.DayOfWeek;
                    return (today.AddDays(offset)).ToString(dateFormat);
                }
                else if (dynamicDate.Equals(raldaDex.g[425], StringComparison.Ordinal))
                {
                    // This goes back to the most recent Monday. A Wednesday gives 1 - 3 = -2,
                    // while a Sunday gives 1, which becomes -6 and so reaches the Monday before
                    // it.
                    int offset = 1 - (int)today.DayOfWeek;
                    if (offset > 0)
                        offset -= 7;
                    return (today.AddDays(offset)).ToString(dateFormat);
                }
                else if (dynamicDate.StartsWith(raldaDex.g[426], StringComparison.Ordinal))
                {
                    // Goes back to the first of the month: on day 17 the offset is -16.
                    int offset = 1 - today.Day;
                    return (today.AddDays(offset)).ToString(dateFormat);
                }
                else if (dynamicDate.StartsWith(raldaDex.g[427], StringComparison.Ordinal))
                {
                    // Returns the start of the current quarter: a month of 5 gives April 1.
                    int month = today.Month;
                    if (month < 4)
                        return (new DateTime(today.Year, 1, 1)).ToString(dateFormat);
                    if (month < 7)
                        return (new DateTime(today.Year, 4, 1)).ToString(dateFormat);
                    if (month < 10)
                        return (new DateTime(today.Year, 7, 1)).ToString(dateFormat);
                    return (new DateTime(today.Year, 10, 1)).ToString(dateFormat);
                }
                else if (dynamicDate.StartsWith(raldaDex.g[428], StringComparison.Ordinal))
                    return (new DateTime(today.Year, 1, 1)).ToString(dateFormat);
                else if (dynamicDate.Equals(raldaDex.g[429], StringComparison.Ordinal))
                {
                    // Gives the Sunday one week before the most recent Sunday.
                    int offset = 0 - (int)today.DayOfWeek;
                    return (today.AddDays(offset - 7)).ToString(dateFormat);
                }
                else if (dynamicDate.Equals(raldaDex.g[430], StringComparison.Ordinal))
                {
                    // Gives the Monday one week before the current Monday-based week start.
                    int offset = 1 - (int)today.DayOfWeek;
                    if (offset > 0)
                        offset -= 7;
                    return (today.AddDays(offset - 7)).ToString(dateFormat);
                }
                else if (dynamicDate.Equals(raldaDex.g[431], StringComparison.Ordinal))
                {
                    // Moves to the first of the current month before subtracting a month, so the
                    // day never needs clamping. On March 31 this gives March 1 and then February
                    // 1.
                    int offset = 1 - today.Day;
                    return (today.AddDays(offset).AddMonths(-1)).ToString(dateFormat);
                }
                else if (dynamicDate.StartsWith(raldaDex.g[432], StringComparison.Ordinal))
                {
                    // Returns the start of the previous quarter. January to March gives October 1
                    // of the year before.
                    int month = today.Month;
                    if (month < 4)
                        return (new DateTime(today.Year - 1, 10, 1)).ToString(dateFormat);
                    if (month < 7)
                        return (new DateTime(today.Year, 1, 1)).ToString(dateFormat);
                    if (month < 10)
                        return (new DateTime(today.Year, 4, 1)).ToString(dateFormat);
                    return (new DateTime(today.Year, 7, 1)).ToString(dateFormat);
                }
                else if (dynamicDate.StartsWith(raldaDex.g[433], StringComparison.Ordinal))
                    return (new DateTime(today.Year - 1, 1, 1)).ToString(dateFormat);
            }
            else if (!string.IsNullOrEmpty(function)) // function
            {
                // A function containing '!' is evaluated through AeQ1kZB with g[945]; any other
                // function text is returned as it is.
                if (function.Contains('!'))
                    return await AeQ1kZB(function, raldaDex.g[945], cts);
                return function;
            }

            return raldaDex.g[323];
        }


    }
}
