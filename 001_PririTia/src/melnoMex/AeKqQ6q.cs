namespace PririTia.melnoMex
{
    /// <summary>
    /// The Bing Webmaster account store under the names the report page uses for it; each member
    /// is BingAccounts' own.
    /// </summary>
    internal static class AeKqQ6q
    {
        internal static string Aeqxbq() => BingAccounts.GetDefaultAccount();

        internal static string Ae2qXBJ(string key) => BingAccounts.GetValue(key);
    }
}
