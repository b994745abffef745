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

        internal static List<string> GetAccountNames() => GetAccounts();

        internal static Task<string> GetTokenAsync(string account, bool forceRefresh, CancellationTokenSource cts) => GetAccessTokenAsync(account, forceRefresh, cts);

        internal static Task<Dictionary<string, string>> CompleteAuthorizationAsync(Dictionary<string, string> request, CancellationTokenSource cts) => AuthorizeAsync(request, cts);
    }
}
