using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.brabeBex
{
    /// <summary>
    /// The Google Ads account store under the names the accounts page uses, each forwarding to
    /// AdWordsAuth's own member. ComputeHash is the stored value of a key (the account's login
    /// hint under the account name plus its suffix), as the other accounts pages read it
    /// (alleLix/Accounts.razor.cs, SearchConsoleAccounts.GetValue).
    /// </summary>
    internal class AdsConnector : AdWordsAuth
    {
        internal static bool encodeOptions { get => UrlEncodeOption; set => UrlEncodeOption = value; }

        internal static string SaveAccount(string account, Dictionary<string, string> tokens) => SaveTokens(account, tokens);

        internal static string ComputeHash(string key) => GetValue(key);

        internal static bool DeleteAccount(string account) => RemoveAccount(account);

        internal static Dictionary<string, string> getKeyValueMap() => BuildAuthorizationRequest();

        internal static Task<Dictionary<string, string>> WaitForTokenAsync(Dictionary<string, string> request, CancellationTokenSource cts) => AuthorizeAsync(request, cts);

        internal static Task<string> GetAccountNameAsync(Dictionary<string, string> tokens, CancellationTokenSource cts) => GetUserInfoAsync(tokens, cts);
    }
}
