using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;

namespace PririTia
{
    /// <summary>
    /// Members of the add-in class that its own pieces (AeCore_v11.cs, aeCore.cs, aeCore.Utility.cs, aeCore.Helpers.cs, aeCore.4.cs) and its
    /// start use and that nothing declares. Where aeCore holds the member under its readable name, the other name
    /// forwards to it.
    /// </summary>
    public partial class aeCore
    {
        #region start and close (Excel-DNA calls these)

        /// <summary>
        /// Called by Excel-DNA when the add-in is loaded: sets the folders, installs the connectors the add-in holds
        /// (AeInstallConnectors), reads the configuration and the licence (Initialize), registers the Syncfusion licence,
        /// subscribes to Excel's events and opens a pane for every workbook already open.
        /// </summary>
        public void AutoOpen()
        {
            Instance = this;
            Ae6k6q7zK = SynchronizationContext.Current;
            AeMainThread = Environment.CurrentManagedThreadId;
            ExecutableFolder = Path.GetDirectoryName(typeof(aeCore).Assembly.Location);

            AeInstallConnectors();
            Initialize();
            RegisterSyncfusionLicense();

            var excelApp = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
            excelApp.WorkbookOpen += workbookOpenAsyncVoid;
            excelApp.WorkbookActivate += RescanWorkbook;
            excelApp.SheetSelectionChange += SelectionChangeAsyncVoid;
            excelApp.WorkbookBeforeClose += ReleaseWorkbookPane;

            // Workbooks open before the add-in was loaded are handled as if they had just been opened.
            foreach (Workbook wb in excelApp.Workbooks)
            {
                workbookOpenAsyncVoid(wb);
            }
        }

        /// <summary>
        /// Called by Excel-DNA when the add-in is removed: stops listening to Excel, cancels what runs, releases the
        /// panes and the HTTP resources.
        /// </summary>
        public void AutoClose()
        {
            if (ExcelDnaUtil.Application is Microsoft.Office.Interop.Excel.Application excelApp)
            {
                excelApp.WorkbookOpen -= workbookOpenAsyncVoid;
                excelApp.WorkbookActivate -= RescanWorkbook;
                excelApp.SheetSelectionChange -= SelectionChangeAsyncVoid;
                excelApp.WorkbookBeforeClose -= ReleaseWorkbookPane;
            }

            CancelRunningTasks();
            Ae1vJjy?.Cancel();

            foreach (WorkbookPane pane in WorkbookPanes.Values)
            {
                if (pane.TaskPane != null)
                {
                    pane.TaskPane.Visible = false;
                }
            }
            WorkbookPanes.Clear();
            AekK1x8j = null;

            DisposeResources();
        }

        /// <summary>The pane of each open workbook, by the workbook's full name.</summary>
        internal ConcurrentDictionary<string, WorkbookPane> WorkbookPanes { get; } = new ConcurrentDictionary<string, WorkbookPane>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Finds the pane of the workbook, creating it and loading the workbook into it the first time (or again when
        /// reload is set), and makes it the current one. A null workbook clears the current pane.
        /// </summary>
        private async Task Aex0zJ8g(_Workbook wb, bool reload, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }

            if (wb == null)
            {
                await SetAddinContextAsync(null);
                return;
            }

            if (!WorkbookPanes.TryGetValue(wb.FullName, out WorkbookPane pane))
            {
                pane = new WorkbookPane(this, wb, false);
                WorkbookPanes[wb.FullName] = pane;
                reload = true;
            }

            if (reload)
            {
                await pane.AeKBJy(cts);
            }

            await SetAddinContextAsync(pane);
        }

        /// <summary>Excel's selection change: the selected cell is tracked by UpdateSelectedCellAsync.</summary>
        private async void SelectionChangeAsyncVoid(object sheet, Microsoft.Office.Interop.Excel.Range target)
        {
            try
            {
                using var scope = new CancelScope(Ae4xKkQ);
                await UpdateSelectedCellAsync(sheet as _Worksheet, target, scope.AebQxk);
            }
            catch (Exception ex)
            {
                Ae1qBky(nameof(SelectionChangeAsyncVoid), ex);
            }
        }

        /// <summary>Excel is closing a workbook: its pane is hidden and let go.</summary>
        private void ReleaseWorkbookPane(Workbook wb, ref bool cancel)
        {
            if (wb == null || !WorkbookPanes.TryRemove(wb.FullName, out WorkbookPane pane))
            {
                return;
            }

            if (pane.TaskPane != null)
            {
                pane.TaskPane.Visible = false;
            }

            if (AekK1x8j == pane)
            {
                _ = SetAddinContextAsync(null);
            }
        }

        /// <summary>The selected cell of the opened workbook is tracked as on a selection change.</summary>
        private Task Ae6q2qV4g(_Worksheet sheet, Microsoft.Office.Interop.Excel.Range cell, CancellationTokenSource cts) => UpdateSelectedCellAsync(sheet, cell, cts);

        #endregion

        #region running state

        /// <summary>The running add-in (Instance under the name the program mostly uses).</summary>
        internal static aeCore Ae5vj1jK => Instance;

        /// <summary>The pane of the active workbook (null while none is current).</summary>
        internal WorkbookPane AekK1x8j;

        /// <summary>Excel's main thread context, captured at AutoOpen; code awaits it before touching Excel objects.</summary>
        internal static SynchronizationContext Ae6k6q7zK;

        private static int AeMainThread;

        /// <summary>True on Excel's main thread, where Ae6k6q7zK need not be awaited.</summary>
        internal static bool Ae8xbQZ => Environment.CurrentManagedThreadId == AeMainThread;

        /// <summary>Root of all cancellation: cancelled when the add-in closes.</summary>
        internal static CancellationTokenSource Ae1vJjy;

        /// <summary>Source of macro and query runs (linked to Ae1vJjy).</summary>
        internal CancellationTokenSource AekzwG;

        /// <summary>Source of the workbook and selection handlers (linked to Ae1vJjy).</summary>
        internal CancellationTokenSource Ae4xKkQ;

        /// <summary>Source of the scope now running (CancelScope sets it).</summary>
        internal CancellationTokenSource ScopeSource;

        /// <summary>Tasks started and not finished; CancelRunningTasks clears them.</summary>
        internal ConcurrentBag<Task> Aexq5vb = new ConcurrentBag<Task>();

        private bool Ae0x3k6kw;

        /// <summary>Set while udfRunMacro runs a macro asked for silently.</summary>
        internal static bool AeKyXY;

        /// <summary>Messages of the current run (OutputDebugString), and the latest one.</summary>
        internal ConcurrentQueue<string> Aeq7xX2k = new ConcurrentQueue<string>();

        internal string Ae6x7yx;

        /// <summary>The options read from the settings file (LoadOptions), by name.</summary>
        internal Dictionary<string, string> OptionValues = new Dictionary<string, string>();

        /// <summary>Folder given by the option Aexk1jG (LoadOptions).</summary>
        internal static string Ae8qxy8j;

        /// <summary>Set by the debug option (LoadOptions): HTTP requests are written to debug files.</summary>
        internal static bool Ae5k9jqZ;

        /// <summary>Whether the selected cell holds a query (the ribbon's paste buttons follow it).</summary>
        internal bool Aej8kw2w;

        /// <summary>Time (UTC ticks) of the last Google request (WaitForRateLimit).</summary>
        private static long LastGoogleRequestTicks;

        /// <summary>Parts of the last URL the pane opened (the text before and after its first ':').</summary>
        internal static string Ae9jy0zz;

        internal static string Aex1qBj;

        private static readonly Dictionary<int, int> AeBusySections = new Dictionary<int, int>();

        /// <summary>
        /// The add-in starts work on Excel (section is the caller's tag): while any such work runs, Excel does not
        /// redraw. Paired with AeXvkW.
        /// </summary>
        internal static void Ae9xj4xg(int section)
        {
            lock (AeBusySections)
            {
                if (AeBusySections.Count == 0 && ExcelDnaUtil.Application is Microsoft.Office.Interop.Excel.Application excelApp)
                {
                    excelApp.ScreenUpdating = false;
                }
                AeBusySections[section] = AeBusySections.TryGetValue(section, out int count) ? count + 1 : 1;
            }
        }

        /// <summary>The work started by Ae9xj4xg(section) has ended; when none is left Excel redraws again.</summary>
        internal static void AeXvkW(int section)
        {
            lock (AeBusySections)
            {
                if (AeBusySections.TryGetValue(section, out int count))
                {
                    if (count > 1)
                    {
                        AeBusySections[section] = count - 1;
                    }
                    else
                    {
                        AeBusySections.Remove(section);
                    }
                }
                if (AeBusySections.Count == 0 && ExcelDnaUtil.Application is Microsoft.Office.Interop.Excel.Application excelApp)
                {
                    excelApp.ScreenUpdating = true;
                }
            }
        }

        /// <summary>Records an event of the add-in, with its values, in the run's messages.</summary>
        internal static void Ae3qwV7k(string eventName, params object[] parameters)
        {
            string values = parameters == null || parameters.Length == 0 ? string.Empty : MessageSeparator + string.Join(", ", parameters);
            Instance?.OutputDebugString(eventName + values);
        }

        /// <summary>
        /// Records an exception caught in the named method in the run's messages and in the trace (which Excel-DNA shows
        /// in its log window).
        /// </summary>
        internal static void Ae1qBky(string source, Exception ex)
        {
            string message = "!Exception " + source + ": " + ex?.GetType().Name + ": " + ex?.Message;
            Instance?.OutputDebugString(message);
            System.Diagnostics.Trace.WriteLine(message);
        }

        /// <summary>
        /// A status message of the add-in (OutputDebugString under the name the program mostly uses), also written to the
        /// trace.
        /// </summary>
        internal void AeJ3y3jJ(string msg)
        {
            OutputDebugString(msg);
            if (!string.IsNullOrEmpty(msg))
            {
                System.Diagnostics.Trace.WriteLine(msg);
            }
        }

        /// <summary>A run starts (true) or ends (false): UpdateApplicationDebugExecution under the name CancelScope uses.</summary>
        internal void Ae8j4kV0y(bool value) => UpdateApplicationDebugExecution(value);

        /// <summary>Refresh of the views while a run goes on (UpdateUI under the name CancelScope uses).</summary>
        internal Task AejKQX() => UpdateUI();

        /// <summary>
        /// Tells the views bound to the add-in that its state changed (a run started, ended, or its messages grew)
        /// and redraws the ribbon.
        /// </summary>
        internal void Ae1j1jky(bool started, bool finished)
        {
            OnPropertyChanged(nameof(Aexgq6y));
            _ = RefreshRibbonAsync();
        }

        /// <summary>The running tasks were cleared: the views show the run as ended.</summary>
        private void AejBk9j() => Ae1j1jky(false, true);

        #endregion

        #region ribbon

        /// <summary>The ribbon Excel hands the add-in when it loads it (no ribbon markup is in the source, so none is).</summary>
        private IRibbonUI _ribbonUi;

        /// <summary>True once the ribbon is loaded.</summary>
        private bool IsRibbonLoaded => _ribbonUi != null;

        /// <summary>Redraws the whole ribbon.</summary>
        private static void InvalidateRibbon(IRibbonUI ribbon) => ribbon?.Invalidate();

        /// <summary>The current workbook changed: the ribbon is redrawn (RefreshRibbonAsync).</summary>
        internal Task Ae3gJx() => RefreshRibbonAsync();

        /// <summary>A run or command ended: the ribbon is redrawn (RefreshRibbonAsync).</summary>
        internal Task Aebz3v() => RefreshRibbonAsync();

        /// <summary>The selected cell's query changed: the paste buttons are redrawn (InvalidatePasteControlsAsync).</summary>
        internal Task Aebz0b() => InvalidatePasteControlsAsync();

        /// <summary>The licence changed: the licence buttons are redrawn (InvalidateLicenseControlsAsync).</summary>
        internal Task Ae9g8jk() => InvalidateLicenseControlsAsync();

        #endregion

        #region configuration and licence

        /// <summary>Licence and trial values read from the configuration file (Initialize) or the licence server.</summary>
        internal static string AeXYYQ;
        internal static string Ae6kwXx;
        internal static string AeV9jjG;
        internal static string Aek8kK5y;
        internal static string AeVVwv;
        internal static string AeVv7y7b;

        /// <summary>Hashes identifying this machine (Initialize): the MachineGuid, the loopback adapter and the machine name, and the one used.</summary>
        internal static string Ae6jXV3x;
        internal static string Aej9xv1k;
        internal static string Aejxvv;
        internal static string AeJv1v8j;

        /// <summary>Sent to the licence server beside the machine hashes; nothing in the source sets it.</summary>
        internal static string Ae7jVj7z;

        /// <summary>Why the add-in is not licensed (Aej3kXV); empty when it is. Until the check has run, it is not.</summary>
        internal string Ae2jBGV = "!Licence: not checked";

        /// <summary>The connectors installed, by id ("aeConnector" + name).</summary>
        internal static List<string> Ae5jb4w2w = new List<string>();

        /// <summary>Licence values of each installed connector (AeQ4zZz), by connector id.</summary>
        internal static Dictionary<string, string[]> ConnectorLicences = new Dictionary<string, string[]>();

        /// <summary>Prefix of a connector's id; the connector step builds the same id ("aeConnector" + name).</summary>
        internal static string Aex5yg1w = "aeConnector";

        /// <summary>
        /// Keeps a connector's licence values: each value given (not null) replaces the one held. Initialize passes the
        /// licence key third, the token fourth and the state fifth.
        /// </summary>
        internal static void AeQ4zZz(string connectorId, params string[] values)
        {
            if (string.IsNullOrEmpty(connectorId))
            {
                return;
            }

            if (!ConnectorLicences.TryGetValue(connectorId, out string[] held))
            {
                held = new string[values.Length];
                ConnectorLicences[connectorId] = held;
            }

            for (int i = 0; i < values.Length && i < held.Length; i++)
            {
                if (values[i] != null)
                {
                    held[i] = values[i];
                }
            }
        }

        /// <summary>
        /// The licence check: the token held (Ae6kwXx) must be one the licence server confirmed in this run and read as
        /// this product's licence for the licence key held (AeXYYQ), in a state that has not expired (AeLicenceHolds).
        /// Ae2jBGV is emptied only then; otherwise it says why not.
        /// </summary>
        internal void Aej3kXV()
        {
            if (string.IsNullOrEmpty(AeXYYQ))
            {
                Ae2jBGV = "!Licence: no licence or trial key";
            }
            else if (string.IsNullOrEmpty(Ae6kwXx))
            {
                Ae2jBGV = "!Licence: not validated by the licence server";
            }
            else if (!AeLicenceHolds(Ae6kwXx, AeV8vY4k, AeXYYQ))
            {
                Ae2jBGV = "!Licence: the licence token does not hold for this licence";
            }
            else
            {
                Ae2jBGV = null;
            }
        }

        /// <summary>
        /// Whether a product may be used: the add-in's own licence must hold (Aej3kXV), and a connector, in addition, its
        /// own licence token (kept by AeQ4zZz) for its licence key.
        /// </summary>
        internal bool Ae3xzKq(string productId)
        {
            if (!string.IsNullOrEmpty(Ae2jBGV))
            {
                return false;
            }

            if (productId == AeV8vY4k || productId == AexqG4j)
            {
                return true;
            }

            return ConnectorLicences.TryGetValue(productId ?? string.Empty, out string[] held)
                && held.Length > 3 && AeLicenceHolds(held[3], productId, held[2]);
        }

        /// <summary>
        /// Licence tokens the licence server confirmed in this run (ValidateLicenseAsync, RevalidateLicenseAsync add
        /// them). A token read from the configuration file is none of them until the server confirms it again.
        /// </summary>
        private static readonly HashSet<string> AeServerTokens = new HashSet<string>();

        /// <summary>The licence server confirmed this token (ValidateLicenseAsync, RevalidateLicenseAsync).</summary>
        internal static void AeServerConfirmed(string token)
        {
            lock (AeServerTokens)
            {
                AeServerTokens.Add(token);
            }
        }

        /// <summary>
        /// Whether a licence token is one the licence server confirmed in this run and, once decoded, reads as the
        /// licence of the product for the key: six fields split by 'ᴁ' (product, -, licence key, state, -, -), in a
        /// state that has not expired.
        /// </summary>
        private static bool AeLicenceHolds(string token, string productId, string licenseKey)
        {
            if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(licenseKey))
            {
                return false;
            }

            lock (AeServerTokens)
            {
                if (!AeServerTokens.Contains(token))
                {
                    return false;
                }
            }

            string[] parts = (AeX7v1b1b(token) ?? string.Empty).Split('ᴁ');
            return parts.Length == 6 && parts[0] == productId && parts[2] == licenseKey && !Aex6j8g5w(parts[3]);
        }

        /// <summary>True when a licence state (its expiry date) has passed or reads as no date.</summary>
        internal static bool Aex6j8g5w(string state)
        {
            if (!DateTime.TryParse(state, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime expires))
            {
                return true;
            }

            return expires < DateTime.UtcNow;
        }

        /// <summary>
        /// Stores a licence value in the configuration file under its key (the file Initialize reads), replacing the
        /// key's line or adding one. False when no configuration file can be written.
        /// </summary>
        internal static bool Aeq5x5qv(string key, string value)
        {
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(ConfigFolder) || string.IsNullOrEmpty(AeXz5vY))
            {
                return false;
            }

            string path = CombinePath(ConfigFolder, AeXz5vY);
            List<string> lines = Aek9jKg(path) ? AeJVbV(path) : new List<string>();
            int at = lines.FindIndex(line => line.StartsWith(key + "=", StringComparison.Ordinal));
            if (at >= 0)
            {
                lines[at] = key + "=" + value;
            }
            else
            {
                lines.Add(key + "=" + value);
            }

            return Aej4x8by(path, lines);
        }

        /// <summary>Start step (Initialize): reads the options file (LoadOptions).</summary>
        private void AeJk1kq() => LoadOptions();

        /// <summary>Start step (Initialize): the HTTP client, whose requests time out through the timeout handler.</summary>
        private void Ae5qvYj()
        {
            AeJQZ5k = new TimeoutHandler { InnerHandler = new HttpClientHandler() };
            AeXyBG = new HttpClient(AeJQZ5k) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        }

        /// <summary>Start step (Initialize): the cancellation sources of runs and handlers, linked to the root.</summary>
        private void AejQkX()
        {
            Ae1vJjy = new CancellationTokenSource();
            AekzwG = CancellationTokenSource.CreateLinkedTokenSource(Ae1vJjy.Token);
            Ae4xKkQ = CancellationTokenSource.CreateLinkedTokenSource(Ae1vJjy.Token);
        }

        #endregion

        #region values not in the source

        // The add-in's own names and texts below are hidden like the string tables: their text is not in the source,
        // so each is empty and nothing decodes them.

        /// <summary>Name of the configuration file and of its folder under the common and documents folders (Initialize).</summary>
        internal static string AeXz5vY = string.Empty;
        internal static string AeQYBv = string.Empty;

        /// <summary>Keys of the configuration file (Initialize).</summary>
        internal static string AeB0qzq = string.Empty;
        internal static string AevG7v8g = string.Empty;
        internal static string Ae7v0j4zJ = string.Empty;
        internal static string AeKjGz = string.Empty;
        internal static string AevKZv = string.Empty;
        internal static string Aevb7yW = string.Empty;

        /// <summary>This product's ids at the licence server (the add-in's, read through the running add-in, and the
        /// trial's), and the licence state a reset stores.</summary>
        internal string AeV8vY4k = string.Empty;
        internal static string AexqG4j = string.Empty;
        internal static string Ae2xVx4z = string.Empty;

        /// <summary>Event names and answers of the licence validation (aeCore.4.cs).</summary>
        internal static string Ae3cB = string.Empty;
        internal static string Ae8nG = string.Empty;
        internal static string Ae0z6 = string.Empty;
        internal static string Ae66C = string.Empty;
        internal static string Ae3u = string.Empty;
        internal static string Ae0y5 = string.Empty;

        /// <summary>The licence server's validation function, named in the request.</summary>
        private const string AeFepr = nameof(AeFepr);

        /// <summary>The silent-run argument of PririTia.RunMacro, and the error text's prefix and separator.</summary>
        internal static string AeBx5y8y = string.Empty;
        internal static string Ae6kv8wk = string.Empty;
        internal static string MessageSeparator = string.Empty;

        /// <summary>Default date format of a Google Sheet written (WriteGoogleSheet).</summary>
        internal static string Ae3xJgG = string.Empty;

        /// <summary>Name of the options file and of its folder option (LoadOptions).</summary>
        internal static string Aex6gyK = string.Empty;
        internal static string Aexk1jG = string.Empty;

        /// <summary>Label of a failed HTTP request (SendRequestAsync).</summary>
        internal static string AeV7gb1g = string.Empty;

        #endregion

        #region texts the workbook model writes

        /// <summary>
        /// Prefix of a query cell's comment (the cell it was stored for follows), and the query's sheet and top-left cell
        /// links (aeCore.Helpers.cs): the model's own plain texts where it writes them (WorkbookModel.SyncExport.cs, WorkbookModel.Queries.cs).
        /// </summary>
        internal const string Ae6jgY9j = "PririTiaReference=";
        internal const string Ae1qW9yV = "set worksheet=";
        internal const string Ae5qV5qv = "set topleftcell=";

        #endregion

        #region folders and files

        /// <summary>Folder of the debug files: the user's temp folder when there is one, else the documents folder.</summary>
        internal static string AeJ2j8b9v => UserRootTemp ?? TempRoot;

        /// <summary>A file's path in a folder.</summary>
        internal static string CombinePath(string folder, string file) => Path.Combine(folder ?? string.Empty, file ?? string.Empty);

        /// <summary>Whether the file exists.</summary>
        internal static bool Aek9jKg(string path) => File.Exists(path);

        /// <summary>Whether the folder exists.</summary>
        internal static bool Ae7byX(string path) => Directory.Exists(path);

        /// <summary>The lines of a text file (none when it cannot be read).</summary>
        internal static List<string> AeJVbV(string path)
        {
            try
            {
                return new List<string>(File.ReadAllLines(path, Encoding.UTF8));
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>Writes the lines to a text file (WriteLinesFile).</summary>
        internal static bool Aej4x8by(string path, List<string> lines) => WriteLinesFile(path, lines);

        #endregion

        #region conversions

        /// <summary>Column letters of a column number ("A" for 1).</summary>
        internal static string Ae6jwK2w(int number) => NumberToLetters(number);

        /// <summary>SHA-256 of a machine identifier (HashSha256).</summary>
        private string AeV4vG7g(string text) => HashSha256(text);

        /// <summary>Percent-encoding of a URL part.</summary>
        internal static string UrlEncode(string value) => Uri.EscapeDataString(value ?? string.Empty);

        /// <summary>
        /// Protects a value the add-in stores (tokens, options): AES with a key bound to this user on this machine,
        /// as text. AeX7v1b1b reads it back.
        /// </summary>
        internal static string EncryptString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            using Aes aes = Aes.Create();
            aes.Key = AeStoreKey();
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), aes.IV);
            return AeStorePrefix + Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
        }

        /// <summary>
        /// Reads back a value protected by EncryptString; a value that is not protected (typed into a file by hand) is
        /// returned as it is.
        /// </summary>
        internal static string AeX7v1b1b(string value)
        {
            if (string.IsNullOrEmpty(value) || !value.StartsWith(AeStorePrefix, StringComparison.Ordinal))
            {
                return value;
            }

            try
            {
                byte[] data = Convert.FromBase64String(value.Substring(AeStorePrefix.Length));
                using Aes aes = Aes.Create();
                aes.Key = AeStoreKey();
                return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentException)
            {
                return value;
            }
        }

        private const string AeStorePrefix = "ᴁ$";

        private static byte[] AeStoreKey() => SHA256.HashData(Encoding.UTF8.GetBytes(Environment.UserName + "\u0001" + Environment.MachineName));

        #endregion

        #region HTTP

        /// <summary>HTTP method names (SendRequestAsync).</summary>
        internal const string GET = "GET";
        internal const string PUT = "PUT";
        internal const string Ae1bxQx = "POST";
        internal const string AeVb5k7g = "DELETE";
        internal const string AeB7jx0q = "HEAD";

        /// <summary>Content type of the JSON bodies sent to Google.</summary>
        internal const string AejVQG = "application/json";

        /// <summary>The HTTP client of all requests, its timeout handler, and the local listener of sign-in answers.</summary>
        internal static HttpClient AeXyBG;
        internal static TimeoutHandler AeJQZ5k;
        internal static System.Net.HttpListener AeXQ7b4z;

        /// <summary>HTTP request returning status, body and error (SendRequestResultAsync).</summary>
        internal static Task<RequestResult> AeXv4gz(string httpMethod, string url, string accessToken, System.Collections.Specialized.NameValueCollection headers, string contentType, string postContent, bool useGzip, int timeoutSeconds, string debugFileName, CancellationTokenSource cts)
            => SendRequestResultAsync(httpMethod, url, accessToken, headers, contentType, postContent, useGzip, timeoutSeconds, debugFileName, cts);

        /// <summary>Sheet ids and titles of a Google spreadsheet (GetGoogleSheetsInFile).</summary>
        internal static Task<Dictionary<string, string>> Ae3wG1y(string spreadsheetId, string accessToken, CancellationTokenSource cts)
            => GetGoogleSheetsInFile(spreadsheetId, accessToken, cts);

        #endregion

        #region memory

        /// <summary>The operating system's memory figures (GlobalMemoryStatusEx); Ae2kkYy is the physical memory available.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal class MEMORYSTATUSEX
        {
            public uint dwLength = (uint)Marshal.SizeOf<MEMORYSTATUSEX>();
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong Ae2kkYy;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX lpBuffer);

        #endregion
    }
}
