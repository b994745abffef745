/*
 * Lists the saved Microsoft Ads sign-in profiles held by BingAdsOAuth and lets the user add, sign
 * in again, delete or mark one as default. BuildRenderTree shows either the saved-account list or
 * a two-step login view, and IsLoggingIn chooses between them. An account button runs
 * OnAccountButtonClick, which calls LoginAsync, which calls WaitForLoginAsync. WaitForLoginAsync
 * opens the authorization URL and awaits BingAdsOAuth.CompleteAuthorizationAsync. For a new
 * account it then waits on referenceSignal until OnLoginStepClick stores a reference name and
 * releases it, or until the token is cancelled. The handlers share loginResult, loginCancellation
 * and IsBusy, and they dereference the popup that OnInitialized looks up.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
using Microsoft.IdentityModel.JsonWebTokens;
using Syncfusion.Blazor.DropDowns;
using SelectionMode = Syncfusion.Blazor.DropDowns.SelectionMode;
using Syncfusion.Blazor.Inputs;

namespace PririTia.talnoTra
{
    /// <summary>
    /// Routed Blazor page that builds its markup by hand in BuildRenderTree. All of its state lives
    /// in the fields and properties below, and each handler asks for a re-render explicitly through
    /// InvokeAsync(StateHasChanged).
    /// </summary>
    [Route("/bingads/accounts")]
    public class Accounts : ComponentBase
    {
        /// <summary>
        /// Topic part of the help address that OnFooterClick opens for the Help button.
        /// </summary>
        string helpTopic = raldaDex.g[4849];

        #region fields
        /// <summary>
        /// Key into raldaDex.OpenPopups, derived from the current URI in OnInitialized.
        /// </summary>
        string pageKey;
        /// <summary>
        /// Popup entry found under pageKey. Its AebQxk token source is wrapped for each account
        /// action and cancelled by the footer Cancel. Its FinishPage is awaited by both footer OK
        /// and Cancel.
        /// </summary>
        PopupWindow popup;
        /// <summary>
        /// Set only while OnAccountButtonClick is running an action, and reset to null in its
        /// finally block. Both Cancel handlers check it for null before cancelling.
        /// </summary>
        CancellationTokenSource loginCancellation;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the caller's member name, which CallerMemberName fills in
        /// when the setters below call it with no argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Starts true so the spinner shows from the first render until OnAfterRenderAsync has
        /// loaded the accounts.
        /// </summary>
        bool isBusy = true;
        /// <summary>
        /// Default status text. StatusColor compares Status with it, and each account or footer
        /// action resets Status to it before running.
        /// </summary>
        static string description = "Accounts available in this connector";
        #endregion
        #region properties
        [Inject] NavigationManager nm { get; set; }
        /// <summary>
        /// Whether busy or not
        /// </summary>
        internal bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                // This setter raises the notification even when the value is unchanged, unlike the
                // other setters in this class.
                isBusy = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Notes from users
        /// </summary>
        string notes;
        string Notes
        {
            get { return notes; }
            set
            {
                // An equal value is ignored, so no notification is raised when a text box posts
                // back the same text.
                if (value != notes)
                {
                    notes = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// A list of accounts
        /// </summary>
        string[] accountArray;
        /// <summary>
        /// Replaced with popup.StepLines when a popup is found. Otherwise it stays as an empty
        /// list.
        /// </summary>
        List<string> popupValues = new List<string>();
        ObservableCollection<string> Items
        {
            get;
            set;
        } = new ObservableCollection<string>();
        string[] AccountArray
        {
            get => accountArray;
            set
            {
                if (value != accountArray)
                {
                    accountArray = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Description in footer
        /// </summary>
        public string Status
        {
            // Shown in the header. It holds either the default description or the message taken
            // from a result's error entry or from an exception.
            get;
            set;
        } = description;
        /// <summary>
        /// Builds pageKey by replacing the base URI inside the full URI with raldaDex.g[59]. For
        /// example, BaseUri followed by "bingads/accounts" becomes raldaDex.g[59] followed by
        /// "bingads/accounts".
        /// </summary>
        protected override void OnInitialized()
        {
            // The handlers below dereference popup, so the page expects an entry under pageKey in
            // raldaDex.OpenPopups.
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            // The key is checked first, so a missing entry leaves popup null instead of throwing.
            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                popupValues = popup.StepLines;
            }
        }
        #endregion
        #region Layout
        /// <summary>
        /// Sequence numbers are fixed per call site, as Blazor's diffing needs. The login branch
        /// uses 12–57 and the list branch uses 58–110, so toggling IsLoggingIn swaps one subtree
        /// for the other. Gaps such as 25–30 are left for the regions that AddTextBox opens.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Microsoft Ads Accounts</b></div>");
            builder.OpenElement(5, "div");
            // The colour from StatusColor is appended to the inline style, so it follows the
            // current Status text on every render.
            builder.AddAttribute(6, "style", "align-self:center; " + StatusColor);
            builder.AddContent(7, Status);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            // The spinner is drawn above whichever view is active, so it also appears during the
            // browser wait of a login.
            if (IsBusy)
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            // The login view. Its two fieldsets are shaded by LoginStepColor and
            // ReferenceStepColor, which WaitForLoginAsync swaps once authorization completes.
            if (IsLoggingIn)
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "ae-grid");
                builder.AddAttribute(14, "style", "grid-template-rows:auto auto auto auto 1fr;");
                builder.AddMarkupContent(15, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>");

                builder.OpenElement(16, "fieldset");
                builder.AddAttribute(17, "style", "grid-row:2;grid-column:1;background-color:" + LoginStepColor);
                builder.AddMarkupContent(18, "<legend>1. Opening a Browser Window</legend>");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "ae-grid");
                builder.AddAttribute(21, "style", "grid-template-rows:auto auto;");
                builder.AddMarkupContent(22, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>");
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "style", "grid-row:2;");
                // Shows the authorization URL. WaitForLoginAsync disables this box and replaces
                // its text once authorization succeeds.
                AddTextBox(builder, 25, IsLoginUrlEnabled, null, LoginUrl, value => LoginUrl = value, () => LoginUrl);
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
                // Enabled only after authorization succeeds, when WaitForLoginAsync has filled in
                // a suggested name.
                AddTextBox(builder, 41, IsReferenceEnabled, null, ReferenceName, value => ReferenceName = value, () => ReferenceName);
                builder.CloseElement();
                builder.OpenElement(47, "button");
                builder.AddAttribute(48, "class", "btn btn-secondary ae-green");
                builder.AddAttribute(49, "style", "grid-column:3; grid-row:2;");
                // The OK tag goes to OnLoginStepClick. That handler stores ReferenceName in
                // loginResult and releases referenceSignal, which ends the wait in
                // WaitForLoginAsync.
                builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginStepClick("AccountLogin_LoginOK")));
                builder.AddMarkupContent(51, "OK");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(53, "button");
                builder.AddAttribute(54, "class", "btn btn-secondary ae-red");
                builder.AddAttribute(55, "style", "grid-row:4;grid-column:1;justify-self:start;");
                // The Cancel Login tag goes to OnLoginStepClick, which records the cancel entry
                // and cancels loginCancellation.
                builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginStepClick("AccountLogin_LoginCancel")));
                builder.AddMarkupContent(57, "Cancel Login");
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // The list view, drawn whenever no login is in progress.
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "ae-grid");
                builder.AddAttribute(60, "style", "grid-template-rows:auto auto auto auto 1fr;");

                builder.OpenElement(61, "div");
                builder.AddAttribute(62, "class", "ae-grid0");
                builder.AddAttribute(63, "style", "grid-template-columns:auto 1fr;");
                builder.OpenElement(64, "button");
                builder.AddAttribute(65, "style", "grid-column:1;");
                builder.AddAttribute(66, "class", "ae-button-microsoftlogin");
                builder.AddAttribute(67, "title", "add");
                // The add button starts a login with no account name, so the reference-name step
                // follows authorization.
                builder.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountButtonClick("AccountAdd")));
                builder.CloseElement();
                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "style", "grid-column:2;align-self: center;");
                // The email typed here is passed to LoginAsync on add and appended to the
                // authorization URL. It is cleared after a successful save.
                AddTextBox(builder, 72, null, "(optional) email address to log into", LoginEmail, value => LoginEmail = value, () => LoginEmail);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(78, "div");
                builder.AddAttribute(79, "class", "ae-grid0");
                builder.AddAttribute(80, "style", "grid-row:2;grid-template-columns: 1fr auto auto auto auto;");
                builder.AddMarkupContent(81, "<div style=\"grid-column:1;\"><b>Saved Accounts</b></div>");
                // The favourite, refresh and delete buttons all act on SelectedAccount, and each
                // returns early with a status message when nothing is selected.
                builder.OpenElement(82, "button");
                builder.AddAttribute(83, "style", "grid-column:3;align-self: center;");
                builder.AddAttribute(84, "class", "ae-button-heartempty");
                builder.AddAttribute(85, "title", "favorite");
                builder.AddAttribute(86, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountButtonClick("AccountDefault")));
                builder.CloseElement();
                builder.OpenElement(88, "button");
                builder.AddAttribute(89, "style", "grid-column:4;align-self: center;");
                builder.AddAttribute(90, "class", "ae-button-refresh");
                builder.AddAttribute(91, "title", "refresh");
                builder.AddAttribute(92, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountButtonClick("AccountRefresh")));
                builder.CloseElement();
                builder.OpenElement(94, "button");
                builder.AddAttribute(95, "style", "grid-column:5;align-self: center;");
                builder.AddAttribute(96, "class", "ae-button-delete");
                builder.AddAttribute(97, "title", "delete");
                builder.AddAttribute(98, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountButtonClick("AccountDelete")));
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(100, "div");
                builder.AddAttribute(101, "style", "grid-row:3;");
                // Binds two ways to SelectedAccount through Value, ValueChanged and
                // ValueExpression. Its entries come straight from BingAdsOAuth.GetProfileNames, so
                // a name may carry a leading '*', which the re-login path strips before use.
                builder.OpenComponent<SfListBox<string, string>>(102);
                builder.AddComponentParameter(103, "DataSource", (IEnumerable<string>)AccountList);
                builder.AddComponentParameter(104, "Height", "300px");
                builder.AddComponentParameter(105, "Value", SelectedAccount);
                builder.AddComponentParameter(106, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => SelectedAccount = value)));
                builder.AddComponentParameter(107, "ValueExpression", (Expression<Func<string>>)(() => SelectedAccount));
                builder.AddAttribute(108, "ChildContent", (RenderFragment)(content =>
                {
                    // Single selection, so SelectedAccount holds at most one name.
                    content.OpenComponent<ListBoxSelectionSettings>(109);
                    content.AddComponentParameter(110, "Mode", SelectionMode.Single);
                    content.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(112, "div");
            builder.AddAttribute(113, "class", "aewiz-footer");
            builder.OpenElement(114, "button");
            builder.AddAttribute(115, "class", "btn btn-secondary");
            builder.AddAttribute(116, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterClick("Help")));
            builder.AddContent(117, "Help");
            builder.CloseElement();
            // Notes box, bound to Notes like the other text boxes through AddTextBox.
            AddTextBox(builder, 119, null, "notes", Notes, value => Notes = value, () => Notes);
            builder.AddMarkupContent(125, "<div style>* required</div>");
            // The OK and Cancel footer buttons are hidden during a login. There, Cancel Login in
            // the login view takes their place.
            if (!IsLoggingIn)
            {
                builder.OpenElement(126, "button");
                builder.AddAttribute(127, "class", "btn btn-success");
                builder.AddAttribute(128, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterClick("OK")));
                builder.AddContent(129, "OK");
                builder.CloseElement();
                builder.OpenElement(131, "button");
                builder.AddAttribute(132, "class", "btn btn-secondary");
                builder.AddAttribute(133, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterClick("Cancel")));
                builder.AddContent(134, "Cancel");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// Adds a text box bound to a string value
        /// </summary>
        void AddTextBox(RenderTreeBuilder builder, int sequence, bool? enabled, string placeholder, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfTextBox>(0);
            if (enabled.HasValue)
                builder.AddComponentParameter(1, "Enabled", enabled.Value);
            if (placeholder != null)
                builder.AddComponentParameter(2, "Placeholder", placeholder);
            builder.AddComponentParameter(3, "Value", value);
            // The callback is created with this component as receiver, so after setValue runs the
            // component re-renders with the new value.
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(5, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }
        #endregion
        #region Main window items
        /// <summary>
        /// WaitForLoginAsync gives the active step raldaDex.g[4860] and the other step
        /// raldaDex.g[4861]. The login step starts active.
        /// </summary>
        string loginStepColor = raldaDex.g[4860];
        string LoginStepColor
        {
            get { return loginStepColor; }
            set
            {
                if (value != loginStepColor)
                {
                    loginStepColor = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// True while the user is waiting to sign in in the browser. Set false once authorization
        /// succeeds.
        /// </summary>
        bool loginUrlEnabled = true;
        bool IsLoginUrlEnabled
        {
            get { return loginUrlEnabled; }
            set
            {
                if (value != loginUrlEnabled)
                {
                    loginUrlEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        string loginUrl;
        string LoginUrl
        {
            get { return loginUrl; }
            set
            {
                if (value != loginUrl)
                {
                    loginUrl = value;
                    OnPropertyChanged();
                }
            }
        }
        string referenceStepColor = raldaDex.g[4861];
        string ReferenceStepColor
        {
            get { return referenceStepColor; }
            set
            {
                if (value != referenceStepColor)
                {
                    referenceStepColor = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// False until authorization succeeds, so the reference name cannot be edited before then.
        /// </summary>
        bool referenceEnabled;
        bool IsReferenceEnabled
        {
            get { return referenceEnabled; }
            set
            {
                if (value != referenceEnabled)
                {
                    referenceEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        string referenceName;
        string ReferenceName
        {
            get { return referenceName; }
            set
            {
                if (value != referenceName)
                {
                    referenceName = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Chooses the view in BuildRenderTree. LoginAsync sets it before the wait and clears it on
        /// every return after the authorization request is built.
        /// </summary>
        bool loggingIn;
        bool IsLoggingIn
        {
            get { return loggingIn; }
            set
            {
                if (value != loggingIn)
                {
                    loggingIn = value;
                    OnPropertyChanged();
                }
            }
        }
        string loginEmail;
        string LoginEmail
        {
            get { return loginEmail; }
            set
            {
                if (value != loginEmail)
                {
                    loginEmail = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Updated by the list box. The add path selects the newly saved account, and delete resets
        /// this to null.
        /// </summary>
        string selectedAccount;
        string SelectedAccount
        {
            get { return selectedAccount; }
            set
            {
                if (value != selectedAccount)
                {
                    selectedAccount = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Refills AccountList from BingAdsOAuth.GetProfileNames and returns the first name without
        /// its leading '*', or null for an empty list. For example, ["*Acme", "Beta"] returns
        /// "Acme", and ["Beta"] returns "Beta".
        /// </summary>
        string LoadAccounts()
        {
            // Cleared first so repeated reloads after each action don't duplicate entries.
            AccountList.Clear();
            List<string> list = BingAdsOAuth.GetProfileNames();
            foreach (string item in list)
            {
                AccountList.Add(item);
            }
            if (list.Count > 0)
            {
                if (list[0].StartsWith('*'))
                    return list[0].Substring(1);
                else
                    return list[0];
            }
            return null;
        }
        #endregion
        #region MainWindow

        /// <summary>
        /// Saved accounts shown in the list
        /// </summary>
        ObservableCollection<string> AccountList
        {
            get;
            set;
        } = new ObservableCollection<string>();

        /// <summary>
        /// Starts at count 0 with a maximum of 1. WaitForLoginAsync waits on it, and
        /// OnLoginStepClick releases it only when the count is 0, because a release beyond the
        /// maximum throws SemaphoreFullException.
        /// </summary>
        SemaphoreSlim referenceSignal = new SemaphoreSlim(0, 1);

        /// <summary>
        /// Shared by LoginAsync, WaitForLoginAsync and both click handlers. WaitForLoginAsync
        /// replaces it with the dictionary returned by CompleteAuthorizationAsync, and later writes
        /// go into whichever dictionary is current.
        /// </summary>
        internal Dictionary<string, string> loginResult = new Dictionary<string, string>();

        /// <summary>
        /// Loads the accounts only on the first render. An exception from LoadAccounts is
        /// discarded, and the list keeps whatever was added before it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                IsBusy = true;
                try
                {
                    LoadAccounts();
                }
                catch
                {

                }
                IsBusy = false;
                // InvokeAsync runs StateHasChanged on the renderer's context, since this code
                // resumes after awaits.
                await InvokeAsync(StateHasChanged);
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
            }
        }
        /// <summary>
        /// Runs routines on the button
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public async Task OnAccountButtonClick(object tag)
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
                    // The using declaration disposes the scope when the inner try block exits. Its
                    // AebQxk token source is published in loginCancellation so the Cancel handlers
                    // can cancel the running login.
                    using var cancellation = new CancelScope(popup.AebQxk);
                    loginCancellation = cancellation.AebQxk;
                    // Add branch. The account name comes back under raldaDex.g[580], and an entry
                    // under raldaDex.g[47] carries an error or cancel message. For example, a
                    // token already cancelled makes LoginAsync return an empty dictionary, so the
                    // account stays null and Status becomes raldaDex.g[4852].
                    if (tag.Equals(raldaDex.g[4850]))
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
                        string account = null;
                        Dictionary<string, string> dict = await LoginAsync(null, LoginEmail, cancellation.AebQxk);
                        if (dict.ContainsKey(raldaDex.g[580]))
                            account = dict[raldaDex.g[580]];
                        if (dict.ContainsKey(raldaDex.g[47]))
                        {
                            Status = dict[raldaDex.g[47]];
                        }
                        else if (string.IsNullOrEmpty(account))
                        {
                            Status = raldaDex.g[4852];
                        }
                        else
                        {
                            // Only reached with a non-empty account name and no raldaDex.g[47]
                            // entry. The list is reloaded and the new account selected, and the
                            // email box is cleared for the next add.
                            BingAdsOAuth.SaveTokens(account, dict);
                            LoadAccounts();
                            SelectedAccount = account;
                            LoginEmail = null;
                        }
                        account = null;
                    }
                    else if (tag.Equals(raldaDex.g[4853]))
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            Status = raldaDex.g[4855];
                            // A return here still runs the outer finally block, which clears
                            // loginCancellation and IsBusy.
                            return;
                        }
                        // The leading '*' that a listed name may carry is stripped. For example,
                        // "*Acme" becomes "Acme".
                        string account = SelectedAccount.StartsWith('*') ? SelectedAccount.Substring(1) : SelectedAccount;
                        string email = raldaDex.AeX7v1b1b(BingAdsOAuth.GetValue(account + raldaDex.g[22]));
                        Dictionary<string, string> dict = await LoginAsync(account, email, cancellation.AebQxk);
                        if (dict.ContainsKey(raldaDex.g[47]))
                        {
                            Status = dict[raldaDex.g[47]];
                        }
                        else if (string.IsNullOrEmpty(account))
                        {
                            Status = raldaDex.g[4852];
                        }
                        else
                        {
                            // The tokens are saved under the same name, and the list is reloaded
                            // without changing the selection.
                            BingAdsOAuth.SaveTokens(account, dict);
                            LoadAccounts();
                        }
                        account = null;
                    }
                    else if (tag.Equals(raldaDex.g[4856]))
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            Status = raldaDex.g[4855];
                            return;
                        }
                        BingAdsOAuth.RemoveProfile(SelectedAccount);
                        LoadAccounts();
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
                        BingAdsOAuth.SetDefaultProfile(SelectedAccount);
                        LoadAccounts();
                    }
                }
                catch (Exception ex)
                {
                    // An exception replaces Status with its message and the "!Exception " prefix.
                    // StatusColor then falls to its last case.
                    if (Status != null)
                        Status = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the page never stays
                // stuck in the busy state.
                loginCancellation = null;
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
            }
        }
        /// <summary>
        /// Colour of the description in the header
        /// </summary>
        public string StatusColor
        {
            // Only an exact match with description gives raldaDex.g[4806], and only the waiting
            // text gives raldaDex.g[4807]. Any other text, such as an error message, gives
            // raldaDex.g[4808].
            get
            {
                if (Status == description)
                    return raldaDex.g[4806];
                else if (Status == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                else
                    return raldaDex.g[4808];
            }
        }
        /// <summary>
        /// Runs the routines of the footer buttons
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public async Task OnFooterClick(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                if (IsLoggingIn)
                {
                    // Writes the same cancel entry that OnLoginStepClick writes, then cancels
                    // loginCancellation so the waits on its token end.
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
                    // Outside a login, the popup's token is cancelled before the popup is closed
                    // through FinishPage.
                    if (popup.AebQxk != null && !popup.AebQxk.IsCancellationRequested)
                    {
                        popup.AebQxk.Cancel();
                    }
                    await popup.FinishPage();
                }
                return;
            }
            // Help and OK are ignored while busy.
            if (IsBusy)
                return;
            Status = description;
            // Opens the help page, whose address is built from helpTopic and raldaDex.Aevjqx.
            if (tag.Equals("Help"))
            {
                raldaDex.OpenUrl("https://help.connectors.example/function/"
                    + helpTopic
                    + raldaDex.Aevjqx);
            }
            else if (tag.Equals("OK"))
            {
                // OK finishes the page without cancelling the popup's token, unlike Cancel.
                await popup.FinishPage();
            }
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }
        /// <summary>
        /// Runs the routines of the login steps
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        async Task OnLoginStepClick(object tag)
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
            if (IsBusy)
                return;
            // An OK with an empty reference name is ignored, and WaitForLoginAsync keeps waiting.
            if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(ReferenceName))
            {
                // This value is provisional. After the wait, WaitForLoginAsync writes the trimmed
                // ReferenceName over it.
                if (loginResult.ContainsKey(raldaDex.g[580]))
                    loginResult[raldaDex.g[580]] = ReferenceName;
                else
                    loginResult.Add(raldaDex.g[580], ReferenceName);
                // Releasing only at count 0 keeps the semaphore within its maximum of 1 if OK is
                // clicked twice.
                if (referenceSignal != null && referenceSignal.CurrentCount == 0)
                    referenceSignal.Release();
                return;
            }
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }
        /// <summary>
        /// Clears loginResult, builds the authorization request and runs WaitForLoginAsync. It
        /// returns the current loginResult, which always holds either an entry under raldaDex.g[47]
        /// or the data from a completed authorization.
        /// </summary>
        async Task<Dictionary<string, string>> LoginAsync(string account, string email, CancellationTokenSource cts)
        {
            loginResult.Clear();
            // A null or already cancelled token source returns the cleared dictionary at once,
            // before the login view is shown.
            if (cts == null || cts.IsCancellationRequested)
                return loginResult;
            Dictionary<string, string> webService = BingAdsOAuth.BuildAuthorizationRequest();
            // The request must contain both raldaDex.g[46], the URL, and raldaDex.g[39]. Otherwise
            // an error entry is returned without opening the browser.
            if (!webService.ContainsKey(raldaDex.g[46]) || !webService.ContainsKey(raldaDex.g[39]))
            {
                loginResult.Add(raldaDex.g[47], raldaDex.g[4862]);
                IsLoggingIn = false;
                return loginResult;
            }
            // Removes the leading '*' that a listed name may carry, as the re-login branch already
            // does.
            if (account != null && account.StartsWith('*'))
            {
                account = account.Substring(1);
            }
            // The email is URL-encoded and appended to the value stored under raldaDex.g[46], so
            // the URL shown and opened below includes it.
            if (!String.IsNullOrEmpty(email))
                webService[raldaDex.g[46]] = webService[raldaDex.g[46]]
                    + raldaDex.g[4863]
                    + raldaDex.UrlEncode(email, BingAdsOAuth.TraceTraffic);
            try
            {
                // Switches to the login view before the wait, so the URL and step colours are
                // visible while the browser is open.
                IsLoggingIn = true;
                await WaitForLoginAsync(webService, account, email, cts);
            }
            catch (Exception ex)
            {
                // An exception drops any partial results and leaves only the error entry.
                loginResult.Clear();
                loginResult.Add(raldaDex.g[47], "!Exception " + raldaDex.g[4864]
                    + raldaDex.MessageSeparator
                    + ex?.Message);
            }
            // An empty result gets the same entry the Cancel handlers write, so the caller shows
            // that value as Status and saves nothing.
            if (loginResult.Count == 0)
            {
                loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
            }
            // Clearing this returns the page to the list view on success, failure and cancel
            // alike.
            IsLoggingIn = false;
            return loginResult;
        }
        /// <summary>
        /// The first phase marks the login step active, shows and opens the URL, and awaits
        /// CompleteAuthorizationAsync. The second phase resolves the account's reference name,
        /// either from the supplied account or, for a new account, through the reference-name step.
        /// </summary>
        async Task WaitForLoginAsync(Dictionary<string, string> webService, string account, string email, CancellationTokenSource cts)
        {
            if (cts == null || cts.IsCancellationRequested)
                return;
            string url = webService[raldaDex.g[46]];
            LoginStepColor = raldaDex.g[4860];
            IsLoginUrlEnabled = true;
            LoginUrl = url.ToString();
            ReferenceStepColor = raldaDex.g[4861];
            IsReferenceEnabled = false;
            if (!string.IsNullOrEmpty(account))
            {
                ReferenceName = account;
            }
            else
            {
                ReferenceName = null;
            }
            // The URL is opened before the re-render that shows the login view, and both happen
            // before the wait on CompleteAuthorizationAsync.
            raldaDex.OpenUrl(url.ToString());
            await InvokeAsync(StateHasChanged);
            // The returned dictionary replaces the shared loginResult, so the Cancel and OK
            // handlers write into it from here on.
            loginResult = await BingAdsOAuth.CompleteAuthorizationAsync(webService, cts);
            // An entry under raldaDex.g[47] marks the outcome as failed or cancelled. Callers show
            // its value as Status and save nothing, so the reference step is skipped.
            if (loginResult.ContainsKey(raldaDex.g[47]))
                return;
            // The colours swap so the reference step is active, and the URL box is disabled and
            // shows raldaDex.g[4865].
            LoginStepColor = raldaDex.g[4861];
            IsLoginUrlEnabled = false;
            LoginUrl = raldaDex.g[4865];
            ReferenceStepColor = raldaDex.g[4860];
            IsReferenceEnabled = true;
            // When an existing account is signed in again, its name is kept under raldaDex.g[580].
            // This returns before the semaphore wait, so only a new account waits for the
            // reference step.
            if (!string.IsNullOrEmpty(account))
            {
                if (loginResult.ContainsKey(raldaDex.g[580]))
                    loginResult[raldaDex.g[580]] = account;
                else
                    loginResult.Add(raldaDex.g[580], account);
                // The email is recorded under raldaDex.g[33] only when one was supplied.
                if (!string.IsNullOrEmpty(email))
                {
                    if (loginResult.ContainsKey(raldaDex.g[33]))
                        loginResult[raldaDex.g[33]] = email;
                    else
                        loginResult.Add(raldaDex.g[33], email);
                }
                return;
            }
            // For a new account the suggested reference name is the email typed in. Without one,
            // it comes from a claim in the token stored under raldaDex.g[4866].
            if (!string.IsNullOrEmpty(email))
            {
                if (loginResult.ContainsKey(raldaDex.g[33]))
                    loginResult[raldaDex.g[33]] = email;
                else
                    loginResult.Add(raldaDex.g[33], email);
                ReferenceName = email;
            }
            else
            {
                if (loginResult.ContainsKey(raldaDex.g[4866]))
                {
                    try
                    {
                        // Takes the value of the first claim whose type equals raldaDex.g[4867]. A
                        // token that cannot be read is ignored and the email stays empty.
                        foreach (Claim claim in new JsonWebTokenHandler().ReadJsonWebToken(loginResult[raldaDex.g[4866]]).Claims)
                        {
                            if (claim.Type == raldaDex.g[4867])
                            {
                                email = claim.Value;
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (!string.IsNullOrEmpty(email))
                {
                    if (loginResult.ContainsKey(raldaDex.g[33]))
                        loginResult[raldaDex.g[33]] = email;
                    else
                        loginResult.Add(raldaDex.g[33], email);
                    ReferenceName = email;
                }
            }
            // Falls back to raldaDex.g[181] when neither an email nor a claim gave a name.
            if (string.IsNullOrEmpty(ReferenceName))
                ReferenceName = raldaDex.g[181];
            try
            {
                // A semaphore whose count is still 1 from an earlier release is replaced, because
                // WaitAsync would otherwise return at once and skip the user's choice.
                if (referenceSignal != null && referenceSignal.CurrentCount == 1)
                    referenceSignal = new SemaphoreSlim(0, 1);
                // IsBusy is cleared during the wait so that OnLoginStepClick's busy check lets the
                // OK click through.
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                // Cancelling the token source throws OperationCanceledException. The empty catch
                // absorbs it, and the check after the wait turns it into the cancel entry.
                if (referenceSignal != null)
                    await referenceSignal.WaitAsync(cts.Token);
            }
            catch
            {
            }
            // Busy again while the caller saves the tokens and reloads the list.
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            if (cts == null || cts.IsCancellationRequested)
            {
                if (loginResult.ContainsKey(raldaDex.g[47]))
                    loginResult[raldaDex.g[47]] = raldaDex.g[48];
                else
                    loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
            }
            else if (!loginResult.ContainsKey(raldaDex.g[47]))
            {
                // The final name is ReferenceName trimmed, and it overwrites what OnLoginStepClick
                // stored. For example, "  Acme " becomes "Acme", and a name of only spaces becomes
                // raldaDex.g[181].
                account = ReferenceName?.Trim();
                if (string.IsNullOrWhiteSpace(account))
                    account = raldaDex.g[181];
                if (loginResult.ContainsKey(raldaDex.g[580]))
                    loginResult[raldaDex.g[580]] = account;
                else
                    loginResult.Add(raldaDex.g[580], account);
            }
        }
        #endregion
    }
}
