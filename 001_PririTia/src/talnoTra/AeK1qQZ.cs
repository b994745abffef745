using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.talnoTra {

    /// <summary>
    /// The Microsoft Advertising token store under the names the pages and the request helper use
    /// for it; each member is BingAdsOAuth's own.
    /// </summary>
    internal static class AeK1qQZ {
        /// <summary>Client secret as stored (masked in request logs).</summary>
        internal static string Aeq2zJx => BingAdsOAuth.ClientSecret;

        /// <summary>Encoding flag passed to UrlEncode for sign-in requests.</summary>
        internal static bool Ae4qQW6z { get => BingAdsOAuth.TraceTraffic; set => BingAdsOAuth.TraceTraffic = value; }

        internal static List<string> AeJKYX() => BingAdsOAuth.GetProfileNames();

        internal static string Ae2qXBJ(string key) => BingAdsOAuth.GetValue(key);

        internal static string AeJKyk(string profileName, Dictionary<string, string> parameters) => BingAdsOAuth.SaveTokens(profileName, parameters);

        internal static bool AeJzwG(string profileName) => BingAdsOAuth.RemoveProfile(profileName);

        internal static string Aeqxbq() => BingAdsOAuth.GetDefaultProfile();

        internal static bool Ae3q5xbv(string profileName) => BingAdsOAuth.SetDefaultProfile(profileName);

        internal static Dictionary<string, string> AeBw2w() => BingAdsOAuth.BuildAuthorizationRequest();

        internal static Task<Dictionary<string, string>> AeJGj(Dictionary<string, string> request, CancellationTokenSource cts) => BingAdsOAuth.CompleteAuthorizationAsync(request, cts);
    }
}
