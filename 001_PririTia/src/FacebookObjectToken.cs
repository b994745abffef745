namespace PririTia
{
    /// <summary>
    /// An object the Facebook connectors already hold a token for: its id and that token.
    /// </summary>
    internal class FacebookObjectToken
    {
        internal string id { get; set; }

        internal string AeJV7z3j { get; set; }
    }
}
