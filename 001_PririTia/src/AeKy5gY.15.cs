/*
 * Builds a prompt from resolved settings and, optionally, from the current table rendered as CSV,
 * then posts it as JSON to one of four endpoints. The endpoint is chosen by the part of the key
 * before its first slash. AegG0q6 reads the table stored under "ᴁ Current Table" in AeKXw1b and
 * swaps that entry for an empty aeTable before any request is sent. Each branch flattens its reply
 * into (label, index, value) tuples in res. A shared pass then moves the first delimited table in
 * those values into its own aeTable, stored under the output name, and writes the other entries
 * plus the elapsed time as the new current table.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;
using Microsoft.CSharp.RuntimeBinder;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        #region Public functions

        /// <summary>
        /// Runs the whole request. The token is passed to every AeVyV resolve and every HTTP call,
        /// but not to the one-second Task.Delay before a HEAD retry.
        /// </summary>
        public async Task<string> AegG0q6(CancellationToken cts)
        {
            // Creating the entry when it is missing lets the lookup on the next line succeed on a
            // first call.
            if (!AeKXw1b.ContainsKey("ᴁ Current Table")) { AeKXw1b.Add("ᴁ Current Table", new aeTable(this)); }
            aeTable tmp = AeKXw1b["ᴁ Current Table"];
            // Started before any resolving, so the elapsed time reported at the end covers setup,
            // the request and any HEAD checks.
            Stopwatch sw = Stopwatch.StartNew();
            string error = null;
            // The key goes through AeVyV only when it is non-empty and AejxB0b(raldaDex.g[575]) is
            // true; otherwise it is used as read.
            string api_key = AeXW2bZ(raldaDex.g[574]);
            if (!string.IsNullOrEmpty(api_key) && AejxB0b(raldaDex.g[575]))
            {
                api_key = await AeVyV(api_key, cts);
            }
            // Only the text before the first space is kept, so "name extra words" becomes "name";
            // the shortened value is then resolved.
            string model = AeXW2bZ(raldaDex.g[576]);
            if (model != null && model.Contains(' '))
            {
                model = model.Substring(0, model.IndexOf(' '));
            }
            model = await AeVyV(model, cts);
            string instr = AeXW2bZ(raldaDex.g[577]);
            instr = await AeVyV(instr, cts);
            List<string> query = Ae3qBQX(raldaDex.g[578]);
            // A single entry is resolved and then split into one entry per line. Several entries
            // are used as given, and a null resolve leaves query empty.
            if (query.Count == 1)
            {
                query = (await AeVyV(query[0], cts))?.Split("\n").ToList() ?? new List<string>();
            }

            // info follows the same single-entry rule as query. When it ends up non-empty, its
            // joined lines replace the generated JSON body in every branch below.
            List<string> info = Ae3qBQX(raldaDex.g[579]);
            if (info.Count == 1)
            {
                info = (await AeVyV(info[0], cts))?.Split("\n").ToList() ?? new List<string>();
            }
            // A non-empty separator is appended as the last query line, after any lines produced
            // by the resolve.
            string query_separator = AeXW2bZ(raldaDex.g[580]);
            if (!string.IsNullOrEmpty(query_separator))
            {
                query.Add(query_separator);
            }
            // output names the AeKXw1b entry that receives the extracted table; raldaDex.g[582] is
            // used when the setting is null or empty.
            string output = AeXW2bZ(raldaDex.g[581]);
            if (string.IsNullOrEmpty(output))
            {
                output = raldaDex.g[582];
            }
            // Kept as text. Each branch writes it into the body unquoted and only when it is
            // non-empty, so 500 becomes "max_tokens":500.
            string max_tokens = AeXW2bZ(raldaDex.g[583]);
            // mime collects CSV lines: a header line first, then one line per written row. It
            // stays empty when neither column list has entries, and then no table is attached to
            // the prompt.
            List<string> mime = new List<string>();
            // inc selects columns by header text. When it has entries, the column-letter list read
            // from raldaDex.g[585] is not consulted.
            List<string> inc = Ae3qBQX(raldaDex.g[584]);
            if (inc.Count > 0)
            {
                StringBuilder head = new StringBuilder();
                // Columns are walked in table order, so the CSV column order follows the table,
                // not the order of names in inc.
                for (int c = 0; c < tmp.Ae3j9bbx.Count; c += 1)
                {
                    if (!inc.Contains(tmp.Ae3j9bbx[c])) { continue; }
                    if (head.Length > 0) { head.Append(','); }
                    string str = tmp.Ae3j9bbx[c];
                    // Both IndexOf calls return -1 only when neither character occurs, giving -2.
                    // Any quote or comma raises the sum, so "a,b" (-1 + 1 = 0) is wrapped in
                    // quotes with inner quotes doubled, while "ab" is written bare.
                    if (str.IndexOf('"') + str.IndexOf(',') > -2) { head.Append("\"" + str.Replace("\"", "\"\"") + "\""); }
                    else { head.Append(str); }
                }
                mime.Add(head.ToString());
                // tmp.AekXg1x bounds the row loop; every per-column array is indexed by the same
                // row number r.
                for (int r = 0; r < tmp.AekXg1x; r += 1)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int c = 0; c < tmp.Ae3j9bbx.Count; c += 1)
                    {
                        if (!inc.Contains(tmp.Ae3j9bbx[c])) { continue; }
                        if (sb.Length > 0) { sb.Append(','); }
                        // AexK6zk[c] picks which array holds the cell: 1 reads text from AeXyKz, 2
                        // a nullable number from Ae6jwW4v, and 3 a nullable date from Ae6xYjq. Any
                        // other code writes nothing for that cell.
                        switch (tmp.AexK6zk[c])
                        {
                            case 1:
                                {
                                    var str = tmp.AeXyKz[c][r];
                                    if (!string.IsNullOrEmpty(str)) { if (str.IndexOf('"') + str.IndexOf(',') > -2) { sb.Append("\"" + str.Replace("\"", "\"\"") + "\""); } else { sb.Append(str); } }
                                    break;
                                }

                            case 2:
                                {
                                    var num = tmp.Ae6jwW4v[c][r];
                                    // Invariant culture keeps '.' as the decimal mark, so 1234.5
                                    // is written as 1234.5 under any regional setting and does not
                                    // mix with the comma separator.
                                    if (num != null) { sb.Append(num.Value.ToString(CultureInfo.InvariantCulture)); }
                                    break;
                                }

                            case 3:
                                {
                                    var dt = tmp.Ae6xYjq[c][r];
                                    // The time part is dropped and the date is written as
                                    // four-digit year, month and day joined by hyphens.
                                    if (dt != null) { sb.Append(dt.Value.ToString("yyyy-MM-dd")); }
                                    break;
                                }
                        }
                    }
                    // A row that wrote no text at all is left out, so the CSV can have fewer lines
                    // than the table has rows.
                    if (sb.Length > 0) { mime.Add(sb.ToString()); }
                }
            }
            else
            {
                // Here columns are matched by the letter name from raldaDex.IndexToLetters(c)
                // rather than by header text; only columns whose letter is listed are written.
                List<string> except = Ae3qBQX(raldaDex.g[585]);
                if (except.Count > 0)
                {
                    StringBuilder head = new StringBuilder();
                    for (int c = 0; c < tmp.Ae3j9bbx.Count; c += 1)
                    {
                        if (!except.Contains(raldaDex.IndexToLetters(c))) { continue; }
                        if (head.Length > 0) { head.Append(','); }
                        string str = tmp.Ae3j9bbx[c];
                        if (str.IndexOf('"') + str.IndexOf(',') > -2) { head.Append("\"" + str.Replace("\"", "\"\"") + "\""); }
                        else { head.Append(str); }
                    }
                    mime.Add(head.ToString());
                    for (int r = 0; r < tmp.AekXg1x; r += 1)
                    {
                        StringBuilder sb = new StringBuilder();
                        for (int c = 0; c < tmp.Ae3j9bbx.Count; c += 1)
                        {
                            if (!except.Contains(raldaDex.IndexToLetters(c))) { continue; }
                            if (sb.Length > 0) { sb.Append(','); }
                            // Same per-type cell formatting as in the header-name branch above.
                            switch (tmp.AexK6zk[c])
                            {
                                case 1:
                                    {
                                        var str = tmp.AeXyKz[c][r];
                                        if (!string.IsNullOrEmpty(str)) { if (str.IndexOf('"') + str.IndexOf(',') > -2) { sb.Append("\"" + str.Replace("\"", "\"\"") + "\""); } else { sb.Append(str); } }
                                        break;
                                    }

                                case 2:
                                    {
                                        var num = tmp.Ae6jwW4v[c][r];
                                        if (num != null) { sb.Append(num.Value.ToString(CultureInfo.InvariantCulture)); }
                                        break;
                                    }

                                case 3:
                                    {
                                        var dt = tmp.Ae6xYjq[c][r];
                                        if (dt != null) { sb.Append(dt.Value.ToString("yyyy-MM-dd")); }
                                        break;
                                    }
                            }
                        }
                        if (sb.Length > 0) { mime.Add(sb.ToString()); }
                    }
                }
            }
            // The current-table entry is replaced by this empty table before any network call and
            // is filled only at the end. An early return or exception therefore leaves an empty
            // current table.
            aeTable result = new aeTable();
            AeKXw1b["ᴁ Current Table"] = result;
            // dict receives the first table found in the reply text; whether it has columns
            // decides which ending is taken below.
            AeX8yvY dict = new AeX8yvY();
            // Each tuple is (label, index, value); index is null except for numbered sources and
            // citations.
            List<(string, string, string)> res = new List<(string, string, string)>();
            // serv is derived from api_key by AekZBv.Ae0qx5kv. If it is null or empty, or the key
            // has no '/', nothing is sent and the method returns null with the current table left
            // empty.
            string? serv = AekZBv.Ae0qx5kv(api_key);
            if (!string.IsNullOrEmpty(serv) && api_key != null && api_key.Contains('/'))
            {
                // The prefix before the first slash picks the branch: a key "abc/rest" gives
                // "abc". A prefix that matches none of the four branches leaves res empty, so only
                // the elapsed-time entry is written.
                string pro = api_key.Substring(0, api_key.IndexOf('/'));
                if (pro == raldaDex.g[586])
                {
                    string uri = raldaDex.g[587];
                    NameValueCollection ncx = new NameValueCollection();
                    StringBuilder body = new StringBuilder();
                    // With info present, its joined lines are sent as the entire body. The
                    // placeholder raldaDex.g[588] is replaced by the CSV inside a csv code fence;
                    // without the placeholder, the table is not sent.
                    if (info.Count > 0)
                    {
                        string mst = String.Join("\n", info);
                        if (mime.Count > 0 && mst.Contains(raldaDex.g[588])) { string table = "```csv\n" + string.Join("\n", mime) + "```\n"; mst = mst.Replace(raldaDex.g[588], table); }
                        body = new StringBuilder(mst);
                    }
                    else
                    {
                        // Without info, the query lines form the input and the CSV fence is
                        // appended directly after them.
                        string mst = String.Join("\n", query);
                        if (mime.Count > 0) { mst += "```csv\n" + string.Join("\n", mime) + "```\n"; }
                        body.Append(raldaDex.g[217]);
                        body.Append("\"model\":\"" + model + "\",");
                        if (!string.IsNullOrEmpty(max_tokens)) { body.Append("\"max_output_tokens\":" + max_tokens + raldaDex.g[218]); }
                        body.Append("\"tools\":[{\"type\":\"web_search_preview\"}],");
                        body.Append("\"instructions\":\"");
                        // Only instr and mst pass through JsonEncodedText.Encode, which escapes
                        // quotes, control characters and HTML-sensitive or non-ASCII characters;
                        // model and max_tokens are written as they are.
                        body.Append(JsonEncodedText.Encode(instr, JavaScriptEncoder.Default) + "\",");
                        body.Append("\"input\":\"");
                        body.Append(JsonEncodedText.Encode(mst, JavaScriptEncoder.Default) + "\"");
                        body.Append(raldaDex.g[219]);
                    }
                    // A reply starting with '!' is returned to the caller unchanged, and the
                    // current table stays the empty result set created above.
                    string str = await raldaDex.AekvbW("POST", uri, serv, ncx, "application/json", body.ToString(), false, 300, raldaDex.g[589], cts);
                    if (str.StartsWith('!')) { return str; }

                    // Deserialized with default options, so the Converter.Settings defined in each
                    // Response namespace are not applied here; JSON names must match the
                    // JsonPropertyName attributes exactly.
                    ResponsesApi.Response jsv = System.Text.Json.JsonSerializer.Deserialize<ResponsesApi.Response>(str);
                    // An output item with a search action adds only its query; content is read
                    // only from items without one.
                    foreach (var item in jsv.Output)
                    {
                        if (item.Action?.Query != null) { res.Add((raldaDex.g[590], null, item.Action.Query)); }
                        else if (item.Content != null)
                        {
                            foreach (var content in item.Content)
                            {
                                if (!string.IsNullOrEmpty(content.Text))
                                {
                                    foreach (var line in content.Text.Split("\n"))
                                    {
                                        res.Add((raldaDex.g[591], null, line));
                                    }
                                }
                                if (content.Annotations != null)
                                {
                                    // Numbering restarts at 1 for each content entry, and each
                                    // number is shared by one title entry and one URL entry.
                                    int number = 1;
                                    foreach (var annotation in content.Annotations)
                                    {
                                        res.Add((raldaDex.g[592], number.ToString(), annotation.Title));
                                        res.Add((raldaDex.g[593], number.ToString(), annotation.Url));
                                        number += 1;
                                    }
                                }
                            }
                        }
                    }
                    // Only the output token count from usage is reported for this branch.
                    res.Add((raldaDex.g[594], null, jsv.Usage.OutputTokens.ToString()));
                }
                else if (pro == raldaDex.g[595]) /* Anthropic */
                {
                    string uri = raldaDex.g[596];
                    // This branch sends header values built from serv and passes null instead of
                    // serv to AekvbW.
                    NameValueCollection ncx = new NameValueCollection
                    {
                        { raldaDex.g[597], raldaDex.Ae8x5vJx(serv) },
                        { raldaDex.g[598], raldaDex.g[599] }
                    };
                    StringBuilder body = new StringBuilder();
                    // Same info handling as the first branch: the joined lines become the whole
                    // body, with the CSV put in place of the placeholder.
                    if (info.Count > 0)
                    {
                        string mst = String.Join("\n", info);
                        if (mime.Count > 0 && mst.Contains(raldaDex.g[588])) { string table = "```csv\n" + string.Join("\n", mime) + "```\n"; mst = mst.Replace(raldaDex.g[588], table); }
                        body = new StringBuilder(mst);
                    }
                    else
                    {
                        // instr is placed in front of the query lines inside the single user
                        // message, since this body has no separate instruction field.
                        string mst = String.Concat(instr, "\n", String.Join("\n", query));
                        if (mime.Count > 0) { mst += "```csv\n" + string.Join("\n", mime) + "```\n"; }
                        body.Append(raldaDex.g[217]);
                        body.Append("\"model\":\"" + model + "\",");
                        if (!String.IsNullOrEmpty(max_tokens)) { body.Append("\"max_tokens\":" + max_tokens + raldaDex.g[218]); }
                        body.Append("\"tools\":[{\"type\":\"web_search_20250305\",\"name\":\"web_search\",\"max_uses\":5}],");
                        body.Append("\"messages\":[{");
                        body.Append("\"role\":\"user\",");
                        body.Append("\"content\":\"");
                        body.Append(JsonEncodedText.Encode(mst, JavaScriptEncoder.Default));
                        body.Append("\"");
                        body.Append(raldaDex.g[220]);
                        body.Append(raldaDex.g[219]);
                    }
                    string str = await raldaDex.AekvbW("POST", uri, null, ncx, "application/json", body.ToString(), false, 300, raldaDex.g[600], cts);
                    if (str.StartsWith('!')) { return str; }

                    MessagesApi.Response osx = System.Text.Json.JsonSerializer.Deserialize<MessagesApi.Response>(str);
                    // A content block can add text lines, a search query, numbered search results
                    // and numbered citations. Numbering restarts at 1 for each block and each
                    // list, so the same number can appear several times.
                    foreach (var block in osx.Content)
                    {
                        if (block.Text != null)
                        {
                            foreach (var line in block.Text.Split("\n"))
                            {
                                res.Add((raldaDex.g[591], null, line));
                            }
                        }
                        if (block.Input != null) { res.Add((raldaDex.g[590], null, block.Input.Query)); }
                        if (block.Content != null)
                        {
                            int number = 1;
                            foreach (var search_result in block.Content)
                            {
                                // Empty title, URL or age fields are skipped, but the number still
                                // advances, so numbers match positions in the result list.
                                if (!string.IsNullOrEmpty(search_result.Title)) { res.Add((raldaDex.g[601], number.ToString(), search_result.Title)); }
                                if (!string.IsNullOrEmpty(search_result.Url)) { res.Add((raldaDex.g[602], number.ToString(), search_result.Url)); }
                                if (!string.IsNullOrEmpty(search_result.PageAge)) { res.Add((raldaDex.g[603], number.ToString(), search_result.PageAge)); }
                                number += 1;
                            }
                        }
                        if (block.Citations != null)
                        {
                            int number = 1;
                            foreach (var citation in block.Citations)
                            {
                                if (!string.IsNullOrEmpty(citation.Title)) { res.Add((raldaDex.g[592], number.ToString(), citation.Title)); }
                                if (!string.IsNullOrEmpty(citation.Url)) { res.Add((raldaDex.g[593], number.ToString(), citation.Url)); }
                                if (!string.IsNullOrEmpty(citation.CitedText)) { res.Add((raldaDex.g[604], number.ToString(), citation.CitedText)); }
                                number += 1;
                            }
                        }
                    }
                    // Both the output and the total token counts are recorded here.
                    res.Add((raldaDex.g[605], null, osx.Usage.OutputTokens.ToString()));
                    res.Add((raldaDex.g[606], null, osx.Usage.TotalTokens.ToString()));
                }
                else if (pro == raldaDex.g[607])
                {
                    string uri = raldaDex.g[608];
                    NameValueCollection ncx = new NameValueCollection();
                    StringBuilder body = new StringBuilder();
                    if (info.Count > 0)
                    {
                        string mst = String.Join("\n", info);
                        if (mime.Count > 0 && mst.Contains(raldaDex.g[588])) { string table = "```csv\n" + string.Join("\n", mime) + "```\n"; mst = mst.Replace(raldaDex.g[588], table); }
                        body = new StringBuilder(mst);
                    }
                    else
                    {
                        // instr goes into the system message and also heads the user text, so it
                        // appears twice in the request.
                        string mst = String.Concat(instr, "\n", String.Join("\n", query));
                        if (mime.Count > 0) { mst += "```csv\n" + string.Join("\n", mime) + "```\n"; }
                        body.Append(raldaDex.g[217]);
                        body.Append("\"model\":\"" + model + "\",");
                        if (!String.IsNullOrEmpty(max_tokens)) { body.Append("\"max_tokens\":" + max_tokens + raldaDex.g[218]); }
                        body.Append("\"messages\":[{");
                        body.Append("\"role\":\"system\",");
                        body.Append("\"content\":\"");
                        body.Append(JsonEncodedText.Encode(instr, JavaScriptEncoder.Default));
                        body.Append("\"");
                        body.Append(raldaDex.g[609]);
                        body.Append("\"role\":\"user\",");
                        body.Append("\"content\":\"");
                        body.Append(JsonEncodedText.Encode(mst, JavaScriptEncoder.Default));
                        body.Append("\"");
                        body.Append(raldaDex.g[220]);
                        body.Append(raldaDex.g[219]);
                    }
                    string str = await raldaDex.AekvbW("POST", uri, serv, ncx, "application/json", body.ToString(), false, 300, raldaDex.g[610], cts);
                    if (str.StartsWith('!')) { return str; }

                    ChatCompletionsApi.Response chat = System.Text.Json.JsonSerializer.Deserialize<ChatCompletionsApi.Response>(str);
                    // The text of every choice's message is split into one entry per line.
                    foreach (var choice in chat.Choices)
                    {
                        if (choice.Message != null)
                        {
                            foreach (var line in choice.Message.Content.ToString().Split("\n"))
                            {
                                res.Add((raldaDex.g[591], null, line));
                            }
                        }
                    }
                    // Citations come from the top-level list and are numbered once across the
                    // whole reply; each present field adds its own entry under the same number.
                    int number = 1;
                    foreach (var citation in chat.Citations)
                    {
                        if (citation.Date != null) { res.Add((raldaDex.g[611], number.ToString(), citation.Date)); }
                        if (citation.Title != null) { res.Add((raldaDex.g[592], number.ToString(), citation.Title)); }
                        if (citation.LastUpdated != null) { res.Add((raldaDex.g[604], number.ToString(), citation.LastUpdated)); }
                        if (citation.Url != null) { res.Add((raldaDex.g[593], number.ToString(), citation.Url)); }
                        number += 1;
                    }
                    // Only the completion token count is reported for this branch.
                    res.Add((raldaDex.g[594], null, chat.Usage.CompletionTokens.ToString()));
                }
                else if (pro == raldaDex.g[612]) /* Google */
                {
                    // The model name is placed in the URI between raldaDex.g[613] and
                    // raldaDex.g[614], and is also written into the body with a models/ prefix.
                    string uri = raldaDex.g[613] + model + raldaDex.g[614];
                    NameValueCollection ncx = new NameValueCollection();
                    // The header value is built from serv, and null is passed to AekvbW in its
                    // place.
                    ncx.Add(raldaDex.g[615], raldaDex.Ae8x5vJx(serv));
                    StringBuilder body = new StringBuilder();
                    if (info.Count > 0)
                    {
                        string mst = String.Join("\n", info);
                        if (mime.Count > 0 && mst.Contains(raldaDex.g[588])) { string table = "```csv\n" + string.Join("\n", mime) + "```\n"; mst = mst.Replace(raldaDex.g[588], table); }
                        body = new StringBuilder(mst);
                    }
                    else
                    {
                        string mst = String.Join("\n", query);
                        if (mime.Count > 0) { mst += "```csv\n" + string.Join("\n", mime) + "```\n"; }
                        body.Append(raldaDex.g[217]);
                        body.Append("\"contents\":[");
                        body.Append("{\"parts\":[");
                        body.Append("{\"text\":\"");
                        body.Append(JsonEncodedText.Encode(mst, JavaScriptEncoder.Default));
                        body.Append("\"}");
                        body.Append(raldaDex.g[224]);
                        body.Append(raldaDex.g[616]);
                        body.Append("\"model\":\"models/");
                        body.Append(model);
                        body.Append("\",");
                        body.Append("\"generationConfig\":{");
                        if (!String.IsNullOrEmpty(max_tokens))
                        {
                            body.Append("\"maxOutputTokens\":" + max_tokens);
                            body.Append(raldaDex.g[218]);
                        }
                        body.Append(raldaDex.g[617]);
                        body.Append("\"tools\":[{\"google_search\":{}}],");
                        body.Append("\"systemInstruction\":");
                        body.Append("{\"parts\":[");
                        body.Append("{\"text\":\"");
                        body.Append(JsonEncodedText.Encode(instr, JavaScriptEncoder.Default));
                        body.Append("\"}");
                        body.Append(raldaDex.g[224]);
                        body.Append(raldaDex.g[219]);
                    }
                    string str = await raldaDex.AekvbW("POST", uri, null, ncx, "application/json", body.ToString(), false, 300, raldaDex.g[618], cts);
                    if (str.StartsWith('!')) { return str; }

                    GenerateContentApi.Response gsv = System.Text.Json.JsonSerializer.Deserialize<GenerateContentApi.Response>(str);
                    // Only the first candidate's parts are read.
                    foreach (var part in gsv.Candidates[0].Content.Parts)
                    {
                        if (!string.IsNullOrEmpty(part.Text))
                        {
                            foreach (var line in part.Text.Split("\n"))
                            {
                                res.Add((raldaDex.g[591], null, line));
                            }
                        }
                    }
                    var grounding = gsv.Candidates[0].GroundingMetadata;
                    if (grounding != null)
                    {
                        var queries = grounding.WebSearchQueries;
                        if (queries != null)
                        {
                            foreach (var web_query in queries)
                            {
                                res.Add((raldaDex.g[590], null, web_query));
                            }
                        }
                        var chunks = grounding.GroundingChunks;
                        var supports = grounding.GroundingSupports;
                        if (chunks != null)
                        {
                            // The support loop runs only when both chunks and supports are
                            // present; supports without chunks are ignored.
                            if (supports != null)
                            foreach (var support in supports)
                            {
                                // Newlines are removed so each supported segment stays one entry.
                                // Chunk indices are zero-based and are appended 1-based: indices
                                // [0, 2] add raldaDex.g[170] + "1" + raldaDex.g[171], then the
                                // same with "3", matching the numbers given to chunks below.
                                string text = support.Segment.Text?.Replace("\n", "");
                                foreach (int chunk_index in support.GroundingChunkIndices)
                                {
                                    text += raldaDex.g[170] + (chunk_index + 1) + raldaDex.g[171];
                                }
                                res.Add((raldaDex.g[619], null, text));
                            }
                            int number = 1;
                            foreach (var chunk in chunks)
                            {
                                string title = chunk.Web.Title;
                                string link = chunk.Web.Uri;
                                // Each source link gets a HEAD request, one after another, which
                                // lengthens the elapsed time. The URL entry stores this reply
                                // rather than the link itself.
                                string reply = await raldaDex.AeJ1z4zV("HEAD", link, null, null, raldaDex.g[620], null, false, 300, cts);
                                // A reply starting with raldaDex.g[621] triggers one retry after a
                                // one-second pause; a second such reply is kept as it is.
                                if (reply != null && reply.StartsWith(raldaDex.g[621]))
                                {
                                    await Task.Delay(1000);
                                    reply = await raldaDex.AeJ1z4zV("HEAD", link, null, null, raldaDex.g[620], null, false, 300, cts);
                                }
                                // When the reply is null, empty or starts with raldaDex.g[190],
                                // the link is appended after a space so it is still shown; a null
                                // reply becomes just the space and the link.
                                if (string.IsNullOrEmpty(reply) || reply.StartsWith(raldaDex.g[190])) { reply += " " + link; }
                                res.Add((raldaDex.g[592], number.ToString(), title));
                                res.Add((raldaDex.g[593], number.ToString(), reply));
                                number += 1;
                            }
                        }
                    }
                    // Only the candidates token count is reported for this branch.
                    res.Add((raldaDex.g[594], null, gsv.UsageMetadata.CandidatesTokenCount.ToString()));
                }
                // labels, indexes and values are always added to together, so the three result
                // columns built from them have equal length.
                List<string> labels = new List<string>();
                List<string> indexes = new List<string>();
                List<string> values = new List<string>();
                List<string> table_lines = new List<string>();
                // in_table is true while lines are collected between an opening value containing
                // raldaDex.g[623] and a closing value starting with raldaDex.g[622]. Collected
                // lines are not kept as entries, and if no closing value follows they are dropped.
                bool in_table = false;
                foreach (var item in res)
                {
                    string label = item.Item1;
                    string index = item.Item2;
                    string value = item.Item3;
                    if (in_table)
                    {
                        if (value.StartsWith(raldaDex.g[622]))
                        {
                            in_table = false;
                            // A table needs a header line and at least one row to be stored,
                            // and only the first such table is kept.
                            if (table_lines.Count > 1 && dict.Ae3j9bbx.Count == 0)
                            {
                                // The first collected line is the header. Ae7xb1j9x splits it into
                                // column names, and one empty column is added for each name.
                                List<string> columns = aeTable.Ae7xb1j9x(table_lines[0]);
                                foreach (var column in columns)
                                {
                                    dict.addColumn(new List<string>(), column);
                                }
                                for (int row = 1; row < table_lines.Count; row++)
                                {
                                    List<string> cells = aeTable.Ae7xb1j9x(table_lines[row]);
                                    // Rows shorter than the header get null in the missing
                                    // columns; cells beyond the header's count are dropped.
                                    for (int col = 0; col < columns.Count; col++)
                                    {
                                        if (cells.Count > col) { dict.Aekz6vG[col].Add(cells[col]); }
                                        else { dict.Aekz6vG[col].Add(null); }
                                    }
                                }
                                // The row count is taken from the first column, which holds one
                                // entry per collected data line.
                                dict.AekXg1x = dict.Aekz6vG[0].Count;
                            }
                            // Anything after the first three characters of the closing value, once
                            // trimmed, is kept as an entry under that value's label and index.
                            if (value.Length > 3)
                            {
                                string rest = value.Substring(3).Trim();
                                if (!string.IsNullOrEmpty(rest))
                                {
                                    labels.Add(label);
                                    indexes.Add(index);
                                    values.Add(rest);
                                }
                            }
                        }
                        else { table_lines.Add(value); }
                    }
                    else if (value.Contains(raldaDex.g[623]))
                    {
                        // Text before the marker is kept as an entry only if the value is longer
                        // than six characters and, after trimming, the marker is not at position
                        // 0. That text runs up to raldaDex.g[624].
                        if (value.Length > 6)
                        {
                            string trimmed = value.Trim();
                            if (trimmed.IndexOf(raldaDex.g[623]) > 0)
                            {
                                labels.Add(label);
                                indexes.Add(index);
                                values.Add(trimmed.Substring(0, trimmed.IndexOf(raldaDex.g[624])));
                            }
                        }
                        // Lines from the previous block stay in table_lines after it closes, so
                        // they are cleared here when a new block opens.
                        table_lines.Clear();
                        in_table = true;
                    }
                    else
                    {
                        labels.Add(label);
                        indexes.Add(index);
                        values.Add(value);
                    }
                }
                labels.Add(raldaDex.g[625]);
                indexes.Add(null);
                // Elapsed seconds are formatted with the current culture, so 2.5 may appear as
                // 2,5.
                values.Add(sw.Elapsed.TotalSeconds.ToString());
                var add = new aeTable();
                // When a table was found, it is copied into a new aeTable through AeJX0q and
                // stored under output, replacing any table already there. An entry naming output
                // is added to the list.
                if (dict.Ae3j9bbx.Count > 0)
                {
                    labels.Add(raldaDex.g[626]);
                    indexes.Add(null);
                    values.Add(output);
                    add.AeJX0q(dict);
                    if (AeKXw1b.ContainsKey(output)) { AeKXw1b[output] = add; }
                    else { AeKXw1b.Add(output, add); }
                    // The result columns are written only for a non-empty output name; otherwise
                    // the current table keeps the empty result set.
                    if (!string.IsNullOrEmpty(output))
                    {
                        result.addColumn(labels.ToArray(), raldaDex.g[627]);
                        result.addColumn(indexes.ToArray(), raldaDex.g[628]);
                        result.addColumn(values.ToArray(), raldaDex.g[629]);
                        AeKXw1b["ᴁ Current Table"] = result;
                    }
                }
                else
                {
                    // Without an extracted table, output receives what
                    // raldaDex.AeJ6yy3w(raldaDex.g[630]) returns, so a table left there by an
                    // earlier call is replaced.
                    aeTable t = raldaDex.AeJ6yy3w(raldaDex.g[630]);
                    if (AeKXw1b.ContainsKey(output)) { AeKXw1b[output] = t; }
                    else { AeKXw1b.Add(output, t); }
                    // The three lists become the label, index and value columns of the new current
                    // table.
                    result.addColumn(labels.ToArray(), raldaDex.g[627]);
                    result.addColumn(indexes.ToArray(), raldaDex.g[628]);
                    result.addColumn(values.ToArray(), raldaDex.g[629]);
                    AeKXw1b["ᴁ Current Table"] = result;
                }
            }
            // error is still null here; the results are read from AeKXw1b rather than from the
            // return value.
            return error;
        }

        #endregion
    }
}
