/*
 * Sends the current table, or selected columns of it, to one of four remote services and turns the
 * reply into tables. Settings are read through AeX9wYZ and AeQ2bQW, and the selected columns are
 * written out as CSV text. A JSON POST body is then built for the branch chosen by the text before
 * '/' in the service setting, and the call goes through aeCore.Ae6kVYw. The parsed reply is
 * flattened into (label, number, text) entries. A table block embedded in those entries becomes a
 * new table stored under the output name, and the remaining entries plus the elapsed time form a
 * three-column table that replaces the current table in Ae9k1x9g8b.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace PririTia
{
    public partial class AeK2wzv : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null when the run completes or when the key or service check fails. Returns the
        /// response text unchanged when it begins with '!'. Either way the current table has
        /// already been replaced with an empty one by then.
        /// </summary>
        private async Task<string> AejYwzb(CancellationToken cts)
        {
            // Creates an empty current table on first use, so the CSV step below always has a
            // table to read, even one with no columns.
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table")) { Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this)); }
            aeTable currentTable = Ae9k1x9g8b["ᴁ Current Table"];

            Stopwatch timer = Stopwatch.StartNew();
            string? result = null;

            // The service value goes through Ae9vY5b only when it is non-empty and the flag read
            // with Ae6jXYz is set. Otherwise it is used as read.
            string service = AeX9wYZ(aeCore.g[578]);
            if (!string.IsNullOrEmpty(service) && Ae6jXYz(aeCore.g[579]))
            {
                service = await Ae9vY5b(service, cts);
            }
            string model = AeX9wYZ(aeCore.g[580]);
            // Keeps only the text before the first space, so "abc xyz" becomes "abc". A null model
            // skips the cut but is still passed to Ae9vY5b.
            if (model != null && model.Contains(' ')) { model = model[..model.IndexOf(' ')]; }
            model = await Ae9vY5b(model, cts);

            string instructions = AeX9wYZ(aeCore.g[581]);
            instructions = await Ae9vY5b(instructions, cts);

            List<string> promptLines = AeQ2bQW(aeCore.g[582]);
            // A single entry is passed through Ae9vY5b and its result is split into lines. A null
            // result leaves the list empty.
            if (promptLines.Count == 1) { string resolved = await Ae9vY5b(promptLines[0], cts); if (resolved != null) { promptLines = resolved.Split("\n").ToList(); } else { promptLines = new(); } }

            List<string> requestLines = AeQ2bQW(aeCore.g[583]);
            // Request lines follow the same single-entry rule as the prompt lines above.
            if (requestLines.Count == 1) { string resolved = await Ae9vY5b(requestLines[0], cts); if (resolved != null) { requestLines = resolved.Split("\n").ToList(); } else { requestLines = new(); } }

            string extraPrompt = AeX9wYZ(aeCore.g[584]);
            // The extra prompt becomes the last prompt line, so it sits before any CSV block
            // appended later.
            if (!string.IsNullOrEmpty(extraPrompt)) { promptLines.Add(extraPrompt); }
            string outputName = AeX9wYZ(aeCore.g[585]);
            if (string.IsNullOrEmpty(outputName)) { outputName = aeCore.g[586]; }
            // Max tokens stays text and is written into the JSON without quotes, so it only forms
            // valid JSON when it is numeric text.
            string maxTokens = AeX9wYZ(aeCore.g[587]);

            List<string> csvLines = new();
            // Selection by heading name takes priority; the column-letter list is read only when
            // this list is empty. With neither list, no CSV is produced.
            List<string> columnNames = AeQ2bQW(aeCore.g[588]);
            if (columnNames.Count > 0)
            {
                StringBuilder header = new();
                // Columns come out in table order, not in the order of the selection list. A
                // repeated name in the list does not repeat the column, because only Contains is
                // tested.
                for (int col = 0; col < currentTable.AeJ1bY3z.Count; col++)
                {
                    if (columnNames.Contains(currentTable.AeJ1bY3z[col]))
                    {
                        if (header.Length > 0) { header.Append(','); }
                        string heading = currentTable.AeJ1bY3z[col];
                        // IndexOf returns -1 when a character is absent, so the sum is -2 only
                        // when the heading has neither a quote nor a comma. For example, a"b is
                        // written as "a""b", with inner quotes doubled and the whole field quoted.
                        if (heading.IndexOf('"') + heading.IndexOf(',') > -2) { header.Append('"' + heading.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')) + '"'); }
                        else { header.Append(heading); }
                    }
                }
                csvLines.Add(header.ToString());
                // Ae4kk8zX is used as the row count, and every column array is indexed by it.
                for (int row = 0; row < currentTable.Ae4kk8zX; row++)
                {
                    StringBuilder line = new();
                    for (int col = 0; col < currentTable.AeJ1bY3z.Count; col++)
                    {
                        if (columnNames.Contains(currentTable.AeJ1bY3z[col]))
                        {
                            if (line.Length > 0) { line.Append(','); }
                            // Ae7xk5qK gives the column type: 1 reads text from Ae7xy9vZ, 2 reads
                            // a number from Ae4j2wGX, 3 reads a date from Ae6xY2x8q. Any other
                            // code appends nothing, but the column still gets its comma, so empty
                            // cells leave empty fields between commas.
                            switch (currentTable.Ae7xk5qK[col])
                            {
                                case 1:
                                    string cellText = currentTable.Ae7xy9vZ[col][row];
                                    if (!string.IsNullOrEmpty(cellText))
                                    {
                                        if (cellText.IndexOf('"') + cellText.IndexOf(',') > -2) { line.Append('"' + cellText.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')) + '"'); }
                                        else { line.Append(cellText); }
                                    }
                                    break;
                                case 2:
                                    double? cellNumber = currentTable.Ae4j2wGX[col][row];
                                    // Invariant culture keeps the decimal point as '.', so a
                                    // locale that uses a decimal comma cannot split one value into
                                    // two CSV fields.
                                    if (cellNumber != null) { line.Append(((double)cellNumber).ToString(System.Globalization.CultureInfo.InvariantCulture)); }
                                    break;
                                case 3:
                                    DateTime? cellDate = currentTable.Ae6xY2x8q[col][row];
                                    // Only the date part is written; any time of day is dropped.
                                    if (cellDate != null) { DateTime date = (DateTime)cellDate; string dateText = date.ToString("yyyy-MM-dd"); line.Append(dateText); }
                                    break;
                            }
                        }
                    }
                    // A row is kept only if its text is non-empty. With one selected column and an
                    // empty cell the row is skipped. With two selected columns that are both
                    // empty, the line is "," and is kept.
                    if (line.Length > 0) { csvLines.Add(line.ToString()); }
                }
            }
            else
            {
                // Columns are matched by comparing aeCore.IndexToLetters(col) for each position
                // against the list.
                List<string> columnLetters = AeQ2bQW(aeCore.g[589]);
                if (columnLetters.Count > 0)
                {
                    StringBuilder header = new();
                    for (int col = 0; col < currentTable.AeJ1bY3z.Count; col++)
                    {
                        if (columnLetters.Contains(aeCore.IndexToLetters(col)))
                        {
                            if (header.Length > 0) { header.Append(','); }
                            string heading = currentTable.AeJ1bY3z[col];
                            if (heading.IndexOf('"') + heading.IndexOf(',') > -2) { header.Append('"' + heading.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')) + '"'); }
                            else { header.Append(heading); }
                        }
                    }
                    csvLines.Add(header.ToString());
                    // Rows are built exactly as in the name-selected branch, with the same
                    // quoting, number and date rules.
                    for (int row = 0; row < currentTable.Ae4kk8zX; row++)
                    {
                        StringBuilder line = new();
                        for (int col = 0; col < currentTable.AeJ1bY3z.Count; col++)
                        {
                            if (columnLetters.Contains(aeCore.IndexToLetters(col)))
                            {
                                if (line.Length > 0) { line.Append(','); }
                                switch (currentTable.Ae7xk5qK[col])
                                {
                                    case 1:
                                        string cellText = currentTable.Ae7xy9vZ[col][row];
                                        if (!string.IsNullOrEmpty(cellText))
                                        {
                                            if (cellText.IndexOf('"') + cellText.IndexOf(',') > -2) { line.Append('"' + cellText.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')) + '"'); }
                                            else { line.Append(cellText); }
                                        }
                                        break;
                                    case 2:
                                        double? cellNumber = currentTable.Ae4j2wGX[col][row];
                                        if (cellNumber != null) { line.Append(((double)cellNumber).ToString(System.Globalization.CultureInfo.InvariantCulture)); }
                                        break;
                                    case 3:
                                        DateTime? cellDate = currentTable.Ae6xY2x8q[col][row];
                                        if (cellDate != null) { DateTime date = (DateTime)cellDate; string dateText = date.ToString("yyyy-MM-dd"); line.Append(dateText); }
                                        break;
                                }
                            }
                        }
                        if (line.Length > 0) { csvLines.Add(line.ToString()); }
                    }
                }
            }

            // The empty result table replaces the current table right away. The CSV above was
            // already captured, so the old table is no longer needed, and any early return below
            // leaves this empty table current.
            aeTable resultTable = new();

            Ae9k1x9g8b["ᴁ Current Table"] = resultTable;

            // Collects the first table block found in the reply text, if any.
            AeX0yBy extracted = new();
            // Each entry holds a label, a citation or source number (or null), and the text.
            List<(string, string, string)> entries = new();
            // The key is looked up for the whole service string before the checks below. An empty
            // key or a service without '/' ends the run with no request sent.
            string apiKey = Ae8kZ2yk.Ae0q9xKg(service);
            if (string.IsNullOrEmpty(apiKey) || service == null || !service.Contains('/')) { return result; }

            // The provider is the prefix before the first '/', so "x/y" selects branch "x".
            string provider = service[..service.IndexOf('/')];
            if (provider == aeCore.g[590])
            {
                string url = aeCore.g[591];
                NameValueCollection headers = new();
                StringBuilder body = new();
                // When request lines exist, every branch sends them as the raw body, and model,
                // instructions and prompt lines are ignored. The fenced CSV block is inserted only
                // where the g[592] placeholder appears, so without that placeholder no table data
                // is sent.
                if (requestLines.Count > 0)
                {
                    string request = string.Join("\n", requestLines);
                    if (csvLines.Count > 0 && request.Contains(aeCore.g[592])) { string csv = "```csv\n" + string.Join("\n", csvLines) + "```\n"; request = request.Replace(aeCore.g[592], csv); }
                    body = new(request);
                }
                else
                {
                    string input = string.Join("\n", promptLines);
                    // The fenced CSV block is appended straight after the prompt text with no
                    // newline between them.
                    if (csvLines.Count > 0) { input = input + "```csv\n" + string.Join("\n", csvLines) + "```\n"; }
                    body.Append(aeCore.g[217]);
                    body.Append("\"model\":\"").Append(model).Append("\",");
                    // Each branch names this field differently: max_output_tokens here, max_tokens
                    // in the next two branches, maxOutputTokens in the fourth.
                    if (!string.IsNullOrEmpty(maxTokens)) { body.Append("\"max_output_tokens\":").Append(maxTokens).Append(aeCore.g[218]); }
                    body.Append("\"tools\":[{\"type\":\"web_search_preview\"}],");
                    body.Append("\"instructions\":\"");
                    // JsonEncodedText.Encode escapes quotes, backslashes and control characters,
                    // so free text can sit inside the hand-built JSON string literals.
                    body.Append(JsonEncodedText.Encode(instructions)).Append("\",");
                    body.Append("\"input\":\"");
                    body.Append(JsonEncodedText.Encode(input)).Append('"');
                    body.Append(aeCore.g[219]);
                }
                // This branch and the third pass the key as an argument to Ae6kVYw. The second and
                // fourth pass null and send the key in a header instead.
                string response = await aeCore.Ae6kVYw("POST", url, apiKey, headers, "application/json", body.ToString(), false, 300, aeCore.g[593], cts);
                // A reply starting with '!' is treated as error text and returned as is. Because
                // of the earlier swap, the current table is then left empty.
                if (response.StartsWith('!')) { return response; }
                // The null-forgiving operator assumes deserialization succeeds; a null result
                // would fail in the loop below.
                Ae8k3wqw.Response parsed = JsonSerializer.Deserialize<Ae8k3wqw.Response>(response)!;
                foreach (Ae8k3wqw.Aek2jWV output in parsed.Ae3v7y6jj)
                {
                    // An output item with an action query is recorded as a query entry, and its
                    // content is not read. Otherwise its text lines and citations are added.
                    if (output.Action != null && output.Action.Query != null) { entries.Add((aeCore.g[594], null, output.Action.Query)); }
                    else if (output.Content != null)
                    {
                        foreach (Ae8k3wqw.AeX1w7q6j content in output.Content)
                        {
                            if (!string.IsNullOrEmpty(content.Text)) { foreach (string textLine in content.Text.Split("\n")) { entries.Add((aeCore.g[595], null, textLine)); } }
                            if (content.Aexy2yx != null)
                            {
                                // Citation numbering restarts at 1 for each content item.
                                int number = 1;
                                foreach (Ae8k3wqw.Aekqzx citation in content.Aexy2yx) { entries.Add((aeCore.g[596], number.ToString(), citation.Title)); entries.Add((aeCore.g[597], number.ToString(), citation.Url)); number++; }
                            }
                        }
                    }
                }
                // Closes this branch with a value from the reply's Aebzb2v section, as an
                // unnumbered entry.
                entries.Add((aeCore.g[598], null, parsed.Aebzb2v.AeKZk2x.ToString()));
            }
            else if (provider == aeCore.g[599])
            {
                string url = aeCore.g[600];
                NameValueCollection headers = new();
                // The key is passed through aeCore.AeX4vxX and URL-escaped before it is sent as a
                // header.
                headers.Add(aeCore.g[601], Uri.EscapeDataString(aeCore.AeX4vxX(apiKey)));
                headers.Add(aeCore.g[602], aeCore.g[603]);
                StringBuilder body = new();
                if (requestLines.Count > 0)
                {
                    string request = string.Join("\n", requestLines);
                    if (csvLines.Count > 0 && request.Contains(aeCore.g[592])) { string csv = "```csv\n" + string.Join("\n", csvLines) + "```\n"; request = request.Replace(aeCore.g[592], csv); }
                    body = new(request);
                }
                else
                {
                    // Only a user message is sent here, so the instructions are prepended as the
                    // first line of the prompt.
                    string prompt = instructions + "\n" + string.Join("\n", promptLines);
                    if (csvLines.Count > 0) { prompt = prompt + "```csv\n" + string.Join("\n", csvLines) + "```\n"; }
                    body.Append(aeCore.g[217]);
                    body.Append("\"model\":\"").Append(model).Append("\",");
                    if (!string.IsNullOrEmpty(maxTokens)) { body.Append("\"max_tokens\":").Append(maxTokens).Append(aeCore.g[218]); }
                    // The literal limits the search tool to five uses per request.
                    body.Append("\"tools\":[{\"type\":\"web_search_20250305\",\"name\":\"web_search\",\"max_uses\":5}],");
                    body.Append("\"messages\":[{");
                    body.Append("\"role\":\"user\",");
                    body.Append("\"content\":\"");
                    body.Append(JsonEncodedText.Encode(prompt));
                    body.Append('"');
                    body.Append(aeCore.g[220]);
                    body.Append(aeCore.g[219]);
                }
                string response = await aeCore.Ae6kVYw("POST", url, null, headers, "application/json", body.ToString(), false, 300, aeCore.g[604], cts);
                if (response.StartsWith('!')) { return response; }
                Aex8y7yQ.Response parsed = JsonSerializer.Deserialize<Aex8y7yQ.Response>(response)!;
                foreach (Aex8y7yQ.AeX1w7q6j block in parsed.Content)
                {
                    // A content block may carry text, a query input, a result list and a citation
                    // list. Each part is checked on its own, so one block can add several kinds of
                    // entry.
                    if (block.Text != null) { foreach (string textLine in block.Text.Split("\n")) { entries.Add((aeCore.g[595], null, textLine)); } }
                    if (block.Input != null) { entries.Add((aeCore.g[594], null, block.Input.Query)); }
                    if (block.Content != null)
                    {
                        // Result numbering restarts at 1 in each block, as does citation numbering
                        // below.
                        int number = 1;
                        foreach (Aex8y7yQ.AeQ7w1w4j item in block.Content)
                        {
                            // Each result number is advanced even when all three fields are empty,
                            // so numbers stay aligned with positions in the list.
                            if (!string.IsNullOrEmpty(item.Title)) { entries.Add((aeCore.g[605], number.ToString(), item.Title)); }
                            if (!string.IsNullOrEmpty(item.Url)) { entries.Add((aeCore.g[606], number.ToString(), item.Url)); }
                            if (!string.IsNullOrEmpty(item.Aev3k9z5w)) { entries.Add((aeCore.g[607], number.ToString(), item.Aev3k9z5w)); }
                            number++;
                        }
                    }
                    if (block.AekkB7j != null)
                    {
                        int number = 1;
                        foreach (Aex8y7yQ.Aek7w7vK citation in block.AekkB7j)
                        {
                            if (!string.IsNullOrEmpty(citation.Title)) { entries.Add((aeCore.g[596], number.ToString(), citation.Title)); }
                            if (!string.IsNullOrEmpty(citation.Url)) { entries.Add((aeCore.g[597], number.ToString(), citation.Url)); }
                            if (!string.IsNullOrEmpty(citation.Aek3k6b2x)) { entries.Add((aeCore.g[608], number.ToString(), citation.Aek3k6b2x)); }
                            number++;
                        }
                    }
                }
                // Two values from the Aebzb2v section close this branch, in this order.
                entries.Add((aeCore.g[609], null, parsed.Aebzb2v.Aex9wyw.ToString()));
                entries.Add((aeCore.g[610], null, parsed.Aebzb2v.Ae4x2b0xZ.ToString()));
            }
            else if (provider == aeCore.g[611])
            {
                string url = aeCore.g[612];
                NameValueCollection headers = new();
                StringBuilder body = new();
                if (requestLines.Count > 0)
                {
                    string request = string.Join("\n", requestLines);
                    if (csvLines.Count > 0 && request.Contains(aeCore.g[592])) { string csv = "```csv\n" + string.Join("\n", csvLines) + "```\n"; request = request.Replace(aeCore.g[592], csv); }
                    body = new(request);
                }
                else
                {
                    // In this branch the instructions are sent twice: once as the system message
                    // and once at the start of the user prompt.
                    string prompt = instructions + "\n" + string.Join("\n", promptLines);
                    if (csvLines.Count > 0) { prompt = prompt + "```csv\n" + string.Join("\n", csvLines) + "```\n"; }
                    body.Append(aeCore.g[217]);
                    body.Append("\"model\":\"").Append(model).Append("\",");
                    if (!string.IsNullOrEmpty(maxTokens)) { body.Append("\"max_tokens\":").Append(maxTokens).Append(aeCore.g[218]); }
                    body.Append("\"messages\":[{");
                    body.Append("\"role\":\"system\",");
                    body.Append("\"content\":\"");
                    body.Append(JsonEncodedText.Encode(instructions));
                    body.Append('"');
                    body.Append(aeCore.g[613]);
                    body.Append("\"role\":\"user\",");
                    body.Append("\"content\":\"");
                    body.Append(JsonEncodedText.Encode(prompt));
                    body.Append('"');
                    body.Append(aeCore.g[220]);
                    body.Append(aeCore.g[219]);
                }
                string response = await aeCore.Ae6kVYw("POST", url, apiKey, headers, "application/json", body.ToString(), false, 300, aeCore.g[614], cts);
                if (response.StartsWith('!')) { return response; }
                Ae9xKVK.Response parsed = JsonSerializer.Deserialize<Ae9xKVK.Response>(response)!;
                foreach (Ae9xKVK.Ae7vV0wJ choice in parsed.Ae3v2jx9b)
                {
                    // The message content is converted to text and then split, so each line
                    // becomes its own text entry.
                    if (choice.Message != null) { foreach (string textLine in choice.Message.Content.ToString()!.Split("\n")) { entries.Add((aeCore.g[595], null, textLine)); } }
                }
                // Sources are numbered across the whole reply. Each source adds only its non-null
                // fields, in the order date, title, Ae V6kB6g field, URL.
                int position = 1;
                foreach (Ae9xKVK.Ae2xBY7y source in parsed.AeXXVX)
                {
                    if (source.Date != null) { entries.Add((aeCore.g[615], position.ToString(), source.Date)); }
                    if (source.Title != null) { entries.Add((aeCore.g[596], position.ToString(), source.Title)); }
                    if (source.AeV6kB6g != null) { entries.Add((aeCore.g[608], position.ToString(), source.AeV6kB6g)); }
                    if (source.Url != null) { entries.Add((aeCore.g[597], position.ToString(), source.Url)); }
                    position++;
                }
                entries.Add((aeCore.g[598], null, parsed.Aebzb2v.AeKZk2x.ToString()));
            }
            else if (provider == aeCore.g[616])
            {
                // The model is placed in the URL between two fixed parts, and it is also written
                // into the body after "models/".
                string url = aeCore.g[617] + model + aeCore.g[618];
                NameValueCollection headers = new();
                // The key goes through the same AeX4vxX and escaping step as in the second branch,
                // but under a different header name.
                headers.Add(aeCore.g[619], Uri.EscapeDataString(aeCore.AeX4vxX(apiKey)));
                StringBuilder body = new();
                if (requestLines.Count > 0)
                {
                    string request = string.Join("\n", requestLines);
                    if (csvLines.Count > 0 && request.Contains(aeCore.g[592])) { string csv = "```csv\n" + string.Join("\n", csvLines) + "```\n"; request = request.Replace(aeCore.g[592], csv); }
                    body = new(request);
                }
                else
                {
                    string prompt = string.Join("\n", promptLines);
                    if (csvLines.Count > 0) { prompt = prompt + "```csv\n" + string.Join("\n", csvLines) + "```\n"; }
                    body.Append(aeCore.g[217]);
                    body.Append("\"contents\":[");
                    body.Append("{\"parts\":[");
                    body.Append("{\"text\":\"");
                    body.Append(JsonEncodedText.Encode(prompt));
                    body.Append("\"}");
                    body.Append(aeCore.g[224]);
                    body.Append(aeCore.g[620]);
                    body.Append("\"model\":\"models/");
                    body.Append(model);
                    body.Append("\",");
                    body.Append("\"generationConfig\":{");
                    // The token limit is written only when set; the fixed fragment after it closes
                    // the generation settings either way.
                    if (!string.IsNullOrEmpty(maxTokens))
                    {
                        body.Append("\"maxOutputTokens\":").Append(maxTokens);
                        body.Append(aeCore.g[218]);
                    }
                    body.Append(aeCore.g[621]);
                    body.Append("\"tools\":[{\"google_search\":{}}],");
                    body.Append("\"systemInstruction\":");
                    body.Append("{\"parts\":[");
                    body.Append("{\"text\":\"");
                    body.Append(JsonEncodedText.Encode(instructions));
                    body.Append("\"}");
                    body.Append(aeCore.g[224]);
                    body.Append(aeCore.g[219]);
                }
                string response = await aeCore.Ae6kVYw("POST", url, null, headers, "application/json", body.ToString(), false, 300, aeCore.g[622], cts);
                if (response.StartsWith('!')) { return response; }
                AekWQY.Ae5qJWG parsed = JsonSerializer.Deserialize<AekWQY.Ae5qJWG>(response)!;
                // Only the first candidate is read, so a reply with no candidates fails here.
                foreach (AekWQY.AeBjvj part in parsed.AeKQJ4b[0].Content.Ae8b1zZj)
                {
                    if (!string.IsNullOrEmpty(part.Text)) { foreach (string textLine in part.Text.Split("\n")) { entries.Add((aeCore.g[595], null, textLine)); } }
                }
                AekWQY.AeJXY3j grounding = parsed.AeKQJ4b[0].AeJXY3j;
                if (grounding != null)
                {
                    if (grounding.AeJ3bB7x != null) { foreach (string query in grounding.AeJ3bB7x) { entries.Add((aeCore.g[594], null, query)); } }
                    if (grounding.AejWZZ != null)
                    {
                        // Supports are read only when the source list exists. Each support loses
                        // its newlines, and each chunk index is appended as a 1-based reference
                        // between g[170] and g[171], so indices 0 and 2 give references 1 and 3.
                        foreach (AekWQY.Ae3jVY4q support in grounding.Ae4j5xYk ?? Enumerable.Empty<AekWQY.Ae3jVY4q>())
                        {
                            string supportText = support.Aevk2vW.Text?.Replace("\n", "");
                            foreach (int chunkIndex in support.AeQBJ6j) { supportText = supportText + aeCore.g[170] + (chunkIndex + 1) + aeCore.g[171]; }
                            entries.Add((aeCore.g[623], null, supportText));
                        }
                        int number = 1;
                        foreach (AekWQY.AexZ9q3x source in grounding.AejWZZ)
                        {
                            string title = source.Web.Title;
                            string link = source.Web.Uri;
                            // A HEAD request is made for each source link, one after another, so
                            // run time grows with the number of sources. A result starting with
                            // g[625] is retried once after one second.
                            string resolvedLink = await aeCore.Ae5jz5qZ("HEAD", link, null, null, aeCore.g[624], null, false, 300, cts);
                            if (resolvedLink != null && resolvedLink.StartsWith(aeCore.g[625])) { await Task.Delay(1000); resolvedLink = await aeCore.Ae5jz5qZ("HEAD", link, null, null, aeCore.g[624], null, false, 300, cts); }
                            // When the resolved value is empty or starts with g[190], the original
                            // link is appended after a space, so the entry still carries a usable
                            // link.
                            if (string.IsNullOrEmpty(resolvedLink) || resolvedLink.StartsWith(aeCore.g[190])) { resolvedLink = resolvedLink + " " + link; }
                            entries.Add((aeCore.g[596], number.ToString(), title));
                            entries.Add((aeCore.g[597], number.ToString(), resolvedLink));
                            number++;
                        }
                    }
                }
                // Closes this branch with a value from the Ae3xXGG section.
                entries.Add((aeCore.g[598], null, parsed.Ae3xXGG.AejwY0v.ToString()));
            }

            // The three lists are always extended together, so index i in each describes the same
            // row of the result table.
            List<string> labels = new();
            List<string> numbers = new();
            List<string> values = new();
            List<string> tableLines = new();
            // A small state machine: text containing g[627] opens a table block, text starting
            // with g[626] closes it, and lines in between are collected. A block left open at the
            // end of the entries is dropped, and neither its lines nor a table survive.
            bool inTable = false;
            foreach ((string, string, string) entry in entries)
            {
                string label = entry.Item1, entryNumber = entry.Item2, text = entry.Item3;
                if (inTable)
                {
                    if (text.StartsWith(aeCore.g[626]))
                    {
                        inTable = false;
                        // Only the first closed block with a header and at least one row becomes
                        // the table. Later blocks are still consumed and their lines discarded.
                        if (tableLines.Count > 1 && extracted.AeJ1bY3z.Count == 0)
                        {
                            // The header fields from aeTable.AeXB8xx fix the column count for
                            // every row.
                            List<string> headings = aeTable.AeXB8xx(tableLines[0]);
                            foreach (string heading in headings) { extracted.addColumn(new List<string>(), heading); }
                            for (int lineIndex = 1; lineIndex < tableLines.Count; lineIndex++)
                            {
                                List<string> fields = aeTable.AeXB8xx(tableLines[lineIndex]);
                                for (int fieldIndex = 0; fieldIndex < headings.Count; fieldIndex++)
                                {
                                    // Short rows are padded with null, and extra fields are
                                    // dropped. With a three-field header, the row "a,b" gives a,
                                    // b, null.
                                    if (fields.Count > fieldIndex) { extracted.Ae5k4zbw[fieldIndex].Add(fields[fieldIndex]); } else { extracted.Ae5k4zbw[fieldIndex].Add(null); }
                                }
                            }
                            // The row count is taken from the first column; every column received
                            // the same number of values.
                            extracted.Ae4kk8zX = extracted.Ae5k4zbw[0].Count;
                        }
                        // Any text after the first three characters of the closing line is kept as
                        // an ordinary entry under that line's label.
                        if (text.Length > 3) { string rest = text[3..].Trim(); if (!string.IsNullOrEmpty(rest)) { labels.Add(label); numbers.Add(entryNumber); values.Add(rest); } }
                    }
                    else { tableLines.Add(text); }
                }
                else if (text.Contains(aeCore.g[627]))
                {
                    // An opening line that has text before the marker keeps the part before g[628]
                    // as an entry. Lines of six characters or fewer add nothing.
                    if (text.Length > 6) { string trimmed = text.Trim(); if (trimmed.IndexOf(aeCore.g[627]) > 0) { labels.Add(label); numbers.Add(entryNumber); values.Add(trimmed[..trimmed.IndexOf(aeCore.g[628])]); } }
                    // Clears lines from any earlier block so this block starts fresh.
                    tableLines.Clear();
                    inTable = true;
                }
                else { labels.Add(label); numbers.Add(entryNumber); values.Add(text); }
            }

            // The elapsed time covers the settings lookups, the request and any HEAD checks. It is
            // written in the current culture's number format.
            labels.Add(aeCore.g[629]);
            numbers.Add(null);
            values.Add(timer.Elapsed.TotalSeconds.ToString());

            aeTable outputTable = new();
            // When a table was extracted, the output name is recorded as a row, and a copy made
            // through AejXq is stored under that name, replacing any table already there.
            if (extracted.AeJ1bY3z.Count > 0)
            {
                labels.Add(aeCore.g[630]);
                numbers.Add(null);
                values.Add(outputName);
                outputTable.AejXq(extracted);
                if (Ae9k1x9g8b.ContainsKey(outputName)) { Ae9k1x9g8b[outputName] = outputTable; } else { Ae9k1x9g8b.Add(outputName, outputTable); }
                // The result table gets its three columns only when the output name is non-empty;
                // otherwise the current table stays the empty one set earlier.
                if (!string.IsNullOrEmpty(outputName)) { resultTable.addColumn(labels.ToArray(), aeCore.g[631]); resultTable.addColumn(numbers.ToArray(), aeCore.g[632]); resultTable.addColumn(values.ToArray(), aeCore.g[633]); Ae9k1x9g8b["ᴁ Current Table"] = resultTable; }
            }
            else
            {
                // With no extracted table, the output name is bound to the table from
                // aeCore.Ae2jy4wb, and the result table always gets its three columns.
                aeTable emptyTable = aeCore.Ae2jy4wb(aeCore.g[634]);
                if (Ae9k1x9g8b.ContainsKey(outputName)) { Ae9k1x9g8b[outputName] = emptyTable; } else { Ae9k1x9g8b.Add(outputName, emptyTable); }
                resultTable.addColumn(labels.ToArray(), aeCore.g[631]);
                resultTable.addColumn(numbers.ToArray(), aeCore.g[632]);
                resultTable.addColumn(values.ToArray(), aeCore.g[633]);
                Ae9k1x9g8b["ᴁ Current Table"] = resultTable;
            }

            // The result variable is never assigned, so a completed run returns null. Callers find
            // the outcome in Ae9k1x9g8b.
            return result;
        }
    }
}
