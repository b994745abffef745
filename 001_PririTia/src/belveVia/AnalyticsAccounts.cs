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
        internal static bool Ae4qQW6z { get => UrlEncodeOption; set => UrlEncodeOption = value; }

        internal static List<string> GetAccountNames() => GetConnections();

        internal static bool Ae8q6z4b4j(string connectionName) => HasAccessToken(connectionName);

        internal static string GetValue(string key) => GetParameter(key);

        internal static Task<string> GetTokenAsync(string connectionName, bool forceRefresh, CancellationTokenSource cts) => GetAccessTokenAsync(connectionName, forceRefresh, cts);

        internal static string SaveTokens(string connectionName, Dictionary<string, string> parameters) => AddConnection(connectionName, parameters);

        internal static bool RemoveAccount(string connectionName) => DeleteConnection(connectionName);

        internal static string GetDefaultAccount() => GetDefaultConnection();

        internal static bool SetDefaultAccount(string connectionName) => SetDefaultConnection(connectionName);

        internal static Dictionary<string, string> AeBw2w() => GetAuthorizationParameters();

        internal static Task<Dictionary<string, string>> AeJGj(Dictionary<string, string> parameters, CancellationTokenSource cts) => AuthorizeAsync(parameters, cts);

        internal static Task<string> AeqZJk(Dictionary<string, string> tokens, CancellationTokenSource cts) => GetTokenInfoAsync(tokens, cts);
    }
}
