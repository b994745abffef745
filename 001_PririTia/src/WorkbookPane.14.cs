/*
 * Builds a prompt from workbook settings and the table stored under "ᴁ Current Table", posts it to
 * one of four web APIs chosen by the prefix of the key setting, and turns the reply into named
 * tables. Ae1vWtw first renders the selected columns of the current table as CSV lines, then puts
 * a fresh empty table under "ᴁ Current Table" before any request is sent. Each provider branch
 * builds its own JSON payload, or sends a user-supplied body instead. It posts that payload
 * through raldaDex.SendRequestAsync and flattens the reply into (tag, number, text) triples. A
 * final pass scans those triples for a block between marker lines, which becomes a result table
 * stored under the configured table name; the other lines, plus the elapsed time, form a
 * three-column log written back to "ᴁ Current Table".
 */
using ExcelDna.Integration;

using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Diagram;
using Syncfusion.Blazor.Grids;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

using MimeKit;


// raldaDex
namespace PririTia {
    public partial class WorkbookPane : INotifyPropertyChanged {
        /// <summary>
        /// Returns a string that starts with '!' when a request fails; otherwise returns null, and
        /// the results are left in NamedTables. The cancellation source goes to every await (AevWk
        /// and the HTTP calls), so cancelling it stops both settings resolution and the network
        /// traffic.
        /// </summary>
        private async Task<string> Ae1vWtw(System.Threading.CancellationTokenSource cts) {
            // The entry is created when missing, so the lookup on the next line cannot throw; a
            // first run with no entry therefore sends an empty CSV.
            if (!NamedTables.ContainsKey("ᴁ Current Table")) NamedTables.Add("ᴁ Current Table", new aeTable());
            // The stopwatch starts before any setting is resolved, so the elapsed time logged at
            // the end also covers the AevWk calls and every HTTP round trip.
            var table = NamedTables["ᴁ Current Table"]; var sw = System.Diagnostics.Stopwatch.StartNew(); string? error = null;
            string? key = GetSetting(raldaDex.g[580]);
            // The key is passed through AevWk only when the setting named by g[581] is present;
            // otherwise the stored text is used as is.
            if (!string.IsNullOrEmpty(key) && HasSetting(raldaDex.g[581])) key = await AevWk(key, cts);
            // Only the text before the first space is kept, so a value such as "abc def" becomes
            // "abc"; a value without a space is unchanged.
            var model = GetSetting(raldaDex.g[582]); if (model != null && model.Contains(' ')) model = model.Substring(0, model.IndexOf(' '));
            model = await AevWk(model, cts);
            var system = GetSetting(raldaDex.g[583]);
            system = await AevWk(system, cts);
            // A single entry is passed through AevWk and then split into lines, so one resolved
            // value can supply a multi-line prompt; a null result gives an empty list. Lists with
            // zero or several entries are used as they are.
            var prompt = GetSettingList(raldaDex.g[584]); if (prompt.Count == 1) prompt = (await AevWk(prompt[0], cts))?.Split("\n").ToList() ?? new List<string>();
            // The custom body follows the same single-entry rule; a non-empty body later replaces
            // the generated JSON payload in every branch.
            var body = GetSettingList(raldaDex.g[585]); if (body.Count == 1) body = (await AevWk(body[0], cts))?.Split("\n").ToList() ?? new List<string>();
            // The context setting becomes the last prompt line, so in the generated payloads it is
            // placed just before the CSV block.
            var context = GetSetting(raldaDex.g[586]); if (!string.IsNullOrEmpty(context)) prompt.Add(context);
            // An empty or missing name falls back to the g[588] entry, so later lookups into
            // NamedTables always get a name.
            var tableName = GetSetting(raldaDex.g[587]); if (string.IsNullOrEmpty(tableName)) tableName = raldaDex.g[588];
            // The value is kept as text and copied straight into the JSON as a number, so it must
            // already be a valid numeric literal.
            var maxTokens = GetSetting(raldaDex.g[589]);
            // Holds the CSV text for the model, one line per entry: the header first, then the
            // data rows, joined with newlines when inserted into a prompt.
            var ch = new List<string>();
            // Columns chosen by name take precedence; the letter list is read only when this list
            // is empty.
            var cols = GetSettingList(raldaDex.g[590]);
            if (cols.Count > 0) {
                StringBuilder header = new StringBuilder();
                // Columns follow table order, not the order of the setting, so names [B, A] still
                // produce the header "A,B".
                for (int k = 0; k < table.ColumnNames.Count; k++) {
                    if (cols.Contains(table.ColumnNames[k])) {
                        if (header.Length > 0) header.Append(',');
                        var title = table.ColumnNames[k];
                        // The sum of the two IndexOf results is -2 only when both characters are
                        // absent. For "a,b" it is -1 + 1 = 0, so that title is quoted, and any
                        // inner quotes are doubled as CSV requires.
                        if ((title.IndexOf('"') + title.IndexOf(',')) > -2) header.Append("\"" + title.Replace("\"", "\"\"") + "\"");
                        else header.Append(title);
                    }
                }
                // The header line is added even when no column name matched, in which case it is
                // an empty line.
                ch.Add(header.ToString());
                for (int i = 0; i < table.RowCount; i++) {
                    StringBuilder row = new StringBuilder();
                    for (int j = 0; j < table.ColumnNames.Count; j++) {
                        if (cols.Contains(table.ColumnNames[j])) {
                            if (row.Length > 0) row.Append(',');
                            // The type code selects the store the cell is read from: 1 reads
                            // TextData, 2 reads NumberData, and 3 reads DateData. Any other code
                            // leaves the field empty but still adds its comma.
                            var type2 = table.ColumnTypeCodes[j];
                            if (type2 == 1) {
                                var field = table.TextData[j][i];
                                if (!string.IsNullOrEmpty(field)) {
                                    // Text cells use the same quote-and-double rule as the titles.
                                    // An empty or null cell writes nothing, so the row keeps its
                                    // position through the separating comma alone.
                                    if ((field.IndexOf('"') + field.IndexOf(',')) > -2) row.Append("\"" + field.Replace("\"", "\"\"") + "\"");
                                    else row.Append(field);
                                }
                            } else if (type2 == 2) {
                                var field = table.NumberData[j][i];
                                // Invariant culture keeps a dot decimal separator, so 1234.5 is
                                // written as "1234.5" whatever the system locale; without it a
                                // comma separator would split the CSV field.
                                if (field != null) row.Append(((double)field).ToString(CultureInfo.InvariantCulture));
                            } else if (type2 == 3) {
                                var field = table.DateData[j][i];
                                // Dates are written as year-month-day only, so any time-of-day
                                // part of the value is not sent.
                                if (field != null) row.Append(((DateTime)field).ToString("yyyy-MM-dd"));
                            }
                        }
                    }
                    // A row is skipped only when it renders as the empty string, which happens
                    // when just one column is selected and its cell is empty; with two or more
                    // columns, the commas keep the row.
                    if (row.Length > 0) ch.Add(row.ToString());
                }
            } else {
                // Reached only when no column names were given; if this list is empty too, no CSV
                // is built and the prompts are sent without table data.
                var letters = GetSettingList(raldaDex.g[591]);
                if (letters.Count > 0) { // If no column names, select columns by letter
                    StringBuilder header = new StringBuilder();
                    for (int k = 0; k < table.ColumnNames.Count; k++) {
                        // Each column index is converted with raldaDex.IndexToLetters and compared
                        // with the letter list; otherwise the header is built exactly as in the
                        // name-based branch.
                        if (letters.Contains(raldaDex.IndexToLetters(k))) {
                            if (header.Length > 0) header.Append(',');
                            var title = table.ColumnNames[k];
                            if ((title.IndexOf('"') + title.IndexOf(',')) > -2) header.Append("\"" + title.Replace("\"", "\"\"") + "\"");
                            else header.Append(title);
                        }
                    }
                    ch.Add(header.ToString());
                    for (int i = 0; i < table.RowCount; i++) {
                        StringBuilder row = new StringBuilder();
                        for (int j = 0; j < table.ColumnNames.Count; j++) {
                            // Rows are rendered with the same per-type rules as the name-based
                            // branch; only the column test differs.
                            if (letters.Contains(raldaDex.IndexToLetters(j))) {
                                if (row.Length > 0) row.Append(',');
                                var type2 = table.ColumnTypeCodes[j];
                                if (type2 == 1) {
                                    var field = table.TextData[j][i];
                                    if (!string.IsNullOrEmpty(field)) {
                                        if ((field.IndexOf('"') + field.IndexOf(',')) > -2) row.Append("\"" + field.Replace("\"", "\"\"") + "\"");
                                        else row.Append(field);
                                    }
                                } else if (type2 == 2) {
                                    var field = table.NumberData[j][i];
                                    if (field != null) row.Append(((double)field).ToString(CultureInfo.InvariantCulture));
                                } else if (type2 == 3) {
                                    var field = table.DateData[j][i];
                                    if (field != null) row.Append(((DateTime)field).ToString("yyyy-MM-dd"));
                                }
                            }
                        }
                        if (row.Length > 0) ch.Add(row.ToString());
                    }
                }
            }

            // Replacing the current table before the request means that a key check that fails, or
            // a branch that returns early, leaves an empty table under "ᴁ Current Table".
            var cache = new aeTable();
            NamedTables["ᴁ Current Table"] = cache;

            // Collects the parsed result table; it stays without columns until the first block
            // that holds a header and at least one row is found.
            var result = new DataFrame();
            // Each triple is (tag, citation number or null, text). Every provider branch fills
            // this list in reply order, and the final pass reads it in that same order.
            var tags = new List<(string, string, string)>();

            var api = Ae8k1q1z6g.AeQXbZ(key);
            // A request is made only when AeQXbZ yields a non-empty value and the key contains
            // '/'. Otherwise the method returns null with no request and no log.
            if (!string.IsNullOrEmpty(api) && key != null && key.Contains('/')) {
                // The brand is the text before the first '/', so "x/y/z" gives "x"; it selects at
                // most one of the four branches.
                var brand = key.Substring(0, key.IndexOf('/'));

                // OpenAI

                if (brand == raldaDex.g[592]) {
                    var endpoint = raldaDex.g[593];
                    var headers4 = new NameValueCollection();
                    var payload4 = new StringBuilder();
                    if (body.Count > 0) {
                        var custom = string.Join("\n", body);
                        // In a custom body the placeholder g[594] is replaced by the fenced CSV,
                        // and only when there is CSV to insert; a body without the placeholder is
                        // sent unchanged.
                        if (ch.Count > 0 && custom.Contains(raldaDex.g[594])) custom = custom.Replace(raldaDex.g[594], "```csv\n" + string.Join("\n", ch) + "```\n");
                        payload4 = new StringBuilder(custom);
                    } else {
                        var input = string.Join("\n", prompt);
                        // The CSV is appended straight after the last prompt line inside a csv
                        // fence, so the model sees the rows as one labelled block.
                        if (ch.Count > 0) input = input + "```csv\n" + string.Join("\n", ch) + "```\n";
                        payload4.Append(raldaDex.g[218]);
                        payload4.Append("\"model\":\"").Append(model).Append("\",");
                        if (!string.IsNullOrEmpty(maxTokens)) payload4.Append("\"max_output_tokens\":").Append(maxTokens).Append(raldaDex.g[219]);
                        payload4.Append("\"tools\":[{\"type\":\"web_search_preview\"}],");
                        payload4.Append("\"instructions\":\"");
                        // JsonEncodedText.Encode escapes quotes, backslashes and control
                        // characters, so the system text and input can sit inside the hand-built
                        // JSON string literals. The model name, by contrast, is inserted without
                        // encoding.
                        payload4.Append(JsonEncodedText.Encode(system)).Append("\",");
                        payload4.Append("\"input\":\"");
                        payload4.Append(JsonEncodedText.Encode(input)).Append("\"");
                        payload4.Append(raldaDex.g[220]);
                    }

                    // This branch passes the api value as a call argument and adds no headers; the
                    // Claude and Google branches instead pass null and send a transformed value in
                    // a header.
                    var resp4 = await raldaDex.SendRequestAsync("POST", endpoint, api, headers4, "application/json", payload4.ToString(), false, 300, raldaDex.g[595], cts);
                    // A leading '!' marks a failed request; returning it here skips parsing and
                    // leaves "ᴁ Current Table" as the empty table.
                    if (resp4.StartsWith('!')) return resp4;
                    var stream4 = JsonSerializer.Deserialize<Ae6k2wbk.Response>(resp4);
                    // Output items with a search action are logged as queries. Items with content
                    // add one tag per text line, and the sources attached to each content item are
                    // numbered from 1 again.
                    foreach (var line in stream4.Ae4v3y5y2k)
                        if (line.Action != null && line.Action.Query != null) tags.Add((raldaDex.g[596], null, line.Action.Query));
                        else if (line.Content != null)
                            foreach (var item in line.Content) {
                                if (!string.IsNullOrEmpty(item.Text)) foreach (var text in item.Text.Split("\n")) tags.Add((raldaDex.g[597], null, text));
                                if (item.AexwZ0y != null) {
                                    var count = 1;
                                    foreach (var source in item.AexwZ0y) {
                                        tags.Add((raldaDex.g[598], count.ToString(), source.Title));
                                        tags.Add((raldaDex.g[599], count.ToString(), source.Url));
                                        count++;
                                    }
                                }
                            }
                    // The token count from the usage part of the reply is logged as a single tag.
                    tags.Add((raldaDex.g[600], null, stream4.AeBqJ7z.Ae2k1z6yy.ToString()));
                }

                // Claude

                else if (brand == raldaDex.g[601]) {
                    var endpoint = raldaDex.g[602];

                    var headers5 = new NameValueCollection();
                    // The api value is transformed by AeX7v1b1b and URL-escaped before it goes
                    // into a header; the api argument of the send call is then null.
                    headers5.Add(raldaDex.g[603], Uri.EscapeDataString(raldaDex.AeX7v1b1b(api)));
                    headers5.Add(raldaDex.g[604], raldaDex.g[605]);
                    var payload5 = new StringBuilder();
                    if (body.Count > 0) {
                        var custom = string.Join("\n", body);
                        if (ch.Count > 0 && custom.Contains(raldaDex.g[594])) custom = custom.Replace(raldaDex.g[594], "```csv\n" + string.Join("\n", ch) + "```\n");
                        payload5 = new StringBuilder(custom);
                    } else {
                        // This payload has no separate system field, so the system text is placed
                        // in front of the prompt within the single user message.
                        var input = system + "\n" + string.Join("\n", prompt);
                        if (ch.Count > 0) input = input + "```csv\n" + string.Join("\n", ch) + "```\n";
                        payload5.Append(raldaDex.g[218]);
                        payload5.Append("\"model\":\"").Append(model).Append("\",");
                        if (!string.IsNullOrEmpty(maxTokens)) payload5.Append("\"max_tokens\":").Append(maxTokens).Append(raldaDex.g[219]);
                        // The web search tool is capped at five uses per request by the max_uses
                        // field.
                        payload5.Append("\"tools\":[{\"type\":\"web_search_20250305\",\"name\":\"web_search\",\"max_uses\":5}],");
                        payload5.Append("\"messages\":[{");
                        payload5.Append("\"role\":\"user\",");
                        payload5.Append("\"content\":\"");
                        payload5.Append(JsonEncodedText.Encode(input));
                        payload5.Append("\"");
                        payload5.Append(raldaDex.g[221]);
                        payload5.Append(raldaDex.g[220]);
                    }

                    var resp5 = await raldaDex.SendRequestAsync("POST", endpoint, null, headers5, "application/json", payload5.ToString(), false, 300, raldaDex.g[606], cts);
                    if (resp5.StartsWith('!')) return resp5;
                    var stream5 = JsonSerializer.Deserialize<Ae2xw1zV.Response>(resp5);
                    // Each content block can add text lines, a search query, numbered result items
                    // and numbered citations. The two numbered lists restart at 1 in every block.
                    foreach (var line in stream5.Content) {
                        if (line.Text != null) foreach (var text in line.Text.Split("\n")) tags.Add((raldaDex.g[597], null, text));
                        if (line.Input != null) tags.Add((raldaDex.g[596], null, line.Input.Query));
                        if (line.Content != null) {
                            var count = 1;
                            foreach (var item in line.Content) {
                                if (!string.IsNullOrEmpty(item.Title)) tags.Add((raldaDex.g[607], count.ToString(), item.Title));
                                if (!string.IsNullOrEmpty(item.Url)) tags.Add((raldaDex.g[608], count.ToString(), item.Url));
                                if (!string.IsNullOrEmpty(item.Ae5vkVV)) tags.Add((raldaDex.g[609], count.ToString(), item.Ae5vkVV));
                                count++;
                            }
                        }
                        if (line.AeKvZq != null) {
                            var count = 1;
                            foreach (var item in line.AeKvZq) {
                                if (!string.IsNullOrEmpty(item.Title)) tags.Add((raldaDex.g[598], count.ToString(), item.Title));
                                if (!string.IsNullOrEmpty(item.Url)) tags.Add((raldaDex.g[599], count.ToString(), item.Url));
                                if (!string.IsNullOrEmpty(item.Ae9k2vzJ)) tags.Add((raldaDex.g[610], count.ToString(), item.Ae9k2vzJ));
                                count++;
                            }
                        }

                    }
                    // Two usage figures are logged as separate tags, one from each of the two
                    // usage fields.
                    tags.Add((raldaDex.g[611], null, stream5.AeBqJ7z.AexGQj.ToString()));
                    tags.Add((raldaDex.g[612], null, stream5.AeBqJ7z.Ae1xbB9x.ToString()));
                }

                else if (brand == raldaDex.g[613]) {
                    var endpoint = raldaDex.g[614];
                    var headers6 = new NameValueCollection();
                    var payload6 = new StringBuilder();
                    if (body.Count > 0) {
                        var custom = string.Join("\n", body);
                        if (ch.Count > 0 && custom.Contains(raldaDex.g[594])) custom = custom.Replace(raldaDex.g[594], "```csv\n" + string.Join("\n", ch) + "```\n");
                        payload6 = new StringBuilder(custom);
                    } else {
                        // The system text goes both into its own system message and at the start
                        // of the user input, so it reaches the model twice.
                        var input = system + "\n" + string.Join("\n", prompt);
                        if (ch.Count > 0) input = input + "```csv\n" + string.Join("\n", ch) + "```\n";
                        payload6.Append(raldaDex.g[218]);
                        payload6.Append("\"model\":\"").Append(model).Append("\",");
                        if (!string.IsNullOrEmpty(maxTokens)) payload6.Append("\"max_tokens\":").Append(maxTokens).Append(raldaDex.g[219]);
                        payload6.Append("\"messages\":[{");
                        payload6.Append("\"role\":\"system\",");
                        payload6.Append("\"content\":\"");
                        payload6.Append(JsonEncodedText.Encode(system));
                        payload6.Append("\"");
                        payload6.Append(raldaDex.g[615]);
                        payload6.Append("\"role\":\"user\",");
                        payload6.Append("\"content\":\"");
                        payload6.Append(JsonEncodedText.Encode(input));
                        payload6.Append("\"");
                        payload6.Append(raldaDex.g[221]);
                        payload6.Append(raldaDex.g[220]);
                    }

                    var resp6 = await raldaDex.SendRequestAsync("POST", endpoint, api, headers6, "application/json", payload6.ToString(), false, 300, raldaDex.g[616], cts);
                    if (resp6.StartsWith('!')) return resp6;
                    var stream6 = JsonSerializer.Deserialize<Ae9xkw9k.Response>(resp6);
                    // Every choice that has a message adds its content, split into lines; choices
                    // without a message are skipped.
                    foreach (var choice in stream6.AeVJ4w7k)
                        if (choice.Message != null) foreach (var text in choice.Message.Content.ToString().Split("\n")) tags.Add((raldaDex.g[597], null, text));
                    // Search results are numbered from 1 across the whole list. Each field that is
                    // present adds its own tag with the same number, so date, title, snippet and
                    // URL can be grouped by number.
                    var number = 1;
                    foreach (var item in stream6.Ae5xxWZ) {
                        if (item.Date != null) tags.Add((raldaDex.g[617], number.ToString(), item.Date));
                        if (item.Title != null) tags.Add((raldaDex.g[598], number.ToString(), item.Title));
                        if (item.AeV7v4qy != null) tags.Add((raldaDex.g[610], number.ToString(), item.AeV7v4qy));
                        if (item.Url != null) tags.Add((raldaDex.g[599], number.ToString(), item.Url));
                        number++;
                    }
                    tags.Add((raldaDex.g[600], null, stream6.AeBqJ7z.Ae2k1z6yy.ToString()));
                }

                // Google

                else if (brand == raldaDex.g[618]) {
                    // The model name is placed inside the endpoint path, between the g[619] and
                    // g[620] parts, instead of being sent only in the body.
                    var endpoint = raldaDex.g[619] + model + raldaDex.g[620];

                    var headers7 = new NameValueCollection();
                    // The key goes into a header, after the AeX7v1b1b transform and URL escaping,
                    // so the send call receives null as its api argument.
                    headers7.Add(raldaDex.g[621], Uri.EscapeDataString(raldaDex.AeX7v1b1b(api)));
                    var payload7 = new StringBuilder();
                    if (body.Count > 0) {
                        var custom = string.Join("\n", body);
                        if (ch.Count > 0 && custom.Contains(raldaDex.g[594])) custom = custom.Replace(raldaDex.g[594], "```csv\n" + string.Join("\n", ch) + "```\n");
                        payload7 = new StringBuilder(custom);
                    } else {
                        var input = string.Join("\n", prompt);
                        if (ch.Count > 0) input = input + "```csv\n" + string.Join("\n", ch) + "```\n";
                        payload7.Append(raldaDex.g[218]);
                        payload7.Append("\"contents\":[");
                        payload7.Append("{\"parts\":[");
                        payload7.Append("{\"text\":\"");
                        payload7.Append(JsonEncodedText.Encode(input));
                        payload7.Append("\"}");
                        payload7.Append(raldaDex.g[225]);
                        payload7.Append(raldaDex.g[622]);
                        payload7.Append("\"model\":\"models/");
                        payload7.Append(model);
                        payload7.Append("\",");
                        payload7.Append("\"generationConfig\":{");
                        if (!string.IsNullOrEmpty(maxTokens)) {
                            payload7.Append("\"maxOutputTokens\":").Append(maxTokens);
                            payload7.Append(raldaDex.g[219]);
                        }
                        payload7.Append(raldaDex.g[623]);
                        payload7.Append("\"tools\":[{\"google_search\":{}}],");
                        payload7.Append("\"systemInstruction\":");
                        payload7.Append("{\"parts\":[");
                        payload7.Append("{\"text\":\"");
                        payload7.Append(JsonEncodedText.Encode(system));
                        payload7.Append("\"}");
                        payload7.Append(raldaDex.g[225]);
                        payload7.Append(raldaDex.g[220]);
                    }

                    var resp7 = await raldaDex.SendRequestAsync("POST", endpoint, null, headers7, "application/json", payload7.ToString(), false, 300, raldaDex.g[624], cts);
                    if (resp7.StartsWith('!')) return resp7;
                    var stream7 = JsonSerializer.Deserialize<Aek6wbx.Ae8qjgW>(resp7);
                    // Only the first candidate is read; any later candidates in the reply are
                    // ignored.
                    foreach (var item in stream7.Aek6q7bq[0].Content.AeBZ5vY)
                        if (!string.IsNullOrEmpty(item.Text)) foreach (var text in item.Text.Split("\n")) tags.Add((raldaDex.g[597], null, text));

                    // Grounding metadata is optional, and when it is absent only the text lines
                    // and the token count are logged.
                    var meta = stream7.Aek6q7bq[0].AejX4wb;
                    if (meta != null) {
                        var search = meta.AeJBwz;
                        var chunks = meta.Ae6jwjz;
                        var grounding = meta.Ae1j4xWW;
                        if (search != null) foreach (var item in search) tags.Add((raldaDex.g[596], null, item));
                        if (chunks != null) {
                            // Each supported segment is logged on one line, with its newlines
                            // removed and a marker appended for every chunk that backs it.
                            foreach (var line in grounding) {
                                var final = line.AevVZ9b.Text?.Replace("\n", "");
                                // Chunk indices are zero-based, but the sources below are numbered
                                // from 1. Adding one keeps the two in step, so index 2 refers to
                                // source 3.
                                foreach (var index in line.AeQ6b5xK) final += raldaDex.g[170] + (index + 1).ToString() + raldaDex.g[171];
                                tags.Add((raldaDex.g[625], null, final));
                            }
                            var count = 1;
                            foreach (var item in chunks) {
                                var title = item.Web.Title;
                                var source = item.Web.Uri;
                                // A HEAD request is sent to each source link; its string result,
                                // not the link itself, is logged as the source URL.
                                var location = await raldaDex.Ae1j5z6j4j("HEAD", source, null, null, raldaDex.g[626], null, false, 300, cts);
                                if (location != null && location.StartsWith(raldaDex.g[627])) {
                                    // A result that starts with g[627] causes exactly one more
                                    // attempt after one second; whatever the second attempt
                                    // returns is used.
                                    await Task.Delay(1000); // Retry once after a short delay
                                    location = await raldaDex.Ae1j5z6j4j("HEAD", source, null, null, raldaDex.g[626], null, false, 300, cts);
                                }
                                // On an empty result, or one starting with g[190], the original
                                // link is appended after a space, so the logged value still
                                // contains a usable address.
                                if (string.IsNullOrEmpty(location) || location.StartsWith(raldaDex.g[190]))
                                    location = location + " " + source;
                                tags.Add((raldaDex.g[598], count.ToString(), title));
                                tags.Add((raldaDex.g[599], count.ToString(), location));
                                count++;
                            }
                        }
                    }
                    tags.Add((raldaDex.g[600], null, stream7.AexkJY.AejwG3b.ToString()));
                }

                // Parse the output of the completion call.

                var col1 = new List<string>(); var col2 = new List<string>(); var col3 = new List<string>(); var block = new List<string>();
                // The flag is true while lines between an opening marker (g[629]) and a closing
                // marker (g[628]) are being collected into the block.
                bool read = false;
                foreach (var item in tags) {
                    string tag = item.Item1; string source = item.Item2; string text = item.Item3;
                    if (read) {
                        // A closing line ends the block. Lines collected inside it go only to the
                        // result table, never to the log columns.
                        if (text.StartsWith(raldaDex.g[628])) {
                            read = false;
                            // A block must hold a header and at least one data row, and only the
                            // first such block makes the table. Short rows are padded with null and
                            // extra fields are dropped, so every column has the same length.
                            if (block.Count > 1 && result.ColumnNames.Count == 0) { // Start building results table if more than one row of data is present
                                // The first block line gives the column names, and AeXBbb splits
                                // each line into its fields.
                                var headers = aeTable.AeXBbb(block[0]);
                                foreach (var header in headers) result.addColumn(new List<string>(), header);
                                for (int i = 1; i < block.Count; i++) {
                                    var data = aeTable.AeXBbb(block[i]);
                                    for (int j = 0; j < headers.Count; j++) {
                                        if (data.Count > j) result.AekqZX[j].Add(data[j]);
                                        else result.AekqZX[j].Add(null);
                                    }
                                }
                                // The row count is taken from the first column, which the padding
                                // loop keeps equal in length to all the others.
                                result.RowCount = result.AekqZX[0].Count;
                            }
                            // The block is cleared whether or not it was used, so a later block
                            // starts empty and, once a table exists, is discarded.
                            block.Clear();
                            if (text.Length > 3) {
                                // Text on the closing line after its first three characters is
                                // kept as an ordinary log row when it is not blank.
                                var row = text.Substring(3).Trim();
                                if (!string.IsNullOrEmpty(row)) { col1.Add(tag); col2.Add(source); col3.Add(row); }
                            }
                        } else block.Add(text);
                    } else {
                        // A line containing the opening marker starts collecting. Any text before
                        // the marker is logged as its own row, but only when the line is longer
                        // than six characters and the marker is not at its start.
                        if (text.Contains(raldaDex.g[629])) {
                            if (text.Length > 6) {
                                var row = text.Trim();
                                if (row.IndexOf(raldaDex.g[629]) > 0) {
                                    col1.Add(tag); col2.Add(source);
                                    col3.Add(row.Substring(0, row.IndexOf(raldaDex.g[629])));
                                }
                            }
                            // Collecting starts even when the line before it was not logged. If
                            // the reply ends before a closing line, the partial block is dropped.
                            read = true;
                        } else { col1.Add(tag); col2.Add(source); col3.Add(text); }
                    }
                }

                // The elapsed time in seconds is the last log row before the table name, and it
                // has no citation number.
                col1.Add(raldaDex.g[630]); col2.Add(null); col3.Add((sw.Elapsed.TotalSeconds).ToString());

                var output = new aeTable();
                // A result table is stored under the table name, replacing any table already
                // there, and the log gains a row that names it.
                if (result.ColumnNames.Count > 0) {
                    col1.Add(raldaDex.g[631]); col2.Add(null); col3.Add(tableName);
                    output.LoadFromDataFrame(result);
                    if (NamedTables.ContainsKey(tableName)) NamedTables[tableName] = output; else NamedTables.Add(tableName, output);
                    if (!string.IsNullOrEmpty(tableName)) {
                        cache.addColumn(col1.ToArray(), raldaDex.g[632]);
                        cache.addColumn(col2.ToArray(), raldaDex.g[633]);
                        cache.addColumn(col3.ToArray(), raldaDex.g[634]);
                        NamedTables["ᴁ Current Table"] = cache;
                    }
                } else {
                    // When no block produced a table, an error table replaces any table stored
                    // under that name, so stale results are not kept; the log is still written.
                    var empty = raldaDex.ErrorTable(raldaDex.g[635]);
                    if (NamedTables.ContainsKey(tableName)) NamedTables[tableName] = empty;
                    else NamedTables.Add(tableName, empty);
                    cache.addColumn(col1.ToArray(), raldaDex.g[632]);
                    cache.addColumn(col2.ToArray(), raldaDex.g[633]);
                    cache.addColumn(col3.ToArray(), raldaDex.g[634]);
                    NamedTables["ᴁ Current Table"] = cache;
                }
            }
            // This variable is never assigned, so the method returns null here; a failure string
            // is returned only by the early returns after each request.
            return error;
        }
    }
}
