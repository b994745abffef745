/*
 * Renders a routed Blazor page where the user picks, adds, refreshes or deletes a Google Ads login
 * account, then turns that choice into command lines for the PopupWindow that hosts the page.
 * BuildRenderTree draws one of two views, chosen by AeQKqY: the account picker, or a two-step
 * login panel. On first render the component loads the stored account names and may restore
 * earlier choices from "set name=value" step lines. The account buttons go through Ae9q6k8v0g into
 * LoginAsync and RunLoginAsync, which open a browser, await authorization and then wait on
 * loginSignal until the login OK button releases it or a cancel cancels loginCts. The footer OK
 * builds the command list into popupWindow.ResultLines and calls FinishPage, and IsBusy keeps most
 * handlers from starting while another one runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System.Threading;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.brabeBex
{
    /// <summary>
    /// Served at this path; OnInitialized uses the current URI to find the PopupWindow entry that
    /// belongs to this page.
    /// </summary>
    [Route("/googleadwords/customers")]
    public class AdsCustomers : ComponentBase
    {
        [Inject]
        private NavigationManager nm { get; set; }

        [Inject]
        SfDialogService DialogService { get; set; }

        /// <summary>
        /// Key into raldaDex.OpenPopups, made in OnInitialized from the current URI with its base
        /// URI part replaced.
        /// </summary>
        private string windowKey;
        /// <summary>
        /// Set by OnInitialized only when raldaDex.OpenPopups holds windowKey. It supplies the
        /// cancellation source AebQxk, input resolution, cell picking, ResultLines and FinishPage
        /// used by the handlers below.
        /// </summary>
        private PopupWindow popupWindow = null;
        /// <summary>
        /// Working account name, filled from a restored setting, from the first list entry without
        /// its leading '*', or from a login result.
        /// </summary>
        private string accountName;

        /// <summary>
        /// Builds the render tree by hand, so each sequence number must stay a fixed constant for
        /// its position. The helper calls take a block of numbers: AddAccountButton at 22 uses 22
        /// to 26, so the next literal is 27, and AddTextBox at 55 is followed by 59.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");
            // busy starts true, so the spinner is shown on the first render until
            // OnAfterRenderAsync clears IsBusy.
            if (IsBusy)
                builder.AddMarkupContent(2, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "aewiz-header");
            builder.AddMarkupContent(5, "<div style=\"align-self:center;\"><b>Google Ads Customers</b></div>\r\n        ");
            builder.OpenElement(6, "div");
            // The status line's extra style comes from AeKkQj, which picks one of three values by
            // comparing StatusText.
            builder.AddAttribute(7, "style", "align-self:center;" + AeKkQj);
            builder.AddContent(8, StatusText);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n\r\n    ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "aewiz-content");
            builder.AddAttribute(12, "style", "padding:10px;");
            // While AeQKqY is false the account picker is drawn; while a login runs the two login
            // steps are drawn instead.
            if (!AeQKqY)
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "ae-grid");
                builder.AddAttribute(15, "style", "grid-template-columns:1fr;grid-template-rows:auto 1fr;");
                builder.OpenElement(16, "fieldset");
                builder.AddAttribute(17, "style", "grid-row:1; grid-column:1;background-color:whitesmoke;");
                builder.AddMarkupContent(18, "<legend><b>Login Account *</b></legend>\r\n                    ");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "ae-grid");
                builder.AddAttribute(21, "style", "grid-template-columns:auto auto 1fr auto auto;");
                // The last argument is the tag string that Ae9q6k8v0g compares to pick its branch.
                AddAccountButton(builder, 22, "grid-row:1;grid-column:1/span 5;", "ae-button-googlelogin", "add", "Accounts_AddAccount");
                builder.AddMarkupContent(27, "\r\n\r\n                    ");
                builder.AddMarkupContent(28, "<div style=\"grid-row:2;grid-column:1;align-self:center;\">Account</div>\r\n                    ");
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "style", "grid-row:2; grid-column: 2/span 3;");
                // The dropdown is two-way bound to SelectedAccount through ValueChanged and
                // ValueExpression, and filters entries that contain the typed text.
                builder.OpenComponent<SfDropDownList<string, string>>(31);
                builder.AddComponentParameter(32, "DataSource", (IEnumerable<string>)AccountNames);
                builder.AddComponentParameter(33, "AllowFiltering", true);
                builder.AddComponentParameter(34, "FilterType", FilterType.Contains);
                builder.AddComponentParameter(35, "PopupHeight", "250px");
                builder.AddComponentParameter(36, "Value", SelectedAccount);
                builder.AddComponentParameter(37, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => SelectedAccount = value)));
                builder.AddComponentParameter(38, "ValueExpression", (Expression<Func<string>>)(() => SelectedAccount));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(39, "\r\n                    ");
                AddAccountButton(builder, 40, "grid-row:2;grid-column:3;align-self: center;", "ae-button-refresh", "refresh", "Accounts_RefreshAccount");
                builder.AddMarkupContent(45, "\r\n                    ");
                AddAccountButton(builder, 46, "grid-row:2;grid-column:4; align-self: center;", "ae-button-delete", "delete", "Accounts_DeleteAccount");
                builder.AddMarkupContent(51, "\r\n\r\n                    ");
                // The free "or value" text goes to AccountValue, which BuildCommandsAsync prefers
                // over the dropdown selection whenever it is not empty.
                builder.AddMarkupContent(52, "<div style=\"grid-row:3; grid-column: 2; align-self:center;\">or value</div>\r\n                    ");
                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "style", "grid-row:3; grid-column: 3/span 2;");
                AddTextBox(builder, 55, AccountValue, value => AccountValue = value, () => AccountValue);
                builder.CloseElement();
                builder.AddMarkupContent(59, "\r\n                    ");
                // This button fills AccountValue with a sheet address picked in the main window,
                // through GetCellReferenceAsync.
                AddAccountButton(builder, 60, "grid-row:3; grid-column:5;", "ae-button-cellreference", "cell reference", "Accounts_CellRef");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // Login view, shown while AeQKqY is true. Its controls are driven by the step
                // colours and enabled flags that RunLoginAsync sets.
                builder.OpenElement(65, "div");
                builder.AddAttribute(66, "class", "ae-grid");
                builder.AddAttribute(67, "style", "grid-template-rows:auto auto auto auto 1fr;");
                builder.AddMarkupContent(68, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>\r\n            ");

                builder.OpenElement(69, "fieldset");
                // LoginStepColor and ReferenceStepColor swap between the same two values in
                // RunLoginAsync, so the background marks which step is active.
                builder.AddAttribute(70, "style", "grid-row:2;grid-column:1;background-color:" + LoginStepColor);
                builder.AddMarkupContent(71, "<legend>1. Opening a Browser Window</legend>\r\n                ");
                builder.OpenElement(72, "div");
                builder.AddAttribute(73, "class", "ae-grid");
                builder.AddAttribute(74, "style", "grid-template-rows:auto auto;");
                builder.AddMarkupContent(75, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>\r\n                    ");
                builder.OpenElement(76, "div");
                builder.AddAttribute(77, "style", "grid-row:2;");
                // The login URL box is enabled while the browser step is waiting, then disabled
                // once authorization returns.
                AddTextBox(builder, 78, LoginUrl, value => LoginUrl = value, () => LoginUrl, "Enabled", LoginUrlEnabled);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(83, "\r\n            ");

                builder.OpenElement(84, "fieldset");
                builder.AddAttribute(85, "style", "grid-row:3;grid-column:1;background-color:" + ReferenceStepColor);
                builder.AddMarkupContent(86, "<legend>2. Assigning a Reference Name</legend>\r\n                ");
                builder.OpenElement(87, "div");
                builder.AddAttribute(88, "class", "ae-grid");
                builder.AddAttribute(89, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
                builder.AddMarkupContent(90, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>\r\n                    ");
                builder.AddMarkupContent(91, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>\r\n                    ");
                builder.OpenElement(92, "div");
                builder.AddAttribute(93, "style", "grid-row:2;grid-column:2;");
                // The reference name can be edited only after authorization, when RunLoginAsync
                // sets ReferenceNameEnabled to true.
                AddTextBox(builder, 94, ReferenceName, value => ReferenceName = value, () => ReferenceName, "Enabled", ReferenceNameEnabled);
                builder.CloseElement();
                builder.AddMarkupContent(99, "\r\n                    ");
                builder.OpenElement(100, "button");
                builder.AddAttribute(101, "class", "btn btn-secondary ae-green");
                builder.AddAttribute(102, "style", "grid-column:3; grid-row:2;");
                // This tag goes to LoginButtonAsync, which releases loginSignal only when
                // ReferenceName is not empty.
                builder.AddAttribute(103, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => LoginButtonAsync("AccountLogin_LoginOK"))));
                builder.AddMarkupContent(104, "\r\n                        OK\r\n                    ");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(105, "\r\n                ");

                builder.OpenElement(106, "button");
                builder.AddAttribute(107, "class", "btn btn-secondary ae-red");
                builder.AddAttribute(108, "style", "grid-row:4;grid-column:1;justify-self:start;");
                // Cancel Login goes to LoginButtonAsync, whose cancel branch runs even while
                // IsBusy is true.
                builder.AddAttribute(109, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => LoginButtonAsync("AccountLogin_LoginCancel"))));
                builder.AddMarkupContent(110, "\r\n                Cancel Login\r\n            ");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(111, "\r\n\r\n    ");

            builder.OpenElement(112, "div");
            builder.AddAttribute(113, "class", "aewiz-footer");
            builder.OpenElement(114, "button");
            builder.AddAttribute(115, "class", "btn btn-secondary");
            // Help is drawn in both views. FooterButtonAsync acts on it only when IsBusy is false.
            builder.AddAttribute(116, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => FooterButtonAsync("Help"))));
            builder.AddContent(117, "Help");
            builder.CloseElement();
            builder.AddMarkupContent(118, "\r\n        ");
            // Notes text box. Its value becomes the first command lines written by
            // BuildCommandsAsync.
            AddTextBox(builder, 119, Notes, value => Notes = value, () => Notes, "Placeholder", "notes");
            builder.AddMarkupContent(124, "\r\n        ");
            builder.AddMarkupContent(125, "<div style>* required</div>");
            // The footer OK and Cancel buttons are left out during a login; the login view has its
            // own OK and Cancel Login buttons.
            if (!AeQKqY)
            {
                builder.OpenElement(126, "button");
                builder.AddAttribute(127, "class", "btn btn-success");
                builder.AddAttribute(128, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => FooterButtonAsync("OK"))));
                builder.AddContent(129, "OK");
                builder.CloseElement();
                builder.AddMarkupContent(130, "\r\n            ");
                builder.OpenElement(131, "button");
                builder.AddAttribute(132, "class", "btn btn-secondary");
                builder.AddAttribute(133, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => FooterButtonAsync("Cancel"))));
                builder.AddContent(134, "Cancel");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits an empty button that takes five sequence numbers, from sequence to sequence+4. A
        /// click runs Ae9q6k8v0g with the given tag.
        /// </summary>
        private void AddAccountButton(RenderTreeBuilder builder, int sequence, string style, string cssClass, string title, string tag)
        {
            builder.OpenElement(sequence, "button");
            builder.AddAttribute(sequence + 1, "style", style);
            builder.AddAttribute(sequence + 2, "class", cssClass);
            builder.AddAttribute(sequence + 3, "title", title);
            builder.AddAttribute(sequence + 4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => Ae9q6k8v0g(tag))));
            builder.CloseElement();
        }

        /// <summary>
        /// Opens an SfTextBox at sequence and pre-increments for each parameter. With the optional
        /// parameter, a call at 78 uses 79 for Enabled, 80 for Value, 81 for ValueChanged and 82
        /// for ValueExpression; without it only up to sequence+3 is used. Callers therefore leave
        /// five numbers free.
        /// </summary>
        private void AddTextBox(RenderTreeBuilder builder, int sequence, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression, string parameterName = null, object parameterValue = null)
        {
            builder.OpenComponent<SfTextBox>(sequence);
            if (parameterName != null)
                builder.AddComponentParameter(++sequence, parameterName, parameterValue);
            builder.AddComponentParameter(++sequence, "Value", value);
            builder.AddComponentParameter(++sequence, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.AddComponentParameter(++sequence, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged. Handlers check it
        /// to refuse a second start while work runs.
        /// </summary>
        internal bool IsBusy
        {
            get
            {
                return busy;
            }
            set
            {
                busy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Default status text. AeKkQj and several handlers compare StatusText against this value
        /// or reset it to it.
        /// </summary>
        static string description = "Get the list of customers for a selected login account";

        /// <summary>
        /// Errors are written here with a "!Exception " prefix by the catch blocks below.
        /// </summary>
        public string StatusText { get; set; } = description;

        /// <summary>
        /// Returns one of three style values: one for the default description, one for the waiting
        /// text that GetCellReferenceAsync sets, and one for any other text, such as errors.
        /// </summary>
        public String AeKkQj
        {
            get
            {
                if (StatusText == description)
                    return raldaDex.g[4806];
                else if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                else
                    return raldaDex.g[4808];
            }
        }

        /// <summary>
        /// Step lines that the Get and Is setting helpers read. BuildCommandsAsync replaces the
        /// list with the output lines.
        /// </summary>
        List<String> commands = new List<String>();
        /// <summary>
        /// Shared by LoginAsync, RunLoginAsync and both button handlers. RunLoginAsync replaces it
        /// with the dictionary that authorization returns, and later writes go to that new object.
        /// </summary>
        internal Dictionary<string, string> loginResult = new Dictionary<string, string>();

        /// <summary>
        /// Finds this page's PopupWindow by windowKey and starts commands from its StepLines. If
        /// nothing matches, popupWindow stays null.
        /// </summary>
        protected override void OnInitialized()
        {
            windowKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(windowKey))
            {
                popupWindow = raldaDex.OpenPopups[windowKey];
                commands = popupWindow.StepLines;
            }
        }

        /// <summary>
        /// Restores the account choice from step lines. A value starting with '*' means the default
        /// account, and a true flag setting sends the value through popupWindow.ResolveInput. A
        /// name found in AccountNames, as is or with a leading '*', is selected; any other name
        /// becomes the free value. Because commands then refers to newCommands itself, the final
        /// Clear also empties the list that was passed in.
        /// </summary>
        private async Task ApplyCommandsAsync(List<String> newCommands, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            if (newCommands == null)
                commands = new List<String>();
            else
                commands = newCommands;

            Notes = GetSetting(raldaDex.g[4870]);
            accountName = GetSetting(raldaDex.g[580]);
            if (!String.IsNullOrEmpty(accountName))
            {
                // These branches write selectedAccount and accountValue straight to the fields, so
                // no PropertyChanged is raised for them.
                if (accountName.StartsWith('*'))
                {
                    selectedAccount = null;
                    accountValue = "* Default Account";
                    // The shown value is a fixed label, while accountName gets the stored default
                    // account.
                    accountName = AdsAccounts.GetDefaultAccount();
                }
                else if (IsSettingTrue(raldaDex.g[581]))
                {
                    selectedAccount = null;
                    AccountValue = accountName;
                    // The raw setting stays visible in AccountValue; accountName gets the resolved
                    // result.
                    accountName = await popupWindow.ResolveInput(AccountValue, cts);
                }
                else if (AccountNames.Contains(accountName))
                {
                    SelectedAccount = accountName;
                }
                else if (AccountNames.Contains("*" + accountName))
                {
                    SelectedAccount = "*" + accountName;
                }
                else
                {
                    selectedAccount = null;
                    AccountValue = accountName;
                }
            }
            commands.Clear();
        }
        /// <summary>
        /// Runs its work only on the first render. It shows the spinner, loads the accounts, and
        /// either restores from Connector.StepLines or selects the first account. With a first
        /// entry "*Main", SelectedAccount is "*Main" and accountName is "Main".
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                try
                {
                    // CancelScope is built from popupWindow.AebQxk. Its AebQxk source is passed on
                    // so the work below can stop when it is cancelled.
                    using (var scope = new CancelScope(popupWindow.AebQxk))
                    {
                        LoadAccounts();
                        if (Connector.StepLines.Count > 0)
                        {
                            await ApplyCommandsAsync(Connector.StepLines, scope.AebQxk);
                        }
                        else if (AccountNames.Count > 0)
                        {
                            SelectedAccount = AccountNames.First();
                            accountName = SelectedAccount;
                            if (accountName.StartsWith('*'))
                                accountName = accountName.Substring(1);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception is shown as status text only while StatusText is not null.
                    if (StatusText != null)
                        StatusText = "!Exception " + ex?.Message;
                }
                // The same wait on raldaDex.Ae6k6q7zK, skipped when Ae8xbQZ is true, comes before
                // every point where IsBusy is set back to false.
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Rebuilds commands in a fixed order: the notes lines (two when Notes has text, one
        /// otherwise), then the account lines, then a closing line. AccountValue wins over
        /// SelectedAccount and adds an extra line before its value. With empty Notes and
        /// SelectedAccount "X" the result is three lines. With no account at all, it sets the
        /// status and returns false with the list only partly built.
        /// </summary>
        private async Task<bool> BuildCommandsAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return false;
            commands = new List<String>();
            if (!String.IsNullOrEmpty(Notes))
            {
                commands.Add(raldaDex.g[5806] + Notes);
                commands.Add(raldaDex.g[4872] + Notes);
            }
            else
            {
                commands.Add(raldaDex.g[5807]);
            }

            if (!String.IsNullOrEmpty(AccountValue))
            {
                commands.Add(raldaDex.g[2823]);
                commands.Add(raldaDex.g[2824] + AccountValue);
            }
            else if (!String.IsNullOrEmpty(SelectedAccount))
            {
                commands.Add(raldaDex.g[2824] + SelectedAccount);
            }
            else
            {
                StatusText = raldaDex.g[4855];
                return false;
            }

            commands.Add(raldaDex.g[5808]);
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            return true;
        }

        /// <summary>
        /// Handles the four account buttons by comparing the tag. The branches are a fresh login, a
        /// new login for the selected account with a hint, removal of the selected account, and
        /// picking a cell reference. IsBusy guards against a second start, and the method yields
        /// for 50 ms after asking for a render before the work begins.
        /// </summary>
        public async Task Ae9q6k8v0g(object tag)
        {
            if (IsBusy)
                return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    using (var scope = new CancelScope(popupWindow.AebQxk))
                    {
                        // Publishing the scope's source lets the footer Cancel and the login
                        // Cancel cancel a login in progress; the finally block clears it.
                        loginCts = scope.AebQxk;
                        if ((string)tag == raldaDex.g[5151])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
                            accountName = null;
                            // No account and no hint, so RunLoginAsync takes the reference name
                            // from the user info and waits for the user to confirm it.
                            var result = await LoginAsync(null, null, scope.AebQxk);
                            // An error entry in the result wins. A missing name only sets a
                            // status. Otherwise the tokens are saved under the name, the list is
                            // reloaded and the name is selected.
                            if (result.ContainsKey(raldaDex.g[580]))
                                accountName = result[raldaDex.g[580]];
                            if (result.ContainsKey(raldaDex.g[47]))
                                StatusText = result[raldaDex.g[47]];
                            else if (String.IsNullOrEmpty(accountName))
                                StatusText = raldaDex.g[4852];
                            else
                            {
                                AdsAccounts.SaveTokens(accountName, result);
                                LoadAccounts();
                                SelectedAccount = accountName;
                            }
                        }
                        else if ((string)tag == raldaDex.g[5583])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);
                            // Returning here still runs the outer finally block, which clears
                            // loginCts and IsBusy.
                            if (SelectedAccount == null)
                            {
                                StatusText = raldaDex.g[4855];
                                return;
                            }
                            else
                                accountName = SelectedAccount;
                            // The hint is read from the stored value keyed by the account name
                            // without its '*' plus a fixed suffix, then passed through
                            // raldaDex.AeX7v1b1b.
                            String loginHint = raldaDex.AeX7v1b1b(AdsAccounts.GetValue(accountName.TrimStart('*') + raldaDex.g[22]));
                            // With an account given, RunLoginAsync fills in the name and hint and
                            // returns without waiting for the reference name step.
                            var result = await LoginAsync(accountName, loginHint, scope.AebQxk);
                            if (result.ContainsKey(raldaDex.g[47]))
                                StatusText = result[raldaDex.g[47]];
                            else if (String.IsNullOrEmpty(accountName))
                                StatusText = raldaDex.g[4852];
                            else
                            {
                                AdsAccounts.SaveTokens(accountName, result);
                                LoadAccounts();
                                SelectedAccount = accountName;
                            }
                        }
                        else if ((string)tag == raldaDex.g[5584])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
                            if (SelectedAccount == null)
                            {
                                StatusText = raldaDex.g[4855];
                                return;
                            }
                            // After removal, the selection becomes the first remaining name with
                            // any leading '*' removed, or null when the list is empty. A first
                            // entry "*Main" selects "Main".
                            AdsAccounts.RemoveAccount(SelectedAccount);
                            accountName = LoadAccounts();
                            SelectedAccount = accountName;
                        }
                        else if ((string)tag == raldaDex.g[5037])
                        {
                            // A pick without '!' returns null, so AccountValue is cleared.
                            String cellReference = await GetCellReferenceAsync(scope.AebQxk);
                            AccountValue = cellReference;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (StatusText != null)
                        StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                loginCts = null;

                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Sets StatusText to the waiting text, which AeKkQj styles apart, and puts the previous
        /// text back afterwards. Only selections that contain '!' are accepted: "Sheet1!A1" is
        /// returned, while "A1" gives null.
        /// </summary>
        private async Task<string> GetCellReferenceAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            String cellReference = null;
            String status = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            String selection = await popupWindow.PickCellAddress(false, cts);
            if (!String.IsNullOrEmpty(selection) && selection.Contains('!'))
                cellReference = selection;
            StatusText = status;
            return cellReference;
        }

        /// <summary>
        /// Not null only while Ae9q6k8v0g runs. Both cancel paths cancel it so that the login wait
        /// and CompleteAuthorizationAsync can stop.
        /// </summary>
        CancellationTokenSource loginCts;

        /// <summary>
        /// Bound to the dropdown. LoadAccounts refills it in place, so the bound collection object
        /// stays the same.
        /// </summary>
        public ObservableCollection<String> AccountNames { get; set; } = new ObservableCollection<String>();
        /// <summary>
        /// Refills AccountNames in stored order. It returns the first name without its leading '*',
        /// or null when there are no accounts.
        /// </summary>
        private String LoadAccounts()
        {
            AccountNames.Clear();
            var accounts = AdsAccounts.GetAccountNames();
            foreach (var account in accounts)
                AccountNames.Add(account);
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
        /// Starts true so the first render shows the spinner and blocks the handlers until
        /// OnAfterRenderAsync finishes.
        /// </summary>
        private Boolean busy = true;

        private String selectedAccount;
        /// <summary>
        /// Raises PropertyChanged only on a real change. The restore and clear paths that write
        /// selectedAccount directly raise nothing.
        /// </summary>
        public String SelectedAccount
        {
            get
            {
                return selectedAccount;
            }
            set
            {
                if (selectedAccount != value)
                {
                    selectedAccount = value;
                    OnPropertyChanged("SelectedAccount");
                }
            }
        }

        private String accountValue;
        /// <summary>
        /// Free-text account value. When not empty it takes priority over SelectedAccount in
        /// BuildCommandsAsync.
        /// </summary>
        public String AccountValue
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
                    OnPropertyChanged("AccountValue");
                }
            }
        }
        private String notes = null;
        /// <summary>
        /// Notes from the footer box, copied into the leading command lines.
        /// </summary>
        private String Notes
        {
            get
            {
                return notes;
            }
            set
            {
                if (value != notes)
                {
                    notes = value;
                    OnPropertyChanged("Notes");
                }
            }
        }

        /// <summary>
        /// Cancel is handled even while busy. During a login it marks the shared result with a
        /// status entry and cancels loginCts; otherwise it cancels the popup's source and finishes
        /// the page. Help and OK run only when not busy, and OK finishes the page only if
        /// BuildCommandsAsync returns true.
        /// </summary>
        private async Task FooterButtonAsync(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                if (AeQKqY == true)
                {
                    if (loginResult.ContainsKey(raldaDex.g[47]))
                        loginResult[raldaDex.g[47]] = raldaDex.g[48];
                    else
                        loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                    if (loginCts != null && !loginCts.IsCancellationRequested)
                        loginCts.Cancel();
                }
                else
                {
                    if (popupWindow.AebQxk != null && !popupWindow.AebQxk.IsCancellationRequested)
                        popupWindow.AebQxk.Cancel();
                    await popupWindow.FinishPage();
                }
            }
            else if (!IsBusy)
            {
                StatusText = description;
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);
                try
                {
                    using (var scope = new CancelScope(popupWindow.AebQxk))
                    {
                        if (tag.Equals("Help"))
                        {
                            String topic = raldaDex.g[5809];
                            // The topic entry and raldaDex.Aevjqx are joined onto a fixed help
                            // address, which raldaDex.OpenUrl opens.
                            raldaDex.OpenUrl("https://help.priritia.com/function/" + topic + raldaDex.Aevjqx);
                        }
                        else if (tag.Equals("OK"))
                        {
                            if (await BuildCommandsAsync(scope.AebQxk))
                            {
                                // The same list object is handed over as the popup's result lines.
                                popupWindow.ResultLines = commands;
                                await popupWindow.FinishPage();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (StatusText != null)
                        StatusText = "!Exception " + ex?.Message;
                }
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        private Boolean loggingIn;
        /// <summary>
        /// Backed by loggingIn and raises PropertyChanged only on a change. LoginAsync keeps it
        /// true while RunLoginAsync runs, and it picks which view BuildRenderTree draws.
        /// </summary>
        public Boolean AeQKqY
        {
            get
            {
                return loggingIn;
            }
            set
            {
                if (value != loggingIn)
                {
                    loggingIn = value;
                    OnPropertyChanged("AeQKqY");
                }
            }
        }

        /// <summary>
        /// Starts from a cleared shared result. If the authorization request lacks either of its
        /// two required keys, it returns a single error entry. Otherwise it strips a leading '*'
        /// from the account, adds the encoded hint to the URL entry and runs RunLoginAsync. An
        /// exception replaces the result with one error entry, and an empty result gets a status
        /// entry so that callers always see an outcome.
        /// </summary>
        private async Task<Dictionary<string, string>> LoginAsync(String account, String loginHint, CancellationTokenSource cts)
        {
            loginResult.Clear();
            if (cts == null || cts.IsCancellationRequested)
                return loginResult;
            Dictionary<String, String> request = AdsAccounts.BuildAuthorizationRequest();
            if (!request.ContainsKey(raldaDex.g[46]) || !request.ContainsKey(raldaDex.g[39]))
            {
                loginResult.Add(raldaDex.g[47], raldaDex.g[4862]);
                AeQKqY = false;
                return loginResult;
            }
            if (account != null && account.StartsWith('*'))
                account = account.Substring(1);
            // The hint is URL-encoded with AdsAccounts.UrlEncodeOption and appended to the
            // request's URL entry after a fixed separator.
            if (!String.IsNullOrEmpty(loginHint))
                request[raldaDex.g[46]] = request[raldaDex.g[46]] + raldaDex.g[4863] + raldaDex.UrlEncode(loginHint, AdsAccounts.UrlEncodeOption);
            try
            {
                AeQKqY = true;
                await RunLoginAsync(request, account, loginHint, cts);
            }
            catch (Exception e)
            {
                loginResult.Clear();
                loginResult.Add(raldaDex.g[47], "!Exception " + raldaDex.g[5805] + raldaDex.MessageSeparator + e?.Message);
            }
            if (loginResult.Count == 0)
                loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
            // Set back to false on every path after the request check, so the picker view returns
            // even when the login failed.
            AeQKqY = false;
            return loginResult;
        }

        /// <summary>
        /// In the first phase it highlights the browser step, shows and opens the URL, and awaits
        /// CompleteAuthorizationAsync; an error entry ends the method. In the second phase it
        /// highlights the reference step. A known account gets its name and hint written and
        /// returns at once. A new login sets ReferenceName from the hint or the user info, falling
        /// back to a fixed default, then waits on loginSignal.
        /// </summary>
        private async Task RunLoginAsync(Dictionary<String, String> request, String account, String loginHint, CancellationTokenSource cts)
        {
            if (cts == null || cts.IsCancellationRequested)
                return;
            String url = request[raldaDex.g[46]];
            LoginStepColor = raldaDex.g[4860];
            LoginUrlEnabled = true;
            LoginUrl = url.ToString();
            ReferenceStepColor = raldaDex.g[4861];
            ReferenceNameEnabled = false;
            if (!String.IsNullOrEmpty(account))
                ReferenceName = account;
            else
                ReferenceName = null;
            raldaDex.OpenUrl(url.ToString());
            await InvokeAsync(StateHasChanged);

            Dictionary<String, String> result = await AdsAccounts.CompleteAuthorizationAsync(request, cts);
            // From here the field points at the dictionary that authorization returned, not at the
            // one LoginAsync cleared.
            loginResult = result;
            if (loginResult.ContainsKey(raldaDex.g[47]))
                return;

            LoginStepColor = raldaDex.g[4861];
            LoginUrlEnabled = false;
            LoginUrl = raldaDex.g[4865];
            ReferenceStepColor = raldaDex.g[4860];
            ReferenceNameEnabled = true;

            if (!String.IsNullOrEmpty(account))
            {
                if (loginResult.ContainsKey(raldaDex.g[580]))
                    loginResult[raldaDex.g[580]] = account;
                else
                    loginResult.Add(raldaDex.g[580], account);
                if (!String.IsNullOrEmpty(loginHint))
                {
                    if (loginResult.ContainsKey(raldaDex.g[33]))
                        loginResult[raldaDex.g[33]] = loginHint;
                    else
                        loginResult.Add(raldaDex.g[33], loginHint);
                }
                return;
            }

            if (!String.IsNullOrEmpty(loginHint))
            {
                if (loginResult.ContainsKey(raldaDex.g[33]))
                    loginResult[raldaDex.g[33]] = loginHint;
                else
                    loginResult.Add(raldaDex.g[33], loginHint);
                ReferenceName = loginHint;
            }
            else
            {
                loginHint = await AdsAccounts.GetUserInfoAsync(loginResult, cts);
                if (!String.IsNullOrEmpty(loginHint))
                {
                    if (loginResult.ContainsKey(raldaDex.g[33]))
                        loginResult[raldaDex.g[33]] = loginHint;
                    else
                        loginResult.Add(raldaDex.g[33], loginHint);
                    ReferenceName = loginHint;
                }
            }
            // If neither the hint nor the user info gave a name, a fixed default fills the box.
            if (String.IsNullOrEmpty(ReferenceName))
                ReferenceName = raldaDex.g[181];

            try
            {
                // A count of 1 means a release from an earlier login is still pending, so a fresh
                // semaphore at 0 is made to make the wait below block.
                if (loginSignal != null && loginSignal.CurrentCount == 1)
                    loginSignal = new SemaphoreSlim(0, 1);
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                // IsBusy must be false here because LoginButtonAsync returns early while busy, and
                // only it can release the semaphore.
                IsBusy = false;
                StateHasChanged();
                // Ends when OK releases the semaphore or when Cancel cancels the token. The
                // cancellation exception is swallowed by the catch below.
                if (loginSignal != null)
                    await loginSignal.WaitAsync(cts.Token);
            }
            catch (OperationCanceledException) { }
            // After the wait the page shows busy again until the caller's finally block clears it.
            IsBusy = true;
            await InvokeAsync(StateHasChanged);

            // A cancelled token marks the result with the status entry. Otherwise, if there is no
            // error, the trimmed reference name becomes the account name, and blank text gets the
            // fixed default.
            if (cts == null || cts.IsCancellationRequested)
            {
                if (loginResult.ContainsKey(raldaDex.g[47]))
                    loginResult[raldaDex.g[47]] = raldaDex.g[48];
                else
                    loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
            }
            else if (!loginResult.ContainsKey(raldaDex.g[47]))
            {
                account = ReferenceName?.Trim();
                if (String.IsNullOrWhiteSpace(account))
                    account = raldaDex.g[181];
                if (loginResult.ContainsKey(raldaDex.g[580]))
                    loginResult[raldaDex.g[580]] = account;
                else
                    loginResult.Add(raldaDex.g[580], account);
            }
        }

        /// <summary>
        /// Compares the tag with two entries. The cancel branch writes the status entry and cancels
        /// loginCts even while busy. The OK branch needs a non-empty ReferenceName; with an empty
        /// name nothing is released and the login keeps waiting. On OK it stores the name, releases
        /// loginSignal only at count 0 so the maximum of 1 is never passed, and sets AeQKqY to
        /// false.
        /// </summary>
        private async Task LoginButtonAsync(object tag)
        {
            StatusText = description;
            if (tag.Equals(raldaDex.g[4868]))
            {
                if (loginResult.ContainsKey(raldaDex.g[47]))
                    loginResult[raldaDex.g[47]] = raldaDex.g[48];
                else
                    loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                if (loginCts != null && !loginCts.IsCancellationRequested)
                    loginCts.Cancel();
            }
            if (IsBusy)
                return;

            if (tag.Equals(raldaDex.g[4869]) && !String.IsNullOrEmpty(ReferenceName))
            {
                if (loginResult.ContainsKey(raldaDex.g[580]))
                    loginResult[raldaDex.g[580]] = ReferenceName;
                else
                    loginResult.Add(raldaDex.g[580], ReferenceName);
                if (loginSignal != null && loginSignal.CurrentCount == 0)
                    loginSignal.Release();
                AeQKqY = false;
            }
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>
        /// A line matches only with the exact prefix "set " plus the name plus "=": for the name
        /// "a", "set a=1" matches but "set ab=1" does not.
        /// </summary>
        internal Boolean HasSetting(String name)
        {
            foreach (var setting in commands)
                if (!String.IsNullOrEmpty(setting) && setting.StartsWith(SetPrefix + name + "="))
                    return true;
            return false;
        }

        /// <summary>
        /// Only the first matching line counts, and the result is true only if it ends with a fixed
        /// entry. No match gives false.
        /// </summary>
        internal Boolean IsSettingTrue(String name)
        {
            foreach (var setting in commands)
                if (!String.IsNullOrEmpty(setting) && setting.StartsWith(SetPrefix + name + "="))
                {
                    if (setting.EndsWith(raldaDex.g[175]))
                        return true;
                    else
                        return false;
                }
            return false;
        }

        const char ValueSeparator = '=';
        const string SetPrefix = "set ";
        /// <summary>
        /// Returns the text after the first '=' of the first matching line, so "set x=a=b" gives
        /// "a=b". No match gives null.
        /// </summary>
        internal String GetSetting(String name)
        {
            foreach (var setting in commands)
                if (!String.IsNullOrEmpty(setting) && setting.StartsWith(SetPrefix + name + "="))
                    return setting.Substring(setting.IndexOf(ValueSeparator) + 1);
            return null;
        }
        /// <summary>
        /// Collects the values of all matching lines in list order; with no match the list is
        /// empty.
        /// </summary>
        internal List<String> GetSettings(String name)
        {
            List<String> values = new List<string>();
            foreach (var setting in commands)
                if (!String.IsNullOrEmpty(setting) && setting.StartsWith(SetPrefix + name + "="))
                    values.Add(setting.Substring(setting.IndexOf(ValueSeparator) + 1));
            return values;
        }

        /// <summary>
        /// Reads the first matching line as yyyy-MM-dd in the invariant culture. A missing line or
        /// a parse failure both give DateTime.Now.
        /// </summary>
        internal DateTime GetSettingDate(String name)
        {
            DateTime date = DateTime.Now;
            foreach (var setting in commands)
                if (!String.IsNullOrEmpty(setting) && setting.StartsWith(SetPrefix + name + "="))
                {
                    if (DateTime.TryParseExact(setting.Substring(setting.IndexOf(ValueSeparator) + 1), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
                        break;
                    date = DateTime.Now;
                    break;
                }
            return date;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills the name when none is passed; a null name raises nothing.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Starts at count 0 with a maximum of 1. RunLoginAsync waits on it and LoginButtonAsync
        /// releases it.
        /// </summary>
        SemaphoreSlim loginSignal = new SemaphoreSlim(0, 1);

        /// <summary>
        /// Background of the browser step. RunLoginAsync switches it between the same two values
        /// that ReferenceStepColor uses.
        /// </summary>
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
                    OnPropertyChanged("LoginStepColor");
                }
            }
        }
        private string loginStepColor = raldaDex.g[4860];

        private String loginUrl;
        /// <summary>
        /// Shows the authorization URL while the browser step waits, then a fixed text once
        /// authorization returns.
        /// </summary>
        private String LoginUrl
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
                    OnPropertyChanged("LoginUrl");
                }
            }
        }

        private bool loginUrlEnabled = true;
        /// <summary>
        /// Starts true. RunLoginAsync sets it to false after authorization.
        /// </summary>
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
                    OnPropertyChanged("LoginUrlEnabled");
                }
            }
        }

        private String referenceName;
        /// <summary>
        /// Prefilled from the account, the hint or the user info. The OK path stores it as the
        /// account name, trimmed in RunLoginAsync.
        /// </summary>
        private String ReferenceName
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
                    OnPropertyChanged("ReferenceName");
                }
            }
        }

        /// <summary>
        /// Background of the reference name step, starting at the value that marks a step as not
        /// active.
        /// </summary>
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
                    OnPropertyChanged("ReferenceStepColor");
                }
            }
        }

        private bool referenceNameEnabled;
        /// <summary>
        /// Starts false, so the reference name stays read-only until authorization has finished.
        /// </summary>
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
                    OnPropertyChanged("ReferenceNameEnabled");
                }
            }
        }
        private string referenceStepColor = raldaDex.g[4861];
    }
}
