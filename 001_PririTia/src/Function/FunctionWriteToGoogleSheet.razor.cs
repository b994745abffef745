/*
 * Collects the settings for one step that writes to a Google Sheets worksheet: an account, a
 * spreadsheet file id, a sheet name, a date format and free notes. After the first render it reads
 * the step's saved lines from the popup registered for this page, loads accounts and Drive files,
 * and refills the form. OK turns the form back into lines through BuildParameters and hands them
 * to the popup. Account actions run a browser login that waits on a semaphore until the user
 * confirms a reference name in the login panel. Long actions set IsBusy, which blocks other
 * handlers and shows a spinner, and clear it in a finally block. activeCts lets the Cancel buttons
 * stop the action in progress.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Inputs = Syncfusion.Blazor.Inputs;
using Nav = Syncfusion.Blazor.Navigations;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.Function
{
    /// <summary>
    /// Routable component. In OnInitialized its URI, with the base URI replaced by raldaDex.g[59],
    /// becomes pageKey and selects this page's entry in raldaDex.OpenPopups.
    /// </summary>
    [Route("/function/functionwritetogooglesheet")]
    public class FunctionWriteToGoogleSheet : ComponentBase
    {
        [Inject]
        private NavigationManager nm { get; set; }

        [Inject]
        private SfDialogService DialogService { get; set; }

        /// <summary>
        /// Key into raldaDex.OpenPopups, set once in OnInitialized.
        /// </summary>
        private string pageKey;
        /// <summary>
        /// Popup that owns this page. It supplies the saved step lines, the cancellation source
        /// AebQxk, cell picking and input resolution, and it receives ResultLines when OK succeeds.
        /// </summary>
        private PopupWindow popup;
        /// <summary>
        /// Step lines, each read by taking everything after its first '='. OnInitialized fills the
        /// list from popup.StepLines, ApplyParameters consumes it and leaves an empty list, and
        /// BuildParameters rebuilds it before OK passes it to the popup.
        /// </summary>
        private List<string> parameters = new List<string>();
        private List<string> pendingItems = new List<string>();
        /// <summary>
        /// Token source of the action now running, if any. The Cancel buttons in OnFooterAction and
        /// OnLoginAction cancel it, which ends a pending login wait; OnAccountAction clears it in
        /// its finally block.
        /// </summary>
        private System.Threading.CancellationTokenSource activeCts;
        /// <summary>
        /// Backing field of Account. Several paths write it directly, which skips the
        /// PropertyChanged event that the Account setter raises.
        /// </summary>
        private string selectedAccount;
        private string accountValue;
        private string currentFolderId;
        private string[] selectedItems;
        private string fileId;
        private string sheetName;
        private bool autoSelect;
        private string dateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Starts true, so the first render shows the spinner and every handler that checks IsBusy
        /// ignores input until Initialize has finished.
        /// </summary>
        private bool isBusy = true;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With CallerMemberName the name defaults to the calling member when the argument is
        /// omitted; a null name raises nothing.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Raises the change event on every set, even when the value does not change. A redraw
        /// still needs an explicit StateHasChanged.
        /// </summary>
        internal bool IsBusy
        {
            get => isBusy;
            set { isBusy = value; OnPropertyChanged("IsBusy"); }
        }

        /// <summary>
        /// Inline style text appended after 'align-self:center; ' on the header status line. The
        /// default status gets raldaDex.g[4806] and the main-window wait text set by the
        /// Select*Reference methods gets raldaDex.g[4807]. Anything else, such as the '!Exception '
        /// messages the catch blocks write, gets raldaDex.g[4808]. The two comparisons are exact
        /// string matches.
        /// </summary>
        public string AeKkQj
        {
            get
            {
                if (StatusText == description)
                    return raldaDex.g[4806];
                if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                return raldaDex.g[4808];
            }
        }

        /// <summary>
        /// Runs before the first render, so popup and parameters are ready when OnAfterRenderAsync
        /// calls Initialize.
        /// </summary>
        protected override void OnInitialized()
        {
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                // parameters now points at the same list object as popup.StepLines, until
                // ApplyParameters or BuildParameters assigns a new list.
                parameters = popup.StepLines;
            }
        }

        /// <summary>
        /// Default status text. AeKkQj compares StatusText with it to pick the normal style, and
        /// the handlers reset StatusText to it before starting new work.
        /// </summary>
        private static string description = "Write to a Google Sheets worksheet";
        private string loadingText = raldaDex.g[6772];
        /// <summary>
        /// Every Drive item of the current account, keyed by id. LoadDriveFiles replaces it as a
        /// whole; ShowFolder and the Aevqz setter walk it through each item's Parent id.
        /// </summary>
        private Dictionary<string, DriveItem> driveItems = new Dictionary<string, DriveItem>();
        /// <summary>
        /// Background colors of the two login steps. RunLogin swaps the two values of
        /// raldaDex.g[4860] and raldaDex.g[4861] so that the step in progress is highlighted.
        /// </summary>
        private string LoginStepColor { get; set; } = raldaDex.g[4860];

        private bool LoginUrlEnabled { get; set; } = true;

        private string ReferenceStepColor { get; set; } = raldaDex.g[6787];


        /// <summary>
        /// Starts at zero with a maximum of one. RunLogin waits on it after authorization, and
        /// OnLoginAction releases it once the user confirms a reference name. Releasing past the
        /// maximum throws, hence the CurrentCount checks at both ends.
        /// </summary>
        private System.Threading.SemaphoreSlim loginSignal = new System.Threading.SemaphoreSlim(initialCount: 0, maxCount: 1);

        /// <summary>
        /// Result of a login: the entries from CompleteAuthorizationAsync plus the reference name
        /// under raldaDex.g[580] and the login hint under raldaDex.g[33]. An entry under
        /// raldaDex.g[47] marks failure or cancellation and carries its message. LoginAccount
        /// returns this instance, and RunLogin replaces it.
        /// </summary>
        internal Dictionary<string, string> Aev6zw { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Shown in the header. The catch blocks write '!Exception ' messages into it, and their
        /// guards skip the write only when it is null.
        /// </summary>
        public string StatusText { get; set; } = description;

        /// <summary>
        /// Names from GoogleAccountStore. A name may carry a leading '*', which LoadAccounts and
        /// ApplyParameters take into account.
        /// </summary>
        private ObservableCollection<string> Accounts { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Rows of the file list box: the contents of the current folder, or a single loading
        /// placeholder while LoadDriveFiles runs.
        /// </summary>
        public ObservableCollection<Item> AeQxQ8q { get; set; } = new ObservableCollection<Item>();

        /// <summary>
        /// Sheet names of the current file, or the loading placeholder while LoadSheets runs.
        /// </summary>
        public ObservableCollection<string> Aej6bzK { get; set; } = new ObservableCollection<string>();

        private string Notes { get; set; }

        /// <summary>
        /// Builds the header with its status line, then a content area holding either the login
        /// panel or the Account/File/Sheet accordion, then the footer. Sequence numbers are
        /// constants per call site and stay distinct across the helper methods: the login panel
        /// uses 13–58 and the accordion items 64–240. Blazor's diffing relies on this, so new
        /// elements need numbers not used elsewhere.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Write To Google Sheets</b></div>\r\n        ");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "align-self:center; " + AeKkQj);
            builder.AddContent(7, StatusText);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n\r\n    \r\n    ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            builder.AddAttribute(11, "style", "grid-template-columns:1fr;grid-template-rows:auto 1fr;");
            // The spinner comes before whichever panel follows, so it also shows during a login.
            if (IsBusy)
            {
                builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            // LoginAccount sets IsLoggingIn around RunLogin, so the whole content area switches to
            // the login panel for the length of a login.
            if (IsLoggingIn)
            {
                BuildLoginPanel(builder);
            }
            else
            {
                builder.OpenComponent<Nav.SfAccordion>(59);
                // Multiple mode lets all three sections stay open at once; only the Account
                // section starts expanded.
                builder.AddComponentParameter(60, "ExpandMode", Nav.ExpandMode.Multiple);
                builder.AddAttribute(61, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<Nav.AccordionItems>(62);
                    items.AddAttribute(63, "ChildContent", (RenderFragment)(item =>
                    {
                        BuildAccountItem(item);
                        item.AddMarkupContent(126, "\r\n                ");
                        BuildFileItem(item);
                        item.AddMarkupContent(204, "\r\n                ");
                        BuildSheetItem(item);
                    }));
                    items.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(241, "\r\n\r\n    \r\n    ");

            builder.OpenElement(242, "div");
            builder.AddAttribute(243, "class", "aewiz-footer");
            builder.OpenElement(244, "button");
            builder.AddAttribute(245, "class", "btn btn-secondary");
            builder.AddAttribute(246, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterAction("Help")));
            builder.AddContent(247, "Help");
            builder.CloseElement();
            builder.AddMarkupContent(248, "\r\n        ");
            // Each edit is written straight back to Notes. BuildParameters copies the notes into
            // the header line and ApplyParameters restores them.
            builder.OpenComponent<Inputs.SfTextBox>(249);
            builder.AddComponentParameter(250, "Placeholder", "notes");
            builder.AddComponentParameter(251, "Value", Notes);
            builder.AddComponentParameter(252, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Notes = value; }));
            builder.AddComponentParameter(253, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(254, "\r\n        ");
            builder.AddMarkupContent(255, "<div style>* required</div>");
            // OK and Cancel are hidden during a login; the login panel's own buttons go through
            // OnLoginAction instead.
            if (!IsLoggingIn)
            {
                builder.OpenElement(256, "button");
                builder.AddAttribute(257, "class", "btn btn-success");
                builder.AddAttribute(258, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterAction("OK")));
                builder.AddContent(259, "OK");
                builder.CloseElement();
                builder.AddMarkupContent(260, "\r\n            ");
                builder.OpenElement(261, "button");
                builder.AddAttribute(262, "class", "btn btn-secondary");
                builder.AddAttribute(263, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterAction("Cancel")));
                builder.AddContent(264, "Cancel");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Two-step panel shown while IsLoggingIn is set. Step 1 shows the login URL for opening by
        /// hand, and step 2 takes the reference name. RunLogin sets the colors and the Enabled
        /// flags, so only the active step accepts input.
        /// </summary>
        private void BuildLoginPanel(RenderTreeBuilder builder)
        {
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "ae-grid0");
            builder.AddAttribute(15, "style", "grid-template-rows:auto auto auto auto 1fr;");
            builder.AddMarkupContent(16, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>\r\n\r\n                ");

            builder.OpenElement(17, "fieldset");
            builder.AddAttribute(18, "style", "grid-row:2;grid-column:1;background-color:" + LoginStepColor);
            builder.AddMarkupContent(19, "<legend>1. Opening a Browser Window</legend>\r\n                    ");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "ae-grid");
            builder.AddAttribute(22, "style", "grid-template-rows:auto auto;");
            builder.AddMarkupContent(23, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>\r\n                        ");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "style", "grid-row:2;");
            builder.OpenComponent<Inputs.SfTextBox>(26);
            builder.AddComponentParameter(27, "Enabled", LoginUrlEnabled);
            // The login URL box is bound both ways, but RunLogin overwrites LoginUrl once
            // authorization completes.
            builder.AddComponentParameter(28, "Value", LoginUrl);
            builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { LoginUrl = value; }));
            builder.AddComponentParameter(30, "ValueExpression", (Expression<Func<string>>)(() => LoginUrl));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(31, "\r\n                ");

            builder.OpenElement(32, "fieldset");
            builder.AddAttribute(33, "style", "grid-row:3;grid-column:1;background-color:" + ReferenceStepColor);
            builder.AddMarkupContent(34, "<legend>2. Assigning a Reference Name</legend>\r\n                    ");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "ae-grid");
            builder.AddAttribute(37, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
            builder.AddMarkupContent(38, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>\r\n                        ");
            builder.AddMarkupContent(39, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>\r\n                        ");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "style", "grid-row:2;grid-column:2;");
            builder.OpenComponent<Inputs.SfTextBox>(42);
            builder.AddComponentParameter(43, "Enabled", ReferenceNameEnabled);
            builder.AddComponentParameter(44, "Value", ReferenceName);
            builder.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ReferenceName = value; }));
            builder.AddComponentParameter(46, "ValueExpression", (Expression<Func<string>>)(() => ReferenceName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(47, "\r\n                        ");
            builder.OpenElement(48, "button");
            builder.AddAttribute(49, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(50, "style", "grid-column:3; grid-row:2;");
            // OnLoginAction stores the reference name and releases loginSignal, which lets
            // RunLogin finish.
            builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginAction("AccountLogin_LoginOK")));
            builder.AddMarkupContent(52, "\r\n                            OK\r\n                        ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(53, "\r\n                ");

            builder.OpenElement(54, "button");
            builder.AddAttribute(55, "class", "btn btn-secondary ae-red");
            builder.AddAttribute(56, "style", "grid-row:4;grid-column:1;justify-self:start;");
            // OnLoginAction runs its cancel branch before the busy check, so this button works
            // while authorization is still pending.
            builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginAction("AccountLogin_LoginCancel")));
            builder.AddMarkupContent(58, "\r\n                    Cancel Login\r\n                ");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Account section: an add-account button, the account drop-down with favorite, refresh and
        /// delete buttons, and a free-text 'or value' box with a cell-reference button. Each button
        /// passes a tag to OnAccountAction, which picks a branch by comparing it with values of
        /// raldaDex.g.
        /// </summary>
        private void BuildAccountItem(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Nav.AccordionItem>(64);
            builder.AddComponentParameter(65, "Expanded", true);
            builder.AddAttribute(66, "HeaderTemplate", (RenderFragment)(header => header.AddContent(67, "Account")));
            builder.AddAttribute(68, "ContentTemplate", (RenderFragment)(content =>
            {
                content.OpenElement(69, "div");
                content.AddAttribute(70, "class", "ae-grid0");
                content.AddAttribute(71, "style", "grid-template-columns:1fr;");
                content.OpenElement(72, "button");
                content.AddAttribute(73, "style", "grid-row:1;grid-column:1;");
                content.AddAttribute(74, "class", "ae-button-googlelogin");
                content.AddAttribute(75, "title", "add");
                content.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("GoogleSheetsAccountAdd")));
                content.CloseElement();
                content.AddMarkupContent(77, "\r\n\r\n                        ");

                content.OpenElement(78, "div");
                content.AddAttribute(79, "class", "ae-grid0");
                content.AddAttribute(80, "style", "grid-row:2;grid-column:1;grid-template-columns:1fr auto auto auto;");
                content.OpenElement(81, "div");
                content.AddAttribute(82, "style", "grid-column:1;");
                // Bound both ways to Account. The OnValueSelect event also loads the chosen
                // account's Drive files through Aeq9q9v.
                content.OpenComponent<SfDropDownList<string, string>>(83);
                content.AddComponentParameter(84, "DataSource", (IEnumerable<string>)Accounts);
                content.AddComponentParameter(85, "PopupHeight", "250px");
                content.AddComponentParameter(86, "Value", Account);
                content.AddComponentParameter(87, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Account = value; }));
                content.AddComponentParameter(88, "ValueExpression", (Expression<Func<string>>)(() => Account));
                content.AddAttribute(89, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<DropDownListEvents<string, string>>(90);
                    events.AddComponentParameter(91, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, new Func<SelectEventArgs<string>, System.Threading.Tasks.Task>(Aeq9q9v)));
                    events.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(92, "\r\n                            ");
                content.OpenElement(93, "button");
                content.AddAttribute(94, "style", "grid-column:2;align-self:center;");
                content.AddAttribute(95, "class", "ae-button-heartempty");
                content.AddAttribute(96, "title", "favorite");
                content.AddAttribute(97, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("GoogleSheetsAccountDefault")));
                content.CloseElement();
                content.AddMarkupContent(98, "\r\n                            ");
                content.OpenElement(99, "button");
                content.AddAttribute(100, "style", "grid-column:3;align-self: center;");
                content.AddAttribute(101, "class", "ae-button-refresh");
                content.AddAttribute(102, "title", "refresh");
                content.AddAttribute(103, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("GoogleSheetsAccountRefresh")));
                content.CloseElement();
                content.AddMarkupContent(104, "\r\n                            ");
                content.OpenElement(105, "button");
                content.AddAttribute(106, "style", "grid-column:4; align-self: center;");
                content.AddAttribute(107, "class", "ae-button-delete");
                content.AddAttribute(108, "title", "delete");
                content.AddAttribute(109, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("GoogleSheetsAccountDelete")));
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(110, "\r\n\r\n                        ");

                content.OpenElement(111, "div");
                content.AddAttribute(112, "class", "ae-grid0");
                content.AddAttribute(113, "style", "grid-row:3;grid-column:1;grid-template-columns:auto 1fr auto;");
                content.AddMarkupContent(114, "<div style=\"grid-column:1; align-self:center;\">or value</div>\r\n                            ");
                content.OpenElement(115, "div");
                content.AddAttribute(116, "style", "grid-column:2;");
                content.OpenComponent<Inputs.SfTextBox>(117);
                content.AddComponentParameter(118, "Value", AccountValue);
                // This box binds only Value and ValueChanged, so each edit goes to
                // OnAccountValueChanged. That handler resolves the text to an account and loads
                // the account's files.
                content.AddComponentParameter(119, "ValueChanged", EventCallback.Factory.Create<string>(this, new Func<string, System.Threading.Tasks.Task>(OnAccountValueChanged)));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(120, "\r\n                            ");
                content.OpenElement(121, "button");
                content.AddAttribute(122, "style", "grid-column:3;");
                content.AddAttribute(123, "class", "ae-button-cellreference");
                content.AddAttribute(124, "title", "cell reference");
                content.AddAttribute(125, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("Accounts_CellRef")));
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// File section: a required file id box and two tabs for choosing a file, one listing Drive
        /// folders and one opening the online picker.
        /// </summary>
        private void BuildFileItem(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Nav.AccordionItem>(127);
            builder.AddAttribute(128, "HeaderTemplate", (RenderFragment)(header => header.AddContent(129, "File")));
            builder.AddAttribute(130, "ContentTemplate", (RenderFragment)(content =>
            {
                content.OpenElement(131, "div");
                content.AddAttribute(132, "class", "ae-grid0");
                content.AddAttribute(133, "style", "grid-template-columns:auto 1fr;");
                content.AddMarkupContent(134, "<div style=\"grid-row:1;grid-column:1;align-self:center;\"><b>Sheets File Id *</b></div>\r\n                            ");
                content.OpenElement(135, "div");
                content.AddAttribute(136, "style", "grid-row:1;grid-column:2;");
                // Typing an id here calls OnFileIdChanged, which reloads the sheet list for that
                // id.
                content.OpenComponent<Inputs.SfTextBox>(137);
                content.AddComponentParameter(138, "Value", Aeq1xqz);
                content.AddComponentParameter(139, "ValueChanged", EventCallback.Factory.Create<string>(this, new Func<string, System.Threading.Tasks.Task>(OnFileIdChanged)));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(140, "\r\n\r\n                            ");

                content.OpenElement(141, "div");
                content.AddAttribute(142, "style", "grid-row:2;grid-column:1/span 2;");
                content.OpenComponent<Nav.SfTab>(143);
                content.AddAttribute(144, "ChildContent", (RenderFragment)(tabs =>
                {
                    tabs.OpenComponent<Nav.TabItems>(145);
                    tabs.AddAttribute(146, "ChildContent", (RenderFragment)(tab =>
                    {
                        tab.OpenComponent<Nav.TabItem>(147);
                        tab.AddAttribute(148, "ChildContent", (RenderFragment)(header =>
                        {
                            header.OpenComponent<Nav.TabHeader>(149);
                            header.AddComponentParameter(150, "Text", "Select File");
                            header.CloseComponent();
                        }));
                        tab.AddAttribute(151, "ContentTemplate", (RenderFragment)BuildSelectFileTab);
                        tab.CloseComponent();
                        tab.AddMarkupContent(187, "\r\n                                    ");
                        tab.OpenComponent<Nav.TabItem>(188);
                        tab.AddAttribute(189, "ChildContent", (RenderFragment)(header =>
                        {
                            header.OpenComponent<Nav.TabHeader>(190);
                            header.AddComponentParameter(191, "Text", "Use Google Drive File Picker");
                            header.CloseComponent();
                        }));
                        tab.AddAttribute(192, "ContentTemplate", (RenderFragment)BuildFilePickerTab);
                        tab.CloseComponent();
                    }));
                    tabs.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Drive browser for the current account: a filtered, single-selection list of AeQxQ8q
        /// rows, with the folder name above it and the folder id below. Selecting a row goes
        /// through the Aevqz setter, which either changes folder or picks the file.
        /// </summary>
        private void BuildSelectFileTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(152, "div");
            builder.AddAttribute(153, "class", "ae-grid");
            builder.AddAttribute(154, "style", "grid-template-columns:auto auto 1fr;");
            builder.AddMarkupContent(155, "<div class=\"ae-text-green\" style=\"grid-row:1;grid-column:1/span 3;align-self:center;\">Missing files? Open Google Drive in browser, select items, Open With > PririTia...</div>\r\n\r\n                                            ");
            builder.AddMarkupContent(156, "<div style=\"grid-row:3;grid-column:1;align-self:start;\"><b>Select a File</b></div>\r\n                                                        ");
            builder.AddMarkupContent(157, "<div class=\"ae-text-green\" style=\"grid-row:3;grid-column:2;align-self:center;\">Folder:</div>\r\n                                                        ");
            builder.OpenElement(158, "div");
            builder.AddAttribute(159, "class", "ae-text-green");
            builder.AddAttribute(160, "style", "grid-row:3;grid-column:3;align-self:center;");
            builder.AddContent(161, FolderName);
            builder.CloseElement();
            builder.AddMarkupContent(162, "\r\n\r\n                                            ");

            builder.OpenElement(163, "div");
            builder.AddAttribute(164, "style", "grid-row:5;grid-column:1/span 3;");
            builder.OpenComponent<SfListBox<string[], Item>>(165);
            builder.AddComponentParameter(166, "Height", "300px");
            builder.AddComponentParameter(167, "AllowFiltering", true);
            builder.AddComponentParameter(168, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
            builder.AddComponentParameter(169, "FilterBarPlaceholder", "type to filter");
            builder.AddComponentParameter(170, "DataSource", (IEnumerable<Item>)AeQxQ8q);
            builder.AddComponentParameter(171, "Value", Aevqz);
            builder.AddComponentParameter(172, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => { Aevqz = value; }));
            builder.AddComponentParameter(173, "ValueExpression", (Expression<Func<string[]>>)(() => Aevqz));
            // Item.Key is the list value and Item.Value the shown text. Aevqz therefore receives
            // Drive ids, or the parent-marker key that ShowFolder builds.
            builder.AddAttribute(174, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<ListBoxFieldSettings>(175);
                settings.AddComponentParameter(176, "Value", "Key");
                settings.AddComponentParameter(177, "Text", "Value");
                settings.CloseComponent();
                settings.AddMarkupContent(178, "\r\n                                                    ");
                settings.OpenComponent<ListBoxSelectionSettings>(179);
                settings.AddComponentParameter(180, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(181, "\r\n\r\n                                            ");
            builder.AddMarkupContent(182, "<div class=\"ae-text-green\" style=\"grid-row:6;grid-column:1;align-self:center;\">Folder Id:</div>\r\n                                            ");
            builder.OpenElement(183, "div");
            builder.AddAttribute(184, "class", "ae-text-green");
            builder.AddAttribute(185, "style", "grid-row:6;grid-column:2/span 2;align-self:center;");
            builder.AddContent(186, currentFolderId);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Browse passes a tag to OnAccountAction, whose picker branch opens the Drive picker in
        /// the browser and reads a file id back.
        /// </summary>
        private void BuildFilePickerTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(193, "div");
            builder.AddAttribute(194, "class", "ae-grid");
            builder.AddAttribute(195, "style", "grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(196, "<div class=\"ae-text-green\" style=\"grid-row:1;grid-column:1/span 2;align-self:center;\">Click Browse to open a browser and use the online file picker.</div>\r\n                                                ");
            builder.OpenElement(197, "button");
            builder.AddAttribute(198, "class", "btn btn-secondary");
            builder.AddAttribute(199, "style", "grid-row:2;grid-column:1;align-self:center;");
            builder.AddAttribute(200, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountAction("GoogleSheetsBrowse")));
            builder.AddMarkupContent(201, "\r\n                                                    Browse...\r\n                                                ");
            builder.CloseElement();
            builder.AddMarkupContent(202, "\r\n                                                ");
            builder.AddMarkupContent(203, "<div class=\"ae-text-green\" style=\"grid-row:2;grid-column:2;align-self:center;\">Login to the Google Drive File Picker</div>");
            builder.CloseElement();
        }

        /// <summary>
        /// Sheet section: the date format text with a help button, and the required sheet list for
        /// the chosen file.
        /// </summary>
        private void BuildSheetItem(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Nav.AccordionItem>(205);
            builder.AddAttribute(206, "HeaderTemplate", (RenderFragment)(header => header.AddContent(207, "Sheet")));
            builder.AddAttribute(208, "ContentTemplate", (RenderFragment)(content =>
            {
                content.OpenElement(209, "div");
                content.AddAttribute(210, "class", "ae-grid0");
                content.AddAttribute(211, "style", "grid-template-columns:auto 1fr;");
                content.AddMarkupContent(212, "<div style=\"grid-row:1;grid-column:1;align-self:center;\">Date Format</div>\r\n                    ");
                content.OpenElement(213, "div");
                content.AddAttribute(214, "class", "ae-grid0");
                content.AddAttribute(215, "style", "grid-row:1;grid-column:2;grid-template-columns:1fr auto;");
                content.OpenElement(216, "div");
                content.AddAttribute(217, "style", "grid-column:1;align-self:center;");
                content.OpenComponent<Inputs.SfTextBox>(218);
                content.AddComponentParameter(219, "Value", AeJZWz);
                content.AddComponentParameter(220, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { AeJZWz = value; }));
                content.AddComponentParameter(221, "ValueExpression", (Expression<Func<string>>)(() => AeJZWz));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(222, "\r\n                        ");
                content.OpenElement(223, "button");
                content.AddAttribute(224, "class", "btn btn-secondary");
                content.AddAttribute(225, "style", "grid-column:2;align-self:center;");
                // Reuses OnFooterAction with its own tag, whose branch opens a help topic instead
                // of saving.
                content.AddAttribute(226, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterAction("WriteToFileDateCodes")));
                content.AddMarkupContent(227, "\r\n                            See Codes\r\n                        ");
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(228, "\r\n\r\n                    ");
                content.AddMarkupContent(229, "<div style=\"grid-row:2;grid-column:1;align-self:start;\"><b>Select Sheet *</b></div>\r\n                    ");
                content.OpenElement(230, "div");
                content.AddAttribute(231, "style", "grid-row:2/span 2;grid-column:2;background-color:white;");
                // Sheet names come from LoadSheets. Selection mode is Single, so the bound value
                // Ae9qxJq is one string.
                content.OpenComponent<SfListBox<string, string>>(232);
                content.AddComponentParameter(233, "DataSource", (IEnumerable<string>)Aej6bzK);
                content.AddComponentParameter(234, "Height", "340px");
                content.AddComponentParameter(235, "Value", Ae9qxJq);
                content.AddComponentParameter(236, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Ae9qxJq = value; }));
                content.AddComponentParameter(237, "ValueExpression", (Expression<Func<string>>)(() => Ae9qxJq));
                content.AddAttribute(238, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<ListBoxSelectionSettings>(239);
                    settings.AddComponentParameter(240, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                    settings.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs Initialize once, after the first render, so the spinner from the initial IsBusy
        /// stays visible while data loads.
        /// </summary>
        protected override async System.Threading.Tasks.Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
                return;

            try
            {
                await Initialize();
            }
            catch (Exception ex)
            {
                // A cancelled raldaDex.Ae5vj1jK.ScopeSource hands raldaDex.g[48] to AeJ3y3jJ; any
                // other failure hands over the exception message. In both cases FinishPage then
                // closes the page.
                if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                }
                else
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + ex?.Message);
                }
                await popup.FinishPage();
            }
        }

        /// <summary>
        /// Loads state for a newly opened page. Saved step lines take priority: with lines,
        /// ApplyParameters restores the account, file, sheet, format and notes. Without lines, the
        /// first account is chosen and its files are loaded. Errors go to StatusText and are not
        /// rethrown, and the finally block always ends the busy state and redraws.
        /// </summary>
        async System.Threading.Tasks.Task Initialize()
        {
            IsBusy = true;
            try
            {
                // Calls ReadSheetListsAsync with the popup's cancellation source only when the
                // opening pane exposes Ae7jb3gq.
                if (popup?.OpeningPane?.Ae7jb3gq != null)
                    await popup.OpeningPane.Ae7jb3gq.ReadSheetListsAsync(popup.AebQxk);

                // The accounts must be loaded before ApplyParameters, because its account branch
                // checks names against Accounts.
                LoadAccounts();

                if (parameters != null && parameters.Count > 0)
                {
                    await ApplyParameters(popup.AebQxk);
                }
                else if (Accounts.Count > 0)
                {
                    // Accounts[0] is used as stored, leading '*' included, unlike the name that
                    // LoadAccounts returns.
                    Account = Accounts[0];
                    await LoadDriveFiles(Account, popup.AebQxk);
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }
            finally
            {
                // The same step closes every busy section in this class: await raldaDex.Ae6k6q7zK
                // unless raldaDex.Ae8xbQZ is set, then clear IsBusy and redraw.
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Matches each non-empty line by case-insensitive prefix. An account line loads Drive
        /// files, and a file-and-sheet line loads sheets, which needs Account, so the account line
        /// has to come first; BuildParameters writes them in that order. The return on a cancelled
        /// source happens before anything is read.
        /// </summary>
        private async System.Threading.Tasks.Task ApplyParameters(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            try
            {
                foreach (string parameter in parameters)
                {
                    if (!string.IsNullOrEmpty(parameter))
                    {
                        // This check stands apart from the chain below, so a notes line is still
                        // tested against the other prefixes.
                        if (parameter.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                        {
                            Notes = parameter.Substring(parameter.IndexOf('=') + 1);
                        }

                        if (parameter.StartsWith(raldaDex.g[6244], StringComparison.OrdinalIgnoreCase))
                        {
                            AeJZWz = parameter.Substring(parameter.IndexOf('=') + 1);
                        }
                        else if (parameter.StartsWith(raldaDex.g[6773], StringComparison.OrdinalIgnoreCase))
                        {
                            // Tries the name as given, then with a '*' prefix. Example: a saved
                            // "Sales" that is not in Accounts while "*Sales" is sets Account to
                            // "*Sales" and loads that account's files.
                            string account = parameter.Substring(parameter.IndexOf('=') + 1);
                            if (Accounts.Contains(account))
                            {
                                Account = account;
                            }
                            else if (Accounts.Contains("*" + account))
                            {
                                Account = "*" + account;
                            }
                            else
                            {
                                // A name matching no account is treated as a reference. The raw
                                // text goes to AccountValue, and the result of
                                // GetReferenceValueAsync becomes the account used from then on; an
                                // empty result loads no files.
                                AccountValue = account;
                                account = await popup.OpeningPane.GetReferenceValueAsync(account, cts);
                                Account = account;
                            }
                            if (!string.IsNullOrEmpty(account))
                                await LoadDriveFiles(account, cts);
                        }

                        else if (parameter.StartsWith(raldaDex.g[6774], StringComparison.OrdinalIgnoreCase))
                        {
                            // Splits at the first '/': the part before it is the file id and
                            // everything after it is the sheet. For example, "abc/Data" gives file
                            // "abc" and sheet "Data" by way of the lower branch. "abc/Q1/Data"
                            // gives sheet "Q1/Data" by way of the upper branch.
                            string sheetRef = parameter.Substring(parameter.IndexOf('=') + 1);
                            int firstSlash = sheetRef.IndexOf('/');
                            int lastSlash = sheetRef.LastIndexOf('/');
                            // A reference with no '/' or starting with '/' is ignored, and the
                            // file and sheet stay empty.
                            if (firstSlash > 0)
                            {
                                if (lastSlash > firstSlash)
                                {
                                    Aeq1xqz = sheetRef.Substring(0, firstSlash);
                                    await LoadSheets();
                                    string sheet = sheetRef.Substring(firstSlash + 1);
                                    // A sheet missing from the loaded list is added so that the
                                    // list box can still show it as selected.
                                    if (!Aej6bzK.Contains(sheet))
                                        Aej6bzK.Add(sheet);
                                    Ae9qxJq = sheet;
                                }
                                else if (lastSlash > 0)
                                {
                                    Aeq1xqz = sheetRef.Substring(0, firstSlash);
                                    await LoadSheets();
                                    string sheet = sheetRef.Substring(firstSlash + 1);
                                    if (!Aej6bzK.Contains(sheet))
                                        Aej6bzK.Add(sheet);
                                    Ae9qxJq = sheet;
                                }
                            }
                        }
                    }
                }

                // Leaving an empty list makes the lines apply only once. After an exception the
                // catch skips this step, so the old list stays.
                parameters = new List<string>();
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }
        }

        /// <summary>
        /// Builds the step lines for OK: a FUNCTION header, the account line, the file-and-sheet
        /// line, the date format and the closing line raldaDex.g[7026]. It returns false with a
        /// status message when the file id or sheet is missing, and also on any exception.
        /// parameters is replaced only when every check passes, so a failed OK leaves the previous
        /// list in place.
        /// </summary>
        async System.Threading.Tasks.Task<bool> BuildParameters(System.Threading.CancellationTokenSource cts)
        {
            try
            {
                try
                {
                    if (cts.IsCancellationRequested)
                        return false;

                    List<string> lines = new List<string>();

                    // When notes exist they appear twice: in the FUNCTION header and on their own
                    // line under raldaDex.g[4872], which ApplyParameters reads back.
                    if (!string.IsNullOrEmpty(Notes))
                    {
                        lines.Add("FUNCTION " + raldaDex.g[7025] + Notes);
                        lines.Add(raldaDex.g[4872] + Notes);
                    }
                    else
                    {
                        lines.Add("FUNCTION " + raldaDex.g[570]);
                    }

                    // A typed or cell-referenced value takes precedence over the drop-down
                    // account. This matches ApplyParameters, which puts unknown names back into
                    // AccountValue.
                    if (string.IsNullOrEmpty(AccountValue))
                        lines.Add(raldaDex.g[6773] + Account);
                    else
                        lines.Add(raldaDex.g[6773] + AccountValue);
                    if (string.IsNullOrEmpty(Aeq1xqz))
                    {
                        StatusText = raldaDex.g[6776];
                        return false;
                    }
                    else if (string.IsNullOrEmpty(Ae9qxJq))
                    {
                        StatusText = raldaDex.g[6777];
                        return false;
                    }

                    // For example, file id "abc" and sheet "Data" give raldaDex.g[6774] +
                    // "abc/Data", which ApplyParameters splits back at the first '/'.
                    lines.Add(raldaDex.g[6774] + Aeq1xqz + "/" + Ae9qxJq);
                    lines.Add(raldaDex.g[6244] + AeJZWz);
                    lines.Add(raldaDex.g[7026]);
                    parameters = lines;
                }
                catch
                {
                    return false;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
            }

            return true;
        }

        /// <summary>
        /// Runs one account action selected by the tag: add an account by logging in, log in again,
        /// remove, set as default, pick a cell reference, or open the Drive picker. It uses the
        /// cancellation source raldaDex.Ae5vj1jK.AekzwG rather than the popup's source. All
        /// exceptions are swallowed, and the finally block always clears activeCts and IsBusy.
        /// </summary>
        private async System.Threading.Tasks.Task OnAccountAction(object value)
        {
            if (IsBusy)
                return;

            string tag = value?.ToString();

            // Nothing starts when the source is already cancelled. This return comes before IsBusy
            // is set, so there is nothing to undo.
            if (tag == null || raldaDex.Ae5vj1jK.AekzwG.IsCancellationRequested)
                return;

            IsBusy = true;
            await InvokeAsync(StateHasChanged);//refresh page
            // The short pause after the redraw request gives the spinner a chance to appear before
            // the slower work below.
            await System.Threading.Tasks.Task.Delay(50);

            try
            {
                using (CancelScope linked = new CancelScope(raldaDex.Ae5vj1jK.AekzwG))
                {
                    // Exposes this scope's source so that the Cancel buttons can stop a login
                    // started below.
                    activeCts = linked.AebQxk;

                    if (tag.Equals(raldaDex.g[6779]))
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);

                        string account = null;

                        // New account: with no reference name and no hint, RunLogin waits for the
                        // user to confirm a reference name, which comes back under raldaDex.g[580]
                        // and becomes the account name.
                        Dictionary<string, string> d = await LoginAccount(null, null, linked.AebQxk);

                        if (d.ContainsKey(raldaDex.g[580]))
                        {
                            account = d[raldaDex.g[580]];
                        }
                        if (d.ContainsKey(raldaDex.g[47]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(d[raldaDex.g[47]]);
                        }
                        else if (string.IsNullOrEmpty(account))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4852]);
                        }
                        else
                        {
                            // Tokens are saved under the reference name. The list is then reloaded
                            // and the new account selected, with its Drive files loaded.
                            GoogleAccountStore.SaveTokens(account, d);
                            LoadAccounts();
                            Account = account;
                            await LoadDriveFiles(account, linked.AebQxk);
                            selectedAccount = account;
                        }
                    }
                    else if (tag == raldaDex.g[6780])
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);

                        // Returning here, inside the using and the try, still runs the finally
                        // block below, so IsBusy is cleared.
                        if (string.IsNullOrEmpty(Account))
                        {
                            StatusText = raldaDex.g[4855];
                            return;
                        }

                        string account = Account;

                        // The hint comes from the stored value under the account name plus
                        // raldaDex.g[22], passed through raldaDex.AeX7v1b1b; LoginAccount adds it
                        // to the login URL.
                        string hint = raldaDex.AeX7v1b1b(GoogleAccountStore.GetValue(account + raldaDex.g[22]));

                        // Because the current account is passed as the reference name, RunLogin
                        // skips the reference step and returns right after authorization. The new
                        // tokens are saved under the same name.
                        Dictionary<string, string> d = await LoginAccount(account, hint, linked.AebQxk);

                        if (d.ContainsKey(raldaDex.g[47]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(d[raldaDex.g[47]]);
                        }
                        else if (string.IsNullOrEmpty(account))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4852]);
                        }
                        else
                        {
                            GoogleAccountStore.SaveTokens(account, d);
                            LoadAccounts();
                        }
                    }
                    else if (tag.Equals(raldaDex.g[6781]))
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);

                        if (string.IsNullOrEmpty(Account))
                        {
                            StatusText = raldaDex.g[4855];
                            return;
                        }

                        // After removal the list is reloaded and nothing stays selected. The drive
                        // list and sheet list keep their old contents until the next load.
                        GoogleAccountStore.RemoveAccount(Account);
                        LoadAccounts();

                        Account = null;
                    }
                    else if (tag == raldaDex.g[6782])
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4859]);

                        if (string.IsNullOrEmpty(Account))
                        {
                            StatusText = raldaDex.g[4855];
                            return;
                        }

                        string account = Account;
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[6783]);
                        // Sets the stored default, then reloads the names, whose '*' markers may
                        // have changed.
                        GoogleAccountStore.SetDefaultAccount(account);
                        LoadAccounts();
                    }
                    else if (tag.Equals(raldaDex.g[5037]))
                    {
                        // A picked address such as Sheet1!B2 becomes AccountValue. A cancelled
                        // pick, or one without a sheet part, sets AccountValue to null.
                        AccountValue = await SelectCellReference(linked.AebQxk);
                    }
                    else if (tag.Equals(raldaDex.g[6784]))
                    {
                        if (string.IsNullOrEmpty(Account))
                            return;

                        string account = Account;
                        try
                        {
                            try
                            {
                                // The picker branch does nothing when raldaDex.AeJ7qgB() returns
                                // an empty value; the finally block below still stops the
                                // listener.
                                if (string.IsNullOrEmpty(raldaDex.AeJ7qgB()))
                                    return;

                                raldaDex.OpenUrl(GoogleAccountStore.DrivePickerUrl(account));
                                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[6785]);
                                // Waits on raldaDex.Aeb6yY for the values returned from the picker
                                // page; the entry under raldaDex.g[51] is the chosen file id.
                                NameValueCollection result = await raldaDex.Aeb6yY(linked.AebQxk);
                                if (!linked.AebQxk.IsCancellationRequested)
                                {
                                    // Writing the backing field skips the Aeq1xqz change event.
                                    // LoadSheets then reads the id through the getter.
                                    fileId = result[raldaDex.g[51]];
                                    await LoadSheets();
                                }
                            }
                            catch
                            {
                            }
                        }
                        finally
                        {
                            // StopSignInListener runs whether the picker returned, failed or was
                            // cancelled.
                            raldaDex.StopSignInListener();
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Clearing activeCts stops a later Cancel from cancelling a source whose scope has
                // been disposed.
                activeCts = null;

                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Handles the footer buttons and the date-codes help button. Cancel is handled before the
        /// busy check, so it works in the middle of an action. The other tags run under a scope
        /// built from popup.AebQxk, with the usual busy handling.
        /// </summary>
        private async System.Threading.Tasks.Task OnFooterAction(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                // During a login, Cancel only stops the login: it marks Aev6zw with raldaDex.g[47]
                // and cancels activeCts, which ends RunLogin's wait, and the page stays open.
                if (IsLoggingIn)
                {
                    if (Aev6zw.ContainsKey(raldaDex.g[47]))
                    {
                        Aev6zw[raldaDex.g[47]] = raldaDex.g[48];
                    }
                    else
                    {
                        Aev6zw.Add(raldaDex.g[47], raldaDex.g[48]);
                    }
                    if (activeCts != null && !activeCts.IsCancellationRequested)
                        activeCts.Cancel();
                    return;
                }

                // Outside a login, Cancel cancels the popup's source and closes the page without
                // setting ResultLines.
                if (popup.AebQxk != null && !popup.AebQxk.IsCancellationRequested)
                    popup.AebQxk.Cancel();
                await popup.FinishPage();
                return;
            }

            // Other buttons are ignored while an action runs, unlike Cancel above.
            if (IsBusy)
                return;

            StatusText = description;

            IsBusy = true;
            await InvokeAsync(StateHasChanged);//refresh page
            await System.Threading.Tasks.Task.Delay(50);

            try
            {
                // tag is cast with 'as', so a tag that is not a string gives null here; the
                // exception from Equals is then caught and shown in StatusText.
                using (CancelScope linked = new CancelScope(popup.AebQxk))
                {
                    string action = tag as string;
                    if (action.Equals("Help"))
                    {
                        // Opens the help page for topic raldaDex.g[7027], adding raldaDex.Aevjqx
                        // to the address.
                        string topic = raldaDex.g[7027];
                        raldaDex.OpenUrl("https://help.example/function/" + topic + raldaDex.Aevjqx);
                    }
                    else if (action.Equals("OK"))
                    {
                        // The page closes only when BuildParameters accepts the form. On false,
                        // its status message stays visible and the page remains open.
                        if (await BuildParameters(linked.AebQxk))
                        {
                            popup.ResultLines = parameters;
                            await popup.FinishPage();
                        }
                    }
                    else if (action.Equals(raldaDex.g[7028]))
                    {
                        // The date-codes button opens the help topic raldaDex.g[6269] in the same
                        // way.
                        string topic = raldaDex.g[6269];
                        raldaDex.OpenUrl("https://help.example/function/" + topic + raldaDex.Aevjqx);
                    }
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Asks the popup for a single-cell pick in the main window, showing the waiting text
        /// meanwhile, which AeKkQj styles with raldaDex.g[4807]. Only an address containing '!' is
        /// accepted: "Sheet1!B2" is returned, while "B2" gives null. The earlier status is restored
        /// afterwards.
        /// </summary>
        private async System.Threading.Tasks.Task<string> SelectCellReference(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string result = null;
            string savedStatus = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            string reference = await popup.PickCellAddress(false, cts);
            if (!string.IsNullOrEmpty(reference) && reference.Contains("!"))
                result = reference;
            StatusText = savedStatus;

            return result;
        }

        /// <summary>
        /// Same as SelectCellReference, except that PickCellAddress is asked for a range (true)
        /// instead of a single cell.
        /// </summary>
        private async System.Threading.Tasks.Task<string> SelectRangeReference(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string result = null;
            string savedStatus = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            string reference = await popup.PickCellAddress(true, cts);
            if (!string.IsNullOrEmpty(reference) && reference.Contains("!"))
                result = reference;
            StatusText = savedStatus;

            return result;
        }

        /// <summary>
        /// Set by LoginAccount while RunLogin runs; it selects the login panel and hides OK and
        /// Cancel.
        /// </summary>
        private bool IsLoggingIn { get; set; }

        /// <summary>
        /// Values shown in the login panel and set by RunLogin. The user edits ReferenceName once
        /// RunLogin enables it.
        /// </summary>
        private string LoginUrl { get; set; }
        private string ReferenceName { get; set; }
        private bool ReferenceNameEnabled { get; set; }

        /// <summary>
        /// Handles the login panel's OK and Cancel Login buttons by comparing the tag with
        /// raldaDex.g[4868] and raldaDex.g[4869]. The status is reset first in every case.
        /// </summary>
        private async System.Threading.Tasks.Task OnLoginAction(object tag)
        {
            StatusText = description;

            // The cancel branch writes the same error entry as the footer Cancel and cancels
            // activeCts, ending the wait in RunLogin. It runs even while busy.
            if (tag.Equals(raldaDex.g[4868]))
            {
                if (Aev6zw.ContainsKey(raldaDex.g[47]))
                {
                    Aev6zw[raldaDex.g[47]] = raldaDex.g[48];
                }
                else
                {
                    Aev6zw.Add(raldaDex.g[47], raldaDex.g[48]);
                }
                if (activeCts != null && !activeCts.IsCancellationRequested)
                    activeCts.Cancel();
                return;
            }

            // Confirming is refused while busy. RunLogin clears IsBusy just before it starts
            // waiting, so confirming is possible only at that point.
            if (IsBusy)
                return;

            // Confirming needs a non-empty reference name; with an empty one, RunLogin keeps
            // waiting.
            if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(ReferenceName))
            {
                if (Aev6zw.ContainsKey(raldaDex.g[580]))
                {
                    Aev6zw[raldaDex.g[580]] = ReferenceName;
                }
                else
                {
                    Aev6zw.Add(raldaDex.g[580], ReferenceName);
                }

                // Releasing only at zero keeps a double click from exceeding the maximum of one.
                if (loginSignal != null && loginSignal.CurrentCount == 0)
                    loginSignal.Release();
            }

            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }

        /// <summary>
        /// Runs a full browser login and returns Aev6zw. On success it holds tokens and the
        /// reference name under raldaDex.g[580]; otherwise it holds one raldaDex.g[47] entry with
        /// the message. referenceName null means a new account whose name the user confirms, while
        /// a non-null name skips that step. IsLoggingIn is true only while RunLogin runs.
        /// </summary>
        private async System.Threading.Tasks.Task<Dictionary<string, string>> LoginAccount(string referenceName, string loginHint, System.Threading.CancellationTokenSource cts)
        {
            // The dictionary returned by the previous call is this same instance unless RunLogin
            // replaced it, so clearing here can also empty it.
            Aev6zw.Clear();

            // A null or cancelled source returns the empty dictionary at once; callers then find
            // no raldaDex.g[47] entry and no account name.
            if (cts == null || cts.IsCancellationRequested)
                return Aev6zw;

            // Set here as well, so that the Cancel buttons reach this source even when
            // LoginAccount is called from elsewhere.
            activeCts = cts;

            Dictionary<string, string> authSettings = GoogleAccountStore.BuildAuthorizationRequest();
            // The request must contain raldaDex.g[46], the URL that RunLogin opens, and
            // raldaDex.g[39]; otherwise the error raldaDex.g[4862] is returned without opening a
            // browser.
            if (!authSettings.ContainsKey(raldaDex.g[46]) || !authSettings.ContainsKey(raldaDex.g[39]))
            {
                Aev6zw.Add(raldaDex.g[47], raldaDex.g[4862]);
                IsLoggingIn = false;
                return Aev6zw;
            }

            // Drops the leading '*' from names taken from Accounts: "*Sales" becomes "Sales".
            if (referenceName != null && referenceName.StartsWith('*'))
                referenceName = referenceName.Substring(1);

            // Adds the hint to the login URL as raldaDex.g[4863] followed by the URL-encoded hint,
            // using GoogleAccountStore.UrlEncodeOption.
            if (!string.IsNullOrEmpty(loginHint))
                authSettings[raldaDex.g[46]] = authSettings[raldaDex.g[46]] + raldaDex.g[4863] + raldaDex.UrlEncode(loginHint, GoogleAccountStore.UrlEncodeOption);

            try
            {
                IsLoggingIn = true;

                // RunLogin continues with ConfigureAwait(false), so its redraws go through
                // InvokeAsync.
                await RunLogin(authSettings, referenceName, loginHint, cts).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Any exception replaces whatever was collected with a single error entry.
                Aev6zw.Clear();
                Aev6zw.Add(raldaDex.g[47], "!Exception " + raldaDex.g[6788] + raldaDex.MessageSeparator + ex?.Message);
            }

            // An empty result, such as from a source cancelled before RunLogin started, is
            // reported as raldaDex.g[48] under raldaDex.g[47], the same entry the Cancel buttons
            // write.
            if (Aev6zw.Count == 0)
            {
                Aev6zw.Add(raldaDex.g[47], raldaDex.g[48]);
            }

            IsLoggingIn = false;

            return Aev6zw;
        }

        /// <summary>
        /// Drives the login panel in stages: it shows and opens the login URL, awaits
        /// CompleteAuthorizationAsync, then moves the highlight to the reference step. When a
        /// reference name was given it stores that name and returns. Otherwise it fetches user info
        /// to prefill the name, waits on loginSignal for the user's OK or Cancel, and stores the
        /// confirmed name under raldaDex.g[580].
        /// </summary>
        private async System.Threading.Tasks.Task RunLogin(Dictionary<string, string> authSettings, string referenceName, string loginHint, System.Threading.CancellationTokenSource cts)
        {
            if (cts == null || cts.IsCancellationRequested)
                return;

            string loginUrl = authSettings[raldaDex.g[46]];

            // Step 1 is active: the URL is editable and the reference name box is disabled until
            // authorization completes.
            LoginStepColor = raldaDex.g[4860];
            LoginUrlEnabled = true;
            LoginUrl = loginUrl.ToString();
            ReferenceStepColor = raldaDex.g[4861];
            ReferenceNameEnabled = false;
            if (!string.IsNullOrEmpty(referenceName))
                ReferenceName = referenceName;
            else
                ReferenceName = null;

            // Opens the browser before redrawing; the URL stays in the panel for opening by hand.
            raldaDex.OpenUrl(loginUrl.ToString());

            await InvokeAsync(StateHasChanged);//refresh page

            // Replaces Aev6zw with the authorization result, and LoginAccount returns that new
            // instance. An error entry here ends the login before the reference step.
            Aev6zw = await GoogleAccountStore.CompleteAuthorizationAsync(authSettings, cts).ConfigureAwait(false);
            if (Aev6zw.ContainsKey(raldaDex.g[47]))
                return;

            // Step 2 is active: the URL box is disabled and shows raldaDex.g[4865], and the
            // reference name becomes editable.
            LoginStepColor = raldaDex.g[4861];
            LoginUrlEnabled = false;
            LoginUrl = raldaDex.g[4865];
            ReferenceStepColor = raldaDex.g[4860];
            ReferenceNameEnabled = true;

            // Logging in again with a known name needs no user input: the name and any hint are
            // stored and the method returns without waiting.
            if (!string.IsNullOrEmpty(referenceName))
            {
                if (Aev6zw.ContainsKey(raldaDex.g[580]))
                {
                    Aev6zw[raldaDex.g[580]] = referenceName;
                }
                else
                {
                    Aev6zw.Add(raldaDex.g[580], referenceName);
                }
                if (!string.IsNullOrEmpty(loginHint))
                {
                    if (Aev6zw.ContainsKey(raldaDex.g[33]))
                    {
                        Aev6zw[raldaDex.g[33]] = loginHint;
                    }
                    else
                    {
                        Aev6zw.Add(raldaDex.g[33], loginHint);
                    }
                }
                return;
            }

            // For a new account, the user info supplies a hint, which is stored under
            // raldaDex.g[33] and prefills the reference name.
            loginHint = await GoogleAccountStore.GetUserInfoAsync(Aev6zw, cts).ConfigureAwait(false);
            if (!string.IsNullOrEmpty(loginHint))
            {
                if (Aev6zw.ContainsKey(raldaDex.g[33]))
                {
                    Aev6zw[raldaDex.g[33]] = loginHint;
                }
                else
                {
                    Aev6zw.Add(raldaDex.g[33], loginHint);
                }
                ReferenceName = loginHint;
            }
            // Falls back to raldaDex.g[181] when no name could be prefilled.
            if (string.IsNullOrEmpty(ReferenceName))
                ReferenceName = raldaDex.g[181];

            //wait for user action
            try
            {
                // A release left over from an earlier confirm would let WaitAsync pass at once, so
                // a new semaphore takes its place.
                if (loginSignal != null && loginSignal.CurrentCount == 1)
                    loginSignal = new System.Threading.SemaphoreSlim(0, 1);

                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                // IsBusy has to be false here, because OnLoginAction ignores the OK button while
                // busy.
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                // Cancelling cts makes WaitAsync throw, and the empty catch turns that into a
                // normal exit. When the Cancel buttons did the cancelling, their raldaDex.g[47]
                // entry makes the step below skip storing the name.
                if (loginSignal != null)
                    await loginSignal.WaitAsync(cts.Token);
            }
            catch
            {
            }
            finally
            {
                // Busy again for the work that follows in the caller, such as saving tokens and
                // loading files.
                IsBusy = true;
                await InvokeAsync(StateHasChanged);//refresh page
            }

            // Stores the confirmed name trimmed: "  Sales " becomes "Sales", and a blank entry
            // falls back to raldaDex.g[181].
            if (!Aev6zw.ContainsKey(raldaDex.g[47]))
            {
                referenceName = ReferenceName?.Trim();
                if (string.IsNullOrWhiteSpace(referenceName))
                    referenceName = raldaDex.g[181];
                if (Aev6zw.ContainsKey(raldaDex.g[580]))
                {
                    Aev6zw[raldaDex.g[580]] = referenceName;
                }
                else
                {
                    Aev6zw.Add(raldaDex.g[580], referenceName);
                }
            }
        }

        /// <summary>
        /// Selected account name, bound to the drop-down. The setter raises PropertyChanged only
        /// when the value changes.
        /// </summary>
        private string Account
        {
            get => selectedAccount;
            set
            {
                if (value != selectedAccount)
                {
                    selectedAccount = value;
                    OnPropertyChanged("Account");
                }
            }
        }

        /// <summary>
        /// Refills Accounts from GoogleAccountStore and returns the first name without its leading
        /// '*', or null when there are none. Example: a first name "*Sales" returns "Sales".
        /// </summary>
        private string LoadAccounts()
        {
            Accounts.Clear();
            List<string> accounts = GoogleAccountStore.GetAccountNames();
            foreach (string item in accounts)
            {
                Accounts.Add(item);
            }
            if (accounts.Count > 0)
            {
                if (!string.IsNullOrEmpty(accounts[0]) && accounts[0].StartsWith('*'))
                    return accounts[0].Substring(1);
                else
                    return accounts[0];
            }
            else
                return null;
        }

        /// <summary>
        /// Selection handler of the account drop-down. It ignores empty selections and selections
        /// made while busy, then loads the account's Drive files under a scope built from
        /// popup.AebQxk.
        /// </summary>
        public async System.Threading.Tasks.Task Aeq9q9v(SelectEventArgs<string> args)
        {
            if (IsBusy)
                return;

            string account = args?.ItemData;
            if (string.IsNullOrEmpty(account))
                return;

            StatusText = description;

            IsBusy = true;
            await InvokeAsync(StateHasChanged);//refresh page
            await System.Threading.Tasks.Task.Delay(50);

            try
            {
                using (CancelScope linked = new CancelScope(popup.AebQxk))
                {
                    await LoadDriveFiles(account, linked.AebQxk);
                    // Set only after the files have loaded. When loading throws, the catch runs
                    // before this line, so selectedAccount is not changed.
                    selectedAccount = account;
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Loads every Drive item of the account and shows the root folder. The placeholder row is
        /// drawn first and stays until ShowFolder rebuilds the list.
        /// </summary>
        private async System.Threading.Tasks.Task LoadDriveFiles(string accountKey, System.Threading.CancellationTokenSource cts)
        {
            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[6789]);
            AeQxQ8q.Clear(); //clear off data first since there'll be a lot of items to retrieve

            AeQxQ8q.Add(new Item(loadingText));
            await InvokeAsync(StateHasChanged);

            // The fetch can be cancelled through cts; on an exception, the list keeps the
            // placeholder and the caller's catch reports the error.
            driveItems = await GoogleDrive.ListAllFiles(accountKey, cts);

            // Every new load starts at the root, shown as the platform's directory separator, for
            // example '\' on Windows.
            currentFolderId = GoogleDrive.RootFolderId;
            FolderName = Path.DirectorySeparatorChar.ToString();

            ShowFolder();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Free-text account value from the 'or value' box or a picked cell. BuildParameters
        /// prefers it over Account.
        /// </summary>
        public string AccountValue
        {
            get => accountValue;
            set { if (accountValue != value) { accountValue = value; OnPropertyChanged("AccountValue"); } }
        }

        /// <summary>
        /// Runs ApplyAccountValue under a scope built from popup.AebQxk and always ends with the
        /// standard busy reset and redraw.
        /// </summary>
        private async System.Threading.Tasks.Task OnAccountValueChanged(string args)
        {
            try
            {
                using (CancelScope linked = new CancelScope(popup.AebQxk))
                {
                    await ApplyAccountValue(args, linked.AebQxk);
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Turns typed account text into an account and loads its files. An empty value leaves
        /// every field as it was. Fields are written directly, bypassing the property setters, so
        /// no PropertyChanged is raised and the next redraw shows the new values.
        /// </summary>
        private async System.Threading.Tasks.Task ApplyAccountValue(string value, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    selectedAccount = null;
                    string accountKey;
                    // A value starting with '*' stands for the default account: the box shows "*
                    // Default Account" and the key comes from GetDefaultAccount. Any other text is
                    // resolved through popup.ResolveInput.
                    if (value.StartsWith('*'))
                    {
                        accountValue = "* Default Account";
                        accountKey = GoogleAccountStore.GetDefaultAccount();
                        selectedAccount = accountKey;
                    }
                    else
                    {
                        accountValue = value;
                        accountKey = await popup.ResolveInput(value, cts);
                    }
                    // Files load only for a resolved account. An unresolved value leaves
                    // selectedAccount null, so the drop-down shows nothing selected.
                    if (!string.IsNullOrEmpty(accountKey))
                    {
                        await LoadDriveFiles(accountKey, cts);
                        selectedAccount = accountKey;
                    }
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }
        }

        private string FolderName { get; set; }

        /// <summary>
        /// Selection in the file list. The key of the first selected row decides the action: the
        /// parent-marker key moves up one folder, a folder key enters that folder, and any other
        /// key picks the file and loads its sheets. Changing folder clears the file id.
        /// </summary>
        public string[] Aevqz
        {
            get => selectedItems; set
            {
                selectedItems = value;

                if (value.Length > 0 && !string.IsNullOrEmpty(value[0]))
                {
                    // Matches the marker key that ShowFolder builds from raldaDex.g[652] + ".",
                    // whatever parent id follows it.
                    if (value[0].StartsWith(raldaDex.g[652]+"."))
                    {
                        Aeq1xqz = null;
                        if (driveItems.ContainsKey(currentFolderId))
                        {
                            // Moves to the parent of the current folder. For example, inside
                            // folder "F1" whose Parent is "R", currentFolderId becomes "R", and
                            // the folder name is read from driveItems["R"].
                            currentFolderId = driveItems[currentFolderId].Parent;
                            FolderName = driveItems[currentFolderId].Name;
                            if (string.IsNullOrEmpty(FolderName))
                                FolderName = Path.DirectorySeparatorChar.ToString();
                            ShowFolder();
                        }
                    }
                    else if (!string.IsNullOrEmpty(driveItems[value[0]].MimeType) && driveItems[value[0]].MimeType.Contains(raldaDex.g[849]))
                    {
                        // A MIME type containing raldaDex.g[849] marks a folder; entering it shows
                        // its contents.
                        Aeq1xqz = null;
                        currentFolderId = driveItems[value[0]]?.Id;
                        FolderName = driveItems[currentFolderId].Name;
                        if (string.IsNullOrEmpty(FolderName))
                            FolderName = Path.DirectorySeparatorChar.ToString();
                        ShowFolder();
                    }
                    else
                    {
                        // Any other row is taken as the file; its id becomes the file id and the
                        // sheet list is reloaded.
                        Aeq1xqz = driveItems[value[0]]?.Id;
                        LoadSheets();
                    }
                }
                StateHasChanged();
            }
        }

        /// <summary>
        /// Rebuilds the file list for currentFolderId: a parent-marker row unless at the root, then
        /// subfolders shown in brackets, then files. Items whose MIME type matches neither test are
        /// not listed. Within each group, rows follow the dictionary's enumeration order.
        /// </summary>
        private void ShowFolder()
        {
            AeQxQ8q.Clear();

            // At the root there is no marker row, so the user cannot move above it.
            if (currentFolderId != GoogleDrive.RootFolderId)
            {
                string parentId = driveItems[currentFolderId].Parent;
                AeQxQ8q.Add(new Item(raldaDex.g[652]+"." + parentId, raldaDex.g[6790]));
            }

            //add folders
            foreach (string key in driveItems.Keys)
            {
                // Folder rows are shown as "[Name]" so that they stand apart from files.
                if (!string.IsNullOrEmpty(driveItems[key].MimeType) && driveItems[key].MimeType.Contains(raldaDex.g[849]) && driveItems[key].Parent == currentFolderId)
                    AeQxQ8q.Add(new Item(driveItems[key].Id, "[" + driveItems[key].Name + "]"));
            }

            //add files
            foreach (string key in driveItems.Keys)
            {
                // Only files whose MIME type contains raldaDex.g[6791] are listed.
                if (!string.IsNullOrEmpty(driveItems[key].MimeType) && driveItems[key].MimeType.Contains(raldaDex.g[6791]) && driveItems[key].Parent == currentFolderId)
                    AeQxQ8q.Add(new Item(driveItems[key].Id, driveItems[key].Name));
            }
        }

        /// <summary>
        /// Spreadsheet file id. The setter raises PropertyChanged on every set, even when the value
        /// is the same.
        /// </summary>
        public string Aeq1xqz
        {
            get => fileId;
            set { fileId = value; OnPropertyChanged("Aeq1xqz"); }
        }

        /// <summary>
        /// Stores the typed id in the backing field, then reloads the sheets; LoadSheets sets its
        /// own scope and busy state.
        /// </summary>
        private async System.Threading.Tasks.Task OnFileIdChanged(string args)
        {
            fileId = args;

            try
            {
                using (CancelScope linked = new CancelScope(popup.AebQxk))
                {
                    await LoadSheets();
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Selected sheet name. The setter raises PropertyChanged only when the value changes.
        /// </summary>
        public string Ae9qxJq
        {
            get => sheetName;
            set
            {
                if (sheetName != value)
                {
                    sheetName = value;
                    OnPropertyChanged("Ae9qxJq");
                }
            }
        }

        /// <summary>
        /// Fills the sheet list for Account and the current file id. With either one missing, the
        /// list is left empty and nothing is fetched. Otherwise a placeholder row shows while
        /// GoogleSheetsApi.GetSheetIdsAsync runs, and the dictionary values become the list. Errors
        /// empty the list and go to StatusText.
        /// </summary>
        private async System.Threading.Tasks.Task LoadSheets()
        {
            Aej6bzK.Clear();
            if (string.IsNullOrEmpty(Account) || string.IsNullOrEmpty(Aeq1xqz))
                return;

            Aej6bzK.Add(loadingText);
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await System.Threading.Tasks.Task.Delay(50);

            try
            {
                using (CancelScope linked = new CancelScope(popup.AebQxk))
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[6792]);
                    // Only the values of the returned dictionary, the sheet names, are listed.
                    Dictionary<string, string> sheets = await GoogleSheetsApi.GetSheetIdsAsync(Account, Aeq1xqz, linked.AebQxk);
                    Aej6bzK.Clear();
                    foreach (string key in sheets.Keys)
                    {
                        // Values beginning with the character 'ᴁ' are left out of the list.
                        if (!sheets[key].StartsWith("ᴁ"))
                            Aej6bzK.Add(sheets[key]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Removes the placeholder row, so a failed load shows an empty list instead of the
                // loading text.
                Aej6bzK.Clear();
                if (StatusText != null)
                    StatusText = "!Exception " + ex?.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Date format text, saved under raldaDex.g[6244] by BuildParameters and restored by
        /// ApplyParameters; it defaults to "yyyy-MM-dd". The setter raises PropertyChanged only
        /// when the value changes.
        /// </summary>
        public string AeJZWz
        {
            get => dateFormat;
            set
            {
                if (dateFormat != value)
                {
                    dateFormat = value;
                    OnPropertyChanged("AeJZWz");
                }
            }
        }

        /// <summary>
        /// Backed by autoSelect; the setter raises PropertyChanged only when the value changes.
        /// </summary>
        public bool AeqkX3j
        {
            get => autoSelect;
            set { if (autoSelect != value) { autoSelect = value; OnPropertyChanged("AeqkX3j"); } }
        }
    }
}
