using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.zaldeTix
{
    /// <summary>
    /// State and steps of the YouTube Analytics report page that nothing declares: the fields
    /// behind the code-behind's properties, the host window and its settings lines, the status
    /// line, the saved accounts, the option lists, the login, the account, field, filter, sort and
    /// footer actions, and the names the compiled markup (Reports.cs) binds for the code-behind's
    /// members. The page's other pieces name these under the same names in
    /// zaldeTix/Reports.Page.cs and dorviRio/PerformanceReport.Panel.cs (one code-behind
    /// template); the account, login and footer steps are written from the template's twins
    /// (dorviRio/Accounts.razor.cs, dorviRio/PerformanceReport.cs, brabeBex/AdsCustomers.razor.cs).
    /// </summary>
    public partial class Reports
    {
        #region Fields behind the page's properties
        private string Ae0jV8gj;
        private string Ae0jjq0k;
        private bool Ae1g6zv;
        private bool Ae3vzKW;
        private bool Ae6qk9bv;
        private string Ae7g7j1q;
        private string[] Ae9kK9x;
        private DateTime AeGq5g;
        private string AeJzJ1g;
        private bool AeK8xJ;
        private string AeQbbQ;
        private bool AeQqbQ;
        private string AeXBv;
        private string AeXZX;
        private DateTime AeYZX;
        private bool AebW3b;
        private string Aej0gQ;
        private string Aej2xG;
        private string Aej2yg9q;
        private bool AejXQ;
        private string AejkJ;
        private bool Aejx8z;
        private string Aekxw;
        private string Aeq4xqj;
        private string Aeq7x4v0x;
        private string Aeq8zkx;
        private string AeqKW5q;
        private string AeqV4x;
        private string Aeqz3kk;
        private string Aev9w;
        private string[] AevGw;
        private string AevGy;
        private string AevJ5q;
        private string AevY;
        private string Aewz7y;
        private bool Aewzg;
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
        /// AekJB5v compare the status against it. The text is not in the source, so it is empty.
        /// </summary>
        private static readonly string Ae0x6y4j6b = string.Empty;

        /// <summary>The status line of the header ("!Exception …" marks an error).</summary>
        public string AeJVBq { get; set; } = Ae0x6y4j6b;

        /// <summary>The page's help topic, a product string that is not in the source (empty here).</summary>
        private static readonly string helpTopic = string.Empty;

        #endregion

        #region Lists and pickers

        /// <summary>
        /// The YouTube Analytics report catalog: reports by id, with their name, group and the
        /// entries their required filter offers (SubReports). The catalog is product data that is
        /// not in the source, so it is empty here.
        /// </summary>
        private static readonly Dictionary<string, ReportDefinition> Ae0kbBy = new Dictionary<string, ReportDefinition>();

        /// <summary>The reports offered (from the catalog), and the required filter of the chosen one.</summary>
        private ObservableCollection<Option> AejxVK = new ObservableCollection<Option>();
        private ObservableCollection<ReportDefinition> Ae5k0vQ = new ObservableCollection<ReportDefinition>();
        private bool AeQ1jzb;
        private string AeVx4kq;
        private string AeKq8z0;

        /// <summary>
        /// Dimensions and metrics offered and chosen, and the chosen ones together (the columns the
        /// sort and the filters offer).
        /// </summary>
        private ObservableCollection<Item> Aek0bB = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeW0bB = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeYxv = new ObservableCollection<Item>();
        private ObservableCollection<Item> AeQjB3z = new ObservableCollection<Item>();
        private ObservableCollection<Item> Ae1y0kk = new ObservableCollection<Item>();

        /// <summary>The pickers and list boxes of the chosen dimensions and metrics, the entries picked and the keys highlighted.</summary>
        private SfDropDownList<string, Item> Ae6x0gk;
        private SfListBox<string[], Item> AeVv2bq;
        private SfDropDownList<string, Item> AeJ0yzq;
        private SfListBox<string[], Item> Ae2zQ8k;
        private Item Ae5gvJb;
        private Item AeX0q2w;
        private string[] AeQy7gx;
        private string[] Ae8jq1b;

        /// <summary>
        /// The option lists the saved settings are matched against and the date pickers offer
        /// (start of, end of, duration units, date presets), the filter criteria and the sort
        /// kinds. Their entries are product strings that are not in the source, so they start empty.
        /// </summary>
        private List<string> Ae5qzY4g = new List<string>();
        private List<string> Ae9qxw8b = new List<string>();
        private List<string> AegVj = new List<string>();
        private List<string> Ae3kbQ = new List<string>();
        private List<string> AeqWb1 = new List<string>();
        private List<string> AekV0z = new List<string>();

        /// <summary>
        /// The markers of an ascending and a descending sort rule. Their texts are product strings
        /// that are not in the source (like the hidden table), so they are empty here.
        /// </summary>
        private static readonly string Ae4jq0g = string.Empty;
        private static readonly string AeJ8y1w = string.Empty;

        /// <summary>Request parameters and source files the settings name.</summary>
        private List<string> Ae7q5vyQ = new List<string>();
        private List<string> Ae4qg5b3k = new List<string>();

        /// <summary>The entry picked in the report list and in the source list, and their keys and texts.</summary>
        private Item Ae8v4g;
        private string AeJjWV;
        private Item AeQ5j4z;
        private string AeyeQz;
        private string AeeEQx;

        /// <summary>The filter being written, the rules written, the rule highlighted and the raw filter.</summary>
        private string AeQgk1v;
        private string Ae0zJb;
        private string AeWq4x;
        private ObservableCollection<string> AeJqz7 = new ObservableCollection<string>();
        private SfListBox<string[], string> AeXz5vk;
        private string[] Ae2qWg;
        private string AeVbk1x;

        /// <summary>The sort being written, the sort rules, the rule highlighted and the row limit.</summary>
        private string Ae9zgQ;
        private string AeWk2j;
        private ObservableCollection<string> AeQ4z0x = new ObservableCollection<string>();
        private SfListBox<string[], string> Ae1zv5y;
        private string[] AeB7jq;
        private string AeKz3x;

        /// <summary>Whether fresh (still changing) data is asked for, and the notes of the step.</summary>
        private bool Aeq9wYk;
        private string AeZ7kq;

        /// <summary>Token of the action that runs, so Cancel can stop a login.</summary>
        private CancellationTokenSource Ae7xG9vZ;

        /// <summary>Gate between sign-in and the reference-name step (count 0: OK releases it).</summary>
        private SemaphoreSlim AeW7qJ = new SemaphoreSlim(0, 1);

        /// <summary>The page itself, as its local steps name it.</summary>
        private Reports AeOg_w => this;

        #endregion

        #region The markup's names

        private string StatusText => AeJVBq;
        private string StatusStyle => AekJB5v;
        private bool IsLoginMode => AeQXvB;
        private string LoginUrl { get => AeJJx4j; set => AeJJx4j = value; }
        private bool LoginUrlEnabled => Ae3x2qj;
        private string ReferenceName { get => AeXYG; set => AeXYG = value; }
        private bool ReferenceNameEnabled => AeX1qx;
        private string BrowserStepColor => Aeyg;
        private string ReferenceNameStepColor => AeW5z;

        private ObservableCollection<string> AccountList => AejW5z7y;
        private string SelectedAccount { get => Aeq0k1g3z; set => Aeq0k1g3z = value; }
        private string AccountValue => AexzKv;
        private Task OnAccountSelect(SelectEventArgs<string> args) => AeGxQ(args);

        private ObservableCollection<Option> ReportList => AejxVK;
        private string SelectedReport { get => Ae7q6qkX; set => Ae7q6qkX = value; }
        private bool ShowRequiredFilter { get => AeQ1jzb; set { AeQ1jzb = value; OnPropertyChanged(); } }
        private ObservableCollection<ReportDefinition> RequiredFilterList => Ae5k0vQ;
        private string SelectedRequiredFilter { get => AeVx4kq; set { AeVx4kq = value; OnPropertyChanged(); } }
        private string RequiredFilterValue { get => AeKq8z0; set => AeKq8z0 = value; }

        private ObservableCollection<Item> DimensionOptions => Aek0bB;
        private ObservableCollection<Item> DimensionList => AeW0bB;
        private SfDropDownList<string, Item> DimensionDropDown { get => Ae6x0gk; set => Ae6x0gk = value; }
        private SfListBox<string[], Item> DimensionListBox { get => AeVv2bq; set => AeVv2bq = value; }
        private string[] SelectedDimensions { get => AeQy7gx; set { AeQy7gx = value; OnPropertyChanged(); } }
        private ObservableCollection<Item> MetricOptions => AeYxv;
        private ObservableCollection<Item> MetricList => AeQjB3z;
        private SfDropDownList<string, Item> MetricDropDown { get => AeJ0yzq; set => AeJ0yzq = value; }
        private SfListBox<string[], Item> MetricListBox { get => Ae2zQ8k; set => Ae2zQ8k = value; }
        private string[] SelectedMetrics { get => Ae8jq1b; set { Ae8jq1b = value; OnPropertyChanged(); } }

        private int DateTabIndex { get => Ae7qbzJ; set => Ae7qbzJ = value; }
        private bool IncludeFreshData { get => Aeq9wYk; set { Aeq9wYk = value; OnPropertyChanged(); } }
        private List<string> PresetList => Ae3kbQ;
        private string SelectedPreset { get => Ae6kBV; set => Ae6kBV = value; }
        /// <summary>The date pickers show dates in the form the settings keep them.</summary>
        private string DateFormat => "yyyy-MM-dd";
        private bool UseStart { get => Aewj1q; set => Aewj1q = value; }
        private string StartMode { get => Ae9j2vjg; set => Ae9j2vjg = value; }
        private DateTime StartDate { get => Ae9w7yg; set => Ae9w7yg = value; }
        private List<string> StartOfOptions => Ae5qzY4g;
        private string StartOf { get => AeX3gw; set => AeX3gw = value; }
        private string StartValue { get => Ae6q7zqX; set => Ae6q7zqX = value; }
        private bool UseDuration { get => AeVX2z; set => AeVX2z = value; }
        private string Duration { get => AebwQ; set => AebwQ = value; }
        private List<string> DurationUnits => AegVj;
        private string DurationUnit { get => AexJk; set => AexJk = value; }
        private bool UseEnd { get => AeQzB5g; set => AeQzB5g = value; }
        private string EndMode { get => AejG9y1v; set => AejG9y1v = value; }
        private DateTime EndDate { get => Ae5q3q4xk; set => Ae5q3q4xk = value; }
        private List<string> EndOfOptions => Ae9qxw8b;
        private string EndOf { get => AeVkz; set => AeVkz = value; }
        private string EndValue { get => AeqJ6gQ; set => AeqJ6gQ = value; }

        private ObservableCollection<Item> FilterOptions => Ae1y0kk;
        private string SelectedFilter { get => AeQgk1v; set { AeQgk1v = value; OnPropertyChanged(); } }
        private List<string> CriteriaList => AeqWb1;
        private string SelectedCriteria { get => Ae0zJb; set { Ae0zJb = value; OnPropertyChanged(); } }
        private string FilterValue { get => AeWq4x; set { AeWq4x = value; OnPropertyChanged(); } }
        /// <summary>The display text of the field the filter is written for.</summary>
        private string FilterHint => Ae1y0kk.FirstOrDefault(item => item.Key == AeQgk1v)?.Value;
        /// <summary>The rule the add button writes.</summary>
        private string FilterDescription => string.IsNullOrEmpty(AeQgk1v) ? null : AeFilterRule();
        private ObservableCollection<string> FilterRules => AeJqz7;
        private string[] SelectedFilterRules { get => Ae2qWg; set { Ae2qWg = value; OnPropertyChanged(); } }
        private SfListBox<string[], string> FilterRuleListBox { get => AeXz5vk; set => AeXz5vk = value; }
        private string RawFilter { get => AeVbk1x; set { AeVbk1x = value; OnPropertyChanged(); } }

        private ObservableCollection<Item> SortColumns => Ae1y0kk;
        private string SelectedSortColumn { get => Ae9zgQ; set { Ae9zgQ = value; OnPropertyChanged(); } }
        private List<string> SortTypes => AekV0z;
        private string SelectedSortType { get => AeWk2j; set { AeWk2j = value; OnPropertyChanged(); } }
        private ObservableCollection<string> SortRules => AeQ4z0x;
        private string[] SelectedSortRules { get => AeB7jq; set { AeB7jq = value; OnPropertyChanged(); } }
        private SfListBox<string[], string> SortRuleListBox { get => Ae1zv5y; set => Ae1zv5y = value; }
        private string MaxRows { get => AeKz3x; set { AeKz3x = value; OnPropertyChanged(); } }

        private string Notes { get => AeZ7kq; set { AeZ7kq = value; OnPropertyChanged(); } }

        #endregion

        #region Report and account changes

        /// <summary>
        /// The report (or the account) changed: the required filter the chosen report asks for is
        /// offered from the catalog (the entries its SubReports name), and a chosen filter the
        /// report does not offer gives way to its first one.
        /// </summary>
        private async Task Ae8qWzZ()
        {
            if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
            Ae5k0vQ.Clear();
            if (!string.IsNullOrEmpty(Ae7g7j1q) && Ae0kbBy.TryGetValue(Ae7g7j1q, out ReportDefinition report))
            {
                foreach (string id in report.SubReports)
                {
                    if (Ae0kbBy.TryGetValue(id, out ReportDefinition filter)) Ae5k0vQ.Add(filter);
                }
            }
            ShowRequiredFilter = Ae5k0vQ.Count > 0;
            if (!Ae5k0vQ.Any(filter => filter.Id == AeVx4kq))
                SelectedRequiredFilter = Ae5k0vQ.Count > 0 ? Ae5k0vQ[0].Id : null;
        }

        /// <summary>
        /// An account was picked in the list: it becomes the account the page works with, without
        /// its default marker (as the first render takes the first account).
        /// </summary>
        private Task AeE0q(string account)
        {
            Aeq4xqj = account;
            Aek3b3vG = account.StartsWith('*') ? account.Substring(1) : account;
            return Task.CompletedTask;
        }

        /// <summary>Brings the report names the report entries list up to date: the catalog's reports.</summary>
        private void AejD4y_f()
        {
            Ae6jQV = Ae0kbBy.Keys.ToArray();
        }

        /// <summary>An action of the template's list pickers, run as the page's buttons run it.</summary>
        private Task AeC8x2b(string tag) => OnButtonClick(tag);

        /// <summary>A value typed in the account box: kept, and resolved to the account it names.</summary>
        private async Task OnAccountValueChanged(string value)
        {
            AexzKv = value;
            using (aeBusy scope = new aeBusy(Aev7xg5y.Ae6vGJ3g))
            {
                await Ae5jZB5q(value, scope.Ae6vGJ3g);
            }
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
                using (aeBusy scope = new aeBusy(Aev7xg5y.Ae6vGJ3g))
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

        /// <summary>
        /// The account, date-cell and footer buttons. Cancel is handled before the busy check: during
        /// a login it stops the login, otherwise it cancels the window's work and closes it.
        /// </summary>
        private async Task OnButtonClick(string tag)
        {
            if (tag == "Cancel")
            {
                if (AeQXvB)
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
                switch (tag)
                {
                    case "Accounts_AddAccount":
                        {
                            // A new sign-in; the account is stored under the name it returns, which then becomes the selection.
                            Dictionary<string, string> result = await Aeq8xv9y(null, null, cts);
                            string account = result.ContainsKey(aeCore.g[787]) ? result[aeCore.g[787]] : null;
                            if (result.ContainsKey(aeCore.g[46])) AeJVBq = result[aeCore.g[46]];
                            else if (string.IsNullOrEmpty(account)) AeJVBq = aeCore.g[4880];
                            else
                            {
                                YouTubeAccounts.SaveTokens(account, result);
                                Aeq8gy0y();
                                Aeq0k1g3z = account;
                                Aek3b3vG = account;
                            }
                            break;
                        }
                    case "Accounts_RefreshAccount":
                        {
                            // A new sign-in for the selected account, with its stored login hint.
                            if (string.IsNullOrEmpty(Aeq0k1g3z))
                            {
                                AeJVBq = aeCore.g[4883];
                                break;
                            }
                            string account = Aeq0k1g3z;
                            string loginHint = aeCore.Ae2xkXj(YouTubeAccounts.GetValue(account + aeCore.g[20]));
                            Dictionary<string, string> result = await Aeq8xv9y(account, loginHint, cts);
                            if (result.ContainsKey(aeCore.g[46])) AeJVBq = result[aeCore.g[46]];
                            else
                            {
                                YouTubeAccounts.SaveTokens(account, result);
                                Aeq8gy0y();
                                Aeq0k1g3z = account;
                            }
                            break;
                        }
                    case "Accounts_DeleteAccount":
                        {
                            // The first remaining account (without '*') is selected afterwards, or none.
                            if (string.IsNullOrEmpty(Aeq0k1g3z))
                            {
                                AeJVBq = aeCore.g[4883];
                                break;
                            }
                            YouTubeAccounts.RemoveAccount(Aeq0k1g3z);
                            Aek3b3vG = Aeq8gy0y();
                            Aeq0k1g3z = Aek3b3vG;
                            break;
                        }
                    case "Accounts_CellRef":
                        AexzKv = await Ae6xJ8vj(cts);
                        break;
                    case "TextDates_StartValue_CellRef":
                        Ae6q7zqX = await Ae6xJ8vj(cts);
                        break;
                    case "TextDates_EndValue_CellRef":
                        AeqJ6gQ = await Ae6xJ8vj(cts);
                        break;
                    case "Help":
                        aeCore.AexWk1z("https://help.priritia.com/function/" + helpTopic + aeCore.Ae2v7zXQ);
                        break;
                    case "OK":
                        // The lines reach the host window only when they are complete.
                        if (await AeBuildLinesAsync(cts))
                        {
                            Aev7xg5y.ResultLines = AekJw2g;
                            await Aev7xg5y.FinishPage();
                        }
                        break;
                }
            });
        }

        /// <summary>
        /// OK and Cancel of the login view. Cancel is handled before the busy check, so it can
        /// interrupt the wait for the reference name; OK takes the reference name and ends the wait.
        /// </summary>
        private async Task OnAccountLoginClick(string tag)
        {
            AeJVBq = Ae0x6y4j6b;
            if (tag.Equals(aeCore.g[4895]))
            {
                AeQz9vQ[aeCore.g[46]] = aeCore.g[47];
                if (Ae7xG9vZ != null && !Ae7xG9vZ.IsCancellationRequested) Ae7xG9vZ.Cancel();
            }
            if (IsBusy) return;
            if (tag.Equals(aeCore.g[4896]) && !string.IsNullOrEmpty(AeXYG))
            {
                AeQz9vQ[aeCore.g[787]] = AeXYG;
                // Released only at a count of zero: a SemaphoreSlim throws beyond its maximum of 1.
                if (AeW7qJ != null && AeW7qJ.CurrentCount == 0) AeW7qJ.Release();
                AeQXvB = false;
            }
            if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>The field buttons: the required filter's cell, and deleting the highlighted dimensions or metrics.</summary>
        private Task OnFieldsClick(string tag) => AeRunAsync(async cts =>
        {
            switch (tag)
            {
                case "FilterRequired_CellRef":
                    AeKq8z0 = await Ae6xJ8vj(cts);
                    break;
                case "FieldsDimensions_Delete":
                    await AeRemoveChosenAsync(AeQy7gx, AeVv2bq, AeW0bB);
                    break;
                case "FieldsMetrics_Delete":
                    await AeRemoveChosenAsync(Ae8jq1b, Ae2zQ8k, AeQjB3z);
                    break;
            }
        });

        /// <summary>The filter buttons: add the rule being written, delete the highlighted rules, the raw filter's cell.</summary>
        private Task OnFiltersClick(string tag) => AeRunAsync(async cts =>
        {
            switch (tag)
            {
                case "ButtonFilterAdd_Click":
                    if (!string.IsNullOrEmpty(AeQgk1v)) await AeAddRuleAsync(AeFilterRule(), AeXz5vk, AeJqz7);
                    break;
                case "FilterRuleDelete":
                    await AeRemoveRulesAsync(Ae2qWg, AeXz5vk, AeJqz7);
                    break;
                case "TextFilterRawValue_CellRef":
                    RawFilter = await Ae6xJ8vj(cts);
                    break;
            }
        });

        /// <summary>The sort buttons: add the column ascending or descending, delete the highlighted rules.</summary>
        private Task OnSortClick(string tag) => AeRunAsync(async cts =>
        {
            switch (tag)
            {
                case "Sort_SortRuleAscending":
                case "Sort_SortRuleDescending":
                    if (!string.IsNullOrEmpty(Ae9zgQ))
                    {
                        string direction = tag == "Sort_SortRuleAscending" ? Ae4jq0g : AeJ8y1w;
                        await AeAddRuleAsync(Ae9zgQ + aeCore.MessageSeparator + AeWk2j + aeCore.MessageSeparator + direction, Ae1zv5y, AeQ4z0x);
                    }
                    break;
                case "Sort_SortRuleDelete":
                    await AeRemoveRulesAsync(AeB7jq, Ae1zv5y, AeQ4z0x);
                    break;
            }
        });

        /// <summary>The filter rule being written: field, criteria and value, with the product's separator.</summary>
        private string AeFilterRule() => AeQgk1v + aeCore.MessageSeparator + Ae0zJb + aeCore.MessageSeparator + AeWq4x;

        #endregion

        #region Chosen dimensions, metrics and rules

        private void OnDimensionSelect(SelectEventArgs<Item> args)
        {
            if (args == null) return;
            Ae5gvJb = args.ItemData;
        }

        private Task OnDimensionClosed(ClosedEventArgs args) => AeAddPickedAsync(Ae5gvJb, AeVv2bq, AeW0bB, Ae6x0gk);

        private void OnMetricSelect(SelectEventArgs<Item> args)
        {
            if (args == null) return;
            AeX0q2w = args.ItemData;
        }

        private Task OnMetricClosed(ClosedEventArgs args) => AeAddPickedAsync(AeX0q2w, Ae2zQ8k, AeQjB3z, AeJ0yzq);

        /// <summary>The chosen entries: the list box's items (in the order dragged), else the kept list.</summary>
        private async Task<List<Item>> AeChosenAsync(SfListBox<string[], Item> listBox, ObservableCollection<Item> chosen)
        {
            if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
            List<Item> items = chosen.ToList();
            if (listBox != null)
            {
                IEnumerable<Item> data = listBox.GetDataList();
                items = data != null ? data.ToList() : new List<Item>();
            }
            return items;
        }

        /// <summary>The chosen dimensions and metrics together, the columns the sort and the filters offer.</summary>
        private void AeChosenColumns()
        {
            Ae1y0kk.Clear();
            foreach (Item item in AeW0bB) Ae1y0kk.Add(item);
            foreach (Item item in AeQjB3z) Ae1y0kk.Add(item);
        }

        /// <summary>
        /// Adds the entry picked in a picker to its list unless an entry with that key is there; the
        /// kept list follows the list box, and the picker's filter is cleared either way.
        /// </summary>
        private async Task AeAddPickedAsync(Item item, SfListBox<string[], Item> listBox, ObservableCollection<Item> chosen, SfDropDownList<string, Item> dropDown)
        {
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50); // lets the busy state render before the work starts
            if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
            try
            {
                if (item != null)
                {
                    List<Item> items = await AeChosenAsync(listBox, chosen);
                    if (!items.Any(existing => existing.Key == item.Key))
                    {
                        await listBox.AddItemsAsync(new[] { item });
                        items = await AeChosenAsync(listBox, chosen);
                        chosen.Clear();
                        foreach (Item added in items) chosen.Add(added);
                        AeChosenColumns();
                    }
                    if (dropDown != null) await dropDown.ClearAsync();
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

        /// <summary>Removes the highlighted entries (by key) from a chosen list; the kept list follows the list box.</summary>
        private async Task AeRemoveChosenAsync(string[] selected, SfListBox<string[], Item> listBox, ObservableCollection<Item> chosen)
        {
            if (selected == null || selected.Length == 0) return;
            List<Item> remove = (await AeChosenAsync(listBox, chosen)).Where(item => selected.Contains(item.Key)).ToList();
            if (remove.Count == 0) return;
            if (listBox != null)
            {
                await listBox.RemoveItemAsync(remove);
                List<Item> items = await AeChosenAsync(listBox, chosen);
                chosen.Clear();
                foreach (Item item in items) chosen.Add(item);
            }
            else
            {
                foreach (Item item in remove) chosen.Remove(item);
            }
            AeChosenColumns();
        }

        /// <summary>The rules of a rule list: the list box's items (in the order dragged), else the kept list.</summary>
        private async Task<List<string>> AeRulesAsync(SfListBox<string[], string> listBox, ObservableCollection<string> rules)
        {
            if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
            List<string> items = rules.ToList();
            if (listBox != null)
            {
                IEnumerable<string> data = listBox.GetDataList();
                items = data != null ? data.ToList() : new List<string>();
            }
            return items;
        }

        /// <summary>Adds a rule to a rule list; the kept list follows the list box.</summary>
        private async Task AeAddRuleAsync(string rule, SfListBox<string[], string> listBox, ObservableCollection<string> rules)
        {
            if (listBox == null)
            {
                rules.Add(rule);
                return;
            }
            await listBox.AddItemsAsync(new[] { rule });
            List<string> items = await AeRulesAsync(listBox, rules);
            rules.Clear();
            foreach (string item in items) rules.Add(item);
        }

        /// <summary>Removes the highlighted rules from a rule list; the kept list follows the list box.</summary>
        private async Task AeRemoveRulesAsync(string[] selected, SfListBox<string[], string> listBox, ObservableCollection<string> rules)
        {
            if (selected == null || selected.Length == 0) return;
            List<string> remove = selected.ToList();
            if (listBox == null)
            {
                foreach (string rule in remove) rules.Remove(rule);
                return;
            }
            await listBox.RemoveItemAsync(remove);
            List<string> items = await AeRulesAsync(listBox, rules);
            rules.Clear();
            foreach (string item in items) rules.Add(item);
        }

        #endregion

        #region Cell, login and lines

        /// <summary>
        /// Asks the main window for a cell; the waiting text shows meanwhile and the previous status
        /// comes back. Only an answer that holds a sheet reference ('!') is returned.
        /// </summary>
        private async Task<string> Ae6xJ8vj(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string result = null;
            string previousStatus = AeJVBq;
            AeJVBq = "...WAITING FOR MAIN WINDOW ACTION...";
            string response = await Aev7xg5y.PickCellAddress(false, cts);
            if (!string.IsNullOrEmpty(response) && response.Contains('!')) result = response;
            AeJVBq = previousStatus;
            return result;
        }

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
            Aeyg = aeCore.g[4888];
            Ae3x2qj = true;
            AeJJx4j = address;
            AeW5z = aeCore.g[4889];
            AeX1qx = false;
            AeXYG = string.IsNullOrEmpty(account) ? null : account;
            aeCore.AexWk1z(address);
            await InvokeAsync(StateHasChanged);

            AeQz9vQ = await YouTubeAccounts.AuthorizeAsync(settings, cts).ConfigureAwait(false);
            if (AeQz9vQ.ContainsKey(aeCore.g[46])) return;

            // The step colours swap: the address box is locked and the name box opened.
            Aeyg = aeCore.g[4889];
            Ae3x2qj = false;
            AeJJx4j = aeCore.g[4892];
            AeW5z = aeCore.g[4888];
            AeX1qx = true;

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
                AeXYG = loginHint;
            }
            else
            {
                loginHint = await YouTubeAccounts.GetUserEmailAsync(AeQz9vQ, cts).ConfigureAwait(false);
                if (!string.IsNullOrEmpty(loginHint))
                {
                    AeQz9vQ[aeCore.g[32]] = loginHint;
                    AeXYG = loginHint;
                }
            }
            if (string.IsNullOrEmpty(AeXYG)) AeXYG = aeCore.g[177];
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
                account = AeXYG?.Trim();
                if (string.IsNullOrWhiteSpace(account)) account = aeCore.g[177];
                AeQz9vQ[aeCore.g[787]] = account;
            }
        }

        /// <summary>
        /// Builds the settings lines of the step from the page, the lines Aeqy4yy reads back:
        /// version, account (a typed value with its flag, else the account chosen), report,
        /// dimensions, metrics, then the preset or the start, duration and end, request parameters
        /// and source files. False, with the status set, when no account is given.
        /// </summary>
        private async Task<bool> AeBuildLinesAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return false;
            if (!aeCore.IsOnMainThread) await aeCore.MainThreadContext;
            // A new list, so a caller holding the previous one keeps its lines.
            List<string> lines = new List<string>();
            void Add(string key, string value) => lines.Add(Ae8b8qJ9v + key + "=" + value);

            if (!string.IsNullOrEmpty(Ae8xJyw)) Add(aeCore.g[4897], Ae8xJyw);
            // A typed value wins over the account chosen, and is flagged as one.
            if (!string.IsNullOrEmpty(AexzKv))
            {
                Add(aeCore.g[1298], aeCore.g[171]);
                Add(aeCore.g[787], AexzKv);
            }
            else if (!string.IsNullOrEmpty(Aeq0k1g3z))
            {
                Add(aeCore.g[787], Aeq0k1g3z);
            }
            else
            {
                AeJVBq = aeCore.g[4883];
                return false;
            }
            if (!string.IsNullOrEmpty(Ae7q6qkX)) Add(aeCore.g[1305], Ae7q6qkX);
            foreach (Item item in await AeChosenAsync(AeVv2bq, AeW0bB)) Add(aeCore.g[3603], item.Key);
            foreach (Item item in await AeChosenAsync(Ae2zQ8k, AeQjB3z)) Add(aeCore.g[2118], item.Key);

            if (Ae7qbzJ == 0)
            {
                Add(aeCore.g[1314], Ae6kBV);
            }
            else
            {
                if (Aewj1q)
                {
                    if (Ae9j2vjg == aeCore.g[870]) Add(aeCore.g[870], Ae9w7yg.ToString("yyyy-MM-dd"));
                    else if (Ae9j2vjg == aeCore.g[871]) Add(aeCore.g[871], AeX3gw);
                    else if (Ae9j2vjg == aeCore.g[872]) Add(aeCore.g[872], Ae6q7zqX);
                }
                if (AeVX2z)
                {
                    Add(aeCore.g[715], AebwQ);
                    Add(aeCore.g[882], AexJk);
                }
                if (AeQzB5g)
                {
                    if (AejG9y1v == aeCore.g[875]) Add(aeCore.g[875], Ae5q3q4xk.ToString("yyyy-MM-dd"));
                    else if (AejG9y1v == aeCore.g[876]) Add(aeCore.g[876], AeVkz);
                    else if (AejG9y1v == aeCore.g[877]) Add(aeCore.g[877], AeqJ6gQ);
                }
            }
            foreach (string parameter in Ae7q5vyQ) Add(aeCore.g[1311], parameter);
            if (!string.IsNullOrEmpty(Ae1q5jgK)) Add(aeCore.g[661], Ae1q5jgK);
            if (!string.IsNullOrEmpty(AeQB1jZ)) Add(aeCore.g[3612], AeQB1jZ);
            foreach (string file in Ae4qg5b3k) Add(aeCore.g[3610], file);
            AekJw2g = lines;
            return true;
        }

        #endregion
    }
}
