using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.talnoTra
{
    /// <summary>
    /// The Microsoft Advertising token store under the names the customers page uses for it; each
    /// member is BingAdsOAuth's own.
    /// </summary>
    internal static class agl
    {
        internal static bool metricUTF8 { get => BingAdsOAuth.TraceTraffic; set => BingAdsOAuth.TraceTraffic = value; }

        internal static List<string> Metrics_Names() => BingAdsOAuth.GetProfileNames();

        internal static string Pop_Login() => BingAdsOAuth.GetDefaultProfile();

        internal static string Pop_GetSetting(string key) => BingAdsOAuth.GetValue(key);

        internal static string Pop_SaveLogin(string profileName, Dictionary<string, string> parameters) => BingAdsOAuth.SaveTokens(profileName, parameters);

        internal static bool Pop_DeleteLogin(string profileName) => BingAdsOAuth.RemoveProfile(profileName);

        internal static Dictionary<string, string> PopupParameters() => BingAdsOAuth.BuildAuthorizationRequest();

        internal static Task<Dictionary<string, string>> Pop_ProcesssUrl(Dictionary<string, string> request, CancellationTokenSource cts) => BingAdsOAuth.CompleteAuthorizationAsync(request, cts);
    }
}
