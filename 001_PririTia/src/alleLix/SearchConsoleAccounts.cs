using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.alleLix
{
    /// <summary>
    /// The Search Console account store as the connector, its pages and aeCore reach it: the
    /// members of WebmasterAuth under the names of the other account stores (GoogleAccountStore, cyraRa's
    /// ConstantContactAccounts), each forwarding to WebmasterAuth's own member.
    /// </summary>
    internal class SearchConsoleAccounts : WebmasterAuth
    {
        internal static string AeK3qkZ { get => ApiKey; set => ApiKey = value; }

        internal static bool UrlEncodeOption { get => UrlEncodeFlag; set => UrlEncodeFlag = value; }

        internal static List<string> GetAccountNames() => GetKnownUsers();

        internal static string GetValue(string key) => GetStoredValue(key);

        internal static Task<string> GetTokenAsync(string account, bool forceRefresh, CancellationTokenSource cts) => GetAccessToken(account, forceRefresh, cts);

        internal static string SaveTokens(string account, Dictionary<string, string> tokens) => UpdateUserTokens(account, tokens);

        internal static bool RemoveAccount(string account) => RemoveUser(account);

        internal static string GetDefaultAccount() => GetActiveUser();

        internal static bool SetDefaultAccount(string account) => SetActiveUser(account);

        internal static Dictionary<string, string> BuildAuthorizationRequest() => PrepareAuthorizationRequest();

        internal static Task<Dictionary<string, string>> CompleteAuthorizationAsync(Dictionary<string, string> request, CancellationTokenSource cts) => ProcessAuthorizationResponse(request, cts);

        internal static Task<string> GetUserInfoAsync(Dictionary<string, string> tokens, CancellationTokenSource cts) => GetUserEmail(tokens, cts);
    }
}
