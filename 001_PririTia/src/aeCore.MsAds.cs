using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// Members of the add-in class that the Microsoft Advertising, Bing Webmaster, LinkedIn Ads and
    /// Constant Contact connectors (talnoTra, melnoMex, elvaVo, cyraRa) reach as raldaDex.X and that
    /// nothing else declares. Where aeCore holds the member under its readable name, the
    /// connectors' name forwards to it.
    /// </summary>
    public partial class aeCore
    {
        #region token and settings files

        /// <summary>Reads a key=value token store from the settings folder (ReadSettingsFile).</summary>
        internal static Dictionary<string, string> Ae0q9jGV(string fileName) => ReadSettingsFile(fileName);

        /// <summary>Writes a key=value token store to the settings folder (WriteSettingsFile).</summary>
        internal static bool AeqqVB(string fileName, Dictionary<string, string> settings) => WriteSettingsFile(fileName, settings);

        /// <summary>Folder the add-in is loaded from; it holds the files that are copied into the settings folder.</summary>
        internal static string AejzBq => ExecutableFolder;

        /// <summary>Last write time of a file.</summary>
        internal static DateTime Ae7j9zzb(string filePath) => File.GetLastWriteTime(filePath);

        /// <summary>Copies a file over its target.</summary>
        internal static void Ae0kgWk(string sourcePath, string targetPath) => File.Copy(sourcePath, targetPath, true);

        /// <summary>Stamps a file with the given write time.</summary>
        internal static void AeJZ0zW(string filePath, DateTime time) => File.SetLastWriteTime(filePath, time);

        /// <summary>
        /// Reads a comma-delimited file into one list per column (row 0 is the header row).
        /// A missing file gives no columns; short lines leave nulls in the columns they lack.
        /// </summary>
        internal static List<List<string>> AeYwb(string filePath)
        {
            List<List<string>> columns = new List<List<string>>();
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return columns;
            }
            int row = 0;
            foreach (string line in File.ReadAllLines(filePath))
            {
                string[] cells = line.Split(',');
                while (columns.Count < cells.Length)
                {
                    columns.Add(new List<string>(new string[row]));
                }
                for (int c = 0; c < columns.Count; c++)
                {
                    columns[c].Add(c < cells.Length ? cells[c] : null);
                }
                row++;
            }
            return columns;
        }

        /// <summary>
        /// True when a stored expiry time (written with the format g[64]) has passed. A time that
        /// cannot be read counts as passed, so the token is renewed.
        /// </summary>
        internal static bool Ae4jxgj(string expiresAt)
        {
            DateTime expires;
            if (!string.IsNullOrEmpty(g[64]) && DateTime.TryParseExact(expiresAt, g[64], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out expires))
            {
                return DateTime.Now >= expires;
            }
            if (DateTime.TryParse(expiresAt, out expires))
            {
                return DateTime.Now >= expires;
            }
            return true;
        }

        /// <summary>JSON object to a dictionary (DeserializeDictionary).</summary>
        internal static Dictionary<string, object> AeXwb1k(string json) => DeserializeDictionary(json);

        #endregion

        #region OAuth: PKCE values and the local redirect listener

        /// <summary>Random URL-safe text from the given number of random bytes.</summary>
        internal static string Ae6j0zv4g(uint length) => cyraRa.AexKBX.Ae6j0zv4g(length);

        /// <summary>SHA-256 of the ASCII text.</summary>
        internal static byte[] Aev1w6xx(string text) => cyraRa.AexKBX.Aev1w6xx(text);

        /// <summary>Base64url text (no padding) of the bytes.</summary>
        internal static string Ae0qq7zv(byte[] bytes) => cyraRa.AexKBX.Ae0qq7zv(bytes);

        private static HttpListener redirectListener;

        /// <summary>
        /// Starts the local web server the sign-in page redirects to, on a free port of this
        /// machine, and returns its address (the redirect URI). Null when no server can be started.
        /// </summary>
        internal static string AeJ7qgB()
        {
            Ae1j2q3gV();
            try
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                string redirectUri = "http://localhost:" + port + "/";
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add(redirectUri);
                listener.Start();
                redirectListener = listener;
                return redirectUri;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Waits for the browser to come back to the local web server and returns the query of that
        /// request (code, state or error). Null when no server runs or the wait is cancelled.
        /// </summary>
        internal static async Task<NameValueCollection> Aeb6yY(CancellationTokenSource cts)
        {
            HttpListener listener = redirectListener;
            if (listener == null || !listener.IsListening || cts.IsCancellationRequested)
            {
                return null;
            }
            Task<HttpListenerContext> request = listener.GetContextAsync();
            Task cancelled = Task.Delay(Timeout.Infinite, cts.Token);
            if (await Task.WhenAny(request, cancelled).ConfigureAwait(false) != request)
            {
                return null;
            }
            HttpListenerContext context = await request.ConfigureAwait(false);
            NameValueCollection query = context.Request.QueryString;
            context.Response.StatusCode = 200;
            context.Response.Close();
            return query;
        }

        /// <summary>Stops the local web server.</summary>
        internal static void Ae1j2q3gV()
        {
            HttpListener listener = redirectListener;
            redirectListener = null;
            if (listener != null)
            {
                try
                {
                    listener.Close();
                }
                catch { }
            }
        }

        #endregion

        #region help pages (Aevjqx and the other names in aeCore.Pages.cs)

        internal static string helpUrlSuffix => Aevjqx;

        internal static string aeqt => Aevjqx;

        internal static bool Goto(string url) => OpenUrl(url);

        internal static bool GoToWebPage(string url) => OpenUrl(url);

        internal static bool aeOpenURL(string url) => OpenUrl(url);

        #endregion

        #region tables and names

        /// <summary>Table (list-based) holding an error or status message (ErrorFrame).</summary>
        internal static Ae9x5wz4q AeJz2q8k(string err) => ErrorFrame(err);

        /// <summary>
        /// Display name from snake case, for example "ad_group.name" becomes "Ad Group/Name".
        /// </summary>
        internal static string AeqBYX(string text)
        {
            if (text == null) { return null; }
            if (text.Length < 2) { return text.ToUpper(); }
            var result = new System.Text.StringBuilder();
            result.Append(char.ToUpperInvariant(text[0]));
            bool upperNext = false;
            for (int i = 1; i < text.Length; ++i)
            {
                char ch = text[i];
                if (ch == '_')
                {
                    result.Append(' ');
                    upperNext = true;
                }
                else if (ch == '.')
                {
                    result.Append('/');
                    upperNext = true;
                }
                else if (upperNext)
                {
                    upperNext = false;
                    result.Append(char.ToUpperInvariant(ch));
                }
                else
                {
                    result.Append(ch);
                }
            }
            return result.ToString();
        }

        /// <summary>Separator between a report name and a filter name.</summary>
        internal const string _cColon = ":";

        #endregion

        #region other names of the add-in's own members

        /// <summary>Separator the messages put before an exception text (AeKYKV).</summary>
        internal static string Separator => AeKYKV;

        internal static string DecryptString(string text) => AeX7v1b1b(text);

        /// <summary>The page windows open now, by page address (Ae8v7jXq).</summary>
        internal static System.Collections.Concurrent.ConcurrentDictionary<string, PopupWindow> popups => Ae8v7jXq;

        internal static System.Collections.Concurrent.ConcurrentDictionary<string, PopupWindow> Wizards => Ae8v7jXq;

        /// <summary>True on the add-in's main (Excel) context; else the code awaits the context below (more names in aeCore.Pages.cs).</summary>
        internal static bool IsExcelThread => Ae8xbQZ;

        internal static bool IsOnUiContext => Ae8xbQZ;

        internal static bool IsStandalone => Ae8xbQZ;

        internal static bool IsWinForms => Ae8xbQZ;

        internal static bool isMultithreaded => !Ae8xbQZ;

        internal static bool TokenBusy => !Ae8xbQZ;

        internal static SynchronizationContext MainThreadContext => Ae6k6q7zK;

        internal static SynchronizationContext ExcelContext => Ae6k6q7zK;

        internal static SynchronizationContext SyncContext => Ae6k6q7zK;

        internal static SynchronizationContext mainSyncContext => Ae6k6q7zK;

        internal static SynchronizationContext Token => Ae6k6q7zK;

        /// <summary>The activity log (Ae5vj1jK.AeJ3y3jJ) under the names the connectors use.</summary>
        internal static ActivityLog Logger { get; } = new ActivityLog();

        internal static ActivityLog LogProvider => Logger;

        internal static ActivityLog usage => Logger;

        internal sealed class ActivityLog
        {
            internal void Log(string message) => Ae5vj1jK.AeJ3y3jJ(message);

            internal void EventLog(string message) => Ae5vj1jK.AeJ3y3jJ(message);
        }

        #endregion
    }
}
