/*
 * A Blazor wizard page that lets the user pick an account from a dropdown, or type one or take it
 * from a picked cell, and choose an API version, a no-detail option and notes. OnInitialized looks
 * up the hosting PopupWindow in raldaDex.OpenPopups by the page's relative URI and takes its
 * StepLines. The first render loads account names through ConstantContactAccounts and replays
 * those lines to restore the controls. ButtonClick dispatches on a tag. The OK path writes the
 * choices back to wiz.ResultLines and calls FinishPage. IsBusy blocks overlapping actions and
 * shows a spinner while work runs.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Web;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.cyraRa
{
    [Route("/constantcontact/accountinformation")]
    public class AccountInformation : ComponentBase
    {
        /// <summary>
        /// Raised by the Notes, SelectedAccount and AccountId setters when their value changes, and
        /// by the ApiVersion setter on every assignment.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null)
        {
            // CallerMemberName fills name when a property calls this without arguments, so name is
            // null only if a caller passes null explicitly.
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The page's URI with the base URI replaced. It is the key used to find this page's popup
        /// in raldaDex.OpenPopups.
        /// </summary>
        string wizardKey;
        /// <summary>
        /// The popup hosting this page. It supplies StepLines and the token source, receives
        /// ResultLines, and provides FinishPage and PickCellAddress.
        /// </summary>
        PopupWindow wiz;
        /// <summary>
        /// Holds the token source of the button action in progress, and is reset to null in
        /// ButtonClick's finally block.
        /// </summary>
        private CancellationTokenSource? cancellationTokenSource;
        /// <summary>
        /// The default status text. ButtonClick restores it at the start of each action, and
        /// StatusStyle picks its first style when the text equals it.
        /// </summary>
        private static string description = "Get a list of accounts or Information about a selected account";
        public string StatusText { get; set; } = description;

        /// <summary>API version.</summary>
        private string apiVersion = raldaDex.g[5563];
        string notes;
        /// <summary>
        /// Holds the popup's step lines until the first render parses them. The OK branch replaces
        /// it with freshly built result lines.
        /// </summary>
        List<string> wizardArgs = new List<string>();
        /// <summary>
        /// The dropdown's data source. LoadAccounts always puts entry g[2331] first, ahead of the
        /// fetched names.
        /// </summary>
        private ObservableCollection<string> Accounts { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Raises a change notification only when the value actually differs.
        /// </summary>
        private string Notes
        {
            get { return notes; }
            set
            {
                if (value != notes)
                {
                    notes = value;
                    OnPropertyChanged(nameof(Notes));
                }
            }
        }

        /// <summary>
        /// Each call site uses a fixed sequence number so the renderer can match frames between
        /// renders. The spinner (11) and the checkbox (69–75) are conditional and keep their own
        /// numbers. Each radio helper call consumes seven numbers, so literal numbering resumes at
        /// 31 and at 41.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Account Information</b></div>\r\n        ");
            builder.OpenElement(5, "div");
            // The status line's inline style comes from StatusStyle, which depends on the current
            // StatusText.
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            builder.AddContent(7, StatusText);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n\r\n    ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            // The spinner is added in front of the form while IsBusy is set. The form itself is
            // still rendered underneath it.
            if (IsBusy)
            {
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "ae-grid");
            builder.AddAttribute(14, "style", "grid-template-rows:auto auto auto 1fr;");
            builder.OpenElement(15, "fieldset");
            builder.AddAttribute(16, "style", "grid-row:1;background-color:whitesmoke;");
            builder.AddMarkupContent(17, "<legend><b>Account Information Query</b></legend>\r\n                ");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "ae-grid");
            builder.AddAttribute(20, "style", "grid-template-rows:auto auto;grid-template-columns:1fr 1fr auto;");
            builder.AddMarkupContent(21, "<div style=\"grid-row:1;grid-column:1/span 4;\">Constant Contact accounts</div>\r\n\r\n                    ");

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "style", "grid-row:2;grid-column:1;align-self:center;");
            // Both radio buttons share the name rbApi and bind Checked to ApiVersion. Choosing one
            // assigns ApiVersion, and that reloads the account list.
            AddApiRadioButton(builder, 24, "New API (V3)", "v3");
            builder.CloseElement();
            builder.AddMarkupContent(31, "\r\n                    ");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "style", "grid-row:2;grid-column:2;align-self:center;");
            AddApiRadioButton(builder, 34, "Old API (V2)", "v2");
            builder.CloseElement();
            builder.AddMarkupContent(41, "\r\n\r\n                    ");

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "style", "grid-row:3;grid-column:1/span 4;");
            // A dropdown filtered by substring and bound two-way to SelectedAccount.
            builder.OpenComponent<SfDropDownList<string, string>>(44);
            builder.AddComponentParameter(45, "PopupHeight", "250px");
            builder.AddComponentParameter(46, "AllowFiltering", true);
            builder.AddComponentParameter(47, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
            builder.AddComponentParameter(48, "DataSource", (IEnumerable<string>)Accounts);
            builder.AddComponentParameter(49, "Value", SelectedAccount);
            builder.AddComponentParameter(50, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAccount = value));
            builder.AddComponentParameter(51, "ValueExpression", (Expression<Func<string>>)(() => SelectedAccount));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(52, "\r\n                    ");

            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "ae-grid");
            builder.AddAttribute(55, "style", "grid-row:4;grid-column:1/span 2;grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(56, "<div style=\"grid-column:1;\">or value</div>\r\n                        ");
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "style", "grid-column:2;");
            // Bound to AccountId. A non-empty value here overrides the dropdown choice when OK is
            // pressed.
            builder.OpenComponent<SfTextBox>(59);
            builder.AddComponentParameter(60, "Value", AccountId);
            builder.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AccountId = value));
            builder.AddComponentParameter(62, "ValueExpression", (Expression<Func<string>>)(() => AccountId));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(63, "\r\n                        ");
            builder.OpenElement(64, "button");
            builder.AddAttribute(65, "style", "grid-column:3;");
            builder.AddAttribute(66, "class", "ae-button-cellreference");
            builder.AddAttribute(67, "title", "cell reference");
            // Routes through ButtonClick, which fills AccountId from a cell the user picks in the
            // main window.
            builder.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ButtonClick("AccountInfo_CellRef")));
            builder.CloseElement();
            builder.CloseElement();

            // The no-detail checkbox appears only while the dropdown holds exactly "-List All
            // Accounts-".
            if (SelectedAccount == "-List All Accounts-")
            {
                builder.OpenElement(69, "div");
                builder.AddAttribute(70, "style", "grid-row:5;grid-column:1;");
                builder.OpenComponent<SfCheckBox<bool>>(71);
                builder.AddComponentParameter(72, "Label", "No detail (account names only)");
                builder.AddComponentParameter(73, "Checked", NoDetail);
                builder.AddComponentParameter(74, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => NoDetail = value));
                builder.AddComponentParameter(75, "CheckedExpression", (Expression<Func<bool>>)(() => NoDetail));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(76, "\r\n\r\n    ");

            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "aewiz-footer");
            builder.OpenElement(79, "button");
            builder.AddAttribute(80, "class", "btn btn-secondary");
            builder.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ButtonClick("Help")));
            builder.AddContent(82, "Help");
            builder.CloseElement();
            builder.AddMarkupContent(83, "\r\n        ");
            // The notes box. On OK, non-empty notes are appended to the account line and also
            // written as a separate line.
            builder.OpenComponent<SfTextBox>(84);
            builder.AddComponentParameter(85, "Placeholder", "notes");
            builder.AddComponentParameter(86, "Value", Notes);
            builder.AddComponentParameter(87, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(88, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(89, "\r\n        ");
            builder.AddMarkupContent(90, "<div style>* required</div>\r\n        ");
            builder.OpenElement(91, "button");
            builder.AddAttribute(92, "class", "btn btn-success");
            builder.AddAttribute(93, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ButtonClick("OK")));
            builder.AddContent(94, "OK");
            builder.CloseElement();
            builder.AddMarkupContent(95, "\r\n        ");
            builder.OpenElement(96, "button");
            builder.AddAttribute(97, "class", "btn btn-secondary");
            builder.AddAttribute(98, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ButtonClick("Cancel")));
            builder.AddContent(99, "Cancel");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Uses the sequence numbers sequence through sequence+6, so callers must leave that range
        /// free before their next literal number.
        /// </summary>
        private void AddApiRadioButton(RenderTreeBuilder builder, int sequence, string label, string value)
        {
            builder.OpenComponent<SfRadioButton<string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Name", "rbApi");
            builder.AddComponentParameter(sequence + 3, "Value", value);
            builder.AddComponentParameter(sequence + 4, "Checked", ApiVersion);
            builder.AddComponentParameter(sequence + 5, "CheckedChanged", EventCallback.Factory.Create<string>(this, newValue => ApiVersion = newValue));
            builder.AddComponentParameter(sequence + 6, "CheckedExpression", (Expression<Func<string>>)(() => ApiVersion));
            builder.CloseComponent();
        }

        [Inject]
        private NavigationManager? nm { get; set; }
        protected override void OnInitialized()
        {
            wizardKey = nm!.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(wizardKey))
            {
                wiz = raldaDex.OpenPopups[wizardKey];
                wizardArgs = wiz.StepLines;
            }
        }

        /// <summary>
        /// Chooses among three styles: one for the default description, one for the waiting text
        /// set by GetCellReference, and one for anything else, such as the "!Exception" text set by
        /// ButtonClick.
        /// </summary>
        public string StatusStyle
        {
            get
            {
                if (StatusText == description)
                {
                    return raldaDex.g[4806];
                }
                else if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.g[4807];
                }
                else
                {
                    return raldaDex.g[4808];
                }
            }
        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs only on the first render. It loads the accounts and then replays each step
                // line in order to set the controls.
                IsBusy = true;
                try
                {
                    NoDetail = false;
                    LoadAccounts();

                    foreach (string s in wizardArgs)
                    {
                        if (s.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                        {
                            // Takes everything after the first '='. For example, "x=hello" gives
                            // "hello". With no '=', IndexOf returns -1 and the whole line is kept.
                            Notes = s.Substring(s.IndexOf('=') + 1);
                        }
                        else if (s.StartsWith(raldaDex.g[2824]))
                        {
                            // Takes the text after the first occurrence of g[174]. Any leading '*'
                            // is dropped for the lookup. The bare name is tried first, then the
                            // starred name, and otherwise the unstripped value goes into
                            // AccountId.
                            string value = s.Substring(s.IndexOf(raldaDex.g[174]) + 1);
                            string value2 = value;
                            if (value2.StartsWith('*'))
                                value2 = value2.Substring(1);

                            if (Accounts.Contains(value2))
                                SelectedAccount = value2;
                            else if (Accounts.Contains("*" + value2))
                                SelectedAccount = "*" + value2;
                            else
                                AccountId = value;
                        }
                        else if (s == raldaDex.g[5555] || s == raldaDex.g[5556]) { ApiVersion = raldaDex.g[5557]; }
                        else if (s == raldaDex.g[5558]) { NoDetail = true; }
                    }
                }
                finally
                {
                    // Unless raldaDex.Ae8xbQZ is true, awaits raldaDex.Ae6k6q7zK before the
                    // spinner is cleared and the page re-rendered.
                    if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }

        public async Task ButtonClick(object tag)
        {
            // Clicks arriving while another action or the initial load is running are ignored.
            if (IsBusy) return;
            StatusText = description;
            IsBusy = true;

            // Renders the busy state and pauses 50 ms so the spinner can appear before the action
            // starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    using CancelScope cts = new CancelScope(wiz.AebQxk);
                    cancellationTokenSource = cts.AebQxk;
                    // The tag is compared with Equals against entries of raldaDex.g, and only the
                    // first match runs.
                    if (tag.Equals(raldaDex.g[2817]))
                    {
                        await wiz.FinishPage();
                    }
                    else if (tag.Equals(raldaDex.g[2818]))
                    {
                        string qs = raldaDex.g[5559];
                        raldaDex.OpenUrl("https://help.vendor.example/function/" + qs + raldaDex.Aevjqx);
                    }
                    else if (tag.Equals(raldaDex.g[5560]))
                    {
                        // A typed or cell-taken AccountId takes precedence over the dropdown. If
                        // both are empty, wizardArgs and wiz.ResultLines are left as they were, but
                        // FinishPage still runs.
                        if (!string.IsNullOrEmpty(AccountId) || !string.IsNullOrEmpty(SelectedAccount))
                        {
                            // For example, AccountId "Sheet1!A1" with SelectedAccount "acct" gives
                            // s2 "Sheet1!A1". An empty AccountId gives "acct".
                            string s2 = AccountId;
                            if (string.IsNullOrEmpty(s2))
                                s2 = SelectedAccount;

                            // Result lines are built in a fixed order: the account line (with
                            // notes if any), the notes line, the version line, a marker if
                            // AccountId was used, the g[2824] account line that the first-render
                            // parser reads back, the no-detail line, and the closing g[5565] line.
                            wizardArgs = new List<string>();
                            if (!string.IsNullOrEmpty(Notes))
                            {
                                wizardArgs.Add(raldaDex.g[5561] + raldaDex.MessageSeparator + s2 + raldaDex.g[5562] + Notes);
                                wizardArgs.Add(raldaDex.g[4872] + Notes);
                            }
                            else
                            {
                                wizardArgs.Add(raldaDex.g[5561] + raldaDex.MessageSeparator + s2);
                            }

                            if (ApiVersion == raldaDex.g[5563])
                                wizardArgs.Add(raldaDex.g[5564]);
                            else
                                wizardArgs.Add(raldaDex.g[5556]);

                            // This extra marker line is written only when the account came from
                            // the text box or a picked cell.
                            if (!string.IsNullOrEmpty(AccountId))
                                wizardArgs.Add(raldaDex.g[2823]);

                            wizardArgs.Add(raldaDex.g[2824] + s2);

                            if (NoDetail) { wizardArgs.Add(raldaDex.g[5558]); }
                            wizardArgs.Add(raldaDex.g[5565]);

                            // ResultLines is assigned before FinishPage runs, and only when an
                            // account was given.
                            wiz.ResultLines = wizardArgs;
                        }
                        await wiz.FinishPage();
                    }
                    else if (tag.Equals(raldaDex.g[5566]))
                    {
                        // GetCellReference can return null, and that clears AccountId.
                        string saveTbAccountID = await GetCellReference(cts.AebQxk);
                        AccountId = saveTbAccountID;
                    }
                }
                catch (Exception err)
                {
                    // The message is prefixed with "!", so StatusStyle falls into its third case
                    // and the error stays shown after the action ends.
                    if (StatusText != null) { StatusText = "!Exception " + err?.Message; }
                }
            }
            finally
            {
                // Clears the token source so nothing holds the disposed scope's source between
                // actions.
                cancellationTokenSource = null;
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Returns null at once if cancellation was already requested. Otherwise it shows the
        /// waiting text while wiz.PickCellAddress runs. Only a non-empty result containing '!' is
        /// accepted, so "Sheet1!B2" is returned while "B2" gives null. The earlier status is
        /// restored before returning.
        /// </summary>
        private async Task<string> GetCellReference(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string response = null;
            string saveText = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";

            string reference = await wiz.PickCellAddress(false, cts);
            if (!string.IsNullOrEmpty(reference) && reference.Contains("!"))
                response = reference;

            StatusText = saveText;
            return response;
        }

        private string LoadAccounts()
        {
            // Clears AccountId and the list, then rebuilds the list from the fetched names. It
            // runs on the first render and on every ApiVersion assignment.
            AccountId = null;
            Accounts.Clear();
            Accounts.Add(raldaDex.g[2331]);
            List<string> matches = new List<string>();
            if (ApiVersion == raldaDex.g[5563])
            {
                matches = ConstantContactAccounts.GetAccountNames();
                foreach (string match in matches) { Accounts.Add(match); }
            }
            else
            {
                matches = ConstantContactAccounts.GetAccountNames();
                foreach (string match in matches) { Accounts.Add(match); }
            }
            // Returns the first fetched name without a leading '*', so "*Main" gives "Main", or
            // null when no names were fetched.
            if (matches.Count > 0)
            {
                if (matches[0].StartsWith('*'))
                {
                    return matches[0].Substring(1);
                }
                else
                {
                    return matches[0];
                }
            }
            return null;
        }
        /// <summary>
        /// The setter has no equality check, so every assignment reloads the accounts and clears
        /// AccountId, even when the value is unchanged.
        /// </summary>
        public string ApiVersion
        {
            get
            {
                return apiVersion;
            }
            set
            {
                apiVersion = value;
                OnPropertyChanged(nameof(ApiVersion));
                LoadAccounts();
            }
        }

        /// <summary>
        /// Defaults to the same entry that LoadAccounts places at the top of Accounts.
        /// </summary>
        string selectedAccount = raldaDex.g[2331];

        /// <summary>
        /// A plain auto-property with no change notification. The first render resets it to false
        /// before replaying step lines.
        /// </summary>
        public bool NoDetail { get; set; } = false;

        /// <summary>
        /// Raises a change notification only when the selection actually differs.
        /// </summary>
        private string SelectedAccount
        {
            get { return selectedAccount; }
            set
            {
                if (value != selectedAccount)
                {
                    selectedAccount = value;
                    OnPropertyChanged(nameof(SelectedAccount));
                }
            }
        }
        string accountId;

        /// <summary>
        /// Null right after LoadAccounts. A non-empty value takes precedence over SelectedAccount
        /// when OK builds the result.
        /// </summary>
        private string? AccountId
        {
            get { return accountId; }
            set
            {
                if (value != accountId)
                {
                    accountId = value;
                    OnPropertyChanged(nameof(AccountId));
                }
            }
        }
        /// <summary>
        /// Set during the first-render load and during each button action. It gates ButtonClick and
        /// controls the spinner.
        /// </summary>
        private bool IsBusy { get; set; }
    }
}
