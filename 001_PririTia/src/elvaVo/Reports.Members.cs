using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.elvaVo
{
    /// <summary>
    /// State and helpers of the LinkedIn Ads report page that its pieces use and that the page's
    /// markup (not in the source) declared. Reports.razor.cs (the OK handler and line builder)
    /// reaches the page under the names of another version (Params, JsonData, AccountId, …);
    /// those names join the page's own members here.
    /// </summary>
    public partial class Reports
    {
        #region page, popup and busy state

        [Inject]
        private NavigationManager nm { get; set; }

        private string PageKey;

        /// <summary>The popup window hosting this page.</summary>
        private PopupWindow HostWindow;

        /// <summary>The argument lines of the step being edited.</summary>
        private List<string> StepLines = new List<string>();

        /// <summary>The page's idle description; the status line returns to it after each action.</summary>
        private static readonly string description = string.Empty;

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

        /// <summary>The first render loads the fields, the accounts and the step's saved choices (Ae5wbkRP).</summary>
        protected override Task OnAfterRenderAsync(bool firstRender) => Ae5wbkRP(firstRender);

        #endregion

        #region selections

        /// <summary>The step's notes (g[4872]), the login account's typed value or cell reference, its key and list entry.</summary>
        private string Notes;
        private string AccountValue;
        private string AccountName;
        private string SelectedAccount;
        /// <summary>Ad account: the key the filter lists are read for, the resolved and chosen values, its typed value or cell reference (AeJg3xj).</summary>
        private string Ae5q5kQG;
        private string Aexk5xG;
        private string Aeqb4z0k = string.Empty;
        private string AeQ9vX;
        private string Ae0qv3k;
        private string AeJg3xj;
        /// <summary>Actions the chosen template sets for the custom and filter steps.</summary>
        private string Aejqb;
        private string Ae4x1vZ;

        /// <summary>Date rules: preset mode (0) or start / duration / end rules.</summary>
        private int TimePeriodMode;
        private string Ae3kGQ;
        private bool AeW9v1v;
        private string AeJB6x1x;
        private DateTime? AegQK;
        private string AekQG;
        private string Ae2qbz5v;
        private bool AeV5vw;
        private string Aey3q0z;
        private string Ae8xK4q;
        private bool Ae2qq8qy;
        private string AeXzGW;
        private DateTime? AeQqWx;
        private string Aev6bg;
        private string Ae0qGW4y;

        private Item PickedDimension;
        private int[] AeJ7b2v1z = new int[1];

        /// <summary>Account names of the token store, ad accounts, campaign groups, campaigns, creatives.</summary>
        private List<string> AccountNames = new List<string>();
        private ObservableCollection<Item> Aejy5qg = new ObservableCollection<Item>();
        private ObservableCollection<Item> Ae5jgvG = new ObservableCollection<Item>();
        private ObservableCollection<Item> Aex3q1yW = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeJgw2x = new ObservableCollection<Item>();

        /// <summary>Available dimension and metric fields, chosen dimensions and metrics.</summary>
        private ObservableCollection<Item> OfferedMetrics = new ObservableCollection<Item>();
        private ObservableCollection<Item> OfferedDimensions = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeGzJ = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeQx3q1y = new ObservableCollection<Item>();

        /// <summary>The sort column list: the chosen dimensions and metrics (AeQVZ8v).</summary>
        private ObservableCollection<Item> Ae6yY5y = new ObservableCollection<Item>();

        /// <summary>The list boxes and the drop-down of the markup (@ref).</summary>
        private SfListBox<string[], Item> Ae0yXq;
        private SfListBox<string[], Item> AeQZw4q;
        private SfDropDownList<string, Item> Ae3x1wy;

        #endregion

        #region sign-in panel

        private string Ae4wQ;
        private bool AeXJw;
        private string Ae4j3x7qQ;
        private string Aewj;
        private bool AeXJg;
        private string Ae1kz9z;
        private bool AeQKqY;
        private Dictionary<string, string> LoginResult = new Dictionary<string, string>();
        private CancellationTokenSource ActionCancellation;
        private SemaphoreSlim ReferenceNameGate = new SemaphoreSlim(0, 1);

        /// <summary>
        /// Signs an account in (or again, with its stored secret) through the sign-in panel and
        /// returns the result map: the account under g[580], or an error under g[47].
        /// </summary>
        private async Task<Dictionary<string, string>> Aeqk4q0w(string accountName, string secret, CancellationTokenSource cts)
        {
            Dictionary<string, string> settings = OAuthTokenManager.CreateAuthorizationRequest();
            if (!settings.ContainsKey(raldaDex.g[46]))
            {
                return new Dictionary<string, string> { { raldaDex.g[47], raldaDex.g[4862] } };
            }
            AeQKqY = true;
            try
            {
                await Ae5wbkeh(cts, settings, accountName, null);
            }
            finally
            {
                AeQKqY = false;
            }
            return LoginResult;
        }

        #endregion

        #region lists

        /// <summary>Reloads the account names of the store; the first one comes back without its '*'.</summary>
        private string LoadAccountNames()
        {
            AccountNames.Clear();
            List<string> names = OAuthTokenManager.GetUserNames();
            foreach (string name in names)
            {
                AccountNames.Add(name);
            }
            if (names.Count > 0)
            {
                return names[0].StartsWith('*') ? names[0].Substring(1) : names[0];
            }
            return null;
        }

        private static async Task AeFill(ObservableCollection<Item> list, Task<Dictionary<string, string>> query)
        {
            list.Clear();
            Dictionary<string, string> result = await query;
            foreach (string key in result.Keys)
            {
                list.Add(new Item(key, result[key]));
            }
        }

        /// <summary>Ad accounts of the signed-in account.</summary>
        private Task Ae3wZz(CancellationTokenSource cts)
            => AeFill(Aejy5qg, Connector.AeQueryList(AccountName, Connector.AeAccountsPath, cts));

        /// <summary>Campaign groups of the chosen ad account.</summary>
        private Task AekY7x(CancellationTokenSource cts)
            => AeFill(Ae5jgvG, Connector.AeQueryList(AccountName, Connector.AeAccountPath + Ae5q5kQG + Connector.AeCampaignGroupsPath, cts));

        /// <summary>Campaigns of the chosen ad account.</summary>
        private Task Ae8qB(CancellationTokenSource cts)
            => AeFill(Aex3q1yW, Connector.AeQueryList(AccountName, Connector.AeAccountPath + Ae5q5kQG + Connector.AeCampaignsPath, cts));

        /// <summary>Creatives of the ad account chosen in the list (AeQ9vX, else the current one).</summary>
        private Task Aebk(CancellationTokenSource cts)
            => AeFill(AeJgw2x, Connector.AeQueryList(AccountName, Connector.AeAccountPath + (AeQ9vX ?? Ae5q5kQG) + Connector.AeCreativesPath, cts));

        /// <summary>A typed ad account value: a reference is read from the workbook first.</summary>
        private async Task<string> Ae5qGxG(string value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(value)) return value;
            AeJg3xj = value;
            return await HostWindow.ResolveInput(value, cts);
        }

        /// <summary>
        /// A chosen or typed account: '*' is the default one, else the value is resolved; its ad
        /// accounts load. An entry of the store's list stays the list's choice (and the typed value
        /// is cleared); any other value (a typed name or a cell reference) leaves the list unchosen.
        /// </summary>
        private async Task Aejq1jg(string value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(value)) return;
            SelectedAccount = AccountNames.Contains(value) ? value : null;
            if (SelectedAccount != null) AccountValue = null;
            if (value.StartsWith('*'))
            {
                AccountName = OAuthTokenManager.GetDefaultUser();
            }
            else
            {
                AccountName = await HostWindow.ResolveInput(value, cts);
            }
            await Ae3wZz(cts);
        }

        /// <summary>Asks the main window for a cell reference; an error text comes back, else null.</summary>
        private async Task<string> WaitForMainWindowAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string saved = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            string response = await HostWindow.PickCellAddress(false, cts);
            StatusText = saved;
            return !string.IsNullOrEmpty(response) && response.Contains('!') ? response : null;
        }

        /// <summary>
        /// Chosen dimensions: the list box's items, else the kept list (AddSelectedItem checks a new
        /// field against them and copies them back into AeGzJ).
        /// </summary>
        private async Task<List<Item>> Aejjj()
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            List<Item> items = AeGzJ.ToList();
            if (Ae0yXq != null)
            {
                IEnumerable<Item> list = Ae0yXq.GetDataList();
                items = list != null ? list.ToList() : new List<Item>();
            }
            return items;
        }

        /// <summary>
        /// The chosen fields changed: the sort column list (Ae6yY5y) is rebuilt from the chosen
        /// dimensions, then the chosen metrics, as the sibling report pages rebuild theirs.
        /// </summary>
        private async Task AeQVZ8v()
        {
            List<Item> dimensions = await Aejjj();
            List<Item> metrics = await AeK5xV();
            Ae6yY5y.Clear();
            foreach (Item item in dimensions)
                Ae6yY5y.Add(item);
            foreach (Item item in metrics)
                Ae6yY5y.Add(item);
        }

        /// <summary>
        /// A metric picked in the metrics list joins the chosen metrics unless one with the same key
        /// is there; the sort column list follows (as AddSelectedItem does for a dimension).
        /// </summary>
        private async Task OnMetricSelected(SelectEventArgs<Item> args)
        {
            if (args?.ItemData == null) return;
            List<Item> chosen = await AeK5xV();
            if (!chosen.Any(item => item.Key == args.ItemData.Key))
            {
                AeQx3q1y.Add(args.ItemData);
            }
            await AeQVZ8v();
        }

        /// <summary>Chosen metrics: the list box's items, else the kept list.</summary>
        private async Task<List<Item>> AeK5xV()
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            List<Item> items = AeQx3q1y.ToList();
            if (AeQZw4q != null)
            {
                IEnumerable<Item> list = AeQZw4q.GetDataList();
                items = list != null ? list.ToList() : new List<Item>();
            }
            return items;
        }

        /// <summary>
        /// Restores the page from a saved step's lines (in the form BuildScriptLinesAsync/Validate writes them):
        /// the account, the ad account and the chosen fields.
        /// </summary>
        private async Task Ae7qWKb(List<string> arguments, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return;
            StepLines = arguments ?? new List<string>();
            foreach (string line in StepLines)
            {
                if (string.IsNullOrEmpty(line)) continue;
                if (line.StartsWith(raldaDex.g[2824]))
                {
                    await Aejq1jg(line.Substring(raldaDex.g[2824].Length), cts);
                }
                else if (line.StartsWith(raldaDex.g[4872]))
                {
                    Notes = line.Substring(raldaDex.g[4872].Length);
                }
                else if (line.StartsWith(raldaDex.g[4884]))
                {
                    Aeqb4z0k = line.Substring(raldaDex.g[4884].Length);
                    Ae5q5kQG = Aeqb4z0k;
                }
                else if (line.StartsWith(raldaDex.g[5611]))
                {
                    string field = line.Substring(raldaDex.g[5611].Length);
                    Item item = new Item(field, Connector.DisplayNameFromCamelCase(field));
                    if (Connector.FieldKinds.TryGetValue(field, out string kind) && kind == raldaDex.g[6108]) AeQx3q1y.Add(item);
                    else AeGzJ.Add(item);
                }
            }
            if (!string.IsNullOrEmpty(Ae5q5kQG))
            {
                await AekY7x(cts);
                await Ae8qB(cts);
            }
            await AeQVZ8v();
        }

        #endregion

        #region the other version's names (Reports.razor.cs)

        /// <summary>The popup window as the other version's handlers use it.</summary>
        private PopupParams Params => new PopupParams(this);

        private sealed class PopupParams
        {
            private readonly Reports page;

            internal PopupParams(Reports page)
            {
                this.page = page;
            }

            internal CancellationTokenSource TokenSource => page.HostWindow.AebQxk;

            internal List<string> JsonData
            {
                get => page.HostWindow.ResultLines;
                set => page.HostWindow.ResultLines = value;
            }

            /// <summary>Hands the lines back and closes the popup.</summary>
            internal Task GetMetaData() => page.HostWindow.FinishPage();
        }

        /// <summary>Cancellable scope over the popup's source (CancelScope) under the other version's name.</summary>
        private sealed class TokenScope : IDisposable
        {
            private readonly CancelScope scope;

            internal TokenScope(CancellationTokenSource cts)
            {
                scope = new CancelScope(cts);
            }

            internal CancellationTokenSource TokenSource => scope.AebQxk;

            public void Dispose() => scope.Dispose();
        }

        private string Description { get => StatusText; set => StatusText = value; }
        private List<string> JsonData { get => StepLines; set => StepLines = value; }
        private bool IsCustomReport => AeQKqY;
        private Dictionary<string, string> ExportProgress => LoginResult;
        private CancellationTokenSource HttpCancelTokenSource => ActionCancellation;

        private string AccountId => Notes;
        private string CampaignGroupId => AccountValue;
        private string CampaignGroupIds => AccountName;
        private string CampaignId => AeJg3xj;
        private string CampaignIds => Aeqb4z0k;
        private ObservableCollection<Item> DataSource => AeGzJ;
        private SfListBox<string[], Item> DataSourceBox => Ae0yXq;
        private Task<List<Item>> GetMetricDataSource() => AeK5xV();

        private int DateRangeMode => TimePeriodMode;
        private string SelectedDateRange => Ae3kGQ;
        private bool UseStartDate => AeW9v1v;
        private string StartDateType => AeJB6x1x;
        private DateTime? StartDate => AegQK;
        private string StartDateDaysAgo => AekQG;
        private string StartDateExpression => Ae2qbz5v;
        private bool UseDuration => AeV5vw;
        private string DurationCount => Aey3q0z;
        private string DurationUnit => Ae8xK4q;
        private bool UseEndDate => Ae2qq8qy;
        private string EndDateType => AeXzGW;
        private DateTime? EndDate => AeQqWx;
        private string EndDateDaysAgo => Aev6bg;
        private string EndDateExpression => Ae0qGW4y;

        /// <summary>
        /// The filters of the report (the chosen campaign group, campaign and creative ids, empty
        /// for none), the sort column and its direction (g[906] ascending, g[907] descending).
        /// </summary>
        private string DefaultLoc = string.Empty;
        private string AccountLoc = string.Empty;
        private string CampaignIdLoc = string.Empty;
        private string CreativeIdLoc = string.Empty;
        private string OutputLoc;
        private string SelectedTypeLoc;

        /// <summary>The ad account picked in its list (OnSelected): the key its filter lists are read for.</summary>
        private string SelectedDimension { get => Ae5q5kQG; set => Ae5q5kQG = value; }

        /// <summary>The filter lists of the chosen ad account: its campaign groups, campaigns and creatives.</summary>
        private async Task GetAccountRows(CancellationTokenSource cts)
        {
            await AekY7x(cts);
            await Ae8qB(cts);
            await Aebk(cts);
        }

        /// <summary>The preset ranges the line builder knows (Validate), offered by the preset list.</summary>
        private List<string> DatePresets => new List<string> { raldaDex.g[423], raldaDex.g[424], raldaDex.g[2211], raldaDex.g[4879], raldaDex.g[4880], raldaDex.g[2217], raldaDex.g[427], raldaDex.g[5677], raldaDex.g[5679], raldaDex.g[5680], raldaDex.g[6111] };

        #endregion
    }
}
