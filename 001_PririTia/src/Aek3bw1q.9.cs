/*
 * Runs script-style commands against two shared dictionaries: Ae9kjWb holds tables by name, and
 * AeJwJ6z holds the current command's arguments by name. ParseArgument fills AeJwJ6z from
 * "name=value" lines, expanding {placeholder} and [label] references from ᴁ-prefixed entries or
 * from columns of the "ᴁ Current Table" entry. The command methods read their options through
 * GetArgument, IsArgumentTrue and GetListArgument. Most commands create "ᴁ Current Table" if it is
 * missing, work on it, and store their output back under that key, so each command sees the
 * previous one's result. RetainVariables keeps only ᴁ-prefixed arguments, which lets them persist
 * between argument sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia;

public partial class Aek3bw1q : INotifyPropertyChanged
{
    private async Task<string> RequeryCurrentTableAsync(string argument, CancellationTokenSource cts)
    {
        // Creating the entry first means the indexer on the next line cannot throw
        // KeyNotFoundException; the other commands that read "ᴁ Current Table" use the same
        // two-line guard.
        if (!Ae9kjWb.ContainsKey("ᴁ Current Table")) Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
        aeTable currentTable = Ae9kjWb["ᴁ Current Table"];
        // When Aekjgx is zero, nothing is requeried and the method reports nothing.
        if (currentTable.Aekjgx == 0) return null;
        aeTable result = await currentTable.Ae5qJ6vZ(cts);
        // An empty AeVy7bq on the returned table counts as success, and that table replaces the
        // current one; any other text is passed back to the caller and the current table is left
        // as it was.
        if(string.IsNullOrEmpty( result.AeVy7bq)) Ae9kjWb["ᴁ Current Table"] = result;
        else return result.AeVy7bq;
        return null;
    }

    private async Task<string> CombineTablesAsync(string argument, CancellationTokenSource cts)
    {
        if (!Ae9kjWb.ContainsKey("ᴁ Current Table")) Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
        aeTable currentTable = Ae9kjWb["ᴁ Current Table"];
        // The table name and the source can each be passed through ResolveValueAsync when their
        // paired flag argument is true.
        string tableName = GetArgument(raldaDex.g[562]);
        if (IsArgumentTrue(raldaDex.g[563])) tableName = await ResolveValueAsync(tableName, cts);
        string source = GetArgument(raldaDex.g[564]);
        if (IsArgumentTrue(raldaDex.g[565])) source = await ResolveValueAsync(source, cts);
        aeTable otherTable = null;
        // A non-empty source takes precedence and is loaded through Aej7vwX.Ae0ggv; only when it
        // is empty is the name looked up in Ae9kjWb, and an unknown name returns early with its
        // own message.
        if(!string.IsNullOrEmpty(source)) otherTable = await Aej7vwX.Ae0ggv(source, cts);
        else if(!string.IsNullOrEmpty(tableName)) if(!Ae9kjWb.TryGetValue(tableName, out otherTable)) return raldaDex.g[632];
        // This also catches the case where neither a source nor a name was given, because
        // otherTable stays null.
        if(otherTable == null) return raldaDex.g[633];
        aeTable newTable = new aeTable(this);
        List<string> columns = GetListArgument(raldaDex.g[603]);
        bool joinAll = IsArgumentTrue(raldaDex.g[848]);
        bool keepUnmatched = IsArgumentTrue(raldaDex.g[849]);
        bool ignoreCase = IsArgumentTrue("ignorecase");
        bool trimKeys = IsArgumentTrue(raldaDex.g[636]);
        bool firstMatchOnly = IsArgumentTrue(raldaDex.g[634]);
        bool overwrite = IsArgumentTrue(raldaDex.g[635]);
        // AeQYbV fills newTable from the current table and otherTable using the column list and
        // the seven flags read above.
        string error = await currentTable.AeQYbV(otherTable, newTable, columns, joinAll, keepUnmatched, ignoreCase, trimKeys, firstMatchOnly, overwrite, cts);
        // newTable becomes the current table even when AeQYbV returned an error string.
        Ae9kjWb["ᴁ Current Table"] = newTable;
        return error;
    }

    private async Task<string> WebQueryAsync(string argument, CancellationTokenSource cts)
    {
        string method = GetArgument(raldaDex.g[640]);
        // The URL argument is first passed through Aeqxbq before use.
        string url = await Aeqxbq(GetArgument(raldaDex.g[850]), cts);

        List<string> headers = GetListArgument(raldaDex.g[851]);
        // A single header entry containing '!' is expanded through Aeqxbq, and its non-empty
        // result is split into lines. Because the split is on each character of
        // Environment.NewLine, "\r\n" text yields an empty entry between every pair of lines.
        if (headers.Count == 1 && headers[0] != null && headers[0].Contains('!'))
        {
            string headerText = await Aeqxbq(headers[0], cts);
            if (!string.IsNullOrEmpty(headerText)) headers = new List<string>(headerText.Split(Environment.NewLine.ToCharArray()));
        }

        string contentType = GetArgument(raldaDex.g[852]);
        List<string> bodyLines = GetListArgument(raldaDex.g[853]);
        // The body gets the same single-entry '!' expansion as the headers; the empty entries left
        // by the split are dropped when the body is joined below.
        if (bodyLines.Count == 1 && bodyLines[0] != null && bodyLines[0].Contains('!'))
        {
            string bodyText = await Aeqxbq(bodyLines[0], cts);
            if (!string.IsNullOrEmpty(bodyText)) bodyLines = new List<string>(bodyText.Split(Environment.NewLine.ToCharArray()));
        }

        string delimiter = GetArgument(raldaDex.g[673]);
        // Three keyword values of the delimiter argument are swapped for real separators, one of
        // them a tab; any other value is used as typed.
        if (delimiter == raldaDex.g[854]) delimiter = raldaDex.g[213];
        if (delimiter == raldaDex.g[855]) delimiter = "\t";
        if (delimiter == raldaDex.g[856]) delimiter = raldaDex.g[681];

        string format = GetArgument(raldaDex.g[740]);
        string jsonPath = GetArgument(raldaDex.g[741]);

        NameValueCollection headerCollection = new NameValueCollection();
        foreach (string header in headers)
        {
            // The header name is the text before the first ':', and the value is the trimmed text
            // after the first occurrence of the tested separator; lines without that separator are
            // skipped.
            if (header.Contains(raldaDex.g[857]))
            {
                string headerName = header.Substring(0, header.IndexOf(':'));
                string headerValue = header.Substring(header.IndexOf(raldaDex.g[857]) + 1)?.Trim();
                headerCollection.Add(headerName, headerValue);
            }
        }

        // Non-empty body lines are joined with newlines, so ["a", "", "b"] becomes "a" and "b" on
        // two lines, with no trailing newline.
        StringBuilder content = new StringBuilder();
        foreach (string line in bodyLines)
        {
            if (!string.IsNullOrEmpty(line))
            {
                if (content.Length > 0) content.AppendLine();
                content.Append(line);
            }
        }

        aeTable table = new aeTable();
        // ConfigureAwait(false) lets the rest of the method, including the write to Ae9kjWb, run
        // off the calling synchronization context.
        string response = await raldaDex.AeK6kvb(method, url, null, headerCollection, contentType, content.ToString(), false, 100, raldaDex.g[858], cts).ConfigureAwait(false);
        if (string.IsNullOrEmpty(response)) return raldaDex.g[859];
        // A response starting with '!' is returned unchanged as the error.
        if (response.StartsWith('!')) return response;
        // The JSON route is taken when the format keyword matches or a JSON path is given. The
        // decoded grid is used only if it has at least one column; otherwise the raw response goes
        // to Ae9jBG3v.
        if (format == raldaDex.g[860] || !string.IsNullOrEmpty(jsonPath))
        {
            object[,] values = raldaDex.Aev9z0k7x.JsonDecode(response, jsonPath);
            if (values != null && values.GetLength(1) > 0) table.AeQQ9xY(values, true);
            else table = raldaDex.Ae9jBG3v(response);
        }
        else if (!string.IsNullOrEmpty(delimiter))
        {
            using (Stream stream = raldaDex.AeqqZW(response)) 
            { 
                List<List<string>> rows = new List<List<string>>(); 
                using (StreamReader reader = new StreamReader(stream))
                {
                    // The response text is wrapped in a stream, parsed into rows with the chosen
                    // delimiter and "yyyy-MM-dd", and then loaded into the table.
                    rows = raldaDex.Ae2k1q(reader, delimiter, "yyyy-MM-dd", false, false);
                    table.AeQ9j2y5q(rows, true, "yyyy-MM-dd", new Dictionary<int, string>(), ".", ",");
                }
            }
        }
        else table = raldaDex.Ae9jBG3v(response);
        // Whichever branch built it, the parsed table replaces the current table.
        Ae9kjWb["ᴁ Current Table"] = table;
        return null;
    }

    private async Task<string> SaveTextFileAsync(string argument, bool advancedOptions, CancellationTokenSource cts)
    {
        if (!Ae9kjWb.ContainsKey("ᴁ Current Table")) Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
        string result = null;
        string folder = GetArgument(raldaDex.g[775]);
        string path = GetArgument(raldaDex.g[734]);
        // Path.Combine leaves path unchanged if it is already rooted, so an absolute path ignores
        // the folder argument.
        if (!string.IsNullOrEmpty(folder)) path = Path.Combine(folder, path);
        string delimiter = GetArgument(raldaDex.g[673]);
        // One keyword switches to a custom delimiter read from another argument; that value then
        // still runs through the keyword chain below, which maps names to a space, a comma, a tab,
        // a further value, or a newline.
        if (delimiter.Equals(raldaDex.g[674], StringComparison.OrdinalIgnoreCase)) delimiter = GetArgument(raldaDex.g[743]);
        if (delimiter.Equals(raldaDex.g[677], StringComparison.OrdinalIgnoreCase)) delimiter = " ";
        else if (delimiter.Equals(raldaDex.g[678], StringComparison.OrdinalIgnoreCase)) delimiter = ",";
        else if (delimiter.Equals(raldaDex.g[679], StringComparison.OrdinalIgnoreCase)) delimiter = "\t";
        else if (delimiter.Equals(raldaDex.g[680], StringComparison.OrdinalIgnoreCase)) delimiter = raldaDex.g[681];
        else if (delimiter.Equals(raldaDex.g[682], StringComparison.OrdinalIgnoreCase)) delimiter = Environment.NewLine;
        string dateFormat = GetArgument(raldaDex.g[735]);
        bool appendData = false;
        bool includeFormat = false;
        // Append and include-format are honoured only with advanced options; otherwise both stay
        // false whatever the arguments say.
        if (advancedOptions)
        {
            appendData = IsArgumentTrue(raldaDex.g[736]);
            includeFormat = IsArgumentTrue(raldaDex.g[737]);
        }
        if (string.IsNullOrEmpty(dateFormat)) dateFormat = "yyyy-MM-dd";

        // After the save, the string returned by Aeq3wXq becomes the single cell of a one-column
        // table that replaces the current table, so the next command sees the save result, not the
        // saved data.
        result = await Ae9kjWb["ᴁ Current Table"].Aeq3wXq(path, delimiter, appendData, includeFormat, dateFormat, cts);
        aeTable resultTable = new aeTable(this);
        resultTable.addColumn(new string[] { result }, raldaDex.g[861]);
        Ae9kjWb["ᴁ Current Table"] = resultTable;

        // Only '!'-prefixed results reach the caller; any other text is reported as null.
        if (result != null && !result.StartsWith('!')) result = null;
        return result;
    }

    private async Task<string> RunQueryAsync(string argument, CancellationTokenSource cts)
    {
        if (!Ae9kjWb.ContainsKey("ᴁ Current Table")) Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
        aeTable currentTable = Ae9kjWb["ᴁ Current Table"];
        string connection = GetArgument(raldaDex.g[731]);
        string query = GetArgument(raldaDex.g[732]);
        // A missing connection or query returns a message before anything is sent.
        if (string.IsNullOrEmpty(connection) || string.IsNullOrEmpty(query)) return raldaDex.g[733];
        string dateFormat = GetArgument(raldaDex.g[735]);

        string result = await raldaDex.Aevv5y(this, currentTable, connection, query, dateFormat, cts);
        // If cancellation was requested while Aevv5y ran, whatever it returned is replaced by a
        // fixed message.
        if (cts.IsCancellationRequested) result = raldaDex.g[47];
        return result;
    }

    private async Task<string> WriteToWorksheetAsync(bool advancedOptions, CancellationTokenSource cts)
    {
        if (!Ae9kjWb.ContainsKey("ᴁ Current Table")) Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
        aeTable currentTable = Ae9kjWb["ᴁ Current Table"];
        // The name is sanitized before it is checked, so a name made only of allowed characters
        // can pass, and an empty name is rejected.
        string sheetName = SanitizeSheetName(GetArgument(raldaDex.g[564]));
        if (string.IsNullOrEmpty(sheetName)) return raldaDex.g[566];
        bool defaultCell = false;
        string cell = GetArgument(raldaDex.g[335]);
        // With no cell argument, a default cell is used, and defaultCell tells Aeq2b3jW that no
        // cell was given.
        if (string.IsNullOrEmpty(cell)) { defaultCell = true; cell = raldaDex.g[334]; }
        bool includeHeaders = IsArgumentTrue(raldaDex.g[864]);
        bool appendData = IsArgumentTrue(raldaDex.g[736]);
        bool clearSheet = IsArgumentTrue(raldaDex.g[329]);
        bool includeFormat = IsArgumentTrue(raldaDex.g[737]);
        bool autoFit = IsArgumentTrue(raldaDex.g[865]);
        bool applyStyle = IsArgumentTrue(raldaDex.g[866]);
        string styleName = GetArgument(raldaDex.g[867]);
        bool showLogo = IsArgumentTrue(raldaDex.g[868]);
        // Without advanced options these five formatting settings are forced off, while the
        // header, append and clear flags are still honoured.
        if (!advancedOptions)
        {
            autoFit = false;
            includeFormat = false;
            applyStyle = false;
            styleName = null;
            showLogo = false;
        }
        string error = await Aej7vwX.Aeq2b3jW(Ae5k1jG9v, sheetName, cell, appendData, clearSheet, includeHeaders, defaultCell, currentTable, autoFit, includeFormat, applyStyle, styleName, showLogo, cts);
        // A successful write to a sheet whose name does not start with ᴁ is logged as prefix +
        // sheet + "!" + cell, for example "Data!B2".
        if (string.IsNullOrEmpty(error) || !error.StartsWith('!'))
        {
            if (!sheetName.StartsWith("ᴁ")) raldaDex.usageLog.Add(raldaDex.g[869] + sheetName + "!" + cell);
        }
        // AeQG2bv is awaited after every write attempt, whether it failed or not.
        await Aej7vwX.AeQG2bv(cts);
        return error;
    }

    private void RetainVariables()
    {
        if (AeJwJ6z != null)
        {
            // A new dictionary is built because removing keys from AeJwJ6z while enumerating its
            // Keys would throw. Code still holding the old dictionary keeps seeing every key.
            Dictionary<string, object> variables = new Dictionary<string, object>();
            foreach (string key in AeJwJ6z.Keys)
                if (key != null && key.StartsWith("ᴁ", StringComparison.Ordinal))
                    variables.Add(key, AeJwJ6z[key]);
            AeJwJ6z = variables;
        }
    }
    private string ParseArgument(string line)
    {
        // A result below 1 means there is no '=' or it is the first character; both return null.
        // Only the first '=' splits, so "a=b=c" gives name "a" and value "b=c".
        int separator = line.IndexOf('=');
        if (separator < 1) return null;
        string name = line.Substring(0, separator); //Name
        string value = line[(separator + 1)..]; //Value
        if (string.IsNullOrWhiteSpace(name)) return null;

        // Replacing rather than accumulating means a repeated line for these names keeps only its
        // last value.
        if (name == raldaDex.g[663] || name == raldaDex.g[763] || name == raldaDex.g[764]) { AeJwJ6z.Remove(name); AeJwJ6z.Add(name, value); } //these options take a single value
        else if (value.StartsWith('{') && value.EndsWith('}'))
        {
            bool found = false;
            // Only ᴁ-prefixed entries can satisfy a {placeholder}, matched with the prefix
            // dropped, so an entry "ᴁcols" matches "{cols}"; the first match wins. A list value is
            // stored as the same list instance, and a string is wrapped in a one-item list.
            foreach (string key in AeJwJ6z.Keys)
            {
                if (!string.IsNullOrEmpty(key) && key.StartsWith("ᴁ", StringComparison.Ordinal))
                {
                    string placeholder = "{" + key[1..] + "}"; //placeholder = {option}
                    if (value.Contains(placeholder))
                    {
                        found = true;
                        object current = AeJwJ6z[key];
                        if (current.GetType() == typeof(List<string>)) { AeJwJ6z.Remove(name); AeJwJ6z.Add(name, current); break; } //option is a list
                        else if (current.GetType() == typeof(string)) { AeJwJ6z.Remove(name); AeJwJ6z.Add(name, new List<string>() { (string)current }); break; } //option is a string, convert to single value list
                    }
                }
            }

            if (!found) // check for field label
            {
                // When no entry matches, column labels of the current table are tried. A value
                // containing "{Region}" stores every cell of the Region column as a list under the
                // name.
                aeTable currentTable = Ae9kjWb["ᴁ Current Table"];
                int columnCount = currentTable.Aej0v9y5g.Count;
                for (int i = 0; i < columnCount; i++)
                {
                    string fieldPlaceholder = "{" + currentTable.AekQ3qy(i) + "}"; //field label as {field}
                    if (value.Contains(fieldPlaceholder))
                    {
                        found = true;
                        List<string> columnValues = currentTable.AeJ9bGJ(i).ToList();
                        AeJwJ6z.Remove(name);
                        AeJwJ6z.Add(name, columnValues);
                        break;
                    }
                }
            }

            // This replaces any earlier value of the name with the literal text.
            if (!found) { AeJwJ6z.Remove(name); AeJwJ6z.Add(name, value); } // no matching data found, keep literal {value}
        }
        else //not a {}, check for args first
        {
            // Plain values first have their [label]s replaced, then accumulate per name. "id=1",
            // "id=2", "id=3" give "1", then ["1","2"], then ["1","2","3"].
            value = ReplaceLabels(value);//convert [label] to value
            if (AeJwJ6z.TryGetValue(name, out object current))
            {
                if (current.GetType() == typeof(string)) //current arg is a string, if a value is added, they become a list
                {
                    List<string> values = new List<string>() { };
                    values.Add((string)current);
                    values.Add(value);
                    AeJwJ6z.Remove(name);
                    AeJwJ6z.Add(name, values);
                }
                else if (current.GetType() == typeof(List<string>)) //if current args are a list, just add the value
                {
                    // A fresh list is built instead of appending, so a list shared with another
                    // entry through the placeholder path is not changed.
                    List<string> values = new List<string>(((List<string>)current)) { value };
                    AeJwJ6z.Remove(name);
                    AeJwJ6z.Add(name, values);
                }
            }
            else AeJwJ6z.Add(name, value); //no current arg data
        }
        return null;
    }

    //replace any [arg] contents with corresponding field values
    internal string ReplaceLabels(string value)
    {
        if (string.IsNullOrEmpty(value)) return value; //no need to parse empty string
        string text = value;
        // A cheap pre-check requires a '[' somewhere before the first ']'; otherwise no label can
        // match and the text is returned as is.
        if (text.Contains('[') && text.Contains(']') && text.IndexOf('[') < text.IndexOf(']')) //if the string even has potential for a match
        {
            // The first pass treats each ᴁ entry as a [name] label; with "ᴁregion" set to "North",
            // "Sales [region]" becomes "Sales North". A list contributes only its first item, or
            // empty text if it has none.
            foreach (string key in AeJwJ6z.Keys)
            {
                if (key.StartsWith("ᴁ", StringComparison.Ordinal))
                {
                    string label = "[" + key[1..] + "]"; //label = [arg string]
                    if (text.Contains(label))
                    {
                        object current = AeJwJ6z[key];
                        if (current.GetType() == typeof(List<string>))
                        {
                            List<string> values = (List<string>)current;
                            string replacement = string.Empty;
                            if (values.Count > 0) replacement = values[0]; //ignore list of multiple items, as a [label] arg can only have one value
                            text = text.Replace(label, replacement);
                            // After each replacement, the scan stops once no '[' or no ']' is
                            // left, since no further label could match.
                            if (!(text.Contains('['))) break; //if there are more labels, keep going
                            if (text.Contains(']')) continue;
                            else break;
                        }
                        else if (current.GetType() == typeof(string))
                        {
                            string replacement = ((string)current);
                            if (string.IsNullOrEmpty(replacement)) replacement = string.Empty;
                            text = text.Replace(label, replacement);
                            if (!(text.Contains('['))) break;
                            if (!(text.Contains(']'))) break;
                        }
                    }
                }
            }
            // The second pass replaces [column label] with that column's first value, so a column
            // "Name" holding ["x","y"] turns "[Name]" into "x".
            if (text.Contains('[') && text.Contains(']') && text.IndexOf('[') < text.IndexOf(']')) //second pass, scan for table fields
            {
                aeTable currentTable = Ae9kjWb["ᴁ Current Table"];
                int columnCount = currentTable.Aej0v9y5g.Count;
                for (int i = 0; i < columnCount; i++)
                {
                    string fieldLabel = "[" + currentTable.AekQ3qy(i) + "]"; //[field] of the current table
                    if (text.Contains(fieldLabel))
                    {
                        List<string> columnValues = currentTable.AeJ9bGJ(i).ToList();
                        string replacement = string.Empty;
                        if (columnValues.Count > 0) replacement = columnValues[0];
                        text = text.Replace(fieldLabel, replacement);
                        if (!text.Contains('[') || !text.Contains(']')) break;
                    }
                }
            }
        }
        return text;
    }
    internal async Task<string> ResolveValueAsync(string value, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return null;
        // Labels are replaced after the Aej7vwX.AewvW step, so labels that step introduces are
        // replaced too.
        if (raldaDex.AeqGVv(value)) value = await Aej7vwX.AewvW(value, cts);
        value = ReplaceLabels(value);
        return value;
    }

    private string SanitizeSheetName(string name)
    {
        StringBuilder builder;
        // Names longer than 31 characters are cut to their first 31. The seven listed characters
        // become '_', so "Q1/Q2: sales" becomes "Q1_Q2_ sales".
        if (name.Length <= 31) builder = new StringBuilder(name);
        else builder = new StringBuilder(name, 0, 31, 31);
        for (int i = 0; i < builder.Length; i++)
        {
            if (builder[i] == ':' || builder[i] == '\\' || builder[i] == '/' || builder[i] == '?' || builder[i] == '*' || builder[i] == '[' || builder[i] == ']') builder[i] = '_';
        }
        return builder.ToString();
    }

    internal string GetArgument(string name)
    {
        // Never returns null: a missing or null value gives empty text, a list gives its first
        // item or empty text, and any other type gives its ToString result.
        if (AeJwJ6z.TryGetValue(name, out object value))
        {
            if (value == null) return string.Empty;
            if (value.GetType() == typeof(string)) return ((string)value);
            else if (value.GetType() == typeof(List<string>)) { if (((List<string>)value).Count > 0) return ((List<string>)value)[0]; else return string.Empty; }
            else return value.ToString();
        }
        return string.Empty;
    }

    internal string GetArgument(string name, string dateFormat)
    {
        // Same rules as the single-argument overload, except that a stored DateTime is formatted
        // with dateFormat.
        if (AeJwJ6z.TryGetValue(name, out object value))
        {
            if (value == null) return string.Empty;
            if (value.GetType() == typeof(string)) return ((string)value);
            else if (value.GetType() == typeof(List<string>)) { if (((List<string>)value).Count > 0) return ((List<string>)value)[0]; else return string.Empty; }
            else if (value.GetType() == typeof(DateTime)) return ((DateTime)value).ToString(dateFormat);
            else return value.ToString();
        }
        return string.Empty;
    }

    internal bool IsArgumentTrue(string name)
    {
        // Only a string value counts. A name given twice has become a list and so always reads as
        // false, and the comparison ignores case.
        if (AeJwJ6z.TryGetValue(name, out object value) && value is string text && text.Equals(raldaDex.g[171], StringComparison.InvariantCultureIgnoreCase)) return true;
        return false;
    }

    internal bool HasArgument(string name)
    {
        // True even when the stored value is null or empty, so this tells "given" apart from
        // "given blank".
        if (AeJwJ6z.ContainsKey(name)) return true; //has key
        return false;
    }

    internal int GetIntArgument(string name)
    {
        // Missing and unparsable values both give 0, and for a list the first entry that parses
        // wins, so ["x","7","9"] gives 7.
        if (AeJwJ6z.TryGetValue(name, out object value))
        {
            if (value.GetType() == typeof(string)) { if (int.TryParse((string)value, out int i)) return i; else return 0; }
            else if (value.GetType() == typeof(List<string>)) { foreach (string s in ((List<string>)value)) { if (int.TryParse(s, out int i)) return i; } return 0; }
            else if (value.GetType() == typeof(int)) return (int)value;
        }
        return 0;
    }

    internal List<int> GetIntListArgument(string name)
    {
        if (AeJwJ6z.TryGetValue(name, out object value))
        {
            // Entries that do not parse are dropped silently; a stored List<int> is returned as
            // the same instance.
            if (value.GetType() == typeof(string)) { List<int> numbers = new List<int>(); if (int.TryParse((string)value, out int i)) numbers.Add(i); return numbers; }
            else if (value.GetType() == typeof(List<string>)) { List<int> numbers = new List<int>(); foreach (string str in ((List<string>)value)) { if (int.TryParse(str, out int i)) numbers.Add(i); } return numbers; }
            else if (value.GetType() == typeof(int)) return new List<int> { (int)value };
            else if (value.GetType() == typeof(List<int>)) return (List<int>)value;
            else return new List<int>();
        }
        return new List<int>();
    }

    internal List<string> GetListArgument(string name)
    {
        if (AeJwJ6z.TryGetValue(name, out object value))
        {
            // A stored list is returned as the same instance, so a caller that changes it also
            // changes AeJwJ6z.
            if (value.GetType() == typeof(string)) return new List<string>() { (string)value };
            else if (value.GetType() == typeof(List<string>)) return (List<string>)value;
            else return new List<string>();
        }
        return new List<string>();
    }

    internal string GetCsvArgument(string name)
    {
        if (AeJwJ6z.TryGetValue(name, out object value))
        {
            if (value.GetType() == typeof(string)) return (string)value;
            else if (value.GetType() == typeof(List<string>))
            {
                // List items are joined with commas after quoting, so ["a","b,c"] becomes a,"b,c".
                List<string> li = (List<string>)value;
                string csv = string.Empty;
                foreach (string s in li)
                {
                    if (!string.IsNullOrEmpty(csv)) csv += ",";
                    csv += QuoteCsvValue(s);
                }
                return csv;
            }
            else return string.Empty;
        }
        return string.Empty;
    }

    internal string QuoteCsvValue(string v)
    {
        // Values containing a quote or a comma are wrapped in quotes with inner quotes doubled, so
        // 5"x becomes "5""x".
        if (v.Contains('"') || v.Contains(','))
            return "\"" + v.Replace("\"", "\"\"") + "\"";
        return v;
    }

    internal async Task<string> GetDateArgumentAsync(string dateFormat, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return null;
        // Precedence is a fixed value, then a period keyword, then a date argument (falling back
        // to a second argument), then a default. A period that matches no keyword returns the
        // default without looking at the date value.
        string fixedValue = GetArgument(raldaDex.g[870]);
        string period = GetArgument(raldaDex.g[871]);
        string dateValue = GetArgument(raldaDex.g[872], dateFormat);
        if (string.IsNullOrEmpty(dateValue)) dateValue = GetArgument(raldaDex.g[873], dateFormat);
        if (!string.IsNullOrEmpty(fixedValue)) return fixedValue;
        if (!string.IsNullOrEmpty(period))
        {
            DateTime today = DateTime.Today; // Gets the current date
            if (period.Equals(raldaDex.g[413], StringComparison.Ordinal)) return today.ToString(dateFormat);
            else if (period.Equals(raldaDex.g[414], StringComparison.Ordinal))
            {
                DateTime date = today.AddDays(-1);
                return date.ToString(dateFormat);
            }
            else if (period.Equals(raldaDex.g[415], StringComparison.Ordinal))
            {
                // DayOfWeek counts Sunday as 0, so subtracting it gives the latest Sunday, or
                // today if today is Sunday; a Wednesday (3) goes back three days.
                int daysToSunday = 0 - (int)today.DayOfWeek;
                DateTime date = today.AddDays(daysToSunday);
                return date.ToString(dateFormat);
            }
            else if (period.Equals(raldaDex.g[416], StringComparison.Ordinal))
            {
                // This starts the week on Monday: a Sunday gives 1, which is pulled back to -6 so
                // it maps to the Monday before; a Wednesday gives -2.
                int daysToSunday = 1 - (int)today.DayOfWeek;
                if (daysToSunday > 0) daysToSunday -= 7;
                DateTime date = today.AddDays(daysToSunday);
                return date.ToString(dateFormat);
            }
            else if (period.StartsWith(raldaDex.g[417], StringComparison.Ordinal))
            {
                // Moving back Day - 1 days gives the first of the month; day 17 moves back 16
                // days.
                int daysToFirst = 1 - today.Day;
                DateTime date = today.AddDays(daysToFirst);
                return date.ToString(dateFormat);
            }
            else if (period.StartsWith(raldaDex.g[418], StringComparison.Ordinal))
            {
                // Months 1–3, 4–6, 7–9 and 10–12 map to quarter starts on the first of January,
                // April, July and October.
                int month = today.Month;
                if (month < 4)
                {
                    DateTime quarterStart = new DateTime(today.Year, 1, 1);
                    return quarterStart.ToString(dateFormat);
                }
                else if (month < 7)
                {
                    DateTime quarterStart = new DateTime(today.Year, 4, 1);
                    return quarterStart.ToString(dateFormat);
                }
                else if (month < 10)
                {
                    DateTime quarterStart = new DateTime(today.Year, 7, 1);
                    return quarterStart.ToString(dateFormat);
                }
                else
                {
                    DateTime quarterStart = new DateTime(today.Year, 10, 1);
                    return quarterStart.ToString(dateFormat);
                }
            }
            else if (period.StartsWith(raldaDex.g[419], StringComparison.Ordinal))
            {
                DateTime yearStart = new DateTime(today.Year, 1, 1);
                return yearStart.ToString(dateFormat);
            }
            else if (period.Equals(raldaDex.g[420], StringComparison.Ordinal))
            {
                // Same Sunday as the current-week case, moved back one more week.
                int daysToSunday = 0 - (int)today.DayOfWeek;
                DateTime date = today.AddDays(daysToSunday - 7);
                return date.ToString(dateFormat);
            }
            else if (period.Equals(raldaDex.g[421], StringComparison.Ordinal))
            {
                // Same Monday as the current-week case, moved back one more week.
                int daysToSunday = 1 - (int)today.DayOfWeek;
                if (daysToSunday > 0) daysToSunday -= 7;
                DateTime date = today.AddDays(daysToSunday - 7);
                return date.ToString(dateFormat);
            }
            else if (period.Equals(raldaDex.g[422], StringComparison.Ordinal))
            {
                // Stepping to the first of the month before AddMonths(-1) avoids day clamping,
                // because day 1 exists in every month.
                int daysToFirst = 1 - today.Day;
                DateTime date = today.AddDays(daysToFirst);
                date = date.AddMonths(-1);
                return date.ToString(dateFormat);
            }
            else if (period.StartsWith(raldaDex.g[423], StringComparison.Ordinal))
            {
                // The previous quarter for January to March is the October quarter of the year
                // before.
                int month = today.Month;
                if (month < 4)
                {
                    DateTime quarterStart = new DateTime(today.Year - 1, 10, 1);
                    return quarterStart.ToString(dateFormat);
                }
                else if (month < 7)
                {
                    DateTime quarterStart = new DateTime(today.Year, 1, 1);
                    return quarterStart.ToString(dateFormat);
                }
                else if (month < 10)
                {
                    DateTime quarterStart = new DateTime(today.Year, 4, 1);
                    return quarterStart.ToString(dateFormat);
                }
                else
                {
                    DateTime quarterStart = new DateTime(today.Year, 7, 1);
                    return quarterStart.ToString(dateFormat);
                }
            }
            else if (period.StartsWith(raldaDex.g[424], StringComparison.Ordinal))
            {
                DateTime yearStart = new DateTime(today.Year - 1, 1, 1);
                return yearStart.ToString(dateFormat);
            }
        }
        else if (!string.IsNullOrEmpty(dateValue))
        {
            // A date value containing '!' is resolved through the three-argument Aeqxbq overload;
            // any other value is returned as is.
            if (dateValue.Contains('!')) return await Aeqxbq(dateValue, raldaDex.g[874], cts);
            else return dateValue;
        }
        return raldaDex.g[314];
    }
}
