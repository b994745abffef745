using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// State and helpers of the Facebook Ads report page that its pieces use and that the page's
    /// markup (not in the source) declared: the popup, the fields behind the page's properties,
    /// the selections and lists, the device-code sign-in panel (written from the connector's
    /// accounts page, Accounts.razor.cs) and the step's argument lines ("set name=value").
    /// </summary>
    public partial class AdsReports
    {
        #region page, popup and status

        [Inject]
        private NavigationManager nm { get; set; }

        /// <summary>Address of this page, the key of its popup window.</summary>
        private string PageKey;

        /// <summary>The popup window hosting this page.</summary>
        private PopupWindow HostWindow;

        /// <summary>The argument lines of the step being edited; rebuilt on OK.</summary>
        private List<string> StepLines = new List<string>();

        /// <summary>The page's idle description; the status line returns to it after each action.</summary>
        private static readonly string description = string.Empty;

        /// <summary>Status line; errors are shown in it only while it holds a text.</summary>
        private string StatusText = description;

        /// <summary>The page's help topic, a hidden string whose index is not in the source.</summary>
        private string AeBJxj;

        /// <summary>The entry of the campaign, ad set and ad lists that stands for "no filter".</summary>
        private static readonly string AeVwG1k = string.Empty;

        /// <summary>The entry of the option selectors that stands for "no selection".</summary>
        private static readonly string AevVYg = string.Empty;

        /// <summary>The report type of the saved report the page restores (the g[3958] setting), or null.</summary>
        private string SelectedReportType => HostWindow?.data?[raldaDex.g[3958]];

        #endregion

        #region backing fields of the page's properties

        private bool AeV6jx2z;
        private bool useStart;
        private bool useDuration;
        private bool useEnd;
        private bool AeQGjV;
        private string Aeqxyv;
        private string AejGZW;
        /// <summary>The report level (AeQg9gK); a step without one reads as the last level, as AdsReports.Parameters restores it.</summary>
        private string AeQYjG = raldaDex.g[1805];
        private string Ae3qz4bb;
        private string Aej6kwQ;
        private string Ae8qjQ2b;
        private string AeqyZQ;
        private string AeJj6wJ;
        private string AejbW6b;
        private string AexKKK;
        private string AeQz2bY = AevVYg;
        private string AeQxw6z = AevVYg;
        private string AeQYzx = AevVYg;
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

        /// <summary>Saved settings of the g[1951] and g[1950] keys that the restore keeps.</summary>
        private string AeQPQZjXa;
        private bool AeHb4W;

        #endregion

        #region selections

        /// <summary>Account (token store name), ad account id, campaign id, ad set id and the ad id (_ad).</summary>
        private string AccountName;
        private string AdAccountId;
        private string AeKk4xk;
        private string AeVV6y2v;

        /// <summary>The step's notes (read as g[4870], written as g[4872]).</summary>
        private string Notes;

        /// <summary>Sort field and its direction; the chosen output mode; extra lines of g[3417].</summary>
        private string AeQvQy = AevVYg;
        private string Aeg1x2q;
        private string AeQ2b5bx;
        private string[] Ae9x2yq;

        /// <summary>Filter under construction: field, operator, value, values of a list operator; the chosen filters to remove.</summary>
        private string AekJ1x;
        private string AexkV;
        private string AeQWwb;
        private string[] AeV1gQ = Array.Empty<string>();
        private string[] AeVGZ;

        /// <summary>Fields picked in the two field pickers and the add-field picker.</summary>
        private PickerItem PickedDimension;
        private PickerItem AeqjK;
        private PickerItem AeWe5G;
        private List<PickerItem> AeQGxG2QV = new List<PickerItem>();

        /// <summary>The options of the three option selectors and the option chosen in each.</summary>
        private List<Item> Aej8vJV = new List<Item>();
        private List<Item> Ae0jGvY = new List<Item>();
        private List<Item> AeXk0gq = new List<Item>();
        private Item AexPQ;
        private Item AeW0jJM;
        private Item AeQPQ;

        #endregion

        #region lists

        /// <summary>Account names of the token store; ad accounts; campaigns; ad sets; ads.</summary>
        private List<string> AccountNames = new List<string>();
        private ObservableCollection<string> Ae8jv4zy = new ObservableCollection<string>();
        private ObservableCollection<string> AeJyK0v = new ObservableCollection<string>();
        private ObservableCollection<string> Ae7x6k0yj = new ObservableCollection<string>();
        private ObservableCollection<string> AeKKvg = new ObservableCollection<string>();

        /// <summary>Field titles of the connector (Connector.GetFieldTitles) and the two pickers built from them.</summary>
        private AutoName[] Ae9k9kx9w;
        private ObservableCollection<PickerItem> OfferedDimensions = new ObservableCollection<PickerItem>();
        private ObservableCollection<PickerItem> OfferedMetrics = new ObservableCollection<PickerItem>();

        /// <summary>Chosen attributes, chosen breakdowns and the filters of the report.</summary>
        private ObservableCollection<Item> AeGzJ = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeQx3q1y = new ObservableCollection<Item>();
        private List<string> AeQ6bXG = new List<string>();

        /// <summary>The list boxes and the add-field picker of the markup (@ref).</summary>
        private SfListBox<string[], Item> Ae0yXq;
        private SfListBox<string[], Item> AeQZw4q;
        private SfListBox<string[], string> Ae3q3k4zq;
        private SfDropDownList<string, PickerItem> AeB9jK;

        /// <summary>The period names the start, duration and end selectors accept when a saved step is
        /// restored: the page's presets, as BuildArgumentLines (AdsReports.Arguments) turns them into request values.</summary>
        private List<string> Ae0q2q0jG => new List<string> { raldaDex.g[423], raldaDex.g[424], raldaDex.g[2211], raldaDex.g[5677], raldaDex.g[5679], raldaDex.g[5680], raldaDex.g[5682], raldaDex.g[4879], raldaDex.g[4880], raldaDex.g[432] };
        private List<string> Ae9g3g8z => Ae0q2q0jG;
        private List<string> AeQk7kW => Ae0q2q0jG;

        #endregion

        #region the workbook blocks the page writes (AdsReports.razor.cs)

        /// <summary>The block the option selectors write their choice to and read their lists from.</summary>
        private ReportRange AeqxyvW;

        /// <summary>The block the report and data set types are read from when a selector closes.</summary>
        private ReportRange AeJjB1kj;

        /// <summary>No block: the attribute and placement lists are the page's fixed ones.</summary>
        private static readonly ReportRange Disabled = null;

        /// <summary>The block the attribute (g[1989]) and placement (g[3399]) lists are read from.</summary>
        private ReportRange AeQ9WVbW = Disabled;

        /// <summary>The placement keys AebvG writes: the two placements of AeK5xV's fixed list.</summary>
        private static string AeQjv4 => raldaDex.g[5426];
        private static string AeQ8WKK8W => raldaDex.g[5427];

        /// <summary>The icon of the last entry AebvG wrote.</summary>
        private ReportIcon AeEZ1p4;

        #endregion

        #region sign-in panel (device code)

        /// <summary>Colour of the code step, copy enabled, the user code, colour of the name step,
        /// name step enabled, the account name, signing in, the poll result.</summary>
        private string Ae4wQ;
        private bool AeXJw;
        private string Ae4j3x7qQ;
        private string Aewj;
        private bool AeXJg;
        private string Ae1kz9z;
        private bool AeQKqY;
        private Dictionary<string, string> LoginResult = new Dictionary<string, string>();

        /// <summary>The verification address, the seconds left, the poll interval (seconds), the
        /// countdown text, the account refreshed (null when adding one); the device code is code
        /// (AdsReports.Fields.cs).</summary>
        private string Ae4j8byW;
        private int Ae7v9x8kk;
        private int AeBXVg = 5;
        private string Aej9x4gV;
        private string AeQYVv;

        /// <summary>Token source of the running sign-in, its end signal, the poll timer and its re-entry guard.</summary>
        private CancellationTokenSource ActionCancellation;
        private SemaphoreSlim ReferenceNameGate = new SemaphoreSlim(0, 1);
        private System.Timers.Timer Ae8vW1bJ = new System.Timers.Timer();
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
                string response = await aeFacebookAdsLogin.AcquireDeviceCodeAsync(cts);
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
        private Task Ae2qJX9g(string accountName, CancellationTokenSource cts) => AeQ6k7k4x(cts);

        /// <summary>Each tick of the poll timer polls the sign-in once.</summary>
        private void AeKzbw(object sender, ElapsedEventArgs e) => HandleSuccessfulLogin();

        #endregion

        #region the step's argument lines ("set name=value")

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

        /// <summary>A date value of the step (written yyyy-MM-dd by BuildArgumentLines), or null.</summary>
        private DateTime? DateValue(string name)
        {
            string value = StringValue(name);
            if (!string.IsNullOrEmpty(value) && DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                return date;
            if (!string.IsNullOrEmpty(value) && DateTime.TryParse(value, out date))
                return date;
            return null;
        }

        /// <summary>Restores the page from a saved step's lines (LoadParametersAsync).</summary>
        private Task Ae7qWKb(List<string> lines, CancellationTokenSource cts) => LoadParametersAsync(cts, lines);

        #endregion

        #region the chosen lists

        /// <summary>Filters of the report: the filter list box's items, else the kept list.</summary>
        private Task<List<string>> AevWv() => Ae2xl99();

        /// <summary>Chosen attributes: the attribute list box's items, else the kept list.</summary>
        private async Task<List<Item>> AeqxXJ()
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
        /// The chosen breakdowns changed: the breakdown list box (which GetReportItemsAsync, and so
        /// the argument lines, read first) is brought to hold the kept list AeQx3q1y, in its order.
        /// Its callers run this once they have changed the chosen lists: after a field is added or
        /// removed (the list box and the kept list already agree, so nothing moves), and after the
        /// kept list is filled directly while the list box may still hold the earlier entries (a
        /// restored step, AdsReports.Parameters; the first load's fixed breakdowns, AdsReports.AdSelection).
        /// </summary>
        private async Task Ae1qqwY()
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            if (AeQZw4q == null) return;
            List<Item> shown = AeQZw4q.GetDataList()?.ToList() ?? new List<Item>();
            if (shown.Select(x => x?.Key).SequenceEqual(AeQx3q1y.Select(x => x?.Key))) return;
            if (shown.Count > 0) await AeQZw4q.RemoveItemAsync(shown);
            if (AeQx3q1y.Count > 0) await AeQZw4q.AddItemsAsync(AeQx3q1y.ToList());
        }

        #endregion

        #region the account and ad set lists of the view (AdsReports.View.razor.cs)

        /// <summary>
        /// An account of the token store was picked: it becomes the account the ad accounts are
        /// listed for (a leading '*', the default account's mark, is not part of its name), and the
        /// ad account, campaign, ad set and ad chosen for the previous one are dropped with their
        /// lists. The same steps as the other version's account handler (OnUserSelectedAsync,
        /// AdsReports.5.razor.cs), with this version's names.
        /// </summary>
        private async Task OnAccountSelected(SelectEventArgs<string> args)
        {
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                SelectedAccount = args?.ItemData;
                using var scope = new CancelScope(HostWindow.AebQxk);
                AccountName = SelectedAccount;
                if (AccountName.StartsWith('*')) AccountName = AccountName.Substring(1);
                AdAccountId = null;
                AeKk4xk = null;
                AeVV6y2v = null;
                _ad = null;
                AeQbv8b(await Connector.Current.GetAdAccountsAsync(AccountName, scope.AebQxk));
                AeQwvb(new List<string>());
                AejkjX(new List<string>());
                Ae2xZgQ(new List<string>());
            }
            catch (Exception ex)
            {
                if (StatusText != null) StatusText = "!Exception " + ex?.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// An ad set was picked (entries read "name, separator, id"): its id is kept and the ads
        /// of that ad set in the chosen ad account are listed; the ad chosen before is dropped. The
        /// same steps as the other version's ad set handler (OnAdSetSelectedAsync,
        /// AdsReports.5.razor.cs), with this version's names (Aeq97xb does the same for a campaign).
        /// </summary>
        private async Task OnAdSetSelected(SelectEventArgs<string> args)
        {
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                AeQ4gkQ = args?.ItemData;
                using var scope = new CancelScope(HostWindow.AebQxk);
                AeVV6y2v = AeQ4gkQ;
                if (AeVV6y2v != null && AeVV6y2v.Contains(raldaDex.MessageSeparator))
                {
                    AeVV6y2v = AeVV6y2v[(AeVV6y2v.IndexOf(raldaDex.MessageSeparator) + 3)..];
                }
                _ad = null;
                List<string> ads = new List<string>();
                if (Connector.AdAccountsByLogin[AccountName].ContainsKey(AdAccountId))
                {
                    foreach (FacebookAd ad in Connector.AdAccountsByLogin[AccountName][AdAccountId].ads)
                    {
                        if (ad.adSetId == AeVV6y2v)
                        {
                            ads.Add(ad.name + raldaDex.MessageSeparator + ad.id);
                        }
                    }
                    ads.Sort();
                }
                Ae2xZgQ(ads);
            }
            catch (Exception ex)
            {
                if (StatusText != null) StatusText = "!Exception " + ex?.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        #endregion

        #region the option selectors (AdsReports.razor.cs)

        /// <summary>
        /// Brings the option chosen in each of the three selectors in line with the key the page
        /// holds for it (AeqJVJ, AeqV3yv, AeqGV5x) after a restore or a closed picker; a key the
        /// selector's options do not hold leaves it without a chosen option. The options are the
        /// same for every report type.
        /// </summary>
        private void AdjustSelectors(string reportType)
        {
            AexPQ = Aej8vJV.FirstOrDefault(x => x.Key == AeqJVJ);
            AeW0jJM = Ae0jGvY.FirstOrDefault(x => x.Key == AeqV3yv);
            AeQPQ = AeXk0gq.FirstOrDefault(x => x.Key == AeqGV5x);
        }

        /// <summary>
        /// The id part of a picked entry (entries read "name, separator, id", as the page's lists
        /// build them); an entry without the separator is its own id.
        /// </summary>
        private static string AeaXQ(string entry)
        {
            if (string.IsNullOrEmpty(entry) || string.IsNullOrEmpty(raldaDex.MessageSeparator) || !entry.Contains(raldaDex.MessageSeparator))
            {
                return entry ?? string.Empty;
            }
            return entry.Substring(entry.IndexOf(raldaDex.MessageSeparator) + raldaDex.MessageSeparator.Length);
        }

        /// <summary>The name part of a picked entry ("name, separator, id").</summary>
        private static string AegYjdaV(string entry)
        {
            if (string.IsNullOrEmpty(entry) || string.IsNullOrEmpty(raldaDex.MessageSeparator) || !entry.Contains(raldaDex.MessageSeparator))
            {
                return entry ?? string.Empty;
            }
            return entry.Substring(0, entry.IndexOf(raldaDex.MessageSeparator));
        }

        #endregion
    }
}
