/*
 * Typed model of a chat-completions JSON reply: choices with message text, a top-level citation
 * list, and token usage. FromJson and ToJson use Converter.Settings, whose DecodingConverter lets
 * any string-typed property accept numbers, booleans, objects or arrays, not only JSON strings.
 * AegG0q6 deserializes this type with default options instead, so there the converter is not used.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Text.Json;

// To parse this JSON data, add NuGet 'System.Text.Json' then do:
//
//    using PririTia;
//
//    var response = Response.FromJson(jsonString);



namespace PririTia.ChatCompletionsApi
{
    public partial class Response
    {
        /// <summary>
        /// AegG0q6 splits each choice's message content into separate result lines.
        /// </summary>
        [JsonPropertyName("choices")]
        public List<Choice> Choices { get; set; }

        /// <summary>
        /// Read as one list numbered from 1 across the reply, independent of choices.
        /// </summary>
        [JsonPropertyName("citations")]
        public List<Citation> Citations { get; set; }

        [JsonPropertyName("usage")]
        public Usage Usage { get; set; }
    }

    public partial class Choice
    {
        [JsonPropertyName("message")]
        public Message Message { get; set; }
    }

    public partial class Message
    {
        /// <summary>
        /// Declared as string. Under Converter.Settings, an object or array value arrives here as
        /// its raw JSON text.
        /// </summary>
        [JsonPropertyName("content")]
        public string Content { get; set; }
    }

    public partial class Citation
    {
        [JsonPropertyName("date")]
        public string Date { get; set; }

        [JsonPropertyName("last_updated")]
        public string LastUpdated { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("url")]
        public string Url { get; set; }
    }

    public partial class Usage
    {
        /// <summary>
        /// The only usage value AegG0q6 reports for this reply type.
        /// </summary>
        [JsonPropertyName("completion_tokens")]
        public int CompletionTokens { get; set; }

        [JsonPropertyName("prompt_tokens")]
        public long PromptTokens { get; set; }

        [JsonPropertyName("search_context_size")]
        public string SearchContextSize { get; set; }

        [JsonPropertyName("total_tokens")]
        public long TotalTokens { get; set; }
    }

    public partial class Response
    {
        public static Response FromJson(string json) => JsonSerializer.Deserialize<Response>(json, Converter.Settings);
    }

    public static class Serialize
    {
        /// <summary>
        /// WhenWritingNull leaves out null properties, so the output can have fewer fields than the
        /// input.
        /// </summary>
        public static string ToJson(this Response self) => JsonSerializer.Serialize(self, Converter.Settings);
    }

    internal static class Converter
    {
        public static readonly JsonSerializerOptions Settings = new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            UnknownTypeHandling = JsonUnknownTypeHandling.JsonElement,
            Converters =
            {
                new DecodingConverter(),
            },
        };
    }

    internal class DecodingConverter : JsonConverter<string>
    {
        /// <summary>
        /// Limits the converter to string-typed properties; other property types use the
        /// serializer's defaults.
        /// </summary>
        public override bool CanConvert(System.Type t) => t == typeof(string);

        public override string? Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.String:
                case JsonTokenType.StartObject:
                case JsonTokenType.StartArray:
                    // For a string token this yields the plain text; for an object or array it
                    // yields the raw JSON text.
                    return JsonElement.ParseValue(ref reader).ToString();
                case JsonTokenType.Number:
                    // Whole numbers are tried as 64-bit first, so 42 becomes "42". Fractions fall
                    // back to double and are formatted with the current culture.
                    if (reader.TryGetInt64(out long l)) return l.ToString();
                    if (reader.TryGetDouble(out double d)) return d.ToString();
                    break;
                case JsonTokenType.True: return "true";
                case JsonTokenType.False: return "false";
                case JsonTokenType.Null: return null;
            }

            // Reached only for a token type not listed above, or a number that neither read
            // succeeds on.
            throw new System.Exception("Unknown value type");
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options) => writer.WriteStringValue(value);
    }
}
