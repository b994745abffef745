namespace PririTia
{
    /// <summary>
    /// Answers of the licence requests (aeCore.4.cs): the text returned when a request was cancelled, and the prefix of
    /// an error answer. Their text is not in the source (hidden like the string tables): empty.
    /// </summary>
    internal static class XlsKit2
    {
        internal static string Ae6y8e = string.Empty;
        internal static string AeVeo9lzK = string.Empty;
    }
}
