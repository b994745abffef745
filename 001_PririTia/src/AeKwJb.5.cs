using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
	// Represents the state and functionality for our PririTia arrays
	public partial class AeKwJb : INotifyPropertyChanged
	{
		// Sends the prompt to the configured provider with web search and collects the results
		public async Task<string> WebSearchAsync(CancellationToken cts)
		{
			// The key is created first so the indexer on the next line cannot throw
			// KeyNotFoundException.
			if (!AeK5k4q4b.ContainsKey("ᴁ Current Table"))
			{
				AeK5k4q4b.Add("ᴁ Current Table", new aeTable(this));
			};
			aeTable currentTable = AeK5k4q4b ["ᴁ Current Table"];
			// The stopwatch is started before any await, so the reported time covers the whole
			// run.
			Stopwatch stopwatch = Stopwatch.StartNew();
			string result = null;

			// Collect the provider and model
			string modelSpec = Aexw8wY(raldaDex.g[579]);
			if (!string.IsNullOrEmpty(modelSpec) && Ae1jXyW(raldaDex.g[580]))
			{
				modelSpec = await Ae2v7y2w(modelSpec, cts);
			};

			// Collect the model
			string model = Aexw8wY(raldaDex.g[581]);
			if (model != null && model.Contains(' '))
			{
				// Only the text before the first space is kept, so "x y" becomes "x".
				model = model.Substring(0, model.IndexOf(' '));
			};
			model = await Ae2v7y2w(model, cts);

			// Collect the instructions
			string instructions = Aexw8wY(raldaDex.g[582]);
			instructions = await Ae2v7y2w(instructions, cts);

			// Collect the prompt
			List<string> promptLines = AeQB1jk(raldaDex.g[583]);
			if (promptLines.Count == 1)
			{
				// A single entry is passed through Ae2v7y2w and its result is split into lines.
				// Multiple entries are used as they are.
				promptLines = (await Ae2v7y2w(promptLines [0], cts))?.Split("\n").ToList();
			};

			// Collect the prompt template
			List<string> templateLines = AeQB1jk(raldaDex.g[584]);
			if (templateLines.Count == 1)
			{
				templateLines = (await Ae2v7y2w(templateLines [0], cts))?.Split("\n").ToList();
			};

			// Collect any additional prompt text
			string extraPrompt = Aexw8wY(raldaDex.g[585]);
			if (!string.IsNullOrEmpty(extraPrompt))
			{
				promptLines.Add(extraPrompt);
			};

			// Collect the name of the output table
			string outputName = Aexw8wY(raldaDex.g[586]);
			if (string.IsNullOrEmpty(outputName))
			{
				outputName = raldaDex.g[587];
			};

			// Collect the max tokens parameter
			string maxTokens = Aexw8wY(raldaDex.g[588]);

			// Collect the table
			List<string> csvLines = new List<string>();

			// Collect the reference headers
			List<string> headerNames = AeQB1jk(raldaDex.g[589]);
			// Column names take precedence. Column letters are read only when no names are given.
			if (headerNames.Count > 0)
			{
				StringBuilder headerLine = new StringBuilder();

				// Output headers selected by name
				for (int column = 0; column < currentTable.Ae1jb8y1g.Count; column++)
				{
					if (headerNames.Contains(currentTable.Ae1jb8y1g [column]))
					{
						if (headerLine.Length > 0)
						{
							headerLine.Append(',');
						};
						string header = currentTable.Ae1jb8y1g [column];
						// The sum of the two IndexOf results is -2 only when neither a quote nor a
						// comma occurs, so any header with either one is quoted and its quotes
						// doubled. For example, a,b gives -1 + 1 = 0 and is written as "a,b"; say
						// "hi" is written as "say ""hi""".
						if ((header.IndexOf('"') + header.IndexOf(',')) > -2)
						{
							headerLine.Append(
								string.Concat('"', header.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')), '"'));
						}
						else
						{
							headerLine.Append(header);
						};
					};
				};
				csvLines.Add(headerLine.ToString());

				// Output rows selected by name
				for (int row = 0; row < currentTable.Ae6k6kJX; row++)
				{
					StringBuilder rowLine = new StringBuilder();
					for (int column = 0; column < currentTable.Ae1jb8y1g.Count; column++)
					{
						if (headerNames.Contains(currentTable.Ae1jb8y1g [column]))
						{
							if (rowLine.Length > 0)
							{
								rowLine.Append(',');
							};
							int columnType = currentTable.AeX8kJ9g [column];

							// Strings and representable types
							if (columnType == 1)
							{
								string text = currentTable.Ae4x6yBY [column] [row];
								if (!string.IsNullOrEmpty(text))
								{
									if ((text.IndexOf('"') + text.IndexOf(',')) > -2)
									{
										rowLine.Append(
											string.Concat('"',
											text.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')), '"'));
									}
									else
									{
										rowLine.Append(text);
									};
								};
							}
							// Doubles and integers
							else if (columnType == 2)
							{
								double? number = currentTable.AejGzK [column] [row];
								if (number.HasValue)
								{
									// The invariant culture always writes '.' as the decimal
									// separator, so it cannot clash with the comma delimiter. For
									// example, 1234.5 stays 1234.5 rather than 1234,5.
									rowLine.Append(
										number.Value
										.ToString(CultureInfo.InvariantCulture));
								};
							}
							// Dates
							else if (columnType == 3)
							{
								DateTime? date = currentTable.Aex8y1kw [column] [row];
								if (date.HasValue)
								{
									// Only the date part is written; any time of day is dropped.
									string dateText = date.Value.ToString("yyyy-MM-dd");
									rowLine.Append(dateText);
								};
							};
						};
					};
					// A row whose selected cells are all empty gives an empty line and is dropped,
					// so the CSV can have fewer rows than the table.
					if (rowLine.Length > 0)
					{
						csvLines.Add(rowLine.ToString());
					};
				};
			}
			else
			{
				// Check for column letter references
				List<string> columnLetters = AeQB1jk(raldaDex.g[590]);
				if (columnLetters.Count > 0)
				{
					StringBuilder headerLine = new StringBuilder();

					// Output headers based on provided references
					for (int column = 0; column < currentTable.Ae1jb8y1g.Count; column++)
					{
						// Each zero-based column index is converted with IndexToLetters and
						// compared against the given letter references.
						if (columnLetters.Contains(raldaDex.IndexToLetters(column)))
						{
							if (headerLine.Length > 0)
							{
								headerLine.Append(',');
							};
							string header = currentTable.Ae1jb8y1g [column];
							if ((header.IndexOf('"') + header.IndexOf(',')) > -2)
							{
								headerLine.Append(
									string.Concat('"', header.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')), '"'));
							}
							else
							{
								headerLine.Append(header);
							};
						};
					};
					csvLines.Add(headerLine.ToString());

					// Output rows based on provided references
					for (int row = 0; row < currentTable.Ae6k6kJX; row++)
					{
						StringBuilder rowLine = new StringBuilder();
						for (int column = 0; column < currentTable.Ae1jb8y1g.Count; column++)
						{
							if (columnLetters.Contains(raldaDex.IndexToLetters(column)))
							{
								if (rowLine.Length > 0)
								{
									rowLine.Append(',');
								};
								int columnType = currentTable.AeX8kJ9g [column];

								// Strings and representable types
								if (columnType == 1)
								{
									string text = currentTable.Ae4x6yBY [column] [row];
									if (!string.IsNullOrEmpty(text))
									{
										if ((text.IndexOf('"') + text.IndexOf(',')) > -2)
										{
											rowLine.Append(
												string.Concat('"',
												text.Replace(char.ToString('"'), char.ToString('"') + char.ToString('"')), '"'));
										}
										else
										{
											rowLine.Append(text);
										};
									};
								}
								// Doubles and integers
								else if (columnType == 2)
								{
									double? number = currentTable.AejGzK [column] [row];
									if (number.HasValue)
									{
										rowLine.Append(
											number.Value
												.ToString(CultureInfo.InvariantCulture));
									};
								}
								// Dates
								else if (columnType == 3)
								{
									DateTime? date = currentTable.Aex8y1kw [column] [row];
									if (date.HasValue)
									{
										string dateText = date.Value.ToString("yyyy-MM-dd");
										rowLine.Append(dateText);
									};
								};
							};
						};
						if (rowLine.Length > 0)
						{
							csvLines.Add(rowLine.ToString());
						};
					};
				};
			};

			// We want to preserve the current table and the active table
			aeTable newCurrentTable = new aeTable();
			// The CSV has already been read from currentTable, so the table can be swapped here.
			// From this point on, any early return leaves the current table empty.
			AeK5k4q4b ["ᴁ Current Table"] = newCurrentTable;

			// Any table found in the answer is collected here
			Aexyw4k parsedTable = new Aexyw4k();
			// Each entry holds a type, an optional ID and a value. ID is null for entries that are
			// not numbered.
			List<(string Type, string ID, string Value)> results = new List<(string Type, string ID, string Value)>();
			string apiKey = Ae0kZG7j.AeQ4x1vV(modelSpec);
			// A missing key, or a spec without '/', returns null before any request is made. The
			// provider is the text before the first '/', so a/b gives a.
			if (string.IsNullOrEmpty(apiKey) || modelSpec == null || !modelSpec.Contains('/'))
			{
				return result;
			};
			string provider = modelSpec.Substring(0, modelSpec.IndexOf('/'));

			// OpenAI
			if (provider == raldaDex.g[591])
			{
				// Build the request
				string url = raldaDex.g[592];
				NameValueCollection headers = new NameValueCollection();
				StringBuilder body = new StringBuilder();
				// With a template, the template text alone becomes the request body. Model,
				// instructions and max tokens are not added by this code. CSV is inserted only if
				// the template contains the raldaDex.g[593] placeholder.
				if (templateLines.Count > 0)
				{
					// We'll build and append the table as csv.
					string prompt = string.Join("\n", templateLines);
					if (csvLines.Count > 0 && prompt.Contains(raldaDex.g[593]))
					{
						string csv = string.Concat("```csv\n",
							string.Join("\n", csvLines), "```\n");
						prompt = prompt.Replace(raldaDex.g[593], csv);
					};

					// Reassign the prompt to the structure we've determined
					body = new StringBuilder(prompt);
				}
				else
				{
					string prompt = string.Join("\n", promptLines);
					if (csvLines.Count > 0)
					{
						prompt = string.Concat(prompt, "```csv\n",
							string.Join("\n", csvLines), "```\n");
					};

					// Open
					body.Append(raldaDex.g[217]);

					// Model
					body.Append("\"model\":\"").Append(model).Append("\",");
					if (!string.IsNullOrEmpty(maxTokens))
					{
						// maxTokens is inserted raw and unquoted, so it must be numeric text for
						// the body to stay valid JSON.
						body.Append("\"max_output_tokens\":").Append(maxTokens)
							.Append(raldaDex.g[218]);
					};
					body.Append(
						"\"tools\":[{\"type\":\"web_search_preview\"}],");
					body.Append("\"instructions\":\"");
					body.Append(JsonEncodedText.Encode(instructions)).Append("\",");
					body.Append("\"input\":\"");
					body.Append(JsonEncodedText.Encode(prompt)).Append("\"");

					// Close
					body.Append(raldaDex.g[219]);
				};
				string response = await raldaDex.AekVg9w("POST", url, apiKey,
					headers, "application/json", body.ToString(), false, 300,
					raldaDex.g[594], cts);
				// An error reply is returned before parsing, so no result rows or output table are
				// written for it.
				if (response.StartsWith('!'))
				{
					return response;
				};

				// Process
				Ae9kWXg.Response parsed = JsonSerializer.Deserialize<Ae9kWXg.Response>(response);
				foreach (Ae9kWXg.AeK4xz7k output in parsed.Aev3yk9k)
				{
					// We want "action.query" as "Search"
					if (output.Action != null && output.Action.Query != null)
					{
						// An output item that has an action query is recorded only as a search.
						// Its content is not read.
						results.Add((raldaDex.g[595], null, output.Action.Query));
					}
					else if (output.Content != null)
					{
						foreach (Ae9kWXg.Aexwj1g content in output.Content)
						{
							if (!string.IsNullOrEmpty(content.Text))
							{
								foreach (string line in content.Text.Split("\n"))
								{
									results.Add((raldaDex.g[596], null, line));
								};
							};
							if (content.AeXyG9z != null)
							{
								// Numbering restarts at 1 for each content item. The title and URL
								// of the same annotation share one ID.
								int index = 1;
								foreach (Ae9kWXg.AekQJQ annotation in content.AeXyG9z)
								{
									results.Add((raldaDex.g[597], index.ToString(), annotation.Title));
									results.Add((raldaDex.g[598], index.ToString(), annotation.Url));
									index++;
								};
							};
						};
					};
				};

				// Usage must occur outside the loop
				results.Add((raldaDex.g[599], null, parsed.Ae2bZwg.AeKzbz.ToString()));
			}

			// Anthropic
			else if (provider == raldaDex.g[600])
			{
				// Build the request
				string url = raldaDex.g[601];
				NameValueCollection headers = new NameValueCollection();
				// EscapeDataString percent-encodes reserved characters in the header value. This
				// branch passes null as the key to the request helper, so the key travels only in
				// this header.
				headers.Add(raldaDex.g[602], Uri.EscapeDataString(raldaDex.AeXVV4z(apiKey)));
				headers.Add(raldaDex.g[603], raldaDex.g[604]);
				StringBuilder body = new StringBuilder();
				if (templateLines.Count > 0)
				{
					// We'll build and append the table as csv.
					string prompt = string.Join("\n", templateLines);
					if (csvLines.Count > 0 && prompt.Contains(raldaDex.g[593]))
					{
						string csv = string.Concat("```csv\n",
							string.Join("\n", csvLines), "```\n");
						prompt = prompt.Replace(raldaDex.g[593], csv);
					};

					// Reassign the prompt to the structure we've determined
					body = new StringBuilder(prompt);
				}
				else
				{
					// This request body has no separate instruction field, so the instructions are
					// placed in front of the prompt text.
					string prompt = string.Concat(instructions, "\n", string.Join("\n", promptLines));
					if (csvLines.Count > 0)
					{
						prompt = string.Concat(prompt, "```csv\n",
							string.Join("\n", csvLines), "```\n");
					};

					// Open
					body.Append(raldaDex.g[217]);

					// Model
					body.Append("\"model\":\"").Append(model).Append("\",");
					if (!string.IsNullOrEmpty(maxTokens))
					{
						body.Append("\"max_tokens\":").Append(maxTokens)
							.Append(raldaDex.g[218]);
					};
					body.Append("\"tools\":[{" +
						"\"type\":\"web_search_20250305\"" +
						",\"name\":\"web_search\"" +
						",\"max_uses\":5}],");
					body.Append("\"messages\":[{");
					body.Append("\"role\":\"user\",");
					body.Append("\"content\":\"");
					body.Append(JsonEncodedText.Encode(prompt));
					body.Append("\"");
					body.Append(raldaDex.g[220]);
					body.Append(raldaDex.g[219]);
				};
				string response = await raldaDex.AekVg9w("POST", url, null,
					headers, "application/json", body.ToString(), false, 300,
					raldaDex.g[605], cts);
				if (response.StartsWith('!'))
				{
					return response;
				};

				// Process
				Aex4ywW.Response parsed = JsonSerializer.Deserialize<Aex4ywW.Response>(response);
				foreach (Aex4ywW.Aexwj1g block in parsed.Content)
				{
					if (block.Text != null)
					{
						foreach (string line in block.Text.Split("\n"))
						{
							results.Add((raldaDex.g[596], null, line));
						};
					};

					// "search" (query) section
					if (block.Input != null)
					{
						results.Add((raldaDex.g[595], null, block.Input.Query));
					};
					if (block.Content != null)
					{
						// Search results and citations are numbered separately within each block.
						// The index advances even when fields are empty, so an ID always tracks
						// the item's position.
						int index = 1;
						foreach (Aex4ywW.Aeqw8wG searchResult in block.Content)
						{
							if (!string.IsNullOrEmpty(searchResult.Title))
							{
								results.Add((raldaDex.g[606], index.ToString(), searchResult.Title));
							};
							if (!string.IsNullOrEmpty(searchResult.Url))
							{
								results.Add((raldaDex.g[607], index.ToString(), searchResult.Url));
							};
							if (!string.IsNullOrEmpty(searchResult.AeV1k3xZ))
							{
								results.Add((raldaDex.g[608], index.ToString(), searchResult.AeV1k3xZ));
							};
							index++;
						};
					};
					if (block.AeKKwJ != null)
					{
						int index = 1;
						foreach (Aex4ywW.Aek6wyv citation in block.AeKKwJ)
						{
							if (!string.IsNullOrEmpty(citation.Title))
							{
								results.Add((raldaDex.g[597], index.ToString(), citation.Title));
							};
							if (!string.IsNullOrEmpty(citation.Url))
							{
								results.Add((raldaDex.g[598], index.ToString(), citation.Url));
							};
							if (!string.IsNullOrEmpty(citation.Ae4kk2w5x))
							{
								results.Add((raldaDex.g[609], index.ToString(), citation.Ae4kk2w5x));
							};
							index++;
						};
					};
				};

				// Usage must occur after the loop
				results.Add((raldaDex.g[610], null,
					parsed.Ae2bZwg.AeXWG4v.ToString()));
				results.Add((raldaDex.g[611], null,
					parsed.Ae2bZwg.Ae2xb5k0y.ToString()));
			}

			// Chat completions with search results
			else if (provider == raldaDex.g[612])
			{
				// Build the request
				string url = raldaDex.g[613];
				NameValueCollection headers = new NameValueCollection();
				StringBuilder body = new StringBuilder();
				if (templateLines.Count > 0)
				{
					// We'll build and append the table as csv.
					string prompt = string.Join("\n", templateLines);
					if (csvLines.Count > 0 && prompt.Contains(raldaDex.g[593]))
					{
						string csv = string.Concat("```csv\n",
							string.Join("\n", csvLines), "```\n");
						prompt = prompt.Replace(raldaDex.g[593], csv);
					};

					// Reassign the prompt to the structure we've determined
					body = new StringBuilder(prompt);
				}
				else
				{
					string prompt = string.Concat(instructions, "\n", string.Join("\n", promptLines));
					if (csvLines.Count > 0)
					{
						prompt = string.Concat(prompt, "```csv\n",
							string.Join("\n", csvLines), "```\n");
					};

					// Open
					body.Append(raldaDex.g[217]);

					// Model
					body.Append("\"model\":\"").Append(model).Append("\",");
					if (!string.IsNullOrEmpty(maxTokens))
					{
						body.Append("\"max_tokens\":").Append(maxTokens)
							.Append(raldaDex.g[218]);
					};

					// Input
					body.Append("\"messages\":[{");
					body.Append("\"role\":\"system\",");
					body.Append("\"content\":\"");
					body.Append(JsonEncodedText.Encode(instructions));
					body.Append("\"");
					body.Append(raldaDex.g[614]);
					body.Append("\"role\":\"user\",");
					body.Append("\"content\":\"");
					body.Append(JsonEncodedText.Encode(prompt));
					body.Append("\"");

					// Close
					body.Append(raldaDex.g[220]);
					body.Append(raldaDex.g[219]);
				};
				string response = await raldaDex.AekVg9w("POST", url, apiKey,
					headers, "application/json", body.ToString(), false, 300,
					raldaDex.g[615], cts);
				if (response.StartsWith('!'))
				{
					return response;
				};

				// Process the message bodies
				AeX2kY3z.Response parsed = JsonSerializer.Deserialize<AeX2kY3z.Response>(response);
				foreach (AeX2kY3z.Ae4vbZ0k choice in parsed.Ae4vjvw)
				{
					if (choice.Message != null)
					{
						foreach (string line in choice.Message.Content.ToString().Split("\n"))
						{
							results.Add((raldaDex.g[596], null, line));
						};
					};
				};

				// Collect the search results
				int index = 1;
				// Here numbering runs across all search results in the response, and each field is
				// added only when it is present.
				foreach (AeX2kY3z.AeX5bG6k searchResult in parsed.Aex1x5bW)
				{
					if (searchResult.Date != null)
					{
						results.Add((raldaDex.g[616], index.ToString(), searchResult.Date));
					};
					if (searchResult.Title != null)
					{
						results.Add((raldaDex.g[597], index.ToString(), searchResult.Title));
					};
					if (searchResult.Ae3vkGq != null)
					{
						results.Add((raldaDex.g[609], index.ToString(), searchResult.Ae3vkGq));
					};
					if (searchResult.Url != null)
					{
						results.Add((raldaDex.g[598], index.ToString(), searchResult.Url));
					};
					index++;
				};
				results.Add((raldaDex.g[599], null, parsed.Ae2bZwg.AeKzbz.ToString()));
			}

			// Google Gemini
			else if (provider == raldaDex.g[617])
			{
				// Build the request
				string url = string.Concat(raldaDex.g[618], model,
					raldaDex.g[619]);
				NameValueCollection headers = new NameValueCollection();
				// As with the Anthropic branch, the key goes in a header and null is passed to the
				// request helper.
				headers.Add(raldaDex.g[620], Uri.EscapeDataString(raldaDex.AeXVV4z(apiKey)));
				StringBuilder body = new StringBuilder();

				// Contents
				if (templateLines.Count > 0)
				{
					// We'll build and append the table as csv.
					string prompt = string.Join("\n", templateLines);
					if (csvLines.Count > 0 && prompt.Contains(raldaDex.g[593]))
					{
						string csv = string.Concat("```csv\n",
							string.Join("\n", csvLines), "```\n");
						prompt = prompt.Replace(raldaDex.g[593], csv);
					};

					// Reassign the prompt to the structure we've determined
					body = new StringBuilder(prompt);
				}
				else
				{
					string prompt = string.Join("\n", promptLines);
					if (csvLines.Count > 0)
					{
						prompt = string.Concat(prompt, "```csv\n",
							string.Join("\n", csvLines), "```\n");
					};

					// Open
					body.Append(raldaDex.g[217]);

					// Contents
					body.Append("\"contents\":[");
					body.Append("{\"parts\":[");
					body.Append("{\"text\":\"");
					body.Append(JsonEncodedText.Encode(prompt));
					body.Append("\"}");
					body.Append(raldaDex.g[224]);
					body.Append(raldaDex.g[621]);

					// Model
					body.Append("\"model\":\"models/");
					body.Append(model);
					body.Append("\",");

					// Generation configuration
					body.Append("\"generationConfig\":{");
					if (!string.IsNullOrEmpty(maxTokens))
					{
						body.Append("\"maxOutputTokens\":").Append(maxTokens);
						body.Append(raldaDex.g[218]);
					};
					body.Append(raldaDex.g[622]);

					// Tools, which includes Google Search Retrieval
					body.Append("\"tools\":[{\"google_search\":{}}],");

					// System instruction
					body.Append("\"systemInstruction\":");
					body.Append("{\"parts\":[");
					body.Append("{\"text\":\"");
					body.Append(JsonEncodedText.Encode(instructions));
					body.Append("\"}");
					body.Append(raldaDex.g[224]);

					// Close payload
					body.Append(raldaDex.g[219]);
				};
				string response = await raldaDex.AekVg9w("POST", url, null,
					headers, "application/json", body.ToString(), false, 300,
					raldaDex.g[623], cts);
				if (response.StartsWith('!'))
				{
					return response;
				};

				// Process
				Aekwx0w.Ae6q6j1g7v parsed = JsonSerializer.Deserialize<Aekwx0w.Ae6q6j1g7v>(response);
				// Only the first candidate's parts are read.
				foreach (Aekwx0w.Ae1bJY5b part in parsed.Aek3qkk[0].Content.Ae6bz1j5b)
				{
					if (!string.IsNullOrEmpty(part.Text))
					{
						foreach (string line in part.Text.Split("\n"))
						{
							results.Add((raldaDex.g[596], null, line));
						};
					};
				};

				// Build our map of references
				Aekwx0w.AejxWZ grounding = parsed.Aek3qkk[0].AejxWZ;
				if (grounding != null)
				{
					// We want the search queries to be treated as search patterns.
					List<string> queries = grounding.Ae3j4byJ;
					if (queries != null)
					{
						foreach (string query in queries)
						{
							results.Add((raldaDex.g[595], null, query));
						};
					};

					// Collect chunks
					List<Aekwx0w.Ae5xzjk> chunks = grounding.AejwqQ;
					List<Aekwx0w.Ae8jV7yG> supports = grounding.Aej7x0wJ;
					if (chunks != null)
					{
						foreach (Aekwx0w.Ae8jV7yG support in supports ?? new List<Aekwx0w.Ae8jV7yG>())
						{
							// Newlines are removed so each support becomes a single result line.
							string supportText = support.AevkWz.Text?.Replace("\n", "");
							foreach (int chunkIndex in support.AeQBJw)
							{
								// Collect the text
								supportText = string.Concat(supportText, raldaDex.g[170],
									(chunkIndex + 1).ToString(), raldaDex.g[171]);
							};
							results.Add((raldaDex.g[624], null, supportText));
						};

						// Build our reference sections by chunk, then URL
						int index = 1;
						foreach (Aekwx0w.Ae5xzjk chunk in chunks)
						{
							string title = chunk.Web.Title;
							string uri = chunk.Web.Uri;

							// Resolve the address behind the reference
							string address = await raldaDex.Aej4zq4b("HEAD", uri, null, null,
								raldaDex.g[625], null, false, 300, cts);
							// A reply beginning with raldaDex.g[626] gets one retry after a
							// one-second pause. No further retries follow.
							if (address != null && address.StartsWith(raldaDex.g[626]))
							{
								await Task.Delay(1000);
								address = await raldaDex.Aej4zq4b("HEAD", uri, null, null,
									raldaDex.g[625], null, false, 300, cts);
							};
							// When the address is empty or begins with raldaDex.g[190], the
							// original URI is appended after a space so the link is still
							// recorded.
							if (string.IsNullOrEmpty(address) || address.StartsWith(raldaDex.g[190]))
							{
								address = string.Concat(address, " ", uri);
							};
							results.Add((raldaDex.g[597], index.ToString(), title));
							results.Add((raldaDex.g[598], index.ToString(), address));
							index++;
						};
					};
				};

				// Add usage at the end as well
				results.Add((raldaDex.g[599], null,
					parsed.Ae5x5k0q6k.Aej0wwB.ToString()));
			};

			// Return the results
			List<string> types = new List<string>();
			List<string> ids = new List<string>();
			List<string> values = new List<string>();
			List<string> tableLines = new List<string>();
			bool inTable = false;
			foreach ((string Type, string ID, string Value) in results)
			{
				// This is a two-state scan. Once a line containing raldaDex.g[628] opens a table,
				// lines are collected until one starts with raldaDex.g[627]. Table lines do not
				// become result rows.
				if (inTable)
				{
					// Check for the end of a table
					if (Value.StartsWith(raldaDex.g[627]))
					{
						// End the table
						inTable = false;

						// Collect the headers. They're in the first row. Only the first table is kept.
						if (tableLines.Count > 1 && parsedTable.Ae1jb8y1g.Count == 0)
						{
							// Create the headers of our table based on the
							// first row.
							List<string> headers = aeTable.AexbvZ(tableLines [0]);
							foreach (string header in headers)
							{
								parsedTable.addColumn(new List<string>(), header);
							};

							// Select subsequent values of each row and add in order
							for (int row = 1; row < tableLines.Count; row++)
							{
								List<string> cells = aeTable.AexbvZ(tableLines [row]);
								// Short rows are padded with null so every column keeps the same
								// length. Cells beyond the header count are dropped.
								for (int column = 0; column < headers.Count; column++)
								{
									if (cells.Count > column)
									{
										parsedTable.Ae4kz1wb [column].Add(cells [column]);
									}
									else
									{
										parsedTable.Ae4kz1wb [column].Add(null);
									};
								};
							};

							// Set the row count
							parsedTable.Ae6k6kJX = parsedTable.Ae4kz1wb [0].Count;
						};

						// Collect any text after the end marker
						if (Value.Length > 3)
						{
							// Everything after the first three characters of the closing line is
							// kept as ordinary text with the same type and ID.
							string remainder = Value.Substring(3).Trim();
							if (!string.IsNullOrEmpty(remainder))
							{
								types.Add(Type);
								ids.Add(ID);
								values.Add(remainder);
							};
						};
					}
					else
					{
						tableLines.Add(Value);
					};
				}

				// Check for markdown that signifies the start of a table
				else if (Value.Contains(raldaDex.g[628]))
				{
					if (Value.Length > 6)
					{
						string trimmed = Value.Trim();
						// When the opening marker is not at the start of the trimmed line, the
						// text before it is kept as a separate entry.
						if (trimmed.IndexOf(raldaDex.g[628]) > 0)
						{
							types.Add(Type);
							ids.Add(ID);
							values.Add(trimmed.Substring(0, trimmed.IndexOf(raldaDex.g[629])));
						};
					};
					tableLines.Clear();
					inTable = true;
				}
				else
				{
					types.Add(Type);
					ids.Add(ID);
					values.Add(Value);
				};
			};

			// Adding time after the prompt and call
			types.Add(raldaDex.g[630]);
			ids.Add(null);
			values.Add(stopwatch.Elapsed.TotalSeconds.ToString());

			// Export to a table
			aeTable outputTable = new aeTable();
			// The output name is written only when a table was parsed. An existing entry under
			// that name is replaced rather than added to.
			if (parsedTable.Ae1jb8y1g.Count > 0)
			{
				// Add the name of the table itself
				types.Add(raldaDex.g[631]);
				ids.Add(null);
				values.Add(outputName);

				// Paste the calculated table into the output table
				outputTable.Aejxq(parsedTable);
				if (AeK5k4q4b.ContainsKey(outputName))
				{
					AeK5k4q4b [outputName] = outputTable;
				}
				else
				{
					AeK5k4q4b.Add(outputName, outputTable);
				};

				// Reset the current table
				if (!string.IsNullOrEmpty(outputName))
				{
					newCurrentTable.addColumn(types.ToArray(), raldaDex.g[632]);
					newCurrentTable.addColumn(ids.ToArray(), raldaDex.g[633]);
					newCurrentTable.addColumn(values.ToArray(), raldaDex.g[634]);
					AeK5k4q4b ["ᴁ Current Table"] = newCurrentTable;
				};
			}
			else
			{
				// Reset the stored table with the default
				aeTable defaultTable = raldaDex.AeJY7gy(raldaDex.g[635]);
				// With no parsed table, the entry under the output name is overwritten with the
				// default table, so an earlier result does not linger.
				if (AeK5k4q4b.ContainsKey(outputName))
				{
					AeK5k4q4b [outputName] = defaultTable;
				}
				else
				{
					AeK5k4q4b.Add(outputName, defaultTable);
				};

				// Reset the current table with the usage
				newCurrentTable.addColumn(types.ToArray(), raldaDex.g[632]);
				newCurrentTable.addColumn(ids.ToArray(), raldaDex.g[633]);
				newCurrentTable.addColumn(values.ToArray(), raldaDex.g[634]);
				AeK5k4q4b ["ᴁ Current Table"] = newCurrentTable;
			};
			// result is assigned only once, to null, so a completed run returns null and the
			// output lives in the stored tables. The only non-null returns are error texts
			// starting with '!' from the request helpers.
			return result;
		}
	};
}
