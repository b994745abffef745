using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// The mail account store the pane's e-mail steps send through with AeYZy (WorkbookPane.ExportSteps.cs,
    /// WorkbookPane.RowSteps.cs; the twin pane Aek6wZv reaches its own as Ae1qGXV). Neither is in the source;
    /// it is kept on the OAuth store of the connectors whose store is not in the source
    /// (GoogleTokenStore). Its store name, client and scopes are product strings that are not in
    /// the source, so they are empty here and a sign-in fails at the service.
    /// </summary>
    internal static class MailAccountStore
    {
        private static readonly GoogleTokenStore store = new GoogleTokenStore(() => string.Empty, () => string.Empty, () => string.Empty, () => string.Empty);

        /// <summary>A stored value (the account's metadata: account name plus a suffix).</summary>
        internal static string GetValue(string key) => store.GetValue(key);

        /// <summary>The account's access token, refreshed when needed.</summary>
        internal static Task<string> GetTokenAsync(string account, bool forceRefresh, CancellationTokenSource cts) => store.GetAccessTokenAsync(account, forceRefresh, cts);
    }
}
