using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.brabeBex
{
    /// <summary>
    /// State and steps of the Google Ads report page that its pieces use and nothing declares.
    /// The obfuscated pieces (.cs, .2, .4, .5, .7, .8, AdsReports.TypeSelection.cs) are the code-behind
    /// template of alleLix/SearchAnalytics and belveVia/GA4Reports; AdsReports.Columns.cs holds
    /// some of the same members under readable names (its properties stand on the template's
    /// backing fields), so the template's names forward to them here. The compiled markup
    /// (AdsReports.razor.cs) binds readable names; each is joined below to the member that holds
    /// it. The account, footer and date-value handlers are written from the page's own piece of
    /// another version (AdsReports.6.razor.cs: Ok, Cancel, View) with this version's names.
    /// </summary>
    public partial class AdsReports
    {
        #region Fields behind the page's properties
        private bool AeV6jx2z;
        private string AeQV8kj;
        private string Aeqxyv;
        private string AejGZW;
        private string AeQxGb;
        private string AejGQJ;
        private string Ae6qWg;
        private bool AeQGjV;
        private bool useStart;
        private bool useDuration;
        private bool useEnd;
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
        private string AeXQy;
        private bool Aeqj8q3z;
        private string AejvK;
        private bool AeWkj;
        private string AeqV6kB;
        private string[] Ae7kBG;
        private string Aeqz3wy;
        private string Aeq2vg;
        private string[] AeBXz;
        private string Ae5jGJ0q;
        private string AeX8qYZ;
        private string Ae7jzg7b;
        private string AexZK;
        private bool Aejkj;
        #endregion

        #region Host window, status and sign-in
        /// <summary>The page's host window and its key (the page address).</summary>
        private PopupWindow HostWindow;
        private string PageKey;

        /// <summary>The script lines the page writes and reads its settings from ("set name=value").</summary>
        private List<string> StepLines
        {
            get { return _QueryFieldsList; }
            set { _QueryFieldsList = value; }
        }

        /// <summary>Status text shown in the header (AdsReports.Columns calls it Description).</summary>
        private string Ae1j1bbW
        {
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>Token of the action that runs, so Cancel can stop it.</summary>
        private CancellationTokenSource ActionCancellation;

        /// <summary>Result of a sign-in (AdsReports.Columns fills it as _queryResult): account name, tokens, or an error under g[47].</summary>
        private Dictionary<string, string> LoginResult
        {
            get { return _queryResult; }
            set { _queryResult = value; }
        }

        /// <summary>Gate between sign-in and the reference-name step (AdsReports.Columns's ready).</summary>
        private SemaphoreSlim ReferenceNameGate
        {
            get { return ready; }
            set { ready = value; }
        }

        /// <summary>True while a sign-in runs (AdsReports.Columns's IsProcessing).</summary>
        public bool AeQKqY
        {
            get { return IsProcessing; }
            set { IsProcessing = value; }
        }

        /// <summary>The reference name of the account being signed in (AdsReports.Columns's SelectedDateMode).</summary>
        private string Ae1kz9z
        {
            get { return SelectedDateMode; }
            set { SelectedDateMode = value; }
        }
        #endregion

        #region Accounts and customers
        /// <summary>Notes written as the step's first lines.</summary>
        private string Notes;

        /// <summary>The account the report is read with (its token name, without the default marker).</summary>
        private string AccountName;

        /// <summary>Saved accounts, and the customers of the chosen account (AdsReports.Columns's Customers).</summary>
        private ObservableCollection<string> AccountNames = new ObservableCollection<string>();
        private ObservableCollection<Item> AeJgw2x
        {
            get { return Customers; }
        }

        /// <summary>The customer id the report is read for.</summary>
        private string Ae2x0yBX;
        #endregion

        #region Fields, filters and sorting
        /// <summary>The resources of the field metadata (the resource box).</summary>
        private ObservableCollection<Item> Aewyv = new ObservableCollection<Item>();

        /// <summary>Dimensions and metrics the resource offers, and the filter fields.</summary>
        private ObservableCollection<Item> OfferedDimensions = new ObservableCollection<Item>();
        private ObservableCollection<Item> OfferedMetrics = new ObservableCollection<Item>();
        private ObservableCollection<Item> FilterFields = new ObservableCollection<Item>();

        /// <summary>Chosen dimensions and metrics, their list boxes, and the drop-downs they are picked in.</summary>
        private ObservableCollection<Item> AeGzJ = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeQx3q1y = new ObservableCollection<Item>();
        private SfListBox<string[], Item> Ae0yXq;
        private SfListBox<string[], Item> AeQZw4q;
        private SfDropDownList<string, Item> Ae3x1wy;
        private SfDropDownList<string, Item> AeB9jK;
        private Item PickedDimension;
        private Item AeqjK;

        /// <summary>All chosen fields, dimensions first (the sort column list, AdsReports.Columns's GalleryDirectionRetrieve).</summary>
        private ObservableCollection<Item> Ae6yY5y
        {
            get { return GalleryDirectionRetrieve; }
        }

        /// <summary>Filter rules, their list box and selection; the raw filter value.</summary>
        private ObservableCollection<string> AeQ6bXG = new ObservableCollection<string>();
        private SfListBox<string[], string> Ae3q3k4zq;
        private string[] AeVGZ;
        private string AeQ9xv4j;

        /// <summary>Sort rules (AdsReports.Columns's ColumnDynamicSource) and their list box.</summary>
        private ObservableCollection<string> AeJzXY
        {
            get { return ColumnDynamicSource; }
        }
        private SfListBox<string[], string> Ae0qyxq;

        /// <summary>
        /// The criteria offered for the filter field (AdsReports.Columns's ReportsWithGeolocationCriterionId)
        /// and the one chosen (AdsReports.Columns's Review, which also sets the filter message).
        /// </summary>
        private ObservableCollection<string> Ae2ggv
        {
            get { return ReportsWithGeolocationCriterionId; }
        }
        private string AexkV
        {
            get { return Review; }
            set { Review = value; }
        }

        /// <summary>The filter value: typed (when Ae3q1zV0v), picked from several, or picked from one list.</summary>
        private bool Ae3q1zV0v;
        private string AeQWwb;
        private ObservableCollection<string> AeQ3bkz = new ObservableCollection<string>();
        private string[] AeV1gQ;
        private ObservableCollection<string> Ae6qKVZ = new ObservableCollection<string>();
        private string Ae2v4yj;

        /// <summary>Maximum number of rows (g[652] for no limit; AdsReports.Columns's FinalUrl).</summary>
        private string Ae4qbWg
        {
            get { return FinalUrl; }
            set { FinalUrl = value; }
        }

        /// <summary>The expanded panels of the accordion (AdsReports.Columns's _section1).</summary>
        private int[] AeJ7b2v1z
        {
            get { return _section1; }
            set { _section1 = value; }
        }
        #endregion

        #region Date option lists
        /// <summary>
        /// The "start of" and "end of" choices and the duration units the saved settings are matched
        /// against (AdsReports.Columns's ImportModeAcumatica, SelectableTags and ImportModeDestination).
        /// </summary>
        private ObservableCollection<string> Ae0q2q0jG
        {
            get { return ImportModeAcumatica; }
        }
        private ObservableCollection<string> AeQk7kW
        {
            get { return SelectableTags; }
        }
        private ObservableCollection<string> Ae9g3g8z
        {
            get { return ImportModeDestination; }
        }
        #endregion

        #region Other names of the page's own members
        /// <summary>Restores the page from a saved step's lines.</summary>
        private Task Ae7qWKb(List<string> lines, CancellationTokenSource cts) => StartAsyncTask(lines, cts);

        /// <summary>The filter rules: the list box's items, else the kept list.</summary>
        private Task<List<string>> AevWv() => LoadListAsync();

        /// <summary>The sort rules: the list box's items, else the kept list.</summary>
        private Task<List<string>> AeY8wg() => GetSelectedStrings();

        private Task<List<string>> GetDynamicColumnsAsync() => GetSelectedStrings();

        /// <summary>
        /// The chosen fields changed: the sort column list is rebuilt from them (nothing else starts
        /// LoadGalleryDirectionRetrieveAsync; the callers run this after a field is added and before
        /// the saved sort rules are restored).
        /// </summary>
        private Task AeQVZ8v() => LoadGalleryDirectionRetrieveAsync();

        /// <summary>A preset report was picked (AeqWBV): its fields and rules are loaded.</summary>
        private void AeqqGj(string value) => AeJmWL(value);

        protected override Task OnAfterRenderAsync(bool firstRender) => InitializeAsync(firstRender);
        #endregion

        /// <summary>The chosen metrics: the list box's items when it exists (an empty list when it has none), else the kept list.</summary>
        private async Task<List<Item>> AeK5xV()
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            var items = AeQx3q1y.ToList();
            if (AeQZw4q != null)
            {
                var dataList = AeQZw4q.GetDataList();
                if (dataList == null)
                    items = new List<Item>();
                else
                    items = dataList.ToList();
            }
            return items;
        }

        /// <summary>
        /// The resource (Ae7jyY) was picked, or the field lists were loaded again: the fields it
        /// offers are listed as Ae0jY2wv goes through them (its segments, its attributes, the
        /// attributes of its related and attribute resources, its metrics), leaving out those the
        /// chosen fields cannot be selected with; the selectable ones are offered as dimensions
        /// (OfferedDimensions) and metrics (OfferedMetrics), the filterable ones as filter fields. The filter and sort
        /// rules of the previous resource are dropped. The resource takes dates when one of its
        /// segments is of the data type the connector reads as dates (g[3607]).
        /// </summary>
        private async Task AevK()
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            OfferedDimensions.Clear();
            OfferedMetrics.Clear();
            FilterFields.Clear();
            AeQ6bXG.Clear();
            AeJzXY.Clear();
            Aejj6k5w = false;
            string resourceKey = Ae7jyY;
            if (string.IsNullOrEmpty(resourceKey) || !Connector.ResourceFields.ContainsKey(resourceKey))
                return;
            AdsField res = Connector.ResourceFields[resourceKey];

            var excluded = new List<string>();
            foreach (var item in (await Aejjj()).Concat(await AeK5xV()))
            {
                if (item?.Key != null && res.Ae2j0z5jV.ContainsKey(item.Key))
                {
                    foreach (var member in res.Ae2j0z5jV[item.Key])
                    {
                        if (!excluded.Contains(member))
                            excluded.Add(member);
                    }
                }
            }

            foreach (var key in res.AeV2qk0b)
            {
                AdsField definition = null;
                if (Connector.SegmentFields.ContainsKey(key))
                    definition = Connector.SegmentFields[key];
                else if (Connector.AttributeFields.ContainsKey(key))
                    definition = Connector.AttributeFields[key];
                if (definition == null)
                    continue;
                if (definition.AekVX5b == raldaDex.g[3607])
                    Aejj6k5w = true;
                if (excluded.Contains(key))
                    continue;
                string label = Connector.DisplayNameFromSnakeCase(key.Replace(raldaDex.g[3605], string.Empty));
                if (!key.StartsWith(raldaDex.g[3605]))
                    label = raldaDex.g[5893] + label;
                OfferField(new Item(key, label.Replace(raldaDex.g[3606], string.Empty)), definition, OfferedDimensions);
            }

            foreach (var key in res.AekQkB)
            {
                if (excluded.Contains(key) || !Connector.AttributeFields.ContainsKey(key))
                    continue;
                var definition = Connector.AttributeFields[key];
                if (definition.Ae2kwgw.Count > 0)
                {
                    foreach (var childKey in definition.Ae2kwgw)
                    {
                        if (Connector.AttributeFields.ContainsKey(childKey))
                            OfferField(new Item(childKey, FieldLabel(resourceKey, childKey)), Connector.AttributeFields[childKey], OfferedDimensions);
                    }
                }
                else
                {
                    OfferField(new Item(key, FieldLabel(resourceKey, key)), definition, OfferedDimensions);
                }
            }

            foreach (var related in res.AeJ3k6v4x.Concat(res.AeqGVq))
            {
                if (excluded.Contains(related) || !Connector.ResourceFields.ContainsKey(related))
                    continue;
                foreach (var groupKey in Connector.ResourceFields[related].AekQkB)
                {
                    if (Connector.AttributeFields.ContainsKey(groupKey))
                        OfferField(new Item(groupKey, FieldLabel(resourceKey, groupKey)), Connector.AttributeFields[groupKey], OfferedDimensions);
                }
            }

            foreach (var key in res.Aevk0jy)
            {
                if (excluded.Contains(key) || !Connector.MetricFields.ContainsKey(key))
                    continue;
                string label = Connector.DisplayNameFromSnakeCase(key.Replace(raldaDex.g[3604], string.Empty));
                if (!key.StartsWith(raldaDex.g[3604]))
                    label = raldaDex.g[5893] + label;
                OfferField(new Item(key, label.Replace(raldaDex.g[3606], string.Empty)), Connector.MetricFields[key], OfferedMetrics);
            }
        }

        /// <summary>The label of an attribute as Ae0jY2wv makes it: shortened when it belongs to the resource, marked when not.</summary>
        private static string FieldLabel(string resourceKey, string key)
        {
            string prefix = resourceKey + raldaDex.g[288];
            string label;
            if (key.StartsWith(prefix))
                label = Connector.DisplayNameFromSnakeCase(key.Substring(prefix.Length));
            else
                label = raldaDex.g[5893] + Connector.DisplayNameFromSnakeCase(key);
            return label.Replace(raldaDex.g[3606], string.Empty);
        }

        /// <summary>Offers a field once: in the list when it is selectable, among the filter fields when it is filterable.</summary>
        private void OfferField(Item entry, AdsField definition, ObservableCollection<Item> offered)
        {
            if (definition.Ae5kXYX && !offered.Any(item => item.Key == entry.Key))
                offered.Add(entry);
            if (definition.Ae6kJvZ && !FilterFields.Any(item => item.Key == entry.Key))
                FilterFields.Add(entry);
        }

        /// <summary>
        /// Signs in (twin of AdsCustomers.RunLoginAsync, under AdsReports.Columns's names): opens the
        /// browser on the authorization url, waits for the service's answer, then for the
        /// reference name the user confirms. The result goes to _queryResult; g[47] marks a stop.
        /// </summary>
        private async Task Query_Request_Start_Async(Dictionary<string, string> dctConfigs, string _queryString, string _queryFields, CancellationTokenSource _cts)
        {
            if (_cts == null || _cts.IsCancellationRequested)
                return;
            string url = dctConfigs[raldaDex.g[46]];
            UrlBaseFromEntity = raldaDex.g[4860];
            VisibilityConfigCampaignDates = true;
            CustomSuffix = url;
            FromColumns = raldaDex.g[4861];
            ShowAdvanced = false;
            SelectedDateMode = string.IsNullOrEmpty(_queryString) ? null : _queryString;
            raldaDex.OpenUrl(url);
            await InvokeAsync(StateHasChanged);

            _queryResult = await AdsAccounts.CompleteAuthorizationAsync(dctConfigs, _cts).ConfigureAwait(false);
            if (_queryResult.ContainsKey(raldaDex.g[47]))
                return;

            UrlBaseFromEntity = raldaDex.g[4861];
            VisibilityConfigCampaignDates = false;
            CustomSuffix = raldaDex.g[4865];
            FromColumns = raldaDex.g[4860];
            ShowAdvanced = true;

            // An account that is signed in again keeps its name and hint; no name is asked for.
            if (!string.IsNullOrEmpty(_queryString))
            {
                _queryResult[raldaDex.g[580]] = _queryString;
                if (!string.IsNullOrEmpty(_queryFields))
                    _queryResult[raldaDex.g[33]] = _queryFields;
                return;
            }
            if (!string.IsNullOrEmpty(_queryFields))
            {
                _queryResult[raldaDex.g[33]] = _queryFields;
                SelectedDateMode = _queryFields;
            }
            else
            {
                _queryFields = await AdsAccounts.GetUserInfoAsync(_queryResult, _cts).ConfigureAwait(false);
                if (!string.IsNullOrEmpty(_queryFields))
                {
                    _queryResult[raldaDex.g[33]] = _queryFields;
                    SelectedDateMode = _queryFields;
                }
            }
            if (string.IsNullOrEmpty(SelectedDateMode))
                SelectedDateMode = raldaDex.g[181];

            try
            {
                // A leftover release would let the wait pass at once.
                if (ready != null && ready.CurrentCount == 1)
                    ready = new SemaphoreSlim(0, 1);
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (ready != null)
                    await ready.WaitAsync(_cts.Token);
            }
            catch (OperationCanceledException) { }
            IsBusy = true;
            await InvokeAsync(StateHasChanged);

            if (_cts == null || _cts.IsCancellationRequested)
            {
                _queryResult[raldaDex.g[47]] = raldaDex.g[48];
            }
            else if (!_queryResult.ContainsKey(raldaDex.g[47]))
            {
                string account = SelectedDateMode?.Trim();
                if (string.IsNullOrWhiteSpace(account))
                    account = raldaDex.g[181];
                _queryResult[raldaDex.g[580]] = account;
            }
        }

        #region Handlers of the markup's buttons
        /// <summary>
        /// A sign-in's answer (Add or Re-authorize in OnAccountsAction): its error is shown, or the
        /// account is stored, selected and its customers listed.
        /// </summary>
        private async Task OnSignedIn(Dictionary<string, string> result, CancellationTokenSource cts)
        {
            if (result.ContainsKey(raldaDex.g[47]))
                Ae1j1bbW = result[raldaDex.g[47]];
            else if (string.IsNullOrEmpty(AccountName))
                Ae1j1bbW = raldaDex.g[4852];
            else
            {
                AdsAccounts.SaveTokens(AccountName, result);
                LoadAccountNames();
                SelectedAccount = AccountName;
                Aeqb4z0k = await AeQZj1y(cts);
                if (Aeqb4z0k == raldaDex.g[47])
                    Ae2x0yBX = null;
                else
                    Ae2x0yBX = Aeqb4z0k;
            }
        }

        /// <summary>
        /// The account buttons (add, renew and remove an account; the account's and the customer's
        /// cell reference), from AdsReports.6's Ok. A click while an action runs is dropped.
        /// </summary>
        private async Task OnAccountsAction(string tag)
        {
            if (IsBusy)
                return;
            Ae1j1bbW = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    using (var scope = new CancelScope(HostWindow.AebQxk))
                    {
                        // Published so that Cancel Login can stop a sign-in.
                        ActionCancellation = scope.AebQxk;
                        if (tag == raldaDex.g[5151])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
                            AccountName = null;
                            Dictionary<string, string> result = await QuerySubmit(null, null, scope.AebQxk);
                            if (result.ContainsKey(raldaDex.g[580]))
                                AccountName = result[raldaDex.g[580]];
                            await OnSignedIn(result, scope.AebQxk);
                        }
                        else if (tag == raldaDex.g[5583])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);
                            if (SelectedAccount == null)
                            {
                                Ae1j1bbW = raldaDex.g[4855];
                                return;
                            }
                            AccountName = SelectedAccount;
                            string hint = raldaDex.AeX7v1b1b(AdsAccounts.GetValue(AccountName.TrimStart('*') + raldaDex.g[22]));
                            Dictionary<string, string> result = await QuerySubmit(AccountName, hint, scope.AebQxk);
                            await OnSignedIn(result, scope.AebQxk);
                        }
                        else if (tag == raldaDex.g[5584])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
                            if (SelectedAccount == null)
                            {
                                Ae1j1bbW = raldaDex.g[4855];
                                return;
                            }
                            AdsAccounts.RemoveAccount(SelectedAccount);
                            AccountName = LoadAccountNames();
                            SelectedAccount = AccountName;
                            Aeqb4z0k = await AeQZj1y(scope.AebQxk);
                            if (Aeqb4z0k == raldaDex.g[47])
                                Ae2x0yBX = null;
                            else
                                Ae2x0yBX = Aeqb4z0k;
                        }
                        else if (tag == raldaDex.g[5037])
                        {
                            AccountValue = await WaitForMainWindowAsync(scope.AebQxk);
                            await Aejq1jg(AccountValue, scope.AebQxk);
                        }
                        else if (tag == raldaDex.g[5038])
                        {
                            AeXJx4k = await WaitForMainWindowAsync(scope.AebQxk);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Ae1j1bbW != null)
                        Ae1j1bbW = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                ActionCancellation = null;
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }


        /// <summary>
        /// The cell-reference buttons of the start and end values (from AdsReports.6's View): the
        /// value is read from the main window and its date part switched on.
        /// </summary>
        private async Task OnDatesAction(string tag)
        {
            if (IsBusy)
                return;
            Ae1j1bbW = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    using (var scope = new CancelScope(HostWindow.AebQxk))
                    {
                        if (tag == raldaDex.g[5047])
                        {
                            Ae2qbz5v = await WaitForMainWindowAsync(scope.AebQxk);
                            AeJB6x1x = raldaDex.g[951];
                            AeW9v1v = true;
                        }
                        else if (tag == raldaDex.g[5048])
                        {
                            Ae0qGW4y = await WaitForMainWindowAsync(scope.AebQxk);
                            AeXzGW = raldaDex.g[956];
                            Ae2qq8qy = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Ae1j1bbW != null)
                        Ae1j1bbW = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Help, OK and Cancel of the footer (from AdsReports.6's Cancel and GA4Reports.OnButtonClick).
        /// Cancel works while busy: during a sign-in it stops the sign-in, otherwise it closes the
        /// window. OK hands the script lines to the host window only when they are complete.
        /// </summary>
        private async Task OnFooterAction(string tag)
        {
            if (tag.Equals("Cancel"))
            {
                if (AeQKqY)
                {
                    if (LoginResult.ContainsKey(raldaDex.g[47]))
                        LoginResult[raldaDex.g[47]] = raldaDex.g[48];
                    else
                        LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                    if (ActionCancellation != null && !ActionCancellation.IsCancellationRequested)
                        ActionCancellation.Cancel();
                }
                else
                {
                    if (HostWindow.AebQxk != null && !HostWindow.AebQxk.IsCancellationRequested)
                        HostWindow.AebQxk.Cancel();
                    await HostWindow.FinishPage();
                }
                return;
            }
            if (IsBusy)
                return;
            Ae1j1bbW = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    using (var scope = new CancelScope(HostWindow.AebQxk))
                    {
                        if (tag.Equals("Help"))
                        {
                            string topic = raldaDex.g[5919];
                            raldaDex.OpenUrl("https://help.priritia.com/function/" + topic + raldaDex.Aevjqx);
                        }
                        else if (tag.Equals("OK"))
                        {
                            if (await Ael3y(scope.AebQxk))
                            {
                                HostWindow.ResultLines = StepLines;
                                await HostWindow.FinishPage();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Ae1j1bbW != null)
                        Ae1j1bbW = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>The account typed as a value: it is resolved and its customers loaded (as Ae8k11e does for a customer value).</summary>
        private async Task OnAccountValueChanged(string value)
        {
            try
            {
                try
                {
                    using (var scope = new CancelScope(HostWindow.AebQxk))
                    {
                        AccountValue = value;
                        await Aejq1jg(value, scope.AebQxk);
                    }
                }
                catch (Exception ex)
                {
                    if (Ae1j1bbW != null)
                        Ae1j1bbW = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        private Task OnAccountLoginAction(string tag) => CancelAsync(tag);

        private Task OnAccountSelected(SelectEventArgs<string> args) => InFirm_OpeningCustomer(args);

        private Task OnCustomerSelected(SelectEventArgs<Item> args) => AeJqMK(args);

        private Task OnCustomerValueChanged(string value) => Ae8k11e(value);

        private Task OnResourceSelected(SelectEventArgs<Item> args) => AeJYB(args);

        private void OnDimensionSelected(SelectEventArgs<Item> args) => AeWV(args);

        private Task OnDimensionListClosed(ClosedEventArgs args) => billingAccount_OpeningCustomer();

        private void OnMetricSelected(SelectEventArgs<Item> args) => Ae6qYz(args);

        private Task OnMetricListClosed(ClosedEventArgs args) => ReloadSelectedItemAsync();

        private Task OnFieldsAction(string tag) => CompleteAsync(tag);

        private Task OnFiltersAction(string tag) => OnFormSelected(tag);

        private Task OnSortAction(string tag) => ManageColumnsAsync(tag);
        #endregion

        #region The markup's names
        private string StatusStyle => AeKkQj;

        private string StatusMessage => Ae1j1bbW;

        private int[] ExpandedIndices
        {
            get { return AeJ7b2v1z; }
            set { AeJ7b2v1z = value; }
        }

        private bool IsLoggingIn => AeQKqY;

        private string BrowserStepColor => UrlBaseFromEntity;

        private string ReferenceStepColor => FromColumns;

        private bool IsLoginUrlEnabled => VisibilityConfigCampaignDates;

        private bool IsReferenceNameEnabled => ShowAdvanced;

        private string LoginUrl
        {
            get { return CustomSuffix; }
            set { CustomSuffix = value; }
        }

        private string ReferenceName
        {
            get { return SelectedDateMode; }
            set { SelectedDateMode = value; }
        }

        private string SelectedCustomer => Aeqb4z0k;

        private string CustomerValue => AeXJx4k;

        /// <summary>The preset reports of AdsReports.Columns's list: the report type each loads, listed under its group.</summary>
        private List<PresetReport> PresetReports
        {
            get
            {
                if (presetReports == null)
                    presetReports = _FormelementsIndividual.Select(entry => new PresetReport { Name = entry.Id, Category = entry.Name }).ToList();
                return presetReports;
            }
        }
        private List<PresetReport> presetReports;

        private string SelectedPresetReport
        {
            get { return AeqWBV; }
            set { AeqWBV = value; }
        }

        private ObservableCollection<Item> Resources => Aewyv;

        private string SelectedResource => Ae7jyY;

        /// <summary>The label the field metadata gives the chosen resource (it carries no other description).</summary>
        private string ResourceDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(Ae7jyY) && Connector.ResourceFields.ContainsKey(Ae7jyY))
                    return Connector.ResourceFields[Ae7jyY].Ae8x3vxQ;
                return null;
            }
        }

        private ObservableCollection<Item> AvailableDimensions => OfferedDimensions;

        private ObservableCollection<Item> AvailableMetrics => OfferedMetrics;

        private ObservableCollection<Item> Dimensions => AeGzJ;

        private ObservableCollection<Item> Metrics => AeQx3q1y;

        private string[] SelectedDimensions
        {
            get { return Ae4jJv; }
            set { Ae4jJv = value; }
        }

        private string[] SelectedMetrics
        {
            get { return Ae8kx4y; }
            set { Ae8kx4y = value; }
        }

        private SfDropDownList<string, Item> DimensionDropDown
        {
            get { return Ae3x1wy; }
            set { Ae3x1wy = value; }
        }

        private SfDropDownList<string, Item> MetricDropDown
        {
            get { return AeB9jK; }
            set { AeB9jK = value; }
        }

        private SfListBox<string[], Item> DimensionListBox
        {
            get { return Ae0yXq; }
            set { Ae0yXq = value; }
        }

        private SfListBox<string[], Item> MetricListBox
        {
            get { return AeQZw4q; }
            set { AeQZw4q = value; }
        }

        private bool SupportsDates => Aejj6k5w;

        private int SelectedDateTab
        {
            get { return TimePeriodMode; }
            set { TimePeriodMode = value; }
        }

        private ObservableCollection<string> DatePresets => WordExtractionModeList;

        private string SelectedDatePreset
        {
            get { return Ae3kGQ; }
            set { Ae3kGQ = value; }
        }

        private string DateTimeFormat => _fromDateString;

        private bool UseStartDate
        {
            get { return AeW9v1v; }
            set { AeW9v1v = value; }
        }

        private bool UseDuration
        {
            get { return AeV5vw; }
            set { AeV5vw = value; }
        }

        private bool UseEndDate
        {
            get { return Ae2qq8qy; }
            set { Ae2qq8qy = value; }
        }

        private string StartDateMode
        {
            get { return AeJB6x1x; }
            set { AeJB6x1x = value; }
        }

        private string EndDateMode
        {
            get { return AeXzGW; }
            set { AeXzGW = value; }
        }

        private DateTime? StartDate
        {
            get { return AegQK; }
            set { AegQK = value; }
        }

        private DateTime? EndDate
        {
            get { return AeQqWx; }
            set { AeQqWx = value; }
        }

        private ObservableCollection<string> StartOfOptions => Ae0q2q0jG;

        private ObservableCollection<string> EndOfOptions => AeQk7kW;

        private ObservableCollection<string> DurationUnits => Ae9g3g8z;

        private string SelectedStartOf
        {
            get { return AekQG; }
            set { AekQG = value; }
        }

        private string SelectedEndOf
        {
            get { return Aev6bg; }
            set { Aev6bg = value; }
        }

        private string SelectedDurationUnit
        {
            get { return Ae8xK4q; }
            set { Ae8xK4q = value; }
        }

        private string StartValue
        {
            get { return Ae2qbz5v; }
            set { Ae2qbz5v = value; }
        }

        private string EndValue
        {
            get { return Ae0qGW4y; }
            set { Ae0qGW4y = value; }
        }

        private string Duration
        {
            get { return Aey3q0z; }
            set { Aey3q0z = value; }
        }

        private string SelectedFilterField
        {
            get { return AekJ1x; }
            set { AekJ1x = value; }
        }

        private ObservableCollection<string> FilterCriteria => Ae2ggv;

        private string SelectedCriteria
        {
            get { return AexkV; }
            set { AexkV = value; }
        }

        private bool IsFilterValueText => Ae3q1zV0v;

        private string FilterTextValue
        {
            get { return AeQWwb; }
            set { AeQWwb = value; }
        }

        private ObservableCollection<string> FilterValueOptions => AeQ3bkz;

        private string[] SelectedFilterValues
        {
            get { return AeV1gQ; }
            set { AeV1gQ = value; }
        }

        private ObservableCollection<string> FilterValueChoices => Ae6qKVZ;

        private string SelectedFilterValue
        {
            get { return Ae2v4yj; }
            set { Ae2v4yj = value; }
        }

        private string FilterHint => AeQv3jZ;

        private string FilterMessage => Ae1qXvQ;

        private ObservableCollection<string> FilterRules => AeQ6bXG;

        private string[] SelectedFilterRules
        {
            get { return AeVGZ; }
            set { AeVGZ = value; }
        }

        private SfListBox<string[], string> FilterRuleListBox
        {
            get { return Ae3q3k4zq; }
            set { Ae3q3k4zq = value; }
        }

        private string RawFilterValue
        {
            get { return AeQ9xv4j; }
            set { AeQ9xv4j = value; }
        }

        private ObservableCollection<Item> SortColumns => Ae6yY5y;

        private string SelectedSortColumn
        {
            get { return NewColumnName; }
            set { NewColumnName = value; }
        }

        private ObservableCollection<string> SortRules => AeJzXY;

        private string[] SelectedSortRules
        {
            get { return SelectedColumnItems; }
            set { SelectedColumnItems = value; }
        }

        private SfListBox<string[], string> SortRuleListBox
        {
            get { return Ae0qyxq; }
            set { Ae0qyxq = value; }
        }

        private string MaxRows
        {
            get { return Ae4qbWg; }
            set { Ae4qbWg = value; }
        }
        #endregion
    }
}
