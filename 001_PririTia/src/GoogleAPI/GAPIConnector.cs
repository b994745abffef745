namespace PririTia.GoogleAPI
{
    /// <summary>
    /// The OAuth 2.0 bearer-token header (RFC 6750) the add-in's HTTP requests carry their access token in.
    /// </summary>
    internal static class GAPIConnector
    {
        /// <summary>Name of the header.</summary>
        internal const string AuthorizationHeader = "Authorization";

        /// <summary>Scheme in front of the token.</summary>
        internal const string BearerPrefix = "Bearer ";
    }
}
