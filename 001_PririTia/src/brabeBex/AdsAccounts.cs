using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.brabeBex
{
    /// <summary>
    /// The Google Ads account store as the connector, its pages and aeCore reach it: the members
    /// of AdWordsAuth under the names of the other account stores (GoogleAccountStore, cyraRa's ConstantContactAccounts),
    /// each forwarding to AdWordsAuth's own member (GetValue, SaveTokens, RemoveAccount, GetDefaultAccount and
    /// SetDefaultAccount are AdWordsAuth's own, reached through this class as they are).
    /// </summary>
    internal class AdsAccounts : AdWordsAuth
    {
        internal static string Ae3qg4gv { get => DeveloperToken; set => DeveloperToken = value; }

        internal static bool Ae4qQW6z { get => UrlEncodeOption; set => UrlEncodeOption = value; }

        internal static List<string> GetAccountNames() => GetAccounts();

        internal static Task<string> GetTokenAsync(string account, bool forceRefresh, CancellationTokenSource cts) => GetAccessTokenAsync(account, forceRefresh, cts);

        internal static Dictionary<string, string> AeBw2w() => BuildAuthorizationRequest();

        internal static Task<Dictionary<string, string>> AeJGj(Dictionary<string, string> request, CancellationTokenSource cts) => AuthorizeAsync(request, cts);

        internal static Task<string> AeqZJk(Dictionary<string, string> tokens, CancellationTokenSource cts) => GetUserInfoAsync(tokens, cts);
    }
}
