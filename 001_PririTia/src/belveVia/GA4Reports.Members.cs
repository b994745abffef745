using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using static PririTia.aeCore;

namespace PririTia.belveVia
{
    /// <summary>
    /// State of the GA4 report page that its markup held (the page's .razor is not in the source),
    /// and the page steps its pieces call that nothing declares. The page is the Search Console
    /// report page's twin (alleLix/SearchAnalytics): the members both use under the same names are
    /// written from SearchAnalytics.razor.cs, SearchAnalytics.Parameters.cs and SearchAnalytics.Members.cs,
    /// with the Google Analytics account store (AnalyticsAccounts) and field entries (PickerItem) in place of
    /// the Search Console ones.
    /// </summary>
    public partial class GA4Reports
    {
        [Inject]
        SfDialogService DialogService { get; set; }
        [Inject]
        NavigationManager nm { get; set; }

        #region Fields behind the page's properties
        private bool useStart;
        private bool useDuration;
        private bool useEnd;
        private string presetRange;
        private string startMode;
        private DateTime? startOnDate;
        private string AeXQK;
        private string Ae9vKW;
        private string Ae8jVQ;
        private string Ae5jYZJ;
        private DateTime? Ae2gvY;
        private string Ae8k5b5k;
        private bool Ae2vXX;
        private bool AeJ1k3k;
        private string Ae8q1zWk;
        private string AeQ0kZ1j;
        private DateTime Aeq2g1b;
        private string AeJ5bv;
        private DateTime AexJ2y;
        private string AeX7gw;
        private string Aeq2vg;
        private string[] AeBXz;
        private string AeJq3qJ;
        private bool Aeqj8q3z;
        private string AevW;
        private string Ae7jzg7b;
        private bool Ae2jk6q;
        private string AexZK;
        private string Aev5g;
        private bool Aejkj;
        private string AeqKQ6k;
        private bool AeqY7yB;
        #endregion

        private static string description = "Get data for selected report";

        /// <summary>"set name=value" parameter lines (the prefix the page's settings lines carry).</summary>
        private const string Ae6b7xKx = "set ";

        internal bool IsBusy
        {
            get { return AeV6jx2z; }
            set { AeV6jx2z = value; OnPropertyChanged("IsBusy"); }
        }
        private bool AeV6jx2z;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>The page's host window and its key (the page address).</summary>
        private PopupWindow HostWindow;
        private string PageKey;

        /// <summary>The script lines the page writes; the host window hands them to the pane.</summary>
        private List<string> StepLines = new List<string>();

        /// <summary>
        /// The step's lines the connector's editor entry (Connector.OpenEditor) hands to the page; the
        /// settings loader (GA4Reports.SavedParameters.razor.cs) reads them.
        /// </summary>
        internal static List<string> Ae8kg5g5y;

        /// <summary>Status text shown in the header.</summary>
        private string StatusText = description;

        /// <summary>Token of the action that runs, so Cancel can stop it.</summary>
        private CancellationTokenSource ActionCancellation;

        /// <summary>Result of a login: account name, tokens, or an error under g[47].</summary>
        private Dictionary<string, string> LoginResult = new Dictionary<string, string>();

        /// <summary>Gate between sign-in and the reference-name step.</summary>
        private SemaphoreSlim ReferenceNameGate = new SemaphoreSlim(0, 1);

        /// <summary>Saved accounts.</summary>
        private ObservableCollection<string> AccountNames = new ObservableCollection<string>();

        private string SelectedAccount;
        private string Notes;
        private string AccountValue;
        private string AccountName;
        private int TimePeriodMode;
        private string Ae6j7k2xb;

        /// <summary>The account shown in the account box (a name, or the default account's text).</summary>
        private string AejGZW;
        /// <summary>The account entry picked in the account box; cleared when the account comes from elsewhere.</summary>
        private string Aeqxyv;
        /// <summary>The chosen Analytics account (id), its property (id), and the property name that was resolved.</summary>
        private string Ae2xkky;
        private string Ae0qkB6w;
        private string Ae5x6qvW;
        private string AeqjG6y;
        private string AeJwZ0z;
        private string AeQJ8j3x;
        private string AeJK6gZ;
        private string Ae8qZyW;
        /// <summary>The report fetched last (the connector's report text), cleared before each fetch.</summary>
        private string Ae3q7g5z6k;
        /// <summary>Date-range and metric date-range spans the settings or a cell give.</summary>
        private string Ae2qbz5v;
        private string Ae0qGW4y;
        /// <summary>Restricting dimension labels (a setting, or a cell).</summary>
        private string AeQ9xv4j;
        /// <summary>Cell options the settings switch on (their texts are product strings).</summary>
        private string Aejbxv;
        private string Ae1qX7x3b;
        /// <summary>Whether a custom dimension or metric was met while loading the saved ones.</summary>
        private bool AexXj;
        /// <summary>Date preset picked, and the tab it selects.</summary>
        private string Ae3v4q6kY;
        private int[] AeJ7b2v1z;

        /// <summary>Order-by lines (also the custom names' lookup).</summary>
        private List<string> Aej5jG1q = new List<string>();

        /// <summary>
        /// The option lists the saved settings are matched against (time zones of the date range
        /// and of the metric date range, match types, custom modes). Their entries are product
        /// strings that are not in the source, so they start empty and nothing matches.
        /// </summary>
        private List<string> Ae0q2q0jG = new List<string>();
        private List<string> AeQk7kW = new List<string>();
        private List<string> Ae9g3g8z = new List<string>();
        private List<string> Ae5qJbb = new List<string>();

        /// <summary>Dimensions and metrics offered, loaded and chosen.</summary>
        private ObservableCollection<PickerItem> AeGzJ = new ObservableCollection<PickerItem>();
        private ObservableCollection<PickerItem> Ae6yY5y = new ObservableCollection<PickerItem>();
        private ObservableCollection<PickerItem> OfferedDimensions = new ObservableCollection<PickerItem>();
        private ObservableCollection<PickerItem> OfferedMetrics = new ObservableCollection<PickerItem>();
        private ObservableCollection<PickerItem> AeQx3q1y = new ObservableCollection<PickerItem>();
        private SfListBox<string[], PickerItem> AeQZw4q;
        private SfListBox<string[], PickerItem> Ae0yXq;
        /// <summary>The entry picked in the dimension drop-down, and that drop-down's list box.</summary>
        private PickerItem PickedDimension;
        private SfDropDownList<string, PickerItem> Ae3x1wy;

        /// <summary>Column restrictions, and the dimension and metric filter rules with their list boxes and selections.</summary>
        private ObservableCollection<string> AeJzXY = new ObservableCollection<string>();
        private SfListBox<string[], string> Ae0qyxq;
        private ObservableCollection<string> Aeqq6y2q = new ObservableCollection<string>();
        private SfListBox<string[], string> Aegv0v;
        private string[] Ae0xb5v;
        private ObservableCollection<string> Ae9qq2yJ = new ObservableCollection<string>();
        private SfListBox<string[], string> AegVB;
        private string[] Ae5xb8b;

        /// <summary>
        /// The filter being written: its field (AekJ1x, with the AeX2vGG marker the field list adds),
        /// operator key (AexkV, shown through Ae3jXv4b for dimensions and AeXzYQ for metrics) and value.
        /// The marker and the operator texts are product strings that are not in the source.
        /// </summary>
        private string AekJ1x;
        private static readonly string AeX2vGG = string.Empty;
        private string AexkV;
        private string AeQWwb;
        private Dictionary<string, string> Ae3jXv4b = new Dictionary<string, string>();
        private Dictionary<string, string> AeXzYQ = new Dictionary<string, string>();

        /// <summary>The selection of a page list, and its entry.</summary>
        private string Ae1qWW;

        /// <summary>The report picked (its name; one reserved entry stands for none) and the kind of field list shown.</summary>
        private string Aev6gv;
        private string Aey7yW;

        /// <summary>
        /// Prefixes of the filter rules (and, or, the second or, not) and the suffix of a
        /// case-sensitive rule. Their texts are product strings that are not in the source (like
        /// the hidden table), so they are empty here.
        /// </summary>
        private readonly string AND = string.Empty;
        private readonly string OR = string.Empty;
        private readonly string OR2 = string.Empty;
        private readonly string NOT = string.Empty;
        private readonly string Ae1bQ9bW = string.Empty;

        protected override void OnInitialized()
        {
            // The page address relative to the base URI is the key of the host window.
            PageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(PageKey))
            {
                HostWindow = raldaDex.OpenPopups[PageKey];
                StepLines = HostWindow.StepLines;
            }
            // The saved accounts the view offers and the settings loader matches the step's
            // account against, as the template's first render loads them.
            LoadAccountNames();
        }

        /// <summary>
        /// The chosen metrics: the metric list box's items when it exists (AeLM2Y, GA4Reports.cs,
        /// where .9 puts the metric presets), else the kept list.
        /// </summary>
        private Task<List<PickerItem>> AeK5xV() => AeLM2Y();

        /// <summary>The dimension filter rules: the list box's data when it exists, else the stored list (as AeY8wg).</summary>
        private async Task<List<string>> Ae2x0vW()
        {
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            var values = Aeqq6y2q.ToList();
            if (Aegv0v != null)
            {
                var dataList = Aegv0v.GetDataList();
                if (dataList == null)
                {
                    values = new List<string>();
                }
                else
                {
                    values = dataList.ToList();
                }
            }
            return values;
        }

        /// <summary>The metric filter rules, the same way.</summary>
        private async Task<List<string>> Ae2xV8g()
        {
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            var values = Ae9qq2yJ.ToList();
            if (AegVB != null)
            {
                var dataList = AegVB.GetDataList();
                if (dataList == null)
                {
                    values = new List<string>();
                }
                else
                {
                    values = dataList.ToList();
                }
            }
            return values;
        }

        /// <summary>
        /// Reloads the saved accounts and returns the first one without its default marker.
        /// </summary>
        private string LoadAccountNames()
        {
            AccountNames.Clear();
            var accounts = AnalyticsAccounts.GetAccountNames();
            foreach (var account in accounts)
                AccountNames.Add(account);
            if (accounts.Count > 0)
            {
                if (accounts[0].StartsWith('*'))
                    return accounts[0].Substring(1);
                return accounts[0];
            }
            return null;
        }

        /// <summary>
        /// The account changed: its connection's Analytics accounts and properties are loaded
        /// (Connector.accountSummaries), and the chosen account's properties offered.
        /// </summary>
        private async Task AegQw(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            var err = await Connector.Current.Load_Account_Summaries(AccountName, cts);
            if (err != null && err.StartsWith('!'))
                StatusText = err;
            AeQ0q1wW();
        }

        private Task AegQw(CancellationToken token)
        {
            return AegQw(CancellationTokenSource.CreateLinkedTokenSource(token));
        }

        /// <summary>The properties of the chosen Analytics account (Ae2xkky), as entries for the property box.</summary>
        private ObservableCollection<PickerItem> AeQbXq = new ObservableCollection<PickerItem>();

        /// <summary>
        /// The chosen Analytics account changed: its property list is rebuilt from the
        /// connection's accounts.
        /// </summary>
        private void AeQ0q1wW()
        {
            AeQbXq.Clear();
            foreach (AnalyticsAccount account in Connector.Current.accountSummaries)
            {
                if (account.Id != Ae2xkky)
                    continue;
                foreach (AnalyticsProperty property in account.Properties)
                    AeQbXq.Add(new PickerItem(property.Id, property.Name, account.Name));
            }
        }

        /// <summary>
        /// The account was chosen: the default marker stands for the stored default account,
        /// anything else is resolved through the host window; then the account's properties are loaded.
        /// </summary>
        private async Task Aejq1jg(string value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    Aeqxyv = null;
                    if (value.StartsWith('*'))
                        AccountName = AnalyticsAccounts.GetDefaultAccount();
                    else
                        AccountName = await HostWindow.ResolveInput(value, cts);
                    if (!string.IsNullOrEmpty(AccountName))
                        await AegQw(cts);
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null) StatusText = "!Exception " + ex?.Message;
            }
        }

        /// <summary>
        /// The sign-in panel's buttons (the twin of the Ads page's CancelAsync): g[4868] stops the
        /// sign-in that runs; g[4869] goes on with the reference name entered, releasing the
        /// sign-in's wait (Aeqv4v1x). An empty name never releases it.
        /// </summary>
        private async Task CancelAsync(object tag)
        {
            StatusText = description;
            if (tag.Equals(raldaDex.g[4868]))
            {
                if (LoginResult.ContainsKey(raldaDex.g[47]))
                    LoginResult[raldaDex.g[47]] = raldaDex.g[48];
                else
                    LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                if (ActionCancellation != null && !ActionCancellation.IsCancellationRequested)
                    ActionCancellation.Cancel();
            }
            if (IsBusy)
                return;
            if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(Ae1kz9z))
            {
                if (LoginResult.ContainsKey(raldaDex.g[580]))
                    LoginResult[raldaDex.g[580]] = Ae1kz9z;
                else
                    LoginResult.Add(raldaDex.g[580], Ae1kz9z);
                if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 0)
                    ReferenceNameGate.Release();
                AeQKqY = false;
            }
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>
        /// Asks the main window for a cell; the waiting text shows meanwhile. Only an answer that
        /// holds a sheet reference ('!') is returned.
        /// </summary>
        private async Task<string> WaitForMainWindowAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            string result = null;
            string previousStatus = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            var response = await HostWindow.PickCellAddress(false, cts);
            if (!string.IsNullOrEmpty(response) && response.Contains('!'))
                result = response;
            StatusText = previousStatus;
            return result;
        }

        /// <summary>
        /// The page's script-line builder (OK closes the page only when it returns true): writes
        /// into a fresh list, as "set name=value" lines, each setting the loader
        /// (GA4Reports.SavedParameters.razor.cs) reads back and the connector's runs read. Without an account
        /// the status names the gap; without a property nothing is written.
        /// </summary>
        private async Task<bool> BuildScriptLinesAsync()
        {
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            List<string> lines = new List<string>();
            void Add(string name, string value) => lines.Add(Ae6b7xKx + name + "=" + value);
            void AddAll(string name, IEnumerable<string> values)
            {
                // The labels the page shows carry the "» " and " †" marks the loader adds.
                foreach (string value in values)
                    Add(name, value.Replace("» ", string.Empty).Replace(" †", string.Empty));
            }

            if (!string.IsNullOrEmpty(Notes))
                Add(raldaDex.g[4870], Notes);

            // The account: a typed name (a formula), the default marker, or the chosen account.
            if (!string.IsNullOrEmpty(AccountValue))
            {
                Add(raldaDex.g[581], raldaDex.g[175]);
                Add(raldaDex.g[580], AccountValue);
            }
            else if (!string.IsNullOrEmpty(AccountName))
            {
                bool isDefault = (SelectedAccount != null && SelectedAccount.StartsWith('*')) || (Aeqxyv != null && Aeqxyv.StartsWith('*'));
                Add(raldaDex.g[580], isDefault ? "*" : AccountName);
            }
            else
            {
                StatusText = raldaDex.g[4855];
                return false;
            }

            // The property: a typed name (resolved when the step runs) or the chosen property.
            if (!string.IsNullOrEmpty(AeJwZ0z))
            {
                Add(raldaDex.g[3784], raldaDex.g[175]);
                Add(raldaDex.g[3783], AeJwZ0z);
            }
            else if (!string.IsNullOrEmpty(Ae5x6qvW))
            {
                Add(raldaDex.g[3783], Ae5x6qvW);
            }
            else
            {
                return false;
            }

            if (!string.IsNullOrEmpty(Aev6gv))
                Add(raldaDex.g[3788], Aev6gv);
            AddAll(raldaDex.g[3790], Aej5jG1q);
            Add(raldaDex.g[3789], string.Join(",", (await Aejjj()).Select(item => item.Id)));
            Add(raldaDex.g[2227], string.Join(",", (await AeK5xV()).Select(item => item.Id)));

            // The automatic period (custom mode), else the date settings of the range pickers.
            if (TimePeriodMode == 0 && !string.IsNullOrEmpty(Ae3kGQ))
            {
                Add(raldaDex.g[1414], Ae3kGQ);
            }
            else
            {
                if (AeW9v1v)
                {
                    if (AeJB6x1x == raldaDex.g[949] && AegQK is DateTime start) Add(raldaDex.g[949], start.ToString("yyyy-MM-dd"));
                    else if (AeJB6x1x == raldaDex.g[950]) Add(raldaDex.g[950], AekQG);
                    else if (AeJB6x1x == raldaDex.g[951]) Add(raldaDex.g[951], Ae2qbz5v);
                }
                if (AeV5vw)
                {
                    Add(raldaDex.g[789], Aey3q0z);
                    Add(raldaDex.g[961], Ae8xK4q);
                }
                if (Ae2qq8qy)
                {
                    if (AeXzGW == raldaDex.g[954] && AeQqWx is DateTime end) Add(raldaDex.g[954], end.ToString("yyyy-MM-dd"));
                    else if (AeXzGW == raldaDex.g[955]) Add(raldaDex.g[955], Aev6bg);
                    else if (AeXzGW == raldaDex.g[956]) Add(raldaDex.g[956], Ae0qGW4y);
                }
            }

            // The report type and its options, as the loader tests them (presence of the name).
            string reportType = null;
            if (Ae6j7k2xb == raldaDex.g[2889]) reportType = raldaDex.g[3826];
            else if (Ae6j7k2xb == raldaDex.g[2890]) reportType = raldaDex.g[3827];
            else if (Ae6j7k2xb == raldaDex.g[5980]) reportType = raldaDex.g[3828];
            if (reportType != null)
            {
                Add(reportType, raldaDex.g[175]);
                if (AeBKg) Add(raldaDex.g[3829], raldaDex.g[175]);
                if (Aexxx) Add(raldaDex.g[3830], raldaDex.g[175]);
                if (reportType == raldaDex.g[3828])
                {
                    if (AeqXXV == raldaDex.g[666]) Add(raldaDex.g[3832], Aejg8x.ToString("yyyy-MM-dd"));
                    else if (AeqXXV == raldaDex.g[206]) Add(raldaDex.g[3833], AeXy5v);
                    if (AeQbBJ == raldaDex.g[666]) Add(raldaDex.g[3834], Ae1kkV.ToString("yyyy-MM-dd"));
                    else if (AeQbBJ == raldaDex.g[206]) Add(raldaDex.g[3835], Ae4vj1b);
                }
            }

            // Filters, restrictions and sort entries.
            AddAll(raldaDex.g[3794], await Ae2x0vW());
            AddAll(raldaDex.g[3795], await Ae2xV8g());
            if (!string.IsNullOrEmpty(AeQ9xv4j))
                Add(raldaDex.g[734], AeQ9xv4j);
            AddAll(raldaDex.g[3796], await AeY8wg());

            // Cell options.
            if (!string.IsNullOrEmpty(Ae4qbWg))
                Add(raldaDex.g[3798], Ae4qbWg);
            if (Aej7k1xW == raldaDex.g[5983])
                Add(raldaDex.g[3799], raldaDex.g[175]);
            if (Aejbxv == raldaDex.g[962])
                Add(raldaDex.g[3800], raldaDex.g[175]);
            if (Ae1qX7x3b == raldaDex.g[5984])
                Add(raldaDex.g[3801], raldaDex.g[175]);

            StepLines = lines;
            return true;
        }

        /// <summary>True while a compatibility check (AeBG7q) runs.</summary>
        private bool compatibilityCheckRunning;

        /// <summary>
        /// AeBG7q as GA4ReportsRefresh and the list handler call it (not awaited): the check on
        /// the host window's token. AeBG7q(cts) calls it again once a reply is kept, so a check
        /// started while one runs returns at once instead of sending the request again.
        /// </summary>
        private async Task AeBG7q()
        {
            if (compatibilityCheckRunning)
                return;
            compatibilityCheckRunning = true;
            try
            {
                await AeBG7q(HostWindow.AebQxk);
            }
            finally
            {
                compatibilityCheckRunning = false;
            }
        }

        /// <summary>
        /// Loads the step's saved settings into the page (OnInitializedAsync of
        /// GA4Reports.SavedParameters.razor.cs, which takes the token): run when the page's lists are filled and
        /// after a field or filter change. The loader takes the step's lines and empties them when
        /// done, and it sets the account, property, dimensions and metrics from them, so it runs
        /// while there are lines to take: a field or filter change after that keeps the choices
        /// made on the page.
        /// </summary>
        private Task AeJKy8b(CancellationTokenSource cts)
        {
            if (Ae8kg5g5y == null || Ae8kg5g5y.Count == 0)
                return Task.CompletedTask;
            return OnInitializedAsync(cts.Token);
        }

        /// <summary>
        /// The chosen dimensions, then the chosen metrics, as the combined list (Ae6yY5y) the sort
        /// entries are picked from (as .9 and .5 fill it); the twin of the Ads page's
        /// LoadGalleryDirectionRetrieveAsync.
        /// </summary>
        private async Task AeQVZ8v()
        {
            List<PickerItem> dimensions = await Aejjj();
            List<PickerItem> metrics = await AeK5xV();
            Ae6yY5y.Clear();
            foreach (PickerItem item in dimensions)
                Ae6yY5y.Add(item);
            foreach (PickerItem item in metrics)
                Ae6yY5y.Add(item);
        }

        public DateTime Ae1kkV
        {
            get { return AexJ2y; }
            set
            {
                AexJ2y = value;
                OnPropertyChanged("Ae1kkV");
                if (!IsBusy) AeQbBJ = raldaDex.g[666];
            }
        }

        public bool Ae2qq8qy
        {
            get { return useEnd; }
            set
            {
                useEnd = value;
                OnPropertyChanged("Ae2qq8qy");
                if (value && AeW9v1v && AeV5vw) AeW9v1v = false;
            }
        }

        public string Ae3kGQ
        {
            get { return presetRange; }
            set { presetRange = value; OnPropertyChanged("Ae3kGQ"); }
        }

        public string Ae4qbWg
        {
            get { return AeqKQ6k; }
            // The equality check skips the change notification when the same value is assigned again.
            set { if (AeqKQ6k != value) { AeqKQ6k = value; OnPropertyChanged("Ae4qbWg"); } }
        }

        public string Ae4vj1b
        {
            get { return AeX7gw; }
            set { AeX7gw = value; OnPropertyChanged("Ae4vj1b"); if (!IsBusy) AeQbBJ = raldaDex.g[206]; }
        }

        public string Ae8xK4q
        {
            get { return Ae8jVQ; }
            set
            {
                Ae8jVQ = value;
                OnPropertyChanged("Ae8xK4q");
                if (!IsBusy && System.String.IsNullOrEmpty(value) == false) AeV5vw = true;
            }
        }

        public bool AeBKg
        {
            get { return Ae2vXX; }
            set { Ae2vXX = value; OnPropertyChanged("AeBKg"); }

        }

        public string AeJB6x1x
        {
            get { return startMode; }
            set
            {
                startMode = value;
                OnPropertyChanged("AeJB6x1x");
                // Each edit to a linked field marks its group only while IsBusy is false, so loading
                // stored settings with IsBusy set does not flip any flags or rewrite related fields.
                if (!IsBusy) AeW9v1v = true;
            }
        }

        public bool AeQKqY
        {
            get { return Aeqj8q3z; }
            set { if (value != Aeqj8q3z) { Aeqj8q3z = value; OnPropertyChanged("AeQKqY"); } }
        }

        public string AeQbBJ
        {
            get { return AeQ0kZ1j; }
            set { AeQ0kZ1j = value; OnPropertyChanged("AeQbBJ"); }
        }

        public DateTime? AeQqWx
        {
            get { return Ae2gvY; }
            set
            {
                Ae2gvY = value;
                OnPropertyChanged("AeQqWx");
                if (!IsBusy) AeXzGW = raldaDex.g[954];
            }
        }

        public bool AeV5vw
        {
            get { return useDuration; }
            set
            {
                useDuration = value;
                OnPropertyChanged("AeV5vw");
                if (value && AeW9v1v && Ae2qq8qy) AeW9v1v = false;
            }
        }

        public bool AeW9v1v
        {
            get { return useStart; }
            set
            {
                useStart = value;
                OnPropertyChanged("AeW9v1v");
                // AeW9v1v, AeV5vw and Ae2qq8qy are never all true after one of these setters runs.
                // Turning on AeW9v1v or AeV5vw while the other two are on clears the other of that
                // pair. Turning on Ae2qq8qy clears AeW9v1v.
                if (value && AeV5vw && Ae2qq8qy) AeV5vw = false;
            }
        }

        public string AeXy5v
        {
            get { return AeJ5bv; }
            set { AeJ5bv = value; OnPropertyChanged("AeXy5v"); if (!IsBusy) AeqXXV = raldaDex.g[206]; }
        }

        public string AeXzGW
        {
            get { return Ae5jYZJ; }
            set
            {
                Ae5jYZJ = value;
                OnPropertyChanged("AeXzGW");
                if (value.Contains(raldaDex.g[6185])) AeqY7yB = true;
                if (!IsBusy) Ae2qq8qy = true;
            }
        }

        public string[] AeYgj
        {
            get { return AeBXz; }
            set { AeBXz = value; OnPropertyChanged("AeYgj"); }
        }

        public DateTime? AegQK
        {
            get { return startOnDate; }
            set
            {
                startOnDate = value;
                OnPropertyChanged("AegQK");
                if (!IsBusy) AeJB6x1x = raldaDex.g[949];
            }
        }

        public string Aej7k1xW
        {
            get { return AeJq3qJ; }
            set { if (AeJq3qJ != value) { AeJq3qJ = value; OnPropertyChanged("Aej7k1xW"); } }
        }

        public DateTime Aejg8x
        {
            get { return Aeq2g1b; }
            set
            {
                Aeq2g1b = value;
                OnPropertyChanged("Aejg8x");
                if (IsBusy == false) AeqXXV = raldaDex.g[666];
            }
        }

        public string Aejqb
        {
            get { return Aeq2vg; }
            set { if (Aeq2vg != value) { Aeq2vg = value; OnPropertyChanged("Aejqb"); } }
        }

        public string AekQG
        {
            get { return AeXQK; }
            set
            {
                AeXQK = value;
                OnPropertyChanged("AekQG");
                // Contains throws when the value is null, so this setter must never be given null. The
                // same holds for AeXzGW.
                if (value.Contains(raldaDex.g[6185])) AeqY7yB = true;
                if (!IsBusy) AeJB6x1x = raldaDex.g[950];
            }
        }

        public string AeqXXV
        {
            get { return Ae8q1zWk; }
            set { Ae8q1zWk = value; OnPropertyChanged("AeqXXV"); }
        }

        public string Aev6bg
        {
            get { return Ae8k5b5k; }
            set
            {
                Ae8k5b5k = value;
                OnPropertyChanged("Aev6bg");
                if (!IsBusy && System.String.IsNullOrEmpty(value) == false) AeXzGW = raldaDex.g[955];
            }
        }

        public bool Aexxx
        {
            get { return AeJ1k3k; }
            set { AeJ1k3k = value; OnPropertyChanged("Aexxx"); }

        }

        public string Aey3q0z
        {
            get { return Ae9vKW; }
            set
            {
                Ae9vKW = value;
                OnPropertyChanged("Aey3q0z");
                if (!IsBusy && System.String.IsNullOrEmpty(value) == false) AeV5vw = true;
            }
        }


        /// <summary>
        /// Fills and returns the shared LoginResult dictionary, so each call wipes the previous result.
        /// Every path that sets AeQKqY to true also sets it back to false before returning, including
        /// the exception path.
        /// </summary>
        private async Task<Dictionary<string, string>> Aeqk4q0w(string siteUrl, string pagePath, CancellationTokenSource cts)
        {
            LoginResult.Clear();
            // A missing or already cancelled token source returns the empty dictionary before AeQKqY
            // is touched.
            if (cts == null || cts.IsCancellationRequested)
                return LoginResult;

            Dictionary<string, string> query = AnalyticsAccounts.BuildAuthorizationRequest();

            // Both g[46] and g[39] must be present in the query settings. Otherwise the call reports
            // g[4862] under g[47] and never runs the query.
            if (!query.ContainsKey(g[46]) || !query.ContainsKey(g[39]))
            {
                LoginResult.Add(g[47], g[4862]);
                AeQKqY = false;
                return LoginResult;
            }

            // Only one leading '*' is dropped from the site value.
            if (siteUrl != null && siteUrl.StartsWith('*')) siteUrl = siteUrl.Substring(1);
            // The encoded page path is appended to the existing g[46] entry, after the g[4863]
            // separator, rather than replacing it.
            if (!string.IsNullOrEmpty(pagePath))
                query[g[46]] = query[g[46]] + g[4863] + UrlEncode(pagePath, AnalyticsAccounts.UrlEncodeOption);

            try
            {
                AeQKqY = true;
                await Aeqv4v1x(query, siteUrl, pagePath, cts);

            }
            catch (Exception ex)
            {
                // Clearing first means a partly filled result is replaced by the single exception
                // message.
                LoginResult.Clear();
                LoginResult.Add(g[47], "!Exception " + g[6145] + MessageSeparator + ex?.Message);
            }

            // A run that added nothing still returns one g[47] entry, so callers never get an empty
            // dictionary from a completed run.
            if (LoginResult.Count == 0)
            {
                LoginResult.Add(g[47], g[48]);
            }

            AeQKqY = false;
            return LoginResult;
        }

        /// <summary>
        /// True when any non-empty token starts with the prefix Ae6b7xKx, then name, then "=".
        /// Comparing with "=" attached stops a name from matching a longer name that begins with it.
        /// </summary>
        internal bool HasArgument(string name)
        {
            foreach (var token in StepLines)
            {
                if (!string.IsNullOrEmpty(token))
                    if (token.StartsWith(Ae6b7xKx + name + "="))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// True only when the first matching token ends with g[175]. A later token with the same name
        /// is never looked at, and a missing name reads the same as a false value.
        /// </summary>
        internal bool BoolValue(string name)    // equals Y/N
        {
            foreach (var token in StepLines)
            {
                if (!string.IsNullOrEmpty(token))
                    if (token.StartsWith(Ae6b7xKx + name + "="))
                    {
                        if (token.EndsWith(g[175])) return true;
                        return false;
                    }
            }
            return false;
        }

        /// <summary>
        /// Returns the text after the first '=' of the first matching token, so a value may itself
        /// contain '='. Returns an empty string for "name=" and null when no token matches.
        /// </summary>
        internal string StringValue(string name)    //  equals string value
        {
            foreach (var token in StepLines)
            {
                if (!string.IsNullOrEmpty(token))
                    if (token.StartsWith(Ae6b7xKx + name + "="))
                        return token.Substring(token.IndexOf('=') + 1);
            }
            return null;
        }

        /// <summary>
        /// Collects the text after the first '=' of every matching token, in token order. The list is
        /// empty, never null, when nothing matches, so a repeated name adds one entry per occurrence.
        /// </summary>
        internal List<string> MultiValue(string name)    //  equals string value
        {
            List<string> values = new List<string>();
            foreach (var token in StepLines)
            {
                if (!string.IsNullOrEmpty(token))
                    if (token.StartsWith(Ae6b7xKx + name + "="))
                        values.Add(token.Substring(token.IndexOf('=') + 1));
            }
            return values;
        }

        /// <summary>
        /// Returns the date of the first token named name in "yyyy-MM-dd" form, read with the invariant
        /// culture so local date settings have no effect. Returns the current time when the name is
        /// absent or the text does not parse.
        /// </summary>
        internal DateTime DateValue(string name)
        {
            var xr = DateTime.Now;
            foreach (var token in StepLines)
            {
                if (!string.IsNullOrEmpty(token))
                    if (token.StartsWith(Ae6b7xKx + name + "="))
                    {
                        // On a parse failure TryParseExact sets the out value to DateTime.MinValue, so
                        // the next line restores the current time. Only the first matching token is
                        // used, even if it fails, because both paths break out of the loop.
                        if (DateTime.TryParseExact(token.Substring(token.IndexOf('=') + 1), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out xr))
                            break;
                        xr = DateTime.Now;              // failed
                        break;
                    }
            }
            return xr;
        }


        /// <summary>
        /// Prefers the grid's current data over the stored list when the grid exists; a null data
        /// list from the grid yields an empty list rather than falling back to the stored one.
        /// </summary>
        private async Task<List<PickerItem>> Aejjj()
        {
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            // The chosen dimensions: .9 puts the dimension presets into AeGzJ and the list box
            // Ae0yXq, .8 adds a picked dimension to Ae0yXq and reads it back through here. Copied
            // so the returned list can be changed without touching the stored collection.
            var items = AeGzJ.ToList();
            if (Ae0yXq != null)
            {
                var dataList = Ae0yXq.GetDataList();
                if (dataList == null)
                {
                    items = new List<PickerItem>();
                }
                else
                {
                    items = dataList.ToList();
                }
            }
            return items;
        }

        /// <summary>
        /// Same rule as the item variant: the grid's data wins when the grid exists, and null from
        /// it means an empty result.
        /// </summary>
        private async Task<List<string>> AeY8wg()
        {
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            var values = AeJzXY.ToList();
            if (Ae0qyxq != null)
            {
                var dataList = Ae0qyxq.GetDataList();
                if (dataList == null)
                {
                    values = new List<string>();
                }
                else
                {
                    values = dataList.ToList();
                }
            }
            return values;
        }


        string Ae4wQ
        {
            get { return AevW; }
            set { if (value != AevW) { AevW = value; OnPropertyChanged("Ae4wQ"); } }
        }

        string Ae4j3x7qQ
        {
            get { return Ae7jzg7b; }
            set { if (value != Ae7jzg7b) { Ae7jzg7b = value; OnPropertyChanged("Ae4j3x7qQ"); } }
        }

        bool AeXJw
        {
            get { return Ae2jk6q; }
            set { if (value != Ae2jk6q) { Ae2jk6q = value; OnPropertyChanged("AeXJw"); } }
        }

        string Ae1kz9z
        {
            get { return AexZK; }
            set { if (value != AexZK) { AexZK = value; OnPropertyChanged("Ae1kz9z"); } }
        }

        string Aewj
        {
            get { return Aev5g; }
            set { if (value != Aev5g) { Aev5g = value; OnPropertyChanged("Aewj"); } }
        }

        bool AeXJg
        {
            get { return Aejkj; }
            set { if (value != Aejkj) { Aejkj = value; OnPropertyChanged("AeXJg"); } }
        }

        /// <summary>
        /// Signs in: opens the browser on the authorization url, waits for the service's answer,
        /// then for the reference name the user confirms. The result goes to LoginResult; g[47]
        /// marks a stop.
        /// </summary>
        private async Task Aeqv4v1x(Dictionary<string, string> settings, string accountName, string accountId, CancellationTokenSource cts)
        {
            if (cts == null || cts.IsCancellationRequested) return;

            string url = settings[raldaDex.g[46]];
            Ae4wQ = raldaDex.g[4860];
            AeXJw = true;
            Ae4j3x7qQ = url;
            Aewj = raldaDex.g[4861];
            AeXJg = false;
            Ae1kz9z = string.IsNullOrEmpty(accountName) ? null : accountName;

            raldaDex.OpenUrl(url);
            await InvokeAsync(StateHasChanged);

            LoginResult = await AnalyticsAccounts.CompleteAuthorizationAsync(settings, cts).ConfigureAwait(false);
            if (LoginResult.ContainsKey(raldaDex.g[47]))
                return;

            Ae4wQ = raldaDex.g[4861];
            AeXJw = false;
            Ae4j3x7qQ = raldaDex.g[4865];
            Aewj = raldaDex.g[4860];
            AeXJg = true;

            if (!string.IsNullOrEmpty(accountName))
            {
                LoginResult[raldaDex.g[580]] = accountName;
                if (!string.IsNullOrEmpty(accountId))
                    LoginResult[raldaDex.g[33]] = accountId;
                return;
            }
            if (!string.IsNullOrEmpty(accountId))
            {
                LoginResult[raldaDex.g[33]] = accountId;
                Ae1kz9z = accountId;
            }
            else
            {
                accountId = await AnalyticsAccounts.GetUserInfoAsync(LoginResult, cts).ConfigureAwait(false);
                if (!string.IsNullOrEmpty(accountId))
                {
                    LoginResult[raldaDex.g[33]] = accountId;
                    Ae1kz9z = accountId;
                }
            }
            if (string.IsNullOrEmpty(Ae1kz9z))
                Ae1kz9z = raldaDex.g[181];

            try
            {
                try
                {
                    // A leftover release would let the wait pass at once.
                    if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 1)
                        ReferenceNameGate = new SemaphoreSlim(0, 1);
                    if (!raldaDex.Ae8xbQZ)
                        await raldaDex.Ae6k6q7zK;
                    IsBusy = false;
                    StateHasChanged();
                    if (ReferenceNameGate != null)
                        await ReferenceNameGate.WaitAsync(cts.Token);
                }
                catch { }
            }
            finally
            {
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }

            if (cts == null || cts.IsCancellationRequested)
            {
                LoginResult[raldaDex.g[47]] = raldaDex.g[48];
            }
            else if (!LoginResult.ContainsKey(raldaDex.g[47]))
            {
                accountName = Ae1kz9z?.Trim();
                if (string.IsNullOrWhiteSpace(accountName))
                    accountName = raldaDex.g[181];
                LoginResult[raldaDex.g[580]] = accountName;
            }
        }
    }
}
