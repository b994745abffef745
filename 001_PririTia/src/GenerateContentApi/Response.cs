/*
 * Typed model of a content-generation JSON reply: candidates whose content holds text parts,
 * grounding metadata linking text segments to web sources, and token usage. AegG0q6 reads only the
 * first candidate, its parts and grounding data, and the candidates token count. FromJson and
 * ToJson share Converter.Settings, which registers converters for DateOnly, TimeOnly and
 * DateTimeOffset values.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

// To parse this JSON data, add NuGet 'System.Text.Json' then do:
//
//    using PririTia;
//
//    var response = Response.FromJson(jsonString);



namespace PririTia.GenerateContentApi
{
    using System;
    using System.Globalization;
    using System.Text.Json;
    using System.Text.Json.Serialization;

    public partial class Response
    {
        /// <summary>
        /// AegG0q6 reads only index 0 of this list.
        /// </summary>
        [JsonPropertyName("candidates")]
        public List<Candidate> Candidates { get; set; }

        [JsonPropertyName("usageMetadata")]
        public UsageMetadata UsageMetadata { get; set; }
    }

    public partial class Candidate
    {
        [JsonPropertyName("content")]
        public CandidateContent Content { get; set; }

        [JsonPropertyName("finishReason")]
        public string FinishReason { get; set; }

        /// <summary>
        /// May be absent; AegG0q6 checks it for null before reading queries, chunks or supports.
        /// </summary>
        [JsonPropertyName("groundingMetadata")]
        public GroundingMetadata GroundingMetadata { get; set; }

        [JsonPropertyName("index")]
        public long Index { get; set; }
    }

    public partial class CandidateContent
    {
        /// <summary>
        /// Each part's text is split into one result line per newline.
        /// </summary>
        [JsonPropertyName("parts")]
        public List<Part> Parts { get; set; }

        [JsonPropertyName("role")]
        public string Role { get; set; }
    }

    public partial class Part
    {
        [JsonPropertyName("text")]
        public string Text { get; set; }
    }

    public partial class GroundingMetadata
    {
        /// <summary>
        /// Order matters: the indices in each GroundingSupport refer to zero-based positions in
        /// this list, and AegG0q6 numbers these chunks from 1 in the same order.
        /// </summary>
        [JsonPropertyName("groundingChunks")]
        public List<GroundingChunk> GroundingChunks { get; set; }

        [JsonPropertyName("groundingSupports")]
        public List<GroundingSupport> GroundingSupports { get; set; }

        [JsonPropertyName("searchEntryPoint")]
        public SearchEntryPoint SearchEntryPoint { get; set; }

        /// <summary>
        /// Each query becomes its own unnumbered result entry.
        /// </summary>
        [JsonPropertyName("webSearchQueries")]
        public List<string> WebSearchQueries { get; set; }
    }

    public partial class GroundingChunk
    {
        [JsonPropertyName("web")]
        public WebSource Web { get; set; }
    }

    public partial class WebSource
    {
        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("uri")]
        public string Uri { get; set; }
    }

    public partial class GroundingSupport
    {
        /// <summary>
        /// Zero-based positions into GroundingChunks; AegG0q6 shows each one plus 1.
        /// </summary>
        [JsonPropertyName("groundingChunkIndices")]
        public List<int> GroundingChunkIndices { get; set; }

        [JsonPropertyName("segment")]
        public Segment Segment { get; set; }
    }

    public partial class Segment
    {
        /// <summary>
        /// AegG0q6 removes newlines from this text before appending chunk references.
        /// </summary>
        [JsonPropertyName("text")]
        public string Text { get; set; }
    }

    public partial class SearchEntryPoint
    {
        [JsonPropertyName("renderedContent")]
        public string RenderedContent { get; set; }
    }

    public partial class UsageMetadata
    {
        /// <summary>
        /// The only usage value AegG0q6 reports for this reply type.
        /// </summary>
        [JsonPropertyName("candidatesTokenCount")]
        public int CandidatesTokenCount { get; set; }

        [JsonPropertyName("cachedContentTokenCount")]
        public long CachedContentTokenCount { get; set; }

        [JsonPropertyName("promptTokenCount")]
        public long PromptTokenCount { get; set; }

        [JsonPropertyName("totalTokenCount")]
        public long TotalTokenCount { get; set; }
    }

    public partial class Response
    {
        /// <summary>
        /// Uses Converter.Settings, unlike the default-options call in AegG0q6.
        /// </summary>
        public static Response FromJson(string json) => JsonSerializer.Deserialize<Response>(json, Converter.Settings);
    }

    public static class Serialize
    {
        public static string ToJson(this Response self) => JsonSerializer.Serialize(self, Converter.Settings);
    }

    internal static class Converter
    {
        /// <summary>
        /// Null properties are left out when writing; the three converters cover date and time
        /// types in both directions.
        /// </summary>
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
    /// Writes dates with a format string, defaulting to four-digit year, month and day joined by
    /// hyphens. Reads by passing the JSON text to DateOnly.Parse.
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
            // Parsing uses the current culture, so text in another culture's order can be read
            // differently or fail. A JSON null reaches Parse as null and fails.
            return DateOnly.Parse(value!);
        }

        public override void Write(Utf8JsonWriter writer, DateOnly value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString(serializationFormat));
    }

    /// <summary>
    /// Writes times as 24-hour hours, minutes, seconds and three fractional digits, so any
    /// sub-millisecond part is dropped on output.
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
            // Accepts any form TimeOnly.Parse accepts in the current culture, which can be wider
            // than the written format.
            return TimeOnly.Parse(value!);
        }

        public override void Write(Utf8JsonWriter writer, TimeOnly value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString(serializationFormat));
    }

    /// <summary>
    /// Formats and parses DateTimeOffset values, with a settable format, culture and style flags.
    /// The shared Singleton instance is the one registered in Converter.Settings.
    /// </summary>
    internal class IsoDateTimeOffsetConverter : JsonConverter<DateTimeOffset>
    {
        public override bool CanConvert(Type t) => t == typeof(DateTimeOffset);

        /// <summary>
        /// FFFFFFF omits trailing zero fractions and K writes the offset, so a whole-second value
        /// has no fractional part at all.
        /// </summary>
        private const string DefaultDateTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss.FFFFFFFK";

        /// <summary>
        /// RoundtripKind is the default, and with it Write keeps the value's own offset.
        /// </summary>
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
            // An empty format is stored as null, so the getter returns string.Empty while reads
            // and writes fall back to the default format or plain Parse.
            set => _dateTimeFormat = (string.IsNullOrEmpty(value)) ? null : value;
        }

        public CultureInfo Culture
        {
            // When no culture is set, the culture current at each call is used.
            get => _culture ?? CultureInfo.CurrentCulture;
            set => _culture = value;
        }

        public override void Write(Utf8JsonWriter writer, DateTimeOffset value, JsonSerializerOptions options)
        {
            string text;


            // Either universal flag converts the value to UTC before formatting, which changes the
            // written offset to zero.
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

            // A null or empty string yields default(DateTimeOffset) instead of an error.
            if (string.IsNullOrEmpty(dateText) == false)
            {
                if (!string.IsNullOrEmpty(_dateTimeFormat))
                {
                    // With a format set, the text must match it exactly; otherwise
                    // DateTimeOffset.Parse accepts any recognised form.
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
        /// One shared instance; changing its properties affects every serializer call that uses
        /// Converter.Settings.
        /// </summary>
        public static readonly IsoDateTimeOffsetConverter Singleton = new IsoDateTimeOffsetConverter();
    }
}
