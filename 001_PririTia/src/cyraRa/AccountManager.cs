using System.Collections.Generic;

namespace PririTia.cyraRa
{
    /// <summary>
    /// The Constant Contact connection store ConstantContactConnection under the name the v2
    /// accounts page uses for it, with the two members that page calls by other names.
    /// </summary>
    internal class AccountManager : ConstantContactConnection
    {
        internal static string SaveAccount(string accountName, Dictionary<string, string> tokenData) => SaveToken(accountName, tokenData);

        internal static Dictionary<string, string> GetAuthorizationRequest() => CreateAuthorizationRequest();
    }
}
