/*
 * Turns the current table into CSV text, sends it with configured instructions to one of five HTTP
 * endpoints picked by the base URL, and loads the reply back into the table store. AekGQy6Aync
 * reads its settings through Aex5w1b7y and Aeq0b6jw, resolving several through Ae5vYY, then writes
 * the chosen columns of the "ᴁ Current Table" entry of Aek3x1gV as CSV lines. Each endpoint branch
 * builds its own JSON body by hand, posts it through raldaDex.Aekv8yX and walks the reply text. In
 * that text, lines before a start marker become notes and a marked CSV block becomes a new table.
 * The shared Aek3x1gV dictionary is both read and written: the current table entry is replaced and
 * a destination entry may be created or overwritten.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged {
        /// <summary>
        /// All input comes from settings and from Aek3x1gV; only cts is passed in. A reply from
        /// Aekv8yX that starts with '!' is returned at once as the result. Every other path ends by
        /// returning ReturnMessage, which is never reassigned, so those paths return null.
        /// </summary>
        public async Task<string> AekGQy6Aync(CancellationToken cts) {
            // May return !ERROR
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table")) Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            
            // The entry was created with aeTable(this) just above if it was missing, so this
            // lookup cannot throw KeyNotFoundException on a first call.
            aeTable tableNew = Aek3x1gV["ᴁ Current Table"];
            string? ReturnMessage = null;
            
            // We load the request information
            string? baseUrl = Aex5w1b7y(raldaDex.g[569]);

            // The base URL goes through Ae5vYY only when the raldaDex.g[570] flag holds and the
            // URL is non-empty. Otherwise it is used as read, and the key lookup further down
            // decides whether any request is made.
            if (!string.IsNullOrEmpty(baseUrl) && AeJX2wv(raldaDex.g[570])) {
                baseUrl = await Ae5vYY(baseUrl, cts);
            }
            // Model and instructions always go through Ae5vYY with cts before use. Every branch
            // passes instructions to JsonEncodedText.Encode, which throws on null, so instructions
            // must resolve to a string. A null model becomes an empty value in the JSON bodies and
            // in the URL.
            string? model = await Ae5vYY(Aex5w1b7y(raldaDex.g[571]), cts);
            string? instructions = await Ae5vYY(Aex5w1b7y(raldaDex.g[572]), cts);
            List<string>? guidelines = Aeq0b6jw(raldaDex.g[573]);
            // A single guidelines entry is treated as a source to resolve. Its resolved text is
            // split on '\n' into one guideline per line: text "a\nb" gives [a, b], and a null
            // result gives an empty list. Two or more entries are used exactly as given.
            if (guidelines.Count == 1) {
                string? guidelinesText = await Ae5vYY(guidelines[0], cts);
                guidelines = guidelinesText?.Split("\n").ToList() ?? new List<string>();
            }

            string scriptGlobal = Aex5w1b7y(raldaDex.g[574]);
            // The global script text, when non-empty, becomes the last guideline, after any lines
            // that came from the resolved source.
            if (!string.IsNullOrEmpty(scriptGlobal)) guidelines.Add(scriptGlobal);
            // tableDestinationName gates the whole reply-to-table step. When it is empty, no reply
            // table is ever built and the current table ends up as the notes column alone.
            string tableDestinationName = Aex5w1b7y(raldaDex.g[575]);
            // This value is spliced into every request body unquoted and unchecked, so it has to
            // read as a JSON number.
            string globalMaxTokens = Aex5w1b7y(raldaDex.g[576]);
            
            // bundle collects CSV lines with the header first. If both column settings are empty
            // it stays empty, and the request then carries an empty csv block, "```csv\n```\n".
            List<string> bundle = [];
            List<string> columnsBundle = Aeq0b6jw(raldaDex.g[577]);

            // Selection by header name: a column is exported when its header appears in
            // columnsBundle. Output follows table order, not list order, and listed names with no
            // matching column are ignored.
            if (columnsBundle.Count > 0) {
                var headerRow = new StringBuilder();
                for (var c = 0; c < tableNew.Ae5jBY2g.Count; c++) {
                    if (columnsBundle.Contains(tableNew.Ae5jBY2g[c])) {
                        if (headerRow.Length > 0) headerRow.Append(',');
                        var header = tableNew.Ae5jBY2g[c];
                        // Escape header if it contains a comma or a quote
                        if (header.IndexOf('"') + header.IndexOf(',') > -2) {
                            // The test above works because IndexOf returns -1 for an absent
                            // character, so the sum is -2 only when the header has neither a quote
                            // nor a comma. For header ab"c the sum is 2 + (-1) = 1, so it is
                            // written as "ab""c", with the inner quote doubled and the whole value
                            // quoted.
                            headerRow.Append('"').Append(header.Replace($"{"\""}", $"{"\""}{"\""}")).Append('"');
                        } else {
                            headerRow.Append(header);
                        }
                    }
                }
                // The header line is added even when no header matched, in which case the first
                // CSV line is empty.
                bundle.Add(headerRow.ToString());
                
                // AeKk5zj is used as the row count. Every row index from 0 up to it is read from
                // the per-column arrays, which therefore must each have at least that many
                // entries.
                for (var r = 0; r < tableNew.AeKk5zj; r++) {
                    var rowBuilder = new StringBuilder();
                    for (var c = 0; c < tableNew.Ae5jBY2g.Count; c++) {
                        if (columnsBundle.Contains(tableNew.Ae5jBY2g[c])) {
                            if (rowBuilder.Length > 0) rowBuilder.Append(',');
                            // The column's type code in Aex1kqV picks which storage array is read:
                            // 1 is text, 2 is number and 3 is date. Any other code writes nothing,
                            // leaving an empty field between the commas so later columns keep
                            // their positions.
                            var columnType = tableNew.Aex1kqV[c];
                            switch (columnType) {
                                case 1: {
                                    // Text cells use the same quote-and-comma rule as headers. An
                                    // empty or null cell gives an empty field.
                                    string cellValueString = tableNew.AexY4v6q[c][r];
                                    if (!string.IsNullOrEmpty(cellValueString)) {
                                        // Escape the cell if it contains a comma or quote
                                        if (cellValueString.IndexOf('"') + cellValueString.IndexOf(',') > -2) {
                                            rowBuilder.Append('"').Append(cellValueString.Replace($"{"\""}", $"{"\""}{"\""}")).Append('"');
                                        } else {
                                            rowBuilder.Append(cellValueString);
                                        }
                                    }

                                    break;
                                }
                                case 2: {
                                    double? cellValueDouble = tableNew.Ae0j2g9zz[c][r];
                                    // InvariantCulture always prints a period as the decimal
                                    // separator. A value such as 1234.5 therefore never gains a
                                    // comma that would split the CSV field, whatever the machine's
                                    // culture.
                                    if (cellValueDouble.HasValue) rowBuilder.Append(cellValueDouble.Value.ToString(CultureInfo.InvariantCulture));
                                    break;
                                }
                                case 3: {
                                    DateTime? cellValueDate = tableNew.Ae7x2yXJ[c][r];
                                    if (cellValueDate.HasValue) {
                                        // The time of day is dropped. Only a four-digit year, a
                                        // two-digit month and a two-digit day, joined by hyphens,
                                        // reach the CSV.
                                        var cellValueShort = cellValueDate.Value.ToString($"{"yyyy"}-{"MM"}-{"dd"}");
                                        rowBuilder.Append(cellValueShort);
                                    }

                                    break;
                                }
                            }
                        }
                    }

                    // Only a row that produced no characters at all is dropped. With one selected
                    // column, a row whose cell is empty or null is skipped. With two or more
                    // columns, the separating comma keeps even an all-empty row, as a line such as
                    // ",".
                    if (rowBuilder.Length > 0) bundle.Add(rowBuilder.ToString());
                }
            } else {
                // Entries here are compared with raldaDex.IndexToLetters of each column position,
                // not with header names.
                var columnsNamedInBundle = Aeq0b6jw(raldaDex.g[578]);
                // This selection runs only when the header-name list is empty, so the two ways of
                // choosing columns never combine.
                if (columnsNamedInBundle.Count > 0) {
                    var headerRow = new StringBuilder();
                    for (var c = 0; c < tableNew.Ae5jBY2g.Count; c++) {
                        // Escaping, type codes and row rules match the name-based branch. Only the
                        // membership test differs: for example, the first column is exported when
                        // IndexToLetters(0) appears in the list.
                        if (columnsNamedInBundle.Contains(raldaDex.IndexToLetters(c))) {
                            if (headerRow.Length > 0) headerRow.Append(',');
                            var header = tableNew.Ae5jBY2g[c];
                            // Escape header if it contains a comma or a quote
                            if (header.IndexOf('"') + header.IndexOf(',') > -2) {
                                headerRow.Append('"').Append(header.Replace($"{"\""}", $"{"\""}{"\""}")).Append('"');
                            } else {
                                headerRow.Append(header);
                            }
                        }
                    }

                    bundle.Add(headerRow.ToString());
                    for (var r = 0; r < tableNew.AeKk5zj; r++) {
                        var rowBuilder = new StringBuilder();
                        for (var c = 0; c < tableNew.Ae5jBY2g.Count; c++) {
                            if (columnsNamedInBundle.Contains(raldaDex.IndexToLetters(c))) {
                                if (rowBuilder.Length > 0) rowBuilder.Append(',');
                                var columnType = tableNew.Aex1kqV[c];
                                switch (columnType) {
                                    case 1: {
                                        string cellValueString = tableNew.AexY4v6q[c][r];
                                        if (!string.IsNullOrEmpty(cellValueString)) {
                                            if (cellValueString.IndexOf('"') + cellValueString.IndexOf(',') > -2) {
                                                rowBuilder.Append('"').Append(cellValueString.Replace($"{"\""}", $"{"\""}{"\""}")).Append('"');
                                            } else {
                                                rowBuilder.Append(cellValueString);
                                            }
                                        }

                                        break;
                                    }
                                    case 2: {
                                        double? cellValueDouble = tableNew.Ae0j2g9zz[c][r];
                                        if (cellValueDouble.HasValue) rowBuilder.Append(cellValueDouble.Value.ToString(CultureInfo.InvariantCulture));
                                        break;
                                    }
                                    case 3: {
                                        DateTime? cellValueDate = tableNew.Ae7x2yXJ[c][r];
                                        if (cellValueDate.HasValue) {
                                            var cellValueDateString = cellValueDate.Value.ToString($"{"yyyy"}-{"MM"}-{"dd"}");
                                        
                                            rowBuilder.Append(cellValueDateString);
                                        }

                                        break;
                                    }
                                }
                            }
                        }

                        if (rowBuilder.Length > 0) bundle.Add(rowBuilder.ToString());
                    }
                }
            }
            
            // Now, there are currently different API request methods
            AexY6bW tableCombined = new AexY6bW();
            // headerRows gathers every reply line that comes before the table's start marker, plus
            // a final token-usage line when the reply reports one. It becomes the single notes
            // column written at the end.
            List<string> headerRows = [];
            
            // Ae5kZy0v.AeQxVb supplies the key for this base URL. Nothing is sent, and the current
            // table stays as it was, unless there is a key and the URL contains the
            // raldaDex.Aekbg1g marker.
            string? apiKey = Ae5kZy0v.AeQxVb(baseUrl);
            if (!string.IsNullOrEmpty(apiKey) && baseUrl != null && baseUrl.Contains(raldaDex.Aekbg1g)) {

                // Everything from the first occurrence of the marker onward is cut off. The
                // remaining prefix alone picks the request branch, by exact match against five
                // settings. A prefix that matches none of them sends nothing, yet the current
                // table is still replaced at the end by an empty notes column.
                var baseUrlNoKey = baseUrl.Substring(0, baseUrl.IndexOf(raldaDex.Aekbg1g));
                
                // Check if it is for Open AI API
                if (baseUrlNoKey == raldaDex.g[579]) {
                    
                    // The guidelines run straight into the csv fence with no line break between
                    // them. Guidelines [x, y] and bundle [A,B and 1,2] give
                    // "x\ny```csv\nA,B\n1,2```\n". In this branch the instructions travel
                    // separately, in the developer message.
                    var outputInstructions = string.Join("\n", guidelines) + "```csv\n" + string.Join("\n", bundle) + "```\n";

                    var outputUrl = raldaDex.g[580];
                    var outputHeaders = new NameValueCollection();
                    
                    // The body is assembled as text. The model is inserted without escaping, while
                    // both message texts pass through JsonEncodedText.Encode, which escapes
                    // quotes, backslashes and control characters so that CSV content cannot break
                    // the JSON string.
                    var sb = new StringBuilder();
                    sb.Append(raldaDex.g[217]);
                    sb.Append("\"model\":\"").Append(model).Append("\",");
                    // The token limit field is written only when a limit is set. When it is
                    // absent, the body has no limit field at all.
                    if (!string.IsNullOrEmpty(globalMaxTokens)) sb.Append("\"max_completion_tokens\":").Append(globalMaxTokens).Append(raldaDex.g[218]);
                    sb.Append("\"temperature\":0.2,");
                    sb.Append("\"messages\":[{");
                    sb.Append($"{"\""}role{"\""}:{"\""}developer{"\""},");
                    sb.Append($"{"\""}content{"\""}:{"\""}").Append(JsonEncodedText.Encode(instructions)).Append($"{"\""}");
                    sb.Append(raldaDex.g[581]);
                    sb.Append($"{"\""}role{"\""}:{"\""}user{"\""},");
                    sb.Append($"{"\""}content{"\""}:{"\""}").Append(JsonEncodedText.Encode(outputInstructions)).Append($"{"\""}");
                    sb.Append(raldaDex.g[220]);
                    sb.Append(raldaDex.g[219]);

                    // For this endpoint the key is handed to Aekv8yX directly, and the header
                    // collection stays empty.
                    string outputJson = await raldaDex.Aekv8yX("POST", outputUrl, apiKey, outputHeaders, "application/json", sb.ToString(), false, 300, raldaDex.g[582], cts);
                    
                    // Check for error
                    if (outputJson.StartsWith('!')) return outputJson;

                    // Any reply not starting with '!' is parsed as JSON, and text that is not
                    // valid JSON makes Parse throw. The using declaration keeps the document alive
                    // to the end of the branch, which the JsonElement values read below depend on.
                    using var outputDocument = JsonDocument.Parse(outputJson);
                    var outputRoot = outputDocument.RootElement;
                                
                    if (
                        outputRoot.TryGetProperty(raldaDex.g[583], out var outputChoicesProp))
                    {
                        // Choices are scanned in order. The loop breaks after the first choice
                        // that has both the message and the content property, so later choices are
                        // never read, even when the first one held no table.
                        var outputChoices = outputChoicesProp.EnumerateArray();
                        foreach (var outputChoice in outputChoices)
                        {
                            if (outputChoice.TryGetProperty(raldaDex.g[584], out var outputMessageProp) && outputMessageProp.TryGetProperty(raldaDex.g[585], out var outputContentProp))
                            {
                                // The text is split on '\n' only. A '\r' before each break
                                // therefore stays at the line end and is carried into headerRows
                                // and into the last parsed cell.
                                var outputString = outputContentProp.GetString().Split("\n");
                                var tableStart = -1;
                                var tableFinish = -1;
                                // Lines before the start-marker line go to headerRows. The marker
                                // line sets tableStart to the next index, and from then on every
                                // line starting with the end marker moves tableFinish to the line
                                // before it, so the last end marker wins. For lines [note, start,
                                // "A,B", "1,2", end], headerRows is [note], tableStart is 2 and
                                // tableFinish is 3.
                                for (var rr = 0; rr < outputString.Length; rr++)
                                {
                                    if (outputString[rr] != null)
                                    {
                                        if (outputString[rr].StartsWith(raldaDex.g[586])) tableStart = rr + 1;
                                        if (tableStart > -1)
                                        {
                                            if (outputString[rr].StartsWith(raldaDex.g[587])) tableFinish = rr - 1;
                                        }
                                        else
                                        {
                                            headerRows.Add(outputString[rr]);
                                        }
                                        // No else since we do nothing for rows once we have the table
                                    
                                    }
                                }

                                // The block must have a header line and at least one data line. A
                                // start marker, a header and an end marker give tableFinish equal
                                // to tableStart and are rejected. A block with no end marker
                                // leaves tableFinish at -1 and is rejected too.
                                if (tableFinish > 0 && tableFinish > tableStart && !string.IsNullOrEmpty(tableDestinationName)) {
                                    // Column names come from the first line inside the block,
                                    // split by aeTable.AeXbxV. Each name becomes an empty column
                                    // of tableCombined, in the same order.
                                    var columnHeaderList = aeTable.AeXbxV(outputString[tableStart]);
                                    foreach (var header in columnHeaderList) {
                                        tableCombined.addColumn([], header);
                                    }

                                    // Each data line is split the same way and fitted to the
                                    // header width: short rows are padded with null and surplus
                                    // cells are dropped. With headers A,B and a line holding only
                                    // 7, the row becomes [7, null].
                                    for (int tableRow = tableStart + 1; tableRow <= tableFinish; tableRow++)
                                    {
                                        var out0 = aeTable.AeXbxV(outputString[tableRow]);
                                        for (int headerCount = 0; headerCount < columnHeaderList.Count; headerCount++)
                                        {
                                            if (out0.Count > headerCount)
                                            {
                                                tableCombined.AekZBg[headerCount].Add(out0[headerCount]);
                                            }
                                            else
                                            {
                                                tableCombined.AekZBg[headerCount].Add(null);
                                            }
                                        }
                                    }
                                    // The row count is taken from the first column. Every column
                                    // received exactly one value per data line, so all columns
                                    // share that length.
                                    tableCombined.AeKk5zj = tableCombined.AekZBg[0].Count;
                                }
                                break;
                            }
                        }
                    }
                    
                    // Token usage, when reported, is added after the notes as one more line: the
                    // raldaDex.g[590] prefix followed by the total.
                    if (outputRoot.TryGetProperty(raldaDex.g[588], out var outputUsageProp) && outputUsageProp.TryGetProperty(raldaDex.g[589], out var outputTotalTokensProp)) {
                        var tokensTotal = outputTotalTokensProp.GetInt32();
                        headerRows.Add(raldaDex.g[590] + tokensTotal);
                    }

                }
                // Or Anthropic
                else if (
                    baseUrlNoKey == raldaDex.g[591])
                {
                    // This branch has no separate system message. Instructions, a line break and
                    // the guidelines open the single user message, followed by the csv fence, just
                    // as in the first branch.
                    var output = instructions + "\n" + string.Join("\n", guidelines) + "```csv\n" + string.Join("\n", bundle) + "```\n";

                    var outputUrl = raldaDex.g[592];
                    var outputHeaders = new NameValueCollection();
                    // The key goes in a header built with raldaDex.AeXv0xk, and null is passed as
                    // the key argument below.
                    outputHeaders.Add(raldaDex.g[593], raldaDex.AeXv0xk(apiKey));
                    outputHeaders.Add(raldaDex.g[594], raldaDex.g[595]);
                    
                    var sb = new StringBuilder();
                    sb.Append(raldaDex.g[217]);
                    sb.Append("\"model\":\"").Append(model).Append("\",");
                    // The limit field is named max_tokens here.
                    if (!string.IsNullOrEmpty(globalMaxTokens)) sb.Append("\"max_tokens\":").Append(globalMaxTokens).Append(raldaDex.g[218]);
                    sb.Append("\"temperature\":0.2,");
                    sb.Append("\"messages\":[{");
                    sb.Append($"{"\""}role{"\""}:{"\""}user{"\""},");
                    sb.Append($"{"\""}content{"\""}:{"\""}").Append(JsonEncodedText.Encode(output)).Append($"{"\""}");
                    sb.Append(raldaDex.g[220]);
                    sb.Append(raldaDex.g[219]);

                    string outputJson = await raldaDex.Aekv8yX("POST", outputUrl, null, outputHeaders, "application/json", sb.ToString(), false, 300, raldaDex.g[596], cts);

                    // Check for error
                    if (outputJson.StartsWith('!')) return outputJson;

                    using var outputDocument = JsonDocument.Parse(outputJson);
                    var outputRoot = outputDocument.RootElement;
                                
                    // The reply's content property is read as an array. The first element carrying
                    // the raldaDex.g[597] property supplies the text, and the break after it skips
                    // the remaining elements.
                    if (
                        outputRoot.TryGetProperty(raldaDex.g[585], out var outputContentProp))
                    {
                        var outputContents = outputContentProp.EnumerateArray();
                        foreach (var outputContent in outputContents)
                        {
                            if (outputContent.TryGetProperty(raldaDex.g[597], out var outputTextProp))
                            {
                                // From here on, the marker scan, the block check and the padding
                                // of short rows work exactly as in the first branch.
                                var outputString = outputTextProp.GetString().Split("\n");
                                var tableStart = -1;
                                var tableFinish = -1;
                                for (var rr = 0; rr < outputString.Length; rr++)
                                {
                                    if (outputString[rr].StartsWith(raldaDex.g[586])) tableStart = rr + 1;
                                    if (tableStart > -1)
                                    {
                                        if (outputString[rr].StartsWith(raldaDex.g[587])) tableFinish = rr - 1;
                                    }
                                    else
                                    {
                                        headerRows.Add(outputString[rr]);
                                    }
                                }

                                if (tableFinish > 0 && tableFinish > tableStart && !string.IsNullOrEmpty(tableDestinationName)) {
                                    var columnHeaderList = aeTable.AeXbxV(outputString[tableStart]);
                                    foreach (var header in columnHeaderList) {
                                        tableCombined.addColumn([], header);
                                    }

                                    for (int tableRow = tableStart + 1; tableRow <= tableFinish; tableRow++)
                                    {
                                        var out0 = aeTable.AeXbxV(outputString[tableRow]);
                                        for (int headerCount = 0; headerCount < columnHeaderList.Count; headerCount++)
                                        {
                                            if (out0.Count > headerCount)
                                            {
                                                tableCombined.AekZBg[headerCount].Add(out0[headerCount]);
                                            }
                                            else
                                            {
                                                tableCombined.AekZBg[headerCount].Add(null);
                                            }
                                        }
                                    }
                                    tableCombined.AeKk5zj = tableCombined.AekZBg[0].Count;
                                }
                                break;
                            }
                        }
                    }
                    // The count under raldaDex.g[598] is the only figure written to headerRows.
                    // tokensTotal starts at zero, so the note carries exactly that count.
                    if (outputRoot.TryGetProperty(raldaDex.g[588], out var outputUsageProp))
                    {
                        outputUsageProp.TryGetProperty(raldaDex.g[598], out var tokenCountProp1);
                        outputUsageProp.TryGetProperty(raldaDex.g[598], out var tokenCountProp2);
                        outputUsageProp.TryGetProperty(raldaDex.g[598], out var tokenCountProp3);
                        if (outputUsageProp.TryGetProperty(raldaDex.g[598], out var tokenCountProp4))
                        {
                            var tokensTotal = 0;
                            tokensTotal += tokenCountProp4.GetInt32();
                            headerRows.Add(raldaDex.g[590] + tokensTotal);
                        }
                    }
                }
                else if (
                    baseUrlNoKey == raldaDex.g[599])
                {
                    // Instructions open the user text here, as in the second branch, and are also
                    // sent again as a separate system message below.
                    var output = instructions + "\n" + string.Join("\n", guidelines) + "```csv\n" + string.Join("\n", bundle) + "```\n";
                    
                    var url = raldaDex.g[600];
                    var headers = new NameValueCollection();
                    
                    var outputSb = new StringBuilder();
                    outputSb.Append(raldaDex.g[217]);
                    // The model is interpolated straight into the JSON string without escaping,
                    // the same as in the other branches.
                    outputSb.Append($"{"\""}model{"\""}:{"\""}{model}{"\""},");
                    if (!string.IsNullOrEmpty(globalMaxTokens)) outputSb.Append($"{"\""}max_tokens{"\""}:").Append(globalMaxTokens).Append(raldaDex.g[218]);
                    outputSb.Append("\"temperature\":0.2,");
                    outputSb.Append($"{"\""}messages{"\""}:[{"{"}");
                    outputSb.Append($"{"\""}role{"\""}:{"\""}system{"\""},");
                    outputSb.Append($"{"\""}content{"\""}:{"\""}").Append(JsonEncodedText.Encode(instructions)).Append($"{"\""}");
                    outputSb.Append(raldaDex.g[581]);
                    outputSb.Append($"{"\""}role{"\""}:{"\""}user{"\""},");
                    outputSb.Append($"{"\""}content{"\""}:{"\""}").Append(JsonEncodedText.Encode(output)).Append($"{"\""}");
                    outputSb.Append(raldaDex.g[220]);
                    outputSb.Append(raldaDex.g[219]);

                    // The key is passed directly to Aekv8yX, and the reply is read with the same
                    // choices, message and content path as the first branch.
                    string outputJson = await raldaDex.Aekv8yX("POST", url, apiKey, headers, "application/json", outputSb.ToString(), false, 300, raldaDex.g[601], cts);

                    // Check for error
                    if (outputJson.StartsWith('!')) return outputJson;

                    using var outputDocument = JsonDocument.Parse(outputJson);
                    var outputRoot = outputDocument.RootElement;
                                
                    if (
                        outputRoot.TryGetProperty(raldaDex.g[583], out var outputChoicesProp))
                    {
                        var outputChoices = outputChoicesProp.EnumerateArray();
                        foreach (var outputChoice in outputChoices)
                        {
                            if (outputChoice.TryGetProperty(raldaDex.g[584], out var outputMessageProp) && outputMessageProp.TryGetProperty(raldaDex.g[585], out var outputContentProp))
                            {
                                var outputString = outputContentProp.GetString().Split("\n");
                                var tableStart = -1;
                                var tableFinish = -1;
                                for (var rr = 0; rr < outputString.Length; rr++)
                                {
                                    if (outputString[rr].StartsWith(raldaDex.g[586])) tableStart = rr + 1;
                                    if (tableStart > -1)
                                    {
                                        if (outputString[rr].StartsWith(raldaDex.g[587])) tableFinish = rr - 1;
                                    }
                                    else
                                    {
                                        headerRows.Add(outputString[rr]);
                                    }
                                }

                                if (tableFinish > 0 && tableFinish > tableStart && !string.IsNullOrEmpty(tableDestinationName)) {
                                    var columnHeaderList = aeTable.AeXbxV(outputString[tableStart]);
                                    foreach (var header in columnHeaderList) {
                                        tableCombined.addColumn([], header);
                                    }

                                    for (int tableRow = tableStart + 1; tableRow <= tableFinish; tableRow++)
                                    {
                                        var out0 = aeTable.AeXbxV(outputString[tableRow]);
                                        for (int headerCount = 0; headerCount < columnHeaderList.Count; headerCount++)
                                        {
                                            if (out0.Count > headerCount)
                                            {
                                                tableCombined.AekZBg[headerCount].Add(out0[headerCount]);
                                            }
                                            else
                                            {
                                                tableCombined.AekZBg[headerCount].Add(null);
                                            }
                                        }
                                    }
                                    tableCombined.AeKk5zj = tableCombined.AekZBg[0].Count;
                                }
                                break;
                            }
                        }
                    }
                    if (outputRoot.TryGetProperty(raldaDex.g[588], out var usageProp) && usageProp.TryGetProperty(raldaDex.g[589], out var outputTotalTokensProp))
                    {
                        var tokensTotal = outputTotalTokensProp.GetInt32();
                        headerRows.Add(raldaDex.g[590] + tokensTotal);
                    }

                }
                // Or Google
                else if (
                            baseUrlNoKey == raldaDex.g[602])
                {
                    // The user text leaves instructions out. They are sent only in
                    // systemInstruction further down.
                    var output = string.Join("\n", guidelines) + "```csv\n" + string.Join("\n", bundle) + "```\n";
                    
                    // The model and the key go into the URL, the key through raldaDex.AeXv0xk.
                    // Neither is URL-escaped, and null is passed as the key argument below.
                    string url = $"{raldaDex.g[603]}{model}{raldaDex.g[604]}{raldaDex.AeXv0xk(apiKey)}";
                    
                    var headers = new NameValueCollection();

                    var outputSb = new StringBuilder();
                    // The text is nested under contents and parts. The limit and temperature sit
                    // inside generationConfig, and the model appears in the body with a models/
                    // prefix as well as in the URL.
                    outputSb.Append(raldaDex.g[217]);
                    outputSb.Append($"{"\""}contents{"\""}:[");
                    outputSb.Append($"{"{"}{"\""}parts{"\""}:[");
                    outputSb.Append($"{"{"}{"\""}text{"\""}:{"\""}").Append(JsonEncodedText.Encode(output)).Append($"{"\""}{"}"}");
                    outputSb.Append(raldaDex.g[224]);
                    outputSb.Append(raldaDex.g[605]);
                    outputSb.Append($"{"\""}model{"\""}:{"\""}models/{model}{"\""},");
                    outputSb.Append($"{"\""}generationConfig{"\""}:{"{"}");
                    if (!string.IsNullOrEmpty(globalMaxTokens)) {
                        outputSb.Append($"{"\""}maxOutputTokens{"\""}:").Append(globalMaxTokens);
                        outputSb.Append(raldaDex.g[218]);
                    }
                    // This brace closes generationConfig whether or not maxOutputTokens was
                    // written before it.
                    outputSb.Append($"{"\""}temperature{"\""}:0.2{"}"},");
                    outputSb.Append($"{"\""}systemInstruction{"\""}:");
                    outputSb.Append($"{"{"}{"\""}parts{"\""}:[");
                    outputSb.Append($"{"{"}{"\""}text{"\""}:{"\""}").Append(JsonEncodedText.Encode(instructions)).Append($"{"\""}{"}"}");
                    outputSb.Append(raldaDex.g[224]);
                    outputSb.Append(raldaDex.g[219]);
                    
                    // No key argument is passed here, because the key already travels in the URL.
                    string outputJson = await raldaDex.Aekv8yX("POST", url, null, headers, "application/json", outputSb.ToString(), false, 300, raldaDex.g[606], cts);

                    // Check for error
                    if (outputJson.StartsWith('!')) return outputJson;

                    using var outputDocument = JsonDocument.Parse(outputJson);
                    var outputRoot = outputDocument.RootElement;
                    
                    // Every candidate that has content and parts is read. The break below leaves
                    // only the loop over parts, so the outer loop goes on and each such candidate
                    // adds its leading lines to headerRows.
                    if (outputRoot.TryGetProperty(raldaDex.g[607], out var outputCandidatesProp))
                    {
                        var outputChoices = outputCandidatesProp.EnumerateArray();
                        foreach (var outputChoice in outputChoices)
                        {
                            if (outputChoice.TryGetProperty(raldaDex.g[585], out var outputContentProp) && outputContentProp.TryGetProperty(raldaDex.g[608], out var outputPartsProp))
                            {
                                var outputChoicePartsPropEnum = outputPartsProp.EnumerateArray();
                                foreach (var outputChoicePartsProp in outputChoicePartsPropEnum)
                                {
                                    if (outputChoicePartsProp.TryGetProperty(raldaDex.g[597], out var outputTextProp))
                                    {
                                        var outputString = outputTextProp.GetString().Split("\n");
                                        var tableStart = -1;
                                        var tableFinish = -1;
                                        for (var rr = 0; rr < outputString.Length; rr++) {
                                            if (outputString[rr].StartsWith(raldaDex.g[586])) tableStart = rr + 1;
                                            if (tableStart > -1) {
                                                if (outputString[rr].StartsWith(raldaDex.g[587])) tableFinish = rr - 1;
                                            }
                                            else {
                                                headerRows.Add(outputString[rr]);
                                            }
                                        }

                                        if (tableFinish > 0 && tableFinish > tableStart && !string.IsNullOrEmpty(tableDestinationName)) {
                                            var columnHeaderList = aeTable.AeXbxV(outputString[tableStart]);
                                            foreach (var header in columnHeaderList) {
                                                tableCombined.addColumn([], header);
                                            }
                                            for (int tableRow = tableStart + 1; tableRow <= tableFinish; tableRow++) {
                                                var out0 = aeTable.AeXbxV(outputString[tableRow]);
                                                for (int headerCount = 0; headerCount < columnHeaderList.Count; headerCount++) {
                                                    if (out0.Count > headerCount) {
                                                        tableCombined.AekZBg[headerCount].Add(out0[headerCount]);
                                                    } else {
                                                        tableCombined.AekZBg[headerCount].Add(null);
                                                    }
                                                }
                                            }
                                            tableCombined.AeKk5zj = tableCombined.AekZBg[0].Count;
                                        }
                                        break;

                                    }
                                }
                            }
                        }
                    }
                    // The total is read from the raldaDex.g[609] and g[610] properties rather than
                    // the keys the other branches use, and it is written with the same prefix.
                    if (outputRoot.TryGetProperty(raldaDex.g[609], out var candidatesProp) && candidatesProp.TryGetProperty(raldaDex.g[610], out var outputTotalTokenCountProp))
                    {
                        var tokensTotal = outputTotalTokenCountProp.GetInt32();
                        
                        headerRows.Add(raldaDex.g[590] + tokensTotal);
                    }

                }
                else if (
                    baseUrlNoKey == raldaDex.g[611])
                {
                    // Instructions go only into the system message, while guidelines and the csv
                    // block make up the user text.
                    var output = string.Join("\n", guidelines) + "```csv\n" + string.Join("\n", bundle) + "```\n";
                    
                    var url = raldaDex.g[612];
                    var headers = new NameValueCollection();
                    
                    // This body sends no temperature and ends by setting stream to false. The
                    // limit uses max_completion_tokens.
                    var outputSb = new StringBuilder();
                    outputSb.Append(raldaDex.g[217]);
                    outputSb.Append($"{"\""}model{"\""}:{"\""}{model}{"\""},");
                    if (!string.IsNullOrEmpty(globalMaxTokens)) outputSb.Append($"{"\""}max_completion_tokens{"\""}:").Append(globalMaxTokens).Append(raldaDex.g[218]);
                    outputSb.Append($"{"\""}messages{"\""}:[{"{"}");
                    outputSb.Append($"{"\""}role{"\""}:{"\""}system{"\""},");
                    outputSb.Append($"{"\""}content{"\""}:{"\""}").Append(JsonEncodedText.Encode(instructions)).Append($"{"\""}");
                    outputSb.Append(raldaDex.g[581]);
                    outputSb.Append($"{"\""}role{"\""}:{"\""}user{"\""},");
                    outputSb.Append($"{"\""}content{"\""}:{"\""}").Append(JsonEncodedText.Encode(output)).Append($"{"\""}");
                    // This literal closes the message object and the array itself, where the other
                    // branches append raldaDex.g[220] instead.
                    outputSb.Append("}],\"stream\":false");
                    outputSb.Append(raldaDex.g[219]);
                    
                    
                    // The key is passed directly, and the reply is parsed with the same choices
                    // path and usage keys as the first branch.
                    string outputJson = await raldaDex.Aekv8yX("POST", url, apiKey, headers, "application/json", outputSb.ToString(), false, 300, raldaDex.g[613], cts);

                    // Check for error
                    if (outputJson.StartsWith('!')) return outputJson;

                    using var outputDocument = JsonDocument.Parse(outputJson);
                    var outputRoot = outputDocument.RootElement;
                                
                    if (
                        outputRoot.TryGetProperty(raldaDex.g[583], out var outputChoicesProp))
                    {
                        var outputChoices = outputChoicesProp.EnumerateArray();
                        foreach (var outputChoice in outputChoices)
                        {
                            if (outputChoice.TryGetProperty(raldaDex.g[584], out var outputMessageProp) && outputMessageProp.TryGetProperty(raldaDex.g[585], out var outputContentProp))
                            {
                                var outputString = outputContentProp.GetString().Split("\n");
                                var tableStart = -1;
                                var tableFinish = -1;
                                for (var rr = 0; rr < outputString.Length; rr++)
                                {
                                    if (outputString[rr].StartsWith(raldaDex.g[586])) tableStart = rr + 1;
                                    if (tableStart > -1)
                                    {
                                        if (outputString[rr].StartsWith(raldaDex.g[587])) tableFinish = rr - 1;
                                    }
                                    else
                                    {
                                        headerRows.Add(outputString[rr]);
                                    }
                                }

                                if (tableFinish > 0 && tableFinish > tableStart && !string.IsNullOrEmpty(tableDestinationName)) {
                                    var columnHeaderList = aeTable.AeXbxV(outputString[tableStart]);
                                    foreach (var header in columnHeaderList) {
                                        tableCombined.addColumn([], header);
                                    }

                                    for (int tableRow = tableStart + 1; tableRow <= tableFinish; tableRow++)
                                    {
                                        var out0 = aeTable.AeXbxV(outputString[tableRow]);
                                        for (int headerCount = 0; headerCount < columnHeaderList.Count; headerCount++)
                                        {
                                            if (out0.Count > headerCount)
                                            {
                                                tableCombined.AekZBg[headerCount].Add(out0[headerCount]);
                                            }
                                            else
                                            {
                                                tableCombined.AekZBg[headerCount].Add(null);
                                            }
                                        }
                                    }
                                    tableCombined.AeKk5zj = tableCombined.AekZBg[0].Count;
                                }
                                break;
                            }
                        }
                    }
                    if (outputRoot.TryGetProperty(raldaDex.g[588], out var outputUsageProp) && outputUsageProp.TryGetProperty(raldaDex.g[589], out var outputTotalTokensProp))
                    {
                        var tokensTotal = outputTotalTokensProp.GetInt32();
                        headerRows.Add($"{raldaDex.g[590]}{tokensTotal}");
                    }
                }

                // Now set the table
                // Now we need to see what we got
                aeTable newTable = new aeTable();
                // A reply table counts as found only when the block produced columns, which
                // already required tableDestinationName to be non-empty. The test on that name
                // just below is therefore always true whenever it is reached.
                if (tableCombined.Ae5jBY2g.Count > 0) {
                    // Combined bundle
                    newTable.AejXJ(tableCombined);
                    // newTable is filled from tableCombined through AejXJ and replaces the current
                    // table. The notes, including any token line, go to a separate one-column
                    // table under tableDestinationName, overwriting any existing entry of that
                    // name.
                    Aek3x1gV["ᴁ Current Table"] = newTable;
                    if (!string.IsNullOrEmpty(tableDestinationName)) {
                        aeTable headerTable = new aeTable();
                        headerTable.addColumn(headerRows.ToArray(), raldaDex.g[614]);
                        if (Aek3x1gV.ContainsKey(tableDestinationName)) {
                            Aek3x1gV[tableDestinationName] = headerTable;
                        } else {
                            Aek3x1gV.Add(tableDestinationName, headerTable);
                        }
                    }
                } else {
                    // Assume it's just the header
                    newTable.addColumn(headerRows.ToArray(), raldaDex.g[614]);
                    // With no reply table, the current table is replaced by the notes column
                    // alone, even when that column is empty, so the earlier table data no longer
                    // sits under this key.
                    Aek3x1gV["ᴁ Current Table"] = newTable;
                }
            }
            return ReturnMessage;
        }
    }
}
