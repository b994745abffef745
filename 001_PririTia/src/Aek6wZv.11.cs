/*
 * Implements a set of table-processing steps that share two dictionaries: Aek3x1gV holds named
 * aeTable objects, with the working table under the key "ᴁ Current Table", and AeJGJ2k holds
 * argument values as strings, string lists or other objects. Each step reads its arguments through
 * the typed getters near the end of the file and resolves macro and bracket tokens through Ae5vYY
 * or AeQBYX. It then hands the real work to aeTable, AejbWx or aeCore and usually replaces the
 * current table with the outcome. Steps return an error string, or null when they finish without
 * one, and a leading '!' marks an internal error. Ae2vW8g8b fills AeJGJ2k from "name=value"
 * arguments and gathers repeated names into lists; AeQWB5k keeps only keys starting with ᴁ.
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
using static PririTia.aeCore;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        #region CallDataMacro

        /// <summary>
        /// Runs the current table through its own AeQX5z4z update and stores the returned table as
        /// the new current table. The parameters argument is not read; only the shared current
        /// table and the token take part.
        /// </summary>
        private async Task<string> AeJVvG(string parameters, CancellationTokenSource cts) // ("CallDataMacro")
        {
            // Gets the existing Current Table, and applies it to the called macro.

            // If the current table doesn't exist (not loaded, or no data).
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                // Adding an empty table first lets the indexer on the next lines find the key even
                // when nothing has been loaded yet.
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            // If the table is empty, there is nothing to update.
            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];

            // A table whose AeKk5zj is zero has nothing to update, so the step ends with null (no
            // error) and leaves the current table as it was.
            if (currentTable.AeKk5zj == 0)
            {
                return null;
            }

            // Update the data to be worked at by the macro
            aeTable updatedTable = await currentTable.AeQX5z4z(cts);

            // Done, set table as current table.
            if (string.IsNullOrEmpty(updatedTable.Ae1vG0q5k))
            {
                // The updated table replaces the current one only when its Ae1vG0q5k text is
                // empty. Otherwise that text is returned as the error and the previous current
                // table stays in place.
                Aek3x1gV["ᴁ Current Table"] = updatedTable;
            }
            else
            {
                return updatedTable.Ae1vG0q5k; // Error.
            }
            return null;
        }

        #endregion

        #region CallMacroTableColumn

        /// <summary>
        /// Applies another table (the "macro") to the current table column by column through
        /// aeTable.AeQ1wxV, writing into a fresh table that then becomes the current table. The
        /// macro table comes either from a reference loaded by AejbWx or from a table already named
        /// in Aek3x1gV.
        /// </summary>
        private async Task<string> Ae5xjJz(string parameters, CancellationTokenSource cts)
        {
            // Gets the existing Current Table, and applies it to the called macro.

            // If the current table doesn't exist (not loaded, or no data).
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];

            // If this is given a macro directly, call that.
            string macroDirect = Aex5w1b7y(g[615]);   // "macroDirect"
            // Ae5vYY returns null once cancellation is requested. Both names then end up empty,
            // macroTable stays null, and the step returns g[681].
            macroDirect = await Ae5vYY(macroDirect, cts);

            string macroRefFull = Aex5w1b7y(g[616]);   // "macroRef"
            macroRefFull = await Ae5vYY(macroRefFull, cts);
            aeTable macroTable = null;

            // A non-empty reference wins over a direct name. The direct name is consulted only
            // when the reference resolves to null or empty.
            if (!string.IsNullOrEmpty(macroRefFull))
            {
                macroTable = await AejbWx.AeqZ8jV(macroRefFull, cts);
            }
            else if (!string.IsNullOrEmpty(macroDirect))
            {
                // A direct name must match a key of Aek3x1gV exactly. An unknown name returns
                // g[680] before any table is built.
                if (!Aek3x1gV.TryGetValue(macroDirect, out macroTable))
                {
                    // Error.
                    return g[680]; // Error Reference Does Not Exist.
                }
            }

            if (macroTable == null)
            {
                // Error.
                return g[681]; // Macro to call doesn't exist.
            }

            aeTable resultTable = new aeTable(this);

            // The column list and the six flags are read from AeJGJ2k with the typed getters. An
            // absent flag reads as false and an absent column list as an empty list.
            List<string> columns = Aeq0b6jw(g[577]);
            bool option902 = Ae3qq6vg(g[902]);
            bool option903 = Ae3qq6vg(g[903]);
            bool ignoreCase = Ae3qq6vg("ignorecase");
            bool option684 = Ae3qq6vg(g[684]);
            bool option682 = Ae3qq6vg(g[682]);
            bool option683 = Ae3qq6vg(g[683]);

            // currentTable is the source and resultTable starts empty and is filled by the worker.
            // Its returned text is passed back unchanged as this step's error.
            string err = await currentTable.AeQ1wxV(macroTable, resultTable, columns, option902, option903, ignoreCase, option684, option682, option683, cts); // ("callMacroTableColumnWorker")

            // The result table becomes current even when err is not null, so a failed call can
            // still replace the earlier data with whatever the worker produced.
            Aek3x1gV["ᴁ Current Table"] = resultTable;

            return err;

        }

        #endregion

        #region FetchJSON

        /// <summary>
        /// Sends an HTTP request through aeCore.Aekv8yX and turns the response text into the
        /// current table. The text is decoded as JSON data, parsed as delimited text, or handed
        /// whole to aeCore.AejYGK, depending on the read option, the input path and the output
        /// delimiter.
        /// </summary>
        private async Task<string> AejXbJ(string p, CancellationTokenSource cts)
        {
            // "fetchJSON"

            string sourceName = Aex5w1b7y(aeCore.g[688]);
            // The URL value goes through Ae3qKQW before use, so it may itself be given as a
            // reference.
            string url = await Ae3qKQW(Aex5w1b7y(aeCore.g[876]), cts);
            List<string> headers = Aeq0b6jw(aeCore.g[904]);

            // A single header entry containing '!' is treated as a reference. Its resolved text,
            // when not empty, replaces the list with one entry per line.
            if (headers.Count == 1 && headers[0] != null && headers[0].Contains('!'))
            {
                // This value is supporting macros, so it can be entered via macro.
                string tmpHeaders = await Ae3qKQW(headers[0], cts);

                if (!string.IsNullOrEmpty(tmpHeaders))
                {
                    // Split uses each character of Environment.NewLine as a separator, so a CR LF
                    // pair yields an empty entry between lines. The header loop below only keeps
                    // entries that hold a separator.
                    headers = tmpHeaders.Split(Environment.NewLine.ToCharArray()).ToList();
                }
            }

            string method = Aex5w1b7y(aeCore.g[905]);
            List<string> getHeaders = Aeq0b6jw(aeCore.g[585]);

            if (getHeaders.Count == 1 && getHeaders[0] != null && getHeaders[0].Contains('!'))
            {
                // This value is supporting macros, so it can be entered via macro.
                string tmpHeaders = await Ae3qKQW(getHeaders[0], cts);

                if (!string.IsNullOrEmpty(tmpHeaders))
                {
                    getHeaders = tmpHeaders.Split(Environment.NewLine.ToCharArray()).ToList();
                }
            }

            string outputDelimiter = Aex5w1b7y(aeCore.g[722]);
            // Three alias values of the delimiter option map to concrete separators, one of them a
            // tab. Any other value is used literally, and an empty value selects the non-delimited
            // path further down.
            if (outputDelimiter == aeCore.g[906])
            {
                outputDelimiter = aeCore.g[218];
            }
            if (outputDelimiter == aeCore.g[907])
            {
                outputDelimiter = "\t";
            }
            if (outputDelimiter == aeCore.g[908])
            {
                outputDelimiter = aeCore.g[730];
            }

            string readThis = Aex5w1b7y(aeCore.g[792]);
            string inputData = Aex5w1b7y(aeCore.g[793]);

            NameValueCollection headerValues = new NameValueCollection();
            StringBuilder headerText = new StringBuilder();

            // Each header entry is split into a name before the first ':' and a value after the
            // first g[909], trimmed. Entries without g[909] are skipped.
            foreach (string header in headers)
            {
                if (header.Contains(aeCore.g[909]))
                {
                    string key = header.Substring(0, header.IndexOf(':'));
                    string value = header.Substring(header.IndexOf(aeCore.g[909]) + 1)?.Trim();
                    headerValues.Add(key, value);
                }
            }

            // Non-empty lines are joined with Environment.NewLine into one text block. For
            // example, ["a", "", "b"] becomes "a", newline, "b".
            foreach (string line in getHeaders)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    if (headerText.Length > 0)
                    {
                        headerText.AppendLine();
                    }
                    headerText.Append(line);
                }
            }

            aeTable resultTable = new aeTable();
            // Null is passed in the third position and false, 100 and g[910] in the later ones.
            // The cancellation source is forwarded so a running request can stop.
            string responseAE = await aeCore.Aekv8yX(sourceName, url, null, headerValues, method, headerText.ToString(), false, 100, aeCore.g[910], cts).ConfigureAwait(false);
            // An empty or null response returns g[911] and leaves the current table untouched.
            if (string.IsNullOrEmpty(responseAE))
            {
                return aeCore.g[911];  // "Error: No Response from REST request.";
            }
            else
            {
                // A response beginning with '!' is passed back as the error, and the current table
                // is not replaced.
                if (responseAE.StartsWith('!'))
                {
                    return responseAE;
                }
                else
                {
                    // JSON decoding is chosen when the read option equals g[912] or when an input
                    // path is given. inputData is passed as the second argument to JsonDecode.
                    if (readThis == aeCore.g[912] || !string.IsNullOrEmpty(inputData))
                    {
                        // data values.
                        object[,] decoded = aeCore.AevqY6v.JsonDecode(responseAE, inputData);
                        // The decoded array must have at least one column (dimension 1) to be
                        // loaded as a table with the true flag. Otherwise the raw response goes to
                        // AejYGK instead.
                        if (decoded != null && decoded.GetLength(1) > 0)
                        {
                            resultTable.AeQ1qYW(decoded, true);
                        }
                        else
                        {
                            // Error.
                            resultTable = aeCore.AejYGK(responseAE);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(outputDelimiter))
                        {
                            using (Stream stringToStream = aeCore.Ae3q6qv1z(responseAE))
                            {                                
                                List<List<string>> rows = new List<List<string>>();
                                using (StreamReader streamReader = new StreamReader(stringToStream))
                                {
                                    // Ae8kQ splits the stream into rows of cells with the chosen
                                    // delimiter and "yyyy-MM-dd". AeQX6j8q then loads the rows
                                    // with the true flag, an empty dictionary and the strings "."
                                    // and ",".
                                    rows = aeCore.Ae8kQ(streamReader, outputDelimiter, "yyyy-MM-dd", false, false);
                                    resultTable.AeQX6j8q(rows, true, "yyyy-MM-dd", new Dictionary<int, string>(),'.'.ToString(),','.ToString());
                                }
                            }
                        }
                        else
                        {
                            resultTable = aeCore.AejYGK(responseAE);
                        }
                    }
                    // Only the success paths reach this assignment, so each early error return
                    // keeps the previous current table.
                    Aek3x1gV["ᴁ Current Table"] = resultTable;
                }
            }
            return null;
        }

        #endregion

        #region LoadLocal

        /// <summary>
        /// Loads or reads a local file through the current table's Aeq4wgY. It then replaces the
        /// current table with a one-column table holding the text that call returned, and passes
        /// that text back only when it is an internal error.
        /// </summary>
        private async Task<string> Aeq6kvy(string p, bool isReadThis, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            string result = null;
            string localDir = Aex5w1b7y(g[826]);   // "fileLocalDir"
            string fileName = Aex5w1b7y(g[786]);    // "fileName"
            if (!String.IsNullOrEmpty(localDir))
            {
                // The directory is joined with Path.Combine only when set. Otherwise the file name
                // is used as given, relative or absolute.
                fileName = System.IO.Path.Combine(localDir, fileName);
            }

            string delimiter = Aex5w1b7y(g[722]);   // "delimOutput"
            // One level of indirection: when the delimiter option equals g[723], the value of
            // g[795] is used instead, and the alias checks below then apply to that value.
            if (delimiter.Equals(g[723], StringComparison.OrdinalIgnoreCase))     // "readthis"
            {
                delimiter = Aex5w1b7y(g[795]);      // "delimReadThis"
            }
            // Aliases are compared ignoring case and turned into a space, comma, tab, g[730] or
            // Environment.NewLine. Any other text stays as the literal delimiter.
            if (delimiter.Equals(g[726], StringComparison.OrdinalIgnoreCase)) // "Space"
            {
                delimiter = char.ToString(' ');
            }
            else if (delimiter.Equals(g[727], StringComparison.OrdinalIgnoreCase)) // "Comma"
            {
                delimiter = char.ToString(',');
            }
            else if (delimiter.Equals(g[728], StringComparison.OrdinalIgnoreCase)) // "Tab"
            {
                delimiter = "\t";
            }
            else if (delimiter.Equals(g[729], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = g[730];
            }
            else if (delimiter.Equals(g[731], StringComparison.OrdinalIgnoreCase)) // "NewLine"
            {
                delimiter = Environment.NewLine;
            }

            string dateFormat = Aex5w1b7y(g[787]);   // "readThisDateFormat"
            bool filterCondition = false;
            bool wrapInQuotes = false;

            // The filter and quote flags are honoured only when isReadThis is true. Otherwise both
            // stay false whatever AeJGJ2k holds.
            if (isReadThis)
            {
                // Read This Logic.
                filterCondition = Ae3qq6vg(g[788]); // "isReadFilterCondition"
                wrapInQuotes = Ae3qq6vg(g[789]); // "isReadWrapInQuotes"
            }

            if (String.IsNullOrEmpty(dateFormat))
            {
                // Default to SQL formats date format.
                dateFormat = "yyyy-MM-dd";
            }
            // The call runs on the table stored under the current-table key, which the first lines
            // of this method guarantee exists.
            result = await Aek3x1gV["ᴁ Current Table"].Aeq4wgY(fileName, delimiter, filterCondition, wrapInQuotes, dateFormat, cts);

            // Don't clear the table on error, but create a new table, and ignore the table passed in.
            aeTable resultTable = new aeTable(this);
            // The returned text becomes the only value of a single column named g[913], so later
            // steps can read it as table data.
            string[] values = new string[1] { result };
            resultTable.addColumn(values, g[913]); // "Return Parameter"
            Aek3x1gV["ᴁ Current Table"] = resultTable;

            // Only a text beginning with '!' is returned. For example, "!Missing file" is returned
            // as the error, while "42 rows" is kept in the table and the method returns null.
            if (result != null && !result.StartsWith('!'))
            {
                result = null;          // No Internal Error.  Set to blank.
            }

            return result; // Error return.
        }

        #endregion
                
        #region Output

        /// <summary>
        /// Writes the current table to a target address through aeCore.Ae8v3wz. The target comes
        /// from one argument and the input source from another, and both must be present.
        /// </summary>
        private async Task<string> AeggK(string p, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }

            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];

            // Read This Test - (Write Address)
            string writeLeft = Aex5w1b7y(g[783]);      // "writeleft"
            string address = Aex5w1b7y(g[784]);     // "writeright"

            bool resolveInput = false;

            // Both arguments must be non-empty. Otherwise g[785] is returned before the current
            // table is touched.
            if (string.IsNullOrEmpty(writeLeft) || string.IsNullOrEmpty(address))
            {
                return g[785];                      // "Error: Input Ranges Empty."
            }

            string dateFormat = Aex5w1b7y(g[787]);   // "readThisDateFormat"

            // Try to resolve reference if possible.
            string targetAddress = null;
            if (string.IsNullOrEmpty(targetAddress))
            {
                targetAddress = writeLeft;
            }

            if (string.IsNullOrEmpty(targetAddress))
            {
                return g[914]; // "Error: Unable to resolve Output Target Address."
            }

            string input = null;
            if (resolveInput && address.Contains(char.ToString('!')))
            {
                input = await Ae3qKQW(address, cts) ?? string.Empty;
            }

            if (string.IsNullOrEmpty(input))
            {
                input = address;
            }

            if (string.IsNullOrEmpty(input))
            {
                return g[915] + address; // "Error: Unable to resolve Input Source Address:" + address;
            }

            // The current table, target, input text and date format go to aeCore.Ae8v3wz, and its
            // text becomes the result.
            string err = await aeCore.Ae8v3wz(this, currentTable, targetAddress, input, dateFormat, cts);

            // A cancellation seen after the write replaces any other result with g[48], including
            // a null success.
            if (cts.IsCancellationRequested)
            {
                err = g[48]; // Process was cancelled by user.
            }

            return err;
        }

        #endregion
                
        #region Write

        /// <summary>
        /// Writes the current table to a destination reference through AejbWx.Ae8qbg7v. The
        /// reference is first resolved through Ae5vYY and then forced into sheet-name form by
        /// Ae8q9bj2y.
        /// </summary>
        private async Task<string> Ae5q0jwk(bool isReadThis, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }

            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];

            // Output Data
            string macroRef = Aex5w1b7y(g[616]);   // "macroRef"
            macroRef = await Ae5vYY(macroRef, cts);
            // Sanitising happens after resolution, so characters produced by a resolved reference
            // are also replaced or cut to 31 characters.
            macroRef = Ae8q9bj2y(macroRef);            // Verify within the format of the system.

            if (string.IsNullOrEmpty(macroRef))
            {
                return g[617];                      // "Error: Desitnation Macro Reference Missing."
            }

            bool useActiveSheet = false;
            string sheetName = Aex5w1b7y(g[340]);    // "sheetname"
            // An empty sheet name sets the active-sheet flag and substitutes g[339], so the call
            // always receives a non-empty name.
            if (string.IsNullOrEmpty(sheetName))
            {
                useActiveSheet = true; // Will use active sheet for later lookups.
                sheetName = g[339];                  // "Sheet"
            }

            bool excludeColumns = Ae3qq6vg(g[916]);  // "writeExcludeColumns"
            bool filterCondition = Ae3qq6vg(g[788]);  // "isReadFilterCondition"
            bool fidelity = Ae3qq6vg(g[334]);  // "isFidelity"
            bool wrapInQuotes = Ae3qq6vg(g[789]);  // "isReadWrapInQuotes"
            bool transpose = Ae3qq6vg(g[917]);   // "writeTransposeOnExecute"
            bool switchWriteType = Ae3qq6vg(g[918]);   // "writeSwitchExcelWriteType"
            string writeType = Aex5w1b7y(g[919]);    // "writeExcelWriteType"
            bool skipPackage = Ae3qq6vg(g[920]);   // "writeSkipPackage"

            // Outside the read-this path these five options are forced off whatever AeJGJ2k holds.
            // Only the filter, fidelity and exclude-columns flags still pass through.
            if (!isReadThis)
            {
                transpose = false;
                wrapInQuotes = false;
                switchWriteType = false;
                writeType = null;
                skipPackage = false;
            }
            string err = await AejbWx.Ae8qbg7v(Ae7k9kZv, macroRef, sheetName, filterCondition, fidelity, excludeColumns, useActiveSheet, currentTable, transpose, wrapInQuotes, switchWriteType, writeType, skipPackage, cts);

            // A message is logged via Ae1v5qyK only when the write gave no internal error and the
            // destination does not start with ᴁ. Names starting with ᴁ are kept apart as internal
            // references elsewhere in this file.
            if (string.IsNullOrEmpty(err) || !err.StartsWith('!'))
			{
                // Not internal macro.  Write to Excel.      
                if (!macroRef.StartsWith("ᴁ"))
                {                    
                    aeCore.Ae1v5qyK.Ae4jy5qj(aeCore.g[921] + macroRef + "!" + sheetName);    // "Writing Data to Excel Address: "
                }
            }
            // Ae1jzXy is awaited after every write attempt, failed or not, before the error text
            // is returned.
            await AejbWx.Ae1jzXy(cts);
            return err;               
        }

        #endregion


        /// <summary>
        /// Rebuilds AeJGJ2k so it keeps only entries whose key starts with ᴁ, compared ordinally.
        /// All other arguments are dropped, and a null dictionary is left as null.
        /// </summary>
        private void AeQWB5k() // ("purgeMacroReferences")
        {
            if (AeJGJ2k != null)
            {
                Dictionary<string, object> macroReferences = new Dictionary<string, object>();

                foreach (string key in AeJGJ2k.Keys)
                {
                    if (key != null && key.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        macroReferences.Add(key, AeJGJ2k[key]);
                    }
                }
                // A new dictionary replaces the old one rather than removing keys during
                // enumeration, which would make the foreach over Keys throw.
                AeJGJ2k = macroReferences;
            }
        }

        #region  ParameterOperations

        /// <summary>
        /// Parses one "name=value" argument into AeJGJ2k. Three names overwrite, a value in braces
        /// may take a whole macro or column value, and any other value is token-resolved and
        /// gathered under its name. ErrorMessage is never assigned, so every path returns null.
        /// </summary>
        private string Ae2vW8g8b(string argument) // ("addArgumentMacroReference")
        {
            string ErrorMessage = null;
            // IndexOfEquals below 1 covers both a missing '=' (-1) and an empty name ("=x" gives
            // 0). Such arguments are ignored.
            int IndexOfEquals = argument.IndexOf('=');
            // NOT FOUND
            if (IndexOfEquals < 1)
            {
                return ErrorMessage;
            }
            string argumentName = argument.Substring(0, IndexOfEquals);
            // Everything after the first '=' is the value, so "a=b=c" gives name "a" and value
            // "b=c".
            string argumentValue = argument.Substring(IndexOfEquals + 1, argument.Length - (IndexOfEquals + 1));

            if (string.IsNullOrWhiteSpace(argumentName))
            {
                return ErrorMessage;
            }
            // These three names are overwritten on each call instead of gathered into a list like
            // the other names.
            if (argumentName == aeCore.g[712] || argumentName == aeCore.g[814] || argumentName == aeCore.g[815]) // "tempValue" / "sharedAddressLeft" / "sharedAddressRight"
            {
                AeJGJ2k.Remove(argumentName);
                AeJGJ2k.Add(argumentName, argumentValue);
            }
            else if (argumentValue.StartsWith(char.ToString('{')) && argumentValue.EndsWith(char.ToString('}')))
            {
                // "{Macro}"
                bool found = false;
                // Keys starting with ᴁ are macro references. The first one whose brace token
                // occurs anywhere in the value gives the argument that reference's whole value.
                foreach (string macroReferenceName in AeJGJ2k.Keys)
                {
                    if (!string.IsNullOrEmpty(macroReferenceName) && macroReferenceName.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        // Do replacements.
                        string macroToCheck = "{" + macroReferenceName.Substring(1) + "}";

                        // Replace values in string, not the whole
                        if (argumentValue.Contains(macroToCheck))
                        {
                            found = true;

                            object macroValue = AeJGJ2k[macroReferenceName];
                            // A List<string> value is stored as the same list instance, so both
                            // keys then share one list. A string is wrapped in a new one-item
                            // list, and other value types do not match.
                            if (macroValue.GetType() == typeof(List<string>))
                            {
                                AeJGJ2k.Remove(argumentName);
                                AeJGJ2k.Add(argumentName, macroValue);
                                break;
                            }
                            else if (macroValue.GetType() == typeof(string))
                            {
                                AeJGJ2k.Remove(argumentName);
                                AeJGJ2k.Add(argumentName, new List<string>() { (string)macroValue });
                                break;
                            }
                        }
                    }
                }

                // Without a matching macro the current table's column names are tried. The first
                // column whose "{name}" token occurs gives the argument all of that column's
                // values.
                if (!found)
                {
                    // Set ReadThis or expand variables.

                    aeTable currentTable = Aek3x1gV["ᴁ Current Table"];
                    int columnCount = currentTable.Ae5jBY2g.Count;
                    for (int i = 0; i < columnCount; i++)
                    {
                        string columnToken = "{" + currentTable.AeKJ2jk(i) + "}";

                        // Replace values in string, not the whole
                        if (argumentValue.Contains(columnToken))
                        {
                            found = true;
                            List<string> columnValues = currentTable.AeJYgQ(i).ToList();
                            AeJGJ2k.Remove(argumentName);
                            AeJGJ2k.Add(argumentName, columnValues);
                            break;
                        }
                    }
                }

                if (!found)
                {
                    // When neither a macro nor a column matches, the value is stored as written,
                    // braces included, replacing any earlier value under that name.
                    AeJGJ2k[argumentName] = argumentValue;
                }
            }
            else
            {
                // Store the value with no macros in string.

                argumentValue = AeQBYX(argumentValue);

                // Original Case...
                if (AeJGJ2k.TryGetValue(argumentName, out object macroValue2))
                {
                    // Repeated names gather values. For example, "col=A" then "col=B" leaves ["A",
                    // "B"]. An existing value of any other type is left in place and the new value
                    // is not stored.
                    if (macroValue2.GetType() == typeof(string))
                    {
                        // Convert to List and read.
                        List<string> values = new List<string>();
                        values.Add((string)macroValue2);
                        values.Add(argumentValue);
                        AeJGJ2k.Remove(argumentName);
                        AeJGJ2k.Add(argumentName, values);
                    }
                    else if (macroValue2.GetType() == typeof(List<string>))
                    {
                        // Appending to a copy keeps a list shared with a macro reference (see the
                        // {Macro} branch) from being changed through this name.
                        List<string> values = new List<string>((List<string>)macroValue2);
                        values.Add(argumentValue);
                        AeJGJ2k.Remove(argumentName);
                        AeJGJ2k.Add(argumentName, values);
                    }
                }
                else
                {
                    AeJGJ2k.Add(argumentName, argumentValue);
                }
            }
            return ErrorMessage;
        }

        #endregion

        #region ValueParsing

        /// <summary>
        /// Replaces "[name]" tokens in a text with single values. Macro references from AeJGJ2k are
        /// tried first, then column names of the current table. A list or column contributes its
        /// first entry, or an empty string when it is empty.
        /// </summary>
        internal string AeQBYX(string value) // ("resolveMacroIdentifiers")
        {
            // Check: [Reference] or {Macro}
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            string result = value;

            // Work starts only when a '[' occurs before the first ']'. A text like "a]b[c" is
            // returned unchanged.
            if (result.Contains('[') && result.Contains(']') && result.IndexOf('[') < result.IndexOf(']'))
            {
                // Converting Tokens...
                foreach (string macroReferenceName in AeJGJ2k.Keys)
                {
                    // Only keys starting with ᴁ are considered. Their token drops the prefix, so
                    // "ᴁRegion" matches "[Region]".
                    if (macroReferenceName.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        // Do replacements.
                        string macroToCheck = "[" + macroReferenceName.Substring(1) + "]";

                        // Replace values in string, not the whole
                        if (result.Contains(macroToCheck))
                        {
                            object macroValue = AeJGJ2k[macroReferenceName];

                            // Every occurrence of the token is replaced via string.Replace. Values
                            // that are neither List<string> nor string leave the token in place.
                            if (macroValue.GetType() == typeof(List<string>))
                            {
                                List<string> values = (List<string>)macroValue;
                                string firstValue = string.Empty;
                                if (values.Count > 0)
                                {
                                    firstValue = values[0];
                                }
                                result = result.Replace(macroToCheck, firstValue);
                                // The loop stops as soon as the text has no '[' or no ']', since
                                // no further token can match.
                                if (!result.Contains('['))
                                {
                                    break;
                                }
                                else if (!result.Contains(']'))
                                {
                                    break;
                                }
                            }
                            else if (macroValue.GetType() == typeof(string))
                            {
                                string text = (string)macroValue;
                                if (string.IsNullOrEmpty(text))
                                {
                                    text = string.Empty;
                                }
                                result = result.Replace(macroToCheck, text);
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

                // Convert ReadThis Tokens [Read:Column] to their data.
                if (result.Contains('[') && result.Contains(']') && result.IndexOf('[') < result.IndexOf(']'))
                {
                    // The current-table entry must exist here or the indexer throws. The step
                    // methods above create it before resolving arguments.
                    aeTable currentTable = Aek3x1gV["ᴁ Current Table"];
                    int columnCount = currentTable.Ae5jBY2g.Count;
                    for (int i = 0; i < columnCount; i++)
                    {
                        // ReadThis
                        string columnToken = "[" + currentTable.AeKJ2jk(i) + "]";

                        // Replace values in string, not the whole
                        if (result.Contains(columnToken))
                        {
                            // Only the first value of the matched column is substituted, or an
                            // empty string for an empty column.
                            List<string> columnValues = currentTable.AeJYgQ(i).ToList();
                            string firstValue = string.Empty;
                            if (columnValues.Count > 0)
                            {
                                firstValue = columnValues[0];
                            }
                            result = result.Replace(columnToken, firstValue);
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
        /// Resolves a value in two stages: text flagged by aeCore.AeJzJB is first replaced via
        /// AejbWx.AeWWW, then bracket tokens are replaced by AeQBYX. Returns null once cancellation
        /// is requested.
        /// </summary>
        internal async Task<string> Ae5vYY(string value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            if (aeCore.AeJzJB(value))
            {
                value = await AejbWx.AeWWW(value, cts);
            }
            value = AeQBYX(value);
            return value;
        }
        #endregion

        #region Tokenizer

        /// <summary>
        /// Limits a name to 31 characters and replaces each of : \ / ? * [ ] with '_'. For example,
        /// "Q1:Sales/West" becomes "Q1_Sales_West", and a 40-character name keeps its first 31.
        /// </summary>
        private string Ae8q9bj2y(string name) // ("validateExcelSheetName")
        {
            StringBuilder sb;

            if (name.Length > 31)
            {
                sb = new StringBuilder(name, 0, 31, 31);
            }
            else
            {
                sb = new StringBuilder(name);
            }
            for (int index = 0; index < sb.Length; index++)
            {
                if (sb[index] == ':' || sb[index] == '\\' || sb[index] == '/' || sb[index] == '?' || sb[index] == '*' || sb[index] == '[' || sb[index] == ']')
                {
                    sb[index] = '_';
                }
            }
            return sb.ToString();
        }

        #endregion

        #region MacroValuesExtraction

        /// <summary>
        /// Reads an argument as one string: a null value or an empty list gives "", a list gives
        /// its first entry, and any other object gives its ToString(). A missing name also gives
        /// "", so callers cannot tell absent from empty.
        /// </summary>
        internal string Aex5w1b7y(string name)
        {
            if (AeJGJ2k.TryGetValue(name, out object macroValue))
            {
                if (macroValue == null)
                {
                    return string.Empty;
                }
                else
                {
                    if (macroValue.GetType() == typeof(string))
                    {
                        return (string)macroValue;
                    }
                    else if (macroValue.GetType() == typeof(List<string>))
                    {
                        if (((List<string>)macroValue).Count > 0)
                        {
                            return ((List<string>)macroValue)[0];
                        }
                        return string.Empty;
                    }
                    else
                    {
                        return macroValue.ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same reading rules as the single-argument form, except that a DateTime value is
        /// formatted with dateFormat instead of the default ToString().
        /// </summary>
        internal string Aex5w1b7y(string name, string dateFormat)  // Data Format
        {
            if (AeJGJ2k.TryGetValue(name, out object macroValue))
            {
                if (macroValue == null)
                {
                    return string.Empty;
                }
                else
                {
                    if (macroValue.GetType() == typeof(string))
                    {
                        return (string)macroValue;
                    }
                    else if (macroValue.GetType() == typeof(List<string>))
                    {
                        if (((List<string>)macroValue).Count > 0)
                        {
                            return ((List<string>)macroValue)[0];
                        }
                        return string.Empty;
                    }
                    else if (macroValue.GetType() == typeof(DateTime))
                    {
                        return ((DateTime)macroValue).ToString(dateFormat);
                    }
                    else
                    {
                        return macroValue.ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// True only when the stored value is a string equal to g[175] ignoring case. Lists, other
        /// types and missing names all read as false.
        /// </summary>
        internal bool Ae3qq6vg(string name)
        {
            if (AeJGJ2k.TryGetValue(name, out object macroValue) && macroValue is string text && text.Equals(aeCore.g[175], StringComparison.InvariantCultureIgnoreCase)) // "true")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reports key presence only, so a name stored with a null or empty value still counts.
        /// </summary>
        internal bool AeJX2wv(string name)
        {
            if (AeJGJ2k.ContainsKey(name))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads an integer. A string must parse fully, a list gives the first entry that parses
        /// (["x", "7", "9"] gives 7), and an int is returned as is. Anything else or a missing name
        /// gives 0.
        /// </summary>
        internal int AeX3zqY(string name)
        {
            if (AeJGJ2k.TryGetValue(name, out object macroValue))
            {
                if (macroValue.GetType() == typeof(string))
                {
                    if (int.TryParse((string)macroValue, out int number))
                    {
                        return number;
                    }
                    return 0;
                }
                else if (macroValue.GetType() == typeof(List<string>))
                {
                    foreach (string item in (List<string>)macroValue)
                    {
                        if (int.TryParse(item, out int itemNumber))
                        {
                            return itemNumber;
                        }
                    }
                    return 0;
                }
                else if (macroValue.GetType() == typeof(int))
                {
                    return (int)macroValue;
                }
            }
            return 0;
        }

        /// <summary>
        /// Collects every parsable integer: ["3", "x", "5"] gives [3, 5]. A stored List&lt;int&gt;
        /// is returned as the same instance, and all other cases return a new list, empty when
        /// nothing parses.
        /// </summary>
        internal List<int> AeJ1q3gw(string name)
        {
            if (AeJGJ2k.TryGetValue(name, out object macroValue))
            {
                if (macroValue.GetType() == typeof(string))
                {
                    List<int> numbers = new List<int>();
                    if (int.TryParse((string)macroValue, out int number))
                    {
                        numbers.Add(number);
                    }
                    return numbers;
                }
                else if (macroValue.GetType() == typeof(List<string>))
                {
                    List<int> numbers = new List<int>();
                    foreach (string item in (List<string>)macroValue)
                    {
                        if (int.TryParse(item, out int number))
                        {
                            numbers.Add(number);
                        }
                    }
                    return numbers;
                }
                else if (macroValue.GetType() == typeof(int))
                {
                    return new List<int>() { (int)macroValue };
                }
                else if (macroValue.GetType() == typeof(List<int>))
                {
                    return (List<int>)macroValue;
                }
                return new List<int>();
            }
            return new List<int>();
        }

        /// <summary>
        /// A string becomes a new one-item list, while a stored List&lt;string&gt; is returned as
        /// the same instance, so changes by a caller alter the stored argument. Other types and
        /// missing names give an empty list.
        /// </summary>
        internal List<string> Aeq0b6jw(string name)
        {
            if (AeJGJ2k.TryGetValue(name, out object macroValue))
            {
                if (macroValue.GetType() == typeof(string))
                {
                    // Could be a delimited String, and could be a simple string.
                    return new List<string>() { (string)macroValue };
                }
                else if (macroValue.GetType() == typeof(List<string>))
                {
                    return (List<string>)macroValue;
                }
                return new List<string>();
            }
            return new List<string>();
        }

        /// <summary>
        /// Returns a string as stored. A list is joined with commas after CSV-quoting each item, so
        /// ["a", "b,c"] gives a,"b,c". Other types and missing names give "".
        /// </summary>
        internal string Ae1qwXB(string name)
        {
            // Additional Columns from this table.
            string result = string.Empty;

            if (AeJGJ2k.TryGetValue(name, out object macroValue))
            {
                if (macroValue.GetType() == typeof(string))
                {
                    return (string)macroValue;
                }
                else if (macroValue.GetType() == typeof(List<string>))
                {
                    List<string> values = (List<string>)macroValue;
                    foreach (string value in values)
                    {
                        if (!string.IsNullOrEmpty(result)) { result += ","; }
                        result += AeBx0v6q(value);
                    }
                    return result;
                }
                return string.Empty;
            }
            return string.Empty;
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Quotes a value only when it contains a double quote or a comma, doubling inner quotes.
        /// For example, say "hi" becomes "say ""hi""" with outer quotes added.
        /// </summary>
        internal string AeBx0v6q(string v) // ("encapsulateString")
        {
            // Encapsulates "quotes" around text to ensure their use is honored in CSV input language parsing. ("inputValue")
            if (v.Contains(char.ToString('"')) || v.Contains(char.ToString(',')))
            {
                return char.ToString('"') + v.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')) + char.ToString('"');
            }
            return v;
        }

        #endregion

        /// <summary>
        /// Produces a date string with a fixed priority: a direct value is returned untouched, then
        /// a named relative date is computed from DateTime.Today, then a stored date value is used.
        /// Returns null once cancellation is requested.
        /// </summary>
        internal async Task<string> Ae7j0x6wJ(string dateFormat, CancellationTokenSource cts) // fNow
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            // Reads the direct value. This value is NOT USED for evaluation - is simply returned if set.
            string directValue = Aex5w1b7y(aeCore.g[922]);
            string relativeDate = Aex5w1b7y(aeCore.g[923]);

            // The g[925] argument is read only when g[924] gives an empty string. DateTime values
            // in either are formatted with dateFormat.
            string dateValue = Aex5w1b7y(aeCore.g[924], dateFormat);
            if (string.IsNullOrEmpty(dateValue))
            {
                dateValue = Aex5w1b7y(aeCore.g[925], dateFormat);
            }

            // A non-empty relative-date name stops the chain even if it matches no option; it then
            // falls through to the g[319] return without looking at dateValue.
            if (!string.IsNullOrEmpty(directValue))
            {
                return directValue;
            }
            else if (!string.IsNullOrEmpty(relativeDate))
            {
                // Reads and evaluates the GregorianDate value.
                DateTime today = DateTime.Today;
                if (relativeDate.Equals(aeCore.g[418], StringComparison.Ordinal))    // Today
                {
                    return today.ToString(dateFormat);
                }
                else if (relativeDate.Equals(aeCore.g[419], StringComparison.Ordinal))   // "Yesterday"
                {
                    DateTime dtYesterday = today.AddDays(-1);
                    return dtYesterday.ToString(dateFormat);
                }
                else if (relativeDate.Equals(aeCore.g[420], StringComparison.Ordinal))   // "This Week Sunday"
                {
                    // DayOfWeek counts from Sunday as 0, so on a Wednesday (3) the offset is -3,
                    // which is the Sunday just past. On a Sunday the offset is 0.
                    int sundayOffset = 0 - (int)today.DayOfWeek;
                    DateTime dt = today.AddDays(sundayOffset);
                    return dt.ToString(dateFormat);
                }
                else if (relativeDate.Equals(aeCore.g[421], StringComparison.Ordinal))   // "This Week Monday"
                {
                    // On a Wednesday 1 - 3 = -2 gives this week's Monday. On a Sunday 1 - 0 = 1
                    // becomes -6, so the week is taken as starting the Monday before.
                    int mondayOffset = 1 - (int)today.DayOfWeek;
                    if (mondayOffset > 0)
                    {
                        mondayOffset -= 7;
                    }

                    DateTime dt = today.AddDays(mondayOffset);
                    return dt.ToString(dateFormat);
                }
                else if (relativeDate.StartsWith(aeCore.g[422], StringComparison.Ordinal))   // "This Month First"
                {
                    // Subtracting Day - 1 days lands on the 1st; on the 17th the offset is -16.
                    int dayOffset = 1 - today.Day;
                    DateTime dt = today.AddDays(dayOffset);
                    return dt.ToString(dateFormat);
                }
                else if (relativeDate.StartsWith(aeCore.g[423], StringComparison.Ordinal))   // "Quarter"
                {
                    // First day of the current quarter.
                    int month = today.Month;
                    // Months 1-3 map to January 1, 4-6 to April 1, 7-9 to July 1 and 10-12 to
                    // October 1 of the current year.
                    if (month < 4)
                    {
                        DateTime dt = new DateTime(today.Year, 1, 1);
                        return dt.ToString(dateFormat);
                    }
                    else if (month < 7)
                    {
                        DateTime dt = new DateTime(today.Year, 4, 1);
                        return dt.ToString(dateFormat);
                    }
                    else if (month < 10)
                    {
                        DateTime dt = new DateTime(today.Year, 7, 1);
                        return dt.ToString(dateFormat);
                    }
                    else
                    {
                        DateTime dt = new DateTime(today.Year, 10, 1);
                        return dt.ToString(dateFormat);
                    }
                }
                else if (relativeDate.StartsWith(aeCore.g[424], StringComparison.Ordinal))   // "This Year January"
                {
                    DateTime dt = new DateTime(today.Year, 1, 1);
                    return dt.ToString(dateFormat);
                }
                else if (relativeDate.Equals(aeCore.g[425], StringComparison.Ordinal))   // "Last Week Sunday"
                {
                    int sundayOffset = 0 - (int)today.DayOfWeek;
                    // The Sunday of the current week is found as above and then moved back seven
                    // more days.
                    DateTime dt = today.AddDays(sundayOffset - 7);
                    return dt.ToString(dateFormat);
                }
                else if (relativeDate.Equals(aeCore.g[426], StringComparison.Ordinal))   // "Last Week Monday"
                {
                    int mondayOffset = 1 - (int)today.DayOfWeek;
                    if (mondayOffset > 0)
                    {
                        mondayOffset -= 7;
                    }

                    DateTime dt = today.AddDays(mondayOffset - 7);
                    return dt.ToString(dateFormat);
                }
                else if (relativeDate.Equals(aeCore.g[427], StringComparison.Ordinal))   // "Last Month First"
                {
                    // Moving to the 1st before AddMonths(-1) keeps the day at 1. Starting from
                    // March 31 would otherwise be clamped to the end of February.
                    int dayOffset = 1 - today.Day;
                    DateTime dt = today.AddDays(dayOffset);
                    dt = dt.AddMonths(-1);
                    return dt.ToString(dateFormat);
                }
                else if (relativeDate.StartsWith(aeCore.g[428], StringComparison.Ordinal))   // "Last Quarter"
                {
                    // First day of the previous quarter.
                    int month = today.Month;
                    // January to March looks back into the previous year and gives October 1. The
                    // other quarters step back one quarter within the year.
                    if (month < 4)
                    {
                        DateTime dt = new DateTime(today.Year - 1, 10, 1);
                        return dt.ToString(dateFormat);
                    }
                    else if (month < 7)
                    {
                        DateTime dt = new DateTime(today.Year, 1, 1);
                        return dt.ToString(dateFormat);
                    }
                    else if (month < 10)
                    {
                        DateTime dt = new DateTime(today.Year, 4, 1);
                        return dt.ToString(dateFormat);
                    }
                    else
                    {
                        DateTime dt = new DateTime(today.Year, 7, 1);
                        return dt.ToString(dateFormat);
                    }
                }
                else if (relativeDate.StartsWith(aeCore.g[429], StringComparison.Ordinal))   // "Last Year January"
                {
                    DateTime dt = new DateTime(today.Year - 1, 1, 1);
                    return dt.ToString(dateFormat);
                }

            }
            else if (!string.IsNullOrEmpty(dateValue))
            {
                // A date value containing '!' is treated as a reference and resolved through
                // Ae3qKQW with g[926]. Otherwise it is returned as read.
                if (dateValue.Contains('!'))
                {
                    return await Ae3qKQW(dateValue, aeCore.g[926], cts);
                }
                else
                {
                    return dateValue;
                }
            }

            // Reached when all three inputs are empty, or when a relative-date name matches none
            // of the options.
            return aeCore.g[319]; // "Error: No input data."
        }
    }
}
