/*
 * Renders an account page for /facebook/accounts as a hand-built Blazor render tree that switches
 * between a list of saved accounts and a device-code login panel, depending on IsLoginMode.
 * Toolbar and footer clicks go through OnButtonClick, which sets IsBusy, opens a CancelScope whose
 * token source is kept in loginCancellation, and picks a branch by comparing the tag with entries
 * of raldaDex.g. A login starts in StartLoginAsync, which requests a device code and turns login
 * mode on. The Copy action then runs WaitForLoginAsync, which starts a timer whose OnPollTimer
 * callback polls FacebookAccounts and releases loginSignal once an error or a success arrives. A
 * successful poll leaves login data in loginResult, and the reference-name OK action encrypts that
 * data and saves it under the chosen name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.quameMex
{
    /// <summary>
    /// The route makes this component a page; OnInitialized uses the current URI under this path to
    /// look up its popup entry.
    /// </summary>
    [Route("/facebook/accounts")]
    public class Accounts : ComponentBase
    {
        /// <summary>
        /// Used only in OnInitialized to turn the current URI into pageKey.
        /// </summary>
        [Inject]
        private NavigationManager nm { get; set; }

        /// <summary>
        /// Sequence numbers are fixed constants so Blazor's diff can match frames between renders.
        /// The body calls either BuildLoginArea or BuildAccountList, and each opens its own region
        /// so its inner numbering can restart at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Accounts</b></div>");
            builder.OpenElement(5, "div");
            // StatusStyle is appended after a fixed align-self rule, so it has to be CSS
            // declarations; it changes whenever StatusMessage stops being equal to description.
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            builder.AddContent(7, StatusMessage);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "aewiz-content");

            // The spinner is added beside the body content, not in place of it, so the list or
            // login panel stays visible while an action runs.
            if (IsBusy)
            {
                builder.AddMarkupContent(10, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }

            // Login and list use different region sequences (11 and 12), so switching mode
            // replaces one region with the other instead of diffing their frames against each
            // other.
            if (IsLoginMode)
            {
                BuildLoginArea(builder, 11);
            }
            else
            {
                BuildAccountList(builder, 12);
            }
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "aewiz-footer");
            builder.OpenElement(15, "button");
            builder.AddAttribute(16, "class", "btn btn-secondary");
            // The literal tag is compared with raldaDex.g entries inside OnButtonClick; a tag
            // matching none of them runs no branch but still goes through the busy and status
            // reset.
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Help")));
            builder.AddContent(18, "Help");
            builder.CloseElement();

            // Value, ValueChanged and ValueExpression together form the two-way binding that
            // @bind-Value would generate, keeping Notes in step with the box.
            builder.OpenComponent<SfTextBox>(19);
            builder.AddComponentParameter(20, "Placeholder", "notes");
            builder.AddComponentParameter(21, "Value", Notes);
            builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(23, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(24, "<div style>* required</div>");

            // These buttons are hidden in login mode, where the login panel supplies its own OK
            // and Cancel Login buttons.
            if (!IsLoginMode)
            {
                builder.OpenElement(25, "button");
                builder.AddAttribute(26, "class", "btn btn-success");
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("OK")));
                builder.AddContent(28, "OK");
                builder.CloseElement();
                builder.OpenElement(29, "button");
                builder.AddAttribute(30, "class", "btn btn-secondary");
                builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Cancel")));
                builder.AddContent(32, "Cancel");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Step one holds the user code and the Copy button, which is disabled once IsCodeEnabled
        /// goes false in WaitForLoginAsync. Step two holds the reference name box, which only
        /// becomes enabled after a successful poll sets IsReferenceEnabled.
        /// </summary>
        private void BuildLoginArea(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ae-grid");
            builder.AddAttribute(2, "style", "grid-template-rows:auto auto auto auto auto 1fr;");
            builder.AddMarkupContent(3, "<div style=\"grid-row:1;\">Click the Copy button. A browser window will open -- login and Paste the code when requested.</div>");

            builder.OpenElement(4, "fieldset");
            builder.AddAttribute(5, "style", "grid-row:2;grid-column:1;background-color:" + CodeBackground);
            builder.AddMarkupContent(6, "<legend>Device Code Login</legend>");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "ae-grid");
            builder.AddAttribute(9, "style", "grid-template-rows:auto;grid-template-columns:1fr auto");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "grid-column:1;");
            // The setter lambda and the expression both point at UserCode, so edits in the box
            // write back to the same property the box reads.
            AddTextBox(builder, 12, IsCodeEnabled, UserCode, value => UserCode = value, () => UserCode);
            builder.CloseElement();
            builder.OpenElement(13, "button");
            builder.AddAttribute(14, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(15, "style", "grid-column:2;");
            // Copy is only meaningful after StartLoginAsync has filled in code, pollInterval and
            // verificationUrl, which happens before this panel is shown.
            builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginButtonClick("AccountLogin_CodeCopy")));
            builder.AddAttribute(17, "disabled", !IsCodeEnabled);
            builder.AddContent(18, "Copy");
            builder.CloseElement();
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "style", "grid-row:3;grid-column:1/span 2;");
            // CodeStatus carries the countdown text that OnPollTimer writes while the login is
            // still pending.
            builder.AddContent(21, CodeStatus);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(22, "fieldset");
            builder.AddAttribute(23, "style", "grid-row:3;grid-column:1;background-color:" + ReferenceBackground);
            builder.AddMarkupContent(24, "<legend>2. Assigning a Reference Name</legend>");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "ae-grid");
            builder.AddAttribute(27, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
            builder.AddMarkupContent(28, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>");
            builder.AddMarkupContent(29, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "style", "grid-row:2;grid-column:2;");
            AddTextBox(builder, 32, IsReferenceEnabled, ReferenceName, value => ReferenceName = value, () => ReferenceName);
            builder.CloseElement();
            builder.OpenElement(33, "button");
            builder.AddAttribute(34, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(35, "style", "grid-column:3; grid-row:2;");
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginButtonClick("AccountLogin_LoginOK")));
            builder.AddContent(37, "OK");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(38, "button");
            builder.AddAttribute(39, "class", "btn btn-secondary ae-red");
            builder.AddAttribute(40, "style", "grid-column:1; grid-row:5;justify-self:start;");
            // Goes to the same cancel path as OnButtonClick's login-mode branch: it marks
            // loginResult as cancelled, cancels loginCancellation and leaves login mode.
            builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginButtonClick("AccountLogin_LoginCancel")));
            builder.AddContent(42, "Cancel Login");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Row one holds the add-account button, row two a toolbar of icon buttons, and row three
        /// the list box; each icon button sends its tag to OnButtonClick.
        /// </summary>
        private void BuildAccountList(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ae-grid");
            builder.AddAttribute(2, "style", "grid-template-rows:auto auto auto 1fr;");
            AddIconButton(builder, 3, "grid-row:1;", "ae-button-facebooklogin", "add", "AccountAdd");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "ae-grid0");
            builder.AddAttribute(6, "style", "grid-row:2;grid-template-columns: 1fr auto auto auto auto;");
            builder.AddMarkupContent(7, "<div style=\"grid-column:1;\"><b>Saved Accounts</b></div>");
            AddIconButton(builder, 8, "grid-column:3;align-self: center;", "ae-button-heartempty", "favorite", "AccountDefault");
            AddIconButton(builder, 9, "grid-column:4;align-self: center;", "ae-button-refresh", "refresh", "AccountRefresh");
            AddIconButton(builder, 10, "grid-column:5;align-self: center;", "ae-button-delete", "delete", "AccountDelete");
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "style", "grid-row:3;");
            builder.OpenComponent<SfListBox<string, string>>(13);
            // LoadAccounts clears and refills this same ObservableCollection, so the list box
            // keeps the same instance across renders.
            builder.AddComponentParameter(14, "DataSource", (IEnumerable<string>)AccountList);
            builder.AddComponentParameter(15, "Height", "300px");
            builder.AddComponentParameter(16, "Value", SelectedAccount);
            // Single-selection binding to SelectedAccount; the actions that act on the selection
            // return early with a status message when it is null or empty.
            builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAccount = value));
            builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<string>>)(() => SelectedAccount));
            // The ChildContent fragment adds ListBoxSelectionSettings in Single mode, so the bound
            // value stays a single string.
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<ListBoxSelectionSettings>(0);
                settings.AddComponentParameter(1, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps the text box in a region so its inner sequences 0 to 4 do not collide with the
        /// caller's; the login area calls it with sequences 12 and 32.
        /// </summary>
        private void AddTextBox(RenderTreeBuilder builder, int sequence, bool enabled, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfTextBox>(0);
            builder.AddComponentParameter(1, "Enabled", enabled);
            builder.AddComponentParameter(2, "Value", value);
            builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(4, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The button has no content of its own: cssClass gives it its look and title gives its
        /// tooltip. The tag is captured by the click closure.
        /// </summary>
        private void AddIconButton(RenderTreeBuilder builder, int sequence, string style, string cssClass, string title, string tag)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "style", style);
            builder.AddAttribute(2, "class", cssClass);
            builder.AddAttribute(3, "title", title);
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick(tag)));
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// A plain property without change notification. It blocks re-entry into OnButtonClick,
        /// gates the LoginOK action and shows the spinner when the next render happens.
        /// </summary>
        private bool IsBusy { get; set; }
        /// <summary>
        /// Raised by the property setters below; rendering is driven by explicit StateHasChanged
        /// calls.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // A null name raises nothing; CallerMemberName fills the name when the caller omits
            // it.
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
        /// <summary>
        /// Each of these setters raises PropertyChanged only when the value actually changes. For
        /// Selections this is a reference comparison of arrays.
        /// </summary>
        private string Notes { get => notes; set { if (value != notes) { notes = value; OnPropertyChanged(nameof(Notes)); } } }
        private string[] Selections { get => selections; set { if (value != selections) { selections = value; OnPropertyChanged(nameof(Selections)); } } }

        private string notes;
        protected override void OnInitialized()
        {
            // pageKey is the current URI with the base URI replaced by raldaDex.g[59], and it is
            // used as the key into raldaDex.OpenPopups.
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);

            if (raldaDex.OpenPopups.ContainsKey(pageKey)) // this section is for Blazor Web implementation of the pages
            {
                // popup stays null when no entry exists, yet OnButtonClick and the Copy action
                // both read popup.AebQxk, so those actions depend on the lookup succeeding here.
                popup = raldaDex.OpenPopups[pageKey];
                popupItems = popup.StepLines;
            }
        }
        private string pageKey;
        PopupWindow popup;
        private string[] selections;

        /// <summary>
        /// Accounts load only after the first render. IsBusy is cleared and StateHasChanged called
        /// in finally, which triggers the render that shows the filled list. The name LoadAccounts
        /// returns is not used here.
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
                finally
                {
                    // This runs in finally, so the busy flag is cleared even if LoadAccounts
                    // throws; the exception itself still propagates from this method.
                    if (raldaDex.Ae8xbQZ == false)
                    {
                        await raldaDex.Ae6k6q7zK; // needed to allow Refresh on static web page - doesn't seem to hurt in app either
                    }
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }
        /// <summary>
        /// Clicks made while busy are dropped. The status resets to description, and the forced
        /// render plus a 50 ms delay lets the spinner show before the action starts.
        /// </summary>
        public async Task OnButtonClick(object tag)
        {
            if (IsBusy)
                return;

            StatusMessage = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                using (var cts = new CancelScope(popup.AebQxk)) // keep this here - breaks if moved to static vars
                {
                    // Publishing the scope's token source lets Cancel Login and the poll timer see
                    // and cancel the running action; finally sets it back to null.
                    loginCancellation = cts.AebQxk;

                    // In login mode this branch records the cancellation text in loginResult under
                    // raldaDex.g[47], cancels the token and leaves login mode. The return still
                    // runs the finally block. Outside login mode it finishes the popup page.
                    if (tag.Equals(raldaDex.g[2817])) // interrupt
                    {
                        if (IsLoginMode)
                        {
                            if (loginResult.ContainsKey(raldaDex.g[47]))
                                loginResult[raldaDex.g[47]] = raldaDex.g[48];
                            else
                                loginResult.Add(raldaDex.g[47], raldaDex.g[48]);

                            if (loginCancellation != null && !loginCancellation.IsCancellationRequested)
                                loginCancellation.Cancel();

                            IsLoginMode = false;
                            return;
                        }
                        else
                        {
                            await popup.FinishPage();
                        }
                    }
                    else if (tag.Equals(raldaDex.g[2818])) // help
                    {
                        string helpPage = raldaDex.g[5620];
                        // The help address is built from a fixed prefix, raldaDex.g[5620] and
                        // raldaDex.Aevjqx, then opened through raldaDex.OpenUrl.
                        raldaDex.OpenUrl("https://help.priritia.com/function/" + helpPage + raldaDex.Aevjqx);
                    }
                    else if (tag.Equals(raldaDex.g[5560])) // close the page
                    {
                        await popup.FinishPage();
                    }
                    else if (tag.Equals(raldaDex.g[4850])) // login to a new account
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
                        // A null account name means a new account, so OnPollTimer later takes the
                        // reference name from the poll result instead.
                        await StartLoginAsync(null, cts.AebQxk);
                    }
                    else if (tag.Equals(raldaDex.g[4853])) // login again to the selected account
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);

                        // The return leaves StatusMessage holding the prompt; finally clears
                        // IsBusy but does not reset the message.
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            StatusMessage = raldaDex.g[4855];
                            return;
                        }

                        string accountName = SelectedAccount;
                        // The selected name becomes pendingReferenceName, which OnPollTimer puts
                        // into the reference name box ahead of any name in the poll result.
                        await StartLoginAsync(accountName, cts.AebQxk); // show the Reference Name screen
                    }
                    else if (tag.Equals(raldaDex.g[4856])) // Favorite
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            StatusMessage = raldaDex.g[4855];
                            return;
                        }

                        string accountName = SelectedAccount;
                        // This branch removes the selected account, reloads the list and clears
                        // the selection.
                        FacebookAccounts.RemoveAccount(accountName);
                        LoadAccounts();
                        SelectedAccount = null;
                    }
                    else if (tag.Equals(raldaDex.g[4858])) // Delete
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4859]);
                        if (string.IsNullOrEmpty(SelectedAccount))
                        {
                            StatusMessage = raldaDex.g[4855];
                            return;
                        }

                        string accountName = SelectedAccount;
                        // This branch calls SetCurrentAccount with the selected name and reloads
                        // the list; the selection stays as it was.
                        FacebookAccounts.SetCurrentAccount(accountName);
                        LoadAccounts();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any branch is not rethrown. It becomes a status line prefixed
                // with raldaDex.g[5621].
                if (StatusMessage != null) StatusMessage = raldaDex.g[5621] + ex.Message;
            }
            finally
            {
                // The using block has already ended by this point. Clearing the field makes a
                // running poll timer stop itself on its next tick and gives Cancel Login nothing
                // to cancel.
                loginCancellation = null;

                if (raldaDex.Ae8xbQZ == false)
                {
                    await raldaDex.Ae6k6q7zK; // needed to allow Refresh on static web page - doesn't seem to hurt in app either
                }
                IsBusy = false;
                StateHasChanged(); // Ensure UI updates
            }
        }
        /// <summary>
        /// The key raldaDex.g[47] carries an error or cancellation text, and the key raldaDex.g[1]
        /// carries the login data stored on success. Each poll replaces the whole dictionary.
        /// </summary>
        internal Dictionary<string, string> loginResult = new Dictionary<string, string>();
        /// <summary>
        /// Shared by the click handlers and the timer thread. While polling, a null or cancelled
        /// source is the signal for OnPollTimer to stop.
        /// </summary>
        CancellationTokenSource loginCancellation;

        private List<string> popupItems = new List<string>();
        private ObservableCollection<string> Choices { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Holds names exactly as FacebookAccounts.GetAccountNames returns them, including any
        /// leading '*'.
        /// </summary>
        private ObservableCollection<string> AccountList { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Starts as description, and StatusStyle compares against that same string to pick the
        /// default style.
        /// </summary>
        public string StatusMessage { get; set; } = description;
        public string StatusStyle
        {
            get
            {
                // There are three styles. The default description gives raldaDex.g[4806], the
                // exact waiting text gives raldaDex.g[4807], and any other message, such as errors
                // or prompts, gives raldaDex.g[4808].
                if (StatusMessage == description)
                    return raldaDex.g[4806];
                else if (StatusMessage == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                else
                    return raldaDex.g[4808];
            }
        }
        /// <summary>
        /// Written by the list box's ValueChanged and cleared after the removal action; the toolbar
        /// actions read it.
        /// </summary>
        private string SelectedAccount { get => selectedAccount; set { if (value != selectedAccount) { selectedAccount = value; OnPropertyChanged(nameof(SelectedAccount)); } } }

        private string selectedAccount;
        // handles only saved accounts, managing the ListBox for all saved accounts in this connector
        private string LoadAccounts()
        {
            // Clearing and refilling keeps the same collection instance bound to the list box. The
            // method returns the first name with one leading '*' removed, so "*Main" gives "Main"
            // and "Other" stays "Other". An empty list gives null. No caller in this class uses
            // the returned value.
            AccountList.Clear();
            List<string> accounts = FacebookAccounts.GetAccountNames();
            foreach (var account in accounts)
            {
                AccountList.Add(account);
            }
            // return the top item
            if (accounts.Count > 0)
            {
                if (accounts[0].StartsWith('*'))
                    return accounts[0].Substring(1);
                else
                    return accounts[0];
            }
            return null;
        }
        /// <summary>
        /// Set to true by StartLoginAsync before the device-code request. Set to false by both
        /// cancel paths and after a reference name is saved.
        /// </summary>
        private bool IsLoginMode { get => isLoginMode; set { if (value != isLoginMode) { isLoginMode = value; OnPropertyChanged(nameof(IsLoginMode)); } } }

        private bool isLoginMode = false;
        /// <summary>
        /// The two fieldset backgrounds swap between raldaDex.g[4860] and raldaDex.g[4861] to mark
        /// the active step. The code box starts on 4860 and moves to 4861 when Copy starts waiting,
        /// while the reference box starts on 4861 and moves to 4860 on a successful poll.
        /// </summary>
        private string CodeBackground { get => codeBackground; set { if (value != codeBackground) { codeBackground = value; OnPropertyChanged(nameof(CodeBackground)); } } }

        private string codeBackground = raldaDex.g[4860];
        private string UserCode { get => userCode; set { if (value != userCode) { userCode = value; OnPropertyChanged(nameof(UserCode)); } } }

        private string userCode;
        private string CodeStatus { get => codeStatus; set { if (value != codeStatus) { codeStatus = value; OnPropertyChanged(nameof(CodeStatus)); } } }

        private string codeStatus;
        /// <summary>
        /// True at start and reset by StartLoginAsync; WaitForLoginAsync sets it false, which
        /// disables both the code box and the Copy button.
        /// </summary>
        private bool IsCodeEnabled { get => isCodeEnabled; set { if (value != isCodeEnabled) { isCodeEnabled = value; OnPropertyChanged(nameof(IsCodeEnabled)); } } }

        private bool isCodeEnabled = true;
        private string ReferenceName { get => referenceName; set { if (value != referenceName) { referenceName = value; OnPropertyChanged(nameof(ReferenceName)); } } }

        private string referenceName;
        private string ReferenceBackground { get => referenceBackground; set { if (value != referenceBackground) { referenceBackground = value; OnPropertyChanged(nameof(ReferenceBackground)); } } }

        private string referenceBackground = raldaDex.g[4861];
        /// <summary>
        /// False until a successful poll, so the reference name box stays read-only until there is
        /// login data to save.
        /// </summary>
        private bool IsReferenceEnabled { get => isReferenceEnabled; set { if (value != isReferenceEnabled) { isReferenceEnabled = value; OnPropertyChanged(nameof(IsReferenceEnabled)); } } }

        private bool isReferenceEnabled = false;
        /// <summary>
        /// Null for a new account; it holds the selected name for a re-login, and OnPollTimer gives
        /// it priority when filling ReferenceName.
        /// </summary>
        internal string pendingReferenceName;
        /// <summary>
        /// Clears any earlier result and does nothing if the token is already cancelled. Login mode
        /// turns on before the request is awaited, so the panel shows while the request runs. On an
        /// exception, login mode stays on and the error text only goes into loginResult and the log
        /// call.
        /// </summary>
        private async Task StartLoginAsync(string accountName, CancellationTokenSource cts)
        {
            loginResult.Clear();

            if (cts.IsCancellationRequested)
                return;

            CodeStatus = null;
            pendingReferenceName = accountName;

            try
            {
                IsLoginMode = true; // setting this to true here will cause the dialog to replace the list box area
                string response = await FacebookAccounts.RequestDeviceCodeAsync(cts);

                string responseUserCode = raldaDex.ReadJsonValue(raldaDex.g[5622], response);
                UserCode = responseUserCode;
                code = raldaDex.ReadJsonValue(raldaDex.g[51], response);
                verificationUrl = raldaDex.ReadJsonValue(raldaDex.g[5623], response);
                string secondsText = raldaDex.ReadJsonValue(raldaDex.g[63], response);
                secondsRemaining = 0;
                // int.TryParse leaves 0 when the text is missing or not a number, so the countdown
                // would then start from 0.
                int.TryParse(secondsText, out secondsRemaining);

                int.TryParse(raldaDex.ReadJsonValue(raldaDex.g[5624], response), out pollInterval);
                // A missing value parses to 0 and is raised to 5, and "3" also becomes 5, while
                // "10" stays 10; the timer period is this many seconds.
                if (pollInterval < 5) pollInterval = 5;

                CodeBackground = raldaDex.g[4860];
                IsCodeEnabled = true;

                ReferenceBackground = raldaDex.g[4861];
                IsReferenceEnabled = false;
            }
            catch (Exception ex)
            {
                // When the token was cancelled, the result key raldaDex.g[47] gets the
                // cancellation text raldaDex.g[48]. Otherwise it gets raldaDex.g[3062] followed by
                // the exception message.
                if (cts.IsCancellationRequested)
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                    loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                    return;
                }
                else
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3062] + ex?.Message);
                    loginResult.Add(raldaDex.g[47], raldaDex.g[3062] + ex?.Message);
                    return;
                }
            }
        }
        /// <summary>
        /// Unlike OnButtonClick, this handler has no busy guard at entry; only the LoginOK branch
        /// checks IsBusy. Each click first resets the status line.
        /// </summary>
        private async Task OnLoginButtonClick(object tag)
        {
            StatusMessage = description;

            // This repeats OnButtonClick's login-mode cancel: it marks loginResult, cancels any
            // active token source and returns to the account list.
            if (tag.Equals(raldaDex.g[4868])) // Cancel Login
            {
                if (loginResult.ContainsKey(raldaDex.g[47]))
                    loginResult[raldaDex.g[47]] = raldaDex.g[48];
                else
                    loginResult.Add(raldaDex.g[47], raldaDex.g[48]);

                if (loginCancellation != null && !loginCancellation.IsCancellationRequested)
                    loginCancellation.Cancel();

                IsLoginMode = false; // this will return to normal mode
                return;
            }

            if (tag.Equals(raldaDex.g[5625])) // Copy
            {
                using (var cts = new CancelScope(popup.AebQxk))
                {
                    string accountName = SelectedAccount;
                    // The call returns only after the poll timer releases loginSignal or the token
                    // is cancelled. The dictionary it returns is not used; LoginOK later reads the
                    // loginResult field instead.
                    await WaitForLoginAsync(accountName, cts.AebQxk);
                }
            }
            else if (tag.Equals(raldaDex.g[4869])) // LoginOK
            {
                if (IsBusy || !loginResult.ContainsKey(raldaDex.g[1]))
                    return;

                string name = ReferenceName;
                // This needs loginResult to hold raldaDex.g[1], which only a successful poll
                // stores. The reference name box is also enabled only at that point.
                string loginData = raldaDex.EncryptString(loginResult[raldaDex.g[1]]);
                // The encrypted login data is stored under whatever text is in the reference name
                // box at that moment.
                FacebookAccounts.SetValue(name, loginData);

                LoadAccounts();
                IsLoginMode = false;
            }

            // Renders the outcome of the chosen action; the Cancel branch returned earlier and
            // skips this.
            await InvokeAsync(StateHasChanged);
            if (raldaDex.Ae8xbQZ == false)
            {
                await raldaDex.Ae6k6q7zK; // needed to allow Refresh on static web page - doesn't seem to hurt in app either
            }
        }
        /// <summary>
        /// Stores cts as loginCancellation so the timer can see it, and awaits raldaDex.AeQ6k7k4x
        /// with the user code. It then locks the code step, starts polling, opens the verification
        /// page and waits on loginSignal.
        /// </summary>
        private async Task<Dictionary<string, string>> WaitForLoginAsync(string accountName, CancellationTokenSource cts)
        {
            loginResult.Clear();

            if (cts.IsCancellationRequested)
                return new Dictionary<string, string>();

            loginCancellation = cts;
            await raldaDex.AeQ6k7k4x(UserCode, cts);

            CodeBackground = raldaDex.g[4861];
            IsCodeEnabled = false;

            // Cleared so the first timer tick is allowed to poll.
            isPolling = false;
            // The first tick and every later one come pollInterval seconds apart; with the default
            // 5 that is 5000 ms each.
            pollTimer = new System.Threading.Timer(OnPollTimer, null, pollInterval * 1000, pollInterval * 1000);

            // When the device-code response gave no verification URL, raldaDex.g[5626] is opened
            // instead.
            if (string.IsNullOrEmpty(verificationUrl))
                verificationUrl = raldaDex.g[5626];
            raldaDex.OpenUrl(verificationUrl);

            try
            {
                try
                {
                    // A count of 1 means a release left over from an earlier login, which would
                    // let the wait return at once, so a fresh empty semaphore replaces it.
                    if (loginSignal != null && loginSignal.CurrentCount == 1)
                        loginSignal = new SemaphoreSlim(0, 1);

                    IsBusy = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(50);

                    if (raldaDex.Ae8xbQZ == false)
                    {
                        await raldaDex.Ae6k6q7zK; // needed to allow Refresh on static web page - doesn't seem to hurt in app either
                    }

                    if (loginSignal != null)
                        await loginSignal.WaitAsync(cts.Token); // wait until the timer releases the semaphore
                }
                catch { }
            }
            finally
            {
                if (raldaDex.Ae8xbQZ == false)
                {
                    await raldaDex.Ae6k6q7zK; // needed to allow Refresh on static web page - doesn't seem to hurt in app either
                }
                IsBusy = false;
                StateHasChanged(); // Ensure UI updates
            }

            // When nothing was recorded, the caller gets the cancellation text under
            // raldaDex.g[47] rather than an empty dictionary.
            if (loginResult.Count == 0)
                loginResult.Add(raldaDex.g[47], raldaDex.g[48]);

            return loginResult;
        }
        /// <summary>
        /// The device code from StartLoginAsync; each poll sends it to
        /// FacebookAccounts.PollDeviceLoginAsync.
        /// </summary>
        string code;
        private string verificationUrl;
        /// <summary>
        /// Counts down by pollInterval on every pending poll; for example 600 becomes 595 after the
        /// first pending tick at a 5-second interval.
        /// </summary>
        private int secondsRemaining = 0;
        /// <summary>
        /// Seconds between polls, raised to at least 5 in StartLoginAsync.
        /// </summary>
        int pollInterval = 5; // default
        System.Threading.Timer pollTimer;
        /// <summary>
        /// Keeps timer ticks from starting a second poll while one is still running, as happens
        /// when a poll takes longer than the interval.
        /// </summary>
        bool isPolling = false;
        /// <summary>
        /// Maximum count 1 and starting count 0. Every release checks CurrentCount == 0 first,
        /// because releasing past the maximum throws SemaphoreFullException.
        /// </summary>
        private SemaphoreSlim loginSignal = new SemaphoreSlim(0, 1);
        /// <summary>
        /// Static, so every instance uses the same default status text, and StatusStyle recognises
        /// it by equality.
        /// </summary>
        private static string description = "Accounts available in this connector";
        /// <summary>
        /// Runs on a thread-pool timer thread as async void, so exceptions cannot reach a caller
        /// and every path has to stop the timer and release the semaphore itself.
        /// </summary>
        private async void OnPollTimer(object state)
        {
            await Task.Delay(1);

            // A null or cancelled source means the login was cancelled or the owning action ended.
            // The timer stops and the waiting WaitForLoginAsync is released.
            if (loginCancellation == null || loginCancellation.IsCancellationRequested)
            {
                try
                {
                    pollTimer.Change(Timeout.Infinite, Timeout.Infinite);  // stop the timer
                    if (loginSignal != null && loginSignal.CurrentCount == 0)
                        loginSignal.Release(); // release the semaphore

                    isPolling = false;
                }
                catch { }
                return;
            }

            if (isPolling)
                return;

            try
            {
                isPolling = true;
                // The whole dictionary is replaced, so an error under raldaDex.g[47] or data under
                // raldaDex.g[1] reflects only the latest poll.
                loginResult = await FacebookAccounts.PollDeviceLoginAsync(code, loginCancellation);
                if (loginResult.ContainsKey(raldaDex.g[47]))
                {
                    string error = loginResult[raldaDex.g[47]];
                    // The first two error matches are treated as not finished: they lower the
                    // countdown, update CodeStatus and leave the timer running.
                    if (error.Contains(raldaDex.g[5627]))
                    {
                        secondsRemaining = secondsRemaining - pollInterval;
                        CodeStatus = raldaDex.g[5628] + secondsRemaining.ToString();
                        isPolling = false; // allow timer to be called again
                        return;
                    }
                    else if (error.Contains(raldaDex.g[5629]))
                    {
                        secondsRemaining = secondsRemaining - pollInterval;
                        CodeStatus = raldaDex.g[5630];
                        isPolling = false; // allow timer to be called again
                        return;
                    }
                    else if (error.Contains(raldaDex.g[5631]))
                    {
                        // The remaining error cases are terminal. Each sets a status message, and
                        // then the timer is stopped and the waiter released.
                        StatusMessage = raldaDex.g[5632];
                    }
                    else if (error.Contains(raldaDex.g[47]))
                    {
                        // When the error text itself contains the raldaDex.g[47] key, the message
                        // is read out of it as JSON.
                        StatusMessage = raldaDex.g[2874] + raldaDex.ReadJsonValue(raldaDex.g[47], error);
                    }
                    else
                    {
                        StatusMessage = raldaDex.g[2874] + error;
                    }
                    pollTimer.Change(Timeout.Infinite, Timeout.Infinite);  // stop the timer
                    if (loginSignal != null && loginSignal.CurrentCount == 0)
                        loginSignal.Release(); // release the semaphore
                }
                else if (loginResult.ContainsKey(raldaDex.g[1]))
                {
                    StatusMessage = description;

                    ReferenceBackground = raldaDex.g[4860];
                    IsReferenceEnabled = true;
                    // For a re-login, the account name passed in takes priority. A new login falls
                    // back to the name under raldaDex.g[580] when the result has one.
                    if (!string.IsNullOrEmpty(pendingReferenceName))
                    {
                        ReferenceName = pendingReferenceName;
                    }
                    else if (loginResult.ContainsKey(raldaDex.g[580]))
                    {
                        ReferenceName = loginResult[raldaDex.g[580]];
                    }
                    pollTimer.Change(Timeout.Infinite, Timeout.Infinite);  // stop the timer
                    if (loginSignal != null && loginSignal.CurrentCount == 0)
                        loginSignal.Release(); // release the semaphore
                }
                // Reached both after a terminal result and when the result has neither key; in the
                // second case the timer keeps running and polls again.
                isPolling = false; // allow timer to be called again
            }
            catch (Exception ex)
            {
                // A failed poll is terminal: the message is shown, the timer stops and the waiter
                // is released.
                StatusMessage = raldaDex.g[2874] + ex.Message;
                pollTimer.Change(Timeout.Infinite, Timeout.Infinite);  // stop the timer
                if (loginSignal != null && loginSignal.CurrentCount == 0)
                    loginSignal.Release(); // release the semaphore
                isPolling = false; // allow timer to be called again
            }
            finally
            {
                // InvokeAsync moves the render onto the renderer's dispatcher because this runs on
                // a timer thread. It also runs after the early returns in the pending branches.
                await InvokeAsync(StateHasChanged); // Ensure UI updates
            }
        }
    }
}
