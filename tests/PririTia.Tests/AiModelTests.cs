using System.Text.Json;
using PririTia;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The AI API reply models, read the way the AI step reads them (JsonSerializer.Deserialize
    /// with default options), written back through their own ToJson/FromJson, and the JSON table
    /// decoder the connectors read their replies with.
    /// </summary>
    public class AiModelTests
    {
        [Fact]
        public void ResponsesApi_reads_search_step_text_and_sources_and_writes_back_without_nulls()
        {
            string json = "{\"output\":[{\"type\":\"web_search_call\",\"action\":{\"type\":\"search\",\"query\":\"rain Oslo\"}}," +
                "{\"type\":\"message\",\"content\":[{\"type\":\"output_text\",\"text\":\"Line 1\\nLine 2\"," +
                "\"annotations\":[{\"type\":\"url_citation\",\"title\":\"Yr\",\"url\":\"https://yr.example/\"}]}]}]," +
                "\"usage\":{\"input_tokens\":12,\"input_tokens_details\":{\"cached_tokens\":0},\"output_tokens\":34,\"total_tokens\":46}}";

            var r = JsonSerializer.Deserialize<ResponsesApi.Response>(json);

            Assert.Equal("rain Oslo", r.Output[0].Action.Query);
            Assert.Null(r.Output[0].Content);
            Assert.Equal(new[] { "Line 1", "Line 2" }, r.Output[1].Content[0].Text.Split("\n"));
            Assert.Equal("https://yr.example/", r.Output[1].Content[0].Annotations[0].Url);
            Assert.Equal(34, r.Usage.OutputTokens);

            string back = ResponsesApi.Serialize.ToJson(r);
            Assert.DoesNotContain("null", back);
            Assert.Equal("Yr", ResponsesApi.Response.FromJson(back).Output[1].Content[0].Annotations[0].Title);
        }

        [Fact]
        public void MessagesApi_reads_blocks_and_refuses_annotation_objects()
        {
            string json = "{\"content\":[{\"type\":\"server_tool_use\",\"id\":\"t1\",\"input\":{\"query\":\"q\"}}," +
                "{\"type\":\"web_search_tool_result\",\"content\":[{\"type\":\"web_search_result\",\"title\":\"T\",\"url\":\"https://a.example/\",\"page_age\":\"2 days\"}]}," +
                "{\"type\":\"text\",\"text\":\"Answer\",\"citations\":[{\"title\":\"T\",\"url\":\"https://a.example/\",\"cited_text\":\"c\"}]}]," +
                "\"usage\":{\"input_tokens\":5,\"output_tokens\":7,\"total_tokens\":12}}";

            var r = JsonSerializer.Deserialize<MessagesApi.Response>(json);

            Assert.Equal("q", r.Content[0].Input.Query);
            Assert.Equal("2 days", r.Content[1].Content[0].PageAge);
            Assert.Equal("c", r.Content[2].Citations[0].CitedText);
            Assert.Equal(12, r.Usage.TotalTokens);
            Assert.Equal("Answer", MessagesApi.Response.FromJson(MessagesApi.Serialize.ToJson(r)).Content[2].Text);

            // Annotations are a list of strings in this model: an object element is refused.
            Assert.Throws<JsonException>(() => JsonSerializer.Deserialize<MessagesApi.Response>(
                "{\"content\":[{\"type\":\"text\",\"annotations\":[{\"title\":\"x\"}]}]}"));
        }

        [Fact]
        public void ChatCompletionsApi_FromJson_turns_any_token_into_text_while_plain_reading_refuses_numbers()
        {
            string json = "{\"choices\":[{\"message\":{\"content\":42}},{\"message\":{\"content\":{\"a\":[1,true]}}}]," +
                "\"citations\":[{\"title\":\"T\",\"url\":\"https://c.example/\",\"date\":null}]," +
                "\"usage\":{\"completion_tokens\":3,\"prompt_tokens\":4,\"total_tokens\":7,\"search_context_size\":false}}";

            var r = ChatCompletionsApi.Response.FromJson(json);

            Assert.Equal("42", r.Choices[0].Message.Content);
            Assert.Equal("{\"a\":[1,true]}", r.Choices[1].Message.Content);
            Assert.Null(r.Citations[0].Date);
            Assert.Equal("false", r.Usage.SearchContextSize);
            Assert.Equal(3, r.Usage.CompletionTokens);

            // The AI step reads with default options, where a number in a string member fails.
            Assert.Throws<JsonException>(() => JsonSerializer.Deserialize<ChatCompletionsApi.Response>(json));
            var plain = JsonSerializer.Deserialize<ChatCompletionsApi.Response>(
                "{\"choices\":[{\"message\":{\"content\":\"Hi\\nthere\"}}],\"usage\":{\"completion_tokens\":2}}");
            Assert.Equal("Hi\nthere", plain.Choices[0].Message.Content);
        }

        [Fact]
        public void GenerateContentApi_reads_first_candidate_and_grounding()
        {
            string json = "{\"candidates\":[{\"content\":{\"role\":\"model\",\"parts\":[{\"text\":\"A\\nB\"}]},\"finishReason\":\"STOP\",\"index\":0," +
                "\"groundingMetadata\":{\"webSearchQueries\":[\"w\"],\"groundingChunks\":[{\"web\":{\"uri\":\"https://g.example/\",\"title\":\"G\"}}]," +
                "\"groundingSupports\":[{\"segment\":{\"text\":\"A\"},\"groundingChunkIndices\":[0]}]}}]," +
                "\"usageMetadata\":{\"promptTokenCount\":9,\"candidatesTokenCount\":2,\"totalTokenCount\":11}}";

            var r = JsonSerializer.Deserialize<GenerateContentApi.Response>(json);

            var c = r.Candidates[0];
            Assert.Equal("A\nB", c.Content.Parts[0].Text);
            int chunk = c.GroundingMetadata.GroundingSupports[0].GroundingChunkIndices[0];
            Assert.Equal("https://g.example/", c.GroundingMetadata.GroundingChunks[chunk].Web.Uri);
            Assert.Equal("w", c.GroundingMetadata.WebSearchQueries[0]);
            Assert.Equal(11, r.UsageMetadata.TotalTokenCount);
            Assert.Equal(2, GenerateContentApi.Response.FromJson(GenerateContentApi.Serialize.ToJson(r)).UsageMetadata.CandidatesTokenCount);
            Assert.Throws<JsonException>(() => GenerateContentApi.Response.FromJson("{\"candidates\":[{\"index\":\"x\"}]}"));
        }

        [Fact]
        public void JsonTableDecoder_tables_the_rows_under_the_root_name()
        {
            string json = "{\"kind\":\"list\",\"files\":[{\"id\":\"1\",\"name\":\"a\",\"size\":3.5,\"owner\":{\"mail\":\"x@y\"},\"tags\":[\"p\",\"q\"]}," +
                "{\"name\":\"b\",\"id\":\"2\",\"shared\":true,\"size\":null}]}";

            object[,] t = new JsonTableDecoder().JsonDecode(json, "files");

            Assert.Equal(3, t.GetLength(0));
            var header = Enumerable.Range(0, t.GetLength(1)).Select(i => (string)t[0, i]).ToList();
            Assert.Equal(new[] { "id", "name", "size", "owner.mail", "tags", "tags-1", "shared" }, header);
            Assert.Equal(3.5, t[1, 2]);
            Assert.Equal("x@y", t[1, 3]);
            Assert.Equal("q", t[1, 5]);
            Assert.Equal("2", t[2, 0]);
            Assert.Equal(string.Empty, t[2, 2]);
            Assert.Equal(true, t[2, 6]);
            Assert.Null(t[2, 3]);
        }

        [Fact]
        public void JsonTableDecoder_include_and_exclude_lists_and_broken_json()
        {
            string json = "[{\"id\":\"1\",\"name\":\"a\",\"parents\":[\"r\"]},{\"id\":\"2\",\"name\":\"b\",\"parents\":[\"r\"]}]";
            var d = new JsonTableDecoder();

            object[,] only = d.JsonDecode(json, string.Empty, "id,parents");
            Assert.Equal(new object[] { "id", "parents" }, new[] { only[0, 0], only[0, 1] });
            Assert.Equal(2, only.GetLength(1));

            object[,] without = d.JsonDecode(json, null, new List<string> { "par" });
            Assert.Equal(new object[] { "id", "name" }, new[] { without[0, 0], without[0, 1] });
            Assert.Equal("b", without[2, 1]);

            // A reply cut short keeps the rows completed before the break.
            object[,] cut = d.JsonDecode("{\"files\":[{\"id\":\"1\"},{\"id\":\"2\",\"na", "files");
            Assert.Equal(2, cut.GetLength(0));
            Assert.Equal("1", cut[1, 0]);

            Assert.Null(d.JsonDecode(null, "files"));
            Assert.Equal(0, d.JsonDecode("{\"other\":[{\"id\":1}]}", "files").GetLength(1));
        }
    }
}
