/*
 * Backs an account-management page: on first render it fills AccountList from
 * SearchConsoleAccounts, then handles footer, account and login buttons. Adding or re-authorizing
 * an account goes through LoginAsync and RunLoginAsync. These open an authorization URL, await
 * CompleteAuthorizationAsync, and may then pause on the loginConfirmed semaphore until
 * OnLoginClick releases it or the cancellation source fires. loginResult is shared state: the
 * cancel paths write the raldaDex.g[47] entry into it, RunLoginAsync fills or replaces it, and
 * OnAccountClick saves tokens only when that entry is absent. IsBusy makes the non-cancel button
 * paths return early; it is lowered during the confirmation wait so OK can pass.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.alleLix
{
    [Route("/webmastertools/accounts")]

    public partial class Accounts : ComponentBase
    {
        /// <summary>
        /// Doubles as the idle Status text: each handler resets Status to it before acting, and
        /// StatusStyle compares Status against it to pick the idle style.
        /// </summary>
        private static string description = "Accounts available in this connector";

        /// <summary>
        /// Appended into the help URL built in OnFooterClick.
        /// </summary>
        string functionName = raldaDex.g[6144];
        [Inject]
        NavigationManager? nm { get; set; }
        /// <summary>
        /// Set in OnInitialized only when raldaDex.OpenPopups has an entry for pageKey;
        /// OnFooterClick and OnAccountClick dereference it.
        /// </summary>
        private PopupWindow? popup;
        /// <summary>
        /// Starts true, so the guarded handlers ignore clicks until OnAfterRenderAsync has done the
        /// first refresh and lowered it.
        /// </summary>
        bool isBusy = true;
        /// <summary>
        /// Unlike the other property setters in this class, this one raises PropertyChanged on
        /// every assignment, even when the value does not change.
        /// </summary>
        internal bool IsBusy {
            get {
                return isBusy;
            }
            set {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }


        string pageKey;
        List<string> popupItems = new List<string>();
        ObservableCollection<string> Options { get; set; } = new ObservableCollection<string>();

        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName fills name when none is passed; a null name raises nothing.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null)
        {
            if (name != null)
                this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        public string Status { get; set; } = description;
        private string? notes;
        private string? Notes {
            get {
                return notes;
            }
            set {
                if (value != notes) {
                    notes = value;
                    OnPropertyChanged(nameof(Notes));
                }
            }
        }
        ObservableCollection<string> AccountList { get; set; } = new ObservableCollection<string>();
        private string[]? selectedValues;
        private string[]? SelectedValues {
            get {
                return selectedValues;
            }
            set {
                if (value != selectedValues) {
                    selectedValues = value;
                    OnPropertyChanged(nameof(SelectedValues));
                }
            }
        }
        protected override void OnInitialized()
        {
            // pageKey is the current URI with the base URI replaced by raldaDex.g[59]; it is the
            // lookup key into raldaDex.OpenPopups.
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                // popupItems takes the popup's StepLines list itself, not a copy, so changes
                // through either reference are seen by both.
                popupItems = popup.StepLines;
            }
        }

        /// <summary>
        /// Does its work only on the first render. The finally lowers IsBusy and re-renders even if
        /// RefreshAccounts throws. Before that it awaits raldaDex.Ae6k6q7zK unless raldaDex.Ae8xbQZ
        /// is set, the same step that closes each handler here.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                IsBusy = true;
                try
                {
                    RefreshAccounts();
                }
                finally
                {
                    if (!raldaDex.Ae8xbQZ)
                        await raldaDex.Ae6k6q7zK;
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }

        public async Task OnFooterClick(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                // During a login, Cancel writes the cancel value into loginResult and cancels
                // loginCancellation. That source is the one RunLoginAsync waits on, so its wait
                // ends while the page stays open. Outside a login, Cancel cancels popup.AebQxk and
                // finishes the page instead.
                if (IsLoggingIn)
                {
                    if (loginResult.ContainsKey(raldaDex.g[47]))
                        loginResult[raldaDex.g[47]] = raldaDex.g[48];
                    else
                        loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                    if (loginCancellation != null && !loginCancellation.IsCancellationRequested)
                        loginCancellation.Cancel();
                }
                else
                {
                    if (popup.AebQxk != null && !popup.AebQxk.IsCancellationRequested)
                        popup.AebQxk.Cancel();
                    await popup.FinishPage();
                }
                // Cancel returns before the trailing await, so only Help and OK reach it.
                return;
            }
            else
            {
                // Help and OK are ignored while busy, whereas Cancel above is not.
                if (IsBusy)
                    return;
                Status = description;
                if (tag.Equals("Help"))
                    raldaDex.OpenUrl("https://help.example/function/" + functionName + raldaDex.Aevjqx);
                else if (tag.Equals("OK"))
                {
                    await popup.FinishPage();
                }
            }
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }

        private System.Threading.CancellationTokenSource loginCancellation;
        internal Dictionary<string, string> loginResult = new Dictionary<string, string>();

        /// <summary>
        /// Raises IsBusy, re-renders and yields 50 ms before doing the work. The finally always
        /// clears loginCancellation and lowers IsBusy, including on the early returns inside the
        /// using block.
        /// </summary>
        public async Task OnAccountClick(object tag)
        {
            if (IsBusy)
                return;
            Status = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    // The scope is built from popup.AebQxk, and its AebQxk source is stored in
                    // loginCancellation so the Cancel handlers can reach it during LoginAsync.
                    using (var cts = new CancelScope(popup.AebQxk))
                    {
                        loginCancellation = cts.AebQxk;
                        if (tag.Equals(raldaDex.g[4850]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
                            string? accountName = null;
                            // Adds a new account: no account name and no hint, so RunLoginAsync
                            // asks for the name through the ReferenceName confirmation step.
                            Dictionary<string, string> result = await LoginAsync(null, null, cts.AebQxk);
                            if (result.ContainsKey(raldaDex.g[580]))
                                accountName = result[raldaDex.g[580]];
                            // A raldaDex.g[47] entry goes to Status and the account is not stored.
                            // It is stored only when a non-empty name came back.
                            if (result.ContainsKey(raldaDex.g[47]))
                                Status = result[raldaDex.g[47]];
                            else if (string.IsNullOrEmpty(accountName))
                                Status = raldaDex.g[4852];
                            else
                            {
                                // The name comes from raldaDex.g[580] in the result, which
                                // RunLoginAsync sets from ReferenceName after confirmation.
                                SearchConsoleAccounts.SaveTokens(accountName, result);
                                RefreshAccounts();
                            }
                        }
                        else if (tag.Equals(raldaDex.g[4853]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);
                            // Re-authorization, removal and making an account the default all need
                            // a selection; without one, Status gets raldaDex.g[4855] and the
                            // finally still resets the busy state.
                            if (string.IsNullOrEmpty(SelectedAccount))
                            {
                                Status = raldaDex.g[4855];
                                return;
                            }
                            string? accountName = SelectedAccount;
                            // The hint is read from the stored value under the account name plus
                            // raldaDex.g[22], passed through raldaDex.AeX7v1b1b.
                            string? loginHint = raldaDex.AeX7v1b1b(SearchConsoleAccounts.GetValue(accountName + raldaDex.g[22]));
                            // With a non-empty accountName, RunLoginAsync returns right after
                            // authorization and skips the confirmation wait.
                            Dictionary<string, string> result = await LoginAsync(accountName, loginHint, cts.AebQxk);
                            if (result.ContainsKey(raldaDex.g[47]))
                                Status = result[raldaDex.g[47]];
                            else if (string.IsNullOrEmpty(accountName))
                                Status = raldaDex.g[4852];
                            else
                            {
                                SearchConsoleAccounts.SaveTokens(accountName, result);
                                RefreshAccounts();
                            }
                        }
                        else if (tag.Equals(raldaDex.g[4856]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
                            if (string.IsNullOrEmpty(SelectedAccount))
                            {
                                Status = raldaDex.g[4855];
                                return;
                            }
                            // The refreshed list no longer holds the removed name, so the
                            // selection is cleared after it.
                            SearchConsoleAccounts.RemoveAccount(SelectedAccount);
                            RefreshAccounts();
                            SelectedAccount = null;
                        }
                        else if (tag.Equals(raldaDex.g[4858]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4859]);
                            if (string.IsNullOrEmpty(SelectedAccount))
                            {
                                Status = raldaDex.g[4855];
                                return;
                            }
                            SearchConsoleAccounts.SetDefaultAccount(SelectedAccount);
                            RefreshAccounts();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception becomes a Status starting with "!Exception", which matches
                    // neither special case in StatusStyle and so gets raldaDex.g[4808].
                    if (Status != null)
                        Status = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                loginCancellation = null;
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Three-way choice on the exact Status text: the idle description gives raldaDex.g[4806],
        /// the waiting text gives raldaDex.g[4807], anything else gives raldaDex.g[4808].
        /// </summary>
        public string StatusStyle {
            get {
                if (Status == description)
                    return raldaDex.g[4806];
                else if (Status == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                else
                    return raldaDex.g[4808];
            }
        }
        string? selectedAccount;
        private string? SelectedAccount {
            get {
                return selectedAccount;
            }
            set {
                if (value != selectedAccount) {
                    selectedAccount = value;
                    OnPropertyChanged(nameof(SelectedAccount));
                }
            }
        }


        /// <summary>
        /// Rebuilds AccountList in the order GetAccountNames returns. It returns the first name
        /// with a leading '*' removed, or null when there are none. Example: ["*main", "alt"] fills
        /// the list with both entries as given and returns "main".
        /// </summary>
        private string? RefreshAccounts() {
            AccountList.Clear();
            List<string> all = SearchConsoleAccounts.GetAccountNames();
            foreach (string one in all) {
                AccountList.Add(one);
            }
            if (all.Count > 0) {
                if (all[0].StartsWith('*'))
                    return all[0][1..];
                return all[0];
            }
            return null;
        }


        bool loggingIn = false;
        /// <summary>
        /// True only while LoginAsync runs RunLoginAsync; OnFooterClick's Cancel branches on it to
        /// choose between cancelling the login and closing the page.
        /// </summary>
        private bool IsLoggingIn {
            get {
                return loggingIn;
            }
            set {
                if (value != loggingIn) {
                    loggingIn = value;
                    OnPropertyChanged(nameof(IsLoggingIn));
                }
            }
        }
        /// <summary>
        /// The two step colors start as raldaDex.g[4860] and raldaDex.g[4861]. RunLoginAsync swaps
        /// them between the login step and the reference step once authorization succeeds.
        /// </summary>
        string? loginStepColor = raldaDex.g[4860];
        private string? LoginStepColor {
            get {
                return loginStepColor;
            }
            set {
                if (value != loginStepColor) {
                    loginStepColor = value;
                    OnPropertyChanged(nameof(LoginStepColor));
                }
            }
        }

        string? loginUrl;
        private string? LoginUrl {
            get {
                return loginUrl;
            }
            set {
                if (value != loginUrl) {
                    loginUrl = value;
                    OnPropertyChanged(nameof(LoginUrl));
                }
            }
        }
        bool loginUrlEnabled = true;
        private bool LoginUrlEnabled {
            get {
                return loginUrlEnabled;
            }
            set {
                if (value != loginUrlEnabled) {
                    loginUrlEnabled = value;
                    OnPropertyChanged(nameof(LoginUrlEnabled));
                }
            }
        }
        string? referenceName;
        private string? ReferenceName {
            get {
                return referenceName;
            }
            set {
                if (value != referenceName) {
                    referenceName = value;
                    OnPropertyChanged(nameof(ReferenceName));
                }
            }
        }
        string? referenceStepColor = raldaDex.g[4861];
        private string? ReferenceStepColor {
            get {
                return referenceStepColor;
            }
            set {
                if (value != referenceStepColor) {
                    referenceStepColor = value;
                    OnPropertyChanged(nameof(ReferenceStepColor));
                }
            }
        }
        bool referenceNameEnabled = false;
        private bool ReferenceNameEnabled {
            get {
                return referenceNameEnabled;
            }
            set {
                if (value != referenceNameEnabled) {
                    referenceNameEnabled = value;
                    OnPropertyChanged(nameof(ReferenceNameEnabled));
                }
            }
        }

        /// <summary>
        /// Starts at count 0 with a maximum of 1: RunLoginAsync waits on it and OnLoginClick's OK
        /// path releases it.
        /// </summary>
        private System.Threading.SemaphoreSlim loginConfirmed = new SemaphoreSlim(0, 1);

        /// <summary>
        /// Returns the loginResult field itself, which RunLoginAsync may replace. A raldaDex.g[47]
        /// entry in it means failure or cancel; callers save only without it. An already-cancelled
        /// source returns the just-cleared, empty dictionary.
        /// </summary>
        async Task<Dictionary<string, string>> LoginAsync(string? accountName, string? loginHint, System.Threading.CancellationTokenSource cts) {
            loginResult.Clear();
            if (cts == null || cts.IsCancellationRequested)
                return loginResult;
            Dictionary<string, string> settings = SearchConsoleAccounts.BuildAuthorizationRequest();
            // The authorization request must carry raldaDex.g[46], used below as the URL, and
            // raldaDex.g[39]; otherwise an error entry is returned without opening anything.
            if (!settings.ContainsKey(raldaDex.g[46]) || !settings.ContainsKey(raldaDex.g[39]))
            {
                loginResult.Add(raldaDex.g[47], raldaDex.g[4862]);
                IsLoggingIn = false;
                return loginResult;
            }
            // Strips the same '*' marker RefreshAccounts strips, so "*main" becomes "main".
            if (accountName != null && accountName.StartsWith('*'))
                accountName = accountName[1..];
            // A hint is appended to the URL after raldaDex.g[4863], URL-encoded with
            // SearchConsoleAccounts.UrlEncodeOption.
            if (!string.IsNullOrEmpty(loginHint))
                settings[raldaDex.g[46]] = settings[raldaDex.g[46]] + raldaDex.g[4863] + raldaDex.UrlEncode(loginHint, SearchConsoleAccounts.UrlEncodeOption);
            try
            {
                IsLoggingIn = true;
                await RunLoginAsync(settings, accountName, loginHint, cts);
            }
            catch (Exception ex)
            {
                // An exception discards any partial result, leaving only the error entry.
                loginResult.Clear();
                loginResult.Add(raldaDex.g[47], "!Exception " + raldaDex.g[6145] + raldaDex.MessageSeparator + ex?.Message);
            }
            // A run that produced nothing is reported with the same cancel value the Cancel
            // buttons write.
            if (loginResult.Count == 0)
                loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
            IsLoggingIn = false;
            return loginResult;
        }

        /// <summary>
        /// Shows the login step, opens the URL and awaits CompleteAuthorizationAsync. Unless an
        /// account name was given, it then fills ReferenceName and blocks on loginConfirmed until
        /// OK or cancellation, and finally writes the account name into loginResult.
        /// </summary>
        async Task RunLoginAsync(Dictionary<string, string> settings, string? accountName, string? loginHint, System.Threading.CancellationTokenSource cts) {
            if (cts == null || cts.IsCancellationRequested)
                return;
            string url = settings[raldaDex.g[46]];
            LoginStepColor = raldaDex.g[4860];
            LoginUrlEnabled = true;
            LoginUrl = url.ToString();
            ReferenceStepColor = raldaDex.g[4861];
            ReferenceNameEnabled = false;
            if (!string.IsNullOrEmpty(accountName))
                ReferenceName = accountName;
            else
                ReferenceName = null;
            raldaDex.OpenUrl(url.ToString());
            await InvokeAsync(StateHasChanged);
            // Replaces the loginResult field with the returned dictionary; an error entry there
            // ends the run before the reference step.
            loginResult = await SearchConsoleAccounts.CompleteAuthorizationAsync(settings, cts);
            if (loginResult.ContainsKey(raldaDex.g[47]))
                return;
            LoginStepColor = raldaDex.g[4861];
            LoginUrlEnabled = false;
            LoginUrl = raldaDex.g[4865];
            ReferenceStepColor = raldaDex.g[4860];
            ReferenceNameEnabled = true;
            // A known account keeps its name and hint and returns before the confirmation wait, so
            // no name is asked for.
            if (!string.IsNullOrEmpty(accountName))
            {
                if (loginResult.ContainsKey(raldaDex.g[580]))
                    loginResult[raldaDex.g[580]] = accountName;
                else
                    loginResult.Add(raldaDex.g[580], accountName);
                if (!string.IsNullOrEmpty(loginHint))
                {
                    if (loginResult.ContainsKey(raldaDex.g[33]))
                        loginResult[raldaDex.g[33]] = loginHint;
                    else
                        loginResult.Add(raldaDex.g[33], loginHint);
                }
                return;
            }
            else if (!string.IsNullOrEmpty(loginHint))
            {
                if (loginResult.ContainsKey(raldaDex.g[33]))
                    loginResult[raldaDex.g[33]] = loginHint;
                else
                    loginResult.Add(raldaDex.g[33], loginHint);
                ReferenceName = loginHint;
            }
            else
            {
                // With neither, the hint is fetched through GetUserInfoAsync using the fresh
                // result; an empty answer leaves ReferenceName unset for the fallback below.
                loginHint = await SearchConsoleAccounts.GetUserInfoAsync(loginResult, cts);
                if (!string.IsNullOrEmpty(loginHint))
                {
                    if (loginResult.ContainsKey(raldaDex.g[33]))
                        loginResult[raldaDex.g[33]] = loginHint;
                    else
                        loginResult.Add(raldaDex.g[33], loginHint);
                    ReferenceName = loginHint;
                }
            }
            // Falls back to raldaDex.g[181] so the OK path, which needs a non-empty ReferenceName,
            // can proceed.
            if (string.IsNullOrEmpty(ReferenceName))
                ReferenceName = raldaDex.g[181];
            try
            {
                try
                {
                    // A count of 1 here is a release left from an earlier run; a fresh zero-count
                    // semaphore makes the wait below block until a new OK.
                    if (loginConfirmed != null && loginConfirmed.CurrentCount == 1)
                        loginConfirmed = new SemaphoreSlim(0, 1);
                    if (!raldaDex.Ae8xbQZ)
                        await raldaDex.Ae6k6q7zK;
                    // Lowering IsBusy lets OnLoginClick's OK branch pass its busy check during the
                    // wait.
                    IsBusy = false;
                    StateHasChanged();
                    // WaitAsync on a cancelled token throws OperationCanceledException; the empty
                    // catch absorbs it so the finally and the cancel check below still run.
                    if (loginConfirmed != null)
                        await loginConfirmed.WaitAsync(cts.Token);
                }
                catch
                {
                }
            }
            finally
            {
                // Busy again until OnAccountClick's finally lowers it after saving or reporting.
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }

            // On cancel, the raldaDex.g[47] entry gets the same value the Cancel buttons write.
            // Callers treat any raldaDex.g[47] entry as "do not save".
            if (cts == null || cts.IsCancellationRequested)
            {
                if (loginResult.ContainsKey(raldaDex.g[47]))
                    loginResult[raldaDex.g[47]] = raldaDex.g[48];
                else
                    loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                return;
            }
            if (!loginResult.ContainsKey(raldaDex.g[47]))
            {
                // Example: a ReferenceName of "  Work " is stored under raldaDex.g[580] as "Work";
                // an empty or blank one becomes raldaDex.g[181].
                accountName = ReferenceName?.Trim();
                if (string.IsNullOrWhiteSpace(accountName))
                    accountName = raldaDex.g[181];
                if (loginResult.ContainsKey(raldaDex.g[580]))
                    loginResult[raldaDex.g[580]] = accountName;
                else
                    loginResult.Add(raldaDex.g[580], accountName);
            }
        }
        /// <summary>
        /// The raldaDex.g[4868] tag acts as cancel, writing the cancel value and cancelling
        /// loginCancellation regardless of IsBusy. Other tags are ignored while busy.
        /// </summary>
        async Task OnLoginClick(object tag)
        {
            Status = description;
            if (tag.Equals(raldaDex.g[4868]))
            {
                if (loginResult.ContainsKey(raldaDex.g[47]))
                    loginResult[raldaDex.g[47]] = raldaDex.g[48];
                else
                    loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                if (loginCancellation != null && !loginCancellation.IsCancellationRequested)
                    loginCancellation.Cancel();
                return;
            }
            else
            {
                if (IsBusy == true)
                    return;
                // OK is ignored while ReferenceName is empty. After the wait, RunLoginAsync still
                // rewrites raldaDex.g[580] from the trimmed ReferenceName.
                if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(ReferenceName))
                {
                    if (loginResult.ContainsKey(raldaDex.g[580]))
                        loginResult[raldaDex.g[580]] = ReferenceName;
                    else
                        loginResult.Add(raldaDex.g[580], ReferenceName);
                    // Releasing only at count 0 keeps the semaphore within its maximum of 1; a
                    // second release would throw SemaphoreFullException.
                    if (loginConfirmed != null && loginConfirmed.CurrentCount == 0)
                        loginConfirmed.Release();
                    return;
                }
            }
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }
    }
}
