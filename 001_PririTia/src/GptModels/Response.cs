/*
 * Response maps snake_case JSON fields, holding a list of ReplyContentBlock entries and a Usage
 * with input and output token counts but no total, while Input carries a single query string.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace GptModels {
    public class Response
    {
        [System.Text.Json.Serialization.JsonPropertyName("content")]
        public List<ReplyContentBlock> Content { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("usage")]
        public Usage Usage { get; set; }
    }

    public class Input
    {
        [System.Text.Json.Serialization.JsonPropertyName("query")]
        public string Query { get; set; }
    }


    public class Usage
    {
        [System.Text.Json.Serialization.JsonPropertyName("input_tokens")]
        public int InputTokens { get; set; }
        [System.Text.Json.Serialization.JsonPropertyName("output_tokens")]
        public int OutputTokens { get; set; }
    }
}
