/*
 * Typed model of a messages-style JSON reply: a list of content blocks that can carry text, a tool
 * input query, nested search results and citations, plus token usage. AegG0q6 walks every block
 * and turns each of those parts into result entries, then reports the output and total token
 * counts. FromJson and ToJson use Converter.Settings with converters for date and time types;
 * AegG0q6 uses default options instead.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

// To parse this JSON data, add NuGet 'System.Text.Json' then do:
//
//    using PririTia;
//
//    var response = Response.FromJson(jsonString);



namespace PririTia.MessagesApi
{
    using System;
    using System.Globalization;
    using System.Text.Json;
    using System.Text.Json.Serialization;

    public partial class Response
    {
        /// <summary>
        /// Each block is checked for text, Input, Content and Citations independently, so one block
        /// can add several kinds of entry.
        /// </summary>
        [JsonPropertyName("content")]
        public List<ContentBlock> Content { get; set; }

        [JsonPropertyName("usage")]
        public Usage Usage { get; set; }
    }

    public partial class ContentBlock
    {
        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("url")]
        public string Url { get; set; }

        /// <summary>
        /// When present, only its Query is recorded, as an unnumbered entry.
        /// </summary>
        [JsonPropertyName("input")]
        public ToolInput Input { get; set; }

        /// <summary>
        /// AegG0q6 numbers these from 1 within each block, skipping empty fields but still
        /// advancing the number.
        /// </summary>
        [JsonPropertyName("citations")]
        public List<Citation> Citations { get; set; }

        /// <summary>
        /// Shares the JSON name "content" with the response's block list but holds search results
        /// at this level.
        /// </summary>
        [JsonPropertyName("content")]
        public List<SearchResult> Content { get; set; }

        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("text")]
        public string Text { get; set; }

        [JsonPropertyName("annotations")]
        public List<string> Annotations { get; set; }
    }

    public partial class ToolInput
    {
        [JsonPropertyName("query")]
        public string Query { get; set; }

    }

    public partial class Citation
    {
        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("url")]
        public string Url { get; set; }

        [JsonPropertyName("cited_text")]
        public string CitedText { get; set; }
    }

    public partial class SearchResult
    {
        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("url")]
        public string Url { get; set; }

        /// <summary>
        /// Kept as text; AegG0q6 records it only when non-empty.
        /// </summary>
        [JsonPropertyName("page_age")]
        public string PageAge { get; set; }
    }

    public partial class Usage
    {
        [JsonPropertyName("input_tokens")]
        public long InputTokens { get; set; }

        /// <summary>
        /// Reported by AegG0q6 together with TotalTokens.
        /// </summary>
        [JsonPropertyName("output_tokens")]
        public int OutputTokens { get; set; }

        [JsonPropertyName("input_tokens_details")]
        public InputTokensDetails InputTokensDetails { get; set; }

        [JsonPropertyName("total_tokens")]
        public int TotalTokens { get; set; }

        [JsonPropertyName("output_tokens_details")]
        public OutputTokensDetails OutputTokensDetails { get; set; }
    }

    public partial class InputTokensDetails
    {
        [JsonPropertyName("cached_tokens")]
        public long CachedTokens { get; set; }
    }

    public partial class OutputTokensDetails
    {
    }

    public partial class Response
    {
        /// <summary>
        /// Deserializes with Converter.Settings, so date and time converters apply if such
        /// properties are added.
        /// </summary>
        public static Response FromJson(string json) => JsonSerializer.Deserialize<Response>(json, Converter.Settings);
    }

    public static class Serialize
    {
        /// <summary>
        /// WhenWritingNull leaves out null properties, so a round trip can drop fields that were
        /// explicitly null.
        /// </summary>
        public static string ToJson(this Response self) => JsonSerializer.Serialize(self, Converter.Settings);
    }

    internal static class Converter
    {
        public static readonly JsonSerializerOptions Settings = new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            Converters =
            {
                new DateOnlyConverter(),
                new TimeOnlyConverter(),
                IsoDateTimeOffsetConverter.Singleton
            },
        };
    }

    /// <summary>
    /// Writes dates with a format string that defaults to year-month-day; reads through
    /// DateOnly.Parse, not the write format.
    /// </summary>
    public class DateOnlyConverter : JsonConverter<DateOnly>
    {
        private readonly string serializationFormat;
        public DateOnlyConverter() : this(null) { }

        public DateOnlyConverter(string? serializationFormat)
        {
            this.serializationFormat = serializationFormat ?? "yyyy-MM-dd";
        }

        public override DateOnly Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var value = reader.GetString();
            // The current culture decides how the text is read; a JSON null or unrecognised text
            // makes parsing fail.
            return DateOnly.Parse(value!);
        }

        public override void Write(Utf8JsonWriter writer, DateOnly value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString(serializationFormat));
    }

    /// <summary>
    /// Writes 24-hour time with milliseconds; any finer precision is not written.
    /// </summary>
    public class TimeOnlyConverter : JsonConverter<TimeOnly>
    {
        private readonly string serializationFormat;

        public TimeOnlyConverter() : this(null) { }

        public TimeOnlyConverter(string? serializationFormat)
        {
            this.serializationFormat = serializationFormat ?? "HH:mm:ss.fff";
        }

        public override TimeOnly Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var value = reader.GetString();
            // TimeOnly.Parse with the current culture can read forms other than the one written.
            return TimeOnly.Parse(value!);
        }

        public override void Write(Utf8JsonWriter writer, TimeOnly value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString(serializationFormat));
    }

    /// <summary>
    /// DateTimeOffset converter with settable format, culture and styles; Converter.Settings
    /// registers the shared Singleton, not a new instance.
    /// </summary>
    internal class IsoDateTimeOffsetConverter : JsonConverter<DateTimeOffset>
    {
        public override bool CanConvert(Type t) => t == typeof(DateTimeOffset);

        /// <summary>
        /// Trailing zero fractions are left out and K adds the offset, so the written text carries
        /// its own offset.
        /// </summary>
        private const string DefaultDateTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss.FFFFFFFK";

        private DateTimeStyles _dateTimeStyles = DateTimeStyles.RoundtripKind;
        private string? _dateTimeFormat;
        private CultureInfo? _culture;

        public DateTimeStyles DateTimeStyles
        {
            get => _dateTimeStyles;
            set => _dateTimeStyles = value;
        }

        public string? DateTimeFormat
        {
            get => _dateTimeFormat ?? string.Empty;
            // Empty and null are treated alike: both leave the default format in effect.
            set => _dateTimeFormat = (string.IsNullOrEmpty(value)) ? null : value;
        }

        public CultureInfo Culture
        {
            // Without an explicit culture, each call uses the thread's current culture.
            get => _culture ?? CultureInfo.CurrentCulture;
            set => _culture = value;
        }

        public override void Write(Utf8JsonWriter writer, DateTimeOffset value, JsonSerializerOptions options)
        {
            string text;


            // UTC conversion happens only when AdjustToUniversal or AssumeUniversal is set; the
            // default RoundtripKind keeps the original offset.
            if ((_dateTimeStyles & DateTimeStyles.AdjustToUniversal) == DateTimeStyles.AdjustToUniversal
                    || (_dateTimeStyles & DateTimeStyles.AssumeUniversal) == DateTimeStyles.AssumeUniversal)
            {
                value = value.ToUniversalTime();
            }

            text = value.ToString(_dateTimeFormat ?? DefaultDateTimeFormat, Culture);

            writer.WriteStringValue(text);
        }

        public override DateTimeOffset Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            string? dateText = reader.GetString();

            // Empty or missing text gives default(DateTimeOffset) rather than throwing.
            if (string.IsNullOrEmpty(dateText) == false)
            {
                if (!string.IsNullOrEmpty(_dateTimeFormat))
                {
                    // ParseExact requires the text to match _dateTimeFormat; Parse is used when no
                    // format is set.
                    return DateTimeOffset.ParseExact(dateText, _dateTimeFormat, Culture, _dateTimeStyles);
                }
                else
                {
                    return DateTimeOffset.Parse(dateText, Culture, _dateTimeStyles);
                }
            }
            else
            {
                return default(DateTimeOffset);
            }
        }


        /// <summary>
        /// Mutable shared state: setting Culture, DateTimeFormat or DateTimeStyles here changes
        /// every later use of Converter.Settings.
        /// </summary>
        public static readonly IsoDateTimeOffsetConverter Singleton = new IsoDateTimeOffsetConverter();
    }
}
