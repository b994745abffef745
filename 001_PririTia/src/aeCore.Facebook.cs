using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// Members of the add-in class that the Facebook connectors (quameMex, zenvoLor) reach as
    /// raldaDex.X / aeCore.X and that nothing else declares. Where aeCore holds the member under
    /// another name, the name here forwards to it.
    /// </summary>
    public partial class aeCore
    {
        #region names of aeCore's own members

        /// <summary>The running add-in (Ae5vj1jK).</summary>
        internal static aeCore instance => Ae5vj1jK;

        /// <summary>Shows a status message (AeJ3y3jJ).</summary>
        internal void msgBox(string message) => AeJ3y3jJ(message);

        /// <summary>The separator between a display name and its id in the pick lists (MessageSeparator).</summary>
        internal static string freshSortDelimiter => MessageSeparator;

        /// <summary>The referral app id sent with a login (AeXYYQ).</summary>
        internal static string _aePririTiaRefAppId => AeXYYQ;

        internal static string AeSimpleEncrypt(string text) => EncryptString(text);

        internal static string AeSimpleDecrypt(string text) => AeX7v1b1b(text);

        internal static bool AeIsTokenExpired(string expiresAt) => Ae4jxgj(expiresAt);

        internal static Dictionary<string, string> LoadFromFile(string fileName) => ReadSettingsFile(fileName);

        internal static bool SaveToFile(string fileName, Dictionary<string, string> settings) => WriteSettingsFile(fileName, settings);

        internal static Task<string> AeHttpRequestAsync(string httpMethod, string url, string accessToken, NameValueCollection headers, string contentType, string postContent, bool useGzip, int timeoutSeconds, CancellationTokenSource cts)
            => SendRequestAsync(httpMethod, url, accessToken, headers, contentType, postContent, useGzip, timeoutSeconds, cts);

        /// <summary>A request that also writes its debug file (see SendRequestAsync).</summary>
        internal static Task<string> fileDownload(string httpMethod, string url, string accessToken, NameValueCollection headers, string contentType, string postContent, bool useGzip, int timeoutSeconds, string debugFileName, CancellationTokenSource cts)
            => SendRequestAsync(httpMethod, url, accessToken, headers, contentType, postContent, useGzip, timeoutSeconds, debugFileName, cts);

        #endregion

        #region JSON and URLs

        /// <summary>
        /// The text of the value under the key in a JSON response, or null (the JSON-to-table
        /// decoder's reading, as the Facebook Ads connector's GetJsonValue does it).
        /// </summary>
        internal static string ReadJsonValue(string key, string json) => zenvoLor.Connector.GetJsonValue(key, json);

        internal static string AeGetJsonValue(string key, string json) => ReadJsonValue(key, json);

        /// <summary>Decodes %-escapes (and '+' as a space) in a URL taken from a response.</summary>
        internal static string UrlDecode(string text) => WebUtility.UrlDecode(text);

        internal static string AeKwz0v(string text) => UrlDecode(text);

        #endregion

        #region files

        /// <summary>
        /// Reads a delimited file into one list per row (the first row first), with the
        /// add-in's delimited-file reader (Aeg0z): quoted fields may hold the delimiter; short
        /// rows are padded with nulls to the widest row. Without wholeFile reading stops at the
        /// first empty line. A missing file gives no rows.
        /// </summary>
        internal static List<List<string>> AeqQj(string filePath, string delimiter, string quote, bool hasHeader, bool wholeFile)
        {
            List<List<string>> columns = Task.Run(() => Aeg0z(filePath, delimiter, null, hasHeader, wholeFile, new CancellationTokenSource())).GetAwaiter().GetResult();
            List<List<string>> rows = new List<List<string>>();
            int rowCount = columns.Count > 0 ? columns[0].Count : 0;
            for (int r = 0; r < rowCount; r++)
            {
                List<string> row = new List<string>();
                foreach (List<string> column in columns)
                {
                    row.Add(column[r]);
                }
                rows.Add(row);
            }
            return rows;
        }

        #endregion

        #region hidden strings of the Facebook Ads connector

        // The connector reads these table entries under names of their own; each is the entry its
        // twin line in the Google Ads connector (brabeBex/Connector.cs) reads, and like every entry
        // it is empty here (its text is not in the source).

        /// <summary>The prefix taken off a connector's namespace to give its name.</summary>
        internal static string _AE => g[367];
        /// <summary>The suffix of a connector's template folder.</summary>
        internal static string _dll => g[2073];
        /// <summary>The suffix of the connector's copy of that folder.</summary>
        internal static string _config => g[2074];
        /// <summary>The message when a template folder is missing.</summary>
        internal static string _attempted => g[2669];
        /// <summary>The connector's id key.</summary>
        internal static string _appID => g[2084];
        /// <summary>The connector's source key.</summary>
        internal static string _github => g[2085];
        /// <summary>The connector's video key.</summary>
        internal static string _webcast => g[3621];
        /// <summary>The query types OpenEditor offers pick lists for.</summary>
        internal static string NA => g[2076];
        internal static string NAI => g[2078];
        internal static string NAN => g[3618];
        /// <summary>The connector functions RunFunction runs.</summary>
        internal static string AeO3q => g[2693];
        internal static string AeO7q => g[2082];
        internal static string AeO8q => g[3620];
        /// <summary>
        /// The URL inspection and PageSpeed functions the Search Console connector's RunFunction runs
        /// (alleLix): hidden names no table entry is known for, so empty.
        /// </summary>
        internal static string AeO5q = string.Empty;
        internal static string AeO6q = string.Empty;
        /// <summary>The step setting naming the account.</summary>
        internal static string _AccessToken => g[580];

        /// <summary>
        /// The connector's template folder and the owner in its source address: hidden strings no
        /// table entry is known for (the twin names three folders of its own), so empty.
        /// </summary>
        internal static string NAMESPACE => string.Empty;
        internal static string _AE_UC => string.Empty;

        #endregion

        #region JSON number characters

        // The characters of a JSON number, as the zenvoLor decoder (JsonMapDecoder) reads them by these
        // names; together they are the set the add-in's JSON-to-table decoder reads
        // ("+-.0123456789eE", JsonTableDecoder.cs).

        internal static string _000123456789 => "0123456789";
        internal static string _dash => "-";
        internal static string _period => ".";
        internal static string AeKokB => "+eE";
        internal static string _empty => string.Empty;

        #endregion
    }
}
