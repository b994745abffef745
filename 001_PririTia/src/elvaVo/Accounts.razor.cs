/*
 * Renders a Blazor account page for a connector. It shows a list of saved OAuth accounts with add,
 * default, refresh and delete buttons, and while a login runs it shows a two-step panel instead,
 * with the login URL and a reference-name box. On init the component attaches to the PopupWindow
 * registered under the current URL in aeCore.OpenPopups, and the footer's OK and Cancel end that
 * popup through FinishPage. Adding or refreshing an account goes from OnAccountAction to
 * LoginAsync to RunLoginAsync, which opens the browser, waits on OAuthTokenManager for
 * authorization, then waits on a semaphore that OnLoginStep releases when the user confirms a
 * name. The shared LoginResult dictionary carries the outcome back, and an entry under
 * aeCore.g[47] marks failure or cancellation.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.elvaVo
{
    /// <summary>
    /// OnInitialized turns the current URI for this route into the key used to find the popup
    /// window.
    /// </summary>
    [Route("/linkedinads/accounts")]
    public class Accounts : ComponentBase
    {
        /// <summary>
        /// This is the idle status text. StatusStyle compares StatusMessage to it by equality to
        /// pick the normal style, so any other text, including errors, gets a different style.
        /// </summary>
        private static string description = "Accounts available in this connector";

        /// <summary>
        /// This topic is appended to the help address opened by the Help button.
        /// </summary>
        private string helpTopic = aeCore.g[6106];
        /// <summary>
        /// OnInitialized builds this popup lookup key from the navigation URI.
        /// </summary>
        string sXBASEURL;
        /// <summary>
        /// This is set only in OnInitialized. The footer buttons use it to call FinishPage, and
        /// OnAccountAction uses its AebQxk token source as the parent of each action's CancelScope.
        /// </summary>
        PopupWindow pw;

        /// <summary>
        /// When a popup is found, this is replaced by the popup's StepLines list.
        /// </summary>
        List<string> popupItems = new List<string>();

        /// <summary>
        /// Starts true, so the spinner shows and the action handlers return early until
        /// OnAfterRenderAsync has loaded the account list.
        /// </summary>
        private bool _isBusy = true;

        /// <summary>
        /// Holds the token source of the account action that is running, or null. The Cancel and
        /// Cancel Login paths cancel it to abort the authorization wait or the reference-name wait.
        /// </summary>
        private CancellationTokenSource _loginCancellation;

        /// <summary>
        /// Builds the page by hand as a header with status text, a content area and a footer. The
        /// content area shows either the login panel or the account list, depending on IsLoggingIn.
        /// Each sequence number belongs to one source position so that Blazor's diff can match
        /// nodes across renders. Keep the numbers increasing in source order, and don't reuse them
        /// when adding nodes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>LinkedIn Ads Accounts</b></div>\r\n        ");
            builder.OpenElement(5, "div");
            // StatusStyle chooses the inline style from the current StatusMessage, so status text
            // and color change together.
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            builder.AddContent(7, StatusMessage);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n\r\n    ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            // The spinner is added above whichever panel follows, so it can show together with the
            // login panel or the account list.
            if (IsBusy)
            {
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            // IsLoggingIn is true only while LoginAsync runs RunLoginAsync, so the login panel
            // replaces the account list for exactly that span.
            if (IsLoggingIn)
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "ae-grid");
                builder.AddAttribute(14, "style", "grid-template-rows:auto auto auto auto 1fr;");
                builder.AddMarkupContent(15, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>\r\n                ");

                builder.OpenElement(16, "fieldset");
                builder.AddAttribute(17, "style", "grid-row:2;grid-column:1;background-color:" + Step1Color);
                builder.AddMarkupContent(18, "<legend>1. Opening a Browser Window</legend>\r\n                    ");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "ae-grid");
                builder.AddAttribute(21, "style", "grid-template-rows:auto auto;");
                builder.AddMarkupContent(22, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>\r\n                        ");
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "style", "grid-row:2;");
                // Shows the authorization URL so the user can open it by hand. RunLoginAsync
                // disables this box and replaces its text once authorization has returned.
                builder.OpenComponent<SfTextBox>(25);
                builder.AddComponentParameter(26, "Enabled", LoginUrlEnabled);
                builder.AddComponentParameter(27, "Value", LoginUrl);
                builder.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { LoginUrl = value; }));
                // ValueChanged together with ValueExpression gives the Syncfusion box a two-way
                // binding to the property. The same pattern is used for every bound input here.
                builder.AddComponentParameter(29, "ValueExpression", (Expression<Func<string>>)(() => LoginUrl));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(30, "\r\n                ");

                builder.OpenElement(31, "fieldset");
                builder.AddAttribute(32, "style", "grid-row:3;grid-column:1;background-color:" + Step2Color);
                builder.AddMarkupContent(33, "<legend>2. Assigning a Reference Name</legend>\r\n                    ");
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "ae-grid");
                builder.AddAttribute(36, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
                builder.AddMarkupContent(37, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>\r\n                        ");
                builder.AddMarkupContent(38, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>\r\n                        ");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "style", "grid-row:2;grid-column:2;");
                // The reference-name box stays disabled until RunLoginAsync has received an
                // authorization result without an error entry.
                builder.OpenComponent<SfTextBox>(41);
                builder.AddComponentParameter(42, "Enabled", ReferenceNameEnabled);
                builder.AddComponentParameter(43, "Value", ReferenceName);
                builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ReferenceName = value; }));
                builder.AddComponentParameter(45, "ValueExpression", (Expression<Func<string>>)(() => ReferenceName));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(46, "\r\n                        ");
                builder.OpenElement(47, "button");
                builder.AddAttribute(48, "class", "btn btn-secondary ae-green");
                builder.AddAttribute(49, "style", "grid-column:3; grid-row:2;");
                // OnLoginStep stores ReferenceName into LoginResult and releases the semaphore
                // that RunLoginAsync waits on. It does this only when the tag matches its confirm
                // entry, the page is not busy and the name is not empty.
                builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginStep("AccountLogin_LoginOK")));
                builder.AddMarkupContent(51, "\r\n                            OK\r\n                        ");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(52, "\r\n                ");

                builder.OpenElement(53, "button");
                builder.AddAttribute(54, "class", "btn btn-secondary ae-red");
                builder.AddAttribute(55, "style", "grid-row:4;grid-column:1;justify-self:start;");
                // Cancel Login writes the cancelled result and cancels the action's token, which
                // ends whichever wait RunLoginAsync is in.
                builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginStep("AccountLogin_LoginCancel")));
                builder.AddMarkupContent(57, "\r\n                    Cancel Login\r\n                ");
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "ae-grid");
                builder.AddAttribute(60, "style", "grid-template-rows:auto auto auto 1fr;");

                builder.OpenElement(61, "button");
                builder.AddAttribute(62, "style", "grid-row:1;");
                builder.AddAttribute(63, "class", "ae-button-linkedinlogin");
                builder.AddAttribute(64, "title", "add");
                // Starts a new login with no account name. RunLoginAsync then proposes a name from
                // the fetched user info.
                builder.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("AccountAdd")));
                builder.CloseElement();
                builder.AddMarkupContent(66, "\r\n                ");

                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "class", "ae-grid0");
                // The header row uses five columns: the title, a spacer, then the default, refresh
                // and delete buttons.
                builder.AddAttribute(69, "style", "grid.row:2;grid-template-columns: 1fr auto auto auto auto;");
                builder.AddMarkupContent(70, "<div style=\"grid-column:1;\"><b>Saved Accounts</b></div>\r\n                    ");
                builder.OpenElement(71, "button");
                builder.AddAttribute(72, "style", "grid-column:3;align-self: center;");
                builder.AddAttribute(73, "class", "ae-button-heartempty");
                builder.AddAttribute(74, "title", "favorite");
                builder.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("AccountDefault")));
                builder.CloseElement();
                builder.AddMarkupContent(76, "\r\n                    ");
                builder.OpenElement(77, "button");
                builder.AddAttribute(78, "style", "grid-column:4;align-self: center;");
                builder.AddAttribute(79, "class", "ae-button-refresh");
                builder.AddAttribute(80, "title", "refresh");
                builder.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("AccountRefresh")));
                builder.CloseElement();
                builder.AddMarkupContent(82, "\r\n                    ");
                builder.OpenElement(83, "button");
                builder.AddAttribute(84, "style", "grid-column:5;align-self: center;");
                builder.AddAttribute(85, "class", "ae-button-delete");
                builder.AddAttribute(86, "title", "delete");
                builder.AddAttribute(87, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("AccountDelete")));
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(88, "\r\n\r\n                ");

                builder.OpenElement(89, "div");
                builder.AddAttribute(90, "style", "grid-row:3;");
                // The list box is bound to AccountItems, which RefreshAccounts refills in place.
                // Listed names may begin with '*', and the refresh path strips that before using
                // the name.
                builder.OpenComponent<SfListBox<string, string>>(91);
                builder.AddComponentParameter(92, "DataSource", (IEnumerable<string>)AccountItems);
                builder.AddComponentParameter(93, "Height", "300px");
                builder.AddComponentParameter(94, "Value", SelectedAccount);
                builder.AddComponentParameter(95, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { SelectedAccount = value; }));
                builder.AddComponentParameter(96, "ValueExpression", (Expression<Func<string>>)(() => SelectedAccount));
                // Single selection keeps SelectedAccount to one name string, which every account
                // action reads.
                builder.AddAttribute(97, "ChildContent", (RenderFragment)(child =>
                {
                    child.OpenComponent<ListBoxSelectionSettings>(98);
                    child.AddComponentParameter(99, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                    child.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(100, "\r\n\r\n    ");

            builder.OpenElement(101, "div");
            builder.AddAttribute(102, "class", "aewiz-footer");
            builder.OpenElement(103, "button");
            builder.AddAttribute(104, "class", "btn btn-secondary");
            builder.AddAttribute(105, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Help")));
            builder.AddContent(106, "Help");
            builder.CloseElement();
            builder.AddMarkupContent(107, "\r\n        ");
            // Footer notes box. Its value is held only in Notes.
            builder.OpenComponent<SfTextBox>(108);
            builder.AddComponentParameter(109, "Placeholder", "notes");
            builder.AddComponentParameter(110, "Value", Notes);
            builder.AddComponentParameter(111, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Notes = value; }));
            builder.AddComponentParameter(112, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(113, "\r\n        ");
            builder.AddMarkupContent(114, "<div style>* required</div>");
            // OK and Cancel are hidden during login, so the panel's Cancel Login button is then
            // the way to abort.
            if (!IsLoggingIn)
            {
                builder.OpenElement(115, "button");
                builder.AddAttribute(116, "class", "btn btn-success");
                builder.AddAttribute(117, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("OK")));
                builder.AddContent(118, "OK");
                builder.CloseElement();
                builder.AddMarkupContent(119, "\r\n            ");
                builder.OpenElement(120, "button");
                builder.AddAttribute(121, "class", "btn btn-secondary");
                builder.AddAttribute(122, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Cancel")));
                builder.AddContent(123, "Cancel");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the popup key by replacing BaseUri inside the full Uri with aeCore.g[59]. For
        /// example, if BaseUri is B and Uri is B followed by "linkedinads/accounts", the key is
        /// aeCore.g[59] followed by "linkedinads/accounts". String.Replace replaces every
        /// occurrence of BaseUri, not only the leading one.
        /// </summary>
        protected override void OnInitialized()
        {
            sXBASEURL = nm.Uri.Replace(nm.BaseUri, aeCore.g[59]);
            // pw and popupItems keep their defaults when no popup is registered under the key.
            if (aeCore.OpenPopups.ContainsKey(sXBASEURL))
            {
                pw = aeCore.OpenPopups[sXBASEURL];
                popupItems = pw.StepLines;
            }
        }

        /// <summary>
        /// Events triggered on the footer buttons: Cancel, Help and OK.
        /// </summary>
        /// <param name="tag">the identification element of the object</param>
        public async Task OnButtonClick(object tag)
        {
            // Cancel is handled before the busy check so that it still works while an action is
            // running.
            if (tag.Equals("Cancel"))
            {
                if (IsLoggingIn)
                {
                    // Sets or overwrites the cancelled entry, so LoginAsync and OnAccountAction
                    // report a cancelled result even if a wait had already completed normally.
                    if (LoginResult.ContainsKey(aeCore.g[47]))
                        LoginResult[aeCore.g[47]] = aeCore.g[48];
                    else
                        LoginResult.Add(aeCore.g[47], aeCore.g[48]);

                    // Checking IsCancellationRequested first means only the first click cancels
                    // the token.
                    if (this._loginCancellation != null && this._loginCancellation.IsCancellationRequested == false)
                        this._loginCancellation.Cancel();
                }
                else
                {
                    // Outside a login, Cancel cancels the popup's own token source and then
                    // finishes the page.
                    if (pw.AebQxk != null && pw.AebQxk.IsCancellationRequested == false)
                        pw.AebQxk.Cancel();
                    await pw.FinishPage();
                }
                return;
            }

            // Help and OK do nothing while an account action or the initial load is running.
            if (IsBusy == true)
                return;

            // Resets the status so an earlier error message no longer shows.
            this.StatusMessage = description;

            if (tag.Equals("Help"))
            {
                // The help address is built from helpTopic followed by aeCore.Aevjqx.
                aeCore.OpenUrl("https://help.priritia.com/function/" + helpTopic + aeCore.Aevjqx);
            }
            else if (tag.Equals("OK"))
            {
                await pw.FinishPage();
            }

            // Awaits aeCore.Ae6k6q7zK unless aeCore.Ae8xbQZ is set. Most handlers and the login
            // steps here end with the same pair.
            if (!aeCore.Ae8xbQZ)
                await aeCore.Ae6k6q7zK;
        }

        #region Add Accounts
        /// <summary>
        /// Runs one account action chosen by comparing the tag with aeCore.g entries. It marks the
        /// page busy and renders it, then runs the action inside a CancelScope. The finally block
        /// always clears busy, including after the early returns for a missing selection. The 50 ms
        /// delay yields so that the busy render can go out before the action starts.
        /// </summary>
        public async Task OnAccountAction(object tag)
        {
            if (IsBusy)
                return;

            this.StatusMessage = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                // The scope wraps the popup's token source and is disposed at the end of the using
                // block. Its AebQxk is published so that the Cancel paths can stop this action.
                using (CancelScope tokens = new CancelScope(pw.AebQxk))
                {
                    _loginCancellation = tokens.AebQxk;

                    // New-login branch. An error entry becomes the status message, a missing name
                    // sets status aeCore.g[4852], and otherwise the account is saved and the list
                    // is reloaded.
                    if (tag.Equals(aeCore.g[4850]))
                    {
                        aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[4851]);
                        string accountName = null;
                        // The dictionary returned is the component's LoginResult itself, so later
                        // edits to LoginResult would also change objx.
                        Dictionary<string, string> objx = await LoginAsync(null, null, tokens.AebQxk);

                        if (objx.ContainsKey(aeCore.g[580]))
                            accountName = objx[aeCore.g[580]];

                        if (objx.ContainsKey(aeCore.g[47]))
                            this.StatusMessage = objx[aeCore.g[47]];
                        else if (string.IsNullOrEmpty(accountName))
                            this.StatusMessage = aeCore.g[4852];
                        else
                        {
                            // Saves the whole result dictionary, which holds the tokens plus the
                            // name and user entries, under the confirmed reference name.
                            OAuthTokenManager.SaveUser(accountName, objx);
                            RefreshAccounts();
                        }
                        accountName = null;
                    }

                    else if (tag.Equals(aeCore.g[4853]))
                    {
                        // Refresh branch: logs in again for the selected account, keeping its
                        // name.
                        aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[4854]);
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            this.StatusMessage = aeCore.g[4855];
                            // Returning inside the try still runs the finally block, so busy is
                            // cleared and the page renders again.
                            return;
                        }
                        string accountName = SelectedAccount;
                        // The stored entry is looked up, and later saved, under the name without
                        // its leading '*'.
                        if (accountName.StartsWith('*'))
                            accountName = accountName.Substring(1);
                        // The value stored under the name plus aeCore.g[22] is passed through
                        // aeCore.AeX7v1b1b and sent to LoginAsync as the user name.
                        string nX = aeCore.AeX7v1b1b(OAuthTokenManager.GetValue(accountName + aeCore.g[22]));
                        Dictionary<string, string> objx = await LoginAsync(accountName, nX, tokens.AebQxk);
                        if (objx.ContainsKey(aeCore.g[47]))
                            this.StatusMessage = objx[aeCore.g[47]];
                        else if (string.IsNullOrEmpty(accountName))
                            this.StatusMessage = aeCore.g[4852];
                        else
                        {
                            OAuthTokenManager.SaveUser(accountName, objx);
                            RefreshAccounts();
                        }
                        accountName = null;
                    }

                    else if (tag.Equals(aeCore.g[4856]))
                    {
                        aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[4857]);
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            this.StatusMessage = aeCore.g[4855];
                            return;
                        }
                        // Deletes by the name exactly as listed. The list is then reloaded and the
                        // selection cleared, so nothing keeps pointing at the removed entry.
                        OAuthTokenManager.DeleteUser(SelectedAccount);
                        RefreshAccounts();
                        SelectedAccount = null;
                    }

                    else if (tag.Equals(aeCore.g[4858]))
                    {
                        aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[4859]);
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            this.StatusMessage = aeCore.g[4855];
                            return;
                        }
                        // Reloads after changing the default so the list shows whatever names the
                        // store now returns.
                        OAuthTokenManager.SetDefaultUser(SelectedAccount);
                        RefreshAccounts();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in an action becomes a status message prefixed "!Exception", which
                // StatusStyle shows with its non-idle style.
                if (this.StatusMessage != null)
                    this.StatusMessage = "!Exception " + e?.Message;
            }
            finally
            {
                // Cleared because the owning scope has been disposed by this point. The Cancel
                // paths check for null before cancelling.
                _loginCancellation = null;
                if (!aeCore.Ae8xbQZ)
                    await aeCore.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }
        #endregion


        #region Login
        /// <summary>
        /// On the first render only, loads the saved accounts. Any load error is swallowed, so the
        /// page still leaves the busy state with whatever the list holds.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                IsBusy = true;

                try
                {
                    this.RefreshAccounts();
                }
                catch
                {
                }
                finally
                {
                    if (!aeCore.Ae8xbQZ)
                        await aeCore.Ae6k6q7zK;
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Handles the login panel's buttons. The cancel tag is checked before the busy guard
        /// because IsBusy is true for the whole authorization wait. The confirm tag works only
        /// after RunLoginAsync has cleared IsBusy to wait for the name.
        /// </summary>
        private async Task OnLoginStep(object tag)
        {
            this.StatusMessage = description;

            if (tag.Equals(aeCore.g[4868]))
            {
                if (LoginResult.ContainsKey(aeCore.g[47]))
                    LoginResult[aeCore.g[47]] = aeCore.g[48];
                else
                    LoginResult.Add(aeCore.g[47], aeCore.g[48]);

                if (this._loginCancellation != null && this._loginCancellation.IsCancellationRequested == false)
                    this._loginCancellation.Cancel();
                return;
            }

            if (IsBusy)
                return;

            // An empty reference name is ignored, so the wait continues until a name is entered or
            // the login is cancelled.
            if (tag.Equals(aeCore.g[4869]) && !string.IsNullOrEmpty(ReferenceName))
            {
                if (LoginResult.ContainsKey(aeCore.g[580]))
                    LoginResult[aeCore.g[580]] = ReferenceName;
                else
                    LoginResult.Add(aeCore.g[580], ReferenceName);

                // Releases only when the count is 0. A second click would otherwise exceed the
                // maximum count of 1, and SemaphoreSlim throws SemaphoreFullException in that
                // case.
                if (_referenceNameConfirmed != null && _referenceNameConfirmed.CurrentCount == 0)
                    _referenceNameConfirmed.Release();
                return;
            }

            if (!aeCore.Ae8xbQZ)
                await aeCore.Ae6k6q7zK;
        }
        #endregion

        #region Update UI Elements
        private string _notes;
        /// <summary>
        /// Holds the footer notes text. The setter raises a change notification only when the value
        /// differs.
        /// </summary>
        private string Notes
        {
            get => _notes;
            set
            {
                if (value != _notes)
                {
                    _notes = value;
                    OnPropertyChanged();
                }
            }
        }

        private string[] _values;
        private string[] Values { get => _values; set { if (value != _values) { _values = value; OnPropertyChanged(); } } }

        private ObservableCollection<string> Items { get; set; } = new ObservableCollection<string>();

        public string StatusMessage { get; set; } = description;

        /// <summary>
        /// Three cases: exactly the idle description gives aeCore.g[4806], the waiting text gives
        /// aeCore.g[4807], and anything else, including errors and null, gives aeCore.g[4808].
        /// </summary>
        public string StatusStyle
        {
            get
            {
                if (StatusMessage == description)
                    return aeCore.g[4806];
                else if (StatusMessage == "...WAITING FOR MAIN WINDOW ACTION...")
                    return aeCore.g[4807];
                else
                    return aeCore.g[4808];
            }
        }

        /// <summary>
        /// Filled only by RefreshAccounts. Because it is an ObservableCollection, the bound list
        /// box sees it being cleared and refilled.
        /// </summary>
        private ObservableCollection<string> AccountItems { get; set; } = new ObservableCollection<string>();

        private string _selectedAccount;
        private string SelectedAccount { get => _selectedAccount; set { if (value != _selectedAccount) { _selectedAccount = value; OnPropertyChanged(); } } }

        /// <summary>
        /// Clears and refills the list from OAuthTokenManager.GetUserNames. Returns the first name
        /// without a leading '*', or null when there are none. For example, ["*Acme", "Beta"] fills
        /// two items and returns "Acme".
        /// </summary>
        private string RefreshAccounts()
        {
            this.AccountItems.Clear();
            List<string> accounts = OAuthTokenManager.GetUserNames();
            foreach (string item in accounts)
            {
                this.AccountItems.Add(item);
            }
            if (accounts.Count > 0)
            {
                if (accounts[0].StartsWith('*'))
                    return accounts[0].Substring(1);
                else
                    return accounts[0];
            }
            
            return null;
        }

        private bool _isLoggingIn;
        /// <summary>
        /// Switches the content area between the login panel and the account list. LoginAsync sets
        /// it to true before the run and to false afterwards.
        /// </summary>
        private bool IsLoggingIn { get => _isLoggingIn; set { if (value != _isLoggingIn) { _isLoggingIn = value; OnPropertyChanged(); } } }
        #endregion

        #region Login Page Visibility Properties
        /// <summary>
        /// Starts at count 0 with a maximum of 1, so WaitAsync in RunLoginAsync blocks until
        /// OnLoginStep releases it once.
        /// </summary>
        private SemaphoreSlim _referenceNameConfirmed = new SemaphoreSlim(0, 1);
        /// <summary>
        /// This is the outcome shared by LoginAsync, RunLoginAsync, OnLoginStep and the Cancel
        /// paths. RunLoginAsync replaces it with the dictionary from WaitForAuthorizationAsync, so
        /// a reference taken before that point holds the old object.
        /// </summary>
        internal Dictionary<string, string> LoginResult = new Dictionary<string, string>();
        /// <summary>
        /// Step 1 starts with color aeCore.g[4860] and step 2 with aeCore.g[4861]. RunLoginAsync
        /// swaps them after authorization, so aeCore.g[4860] moves to the step now being filled in.
        /// </summary>
        private string _step1Color = aeCore.g[4860];
        private string Step1Color { get => _step1Color; set { if (value != _step1Color) { _step1Color = value; OnPropertyChanged(); } } }
        private string _loginUrl;
        private string LoginUrl { get => _loginUrl; set { if (value != _loginUrl) { _loginUrl = value; OnPropertyChanged(); } } }
        private bool _loginUrlEnabled = true;
        private bool LoginUrlEnabled { get => _loginUrlEnabled; set { if (value != _loginUrlEnabled) { _loginUrlEnabled = value; OnPropertyChanged(); } } }
        private string _referenceName;
        private string ReferenceName { get => _referenceName; set { if (value != _referenceName) { _referenceName = value; OnPropertyChanged(); } } }
        private string _step2Color = aeCore.g[4861];
        private string Step2Color { get => _step2Color; set { if (value != _step2Color) { _step2Color = value; OnPropertyChanged(); } } }
        private bool _referenceNameEnabled;
        private bool ReferenceNameEnabled { get => _referenceNameEnabled; set { if (value != _referenceNameEnabled) { _referenceNameEnabled = value; OnPropertyChanged(); } } }

        /// <summary>
        /// Prepares and runs one login, then returns LoginResult. If cts is null or already
        /// cancelled, it returns the cleared, empty dictionary. If the authorization request lacks
        /// the aeCore.g[46] URL or the aeCore.g[39] entry, it returns an aeCore.g[4862] error. An
        /// exception replaces the result with a single error entry. An empty result after the run
        /// gets the same aeCore.g[48] entry that Cancel writes.
        /// </summary>
        private async Task<Dictionary<string, string>> LoginAsync(string accountName, string userName, CancellationTokenSource cts)
        {
            // Clearing first keeps entries from an earlier login out of this one.
            LoginResult.Clear();

            if (cts == null || cts.IsCancellationRequested == true)
                return LoginResult;

            Dictionary<string, string> objReady = OAuthTokenManager.CreateAuthorizationRequest();
            if (!objReady.ContainsKey(aeCore.g[46]) || !objReady.ContainsKey(aeCore.g[39]))
            {
                LoginResult.Add(aeCore.g[47], aeCore.g[4862]);
                IsLoggingIn = false;
                return LoginResult;
            }

            if (accountName != null)
            {
                // Removes the leading '*' so the name matches the stored entry.
                if (accountName.StartsWith('*'))
                {
                    accountName = accountName.Substring(1);
                }
            }
            try
            {
                IsLoggingIn = true;
                await RunLoginAsync(objReady, accountName, userName, cts);
            }

            catch (Exception e)
            {
                LoginResult.Clear();
                LoginResult.Add(aeCore.g[47], "!Exception " + aeCore.g[6107] + aeCore.MessageSeparator + e?.Message);
            }

            // This happens, for example, when RunLoginAsync returns at once because cts was
            // cancelled between the two checks.
            if (LoginResult.Count == 0)
            {
                LoginResult.Add(aeCore.g[47], aeCore.g[48]);
            }

            // Setting this back to false brings the account list back whatever the outcome.
            IsLoggingIn = false;
            return LoginResult;
        }

        /// <summary>
        /// Runs the two visible steps. It opens the authorization URL and waits for
        /// OAuthTokenManager. Then it either keeps the given account name, or proposes a name and
        /// waits for the user to confirm it or cancel. The final name goes into LoginResult under
        /// aeCore.g[580].
        /// </summary>
        private async Task RunLoginAsync(Dictionary<string, string> settings, string accountName, string userName, CancellationTokenSource cts)
        {
            if (cts == null || cts.IsCancellationRequested == true)
                return;

            // The aeCore.g[46] entry is both opened in the browser and shown in the URL box.
            string sURL = settings[aeCore.g[46]];
            Step1Color = aeCore.g[4860];
            LoginUrlEnabled = true;
            LoginUrl = sURL.ToString();

            Step2Color = aeCore.g[4861];
            ReferenceNameEnabled = false;

            if (string.IsNullOrEmpty(accountName))
                ReferenceName = null;
            else
                ReferenceName = accountName;

            aeCore.OpenUrl(sURL.ToString());

            // Renders the panel through InvokeAsync before the long wait, so step 1 is visible
            // while authorization is pending.
            await InvokeAsync(StateHasChanged);

            // Replaces LoginResult with the authorization result. An aeCore.g[47] entry means it
            // failed or was cancelled, and returning here leaves that entry for the caller.
            LoginResult = await OAuthTokenManager.WaitForAuthorizationAsync(settings, cts);

            if (LoginResult.ContainsKey(aeCore.g[47]))
                return;

            Step1Color = aeCore.g[4861];
            LoginUrlEnabled = false;
            LoginUrl = aeCore.g[4865];

            Step2Color = aeCore.g[4860];
            ReferenceNameEnabled = true;
            // When refreshing a known account, the name and user are written and the method
            // returns without the confirmation wait. IsBusy therefore stays true until
            // OnAccountAction's finally block.
            if (!string.IsNullOrEmpty(accountName))
            {
                if (LoginResult.ContainsKey(aeCore.g[580]))
                    LoginResult[aeCore.g[580]] = accountName;
                else
                    LoginResult.Add(aeCore.g[580], accountName);


                if (!string.IsNullOrEmpty(userName))
                {
                    if (LoginResult.ContainsKey(aeCore.g[33]))
                        LoginResult[aeCore.g[33]] = userName;
                    else
                        LoginResult.Add(aeCore.g[33], userName);
                }
                return;
            }

            else if (!string.IsNullOrEmpty(userName))
            {
                if (LoginResult.ContainsKey(aeCore.g[33]))
                    LoginResult[aeCore.g[33]] = userName;
                else
                    LoginResult.Add(aeCore.g[33], userName);

                ReferenceName = userName;
            }

            else
            {
                // With neither a name nor a user, the user name is fetched using the new
                // authorization result and offered as the proposal.
                userName = await OAuthTokenManager.GetUserInfoAsync(LoginResult, cts);

                if (!string.IsNullOrEmpty(userName))
                {
                    if (LoginResult.ContainsKey(aeCore.g[33]))
                        LoginResult[aeCore.g[33]] = userName;
                    else
                        LoginResult.Add(aeCore.g[33], userName);

                    ReferenceName = userName;
                }
            }
            // Falls back to aeCore.g[181] so the name box never starts empty.
            if (string.IsNullOrEmpty(ReferenceName))
                ReferenceName = aeCore.g[181];

            try
            {
                // A count of 1 means an earlier release was never consumed. A fresh semaphore at 0
                // stops the wait below from passing at once.
                if (_referenceNameConfirmed != null && _referenceNameConfirmed.CurrentCount == 1)
                    _referenceNameConfirmed = new SemaphoreSlim(0, 1);

                if (!aeCore.Ae8xbQZ)
                    await aeCore.Ae6k6q7zK;
                // Clearing busy lets OnLoginStep's confirm path pass its busy guard. The render
                // shows the enabled name box.
                IsBusy = false;
                StateHasChanged();
                // Cancelling the token makes WaitAsync throw OperationCanceledException. The empty
                // catch swallows it, and the cancellation check below decides the result.
                if (_referenceNameConfirmed != null)
                    await _referenceNameConfirmed.WaitAsync(cts.Token);
            }

            catch
            {

            }

            finally
            {
                // Busy goes back on for the rest of the action, and OnAccountAction's finally
                // block clears it.
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }

            // If cancelled, the cancelled entry is written. Otherwise, unless an error entry
            // exists, the trimmed reference name becomes the account name, for example "  Acme Co
            // " becomes "Acme Co". A blank name falls back to aeCore.g[181].
            if (cts == null || cts.IsCancellationRequested == true)
            {
                //cancel pressed
                if (LoginResult.ContainsKey(aeCore.g[47]))
                    LoginResult[aeCore.g[47]] = aeCore.g[48];
                else
                    LoginResult.Add(aeCore.g[47], aeCore.g[48]);
            }
            else if (!LoginResult.ContainsKey(aeCore.g[47]))
            {
                // OK pressed
                accountName = ReferenceName?.Trim();
                if (string.IsNullOrWhiteSpace(accountName))
                    accountName = aeCore.g[181];

                if (LoginResult.ContainsKey(aeCore.g[580]))
                    LoginResult[aeCore.g[580]] = accountName;
                else
                    LoginResult.Add(aeCore.g[580], accountName);
            }
        }
        #endregion

        /// <summary>
        /// The injected NavigationManager supplies Uri and BaseUri for the popup key in
        /// OnInitialized.
        /// </summary>
        [Inject]
        NavigationManager nm { get; set; }

        /// <summary>
        /// Unlike the other properties, the setter raises a notification on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        internal bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Property Changed notification event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property Changed notification support
        /// </summary>
        /// <param name="name">the property name</param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // Raises PropertyChanged with the caller's member name. This does not re-render the
            // component by itself, so the methods here call StateHasChanged where the page must
            // update.
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
