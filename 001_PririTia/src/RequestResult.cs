namespace PririTia
{
    /// <summary>
    /// The result of one HTTP request (aeCore.SendRequestAsync / SendRequestResultAsync): success
    /// flag, status code, reason phrase, body text and the message of an exception caught while
    /// sending. The same holder as AeXzVV of another version (_Objects.cs).
    /// </summary>
    internal class RequestResult
    {
        internal bool IsSuccessStatusCode { get; set; }
        internal string Content { get; set; }
        internal int StatusCode { get; set; }
        internal string ReasonPhrase { get; set; }
        internal string ExceptionMessage { get; set; }
    }
}
