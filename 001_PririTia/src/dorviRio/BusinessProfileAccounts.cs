using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.dorviRio
{
    /// <summary>
    /// The Google Business Profile account store (not in the source), under the names its pages
    /// call, on the store its sibling connectors keep (GoogleTokenStore). Its store name, client
    /// and scopes are product strings that are not in the source, so they are empty here and a
    /// login fails at the service.
    /// </summary>
    internal static class BusinessProfileAccounts
    {
        private static readonly GoogleTokenStore store = new GoogleTokenStore(() => string.Empty, () => string.Empty, () => string.Empty, () => string.Empty);

        internal static bool UrlEncodeOption { get => store.UrlEncodeFlag; set => store.UrlEncodeFlag = value; }

        internal static List<string> GetAccountNames() => store.GetAccounts();

        internal static string GetValue(string key) => store.GetValue(key);

        internal static string SaveTokens(string account, Dictionary<string, string> tokens) => store.SaveTokens(account, tokens);

        internal static bool RemoveAccount(string account) => store.RemoveAccount(account);

        internal static string GetDefaultAccount() => store.GetDefault();

        internal static bool SetDefaultAccount(string account) => store.SetDefault(account);

        internal static Dictionary<string, string> BuildAuthorizationRequest() => store.PrepareAuthorizationRequest();

        internal static Task<Dictionary<string, string>> CompleteAuthorizationAsync(Dictionary<string, string> request, CancellationTokenSource cts) => store.AuthorizeAsync(request, cts);

        internal static Task<string> GetUserInfoAsync(Dictionary<string, string> tokens, CancellationTokenSource cts) => store.GetUserEmailAsync(tokens, cts);

        /// <summary>The account's access token, refreshed when needed (as the sibling stores' GetTokenAsync).</summary>
        internal static Task<string> GetTokenAsync(string account, bool forceRefresh, CancellationTokenSource cts) => store.GetAccessTokenAsync(account, forceRefresh, cts);
    }
}
