/*
 * Plain classes that System.Text.Json fills from a camelCase generative-content reply, where
 * GoogleResponse holds candidate answers, prompt feedback and token usage. Each Candidate carries
 * Content made of text Parts with a role, plus a finish reason, safety ratings, citation ranges
 * and optional grounding data of chunks, supports and search queries. Each property is mapped by
 * an explicit JsonPropertyName, so matching relies on those exact JSON names rather than on the C#
 * property names.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GoogleAIModels  {
    /// <summary>
    /// When a JSON field is absent, list and object properties stay null and int properties stay 0,
    /// so readers must null-check Candidates, PromptFeedback and UsageMetadata before use.
    /// </summary>
    public class GoogleResponse
    {
        [System.Text.Json.Serialization.JsonPropertyName("candidates")]
        public List<Candidate> Candidates { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("promptFeedback")]
        public PromptFeedback PromptFeedback { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("usageMetadata")]
        public UsageMetadata UsageMetadata { get; set; }
    }
    /// <summary>
    /// Filled only when a candidate's JSON includes groundingMetadata; otherwise
    /// Candidate.GroundingMetadata stays null.
    /// </summary>
    public class GroundingMetadata
    {
        [System.Text.Json.Serialization.JsonPropertyName("groundingChunks")]
        public List<GroundingChunk> GroundingChunks { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("groundingSupports")]
        public List<GroundingSupport> GroundingSupports { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("webSearchQueries")]
        public List<string> WebSearchQueries { get; set; }
    }
    public class GroundingChunk
    {
        [System.Text.Json.Serialization.JsonPropertyName("web")]
        public Web Web { get; set; }
    }
    /// <summary>
    /// GroundingChunkIndices is a bare list of ints, and nothing here ties it to any list, so using
    /// them as positions into GroundingChunks needs a range check by the reader.
    /// </summary>
    public class GroundingSupport
    {
        [System.Text.Json.Serialization.JsonPropertyName("groundingChunkIndices")]
        public List<int> GroundingChunkIndices { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("segment")]
        public Segment Segment { get; set; }
    }
    /// <summary>
    /// PartIndex, StartIndex and EndIndex default to 0 when missing, so a real zero cannot be told
    /// apart from an omitted field.
    /// </summary>
    public class Segment
    {
        [System.Text.Json.Serialization.JsonPropertyName("partIndex")]
        public int PartIndex { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("startIndex")]
        public int StartIndex { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("endIndex")]
        public int EndIndex { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("text")]
        public string Text { get; set; }
    }
    /// <summary>
    /// Index and TokenCount are plain ints, so a missing field reads as 0 rather than null.
    /// </summary>
    public class Candidate
    {
        [System.Text.Json.Serialization.JsonPropertyName("content")]
        public Content Content { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("finishReason")]
        public string FinishReason { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("index")]
        public int Index { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("safetyRatings")]
        public List<SafetyRating> SafetyRatings { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("citationMetadata")]
        public CitationMetadata CitationMetadata { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("tokenCount")]
        public int TokenCount { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("groundingMetadata")]
        public GroundingMetadata GroundingMetadata { get; set; }
    }
    /// <summary>
    /// Parts can be null, so joining the reply text needs a null check on the list and on each
    /// Part.Text.
    /// </summary>
    public class Content
    {
        [System.Text.Json.Serialization.JsonPropertyName("parts")]
        public List<Part> Parts { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("role")]
        public string Role { get; set; }
    }
    public class Part
    {
        [System.Text.Json.Serialization.JsonPropertyName("text")]
        public string Text { get; set; }
    }
    public class CitationMetadata
    {
        [System.Text.Json.Serialization.JsonPropertyName("citationSources")]
        public List<CitationSource> CitationSources { get; set; }
    }
    /// <summary>
    /// StartIndex and EndIndex read as 0 when omitted, while Uri and License stay null.
    /// </summary>
    public class CitationSource
    {
        [System.Text.Json.Serialization.JsonPropertyName("startIndex")]
        public int StartIndex { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("endIndex")]
        public int EndIndex { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("uri")]
        public string Uri { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("license")]
        public string License { get; set; }
    }
    /// <summary>
    /// BlockReason stays null unless the JSON sets it.
    /// </summary>
    public class PromptFeedback
    {
        [System.Text.Json.Serialization.JsonPropertyName("blockReason")]
        public string BlockReason { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("safetyRatings")]
        public List<SafetyRating> SafetyRatings { get; set; }
    }
    /// <summary>
    /// The three counts are read independently, and nothing here checks that TotalTokenCount equals
    /// the other two added together.
    /// </summary>
    public class UsageMetadata
    {
        [System.Text.Json.Serialization.JsonPropertyName("promptTokenCount")]
        public int PromptTokenCount { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("candidatesTokenCount")]
        public int CandidatesTokenCount { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("totalTokenCount")]
        public int TotalTokenCount { get; set; }
    }
}
