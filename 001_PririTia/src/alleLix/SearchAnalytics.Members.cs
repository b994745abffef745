using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.alleLix
{
    /// <summary>
    /// State of the Search Console report page that its markup held (the page's .razor is not
    /// in the source), and the page steps its pieces call that nothing declares. The route is the
    /// page's own (it stood on SearchAnalytics.3.razor.cs, a piece from another version that is
    /// left out of the build).
    /// </summary>
    [Route("/webmastertools/searchanalytics")]
    public partial class SearchAnalytics
    {
        #region Fields behind the page's properties
        private bool Aew6jg;
        private bool useStart;
        private bool useDuration;
        private bool useEnd;
        private string presetRange;
        private string startMode;
        private DateTime startOnDate;
        private string AeXQK;
        private string AeWxW;
        private string Ae9vKW;
        private string Ae8jVQ;
        private string Ae5jYZJ;
        private DateTime Ae2gvY;
        private string Ae8k5b5k;
        private string Ae1q0zWb;
        private bool Ae2vXX;
        private bool AeJ1k3k;
        private string Ae8q1zWk;
        private string AeQ0kZ1j;
        private DateTime Aeq2g1b;
        private string AeJ5bv;
        private DateTime AexJ2y;
        private string AeX7gw;
        private string AeXq5w;
        private string Ae9q0jX4z;
        private string Ae1x6wg;
        private string AeQkQZ;
        private string Ae3qgz;
        private string Ae8gbk;
        private string Ae7q0gQ;
        private string Ae4g3bV;
        private string AeXgz;
        private string AeqKq1q;
        private string Aegw;
        private string Aebx4x;
        private bool AekvG;
        private bool Aeq5wK;
        private string Aejv3v;
        private string Ae1q1z2w6w;
        private string Ae2x7q5g;
        private string Ae3qjxq;
        private string AeQvv;
        private string AeWKz;
        private string AeQVb;
        private string AeWKQ;
        private string Ae4xj4z;
        private string AeQ6jxj;
        private string AeWz;
        private string AeV1k3g;
        private string AeqKQ6k;
        private string Aeq2vg;
        private string[] AeBXz;
        private string AeJq3qJ;
        private string Aeq9ykB;
        private string Aej1jgx;
        private string Aeq4z5wG;
        private string AeQYk0w;
        private string AeQjJB;
        private string Ae5q5gJ2j;
        private string Aeq4jJ7y;
        private bool Aeqj8q3z;
        private string AevW;
        private string Ae7jzg7b;
        private bool Ae2jk6q;
        private string AexZK;
        private string Aev5g;
        private bool Aejkj;
        #endregion

        private static string description = "Get data for selected report";

        /// <summary>"set name=value" parameter lines (the prefix the connector's SiteAdmin page writes).</summary>
        private const string Ae6b7xKx = "set ";

        /// <summary>
        /// The "none" and "custom" entries of the dimension-filter lists. Their texts are product
        /// strings that are not in the source (like the hidden table).
        /// </summary>
        private static readonly string Aev3zYx = string.Empty;
        private static readonly string AeK1kJb = string.Empty;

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

        /// <summary>Status text shown in the header.</summary>
        private string StatusText = description;

        /// <summary>Token of the action that runs, so Cancel can stop it.</summary>
        private CancellationTokenSource ActionCancellation;

        /// <summary>Result of a login: account name, tokens, or an error under g[47].</summary>
        private Dictionary<string, string> LoginResult = new Dictionary<string, string>();

        /// <summary>Gate between sign-in and the reference-name step.</summary>
        private SemaphoreSlim ReferenceNameGate = new SemaphoreSlim(0, 1);

        /// <summary>Saved accounts, and the site entries loaded for the chosen account.</summary>
        private ObservableCollection<string> AccountNames = new ObservableCollection<string>();
        private ObservableCollection<Item> AeJgw2x = new ObservableCollection<Item>();

        private string SelectedAccount;
        private string Notes;
        private string AccountValue;
        private string AccountName;
        private string Aej4qJW;
        private string AeVQJ;
        private string AeKXG;
        private string Ae9g2zk;
        private string AeJkbG;
        private string Ae3qK9gZ;
        private bool AeqY7yB;
        private string Ae9j6j1jb;
        private int TimePeriodMode;
        private string Ae6j7k2xb;

        /// <summary>Chosen dimensions and metrics, and their list boxes.</summary>
        private ObservableCollection<Item> AeQx3q1y = new ObservableCollection<Item>();
        private SfListBox<string[], Item> AeQZw4q;
        private ObservableCollection<string> AeJzXY = new ObservableCollection<string>();
        private SfListBox<string[], string> Ae0qyxq;
        private ObservableCollection<Item> AeWYY = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeY4y0z = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeVYQ = new ObservableCollection<Item>();
        private ObservableCollection<Item> Ae1kg9b = new ObservableCollection<Item>();

        protected override void OnInitialized()
        {
            // The page address relative to the base URI is the key of the host window.
            PageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(PageKey))
            {
                HostWindow = raldaDex.OpenPopups[PageKey];
                StepLines = HostWindow.StepLines;
            }
            // The lists the view offers: the saved accounts, and the entries of the filter lists
            // (countries and search appearances), as the template's first render loads them.
            LoadAccountNames();
            AeQVzZ();
            AeqX1jG();
        }

        /// <summary>The chosen metrics (the second chosen list of the page), as Aejjj gives the dimensions.</summary>
        private ObservableCollection<Item> chosenMetrics = new ObservableCollection<Item>();

        private async Task<List<Item>> AeK5xV()
        {
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            return chosenMetrics.ToList();
        }

        /// <summary>
        /// Reloads the saved accounts and returns the first one without its default marker.
        /// </summary>
        private string LoadAccountNames()
        {
            AccountNames.Clear();
            var accounts = SearchConsoleAccounts.GetAccountNames();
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

        /// <summary>After an account was added, renewed or removed: loads the current account's sites.</summary>
        private async Task Ae4q0vZK(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            await Aejq1jg(SelectedAccount, cts);
        }

        /// <summary>
        /// The account was chosen: the default marker stands for the stored default account,
        /// anything else is resolved through the host window; then the account's sites are loaded.
        /// </summary>
        private async Task Aejq1jg(string value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    AeVQJ = null;
                    if (value.StartsWith('*'))
                        AccountName = SearchConsoleAccounts.GetDefaultAccount();
                    else
                        AccountName = await HostWindow.ResolveInput(value, cts);
                    if (!string.IsNullOrEmpty(AccountName))
                    {
                        AeJgw2x.Clear();
                        var sites = await Connector.Current.GetSitesAsync(AccountName, false, cts);
                        foreach (var site in sites)
                            AeJgw2x.Add(new Item(site, site));
                    }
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

            LoginResult = await SearchConsoleAccounts.CompleteAuthorizationAsync(settings, cts).ConfigureAwait(false);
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
                accountId = await SearchConsoleAccounts.GetUserInfoAsync(LoginResult, cts).ConfigureAwait(false);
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
