/*
 * Async receiver methods that work on two shared stores: Ae4j2gQw, a name-to-object dictionary of
 * variables, and Ae9k1x9g8b, a table dictionary whose "ᴁ Current Table" entry is the working
 * table. Each receiver reads its settings through the typed accessors further down (AeX9wYZ,
 * Ae7qqVY, AeQ2bQW and others), which turn a missing or mistyped value into an empty or default
 * result. It then runs one table operation and usually stores the resulting table back as the
 * current table. Most receivers return null when nothing went wrong, or an error text, and several
 * treat a leading '!' as marking an error. AeVWg5b fills the variable store from "key=value" text,
 * expanding placeholders against ᴁ-prefixed variables and current-table columns, and AeJ4xB2y
 * derives a date string from those variables.
 */
using AeApp;
using AeApp.UI;
using PririTia.AE;
using PririTia.Util;
using ExcelDna.Integration;
using Microsoft.CSharp;
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static AeApp.aeCore;

namespace PririTia
{
    public partial class AeK2wzv : INotifyPropertyChanged
    {
        #region "receivers"

        /// <summary>
        /// Runs Ae1qJ1gW on the current table and keeps its output only when that output carries no
        /// AeVGq3k text. Otherwise it returns that text and leaves the current table unchanged.
        /// </summary>
        async System.Threading.Tasks.Task<String> AeJ4vkX(String parameters, CancellationTokenSource cts)
        {
            // Creating the entry on first use keeps the indexer read below from throwing
            // KeyNotFoundException when no table has been produced yet.
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Ae9k1x9g8b["ᴁ Current Table"];

            String error = null;

            // When Ae4kk8zX is zero, the method returns null at once, so Ae1qJ1gW is not awaited
            // and the current table stays as it was.
            if (currentTable.Ae4kk8zX == 0)
            {
                return null;
            }
            aeTable result = await currentTable.Ae1qJ1gW(cts);

            // The new table is committed only on success, so a failed run cannot replace good data
            // with a partial result.
            if (string.IsNullOrEmpty(result.AeVGq3k))
            {
                Ae9k1x9g8b["ᴁ Current Table"] = result;
            }
            else
            {
                error = result.AeVGq3k;
            }

            return error;
        }

        /// <summary>
        /// Picks a source table and runs Aeq3w6jq, which fills a new table from the source using
        /// the filters and flags read below. A non-empty input name (g[636]) loads the source
        /// through AeJ4byK.AeqzJk. Without one, a non-empty output name (g[635]) is looked up in
        /// the table store, and a missing entry returns g[703]. If neither name gives a table,
        /// g[704] is returned.
        /// </summary>
        async System.Threading.Tasks.Task<string> Ae8xJ0q0w(string parameters, CancellationTokenSource cts)
        {
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Ae9k1x9g8b["ᴁ Current Table"];

            string outputName = AeX9wYZ(g[635]);
            // Ae9vY5b returns null once cancellation is requested, and the IsNullOrEmpty checks
            // below treat that the same as an unset name.
            outputName = await Ae9vY5b(outputName, cts);

            string inputName = AeX9wYZ(g[636]);
            inputName = await Ae9vY5b(inputName, cts);

            aeTable sourceTable = null;

            if (!string.IsNullOrEmpty(inputName))
            {
                // An input name takes precedence: when it is set, the output name is never used to
                // find the source table.
                sourceTable = await AeJ4byK.AeqzJk(inputName, cts);
            }
            else
            {
                if (!string.IsNullOrEmpty(outputName))
                {
                    if (!Ae9k1x9g8b.TryGetValue(outputName, out sourceTable))
                    {
                        return g[703];
                    }
                }
            }

            if (sourceTable == null)
            {
                return g[704];
            }

            aeTable resultTable = new aeTable(this);

            // AeQ2bQW returns an empty list when the variable is unset, so Aeq3w6jq always
            // receives a non-null filter list.
            List<String> filters = AeQ2bQW(g[588]);

            bool uniqueValuesOnly = Ae7qqVY(g[927]);
            bool ignorenull = Ae7qqVY(g[928]);
            // Unlike its neighbours, this flag is read under the literal variable name
            // "ignorecase".
            bool ignorecase = Ae7qqVY("ignorecase");
            bool firstnrow = Ae7qqVY(g[707]);
            bool rand = Ae7qqVY(g[705]);
            bool col = Ae7qqVY(g[706]);
            string result = await currentTable.Aeq3w6jq(sourceTable, resultTable, filters, uniqueValuesOnly, ignorenull,
                ignorecase, firstnrow, rand, col, cts);
            // The new table becomes current whatever text Aeq3w6jq returned, so the caller must
            // check the returned string to know whether the table is valid.
            Ae9k1x9g8b["ᴁ Current Table"] = resultTable;

            return result;
        }

        /// <summary>
        /// Sends an HTTP request with aeCore.Ae6kVYw and loads the response body into a new current
        /// table. The body is decoded as JSON when the format or a JSON path asks for it, and split
        /// with a delimiter otherwise. Returns null on success, g[937] for an empty response, or
        /// the response itself when it starts with '!'.
        /// </summary>
        async System.Threading.Tasks.Task<String> AejXkv(String p, CancellationTokenSource cts)
        {
            string method = AeX9wYZ(g[711]);
            string url = await Ae5qKq4z(AeX9wYZ(g[901]), cts);

            List<string> fieldLines = AeQ2bQW(g[929]);
            // A single field entry containing '!' is resolved as a whole through Ae5qKq4z and then
            // split into lines. Because Split gets the characters of Environment.NewLine
            // separately, "a\r\nb" gives "a", "" and "b" on Windows; the empty entries are skipped
            // by the loop below.
            if (fieldLines.Count == 1 && fieldLines[0] != null && fieldLines[0].Contains('!'))
            {
                string theString = await Ae5qKq4z(fieldLines[0], cts);
                if (!string.IsNullOrEmpty(theString))
                {
                    fieldLines = theString.Split(Environment.NewLine.ToCharArray()).ToList();
                }
            }

            string content = AeX9wYZ(g[930]);
            List<string> headers = AeQ2bQW(g[931]);
            // Header entries get the same treatment: one '!'-containing entry is resolved and
            // split into lines, and empty lines are dropped when the header text is built.
            if (headers.Count == 1 && headers[0] != null && headers[0].Contains('!'))
            {
                string theString = await Ae5qKq4z(headers[0], cts);
                if (!string.IsNullOrEmpty(theString))
                {
                    headers = theString.Split(Environment.NewLine.ToCharArray()).ToList();
                }
            }

            string delimiter = AeX9wYZ(g[745]);
            // Three named delimiter tokens are swapped for their characters. The checks run in
            // sequence, so a value produced by one check is compared again by the checks after it.
            if (delimiter == g[932])
            {
                delimiter = g[218];
            }

            if (delimiter == g[933])
            {
                delimiter = "\t";
            }

            if (delimiter == g[934])
            {
                delimiter = g[753];
            }

            var format = AeX9wYZ(g[815]);
            var jsonPath = AeX9wYZ(g[816]);

            NameValueCollection fields = new NameValueCollection();

            // Only lines containing g[935] become fields. The name is taken up to the first ':'
            // and the value from one character past the first g[935], trimmed.
            // NameValueCollection.Add keeps repeated names as several values instead of
            // overwriting them.
            foreach (String h in fieldLines)
            {
                if (h.Contains(g[935]))
                {
                    String name = h.Substring(0, h.IndexOf(':'));
                    String value = h.Substring(h.IndexOf(g[935]) + 1)?.Trim();
                    fields.Add(name, value);
                }
            }

            // Non-empty headers are joined one per line with no trailing newline; this single
            // string is the form Ae6kVYw receives.
            StringBuilder headerText = new StringBuilder();

            foreach (String header in headers)
            {
                if (!string.IsNullOrEmpty(header))
                {
                    if (headerText.Length > 0)
                    {
                        headerText.AppendLine();
                    }
                    headerText.Append(header);
                }
            }

            aeTable table = new aeTable();

            // ConfigureAwait(false) lets the rest of this method resume on a thread-pool thread
            // instead of the caller's synchronization context, so nothing after this await may
            // rely on running on the original thread.
            String response = await aeCore.Ae6kVYw(method, url, null, fields, content, headerText.ToString(),
                false, 100, g[936], cts).ConfigureAwait(false);

            if (string.IsNullOrEmpty(response))
            {
                return g[937];
            }

            // A '!'-prefixed response is passed back unchanged as the method's result, and the
            // current table is left as it was.
            if (response.StartsWith('!'))
            {
                return response;
            }


            // JSON handling: JsonDecode returns a two-dimensional array, and only one with at
            // least one column is loaded through AeqqYb. A null or column-less result falls back
            // to Ae2jy4wb on the raw response text.
            if (format == g[938] || !string.IsNullOrEmpty(jsonPath))
            {
                object[,] decoded = aeCore.AeV1qYv.JsonDecode(response, jsonPath);
                if (decoded != null && decoded.GetLength(1) > 0)
                {
                    table.AeqqYb(decoded, true);
                }
                else
                {
                    table = aeCore.Ae2jy4wb(response);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(delimiter))
                {
                    // The response text becomes a stream so Ae3kQ can read it row by row with the
                    // delimiter. Ae6qxq3g then loads those rows with an empty column map and the
                    // strings "." and ",".
                    using (var stream = aeCore.Aeq3qKW(response))
                    {
                        List<List<String>> rows = new List<List<String>>();

                        using (var reader = new StreamReader(stream))
                        {
                            rows = aeCore.Ae3kQ(reader, delimiter, "yyyy-MM-dd", false, false);
                            table.Ae6qxq3g(rows, true, "yyyy-MM-dd", new Dictionary<int, string>(),
                                '.'.ToString(), ','.ToString());
                        }
                    }
                }
                else
                {
                    // With no delimiter set, the raw response goes to Ae2jy4wb, the same fallback
                    // used when JSON decoding yields no columns.
                    table = aeCore.Ae2jy4wb(response);
                }
            }

            // The table from this request replaces the current table only after a non-empty
            // response that does not start with '!'.
            Ae9k1x9g8b["ᴁ Current Table"] = table;

            return null;
        }

        /// <summary>
        /// Saves the current table through AeQ5wwK to a path built from a folder and a file name.
        /// Afterwards the current table is replaced by a one-column table holding the text AeQ5wwK
        /// returned. Only a '!'-prefixed text is returned to the caller; any other message is kept
        /// in that table and the method returns null.
        /// </summary>
        async System.Threading.Tasks.Task<String> AeQ4kKG(String p, bool withOptions, CancellationTokenSource cts)
        {
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            String result = null;

            var folder = AeX9wYZ(g[848]);
            String path = AeX9wYZ(g[809]);
            // Path.Combine is skipped when no folder is set, so a bare or already rooted file name
            // in g[809] is used as given.
            if (!string.IsNullOrEmpty(folder))
            {
                path = Path.Combine(folder, path);
            }

            // AeX9wYZ returns an empty string for unset variables, so the Equals calls below can
            // be made without a null check.
            var delimiter = AeX9wYZ(g[745]);

            // When the delimiter names g[746], the actual delimiter comes from the separate
            // variable g[818]. That value is then also run through the name-to-character mapping
            // below.
            if (delimiter.Equals(g[746], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = AeX9wYZ(g[818]);
            }

            if (delimiter.Equals(g[749], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = " ";
            }
            else if (delimiter.Equals(g[750], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = ",";
            }
            else if (delimiter.Equals(g[751], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = "\t";
            }
            else if (delimiter.Equals(g[752], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = g[753];
            }
            else if (delimiter.Equals(g[754], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = Environment.NewLine;
            }

            var dateFormat = AeX9wYZ(g[810]);

            bool newFile = false;
            bool extraFlag = false;

            // Without options, newFile and extraFlag stay false even when the variables are set.
            if (withOptions)
            {
                newFile = Ae7qqVY(g[811]);
                extraFlag = Ae7qqVY(g[812]);
            }

            if (string.IsNullOrEmpty(dateFormat))
            {
                dateFormat = "yyyy-MM-dd";
            }

            result = await Ae9k1x9g8b["ᴁ Current Table"].AeQ5wwK(path, delimiter, newFile, extraFlag, dateFormat, cts);

            aeTable resultTable = new aeTable(this);
            // The result text is stored as a single-row column named g[939], so later steps can
            // read the save outcome from the current table.
            resultTable.addColumn(new string[] { result }, g[939]);
            Ae9k1x9g8b["ᴁ Current Table"] = resultTable;
            // Example: "!failed" is returned as an error, while any other text such as a written
            // path becomes null, signalling success.
            if (result != null && !result.StartsWith('!'))
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Reads an old and a new column name and passes them with the current table and a date
        /// format to aeCore.Ae7vYG. That call's text is returned, or g[48] when cancellation was
        /// requested during the call.
        /// </summary>
        async System.Threading.Tasks.Task<String> Ae5ggk(String p, CancellationTokenSource cts)
        {
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Ae9k1x9g8b["ᴁ Current Table"];

            var oldName = AeX9wYZ(g[806]);
            var newNameValue = AeX9wYZ(g[807]);


            // Both names are required. When either is missing, the method returns g[808] without
            // calling Ae7vYG.
            if (string.IsNullOrEmpty(oldName) || string.IsNullOrEmpty(newNameValue))
            {
                return (g[808]);
            }

            var dateFormat = AeX9wYZ(g[810]);

            string columnName = null;

            if (string.IsNullOrEmpty(columnName))
            {
                columnName = oldName;
            }

            if (string.IsNullOrEmpty(columnName))
            {
                return (g[940]);
            }

            string newName = null;

            if (string.IsNullOrEmpty(newName))
            {
                newName = newNameValue;
            }

            if (string.IsNullOrEmpty(newName))
            {
                return (g[941] + newNameValue);
            }

            String result = await aeCore.Ae7vYG(this, currentTable, columnName, newName, dateFormat, cts);
            
            // Cancellation is checked after the awaited call, so g[48] replaces whatever Ae7vYG
            // returned once the token source has been cancelled.
            if(cts.IsCancellationRequested)
            {
                result = g[48];
            }

            return result;
        }

        /// <summary>
        /// Writes the current table to a named target at a destination through AeJ4byK.Aeq2b8wV.
        /// The target name is resolved and then cleaned by Ae8qbQy. After a write that does not
        /// report a '!' error, a target name without the ᴁ prefix is passed to Ae1v2qYk.AeJY4zk.
        /// AeJ4byK.Ae2jZjb is awaited in every case before the error text is returned.
        /// </summary>
        async System.Threading.Tasks.Task<string> AeQj9wz(bool withOptions, CancellationTokenSource cts)
        {
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Ae9k1x9g8b["ᴁ Current Table"];


            var targetName = AeX9wYZ(g[636]);
            targetName = await Ae9vY5b(targetName, cts);
            
            // Cleaning runs after resolution, so names produced by Ae9vY5b are also cut to 31
            // characters and stripped of forbidden characters.
            targetName = Ae8qbQy(targetName);

            if (string.IsNullOrEmpty(targetName))
            {
                return g[637];
            }

            bool usedDefault = false;
            string destination = AeX9wYZ(g[345]);
            // An unset destination falls back to g[344], and usedDefault tells Aeq2b8wV that the
            // fallback was used.
            if (string.IsNullOrEmpty(destination))
            {
                usedDefault = true;
                destination = g[344];
            }

            var optionA = Ae7qqVY(g[942]);
            var newFile = Ae7qqVY(g[811]);
            var optionB = Ae7qqVY(g[339]);
            var extraFlag = Ae7qqVY(g[812]);
            var addMeta = Ae7qqVY(g[943]);
            var optionD = Ae7qqVY(g[944]);
            var optionText = AeX9wYZ(g[945]);
            var addHeaders = Ae7qqVY(g[946]);

            // Without options, only metadata, extraFlag, optionD, the option text and headers are
            // forced off. newFile, optionA and optionB are still taken from the variables.
            if (!withOptions)
            {
                addMeta = false;
                extraFlag = false;
                optionD = false;
                optionText = null;
                addHeaders = false;
            }

            string error = await AeJ4byK.Aeq2b8wV(targetName, destination, newFile, optionB, optionA, usedDefault,
                currentTable, addMeta, extraFlag, optionD, optionText, addHeaders, cts);
            // A null, empty or non-'!' result counts as success. ᴁ-prefixed target names are
            // excluded from the AeJY4zk call, which receives g[947] followed by
            // "target!destination".
            if (string.IsNullOrEmpty(error) || !error.StartsWith('!'))
            {
                if (!targetName.StartsWith("ᴁ"))
                {
                    aeCore.Ae1v2qYk.AeJY4zk(g[947] + targetName + "!" + destination);
                }
            }

            // Ae2jZjb runs whether or not the write failed, so it is not skipped on errors.
            await AeJ4byK.Ae2jZjb(cts);
            return error;
        }


        /// <summary>
        /// Drops every variable whose name lacks the ᴁ prefix, so only the ᴁ-prefixed entries carry
        /// over.
        /// </summary>
        void AeqwvZ()
        {
            // keep only the variables whose name starts with ᴁ
            if (Ae4j2gQw != null)
            {
                // Building a new dictionary and swapping it in avoids removing keys from Ae4j2gQw
                // while enumerating it, which Dictionary does not allow.
                Dictionary<string, object> kept = new Dictionary<string, object>();
                foreach (string key in Ae4j2gQw.Keys)
                {
                    if (key != null)
                    {
                        // Ordinal comparison matches the ᴁ character by code unit, unaffected by
                        // the current culture.
                        if (key.StartsWith("ᴁ", StringComparison.Ordinal))
                        {
                            kept.Add(key, Ae4j2gQw[key]);
                        }
                    }
                }
                Ae4j2gQw = kept;
            }
        }

        /// <summary>
        /// Parses one "key=value" assignment into Ae4j2gQw and always returns null. The key is the
        /// text before the first '=', and the value is the rest, so "a=b=c" stores "b=c" under "a".
        /// Text with no '=', or with '=' as its first character, returns null without storing
        /// anything.
        /// </summary>
        String AeVWg5b(String assignment)
        {
            int i = assignment.IndexOf('=');

            if (i < 1)
            {
                return null;
            }

            string key =
                assignment.Substring(0, i);
            string value = assignment[(i + 1)..];

            if (string.IsNullOrWhiteSpace(key))
            {
                return null;
            }

            // These three keys are always overwritten with the raw value: no placeholder expansion
            // and no accumulation.
            if (key == g[735] || key == g[836] || key == g[837])
            {
                Ae4j2gQw.Remove(key);
                Ae4j2gQw.Add(key, value);
            }
            else
            {
                // A value wrapped in braces is checked as a placeholder. With ᴁitems holding "x",
                // the assignment "k={items}" stores the list ["x"] under k. A stored list is put
                // in under the new key as the same list object, not a copy.
                if (value.StartsWith('{') && value.EndsWith('}'))
                {
                    bool added = false;
                    // Each match removes and adds an entry of Ae4j2gQw while its Keys are being
                    // enumerated, so the break right after every change is required: continuing
                    // the loop would throw InvalidOperationException.
                    foreach (string name in Ae4j2gQw.Keys)
                    {
                        if (!string.IsNullOrEmpty(name) && name.StartsWith("ᴁ", StringComparison.Ordinal))
                        {
                            string placeholder = '{' + name.Substring(1) + '}';
                            if (value.Contains(placeholder))
                            {
                                added = true;
                                object stored = Ae4j2gQw[name];
                                if (stored.GetType() == typeof(List<string>))
                                {
                                    Ae4j2gQw.Remove(key);
                                    Ae4j2gQw.Add(key, stored);
                                    break;
                                }
                                else if (stored.GetType() == typeof(string))
                                {
                                    Ae4j2gQw.Remove(key);
                                    Ae4j2gQw.Add(key, new List<string> { (string)stored });
                                    break;
                                }
                            }
                        }
                    }

                    // When no variable matches, the braces are checked against the current table's
                    // columns. This step reads "ᴁ Current Table" with the indexer, so that entry
                    // must already exist.
                    if (!added)
                    {
                        // look for a matching column of the current table
                        aeTable currentTable = Ae9k1x9g8b["ᴁ Current Table"];
                        int lenCol = currentTable.AeJ1bY3z.Count;

                        for (int i2 = 0; i2 < lenCol; i2++)
                        {
                            string columnPlaceholder = '{' + currentTable.Ae8kjJ5z(i2) + '}';
                            if (value.Contains(columnPlaceholder))
                            {
                                added = true;
                                // The whole column is copied into a new list, so later changes to
                                // the table do not reach the variable.
                                List<string> values = currentTable.Aejywx(i2).ToList();
                                Ae4j2gQw.Remove(key);
                                Ae4j2gQw.Add(key, values);
                                break;
                            }
                        }
                    }

                    // A brace value that matches neither a variable nor a column is stored as
                    // plain text, braces included.
                    if (!added)
                    {
                        Ae4j2gQw.Remove(key);
                        Ae4j2gQw.Add(key, value);
                    }
                }
                else
                {
                    // Ordinary values have [name] placeholders expanded before they are stored.
                    value = AeqB5bx(value);


                    // Repeated assignments accumulate. "x=1" followed by "x=2" leaves ["1","2"]
                    // under x.
                    if (Ae4j2gQw.TryGetValue(key, out object existing))
                    {
                        if (existing.GetType() == typeof(string))
                        {
                            List<string> l = new List<string>();
                            l.Add((string)existing);
                            l.Add(value);
                            Ae4j2gQw.Remove(key);
                            Ae4j2gQw.Add(key, l);
                        }
                        else if (existing.GetType() == typeof(List<string>))
                        {
                            // The existing list is copied before the append, so a list shared with
                            // another variable by the brace branch is not changed.
                            List<string> l = new List<string>((List<string>)existing);
                            l.Add(value);
                            Ae4j2gQw.Remove(key);
                            Ae4j2gQw.Add(key, l);
                        }
                    }
                    else
                    {
                        Ae4j2gQw.Add(key, value);
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Expands [name] placeholders in a value. Every occurrence of a ᴁ-prefixed variable's name
        /// is replaced by its first value, or by an empty string when it has none. Placeholders
        /// still left are then matched against current-table column names and replaced by the first
        /// cell of that column. With ᴁday holding ["Mon","Tue"], "file_[day].csv" becomes
        /// "file_Mon.csv".
        /// </summary>
        internal String AeqB5bx(String value)
        {
            // replaces [name] with the first value of the variable or of the current table column
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            string result = value;
            // Expansion is attempted only when some '[' comes before the first ']'. Text like
            // "a]b[c" is returned unchanged.
            if (result.Contains('[')
                   && result.Contains(']')
                   && result.IndexOf('[') < result.IndexOf(']'))
            {
                foreach (string key in Ae4j2gQw.Keys)
                {
                    if (key.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        string newVar = '[' + key.Substring(1) + ']';
                        if (result.Contains(newVar))
                        {
                            object stored = Ae4j2gQw[key];
                            if (stored.GetType() == typeof(List<string>))
                            {
                                List<string> l = (List<string>)stored;
                                string replacement = string.Empty;
                                if (l.Count > 0)
                                {
                                    replacement = l[0];
                                }
                                result = result.Replace(newVar, replacement);
                                // The loop stops early once no '[' or no ']' is left, because no
                                // further placeholder can match then.
                                if (!result.Contains('['))
                                {
                                    break;
                                }
                                else if (result.Contains(']'))
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (stored.GetType() == typeof(string))
                            {
                                string s2 = (string)stored;
                                if (string.IsNullOrEmpty(s2))
                                {
                                    s2 = string.Empty;
                                }
                                result = result.Replace(newVar, s2);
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
                // Column lookup needs the "ᴁ Current Table" entry to exist, and it runs only if a
                // bracket pair is still present after variable expansion.
                if (result.Contains('[')
               && result.Contains(']')
               && result.IndexOf('[') < result.IndexOf(']'))
                {
                    aeTable currentTable = Ae9k1x9g8b["ᴁ Current Table"];
                    int lenCol = currentTable.AeJ1bY3z.Count;

                    for (int i2 = 0; i2 < lenCol; i2++)
                    {
                        string columnPlaceholder = '[' + currentTable.Ae8kjJ5z(i2) + ']';
                        if (result.Contains(columnPlaceholder))
                        {
                            List<string> values = currentTable.Aejywx(i2).ToList();
                            string replacement = string.Empty;

                            if (values.Count > 0)
                            {
                                replacement = values[0];
                            }

                            result = result.Replace(columnPlaceholder, replacement);
                            // Each column match replaces all occurrences of that placeholder. The
                            // loop stops as soon as the text no longer holds both bracket
                            // characters.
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
        /// Resolves a setting value for use as a name. It returns null once cancellation is
        /// requested. Values that Ae1j8z4qB accepts are first resolved through AeJ4byK.Ae6wWw.
        /// Bracket expansion runs last, so placeholders inside the resolved text are expanded too.
        /// </summary>
        internal async System.Threading.Tasks.Task<String> Ae9vY5b(String value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            if (aeCore.Ae1j8z4qB(value))
            {
                value = await AeJ4byK.Ae6wWw(value, cts);
            }
            value = AeqB5bx(value);
            return value;
        }

        /// <summary>
        /// Fits a name to Excel's worksheet-name rules. It keeps at most the first 31 characters
        /// and replaces each of : \ / ? * [ ] with '_'. Example: "Q1/Q2: sales" becomes "Q1_Q2_
        /// sales".
        /// </summary>
        private string Ae8qbQy(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            StringBuilder namesb;
            if (name.Length <= 31)
            {
                namesb = new StringBuilder(name);
            }
            else
            {
                // This constructor copies characters 0 to 30, so longer names are cut to exactly
                // 31.
                namesb = new StringBuilder(name, 0, 31, 31);
            }
            for (int i = 0; i < namesb.Length; i++)
            {
                if (namesb[i] == ':' || namesb[i] == '\\' || namesb[i] == '/' || namesb[i] == '?' || namesb[i] == '*' || namesb[i] == '[' || namesb[i] == ']')
                {
                    namesb[i] = '_';
                }
            }
            return namesb.ToString();
        }

        /// <summary>
        /// Reads a variable as one string. Missing names and null values give "", strings are
        /// returned as they are, lists give their first element or "", and other types go through
        /// ToString.
        /// </summary>
        internal string AeX9wYZ(string name)
        {
            if (Ae4j2gQw.TryGetValue(name, out object v))
            {
                if (v == null)
                {
                    return string.Empty;
                }
                if (v.GetType() == typeof(string))
                {
                    return (string)v;
                }
                else if (v.GetType() == typeof(List<string>))
                {
                    return (((List<string>)v).Count > 0) ? ((List<string>)v)[0] : string.Empty;
                }
                return v.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same as the single-argument form, except that a stored DateTime is formatted with
        /// dateFormat instead of ToString's culture default.
        /// </summary>
        internal string AeX9wYZ(string name, string dateFormat)
        {
            if (Ae4j2gQw.TryGetValue(name, out object v))
            {
                if (v == null)
                {
                    return string.Empty;
                }
                if (v.GetType() == typeof(string))
                {
                    return (string)v;
                }
                else if (v.GetType() == typeof(List<string>))
                {
                    return (((List<string>)v).Count > 0) ? ((List<string>)v)[0] : string.Empty;
                }
                else if (v.GetType() == typeof(DateTime))
                {
                    return ((DateTime)v).ToString(dateFormat);
                }
                return v.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// True only when the variable is a plain string equal to g[175], ignoring case. Missing
        /// variables, lists and other types all read as false.
        /// </summary>
        internal bool Ae7qqVY(string name)
        {
            if (Ae4j2gQw.TryGetValue(name, out object v) && v is string s && s.Equals(g[175], StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Tests presence only: a key holding null or an empty string still counts.
        /// </summary>
        internal bool Ae6jXYz(string name)
        {
            if (Ae4j2gQw.ContainsKey(name))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a variable as an int, returning 0 when it is missing, unparsable or of another
        /// type. A list gives its first parsable entry, so ["x","7","9"] gives 7. A returned 0
        /// cannot be told apart from a failed read.
        /// </summary>
        internal int AeXzQ4q(string name)
        {
            if (Ae4j2gQw.TryGetValue(name, out object v))
            {
                if (v.GetType() == typeof(string))
                {
                    if (Int32.TryParse((string)v, out int number))
                    {
                        return number;
                    }
                    return 0;
                }
                else if (v.GetType() == typeof(List<string>))
                {
                    foreach (string s in (List<string>)v)
                    {
                        if (Int32.TryParse(s, out int o))
                        {
                            return o;
                        }
                    }
                    return 0;
                }
                else if (v.GetType() == typeof(int))
                {
                    return (int)v;
                }

            }
            return 0;
        }

        /// <summary>
        /// Collects every parsable int. A string gives zero or one item, and ["1","a","3"] gives
        /// [1,3]. A stored List&lt;int&gt; is returned as the same instance, so changing the result
        /// changes the variable.
        /// </summary>
        internal List<int> Ae3jqwQ(string name)
        {
            if (Ae4j2gQw.TryGetValue(name, out object v))
            {
                if (v.GetType() == typeof(string))
                {
                    var o = new List<int>();
                    if (Int32.TryParse((string)v, out int import))
                    {
                        o.Add(import);
                    }
                    return o;
                }
                else if (v.GetType() == typeof(List<string>))
                {
                    var o = new List<int>();
                    foreach (string s in (List<string>)v)
                    {
                        if (Int32.TryParse(s, out int import))
                        {
                            o.Add(import);
                        }
                    }
                    return o;
                }
                else if (v.GetType() == typeof(int))
                {
                    return new List<int>() { (int)v };
                }
                else if (v.GetType() == typeof(List<int>))
                {
                    return (List<int>)v;
                }

            }
            return new List<int>();
        }

        /// <summary>
        /// A string is wrapped in a new one-item list, but a stored List&lt;string&gt; is returned
        /// itself, so callers must not modify it unless they mean to change the variable. Any other
        /// type or a missing name gives a new empty list.
        /// </summary>
        internal List<string> AeQ2bQW(string name)
        {
            if (Ae4j2gQw.TryGetValue(name, out object v))
            {
                if (v.GetType() == typeof(string))
                {
                    return new List<string>() { (string)v };
                }
                else if (v.GetType() == typeof(List<string>))
                {
                    return (List<string>)v;
                }
            }
            return new List<string>();
        }

        /// <summary>
        /// Returns a string variable unchanged, or joins a list into one comma-separated line, each
        /// item quoted by Aeb7xkB. A comma is added only after non-empty output, so ["","a"] gives
        /// "a" while ["a",""] gives "a,".
        /// </summary>
        internal string AeQwjj(string name)
        {
            if (Ae4j2gQw.TryGetValue(name, out object v))
            {
                if (v.GetType() == typeof(string))
                {
                    return (string)v;
                }
                else if (v.GetType() == typeof(List<string>))
                {
                    List<string> l = (List<string>)v;
                    string s = string.Empty;
                    foreach (string x in l)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            s += ",";
                        }
                        s += Aeb7xkB(x);
                    }
                    return s;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Applies CSV quoting. A value containing a quote or a comma is wrapped in quotes with
        /// inner quotes doubled, so a"b becomes "a""b", and other values pass through unchanged.
        /// </summary>
        internal string Aeb7xkB(string v)
        {
            if (v.Contains("\"") || v.Contains(","))
            {
                return '"' + v.Replace("\"", "\"\"") + '"';
            }
            return v;
        }

        /// <summary>
        /// Chooses a date string by priority. An explicit value (g[948]) wins, then a relative
        /// keyword (g[949]), then a stored date (g[950], or g[951] when that is empty), and g[324]
        /// is the final default. Cancellation returns null before anything is read.
        /// </summary>
        internal async System.Threading.Tasks.Task<String> AeJ4xB2y(string dateFormat, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            var explicitValue = AeX9wYZ(g[948]);
            var relativeDate = AeX9wYZ(g[949]);
            // Reading with dateFormat means a stored DateTime is already formatted when it comes
            // back.
            var dateValue = AeX9wYZ(g[950], dateFormat);
            if (string.IsNullOrEmpty(dateValue))
            {
                dateValue = AeX9wYZ(g[951], dateFormat);
            }

            if (!string.IsNullOrEmpty(explicitValue))
            {
                return (explicitValue);
            }
            else if (!string.IsNullOrEmpty(relativeDate))
            {
                DateTime today = DateTime.Today;
                if (relativeDate.Equals(g[423], StringComparison.Ordinal))
                {
                    return (today.ToString(dateFormat));
                }
                else if (relativeDate.Equals(g[424], StringComparison.Ordinal))
                {
                    return (today.AddDays(-1).ToString(dateFormat));
                }
                else if (relativeDate.Equals(g[425], StringComparison.Ordinal))
                {
                    // DayOfWeek counts Sunday as 0, so this steps back to the latest Sunday and
                    // returns today itself when today is Sunday.
                    int diff = 0 - (int)today.DayOfWeek;
                    return (today.AddDays(diff).ToString(dateFormat));
                }
                else if (relativeDate.Equals(g[426], StringComparison.Ordinal))
                {
                    // Steps back to the latest Monday. On Wednesday (3) diff is -2. On Sunday diff
                    // is 1, which is moved to -6 so the date never lies in the future.
                    int diff = 1 - (int)today.DayOfWeek;
                    if (diff > 0)
                    {
                        diff -= 7;
                    }
                    return (today.AddDays(diff).ToString(dateFormat));
                }
                else if (relativeDate.StartsWith(g[427], StringComparison.Ordinal))
                {
                    int diff = 1 - today.Day;
                    return (today.AddDays(diff).ToString(dateFormat));
                }
                else if (relativeDate.StartsWith(g[428], StringComparison.Ordinal))
                {
                    // First day of the current quarter: months 1–3 map to January 1, 4–6 to April
                    // 1, 7–9 to July 1 and 10–12 to October 1.
                    int m = today.Month;
                    if (m < 4)
                    {
                        return (new DateTime(today.Year, 1, 1).ToString(dateFormat));
                    }
                    else if (m < 7)
                    {
                        return (new DateTime(today.Year, 4, 1).ToString(dateFormat));
                    }
                    else if (m < 10)
                    {
                        return (new DateTime(today.Year, 7, 1).ToString(dateFormat));
                    }
                    else
                    {
                        return (new DateTime(today.Year, 10, 1).ToString(dateFormat));
                    }
                }
                else if (relativeDate.StartsWith(g[429], StringComparison.Ordinal))
                {
                    return (new DateTime(today.Year, 1, 1).ToString(dateFormat));
                }
                else if (relativeDate.Equals(g[430], StringComparison.Ordinal))
                {
                    // Same Sunday as the earlier Sunday branch, one week earlier.
                    int diff = 0 - (int)today.DayOfWeek;
                    return (today.AddDays(diff - 7).ToString(dateFormat));
                }
                else if (relativeDate.Equals(g[431], StringComparison.Ordinal))
                {
                    // Same Monday as the earlier Monday branch, one week earlier. On Sunday this
                    // gives -13 days.
                    int diff = 1 - (int)today.DayOfWeek;
                    if (diff > 0)
                    {
                        diff -= 7;
                    }
                    return (today.AddDays(diff - 7).ToString(dateFormat));
                }
                else if (relativeDate.Equals(g[432], StringComparison.Ordinal))
                {
                    // Goes to the first of this month, then back one month. AddMonths carries
                    // across years, so mid-January gives December 1 of the previous year.
                    int diff = 1 - today.Day;
                    return (today.AddDays(diff).AddMonths(-1).ToString(dateFormat));
                }
                else if (relativeDate.StartsWith(g[433], StringComparison.Ordinal))
                {
                    // First day of the previous quarter. January to March roll back to October 1
                    // of the previous year.
                    int m = today.Month;
                    if (m < 4)
                    {
                        return (new DateTime(today.Year - 1, 10, 1).ToString(dateFormat));

                    }
                    else if (m < 7)
                    {
                        return (new DateTime(today.Year, 1, 1).ToString(dateFormat));
                    }
                    else if (m < 10)
                    {
                        return (new DateTime(today.Year, 4, 1).ToString(dateFormat));
                    }
                    else
                    {
                        return (new DateTime(today.Year, 7, 1).ToString(dateFormat));
                    }
                }
                else if (relativeDate.StartsWith(g[434], StringComparison.Ordinal))
                {
                    return (new DateTime(today.Year - 1, 1, 1).ToString(dateFormat));
                }
            }
            else if (!string.IsNullOrEmpty(dateValue))
            {
                // A stored date containing '!' is resolved through Ae5qKq4z with g[952] instead of
                // being returned as text.
                if (dateValue.Contains('!'))
                {
                    return await Ae5qKq4z(dateValue, g[952], cts);
                }
                else
                {
                    return dateValue;
                }
            }

            return (g[324]);
        }
    }
}
#endregion
