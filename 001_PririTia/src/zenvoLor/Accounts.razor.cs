/*
 * Razor component with two views: a list of saved advertising accounts, and a device-code login
 * panel that adds or refreshes an account. The view shown depends on IsLoggingIn. Buttons in the
 * account view go through AeJGGK, and buttons in the login panel go through OnLoginAction. A login
 * runs in three steps: StartDeviceLoginAsync requests a device code, WaitForLoginAsync starts a
 * timer and waits on loginSignal, and OnPollTimer polls for a token on that timer and releases the
 * wait when the login succeeds, fails or is cancelled. The cts and LoginResult fields are shared
 * across these steps, and the same CancellationTokenSource is seen by the cancel buttons.
 */
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.aeCore;
using System.Collections.ObjectModel;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// Routed page. The UI is built by hand in BuildRenderTree rather than from markup, and each
    /// setter raises PropertyChanged only when the value actually changes.
    /// </summary>
    [Route("/facebookads/accounts")]
    public class Accounts : ComponentBase
    {
        #region Declarations

        /// <summary>
        /// Default status text. AeKkQj compares StatusText against it to pick the status style, so
        /// it also serves as the "nothing to report" state.
        /// </summary>
        private static string description = "Accounts available in this connector";

        //Busy flag: shows the spinner and ignores further clicks while an action runs.
        private bool IsBusy { get; set; } = false;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The name is filled in by the compiler from the calling property. A null name, which
        /// happens only when a caller passes null explicitly, raises nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private string _notes;
        private string Notes { get { return _notes; } set { if (value != _notes) { _notes = value; OnPropertyChanged(); } } }


        private string[] _access_token;
        private string[] AccessToken { get { return _access_token; } set { if (value != _access_token) { _access_token = value; OnPropertyChanged(); } } }

        [Inject] private NavigationManager nm { get; set; }

        /// <summary>
        /// Current location relative to the base URI. It is the key used to find this page's entry
        /// in OpenPopups.
        /// </summary>
        private string Uri;

        private PopupWindow popupWindow;

        internal string AeQYVv;

        /// <summary>
        /// Step lines taken from the PopupWindow found for this page in OnInitialized. The list
        /// stays empty when no popup is registered.
        /// </summary>
        private List<string> popupItems = [];
        private ObservableCollection<string> Items { get; set; } = [];
        public string StatusText { get; set; } = description;

        /// <summary>
        /// Panel colours. The g[4860]/g[4861] pair swaps between the device code fieldset and the
        /// reference name fieldset as the login moves from one step to the next.
        /// </summary>
        private string _deviceCodeColor = g[4860];
        private bool _isCopyEnabled = true;

        private string _referenceNameColor = g[4861];

        private string _selectedAccount;
        /// <summary>
        /// CancellationTokenSource of the action in progress. WaitForLoginAsync sets it and
        /// OnPollTimer reads it. The cancel branches cancel it, and AeJGGK clears it to null in its
        /// finally block.
        /// </summary>
        private CancellationTokenSource cts;
        private string SelectedAccount { get { return _selectedAccount; } set { if (value != _selectedAccount) { _selectedAccount = value; OnPropertyChanged(); } } }
        /// <summary>
        /// Starts with a count of 0 and a maximum of 1, so WaitForLoginAsync blocks until
        /// OnPollTimer releases it. Every Release is guarded by CurrentCount == 0, because a second
        /// release would exceed the maximum and throw.
        /// </summary>
        private SemaphoreSlim loginSignal = new SemaphoreSlim(0, 1);

        private ObservableCollection<string> SavedAccounts { get; set; } = [];

        private bool _isLoggingIn;
        private bool IsLoggingIn { get { return _isLoggingIn; } set { if (value != _isLoggingIn) { _isLoggingIn = value; OnPropertyChanged(); } } }
        private string DeviceCodeColor { get { return _deviceCodeColor; } set { if (value != _deviceCodeColor) { _deviceCodeColor = value; OnPropertyChanged(); } } }
        private string _userCode;
        private string UserCode { get { return _userCode; } set { if (value != _userCode) { _userCode = value; OnPropertyChanged(); } } }

        private string _loginStatus;
        private string LoginStatus { get { return _loginStatus; } set { if (value != _loginStatus) { _loginStatus = value; OnPropertyChanged(); } } }

        private bool IsCopyEnabled { get { return _isCopyEnabled; } set { if (value != _isCopyEnabled) { _isCopyEnabled = value; OnPropertyChanged(); } } }

        private string _referenceName;
        private string ReferenceName { get { return _referenceName; } set { if (value != _referenceName) { _referenceName = value; OnPropertyChanged(); } } }
        private string ReferenceNameColor { get { return _referenceNameColor; } set { if (value != _referenceNameColor) { _referenceNameColor = value; OnPropertyChanged(); } } }
        private bool _isReferenceNameEnabled;
        private bool IsReferenceNameEnabled { get { return _isReferenceNameEnabled; } set { if (value != _isReferenceNameEnabled) { _isReferenceNameEnabled = value; OnPropertyChanged(); } } }

        /// <summary>
        /// Seconds between token polls. StartDeviceLoginAsync overwrites it from the device code
        /// response and never lets it drop below 5.
        /// </summary>
        private int pollInterval = 5;
        private string code;
        private string verificationUrl;
        /// <summary>
        /// Remaining seconds as reported to the user. OnPollTimer lowers it by pollInterval on each
        /// pending response, so it is an estimate rather than a measured time.
        /// </summary>
        private int expiresIn;
        private System.Threading.Timer pollTimer;
        /// <summary>
        /// Set while a token request is in flight, so a timer tick that arrives during a slow
        /// request is skipped rather than run in parallel.
        /// </summary>
        private bool isPolling = false;


        /// <summary>
        /// Result of the last login attempt. The entry under g[47] holds an error or cancel marker,
        /// and the entry under g[1] holds the token. OnPollTimer replaces the whole dictionary with
        /// each poll response.
        /// </summary>
        internal Dictionary<string, string> LoginResult = [];

        #endregion

        #region Layout

        /// <summary>
        /// The sequence numbers are fixed literals, and each branch of the IsLoggingIn switch uses
        /// its own range. Blazor's diffing matches elements by these numbers, so renumbering or
        /// reusing them would make the renderer mismatch the two views.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Accounts</b></div>");
            builder.OpenElement(5, "div");
            // AeKkQj is appended to the inline style, so the status line's look follows the
            // content of StatusText.
            builder.AddAttribute(6, "style", "align-self:center; " + AeKkQj);
            builder.AddContent(7, StatusText);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            if (IsBusy)
            {
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            // While logging in, the saved account list is replaced by the two-step login panel.
            // The footer's OK and Cancel buttons are also hidden below.
            if (IsLoggingIn)
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "ae-grid");
                builder.AddAttribute(14, "style", "grid-template-rows:auto auto auto auto auto 1fr;");
                builder.AddMarkupContent(15, "<div style=\"grid-row:1;\">Click the Copy button. A browser window will open -- login and Paste the code when requested.</div>");

                //device code
                builder.OpenElement(16, "fieldset");
                builder.AddAttribute(17, "style", "grid-row:2;grid-column:1;background-color:" + DeviceCodeColor);
                builder.AddMarkupContent(18, "<legend>Device Code Login</legend>");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "ae-grid");
                builder.AddAttribute(21, "style", "grid-template-rows:auto;grid-template-columns:1fr auto");
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "style", "grid-column:1;");
                builder.OpenComponent<SfTextBox>(24);
                builder.AddComponentParameter(25, "Enabled", IsCopyEnabled);
                builder.AddComponentParameter(26, "Value", UserCode);
                builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => UserCode = value));
                builder.AddComponentParameter(28, "ValueExpression", (Expression<Func<string>>)(() => UserCode));
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenElement(30, "button");
                builder.AddAttribute(31, "class", "btn btn-secondary ae-green");
                builder.AddAttribute(32, "style", "grid-column:2;");
                // The Copy button is disabled through IsCopyEnabled once WaitForLoginAsync has
                // started polling, which prevents a second timer for the same code.
                builder.AddAttribute(33, "onclick", EventCallback.Factory.Create(this, () => OnLoginAction("AccountLogin_CodeCopy")));
                builder.AddAttribute(34, "disabled", !IsCopyEnabled);
                builder.AddContent(35, "Copy");
                builder.CloseElement();
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "style", "grid-row:3;grid-column:1/span 2;");
                builder.AddContent(39, LoginStatus);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                //reference name
                builder.OpenElement(41, "fieldset");
                builder.AddAttribute(42, "style", "grid-row:3;grid-column:1;background-color:" + ReferenceNameColor);
                builder.AddMarkupContent(43, "<legend>2. Assigning a Reference Name</legend>");
                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "ae-grid");
                builder.AddAttribute(46, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
                builder.AddMarkupContent(47, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>");
                builder.AddMarkupContent(48, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>");
                builder.OpenElement(49, "div");
                builder.AddAttribute(50, "style", "grid-row:2;grid-column:2;");
                builder.OpenComponent<SfTextBox>(51);
                builder.AddComponentParameter(52, "Enabled", IsReferenceNameEnabled);
                builder.AddComponentParameter(53, "Value", ReferenceName);
                builder.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReferenceName = value));
                builder.AddComponentParameter(55, "ValueExpression", (Expression<Func<string>>)(() => ReferenceName));
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenElement(57, "button");
                builder.AddAttribute(58, "class", "btn btn-secondary ae-green");
                builder.AddAttribute(59, "style", "grid-column:3; grid-row:2;");
                // OK saves the account under ReferenceName. In OnLoginAction it does nothing until
                // a poll has put a token into LoginResult.
                builder.AddAttribute(60, "onclick", EventCallback.Factory.Create(this, () => OnLoginAction("AccountLogin_LoginOK")));
                builder.AddContent(61, "OK");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(63, "button");
                builder.AddAttribute(64, "class", "btn btn-secondary ae-red");
                builder.AddAttribute(65, "style", "grid-column:1; grid-row:5;justify-self:start;");
                // Cancel is routed through OnLoginAction, which handles it before its IsBusy
                // check. This lets it interrupt a login that WaitForLoginAsync is still waiting
                // on.
                builder.AddAttribute(66, "onclick", EventCallback.Factory.Create(this, () => OnLoginAction("AccountLogin_LoginCancel")));
                builder.AddContent(67, "Cancel Login");
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(68, "div");
                builder.AddAttribute(69, "class", "ae-grid");
                builder.AddAttribute(70, "style", "grid-template-rows:auto auto auto 1fr;");
                builder.OpenElement(71, "button");
                builder.AddAttribute(72, "style", "grid-row:1;");
                builder.AddAttribute(73, "class", "ae-button-facebooklogin");
                builder.AddAttribute(74, "title", "add");
                builder.AddAttribute(75, "onclick", EventCallback.Factory.Create(this, () => AeJGGK("AccountAdd")));
                builder.CloseElement();

                builder.OpenElement(77, "div");
                builder.AddAttribute(78, "class", "ae-grid0");
                builder.AddAttribute(79, "style", "grid-row:2;grid-template-columns: 1fr auto auto auto auto;");
                builder.AddMarkupContent(80, "<div style=\"grid-column:1;\"><b>Saved Accounts</b></div>");
                builder.OpenElement(81, "button");
                builder.AddAttribute(82, "style", "grid-column:3;align-self: center;");
                builder.AddAttribute(83, "class", "ae-button-heartempty");
                builder.AddAttribute(84, "title", "favorite");
                builder.AddAttribute(85, "onclick", EventCallback.Factory.Create(this, () => AeJGGK("AccountDefault")));
                builder.CloseElement();
                builder.OpenElement(87, "button");
                builder.AddAttribute(88, "style", "grid-column:4;align-self: center;");
                builder.AddAttribute(89, "class", "ae-button-refresh");
                builder.AddAttribute(90, "title", "refresh");
                builder.AddAttribute(91, "onclick", EventCallback.Factory.Create(this, () => AeJGGK("AccountRefresh")));
                builder.CloseElement();
                builder.OpenElement(93, "button");
                builder.AddAttribute(94, "style", "grid-column:5;align-self: center;");
                builder.AddAttribute(95, "class", "ae-button-delete");
                builder.AddAttribute(96, "title", "delete");
                builder.AddAttribute(97, "onclick", EventCallback.Factory.Create(this, () => AeJGGK("AccountDelete")));
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(99, "div");
                builder.AddAttribute(100, "style", "grid-row:3;");
                // Single-selection list bound to SavedAccounts. The chosen entry lands in
                // SelectedAccount, which the refresh, delete and default actions read.
                builder.OpenComponent<SfListBox<string, string>>(101);
                builder.AddComponentParameter(102, "DataSource", (IEnumerable<string>)SavedAccounts);
                builder.AddComponentParameter(103, "Height", "300px");
                builder.AddComponentParameter(104, "Value", SelectedAccount);
                builder.AddComponentParameter(105, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAccount = value));
                builder.AddComponentParameter(106, "ValueExpression", (Expression<Func<string>>)(() => SelectedAccount));
                builder.AddAttribute(107, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    childBuilder.OpenComponent<ListBoxSelectionSettings>(108);
                    childBuilder.AddComponentParameter(109, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                    childBuilder.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(111, "div");
            builder.AddAttribute(112, "class", "aewiz-footer");
            builder.OpenElement(113, "button");
            builder.AddAttribute(114, "class", "btn btn-secondary");
            builder.AddAttribute(115, "onclick", EventCallback.Factory.Create(this, () => AeJGGK("Help")));
            builder.AddContent(116, "Help");
            builder.CloseElement();
            builder.OpenComponent<SfTextBox>(118);
            builder.AddComponentParameter(119, "Placeholder", "notes");
            builder.AddComponentParameter(120, "Value", Notes);
            builder.AddComponentParameter(121, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(122, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(124, "<div style>* required</div>");
            if (!IsLoggingIn)
            {
                builder.OpenElement(125, "button");
                builder.AddAttribute(126, "class", "btn btn-success");
                builder.AddAttribute(127, "onclick", EventCallback.Factory.Create(this, () => AeJGGK("OK")));
                builder.AddContent(128, "OK");
                builder.CloseElement();
                builder.OpenElement(130, "button");
                builder.AddAttribute(131, "class", "btn btn-secondary");
                builder.AddAttribute(132, "onclick", EventCallback.Factory.Create(this, () => AeJGGK("Cancel")));
                builder.AddContent(133, "Cancel");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        #endregion

        #region Event Procedures



        /// <summary>
        /// Retrieves the local URI with Navigation Manager and picks up the PopupWindow registered against it.
        /// </summary>
        protected override void OnInitialized()
        {
            // Replaces the base URI inside the full URI to get the key under which the popup
            // registered itself. If no entry exists, popupWindow stays null.
            Uri = nm.Uri.Replace(nm.BaseUri, g[59]);
            if (OpenPopups.ContainsKey(Uri))
            {
                popupWindow = OpenPopups[Uri];
                popupItems = popupWindow.StepLines;
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Accounts are loaded once, after the first render. Later renders return straight
            // away.
            if (!firstRender) return;
            IsBusy = true;
            try
            {
                LoadSavedAccounts();
            }
            finally
            {
                // When Ae8xbQZ is false, the code awaits Ae6k6q7zK before clearing the busy flag.
                // AeJGGK, OnLoginAction and WaitForLoginAsync repeat the same guard.
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Handles the footer buttons and the saved account buttons.
        /// </summary>
        public async Task AeJGGK(object tag)
        {
            // A click is dropped, not queued, while another action is running.
            if (IsBusy)
                return;
            StatusText = description;
            IsBusy = true;
            // The spinner is rendered and given 50 ms to appear before the action starts work.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    // The scope's AebQxk becomes the shared cts only for the length of this
                    // handler. StartDeviceLoginAsync receives it, and the finally block sets the
                    // field back to null.
                    using var newcts = new CancelScope(popupWindow.AebQxk);
                    cts = newcts.AebQxk;
                    if (tag.Equals(g[2817]))
                    {
                        // During a login, the cancel branch writes the g[48] marker under g[47],
                        // overwriting any earlier error. It then cancels the token and returns to
                        // the account list instead of closing the page.
                        if (IsLoggingIn)
                        {
                            //cancel device code login
                            if (LoginResult.ContainsKey(g[47]))
                                LoginResult[g[47]] = g[48];
                            else
                                LoginResult.Add(g[47], g[48]);
                            if (cts != null && !cts.IsCancellationRequested)
                                cts.Cancel();
                            IsLoggingIn = false;
                            return;
                        }
                        await popupWindow.FinishPage();
                        return;
                    }
                    else if (tag.Equals(g[2818]))
                    {
                        string _docs = g[5642];
                        // Builds the help address from the g[5642] entry followed by Aevjqx.
                        OpenUrl("https://help.docs.example/function/" + _docs + Aevjqx);
                        return;
                    }
                    else if (tag.Equals(g[5560]))
                    {
                        await popupWindow.FinishPage();
                        return;
                    }
                    else if (tag.Equals(g[4850]))
                    {
                        //login:
                        Ae5vj1jK.AeJ3y3jJ(g[4851]);
                        // Starts a fresh login. A null account name leaves AeQYVv empty, so the
                        // reference name later comes from the token response.
                        await StartDeviceLoginAsync(null, cts);
                        return;
                    }
                    else if (tag.Equals(g[4853]))
                    {
                        //saved accounts refresh:
                        Ae5vj1jK.AeJ3y3jJ(g[4854]);

                        // The refresh, delete and default branches all need a selected account.
                        // Without one, they only set StatusText to g[4855].
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            StatusText = g[4855];
                            return;
                        }

                        string _accountName = SelectedAccount;
                        // Drops the cached ad accounts for this login before logging in again.
                        // Passing the name through AeQYVv makes it the default reference name, so
                        // the refreshed token is saved under the same entry.
                        if (Connector.AdAccountsByLogin.ContainsKey(_accountName))
                            Connector.AdAccountsByLogin.Remove(_accountName);
                        await StartDeviceLoginAsync(_accountName, cts);

                        return;
                    }
                    else if (tag.Equals(g[4856]))
                    {
                        //saved accounts delete:
                        Ae5vj1jK.AeJ3y3jJ(g[4857]);

                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            StatusText = g[4855];
                            return;
                        }
                        string _accountName = SelectedAccount;
                        // Removes the cached entry and the stored login, then rebuilds the list.
                        // The selection is cleared because the removed name is no longer in
                        // SavedAccounts.
                        if (Connector.AdAccountsByLogin.ContainsKey(_accountName))
                            Connector.AdAccountsByLogin.Remove(_accountName);
                        aeFacebookAdsLogin.RemoveCustomer(_accountName);

                        LoadSavedAccounts();

                        SelectedAccount = null;
                    }

                    else if (tag.Equals(g[4858]))
                    {
                        //saved accounts default:
                        Ae5vj1jK.AeJ3y3jJ(g[4859]);

                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            StatusText = g[4855];
                            return;
                        }
                        // After RemoveSpecifiedFromCustomerList runs, the list is reloaded.
                        // LoadSavedAccounts strips a leading '*' only from its return value, so
                        // the marker stays visible in the list itself.
                        aeFacebookAdsLogin.RemoveSpecifiedFromCustomerList(SelectedAccount);

                        LoadSavedAccounts();
                    }

                }
                catch (Exception ex)
                {
                    // Any failure in a branch is reported as "!Exception ..." in StatusText.
                    // Because that text differs from description, AeKkQj returns g[4808] for it.
                    if (StatusText != null)
                        StatusText = "!Exception " + ex.Message;
                }
            }
            finally
            {
                // Clearing cts here means OnPollTimer stops on its first tick unless
                // WaitForLoginAsync has since stored its own source.
                cts = null;
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }

        }

        /// <summary>
        /// Handles the buttons of the device code login panel.
        /// </summary>
        private async Task OnLoginAction(object tag)
        {
            StatusText = description;
            // The cancel check comes before the IsBusy test because WaitForLoginAsync keeps IsBusy
            // set while it waits. If the order were reversed, cancel would be ignored during a
            // login.
            if (tag.Equals(g[4868]))
            {
                //cancel device code login
                if (LoginResult.ContainsKey(g[47]))
                    LoginResult[g[47]] = g[48];
                else
                    LoginResult.Add(g[47], g[48]);
                if (cts != null && !cts.IsCancellationRequested)
                    cts.Cancel();
                IsLoggingIn = false;
                return;
            }

            if (IsBusy)
                return;

            // The copy step creates its own cancel scope. WaitForLoginAsync stores it in cts and
            // returns only after the poll timer releases loginSignal or the token is cancelled.
            if (tag.Equals(g[5625]))
            {
                //copy code and wait for the login
                using var newcts = new CancelScope(popupWindow.AebQxk);
                await WaitForLoginAsync(SelectedAccount, newcts.AebQxk);
            }
            else if (tag.Equals(g[4869]))
            {
                //save the account under its reference name
                string _referenceName = ReferenceName;
                // Reads g[1], so it relies on a successful poll. The OK button is reachable before
                // that, and without a token there is nothing to save yet.
                if (!LoginResult.TryGetValue(g[1], out string _rawToken))
                    return;
                // Any cached entry for the reference name is dropped, so nothing cached for a
                // previous login with that name is kept. The token is encrypted with EncryptString
                // before aeFacebookAdsLogin.SetValue stores it.
                if (Connector.AdAccountsByLogin.ContainsKey(_referenceName))
                    Connector.AdAccountsByLogin.Remove(_referenceName);
                string _token = EncryptString(_rawToken);
                aeFacebookAdsLogin.SetValue(_referenceName, _token);
                LoadSavedAccounts();
                IsLoggingIn = false;
            }

            await InvokeAsync(StateHasChanged);
            if (!Ae8xbQZ)
                await Ae6k6q7zK;
        }


        /// <summary>
        /// Timer callback. It runs on a thread-pool thread, which is why every re-render at the end
        /// goes through InvokeAsync.
        /// </summary>
        private async void OnPollTimer(object state)
        {
            await Task.Delay(1);

            // A cleared or cancelled cts ends the login. Change(-1, -1) stops further ticks and
            // the waiter in WaitForLoginAsync is released. Errors during this shutdown are
            // swallowed.
            if (cts == null || cts.IsCancellationRequested)
            {
                try
                {
                    pollTimer.Change(-1, -1);
                    if (loginSignal != null && loginSignal.CurrentCount == 0)
                        loginSignal.Release();
                    isPolling = false;
                }
                catch
                {
                }
                return;
            }

            if (isPolling)
                return;
            try
            {
                isPolling = true;

                // Uses the device code from StartDeviceLoginAsync. The returned dictionary
                // replaces LoginResult, so WaitForLoginAsync returns whatever the last poll
                // produced.
                LoginResult = await aeFacebookAdsLogin.AcquireTokenByDeviceCodeAsync(code, cts);

                if (LoginResult.ContainsKey(g[47]))
                {
                    string _error = LoginResult[g[47]];
                    // The g[5627] and g[5629] errors leave the timer running so polling continues.
                    // Only LoginStatus changes. For example, with expiresIn 300 and an interval of
                    // 5, the first g[5627] response shows g[5628] followed by 295.
                    if (_error.Contains(g[5627]))
                    {
                        expiresIn -= pollInterval;
                        LoginStatus = g[5628] + expiresIn.ToString();
                        isPolling = false;
                        return;
                    }
                    else if (_error.Contains(g[5629]))
                    {
                        expiresIn -= pollInterval;
                        LoginStatus = g[5630];
                        isPolling = false;
                        return;
                    }

                    //...for any other error...
                    else if (_error.Contains(g[5631]))
                    {
                        StatusText = g[5632];
                    }
                    else if (_error.Contains(g[47]))
                    {
                        StatusText = "!Error " + ReadJsonValue(g[47], _error);
                    }
                    else
                    {
                        StatusText = "!Error " + _error;
                    }
                    pollTimer.Change(-1, -1);
                    if (loginSignal != null && loginSignal.CurrentCount == 0)
                        loginSignal.Release();
                }
                else if (LoginResult.ContainsKey(g[1]))
                {
                    StatusText = description;
                    ReferenceNameColor = g[4860];
                    IsReferenceNameEnabled = true;

                    if (!string.IsNullOrEmpty(AeQYVv))
                        ReferenceName = AeQYVv;
                    else if (LoginResult.ContainsKey(g[580]))
                        ReferenceName = LoginResult[g[580]];
                    pollTimer.Change(-1, -1);
                    if (loginSignal != null && loginSignal.CurrentCount == 0)
                        loginSignal.Release();

                }
                // Cleared on the success and fatal paths as well. Once the timer has been stopped
                // this has no further effect, but it keeps the flag consistent.
                isPolling = false;
            }
            catch (Exception ex)
            {
                StatusText = "!Exception " + ex.Message;
                pollTimer.Change(-1, -1);
                if (loginSignal != null && loginSignal.CurrentCount == 0)
                    loginSignal.Release();
                isPolling = false;
            }
            finally
            {
                await InvokeAsync(StateHasChanged);
            }

        }

        #endregion

        #region Methods

        /// <summary>
        /// Style fragment for the status line. It returns g[4806] for the default text, g[4807] for
        /// the waiting message, and g[4808] for anything else, which includes the "!Error" and
        /// "!Exception" texts.
        /// </summary>
        public string AeKkQj
        {
            get
            {
                if (StatusText == description) return g[4806];
                if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...") return g[4807];
                return g[4808];

            }
        }

        /// <summary>
        /// Requests a device code and fills the login panel from the JSON reply. Polling does not
        /// start here: it begins only when Copy calls WaitForLoginAsync.
        /// </summary>
        private async Task StartDeviceLoginAsync(string accountName, CancellationTokenSource cts)
        {
            LoginResult.Clear();

            if (cts.IsCancellationRequested)
                return;

            LoginStatus = null;

            // Remembered so OnPollTimer can offer it as the reference name. For a new login it is
            // null.
            AeQYVv = accountName;
            try
            {

                IsLoggingIn = true;

                string _response = await aeFacebookAdsLogin.AcquireDeviceCodeAsync(cts);
                string _url = ReadJsonValue(g[5622], _response);
                // The code shown to the user goes into UserCode, and the separate code value is
                // what OnPollTimer sends when polling.
                UserCode = _url;
                code = ReadJsonValue(g[51], _response);
                verificationUrl = ReadJsonValue(g[5623], _response);

                string _expiresIn = ReadJsonValue(g[63], _response);
                expiresIn = 0;
                // TryParse leaves 0 when the field is missing or not a number.
                int.TryParse(_expiresIn, out expiresIn);

                string _pollInterval = ReadJsonValue(g[5624], _response);
                // A missing or invalid interval parses as 0, and a server value below 5 is also
                // raised. For example, a reply of 2 gives 5 seconds, and the timer runs every 5000
                // ms.
                int.TryParse(_pollInterval, out pollInterval);
                if (pollInterval < 5)
                    pollInterval = 5;

                // Resets the panels to their starting state: the device code step is enabled and
                // the reference name step is disabled.
                DeviceCodeColor = g[4860];
                IsCopyEnabled = true;



                ReferenceNameColor = g[4861];
                IsReferenceNameEnabled = false;
            }
            catch (Exception ex)
            {
                // A cancellation is recorded as the g[48] marker under g[47]. Any other failure
                // records its message there instead. In both cases the panel stays in login mode.
                if (cts.IsCancellationRequested)
                {
                    Ae5vj1jK.AeJ3y3jJ(g[48]);
                    LoginResult.Add(g[47], g[48]);
                    return;
                }


                Ae5vj1jK.AeJ3y3jJ("!Exception " + g[5643] + MessageSeparator + ex.Message);
                LoginResult.Add(g[47], "!Exception " + g[5643] + MessageSeparator + ex.Message);



            }





        }

        /// <summary>
        /// Starts polling and blocks until OnPollTimer signals an outcome or cts is cancelled. It
        /// returns LoginResult, or the g[48] marker if nothing was recorded. The accountName
        /// argument is not read.
        /// </summary>
        private async Task<Dictionary<string, string>> WaitForLoginAsync(string accountName, CancellationTokenSource cts)
        {
            LoginResult.Clear();

            if (cts.IsCancellationRequested)
                return new Dictionary<string, string>();

            // Stored in the shared field so the timer callback and both cancel paths act on this
            // login's token.
            this.cts = cts;
            await AeQ6k7k4x(UserCode, cts);

            DeviceCodeColor = g[4861];
            IsCopyEnabled = false;

            isPolling = false;
            // The first tick fires after one interval rather than immediately. With the default of
            // 5 seconds, the first poll happens at 5000 ms.
            pollTimer = new System.Threading.Timer(OnPollTimer, null, pollInterval * 1000, pollInterval * 1000);

            // Falls back to g[5626] when the device code reply carried no verification address.
            if (string.IsNullOrEmpty(verificationUrl))
                verificationUrl = g[5626];
            OpenUrl(verificationUrl);

            try
            {
                try
                {
                    // A count of 1 means an earlier release was never consumed. Waiting on that
                    // semaphore would return at once, so a fresh one is created at count 0.
                    if (loginSignal != null && loginSignal.CurrentCount == 1)
                        loginSignal = new SemaphoreSlim(0, 1);
                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);
                    if (!Ae8xbQZ)
                        await Ae6k6q7zK;

                    //wait until the poll timer signals the end of the login
                    if (loginSignal != null)
                        await loginSignal.WaitAsync(cts.Token);
                }
                catch
                {
                }
            }
            finally
            {
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }

            // An empty result, from cancellation or from a timer that never produced a reply, is
            // reported to callers as the g[48] marker under g[47].
            if (LoginResult.Count == 0)
                LoginResult.Add(g[47], g[48]);
            return LoginResult;
        }

        /// <summary>
        /// Rebuilds SavedAccounts in place, so the bound list box sees the change. It returns the
        /// first name with a leading '*' removed, for example "*Acme" becomes "Acme". It returns
        /// null when no accounts are saved.
        /// </summary>
        private string LoadSavedAccounts()
        {
            SavedAccounts.Clear();
            var list = aeFacebookAdsLogin.GetInstalledCustomersSubDomains();
            foreach (var l in list)
                SavedAccounts.Add(l);
            if (list.Count > 0)
            {
                if (list[0].StartsWith('*'))
                    return list[0][1..];
                return list[0];
            }

            return null;

        }



        #endregion

    }
}
