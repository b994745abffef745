using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace PririTia.melnoMex
{
    /// <summary>
    /// State and helpers of the Bing Webmaster report page that its pieces use and that the page's
    /// markup (not in the source) declared. Reports.Handlers.cs reaches the page under the names of
    /// another version (Macro, StatusBar, ReportName, …); those names join the page's own members
    /// here.
    /// </summary>
    public partial class Reports
    {
        #region page, popup and busy state

        [Inject]
        private NavigationManager nm { get; set; }

        /// <summary>Address of this page, the key of its popup window.</summary>
        private string PageKey;

        /// <summary>The popup window hosting this page.</summary>
        private PopupWindow HostWindow;

        /// <summary>The argument lines of the step being edited.</summary>
        private List<string> StepLines = new List<string>();

        /// <summary>Prefix of an argument line ("set name=value").</summary>
        private const string Ae6b7xKx = "set ";

        /// <summary>The page's idle description; the status line returns to it after each action.</summary>
        private string description = string.Empty;

        /// <summary>Status line.</summary>
        private string StatusText;

        private bool isBusy;

        internal bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        protected override void OnInitialized()
        {
            PageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(PageKey))
            {
                HostWindow = raldaDex.OpenPopups[PageKey];
                StepLines = HostWindow.StepLines;
            }
        }

        #endregion

        #region backing fields of the page's properties

        private string AeKzg5g;
        private string Ae7xyW2z;
        private string Ae7kKKW;
        private string Aeq4x9gY;
        private bool useStart;
        private bool useDuration;
        private bool useEnd;
        private bool Aeqj8q3z;
        private string AeGkz;
        private string AexZK;
        private string AeQgjK;
        private string Ae6x6yYV;
        private string AeJ7bG1g;
        private string AeQ8vk0z;
        private string AeQk2zz;
        private string presetRange;
        private string Ae2k4z4gY;
        private string Ae8k5b5k;
        private string startMode;
        private DateTime? startOnDate;
        private string AeXQK;
        private string Ae9vKW;
        private string Ae8jVQ;
        private string Ae5jYZJ;
        private DateTime? Ae2gvY;
        private string AeqyJy;

        #endregion

        #region accounts and reports

        /// <summary>Account key the report is read with, the chosen entry of the list and its label.</summary>
        private string AccountName;
        private string Aeqxyv;
        private string AejGZW;

        /// <summary>The account list: the default account first, then the sites of its key.</summary>
        private List<string> Aek7zk3v = new List<string>();

        /// <summary>Report types and report views (key, label), filled by LoadReportTypes/LoadReportViewTypes.</summary>
        private ObservableCollection<Item> aeReportTypes = new ObservableCollection<Item>();
        private ObservableCollection<Item> aeReportViewTypes = new ObservableCollection<Item>();

        /// <summary>Reloads the account names of the store; the first one comes back without its '*'.</summary>
        private string LoadAccountNames()
        {
            Aek7zk3v.Clear();
            List<string> names = BingAccounts.GetAccountNames();
            foreach (string name in names)
            {
                Aek7zk3v.Add(name);
            }
            if (names.Count > 0)
            {
                return names[0].StartsWith('*') ? names[0].Substring(1) : names[0];
            }
            return null;
        }

        #endregion

        #region the other version's names (Reports.Handlers.cs)

        /// <summary>The popup window as the other version's handlers use it.</summary>
        private MacroWindow Macro => new MacroWindow(this);

        private sealed class MacroWindow
        {
            private readonly Reports page;

            internal MacroWindow(Reports page)
            {
                this.page = page;
            }

            /// <summary>The popup's cancellation source.</summary>
            internal CancellationTokenSource Connection => page.HostWindow.AebQxk;

            /// <summary>The lines handed back to the step.</summary>
            internal List<string> Result
            {
                get => page.HostWindow.ResultLines;
                set => page.HostWindow.ResultLines = value;
            }

            internal Task CloseAsync() => page.HostWindow.FinishPage();
        }

        /// <summary>Cancellable scope over the popup's source (CancelScope) under the other version's name.</summary>
        private sealed class aeDbContext : IDisposable
        {
            private readonly CancelScope scope;

            internal aeDbContext(CancellationTokenSource cts)
            {
                scope = new CancelScope(cts);
            }

            internal CancellationTokenSource Connection => scope.AebQxk;

            public void Dispose() => scope.Dispose();
        }

        private string StatusBar { get => StatusText; set => StatusText = value; }

        /// <summary>The chosen report: its key as listed, without a leading '*', and its label.</summary>
        private string SelectedReport;
        private string ReportName;
        private string ReportInfo;
        private string ReportCategory;
        private string ReportValue;
        private string ReportMode;
        private ObservableCollection<Item> ReportFields = new ObservableCollection<Item>();
        private List<string> ReportList = new List<string>();
        private int[] SelectedIndexes = new int[1];

        /// <summary>Cell references of the three report inputs.</summary>
        private string FirstReference { get => Ae2qbz5v; set => Ae2qbz5v = value; }
        private string SecondReference { get => Ae0qGW4y; set => Ae0qGW4y = value; }
        private string ThirdReference { get => Aek0b8w7q; set => Aek0b8w7q = value; }

        private List<string> MacroResult => StepLines;

        private Task<string> SelectReferenceAsync(CancellationTokenSource cts) => WaitForMainWindowAsync(cts);

        /// <summary>Loads the account list and picks the default account.</summary>
        private void LoadSettings()
        {
            string first = LoadAccountNames();
            if (string.IsNullOrEmpty(AccountName) && first != null)
            {
                AccountName = BingAccounts.GetDefaultAccount();
                Aeqxyv = "*" + AccountName;
                AejGZW = "* Default Account";
            }
        }

        /// <summary>Report types; ReportList holds their keys.</summary>
        private void LoadReports()
        {
            LoadReportTypes();
            ReportList.Clear();
            foreach (Item item in aeReportTypes)
            {
                ReportList.Add(item.Key);
            }
        }

        private void LoadFields()
        {
            LoadReportViewTypes();
            ReportFields.Clear();
            foreach (Item item in aeReportViewTypes)
            {
                ReportFields.Add(item);
            }
        }

        /// <summary>Label of the chosen report.</summary>
        private async Task<string> GetReportInfoAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return ReportInfo;
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            foreach (Item item in aeReportTypes)
            {
                if (item.Key == ReportName || item.Key == "*" + ReportName)
                {
                    return item.Value;
                }
            }
            return null;
        }

        /// <summary>A value typed for the account: the account it names is chosen.</summary>
        private Task UpdateInputAsync(string value, CancellationTokenSource cts) => Aejq1jg(value, cts);

        /// <summary>
        /// Restores the page from a saved step's lines: account (g[580]), report (g[1405]) and the
        /// date rules (g[949]–g[956]).
        /// </summary>
        private async Task LoadArgumentsAsync(List<string> arguments, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return;
            StepLines = arguments ?? new List<string>();
            string account = GetSetting(raldaDex.g[580]);
            if (!string.IsNullOrEmpty(account))
            {
                await Aejq1jg(account, cts);
                await AeJK5j7y(cts);
            }
            string report = GetSetting(raldaDex.g[1405]);
            if (!string.IsNullOrEmpty(report))
            {
                SelectedReport = report;
                ReportName = report.StartsWith('*') ? report.Substring(1) : report;
                ReportInfo = await GetReportInfoAsync(cts);
            }
            if (HasSetting(raldaDex.g[950])) { AekQG = GetSetting(raldaDex.g[950]); }
            if (HasSetting(raldaDex.g[951])) { Ae2qbz5v = GetSetting(raldaDex.g[951]); }
            if (HasSetting(raldaDex.g[955])) { Aev6bg = GetSetting(raldaDex.g[955]); }
            if (HasSetting(raldaDex.g[956])) { Ae0qGW4y = GetSetting(raldaDex.g[956]); }
        }

        /// <summary>
        /// Builds the step's lines from the page; false (with the reason in the status line) when
        /// no account or report is chosen.
        /// </summary>
        private bool ValidateInputs()
        {
            if (string.IsNullOrEmpty(AccountName))
            {
                StatusText = raldaDex.g[4855];
                return false;
            }
            if (string.IsNullOrEmpty(ReportName))
            {
                StatusText = raldaDex.g[4903];
                return false;
            }
            List<string> lines = new List<string>();
            lines.Add(Ae6b7xKx + raldaDex.g[580] + "=" + (!string.IsNullOrEmpty(Aeqxyv) && Aeqxyv.StartsWith('*') ? "*" : AccountName));
            lines.Add(Ae6b7xKx + raldaDex.g[1405] + "=" + ReportName);
            if (AeW9v1v)
            {
                if (AeJB6x1x == raldaDex.g[949] && AegQK is DateTime start) lines.Add(Ae6b7xKx + raldaDex.g[949] + "=" + start.ToString("yyyy-MM-dd"));
                else if (AeJB6x1x == raldaDex.g[950]) lines.Add(Ae6b7xKx + raldaDex.g[950] + "=" + AekQG);
                else if (AeJB6x1x == raldaDex.g[951]) lines.Add(Ae6b7xKx + raldaDex.g[951] + "=" + Ae2qbz5v);
            }
            if (AeV5vw)
            {
                lines.Add(Ae6b7xKx + raldaDex.g[789] + "=" + Aey3q0z);
                lines.Add(Ae6b7xKx + raldaDex.g[961] + "=" + Ae8xK4q);
            }
            if (Ae2qq8qy)
            {
                if (AeXzGW == raldaDex.g[954] && AeQqWx is DateTime end) lines.Add(Ae6b7xKx + raldaDex.g[954] + "=" + end.ToString("yyyy-MM-dd"));
                else if (AeXzGW == raldaDex.g[955]) lines.Add(Ae6b7xKx + raldaDex.g[955] + "=" + Aev6bg);
                else if (AeXzGW == raldaDex.g[956]) lines.Add(Ae6b7xKx + raldaDex.g[956] + "=" + Ae0qGW4y);
            }
            StepLines = lines;
            return true;
        }

        #endregion
    }
}
