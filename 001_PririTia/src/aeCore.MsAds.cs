using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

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
        #region settings files (the token store, PKCE, sign-in listener and file helpers are in aeCore.Google.cs)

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

        #endregion

        #region help pages (Aevjqx and the other names in aeCore.Pages.cs)

        internal static string helpUrlSuffix => Aevjqx;

        internal static string aeqt => Aevjqx;

        internal static bool Goto(string url) => OpenUrl(url);

        internal static bool GoToWebPage(string url) => OpenUrl(url);

        internal static bool aeOpenURL(string url) => OpenUrl(url);

        #endregion

        #region tables and names

        /// <summary>
        /// Display name from snake case, for example "ad_group.name" becomes "Ad Group/Name".
        /// </summary>
        internal static string DisplayNameFromSnakeCase(string text)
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

        /// <summary>Separator the messages put before an exception text (MessageSeparator).</summary>
        internal static string Separator => MessageSeparator;

        internal static string DecryptString(string text) => AeX7v1b1b(text);

        /// <summary>The page windows open now, by page address (OpenPopups).</summary>
        internal static System.Collections.Concurrent.ConcurrentDictionary<string, PopupWindow> popups => OpenPopups;

        internal static System.Collections.Concurrent.ConcurrentDictionary<string, PopupWindow> Wizards => OpenPopups;

        /// <summary>True on the add-in's main (Excel) context; else the code awaits the context below (more names in aeCore.Pages.cs).</summary>
        internal static bool IsExcelThread => Ae8xbQZ;

        internal static bool IsOnUiContext => Ae8xbQZ;

        internal static bool IsStandalone => Ae8xbQZ;

        internal static bool IsWinForms => Ae8xbQZ;

        internal static bool isMultithreaded => Ae8xbQZ;

        internal static bool TokenBusy => Ae8xbQZ;

        internal static SynchronizationContext MainThreadContext => Ae6k6q7zK;

        internal static SynchronizationContext ExcelContext => Ae6k6q7zK;

        internal static SynchronizationContext SyncContext => Ae6k6q7zK;

        internal static SynchronizationContext mainSyncContext => Ae6k6q7zK;

        internal static SynchronizationContext Token => Ae6k6q7zK;

        /// <summary>The activity log (Ae5vj1jK.AeJ3y3jJ) under the names the connectors use.</summary>
        internal static ActivityLog Logger { get; } = new ActivityLog();

        internal static ActivityLog LogProvider => Logger;

        internal static ActivityLog usage => Logger;

        internal static ActivityLog Log => Logger;

        internal sealed class ActivityLog
        {
            internal void Log(string message) => Ae5vj1jK.AeJ3y3jJ(message);

            internal void EventLog(string message) => Ae5vj1jK.AeJ3y3jJ(message);

            internal void WriteError(string message) => Ae5vj1jK.AeJ3y3jJ(message);
        }

        #endregion
    }
}
