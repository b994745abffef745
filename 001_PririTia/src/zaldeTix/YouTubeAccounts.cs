using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.zaldeTix
{
    /// <summary>
    /// The YouTube Analytics connector's account store and saved settings (not in the source),
    /// under the names the report page calls, on the store its sibling connectors keep
    /// (GoogleTokenStore). Its store name, client and scopes are product strings that are not in
    /// the source, so they are empty here and a login fails at the service.
    /// </summary>
    internal static class YouTubeAccounts
    {
        private static readonly GoogleTokenStore store = new GoogleTokenStore(() => string.Empty, () => string.Empty, () => string.Empty, () => string.Empty);

        /// <summary>
        /// Saved settings lines of the report (as Connector.StepLines elsewhere), which the page takes
        /// on its first render when its window gave none. The YouTube connector that would keep them
        /// is not in the source, so here they stay empty.
        /// </summary>
        internal static List<string> StepLines { get; set; } = new List<string>();

        internal static bool UrlEncodeFlag { get => store.UrlEncodeFlag; set => store.UrlEncodeFlag = value; }

        internal static List<string> GetAccounts() => store.GetAccounts();

        internal static string GetDefault() => store.GetDefault();

        internal static Dictionary<string, string> PrepareAuthorizationRequest() => store.PrepareAuthorizationRequest();

        internal static string GetValue(string key) => store.GetValue(key);

        internal static string SaveTokens(string account, Dictionary<string, string> tokens) => store.SaveTokens(account, tokens);

        internal static bool RemoveAccount(string account) => store.RemoveAccount(account);

        internal static Task<Dictionary<string, string>> AuthorizeAsync(Dictionary<string, string> request, CancellationTokenSource cts) => store.AuthorizeAsync(request, cts);

        internal static Task<string> GetUserEmailAsync(Dictionary<string, string> tokens, CancellationTokenSource cts) => store.GetUserEmailAsync(tokens, cts);

        /// <summary>Waits until the add-in's tables are ready, as the connectors do before reading their settings.</summary>
        internal static async Task WaitForTablesAsync()
        {
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }
    }
}
