namespace GoogleAIModels  {
    /// <summary>
    /// Web page behind a grounding chunk: its address and title.
    /// </summary>
    public class Web
    {
        [System.Text.Json.Serialization.JsonPropertyName("uri")]
        public string Uri { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("title")]
        public string Title { get; set; }
    }
}
