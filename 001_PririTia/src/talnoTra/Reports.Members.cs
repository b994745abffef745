using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.talnoTra
{
    /// <summary>
    /// State and helpers of the Microsoft Advertising report page that its pieces use and that the
    /// page's markup (not in the source) declared. Several pieces reach the same job under the
    /// name of their own version; those names forward to the page's member here.
    /// </summary>
    public partial class Reports
    {
        #region page and popup

        [Inject]
        private NavigationManager nm { get; set; }

        /// <summary>Address of this page, the key of its popup window.</summary>
        private string PageKey;

        /// <summary>The popup window hosting this page: its cancellation source, argument lines and close.</summary>
        private PopupWindow HostWindow;

        /// <summary>The argument lines of the step being edited; rebuilt by BuildScriptLinesAsync on OK.</summary>
        private List<string> StepLines = new List<string>();

        /// <summary>The page's idle description; the status line returns to it after each action.</summary>
        private string description = string.Empty;

        /// <summary>Status line.</summary>
        private string StatusText;

        /// <summary>Entry of the campaign and ad-group lists that stands for "no filter".</summary>
        private readonly string AeVwG1k = string.Empty;

        /// <summary>The first render loads the lists and the step's saved choices (RefreshAsync).</summary>
        protected override Task OnAfterRenderAsync(bool firstRender) => RefreshAsync(firstRender);

        #endregion

        #region backing fields of the page's properties

        private bool AeV6jx2z;
        private bool useStart;
        private bool useDuration;
        private bool useEnd;
        private string Aeqxyv;
        private string AejGZW;
        private string AeQxGb;
        private string AeQJ9qj;
        private string AejGQJ;
        private string AeQV8kj;
        private string AeJbGz;
        private string AeXWw;
        private string AeY8g;
        private string AeQ1x9wq;
        private string presetRange;
        private string startMode;
        private DateTime? startOnDate;
        private string AeXQK;
        private string Aeq4x9gY;
        private string Ae9vKW;
        private string Ae8jVQ;
        private string Ae5jYZJ;
        private DateTime? Ae2gvY;
        private string Ae8k5b5k;
        private string AeqyJy;

        #endregion

        #region selections

        /// <summary>Account (token) the report is read with.</summary>
        private string AccountName;
        /// <summary>Customer id, ad account id, campaign id and ad group id.</summary>
        private string Ae2x0yBX;
        private string Aexk5xG;
        private string AexyBq;
        private string Ae5k3zW5w;
        /// <summary>Reference text of the cell the campaign/ad group filter is read from.</summary>
        private string AeX6jzX;
        private string AeqYBZ;
        private string AeQ3vXq;
        private string AejG6zg;
        /// <summary>Output option line (g[4887]), and the step's notes (read as g[4870]).</summary>
        private string AeBbZ;
        private string Notes;
        /// <summary>Report option switches set per report type by LoadReportColumns.</summary>
        private bool Ae5q1vB4x = true;
        private bool AeJvBY = true;
        private bool AejYBy = true;

        /// <summary>Selected sort field (by label) and its direction for a new header line.</summary>
        private string Ae2v3yY;
        private string Ae3k8xZ;

        private Item PickedDimension;
        private Item AeqjK;
        private string[] AeYgj;

        /// <summary>Account names of the token store, customers, ad accounts, campaigns and ad groups.</summary>
        private List<string> AccountNames = new List<string>();
        private ObservableCollection<Item> AeJgw2x = new ObservableCollection<Item>();
        private ObservableCollection<Item> Aejy5qg = new ObservableCollection<Item>();
        private ObservableCollection<Item> Ae5jgvG = new ObservableCollection<Item>();
        private ObservableCollection<Item> Aex3q1yW = new ObservableCollection<Item>();

        /// <summary>Columns of the report type (Connector.AeXjyQ), the available segment and metric
        /// columns, the chosen segments and metrics, the query parameter and header lines.</summary>
        private List<ReportField> Ae9k9kx9w = new List<ReportField>();
        private ObservableCollection<Item> OfferedDimensions = new ObservableCollection<Item>();
        private ObservableCollection<Item> OfferedMetrics = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeGzJ = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeQx3q1y = new ObservableCollection<Item>();
        private List<string> AeQ6bXG = new List<string>();
        private List<string> AeJzXY = new List<string>();

        /// <summary>The list boxes and the drop-down of the markup (@ref).</summary>
        private SfListBox<string[], Item> Ae0yXq;
        private SfListBox<string[], Item> AeQZw4q;
        private SfListBox<string[], string> Ae0qyxq;
        private SfListBox<string[], string> Ae3q3k4zq;
        private SfDropDownList<string, Item> AeB9jK;

        /// <summary>The report types the page offers (Aeqj2bY), as the code names them.</summary>
        private ObservableCollection<Item> Ae0qzyk = new ObservableCollection<Item>();
        private List<ReportType> Ae8xxb1v => new List<string> { raldaDex.g[1464], raldaDex.g[1510], raldaDex.g[1519], raldaDex.g[4939], raldaDex.g[4946], raldaDex.g[4950] }
            .Select(id => new ReportType { Id = id, Name = raldaDex.DisplayNameFromSnakeCase(id) }).ToList();

        private class ReportType
        {
            internal string Id { get; set; }
            internal string Name { get; set; }
        }

        /// <summary>The preset time periods (the primary date ranges of BuildScriptLinesAsync) the three period
        /// selectors accept when a saved step is restored.</summary>
        private List<string> Ae0q2q0jG => new List<string> { raldaDex.g[423], raldaDex.g[424], raldaDex.g[2211], raldaDex.g[4879], raldaDex.g[4880], raldaDex.g[2217] };
        private List<string> Ae9g3g8z => Ae0q2q0jG;
        private List<string> AeQk7kW => Ae0q2q0jG;

        #endregion

        #region sign-in panel

        /// <summary>Colours and texts of the two sign-in steps, the sign-in address and the name box.</summary>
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
        private int[] AeJ7b2v1z = new int[1];

        #endregion

        #region the step's argument lines ("set name=value")

        internal bool HasArgument(string name)
        {
            foreach (string line in StepLines)
            {
                if (!string.IsNullOrEmpty(line) && line.StartsWith(SetPrefix + name + EqualsSign))
                    return true;
            }
            return false;
        }

        /// <summary>The first matching line decides: true only when it ends with g[175].</summary>
        internal bool BoolValue(string name)
        {
            foreach (string line in StepLines)
            {
                if (!string.IsNullOrEmpty(line) && line.StartsWith(SetPrefix + name + EqualsSign))
                    return line.EndsWith(raldaDex.g[175]);
            }
            return false;
        }

        /// <summary>Value after the first '=' of the first matching line, or null.</summary>
        internal string StringValue(string name)
        {
            foreach (string line in StepLines)
            {
                if (!string.IsNullOrEmpty(line) && line.StartsWith(SetPrefix + name + EqualsSign))
                    return line.Substring(line.IndexOf(EqualsSign) + 1);
            }
            return null;
        }

        /// <summary>Values of every matching line, in order.</summary>
        internal List<string> MultiValue(string name)
        {
            List<string> values = new List<string>();
            foreach (string line in StepLines)
            {
                if (!string.IsNullOrEmpty(line) && line.StartsWith(SetPrefix + name + EqualsSign))
                    values.Add(line.Substring(line.IndexOf(EqualsSign) + 1));
            }
            return values;
        }

        /// <summary>A date value of the step (written yyyy-MM-dd by BuildScriptLinesAsync), or null.</summary>
        private DateTime? DateValue(string name)
        {
            string value = StringValue(name);
            if (!string.IsNullOrEmpty(value) && DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                return date;
            if (!string.IsNullOrEmpty(value) && DateTime.TryParse(value, out date))
                return date;
            return null;
        }

        /// <summary>Empties the query parameter and header lines before a saved step refills them.</summary>
        private void Aeqw3vY()
        {
            AeQ6bXG.Clear();
            AeJzXY.Clear();
        }

        #endregion

        #region other names of the page's own members

        private Task AeQZj1y(CancellationTokenSource cts) => LoadCustomersAsync(cts);

        private Task AeGqv(CancellationTokenSource cts) => LoadAccountsAsync(cts);

        private Task AeQZj8b(CancellationTokenSource cts) => LoadCampaignsAsync(cts);

        private Task Ae5qGxG(string value, CancellationTokenSource cts) => ChangeTokenTaskAsync(value, cts);

        private Task Aejq1jg(string value, CancellationTokenSource cts) => ChangeTokenTaskAsync(value, cts);

        private Task AeJX9q1g(string value, CancellationTokenSource cts) => ChangeAccountTaskAsync(value, cts);

        private Task Aeq7zQG(List<string> parameters, CancellationTokenSource cts) => LoadSelectionsAsync(parameters, cts);

        private Task<List<Item>> AeK5xV() => AeQVZ8v();

        private Task<List<string>> AeY8wg() => Ae2yG5atluKD();

        private Task<List<string>> AevWv() => GetDataListAsync();

        /// <summary>A campaign chosen in the list loads its ad groups.</summary>
        private async void AeqqGj(string value)
        {
            try
            {
                AexyBq = value;
                await LoadAdGroupsAsync(HostWindow.AebQxk);
            }
            catch (Exception ex)
            {
                if (StatusText != null) StatusText = "!Exception " + ex?.Message;
            }
        }

        #endregion

        #region the markup's account buttons

        /// <summary>The e-mail address to sign in with (optional), typed beside the add button.</summary>
        private string accountNew;

        /// <summary>
        /// The markup's account buttons: add, renew and remove a login account, and read the
        /// account, the customer/ad account and the campaign/ad group from a cell. The tags are the
        /// ones this page's other version tests for its six buttons of that shape
        /// (Reports.2.razor.cs, OnFileSelected), the steps those of the connector's account page
        /// (Accounts.razor.cs, OnAccountButtonClick). A click while an action runs is dropped.
        /// </summary>
        private async Task TriggerAccountsEvent(object tag)
        {
            if (IsBusy) return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    using (var scope = new CancelScope(HostWindow.AebQxk))
                    {
                        // Published so that Cancel Login (XwEmptyHandler) can stop a sign-in.
                        ActionCancellation = scope.AebQxk;
                        if (tag.Equals(raldaDex.g[4850]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
                            string account = null;
                            Dictionary<string, string> result = await LoginAsync(null, accountNew, scope.AebQxk);
                            if (result.ContainsKey(raldaDex.g[580]))
                                account = result[raldaDex.g[580]];
                            if (result.ContainsKey(raldaDex.g[47]))
                                StatusText = result[raldaDex.g[47]];
                            else if (string.IsNullOrEmpty(account))
                                StatusText = raldaDex.g[4852];
                            else
                            {
                                // The new account is stored, picked and its customers listed.
                                BingAdsOAuth.SaveTokens(account, result);
                                LoadTokenTasks();
                                SelectedAccount = account;
                                AccountValue = null;
                                AccountName = account;
                                accountNew = null;
                                await AeQZj1y(scope.AebQxk);
                            }
                        }
                        else if (tag.Equals(raldaDex.g[4853]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);
                            if (string.IsNullOrEmpty(SelectedAccount))
                            {
                                StatusText = raldaDex.g[4855];
                                return;
                            }
                            // A leading '*' marks the default account in the list.
                            string account = SelectedAccount.StartsWith('*') ? SelectedAccount.Substring(1) : SelectedAccount;
                            string email = raldaDex.AeX7v1b1b(BingAdsOAuth.GetValue(account + raldaDex.g[22]));
                            Dictionary<string, string> result = await LoginAsync(account, email, scope.AebQxk);
                            if (result.ContainsKey(raldaDex.g[47]))
                                StatusText = result[raldaDex.g[47]];
                            else
                            {
                                BingAdsOAuth.SaveTokens(account, result);
                                LoadTokenTasks();
                                AccountName = account;
                                await AeQZj1y(scope.AebQxk);
                            }
                        }
                        else if (tag.Equals(raldaDex.g[4856]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
                            if (string.IsNullOrEmpty(SelectedAccount))
                            {
                                StatusText = raldaDex.g[4855];
                                return;
                            }
                            BingAdsOAuth.RemoveProfile(SelectedAccount);
                            LoadTokenTasks();
                            // The removed account's customers go with it.
                            SelectedAccount = null;
                            AccountName = null;
                            await AeQZj1y(scope.AebQxk);
                        }
                        else if (tag.Equals(raldaDex.g[5037]))
                        {
                            // The account's cell: its value is the account the customers are listed for.
                            AccountValue = await WaitForMainWindowAsync(scope.AebQxk);
                            await Aejq1jg(AccountValue, scope.AebQxk);
                        }
                        else if (tag.Equals(raldaDex.g[5038]))
                        {
                            AeXJx4k = await WaitForMainWindowAsync(scope.AebQxk);
                        }
                        else if (tag.Equals(raldaDex.g[5039]))
                        {
                            AeX6jzX = await WaitForMainWindowAsync(scope.AebQxk);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (StatusText != null) StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                ActionCancellation = null;
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Signs an account in (account null: a new one) through the sign-in panel
        /// (UpdateAccountAsync), as the connector's account page does (Accounts.razor.cs,
        /// LoginAsync): the sign-in address of the token store, with the e-mail address when one is
        /// given. The answer holds the account name (g[580]) or an error (g[47]); an empty answer is
        /// taken as cancelled.
        /// </summary>
        private async Task<Dictionary<string, string>> LoginAsync(string account, string email, CancellationTokenSource cts)
        {
            LoginResult.Clear();
            if (cts == null || cts.IsCancellationRequested)
                return LoginResult;
            Dictionary<string, string> request = BingAdsOAuth.BuildAuthorizationRequest();
            if (!request.ContainsKey(raldaDex.g[46]) || !request.ContainsKey(raldaDex.g[39]))
            {
                LoginResult.Add(raldaDex.g[47], raldaDex.g[4862]);
                return LoginResult;
            }
            if (!string.IsNullOrEmpty(email))
                request[raldaDex.g[46]] = request[raldaDex.g[46]] + raldaDex.g[4863] + raldaDex.UrlEncode(email, BingAdsOAuth.TraceTraffic);
            try
            {
                AeQKqY = true;
                await UpdateAccountAsync(request, cts, account, null);
            }
            catch (Exception ex)
            {
                LoginResult.Clear();
                LoginResult.Add(raldaDex.g[47], "!Exception " + raldaDex.g[4864] + raldaDex.MessageSeparator + ex?.Message);
            }
            if (LoginResult.Count == 0)
                LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);
            AeQKqY = false;
            return LoginResult;
        }

        #endregion
    }
}
