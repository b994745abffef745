/*
 * Hosts the entry points of an Excel-DNA ribbon add-in: a worksheet macro function that runs a
 * named macro or refresh through Ae5vj1jK, startup logic, debug-message queueing, and Google
 * Sheets v4 reads. Initialize finds a key=value config file, reads folders and keys from it into
 * static state, derives a machine identifier from the registry, a loopback adapter or the machine
 * name, and then runs the license and setup steps in a fixed order. Later calls read that state;
 * for example AeXYYQ is sent as quotaUser on each Sheets request. Most failures are swallowed, and
 * the Google methods report errors as strings starting with '!' rather than by throwing.
 */
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Syncfusion.Licensing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{

    public partial class aeCore : ExcelRibbon, IExcelAddIn, INotifyPropertyChanged
    {
        /// <summary>
        /// IsMacroType gives the function macro-sheet rights. It returns the run's text result, a
        /// usage hint when no macro name resolves, or Ae6kv8wk, MessageSeparator and the exception
        /// message when something throws.
        /// </summary>
        [ExcelFunction(Name = "PririTia.RunMacro", Description = "PririTia macro name (or RefreshAll), run silent, ignore errors",
             Category = "PririTia",
            IsMacroType = true)]
        public static string udfRunMacro(
               [ExcelArgument(AllowReference = false)] object macroname,
               [ExcelArgument(AllowReference = false)] object silent,
               [ExcelArgument(AllowReference = false)] object IgnoreAnyErrors)
        {
            // AeKyXY is raised only when silent is a string equal to AeBx5y8y, and the finally
            // block lowers it again, so the flag lasts only for this call.
            if (silent is string && silent.ToString() == AeBx5y8y)
            {
                AeKyXY = true;
            }

            try
            {

                string eM = null;
                // A non-string argument, such as an omitted one or a number, makes the active
                // cell's value the macro name instead.
                if (macroname is string)
                {
                    eM = (string)macroname;
                }
                else
                {
                    Application excel = (Application)ExcelDnaUtil.Application;
                    eM = excel.ActiveCell.Value;
                }

                if (!string.IsNullOrEmpty(eM))
                {
                    bool silentmode = false;
                    // Only a real boolean TRUE turns these options on; text such as "TRUE" or the
                    // number 1 leaves them false.
                    if (silent.GetType() == typeof(bool) && ((bool)silent))
                    {
                        silentmode = true;
                    }

                    bool igeo = false;
                    if (IgnoreAnyErrors.GetType() == typeof(bool) && ((bool)IgnoreAnyErrors))
                    {
                        igeo = true;
                    }

                    Task<string> task = Ae5vj1jK.AeX5xy2j(eM, silentmode, igeo);
                    // DoEvents pumps Windows messages while the task runs, so Excel keeps
                    // processing events, and the later Result reads do not block.
                    while (!task.IsCompleted && !task.IsCanceled)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    try
                    {
                        // A non-empty result is added to the shared message list, the whole list
                        // is passed to Ae3qwV7k under the tag "udfrunmacro", and the list is
                        // cleared so the next call starts empty. Failures here are ignored so that
                        // the result is still returned.
                        if (!string.IsNullOrEmpty(task?.Result))
                        {
                            Ae5vj1jK.AekK1x8j.OutputMessages.Add(task.Result);
                        }

                        Ae3qwV7k("udfrunmacro", Ae5vj1jK?.AekK1x8j?.OutputMessages?.ToArray());
                        Ae5vj1jK.AekK1x8j.OutputMessages.Clear();
                    }
                    catch
                    {

                    }

                    // If the task faulted, reading Result throws, and the outer catch turns that
                    // into the error string.
                    return task.Result;
                }

                return "Specify macro name or RefreshAll [,TRUE to suppress error popups [,TRUE to run all queries/macros even if errors occur]]";
            }
            catch (System.Exception ex)
            {
                Ae1qBky(nameof(udfRunMacro), ex);
                return $"{Ae6kv8wk}{MessageSeparator}{ex.Message}";
            }
            finally
            {
                if (AeKyXY)
                {
                    AeKyXY = false;
                }
            }
        }

        /// <summary>
        /// Assigned outside Initialize; Initialize uses it as the first config location and as the
        /// default UserRoot.
        /// </summary>
        internal static string ExecutableFolder { get; set; }

        internal static string CommonRoot { get; set; }

        internal static string TempRoot { get; set; }

        internal static string UserRoot { get; set; }

        /// <summary>
        /// Set only when a per-user config key exists and Ae7byX accepts its temp subfolder;
        /// otherwise it keeps its earlier value.
        /// </summary>
        internal static string UserRootTemp { get; set; }

        /// <summary>
        /// Ends up as the folder where the config file AeXz5vY was found, or as ExecutableFolder
        /// when none was found.
        /// </summary>
        internal static string ConfigFolder { get; set; }

        internal static void RegisterSyncfusionLicense()
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
        }

        public void Initialize()
        {
            // The config file is looked for in the executable folder first, then
            // CommonApplicationData\AeQYBv, then MyDocuments\AeQYBv; the first folder that holds
            // it wins.
            bool found = false;
            ConfigFolder = ExecutableFolder;
            if (System.IO.File.Exists(Path.Combine(ExecutableFolder, AeXz5vY)))
            {
                found = true;
            }

            if (!found)
            {
                try
                {
                    string commonProfile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    if (Directory.Exists(commonProfile))
                    {
                        string ProgramDataDir = Path.Combine(commonProfile, AeQYBv);
                        if (Directory.Exists(ProgramDataDir) && File.Exists(Path.Combine(ProgramDataDir, AeXz5vY)))
                        {
                            ConfigFolder = ProgramDataDir;
                            found = true;
                        }
                    }
                }
                catch
                {

                }
            }

            if (!found)
            {
                try
                {
                    string documentsProfile = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    if (Directory.Exists(documentsProfile))
                    {
                        string MyDocumentsDir = Path.Combine(documentsProfile, AeQYBv);
                        if (Directory.Exists(MyDocumentsDir) && File.Exists(Path.Combine(MyDocumentsDir, AeXz5vY)))
                        {
                            ConfigFolder = MyDocumentsDir;
                            found = true;
                        }
                    }
                }
                catch
                {

                }
            }

            UserRoot = ExecutableFolder;
            TempRoot = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

            // These three keys are cleared before reading, so only values present in this read of
            // the config survive.
            AeXYYQ = null;
            Ae6kwXx = null;
            AeV9jjG = null;
            if (found)
            {

                try
                {
                    foreach (string cfg in AeJVbV(CombinePath(ConfigFolder, AeXz5vY)))
                    {
                        if (!string.IsNullOrWhiteSpace(cfg))
                        {
                            // Each line is split at its first '=', so "A=b=c" gives key "A" and
                            // value "b=c"; lines with a blank key or blank value are skipped.
                            if (cfg.Contains('='))
                            {
                                string key = cfg.Substring(0, cfg.IndexOf('='));
                                string value = cfg.Substring(cfg.IndexOf('=') + 1);
                                if (!string.IsNullOrWhiteSpace(key))
                                {
                                    if (!string.IsNullOrWhiteSpace(value))
                                    {
                                        // Exact key matches are tested before the suffix forms
                                        // below, so a key equal to AeKjGz sets AeXYYQ and never
                                        // reaches the suffix handling.
                                        if (key == AeB0qzq)
                                        {
                                            AeVVwv = value;
                                        }
                                        else if (key == AevG7v8g)
                                        {
                                            AeVv7y7b = value;
                                        }
                                        else if (key == Ae7v0j4zJ)
                                        {
                                            Aek8kK5y = value;
                                              OutputDebugString("...trial key " + Aek8kK5y);
                                        }
                                        else if (key == "User" + Environment.UserName)
                                        {
                                            UserRoot = value;
                                            var userRootTemp = Path.Combine(UserRoot, "temp");
                                            if (Ae7byX(userRootTemp))
                                            {
                                                UserRootTemp = userRootTemp;
                                            }
                                        }
                                        else if (key == AeKjGz)
                                        {
                                            AeXYYQ = value;
                                              OutputDebugString("...license key " + AeXYYQ);
                                        }
                                        else if (key == AevKZv)
                                        {
                                            Ae6kwXx = value;
                                        }
                                        else if (key == Aevb7yW)
                                        {
                                            AeV9jjG = value;
                                        }
                                        else
                                        {
                                            // For a key ending in AeKjGz, AevKZv or Aevb7yW, the
                                            // text before the suffix is prefixed with Aex5yg1w. If
                                            // Ae5jb4w2w contains the result, the value is passed
                                            // to AeQ4zZz in the fourth, fifth or sixth argument
                                            // slot respectively.
                                            if (key.EndsWith(AeKjGz))
                                            {
                                              var  key1 = Aex5yg1w + key.Substring(0, key.IndexOf(AeKjGz));
                                                if (Ae5jb4w2w.Contains(key1))
                                                {
                                                      AeQ4zZz(key1, null, null, value, null, null, null, null, null, null, null, null);
                                                }
                                            }
                                            else if (key.EndsWith(AevKZv))
                                            {
                                              var  key1 = Aex5yg1w + key.Substring(0, key.IndexOf(AevKZv));
                                                if (Ae5jb4w2w.Contains(key1))
                                                {
                                                      AeQ4zZz(key1, null, null, null, value, null, null, null, null, null, null, null);
                                                }
                                            }
                                            else if (key.EndsWith(Aevb7yW))
                                            {
                                              var  key1 = Aex5yg1w + key.Substring(0, key.IndexOf(Aevb7yW));
                                                if (Ae5jb4w2w.Contains(key1))
                                                {
                                                      AeQ4zZz(key1, null, null, null, null, value, null, null, null, null, null, null);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {

                }
            }

            // This sets TLS 1.2 as the protocol for ServicePointManager connections made anywhere
            // in the process.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            try
            {
                StringBuilder s = new StringBuilder();
                // A 64-bit process reads the MachineGuid key directly. A 32-bit process opens the
                // 64-bit registry view, so it reads the same key rather than the redirected
                // WOW6432Node copy.
                if (Environment.Is64BitProcess)
                {
                    try
                    {
                        var regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography");
                        if (regKey != null)
                        {
                            var value = regKey.GetValue("MachineGuid");
                            if (value != null)
                            {
                                s.Append(value.ToString());
                                Ae6jXV3x = AeV4vG7g(s.ToString());
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                else
                {
                    try
                    {
                        using (Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64))
                        {
                            using (Microsoft.Win32.RegistryKey regKey = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                            {
                                var value = regKey.GetValue("MachineGuid");
                                if (value != null)
                                {
                                    s.Append(value.ToString());
                                    Ae6jXV3x = AeV4vG7g(s.ToString());
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                try
                {
                    foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                        {
                            // The loopback adapter Id is appended to the builder that may already
                            // hold the MachineGuid, so Aej9xv1k is computed over both strings
                            // together. Only the first loopback adapter is used.
                            s.Append(adapter.Id);
                            Aej9xv1k = AeV4vG7g(s.ToString());
                            break;
                        }
                    }
                }
                catch
                {

                }

                // The identifier falls back in order: the MachineGuid value, then the
                // loopback-based value, then the value from the machine name. An exception in this
                // block leaves the remaining steps unrun.
                AeJv1v8j = Ae6jXV3x;
                if (string.IsNullOrEmpty(AeJv1v8j)) AeJv1v8j = Aej9xv1k;

                Aejxvv = AeV4vG7g(Environment.MachineName);
                if (string.IsNullOrEmpty(AeJv1v8j)) AeJv1v8j = Aejxvv;

            }
            catch
            {

            }

                 Ae9jy0zz = null;
                 Aex1qBj = null;

            // When the config gave no AeKjGz key, the AeXYYQ value falls back to the Ae7v0j4zJ
            // value, which may also be null.
            if (string.IsNullOrEmpty(AeXYYQ))
            {
                AeXYYQ = Aek8kK5y;
            }

            try
            {
                // Ae2jBGV is read after Aej3kXV runs; an empty value is logged as "license ok",
                // and anything else is logged as-is. The three calls that follow run in order, and
                // an exception stops the rest.
                Aej3kXV();

                if (string.IsNullOrEmpty(Ae2jBGV))
                {
                      OutputDebugString("...license ok");
                }
                else
                {
                      OutputDebugString(Ae2jBGV);
                }

                AeJk1kq();
                Ae5qvYj();
                AejQkX();
            }
            catch
            {
            }
        }




        /// <summary>
        /// Calls Ae1j1jky(false, false), then yields so that the method finishes asynchronously;
        /// any exception is discarded.
        /// </summary>
        internal async Task UpdateUI()
        {
            try
            {
                Ae1j1jky(false, false);

                await Task.Yield();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Queues non-empty messages on Aeq7xX2k and keeps the latest one in Ae6x7yx; null or empty
        /// text is ignored. The method always returns true.
        /// </summary>
        internal bool OutputDebugString(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                Aeq7xX2k.Enqueue(msg);
                Ae6x7yx = msg;
            }

            return true;
        }
        internal void UpdateApplicationDebugExecution(bool value)
        {
            try
            {
                // Starting a run clears the queue and adds a marker stamped with 12-hour hh:mm:ss
                // time before calling Ae1j1jky(true, false); ending a run calls Ae1j1jky(false,
                // true).
                if (value)
                {
                    Aeq7xX2k.Clear();
                    Aeq7xX2k.Enqueue("-- running --" + System.DateTime.Now.ToString("hh:mm:ss"));
                    Ae1j1jky(true, false);
                }
                else
                {
                    Ae1j1jky(false, true);
                }
            }
            catch
            {

            }
        }

        


        /// <summary>
        /// Returns a map from sheet id to tab title. The map is empty when the response is empty or
        /// is an error string starting with '!'.
        /// </summary>
        static async Task<Dictionary<string, string>> GetGoogleSheetsInFile(string Google_sheetId, string accessToken, System.Threading.CancellationTokenSource cts)
        {
            Dictionary<string, string> r = new Dictionary<string, string>();

            StringBuilder urlSB = new StringBuilder();
            urlSB.Append("https://sheets.googleapis.com/v4/spreadsheets/").Append(Google_sheetId);
            // The fields mask limits the response to each tab's sheetId and title.
            urlSB.Append("?fields=sheets(properties(sheetId,title))");
            urlSB.Append("&prettyPrint=false&quotaUser=" + AeXYYQ);

            string s = await SendRequestAsync(GET, urlSB.ToString(), accessToken, null, AejVQG, null, true, 100, "getGoogleSheetsInFile", cts).ConfigureAwait(false);
            if (!string.IsNullOrEmpty(s))
            {
                if (!s.StartsWith('!'))
                {
                    JsonTableDecoder JB = new JsonTableDecoder();
                    object[,] results = JB.JsonDecode(s, "sheets");
                    // The decoded table has column names in row 0 and one tab per later row. For
                    // example, the header row "properties.sheetId" and "properties.title" followed
                    // by a row "0" and "Sheet1" gives the entry "0" mapped to "Sheet1".
                    if (results.GetLength(0) > 0 && results.GetLength(1) > 0)
                    {
                        for (int i = 1; i < results.GetLength(0); i++)
                        {
                            string id = null;
                            string title = null;
                            for (int j = 0; j < results.GetLength(1); j++)
                            {
                                if (results[0, j]?.ToString() == $"properties.sheetId")
                                {
                                    id = results[i, j]?.ToString();
                                }

                                if ((results[0, j]?.ToString() == $"properties.title"))
                                {
                                    title = results[i, j]?.ToString();
                                }
                            }

                            if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(title))
                            {
                                // Rows lacking either an id or a title are skipped; Add throws on
                                // a repeated id.
                                r.Add(id, title);
                            }
                        }
                    }
                }
            }

            return r;
        }


        /// <summary>
        /// AccountFilter is the account name whose OAuth token is fetched. Errors come back as
        /// strings starting with '!', and cancellation is checked after the token fetch and again
        /// after the request.
        /// </summary>
        internal static async Task<string> ReadGoogleSpreadsheet(WorkbookPane aeSC, string AccountFilter, bool persistent, string URL, bool IsBaseURL, System.Threading.CancellationTokenSource cts)
        {
            string Licensekey = AeXYYQ;


            string err = null;
            string accessToken = null;
            if (string.IsNullOrEmpty(accessToken))
            {
                accessToken = AccountFilter;
            }

            if (string.IsNullOrEmpty(accessToken))
            {
                return $"!Account not specified for Google login";
            }

            string GoogleAccountOauth = await GoogleAccountStore.GetTokenAsync(accessToken, false, cts);

            if (cts.IsCancellationRequested)
            {
                return "!Cancelled";
            }

            if (string.IsNullOrEmpty(GoogleAccountOauth))
            {
                return "!Sheets.Bad account" + MessageSeparator + accessToken;
            }

            string googlesheet = null;

            if (string.IsNullOrEmpty(googlesheet))
            {
                googlesheet = URL;
            }

            if (string.IsNullOrEmpty(googlesheet))
            {
                return "!Google Sheet not specified: " + URL;
            }

            string googlesheetid = null;
            string range = null;

            // The sheet reference is split on its first and last '/'. "x/ID123/Sheet1!A1:C10"
            // gives id "ID123" and range "Sheet1!A1:C10", and "ID123/Sheet1!A1" gives id "ID123"
            // and range "Sheet1!A1". A reference that starts with '/' or has no '/' is rejected.
            int i1 = googlesheet.IndexOf('/');
            int i2 = googlesheet.LastIndexOf('/');

            if (i1 > 0)
            {
                if (i2 > i1)
                {
                    googlesheetid = googlesheet.Substring(i1 + 1, i2 - i1 - 1);

                    range = googlesheet.Substring(i2 + 1);
                }
                else
                {
                    googlesheetid = googlesheet.Substring(0, i1);
                    range = googlesheet.Substring(i1 + 1);
                }
            }

            if (string.IsNullOrEmpty(googlesheetid) || string.IsNullOrEmpty(range))
            {
                return "!Google Sheet bad reference: " + URL;
            }

            try
            {
                StringBuilder urlSB = new StringBuilder();
                urlSB.Append("https://sheets.googleapis.com/v4/spreadsheets").Append('/').Append(googlesheetid);
                urlSB.Append("/values").Append('/').Append(UrlEncode(range));
                // UNFORMATTED_VALUE returns raw cell values rather than display text, and ROWS
                // lays them out one array per sheet row.
                urlSB.Append("?majorDimension=ROWS&valueRenderOption=UNFORMATTED_VALUE");
                urlSB.Append("&prettyPrint=false&quotaUser=" + Licensekey);

                string cloudResult = await SendRequestAsync(GET, urlSB.ToString(), GoogleAccountOauth, null, AejVQG, null, true, 100, "readGoogleSpreadsheet", cts).ConfigureAwait(false);

                if (cts.IsCancellationRequested)
                {
                    return "!Cancelled";
                }

                // Only a "!400" error is replaced by a generic message; other '!' errors and
                // successful payloads pass through unchanged.
                if (!string.IsNullOrEmpty(cloudResult) && cloudResult.StartsWith('!'))
                {
                    if (cloudResult.StartsWith("!400"))
                    {
                     return "!Google Sheets access problem encountered";
                    }
                }

                return cloudResult;
            }
            catch
            {

            }

            // err is never assigned, so an exception during the request yields null.
            return err;
        }

        internal static async Task WaitForRateLimit()
        {
            // one second, in ticks
            long interval = 10000000L;
            // LastGoogleRequestTicks holds the UTC ticks of the last request; remaining is how long until one
            // interval has passed since it. Example: last at T, now T+0.3 s, so remaining is 0.7 s
            // (7,000,000 ticks).
            long remaining = Interlocked.Read(ref LastGoogleRequestTicks) + interval - DateTime.UtcNow.Ticks;
            // The remaining time is re-read after each delay because another caller may have moved
            // LastGoogleRequestTicks while this one waited.
            while (remaining > 0L)
            {
                await Task.Delay(new TimeSpan(remaining));
                remaining = Interlocked.Read(ref LastGoogleRequestTicks) + interval - DateTime.UtcNow.Ticks;
            }

            // Recording the current time claims this slot, so the next caller waits a full second
            // from this point.
            Interlocked.Exchange(ref LastGoogleRequestTicks, DateTimeOffset.UtcNow.Ticks);
        }
    }
}
