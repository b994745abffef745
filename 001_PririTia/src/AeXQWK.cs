namespace PririTia
{
    /// <summary>
    /// Result of an HTTP request (SendRequestResultAsync): written from its sibling AeXzVV (_Objects.cs), a plain
    /// holder. StatusCode stays 0 when no answer came.
    /// </summary>
    internal class AeXQWK
    {
        internal bool IsSuccessStatusCode { get; set; }
        internal string Content { get; set; }
        internal int StatusCode { get; set; }
        internal string ReasonPhrase { get; set; }
        internal string ExceptionMessage { get; set; }
    }
}
