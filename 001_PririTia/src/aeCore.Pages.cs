using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace PririTia
{
    /// <summary>
    /// What the pages (Function/*, Shared/*) use on aeCore: the popup registry, and the names other
    /// generations of the pages give to the running instance, its token and status line, the main
    /// thread's context and the help links.
    /// </summary>
    public partial class aeCore
    {
        #region popups

        private static ConcurrentDictionary<string, PopupWindow> openPopups;

        /// <summary>
        /// The open PopupWindows by page key (the page's route). The pane adds one before showing
        /// it and removes it when it is closed; the page looks itself up here. Made on first use,
        /// so loading aeCore does not load the window type.
        /// </summary>
        internal static ConcurrentDictionary<string, PopupWindow> OpenPopups => LazyInitializer.EnsureInitialized(ref openPopups);

        internal static ConcurrentDictionary<string, PopupWindow> popupWindows => OpenPopups;
        internal static ConcurrentDictionary<string, PopupWindow> PopupCopies => OpenPopups;
        internal static ConcurrentDictionary<string, PopupWindow> AePopupWindows => OpenPopups;
        internal static ConcurrentDictionary<string, PopupWindow> pws => OpenPopups;
        internal static ConcurrentDictionary<string, PopupWindow> function_ok => OpenPopups;
        internal static ConcurrentDictionary<string, PopupWindow> Windows => OpenPopups;

        #endregion

        #region the running instance under the pages' names

        internal static aeCore userCT => Ae5vj1jK;
        internal static aeCore status => Ae5vj1jK;
        internal static aeCore jc => Ae5vj1jK;
        internal static aeCore AEVals => Ae5vj1jK;
        internal static aeCore access => Ae5vj1jK;

        /// <summary>The instance's cancellation (ScopeSource) under the pages' names.</summary>
        internal CancellationTokenSource cts => ScopeSource;
        internal CancellationTokenSource cancelSource => ScopeSource;
        internal CancellationTokenSource cs => ScopeSource;
        internal CancellationTokenSource taskSource => ScopeSource;

        /// <summary>The status line (AeJ3y3jJ) under the pages' names.</summary>
        internal void ThrowCancel(string message) => AeJ3y3jJ(message);
        internal void SetMessage(string message) => AeJ3y3jJ(message);
        internal void WriteException(string message) => AeJ3y3jJ(message);
        internal void ShowMessage(string message) => AeJ3y3jJ(message);
        internal void WarningMessage(string message) => AeJ3y3jJ(message);
        internal void ReportInfo(string message) => AeJ3y3jJ(message);

        /// <summary>The separator between a message and the exception text, under the pages' names.</summary>
        internal static string t => MessageSeparator;
        internal static string separator => MessageSeparator;
        internal static string newline => MessageSeparator;
        internal static string newLine => MessageSeparator;
        internal static string NewLine => MessageSeparator;
        internal static string AeNewLine => MessageSeparator;
        internal static string MsgBox => MessageSeparator;

        /// <summary>The instance's cancellation and status line under the names the formula page gives its session.</summary>
        internal static class AeSession
        {
            internal static CancellationTokenSource aeCts => Ae5vj1jK.ScopeSource;

            internal static void Log(string message) => Ae5vj1jK.AeJ3y3jJ(message);
        }

        /// <summary>The message the other pages take from g[6304].</summary>
        internal static string AeOriginalMessage => g[6304];

        /// <summary>What the other pages take from g[59] to cut the base address off the page's, by tag.</summary>
        internal static Dictionary<string, string> AeObjectIdDic => aeObjectIdDic ??= new Dictionary<string, string>
        {
            { "TagPopupFunDataFormula", g[59] },
        };

        // Made on first use: static initializers of aeCore's files run in no set order, and g (aeCore.Tables.cs) may
        // not be made yet when this file's would run.
        private static Dictionary<string, string> aeObjectIdDic;

        /// <summary>The status line's styles the other pages take from g[4806], g[4807] and g[4808].</summary>
        internal static string AeStyleNormal => g[4806];
        internal static string AeStyleWaiting => g[4807];
        internal static string AeStyleError => g[4808];

        /// <summary>
        /// A column name put into a formula as [name]: the backtick escapes itself (first), the
        /// brackets and the single quote.
        /// </summary>
        internal const string AeBacktick = "`";
        internal const string AeEscapeBacktick = "``";
        internal const string AeEscapeFormulaLeftBracket = "`[";
        internal const string AeEscapeFormulaRightBracket = "`]";
        internal const string AeSingleQuote = "'";
        internal const string AeEscapeSingleQuote = "`'";

        #endregion

        #region main thread

        /// <summary>The main thread's context (Ae6k6q7zK) under the pages' names.</summary>
        internal static SynchronizationContext uiContext => Ae6k6q7zK;
        internal static SynchronizationContext MainContext => Ae6k6q7zK;
        internal static SynchronizationContext mainContext => Ae6k6q7zK;
        internal static SynchronizationContext UiContext => Ae6k6q7zK;
        internal static SynchronizationContext AeMainSyncContext => Ae6k6q7zK;

        /// <summary>Whether the code runs on the main thread (Ae8xbQZ), under the pages' names.</summary>
        internal static bool IsOnMainThread => Ae8xbQZ;
        internal static bool InUiContext => Ae8xbQZ;
        internal static bool IsUiThread => Ae8xbQZ;
        internal static bool IsOnUiThread => Ae8xbQZ;
        internal static bool onUiThread => Ae8xbQZ;
        internal static bool AeIsOnMainThread => Ae8xbQZ;
        internal static bool calledFromAddInThread => Ae8xbQZ;
        internal static bool iswasm => Ae8xbQZ;

        #endregion

        #region help links

        /// <summary>Opens a help page in the browser (OpenUrl) under the pages' names.</summary>
        internal static bool OpenBrowserWithCustomUrl(string url) => OpenUrl(url);
        internal static bool StartProcess(string url) => OpenUrl(url);
        internal static bool OpenAeWizHelp(string url) => OpenUrl(url);

        /// <summary>The add-in's version, as the help links and the page layout send it.</summary>
        internal static string AppVersion => typeof(aeCore).Assembly.GetName().Version?.ToString();

        /// <summary>The add-in's name, as the page layout (Shared/MainLayout) sends it with its usage tags.</summary>
        internal static string AppName => typeof(aeCore).Assembly.GetName().Name;

        /// <summary>The licence key held (AeXYYQ), as the page layout sends it with its usage tags.</summary>
        internal static string LicenseKey => AeXYYQ;

        /// <summary>This run of the add-in, as the page layout sends it with its usage tags (one per load).</summary>
        internal static string SessionId { get; } = Guid.NewGuid().ToString("N");

        /// <summary>
        /// Whether the page layout sends its usage tags even when the user's setting turned them
        /// off; nothing in the source sets it.
        /// </summary>
        internal static bool AlwaysTrack;

        /// <summary>The add-in's settings as the page layout reads them (Settings.Read(key): ReadOption).</summary>
        internal static class Settings
        {
            internal static string Read(string key) => Ae5vj1jK?.ReadOption(key);
        }

        /// <summary>What the help links end with, after the page's name (hidden text).</summary>
        internal static string Aevjqx => string.Empty;
        internal static string helpExtension => Aevjqx;
        internal static string helpSuffix => Aevjqx;
        internal static string AeUrlVersion => Aevjqx;
        internal static string HelpUrlSuffix => Aevjqx;
        internal static string urlSuffix => Aevjqx;
        internal static string qsEnd => Aevjqx;

        /// <summary>The help page names by tag (the formula page's); the name is hidden text, whose entry of g is not known.</summary>
        internal static Dictionary<string, string> AeHelpWebsiteTags { get; } = new Dictionary<string, string>
        {
            { "TagHelpFunctionFormula", string.Empty },
        };

        #endregion
    }
}
