/*
 * Typed model of a responses-style JSON reply: output items that hold either a search action or
 * content entries with text and URL annotations, plus token usage. AegG0q6 turns each action
 * query, text line and annotation into result entries and reports the output token count. FromJson
 * and ToJson share Converter.Settings; AegG0q6 deserializes with default options.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

// To parse this JSON data, add NuGet 'System.Text.Json' then do:
//
//    using PririTia;
//
//    var response = Response.FromJson(jsonString);



namespace PririTia.ResponsesApi
{
    using System;
    using System.Globalization;
    using System.Text.Json;
    using System.Text.Json.Serialization;

    public partial class Response
    {
        /// <summary>
        /// AegG0q6 iterates every item in order, so entries appear in the same order as the reply.
        /// </summary>
        [JsonPropertyName("output")]
        public List<OutputItem> Output { get; set; }

        [JsonPropertyName("usage")]
        public Usage Usage { get; set; }
    }

    public partial class OutputItem
    {
        /// <summary>
        /// When Action has a Query, AegG0q6 takes only that query and ignores the item's Content.
        /// </summary>
        [JsonPropertyName("action")]
        public SearchAction Action { get; set; }

        [JsonPropertyName("content")]
        public List<ContentItem> Content { get; set; }
    }

    public partial class SearchAction
    {
        [JsonPropertyName("query")]
        public string Query { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }
    }

    public partial class ContentItem
    {
        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("text")]
        public string Text { get; set; }

        /// <summary>
        /// Numbered from 1 within each content entry; each annotation gives one title entry and one
        /// URL entry under the same number.
        /// </summary>
        [JsonPropertyName("annotations")]
        public List<Annotation> Annotations { get; set; }
    }

    public partial class Annotation
    {
        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("url")]
        public string Url { get; set; }
    }

    public partial class Usage
    {
        [JsonPropertyName("input_tokens")]
        public long InputTokens { get; set; }

        [JsonPropertyName("input_tokens_details")]
        public InputTokensDetails InputTokensDetails { get; set; }

        /// <summary>
        /// The only usage value AegG0q6 reports for this reply type.
        /// </summary>
        [JsonPropertyName("output_tokens")]
        public int OutputTokens { get; set; }

        [JsonPropertyName("output_tokens_details")]
        public OutputTokensDetails OutputTokensDetails { get; set; }

        [JsonPropertyName("total_tokens")]
        public long TotalTokens { get; set; }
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
        /// Applies Converter.Settings, which the direct deserialize call in AegG0q6 does not.
        /// </summary>
        public static Response FromJson(string json) => JsonSerializer.Deserialize<Response>(json, Converter.Settings);
    }

    public static class Serialize
    {
        /// <summary>
        /// Properties that are null are not written, because of WhenWritingNull.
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
    /// Round-trips DateOnly as text; the write format defaults to year-month-day, and reading does
    /// not require that format.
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
            // DateOnly.Parse with the current culture; null or unrecognised text makes parsing
            // fail.
            return DateOnly.Parse(value!);
        }

        public override void Write(Utf8JsonWriter writer, DateOnly value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString(serializationFormat));
    }

    /// <summary>
    /// Round-trips TimeOnly; output keeps milliseconds and drops finer parts.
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
            return TimeOnly.Parse(value!);
        }

        public override void Write(Utf8JsonWriter writer, TimeOnly value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString(serializationFormat));
    }

    /// <summary>
    /// Converts DateTimeOffset to and from text. Format, culture and style flags can be set, and
    /// each falls back to a default when unset.
    /// </summary>
    internal class IsoDateTimeOffsetConverter : JsonConverter<DateTimeOffset>
    {
        public override bool CanConvert(Type t) => t == typeof(DateTimeOffset);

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
            // Returns string.Empty when no format is stored, though null is what Read and Write
            // test for.
            get => _dateTimeFormat ?? string.Empty;
            set => _dateTimeFormat = (string.IsNullOrEmpty(value)) ? null : value;
        }

        public CultureInfo Culture
        {
            get => _culture ?? CultureInfo.CurrentCulture;
            set => _culture = value;
        }

        public override void Write(Utf8JsonWriter writer, DateTimeOffset value, JsonSerializerOptions options)
        {
            string text;


            // Only the universal style flags cause conversion to UTC before formatting.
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

            // Null or empty text maps to default(DateTimeOffset).
            if (string.IsNullOrEmpty(dateText) == false)
            {
                if (!string.IsNullOrEmpty(_dateTimeFormat))
                {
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
        /// Single shared instance registered in Converter.Settings; its settable properties apply
        /// to every use of those settings.
        /// </summary>
        public static readonly IsoDateTimeOffsetConverter Singleton = new IsoDateTimeOffsetConverter();
    }
}
