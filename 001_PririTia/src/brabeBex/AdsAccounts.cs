using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.brabeBex
{
    /// <summary>
    /// The Google Ads account store as the connector, its pages and aeCore reach it: the members
    /// of AdWordsAuth under the names of the other account stores (GoogleAccountStore, cyraRa's ConstantContactAccounts),
    /// each forwarding to AdWordsAuth's own member.
    /// </summary>
    internal class AdsAccounts : AdWordsAuth
    {
        internal static string Ae3qg4gv { get => DeveloperToken; set => DeveloperToken = value; }

        internal static bool Ae4qQW6z { get => UrlEncodeOption; set => UrlEncodeOption = value; }

        internal static List<string> AeJKYX() => GetAccounts();

        internal static string Ae2qXBJ(string key) => GetValue(key);

        internal static Task<string> AeYqk(string account, bool forceRefresh, CancellationTokenSource cts) => GetAccessTokenAsync(account, forceRefresh, cts);

        internal static string AeJKyk(string account, Dictionary<string, string> tokens) => SaveTokens(account, tokens);

        internal static bool AeJzwG(string account) => RemoveAccount(account);

        internal static string Aeqxbq() => GetDefaultAccount();

        internal static bool Ae3q5xbv(string account) => SetDefaultAccount(account);

        internal static Dictionary<string, string> AeBw2w() => BuildAuthorizationRequest();

        internal static Task<Dictionary<string, string>> AeJGj(Dictionary<string, string> request, CancellationTokenSource cts) => AuthorizeAsync(request, cts);

        internal static Task<string> AeqZJk(Dictionary<string, string> tokens, CancellationTokenSource cts) => GetUserInfoAsync(tokens, cts);
    }
}
