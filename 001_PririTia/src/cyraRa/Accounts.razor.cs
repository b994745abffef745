/*
 * Renders a Blazor page that lists saved connector accounts and runs a browser-based login to add
 * or re-authorize one. Toolbar and footer buttons go through OnClick, which marks the page busy,
 * runs one action against AccountManager inside a cancellation scope built from the wizard found
 * in OnInitialized, and writes the outcome to Status. The ADD and VALIDATE branches call
 * PerformAccountCallAsync, which switches the page into login mode and hands off to LoginAsync.
 * LoginAsync opens the authorization URL, awaits AccountManager.AuthorizeAsync, and then may block
 * on a semaphore until OnLoginClick supplies a reference name or cancels. Results travel through
 * the shared AccountResult dictionary, keyed by raldaDex.g entries, and the code returns to
 * raldaDex.MainContext before each state change and re-render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.cyraRa
{
    /// <summary>
    /// Page component whose markup is built entirely in BuildRenderTree; the wrapped properties
    /// below raise PropertyChanged only when their value actually changes.
    /// </summary>
    [Route("/constantcontact/accountsv2")]
    public class AccountsV2 : ComponentBase
    {
        /// <summary>
        /// Used only in OnInitialized, to turn the current absolute URI into the key for
        /// raldaDex.Wizards.
        /// </summary>
        [Inject] private NavigationManager nm { get; set; }
        private string _currentUrl;
        /// <summary>
        /// Replaced by the wizard's list when a wizard is found for this URL; otherwise it stays
        /// empty.
        /// </summary>
        private List<string> _aeArgs = new ();
        /// <summary>
        /// Wizard looked up by URL. Its cts seeds each OnClick cancellation scope, and its Host
        /// must be non-null for PerformAccountCallAsync or LoginAsync to proceed.
        /// </summary>
        private PopupWindow _wizard;
        private System.Collections.ObjectModel.ObservableCollection<string> _accountNameList { get; set; } = new ();
        /// <summary>
        /// Bound as the list box DataSource. RefreshAccounts clears and refills it in place, so the
        /// bound collection instance never changes.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<string> AccountList { get; set; } = new ();

        private string _selectedAccount;
        private string _referenceName;
        private string _notes;
        private string[] _columnsH;
        /// <summary>
        /// Cancellation source of the OnClick action in progress. OnLoginClick cancels through it,
        /// and OnClick sets it back to null once the action ends.
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// Idle status text. StatusStyle compares against this exact value, and the success paths
        /// of OnClick restore it.
        /// </summary>
        private static string description = "Accounts available in this connector";

        public string Status { get; set; } = description;

        private bool _isLogin;
        /// <summary>
        /// Set by PerformAccountCallAsync when the marker reference name is passed. LoginAsync then
        /// names the account from the fetched account name and returns without waiting for the
        /// user.
        /// </summary>
        private bool _autoName;

        /// <summary>
        /// Initial background-color values for the two login fieldsets. LoginAsync sets these same
        /// values at the start of each login and swaps them once authorization succeeds.
        /// </summary>
        private string _form0BackgroundColor = raldaDex.g[4860];
        private bool _loginUrlEnabled = true;
        private string _loginUrl;

        private string _form1BackgroundColor = raldaDex.g[4861];
        private bool _referenceNameEnabled;

        /// <summary>
        /// Starts at count 0 with a maximum of 1, so LoginAsync's WaitAsync blocks until
        /// OnLoginClick releases it once.
        /// </summary>
        private SemaphoreSlim _loginSignal = new SemaphoreSlim(0, 1);
        /// <summary>
        /// Result of the current account call. LoginAsync replaces the instance with the dictionary
        /// from AuthorizeAsync, and OnLoginClick writes the reference name or the cancel status
        /// into whichever instance is current.
        /// </summary>
        internal Dictionary<string, string> AccountResult = new Dictionary<string, string>();

        /// <summary>
        /// Shows the spinner and makes OnClick, and the OK path of OnLoginClick, ignore input. It
        /// is a plain property, so every change is followed by an explicit StateHasChanged.
        /// </summary>
        private bool IsBusy { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only for a non-null name. The setters below pass nameof
        /// explicitly, so each notification carries the property's own name.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (name is not null)
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
        /// <summary>
        /// Like every wrapped property here, the setter skips both the assignment and the
        /// notification when != finds the value unchanged; for strings this compares contents.
        /// </summary>
        private string Notes
        {
            get => _notes; set
            {
                if (value != _notes)
                {
                    _notes = value;
                    OnPropertyChanged(nameof(Notes));
                }
            }
        }

        /// <summary>
        /// For an array, != compares references, so assigning a new array with equal contents still
        /// notifies.
        /// </summary>
        private string[] _columns
        {
            get => _columnsH; set
            {
                if (value != _columnsH)
                {
                    _columnsH = value;
                    OnPropertyChanged(nameof(_columns));
                }
            }
        }

        private string SelectedAccount
        {
            get => _selectedAccount; set
            {
                if (value != _selectedAccount)
                {
                    _selectedAccount = value;
                    OnPropertyChanged(nameof(SelectedAccount));
                }
            }
        }

        /// <summary>
        /// Chooses which panel BuildRenderTree draws and hides the footer OK and Cancel buttons.
        /// PerformAccountCallAsync sets it true around LoginAsync and false again afterwards.
        /// </summary>
        private bool IsLogin
        {
            get => _isLogin; set
            {
                if (value != _isLogin)
                {
                    _isLogin = value;
                    OnPropertyChanged(nameof(IsLogin));
                }
            }
        }

        private string Form0BackgroundColor
        {
            get => _form0BackgroundColor; set
            {
                if (value != _form0BackgroundColor)
                {
                    _form0BackgroundColor = value;
                    OnPropertyChanged(nameof(Form0BackgroundColor));
                }
            }
        }

        private string LoginUrl
        {
            get => _loginUrl; set
            {
                if (value != _loginUrl)
                {
                    _loginUrl = value;
                    OnPropertyChanged(nameof(LoginUrl));
                }
            }
        }

        private bool LoginUrlEnabled
        {
            get => _loginUrlEnabled; set
            {
                if (value != _loginUrlEnabled)
                {
                    _loginUrlEnabled = value;
                    OnPropertyChanged(nameof(LoginUrlEnabled));
                }
            }
        }

        private string ReferenceName
        {
            get => _referenceName; set
            {
                if (value != _referenceName)
                {
                    _referenceName = value;
                    OnPropertyChanged(nameof(ReferenceName));
                }
            }
        }

        private string Form1BackgroundColor
        {
            get => _form1BackgroundColor; set
            {
                if (value != _form1BackgroundColor)
                {
                    _form1BackgroundColor = value;
                    OnPropertyChanged(nameof(Form1BackgroundColor));
                }
            }
        }

        private bool ReferenceNameEnabled
        {
            get => _referenceNameEnabled; set
            {
                if (value != _referenceNameEnabled)
                {
                    _referenceNameEnabled = value;
                    OnPropertyChanged(nameof(ReferenceNameEnabled));
                }
            }
        }

        /// <summary>
        /// Picks one of three style strings by exact match: the idle description, the waiting text
        /// set by WaitForMainWindowAsync, or any other text, such as a "!Exception" message.
        /// </summary>
        public string StatusStyle
        {
            get
            {
                if (Status == description)
                    return raldaDex.g[4806];
                if (Status == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                return raldaDex.g[4808];
            }
        }

        /// <summary>
        /// Builds a header with the status, a content area that is either the login steps or the
        /// saved-accounts list depending on IsLogin, and a footer. The sequence numbers are fixed
        /// literals, so the diffing stays stable across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Accounts</b></div>");
            builder.OpenElement(5, "div");
            // The status style is appended after a fixed alignment rule, so a change to Status
            // also changes its styling on the next render.
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            builder.AddContent(7, Status);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "aewiz-content");
            // The spinner is added on its own, ahead of whichever panel follows, so it shows in
            // both login and list modes.
            if (IsBusy)
            {
                builder.AddMarkupContent(10, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            if (IsLogin)
            {
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "ae-grid");
                builder.AddAttribute(13, "style", "grid-template-rows:auto auto auto auto 1fr;");
                builder.AddMarkupContent(14, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>");

                builder.OpenElement(15, "fieldset");
                builder.AddAttribute(16, "style", "grid-row:2;grid-column:1;background-color:" + Form0BackgroundColor);
                builder.AddMarkupContent(17, "<legend>1. Opening a Browser Window</legend>");
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "ae-grid");
                builder.AddAttribute(20, "style", "grid-template-rows:auto auto;");
                builder.AddMarkupContent(21, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>");
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "style", "grid-row:2;");
                // Shows the authorization URL. LoginAsync enables it only until authorization
                // succeeds and then replaces the text.
                AddTextBox(builder, 24, LoginUrlEnabled, null, LoginUrl, value => LoginUrl = value, () => LoginUrl);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(25, "fieldset");
                builder.AddAttribute(26, "style", "grid-row:3;grid-column:1;background-color:" + Form1BackgroundColor);
                builder.AddMarkupContent(27, "<legend>2. Assigning a Reference Name</legend>");
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "ae-grid");
                builder.AddAttribute(30, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
                builder.AddMarkupContent(31, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>");
                builder.AddMarkupContent(32, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>");
                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "style", "grid-row:2;grid-column:2;");
                // Enabled only after authorization succeeds; the user's edits flow into
                // ReferenceName, which LoginAsync reads once the semaphore is released.
                AddTextBox(builder, 35, ReferenceNameEnabled, null, ReferenceName, value => ReferenceName = value, () => ReferenceName);
                builder.CloseElement();
                // Passes its tag to OnLoginClick. It takes effect only when the page is not busy
                // and ReferenceName is non-empty.
                AddButton(builder, 36, "btn btn-secondary ae-green", "grid-column:3; grid-row:2;", null, "OK", () => OnLoginClick("AccountLogin_LoginOK"));
                builder.CloseElement();
                builder.CloseElement();

                // Cancel works even while busy, because OnLoginClick handles the cancel tag before
                // its IsBusy check.
                AddButton(builder, 37, "btn btn-secondary ae-red", "grid-column:1; grid-row:4;justify-self:start;", null, "Cancel Login", () => OnLoginClick("AccountLogin_LoginCancel"));
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "ae-grid");
                builder.AddAttribute(40, "style", "grid-template-rows:auto auto auto 1fr;");
                AddButton(builder, 41, "ae-button-constantcontactlogin", "grid-row:1;", "add", null, () => OnClick("AccountAdd"));

                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "ae-grid0");
                builder.AddAttribute(44, "style", "grid-row:2;grid-template-columns: 1fr auto auto auto auto;");
                builder.AddMarkupContent(45, "<div style=\"grid-column:1;\"><b>Saved Accounts</b></div>");
                // Each toolbar button sends its tag string to OnClick, which is ignored while busy
                // or during a login.
                AddButton(builder, 46, "ae-button-heartempty", "grid-column:3;align-self: center;", "favorite", null, () => OnClick("AccountDefault"));
                AddButton(builder, 47, "ae-button-refresh", "grid-column:4;align-self: center;", "refresh", null, () => OnClick("AccountRefresh"));
                AddButton(builder, 48, "ae-button-delete", "grid-column:5;align-self: center;", "delete", null, () => OnClick("AccountDelete"));
                builder.CloseElement();

                builder.OpenElement(49, "div");
                builder.AddAttribute(50, "style", "grid-row:3;");
                // Single-selection list box. ValueChanged writes the chosen name back to
                // SelectedAccount, which the remove, default and validate actions read.
                builder.OpenComponent<SfListBox<string, string>>(51);
                builder.AddAttribute(52, "DataSource", (IEnumerable<string>)AccountList);
                builder.AddAttribute(53, "Height", "300px");
                builder.AddAttribute(54, "Value", SelectedAccount);
                builder.AddAttribute(55, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAccount = value));
                builder.AddAttribute(56, "ValueExpression", (Expression<Func<string>>)(() => SelectedAccount));
                builder.AddAttribute(57, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<ListBoxSelectionSettings>(58);
                    settings.AddAttribute(59, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                    settings.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "aewiz-footer");
            AddButton(builder, 62, "btn btn-secondary", null, null, "Help", () => OnClick("Help"));
            // Passes null for enabled, so no Enabled attribute is emitted and the notes box keeps
            // the component default.
            AddTextBox(builder, 63, null, "notes", Notes, value => Notes = value, () => Notes);
            builder.AddMarkupContent(64, "<div style>* required</div>");
            // During a login only the login panel's own buttons act, so the footer OK and Cancel
            // buttons are left out.
            if (!IsLogin)
            {
                AddButton(builder, 65, "btn btn-success", null, null, "OK", () => OnClick("OK"));
                AddButton(builder, 66, "btn btn-secondary", null, null, "Cancel", () => OnClick("Cancel"));
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits an SfTextBox inside its own region, so its inner sequence numbers 0 to 5 cannot
        /// clash with the caller's. A null enabled or placeholder leaves that attribute off
        /// entirely.
        /// </summary>
        private void AddTextBox(RenderTreeBuilder builder, int sequence, bool? enabled, string placeholder, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfTextBox>(0);
            if (enabled.HasValue)
                builder.AddAttribute(1, "Enabled", enabled.Value);
            if (placeholder != null)
                builder.AddAttribute(2, "Placeholder", placeholder);
            builder.AddAttribute(3, "Value", value);
            // Value, ValueChanged and ValueExpression together give two-way binding: edits call
            // setValue, which writes the backing property.
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(5, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits a button in its own region; style, title and text are each added only when
        /// non-null. The EventCallback is created with this component as receiver, so the page
        /// re-renders after onClick completes.
        /// </summary>
        private void AddButton(RenderTreeBuilder builder, int sequence, string cssClass, string style, string title, string text, Func<Task> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", cssClass);
            if (style != null)
                builder.AddAttribute(2, "style", style);
            if (title != null)
                builder.AddAttribute(3, "title", title);
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            if (text != null)
                builder.AddContent(5, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        protected override void OnInitialized()
        {
            // Try getting the window
            _currentUrl = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            // The relative URL is the key. With no matching entry, _wizard stays null and _aeArgs
            // keeps its empty list.
            if (raldaDex.Wizards.ContainsKey(_currentUrl))
            {
                _wizard = raldaDex.Wizards[_currentUrl];
                _aeArgs = _wizard._aeArgs;
            }
        }

        /// <summary>
        /// Loads the account list once, after the first render. The finally block clears IsBusy and
        /// re-renders even if RefreshAccounts throws.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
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
                    // Returns to the main context before touching component state and calling
                    // StateHasChanged.
                    if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Handles button events.
        /// </summary>
        public async Task OnClick(object tag)
        {
            // Drops clicks while another action runs or a login is active; the login panel's
            // buttons go through OnLoginClick instead.
            if (IsBusy || IsLogin) return;
            Status = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // Waits 50 ms after requesting the busy re-render, before any work starts.
            await Task.Delay(50);
            try
            {
                using CancellationScope cts = new (_wizard.cts);
                _cts = cts.cts;
                // Tags are matched against raldaDex.g entries with Equals; a tag that matches none
                // leaves the page unchanged apart from the busy cycle.
                if (tag.Equals(raldaDex.g[2817]))
                {
                    // HELP
                    await _wizard.GetSelectedFunction();
                }
                else if (tag.Equals(raldaDex.g[2818]))
                {
                    string f = raldaDex.g[5567];
                    // Opens a help page whose path ends with raldaDex.g[5567] followed by
                    // HelpUrlSuffix.
                    raldaDex.OpenUrl($"https://help.priritia.com/function/{f}{raldaDex.HelpUrlSuffix}");
                }
                else if (tag.Equals(raldaDex.g[5560]))
                {
                    await _wizard.GetSelectedFunction();
                }
                else if (tag.Equals(raldaDex.g[4850]))
                {
                    // ADD
                    raldaDex.Logger.Log(raldaDex.g[4851]);
                    string r = null;
                    // A null reference name makes LoginAsync fetch the account name and wait for
                    // the user to confirm or edit it.
                    Dictionary<string, string> d = await PerformAccountCallAsync(null, cts.cts);
                    // The error key wins. For example, a result holding the g[47] key shows that
                    // text even if a name is present; otherwise an empty name shows g[4852], and a
                    // name is saved and selected.
                    if (d.ContainsKey(raldaDex.g[580]))
                        r = d[raldaDex.g[580]];
                    if (d.ContainsKey(raldaDex.g[47]))
                    {
                        Status = d[raldaDex.g[47]];
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(r))
                        {
                            Status = raldaDex.g[4852];
                        }
                        else
                        {
                            // Saves before refreshing, so the new name is in AccountList when it
                            // becomes the selection.
                            AccountManager.SaveAccount(r, d);
                            Status = description;
                            RefreshAccounts();
                            SelectedAccount = r;
                        }
                    }
                    r = null;
                }
                else if (tag.Equals(raldaDex.g[4853]))
                {
                    // VALIDATE
                    raldaDex.Logger.Log(raldaDex.g[4854]);
                    // The selected name is required, since it becomes the reference name passed to
                    // the login.
                    if (string.IsNullOrEmpty(SelectedAccount))
                    {
                        Status = raldaDex.g[4855];
                    }
                    else
                    {
                        string r = SelectedAccount;
                        // A non-empty name makes LoginAsync store it directly after authorization
                        // and skip waiting for the user.
                        Dictionary<string, string> d = await PerformAccountCallAsync(r, cts.cts);
                        if (d.ContainsKey(raldaDex.g[47]))
                            Status = d[raldaDex.g[47]];
                        else
                        {
                            if (string.IsNullOrEmpty(r))
                            {
                                Status = raldaDex.g[4852];
                            }
                            else
                            {
                                AccountManager.SaveAccount(r, d);
                                Status = description;
                                RefreshAccounts();
                            }
                        }
                        r = null;
                    }
                }
                else if (tag.Equals(raldaDex.g[4856]))
                {
                    // REMOVE
                    raldaDex.Logger.Log(raldaDex.g[4857]);
                    if (string.IsNullOrEmpty(SelectedAccount))
                    {
                        Status = raldaDex.g[4855];
                    }
                    else
                    {
                        // The selection is cleared after refreshing because the removed name is no
                        // longer in the list.
                        AccountManager.RemoveAccount(SelectedAccount);
                        RefreshAccounts();
                        SelectedAccount = null;
                    }
                }
                else if (tag.Equals(raldaDex.g[4858]))
                {
                    // DEFINE DEFAULT
                    raldaDex.Logger.Log(raldaDex.g[4859]);
                    if (string.IsNullOrEmpty(SelectedAccount))
                    {
                        Status = raldaDex.g[4855];
                    }
                    else
                    {
                        // Refreshes afterwards so the list reflects the new default.
                        AccountManager.SetDefaultAccount(SelectedAccount);
                        RefreshAccounts();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the chosen action becomes a status starting with '!', which
                // StatusStyle shows with the non-idle style.
                if (Status != null)
                    Status = $"!Exception {ex?.Message}";
            }
            // Runs after both success and failure: drops the finished cancellation source, then
            // clears IsBusy on the main context.
            _cts = null;
            if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>
        /// Shows a waiting status while the wizard waits for an action, then restores the previous
        /// status. It returns null when cts is already cancelled or the result holds no '!'. For
        /// example, "!Failed" is returned as an error and "Done" gives null.
        /// </summary>
        private async Task<string> WaitForMainWindowAsync(CancellationTokenSource cts)
        {
            string error = null;
            if (cts.IsCancellationRequested)
                return error;
            string previousStatus = Status;
            Status = "...WAITING FOR MAIN WINDOW ACTION...";
            string result = await _wizard.WaitForActionAsync(false, cts);
            if (!string.IsNullOrEmpty(result) && result.Contains('!'))
                error = result;
            Status = previousStatus;
            return error;
        }

        /// <summary>
        /// Refills AccountList from AccountManager and returns the first name with one leading '*'
        /// removed, or null when none exist. For example, ["*Acme", "Beta"] returns "Acme".
        /// </summary>
        private string RefreshAccounts()
        {
            AccountList.Clear();
            List<string> accounts = AccountManager.GetAccountNames();
            foreach (string account in accounts)
            {
                AccountList.Add(account);
            }
            if (accounts.Count > 0)
            {
                if (accounts[0].StartsWith('*'))
                    return accounts[0].Substring(1);
                return accounts[0];
            }
            return null;
        }

        /// <summary>
        /// Runs one login round and returns the result dictionary. The reference returned is
        /// whatever AccountResult holds at the end, which LoginAsync may have replaced. Exceptions
        /// are caught and turned into a g[47] entry, and IsLogin is reset before returning.
        /// </summary>
        private async Task<Dictionary<string, string>> PerformAccountCallAsync(string referenceName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return new Dictionary<string, string>();
            AccountResult.Clear();
            if (cts == null || cts.IsCancellationRequested || _wizard.Host == null)
                return AccountResult;

            // The marker string requests automatic naming: the reference name becomes null and
            // LoginAsync names the account itself.
            if (referenceName == "ᴁ")
            {
                referenceName = null;
                _autoName = true;
            }
            else
            {
                _autoName = false;
            }

            // The request must hold both keys, g[46] being the one LoginAsync opens as the login
            // URL; otherwise the call fails with g[4862] without entering login mode.
            Dictionary<string, string> request = AccountManager.GetAuthorizationRequest();
            if (!request.ContainsKey(raldaDex.g[46]) || !request.ContainsKey(raldaDex.g[39]))
            {
                AccountResult.Add(raldaDex.g[47], raldaDex.g[4862]);
                IsLogin = false;
                return AccountResult;
            }

            try
            {
                // Switches the page to the login panel before LoginAsync starts updating its
                // fields.
                IsLogin = true;
                await LoginAsync(request, referenceName, cts);
                if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
                // An empty result after the login, such as after an early return, still gets a
                // g[47] entry, so callers always see an outcome.
                if (AccountResult.Count == 0)
                    AccountResult.Add(raldaDex.g[47], raldaDex.g[55]);
            }
            catch (Exception ex)
            {
                // Cancellation, including a cancelled semaphore wait, is reported as g[48]; any
                // other exception becomes an "!Exception" entry with its message.
                if (cts.IsCancellationRequested)
                {
                    raldaDex.Logger.Log(raldaDex.g[48]);
                    AccountResult.Clear();
                    AccountResult.Add(raldaDex.g[47], raldaDex.g[48]);
                }
                else
                {
                    raldaDex.Logger.Log($"{raldaDex.g[5568]}{raldaDex.Separator}{ex?.Message}");
                    AccountResult.Clear();
                    AccountResult.Add(raldaDex.g[47], $"!Exception {raldaDex.g[5569]}{raldaDex.Separator}{ex?.Message}");
                }
            }
            IsLogin = false;
            return AccountResult;
        }

        /// <summary>
        /// Drives the two login steps: it shows and opens the URL, awaits authorization, then
        /// enables the reference name step. It returns early on an authorization error, on a
        /// supplied reference name, or on auto-naming; otherwise it waits on _loginSignal for the
        /// user's OK.
        /// </summary>
        private async Task LoginAsync(Dictionary<string, string> request, string referenceName, CancellationTokenSource cts)
        {
            AccountResult.Clear();
            if (cts == null || cts.IsCancellationRequested || _wizard.Host == null)
                return;

            string url = request[raldaDex.g[46]];
            Form0BackgroundColor = raldaDex.g[4860];
            LoginUrlEnabled = true;
            LoginUrl = url;
            Form1BackgroundColor = raldaDex.g[4861];
            ReferenceNameEnabled = false;
            // An empty supplied name is shown as a blank text box.
            ReferenceName = string.IsNullOrEmpty(referenceName) ? null : referenceName;
            raldaDex.OpenUrl(url);
            await InvokeAsync(StateHasChanged);

            // Replaces the AccountResult instance, so the Clear calls made earlier affected only
            // the previous dictionary.
            AccountResult = await AccountManager.AuthorizeAsync(request, cts);
            if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
            // An error entry from authorization ends the login while the page still shows step 1.
            if (AccountResult.ContainsKey(raldaDex.g[47]))
                return;

            // Authorization succeeded: the background colors swap, the URL box is locked with
            // g[4865], and the reference name box opens.
            Form0BackgroundColor = raldaDex.g[4861];
            LoginUrlEnabled = false;
            LoginUrl = raldaDex.g[4865];
            Form1BackgroundColor = raldaDex.g[4860];
            ReferenceNameEnabled = true;

            // A caller-supplied name, as in the VALIDATE branch, is stored as the result without
            // asking the user.
            if (!string.IsNullOrEmpty(referenceName))
            {
                AccountResult[raldaDex.g[580]] = referenceName;
                return;
            }

            string accountName = await AccountManager.GetAccountNameAsync(AccountResult, cts);
            if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
            if (!string.IsNullOrEmpty(accountName))
            {
                // In auto mode the fetched name is stored under both g[33] and g[580], and no user
                // input is awaited.
                if (_autoName)
                {
                    AccountResult[raldaDex.g[33]] = accountName;
                    AccountResult[raldaDex.g[580]] = accountName;
                    return;
                }
                ReferenceName = accountName;
            }
            else
            {
                // With no fetched name, the box is pre-filled with the g[181] fallback.
                ReferenceName = raldaDex.g[181];
            }

            try
            {
                // A count of 1 means an unconsumed release from earlier; a fresh semaphore keeps
                // it from letting this wait pass at once.
                if (_loginSignal != null && _loginSignal.CurrentCount == 1)
                    _loginSignal = new SemaphoreSlim(0, 1);
                if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
                // Clears IsBusy so the OK path of OnLoginClick, which returns early while busy,
                // can release the semaphore.
                IsBusy = false;
                StateHasChanged();
                // Blocks until OnLoginClick releases the semaphore or cts is cancelled. A
                // cancellation exception propagates to PerformAccountCallAsync; other exceptions
                // are swallowed by the filter below.
                if (_loginSignal != null)
                    await _loginSignal.WaitAsync(cts.Token);
            }
            catch when (!cts.IsCancellationRequested)
            {
            }
            finally
            {
                // The page goes back to busy while the result is finished, whether the wait ended
                // normally or threw.
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }

            if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
            // A blank or whitespace-only name falls back to g[181]; the stored name is trimmed, so
            // "  Acme " becomes "Acme".
            if (string.IsNullOrWhiteSpace(ReferenceName))
                ReferenceName = raldaDex.g[181];
            AccountResult[raldaDex.g[580]] = ReferenceName?.Trim();
        }

        /// <summary>
        /// Handles the login panel's buttons. The cancel tag records g[48] under g[47] and cancels
        /// _cts before the IsBusy check, so it works even mid-authorization. The OK tag needs a
        /// non-busy page and a non-empty ReferenceName.
        /// </summary>
        private async Task OnLoginClick(object tag)
        {
            Status = description;
            if (tag.Equals(raldaDex.g[4868]))
            {
                AccountResult[raldaDex.g[47]] = raldaDex.g[48];
                if (_cts != null && !_cts.IsCancellationRequested)
                    _cts.Cancel();
            }
            if (IsBusy) return;
            if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(ReferenceName))
            {
                AccountResult[raldaDex.g[580]] = ReferenceName;
                // Releasing only at count 0 keeps the count within its maximum of 1, which avoids
                // a SemaphoreFullException on a repeated OK click.
                if (_loginSignal != null && _loginSignal.CurrentCount == 0)
                    _loginSignal.Release();
            }
            // Finishes on the main context by clearing IsBusy and re-rendering, which also applies
            // to tags that matched neither branch.
            if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
            IsBusy = false;
            StateHasChanged();
        }
    }
}
