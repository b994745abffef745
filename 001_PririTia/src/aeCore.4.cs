using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Microsoft.Win32;
using System;
using Clipboard = System.Windows.Forms.Clipboard;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Intrinsics;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Management;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Security.Claims;
using Keys = System.Windows.Forms.Keys;
using Label = System.Windows.Forms.Label;
using MonthCalendar = System.Windows.Forms.MonthCalendar;
using Point = System.Drawing.Point;
using RegistryKey = Microsoft.Win32.RegistryKey;
 
namespace PririTia
{
    public partial class aeCore : ExcelRibbon, IExcelAddIn, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs when a workbook opens: restores saved state for wb and reruns the first stored
        /// macro. Ae9xj4xg(1) here is paired with AeXvkW(1) in the finally block, so that call runs
        /// on every exit path, including exceptions.
        /// </summary>
        private async void workbookOpenAsyncVoid(Microsoft.Office.Interop.Excel.Workbook wb)
        {
            Ae9xj4xg(1);
            var opened = false;
            // A cancelled AekzwG is disposed and replaced with a fresh source linked to Ae1vJjy,
            // so this open is not cancelled by an earlier request while a cancel of Ae1vJjy still
            // reaches it.
            if (AekzwG.IsCancellationRequested)
            {
                AekzwG.Dispose();
                AekzwG = CancellationTokenSource.CreateLinkedTokenSource(Ae1vJjy.Token);
            }

            try
            {
                try
                {
                    // A null wb falls back to the active workbook, so callers may pass null.
                    if (wb == null)
                        wb = ((Application)ExcelDnaUtil.Application).ActiveWorkbook;

                    using var scope = new AeKkv6k(Ae4xKkQ);
                    await Aex0zJ8g(wb, false, scope.AebQxk);
                    if (AekK1x8j != null)
                    {
                        AeJ3y3jJ("...workbook open");
                        if (!Ae8xbQZ)
                            await Ae6k6q7zK;

                        var app = (Application)ExcelDnaUtil.Application;
                        object sheet = app.ActiveSheet;
                        await Ae6q2qV4g((_Worksheet)sheet, app.ActiveCell, scope.AebQxk);
                        // Only the first name returned by Aeqqyw() is selected. If Aej1qQz is
                        // empty, no macro is run.
                        if (AekK1x8j.Ae7jb3gq.Aej1qQz.Count > 0)
                        {
                            var names = AekK1x8j.Ae7jb3gq.Aeqqyw();
                            AekK1x8j.Ae8qx5jJ(names[0]);
                            AekK1x8j.Ae0jj1gb = Ae4kwVq.Ae7x7w3yy.Macro;
                            await AekK1x8j.Aeb7qQ(true);
                        }
                    }

                    // This is set only after every await above has completed without throwing. It
                    // gates the follow-up work in the finally block.
                    opened = true;
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, so async void never lets one escape to
                    // the caller.
                    Ae1qBky(nameof(workbookOpenAsyncVoid), ex);
                }
            }
            finally
            {
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;
                AeXvkW(1);

                // Aebz3v and Ae1j1jky run only after a successful open. They come after AeXvkW(1),
                // so they do not run before that call.
                if (opened)
                {
                    await Aebz3v();
                    Ae1j1jky(false, false);
                }
            }
        }

        /// <summary>
        /// Does nothing if cts is already cancelled. A null cts throws, because it is dereferenced
        /// directly.
        /// </summary>
        public static async Task SetClipboardTextAsync(string text, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            if (!Ae8xbQZ)
                await Ae6k6q7zK;
            // Clipboard.SetText requires an STA thread. The await above always runs first whenever
            // Ae8xbQZ is false.
            Clipboard.SetText(text);
        }

        /// <summary>
        /// Returns a status or message string rather than throwing. It returns null only when cts
        /// was cancelled before the request. Any exception ends in the Ae3u result at the bottom.
        /// </summary>
        public async Task<string> ValidateLicenseAsync(string productId, string licenseKey, string clientId,
            bool forceReset = false, int timeoutMs = 100, CancellationTokenSource? cts = null)
        {
            try
            {
                if (cts?.IsCancellationRequested == true) return null;

                var query = new NameValueCollection
                {
                    { nameof(AeJv1v8j), AeJv1v8j },
                    { nameof(Ae6jXV3x), Ae6jXV3x },
                    { nameof(Aej9xv1k), Aej9xv1k },
                    { nameof(Aejxvv), Aejxvv },
                    { g[253], productId },
                    { nameof(Ae7jVj7z), Ae7jVj7z },
                    { g[33], licenseKey },
                    { g[255], clientId },
                    { nameof(Ae6kwXx), Ae6kwXx ?? string.Empty }
                };

                var url = XlsSettings.HubExecAddress + nameof(AeFepr);
                // Joins the pairs in insertion order with '&'. For example, a=x and b=y give
                // "a=x&b=y". Each value is URL-encoded; keys are not.
                var queryText = new StringBuilder();
                foreach (string key in query.Keys)
                {
                    if (queryText.Length > 0)
                        _ = queryText.Append('&');
                    _ = queryText.Append($"{key}={UrlEncode(query[key])}");
                }

                // The query is joined with '?', or with '&' if the address already holds a '?'.
                // For example, "h/Exec?v=1" becomes "h/Exec?v=1&a=x".
                if (queryText.Length > 0)
                    url += $@"{(url.Contains('?') ? '&' : '?')}{queryText}";

                var response = await AeXv4gz(GET, url, null, null, null,
                    null, false, 100, null, cts).ConfigureAwait(false);
                // A cancellation during the request returns XlsKit2.Ae6y8e instead of null, so
                // callers can tell it apart from a cancellation before the request.
                if (cts?.IsCancellationRequested == true)
                    return XlsKit2.Ae6y8e;
                // For a non-200 status, the exception text is preferred. Otherwise the result is
                // "!" plus the status code and the body.
                if (response.StatusCode != 200)
                    return !string.IsNullOrEmpty(response.ExceptionMessage)
                        ? response.ExceptionMessage : $"!{response.StatusCode} {response.Content}";
                string? content = response.Content;

                if (string.IsNullOrEmpty(content) 
                    || content.StartsWith(XlsKit2.AeVeo9lzK))
                {
                    Ae3qwV7k(Ae3cB + productId.ToLower());
                    return Ae66C;
                }

                if (content.Contains(nameof(ValidateLicenseAsync)))
                {
                    // The token is everything after the first '='. If the content has no '=',
                    // IndexOf gives -1, so the token is the whole content.
                    string token = content[(content.IndexOf('=') + 1)..];
                    string decrypted = AeX7v1b1b(token);

                    if (!string.IsNullOrEmpty(decrypted))
                    {
                        // StringSplitOptions.None keeps empty fields, so positions stay fixed.
                        // Exactly six fields are required. For example, "aᴁᴁbᴁcᴁdᴁe" has six, with
                        // parts[1] empty.
                        string[] parts = [.. decrypted.Split('ᴁ',
                            System.StringSplitOptions.None)];
                        if (parts != null && parts.Length == 6)
                        {
                            string licensedProduct = parts[0];
                            string licenseData = parts[2];
                            string licenseState = parts[3];

                            // State is persisted only when the licensed product equals productId;
                            // the comparison is case-sensitive. On a mismatch, nothing is stored
                            // and the licensed product is reported.
                            if (licensedProduct == productId)
                            {
                                Aeq5x5qv(AeKjGz, licenseData);
                                Aeq5x5qv(AevKZv, token);
                                Aeq5x5qv(Aevb7yW, licenseState);
                            }
                            else
                            {
                                Ae3qwV7k(Ae8nG + productId.ToLower());
                                return @$"{Ae8nG}? {licensedProduct}";
                            }

                            // The in-memory fields are updated only after the three Aeq5x5qv
                            // calls. Their results are not checked here, unlike in
                            // RevalidateLicenseAsync.
                            AeXYYQ = licenseData;
                            Ae6kwXx = token;
                            AeV9jjG = licenseState;
                            AeServerConfirmed(token);

                            if (!Ae8xbQZ)
                                await Ae6k6q7zK;

                            Aej3kXV();
                            await Ae9g8jk();

                            // The returned text depends on whether the state equals Ae2xVx4z. Any
                            // other state is appended to g[278].
                            if (licenseState == Ae2xVx4z)
                            {
                                Ae3qwV7k(g[267] + productId.ToLower());
                                return g[268];
                            }

                            Ae3qwV7k(g[269] + productId.ToLower());
                            return g[278] + licenseState;
                        }
                    }

                    // This is reached when the token decrypts to an empty string or does not split
                    // into exactly six fields.
                    Ae3qwV7k(Ae3cB + productId.ToLower());
                    return Ae3u;
                }

                // This branch is taken on a forced reset or a "Token timeout" reply. Only the
                // product Ae5vj1jK.AeV8vY4k may store state Ae2xVx4z. For any other product, or a
                // failed store, the result is g[266] and memory is left unchanged.
                if (forceReset || content.Contains("Token timeout"))
                {
                    bool reset = false;
                    if (productId == Ae5vj1jK.AeV8vY4k)
                        reset = Aeq5x5qv(Aevb7yW, Ae2xVx4z);

                    if (!reset)
                    {
                        Ae3qwV7k(Ae8nG + productId.ToLower());
                        return g[266];
                    }

                    // The token is cleared in memory and the state is set to Ae2xVx4z, to match
                    // what was just stored.
                    Ae6kwXx = null;
                    AeV9jjG = Ae2xVx4z;
                    Aej3kXV();
                    await Ae9g8jk();
                    return content;
                }

                // Any other reply is returned unchanged after the same Aej3kXV and Ae9g8jk calls.
                Aej3kXV();
                await Ae9g8jk();
                return content;
            }
            catch { }

            Ae3qwV7k(Ae8nG + productId.ToLower());
            return Ae3u;
        }

        /// <summary>
        /// Like ValidateLicenseAsync, but it uses the stored product AexqG4j and the client value
        /// Aek8kK5y instead of taking them as parameters.
        /// </summary>
        public async Task<string> RevalidateLicenseAsync(string licenseKey, CancellationTokenSource? cts = null)
        {
            try
            {
                if (cts?.IsCancellationRequested == true) return null;

                var query = new NameValueCollection
                {
                    { nameof(AeJv1v8j), AeJv1v8j },
                    { nameof(Ae6jXV3x), Ae6jXV3x },
                    { nameof(Aej9xv1k), Aej9xv1k },
                    { nameof(Aejxvv), Aejxvv },
                    { g[253], AexqG4j },
                    { nameof(Ae7jVj7z), Ae7jVj7z },
                    { g[33], licenseKey },
                    { g[255], Aek8kK5y },
                    { nameof(Ae6kwXx), Ae6kwXx ?? string.Empty }
                };

                var url = XlsSettings.HubExecAddress + g[282];
                var queryText = new StringBuilder();
                foreach (string key in query.Keys)
                {
                    if (queryText.Length > 0)
                        _ = queryText.Append('&');
                    _ = queryText.Append($"{key}={UrlEncode(query[key])}");
                }

                if (queryText.Length > 0)
                    url += $@"{(url.Contains('?') ? '&' : '?')}{queryText}";

                var response = await AeXv4gz(GET, url, null, null, null,
                    null, false, 100, null, cts).ConfigureAwait(false);
                if (cts?.IsCancellationRequested == true)
                    return XlsKit2.Ae6y8e;
                if (response.StatusCode != 200)
                    return !string.IsNullOrEmpty(response.ExceptionMessage)
                        ? response.ExceptionMessage : $"!{response.StatusCode} {response.Content}";
                string? content = response.Content;

                if (string.IsNullOrEmpty(content) 
                    || content.StartsWith(XlsKit2.AeVeo9lzK))
                {
                    Ae3qwV7k(Ae0z6 + AexqG4j.ToLower());
                    return Ae66C;
                }

                if (content.Contains(nameof(ValidateLicenseAsync)))
                {
                    string token = content[(content.IndexOf('=') + 1)..];
                    string decrypted = AeX7v1b1b(token);

                    if (!string.IsNullOrEmpty(decrypted))
                    {
                        string[] parts = [.. decrypted.Split('ᴁ',
                            System.StringSplitOptions.None)];
                        if (parts != null && parts.Length == 6)
                        {
                            // When Aex6j8g5w accepts parts[3], nothing is stored and g[284] is
                            // returned.
                            if (Aex6j8g5w(parts[3]))
                            {
                                Ae3qwV7k(g[283] + AexqG4j.ToLower());
                                return g[284];
                            }

                            string licenseData = parts[2];
                            string licenseState = parts[3];

                            // Aek8kK5y, the in-memory fields and the token are replaced only if
                            // licenseData was stored successfully first.
                            if (!Aeq5x5qv(Ae7v0j4zJ, licenseData))
                            {
                                Ae3qwV7k(g[265] + AexqG4j.ToLower());
                                return g[266];
                            }

                            // Aek8kK5y becomes licenseData, so later calls send the new value as
                            // the g[255] parameter.
                            Aek8kK5y = licenseData;
                            AeXYYQ = licenseData;
                            Ae6kwXx = token;
                            AeV9jjG = licenseState;
                            AeServerConfirmed(token);
                            Aeq5x5qv(AevKZv, token);
                            Aeq5x5qv(Aevb7yW, licenseState);

                            if (!Ae8xbQZ)
                                await Ae6k6q7zK;

                            Aej3kXV();
                            await Ae9g8jk();

                            if (licenseState == Ae2xVx4z)
                            {
                                Ae3qwV7k(g[267] + AexqG4j.ToLower());
                                return g[268];
                            }

                            Ae3qwV7k(g[285] + AexqG4j.ToLower());
                            return g[278] + licenseState;
                        }
                    }

                    Ae3qwV7k(Ae0z6 + AexqG4j.ToLower());
                    return Ae0y5;
                }

                // Every reply that is not a token resets the stored state to Ae2xVx4z, with no
                // forceReset or timeout check. If that store fails, the result is g[266] and
                // memory is unchanged.
                if (!Aeq5x5qv(Aevb7yW, Ae2xVx4z))
                    return g[266];

                Ae6kwXx = null;
                AeV9jjG = Ae2xVx4z;
                Aej3kXV();
                await Ae9g8jk();
                return content;
            }
            catch { }

            Ae3qwV7k(Ae0z6 + AexqG4j.ToLower());
            return Ae0y5;
        }
    }
}
