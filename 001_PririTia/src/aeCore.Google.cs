using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// aeCore members that the Google connectors (brabeBex, belveVia, alleLix, dorviRio,
    /// zaldeTix) use and nothing declared: the account stores' helpers (store file, sign-in
    /// listener, PKCE), file helpers of the Ads connector's caches, and the other names the
    /// connectors' pages use for members aeCore has.
    /// </summary>
    public partial class aeCore
    {
        /// <summary>
        /// Separators of the Ver4 parameter lines ("set name=value", the form the Search Console
        /// pages write: alleLix/SiteAdmin.razor.cs ParameterPrefix and ParameterSeparator).
        /// </summary>
        internal static class Constant
        {
            internal const string Ver4ParameterSeparator = "set ";
            internal const char Ver4KeyValueSeparator = '=';

            internal static class Character
            {
                internal const char SquareBracketLeft = '[';
                internal const char SquareBracketRight = ']';
            }
        }

        #region account stores

        /// <summary>An account store: the key=value settings file of that name in the user's folder (ReadSettingsFile).</summary>
        internal static Dictionary<string, string> Ae0q9jGV(string storeName) => ReadSettingsFile(storeName);

        /// <summary>Writes an account store back (WriteSettingsFile).</summary>
        internal static bool AeqqVB(string storeName, Dictionary<string, string> store) => WriteSettingsFile(storeName, store);

        /// <summary>
        /// Whether a token's stored expiry (local time written with the g[64] pattern) has passed.
        /// An empty or unreadable expiry counts as passed.
        /// </summary>
        internal static bool Ae4jxgj(string expiry)
        {
            if (string.IsNullOrEmpty(expiry))
                return true;
            DateTime expiresAt;
            if (!DateTime.TryParseExact(expiry, g[64], System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out expiresAt)
                && !DateTime.TryParse(expiry, out expiresAt))
                return true;
            return expiresAt < DateTime.Now;
        }

        /// <summary>The top-level fields of a JSON object (an empty dictionary for anything else).</summary>
        internal static Dictionary<string, object> JsonFields(string json)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (Json.JsonDecode(json) is Hashtable table)
            {
                foreach (DictionaryEntry entry in table)
                    values[(string)entry.Key] = entry.Value;
            }
            return values;
        }

        /// <summary>A random URL-safe text of the given number of random bytes (state and PKCE verifier).</summary>
        internal static string Ae6j0zv4g(uint length)
        {
            byte[] bytes = new byte[length];
            RandomNumberGenerator.Fill(bytes);
            return Ae0qq7zv(bytes);
        }

        /// <summary>SHA-256 of the text's ASCII bytes (the PKCE code challenge before encoding).</summary>
        internal static byte[] Aev1w6xx(string text) => SHA256.HashData(Encoding.ASCII.GetBytes(text));

        /// <summary>Base64url without padding.</summary>
        internal static string Ae0qq7zv(byte[] bytes) => Convert.ToBase64String(bytes).Replace('+', '-').Replace('/', '_').TrimEnd('=');

        /// <summary>
        /// Starts the local listener that receives the browser's redirect after a sign-in (on a
        /// free loopback port) and returns its address; null when it cannot listen.
        /// </summary>
        internal static string AeJ7qgB()
        {
            StopSignInListener();
            try
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                string redirectUri = $"http://{IPAddress.Loopback}:{port}/";
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add(redirectUri);
                listener.Start();
                AeXQ7b4z = listener;
                return redirectUri;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Waits for the browser's redirect to the local listener and returns its query fields;
        /// null when there is no listener or the wait was cancelled.
        /// </summary>
        internal static async Task<NameValueCollection> Aeb6yY(CancellationTokenSource cts)
        {
            HttpListener listener = AeXQ7b4z;
            if (listener == null || !listener.IsListening)
                return null;
            using (cts.Token.Register(() => StopSignInListener()))
            {
                try
                {
                    HttpListenerContext context = await listener.GetContextAsync().ConfigureAwait(false);
                    NameValueCollection query = context.Request.QueryString;
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                    return query;
                }
                catch (Exception) when (cts.IsCancellationRequested)
                {
                    return null;
                }
                catch (HttpListenerException)
                {
                    return null;
                }
                catch (ObjectDisposedException)
                {
                    return null;
                }
            }
        }

        /// <summary>Stops the local sign-in listener.</summary>
        internal static void StopSignInListener()
        {
            HttpListener listener = AeXQ7b4z;
            AeXQ7b4z = null;
            if (listener != null)
            {
                try
                {
                    listener.Close();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        #endregion

        #region files of the connectors' caches

        /// <summary>The add-in's own folder (the templates the Ads connector copies from).</summary>
        internal static string AejzBq => AppContext.BaseDirectory;

        /// <summary>A file's last write time.</summary>
        internal static DateTime Ae7j9zzb(string path) => File.GetLastWriteTime(path);

        /// <summary>Copies a file over another.</summary>
        internal static void Ae0kgWk(string source, string target) => File.Copy(source, target, true);

        /// <summary>Sets a file's last write time.</summary>
        internal static void AeJZ0zW(string path, DateTime time) => File.SetLastWriteTime(path, time);

        /// <summary>Writes the lines to a text file (WriteLinesFile).</summary>
        internal static bool AeqjgB(string path, List<string> lines) => WriteLinesFile(path, lines);

        /// <summary>Writes a text file in a folder.</summary>
        internal static bool Ae2x1vbX(string folder, string file, string text)
        {
            try
            {
                File.WriteAllText(CombinePath(folder, file), text, Encoding.UTF8);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The text of a file in a folder (null when it cannot be read).</summary>
        internal static string AeXWw2v(string folder, string file)
        {
            try
            {
                return File.ReadAllText(CombinePath(folder, file), Encoding.UTF8);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region the connectors' pages' names for aeCore members

        /// <summary>Reads back a protected value (AeX7v1b1b).</summary>
        internal static string ToHexString(string value) => AeX7v1b1b(value);
        internal static string Ae2xkXj(string value) => AeX7v1b1b(value);

        /// <summary>Opens a web page in the browser (OpenUrl).</summary>
        internal static bool OpenBrowser(string url) => OpenUrl(url);
        internal static bool AexWk1z(string url) => OpenUrl(url);

        /// <summary>The help address suffix (Aevjqx).</summary>
        internal static string Ae2v7zXQ => Aevjqx;

        /// <summary>Whether the caller runs on the add-in's main thread (Ae8xbQZ).</summary>
        internal static bool isUiThread => Ae8xbQZ;

        /// <summary>The usage log of the account pages: each entry goes to the add-in's log (AeJ3y3jJ).</summary>
        internal static UsageLog usageLog { get; } = new UsageLog();

        internal sealed class UsageLog
        {
            internal void Add(string entry) => Ae5vj1jK.AeJ3y3jJ(entry);
        }

        #endregion
    }
}
