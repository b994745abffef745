namespace PririTia.zenvoLor
{
    /// <summary>
    /// The account tokens as the account lookups of Connector.AdData.cs ask for them.
    /// </summary>
    internal static class aeConnectors
    {
        /// <summary>
        /// The account's access token as the request helper takes it (encrypted), read from the
        /// account store; null when the account has no usable token.
        /// </summary>
        internal static string getAuthorizationToken(string account)
        {
            return aeFacebookAdsLogin.GetAccessToken(account);
        }
    }
}
