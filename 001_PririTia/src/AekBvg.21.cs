/*
 * Sends chosen columns of the current table to a chat-style language model over HTTP and turns the
 * reply back into tables. Settings are read through aeCore.g indexes, and some are evaluated as
 * dynamic strings. The selected columns of the table stored under "ᴁ Current Table" are written
 * out as CSV text and wrapped in a JSON body whose shape depends on the prefix of the API setting.
 * The reply is split into free text and a fenced CSV block. A parsed block becomes the new current
 * table, with the free text and prompt-token count going to a separately named table; without a
 * parsed block, the free text alone becomes the current table.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using ExcelDna.Integration;

namespace PririTia
{
public partial class AekBvg : INotifyPropertyChanged
{
  /// <summary>
  /// Works on the shared Ae3kJ6vk table dictionary and replaces entries in it as a side effect.
  /// When the HTTP helper hands back a string starting with '!', that string is returned. Otherwise
  /// the method returns sLog, which is never assigned here and so is null. Failures while parsing
  /// the JSON reply or its numbers are not caught and reach the caller.
  /// </summary>
  private async Task<string> ProcessLlmResponseAsync(CancellationToken cancellationToken) // processResponseLLM
  {
    // Makes sure the current-table entry exists, so the column and row loops below always have a
    // table to read, even an empty one built with this instance.
    if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
      Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
    // This reference is taken before any replacement, so later writes to the dictionary entry do
    // not change what the loops read.
    aeTable currentTable = Ae3kJ6vk["ᴁ Current Table"];
    string sLog = null;

    // read LLM settings
    string apiSetting = Aex0yKK(aeCore.g[565]); // AI API
    // The API setting goes through dynamic evaluation only when it is non-empty and the switch
    // setting is on; the model and the system message are always evaluated.
    if ( !string.IsNullOrEmpty(apiSetting) && AeJj6g3v(aeCore.g[566]) ) // Switch
      apiSetting = await Ae8vV6k(apiSetting, cancellationToken); // evaluate dynamic string
    string model = Aex0yKK(aeCore.g[567]); // LLM model
    model = await Ae8vV6k(model, cancellationToken); // evaluate dynamic string
    string systemMessage = Aex0yKK(aeCore.g[568]); // System Message
    systemMessage = await Ae8vV6k(systemMessage, cancellationToken); // evaluate dynamic string
    // A single user-message entry is evaluated and then split on newlines into several messages,
    // so one cell can hold a multi-line prompt. A null evaluation gives an empty list, and lists
    // with zero or several entries are used as read.
    List<string> userMessages = Aeqv5vY(aeCore.g[569]); // User Message(s)
    if (userMessages.Count == 1)
      userMessages = (await Ae8vV6k(userMessages[0], cancellationToken))?.Split("\n").ToList() ?? new List<string>(); // evaluate dynamic string
    // An extra single-value user message is appended last when it is present.
    string userMessage = Aex0yKK(aeCore.g[570]);
    if (!string.IsNullOrEmpty(userMessage))
      userMessages.Add(userMessage);
    // When this name is empty, the CSV block in the reply is not turned into a table; the result
    // is then only the text found before the block.
    string tokenTableName = Aex0yKK(aeCore.g[571]); // Table <Name>
    // Kept as text and written into the JSON body unquoted, so it has to be numeric text when it
    // is set.
    string maxTokens = Aex0yKK(aeCore.g[572]); // Max Tokens

    //step 1. prepare input Array 
    List<string> inputRows = new List<string>(); // Input Array - LLM input
	// Selection by header name takes precedence. The letter-based selection below is read only
	// when this list is empty, and with neither list the CSV block in the prompt is empty.
	List<string> inputColumns = Aeqv5vY(aeCore.g[573]); // Input Columns
	if (inputColumns.Count > 0)
	{
		StringBuilder headers = new StringBuilder(); // Column Headers
		// Columns are emitted in table order, not in the order they are listed, so a setting
		// naming B before A still yields A before B.
		for (int col = 0; col < currentTable.AeJVy7y.Count; col++)
			if (inputColumns.Contains(currentTable.AeJVy7y[col]))
			{
				if (headers.Length > 0)
					headers.Append(',');
				string name = currentTable.AeJVy7y[col];
				// IndexOf returns -1 when a character is absent, so the sum is -2 only when
				// neither a quote nor a comma occurs. For example, a,b gives -1 + 1 = 0 and is
				// wrapped in quotes, while a value containing a quote has each quote doubled
				// before wrapping.
				if (name.IndexOf('"') + name.IndexOf(',') > -2)
					headers.Append("\"" + name.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')) + "\"");
				else
					headers.Append(name);
			}
		// The header line is added even when no column matched, in which case it is an empty first
		// line.
		inputRows.Add(headers.ToString());

		// Builds one CSV line per row, with AekJbq used as the row count.
		for (int row = 0; row < currentTable.AekJbq; row++)
		{
			StringBuilder line = new StringBuilder(); // Row
			for (int col = 0; col < currentTable.AeJVy7y.Count; col++)
				if (inputColumns.Contains(currentTable.AeJVy7y[col]))
				{
					if (line.Length > 0)
						line.Append(',');

					// The AexJGg type code picks which per-column store holds the cell; codes
					// other than 1, 2 and 3 add nothing for that cell.
					int dataType = currentTable.AexJGg[col];
					switch (dataType)
					{
						case 1: // String
							string text = currentTable.AeXbx1k[col][row];
							// Null or empty text adds nothing, leaving an empty field.
							if (!string.IsNullOrEmpty(text))
							{
								if (text.IndexOf('"') + text.IndexOf(',') > -2)
									line.Append("\"" + text.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')) + "\"");
								else
									line.Append(text);
							}
							break;
						case 2: // Double
							// Invariant culture writes 1.5 with a dot whatever the machine locale;
							// a null cell appends nothing.
							line.Append(currentTable.AejYgQ[col][row]?.ToString(CultureInfo.InvariantCulture));
							break;
						case 3: // Date
							if (currentTable.Aex4bQv[col][row] != null)
							{
								DateTime date = currentTable.Aex4bQv[col][row].Value;
								// Only the date part is written, so any time of day is dropped.
								string dateText = date.ToString("yyyy-MM-dd");
								line.Append(dateText);
							}
							break;
					}
				}
			// A row whose selected cells produced no text at all is left out of the prompt.
			if (line.Length > 0)
				inputRows.Add(line.ToString());
		}
	}
	else
	{
		// Same CSV building as above, but each column is matched by the letter code
		// aeCore.IndexToLetters gives for its position.
		List<string> inputColumnLetters = Aeqv5vY(aeCore.g[574]); // Input Column Indexes
		if (inputColumnLetters.Count > 0)
		{
			StringBuilder headers = new StringBuilder(); // Column Headers
			for (int col = 0; col < currentTable.AeJVy7y.Count; col++)
				if (inputColumnLetters.Contains(aeCore.IndexToLetters(col)))
				{
					if (headers.Length > 0)
						headers.Append(',');
					string name = currentTable.AeJVy7y[col];
					if (name.IndexOf('"') + name.IndexOf(',') > -2)
						headers.Append("\"" + name.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')) + "\"");
					else
						headers.Append(name);
				}
			inputRows.Add(headers.ToString());

			// Rows, escaping and type handling follow the name-based branch exactly.
			for (int row = 0; row < currentTable.AekJbq; row++)
			{
				StringBuilder line = new StringBuilder(); // Row
				for (int col = 0; col < currentTable.AeJVy7y.Count; col++)
					if (inputColumnLetters.Contains(aeCore.IndexToLetters(col)))
					{
						if (line.Length > 0)
							line.Append(',');

						int dataType = currentTable.AexJGg[col];
						switch (dataType)
						{
							case 1: // String
								string text = currentTable.AeXbx1k[col][row];
								if (!string.IsNullOrEmpty(text))
								{
									if (text.IndexOf('"') + text.IndexOf(',') > -2)
										line.Append("\"" + text.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')) + "\"");
									else
										line.Append(text);
								}
								break;
							case 2: // Double
								line.Append(currentTable.AejYgQ[col][row]?.ToString(CultureInfo.InvariantCulture));
								break;
							case 3: // Date
								if (currentTable.Aex4bQv[col][row] != null)
								{
									DateTime date = currentTable.Aex4bQv[col][row].Value;
									string dateText = date.ToString("yyyy-MM-dd");
									line.Append(dateText);
								}
								break;
						}
					}
				if (line.Length > 0)
					inputRows.Add(line.ToString());
			}
		}
	}
	
    //step 2. send to the LLM and read the returned csv into a table
	AexBV5q llmTable = new AexBV5q();
	// Collects the reply text that lies before the CSV block, plus the prompt-token line; it ends
	// up as a single-column table.
	List<string> llmOutput = new List<string>();	// LLM output Array

	// The key name is derived from the API setting. Without it, or without the aeCore.AekvV7k
	// separator in the setting, no request is made and the current table is left as it was.
	string apiKeyName = Ae8x0gKv.AeQ6jGy(apiSetting);

    if ( !string.IsNullOrEmpty(apiKeyName) && apiSetting != null && apiSetting.Contains(aeCore.AekvV7k) )
	{
		// Everything before the first separator selects the branch. A prefix that matches no
		// branch sends nothing, but still replaces the current table with an empty one-column
		// table at the end.
		string apiName = apiSetting.Substring(0, apiSetting.IndexOf(aeCore.AekvV7k));
		if (apiName == aeCore.g[575])
		{
			// The user messages are joined by newlines and followed directly by the CSV in a
			// fenced block. In this branch the system message travels as its own "developer"
			// message.
			string prompt = string.Join("\n", userMessages) + "```csv\n" + string.Join("\n", inputRows) + "```\n";
			string url = aeCore.g[576];
			var headers = new NameValueCollection();
			var content = new StringBuilder();
			// The body is assembled by hand, with opening and closing fragments taken from
			// aeCore.g entries. Only the message texts pass through JsonEncodedText.Encode, which
			// escapes quotes, backslashes and control characters such as newlines.
			content.Append(aeCore.g[214]);
			content.Append("\"model\":\"").Append(model).Append("\",");
			if (!string.IsNullOrEmpty(maxTokens))
				content.Append("\"max_completion_tokens\":").Append(maxTokens).Append(aeCore.g[215]);
			// Temperature is fixed at 0.2 here and in the next three branches; the last branch
			// sends none.
			content.Append("\"temperature\":0.2,");
			content.Append("\"messages\":[{");
			content.Append("\"role\":\"developer\",");
			content.Append("\"content\":\"");
			content.Append(JsonEncodedText.Encode(systemMessage));
			content.Append("\"");
			content.Append(aeCore.g[577]);
			content.Append("\"role\":\"user\",");
			content.Append("\"content\":\"");
			content.Append(JsonEncodedText.Encode(prompt));
			content.Append("\"");
			content.Append(aeCore.g[217]);
			content.Append(aeCore.g[216]);

			// The key name goes to the shared HTTP helper here. A result beginning with '!' is
			// returned unchanged before any table is touched.
			string response = await aeCore.Ae2k9k9jg("POST", url, apiKeyName, headers, "application/json", content.ToString(), false, 300, aeCore.g[578], cancellationToken);
			if (response.StartsWith('!'))
				return response;

			// JsonDocument.Parse throws on a body that is not valid JSON; the using block returns
			// its pooled buffers when done.
			using (JsonDocument document = JsonDocument.Parse(response))
			{
				JsonElement root = document.RootElement;
				if (root.TryGetProperty(aeCore.g[579], out var choices))
				{
					// Only the first choice that carries message content is read; the break at its
					// end stops the loop.
					foreach (JsonElement choice in choices.EnumerateArray())
					{
						if (choice.TryGetProperty(aeCore.g[580], out var message) &&
							message.TryGetProperty(aeCore.g[581], out var messageContent))
						{
							var lines = messageContent.GetString().Split("\n");
							int csvStart = -1, csvEnd = -1;
							for (int i = 0; i < lines.Length; i++)
							{
								if (lines[i] != null)
								{
									if (lines[i].StartsWith(aeCore.g[582]))
										csvStart = i + 1;

									if (csvStart > -1)
									{
										if (lines[i].StartsWith(aeCore.g[583]))
											csvEnd = i - 1;
									}
									else
									{
										llmOutput.Add(lines[i]);
									}
								}
							}

							// Parsing needs at least a header and one data row before the end
							// marker, plus a non-empty table name; otherwise llmTable stays
							// without columns.
							if (csvEnd > 0 && csvEnd > csvStart && !string.IsNullOrEmpty(tokenTableName))
							{
								// The header line fixes the column count, and AeXv9q4w splits each
								// line into fields.
								List<string> columnNames = aeTable.AeXv9q4w(lines[csvStart]); // split return rows

								foreach (string columnName in columnNames)
									llmTable.addColumn(new List<string>(), columnName); // convert csv to table

								for (int lineIndex = csvStart + 1; lineIndex <= csvEnd; lineIndex++)	// Add Rows
								{
									var values = aeTable.AeXv9q4w(lines[lineIndex]);

									for (int col = 0; col < columnNames.Count; col++)
										if (values.Count > col)
											llmTable.AeXg7x4g[col].Add(values[col]);
										else
											llmTable.AeXg7x4g[col].Add(null);
								}

								// The row count is taken from the first column, which matches the
								// others because of the padding above.
								llmTable.AekJbq = llmTable.AeXg7x4g[0].Count;
							}
							break;  // from message
						}
					}
				}

				// The prompt token count, when reported, is appended to the free text behind the
				// g[586] prefix.
				if (root.TryGetProperty(aeCore.g[584], out var usage) && usage.TryGetProperty(aeCore.g[585], out var promptTokens))
				{
				  int inpTokens = promptTokens.GetInt32();
				  llmOutput.Add(aeCore.g[586] + inpTokens.ToString());
				}
			}
		}
		else if (apiName == aeCore.g[587])
		{
			// This branch puts the system message at the front of the single user message instead
			// of sending it separately.
			string prompt = systemMessage + "\n" + string.Join("\n", userMessages) + "```csv\n" + string.Join("\n", inputRows) + "```\n";
			string url = aeCore.g[588];
			var headers = new NameValueCollection();
			// The key, resolved through aeCore.Ae0xK3qY, travels in this header, and the request
			// below gets null for the key name.
			headers.Add(aeCore.g[589], aeCore.Ae0xK3qY(apiKeyName));
			headers.Add(aeCore.g[590], aeCore.g[591]);
			var content = new StringBuilder();
			content.Append(aeCore.g[214]);
			content.Append("\"model\":\"").Append(model).Append("\",");
			if (!string.IsNullOrEmpty(maxTokens))
				content.Append("\"max_tokens\":").Append(maxTokens).Append(aeCore.g[215]);
			content.Append("\"temperature\":0.2,");
			content.Append("\"messages\":[{");
			content.Append("\"role\":\"user\",");
			content.Append("\"content\":\"");
			content.Append(JsonEncodedText.Encode(prompt));
			content.Append("\"");
			content.Append(aeCore.g[217]);
			content.Append(aeCore.g[216]);

			string response = await aeCore.Ae2k9k9jg("POST", url, null, headers, "application/json", content.ToString(), false, 300, aeCore.g[592], cancellationToken);
			if (response.StartsWith('!'))
				return response;

			using (JsonDocument document = JsonDocument.Parse(response))
			{
				JsonElement root = document.RootElement;
				// Here the reply text sits in an array of items under a top-level property; the
				// first item with a text property is parsed.
				if (root.TryGetProperty(aeCore.g[581], out var contentItems))
				{
					foreach (JsonElement item in contentItems.EnumerateArray())
					{
						if (item.TryGetProperty(aeCore.g[593], out var itemText))
						{
							var lines = itemText.GetString().Split("\n");
							int csvStart = -1, csvEnd = -1;
							for (int i = 0; i < lines.Length; i++)
							{
								if (lines[i].StartsWith(aeCore.g[582]))
									csvStart = i + 1;

								if (csvStart > -1)
								{
									if (lines[i].StartsWith(aeCore.g[583]))
										csvEnd = i - 1;
								}
								else
								{
									llmOutput.Add(lines[i]);
								}
							}

							if (csvEnd > 0 && csvEnd > csvStart && !string.IsNullOrEmpty(tokenTableName))
							{
								List<string> columnNames = aeTable.AeXv9q4w(lines[csvStart]); // split return rows

								foreach (string columnName in columnNames)
									llmTable.addColumn(new List<string>(), columnName); // convert csv to table

								for (int lineIndex = csvStart + 1; lineIndex <= csvEnd; lineIndex++)	// Add Rows
								{
									var values = aeTable.AeXv9q4w(lines[lineIndex]);

									for (int col = 0; col < columnNames.Count; col++)
										if (values.Count > col)
											llmTable.AeXg7x4g[col].Add(values[col]);
										else
											llmTable.AeXg7x4g[col].Add(null);
								}

								llmTable.AekJbq = llmTable.AeXg7x4g[0].Count;
							}
							break;  // from message
						}
					}
				}

				// The token line is written only when the g[594] property exists inside the usage
				// object.
				if (root.TryGetProperty(aeCore.g[584], out var usage))
				{
					usage.TryGetProperty(aeCore.g[594], out var tokens1);
					usage.TryGetProperty(aeCore.g[594], out var tokens2);
					usage.TryGetProperty(aeCore.g[594], out var tokens3);
					if (usage.TryGetProperty(aeCore.g[594], out var tokens4))
					{
						int inpTokens = 0;
						inpTokens += tokens4.GetInt32();
						llmOutput.Add(aeCore.g[586] + inpTokens.ToString());
					}
				}
			}
		}
		else if (apiName == aeCore.g[595])
		{
			// The system message is prefixed to the prompt and is also sent as a separate "system"
			// message.
			string prompt = systemMessage + "\n" + string.Join("\n", userMessages) + "```csv\n" + string.Join("\n", inputRows) + "```\n";
			string url = aeCore.g[596];
			var headers = new NameValueCollection();
			var content = new StringBuilder();
			content.Append(aeCore.g[214]);
			content.Append("\"model\":\"").Append(model).Append("\",");
			if (!string.IsNullOrEmpty(maxTokens))
				content.Append("\"max_tokens\":").Append(maxTokens).Append(aeCore.g[215]);
			content.Append("\"temperature\":0.2,");
			content.Append("\"messages\":[{");
			content.Append("\"role\":\"system\",");
			content.Append("\"content\":\"");
			content.Append(JsonEncodedText.Encode(systemMessage));
			content.Append("\"");
			content.Append(aeCore.g[577]);
			content.Append("\"role\":\"user\",");
			content.Append("\"content\":\"");
			content.Append(JsonEncodedText.Encode(prompt));
			content.Append("\"");
			content.Append(aeCore.g[217]);
			content.Append(aeCore.g[216]);

			string response = await aeCore.Ae2k9k9jg("POST", url, apiKeyName, headers, "application/json", content.ToString(), false, 300, aeCore.g[597], cancellationToken);
			if (response.StartsWith('!'))
				return response;

			using (JsonDocument document = JsonDocument.Parse(response))
			{
				JsonElement root = document.RootElement;
				if (root.TryGetProperty(aeCore.g[579], out var choices))
				{
					foreach (JsonElement choice in choices.EnumerateArray())
					{
						if (choice.TryGetProperty(aeCore.g[580], out var message) &&
							message.TryGetProperty(aeCore.g[581], out var messageContent))
						{
							var lines = messageContent.GetString().Split("\n");
							int csvStart = -1, csvEnd = -1;
							for (int i = 0; i < lines.Length; i++)
							{
								if (lines[i].StartsWith(aeCore.g[582]))
									csvStart = i + 1;

								if (csvStart > -1)
								{
									if (lines[i].StartsWith(aeCore.g[583]))
										csvEnd = i - 1;
								}
								else
								{
									llmOutput.Add(lines[i]);
								}
							}

							if (csvEnd > 0 && csvEnd > csvStart && !string.IsNullOrEmpty(tokenTableName))
							{
								List<string> columnNames = aeTable.AeXv9q4w(lines[csvStart]); // split return rows

								foreach (string columnName in columnNames)
									llmTable.addColumn(new List<string>(), columnName); // convert csv to table

								for (int lineIndex = csvStart + 1; lineIndex <= csvEnd; lineIndex++)	// Add Rows
								{
									var values = aeTable.AeXv9q4w(lines[lineIndex]);

									for (int col = 0; col < columnNames.Count; col++)
										if (values.Count > col)
											llmTable.AeXg7x4g[col].Add(values[col]);
										else
											llmTable.AeXg7x4g[col].Add(null);
								}

								llmTable.AekJbq = llmTable.AeXg7x4g[0].Count;
							}
							break;  // from message
						}
					}
				}

				if (root.TryGetProperty(aeCore.g[584], out var usage) && usage.TryGetProperty(aeCore.g[585], out var promptTokens))
				{
				  int inpTokens = promptTokens.GetInt32();
				  llmOutput.Add(aeCore.g[586] + inpTokens.ToString());
				}
			}
		}
		else if (apiName == aeCore.g[598])
		{
			string prompt = string.Join("\n", userMessages) + "```csv\n" + string.Join("\n", inputRows) + "```\n";
			// The model name and the key, resolved through Ae0xK3qY, are both part of the URL, so
			// null is passed as the key name below.
			string url = aeCore.g[599] + model + aeCore.g[600] + aeCore.Ae0xK3qY(apiKeyName);
			var headers = new NameValueCollection();
			var content = new StringBuilder();
			content.Append(aeCore.g[214]);
			// The prompt is nested as a text part inside "contents"; the model is repeated under a
			// "models/" prefix, and the system message goes under "systemInstruction".
			content.Append("\"contents\":[");
			content.Append("{\"parts\":[");
			content.Append("{\"text\":\"");
			content.Append(JsonEncodedText.Encode(prompt));
			content.Append("\"}");
			content.Append(aeCore.g[221]);
			content.Append(aeCore.g[601]);
			content.Append("\"model\":\"models/");
			content.Append(model);
			content.Append("\",");
			content.Append("\"generationConfig\":{");
			// The output limit is optional, and the temperature entry closes the generationConfig
			// object either way.
			if (!string.IsNullOrEmpty(maxTokens))
			{
				content.Append("\"maxOutputTokens\":").Append(maxTokens);
				content.Append(aeCore.g[215]);
			}
			content.Append("\"temperature\":0.2},");
			content.Append("\"systemInstruction\":");
			content.Append("{\"parts\":[");
			content.Append("{\"text\":\"");
			content.Append(JsonEncodedText.Encode(systemMessage));
			content.Append("\"}");
			content.Append(aeCore.g[221]);
			content.Append(aeCore.g[216]);

			string response = await aeCore.Ae2k9k9jg("POST", url, null, headers, "application/json", content.ToString(), false, 300, aeCore.g[602], cancellationToken);
			if (response.StartsWith('!'))
				return response;

			using (JsonDocument document = JsonDocument.Parse(response))
			{
				JsonElement root = document.RootElement;
				if (root.TryGetProperty(aeCore.g[603], out var candidates))
				{
					foreach (JsonElement candidate in candidates.EnumerateArray())
					{
						if (candidate.TryGetProperty(aeCore.g[581], out var candidateContent) &&
							candidateContent.TryGetProperty(aeCore.g[604], out var parts))
						{
							// The break below leaves only the parts loop, so every further
							// candidate with text parts is parsed as well and can add more lines
							// and columns.
							foreach (JsonElement part in parts.EnumerateArray())
							{
								if (part.TryGetProperty(aeCore.g[593], out var partText))
								{
									var lines = partText.GetString().Split("\n");
									int csvStart = -1, csvEnd = -1;
									for (int i = 0; i < lines.Length; i++)
									{
										if (lines[i].StartsWith(aeCore.g[582]))
											csvStart = i + 1;

										if (csvStart > -1)
										{
											if (lines[i].StartsWith(aeCore.g[583]))
												csvEnd = i - 1;
										}
										else
										{
											llmOutput.Add(lines[i]);
										}
									}

									if (csvEnd > 0 && csvEnd > csvStart && !string.IsNullOrEmpty(tokenTableName))
									{
										List<string> columnNames = aeTable.AeXv9q4w(lines[csvStart]); // split return rows

										foreach (string columnName in columnNames)
											llmTable.addColumn(new List<string>(), columnName); // convert csv to table

										for (int lineIndex = csvStart + 1; lineIndex <= csvEnd; lineIndex++)	// Add Rows
										{
											var values = aeTable.AeXv9q4w(lines[lineIndex]);

											for (int col = 0; col < columnNames.Count; col++)
												if (values.Count > col)
													llmTable.AeXg7x4g[col].Add(values[col]);
												else
													llmTable.AeXg7x4g[col].Add(null);
										}

										llmTable.AekJbq = llmTable.AeXg7x4g[0].Count;
									}
									break;  // from part
								}
							}
						}
					}
				}

				// In this branch the token count is read from a differently named metadata object.
				if (root.TryGetProperty(aeCore.g[605], out var usageMetadata) && usageMetadata.TryGetProperty(aeCore.g[606], out var promptTokens))
				{
				  int inpTokens = promptTokens.GetInt32();
				  llmOutput.Add(aeCore.g[586] + inpTokens.ToString());
				}
			}
		}
		else if (apiName == aeCore.g[607])
		{
			// Sends the system and user texts as separate messages, with no temperature and with
			// "stream":false in the body.
			string prompt = string.Join("\n", userMessages) + "```csv\n" + string.Join("\n", inputRows) + "```\n";
			string url = aeCore.g[608];
			var headers = new NameValueCollection();
			var content = new StringBuilder();
			content.Append(aeCore.g[214]);
			content.Append("\"model\":\"").Append(model).Append("\",");
			if (!string.IsNullOrEmpty(maxTokens))
				content.Append("\"max_completion_tokens\":").Append(maxTokens).Append(aeCore.g[215]);
			content.Append("\"messages\":[{");
			content.Append("\"role\":\"system\",");
			content.Append("\"content\":\"");
			content.Append(JsonEncodedText.Encode(systemMessage));
			content.Append("\"");
			content.Append(aeCore.g[577]);
			content.Append("\"role\":\"user\",");
			content.Append("\"content\":\"");
			content.Append(JsonEncodedText.Encode(prompt));
			content.Append("\"");
			content.Append("}],\"stream\":false");
			content.Append(aeCore.g[216]);

			string response = await aeCore.Ae2k9k9jg("POST", url, apiKeyName, headers, "application/json", content.ToString(), false, 300, aeCore.g[609], cancellationToken);
			if (response.StartsWith('!'))
				return response;

			using (JsonDocument document = JsonDocument.Parse(response))
			{
				JsonElement root = document.RootElement;
				if (root.TryGetProperty(aeCore.g[579], out var choices))
				{
					foreach (JsonElement choice in choices.EnumerateArray())
					{
						if (choice.TryGetProperty(aeCore.g[580], out var message) &&
							message.TryGetProperty(aeCore.g[581], out var messageContent))
						{
							var lines = messageContent.GetString().Split("\n");
							int csvStart = -1, csvEnd = -1;
							for (int i = 0; i < lines.Length; i++)
							{
								if (lines[i].StartsWith(aeCore.g[582]))
									csvStart = i + 1;

								if (csvStart > -1)
								{
									if (lines[i].StartsWith(aeCore.g[583]))
										csvEnd = i - 1;
								}
								else
								{
									llmOutput.Add(lines[i]);
								}
							}

							if (csvEnd > 0 && csvEnd > csvStart && !string.IsNullOrEmpty(tokenTableName))
							{
								List<string> columnNames = aeTable.AeXv9q4w(lines[csvStart]); // split return rows

								foreach (string columnName in columnNames)
									llmTable.addColumn(new List<string>(), columnName); // convert csv to table

								for (int lineIndex = csvStart + 1; lineIndex <= csvEnd; lineIndex++)	// Add Rows
								{
									var values = aeTable.AeXv9q4w(lines[lineIndex]);

									for (int col = 0; col < columnNames.Count; col++)
										if (values.Count > col)
											llmTable.AeXg7x4g[col].Add(values[col]);
										else
											llmTable.AeXg7x4g[col].Add(null);
								}

								llmTable.AekJbq = llmTable.AeXg7x4g[0].Count;
							}
							break;  // from message
						}
					}
				}

				if (root.TryGetProperty(aeCore.g[584], out var usage) && usage.TryGetProperty(aeCore.g[585], out var promptTokens))
				{
				  int inpTokens = promptTokens.GetInt32();
				  llmOutput.Add(aeCore.g[586] + inpTokens.ToString());
				}
			}
		}

        // The returned text lands in one of two places, depending on whether a CSV block was
        // parsed.
        aeTable resultTable = new aeTable();
		if (llmTable.AeJVy7y.Count > 0)
		{
			// AeJJX fills the new table from llmTable, and the current table is replaced outright,
			// so the input rows are no longer stored under that name.
			resultTable.AeJJX(llmTable);
			Ae3kJ6vk["ᴁ Current Table"] = resultTable;

			if ( !string.IsNullOrEmpty(tokenTableName) ) // add remaining output and token usage to the named table
			{
				aeTable tokenTable = new aeTable();
				// The free text and token line become one column named by g[610]; an existing
				// table under the same name is overwritten, not merged.
				tokenTable.addColumn(llmOutput.ToArray(), aeCore.g[610]);
				if (Ae3kJ6vk.ContainsKey(tokenTableName))
					Ae3kJ6vk[tokenTableName] = tokenTable;
				else
					Ae3kJ6vk.Add(tokenTableName, tokenTable);
			}
		}
		else
		{
			// Without a parsed block, the output text and token line become the current table, and
			// no named table is written.
			resultTable.addColumn(llmOutput.ToArray(), aeCore.g[610]); // table with the returned text
			Ae3kJ6vk["ᴁ Current Table"] = resultTable;
		}
	}

	// Reached after a successful request or when no request was made; sLog is still null here.
	return sLog;
  }
}
}
