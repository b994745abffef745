using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.quameMex
{
    /// <summary>
    /// State and helpers of the Facebook Pages report page that its pieces use and that nothing
    /// declared: the popup, the busy state, the account, page, metric and date choices (the date
    /// properties as the Google Ads page has them, brabeBex/AdsReports.Setup.cs), the device-code
    /// sign-in panel (as the Facebook Ads page has it, zenvoLor/AdsReports.Members.cs and
    /// AdsReports.Handlers.cs), the starting methods of the hand-written state machines of
    /// PageInsights.StateMachines.cs, and the restore of a step's lines (the inverse of
    /// BuildArgumentsAsync, PageInsights.Arguments.cs).
    /// </summary>
    public partial class PageInsights
    {
        #region page, popup and busy state

        [Inject]
        private NavigationManager nm { get; set; }

        /// <summary>Address of this page, the key of its popup window.</summary>
        private string PageKey;

        /// <summary>The popup window hosting this page; OK hands it the step's lines (ResultLines).</summary>
        private PopupWindow HostWindow;

        internal bool IsBusy
        {
            get => AeV6jx2z;
            set
            {
                AeV6jx2z = value;
                OnPropertyChanged();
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

        /// <summary>
        /// Style of the status line: one for the page's description, one while the main window is
        /// asked for a range (WaitForMainWindowAsync), one for any other message.
        /// </summary>
        public string AeKkQj
        {
            get
            {
                if (StatusText == description)
                {
                    return raldaDex.g[4806];
                }
                if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.g[4807];
                }
                return raldaDex.g[4808];
            }
        }

        /// <summary>The page finds the popup the pane opened for its address (WorkbookPane.ShowPopupAsync).</summary>
        protected override void OnInitialized()
        {
            PageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(PageKey))
            {
                HostWindow = raldaDex.OpenPopups[PageKey];
                StepLines = HostWindow.StepLines;
            }
        }

        /// <summary>The first render loads the accounts, the metrics and the step's saved choices.</summary>
        protected override Task OnAfterRenderAsync(bool firstRender) => ReloadAsync(firstRender);

        #endregion

        #region account and page

        /// <summary>The account picked in the list (SelectedAccount), the account the step uses, the text typed for it.</summary>
        private string Aeqxyv;
        private string AccountName;
        private string AejGZW;

        /// <summary>The cell reference the account is read from.</summary>
        private string AccountValue;

        /// <summary>The text typed for the page (PageValueChanged), the page id it gives, the cell reference the page is read from.</summary>
        private string AexY3yX;
        private string Aevw1g1w;
        private string Ae1kXJJ;

        /// <summary>Output sheet of the report.</summary>
        private string Notes;

        public string SelectedAccount
        {
            get => Aeqxyv;
            set
            {
                if (Aeqxyv != value)
                {
                    Aeqxyv = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Every account name of the store is copied into AccountNames as it is. A leading '*' is
        /// stripped only from the returned first name. An empty list returns null.
        /// </summary>
        private string LoadAccountNames()
        {
            AccountNames.Clear();
            var names = FacebookAccounts.GetAccountNames();
            foreach (var name in names)
            {
                AccountNames.Add(name);
            }
            if (names.Count > 0)
            {
                if (names[0].StartsWith('*'))
                {
                    return names[0].Substring(1);
                }
                return names[0];
            }
            return null;
        }

        /// <summary>
        /// Another account was chosen: the page chosen for the previous account no longer holds,
        /// so its text, id and cell reference and the page list are cleared.
        /// </summary>
        private void AeXXk4j()
        {
            AexY3yX = null;
            Aevw1g1w = null;
            Ae1kXJJ = null;
            AeXgY3b.Clear();
        }

        /// <summary>
        /// The status text is swapped for the waiting text while the main window is asked for a
        /// range, then restored. Only an address holding '!' is taken; anything else gives null.
        /// </summary>
        private async Task<string> WaitForMainWindowAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string address = null;
            string previousText = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            string response = await HostWindow.PickCellAddress(false, cts);
            if (!string.IsNullOrEmpty(response) && response.Contains('!'))
            {
                address = response;
            }
            StatusText = previousText;
            return address;
        }

        #endregion

        #region metrics

        /// <summary>The metric titles of the connector (Connector.GetFieldTitles).</summary>
        private MetricTitle[] Ae9k9kx9w = [];

        /// <summary>The list box of the chosen metrics, the add-metric picker and its pick, the keys highlighted in the list box (@ref and bindings of the markup).</summary>
        private SfListBox<string[], Item> AeQZw4q;
        private SfDropDownList<string, Item> AeB9jK;
        private Item AeqjK;
        public string[] Ae8kx4y { get; set; }

        /// <summary>
        /// OfferedMetrics (the metrics offered) is rebuilt from the connector's metric titles; an empty or
        /// null filter keeps every metric, else the title must contain it (case-insensitive).
        /// </summary>
        private void AeJwbz(string filter)
        {
            OfferedMetrics.Clear();
            foreach (MetricTitle a in Ae9k9kx9w)
            {
                string title = string.IsNullOrEmpty(a.Title) ? a.MetricName : a.Title;
                if (string.IsNullOrEmpty(filter) || (title != null && title.ToLower().Contains(filter.ToLower())))
                {
                    OfferedMetrics.Add(new Item(a.MetricName, title));
                }
            }
        }

        /// <summary>The chosen metrics (GetItemsAsync).</summary>
        private Task<List<Item>> AeK5xV() => GetItemsAsync();

        #endregion

        #region dates

        // A date, period or value entered turns its part of the range on with the mode the
        // builder (BuildArgumentsAsync) tests for it: --date, --start-offset, --none for the
        // start, --end-date, --end-offset, --end-none for the end.

        private int TimePeriodMode { get; set; }
        private bool useStart;
        private bool useDuration;
        private bool useEnd;
        private string Aeq4x9gY;
        private string AeqyJy;

        /// <summary>The page's report grouping (AexB0b7y), written unless "Unspecified".</summary>
        private string AeJ7z7kB
        {
            get => Ae8qYxX;
            set => Ae8qYxX = value;
        }

        private bool Aej4zB5b;

        public bool AeW9v1v
        {
            get => useStart;
            set
            {
                if (useStart != value)
                {
                    useStart = value;
                    OnPropertyChanged("AeW9v1v");
                    // At most two of start, duration and end stay on at once.
                    if ((value == true) && (AeV5vw && Ae2qq8qy)) AeV5vw = false;
                }
            }
        }

        public bool AeV5vw
        {
            get => useDuration;
            set
            {
                if (useDuration != value)
                {
                    useDuration = value;
                    OnPropertyChanged("AeV5vw");
                    if ((value == true) && (AeW9v1v && Ae2qq8qy)) AeW9v1v = false;
                }
            }
        }

        public bool Ae2qq8qy
        {
            get => useEnd;
            set
            {
                if (useEnd != value)
                {
                    useEnd = value;
                    OnPropertyChanged("Ae2qq8qy");
                    if ((value == true) && (AeW9v1v && AeV5vw)) AeW9v1v = false;
                }
            }
        }

        public string Ae3kGQ
        {
            get => presetRange;
            set
            {
                if (presetRange != value)
                {
                    presetRange = value;
                    OnPropertyChanged("Ae3kGQ");
                }
            }
        }

        public string AeJB6x1x
        {
            get => startMode;
            set
            {
                if (startMode != value)
                {
                    startMode = value;
                    OnPropertyChanged("AeJB6x1x");
                }
                if (!IsBusy) AeW9v1v = true;
            }
        }

        public DateTime? AegQK
        {
            get => startOnDate;
            set
            {
                if (startOnDate != value)
                {
                    startOnDate = value;
                    OnPropertyChanged("AegQK");
                    if (!IsBusy) AeJB6x1x = "--date";
                }
            }
        }

        public string AekQG
        {
            get => AeXQK;
            set
            {
                AeXQK = value;
                OnPropertyChanged("AekQG");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeJB6x1x = "--start-offset";
            }
        }

        public string Ae2qbz5v
        {
            get => Aeq4x9gY;
            set
            {
                Aeq4x9gY = value;
                OnPropertyChanged("Ae2qbz5v");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeJB6x1x = "--none";
            }
        }

        public string Aey3q0z
        {
            get => Ae9vKW;
            set
            {
                Ae9vKW = value;
                OnPropertyChanged("Aey3q0z");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeV5vw = true;
            }
        }

        public string Ae8xK4q
        {
            get => Ae8jVQ;
            set
            {
                Ae8jVQ = value;
                OnPropertyChanged("Ae8xK4q");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeV5vw = true;
            }
        }

        public string AeXzGW
        {
            get => Ae5jYZJ;
            set
            {
                Ae5jYZJ = value;
                OnPropertyChanged("AeXzGW");
                if (!IsBusy) Ae2qq8qy = true;
            }
        }

        public DateTime? AeQqWx
        {
            get => Ae2gvY;
            set
            {
                Ae2gvY = value;
                OnPropertyChanged("AeQqWx");
                if (!IsBusy) AeXzGW = "--end-date";
            }
        }

        public string Aev6bg
        {
            get => Ae8k5b5k;
            set
            {
                Ae8k5b5k = value;
                OnPropertyChanged("Aev6bg");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeXzGW = "--end-offset";
            }
        }

        public string Ae0qGW4y
        {
            get => AeqyJy;
            set
            {
                AeqyJy = value;
                OnPropertyChanged("Ae0qGW4y");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeXzGW = "--end-none";
            }
        }

        #endregion

        #region sign-in panel (device code)

        /// <summary>Colour of the code step (AeQ8w2j), colour of the name step (AeqWX).</summary>
        private string Ae4wQ
        {
            get => AeQ8w2j;
            set => AeQ8w2j = value;
        }

        private string Aewj
        {
            get => AeqWX;
            set => AeqWX = value;
        }

        /// <summary>Copy enabled, the user code, name step enabled, the account name, signing in.</summary>
        private bool AeXJw;
        private string Ae4j3x7qQ;
        private bool AeXJg;
        private string Ae1kz9z;
        private bool AeQKqY;

        /// <summary>The device code, the verification address, the seconds left, the poll
        /// interval (seconds), the countdown text, the account signed in again (null when adding one).</summary>
        private string code;
        private string Ae4j8byW;
        private int Ae7v9x8kk;
        private int AeBXVg = 5;
        private string Aej9x4gV;
        private string AeQYVv;

        /// <summary>Token source of the running sign-in; the poll's re-entry guard.</summary>
        private CancellationTokenSource ActionCancellation;
        private bool AeK6zb9g;

        /// <summary>
        /// Asks for a device code (to add an account, or to sign an account in again) and fills the
        /// sign-in panel with the user code, the verification address, the expiry and the poll
        /// interval. Polling starts when the code is copied (Ae2qJX9g).
        /// </summary>
        private async Task Aeqk4q0w(string accountName, CancellationTokenSource cts)
        {
            LoginResult.Clear();
            if (cts.IsCancellationRequested)
            {
                return;
            }
            Aej9x4gV = null;
            AeQYVv = accountName;
            try
            {
                AeQKqY = true;
                string response = await FacebookAccounts.RequestDeviceCodeAsync(cts);
                Ae4j3x7qQ = raldaDex.ReadJsonValue(raldaDex.g[5622], response);
                code = raldaDex.ReadJsonValue(raldaDex.g[51], response);
                Ae4j8byW = raldaDex.ReadJsonValue(raldaDex.g[5623], response);
                Ae7v9x8kk = 0;
                int.TryParse(raldaDex.ReadJsonValue(raldaDex.g[63], response), out Ae7v9x8kk);
                int.TryParse(raldaDex.ReadJsonValue(raldaDex.g[5624], response), out AeBXVg);
                if (AeBXVg < 5)
                {
                    AeBXVg = 5;
                }
                Ae4wQ = raldaDex.g[4860];
                AeXJw = true;
                Aewj = raldaDex.g[4861];
                AeXJg = false;
            }
            catch (Exception ex)
            {
                if (cts.IsCancellationRequested)
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                    LoginResult[raldaDex.g[47]] = raldaDex.g[48];
                    return;
                }
                raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[5643] + raldaDex.MessageSeparator + ex.Message);
                LoginResult[raldaDex.g[47]] = "!Exception " + raldaDex.g[5643] + raldaDex.MessageSeparator + ex.Message;
            }
        }

        /// <summary>Copies the user code and waits for the sign-in (AeQ6k7k4x).</summary>
        private Task<Dictionary<string, string>> Ae2qJX9g(string accountName, CancellationTokenSource cts) => AeQ6k7k4x(cts);

        /// <summary>Each tick of the poll timer polls the sign-in once.</summary>
        private void AeKzbw(object sender, ElapsedEventArgs e) => HandleSuccessfulLogin();

        /// <summary>
        /// Polls the sign-in once: a pending answer counts down and polls again on the next tick;
        /// a token ends the wait with the name step enabled; any other error ends it with the
        /// error shown. The end of the wait releases AeQ6k7k4x.
        /// </summary>
        private async void HandleSuccessfulLogin()
        {
            if (ActionCancellation == null || ActionCancellation.IsCancellationRequested)
            {
                Ae8vW1bJ.Stop();
                if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 0) { ReferenceNameGate.Release(); }
                AeK6zb9g = false;
                return;
            }
            if (AeK6zb9g) { return; }
            AeK6zb9g = true;

            LoginResult = await FacebookAccounts.PollDeviceLoginAsync(code, ActionCancellation);

            if (LoginResult.ContainsKey(raldaDex.g[47]))
            {
                string token_error = LoginResult[raldaDex.g[47]];
                if (token_error.Contains(raldaDex.g[5639]) || token_error.Contains(raldaDex.g[5640]))
                {
                    Ae7v9x8kk -= AeBXVg;
                    Aej9x4gV = raldaDex.g[5628] + Ae7v9x8kk.ToString();
                    await InvokeAsync(StateHasChanged);
                    AeK6zb9g = false;
                    return;
                }
                else if (token_error.Contains(raldaDex.g[5641])) { StatusText = raldaDex.g[5632]; }
                else if (token_error.Contains(raldaDex.g[47])) { StatusText = "!Error " + raldaDex.ReadJsonValue(raldaDex.g[47], token_error); }
                else { StatusText = "!Error " + token_error; }

                Ae8vW1bJ.Stop();
                if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 0) { ReferenceNameGate.Release(); }
            }
            else if (LoginResult.ContainsKey(raldaDex.g[1]))
            {
                StatusText = description;
                Aewj = raldaDex.g[4860];
                AeXJg = true;
                // The account signed in again keeps its name; a new one takes the name the answer gives.
                if (!string.IsNullOrEmpty(AeQYVv)) { Ae1kz9z = AeQYVv; }
                else if (LoginResult.ContainsKey(raldaDex.g[580])) { Ae1kz9z = LoginResult[raldaDex.g[580]]; }

                Ae8vW1bJ.Stop();
                if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 0) { ReferenceNameGate.Release(); }
            }

            await InvokeAsync(StateHasChanged);
            AeK6zb9g = false;

            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
        }

        #endregion

        #region restoring the step's lines

        /// <summary>
        /// Restores the page's choices from a step's lines, as BuildArgumentsAsync writes them:
        /// the output sheet, the account and the page (read from their cell when the line before
        /// flags a cell reference), the grouping, the metrics (titled from the metrics offered)
        /// and the preset or the start, duration and end of the date range. Lines it does not
        /// know are left alone.
        /// </summary>
        private async Task Ae7qWKb(List<string> lines, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || lines == null)
            {
                return;
            }
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

            // The value of the cell a line refers to, read in the workbook through the popup.
            Task<string> ReadCell(string reference) => HostWindow.ResolveInput(reference, cts);

            bool accountFromCell = lines.Contains("--time-start");
            bool pageFromCell = lines.Contains("--time-end");
            // Without a preset line the range is a custom one.
            TimePeriodMode = 1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i];
                if (string.IsNullOrEmpty(line) || !line.Contains('='))
                {
                    if (line == "--question-none") Notes = null;
                    continue;
                }
                string value = line.Substring(line.IndexOf('=') + 1);
                if (line.StartsWith("--before="))
                {
                    Notes = value;
                }
                else if (line.StartsWith("--time-start="))
                {
                    if (accountFromCell)
                    {
                        Aeqxyv = null;
                        AccountValue = value;
                        AccountName = await ReadCell(value);
                    }
                    else
                    {
                        // The account is picked in the list as stored, or as the current ('*') one.
                        AccountName = value;
                        if (AccountNames.Contains(value)) SelectedAccount = value;
                        else if (AccountNames.Contains("*" + value)) SelectedAccount = "*" + value;
                        else
                        {
                            Aeqxyv = null;
                            AejGZW = value;
                        }
                    }
                }
                else if (line.StartsWith("--time-end="))
                {
                    if (pageFromCell)
                    {
                        Ae1kXJJ = value;
                        Aevw1g1w = await ReadCell(value);
                    }
                    else
                    {
                        AexY3yX = value;
                        Aevw1g1w = value;
                    }
                }
                else if (line.StartsWith("--time-zone="))
                {
                    AeJ7z7kB = value;
                }
                else if (line.StartsWith("--metrics="))
                {
                    AeQx3q1y.Clear();
                    foreach (string key in value.Split(';'))
                    {
                        if (string.IsNullOrEmpty(key)) continue;
                        Item offered = OfferedMetrics.FirstOrDefault(x => x.Key == key);
                        AeQx3q1y.Add(new Item(key, offered != null ? offered.Value : key));
                    }
                }
                else if (line.StartsWith("--time-end-offset="))
                {
                    TimePeriodMode = 0;
                    Ae3kGQ = value;
                }
                else if (line.StartsWith("--date="))
                {
                    if (DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                    {
                        AegQK = date;
                    }
                    AeJB6x1x = "--date";
                    AeW9v1v = true;
                }
                else if (line.StartsWith("--start-offset="))
                {
                    AekQG = value;
                    AeJB6x1x = "--start-offset";
                    AeW9v1v = true;
                }
                else if (line.StartsWith("--start-none="))
                {
                    Ae2qbz5v = value;
                    AeJB6x1x = "--none";
                    AeW9v1v = true;
                }
                else if (line.StartsWith("--end-offset="))
                {
                    // The duration is an offset line followed by its unit; a lone offset line is the end's.
                    if (i + 1 < lines.Count && lines[i + 1] != null && lines[i + 1].StartsWith("--end-custom="))
                    {
                        Aey3q0z = value;
                        Ae8xK4q = lines[i + 1].Substring(lines[i + 1].IndexOf('=') + 1);
                        AeV5vw = true;
                        i++;
                    }
                    else
                    {
                        Aev6bg = value;
                        AeXzGW = "--end-offset";
                        Ae2qq8qy = true;
                    }
                }
                else if (line.StartsWith("--end-date="))
                {
                    if (DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                    {
                        AeQqWx = date;
                    }
                    AeXzGW = "--end-date";
                    Ae2qq8qy = true;
                }
                else if (line.StartsWith("--end-none="))
                {
                    Ae0qGW4y = value;
                    AeXzGW = "--end-none";
                    Ae2qq8qy = true;
                }
            }
            Aej4zB5b = lines.Contains("--time-utc");
        }

        #endregion

        #region starting methods of the state machines (PageInsights.StateMachines.cs)

        /// <summary>Copies the user code, opens the verification address and waits for the sign-in (SignInStateMachine).</summary>
        [DebuggerStepThrough]
        private Task<Dictionary<string, string>> AeQ6k7k4x(CancellationTokenSource cts)
        {
            SignInStateMachine stateMachine = default;
            stateMachine.ppd = AsyncTaskMethodBuilder<Dictionary<string, string>>.Create();
            stateMachine.ppe = this;
            stateMachine.cts = cts;
            stateMachine.ppc = -1;
            stateMachine.ppd.Start(ref stateMachine);
            return stateMachine.ppd.Task;
        }

        /// <summary>The metric list's buttons: the delete button removes the highlighted metrics (FieldsButtonStateMachine).</summary>
        [DebuggerStepThrough]
        private Task OnFieldsButtonClick(object tag)
        {
            FieldsButtonStateMachine stateMachine = default;
            stateMachine.ppk = AsyncTaskMethodBuilder.Create();
            stateMachine.ppl = this;
            stateMachine.tag = tag;
            stateMachine.ppj = -1;
            stateMachine.ppk.Start(ref stateMachine);
            return stateMachine.ppk.Task;
        }

        /// <summary>The sign-in panel's buttons: cancel, copy the code and wait, keep the signed-in account (AccountLoginButtonStateMachine).</summary>
        [DebuggerStepThrough]
        private Task OnAccountLoginButtonClick(object tag)
        {
            AccountLoginButtonStateMachine stateMachine = default;
            stateMachine.pps = AsyncTaskMethodBuilder.Create();
            stateMachine.ppt = this;
            stateMachine.tag = tag;
            stateMachine.ppr = -1;
            stateMachine.pps.Start(ref stateMachine);
            return stateMachine.pps.Task;
        }

        /// <summary>The text typed for the page: the page id it gives (a cell reference is read) (PageValueChangedStateMachine).</summary>
        [DebuggerStepThrough]
        private Task PageValueChanged(string value)
        {
            PageValueChangedStateMachine stateMachine = default;
            stateMachine.ppz = AsyncTaskMethodBuilder.Create();
            stateMachine.pqa = this;
            stateMachine.value = value;
            stateMachine.ppy = -1;
            stateMachine.ppz.Start(ref stateMachine);
            return stateMachine.ppz.Task;
        }

        /// <summary>The date cell-reference buttons (DatesButtonStateMachine, which runs HandleResolutionAsync).</summary>
        [DebuggerStepThrough]
        private Task OnDatesButtonClick(object tag)
        {
            DatesButtonStateMachine stateMachine = default;
            stateMachine.pqm = AsyncTaskMethodBuilder.Create();
            stateMachine.pqn = this;
            stateMachine.tag = tag;
            stateMachine.pql = -1;
            stateMachine.pqm.Start(ref stateMachine);
            return stateMachine.pqm.Task;
        }

        /// <summary>
        /// The rest of the state machine DatesButtonStateMachine, whose MoveNext is not in the source: its fields
        /// (the tag, a scope, a string await, the busy-state and context awaits) are those of the
        /// date cell-reference handler HandleResolutionAsync (PageInsights.Arguments.cs), which it
        /// runs and whose end it reports.
        /// </summary>
        private partial struct DatesButtonStateMachine
        {
            void IAsyncStateMachine.MoveNext()
            {
                int num = pql;
                try
                {
                    TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        awaiter = pqn.HandleResolutionAsync(tag).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            num = (pql = 0);
                            pqo = awaiter;
                            pqm.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = pqo;
                        pqo = default(TaskAwaiter);
                        num = (pql = -1);
                    }
                    awaiter.GetResult();
                }
                catch (Exception exception)
                {
                    pql = -2;
                    pqm.SetException(exception);
                    return;
                }
                pql = -2;
                pqm.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                pqm.SetStateMachine(stateMachine);
            }
        }

        #endregion
    }
}
