namespace GptModels {
    /// <summary>
    /// One block of a reply's content list: its type and, for text blocks, the text.
    /// </summary>
    public class ReplyContentBlock
    {
        [System.Text.Json.Serialization.JsonPropertyName("type")]
        public string Type { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("text")]
        public string Text { get; set; }
    }
}
