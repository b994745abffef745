using System.Collections.Generic;

namespace PririTia.brabeBex
{
    /// <summary>
    /// The Google Ads account store under the names the report page's sign-in step uses
    /// (AdsReports.QuerySubmit), each forwarding to AdWordsAuth's own member, as AdsAccounts and
    /// AdsConnector do for the other pages.
    /// </summary>
    internal class ModuleGoogleAdWords : AdWordsAuth
    {
        internal static bool QueryEncoding { get => UrlEncodeOption; set => UrlEncodeOption = value; }

        internal static Dictionary<string, string> Generate_Request_Dictionary() => BuildAuthorizationRequest();
    }
}
