using GptModels;
using GoogleAIModels;
using PririTia;
using System.Text.Json;

namespace AIClientModels  {
    /// <summary>
    /// Token counts for one AI call; the JSON names use snake_case, so renaming a property keeps
    /// the wire name only while its attribute stays.
    /// </summary>
    public class TokenUsage
    {
        [System.Text.Json.Serialization.JsonPropertyName("input_tokens")]
        public int InputTokens { get; set; } // Tokens for the prompt

        [System.Text.Json.Serialization.JsonPropertyName("output_tokens")]
        public int OutputTokens { get; set; } // Tokens generated in the response

        [System.Text.Json.Serialization.JsonPropertyName("total_tokens")]
        public int TotalTokens { get; set; } // Sum of input and output tokens
    }
}
