using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.dorviRio
{
    /// <summary>
    /// State and steps of the Business Profile performance report page that nothing declares:
    /// the fields behind the code-behind's properties, the host window and its settings lines,
    /// the status line, the saved accounts, the option lists, the first render, the login, the
    /// account, Business Profile account, metric, date and footer actions, and the names the
    /// compiled markup (PerformanceReport.View.cs) and the obfuscated
    /// pieces (PerformanceReport.cs, .3) use for the members PerformanceReport.2 declares under
    /// readable names. The page's pieces share one code-behind template with
    /// zaldeTix/Reports.Page.cs; the steps are written from the template's twins
    /// (dorviRio/Accounts.razor.cs, zaldeTix/Reports.Render.cs, brabeBex/AdsCustomers.razor.cs,
    /// and the other version's PerformanceReport.4.razor.cs).
    /// </summary>
    public partial class PerformanceReport
    {
        #region Fields behind the page's properties
        private string Ae0jV8gj;
        private string Ae0jjq0k;
        private bool Ae1g6zv;
        private bool Ae3vzKW;
        private string Ae5q6qy6y;
        private string Ae7jW4zx;
        private string Ae9q7bVw;
        private DateTime? AeGq5g;
        private string AeJzJ1g;
        private bool AeK8xJ;
        private string AeQXq6y;
        private bool AeQqbQ;
        private string AeXBv;
        private DateTime? AeYZX;
        private bool AebW3b;
        private string Aej0gQ;
        private string Aej2xG;
        private string Aej2yg9q;
        private bool AejXQ;
        private bool Aejx8z;
        private string Aekxw;
        private string Aeq0ky3b;
        private string Aeq4xqj;
        private string AeqXxB;
        private string Aev9w;
        private string AevJ5q;
        private string AevY;
        private string AexZZ;
        #endregion

        /// <summary>The page's host window and its key (the page address).</summary>
        private PopupWindow Aev7xg5y;
        private string AevgX1x;

        /// <summary>The settings lines the page reads ("set name=value"), from the host window or the account store.</summary>
        private List<string> AekJw2g = new List<string>();

        /// <summary>Prefix of a settings line, as the other pages' readers use it.</summary>
        private const string Ae8b8qJ9v = "set ";

        /// <summary>Result of a login: account name, tokens, or an error under g[46].</summary>
        internal Dictionary<string, string> AeQz9vQ = new Dictionary<string, string>();

        /// <summary>The account the settings name (a name, or the stored default account).</summary>
        private string Aek3b3vG;

        /// <summary>Saved accounts (the default one marked with '*').</summary>
        private ObservableCollection<string> AejW5z7y = new ObservableCollection<string>();

        #region Status

        /// <summary>
        /// The page's description, shown as the status while nothing else is; the handlers and
        /// StatusClass compare the status against it. The text is not in the source, so it is empty.
        /// </summary>
        internal static readonly string Ae0x6y4j6b = string.Empty;

        /// <summary>The status line of the header ("!Exception …" marks an error).</summary>
        public string AeJVBq { get; set; } = Ae0x6y4j6b;

        /// <summary>The page's help topic, a product string that is not in the source (empty here).</summary>
        private static readonly string helpTopic = string.Empty;

        #endregion

        #region Lists and pickers

        /// <summary>
        /// The Business Profile accounts of the login account and the locations of the one chosen
        /// (entries "name, separator, id"), and the ids chosen.
        /// </summary>
        private ObservableCollection<string> Aej6wxb = new ObservableCollection<string>();
        private ObservableCollection<string> AejyxZ = new ObservableCollection<string>();
        private string Ae5xbjw;
        private string Aexb2k9z;

        /// <summary>Metrics offered and chosen, the entry picked, and the picker and list box of the chosen ones.</summary>
        private ObservableCollection<Item> AeYxv = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeQjB3z = new ObservableCollection<Item>();
        private Item AeQ5j4z;
        private SfDropDownList<string, Item> AeVgj;
        private SfListBox<string[], Item> Aeqz4xg;

        /// <summary>
        /// The option lists the saved settings are matched against and the date pickers offer
        /// (start at, duration units, end at), the dimensions listed and the date presets. Their
        /// entries are product strings that are not in the source, so they start empty.
        /// </summary>
        private List<string> Ae5qzY4g = new List<string>();
        private List<string> AegVj = new List<string>();
        private List<string> Ae9qxw8b = new List<string>();
        private List<string> Ae8xqV = new List<string>();
        private ObservableCollection<Item> AeQ0jk = new ObservableCollection<Item>();

        /// <summary>The two kinds of summary the settings switch between (AggregationType).</summary>
        private readonly List<string> Ae4kWz = new List<string> { aeCore.g[5071], aeCore.g[5073] };

        /// <summary>The sections open, and the notes of the step.</summary>
        private int[] AeXq4vb;
        private string AeZ7kq;

        /// <summary>Token of the action that runs, so Cancel can stop a login.</summary>
        private CancellationTokenSource Ae7xG9vZ;

        /// <summary>Gate between sign-in and the reference-name step (count 0: OK releases it).</summary>
        private SemaphoreSlim AeW7qJ = new SemaphoreSlim(0, 1);

        #endregion

        #region The obfuscated pieces' names for PerformanceReport.2's members

        private bool AeQXvB { get => IsQuerying; set => IsQuerying = value; }
        private string Aeyg { get => Message; set => Message = value; }
        private string AeJJx4j { get => ErrorMessage; set => ErrorMessage = value; }
        private bool Ae3x2qj { get => ShowResult; set => ShowResult = value; }
        private string AeXYG { get => ResultText; set => ResultText = value; }
        private string AeW5z { get => DetailText; set => DetailText = value; }
        private bool AeX1qx { get => ShowDetail; set => ShowDetail = value; }
        public string Aeq0k1g3z { get => CurrentAccountName; set => CurrentAccountName = value; }
        public string AexzKv { get => FutureAccountName; set => FutureAccountName = value; }
        private string AeQ2vXg { get => StartCustom; set => StartCustom = value; }
        private string AeQg7qv { get => EndCustom; set => EndCustom = value; }
        private string Aeq8gy0y() => LoadAccounts();
        private void Aeq6yWg(List<string> names) => SetLocations(names);
        private Task<Dictionary<string, string>> Aeq8xv9y(string account, string loginHint, CancellationTokenSource cts) => RetrieveQueryValues(account, loginHint, cts);
        private Task<string> Ae6xJ8vj(CancellationTokenSource cts) => RequestMainWindowAction(cts);

        /// <summary>The chosen metrics: the list box's items (in the order dragged), else the kept list.</summary>
        private async Task<List<Item>> Aek0qQ()
        {
            if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
            List<Item> items = AeQjB3z.ToList();
            if (Aeqz4xg != null)
            {
                IEnumerable<Item> data = Aeqz4xg.GetDataList();
                items = data != null ? data.ToList() : new List<Item>();
            }
            return items;
        }

        #endregion

        #region The markup's names

        private string StatusText => AeJVBq;
        private string StatusStyle => StatusClass;
        private bool IsLoggingIn => IsQuerying;
        private string LoginStep1Color => Message;
        private string LoginStep2Color => DetailText;
        private string LoginUrl { get => ErrorMessage; set => ErrorMessage = value; }
        private bool LoginUrlEnabled => ShowResult;
        private string ReferenceName { get => ResultText; set => ResultText = value; }
        private bool ReferenceNameEnabled => ShowDetail;
        private Task OnLoginAction(string tag) => AehTryw4(tag);
        private int[] ExpandedIndices { get => AeXq4vb; set => AeXq4vb = value; }

        private ObservableCollection<string> AccountList => AejW5z7y;
        private string SelectedAccount => CurrentAccountName;
        private string AccountValue => FutureAccountName;
        private Task OnAccountSelected(SelectEventArgs<string> args) => AeViAffGu4K(args);
        private Task OnAccountValueChanged(string value) => AeMHdSuY(value);
        private ObservableCollection<string> GbpAccountList => Aej6wxb;
        private string SelectedGbpAccount => CurrentLocation;
        private ObservableCollection<string> LocationList => AejyxZ;
        private string SelectedLocation => CurrentOption;
        private Task OnLocationSelected(SelectEventArgs<string> args) => AeA0yGn4F1_(args);

        private List<string> DimensionList => Ae8xqV;
        private ObservableCollection<Item> AvailableMetrics => AeYxv;
        private Task OnMetricDropDownClosed(ClosedEventArgs args) => Aek0qQ_();
        private SfDropDownList<string, Item> MetricDropDown { get => AeVgj; set => AeVgj = value; }
        private ObservableCollection<Item> SelectedMetrics => AeQjB3z;
        private string[] SelectedMetricKeys { get => SelectedValues; set => SelectedValues = value; }
        private SfListBox<string[], Item> MetricListBox { get => Aeqz4xg; set => Aeqz4xg = value; }

        private List<string> SummarizeOptions => Ae4kWz;
        private string Summarize { get => AggregationType; set => AggregationType = value; }
        private int DateTabIndex { get => TimeRange; set => TimeRange = value; }
        private ObservableCollection<Item> DatePresets => AeQ0jk;
        private string DatePreset { get => PresetRange; set => PresetRange = value; }
        private string StartOption { get => StartMode; set => StartMode = value; }
        /// <summary>The date pickers show dates in the form the settings keep them.</summary>
        private string DateFormat => "yyyy-MM-dd";
        private List<string> StartAtOptions => Ae5qzY4g;
        private string StartAt { get => StartDynamic; set => StartDynamic = value; }
        private string StartValue { get => StartCustom; set => StartCustom = value; }
        private bool UseDuration { get => UsePeriod; set => UsePeriod = value; }
        private string DurationValue { get => PeriodLength; set => PeriodLength = value; }
        private List<string> DurationUnits => AegVj;
        private string DurationUnit { get => PeriodUnit; set => PeriodUnit = value; }
        private string EndOption { get => EndMode; set => EndMode = value; }
        private List<string> EndAtOptions => Ae9qxw8b;
        private string EndAt { get => EndDynamic; set => EndDynamic = value; }
        private string EndValue { get => EndCustom; set => EndCustom = value; }

        private string Notes { get => AeZ7kq; set { AeZ7kq = value; OnPropertyChanged(); } }

        #endregion

        #region First render and selections

        /// <summary>
        /// Runs once, after the first render, so the busy state shows while the accounts load. The
        /// settings lines the page was opened with take over; without them the first account is
        /// taken and its Business Profile accounts are listed.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
                return;

            using (PageActionScope scope = new PageActionScope(Aev7xg5y.Ae6vGJ3g))
            {
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                try
                {
                    try
                    {
                        LoadAccounts();
                        if (AekJw2g.Count > 0)
                        {
                            await ConfigurePanel(AekJw2g, scope.Ae6vGJ3g);
                        }
                        else if (AejW5z7y.Count > 0)
                        {
                            CurrentAccountName = AejW5z7y[0];
                            Aek3b3vG = CurrentAccountName;
                            if (Aek3b3vG.StartsWith('*'))
                                Aek3b3vG = Aek3b3vG.Substring(1);
                            List<string> names = await Connector.Current.GetBusinessAccountsAsync(Aek3b3vG, scope.Ae6vGJ3g);
                            SetLocations(names);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (AeJVBq != null) AeJVBq = "!Exception " + ex?.Message;
                    }
                }
                finally
                {
                    if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// A Business Profile account was picked: its id (what follows the separator) is kept and
        /// its locations are listed.
        /// </summary>
        private async Task OnGbpAccountSelected(SelectEventArgs<string> args)
        {
            try
            {
                AeJVBq = Ae0x6y4j6b;
                var scope = new PageActionScope(Aev7xg5y.Ae6vGJ3g);
                try
                {
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50); // lets the busy state render before the request
                    Ae5xbjw = args?.ItemData;
                    AeQXq6y = Ae5xbjw;
                    // The separator is taken to be three characters long, as AeA0yGn4F1_ takes it.
                    if (Ae5xbjw != null && Ae5xbjw.Contains(aeCore.MessageSeparator))
                        Ae5xbjw = Ae5xbjw.Substring(Ae5xbjw.IndexOf(aeCore.MessageSeparator) + 3);
                    List<string> locations = await Connector.Current.GetBusinessLocationsAsync(Aek3b3vG, Ae5xbjw, scope.Ae6vGJ3g);
                    SetLocationOptions(locations);
                }
                finally
                {
                    scope?.Dispose();
                }
            }
            catch (Exception ex)
            {
                if (AeJVBq != null) AeJVBq = "!Exception " + ex?.Message;
            }
            if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
            IsBusy = false;
            StateHasChanged();
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Runs one action the way the page's buttons do: ignored while another action runs; the
        /// status returns to the description, the busy state shows, the action gets a token linked
        /// to the host window's (Ae7xG9vZ meanwhile, so Cancel can stop a login), and an exception
        /// becomes the status text.
        /// </summary>
        private async Task AeRunAsync(Func<CancellationTokenSource, Task> action)
        {
            if (IsBusy) return;
            AeJVBq = Ae0x6y4j6b;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50); // lets the busy state render before the work starts
            try
            {
                using (PageActionScope scope = new PageActionScope(Aev7xg5y.Ae6vGJ3g))
                {
                    Ae7xG9vZ = scope.Ae6vGJ3g;
                    await action(scope.Ae6vGJ3g);
                }
            }
            catch (Exception ex)
            {
                if (AeJVBq != null) AeJVBq = "!Exception " + ex?.Message;
            }
            finally
            {
                Ae7xG9vZ = null;
            }
            if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>The account buttons: add (a new sign-in), refresh (a sign-in for the chosen account), delete, the account's cell.</summary>
        private Task OnAccountsAction(string tag) => AeRunAsync(async cts =>
        {
            switch (tag)
            {
                case "Accounts_AddAccount":
                    {
                        Dictionary<string, string> result = await Aeq8xv9y(null, null, cts);
                        string account = result.ContainsKey(aeCore.g[787]) ? result[aeCore.g[787]] : null;
                        if (result.ContainsKey(aeCore.g[46])) AeJVBq = result[aeCore.g[46]];
                        else if (string.IsNullOrEmpty(account)) AeJVBq = aeCore.g[4880];
                        else
                        {
                            BusinessProfileAccounts.SaveTokens(account, result);
                            LoadAccounts();
                            CurrentAccountName = account;
                            Aek3b3vG = account;
                        }
                        break;
                    }
                case "Accounts_RefreshAccount":
                    {
                        if (string.IsNullOrEmpty(CurrentAccountName))
                        {
                            AeJVBq = aeCore.g[4883];
                            break;
                        }
                        string account = CurrentAccountName;
                        string loginHint = aeCore.Ae2xkXj(BusinessProfileAccounts.GetValue(account + aeCore.g[20]));
                        Dictionary<string, string> result = await Aeq8xv9y(account, loginHint, cts);
                        if (result.ContainsKey(aeCore.g[46])) AeJVBq = result[aeCore.g[46]];
                        else
                        {
                            BusinessProfileAccounts.SaveTokens(account, result);
                            LoadAccounts();
                        }
                        break;
                    }
                case "Accounts_DeleteAccount":
                    {
                        if (string.IsNullOrEmpty(CurrentAccountName))
                        {
                            AeJVBq = aeCore.g[4883];
                            break;
                        }
                        BusinessProfileAccounts.RemoveAccount(CurrentAccountName);
                        LoadAccounts();
                        // The deleted name is no longer in the list.
                        CurrentAccountName = null;
                        break;
                    }
                case "Accounts_CellRef":
                    FutureAccountName = await RequestMainWindowAction(cts);
                    break;
            }
        });

        /// <summary>Deletes the highlighted metrics (by key); the kept list follows the list box.</summary>
        private Task OnFieldsAction(string tag) => AeRunAsync(async cts =>
        {
            if (tag != "FieldsMetrics_Delete" || SelectedValues == null || SelectedValues.Length == 0)
                return;
            List<Item> remove = (await Aek0qQ()).Where(item => SelectedValues.Contains(item.Key)).ToList();
            if (remove.Count == 0)
                return;
            if (Aeqz4xg != null)
            {
                await Aeqz4xg.RemoveItemAsync(remove);
                List<Item> items = await Aek0qQ();
                AeQjB3z.Clear();
                foreach (Item item in items) AeQjB3z.Add(item);
            }
            else
            {
                foreach (Item item in remove) AeQjB3z.Remove(item);
            }
        });

        /// <summary>The date cells: the start or end value from a cell of the workbook.</summary>
        private Task OnDatesAction(string tag) => AeRunAsync(async cts =>
        {
            if (tag == "Dates_StartValue_CellRef")
                StartCustom = await RequestMainWindowAction(cts);
            else if (tag == "Dates_EndValue_CellRef")
                EndCustom = await RequestMainWindowAction(cts);
        });

        /// <summary>
        /// Help, OK and Cancel. Cancel is handled before the busy check: during a login it stops
        /// the login, otherwise it cancels the window's work and closes it. OK hands the lines to
        /// the host window only when they are complete.
        /// </summary>
        private async Task OnFooterAction(string tag)
        {
            if (tag == "Cancel")
            {
                if (IsQuerying)
                {
                    AeQz9vQ[aeCore.g[46]] = aeCore.g[47];
                    if (Ae7xG9vZ != null && !Ae7xG9vZ.IsCancellationRequested) Ae7xG9vZ.Cancel();
                }
                else
                {
                    if (Aev7xg5y.Ae6vGJ3g != null && !Aev7xg5y.Ae6vGJ3g.IsCancellationRequested) Aev7xg5y.Ae6vGJ3g.Cancel();
                    await Aev7xg5y.FinishPage();
                }
                return;
            }
            await AeRunAsync(async cts =>
            {
                if (tag == "Help")
                {
                    aeCore.AexWk1z("https://help.priritia.com/function/" + helpTopic + aeCore.Ae2v7zXQ);
                }
                else if (tag == "OK" && await AeBuildLinesAsync(cts))
                {
                    Aev7xg5y.ResultLines = AekJw2g;
                    await Aev7xg5y.FinishPage();
                }
            });
        }

        #endregion

        #region Login and lines

        /// <summary>
        /// Signs in: opens the browser on the authorization address, waits for the service's
        /// answer, then (for a new account) for the reference name the user confirms. The result
        /// goes to AeQz9vQ; an entry under g[46] marks a failure or a cancel.
        /// </summary>
        private async Task Ae1qKw1w(Dictionary<string, string> settings, string account, string loginHint, CancellationTokenSource cts)
        {
            if (cts == null || cts.IsCancellationRequested) return;
            string address = settings[aeCore.g[45]];
            // Step one is highlighted and its address box enabled; step two waits for the browser.
            Message = aeCore.g[4888];
            ShowResult = true;
            ErrorMessage = address;
            DetailText = aeCore.g[4889];
            ShowDetail = false;
            ResultText = string.IsNullOrEmpty(account) ? null : account;
            aeCore.AexWk1z(address);
            await InvokeAsync(StateHasChanged);

            AeQz9vQ = await BusinessProfileAccounts.CompleteAuthorizationAsync(settings, cts).ConfigureAwait(false);
            if (AeQz9vQ.ContainsKey(aeCore.g[46])) return;

            // The step colours swap: the address box is locked and the name box opened.
            Message = aeCore.g[4889];
            ShowResult = false;
            ErrorMessage = aeCore.g[4892];
            DetailText = aeCore.g[4888];
            ShowDetail = true;

            // An existing account keeps its name and hint, without asking for a reference name.
            if (!string.IsNullOrEmpty(account))
            {
                AeQz9vQ[aeCore.g[787]] = account;
                if (!string.IsNullOrEmpty(loginHint)) AeQz9vQ[aeCore.g[32]] = loginHint;
                return;
            }
            // For a new account the hint (given or looked up) is stored and suggested as the name.
            if (!string.IsNullOrEmpty(loginHint))
            {
                AeQz9vQ[aeCore.g[32]] = loginHint;
                ResultText = loginHint;
            }
            else
            {
                loginHint = await BusinessProfileAccounts.GetUserInfoAsync(AeQz9vQ, cts).ConfigureAwait(false);
                if (!string.IsNullOrEmpty(loginHint))
                {
                    AeQz9vQ[aeCore.g[32]] = loginHint;
                    ResultText = loginHint;
                }
            }
            if (string.IsNullOrEmpty(ResultText)) ResultText = aeCore.g[177];
            try
            {
                // A release left from an earlier login would let the wait pass at once.
                if (AeW7qJ != null && AeW7qJ.CurrentCount == 1) AeW7qJ = new SemaphoreSlim(0, 1);
                if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
                // Not busy while waiting: OK is ignored while the page is busy.
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (AeW7qJ != null) await AeW7qJ.WaitAsync(cts.Token);
            }
            catch { }
            finally
            {
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }
            if (cts == null || cts.IsCancellationRequested)
            {
                AeQz9vQ[aeCore.g[46]] = aeCore.g[47];
                return;
            }
            if (!AeQz9vQ.ContainsKey(aeCore.g[46]))
            {
                account = ResultText?.Trim();
                if (string.IsNullOrWhiteSpace(account)) account = aeCore.g[177];
                AeQz9vQ[aeCore.g[787]] = account;
            }
        }

        /// <summary>
        /// Builds the settings lines of the step from the page, the lines ConfigurePanel reads
        /// back: template, account (a typed value with its flag, else the account chosen), the
        /// Business Profile account and location, the metrics, the summary, then the preset or the
        /// start, period and end. False, with the status set, when no account is given.
        /// </summary>
        private async Task<bool> AeBuildLinesAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return false;
            if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
            // A new list, so a caller holding the previous one keeps its lines.
            List<string> lines = new List<string>();
            void Add(string key, string value) => lines.Add(Ae8b8qJ9v + key + "=" + value);

            if (!string.IsNullOrEmpty(TemplateSetting)) Add(aeCore.g[4897], TemplateSetting);
            // A typed value wins over the account chosen, and is flagged as one.
            if (!string.IsNullOrEmpty(FutureAccountName))
            {
                Add(aeCore.g[1298], aeCore.g[171]);
                Add(aeCore.g[787], FutureAccountName);
            }
            else if (!string.IsNullOrEmpty(CurrentAccountName))
            {
                Add(aeCore.g[787], CurrentAccountName);
            }
            else
            {
                AeJVBq = aeCore.g[4883];
                return false;
            }
            if (!string.IsNullOrEmpty(Ae5xbjw)) Add(aeCore.g[6123], Ae5xbjw);
            if (!string.IsNullOrEmpty(Aexb2k9z)) Add(aeCore.g[3844], Aexb2k9z);
            List<Item> metrics = await Aek0qQ();
            if (metrics.Count > 0) Add(aeCore.g[2118], string.Join(",", metrics.Select(item => item.Key)));
            // Only the presence of this line counts when it is read back.
            if (AggregationType == aeCore.g[5073]) Add(aeCore.g[3238], string.Empty);

            if (TimeRange == 0)
            {
                Add(aeCore.g[1314], PresetRange);
            }
            else
            {
                if (UseStart)
                {
                    if (StartMode == aeCore.g[870]) Add(aeCore.g[870], StartDate?.ToString("yyyy-MM-dd"));
                    else if (StartMode == aeCore.g[871]) Add(aeCore.g[871], StartDynamic);
                    else if (StartMode == aeCore.g[872]) Add(aeCore.g[872], StartCustom);
                }
                if (UsePeriod)
                {
                    Add(aeCore.g[715], PeriodLength);
                    Add(aeCore.g[882], PeriodUnit);
                }
                if (UseEnd)
                {
                    if (EndMode == aeCore.g[875]) Add(aeCore.g[875], EndDate?.ToString("yyyy-MM-dd"));
                    else if (EndMode == aeCore.g[876]) Add(aeCore.g[876], EndDynamic);
                    else if (EndMode == aeCore.g[877]) Add(aeCore.g[877], EndCustom);
                }
            }
            AekJw2g = lines;
            return true;
        }

        #endregion
    }
}
