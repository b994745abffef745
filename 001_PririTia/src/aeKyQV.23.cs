/*
 * Sends chosen columns of the current table, as CSV text, to a chat service picked by the prefix
 * of the Command entry, then turns a CSV block in the reply back into the current table. It first
 * reads the control entries and resolves some of them through Ae5vvV. It then builds CSV lines
 * from the columns named by UserRange (header text) or UserCell (column letters). Next it writes a
 * JSON body in the format of the chosen service, posts it through aeCore.Ae3kkWK, scans the reply
 * text for a ```csv fence and fills an Ae9xBG3y from the fenced lines. Last, it replaces the "ᴁ
 * Current Table" entry of the shared Aekxz5w dictionary and may also store the reply's other text
 * under the OutputTo key. A reply starting with '!' is returned unchanged. Every other path
 * returns null.
 */
using PririTia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia;

public partial class AeKyQV : INotifyPropertyChanged
{
    /// <summary>
    /// Request an LLM results, with optional system and user messages to provide context about the location.
    /// </summary>
    /// <param name="control">
    /// Specify LLM control inputs in JSON format, where key="value" pairs correspond to control entries:
    /// "Command", "Model", "MaxTokens", "SystemPrompt",  "SystemCell", "UserPrompt", "UserRange", "UserCell", and "OutputTo"
    /// </param>
    /// <param name="cts">
    /// CancellationToken handler.
    /// </param>
    /// <returns>String answer.</returns>
    // ALLM(CONTROL,[TOKEN])
    private async Task<string> AeKyQVAsync(string? control = null, CancellationToken cts = default)
    {
        // result is set to null and is never assigned again, because it is passed by value to
        // Ae3kkWK. So the method returns null on every path except the early returns of a
        // '!'-prefixed reply.
        string? result;
        // table starts as the current table from Aekxz5w and is the only source of the CSV that is
        // sent. After a service branch has run, it is rebound to a fresh aeTable, which becomes
        // the new current table.
        aeTable table;

        // Get default current table for adding results.
        if (!Aekxz5w.ContainsKey(@"ᴁ Current Table"))
        {
            // The entry is created on first use, so the indexer on the next line cannot miss the
            // key.
            Aekxz5w.Add(@"ᴁ Current Table", new aeTable(this));
        }
        table = Aekxz5w[@"ᴁ Current Table"];

        result = null;
        // Command is used in two ways: the whole string looks up the API key, and its prefix picks
        // the service. It goes through Ae5vvV only when it is non-empty and the Verbose flag is
        // set. Otherwise the raw control text is used.
        string? sCommand = Ae7xY5gk("Command");
        if (!string.IsNullOrEmpty(sCommand) && AeJxXQ("Verbose"))
        {
            sCommand = await Ae5vvV(sCommand, cts);
        }

        // Model and UserPrompt always go through Ae5vvV, unlike Command. Model is later inserted
        // into the JSON body, and for "gemini" into the URI, without any encoding.
        string sLLMModel = await Ae5vvV(Ae7xY5gk("Model"), cts);
        string? sLLMUserPrompt = await Ae5vvV(Ae7xY5gk("UserPrompt"), cts);

        // SystemPrompt may hold several entries. Only a single entry is resolved through Ae5vvV
        // and split on "\n", so one multi-line prompt "a\nb" becomes the two lines ["a","b"]. Two
        // or more entries are used as given. If the single entry resolves to null, the list
        // becomes empty.
        List<string> sSystemInput = AeQV8wv("SystemPrompt");
        if (sSystemInput.Count == 1)
        {
            string? sSystemMessage = await Ae5vvV(sSystemInput[0], cts);
            sSystemInput = (sSystemMessage == null) ? new List<string>() : sSystemMessage.Split("\n").ToList();
        }

        // SystemCell is added after the prompt lines, so it is the last text line before the CSV
        // fence in the message that is sent.
        string? sSystemCell = Ae7xY5gk("SystemCell");
        if (!string.IsNullOrEmpty(sSystemCell))
        {
            sSystemInput.Add(sSystemCell);
        }

        string? sOutputTo = Ae7xY5gk("OutputTo");
        // MaxTokens is later pasted into the JSON without quotes, so it has to be numeric text
        // such as "500". If it is empty or missing, the token limit is left out of every body.
        string? sLLMMaxTokens = Ae7xY5gk("MaxTokens");

        // Read Excel columns into the list.
        List<string> sSheetColumns = new List<string>();
        // UserRange selects columns by header text and takes precedence. UserCell is read only
        // when UserRange is empty. In both cases the columns come out in table order, not in the
        // order they were listed.
        List<string> sUserRange = AeQV8wv("UserRange");
        if (sUserRange.Count > 0)
        {
            // "UserRange":["A","B"]
            System.Text.StringBuilder sbCSV1 = new System.Text.StringBuilder();
            for (int col = 0; col < table.AeJBQ6w.Count; col++)
            {
                // List.Contains compares exactly and is case-sensitive, so the entry "Name" does
                // not select a header "name".
                if (sUserRange.Contains(table.AeJBQ6w[col]))
                {
                    if (sbCSV1.Length > 0) sbCSV1.Append(',');
                    string s = table.AeJBQ6w[col];
                    // IndexOf returns -1 when a character is absent, so the sum is -2 only when
                    // the text has neither a quote nor a comma. Any hit makes the sum at least -1.
                    // For example, "a,b" gives -1+1=0 and is quoted, while "ab" gives -2 and is
                    // written bare.
                    if ((s.IndexOf('"') + s.IndexOf(',')) > -2)
                    {
                        // This is CSV quoting: the field is wrapped in quotes and each inner quote
                        // is doubled, so the text say "x" is written as "say ""x""".
                        sbCSV1.Append(@"""").Append(s.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"'))).Append(@"""");
                    }
                    else
                    {
                        sbCSV1.Append(s);
                    }
                }
            }

            // The header line is added even when no header matched; in that case it is an empty
            // string.
            sSheetColumns.Add(sbCSV1.ToString());
            // Rows run from 0 to Aek3xqV-1. Each selected column is read at that row index from
            // the typed store that its code in Ae7x4xK0v selects.
            for (int row = 0; row < table.Aek3xqV; row++)
            {
                System.Text.StringBuilder sbCSVi = new StringBuilder();
                for (int col = 0; col < table.AeJBQ6w.Count; col++)
                {
                    if (sUserRange.Contains(table.AeJBQ6w[col]))
                    {
                        if (sbCSVi.Length > 0) sbCSVi.Append(',');
                        // The code per column picks the store to read: 1 reads strings from
                        // Aexbw3z, 2 reads doubles from Ae2jw3x0b and 3 reads DateTime values from
                        // Aex5bBq. Any other code writes no text for that cell.
                        int str = table.Ae7x4xK0v[col];
                        if (str == 1)
                        {
                            string? o = table.Aexbw3z[col][row];
                            // Null or empty strings add no text to the line.
                            if (!string.IsNullOrEmpty(o))
                            {
                                if ((o.IndexOf('"') + o.IndexOf(',')) > -2)
                                {
                                    sbCSVi.Append(@"""").Append(o.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"'))).Append(@"""");
                                }
                                else
                                {
                                    sbCSVi.Append(o);
                                }
                            }
                        }
                        else if (str == 2)
                        {
                            double? o = table.Ae2jw3x0b[col][row];
                            // The invariant culture keeps '.' as the decimal mark, so 1.5 is
                            // written as "1.5" and not "1,5", which would split into two CSV
                            // fields.
                            if (o.HasValue) sbCSVi.Append(o.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else if (str == 3)
                        {
                            DateTime? o = table.Aex5bBq[col][row];
                            if (o.HasValue)
                            {
                                // The time of day is dropped; only year, month and day are sent,
                                // in a fixed order that does not depend on culture.
                                string dt = o.Value.ToString("yyyy-MM-dd");
                                sbCSVi.Append(dt);
                            }
                        }
                    }
                }
                // A row whose selected cells produced no text at all adds no line, so the CSV can
                // have fewer data lines than the table has rows.
                if (sbCSVi.Length > 0) sSheetColumns.Add(sbCSVi.ToString());
            }
        }
        else
        {
            // UserCell selects columns by position: each column index is turned into letters by
            // aeCore.IndexToLetters and compared exactly with the listed entries.
            List<string> sLetters = AeQV8wv("UserCell");
            if (sLetters.Count > 0)
            {
                System.Text.StringBuilder sbCSV1 = new StringBuilder();
                for (int col = 0; col < table.AeJBQ6w.Count; col++)
                {
                    if (sLetters.Contains(aeCore.IndexToLetters(col)))
                    {
                        if (sbCSV1.Length > 0) sbCSV1.Append(',');
                        string s = table.AeJBQ6w[col];
                        // Uses the same quote-or-comma test and quote doubling as the UserRange
                        // header line.
                        if ((s.IndexOf('"') + s.IndexOf(',')) > -2)
                        {
                            sbCSV1.Append(@"""").Append(s.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"'))).Append(@"""");
                        }
                        else
                        {
                            sbCSV1.Append(s);
                        }
                    }
                }
                // As in the UserRange branch, the header line is added even when it is empty.
                sSheetColumns.Add(sbCSV1.ToString());
                for (int row = 0; row < table.Aek3xqV; row++)
                {
                    System.Text.StringBuilder sbCSVi = new StringBuilder();
                    for (int col = 0; col < table.AeJBQ6w.Count; col++)
                    {
                        // "UserCell":["A","B"]
                        if (sLetters.Contains(aeCore.IndexToLetters(col)))
                        {
                            if (sbCSVi.Length > 0) sbCSVi.Append(',');
                            // Uses the same type codes and typed stores as the UserRange branch;
                            // only the way columns are selected differs.
                            int str = table.Ae7x4xK0v[col];
                            if (str == 1)
                            {
                                string? s = table.Aexbw3z[col][row];
                                if (!string.IsNullOrEmpty(s))
                                {
                                    if ((s.IndexOf('"') + s.IndexOf(',')) > -2)
                                    {
                                        sbCSVi.Append(@"""").Append(s.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"'))).Append(@"""");
                                    }
                                    else
                                    {
                                        sbCSVi.Append(s);
                                    }
                                }
                            }
                            else if (str == 2)
                            {
                                double? s = table.Ae2jw3x0b[col][row];
                                // The invariant culture is used here too, so decimals never carry
                                // a comma into the CSV.
                                if (s.HasValue) sbCSVi.Append(s.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            }
                            else if (str == 3)
                            {
                                DateTime? s = table.Aex5bBq[col][row];
                                if (s.HasValue)
                                {
                                    string dt = s.Value.ToString("yyyy-MM-dd");
                                    sbCSVi.Append(dt);
                                }
                            }
                        }
                    }
                    // Rows that produced no text are skipped here as well.
                    if (sbCSVi.Length > 0) sSheetColumns.Add(sbCSVi.ToString());
                }
            }
        }

        // resTable receives the columns parsed from the reply. It gains columns only when a usable
        // CSV block is found and OutputTo is set, and whether it has columns decides the final
        // branch.
        Ae9xBG3y resTable = new Ae9xBG3y();
        // logMessage collects the reply's text lines that come before the CSV fence, plus one
        // "total_tokens=" line. It becomes the ALLM column at the end.
        List<string> logMessage = new();
        // The key is looked up by the whole command string. With no key, or no command, nothing is
        // sent, no table is changed and null is returned.
        string? sLLMAPIKey = AeXGgB.Ae8qXQW(sCommand);

        // https://platform.openai.com/docs/api-reference/chat
        // https://ai.google.dev/gemini-api/docs/text-generation?lang=rest#text-input
        string? uri;
        if (!string.IsNullOrEmpty(sLLMAPIKey) && sCommand != null)
        {
            // The command must contain aeCore.AeKb0q6z. The text before its first occurrence names
            // the service, for example "openai", "gemini", "huggingface", "deepseek" or "ollama".
            // Without the separator nothing is sent, no table is changed and null is returned.
            if (sCommand.Contains(aeCore.AeKb0q6z))
            {
                string sLLMEndpoint5 = sCommand.Substring(0, sCommand.IndexOf(aeCore.AeKb0q6z));
                if (sLLMEndpoint5 == @"openai")
                {
                    // The system lines and the fenced CSV form one user message. The reply is
                    // later searched for the same ```csv fence.
                    string textx = string.Join("\n", sSystemInput) + "```csv\n" + string.Join("\n", sSheetColumns) + "```\n";

                    uri = @"https://api.openai.com/v1/chat/completions";
                    // No extra headers are sent for this service; the key goes to Ae3kkWK as its
                    // third argument.
                    System.Collections.Specialized.NameValueCollection optionsx = new System.Collections.Specialized.NameValueCollection();

                    System.Text.StringBuilder sbPosty = new System.Text.StringBuilder();
                    sbPosty.Append(@"{");

                    // Model is inserted into the body without JSON encoding. The two prompt texts
                    // below go through JsonEncodedText.Encode, which escapes quotes, backslashes
                    // and newlines so they stay inside their JSON strings.
                    sbPosty.Append(@"""model"":""").Append(sLLMModel).Append(@""",");
                    if (!string.IsNullOrEmpty(sLLMMaxTokens))
                    {
                        // The MaxTokens text is appended raw as the JSON number for
                        // max_completion_tokens.
                        sbPosty.Append(@"""max_completion_tokens"":").Append(sLLMMaxTokens).Append(@",");
                    }
                    sbPosty.Append(@"""temperature"":0.2,");
                    sbPosty.Append(@"""messages"":[{");
                    // For this service UserPrompt goes in the developer role, and the system lines
                    // plus the CSV go in the user role.
                    sbPosty.Append(@"""role"":""developer"",");
                    sbPosty.Append(@"""content"":""");
                    sbPosty.Append(System.Text.Json.JsonEncodedText.Encode(sLLMUserPrompt));
                    sbPosty.Append(@"""");
                    sbPosty.Append(@"},");

                    sbPosty.Append(@"{");
                    sbPosty.Append(@"""role"":""user"",");
                    sbPosty.Append(@"""content"":""");
                    sbPosty.Append(System.Text.Json.JsonEncodedText.Encode(textx));
                    sbPosty.Append(@"""");
                    sbPosty.Append(@"}]}");

                    // A reply starting with '!' counts as an error: it is returned unchanged as
                    // the method's result, and no table is touched. Any other reply is parsed
                    // straight away as JSON.
                    string resx = await aeCore.Ae3kkWK("POST", uri, sLLMAPIKey, optionsx, "application/json", sbPosty.ToString(), false, 300, result, cts);
                    if (!resx.StartsWith('!'))
                    {
                        using System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(resx);
                        System.Text.Json.JsonElement root = doc.RootElement;
                        // Only the first choice that has message.content is used; the break after
                        // it ends the choice loop.
                        if (root.TryGetProperty("choices", out System.Text.Json.JsonElement choices))
                        {
                            foreach (System.Text.Json.JsonElement choice in choices.EnumerateArray())
                            {
                                if (choice.TryGetProperty("message", out System.Text.Json.JsonElement message) && message.TryGetProperty("content", out System.Text.Json.JsonElement content))
                                {
                                    // The content is split on "\n" only, so "\r" at line ends
                                    // stays part of each line.
                                    string[] lns = content.GetString().Split("\n");

                                    int dataStart = -1;
                                    int dataEnd = -1;
                                    for (int i = 0; i < lns.Length; i++)
                                    {
                                        // The ```csv line sets dataStart to the next line. That
                                        // line also starts with ```, so the check below at once
                                        // sets dataEnd to dataStart-2, and the closing fence later
                                        // overwrites it with the line just above that fence. Lines
                                        // before the opening fence are logged; lines after it are
                                        // not, including any text after the closing fence. For
                                        // example, "Note","```csv","a,b","1,2","```" gives the log
                                        // ["Note"], dataStart 2 and dataEnd 3.
                                        if (lns[i].StartsWith(@"```csv"))
                                        {
                                            dataStart = i + 1;
                                        }
                                        if (dataStart > -1)
                                        {
                                            if (lns[i].StartsWith(@"```"))
                                            {
                                                dataEnd = i - 1;
                                            }
                                        }
                                        else
                                        {
                                            logMessage.Add(lns[i]);
                                        }
                                    }
                                    // A table is built only when the block has a header line and
                                    // at least one data line, and OutputTo is set. With only a
                                    // header, dataEnd equals dataStart. With no closing fence,
                                    // dataEnd stays at dataStart-2. In both cases nothing is
                                    // built.
                                    if (dataStart >= 0 && dataEnd > dataStart && !string.IsNullOrEmpty(sOutputTo))
                                    {
                                        // The header line, split into fields by aeTable.Ae3x4vbK,
                                        // sets the column count. Each field becomes the name of a
                                        // new empty column of resTable.
                                        List<string> sCol = aeTable.Ae3x4vbK(lns[dataStart]);
                                        foreach (string msg in sCol)
                                        {
                                            resTable.addColumn(new List<string>(), msg);
                                        }
                                        for (int i = dataStart + 1; i <= dataEnd; i++)
                                        {
                                            List<string> cells = aeTable.Ae3x4vbK(lns[i]);
                                            // Each data line fills exactly sCol.Count cells:
                                            // missing cells become null and extra cells are
                                            // dropped. For example, header "a,b" with the line "1"
                                            // gives a="1" and b=null, so all columns keep the same
                                            // length.
                                            for (int j = 0; j < sCol.Count; j++)
                                            {
                                                if (cells.Count > j)
                                                {
                                                    resTable.AexGG9z[j].Add(cells[j]);
                                                }
                                                else
                                                {
                                                    resTable.AexGG9z[j].Add(null);
                                                }
                                            }

                                        }
                                        // The row count is taken from the first column, which is
                                        // valid because the padding keeps every column the same
                                        // length.
                                        resTable.Aek3xqV = resTable.AexGG9z[0].Count;
                                    }
                                    break;
                                }
                            }
                        }

                        // The reply's usage.total_tokens is logged as a line of the form
                        // "total_tokens=N" after the reply's text lines.
                        if (root.TryGetProperty(@"usage", out System.Text.Json.JsonElement usage) && usage.TryGetProperty(@"total_tokens", out System.Text.Json.JsonElement oTotalToken))
                        {
                            int outValue = oTotalToken.GetInt32();
                            logMessage.Add(@"total_tokens=" + outValue.ToString());
                        }
                    }
                    else
                    {
                        return resx;
                    }
                }
                else if (sLLMEndpoint5 == @"gemini")
                {
                    // The message is built the same way as for "openai": system lines, then the
                    // fenced CSV.
                    string textx = string.Join("\n", sSystemInput) + "```csv\n" + string.Join("\n", sSheetColumns) + "```\n";

                    // The key is put into the query string through aeCore.Aexk1bx, so null is
                    // passed as Ae3kkWK's key argument below. Model is also joined into the path
                    // without encoding.
                    uri = @"https://generativelanguage.googleapis.com/v1/models/" + sLLMModel + @":streamGenerateContentAlt=sseandkey=" + aeCore.Aexk1bx(sLLMAPIKey);
                    System.Collections.Specialized.NameValueCollection optionsx = new System.Collections.Specialized.NameValueCollection();

                    System.Text.StringBuilder sbPosty = new System.Text.StringBuilder();
                    // https://ai.google.dev/gemini-api/docs/text-generation?lang=rest#configuration-parameters
                    sbPosty.Append(@"{");
                    // For this service the system lines plus the CSV go in contents, and
                    // UserPrompt goes in systemInstruction further down.
                    sbPosty.Append(@"""contents"":[");
                    sbPosty.Append(@"{""parts"":[");
                    sbPosty.Append(@"{""text"":""");
                    sbPosty.Append(System.Text.Json.JsonEncodedText.Encode(textx));
                    sbPosty.Append(@"""}");
                    sbPosty.Append(@"]}");
                    sbPosty.Append(@"],");
                    sbPosty.Append(@"""model"":""models/");
                    sbPosty.Append(sLLMModel);
                    sbPosty.Append(@""",");
                    sbPosty.Append(@"""generationConfig"":{");
                    if (!string.IsNullOrEmpty(sLLMMaxTokens))
                    {
                        // maxOutputTokens is appended raw, just like max_completion_tokens in the
                        // other bodies.
                        sbPosty.Append(@"""maxOutputTokens"":").Append(sLLMMaxTokens);
                        sbPosty.Append(@",");
                    }
                    // The temperature has no trailing comma because it is always the last field of
                    // generationConfig.
                    sbPosty.Append(@"""temperature"":0.2");
                    sbPosty.Append(@"},");
                    sbPosty.Append(@"""systemInstruction"":");
                    sbPosty.Append(@"{""parts"":[");
                    sbPosty.Append(@"{""text"":""");
                    sbPosty.Append(System.Text.Json.JsonEncodedText.Encode(sLLMUserPrompt));
                    sbPosty.Append(@"""}");
                    sbPosty.Append(@"]}");
                    sbPosty.Append(@"}");

                    string resx = await aeCore.Ae3kkWK("POST", uri, null, optionsx, "application/json", sbPosty.ToString(), false, 300, result, cts);
                    // As for "openai", a '!'-prefixed reply is returned as is, and anything else
                    // must parse as JSON.
                    if (!resx.StartsWith('!'))
                    {
                        using System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(resx);
                        System.Text.Json.JsonElement root = doc.RootElement;
                        if (root.TryGetProperty(@"candidates", out System.Text.Json.JsonElement candidates))
                        {
                            // Every candidate is scanned. The break further in ends only the parts
                            // loop, so the first text part of each candidate is parsed.
                            foreach (System.Text.Json.JsonElement candidate in candidates.EnumerateArray())
                            {
                                if (candidate.TryGetProperty(@"content", out System.Text.Json.JsonElement content) && content.TryGetProperty(@"parts", out System.Text.Json.JsonElement parts))
                                {
                                    foreach (System.Text.Json.JsonElement part in parts.EnumerateArray())
                                    {
                                        if (part.TryGetProperty("text", out System.Text.Json.JsonElement text))
                                        {
                                            // Uses the same fence scan as the "openai" branch:
                                            // lines before ```csv are logged, and the fenced lines
                                            // become the candidate table.
                                            string[] lns = text.GetString().Split("\n");
                                            int dataStart = -1;
                                            int dataEnd = -1;
                                            for (int i = 0; i < lns.Length; i++)
                                            {
                                                if (lns[i].StartsWith(@"```csv"))
                                                {
                                                    dataStart = i + 1;
                                                }
                                                if (dataStart > -1)
                                                {
                                                    if (lns[i].StartsWith(@"```"))
                                                    {
                                                        dataEnd = i - 1;
                                                    }
                                                }
                                                else
                                                {
                                                    logMessage.Add(lns[i]);
                                                }
                                            }
                                            // Uses the same conditions for building a table: a
                                            // header, at least one data line, and a non-empty
                                            // OutputTo.
                                            if (dataStart >= 0 && dataEnd > dataStart && !string.IsNullOrEmpty(sOutputTo))
                                            {
                                                List<string> sCol = aeTable.Ae3x4vbK(lns[dataStart]);
                                                foreach (string msg in sCol)
                                                {
                                                    resTable.addColumn(new List<string>(), msg);
                                                }
                                                for (int i = dataStart + 1; i <= dataEnd; i++)
                                                {
                                                    List<string> cells = aeTable.Ae3x4vbK(lns[i]);
                                                    for (int j = 0; j < sCol.Count; j++)
                                                    {
                                                        if (cells.Count > j)
                                                        {
                                                            resTable.AexGG9z[j].Add(cells[j]);
                                                        }
                                                        else
                                                        {
                                                            resTable.AexGG9z[j].Add(null);
                                                        }
                                                    }
                                                }
                                                // The row count again comes from the first column,
                                                // which the padding keeps equal to the others.
                                                resTable.Aek3xqV = resTable.AexGG9z[0].Count;
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // This service reports its total under usageMetadata.totalTokenCount,
                        // which is logged with the same "total_tokens=" label.
                        if (root.TryGetProperty(@"usageMetadata", out System.Text.Json.JsonElement usageMetadata) && usageMetadata.TryGetProperty(@"totalTokenCount", out System.Text.Json.JsonElement totalTokenCount))
                        {
                            int outValue = totalTokenCount.GetInt32();
                            logMessage.Add(@"total_tokens=" + outValue.ToString());
                        }
                    }
                    else
                    {
                        return resx;
                    }
                }
                else if (sLLMEndpoint5 == @"huggingface")
                {
                    // Here UserPrompt is placed both at the start of the user text and in the
                    // system message below.
                    string textx = sLLMUserPrompt + "\n" + string.Join("\n", sSystemInput) + "```csv\n" + string.Join("\n", sSheetColumns) + "```\n";

                    uri = @"https://api-inference.huggingface.co/v1/chat/completions";
                    System.Collections.Specialized.NameValueCollection optionsx = new System.Collections.Specialized.NameValueCollection();

                    System.Text.StringBuilder sbPosty = new System.Text.StringBuilder();
                    sbPosty.Append(@"{");
                    sbPosty.Append(@"""model"":""").Append(sLLMModel).Append(@""",");
                    if (!string.IsNullOrEmpty(sLLMMaxTokens))
                    {
                        // This body names the limit max_tokens, not max_completion_tokens.
                        sbPosty.Append(@"""max_tokens"":").Append(sLLMMaxTokens).Append(@",");
                    }
                    sbPosty.Append(@"""temperature"":0.2,");
                    sbPosty.Append(@"""messages"":[{");
                    // UserPrompt goes in the system role for this service.
                    sbPosty.Append(@"""role"":""system"",");
                    sbPosty.Append(@"""content"":""");
                    sbPosty.Append(System.Text.Json.JsonEncodedText.Encode(sLLMUserPrompt));
                    sbPosty.Append(@"""");
                    sbPosty.Append(@"},");

                    sbPosty.Append(@"{");
                    sbPosty.Append(@"""role"":""user"",");
                    sbPosty.Append(@"""content"":""");
                    sbPosty.Append(System.Text.Json.JsonEncodedText.Encode(textx));
                    sbPosty.Append(@"""");
                    sbPosty.Append(@"}]}");

                    string resx = await aeCore.Ae3kkWK("POST", uri, sLLMAPIKey, optionsx, "application/json", sbPosty.ToString(), false, 300, result, cts);
                    // As for the other services, a '!'-prefixed reply is returned, and anything
                    // else is parsed as JSON.
                    if (!resx.StartsWith('!'))
                    {
                        using System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(resx);
                        System.Text.Json.JsonElement root = doc.RootElement;
                        if (root.TryGetProperty(@"choices", out System.Text.Json.JsonElement choices))
                        {
                            foreach (System.Text.Json.JsonElement choice in choices.EnumerateArray())
                            {
                                // Only the first choice with message.content is parsed, in the
                                // same way as the "openai" reply.
                                if (choice.TryGetProperty("message", out System.Text.Json.JsonElement message) && message.TryGetProperty("content", out System.Text.Json.JsonElement content))
                                {
                                    string[] lns = content.GetString().Split("\n");

                                    int dataStart = -1;
                                    int dataEnd = -1;
                                    for (int i = 0; i < lns.Length; i++)
                                    {
                                        if (lns[i].StartsWith(@"```csv"))
                                        {
                                            dataStart = i + 1;
                                        }
                                        if (dataStart > -1)
                                        {
                                            if (lns[i].StartsWith(@"```"))
                                            {
                                                dataEnd = i - 1;
                                            }
                                        }
                                        else
                                        {
                                            logMessage.Add(lns[i]);
                                        }
                                    }
                                    if (dataStart >= 0 && dataEnd > dataStart && !string.IsNullOrEmpty(sOutputTo))
                                    {
                                        List<string> sCol = aeTable.Ae3x4vbK(lns[dataStart]);
                                        // Each header field becomes an empty column of resTable,
                                        // ready for the padded rows below.
                                        foreach (string msg in sCol)
                                        {
                                            resTable.addColumn(new List<string>(), msg);
                                        }
                                        for (int i = dataStart + 1; i <= dataEnd; i++)
                                        {
                                            List<string> cells = aeTable.Ae3x4vbK(lns[i]);
                                            for (int j = 0; j < sCol.Count; j++)
                                            {
                                                if (cells.Count > j)
                                                {
                                                    resTable.AexGG9z[j].Add(cells[j]);
                                                }
                                                else
                                                {
                                                    resTable.AexGG9z[j].Add(null);
                                                }
                                            }

                                        }
                                        resTable.Aek3xqV = resTable.AexGG9z[0].Count;
                                    }
                                    break;
                                }
                            }
                        }

                        // The token total comes from usage.total_tokens, as for "openai".
                        if (root.TryGetProperty(@"usage", out System.Text.Json.JsonElement usage) && usage.TryGetProperty(@"total_tokens", out System.Text.Json.JsonElement oTotalToken))
                        {
                            int outValue = oTotalToken.GetInt32();
                            logMessage.Add(@"total_tokens=" + outValue.ToString());
                        }
                    }
                    else
                    {
                        return resx;
                    }
                }
                else if (sLLMEndpoint5 == @"deepseek")
                {
                    // The user message is built the same way as for "openai". This body sends no
                    // temperature.
                    string textx = string.Join("\n", sSystemInput) + "```csv\n" + string.Join("\n", sSheetColumns) + "```\n";

                    uri = @"https://api.deepseek.com/v1/chat/completions";
                    System.Collections.Specialized.NameValueCollection optionsx = new System.Collections.Specialized.NameValueCollection();

                    System.Text.StringBuilder sbPosty = new System.Text.StringBuilder();
                    sbPosty.Append(@"{");
                    sbPosty.Append(@"""model"":""").Append(sLLMModel).Append(@""",");
                    if (!string.IsNullOrEmpty(sLLMMaxTokens))
                    {
                        // MaxTokens is sent as max_completion_tokens here as well.
                        sbPosty.Append(@"""max_completion_tokens"":").Append(sLLMMaxTokens).Append(@",");
                    }
                    sbPosty.Append(@"""messages"":[{");
                    sbPosty.Append(@"""role"":""system"",");
                    sbPosty.Append(@"""content"":""");
                    sbPosty.Append(System.Text.Json.JsonEncodedText.Encode(sLLMUserPrompt));
                    sbPosty.Append(@"""");
                    sbPosty.Append(@"},");

                    sbPosty.Append(@"{");
                    sbPosty.Append(@"""role"":""user"",");
                    sbPosty.Append(@"""content"":""");
                    sbPosty.Append(System.Text.Json.JsonEncodedText.Encode(textx));
                    sbPosty.Append(@"""");
                    // "stream":false asks for one JSON document, which the single
                    // JsonDocument.Parse call below depends on.
                    sbPosty.Append(@"}],""stream"":false");
                    sbPosty.Append(@"}");

                    string resx = await aeCore.Ae3kkWK("POST", uri, sLLMAPIKey, optionsx, "application/json", sbPosty.ToString(), false, 300, result, cts);
                    if (!resx.StartsWith('!'))
                    {
                        using System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(resx);
                        System.Text.Json.JsonElement root = doc.RootElement;
                        if (root.TryGetProperty(@"choices", out System.Text.Json.JsonElement choices))
                        {
                            foreach (System.Text.Json.JsonElement choice in choices.EnumerateArray())
                            {
                                // The first choice with message.content is used, and the same
                                // fence scan follows.
                                if (choice.TryGetProperty("message", out System.Text.Json.JsonElement message) && message.TryGetProperty("content", out System.Text.Json.JsonElement content))
                                {
                                    string[] lns = content.GetString().Split("\n");

                                    int dataStart = -1;
                                    int dataEnd = -1;
                                    for (int i = 0; i < lns.Length; i++)
                                    {
                                        if (lns[i].StartsWith(@"```csv"))
                                        {
                                            dataStart = i + 1;
                                        }
                                        if (dataStart > -1)
                                        {
                                            if (lns[i].StartsWith(@"```"))
                                            {
                                                dataEnd = i - 1;
                                            }
                                        }
                                        else
                                        {
                                            logMessage.Add(lns[i]);
                                        }
                                    }
                                    if (dataStart >= 0 && dataEnd > dataStart && !string.IsNullOrEmpty(sOutputTo))
                                    {
                                        List<string> sCol = aeTable.Ae3x4vbK(lns[dataStart]);
                                        foreach (string msg in sCol)
                                        {
                                            resTable.addColumn(new List<string>(), msg);
                                        }
                                        for (int i = dataStart + 1; i <= dataEnd; i++)
                                        {
                                            List<string> cells = aeTable.Ae3x4vbK(lns[i]);
                                            for (int j = 0; j < sCol.Count; j++)
                                            {
                                                if (cells.Count > j)
                                                {
                                                    resTable.AexGG9z[j].Add(cells[j]);
                                                }
                                                else
                                                {
                                                    resTable.AexGG9z[j].Add(null);
                                                }
                                            }
                                        }
                                        // The row count comes from the first column after null
                                        // padding.
                                        resTable.Aek3xqV = resTable.AexGG9z[0].Count;
                                    }
                                    break;
                                }
                            }
                        }

                        if (root.TryGetProperty(@"usage", out System.Text.Json.JsonElement usage) && usage.TryGetProperty(@"total_tokens", out System.Text.Json.JsonElement oTotalToken))
                        {
                            int outValue = oTotalToken.GetInt32();
                            logMessage.Add(@"total_tokens=" + outValue.ToString());
                        }
                    }
                    else
                    {
                        return resx;
                    }
                }
                else if (sLLMEndpoint5 == @"ollama")
                {
                    // UserPrompt reaches this service only inside the single user message, before
                    // the system lines and the CSV.
                    string textx = sLLMUserPrompt + "\n" + string.Join("\n", sSystemInput) + "```csv\n" + string.Join("\n", sSheetColumns) + "```\n";

                    // The address is fixed to port 11434 on the local machine.
                    uri = @"http://localhost:11434/v1/chat/completions";
                    System.Collections.Specialized.NameValueCollection optionsx = new System.Collections.Specialized.NameValueCollection();
                    // The key is sent through optionsx as an "api-key" entry together with
                    // "api-version" "1", so null is passed as Ae3kkWK's key argument.
                    optionsx.Add(@"api-key", aeCore.Aexk1bx(sLLMAPIKey));
                    optionsx.Add(@"api-version", @"1");

                    System.Text.StringBuilder sbPosty = new System.Text.StringBuilder();
                    sbPosty.Append(@"{");
                    sbPosty.Append(@"""model"":""").Append(sLLMModel).Append(@""",");
                    if (!string.IsNullOrEmpty(sLLMMaxTokens))
                    {
                        sbPosty.Append(@"""max_tokens"":").Append(sLLMMaxTokens).Append(@",");
                    }
                    sbPosty.Append(@"""temperature"":0.2,");
                    sbPosty.Append(@"""messages"":[{");
                    // There is no system or developer message; everything goes in one user
                    // message.
                    sbPosty.Append(@"""role"":""user"",");
                    sbPosty.Append(@"""content"":""");
                    sbPosty.Append(System.Text.Json.JsonEncodedText.Encode(textx));
                    sbPosty.Append(@"""");
                    sbPosty.Append(@"}]}");

                    string resx = await aeCore.Ae3kkWK("POST", uri, null, optionsx, "application/json", sbPosty.ToString(), false, 300, result, cts);
                    if (!resx.StartsWith('!'))
                    {
                        using System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(resx);
                        System.Text.Json.JsonElement root = doc.RootElement;
                        // This reply is read from a top-level "content" array whose items carry
                        // "text", not from "choices". The first item with text is used.
                        if (root.TryGetProperty(@"content", out System.Text.Json.JsonElement contents))
                        {
                            foreach (System.Text.Json.JsonElement item in contents.EnumerateArray())
                            {
                                if (item.TryGetProperty(@"text", out System.Text.Json.JsonElement text))
                                {
                                    string[] lns = text.GetString().Split("\n");

                                    int dataStart = -1;
                                    int dataEnd = -1;
                                    for (int i = 0; i < lns.Length; i++)
                                    {
                                        if (lns[i].StartsWith(@"```csv"))
                                        {
                                            dataStart = i + 1;
                                        }
                                        if (dataStart > -1)
                                        {
                                            if (lns[i].StartsWith(@"```"))
                                            {
                                                dataEnd = i - 1;
                                            }
                                        }
                                        else
                                        {
                                            logMessage.Add(lns[i]);
                                        }
                                    }
                                    if (dataStart >= 0 && dataEnd > dataStart && !string.IsNullOrEmpty(sOutputTo))
                                    {
                                        List<string> sCol = aeTable.Ae3x4vbK(lns[dataStart]);
                                        foreach (string msg in sCol)
                                        {
                                            resTable.addColumn(new List<string>(), msg);
                                        }
                                        for (int i = dataStart + 1; i <= dataEnd; i++)
                                        {
                                            List<string> cells = aeTable.Ae3x4vbK(lns[i]);
                                            for (int j = 0; j < sCol.Count; j++)
                                            {
                                                if (cells.Count > j)
                                                {
                                                    resTable.AexGG9z[j].Add(cells[j]);
                                                }
                                                else
                                                {
                                                    resTable.AexGG9z[j].Add(null);
                                                }
                                            }
                                        }
                                        resTable.Aek3xqV = resTable.AexGG9z[0].Count;
                                    }
                                    break;
                                }
                            }
                        }

                        // The logged total is the value of usage.tokens.
                        if (root.TryGetProperty(@"usage", out System.Text.Json.JsonElement usage))
                        {
                            usage.TryGetProperty(@"tokens", out System.Text.Json.JsonElement tokenCount1);
                            usage.TryGetProperty(@"tokens", out System.Text.Json.JsonElement tokenCount2);
                            usage.TryGetProperty(@"tokens", out System.Text.Json.JsonElement tokenCount3);
                            if (usage.TryGetProperty(@"tokens", out System.Text.Json.JsonElement tokenCount4))
                            {
                                int addUp = 0;
                                addUp = addUp + tokenCount4.GetInt32();
                                logMessage.Add(@"total_tokens=" + addUp.ToString());
                            }
                        }
                    }
                    else
                    {
                        return resx;
                    }
                }

                // Once the command names a known service and the request does not return early,
                // the current table is replaced by a fresh aeTable, whatever the parse produced.
                table = new aeTable();
                // resTable gets columns only when OutputTo was set. So in this branch the reply's
                // CSV becomes the current table, and the log lines are kept apart in a one-column
                // table stored under the OutputTo key.
                if (resTable.AeJBQ6w.Count > 0)
                {
                    // AejJv fills the new table from the parsed resTable.
                    table.AejJv(resTable);
                    Aekxz5w[@"ᴁ Current Table"] = table;

                    if (!string.IsNullOrEmpty(sOutputTo))
                    {
                        aeTable resLog = new aeTable();
                        resLog.addColumn(logMessage.ToArray(), @"ALLM");

                        if (Aekxz5w.ContainsKey(sOutputTo))
                        {
                            // An existing entry under the same key is overwritten, not merged.
                            Aekxz5w[sOutputTo] = resLog;
                        }
                        else
                        {
                            Aekxz5w.Add(sOutputTo, resLog);
                        }
                    }
                }
                else
                {
                    // Without parsed columns, the current table holds only the log lines as column
                    // "ALLM": the reply text before any fence, plus the token count line if one
                    // was found.
                    table.addColumn(logMessage.ToArray(), @"ALLM");
                    Aekxz5w[@"ᴁ Current Table"] = table;
                }
            }
        }

        // Reached with result still null; errors have already been returned as the raw
        // '!'-prefixed reply.
        return result;
    }
}
