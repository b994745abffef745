/*
 * Runs a Blazor dialog page that collects settings for a report step: notes, a tab choice, an
 * account and a site. Accounts and sites are picked from lists or given as cell references.
 * OnInitialized finds the owning PopupWindow in raldaDex.OpenPopups by the page's relative URI.
 * After the first render the page loads accounts, then either applies incoming step lines or
 * selects the first account and loads its sites. Handlers run under a CancelScope linked to the
 * parent's AebQxk and bracket their work with IsBusy. OK turns the state back into lines through
 * BuildParameters; the login flow waits on loginSemaphore until the user confirms a name.
 */
using PririTia;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;


namespace PririTia.alleLix;


[Route("/webmastertools/siteadmin")]
public partial class SiteAdmin : ComponentBase
{
    #region Property Changed...

    /// <summary>
    /// Raised through OnPropertyChanged by the setters of IsBusy, SelectedAccount, AccountValue,
    /// SelectedSite and SiteValue; the login state properties further down do not raise it.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// CallerMemberName fills in the calling property's name, so setters can call this without an
    /// argument; only an explicit null suppresses the event.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string name = null)
    {
        if (name != null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    #endregion

    #region Blazor Properties...

    [Inject]
    private NavigationManager nm { get; set; }
    [Inject]
    private Syncfusion.Blazor.Popups.SfDialogService DialogService { get; set; }

    /// <summary>
    /// Starts as the shared description text. MessageStyle compares Message with description by
    /// value, so assigning description again restores the first style.
    /// </summary>
    public string Message { get; set; } = description;

    /// <summary>
    /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
    /// OnButtonClick and OnLoginButtonClick return early while it is true.
    /// </summary>
    internal bool IsBusy
    {
        get { return aeIsBusy; }
        set
        {
            aeIsBusy = value;
            OnPropertyChanged(nameof(IsBusy));
        }
    }

    /// <summary>
    /// Starts true, so the page counts as busy until the finally block of OnAfterRenderAsync clears
    /// it.
    /// </summary>
    private bool aeIsBusy = true;

    #endregion

    /// <summary>
    /// With ParameterPrefix this defines the lines the parameter readers match: for name X a line
    /// must start with "set X=", and the value is everything after the first '='.
    /// </summary>
    private const char ParameterSeparator = '=';
    private const string ParameterPrefix = "set ";
    private static string description = "Get data for selected report";

    /// <summary>
    /// Page URI with its base URI replaced by raldaDex.g[59]; used as the key into
    /// raldaDex.OpenPopups.
    /// </summary>
    private string windowKey;
    /// <summary>
    /// Set only when OnInitialized finds windowKey in raldaDex.OpenPopups. The handlers dereference
    /// it directly, so they depend on that lookup having succeeded.
    /// </summary>
    private PopupWindow aeParent;
    /// <summary>
    /// Linked source of the OnButtonClick in progress. Stored so the Cancel path and the login
    /// cancel button can cancel the running work, including a login waiting on loginSemaphore.
    /// </summary>
    private CancellationTokenSource aeCancellationTokenSource;
    /// <summary>
    /// Account name used to fetch sites, kept without the leading '*' that list entries may carry;
    /// a '*' value is routed to SearchConsoleAccounts.GetDefaultAccount by ApplyParameters and
    /// SetAccountValueAsync.
    /// </summary>
    private string loginAccount;

    /// <summary>
    /// Current step lines. They are taken over as the same list from aeParent.StepLines or from
    /// ApplyParameters, and BuildParameters replaces them with a new list that OK hands to
    /// aeParent.ResultLines.
    /// </summary>
    private List<string> parameters = new List<string>();
    /// <summary>
    /// Initial count 0 and maximum 1, so RunLoginAsync's WaitAsync blocks until OnLoginButtonClick
    /// releases it; releasing at count 1 would exceed the maximum and throw, hence the CurrentCount
    /// checks.
    /// </summary>
    private SemaphoreSlim loginSemaphore = new SemaphoreSlim(0, 1);
    /// <summary>
    /// Shared by LoginAsync, RunLoginAsync and both cancel handlers. An entry under raldaDex.g[47]
    /// carries a message that callers copy into Message instead of saving tokens.
    /// </summary>
    internal Dictionary<string, string> loginResults = new Dictionary<string, string>();

    /// <summary>
    /// Refilled in place by LoadAccounts with Clear and Add, so anything bound to the collection
    /// sees the changes.
    /// </summary>
    public ObservableCollection<string> AccountList { get; set; } = new ObservableCollection<string>();
    public ObservableCollection<string> SiteList { get; set; } = new ObservableCollection<string>();

    /// <summary>
    /// Range 0 to 3. The tab-name mapping in ApplyParameters and its inverse in BuildParameters
    /// must stay in step.
    /// </summary>
    private int SelectedTab { get; set; }
    private string Notes { get; set; }

    protected override void OnInitialized()
    {
        // Strips the base URI so the same key is produced whatever host the app runs on.
        windowKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
        if (raldaDex.OpenPopups.ContainsKey(windowKey))
        {
            aeParent = raldaDex.OpenPopups[windowKey];
            // Keeps the parent's list itself; ApplyParameters or BuildParameters later replace the
            // reference rather than edit it.
            parameters = aeParent.StepLines;
        }
    }

    /// <summary>
    /// Acts on the first render only. If Connector.StepLines has entries they are applied;
    /// otherwise the first account is selected and, with '*' stripped, used to load sites. For
    /// example, "*main" becomes loginAccount "main".
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender) return;

        using (CancelScope linkedCancellationSource = new CancelScope(aeParent.AebQxk))
        {
            IsBusy = true;
            // Renders the busy state before the loading starts.
            await InvokeAsync(StateHasChanged);

            try
            {
                LoadAccounts();
                if (Connector.StepLines.Count > 0)
                {
                    await ApplyParameters(Connector.StepLines, linkedCancellationSource.AebQxk);
                }
                else if (AccountList.Count > 0)
                {
                    SelectedAccount = AccountList[0];
                    loginAccount = SelectedAccount;
                    if (loginAccount.StartsWith('*'))
                    {
                        loginAccount = loginAccount.Substring(1);
                    }
                    await LoadSitesAsync(linkedCancellationSource.AebQxk);
                }
            }
            finally
            {
                // The same wait on raldaDex.Ae6k6q7zK, unless raldaDex.Ae8xbQZ is set, precedes
                // each place in this class where IsBusy is cleared.
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }
    }

    #region ApplyParameters
    /// <summary>
    /// Order matters: the account is settled and its sites loaded before the site is read, so
    /// SelectedSite refers to the refreshed SiteList. A null list becomes empty, so every lookup
    /// then returns null.
    /// </summary>
    internal async Task ApplyParameters(List<string> newParameters, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return;

        if (newParameters == null)
        {
            parameters = new List<string>();
        }
        else
        {
            parameters = newParameters;
        }

        Notes = GetParameter(raldaDex.g[4870]);

        // Each of the four tab names sets its index; an absent or unknown value leaves SelectedTab
        // as it was.
        string tabSelected = GetParameter(raldaDex.g[712]);
        if (tabSelected == raldaDex.g[3776])
        {
            SelectedTab = 0;
        }
        if (tabSelected == raldaDex.g[4239])
        {
            SelectedTab = 1;
        }
        if (tabSelected == raldaDex.g[4236])
        {
            SelectedTab = 2;
        }
        if (tabSelected == raldaDex.g[4237])
        {
            SelectedTab = 3;
        }

        // Account cases, in order: '*' means the default account, with a placeholder shown in the
        // box; the raldaDex.g[581] flag set true means the value is a reference the parent
        // resolves; a name found in AccountList, bare or with '*', is selected; anything else is
        // kept as typed text in AccountValue.
        loginAccount = GetParameter(raldaDex.g[580]);
        if (!string.IsNullOrEmpty(loginAccount))
        {
            if (loginAccount.StartsWith('*'))
            {
                // Writes the backing field directly, so no PropertyChanged is raised for the
                // cleared selection.
                selectedAccount = null;
                accountValue = "* Default Account";
                loginAccount = SearchConsoleAccounts.GetDefaultAccount();
            }
            else if (IsParameterTrue(raldaDex.g[581]))
            {
                selectedAccount = null;
                AccountValue = loginAccount;
                loginAccount = await aeParent.ResolveInput(AccountValue, cts);
            }
            else if (AccountList.Contains(loginAccount))
            {
                SelectedAccount = loginAccount;
            }
            else if (AccountList.Contains("*" + loginAccount))
            {
                SelectedAccount = "*" + loginAccount;
            }
            else
            {
                selectedAccount = null;
                AccountValue = loginAccount;
            }
            await LoadSitesAsync(cts);
        }

        string site = GetParameter(raldaDex.g[2230]);
        if (!string.IsNullOrEmpty(site))
        {
            // Only the presence of the raldaDex.g[4238] line counts, not its value. When present,
            // the site text is kept in SiteValue and resolved through the parent before being
            // selected.
            if (HasParameter(raldaDex.g[4238]))
            {
                SiteValue = site;
                site = await aeParent.ResolveInput(SiteValue, cts);
            }
            SelectedSite = site;
        }
    }
    #endregion

    #region BuildParameters
    /// <summary>
    /// Rebuilds parameters from the page state and reports whether the state is complete. Tabs 2
    /// and 3 need an account, tab 3 also a site. On failure it returns false with a partial list,
    /// and OnButtonClick then does not hand anything to the parent.
    /// </summary>
    private bool BuildParameters()
    {
        string tab = raldaDex.g[3776];
        if (SelectedTab == 1)
        {
            tab = raldaDex.g[4239];
        }
        else if (SelectedTab == 2)
        {
            tab = raldaDex.g[4236];
        }
        else if (SelectedTab == 3)
        {
            tab = raldaDex.g[4237];
        }

        parameters = new List<string>();
        // Notes produce two lines when present and a single different line when empty.
        if (!string.IsNullOrEmpty(Notes))
        {
            parameters.Add(raldaDex.g[6293] + Notes);
            parameters.Add(raldaDex.g[4872] + Notes);
        }
        else
        {
            parameters.Add(raldaDex.g[6294]);
        }
        parameters.Add(raldaDex.g[337] + tab);

        // A typed account reference wins over the picked account and adds an extra marker line.
        // For example, with SelectedTab 3, empty AccountValue, loginAccount "main", empty
        // SiteValue and SelectedSite "s", the list gets the notes line(s), the tab, the account
        // line from "main", the site line from "s" and the closing line.
        if (SelectedTab > 1)
        {
            if (!string.IsNullOrEmpty(AccountValue))
            {
                parameters.Add(raldaDex.g[2823]);
                parameters.Add(raldaDex.g[2824] + AccountValue);
            }
            else if (!string.IsNullOrEmpty(loginAccount))
            {
                parameters.Add(raldaDex.g[2824] + loginAccount);
            }
            else
            {
                Message = raldaDex.g[4855];
                return false;
            }
        }

        if (SelectedTab > 2)
        {
            if (!string.IsNullOrEmpty(SiteValue))
            {
                parameters.Add(raldaDex.g[5069]);
                parameters.Add(raldaDex.g[5070] + SiteValue);
            }
            else if (!string.IsNullOrEmpty(SelectedSite))
            {
                string site = SelectedSite;
                parameters.Add(raldaDex.g[5070] + site);
            }
            else
            {
                // Returns without setting Message, so whatever message was shown stays.
                return false;
            }
        }

        // Closing line, added only when all required parts are present.
        parameters.Add(raldaDex.g[6295]);
        return true;
    }
    #endregion

    #region OnButtonClick
    /// <summary>
    /// Dispatches dialog buttons by tag. Cancel is handled before the IsBusy check so it works
    /// mid-operation. During a login it records the cancel message and cancels the linked source,
    /// which ends RunLoginAsync's wait. Otherwise it cancels the parent's token and closes the
    /// page.
    /// </summary>
    public async Task OnButtonClick(object tag)
    {
        if (tag.Equals("Cancel"))
        {
            if (IsLoginInProgress)
            {
                if (loginResults.ContainsKey(raldaDex.g[47])) loginResults[raldaDex.g[47]] = raldaDex.g[48];
                else loginResults.Add(raldaDex.g[47], raldaDex.g[48]);
                if (aeCancellationTokenSource != null && !aeCancellationTokenSource.IsCancellationRequested) aeCancellationTokenSource.Cancel();
                return;
            }
            if (aeParent.AebQxk != null && !aeParent.AebQxk.IsCancellationRequested) aeParent.AebQxk.Cancel();
            await aeParent.FinishPage();
            return;
        }

        // Other buttons are ignored while a previous action is still busy.
        if (IsBusy) return;
        Message = description;
        IsBusy = true;

        await InvokeAsync(StateHasChanged);
        // Yields briefly after requesting the busy render, before the work begins.
        await Task.Delay(50);

        using (CancelScope linkedCancellationSource = new CancelScope(aeParent.AebQxk))
        {
            // Exposed so a Cancel click made while this work is running can reach it.
            aeCancellationTokenSource = linkedCancellationSource.AebQxk;
            try
            {
                try
                {
                    if (tag.Equals("Help"))
                    {
                        string topic = raldaDex.g[6296];
                        raldaDex.OpenUrl("https://help.priritia.example/function/" + topic + raldaDex.Aevjqx);
                    }
                    else if (tag.Equals("OK"))
                    {
                        // The page closes only when BuildParameters succeeds; otherwise the dialog
                        // stays open.
                        if (BuildParameters())
                        {
                            aeParent.ResultLines = parameters;
                            await aeParent.FinishPage();
                        }
                    }
                    else if ((string)tag == raldaDex.g[5151])
                    {
                        // New login: loginAccount is cleared and LoginAsync gets no account, so
                        // the name comes from the user's confirmed reference. On success the
                        // tokens are saved under that name, the list is reloaded and its sites are
                        // loaded.
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
                        loginAccount = null;
                        Dictionary<string, string> results = await LoginAsync(null, null, linkedCancellationSource.AebQxk);
                        if (results.ContainsKey(raldaDex.g[580])) loginAccount = results[raldaDex.g[580]];
                        if (results.ContainsKey(raldaDex.g[47]))
                        {
                            Message = results[raldaDex.g[47]];
                        }
                        else if (string.IsNullOrEmpty(loginAccount))
                        {
                            Message = raldaDex.g[4852];
                        }
                        else
                        {
                            SearchConsoleAccounts.SaveTokens(loginAccount, results);
                            LoadAccounts();
                            SelectedAccount = loginAccount;
                            await LoadSitesAsync(linkedCancellationSource.AebQxk);
                        }
                    }
                    else if ((string)tag == raldaDex.g[5583])
                    {
                        // Re-login of the selected account. The stored reference is read with
                        // GetValue under the account name plus raldaDex.g[22], passed through
                        // raldaDex.AeX7v1b1b and sent with the request.
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);
                        if (SelectedAccount == null)
                        {
                            Message = raldaDex.g[4855];
                            // A return inside the try still runs the finally, so IsBusy is
                            // cleared.
                            return;
                        }
                        string account = SelectedAccount;
                        string reference = raldaDex.AeX7v1b1b(SearchConsoleAccounts.GetValue(account + raldaDex.g[22]));
                        Dictionary<string, string> results = await LoginAsync(account, reference, linkedCancellationSource.AebQxk);
                        if (results.ContainsKey(raldaDex.g[47]))
                        {
                            Message = results[raldaDex.g[47]];
                        }
                        else if (string.IsNullOrEmpty(account))
                        {
                            Message = raldaDex.g[4852];
                        }
                        else
                        {
                            SearchConsoleAccounts.SaveTokens(account, results);
                            LoadAccounts();
                            SelectedAccount = account;
                            // Keeps the '*' form for the selection but strips it for loginAccount,
                            // which LoadSitesAsync uses.
                            loginAccount = account.StartsWith('*') ? account.Substring(1) : account;
                            await LoadSitesAsync(linkedCancellationSource.AebQxk);
                        }
                    }
                    else if ((string)tag == raldaDex.g[5584])
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
                        if (SelectedAccount == null)
                        {
                            Message = raldaDex.g[4855];
                            return;
                        }
                        SearchConsoleAccounts.RemoveAccount(SelectedAccount);
                        // LoadAccounts returns the first remaining account with '*' stripped, or
                        // null when none is left.
                        loginAccount = LoadAccounts();
                        SelectedAccount = loginAccount;
                        await LoadSitesAsync(linkedCancellationSource.AebQxk);
                    }
                    else if ((string)tag == raldaDex.g[5037])
                    {
                        // The picked reference is stored for BuildParameters and also resolved at
                        // once to load that account's sites; a site reference is only stored.
                        AccountValue = await GetCellReferenceAsync(linkedCancellationSource.AebQxk);
                        await SetAccountValueAsync(AccountValue, linkedCancellationSource.AebQxk);
                    }
                    else if ((string)tag == raldaDex.g[6253])
                    {
                        SiteValue = await GetCellReferenceAsync(linkedCancellationSource.AebQxk);
                    }
                }
                catch (Exception e)
                {
                    // Failures become a "!Exception" message, which MessageStyle shows with its
                    // third style.
                    if (Message != null) Message = "!Exception " + e?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }
        // Reached after the scope ends, so a later Cancel click finds no source from this run.
        aeCancellationTokenSource = null;
    }
    #endregion

    #region GetCellReferenceAsync

    /// <summary>
    /// Asks the parent to pick a cell and shows the waiting text meanwhile. The result is accepted
    /// only when it contains '!': "Sheet1!A1" is returned, "A1" gives null. The previous message is
    /// restored either way.
    /// </summary>
    private async Task<string> GetCellReferenceAsync(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return null;
        string cellReference = null;
        string temp = Message;
        Message = "...WAITING FOR MAIN WINDOW ACTION...";

        string result = await aeParent.PickCellAddress(false, cts);
        if (!string.IsNullOrEmpty(result) && result.Contains('!'))
        {
            cellReference = result;
        }

        Message = temp;
        return cellReference;
    }

    #endregion

    #region LoadSitesAsync
    /// <summary>
    /// Refills SiteList for loginAccount. It returns without clearing anything when cancelled or
    /// when no account is set. Sites are sorted, then added in two passes: those starting with
    /// raldaDex.g[4243] first, then the rest. For example, with prefix P, sorted [a, b, Px] becomes
    /// [Px, a, b].
    /// </summary>
    internal async Task LoadSitesAsync(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return;
        if (string.IsNullOrEmpty(loginAccount)) return;
        raldaDex.AeX7v1b1b(SearchConsoleAccounts.GetValue(loginAccount + raldaDex.g[4219]));
        SiteList.Clear();

        List<string> sites = await Connector.Current.GetSitesAsync(loginAccount, false, cts);
        sites.Sort();

        foreach (string site in sites)
        {
            if (site.StartsWith(raldaDex.g[4243])) SiteList.Add(site);
        }
        foreach (string site in sites)
        {
            if (!site.StartsWith(raldaDex.g[4243])) SiteList.Add(site);
        }
    }
    #endregion

    #region SelectSite
    /// <summary>
    /// Selects the site equal to the argument; if none matches, falls back to the first site. With
    /// an empty list, SelectedSite is left unchanged.
    /// </summary>
    internal void SelectSite(string site)
    {
        bool found = false;
        foreach (string j in SiteList)
        {
            if (j == site)
            {
                SelectedSite = site;
                found = true;
            }
        }

        if (!found && SiteList.Count > 0)
        {
            SelectedSite = SiteList[0];
        }
    }
    #endregion

    #region MessageStyle

    /// <summary>
    /// Chooses between three styles: the default description, the waiting text from
    /// GetCellReferenceAsync (the literal must match), and any other message, including exceptions.
    /// </summary>
    public string MessageStyle
    {
        get
        {
            if (Message == description)
            {
                return raldaDex.g[4806];
            }
            if (Message == "...WAITING FOR MAIN WINDOW ACTION...")
            {
                return raldaDex.g[4807];
            }
            return raldaDex.g[4808];
        }
    }
    #endregion

    #region LoadAccounts
    /// <summary>
    /// Refills AccountList and returns the first account with any '*' stripped, or null when there
    /// are none. For example, ["*main", "other"] returns "main".
    /// </summary>
    private string LoadAccounts()
    {
        AccountList.Clear();
        List<string> j = SearchConsoleAccounts.GetAccountNames();
        foreach (string k in j)
        {
            AccountList.Add(k);
        }
        if (j.Count > 0)
        {
            if (j[0].StartsWith('*'))
            {
                return j[0].Substring(1);
            }
            return j[0];
        }
        return null;
    }
    #endregion

    #region SelectedAccount
    private string selectedAccount;

    public string SelectedAccount
    {
        get
        {
            return selectedAccount;
        }

        set
        {
            // Raises PropertyChanged only on a real change; several methods write selectedAccount
            // directly and so raise nothing.
            if (selectedAccount != value)
            {
                selectedAccount = value;
                OnPropertyChanged();
            }
        }
    }
    #endregion

    #region OnAccountSelected
    /// <summary>
    /// Selecting an account clears AccountValue, so BuildParameters, which prefers AccountValue,
    /// uses this selection instead of a stale typed reference. The '*' is stripped only for
    /// loginAccount.
    /// </summary>
    private async Task OnAccountSelected(Syncfusion.Blazor.DropDowns.SelectEventArgs<string> args)
    {
        if (args == null) return;
        Message = description;
        IsBusy = true;

        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);

        try
        {
            try
            {
                using (CancelScope linkedCancellationSource = new CancelScope(aeParent.AebQxk))
                {
                    string account = args.ItemData;
                    loginAccount = account;
                    selectedAccount = account;
                    AccountValue = null;

                    if (loginAccount.StartsWith('*'))
                    {
                        loginAccount = loginAccount.Substring(1);
                    }

                    await LoadSitesAsync(linkedCancellationSource.AebQxk);
                }
            }
            catch (Exception e)
            {
                if (Message != null) Message = "!Exception " + e?.Message;
            }
        }
        finally
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }
    #endregion

    #region AccountValue
    private string accountValue;

    public string AccountValue
    {
        get
        {
            return accountValue;
        }

        set
        {
            if (accountValue != value)
            {
                accountValue = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Handles edits to the account box under a scope linked to the parent's token; its finally
    /// clears IsBusy like the other handlers.
    /// </summary>
    private async Task OnAccountValueChanged(string args)
    {
        try
        {
            try
            {
                using (CancelScope linkedCancellationSource = new CancelScope(aeParent.AebQxk))
                {
                    await SetAccountValueAsync(args, linkedCancellationSource.AebQxk);
                }
            }
            catch (Exception e)
            {
                if (Message != null) Message = "!Exception " + e?.Message;
            }
        }
        finally
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Applies a typed or picked account. An empty value changes nothing. A value starting with '*'
    /// selects the default account and shows the placeholder; anything else is resolved through the
    /// parent. Sites are loaded only when a name results, and the list selection is cleared so the
    /// typed value takes effect.
    /// </summary>
    private async Task SetAccountValueAsync(string value, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return;
        try
        {
            if (!string.IsNullOrEmpty(value))
            {
                selectedAccount = null;

                if (value.StartsWith('*'))
                {
                    accountValue = "* Default Account";
                    loginAccount = SearchConsoleAccounts.GetDefaultAccount();
                }
                else
                {
                    accountValue = value;
                    loginAccount = await aeParent.ResolveInput(value, cts);
                }
                if (!string.IsNullOrEmpty(loginAccount)) await LoadSitesAsync(cts);
            }
        }
        catch (Exception e)
        {
            if (Message != null) Message = "!Exception " + e?.Message;
        }
    }
    #endregion

    #region Site
    private string selectedSite;
    private string siteValue;

    public string SelectedSite
    {
        get
        {
            return selectedSite;
        }

        set
        {
            // Unlike the other setters, this one raises PropertyChanged even when the value is
            // unchanged.
            selectedSite = value;
            OnPropertyChanged();
        }
    }

    public string SiteValue
    {
        get
        {
            return siteValue;
        }

        set
        {
            if (siteValue != value)
            {
                siteValue = value;
                OnPropertyChanged();
            }
        }
    }
    #endregion

    #region Login
    /// <summary>
    /// State for the two login steps: the colours mark which step is active, and the URL and name
    /// fields are enabled in turn. The properties below raise no PropertyChanged, so RunLoginAsync
    /// relies on its StateHasChanged calls to show changes.
    /// </summary>
    private bool isLoginInProgress;
    private string loginStepColor = raldaDex.g[4860];
    private string loginUrl;
    private bool loginUrlEnabled = true;
    private string referenceStepColor = raldaDex.g[4861];
    private string referenceName;
    private bool referenceNameEnabled;

    /// <summary>
    /// Read by OnButtonClick to send Cancel into the running login instead of closing the page.
    /// </summary>
    public bool IsLoginInProgress
    {
        get
        {
            return isLoginInProgress;
        }

        set
        {
            if (value != isLoginInProgress)
            {
                isLoginInProgress = value;
            }
        }
    }

    private string LoginStepColor
    {
        get
        {
            return loginStepColor;
        }
        set
        {
            if (value != loginStepColor)
            {
                loginStepColor = value;
            }
        }
    }

    private string LoginUrl
    {
        get
        {
            return loginUrl;
        }
        set
        {
            if (value != loginUrl)
            {
                loginUrl = value;
            }
        }
    }

    private bool LoginUrlEnabled
    {
        get
        {
            return loginUrlEnabled;
        }
        set
        {
            if (value != loginUrlEnabled)
            {
                loginUrlEnabled = value;
            }
        }
    }

    private string ReferenceName
    {
        get
        {
            return referenceName;
        }
        set
        {
            if (value != referenceName)
            {
                referenceName = value;
            }
        }
    }

    private string ReferenceStepColor
    {
        get
        {
            return referenceStepColor;
        }
        set
        {
            if (value != referenceStepColor)
            {
                referenceStepColor = value;
            }
        }
    }

    private bool ReferenceNameEnabled
    {
        get
        {
            return referenceNameEnabled;
        }
        set
        {
            if (value != referenceNameEnabled)
            {
                referenceNameEnabled = value;
            }
        }
    }

    /// <summary>
    /// Starts a login and returns the shared loginResults. The request must contain the URL under
    /// raldaDex.g[46] and the entry under raldaDex.g[39]; if either is missing, a message is
    /// returned at once. A reference is appended to the URL, URL-encoded. A run that ends with no
    /// results is given the cancel message.
    /// </summary>
    private async Task<Dictionary<string, string>> LoginAsync(string account, string reference, CancellationTokenSource cts)
    {
        loginResults.Clear();

        if (cts == null || cts.IsCancellationRequested) return loginResults;

        Dictionary<string, string> loginRequest = SearchConsoleAccounts.BuildAuthorizationRequest();
        if (!loginRequest.ContainsKey(raldaDex.g[46]) || !loginRequest.ContainsKey(raldaDex.g[39]))
        {
            loginResults.Add(raldaDex.g[47], raldaDex.g[4862]);
            IsLoginInProgress = false;
            return loginResults;
        }
        // Saved tokens are keyed by the name without '*'.
        if (account != null && account.StartsWith('*')) account = account.Substring(1);

        if (!string.IsNullOrEmpty(reference)) loginRequest[raldaDex.g[46]] = loginRequest[raldaDex.g[46]] + raldaDex.g[4863] + raldaDex.UrlEncode(reference, SearchConsoleAccounts.UrlEncodeOption);

        try
        {
            IsLoginInProgress = true;
            await RunLoginAsync(loginRequest, account, reference, cts);
        }
        catch (Exception e)
        {
            // An exception replaces any partial results with a single message entry.
            loginResults.Clear();
            loginResults.Add(raldaDex.g[47], "!Exception " + raldaDex.g[6145] + raldaDex.MessageSeparator + e?.Message);
        }
        if (loginResults.Count == 0) loginResults.Add(raldaDex.g[47], raldaDex.g[48]);
        IsLoginInProgress = false;
        return loginResults;
    }

    /// <summary>
    /// Step one shows and opens the login URL, then waits for authorization. If an account was
    /// given, it is written into the results with any reference and the method returns without
    /// asking the user. Otherwise a reference comes from the argument or from GetUserInfoAsync,
    /// falling back to raldaDex.g[181]. The page then goes idle and waits for OnLoginButtonClick to
    /// confirm the name.
    /// </summary>
    private async Task RunLoginAsync(Dictionary<string, string> loginRequest, string account, string reference, CancellationTokenSource cts)
    {
        if (cts == null || cts.IsCancellationRequested) return;

        string url = loginRequest[raldaDex.g[46]];

        LoginStepColor = raldaDex.g[4860];
        LoginUrlEnabled = true;
        LoginUrl = url.ToString();

        ReferenceStepColor = raldaDex.g[4861];
        ReferenceNameEnabled = false;
        if (!string.IsNullOrEmpty(account))
        {
            ReferenceName = account;
        }
        else
        {
            ReferenceName = null;
        }

        raldaDex.OpenUrl(url.ToString());

        await InvokeAsync(StateHasChanged);

        // Replaces loginResults with the dictionary returned here, which LoginAsync then returns.
        loginResults = await SearchConsoleAccounts.CompleteAuthorizationAsync(loginRequest, cts);
        if (loginResults.ContainsKey(raldaDex.g[47])) return;

        LoginStepColor = raldaDex.g[4861];
        LoginUrlEnabled = false;
        LoginUrl = raldaDex.g[4865];
        ReferenceStepColor = raldaDex.g[4860];
        ReferenceNameEnabled = true;

        if (!string.IsNullOrEmpty(account))
        {
            if (loginResults.ContainsKey(raldaDex.g[580])) loginResults[raldaDex.g[580]] = account;
            else loginResults.Add(raldaDex.g[580], account);

            if (!string.IsNullOrEmpty(reference))
            {
                if (loginResults.ContainsKey(raldaDex.g[33])) loginResults[raldaDex.g[33]] = reference;
                else loginResults.Add(raldaDex.g[33], reference);
            }
            return;
        }

        if (!string.IsNullOrEmpty(reference))
        {
            if (loginResults.ContainsKey(raldaDex.g[33])) loginResults[raldaDex.g[33]] = reference;
            else loginResults.Add(raldaDex.g[33], reference);
            ReferenceName = reference;
        }
        else
        {
            reference = await SearchConsoleAccounts.GetUserInfoAsync(loginResults, cts);
            if (!string.IsNullOrEmpty(reference))
            {
                if (loginResults.ContainsKey(raldaDex.g[33])) loginResults[raldaDex.g[33]] = reference;
                else loginResults.Add(raldaDex.g[33], reference);
                ReferenceName = reference;
            }
        }
        if (string.IsNullOrEmpty(ReferenceName)) ReferenceName = raldaDex.g[181];

        try
        {
            try
            {
                // If an earlier release left the count at 1, a fresh zero-count semaphore makes
                // the wait below actually block.
                if (loginSemaphore != null && loginSemaphore.CurrentCount == 1) loginSemaphore = new SemaphoreSlim(0, 1);

                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();

                // Cancelling the token makes WaitAsync throw; the empty catch absorbs that, and
                // the cancellation check below records the outcome.
                if (loginSemaphore != null) await loginSemaphore.WaitAsync(cts.Token);
            }
            catch
            {
            }
        }
        finally
        {
            // Busy again as soon as the wait ends, whether it was confirmed or cancelled.
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
        }

        if (cts == null || cts.IsCancellationRequested)
        {
            if (loginResults.ContainsKey(raldaDex.g[47])) loginResults[raldaDex.g[47]] = raldaDex.g[48];
            else loginResults.Add(raldaDex.g[47], raldaDex.g[48]);
        }
        else if (!loginResults.ContainsKey(raldaDex.g[47]))
        {
            // The user may have edited ReferenceName; it is trimmed, and a blank name falls back
            // to raldaDex.g[181].
            account = ReferenceName?.Trim();
            if (string.IsNullOrWhiteSpace(account)) account = raldaDex.g[181];
            if (loginResults.ContainsKey(raldaDex.g[580])) loginResults[raldaDex.g[580]] = account;
            else loginResults.Add(raldaDex.g[580], account);
        }
    }

    /// <summary>
    /// Buttons of the login steps. Cancel is recorded and the running source cancelled before the
    /// IsBusy check. Confirm needs a non-empty ReferenceName and releases the semaphore only at
    /// count 0, so repeated clicks cannot exceed its maximum. This passes the IsBusy check because
    /// RunLoginAsync clears IsBusy before it waits.
    /// </summary>
    private async Task OnLoginButtonClick(object tag)
    {
        Message = description;

        if (tag.Equals(raldaDex.g[4868]))
        {
            if (loginResults.ContainsKey(raldaDex.g[47])) loginResults[raldaDex.g[47]] = raldaDex.g[48];
            else loginResults.Add(raldaDex.g[47], raldaDex.g[48]);
            if (aeCancellationTokenSource != null && !aeCancellationTokenSource.IsCancellationRequested) aeCancellationTokenSource.Cancel();
        }

        if (IsBusy) { return; }
        if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(ReferenceName))
        {
            if (loginResults.ContainsKey(raldaDex.g[580])) loginResults[raldaDex.g[580]] = ReferenceName;
            else loginResults.Add(raldaDex.g[580], ReferenceName);
            if (loginSemaphore != null && loginSemaphore.CurrentCount == 0) loginSemaphore.Release();
            IsLoginInProgress = false;
        }

        if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

        IsBusy = false;
        StateHasChanged();
    }
    #endregion

    #region Parameters
    /// <summary>
    /// True when any line names the parameter, whatever its value.
    /// </summary>
    internal bool HasParameter(string name)
    {
        foreach (string b in parameters)
        {
            if (!string.IsNullOrEmpty(b) && b.StartsWith(ParameterPrefix + name + ParameterSeparator))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The first matching line decides: true only when it ends with raldaDex.g[175]. Later
    /// duplicates are ignored.
    /// </summary>
    internal bool IsParameterTrue(string name)
    {
        foreach (string b in parameters)
        {
            if (!string.IsNullOrEmpty(b) && b.StartsWith(ParameterPrefix + name + ParameterSeparator))
            {
                if (b.EndsWith(raldaDex.g[175]))
                {
                    return true;
                }
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the value of the first matching line, or null. Everything after the first '=' is
    /// kept, so "set X=a=b" gives "a=b".
    /// </summary>
    internal string GetParameter(string name)
    {
        foreach (string b in parameters)
        {
            if (!string.IsNullOrEmpty(b) && b.StartsWith(ParameterPrefix + name + ParameterSeparator))
            {
                return b.Substring(b.IndexOf(ParameterSeparator) + 1);
            }
        }

        return null;
    }

    /// <summary>
    /// Collects the values of all matching lines in list order, for parameters that repeat.
    /// </summary>
    internal List<string> GetParameters(string name)
    {
        List<string> values = new List<string>();
        foreach (string b in parameters)
        {
            if (!string.IsNullOrEmpty(b) && b.StartsWith(ParameterPrefix + name + ParameterSeparator))
            {
                values.Add(b.Substring(b.IndexOf(ParameterSeparator) + 1));
            }
        }

        return values;
    }

    /// <summary>
    /// Returns the date of the named parameter in yyyy-MM-dd format, or the current time if it is missing or not a valid date.
    /// </summary>
    internal DateTime GetParameterDate(string name)
    {
        // Only the first matching line is tried. TryParseExact sets the out value to DateTime's
        // default on failure, so the current time is reassigned for unparseable values.
        DateTime date = DateTime.Now;
        foreach (string b in parameters)
        {
            if (!string.IsNullOrEmpty(b) && b.StartsWith(ParameterPrefix + name + ParameterSeparator))
            {
                if (DateTime.TryParseExact(b.Substring(b.IndexOf(ParameterSeparator) + 1), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date)) break;
                date = DateTime.Now;
                break;
            }
        }

        return date;
    }
    #endregion
}
