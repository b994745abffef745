namespace GoogleAIModels  {
    /// <summary>
    /// One safety rating of a candidate or prompt: the harm category and how likely it is.
    /// </summary>
    public class SafetyRating
    {
        [System.Text.Json.Serialization.JsonPropertyName("category")]
        public string Category { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("probability")]
        public string Probability { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("blocked")]
        public bool Blocked { get; set; }
    }
}
