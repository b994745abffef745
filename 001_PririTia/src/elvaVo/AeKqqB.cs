using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.elvaVo
{
    /// <summary>
    /// The LinkedIn Ads token store under the names the pages use for it; each member is
    /// OAuthTokenManager's own.
    /// </summary>
    internal static class AeKqqB
    {
        internal static List<string> AeJKYX() => OAuthTokenManager.GetUserNames();

        internal static string Ae2qXBJ(string key) => OAuthTokenManager.GetValue(key);

        internal static string AeJKyk(string userName, Dictionary<string, string> tokens) => OAuthTokenManager.SaveUser(userName, tokens);

        internal static bool AeJzwG(string userName) => OAuthTokenManager.DeleteUser(userName);

        internal static bool Ae3q5xbv(string userName) => OAuthTokenManager.SetDefaultUser(userName);

        internal static Dictionary<string, string> AeBw2w() => OAuthTokenManager.CreateAuthorizationRequest();

        internal static Task<Dictionary<string, string>> AeJGj(Dictionary<string, string> request, CancellationTokenSource cts) => OAuthTokenManager.WaitForAuthorizationAsync(request, cts);

        internal static Task<string> AeqZJk(Dictionary<string, string> tokens, CancellationTokenSource cts) => OAuthTokenManager.GetUserInfoAsync(tokens, cts);
    }
}
