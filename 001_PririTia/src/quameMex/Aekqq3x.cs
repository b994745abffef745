using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.quameMex
{
    /// <summary>
    /// The Facebook Pages account store under the name the connector and its pages call it by,
    /// with the member names every account store of the add-in uses (see GoogleAccountStore). The store
    /// itself is FacebookAccounts.
    /// </summary>
    internal static class Aekqq3x
    {
        /// <summary>The stored account names, sorted; the current account keeps its '*'.</summary>
        internal static List<string> AeJKYX() => FacebookAccounts.GetAccountNames();

        /// <summary>The account's usable access token (encrypted), or null.</summary>
        internal static string AeQXbZ(string account) => FacebookAccounts.GetAccessToken(account);

        /// <summary>Stores a value under a key of the store.</summary>
        internal static bool Ae2qX4bB(string key, string value) => FacebookAccounts.SetValue(key, value);

        /// <summary>Removes the account and its stored tokens.</summary>
        internal static bool AeJzwG(string account) => FacebookAccounts.RemoveAccount(account);

        /// <summary>The current account (the first one when none is marked), or null.</summary>
        internal static string Aeqxbq() => FacebookAccounts.GetCurrentAccount();

        /// <summary>Makes the account the current one.</summary>
        internal static bool Ae3q5xbv(string account) => FacebookAccounts.SetCurrentAccount(account);

        /// <summary>Asks for a device code (the device-code login's first step).</summary>
        internal static Task<string> AeXj7yY(CancellationTokenSource cts) => FacebookAccounts.RequestDeviceCodeAsync(cts);

        /// <summary>Polls the device-code login once; the result holds the token or an error.</summary>
        internal static Task<Dictionary<string, string>> AejZkw(string code, CancellationTokenSource cts) => FacebookAccounts.PollDeviceLoginAsync(code, cts);
    }
}
