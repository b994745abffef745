/*
 * Runs table steps against two shared dictionaries: Ae3kJ6vk holds named tables, and its "ᴁ
 * Current Table" entry is the working table that most steps read and then replace, while Ae9jW4qV
 * holds parameters and "ᴁ"-prefixed variables. Steps read their inputs through the typed readers
 * Aex0yKK, AeQ4qq3x, Aeqv5vY, AeJGzB and AejQ7q8x, which turn a stored string, list or other
 * object into the shape the caller needs. Text can pass through Ae8vV6k and Ae2qBz9q, which fill
 * "[name]" placeholders from variables or from current-table columns. Ae8vyxW fills the parameter
 * dictionary from "name=value" text, and AeQYWw drops everything except the "ᴁ" variables. Steps
 * return null or a message, and several callers treat text that starts with '!' as an error.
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

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        /// <summary>
        /// Makes sure a current table exists, then does nothing and returns null when its AekJbq is
        /// zero. Otherwise it awaits AeQjkW, and the AeVyvb text on the returned table decides the
        /// outcome: if that text is empty, the returned table becomes the current table and null is
        /// returned; if not, the text is returned and the current table stays as it was.
        /// </summary>
        private async Task<string> AejkVw(string stepName, CancellationTokenSource cts)
        {
            // Creates an empty current table on first use, so the indexer on the following line
            // cannot throw KeyNotFoundException; the other step methods open with the same guard.
            if (!this.Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                this.Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = this.Ae3kJ6vk["ᴁ Current Table"];

            if (currentTable.AekJbq == 0)
            {
                return null;
            }

            aeTable result = await currentTable.AeQjkW(cts);

            if (string.IsNullOrEmpty(result.AeVyvb))
            {
                this.Ae3kJ6vk["ᴁ Current Table"] = result;
            }
            else
            {
                return result.AeVyvb;
            }

            return null;
        }

        /// <summary>
        /// Hands the current table, a second table, a column list and six flags to AeQ0yvG, which
        /// fills a new joinedTable. A sheet name that resolves to non-empty text wins, and that
        /// sheet is loaded through AejV9w9q.Aeg7gz. Only when the sheet name is empty is the table
        /// name used, as a key into Ae3kJ6vk. Each way of failing has its own message: an unknown
        /// table name returns at once, and a null second table returns after the lookup.
        /// </summary>
        private async Task<string> AexQ0z7k(string stepName, CancellationTokenSource cts)
        {
            if (!this.Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
                this.Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            aeTable currentTable = this.Ae3kJ6vk["ᴁ Current Table"];
            // Both names go through Ae8vV6k, so they may hold bracket placeholders or values that
            // Ae6w4vY resolves; on cancellation they come back null and count as empty.
            string tableName = this.Aex0yKK(raldaDex.g[611]);
            tableName = await this.Ae8vV6k(tableName, cts);
            string sheetName = this.Aex0yKK(raldaDex.g[612]);
            sheetName = await this.Ae8vV6k(sheetName, cts);
            aeTable otherTable = null;

            if (!string.IsNullOrEmpty(sheetName))
            {
                otherTable = await AejV9w9q.Aeg7gz(sheetName, cts);
            }
            else if (!string.IsNullOrEmpty(tableName))
            {
                // When the sheet name and the table name are both empty, no lookup runs,
                // otherTable stays null and the check below returns its message.
                if (!this.Ae3kJ6vk.TryGetValue(tableName, out otherTable))
                {
                    return raldaDex.g[676];
                }
            }
            if (otherTable == null)
            {
                return raldaDex.g[677];
            }

            aeTable joinedTable = new aeTable(this);
            List<string> columns = this.Aeqv5vY(raldaDex.g[573]);
            bool firstOption = this.AeQ4qq3x(raldaDex.g[892]);
            bool secondOption = this.AeQ4qq3x(raldaDex.g[893]);
            // This flag is read under a literal key rather than a g entry. Like every AeQ4qq3x
            // flag, it is true only when the stored string equals g[172], ignoring case.
            bool ignoreCase = this.AeQ4qq3x("ignorecase");
            bool thirdOption = this.AeQ4qq3x(raldaDex.g[680]);
            bool fourthOption = this.AeQ4qq3x(raldaDex.g[678]);
            bool fifthOption = this.AeQ4qq3x(raldaDex.g[679]);
            string result = await currentTable.AeQ0yvG(otherTable, joinedTable, columns, firstOption, secondOption, ignoreCase, thirdOption, fourthOption, fifthOption, cts);
            // The current table is replaced even when AeQ0yvG returns a message, so after a
            // failure the current table is whatever AeQ0yvG left in joinedTable.
            this.Ae3kJ6vk["ᴁ Current Table"] = joinedTable;

            return result;
        }

        /// <summary>
        /// Builds a request from parameters (method, URL, header lines, content type, body lines),
        /// sends it through raldaDex.Ae2k9k9jg and loads the response into a new current table. An
        /// empty response returns g[902], and a response starting with '!' is returned as it is; in
        /// both cases the current table is not touched. The response is read as JSON when the
        /// format matches g[903] or a JSON path is given. Otherwise it is read as delimited text
        /// when a delimiter is set, and by AeJ0bWG when none is.
        /// </summary>
        private async Task<string> Ae0jJYq(string p, CancellationTokenSource cts)
        {
            string method = this.Aex0yKK(raldaDex.g[684]);
            string urlSource = this.Aex0yKK(raldaDex.g[894]);
            // Unlike the plain parameters around it, the URL is resolved through Aeq6x6v7g before
            // use.
            string url = await this.Aeq6x6v7g(urlSource, cts);
            List<string> headerLines = this.Aeqv5vY(raldaDex.g[895]);
            // A single line containing '!' is resolved through Aeq6x6v7g, and its text replaces
            // the list. Split gets each NewLine character as a separate separator, so on CR LF
            // text "A: 1\r\nB: 2" becomes "A: 1", "", "B: 2". The empty entries are dropped later:
            // they hold no header separator, and the body loop skips empty lines.
            if (headerLines.Count == 1 && headerLines[0] != null && headerLines[0].Contains('!'))
            {
                string headerText = await this.Aeq6x6v7g(headerLines[0], cts);
                if (!string.IsNullOrEmpty(headerText))
                {
                    headerLines = headerText.Split(Environment.NewLine.ToCharArray()).ToList();
                }
            }
            string contentType = this.Aex0yKK(raldaDex.g[896]);
            List<string> bodyLines = this.Aeqv5vY(raldaDex.g[581]);
            if (bodyLines.Count == 1 && bodyLines[0] != null && bodyLines[0].Contains('!'))
            {
                string bodyText = await this.Aeq6x6v7g(bodyLines[0], cts);
                if (!string.IsNullOrEmpty(bodyText))
                {
                    bodyLines = bodyText.Split(Environment.NewLine.ToCharArray()).ToList();
                }
            }
            string delimiter = this.Aex0yKK(raldaDex.g[717]);
            // These are three separate if statements, not an else-if chain, so each comparison
            // sees the delimiter as the previous one left it.
            if (delimiter == raldaDex.g[897])
            {
                delimiter = raldaDex.g[215];
            }
            if (delimiter == raldaDex.g[898])
            {
                delimiter = "\t";
            }
            if (delimiter == raldaDex.g[899])
            {
                delimiter = raldaDex.g[725];
            }
            string format = this.Aex0yKK(raldaDex.g[784]);
            string jsonPath = this.Aex0yKK(raldaDex.g[785]);

            var headers = new NameValueCollection();
            foreach (string header in headerLines)
            {
                // Lines without g[900] are skipped. The name runs up to the first ':', and the
                // value is everything after the first g[900], trimmed. Because the headers go into
                // a NameValueCollection, a repeated header name keeps both values rather than
                // overwriting.
                if (header.Contains(raldaDex.g[900]))
                {
                    var name = header.Substring(0, header.IndexOf(':'));
                    var value = header.Substring(header.IndexOf(raldaDex.g[900]) + 1)?.Trim();
                    headers.Add(name, value);
                }
            }

            StringBuilder body = new StringBuilder();
            // Non-empty lines are joined with a line break only between them, so ["a", "", "b"]
            // becomes "a", a newline, then "b", with no blank line and no trailing break.
            foreach (string line in bodyLines)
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

            // This starts as an empty table; the fallback branches below replace it with the table
            // returned by AeJ0bWG.
            aeTable resultTable = new aeTable();

            // Because of ConfigureAwait(false), the code after this await, including the write to
            // Ae3kJ6vk, may run on a thread-pool thread instead of the caller's context.
            string response = await raldaDex.Ae2k9k9jg(method, url, null, headers, contentType, body.ToString(), false, 100, raldaDex.g[901], cts).ConfigureAwait(false);

            if (string.IsNullOrEmpty(response))
            {
                return raldaDex.g[902];
            }
            if (response.StartsWith('!'))
            {
                return response;
            }

            if (format == raldaDex.g[903] || !string.IsNullOrEmpty(jsonPath))
            {
                // The decoded grid is used only if it has at least one column; a null or
                // column-less result falls back to loading the raw response through AeJ0bWG.
                object[,] values = raldaDex.AeVZ7j0q.JsonDecode(response, jsonPath);
                if (values != null && values.GetLength(1) > 0)
                {
                    resultTable.Ae1q1q3x8j(values, true);
                }
                else
                {
                    resultTable = raldaDex.AeJ0bWG(response);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(delimiter))
                {
                    // The response text is wrapped in a stream and parsed into rows by Ae0k5q.
                    // AeqJbg then loads those rows with a fixed "yyyy-MM-dd" date format, an empty
                    // dictionary and the '.' and ',' strings. The using blocks dispose the reader
                    // and the stream once loading ends.
                    using (Stream stream = raldaDex.AeQqz0k(response))
                    {
                        List<List<string>> rows = new List<List<string>>();

                        using (var reader = new StreamReader(stream))
                        {
                            rows = raldaDex.Ae0k5q(
                                reader,
                                delimiter,
                                "yyyy-MM-dd",
                                false,
                                false);

                            resultTable.AeqJbg(
                                rows,
                                true,
                                "yyyy-MM-dd",
                                new Dictionary<int, string>(),
                                '.'.ToString(),
                                ','.ToString());
                        }
                    }
                }
                else
                {
                    resultTable = raldaDex.AeJ0bWG(response);
                }
            }
            // Reached only after a non-empty response that does not start with '!'; the parsed
            // table replaces the current table and the step reports success with null.
            this.Ae3kJ6vk["ᴁ Current Table"] = resultTable;
            return null;
        }

        /// <summary>
        /// Hands the current table a path built from folder and file name, a delimiter, two flags
        /// and a date format through Aeqwj5z. Whatever text comes back is kept as the single cell
        /// of a one-column status table, under column g[904], and that table becomes the new
        /// current table. Only text starting with '!' is returned to the caller; any other text is
        /// cleared to null. When allowOptions is false, both flags stay false whatever the
        /// parameters hold.
        /// </summary>
        private async Task<string> AeQxGY(string p, bool allowOptions, CancellationTokenSource cts)
        {
            if (!this.Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
                this.Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            string err = null;
            string folder = this.Aex0yKK(raldaDex.g[818]);
            string fileName = this.Aex0yKK(raldaDex.g[778]);
            if (!string.IsNullOrEmpty(folder))
            {
                // Path.Combine ignores the folder when fileName is already rooted, so an absolute
                // file name overrides the folder parameter.
                fileName = Path.Combine(folder, fileName);
            }
            string delimiter = this.Aex0yKK(raldaDex.g[717]);
            // The g[718] keyword points to a delimiter held under key g[787], and that value then
            // goes through the keyword mapping below. Aex0yKK gives an empty string for missing
            // keys, so Equals has a non-null target. Only the first matching keyword applies, and
            // text that matches none is used literally as the delimiter.
            if (delimiter.Equals(raldaDex.g[718], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = this.Aex0yKK(raldaDex.g[787]);
            }
            if (delimiter.Equals(raldaDex.g[721], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = ' '.ToString();
            }
            else if (delimiter.Equals(raldaDex.g[722], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = ','.ToString();
            }
            else if (delimiter.Equals(raldaDex.g[723], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = "\t";
            }
            else if (delimiter.Equals(raldaDex.g[724], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = raldaDex.g[725];
            }
            else if (delimiter.Equals(raldaDex.g[726], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = Environment.NewLine;
            }
            string dateFormat = this.Aex0yKK(raldaDex.g[779]);
            bool firstOption = false;
            bool secondOption = false;
            if (allowOptions)
            {
                firstOption = this.AeQ4qq3x(raldaDex.g[780]);
                secondOption = this.AeQ4qq3x(raldaDex.g[781]);
            }
            // An empty date format falls back to "yyyy-MM-dd" before the call.
            if (string.IsNullOrEmpty(dateFormat))
            {
                dateFormat = "yyyy-MM-dd";
            }
            err = await this.Ae3kJ6vk["ᴁ Current Table"].Aeqwj5z(fileName, delimiter, firstOption, secondOption, dateFormat, cts);
            aeTable statusTable = new aeTable(this);
            // The status table is built even when err is null, in which case its one cell holds
            // null.
            statusTable.addColumn(new[] { err }, raldaDex.g[904]);
            this.Ae3kJ6vk["ᴁ Current Table"] = statusTable;
            // Text that does not start with '!' counts as success: it stays visible in the status
            // table, but the caller receives null.
            if (err != null && !err.StartsWith('!'))
            {
                err = null;
            }

            return err;
        }

        /// <summary>
        /// Requires both the file-name and template parameters, returning g[777] if either is
        /// empty. It then passes the current table, path, template text and date format to
        /// raldaDex.Ae2v1vy and returns that method's result.
        /// </summary>
        private async Task<string> AeGBZ(string p, CancellationTokenSource cts)
        {
            if (!this.Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
                this.Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            aeTable currentTable = this.Ae3kJ6vk["ᴁ Current Table"];
            string fileName = this.Aex0yKK(raldaDex.g[775]);
            string templateSource = this.Aex0yKK(raldaDex.g[776]);
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(templateSource))
            {
                return raldaDex.g[777];
            }
            string dateFormat = this.Aex0yKK(raldaDex.g[779]);
            string path = null;
            if (string.IsNullOrEmpty(path))
            {
                path = fileName;
            }

            if (string.IsNullOrEmpty(path))
            {
                return raldaDex.g[905];
            }
            string template = null;

            if (string.IsNullOrEmpty(template))
            {
                template = templateSource;
            }
            if (string.IsNullOrEmpty(template))
            {
                return raldaDex.g[906] + templateSource;
            }

            string result = await raldaDex.Ae2v1vy(this, currentTable, path, template, dateFormat, cts);

            // This is checked after the await, so a cancellation raised while Ae2v1vy runs
            // replaces whatever it returned with g[48].
            if (cts.IsCancellationRequested)
                result = raldaDex.g[48];
            return result;
        }

        /// <summary>
        /// Resolves and cleans a sheet name, picks a cell address and passes the current table with
        /// eight flags and one text option to AejV9w9q.AeQBj7x. When the cell parameter is empty,
        /// g[336] is used and usedDefaultAddress tells the callee so. When allowOptions is false,
        /// five options (optionC, secondOption, optionD, textOption, optionE) are cleared, while
        /// optionA, firstOption and optionB still come from parameters.
        /// </summary>
        private async Task<string> Ae9qJXj(bool allowOptions, CancellationTokenSource cts)
        {
            if (!this.Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                this.Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = this.Ae3kJ6vk["ᴁ Current Table"];
            string sheetName = this.Aex0yKK(raldaDex.g[612]);
            sheetName = await this.Ae8vV6k(sheetName, cts);
            // The null check is needed because AeqVv5b reads name.Length, and Ae8vV6k returns null
            // once cancellation is requested; that case then ends with g[613].
            if (sheetName != null)
            {
                sheetName = this.AeqVv5b(sheetName);
            }
            if (string.IsNullOrEmpty(sheetName))
            {
                return raldaDex.g[613];
            }
            bool usedDefaultAddress = false;
            string cellAddress = this.Aex0yKK(raldaDex.g[337]);
            if (string.IsNullOrEmpty(cellAddress))
            {
                usedDefaultAddress = true;
                cellAddress = raldaDex.g[336];
            }
            bool optionA = this.AeQ4qq3x(raldaDex.g[907]);
            bool firstOption = this.AeQ4qq3x(raldaDex.g[780]);
            bool optionB = this.AeQ4qq3x(raldaDex.g[331]);
            bool secondOption = this.AeQ4qq3x(raldaDex.g[781]);
            bool optionC = this.AeQ4qq3x(raldaDex.g[908]);
            bool optionD = this.AeQ4qq3x(raldaDex.g[909]);
            string textOption = this.Aex0yKK(raldaDex.g[910]);
            bool optionE = this.AeQ4qq3x(raldaDex.g[911]);
            if (!allowOptions)
            {
                optionC = false;
                secondOption = false;
                optionD = false;
                textOption = null;
                optionE = false;
            }
            string err = await AejV9w9q.AeQBj7x(
                AeK5jbk,
                sheetName,
                cellAddress,
                firstOption,
                optionB,
                optionA,
                usedDefaultAddress,
                currentTable,
                optionC,
                secondOption,
                optionD,
                textOption,
                optionE,
                cts);

            // True for null, empty or any text not starting with '!', so only '!' messages skip
            // the AeJb2qz call.
            if (string.IsNullOrEmpty(err) || !err.StartsWith('!'))
            {
                // Sheet names starting with "ᴁ" are never passed to AeJb2qz. For sheet "Data" and
                // cell "B2" the text sent is g[912] followed by "Data!B2".
                if (!sheetName.StartsWith("ᴁ"))
                {
                    raldaDex.Ae3v9zjZ.AeJb2qz(raldaDex.g[912] + sheetName + "!" + cellAddress);
                }
            }
            // AeQGVy runs on both the success path and the error path before err is returned; only
            // an exception from AeQBj7x skips it.
            await AejV9w9q.AeQGVy(cts);
            return err;
        }

        /// <summary>
        /// Rebuilds the parameter dictionary so that only keys starting with "ᴁ" (ordinal
        /// comparison) survive, together with their values unchanged. Plain parameters are gone
        /// afterwards, and a null dictionary is left null.
        /// </summary>
        private void AeQYWw()
        {
            if (this.Ae9jW4qV != null)
            {
                Dictionary<string, object> variables = new Dictionary<string, object>();
                foreach (string key in this.Ae9jW4qV.Keys)
                {
                    if (key != null && key.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        variables.Add(key, this.Ae9jW4qV[key]);
                    }
                }
                this.Ae9jW4qV = variables;
            }
        }

        /// <summary>
        /// Parses a "name=value" assignment into the parameter dictionary and always returns null.
        /// The text is split at the first '=', so "a=b=c" gives name "a" and value "b=c". A missing
        /// '=' (index -1), a leading '=' (index 0) or a blank name is ignored. The three names
        /// g[707], g[806] and g[807] are always overwritten. A value wrapped in braces binds the
        /// name to a variable or column it mentions. Any other value is expanded with Ae2qBz9q and
        /// stored, or added to the values already held under that name.
        /// </summary>
        private string Ae8vyxW(string assignment)
        {
            int separatorIndex = assignment.IndexOf('=');
            if (separatorIndex < 1)
            {
                return null;
            }
            string name = assignment.Substring(0, separatorIndex);
            string value = assignment[(separatorIndex + 1)..];
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            if (name == raldaDex.g[707] || name == raldaDex.g[806] || name == raldaDex.g[807])
            {
                // Remove followed by Add acts as an overwrite; Remove on a missing key does
                // nothing, so this also covers first assignment.
                this.Ae9jW4qV.Remove(name);
                this.Ae9jW4qV.Add(name, value);
            }
            else if (value.StartsWith('{') && value.EndsWith('}'))
            {
                // Check if any variable exists
                bool found = false;
                foreach (string key in this.Ae9jW4qV.Keys)
                {
                    if (!string.IsNullOrEmpty(key) && key.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        // The placeholder leaves out the first character of the key, so variable
                        // "ᴁtotal" matches "{total}" anywhere inside the braced value.
                        var placeholder = '{' + key[1..] + '}';
                        if (value.Contains(placeholder))
                        {
                            found = true;
                            // found is set before the type test, so a variable of any other type
                            // stops the column search and the literal fallback without binding the
                            // name.
                            object stored = this.Ae9jW4qV[key];
                            Type storedType = stored.GetType();
                            // The variable's list object is stored under the new name as the same
                            // instance, so both names point to one list; a string is wrapped in a
                            // new one-item list. The first matching variable wins.
                            if (storedType == typeof(List<string>))
                            {
                                this.Ae9jW4qV.Remove(name);
                                this.Ae9jW4qV.Add(name, stored);
                                break;
                            }
                            else if (storedType == typeof(string))
                            {
                                var values = new List<string>
                        {
                            (string)stored
                        };
                                this.Ae9jW4qV.Remove(name);
                                this.Ae9jW4qV.Add(name, values);
                                break;
                            }
                        }
                    }
                }
                // This needs a current table to exist, because the indexer throws
                // KeyNotFoundException if none was created. The first column whose AeKz7w7y text
                // appears in braces wins, and its Ae1j6bwb values are copied into a new list.
                if (!found)
                {
                    // Check if any column exists
                    aeTable currentTable = this.Ae3kJ6vk["ᴁ Current Table"];
                    int columnCount = currentTable.AeJVy7y.Count;
                    for (int column = 0; column < columnCount; column++)
                    {
                        var placeholder = '{' + currentTable.AeKz7w7y(column) + '}';
                        if (value.Contains(placeholder))
                        {
                            found = true;
                            List<string> columnValues = currentTable.Ae1j6bwb(column).ToList();
                            this.Ae9jW4qV.Remove(name);
                            this.Ae9jW4qV.Add(name, columnValues);
                            break;
                        }
                    }
                }
                // When braces name neither a variable nor a column, the braced text itself is
                // stored as an ordinary string.
                if (!found)
                {
                    this.Ae9jW4qV.Remove(name);
                    this.Ae9jW4qV.Add(name, value);
                }
            }
            else
            {

                // Placeholders are expanded now, at assignment time, so later changes to the
                // variables they refer to do not alter this stored value.
                value = this.Ae2qBz9q(value);
                if (this.Ae9jW4qV.TryGetValue(name, out object existing))
                {
                    // A repeated name grows into a list: "x=1" then "x=2" stores ["1","2"]. An
                    // existing list is copied before the append, so a list shared with another
                    // name through braces is not changed. An existing value of any other type is
                    // left alone, and the new value is dropped.
                    if (existing.GetType() == typeof(string))
                    {
                        List<string> values = new List<string>();
                        values.Add((string)existing);
                        values.Add(value);
                        this.Ae9jW4qV.Remove(name);
                        this.Ae9jW4qV.Add(name, values);
                    }
                    else if (existing.GetType() == typeof(List<string>))
                    {
                        List<string> values = new List<string>((List<string>)existing);
                        values.Add(value);
                        this.Ae9jW4qV.Remove(name);
                        this.Ae9jW4qV.Add(name, values);
                    }
                }
                else
                {
                    this.Ae9jW4qV.Add(name, value);
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces "[name]" placeholders, first from "ᴁ" variables (key without its first
        /// character), then from current-table columns. Each placeholder gets a string variable's
        /// text, or the first item of a list or column, with an empty string for empty lists. With
        /// variable "ᴁname" = "Ann", "Hi [name]" becomes "Hi Ann". Replace swaps every occurrence
        /// of a placeholder, and a placeholder that matches nothing is left in place.
        /// </summary>
        internal string Ae2qBz9q(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            string result = value;
            // Only the first '[' and the first ']' are compared, so "]x[y]" has ']' at index 0
            // before '[' at 2, and the whole text is returned unchanged.
            if (result.Contains('[') && result.Contains(']') && result.IndexOf('[') < result.IndexOf(']'))
            {
                // Variable
                foreach (string key in this.Ae9jW4qV.Keys)
                {
                    if (key.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        var placeholder = '[' + key[1..] + ']';
                        if (result.Contains(placeholder))
                        {
                            object stored = this.Ae9jW4qV[key];
                            var storedType = stored.GetType();
                            if (storedType == typeof(List<string>))
                            {
                                List<string> values = (List<string>)stored;
                                string first = string.Empty;
                                if (values.Count > 0)
                                {
                                    first = values[0];
                                }
                                result = result.Replace(placeholder, first);
                                // The scan ends early once no '[' remains, or once no ']' remains;
                                // continue just moves on to the next key, as falling through
                                // would.
                                if (!result.Contains('['))
                                {
                                    break;
                                }
                                else if (result.Contains(']'))
                                {
                                    // There are, presumeably, more variables so check them again
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (storedType == typeof(string))
                            {
                                var text = (string)stored;
                                if (string.IsNullOrEmpty(text))
                                {
                                    text = string.Empty;
                                }
                                result = result.Replace(placeholder, text);
                                if (!result.Contains('['))
                                {
                                    break;
                                }
                                else if (!result.Contains(']'))
                                {
                                    break;
                                }
                            }
                        }

                    }
                }

                // The column pass runs only if a bracket pair is still open after the variable
                // pass, and like the brace binding it expects a current table to exist.
                if (result.Contains('[') && result.Contains(']') && result.IndexOf('[') < result.IndexOf(']'))
                {
                    aeTable currentTable = this.Ae3kJ6vk["ᴁ Current Table"];
                    int columnCount = currentTable.AeJVy7y.Count;
                    for (int column = 0; column < columnCount; column++)
                    {
                        var placeholder = '[' + currentTable.AeKz7w7y(column) + ']';
                        if (result.Contains(placeholder))
                        {
                            List<string> columnValues = currentTable.Ae1j6bwb(column).ToList();
                            var first = string.Empty;
                            if (columnValues.Count > 0)
                            {
                                first = columnValues[0];
                            }
                            result = result.Replace(placeholder, first);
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
        /// Returns null once cancellation is requested. Values that Ae5q3gKY flags are first
        /// resolved through AejV9w9q.Ae6w4vY, and bracket placeholders in the result are then
        /// expanded by Ae2qBz9q.
        /// </summary>
        internal async Task<string> Ae8vV6k(string value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            if (raldaDex.Ae5q3gKY(value))
            {
                value = await AejV9w9q.Ae6w4vY(value, cts);
            }

            value = this.Ae2qBz9q(value);

            return value;
        }

        /// <summary>
        /// Keeps at most the first 31 characters, then replaces each ':', '\\', '/', '?', '*', '['
        /// and ']' with '_'. For example, "a/b[1]" becomes "a_b_1_". The name must be non-null,
        /// since its Length is read first.
        /// </summary>
        private string AeqVv5b(string name)
        {
            StringBuilder builder;
            if (name.Length <= 31)
            {
                builder = new StringBuilder(name);
            }
            else
            {
                // This StringBuilder constructor copies characters 0 to 30 of name, with a
                // capacity of 31.
                builder = new StringBuilder(name, 0, 31, 31);
            }
            for (int i = 0; i < builder.Length; i++)
            {
                if (builder[i] == ':' ||
                   builder[i] == '\\' ||
                   builder[i] == '/' ||
                   builder[i] == '?' ||
                   builder[i] == '*' ||
                   builder[i] == '[' ||
                   builder[i] == ']')
                {
                    builder[i] = '_';
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Reads a parameter as one string: missing or null gives "", a string is returned as it
        /// is, a list gives its first item or "", and anything else gives its ToString text.
        /// </summary>
        internal string Aex0yKK(string key)
        {
            if (this.Ae9jW4qV.TryGetValue(key, out object stored))
            {
                if (stored == null)
                {
                    return string.Empty;
                }
                var storedType = stored.GetType();
                if (storedType == typeof(string))
                {
                    return (string)stored;
                }
                else if (storedType == typeof(List<string>))
                {
                    if (((List<string>)stored).Count > 0)
                    {
                        return ((List<string>)stored)[0];
                    }
                    return string.Empty;
                }
                else
                {
                    return stored.ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Same as the one-argument reader, except that a stored DateTime is formatted with format;
        /// a null or empty format gives DateTime's general "G" pattern.
        /// </summary>
        internal string Aex0yKK(string key, string format)
        {
            if (this.Ae9jW4qV.TryGetValue(key, out object stored))
            {
                if (stored == null)
                {
                    return string.Empty;
                }
                var storedType = stored.GetType();
                if (storedType == typeof(string))
                {
                    return (string)stored;
                }
                else if (storedType == typeof(List<string>))
                {
                    if (((List<string>)stored).Count > 0)
                    {
                        return ((List<string>)stored)[0];
                    }
                    return string.Empty;
                }
                else if (storedType == typeof(DateTime))
                {
                    return ((DateTime)stored).ToString(format);
                }
                else
                {
                    return stored.ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// True only when the stored value is a string equal to g[172] under invariant
        /// case-insensitive comparison; lists, other types and missing keys all yield false,
        /// because "as string" gives null for them.
        /// </summary>
        internal bool AeQ4qq3x(string key)
        {
            if (this.Ae9jW4qV.TryGetValue(key, out object stored))
            {
                if (string.Equals(stored as string, raldaDex.g[172], StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tests presence only, so a key stored with a null or empty value still counts.
        /// </summary>
        internal bool AeJj6g3v(string key)
        {
            if (this.Ae9jW4qV.ContainsKey(key))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a stored int, a parsed string, or the first list item that parses, so
        /// ["x","7","9"] gives 7. Everything else, including text that does not parse, gives 0.
        /// int.TryParse uses the current culture.
        /// </summary>
        internal int AeJGzB(string key)
        {
            if (this.Ae9jW4qV.TryGetValue(key, out object stored))
            {
                if (stored.GetType() == typeof(string))
                {
                    if (int.TryParse((string)stored, out int number))
                    {
                        return number;
                    }
                    return 0;
                }
                else if (stored.GetType() == typeof(List<string>))
                {
                    foreach (string item in (List<string>)stored)
                    {
                        if (int.TryParse(item, out int itemNumber))
                        {
                            return itemNumber;
                        }
                    }
                    return 0;
                }
                else if (stored.GetType() == typeof(int))
                {
                    return (int)stored;
                }
            }
            return 0;
        }

        /// <summary>
        /// Collects every parseable number, so ["1","a","3"] gives [1,3]. A stored int becomes a
        /// one-item list, and a stored List&lt;int&gt; is returned as the same instance.
        /// </summary>
        internal List<int> AejQ7q8x(string key)
        {
            if (this.Ae9jW4qV.TryGetValue(key, out object stored))
            {
                if (stored.GetType() == typeof(string))
                {
                    List<int> numbers = new List<int>();
                    if (int.TryParse((string)stored, out int number))
                    {
                        numbers.Add(number);
                    }
                    return numbers;
                }
                else if (stored.GetType() == typeof(List<string>))
                {
                    List<int> numbers = new List<int>();
                    foreach (string item in (List<string>)stored)
                    {
                        if (int.TryParse(item, out int itemNumber))
                        {
                            numbers.Add(itemNumber);
                        }
                    }
                    return numbers;
                }
                else if (stored.GetType() == typeof(int))
                {
                    return new List<int>() { (int)stored };
                }
                else if (stored.GetType() == typeof(List<int>))
                {
                    return (List<int>)stored;
                }
                else
                {
                    return new List<int>();
                }
            }

            return new List<int>();
        }

        /// <summary>
        /// A string is wrapped in a new one-item list, but a stored List&lt;string&gt; is returned
        /// as the same instance, so changing the returned list changes the stored parameter.
        /// </summary>
        internal List<string> Aeqv5vY(string key)
        {
            if (this.Ae9jW4qV.TryGetValue(key, out object stored))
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
        /// Returns a string value as it is, or joins a list of values into one comma-separated line
        /// </summary>
        /// <param name="key">The parameter name.</param>
        /// <returns>The string.</returns>
        internal string AeQybZ(string key)
        {
            // Each list item is quoted by Aeb2qgj. A comma goes in only when the text built so far
            // is non-empty, so ["", "a"] yields "a" while ["a", ""] yields "a,".
            if (this.Ae9jW4qV.TryGetValue(key, out object stored))
            {
                if (stored.GetType() == typeof(string))
                {
                    return (string)stored;
                }
                else if (stored.GetType() == typeof(List<string>))
                {
                    List<string> values = (List<string>)stored;
                    string result = string.Empty;
                    foreach (string item in values)
                    {
                        if (!string.IsNullOrEmpty(result))
                        {
                            result += ",";
                        }
                        result += this.Aeb2qgj(item);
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

        /// <summary>
        /// Wraps a value in double quotes only when it contains '"' or ',', doubling each inner
        /// quote: He said "hi" becomes "He said ""hi""". Line breaks alone do not trigger quoting.
        /// </summary>
        internal string Aeb2qgj(string v)
        {
            if (v.Contains('"') || v.Contains(','))
            {
                return '"' + v.Replace("\"", "\"\"") + '"';
            }
            return v;
        }

        /// <summary>
        /// Resolves a date parameter in priority order: fixed text under g[913] is returned as is.
        /// Otherwise a relative keyword under g[914] is worked out from DateTime.Today. Failing
        /// both, a value under g[915], or g[916] when that is empty, is returned formatted. Returns
        /// null when cancellation was already requested and g[316] when nothing applies. A relative
        /// keyword that matches no branch also ends at g[316], without falling back to the g[915]
        /// or g[916] value.
        /// </summary>
        internal async Task<string> Ae1j2j9gj(string format, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            var fixedDate = this.Aex0yKK(raldaDex.g[913]);
            var relativeDate = this.Aex0yKK(raldaDex.g[914]);
            var dateValue = this.Aex0yKK(raldaDex.g[915], format);
            if (string.IsNullOrEmpty(dateValue))
            {
                dateValue = this.Aex0yKK(raldaDex.g[916], format);
            }
            if (!string.IsNullOrEmpty(fixedDate))
            {
                return fixedDate;
            }

            if (!string.IsNullOrEmpty(relativeDate))
            {
                var today = DateTime.Today;
                // Equals requires an exact match, while the StartsWith branches below accept any
                // text that begins with their keyword.
                if (relativeDate.Equals(raldaDex.g[415], StringComparison.Ordinal))
                {
                    return today.ToString(format);
                }
                else if (relativeDate.Equals(raldaDex.g[416], StringComparison.Ordinal))
                {
                    return today.AddDays(-1).ToString(format);
                }
                else if (relativeDate.Equals(raldaDex.g[417], StringComparison.Ordinal))
                {
                    // DayOfWeek counts Sunday as 0, so this goes back to the latest Sunday: on
                    // Wednesday (3) the offset is -3, and on Sunday it is 0.
                    var offset = 0 - (int)today.DayOfWeek;
                    return today.AddDays(offset).ToString(format);
                }
                else if (relativeDate.Equals(raldaDex.g[418], StringComparison.Ordinal))
                {
                    // Goes back to the latest Monday. On Wednesday the offset is 1 - 3 = -2, and
                    // on Sunday 1 - 0 = 1 is turned into -6 so the date never lands in the future.
                    var offset = 1 - (int)today.DayOfWeek;
                    if (offset > 0)
                    {
                        offset -= 7;
                    }
                    return today.AddDays(offset).ToString(format);
                }
                else if (relativeDate.StartsWith(raldaDex.g[419], StringComparison.Ordinal))
                {
                    // Moves to the first of the month; on day 17 the offset is 1 - 17 = -16.
                    var offset = 1 - today.Day;
                    return today.AddDays(offset).ToString(format);
                }
                else if (relativeDate.StartsWith(raldaDex.g[420], StringComparison.Ordinal))
                {
                    // Returns the first day of the quarter containing today: months 1-3 give
                    // January 1, 4-6 April 1, 7-9 July 1, and 10-12 October 1.
                    var month = today.Month;
                    if (month < 4)
                    {
                        return new DateTime(today.Year, 1, 1).ToString(format);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 4, 1).ToString(format);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 7, 1).ToString(format);
                    }
                    else
                    {
                        return new DateTime(today.Year, 10, 1).ToString(format);
                    }
                }
                else if (relativeDate.StartsWith(raldaDex.g[421], StringComparison.Ordinal))
                {
                    return new DateTime(today.Year, 1, 1).ToString(format);
                }
                else if (relativeDate.Equals(raldaDex.g[422], StringComparison.Ordinal))
                {
                    // The Sunday one week before the latest Sunday: on Wednesday the offset is -3
                    // - 7 = -10.
                    var offset = 0 - (int)today.DayOfWeek;
                    offset -= 7;
                    return today.AddDays(offset).ToString(format);
                }
                else if (relativeDate.Equals(raldaDex.g[423], StringComparison.Ordinal))
                {
                    // The Monday one week before the latest Monday: on Sunday the offset is 1 - 7
                    // - 7 = -13.
                    var offset = 1 - (int)today.DayOfWeek;
                    if (offset > 0)
                    {
                        offset -= 7;
                    }
                    offset -= 7;
                    return today.AddDays(offset).ToString(format);
                }
                else if (relativeDate.Equals(raldaDex.g[424], StringComparison.Ordinal))
                {
                    // Moving to day 1 before AddMonths(-1) keeps the day from being clamped: March
                    // 31 becomes March 1, then February 1.
                    var offset = 1 - today.Day;
                    return today.AddDays(offset).AddMonths(-1).ToString(format);
                }
                else if (relativeDate.StartsWith(raldaDex.g[425], StringComparison.Ordinal))
                {
                    // Start of the quarter before the current one; in January to March this
                    // reaches back to October 1 of the previous year.
                    var month = today.Month;
                    if (month < 4)
                    {
                        return new DateTime(today.Year - 1, 10, 1).ToString(format);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 1, 1).ToString(format);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 4, 1).ToString(format);
                    }
                    else
                    {
                        return new DateTime(today.Year, 7, 1).ToString(format);
                    }
                }
                else if (relativeDate.StartsWith(raldaDex.g[426], StringComparison.Ordinal))
                {
                    return new DateTime(today.Year - 1, 1, 1).ToString(format);
                }
            }
            else if (!string.IsNullOrEmpty(dateValue))
            {
                // A date value containing '!' is resolved through Aeq6x6v7g with g[917]; any other
                // value is returned already formatted by Aex0yKK.
                if (dateValue.Contains('!'))
                {
                    return await this.Aeq6x6v7g(dateValue, raldaDex.g[917], cts);
                }
                else
                {
                    return dateValue;
                }
            }

            return raldaDex.g[316];
        }
    }
}
