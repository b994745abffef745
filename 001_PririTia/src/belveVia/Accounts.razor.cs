/*
 * Runs the Google Analytics account screen, which lists saved accounts and lets the user add,
 * re-authorize, delete or mark a default account. BuildRenderTree switches between the
 * saved-account list and a two-step login panel, depending on IsLoggingIn. Button handlers go
 * through OnAccountAction, which calls LoginAsync and RunInteractiveLoginAsync for the interactive
 * flow. RunInteractiveLoginAsync then waits on the loginConfirmed semaphore until OnLoginAction
 * releases it or the login is cancelled through loginCts. The shared IsBusy flag blocks
 * overlapping actions and drives the spinner. The loginResult dictionary carries tokens, the
 * chosen name and any status message back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.belveVia {
    /// <summary>
    /// A routable Blazor component whose UI is built by hand in BuildRenderTree. Its popup context
    /// comes from raldaDex.OpenPopups in OnInitialized.
    /// </summary>
    [Route("/googleanalytics/accounts")]
    public class Accounts : ComponentBase {

        #region Parameters

        /// <summary>
        /// Topic segment that OnFooterButton puts into the help address when Help is pressed.
        /// </summary>
        private string helpTopic = raldaDex.g[5925];
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, with no equality check. The field
        /// starts true, so the spinner shows until OnAfterRenderAsync finishes the first load.
        /// </summary>
        internal bool IsBusy {
            get => isBusy;
            set {
                isBusy = value;
                OnPropertyChanged();
            }
        }
        private bool isBusy = true;

        #endregion

        /// <summary>
        /// Starts as the static description text. Handlers reset it to that text before each
        /// action, and StatusStyle compares against it to pick the neutral style.
        /// </summary>
        public string Status { get; set; } = description;
        private List<string> items = new();
        /// <summary>
        /// Data source of the saved-account list box. LoadSavedAccounts clears and refills it in
        /// place, so the bound list keeps the same collection instance.
        /// </summary>
        private ObservableCollection<string> accounts { get; set; } = new();
        private ObservableCollection<string> savedAccounts { get; set; } = new();

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name. An explicit null name raises
        /// nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string? name = null) {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        private string notes;
        private string Notes {
            get => notes;
            set {
                if (value != notes) {
                    notes = value;
                    OnPropertyChanged();
                }
            }
        }
        private string[] selectedValues;
        private string[] SelectedValues {
            get => selectedValues;
            set {
                // Arrays compare by reference here, so a new array holding the same items still
                // counts as a change.
                if (value != selectedValues) {
                    selectedValues = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Sequence numbers are fixed per call site so the Blazor diff can match frames between
        /// renders. The content area shows either the login steps or the account list, never both,
        /// and the footer is always built.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Google Analytics Accounts</b></div>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            builder.AddContent(7, Status);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            // The spinner is independent of the mode and can appear above either panel while
            // IsBusy is true.
            if (IsBusy) {
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            // Login mode is entered when LoginAsync sets IsLoggingIn just before
            // RunInteractiveLoginAsync runs. Its step colours, URL and name fields are set by that
            // method.
            if (IsLoggingIn) {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "ae-grid");
                builder.AddAttribute(14, "style", "grid-template-rows:auto auto auto auto 1fr;");
                builder.AddMarkupContent(15, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>");

                builder.OpenElement(16, "fieldset");
                builder.AddAttribute(17, "style", "grid-row:2;grid-column:1;background-color:" + BrowserStepColor);
                builder.AddMarkupContent(18, "<legend>1. Opening a Browser Window</legend>");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "ae-grid");
                builder.AddAttribute(21, "style", "grid-template-rows:auto auto;");
                builder.AddMarkupContent(22, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>");
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "style", "grid-row:2;");
                // Two-way bound to LoginUrl, so the user can copy the address if the browser did
                // not open. LoginUrlEnabled is set false once authorization finishes.
                builder.OpenComponent<SfTextBox>(25);
                builder.AddComponentParameter(26, "Enabled", LoginUrlEnabled);
                builder.AddComponentParameter(27, "Value", LoginUrl);
                builder.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LoginUrl = value));
                builder.AddComponentParameter(29, "ValueExpression", (Expression<Func<string>>)(() => LoginUrl));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(31, "fieldset");
                builder.AddAttribute(32, "style", "grid-row:3;grid-column:1;background-color:" + ReferenceStepColor);
                builder.AddMarkupContent(33, "<legend>2. Assigning a Reference Name</legend>");
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "ae-grid");
                builder.AddAttribute(36, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
                builder.AddMarkupContent(37, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>");
                builder.AddMarkupContent(38, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "style", "grid-row:2;grid-column:2;");
                builder.OpenComponent<SfTextBox>(41);
                // Stays disabled until authorization completes, and is then enabled so the name
                // can be edited before confirming.
                builder.AddComponentParameter(42, "Enabled", ReferenceNameEnabled);
                builder.AddComponentParameter(43, "Value", ReferenceName);
                builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReferenceName = value));
                builder.AddComponentParameter(45, "ValueExpression", (Expression<Func<string>>)(() => ReferenceName));
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenElement(47, "button");
                builder.AddAttribute(48, "class", "btn btn-secondary ae-green");
                builder.AddAttribute(49, "style", "grid-column:3; grid-row:2;");
                // OK releases loginConfirmed through OnLoginAction, but only while IsBusy is false
                // and ReferenceName is non-empty.
                builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginAction("AccountLogin_LoginOK")));
                builder.AddContent(51, "OK");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(53, "button");
                builder.AddAttribute(54, "class", "btn btn-secondary ae-red");
                builder.AddAttribute(55, "style", "grid-row:4;grid-column:1;justify-self:start;");
                // The cancel tag is handled in OnLoginAction before its busy check, so it works
                // while the flow is waiting.
                builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginAction("AccountLogin_LoginCancel")));
                builder.AddContent(57, "Cancel Login");
                builder.CloseElement();
                builder.CloseElement();
            }
            else {
                // List mode shows the saved accounts with add, default, refresh and delete
                // actions, each routed through OnAccountAction.
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "ae-grid");
                builder.AddAttribute(60, "style", "grid-template-rows:auto auto auto auto 1fr;");
                builder.OpenElement(61, "button");
                builder.AddAttribute(62, "style", "grid-row:1;align-self: center;");
                builder.AddAttribute(63, "class", "ae-button-googlelogin");
                builder.AddAttribute(64, "title", "add");
                builder.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("AccountAdd")));
                builder.CloseElement();

                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "class", "ae-grid0");
                builder.AddAttribute(69, "style", "grid-row:2;grid-template-columns: 1fr auto auto auto auto;");
                builder.AddMarkupContent(70, "<div style=\"grid-column:1;\"><b>Saved Accounts</b></div>");
                builder.OpenElement(71, "button");
                builder.AddAttribute(72, "style", "grid-column:3;align-self: center;");
                builder.AddAttribute(73, "class", "ae-button-heartempty");
                builder.AddAttribute(74, "title", "favorite");
                builder.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("AccountDefault")));
                builder.CloseElement();
                builder.OpenElement(77, "button");
                builder.AddAttribute(78, "style", "grid-column:4;align-self: center;");
                builder.AddAttribute(79, "class", "ae-button-refresh");
                builder.AddAttribute(80, "title", "refresh");
                builder.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("AccountRefresh")));
                builder.CloseElement();
                builder.OpenElement(83, "button");
                builder.AddAttribute(84, "style", "grid-column:5;align-self: center;");
                builder.AddAttribute(85, "class", "ae-button-delete");
                builder.AddAttribute(86, "title", "delete");
                builder.AddAttribute(87, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("AccountDelete")));
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(89, "div");
                builder.AddAttribute(90, "style", "grid-row:3;");
                // The value is bound to SelectedAccount, which the default, refresh and delete
                // actions require to be set.
                builder.OpenComponent<SfListBox<string, string>>(91);
                builder.AddComponentParameter(92, "DataSource", (IEnumerable<string>)savedAccounts);
                builder.AddComponentParameter(93, "Height", "300px");
                builder.AddComponentParameter(94, "Value", SelectedAccount);
                builder.AddComponentParameter(95, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAccount = value));
                builder.AddComponentParameter(96, "ValueExpression", (Expression<Func<string>>)(() => SelectedAccount));
                // Single selection keeps SelectedAccount to one name.
                builder.AddAttribute(97, "ChildContent", (RenderFragment)(selection => {
                    selection.OpenComponent<ListBoxSelectionSettings>(98);
                    selection.AddComponentParameter(99, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                    selection.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(101, "div");
            builder.AddAttribute(102, "class", "aewiz-footer");
            builder.OpenElement(103, "button");
            builder.AddAttribute(104, "class", "btn btn-secondary");
            builder.AddAttribute(105, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterButton("Help")));
            builder.AddContent(106, "Help");
            builder.CloseElement();
            builder.OpenComponent<SfTextBox>(108);
            builder.AddComponentParameter(109, "Placeholder", "notes");
            builder.AddComponentParameter(110, "Value", Notes);
            builder.AddComponentParameter(111, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(112, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(114, "<div style>* required</div>");
            // OK and Cancel are rendered only outside login mode. During login the Cancel Login
            // button in the content area is the way out.
            if (!IsLoggingIn) {
                builder.OpenElement(115, "button");
                builder.AddAttribute(116, "class", "btn btn-success");
                builder.AddAttribute(117, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterButton("OK")));
                builder.AddContent(118, "OK");
                builder.CloseElement();
                builder.OpenElement(120, "button");
                builder.AddAttribute(121, "class", "btn btn-secondary");
                builder.AddAttribute(122, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterButton("Cancel")));
                builder.AddContent(123, "Cancel");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds pageKey from the current URI with the base URI part replaced by raldaDex.g[59].
        /// If a popup is registered under that key, its PopupWindow and step lines are adopted.
        /// </summary>
        protected override void OnInitialized() {
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);

            if (raldaDex.OpenPopups.ContainsKey(pageKey)) {
                popupWindow = raldaDex.OpenPopups[pageKey];
                items = popupWindow.StepLines;
            }
        }
        /// <summary>
        /// Runs only after the first render. The account list is loaded, and any load exception is
        /// swallowed so the busy state is still cleared. Unless raldaDex.Ae8xbQZ is set, it awaits
        /// raldaDex.Ae6k6q7zK before turning off the spinner.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender) {
            if (firstRender) {
                IsBusy = true;
                try {
                    LoadSavedAccounts();
                } catch { }
                finally {
                    if (!raldaDex.Ae8xbQZ)
                        await raldaDex.Ae6k6q7zK;
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Cancel is checked before the busy guard so it stays usable mid-action. Help and OK are
        /// ignored while IsBusy is true.
        /// </summary>
        public async Task OnFooterButton(object tag) {
            if (tag.Equals("Cancel")) {
                if (IsLoggingIn) {
                    // The raldaDex.g[47] entry is read back as a status message, and cancelling
                    // loginCts ends the semaphore wait in RunInteractiveLoginAsync.
                    if (loginResult.ContainsKey(raldaDex.g[47])) {
                        loginResult[raldaDex.g[47]] = raldaDex.g[48];
                    }
                    else {
                        loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                    }
                    if (loginCts != null && !loginCts.IsCancellationRequested) {
                        loginCts.Cancel();
                    }
                }
                else {
                    // Outside login, the popup's own token is cancelled and the page is finished.
                    if (popupWindow.AebQxk != null && !popupWindow.AebQxk.IsCancellationRequested) {
                        popupWindow.AebQxk.Cancel();
                    }
                    await popupWindow.FinishPage();
                }
            }
            else if (!IsBusy) {
                // Clears any earlier message before handling Help or OK.
                Status = description;
                if (tag.Equals("Help")) {
                    raldaDex.OpenUrl("https://help.priritia.com/function/" + helpTopic + raldaDex.Aevjqx);
                }
                else if (tag.Equals("OK")) {
                    await popupWindow.FinishPage();
                }
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
            }
        }
        /// <summary>
        /// The IsBusy guard drops clicks that arrive while another action runs. Early returns
        /// inside the try still reach the finally block, which clears loginCts and the busy flag
        /// and re-renders.
        /// </summary>
        public async Task OnAccountAction(object tag) {
            if (IsBusy) { return; }
            Status = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // A short pause after requesting a render, before the work starts, so the busy state
            // is drawn first.
            await Task.Delay(50);
            try {
                string? account = null;

                // The scope's token source is stored in loginCts so the Cancel buttons can stop
                // this login. The scope is disposed when the try block exits.
                using var source = new CancelScope(popupWindow.AebQxk);
                loginCts = source.AebQxk;
                // This branch starts a login with no account and no hint. Tokens are saved only if
                // the result holds a name under raldaDex.g[580] and no status entry under
                // raldaDex.g[47].
                if (tag.Equals(raldaDex.g[4850])) {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
                    account = null;
                    var result = await LoginAsync(null, null, source.AebQxk);
                    if (result.ContainsKey(raldaDex.g[580])) {
                        account = result[raldaDex.g[580]];
                    }
                    // A status entry wins over success, so a cancelled or failed login shows its
                    // message and saves nothing.
                    if (result.ContainsKey(raldaDex.g[47])) {
                        Status = result[raldaDex.g[47]];
                    }
                    else if (string.IsNullOrEmpty(account)) {
                        Status = raldaDex.g[4852];
                    }
                    else {
                        // The list is reloaded after saving so the new name appears at once.
                        AnalyticsAccounts.SaveTokens(account, result);
                        LoadSavedAccounts();
                    }
                    account = null;
                }
                else if (tag.Equals(raldaDex.g[4853])) {
                    // This branch re-authorizes the selected account. It uses a login hint read
                    // back from storage under the account name plus raldaDex.g[22], and saves
                    // under the same name.
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);
                    if (string.IsNullOrEmpty(SelectedAccount)) {
                        Status = raldaDex.g[4855];
                        return;
                    }
                    account = SelectedAccount;
                    var loginHint = raldaDex.AeX7v1b1b(AnalyticsAccounts.GetValue(account + raldaDex.g[22]));
                    var result = await LoginAsync(account, loginHint, source.AebQxk);
                    if (result.ContainsKey(raldaDex.g[47])) {
                        Status = result[raldaDex.g[47]];
                    }
                    else if (string.IsNullOrEmpty(account)) {
                        Status = raldaDex.g[4852];
                    }
                    else {
                        AnalyticsAccounts.SaveTokens(account, result);
                        LoadSavedAccounts();
                    }
                    account = null;

                }
                else if (tag.Equals(raldaDex.g[4856])) {
                    // This branch removes the selected account, reloads the list, then clears the
                    // selection because the removed name is no longer listed.
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
                    if (string.IsNullOrEmpty(SelectedAccount)) {
                        Status = raldaDex.g[4855];
                        return;
                    }
                    AnalyticsAccounts.RemoveAccount(SelectedAccount);
                    LoadSavedAccounts();
                    SelectedAccount = null;
                }
                else if (tag.Equals(raldaDex.g[4858])) {
                    // This branch marks the selected account as default through AnalyticsAccounts
                    // and reloads the list to show the change.
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4859]);
                    if (string.IsNullOrEmpty(SelectedAccount)) {
                        Status = raldaDex.g[4855];
                        return;
                    }
                    AnalyticsAccounts.SetDefaultAccount(SelectedAccount);
                    LoadSavedAccounts();
                }

            }
            catch (Exception ex) {
                // The exception message replaces the status text.
                if (Status != null)
                    Status = "!Exception " + ex?.Message;
            }
            finally {
                // Clearing loginCts here makes later Cancel clicks skip the cancel call, because
                // they check it for null.
                loginCts = null;
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        #region Page Processing
        /// <summary>
        /// Rebuilds savedAccounts from AnalyticsAccounts and returns the first name without a
        /// leading '*', or null for an empty list.
        /// </summary>
        private string LoadSavedAccounts() {
            savedAccounts.Clear();
            var accountNames = AnalyticsAccounts.GetAccountNames();
            foreach (var accountName in accountNames) {
                savedAccounts.Add(accountName);
            }
            if (accountNames.Count > 0) {
                // For example, a first entry of "*Sales" returns "Sales", while "Sales" is
                // returned unchanged.
                if (accountNames[0].StartsWith('*')) {
                    return accountNames[0].Substring(1);
                }
                else {
                    return accountNames[0];
                }
            }
            else {
                return null;
            }
        }

        /// <summary>
        /// Maps three cases to three styles: the default description text, the exact waiting text,
        /// and anything else, such as errors or results.
        /// </summary>
        public string StatusStyle {
            get {
                if (Status == description) {
                    return raldaDex.g[4806];
                }
                else if (Status == "...WAITING FOR MAIN WINDOW ACTION...") {
                    return raldaDex.g[4807];
                }
                else {
                    return raldaDex.g[4808];
                }
            }
        }

        private string selectedAccount;
        private string SelectedAccount {
            get => selectedAccount;
            set {
                if (value != selectedAccount) {
                    selectedAccount = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Indicates whether the interactive login is going on currently.
        /// </summary>
        private bool isLoggingIn;
        /// <summary>
        /// Switches BuildRenderTree between the list and login panels. LoginAsync sets it true
        /// before the interactive run and false on every path out.
        /// </summary>
        private bool IsLoggingIn {
            get => isLoggingIn;
            set {
                if (value != isLoggingIn) {
                    isLoggingIn = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Step colours start as raldaDex.g[4860] for the browser step and g[4861] for the
        /// reference step. RunInteractiveLoginAsync swaps them once authorization succeeds.
        /// </summary>
        private string browserStepColor = raldaDex.g[4860];
        private string BrowserStepColor {
            get => browserStepColor;
            set {
                if (value != browserStepColor) {
                    browserStepColor = value;
                    OnPropertyChanged();
                }
            }
        }
        private string loginUrl;
        private string LoginUrl {
            get => loginUrl;
            set {
                if (value != loginUrl) {
                    loginUrl = value;
                    OnPropertyChanged();
                }
            }
        }
        private bool loginUrlEnabled = true;
        private bool LoginUrlEnabled {
            get => loginUrlEnabled;
            set {
                if (value != loginUrlEnabled) {
                    loginUrlEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        private string referenceName;
        private string ReferenceName {
            get => referenceName;
            set {
                if (value != referenceName) {
                    referenceName = value;
                    OnPropertyChanged();
                }
            }
        }
        private string referenceStepColor = raldaDex.g[4861];
        private string ReferenceStepColor {
            get => referenceStepColor;
            set {
                if (value != referenceStepColor) {
                    referenceStepColor = value;
                    OnPropertyChanged();
                }
            }
        }
        private bool ReferenceNameEnabled {
            get => referenceNameEnabled;
            set {
                if (value != referenceNameEnabled) {
                    referenceNameEnabled = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// A handshake with initial count 0 and maximum 1. RunInteractiveLoginAsync waits on it,
        /// and OnLoginAction releases it once when the user confirms the reference name.
        /// </summary>
        SemaphoreSlim loginConfirmed = new SemaphoreSlim(0, 1);
        /// <summary>
        /// Shared result of the current login. RunInteractiveLoginAsync may replace the whole
        /// dictionary, and the Cancel handlers add a status entry to it.
        /// </summary>
        internal Dictionary<string, string> loginResult = new();
        private bool referenceNameEnabled;
        /// <summary>
        /// Token source of the running account action. It is non-null only inside OnAccountAction's
        /// try block.
        /// </summary>
        private CancellationTokenSource loginCts;

        /// <summary>
        /// Handles the two login-panel buttons. Cancel records a status and cancels the token. OK
        /// stores the chosen name and releases the waiting login.
        /// </summary>
        private async Task OnLoginAction(object tag) {
            Status = description;
            // Cancel bypasses the busy guard, because during the confirmation wait IsBusy may be
            // true or false.
            if (tag.Equals(raldaDex.g[4868])) {
                if (loginResult.ContainsKey(raldaDex.g[47])) {
                    loginResult[raldaDex.g[47]] = raldaDex.g[48];
                }
                else {
                    loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                }
                if (loginCts != null && !loginCts.IsCancellationRequested) {
                    loginCts.Cancel();
                }
                return;
            }
            // While IsBusy is true, which covers the whole authorization phase, OK is ignored.
            if (IsBusy) { return; }
            // An empty reference name leaves the wait in place, so the user must enter a name
            // first.
            if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(ReferenceName)) {
                if (loginResult.ContainsKey(raldaDex.g[580])) {
                    loginResult[raldaDex.g[580]] = ReferenceName;
                }
                else {
                    loginResult.Add(raldaDex.g[580], ReferenceName);
                }
                // Releasing only at count 0 stops a second click from exceeding the maximum of 1,
                // which would throw SemaphoreFullException.
                if (loginConfirmed != null && loginConfirmed.CurrentCount == 0) {
                    loginConfirmed.Release();
                }
                return;
            }
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }

        /// <summary>
        /// Returns loginResult, either empty at once when the token is missing or already
        /// cancelled, or filled by RunInteractiveLoginAsync. An empty result after the run gets the
        /// raldaDex.g[47] entry set to g[48], so the caller sees a status.
        /// </summary>
        private async Task<Dictionary<string, string>> LoginAsync(string account, string loginHint, CancellationTokenSource cts) {
            loginResult.Clear();
            if (cts == null || cts.IsCancellationRequested) {
                return loginResult;
            }
            var parameters = AnalyticsAccounts.BuildAuthorizationRequest();
            // The request must hold both raldaDex.g[46] and g[39]. Without them, a g[4862] status
            // is returned and no browser is opened.
            if (!parameters.ContainsKey(raldaDex.g[46]) || !parameters.ContainsKey(raldaDex.g[39])) {
                loginResult.Add(raldaDex.g[47], raldaDex.g[4862]);
                IsLoggingIn = false;
                return loginResult;
            }
            // A leading '*' is stripped, so "*Sales" proceeds as "Sales".
            if (account != null && account.StartsWith('*')) {
                account = account.Substring(1);
            }

            // The hint is URL-encoded and appended to the g[46] value with the g[4863] separator
            // before that value is opened as the login address.
            if (!string.IsNullOrEmpty(loginHint))
                parameters[raldaDex.g[46]] = parameters[raldaDex.g[46]] + raldaDex.g[4863] + raldaDex.UrlEncode(loginHint, AnalyticsAccounts.UrlEncodeOption);

            try {
                IsLoggingIn = true;
                await RunInteractiveLoginAsync(parameters, account, loginHint, cts);
            }
            catch (Exception e) {
                // Any exception replaces partial results with a single status entry combining
                // g[5924] and the message.
                loginResult.Clear();
                loginResult.Add(raldaDex.g[47], "!Exception " + raldaDex.g[5924] + raldaDex.MessageSeparator + e?.Message);
            }

            if (loginResult.Count == 0) {
                loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
            }
            IsLoggingIn = false;
            return loginResult;
        }

        /// <summary>
        /// Shows the address and opens it, then awaits authorization. A known account returns
        /// straight after authorization. A new account is given a proposed reference name and waits
        /// for the user to confirm or cancel. Continuations may run off the dispatcher after
        /// ConfigureAwait(false), so renders go through InvokeAsync.
        /// </summary>
        private async Task RunInteractiveLoginAsync(Dictionary<string, string> parameters, string account, string loginHint, CancellationTokenSource cts) {
            if (cts == null || cts.IsCancellationRequested) {
                return;
            }
            string url = parameters[raldaDex.g[46]];
            BrowserStepColor = raldaDex.g[4860];
            LoginUrlEnabled = true;
            LoginUrl = url.ToString();
            ReferenceStepColor = raldaDex.g[4861];
            ReferenceNameEnabled = false;
            if (!string.IsNullOrEmpty(account)) {
                ReferenceName = account;
            }
            else {
                ReferenceName = null;
            }
            raldaDex.OpenUrl(url.ToString());
            await InvokeAsync(StateHasChanged);
            // The returned dictionary replaces loginResult. A g[47] entry in it means failure and
            // stops the flow with the first step still shown.
            loginResult = await AnalyticsAccounts.CompleteAuthorizationAsync(parameters, cts).ConfigureAwait(false);
            if (loginResult.ContainsKey(raldaDex.g[47])) {
                return;
            }
            // Swapping the colours marks the browser step done and highlights the reference step,
            // which is now editable.
            BrowserStepColor = raldaDex.g[4861];
            LoginUrlEnabled = false;
            LoginUrl = raldaDex.g[4865];
            ReferenceStepColor = raldaDex.g[4860];
            ReferenceNameEnabled = true;

            // With a known account, the name and any hint are written into the result and no
            // confirmation is asked.
            if (!string.IsNullOrEmpty(account)) {
                if (loginResult.ContainsKey(raldaDex.g[580])) {
                    loginResult[raldaDex.g[580]] = account;
                }
                else {
                    loginResult.Add(raldaDex.g[580], account);
                }
                if (!string.IsNullOrEmpty(loginHint)) {
                    if (loginResult.ContainsKey(raldaDex.g[33])) {
                        loginResult[raldaDex.g[33]] = loginHint;
                    }
                    else {
                        loginResult.Add(raldaDex.g[33], loginHint);
                    }
                }
                return;
            }
            // A new account proposes the hint as its name. With no hint, the name is taken from
            // GetUserInfoAsync.
            if (!string.IsNullOrEmpty(loginHint)) {
                if (loginResult.ContainsKey(raldaDex.g[33])) {
                    loginResult[raldaDex.g[33]] = loginHint;
                }
                else {
                    loginResult.Add(raldaDex.g[33], loginHint);
                }
                ReferenceName = loginHint;
            }
            else {
                loginHint = await AnalyticsAccounts.GetUserInfoAsync(loginResult, cts).ConfigureAwait(false);
                if (!string.IsNullOrEmpty(loginHint)) {
                    if (loginResult.ContainsKey(raldaDex.g[33])) {
                        loginResult[raldaDex.g[33]] = loginHint;
                    }
                    else {
                        loginResult.Add(raldaDex.g[33], loginHint);
                    }
                    ReferenceName = loginHint;
                }
            }
            // Falls back to raldaDex.g[181] so the name field is never empty when OK is offered.
            if (string.IsNullOrEmpty(ReferenceName)) ReferenceName = raldaDex.g[181];
            try {
                // A semaphore still holding a release from earlier is replaced, so the wait below
                // blocks until a fresh confirmation.
                if (loginConfirmed != null && loginConfirmed.CurrentCount == 1) {
                    loginConfirmed = new SemaphoreSlim(0, 1);
                }
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                // Clearing IsBusy makes OnLoginAction accept OK during the wait.
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                // Cancelling cts ends this wait with an exception, which the empty catch absorbs.
                // The finally block restores the busy state.
                if (loginConfirmed != null)
                    await loginConfirmed.WaitAsync(cts.Token);
            }
            catch {
            }
            finally {
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }
            // After a cancel, the status entry is set to g[48] and the name is not recorded, so
            // the caller saves nothing.
            if (cts == null || cts.IsCancellationRequested) {
                if (loginResult.ContainsKey(raldaDex.g[47])) {
                    loginResult[raldaDex.g[47]] = raldaDex.g[48];
                }
                else {
                    loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                }
            }
            else if (!loginResult.ContainsKey(raldaDex.g[47])) {
                // The confirmed name is trimmed, so "  Sales " becomes "Sales". A blank name falls
                // back to raldaDex.g[181].
                account = ReferenceName?.Trim();
                if (string.IsNullOrWhiteSpace(account))
                    account = raldaDex.g[181];
                if (loginResult.ContainsKey(raldaDex.g[580])) {
                    loginResult[raldaDex.g[580]] = account;
                }
                else {
                    loginResult.Add(raldaDex.g[580], account);
                }
            }
        }
        #endregion
        /// <summary>
        /// Static default status text. StatusStyle compares Status to it by string equality.
        /// </summary>
        private static String description = "Accounts available in this connector";
        #region Parameters
        /// <summary>
        /// Key into raldaDex.OpenPopups derived from the page URI in OnInitialized.
        /// </summary>
        private string pageKey;
        private PopupWindow popupWindow;
        #endregion
        #region Dependency Injections
        /// <summary>
        /// Provides the current and base URIs that OnInitialized uses to build pageKey.
        /// </summary>
        [Inject] NavigationManager nm { get; set; }
        #endregion
    }
}
