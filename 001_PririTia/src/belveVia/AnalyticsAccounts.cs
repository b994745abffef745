using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.belveVia
{
    /// <summary>
    /// The Google Analytics account store as the connector and its pages reach it: the members
    /// of GoogleAuthenticator under the names of the other account stores (GoogleAccountStore, cyraRa's
    /// ConstantContactAccounts), each forwarding to GoogleAuthenticator's own member.
    /// </summary>
    internal class AnalyticsAccounts : GoogleAuthenticator
    {
        internal static List<string> GetAccountNames() => GetConnections();

        internal static bool HasToken(string connectionName) => HasAccessToken(connectionName);

        internal static string GetValue(string key) => GetParameter(key);

        internal static Task<string> GetTokenAsync(string connectionName, bool forceRefresh, CancellationTokenSource cts) => GetAccessTokenAsync(connectionName, forceRefresh, cts);

        internal static string SaveTokens(string connectionName, Dictionary<string, string> parameters) => AddConnection(connectionName, parameters);

        internal static bool RemoveAccount(string connectionName) => DeleteConnection(connectionName);

        internal static string GetDefaultAccount() => GetDefaultConnection();

        internal static bool SetDefaultAccount(string connectionName) => SetDefaultConnection(connectionName);

        internal static Dictionary<string, string> BuildAuthorizationRequest() => GetAuthorizationParameters();

        internal static Task<Dictionary<string, string>> CompleteAuthorizationAsync(Dictionary<string, string> parameters, CancellationTokenSource cts) => AuthorizeAsync(parameters, cts);

        internal static Task<string> GetUserInfoAsync(Dictionary<string, string> tokens, CancellationTokenSource cts) => GetTokenInfoAsync(tokens, cts);
    }
}
