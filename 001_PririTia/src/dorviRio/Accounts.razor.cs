/*
 * A Blazor page, built by hand with RenderTreeBuilder, lists saved accounts and lets the user add
 * one, log in again to one, delete one or mark one as default through a browser login. After the
 * first render it fills SavedAccounts from BusinessProfileAccounts.GetAccountNames. Toolbar
 * buttons go through Ae2q2xg5y, which sets IsBusy, opens a PageActionScope whose token source
 * becomes loginCancellation, and calls LoginAsync, which hands the browser steps to RunLoginAsync.
 * RunLoginAsync waits on CompleteAuthorizationAsync and then on referenceNameSignal until
 * OnLoginButton releases it. Results travel in the shared AeQz9vQ dictionary, where an entry under
 * raldaDex.g[46] marks a failed or cancelled run and becomes the status text AeJVBq.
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
using SelectionMode = Syncfusion.Blazor.DropDowns.SelectionMode;
using Syncfusion.Blazor.Inputs;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.dorviRio
{
    /// <summary>
    /// The route makes the page reachable at this path; OnInitialized builds its lookup key for
    /// raldaDex.OpenPopups from the navigated URI, so any query string stays part of that key.
    /// </summary>
    [Route("/googlebusinessprofile/accounts")]
    public class Accounts : ComponentBase
    {
        /// <summary>
        /// Read only by the Help button in AejWYK, where it is placed between the fixed help
        /// address and raldaDex.Ae2v7zXQ.
        /// </summary>
        string helpTopic = raldaDex.g[6121];

        #region Settings
        /// <summary>
        /// AejWYK, Ae2q2xg5y and OnLoginButton reset the status to this text before acting, and
        /// AekJB5v compares against it to choose the status style.
        /// </summary>
        private static string DefaultStatus = "Accounts available in this connector";
        /// <summary>
        /// Status line shown in the header. It holds either DefaultStatus, a "!Exception " message,
        /// or the entry under raldaDex.g[46] from a login result. It is a plain auto-property, so a
        /// new value reaches the screen only on the next StateHasChanged.
        /// </summary>
        public string AeJVBq { get; set; } = DefaultStatus;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, and a null name raises nothing.
        /// This method does not call StateHasChanged, so the handlers below trigger renders
        /// themselves.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (propertyName != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Starts true so the spinner shows and the busy guards in the handlers ignore clicks until
        /// OnAfterRenderAsync has loaded the list.
        /// </summary>
        bool isBusy = true;
        internal bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Picks the inline style appended to the header status div: raldaDex.g[4834] for the
        /// default text, raldaDex.g[4835] for the waiting text, and raldaDex.g[4836] for anything
        /// else, such as an "!Exception" message.
        /// </summary>
        public string AekJB5v
        {
            get
            {
                if (AeJVBq == DefaultStatus)
                {
                    return raldaDex.g[4834];
                }
                if (AeJVBq == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.g[4835];
                }
                return raldaDex.g[4836];
            }
        }
        #endregion

        /// <summary>
        /// Stays an empty list unless OnInitialized finds this page in raldaDex.OpenPopups and
        /// copies popupWindow.AekJw2g into it.
        /// </summary>
        private List<string> popupValues = new List<string>();

        /// <summary>
        /// RunLoginAsync swaps LoginStepColor and ReferenceStepColor between raldaDex.g[4888] and
        /// raldaDex.g[4889] to mark which step is active; at the start, step one holds
        /// raldaDex.g[4888].
        /// </summary>
        string loginStepColor = raldaDex.g[4888];
        private string LoginStepColor
        {
            get { return loginStepColor; }
            // Each setter assigns and raises PropertyChanged only when the value really changes,
            // so setting the same value twice raises one event.
            set { if (value != loginStepColor) { loginStepColor = value; OnPropertyChanged(); } }
        }
        bool loginUrlEnabled = true;
        private bool LoginUrlEnabled
        {
            get { return loginUrlEnabled; }
            set { if (value != loginUrlEnabled) { loginUrlEnabled = value; OnPropertyChanged(); } }
        }
        /// <summary>
        /// Shown in step one so the user can open the address by hand. After a successful
        /// authorization RunLoginAsync replaces it with raldaDex.g[4892] and disables the box.
        /// </summary>
        string loginUrl;
        private string LoginUrl
        {
            get { return loginUrl; }
            set { if (value != loginUrl) { loginUrl = value; OnPropertyChanged(); } }
        }
        /// <summary>
        /// Bound two-way to the step-two text box. RunLoginAsync pre-fills it, and OnLoginButton
        /// copies it into AeQz9vQ under raldaDex.g[787] when OK is pressed.
        /// </summary>
        string referenceName;
        private string ReferenceName
        {
            get { return referenceName; }
            set { if (value != referenceName) { referenceName = value; OnPropertyChanged(); } }
        }
        string referenceStepColor = raldaDex.g[4889];
        private string ReferenceStepColor
        {
            get { return referenceStepColor; }
            set { if (value != referenceStepColor) { referenceStepColor = value; OnPropertyChanged(); } }
        }
        bool referenceNameEnabled = true;
        private bool ReferenceNameEnabled
        {
            get { return referenceNameEnabled; }
            set { if (value != referenceNameEnabled) { referenceNameEnabled = value; OnPropertyChanged(); } }
        }

        /// <summary>
        /// popupWindow and popupValues are set only when raldaDex.OpenPopups holds this page's path
        /// relative to the base URI.
        /// </summary>
        protected override void OnInitialized()
        {
            // String.Replace swaps every occurrence of the base URI with raldaDex.g[59], not only
            // the leading one.
            pagePath = Navigation.Uri.Replace(Navigation.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(pagePath))
            {
                popupWindow = raldaDex.OpenPopups[pagePath];
                popupValues = popupWindow.AekJw2g;
            }
        }
        private string pagePath;
        private PopupWindow popupWindow;

        /// <summary>
        /// The load runs once, after the first render; later renders return at once. An exception
        /// from LoadAccounts becomes status text instead of leaving the method. IsBusy is then
        /// cleared and StateHasChanged called, because the IsBusy setter does not re-render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
            {
                return;
            }
            IsBusy = true;
            try
            {
                // The first account name that LoadAccounts returns is not used here; only the
                // refilled SavedAccounts matters.
                LoadAccounts();
            }
            catch (Exception ex)
            {
                AeJVBq = "!Exception " + ex?.Message;
            }
            // When raldaDex.IsOnMainThread is false, the method awaits raldaDex.MainThreadContext
            // before touching IsBusy and rendering. The same step closes each handler below.
            if (!raldaDex.IsOnMainThread)
            {
                await raldaDex.MainThreadContext; // sync mode
            }
            IsBusy = false;
            StateHasChanged();
        }

        #region Layout
        /// <summary>
        /// Sequence numbers are fixed literals that Blazor's diff uses to match frames between
        /// renders, so each must stay unique and unchanged in its source position; new frames need
        /// new numbers, not renumbered ones. The layout is a header with title and status, a
        /// content area showing either the two login steps or the saved-account list, and a footer.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>GBP Accounts</b></div>\n");
            builder.OpenElement(5, "div");
            // The status div's style is the fixed alignment followed by whatever AekJB5v returns
            // for the current AeJVBq.
            builder.AddAttribute(6, "style", "align-self:center; " + AekJB5v);
            builder.AddContent(7, AeJVBq);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\n");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            // The spinner is added above either content branch rather than replacing it, so the
            // list or login steps stay visible while busy.
            if (IsBusy)
            {
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            // LoginAsync sets IsLoggingIn just before RunLoginAsync and clears it when done, so
            // this branch shows only while a login is running.
            if (IsLoggingIn)
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "ae-grid");
                builder.AddAttribute(14, "style", "grid-template-rows:auto auto auto auto 1fr;");
                builder.AddMarkupContent(15, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>\n");

                builder.OpenElement(16, "fieldset");
                builder.AddAttribute(17, "style", "grid-row:2;grid-column:1;background-color:" + LoginStepColor);
                builder.AddMarkupContent(18, "<legend>1. Opening a Browser Window</legend>\n");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "ae-grid");
                builder.AddAttribute(21, "style", "grid-template-rows:auto auto;");
                builder.AddMarkupContent(22, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>\n");
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "style", "grid-row:2;");
                // Value, ValueChanged and ValueExpression together are the expanded form of a
                // bind-Value; ValueChanged writes back through the property setter.
                builder.OpenComponent<SfTextBox>(25);
                builder.AddAttribute(26, "Enabled", LoginUrlEnabled);
                builder.AddAttribute(27, "Value", LoginUrl);
                builder.AddAttribute(28, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LoginUrl = value));
                builder.AddAttribute(29, "ValueExpression", (Expression<Func<string>>)(() => LoginUrl));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(30, "\n");

                builder.OpenElement(31, "fieldset");
                builder.AddAttribute(32, "style", "grid-row:3;grid-column:1;background-color:" + ReferenceStepColor);
                builder.AddMarkupContent(33, "<legend>2. Assigning a Reference Name</legend>\n");
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "ae-grid");
                builder.AddAttribute(36, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
                builder.AddMarkupContent(37, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>\n");
                builder.AddMarkupContent(38, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>\n");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "style", "grid-row:2;grid-column:2;");
                builder.OpenComponent<SfTextBox>(41);
                // Stays disabled until CompleteAuthorizationAsync succeeds and RunLoginAsync
                // enables it for step two.
                builder.AddAttribute(42, "Enabled", ReferenceNameEnabled);
                builder.AddAttribute(43, "Value", ReferenceName);
                builder.AddAttribute(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReferenceName = value));
                builder.AddAttribute(45, "ValueExpression", (Expression<Func<string>>)(() => ReferenceName));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(46, "\n");
                builder.OpenElement(47, "button");
                builder.AddAttribute(48, "class", "btn btn-secondary ae-green");
                builder.AddAttribute(49, "style", "grid-column:3; grid-row:2;");
                // OnLoginButton stores ReferenceName and releases referenceNameSignal only when
                // this tag equals raldaDex.g[4896] and the name is not empty.
                builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginButton("AccountLogin_LoginOK")));
                builder.AddMarkupContent(51, "OK");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(52, "\n");

                builder.OpenElement(53, "button");
                builder.AddAttribute(54, "class", "btn btn-secondary ae-red");
                builder.AddAttribute(55, "style", "grid-row:4;grid-column:1;justify-self:start;");
                builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginButton("AccountLogin_LoginCancel")));
                builder.AddMarkupContent(57, "Cancel Login");
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "ae-grid");
                builder.AddAttribute(60, "style", "grid-template-rows:auto auto auto auto 1fr;");
                builder.OpenElement(61, "button");
                builder.AddAttribute(62, "style", "grid-row:1;align-self: center;");
                builder.AddAttribute(63, "class", "ae-button-googlelogin");
                builder.AddAttribute(64, "title", "add");
                // Each toolbar button passes a tag string to Ae2q2xg5y, which compares it with its
                // own raldaDex.g entries to pick the action.
                builder.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Ae2q2xg5y("AccountAdd")));
                builder.CloseElement();
                builder.AddMarkupContent(66, "\n");

                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "class", "ae-grid0");
                builder.AddAttribute(69, "style", "grid-row:2;grid-template-columns: 1fr auto auto auto auto;");
                builder.AddMarkupContent(70, "<div style=\"grid-column:1;\"><b>Saved Accounts</b></div>\n");
                builder.OpenElement(71, "button");
                builder.AddAttribute(72, "style", "grid-column:3;align-self: center;");
                builder.AddAttribute(73, "class", "ae-button-heartempty");
                builder.AddAttribute(74, "title", "favorite");
                builder.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Ae2q2xg5y("AccountDefault")));
                builder.CloseElement();
                builder.AddMarkupContent(76, "\n");
                builder.OpenElement(77, "button");
                builder.AddAttribute(78, "style", "grid-column:4;align-self: center;");
                builder.AddAttribute(79, "class", "ae-button-refresh");
                builder.AddAttribute(80, "title", "refresh");
                builder.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Ae2q2xg5y("AccountRefresh")));
                builder.CloseElement();
                builder.AddMarkupContent(82, "\n");
                builder.OpenElement(83, "button");
                builder.AddAttribute(84, "style", "grid-column:5;align-self: center;");
                builder.AddAttribute(85, "class", "ae-button-delete");
                builder.AddAttribute(86, "title", "delete");
                builder.AddAttribute(87, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Ae2q2xg5y("AccountDelete")));
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(88, "\n");

                builder.OpenElement(89, "div");
                builder.AddAttribute(90, "style", "grid-row:3;");
                builder.OpenComponent<SfListBox<string, string>>(91);
                // The same SavedAccounts instance goes in on every render, because LoadAccounts
                // clears and refills it in place.
                builder.AddAttribute(92, "DataSource", (IEnumerable<string>)SavedAccounts);
                builder.AddAttribute(93, "Height", "300px");
                builder.AddAttribute(94, "Value", SelectedAccount);
                builder.AddAttribute(95, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAccount = value));
                builder.AddAttribute(96, "ValueExpression", (Expression<Func<string>>)(() => SelectedAccount));
                builder.AddAttribute(97, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<ListBoxSelectionSettings>(98);
                    // Single selection keeps SelectedAccount to one name, which re-login, delete
                    // and default each act on.
                    content.AddAttribute(99, "Mode", SelectionMode.Single);
                    content.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(100, "\n");

            builder.OpenElement(101, "div");
            builder.AddAttribute(102, "class", "aewiz-footer");
            builder.OpenElement(103, "button");
            builder.AddAttribute(104, "class", "btn btn-secondary");
            builder.AddAttribute(105, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AejWYK("Help")));
            builder.AddContent(106, "Help");
            builder.CloseElement();
            builder.AddMarkupContent(107, "\n");
            builder.OpenComponent<SfTextBox>(108);
            builder.AddAttribute(109, "Placeholder", "notes");
            builder.AddAttribute(110, "Value", Notes);
            builder.AddAttribute(111, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddAttribute(112, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(113, "\n");
            builder.AddMarkupContent(114, "<div style>* required</div>");
            // While a login runs the footer shows no OK or Cancel; the step-one Cancel Login
            // button is the way out.
            if (!IsLoggingIn)
            {
                builder.OpenElement(115, "button");
                builder.AddAttribute(116, "class", "btn btn-success");
                builder.AddAttribute(117, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AejWYK("OK")));
                builder.AddContent(118, "OK");
                builder.CloseElement();
                builder.AddMarkupContent(119, "\n");
                builder.OpenElement(120, "button");
                builder.AddAttribute(121, "class", "btn btn-secondary");
                builder.AddAttribute(122, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AejWYK("Cancel")));
                builder.AddContent(123, "Cancel");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        #endregion

        #region Login
        bool loggingIn;
        private bool IsLoggingIn
        {
            get { return loggingIn; }
            set { if (value != loggingIn) { loggingIn = value; OnPropertyChanged(); } }
        }
        [Inject] NavigationManager Navigation { get; set; }
        /// <summary>
        /// Shared result of a login. LoginAsync clears it at the start, RunLoginAsync replaces it
        /// with the CompleteAuthorizationAsync result, and the cancel paths in OnLoginButton and
        /// AejWYK write raldaDex.g[47] under raldaDex.g[46] into whichever instance is current.
        /// </summary>
        internal Dictionary<string, string> AeQz9vQ = new Dictionary<string, string>();
        /// <summary>
        /// Set by Ae2q2xg5y to the scope's token source for one action and cleared in its finally.
        /// The cancel buttons cancel it only while it is set and not already cancelled.
        /// </summary>
        CancellationTokenSource loginCancellation;
        /// <summary>
        /// Returns the AeQz9vQ field as it stands at the end, which RunLoginAsync may have
        /// replaced. An authorization request missing either raldaDex.g[45] or raldaDex.g[38] ends
        /// the run with raldaDex.g[4890] under raldaDex.g[46] and opens no browser.
        /// </summary>
        private async Task<Dictionary<string, string>> LoginAsync(string accountName, string accountKey, CancellationTokenSource cts)
        {
            AeQz9vQ.Clear();
            // A null or already cancelled source returns the cleared, empty dictionary before the
            // empty-result check below. In Ae2q2xg5y's add branch that result has neither key, so
            // the status becomes raldaDex.g[4880].
            if (cts == null || cts.IsCancellationRequested)
            {
                return AeQz9vQ;
            }
            Dictionary<string, string> settings = BusinessProfileAccounts.BuildAuthorizationRequest();
            if (!settings.ContainsKey(raldaDex.g[45]) || !settings.ContainsKey(raldaDex.g[38]))
            {
                AeQz9vQ.Add(raldaDex.g[46], raldaDex.g[4890]);
                IsLoggingIn = false;
                return AeQz9vQ;
            }
            // Names from GetAccountNames may carry a leading '*', which is dropped here: "*Shop"
            // becomes "Shop".
            if (accountName != null && accountName.StartsWith('*'))
            {
                accountName = accountName.Substring(1);
            }
            if (!string.IsNullOrEmpty(accountKey))
            {
                // A stored key extends the login address: address A becomes A + raldaDex.g[4891] +
                // the key URL-encoded with BusinessProfileAccounts.UrlEncodeOption.
                settings[raldaDex.g[45]] = settings[raldaDex.g[45]] + raldaDex.g[4891] + raldaDex.UrlEncode(accountKey, BusinessProfileAccounts.UrlEncodeOption);
            }
            try
            {
                IsLoggingIn = true;
                await RunLoginAsync(settings, accountName, accountKey, cts);
            }
            catch (Exception ex)
            {
                // Clearing first drops any tokens gathered before the exception, so the caller
                // sees only the error entry and saves nothing.
                AeQz9vQ.Clear();
                AeQz9vQ.Add(raldaDex.g[46], "!Exception " + raldaDex.g[3932] + raldaDex.MessageSeparator + ex?.Message);
            }
            // An empty result gets raldaDex.g[47] under raldaDex.g[46], so an empty dictionary
            // never leaves this point.
            if (AeQz9vQ.Count == 0)
            {
                AeQz9vQ.Add(raldaDex.g[46], raldaDex.g[47]);
            }
            // Switching IsLoggingIn off brings back the account list on the next render, which the
            // caller triggers.
            IsLoggingIn = false;
            return AeQz9vQ;
        }
        /// <summary>
        /// Resets step one, opens the login address, renders, then awaits
        /// CompleteAuthorizationAsync with cts. On success it marks step two active and records the
        /// name and key in AeQz9vQ. A run for a saved account returns right after that; a new
        /// account gets a suggested reference name and waits on referenceNameSignal before taking
        /// the typed name.
        /// </summary>
        private async Task RunLoginAsync(Dictionary<string, string> settings, string accountName, string accountKey, CancellationTokenSource cts)
        {
            if (cts == null || cts.IsCancellationRequested)
            {
                return;
            }
            string loginAddress = settings[raldaDex.g[45]];
            LoginStepColor = raldaDex.g[4888];
            LoginUrlEnabled = true;
            // ToString on a string returns the same string.
            LoginUrl = loginAddress.ToString();
            ReferenceStepColor = raldaDex.g[4889];
            // The reference name cannot be edited before authorization completes.
            ReferenceNameEnabled = false;
            if (!string.IsNullOrEmpty(accountName))
            {
                ReferenceName = accountName;
            }
            else
            {
                ReferenceName = null;
            }
            // The address in the step-one box is the same one passed to raldaDex.AexWk1z, so the
            // user can open it by hand.
            raldaDex.AexWk1z(loginAddress.ToString());
            // InvokeAsync runs the render on the component's dispatcher, because this method may
            // continue on another thread after the ConfigureAwait(false) awaits below.
            await InvokeAsync(StateHasChanged);
            // ConfigureAwait(false) lets the code after this await continue off the component's
            // context, which is why later renders here go through InvokeAsync.
            AeQz9vQ = await BusinessProfileAccounts.CompleteAuthorizationAsync(settings, cts).ConfigureAwait(false);
            // An entry under raldaDex.g[46] ends the run here. LoginAsync returns that entry to
            // the caller, which shows it as the status.
            if (AeQz9vQ.ContainsKey(raldaDex.g[46]))
            {
                return;
            }
            // Step one is shown as done and step two as active from here on, whichever path
            // follows.
            LoginStepColor = raldaDex.g[4889];
            LoginUrlEnabled = false;
            LoginUrl = raldaDex.g[4892];
            ReferenceStepColor = raldaDex.g[4888];
            ReferenceNameEnabled = true;
            // A re-login of a saved account writes the given name and key into the result and
            // returns without waiting, keeping the name the account already has.
            if (!string.IsNullOrEmpty(accountName))
            {
                if (AeQz9vQ.ContainsKey(raldaDex.g[787]))
                {
                    AeQz9vQ[raldaDex.g[787]] = accountName;
                }
                else
                {
                    AeQz9vQ.Add(raldaDex.g[787], accountName);
                }
                if (!string.IsNullOrEmpty(accountKey))
                {
                    if (AeQz9vQ.ContainsKey(raldaDex.g[32]))
                    {
                        AeQz9vQ[raldaDex.g[32]] = accountKey;
                    }
                    else
                    {
                        AeQz9vQ.Add(raldaDex.g[32], accountKey);
                    }
                }
                return;
            }
            // For a new login, the account key doubles as the suggested reference name. Without a
            // key, one is obtained through GetUserInfoAsync from the login result.
            if (!string.IsNullOrEmpty(accountKey))
            {
                if (AeQz9vQ.ContainsKey(raldaDex.g[32]))
                {
                    AeQz9vQ[raldaDex.g[32]] = accountKey;
                }
                else
                {
                    AeQz9vQ.Add(raldaDex.g[32], accountKey);
                }
                ReferenceName = accountKey;
            }
            else
            {
                accountKey = await BusinessProfileAccounts.GetUserInfoAsync(AeQz9vQ, cts).ConfigureAwait(false);
                if (!string.IsNullOrEmpty(accountKey))
                {
                    if (AeQz9vQ.ContainsKey(raldaDex.g[32]))
                    {
                        AeQz9vQ[raldaDex.g[32]] = accountKey;
                    }
                    else
                    {
                        AeQz9vQ.Add(raldaDex.g[32], accountKey);
                    }
                    ReferenceName = accountKey;
                }
            }
            // Empty names fall back to raldaDex.g[177], so the step-two box never opens blank.
            if (string.IsNullOrEmpty(ReferenceName))
            {
                ReferenceName = raldaDex.g[177];
            }
            try
            {
                // A count of 1 would let the wait below pass at once, so a fresh semaphore at
                // count 0 replaces it.
                if (referenceNameSignal != null && referenceNameSignal.CurrentCount == 1)
                {   // just in case
                    referenceNameSignal = new SemaphoreSlim(0, 1);
                }
                if (!raldaDex.IsOnMainThread)
                {
                    await raldaDex.MainThreadContext; // sync mode
                }
                // IsBusy must be false during the wait, because OnLoginButton ignores the OK
                // button while IsBusy is true.
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (referenceNameSignal != null)
                {
                    // The wait ends either when OnLoginButton releases the semaphore or when cts
                    // is cancelled; the cancellation exception is caught by the empty catch and
                    // handled by the checks below.
                    await referenceNameSignal.WaitAsync(cts.Token);
                }
            }
            catch { }
            finally
            {
                // IsBusy goes back to true however the wait ends, so Ae2q2xg5y stays the one that
                // clears it when the action finishes.
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }
            // A cancelled run always leaves raldaDex.g[47] under raldaDex.g[46]. Callers then show
            // it as status and do not save the account.
            if (cts == null || cts.IsCancellationRequested)
            {
                if (AeQz9vQ.ContainsKey(raldaDex.g[46]))
                {
                    AeQz9vQ[raldaDex.g[46]] = raldaDex.g[47];
                }
                else
                {
                    AeQz9vQ.Add(raldaDex.g[46], raldaDex.g[47]);
                }
                return;
            }
            // The typed name is trimmed. A name that is only whitespace falls back to
            // raldaDex.g[177], the same fallback as before the wait.
            if (!AeQz9vQ.ContainsKey(raldaDex.g[46]))
            {
                // For example, "  Acme  " is stored as "Acme".
                accountName = ReferenceName?.Trim();
                if (string.IsNullOrWhiteSpace(accountName))
                {
                    accountName = raldaDex.g[177];
                }
                if (AeQz9vQ.ContainsKey(raldaDex.g[787]))
                {
                    AeQz9vQ[raldaDex.g[787]] = accountName;
                }
                else
                {
                    AeQz9vQ.Add(raldaDex.g[787], accountName);
                }
            }
        }

        /// <summary>
        /// Tags arrive as object and are matched with Equals against raldaDex.g entries.
        /// </summary>
        private async Task OnLoginButton(object tag)
        {
            AeJVBq = DefaultStatus;
            // The cancel tag is checked before the IsBusy guard, so it works while IsBusy is true,
            // as it is during CompleteAuthorizationAsync. It marks the result cancelled and
            // cancels loginCancellation, which ends RunLoginAsync's awaits.
            if (tag.Equals(raldaDex.g[4895]))
            {
                if (AeQz9vQ.ContainsKey(raldaDex.g[46]))
                {
                    AeQz9vQ[raldaDex.g[46]] = raldaDex.g[47];
                }
                else
                {
                    AeQz9vQ.Add(raldaDex.g[46], raldaDex.g[47]);
                }
                if (loginCancellation != null && !loginCancellation.IsCancellationRequested)
                {
                    loginCancellation.Cancel();
                }
                return;
            }
            if (IsBusy)
            {
                return;
            }
            // With an empty ReferenceName, OK does nothing and the wait in RunLoginAsync goes on.
            if (tag.Equals(raldaDex.g[4896]) && !string.IsNullOrEmpty(ReferenceName))
            {
                if (AeQz9vQ.ContainsKey(raldaDex.g[787]))
                {
                    AeQz9vQ[raldaDex.g[787]] = ReferenceName;
                }
                else
                {
                    AeQz9vQ.Add(raldaDex.g[787], ReferenceName);
                }
                // Release only at count 0, because a second OK click would push the semaphore past
                // its maximum of 1 and throw SemaphoreFullException.
                if (referenceNameSignal != null && referenceNameSignal.CurrentCount == 0)
                {
                    referenceNameSignal.Release();
                }
                return;
            }
            if (!raldaDex.IsOnMainThread)
            {
                await raldaDex.MainThreadContext; // sync mode
            }
        }
        #endregion

        /// <summary>
        /// Holds the list entry as shown, including any leading '*'. Ae2q2xg5y uses it unchanged
        /// for the key lookup, SaveTokens, RemoveAccount and SetDefaultAccount, while LoginAsync
        /// strips the '*' from its own copy.
        /// </summary>
        string selectedAccount;
        private string SelectedAccount
        {
            get { return selectedAccount; }
            set { if (value != selectedAccount) { selectedAccount = value; OnPropertyChanged(); } }
        }

        string[] selectedItems;
        private string[] SelectedItems
        {
            get { return selectedItems; }
            set { if (value != selectedItems) { selectedItems = value; OnPropertyChanged(); } }
        }
        string notes;
        private string Notes
        {
            get { return notes; }
            set { if (value != notes) { notes = value; OnPropertyChanged(); } }
        }

        #region Manage Accounts
        /// <summary>
        /// Refills SavedAccounts and returns the first name without a leading '*', or null for an
        /// empty list. For ["*Main", "Other"] it returns "Main".
        /// </summary>
        private string LoadAccounts()
        {
            SavedAccounts.Clear();
            List<string> accountNames = BusinessProfileAccounts.GetAccountNames();
            foreach (string s in accountNames)
            {
                SavedAccounts.Add(s);
            }
            if (accountNames.Count > 0)
            {
                if (accountNames[0].StartsWith('*'))
                {
                    return accountNames[0].Substring(1);
                }
                else
                {
                    return accountNames[0];
                }
            }
            return null;
        }
        #endregion

        private SemaphoreSlim referenceNameSignal = new SemaphoreSlim(0, 1);
        #region Buttons
        /// <summary>
        /// Handles the footer Help, OK and Cancel buttons; the busy guard applies only to Help and
        /// OK.
        /// </summary>
        public async Task AejWYK(object tag)
        {
            // Cancel is handled before the IsBusy guard for the same reason. During a login it
            // only cancels the login and leaves the popup open; otherwise it cancels the popup's
            // token and then calls FinishPage.
            if (tag.Equals("Cancel"))
            {
                if (IsLoggingIn)
                {
                    if (AeQz9vQ.ContainsKey(raldaDex.g[46]))
                    {
                        AeQz9vQ[raldaDex.g[46]] = raldaDex.g[47];
                    }
                    else
                    {
                        AeQz9vQ.Add(raldaDex.g[46], raldaDex.g[47]);
                    }
                    if (loginCancellation != null && !loginCancellation.IsCancellationRequested)
                    {
                        loginCancellation.Cancel();
                    }
                    return;
                }
                // The popup's token is cancelled only if present and not already cancelled, and
                // FinishPage then runs either way.
                if (popupWindow.Ae6vGJ3g != null && !popupWindow.Ae6vGJ3g.IsCancellationRequested)
                {
                    popupWindow.Ae6vGJ3g.Cancel();
                }
                await popupWindow.FinishPage();
                return;
            }
            if (IsBusy)
            {
                return;
            }
            AeJVBq = DefaultStatus;
            // Help, like OK, runs only after the status reset above and never while busy.
            if (tag.Equals("Help"))
            {
                // The help address is built from helpTopic plus raldaDex.Ae2v7zXQ and opened
                // through raldaDex.AexWk1z, the same call that opens the login URL.
                raldaDex.AexWk1z("https://help.priritia.com/function/" + helpTopic + raldaDex.Ae2v7zXQ);
            }
            else if (tag.Equals("OK"))
            {
                // OK hands control to popupWindow.FinishPage with no arguments.
                await popupWindow.FinishPage();
            }
            if (!raldaDex.IsOnMainThread)
            {
                await raldaDex.MainThreadContext; // sync mode
            }
        }

        /// <summary>
        /// Runs the toolbar actions one at a time: the busy guard drops clicks while another action
        /// runs. Each run renders the spinner, opens a PageActionScope built from
        /// popupWindow.Ae6vGJ3g, logs usage, dispatches on the tag, and always clears
        /// loginCancellation, IsBusy and the spinner at the end.
        /// </summary>
        public async Task Ae2q2xg5y(object tag)
        {
            if (IsBusy)
            {
                return;
            }
            AeJVBq = DefaultStatus;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // Yields for 50 ms after the busy render is queued, before any work starts.
            await Task.Delay(50);
            try
            {
                // The using block disposes the scope when the action ends, whether it returns
                // normally or throws, before the finally clears loginCancellation.
                using (PageActionScope loginScope = new PageActionScope(popupWindow.Ae6vGJ3g))
                {
                    loginCancellation = loginScope.Ae6vGJ3g;
                    if (tag.Equals(raldaDex.g[4878]))
                    {
                        raldaDex.usageLog.Add(raldaDex.g[4879]);
                        string accountName = null;
                        Dictionary<string, string> result = await LoginAsync(null, null, loginCancellation);
                        // The name comes only from the result under raldaDex.g[787]. An entry
                        // under raldaDex.g[46] wins over saving, a result without a name sets
                        // raldaDex.g[4880], and only otherwise are the tokens saved and the list
                        // reloaded.
                        if (result.ContainsKey(raldaDex.g[787]))
                        {
                            accountName = result[raldaDex.g[787]];
                        }
                        if (result.ContainsKey(raldaDex.g[46]))
                        {
                            AeJVBq = result[raldaDex.g[46]];
                        }
                        else if (string.IsNullOrEmpty(accountName))
                        {
                            AeJVBq = raldaDex.g[4880];
                        }
                        else
                        {
                            BusinessProfileAccounts.SaveTokens(accountName, result);
                            LoadAccounts();
                        }
                        accountName = null;
                    }
                    else if (tag.Equals(raldaDex.g[4881]))
                    {
                        raldaDex.usageLog.Add(raldaDex.g[4882]);
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            AeJVBq = raldaDex.g[4883];
                        }
                        else
                        {
                            string accountName = SelectedAccount;
                            // The stored value read under accountName + raldaDex.g[20] is passed
                            // through raldaDex.Ae2xkXj before it becomes the account key for
                            // LoginAsync.
                            string accountKey = raldaDex.Ae2xkXj(BusinessProfileAccounts.GetValue(accountName + raldaDex.g[20]));
                            Dictionary<string, string> result = await LoginAsync(accountName, accountKey, loginCancellation);
                            if (result.ContainsKey(raldaDex.g[46]))
                            {
                                AeJVBq = result[raldaDex.g[46]];
                            }
                            else if (string.IsNullOrEmpty(accountName))
                            {
                                AeJVBq = raldaDex.g[4880];
                            }
                            else
                            {
                                // Tokens are saved under the selected list entry, not under the
                                // name the login result carries.
                                BusinessProfileAccounts.SaveTokens(accountName, result);
                                LoadAccounts();
                            }
                            accountName = null;
                        }
                    }
                    else if (tag.Equals(raldaDex.g[4884]))
                    {
                        raldaDex.usageLog.Add(raldaDex.g[4885]);
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            AeJVBq = raldaDex.g[4883];
                        }
                        else
                        {
                            // The selection is cleared after reloading because the removed name no
                            // longer exists in SavedAccounts.
                            BusinessProfileAccounts.RemoveAccount(SelectedAccount);
                            LoadAccounts();
                            SelectedAccount = null;
                        }
                    }
                    else if (tag.Equals(raldaDex.g[4886]))
                    {
                        raldaDex.usageLog.Add(raldaDex.g[4887]);
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            AeJVBq = raldaDex.g[4883];
                        }
                        else
                        {
                            // The list is reloaded so it shows the account names as
                            // GetAccountNames returns them after the change.
                            BusinessProfileAccounts.SetDefaultAccount(SelectedAccount);
                            LoadAccounts();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message replaces the status only when AeJVBq is not null.
                if (AeJVBq != null)
                {
                    AeJVBq = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Clearing it here means a cancel pressed after the action ended finds no token
                // source to cancel.
                loginCancellation = null;
            }
            if (!raldaDex.IsOnMainThread)
            {
                await raldaDex.MainThreadContext; // sync mode
            }
            IsBusy = false;
            StateHasChanged();
        }
        #endregion
        ObservableCollection<string> ExtraAccounts { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Data source of the list box; LoadAccounts clears and refills this one instance instead
        /// of assigning a new collection.
        /// </summary>
        ObservableCollection<string> SavedAccounts { get; set; } = new ObservableCollection<string>();
    }
}
