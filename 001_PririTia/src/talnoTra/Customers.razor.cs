/*
 * Blazor dialog for choosing a Microsoft Ads login profile. It finds its popup host entry through
 * the page URI. On first render it loads the profile names and applies any incoming parameters.
 * From there the user can add a profile with a browser login, refresh or delete the selected
 * profile, or pick a cell reference. On OK, the choice and the notes are packed into "set
 * name=value" strings and handed to po.popResult. A login runs OnAccount → Pop_ExecuteLogin →
 * Execute_WebView, which blocks on loginSignal until OnLogin releases it or the token is
 * cancelled. IsBusy gates the handlers, while popResults and cancellationTokenSource carry login
 * state between the async flow and the button clicks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
using Microsoft.IdentityModel.JsonWebTokens;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.talnoTra
{
    [Route("/bingads/customers")]
    public class Customers : ComponentBase
    {
        /// <summary>
        /// Parameters travel as ParmPrefix + name + ParmSeparator + value, e.g. "set x=42". The
        /// Pop_*Parm helpers match that prefix and take everything after the first '='.
        /// </summary>
        private const char ParmSeparator = '=';
        private const string ParmPrefix = "set ";

        /// <summary>
        /// Supplies Uri and BaseUri, from which OnInitialized derives the key that finds this
        /// dialog's popup entry.
        /// </summary>
        [Inject]
        NavigationManager nm { get; set; }
        [Inject] Syncfusion.Blazor.Popups.SfDialogService DialogService { get; set; }

        /// <summary>
        /// Key into raldaDex.popups, computed once in OnInitialized.
        /// </summary>
        private string wptab;
        /// <summary>
        /// Popup host entry. It supplies the cancellation source, cell selection and resolution,
        /// and closing, and it receives popResult. It stays null when raldaDex.popups has no entry
        /// for wptab.
        /// </summary>
        PopupWindow po;
        /// <summary>
        /// Profile name used for the result. Where it comes from the dropdown or the defaults, its
        /// leading '*' marker is stripped; it is also set from incoming parameters and by the login
        /// handlers.
        /// </summary>
        private string cLogin;
        private string loginEmail;
        private string account;
        private string accountValue;
        /// <summary>
        /// Non-null only while OnAccount runs. It holds that operation's source so the Cancel
        /// buttons in OnSubmit and OnLogin can stop a login that is waiting in Execute_WebView.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private string wpnotes;
        private bool isAuthenticating;
        private string loginUrl;
        private string wpname;
        /// <summary>
        /// Starts false, so the reference-name box stays disabled until Execute_WebView enables it
        /// after authorization succeeds.
        /// </summary>
        private bool referenceEnabled;

        public Customers()
        {
        }

        /// <summary>
        /// Starts true, so the spinner shows and OnAccount, OnLogin's OK path and the non-cancel
        /// OnSubmit paths ignore clicks until the first OnAfterRenderAsync finishes.
        /// </summary>
        bool isBusy = true;
        /// <summary>
        /// Working parameter list. OnInitialized takes the popup's list, Pop_InitializeParameters
        /// replaces and then clears it, and Pop_CommitParameters rebuilds it as the result.
        /// </summary>
        List<string> popArgs = new List<string>();
        List<string> popTransform = new List<string>();

        /// <summary>
        /// Status line shown in the header. It starts as the static description text, since static
        /// fields are initialised before instance initialisers run, and id_class styles it by
        /// comparing against that text. Exceptions are written here with the prefix "!Exception ".
        /// </summary>
        public string Description { get; set; } = description;


        /// <summary>
        /// Profile names from BingAdsOAuth.GetProfileNames, bound as the dropdown's data source.
        /// Pop_MetricsNames refills it after every add, refresh or delete.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> metrics { get; set; } = new System.Collections.ObjectModel.ObservableCollection<string>();

        /// <summary>
        /// These two step colours start as the values Execute_WebView sets for the browser phase.
        /// Once authorization succeeds, it swaps them so the reference-name fieldset takes the
        /// other colour.
        /// </summary>
        private string browserStepColor = raldaDex.g[4860];
        private bool loginUrlEnabled = true;
        private string referenceStepColor = raldaDex.g[4861];
        /// <summary>
        /// Starts at count 0 with a maximum of 1. Execute_WebView waits on it after authorization,
        /// and OnLogin releases it when the user confirms a reference name. Releasing while the
        /// count is already 1 would throw SemaphoreFullException, hence the CurrentCount checks on
        /// both sides.
        /// </summary>
        private SemaphoreSlim loginSignal = new SemaphoreSlim(0, 1);
        /// <summary>
        /// Results of the current login. Pop_ExecuteLogin clears it and Execute_WebView replaces it
        /// with the authorization result, while OnLogin and OnSubmit write into it from button
        /// clicks. A value under raldaDex.g[47] marks failure or cancellation and carries the
        /// message.
        /// </summary>
        internal Dictionary<string, string> popResults = new Dictionary<string, string>();

        /// <summary>
        /// Default header text; the handlers reset Description to it before each action, and
        /// id_class treats it as the neutral state.
        /// </summary>
        static string description = "Get the list of customers for a selected login account";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses the caller's member name when none is passed; the setters here pass nameof
        /// explicitly. A null name raises nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Unlike the other properties in this class, this setter notifies on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        internal bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Sequence numbers are fixed per source position, as Blazor's diffing expects. Elements in
        /// both branches therefore keep distinct numbers, and new elements need new unique numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            // header with the status line
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Microsoft Ads Customers</b></div>\r\n        ");
            builder.OpenElement(5, "div");
            // id_class returns a style fragment appended after "align-self:center;", chosen by
            // what Description currently holds.
            builder.AddAttribute(6, "style", "align-self:center;" + id_class);
            builder.AddContent(7, Description);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n\r\n    ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            // The spinner is drawn in addition to the content below, not in place of it.
            if (IsBusy)
            {
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            // Login view, shown between Pop_ExecuteLogin setting IsAuthenticate and clearing it
            // again.
            if (IsAuthenticate)
            {
                // browser login in progress
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "ae-grid");
                builder.AddAttribute(14, "style", "grid-template-rows:auto auto auto auto 1fr;");
                builder.AddMarkupContent(15, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>\r\n                \r\n                ");

                builder.OpenElement(16, "fieldset");
                builder.AddAttribute(17, "style", "grid-row:2;grid-column:1;background-color:" + BrowserStepColor);
                builder.AddMarkupContent(18, "<legend>1. Opening a Browser Window</legend>\r\n                    ");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "ae-grid");
                builder.AddAttribute(21, "style", "grid-template-rows:auto auto;");
                builder.AddMarkupContent(22, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>\r\n                        ");
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "style", "grid-row:2;");
                builder.OpenComponent<SfTextBox>(25);
                // LoginUrl is bound two-way, so the authorization URL can be copied by hand when
                // no browser appears. After success, Execute_WebView disables the box and replaces
                // its text.
                builder.AddComponentParameter(26, "Enabled", LoginUrlEnabled);
                builder.AddComponentParameter(27, "Value", LoginUrl);
                builder.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LoginUrl = value));
                builder.AddComponentParameter(29, "ValueExpression", (Expression<Func<string>>)(() => LoginUrl));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(30, "\r\n                ");

                builder.OpenElement(31, "fieldset");
                builder.AddAttribute(32, "style", "grid-row:3;grid-column:1;background-color:" + ReferenceStepColor);
                builder.AddMarkupContent(33, "<legend>2. Assigning a Reference Name</legend>\r\n                    ");
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "ae-grid");
                builder.AddAttribute(36, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
                builder.AddMarkupContent(37, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>\r\n                        ");
                builder.AddMarkupContent(38, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>\r\n                        ");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "style", "grid-row:2;grid-column:2;");
                builder.OpenComponent<SfTextBox>(41);
                builder.AddComponentParameter(42, "Enabled", ReferenceEnabled);
                // Whatever is typed here becomes the profile name once OK is pressed, after
                // Execute_WebView trims it.
                builder.AddComponentParameter(43, "Value", reference);
                builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => reference = value));
                builder.AddComponentParameter(45, "ValueExpression", (Expression<Func<string>>)(() => reference));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(46, "\r\n                        ");
                builder.OpenElement(47, "button");
                builder.AddAttribute(48, "class", "btn btn-secondary ae-green");
                builder.AddAttribute(49, "style", "grid-column:3; grid-row:2;");
                // OK and Cancel Login both go through OnLogin with these tag strings, which
                // OnLogin compares against raldaDex.g entries.
                builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLogin("AccountLogin_LoginOK")));
                builder.AddMarkupContent(51, "\r\n                            OK\r\n                        ");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(52, "\r\n                ");

                builder.OpenElement(53, "button");
                builder.AddAttribute(54, "class", "btn btn-secondary ae-red");
                builder.AddAttribute(55, "style", "grid-row:4;grid-column:1;justify-self:start;");
                builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLogin("AccountLogin_LoginCancel")));
                builder.AddMarkupContent(57, "\r\n                    Cancel Login\r\n                ");
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // login account selection
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "ae-grid");
                builder.AddAttribute(60, "style", "grid-template-columns:1fr;grid-template-rows:auto 1fr;");
                builder.OpenElement(61, "fieldset");
                builder.AddAttribute(62, "style", "grid-row:1; grid-column:1;background-color:whitesmoke;");
                builder.AddMarkupContent(63, "<legend><b>Login Account *</b></legend>\r\n                    ");
                builder.OpenElement(64, "div");
                builder.AddAttribute(65, "class", "ae-grid");
                builder.AddAttribute(66, "style", "grid-template-columns:auto auto 1fr auto auto;");

                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "class", "ae-grid0");
                builder.AddAttribute(69, "style", "grid-column:1/span 5;grid-template-columns:auto 1fr;");
                builder.OpenElement(70, "button");
                builder.AddAttribute(71, "style", "grid-column:1;");
                builder.AddAttribute(72, "class", "ae-button-microsoftlogin");
                builder.AddAttribute(73, "title", "add");
                // Add starts a new browser login. The email typed beside it is the alias that
                // Pop_ExecuteLogin appends to the authorization URL.
                builder.AddAttribute(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccount("AccountAdd")));
                builder.CloseElement();
                builder.AddMarkupContent(75, "\r\n                            ");
                builder.OpenElement(76, "div");
                builder.AddAttribute(77, "style", "grid-column:2;align-self: center;");
                builder.OpenComponent<SfTextBox>(78);
                builder.AddComponentParameter(79, "Placeholder", "(optional) email address to log into");
                builder.AddComponentParameter(80, "Value", LoginEmail);
                builder.AddComponentParameter(81, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LoginEmail = value));
                builder.AddComponentParameter(82, "ValueExpression", (Expression<Func<string>>)(() => LoginEmail));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(83, "\r\n\r\n                        ");

                builder.AddMarkupContent(84, "<div style=\"grid-row:2;grid-column:1;align-self:center;\">Account</div>\r\n                        ");
                builder.OpenElement(85, "div");
                builder.AddAttribute(86, "style", "grid-row:2;grid-column:2/span 2;");
                builder.OpenComponent<SfDropDownList<string, string>>(87);
                builder.AddComponentParameter(88, "DataSource", (IEnumerable<string>)metrics);
                builder.AddComponentParameter(89, "AllowFiltering", true);
                builder.AddComponentParameter(90, "FilterType", FilterType.Contains);
                builder.AddComponentParameter(91, "PopupHeight", "250px");
                builder.AddComponentParameter(92, "Value", Account);
                // Besides storing the selection, this strips one leading '*' for cLogin. For
                // example, selecting "*Main" gives Account "*Main" and cLogin "Main"; a null
                // selection leaves cLogin null.
                builder.AddComponentParameter(93, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Account = value; cLogin = value != null && value.StartsWith('*') ? value.Substring(1) : value; }));
                builder.AddComponentParameter(94, "ValueExpression", (Expression<Func<string>>)(() => Account));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(95, "\r\n                        ");
                builder.OpenElement(96, "button");
                builder.AddAttribute(97, "style", "grid-row:2;grid-column:4;align-self: center;");
                builder.AddAttribute(98, "class", "ae-button-refresh");
                builder.AddAttribute(99, "title", "refresh");
                // Refresh re-runs the browser login for the selected profile and keeps its
                // existing name.
                builder.AddAttribute(100, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccount("AccountRefresh")));
                builder.CloseElement();
                builder.AddMarkupContent(101, "\r\n                        ");
                builder.OpenElement(102, "button");
                builder.AddAttribute(103, "style", "grid-row:2;grid-column:5; align-self: center;");
                builder.AddAttribute(104, "class", "ae-button-delete");
                builder.AddAttribute(105, "title", "delete");
                builder.AddAttribute(106, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccount("AccountDelete")));
                builder.CloseElement();
                builder.AddMarkupContent(107, "\r\n\r\n                        ");

                builder.AddMarkupContent(108, "<div style=\"grid-row:3;grid-column:2;align-self:center;\">or value</div>\r\n                        ");
                builder.OpenElement(109, "div");
                builder.AddAttribute(110, "style", "grid-row:3;grid-column:3/span 2;");
                builder.OpenComponent<SfTextBox>(111);
                // A value typed here takes priority over the dropdown selection in
                // Pop_CommitParameters.
                builder.AddComponentParameter(112, "Value", AccountValue);
                builder.AddComponentParameter(113, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AccountValue = value));
                builder.AddComponentParameter(114, "ValueExpression", (Expression<Func<string>>)(() => AccountValue));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(115, "\r\n                        ");
                builder.OpenElement(116, "button");
                builder.AddAttribute(117, "style", "grid-row:3;grid-column:5;");
                builder.AddAttribute(118, "class", "ae-button-cellreference");
                builder.AddAttribute(119, "title", "cell reference");
                // Lets the user pick a cell, which then fills the value box.
                builder.AddAttribute(120, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccount("Accounts_CellRef")));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(121, "\r\n\r\n    ");

            // footer
            builder.OpenElement(122, "div");
            builder.AddAttribute(123, "class", "aewiz-footer");
            builder.OpenElement(124, "button");
            builder.AddAttribute(125, "class", "btn btn-secondary");
            builder.AddAttribute(126, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSubmit("Help")));
            builder.AddContent(127, "Help");
            builder.CloseElement();
            builder.AddMarkupContent(128, "\r\n        ");
            builder.OpenComponent<SfTextBox>(129);
            builder.AddComponentParameter(130, "Placeholder", "notes");
            builder.AddComponentParameter(131, "Value", notes);
            builder.AddComponentParameter(132, "ValueChanged", EventCallback.Factory.Create<string>(this, value => notes = value));
            builder.AddComponentParameter(133, "ValueExpression", (Expression<Func<string>>)(() => notes));
            builder.CloseComponent();
            builder.AddMarkupContent(134, "\r\n        ");
            builder.AddMarkupContent(135, "<div style>* required</div>");
            // OK is hidden during browser login, so the result can only be committed from the
            // selection view. Cancel stays visible and, during login, cancels only the login.
            if (!IsAuthenticate)
            {
                builder.OpenElement(136, "button");
                builder.AddAttribute(137, "class", "btn btn-success");
                builder.AddAttribute(138, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSubmit("OK")));
                builder.AddContent(139, "OK");
                builder.CloseElement();
            }
            builder.OpenElement(140, "button");
            builder.AddAttribute(141, "class", "btn btn-secondary");
            builder.AddAttribute(142, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSubmit("Cancel")));
            builder.AddContent(143, "Cancel");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            // Removes BaseUri from the current URI, putting raldaDex.g[59] in its place, to build
            // the key under which this popup is registered. When the key is found, popArgs becomes
            // the popup's own list object rather than a copy.
            wptab = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.popups.ContainsKey(wptab))
            {
                po = raldaDex.popups[wptab];
                popArgs = po.popArgs;
            }
        }

        /// <summary>
        /// Loading happens only after the first render, so the spinner from the initial IsBusy
        /// value is on screen while profile names load.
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
                try
                {
                    using (var scope = new CancellationScope(po.cancellationTokenSource))
                    {
                        // metrics must be filled before parameters are applied, because
                        // Pop_InitializeParameters checks candidate names against it.
                        Pop_MetricsNames();

                        // Do any package-specific data initialization.
                        if (Connector.popParams.Count > 0)
                        {
                            await Pop_InitializeParameters(Connector.popParams, scope.cancellationTokenSource);
                        }
                        else if (metrics.Count > 0)
                        {
                            // use defaults
                            Account = metrics[0];
                            // The first profile becomes the selection. For example, "*Main" gives
                            // Account "*Main" and cLogin "Main".
                            cLogin = Account;
                            if (cLogin.StartsWith('*'))
                            {
                                cLogin = cLogin.Substring(1);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Any exception becomes a header message; Description is left as it is only
                    // when it is already null.
                    if (Description != null)
                    {
                        Description = "!Exception " + exc?.Message;
                    }
                }
            }
            finally
            {
                // Runs on success, failure and cancellation alike. It clears the busy flag and
                // requests a render through InvokeAsync, then awaits raldaDex.mainSyncContext when
                // raldaDex.isMultithreaded is false. Every handler here closes with this same
                // sequence.
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (!raldaDex.isMultithreaded)
                {
                    await raldaDex.mainSyncContext;
                }
            }
        }

        /// <summary>
        /// Applies incoming parameters in a fixed order: notes first, then the saved login value,
        /// whose form decides where it lands in the form. It returns at once, changing nothing, if
        /// the source is already cancelled.
        /// </summary>
        private async Task Pop_InitializeParameters(List<string> parms, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }

            if (parms == null)
            {
                popArgs = new List<string>();
            }
            else
            {
                // parms is taken by reference, so the Clear at the end also empties the caller's
                // list, Connector.popParams.
                popArgs = parms;
            }

            notes = Pop_GetFirstParm(raldaDex.g[4870]);

            cLogin = Pop_GetFirstParm(raldaDex.g[580]); // get the last login account
            if (!string.IsNullOrEmpty(cLogin))
            {
                // A leading '*' means the default profile. The dropdown is cleared through the
                // field, without a change notification, and the value box shows a fixed label.
                // cLogin is then replaced by BingAdsOAuth.GetDefaultProfile().
                if (cLogin.StartsWith('*'))
                {
                    account = null;
                    accountValue = "* Default Account";
                    cLogin = BingAdsOAuth.GetDefaultProfile();
                }
                else if (Pop_IsParmTrue(raldaDex.g[581]))
                {
                    account = null;
                    AccountValue = cLogin;
                    cLogin = await po.Pop_ResolveCellRef(AccountValue, cts);
                }
                else if (metrics.Contains(cLogin))
                {
                    Account = cLogin;
                }
                else if (metrics.Contains("*" + cLogin))
                {
                    Account = "*" + cLogin;
                }
                else
                {
                    // presume it to be an id (cID)
                    account = null;
                    AccountValue = cLogin;
                }
            }
            // The parameters are consumed once. Pop_CommitParameters later builds a new list
            // instead of reusing this one.
            popArgs.Clear();

            return;
        }

        /// <summary>
        /// Builds the list handed back through po.popResult: notes entries first, then account
        /// entries, then a closing entry. It returns false with a message in Description when
        /// neither a value nor a login is set; popArgs then holds only the notes entries.
        /// </summary>
        private bool Pop_CommitParameters()
        {
            popArgs = new List<string>();

            // Non-empty notes produce two entries with the same text under different prefixes.
            // Empty notes produce one fixed entry instead.
            if (!string.IsNullOrEmpty(notes))
            {
                popArgs.Add(raldaDex.g[4871] + notes);
                popArgs.Add(raldaDex.g[4872] + notes);
            }
            else
            {
                popArgs.Add(raldaDex.g[4873]);
            }

            // fill in the parameters based on the input
            if (!string.IsNullOrEmpty(AccountValue))
            {
                popArgs.Add(raldaDex.g[2823]);
                popArgs.Add(raldaDex.g[2824] + AccountValue);
            }
            else if (!string.IsNullOrEmpty(cLogin))
            {
                popArgs.Add(raldaDex.g[2824] + cLogin);
            }
            else
            {
                Description = raldaDex.g[4855];
                return false;
            }
            popArgs.Add(raldaDex.g[4874]);

            return true;
        }

        /// <summary>
        /// Three-way choice of header style: the untouched default description, the waiting text
        /// set by Pop_GetCellReference, and anything else, such as errors and messages. The
        /// comparisons are by string value.
        /// </summary>
        public string id_class
        {
            get
            {
                if (Description == description)
                {
                    return raldaDex.g[4806];
                }
                if (Description == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.g[4807];
                }
                return raldaDex.g[4808];
            }
        }

        private string LoginEmail
        {
            get { return loginEmail; }
            set
            {
                if (value != loginEmail)
                {
                    loginEmail = value;
                    OnPropertyChanged(nameof(LoginEmail));
                }
            }
        }

        /// <summary>
        /// Replaces metrics with the current profile names. It returns the first name without its
        /// '*' marker, or null when there are none; the delete handler uses that as the next
        /// selection. For example, ["*Main", "Other"] returns "Main".
        /// </summary>
        private string Pop_MetricsNames()
        {
            metrics.Clear();

            List<string> names = BingAdsOAuth.GetProfileNames();

            foreach (string name in names)
            {
                metrics.Add(name);
            }
            if (names.Count > 0)
            {
                if (names[0].StartsWith('*'))
                {
                    return names[0].Substring(1);
                }
                return names[0];
            }

            return null;
        }

        public string Account
        {
            get { return account; }
            set
            {
                if (account != value)
                {
                    account = value;
                    OnPropertyChanged(nameof(Account));
                }
            }
        }

        public string AccountValue
        {
            get { return accountValue; }
            set
            {
                if (accountValue != value)
                {
                    accountValue = value;
                    OnPropertyChanged(nameof(AccountValue));
                }
            }
        }

        /// <summary>
        /// Handles the add, refresh, delete and cell-reference buttons. Each tag is compared
        /// against a raldaDex.g entry and at most one branch runs. Clicks are ignored while IsBusy
        /// is set.
        /// </summary>
        public async Task OnAccount(object tag)
        {
            if (IsBusy)
            {
                return;
            }

            Description = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // Pauses 50 ms after requesting the render, before any work starts.
            await Task.Delay(50);

            try
            {
                try
                {
                    using (var scope = new CancellationScope(po.cancellationTokenSource))
                    {
                        // Published so the Cancel buttons can cancel this operation; the finally
                        // block sets it back to null.
                        cancellationTokenSource = scope.cancellationTokenSource;

                        // New login. No reference name is passed, so Execute_WebView waits for the
                        // user to confirm one. The returned raldaDex.g[580] entry becomes cLogin,
                        // and tokens are saved under it only when no error entry came back.
                        if (tag.Equals(raldaDex.g[4850]))
                        {
                            raldaDex.usage.Log(raldaDex.g[4851]);
                            cLogin = null;
                            Dictionary<string, string> results = await Pop_ExecuteLogin(null, LoginEmail, scope.cancellationTokenSource);
                            if (results.ContainsKey(raldaDex.g[580]))
                            {
                                cLogin = results[raldaDex.g[580]];
                            }
                            // An error entry takes precedence. An empty login without an error
                            // entry gets a generic message instead.
                            if (results.ContainsKey(raldaDex.g[47]))
                            {
                                Description = results[raldaDex.g[47]];
                            }
                            else if (string.IsNullOrEmpty(cLogin))
                            {
                                Description = raldaDex.g[4852];
                            }
                            else
                            {
                                BingAdsOAuth.SaveTokens(cLogin, results);
                                Pop_MetricsNames();
                                Account = cLogin;
                                // Clears the email box so the next add starts empty.
                                LoginEmail = null;
                            }
                        }
                        else if ((string)tag == raldaDex.g[4853])
                        {
                            raldaDex.usage.Log(raldaDex.g[4854]);
                            if (Account == null)
                            {
                                Description = raldaDex.g[4855];
                                // Returning inside the using and try blocks still runs the
                                // finally, so IsBusy is cleared.
                                return;
                            }
                            cLogin = Account;
                            string alias = raldaDex.DecryptString(BingAdsOAuth.GetValue(cLogin + raldaDex.g[22]));
                            Dictionary<string, string> results = await Pop_ExecuteLogin(cLogin, alias, scope.cancellationTokenSource);
                            if (results.ContainsKey(raldaDex.g[47]))
                            {
                                Description = results[raldaDex.g[47]];
                            }
                            else if (string.IsNullOrEmpty(cLogin))
                            {
                                Description = raldaDex.g[4852];
                            }
                            else
                            {
                                BingAdsOAuth.SaveTokens(cLogin, results);
                                Pop_MetricsNames();
                                Account = cLogin;
                            }
                        }
                        else if ((string)tag == raldaDex.g[4856])
                        {
                            raldaDex.usage.Log(raldaDex.g[4857]);
                            if (Account == null)
                            {
                                Description = raldaDex.g[4855];
                                return;
                            }
                            BingAdsOAuth.RemoveProfile(Account);
                            cLogin = Pop_MetricsNames();
                            Account = cLogin;
                        }
                        else if ((string)tag == raldaDex.g[4875])
                        {
                            AccountValue = await Pop_GetCellReference(scope.cancellationTokenSource);
                        }
                    }
                }
                catch (Exception exc)
                {
                    if (Description != null)
                    {
                        Description = "!Exception " + exc?.Message;
                    }
                }
            }
            finally
            {
                cancellationTokenSource = null;
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (!raldaDex.isMultithreaded)
                {
                    await raldaDex.mainSyncContext;
                }
            }
        }

        /// <summary>
        /// Shows the waiting text while po lets the user pick a cell, then restores the previous
        /// Description. Only a selection containing '!' counts; anything else, or an
        /// already-cancelled source, returns null.
        /// </summary>
        private async Task<string> Pop_GetCellReference(CancellationTokenSource cts)
        {
            string cellRef = null;
            if (cts.IsCancellationRequested)
            {
                return cellRef;
            }

            string savedDescription = Description;
            Description = "...WAITING FOR MAIN WINDOW ACTION...";
            string selection = await po.Pop_SelectCell(false, cts);
            if (!string.IsNullOrEmpty(selection) && selection.Contains("!"))
            {
                cellRef = selection;
            }
            Description = savedDescription;
            return cellRef;
        }

        private string notes
        {
            get { return wpnotes; }
            set
            {
                if (value != wpnotes)
                {
                    wpnotes = value;
                    OnPropertyChanged(nameof(notes));
                }
            }
        }

        /// <summary>
        /// Cancel is handled before the IsBusy check so it works mid-operation. During browser
        /// login it only marks popResults as cancelled and cancels the login's source, leaving the
        /// dialog open. Otherwise it cancels the popup's source and closes the popup.
        /// </summary>
        private async Task OnSubmit(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                if (IsAuthenticate)
                {
                    if (popResults.ContainsKey(raldaDex.g[47]))
                    {
                        popResults[raldaDex.g[47]] = raldaDex.g[48];
                    }
                    else
                    {
                        popResults.Add(raldaDex.g[47], raldaDex.g[48]);
                    }
                    if (cancellationTokenSource != null && !cancellationTokenSource.IsCancellationRequested)
                    {
                        // Cancelling this source ends Execute_WebView's WaitAsync on loginSignal
                        // through its token.
                        cancellationTokenSource.Cancel();
                    }
                    return;
                }

                if (po.cancellationTokenSource != null && !po.cancellationTokenSource.IsCancellationRequested)
                {
                    po.cancellationTokenSource.Cancel();
                }
                await po.Pop_Close();
                return;
            }

            // do nothing until the current operation finishes
            if (IsBusy)
            {
                return;
            }

            Description = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                try
                {
                    using (new CancellationScope(po.cancellationTokenSource))
                    {
                        if (tag.Equals("Help"))
                        {
                            // Opens the help page built from a topic entry and
                            // raldaDex.helpUrlSuffix.
                            string topic = raldaDex.g[4876];
                            raldaDex.OpenUrl("https://help.priritia.com/function/" + topic + raldaDex.helpUrlSuffix);
                        }
                        else if (tag.Equals("OK") && Pop_CommitParameters())
                        {
                            // send the popup parameters back
                            po.popResult = popArgs;
                            await po.Pop_Close();
                        }
                    }
                }
                catch (Exception exc)
                {
                    if (Description != null)
                    {
                        Description = "!Exception " + exc?.Message;
                    }
                }
            }
            finally
            {
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (!raldaDex.isMultithreaded)
                {
                    await raldaDex.mainSyncContext;
                }
            }
        }

        /// <summary>
        /// True from just before Execute_WebView starts until Pop_ExecuteLogin finishes. It drives
        /// the view switch and hides OK.
        /// </summary>
        private bool IsAuthenticate
        {
            get { return isAuthenticating; }
            set
            {
                if (value != isAuthenticating)
                {
                    isAuthenticating = value;
                    OnPropertyChanged(nameof(IsAuthenticate));
                }
            }
        }

        private string BrowserStepColor
        {
            get { return browserStepColor; }
            set
            {
                if (value != browserStepColor)
                {
                    browserStepColor = value;
                    OnPropertyChanged(nameof(BrowserStepColor));
                }
            }
        }

        private string LoginUrl
        {
            get { return loginUrl; }
            set
            {
                if (value != loginUrl)
                {
                    loginUrl = value;
                    OnPropertyChanged(nameof(LoginUrl));
                }
            }
        }

        private bool LoginUrlEnabled
        {
            get { return loginUrlEnabled; }
            set
            {
                if (value != loginUrlEnabled)
                {
                    loginUrlEnabled = value;
                    OnPropertyChanged(nameof(LoginUrlEnabled));
                }
            }
        }

        private string reference
        {
            get { return wpname; }
            set
            {
                if (wpname != value)
                {
                    wpname = value;
                    OnPropertyChanged(nameof(reference));
                }
            }
        }

        private string ReferenceStepColor
        {
            get { return referenceStepColor; }
            set
            {
                if (value != referenceStepColor)
                {
                    referenceStepColor = value;
                    OnPropertyChanged(nameof(ReferenceStepColor));
                }
            }
        }

        private bool ReferenceEnabled
        {
            get { return referenceEnabled; }
            set
            {
                if (value != referenceEnabled)
                {
                    referenceEnabled = value;
                    OnPropertyChanged(nameof(ReferenceEnabled));
                }
            }
        }

        /// <summary>
        /// Prepares the authorization request, runs Execute_WebView and normalises its outcome. The
        /// returned dictionary is whatever popResults holds at the end, which may be the one
        /// Execute_WebView put in place. It always contains either an error entry or login data.
        /// </summary>
        private async Task<Dictionary<string, string>> Pop_ExecuteLogin(string Refname, string alias, CancellationTokenSource cts)
        {
            popResults.Clear();

            if (cts == null || cts.IsCancellationRequested)
            {
                return popResults;
            }

            Dictionary<string, string> Params = BingAdsOAuth.BuildAuthorizationRequest();
            // The request must contain both the URL entry raldaDex.g[46] and raldaDex.g[39].
            // Otherwise a fixed error is returned without opening a browser.
            if (!Params.ContainsKey(raldaDex.g[46]) || !Params.ContainsKey(raldaDex.g[39]))
            {
                popResults.Add(raldaDex.g[47], raldaDex.g[4862]);
                IsAuthenticate = false;
                return popResults;
            }
            // Strips the dropdown's '*' marker so the name written into the results is bare. For
            // example, "*Main" becomes "Main".
            if (Refname != null && Refname.StartsWith('*'))
            {
                Refname = Refname.Substring(1);
            }
            if (!string.IsNullOrEmpty(alias))
            {
                // The alias is URL-encoded and appended to the URL after raldaDex.g[4863].
                Params[raldaDex.g[46]] = Params[raldaDex.g[46]] + raldaDex.g[4863] + raldaDex.UrlEncode(alias, BingAdsOAuth.TraceTraffic);
            }

            try
            {
                IsAuthenticate = true;

                await Execute_WebView(Params, Refname, alias, cts);
            }
            catch (Exception exc)
            {
                popResults.Clear();
                popResults.Add(raldaDex.g[47], "!Exception " + raldaDex.g[4864] + raldaDex.newLine + exc?.Message);
            }

            // An empty result, such as one from an early return in Execute_WebView, gets the
            // raldaDex.g[48] status under the error key. Callers therefore never take an empty
            // dictionary for success.
            if (popResults.Count == 0)
            {
                popResults.Add(raldaDex.g[47], raldaDex.g[48]);
            }

            IsAuthenticate = false;

            return popResults;
        }

        /// <summary>
        /// Runs in two phases. First it shows and opens the authorization URL and awaits
        /// completion. Then, for a new login, it proposes a reference name and blocks until OnLogin
        /// confirms it or the source is cancelled. It records the outcome only in popResults.
        /// </summary>
        private async Task Execute_WebView(Dictionary<string, string> Params, string Refname, string alias, CancellationTokenSource cts)
        {
            if (cts == null || cts.IsCancellationRequested)
            {
                return;
            }

            string url = Params[raldaDex.g[46]];
            BrowserStepColor = raldaDex.g[4860];
            LoginUrlEnabled = true;
            LoginUrl = url.ToString();
            ReferenceStepColor = raldaDex.g[4861];
            ReferenceEnabled = false;
            if (!string.IsNullOrEmpty(Refname))
            {
                reference = Refname;
            }
            else
            {
                reference = null;
            }
            raldaDex.OpenUrl(url.ToString());

            await InvokeAsync(StateHasChanged);
            // The dictionary from CompleteAuthorizationAsync replaces popResults outright, so
            // entries written earlier are dropped.
            popResults = await BingAdsOAuth.CompleteAuthorizationAsync(Params, cts);

            if (popResults.ContainsKey(raldaDex.g[47]))
            {
                return;
            }

            // Swaps the step colours, disables the URL box and enables the reference box for the
            // second step.
            BrowserStepColor = raldaDex.g[4861];
            LoginUrlEnabled = false;
            LoginUrl = raldaDex.g[4865];
            ReferenceStepColor = raldaDex.g[4860];
            ReferenceEnabled = true;

            // With a known Refname, which the refresh path supplies, the name and alias are
            // written into the results. The method then returns at once and skips the
            // reference-name wait.
            if (!string.IsNullOrEmpty(Refname))
            {
                if (popResults.ContainsKey(raldaDex.g[580]))
                {
                    popResults[raldaDex.g[580]] = Refname;
                }
                else
                {
                    popResults.Add(raldaDex.g[580], Refname);
                }
                if (!string.IsNullOrEmpty(alias))
                {
                    if (popResults.ContainsKey(raldaDex.g[33]))
                    {
                        popResults[raldaDex.g[33]] = alias;
                    }
                    else
                    {
                        popResults.Add(raldaDex.g[33], alias);
                    }
                }
                return;
            }

            if (!string.IsNullOrEmpty(alias))
            {
                // present the alias as the account description
                if (popResults.ContainsKey(raldaDex.g[33]))
                {
                    popResults[raldaDex.g[33]] = alias;
                }
                else
                {
                    popResults.Add(raldaDex.g[33], alias);
                }
                reference = alias;
            }
            else
            {
                // get a description from the JWT to use as the default name
                if (popResults.ContainsKey(raldaDex.g[4866]))
                {
                    try
                    {
                        // Reads the token stored under raldaDex.g[4866] and takes the value of the
                        // first claim whose type equals raldaDex.g[4867]. Any read failure is
                        // swallowed and leaves alias empty.
                        JsonWebToken jwtToken = new JsonWebTokenHandler().ReadJsonWebToken(popResults[raldaDex.g[4866]]);

                        foreach (Claim claim in jwtToken.Claims)
                        {
                            if (claim.Type == raldaDex.g[4867])
                            {
                                alias = claim.Value;
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                if (!string.IsNullOrEmpty(alias))
                {
                    if (popResults.ContainsKey(raldaDex.g[33]))
                    {
                        popResults[raldaDex.g[33]] = alias;
                    }
                    else
                    {
                        popResults.Add(raldaDex.g[33], alias);
                    }
                    reference = alias;
                }
            }
            // Fallback name used when neither an alias nor a claim produced one.
            if (string.IsNullOrEmpty(reference))
            {
                reference = raldaDex.g[181];
            }

            // wait for the user to confirm the reference name
            try
            {
                // A count of 1 means a release was left over from an earlier confirmation.
                // Replacing the semaphore makes WaitAsync block again.
                if (loginSignal != null && loginSignal.CurrentCount == 1)
                {
                    loginSignal = new SemaphoreSlim(0, 1);
                }
                // IsBusy has to be false here, otherwise OnLogin would ignore the OK click that
                // ends the wait.
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (!raldaDex.isMultithreaded)
                {
                    await raldaDex.mainSyncContext;
                }
                if (loginSignal != null)
                {
                    // Returns when OnLogin releases the semaphore, or throws
                    // OperationCanceledException on cancel. The empty catch absorbs that, and the
                    // checks below decide the outcome.
                    await loginSignal.WaitAsync(cts.Token);
                }
            }
            catch
            {
            }
            finally
            {
                // Marks the component busy again so further clicks are ignored until control
                // returns to OnAccount.
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }

            // Cancellation overwrites any earlier entry with the cancelled status. Otherwise, if
            // no error was recorded, the trimmed reference becomes the profile name: "  Acme
            // Company " becomes "Acme Company", and blank text falls back to raldaDex.g[181].
            if (cts == null || cts.IsCancellationRequested)
            {
                if (popResults.ContainsKey(raldaDex.g[47]))
                {
                    popResults[raldaDex.g[47]] = raldaDex.g[48];
                }
                else
                {
                    popResults.Add(raldaDex.g[47], raldaDex.g[48]);
                }
            }
            else if (!popResults.ContainsKey(raldaDex.g[47]))
            {
                // save the login account
                Refname = reference?.Trim();
                if (string.IsNullOrWhiteSpace(Refname))
                {
                    Refname = raldaDex.g[181];
                }
                if (popResults.ContainsKey(raldaDex.g[580]))
                {
                    popResults[raldaDex.g[580]] = Refname;
                }
                else
                {
                    popResults.Add(raldaDex.g[580], Refname);
                }
            }
        }

        private async Task OnLogin(object tag)
        {
            // Handles the two buttons of the login view. Cancel Login works even while busy. The
            // OK path needs IsBusy to be false, which Execute_WebView sets only while it waits,
            // and a non-empty reference name; otherwise nothing is recorded.
            Description = description;

            if (tag.Equals(raldaDex.g[4868]))
            {
                if (popResults.ContainsKey(raldaDex.g[47]))
                {
                    popResults[raldaDex.g[47]] = raldaDex.g[48];
                }
                else
                {
                    popResults.Add(raldaDex.g[47], raldaDex.g[48]);
                }
                if (cancellationTokenSource != null && !cancellationTokenSource.IsCancellationRequested)
                {
                    cancellationTokenSource.Cancel();
                }
                return;
            }

            if (IsBusy)
            {
                return;
            }

            if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(reference))
            {
                if (popResults.ContainsKey(raldaDex.g[580]))
                {
                    popResults[raldaDex.g[580]] = reference;
                }
                else
                {
                    popResults.Add(raldaDex.g[580], reference);
                }
                // Releases only when the count is 0, so a double click cannot exceed the
                // semaphore's maximum of 1.
                if (loginSignal != null && loginSignal.CurrentCount == 0)
                {
                    loginSignal.Release();
                }
                return;
            }

            if (!raldaDex.isMultithreaded)
            {
                await raldaDex.mainSyncContext;
            }
        }

        /// <summary>
        /// True when any entry starts with "set " + name + "=". An empty value still counts, so
        /// "set x=" matches x.
        /// </summary>
        internal bool Pop_ContainsParm(string name)
        {
            foreach (string parm in popArgs)
            {
                if (!string.IsNullOrEmpty(parm) && parm.StartsWith(ParmPrefix + name + ParmSeparator))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Needs both the name prefix and the ending raldaDex.g[175]. Only the end of the string is
        /// tested, so any value that ends with it counts as true.
        /// </summary>
        internal bool Pop_IsParmTrue(string name)
        {
            foreach (string parm in popArgs)
            {
                if (!string.IsNullOrEmpty(parm) && parm.StartsWith(ParmPrefix + name + ParmSeparator) && parm.EndsWith(raldaDex.g[175]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the value of the first matching entry, taken after the first '=' in the string,
        /// so "set x=a=b" yields "a=b". "set x=" yields an empty string, and null means no entry
        /// matched.
        /// </summary>
        internal string Pop_GetFirstParm(string name)
        {
            foreach (string parm in popArgs)
            {
                if (!string.IsNullOrEmpty(parm) && parm.StartsWith(ParmPrefix + name + ParmSeparator))
                {
                    return parm.Substring(parm.IndexOf(ParmSeparator) + 1);
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every matching value in list order, using the same split as Pop_GetFirstParm.
        /// It returns an empty list when nothing matches.
        /// </summary>
        internal List<string> Pop_GetParms(string name)
        {
            List<string> values = new List<string>();
            foreach (string parm in popArgs)
            {
                if (!string.IsNullOrEmpty(parm) && parm.StartsWith(ParmPrefix + name + ParmSeparator))
                {
                    values.Add(parm.Substring(parm.IndexOf(ParmSeparator) + 1));
                }
            }
            return values;
        }
    }
}
