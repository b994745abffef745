/*
 * A hand-built Blazor page that lets the user choose a Google Sheets account, a Drive file and a
 * worksheet, then hands a list of command lines back to its PopupWindow through ResultLines.
 * OnInitialized finds the popup by a key derived from the current URI and takes its saved
 * StepLines. After the first render, Initialize either replays those saved lines through
 * LoadExistingRefNames or loads Drive files for the first account. Each user action goes through a
 * handler that sets IsBusy, does the work and resets IsBusy and re-renders in a finally block.
 * Adding or refreshing an account runs AddAccount and RunLogin, which swap the page to a login
 * view and wait on semaForAccountAdded until LoginButtonClick confirms a reference name.
 * existingRefNames is shared state: it holds the saved input lines at start and the output of
 * BuildCommand at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Item = PririTia.Item;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.Function
{
    /// <summary>
    /// OnInitialized builds its popup lookup key from this page's URI, with the base URI part
    /// replaced, so the route and the key registered in raldaDex.OpenPopups have to stay in step.
    /// </summary>
    [Route("/function/functionreadgooglesheet")]
    public class FunctionReadGoogleSheet : ComponentBase
    {
        #region Parameters

        /// <summary>
        /// Key computed in OnInitialized and used only to find the owning PopupWindow in
        /// raldaDex.OpenPopups.
        /// </summary>
        private string defRefName;
        /// <summary>
        /// Set only when OpenPopups holds defRefName. Most handlers read popup.AebQxk or call popup
        /// methods directly, so they rely on that lookup having succeeded.
        /// </summary>
        private PopupWindow popup;
        /// <summary>
        /// Token source of the account action that is running. LoginButtonClick and
        /// FooterButtonClick cancel it to stop a login. AddAccount and AccountButtonClick assign
        /// it, and AccountButtonClick's finally block sets it back to null.
        /// </summary>
        CancellationTokenSource ctsButton;
        /// <summary>
        /// Status text shown in the header. MessageStyle picks its style by exact comparison with
        /// description and with the waiting text, so any other value, such as "!Exception ..."
        /// text, gets the third style.
        /// </summary>
        public string Message { get; set; } = description;

        /// <summary>
        /// Starts as true, so the spinner shows on the first render and every handler that checks
        /// IsBusy ignores clicks until Initialize finishes.
        /// </summary>
        bool isBusy = true;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value does not
        /// change. It does not re-render, so callers follow it with StateHasChanged.
        /// </summary>
        internal bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Static, so the Message initializer can use it. It is also the idle text that
        /// MessageStyle and the handlers use to reset the header.
        /// </summary>
        static string description = "Read a Google Sheets worksheet";

        /// <summary>
        /// Raised by the setters of IsBusy, GsAccount, AccountValue, GoogleSheetsFileId,
        /// SelectedSheet and IsAccountChanging. Nothing here ties it to rendering.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When name is omitted, CallerMemberName fills in the calling member's name. The setters
        /// here pass nameof explicitly. A null name raises nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        [Inject]
        NavigationManager nm { get; set; }

        [Inject]
        private SfDialogService DialogService { get; set; }

        List<string> lastCommand = new List<string>();
        /// <summary>
        /// Result of one login run, shared by AddAccount, RunLogin, LoginButtonClick and
        /// FooterButtonClick. An entry under raldaDex.g[47] carries exception text or the value
        /// raldaDex.g[48] written on cancel. raldaDex.g[580] holds the reference name, and
        /// raldaDex.g[33] holds the cell reference or user info.
        /// </summary>
        internal Dictionary<string, string> retValuesDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Holds popup.StepLines after OnInitialized. LoadExistingRefNames replays it and then
        /// replaces it with an empty list. BuildCommand replaces it with new lines, which
        /// FooterButtonClick passes to popup.ResultLines.
        /// </summary>
        List<string> existingRefNames = new List<string>();

        /// <summary>
        /// A single placeholder entry shown in DriveItems or Worksheets while a load is running.
        /// </summary>
        private string loadingText = raldaDex.g[6772];

        /// <summary>
        /// Drive entries returned by GoogleDrive.ListAllFiles. FillDriveItems and the SelectedFiles
        /// setter look entries up by their Id and Parent values, so they rely on the keys being the
        /// entries' ids.
        /// </summary>
        private Dictionary<string, DriveItem> driveFiles = new Dictionary<string, DriveItem>();

        /// <summary>
        /// Background of the login step. RunLogin swaps it with ReferenceBackground to highlight
        /// whichever step is active.
        /// </summary>
        string LoginBackground { get; set; } = raldaDex.g[4860];

        /// <summary>
        /// Enables the login URL box only until authorization completes.
        /// </summary>
        bool LoginUrlEnabled { get; set; } = true;

        /// <summary>
        /// Background of the reference-name step. It is set to raldaDex.g[4860], the active colour,
        /// once authorization succeeds.
        /// </summary>
        string ReferenceBackground { get; set; } = raldaDex.g[6787];
        bool ReferenceNameEnabled { get; set; }

        /// <summary>
        /// True while AddAccount runs. BuildRenderTree then shows RenderLogin instead of the
        /// accordion, and RenderFooter hides OK and Cancel.
        /// </summary>
        bool IsLoggingIn { get; set; }
        string LoginUrl { get; set; }
        string ReferenceName { get; set; }

        string Notes { get; set; }

        /// <summary>
        /// Starts at count 0, so RunLogin's WaitAsync blocks until LoginButtonClick releases it.
        /// With a maximum of 1, a second Release would throw SemaphoreFullException, which is why
        /// callers check CurrentCount first.
        /// </summary>
        SemaphoreSlim semaForAccountAdded = new SemaphoreSlim(0, 1); // Max count is 1

        /// <summary>
        /// Account names from GoogleAccountStore.GetAccountNames. Names can carry a leading '*',
        /// which ReloadAccounts and LoadExistingRefNames take into account.
        /// </summary>
        ObservableCollection<string> GoogleSheetsAccounts { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Items of the current Drive folder. Each key is either a Drive id or the parent marker
        /// built in FillDriveItems.
        /// </summary>
        public ObservableCollection<Item> DriveItems { get; set; } = new ObservableCollection<Item>();
        /// <summary>
        /// Sheet names from GetSheetIdsAsync, the loading placeholder, or a saved range added by
        /// LoadExistingRefNames.
        /// </summary>
        public ObservableCollection<string> Worksheets { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Three cases chosen by exact string match: the idle description, the waiting text set by
        /// GetCellReference, and everything else.
        /// </summary>
        public string MessageStyle
        {
            get
            {
                if (Message == description)
                    return raldaDex.g[4806];
                if (Message == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                return raldaDex.g[4808];
            }
        }

        /// <summary>
        /// Runs before the first render. When no popup is registered under defRefName, popup stays
        /// null and existingRefNames stays an empty list, so nothing is replayed.
        /// </summary>
        protected override void OnInitialized()
        {
            defRefName = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);

            if (raldaDex.OpenPopups.ContainsKey(defRefName))
            {
                popup = raldaDex.OpenPopups[defRefName];
                // The field now refers to the popup's own StepLines list. Later assignments to
                // existingRefNames replace only the field and leave that list as it is.
                existingRefNames = popup.StepLines;
            }
        }

        /// <summary>
        /// Initialize runs only once, after the first render, so the initial spinner is already on
        /// screen while the work runs.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
                return;

            try
            {
                await Initialize();
            }
            catch (Exception ex)
            {
                // When the scope source is cancelled, a failure is reported as the cancel text
                // raldaDex.g[48] rather than as the exception message.
                if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                else
                    raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + ex?.Message);

                // Any failure that escapes Initialize ends the page through the popup.
                await popup.FinishPage();
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// EventCallback.Factory with this as the receiver makes Blazor re-render the component
        /// after the returned task completes. The click handlers therefore do not need their own
        /// final StateHasChanged to refresh once.
        /// </summary>
        private EventCallback<MouseEventArgs> OnClick(Func<Task> action)
        {
            return EventCallback.Factory.Create<MouseEventArgs>(this, action);
        }

        /// <summary>
        /// Sequence numbers are fixed literals tied to each source position, and Blazor's diffing
        /// matches on them. A new element needs a number that no other call in the same builder
        /// uses, and existing numbers should not be moved between call sites.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            // Header
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Read Google Sheets</b></div>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "align-self:center; " + MessageStyle);
            builder.AddContent(7, Message);
            builder.CloseElement();
            builder.CloseElement();

            // Content
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            builder.AddAttribute(11, "style", "grid-template-columns:1fr;grid-template-rows:auto 1fr;");
            // The spinner is added on top of the content, not in place of it, so the panels stay
            // visible while busy.
            if (IsBusy)
            {
                builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            // The login view replaces the whole accordion for as long as AddAccount runs.
            if (IsLoggingIn)
                RenderLogin(builder);
            else
                RenderAccordion(builder);
            builder.CloseElement();

            // The footer is always rendered. RenderFooter itself decides whether OK and Cancel
            // appear.
            RenderFooter(builder);

            builder.CloseElement();
        }

        /// <summary>
        /// Step 1 shows LoginUrl so the user can open it by hand. Step 2's name box is enabled only
        /// after RunLogin's authorization succeeds. Both buttons send tag strings to
        /// LoginButtonClick, which compares them with raldaDex.g[4868] and raldaDex.g[4869].
        /// </summary>
        private void RenderLogin(RenderTreeBuilder builder)
        {
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "ae-grid0");
            builder.AddAttribute(15, "style", "grid-template-rows:auto auto auto auto 1fr;");
            builder.AddMarkupContent(16, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>");

            // 1. Browser window
            builder.OpenElement(17, "fieldset");
            builder.AddAttribute(18, "style", "grid-row:2;grid-column:1;background-color:" + LoginBackground);
            builder.AddMarkupContent(19, "<legend>1. Opening a Browser Window</legend>");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "ae-grid");
            builder.AddAttribute(22, "style", "grid-template-rows:auto auto;");
            builder.AddMarkupContent(23, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "style", "grid-row:2;");
            builder.OpenComponent<SfTextBox>(26);
            builder.AddAttribute(27, "Enabled", LoginUrlEnabled);
            builder.AddAttribute(28, "Value", LoginUrl);
            builder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LoginUrl = value));
            builder.AddAttribute(30, "ValueExpression", (Expression<Func<string>>)(() => LoginUrl));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // 2. Reference name
            builder.OpenElement(32, "fieldset");
            builder.AddAttribute(33, "style", "grid-row:3;grid-column:1;background-color:" + ReferenceBackground);
            builder.AddMarkupContent(34, "<legend>2. Assigning a Reference Name</legend>");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "ae-grid");
            builder.AddAttribute(37, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
            builder.AddMarkupContent(38, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>");
            builder.AddMarkupContent(39, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "style", "grid-row:2;grid-column:2;");
            builder.OpenComponent<SfTextBox>(42);
            builder.AddAttribute(43, "Enabled", ReferenceNameEnabled);
            builder.AddAttribute(44, "Value", ReferenceName);
            builder.AddAttribute(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReferenceName = value));
            builder.AddAttribute(46, "ValueExpression", (Expression<Func<string>>)(() => ReferenceName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(48, "button");
            builder.AddAttribute(49, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(50, "style", "grid-column:3; grid-row:2;");
            // OK confirms the reference name. LoginButtonClick acts on it only when ReferenceName
            // is non-empty and the page is not busy.
            builder.AddAttribute(51, "onclick", OnClick(() => LoginButtonClick("AccountLogin_LoginOK")));
            builder.AddContent(52, "OK");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(54, "button");
            builder.AddAttribute(55, "class", "btn btn-secondary ae-red");
            builder.AddAttribute(56, "style", "grid-row:4;grid-column:1;justify-self:start;");
            builder.AddAttribute(57, "onclick", OnClick(() => LoginButtonClick("AccountLogin_LoginCancel")));
            builder.AddContent(58, "Cancel Login");
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// ExpandMode.Single keeps one panel open at a time. The content templates are method
        /// groups cast to RenderFragment, so each panel's markup is built by its own Render method.
        /// </summary>
        private void RenderAccordion(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfAccordion>(59);
            // Only the Account item is given Expanded true, so it is the panel open on the first
            // render.
            builder.AddAttribute(60, "ExpandMode", Syncfusion.Blazor.Navigations.ExpandMode.Single);
            builder.AddAttribute(61, "ChildContent", (RenderFragment)(accordion =>
            {
                accordion.OpenComponent<AccordionItems>(62);
                accordion.AddAttribute(63, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<AccordionItem>(64);
                    items.AddAttribute(65, "Expanded", true);
                    items.AddAttribute(66, "HeaderTemplate", (RenderFragment)(header => header.AddContent(67, "Account")));
                    items.AddAttribute(68, "ContentTemplate", (RenderFragment)RenderAccountPanel);
                    items.CloseComponent();

                    items.OpenComponent<AccordionItem>(127);
                    items.AddAttribute(128, "HeaderTemplate", (RenderFragment)(header => header.AddContent(129, "File")));
                    items.AddAttribute(130, "ContentTemplate", (RenderFragment)RenderFilePanel);
                    items.CloseComponent();

                    items.OpenComponent<AccordionItem>(205);
                    items.AddAttribute(206, "HeaderTemplate", (RenderFragment)(header => header.AddContent(207, "Sheet")));
                    items.AddAttribute(208, "ContentTemplate", (RenderFragment)RenderSheetPanel);
                    items.CloseComponent();
                }));
                accordion.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Every icon button sends a tag string to AccountButtonClick, which matches it against
        /// raldaDex.g entries. The drop-down binds GsAccount and also raises OnAccountSelected. The
        /// "or value" box goes through OnAccountValueChanged.
        /// </summary>
        private void RenderAccountPanel(RenderTreeBuilder builder)
        {
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "ae-grid0");
            builder.AddAttribute(71, "style", "grid-template-columns:1fr;");

            builder.OpenElement(72, "button");
            builder.AddAttribute(73, "style", "grid-row:1;grid-column:1;");
            builder.AddAttribute(74, "class", "ae-button-googlelogin");
            builder.AddAttribute(75, "title", "add");
            // The add button takes the AddAccount login path with no name given, so the user is
            // asked for a reference name after login.
            builder.AddAttribute(76, "onclick", OnClick(() => AccountButtonClick("GoogleSheetsAccountAdd")));
            builder.CloseElement();

            // Account selection
            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", "ae-grid0");
            builder.AddAttribute(80, "style", "grid-row:2;grid-column:1;grid-template-columns:1fr auto auto auto;");
            builder.OpenElement(81, "div");
            builder.AddAttribute(82, "style", "grid-column:1;");
            builder.OpenComponent<SfDropDownList<string, string>>(83);
            builder.AddAttribute(84, "DataSource", (IEnumerable<string>)GoogleSheetsAccounts);
            builder.AddAttribute(85, "PopupHeight", "250px");
            builder.AddAttribute(86, "Value", GsAccount);
            builder.AddAttribute(87, "ValueChanged", EventCallback.Factory.Create<string>(this, value => GsAccount = value));
            builder.AddAttribute(88, "ValueExpression", (Expression<Func<string>>)(() => GsAccount));
            builder.AddAttribute(89, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<DropDownListEvents<string, string>>(90);
                // OnValueSelect runs OnAccountSelected, which loads Drive files for the chosen
                // item. ValueChanged only stores the name in GsAccount.
                events.AddAttribute(91, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, OnAccountSelected));
                events.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(93, "button");
            builder.AddAttribute(94, "style", "grid-column:2;align-self:center;");
            builder.AddAttribute(95, "class", "ae-button-heartempty");
            builder.AddAttribute(96, "title", "favorite");
            builder.AddAttribute(97, "onclick", OnClick(() => AccountButtonClick("GoogleSheetsAccountDefault")));
            builder.CloseElement();

            builder.OpenElement(99, "button");
            builder.AddAttribute(100, "style", "grid-column:3;align-self: center;");
            builder.AddAttribute(101, "class", "ae-button-refresh");
            builder.AddAttribute(102, "title", "refresh");
            builder.AddAttribute(103, "onclick", OnClick(() => AccountButtonClick("GoogleSheetsAccountRefresh")));
            builder.CloseElement();

            builder.OpenElement(105, "button");
            builder.AddAttribute(106, "style", "grid-column:4; align-self: center;");
            builder.AddAttribute(107, "class", "ae-button-delete");
            builder.AddAttribute(108, "title", "delete");
            builder.AddAttribute(109, "onclick", OnClick(() => AccountButtonClick("GoogleSheetsAccountDelete")));
            builder.CloseElement();
            builder.CloseElement();

            // Account value
            builder.OpenElement(111, "div");
            builder.AddAttribute(112, "class", "ae-grid0");
            builder.AddAttribute(113, "style", "grid-row:3;grid-column:1;grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(114, "<div style=\"grid-column:1; align-self:center;\">or value</div>");
            builder.OpenElement(115, "div");
            builder.AddAttribute(116, "style", "grid-column:2;");
            builder.OpenComponent<SfTextBox>(117);
            builder.AddAttribute(118, "Value", AccountValue);
            // There is no ValueExpression here. Each committed value goes through
            // OnAccountValueChanged, which resolves it and reloads the Drive files, instead of
            // being assigned directly.
            builder.AddAttribute(119, "ValueChanged", EventCallback.Factory.Create<string>(this, OnAccountValueChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(121, "button");
            builder.AddAttribute(122, "style", "grid-column:3;");
            builder.AddAttribute(123, "class", "ae-button-cellreference");
            builder.AddAttribute(124, "title", "cell reference");
            builder.AddAttribute(125, "onclick", OnClick(() => AccountButtonClick("Accounts_CellRef")));
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The file id box loads worksheets through OnFileIdChanged on every change. The tabs below
        /// offer two other ways to fill the same GoogleSheetsFileId: the folder list and the online
        /// picker.
        /// </summary>
        private void RenderFilePanel(RenderTreeBuilder builder)
        {
            builder.OpenElement(131, "div");
            builder.AddAttribute(132, "class", "ae-grid0");
            builder.AddAttribute(133, "style", "grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(134, "<div style=\"grid-row:1;grid-column:1;align-self:center;\"><b>Sheets File Id *</b></div>");
            builder.OpenElement(135, "div");
            builder.AddAttribute(136, "style", "grid-row:1;grid-column:2;");
            builder.OpenComponent<SfTextBox>(137);
            builder.AddAttribute(138, "Value", GoogleSheetsFileId);
            // Editing the id by hand bypasses the GoogleSheetsFileId setter, because
            // OnFileIdChanged writes the field directly.
            builder.AddAttribute(139, "ValueChanged", EventCallback.Factory.Create<string>(this, OnFileIdChanged));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(141, "div");
            builder.AddAttribute(142, "style", "grid-row:2;grid-column:1/span 2;");
            builder.OpenComponent<SfTab>(143);
            builder.AddAttribute(144, "ChildContent", (RenderFragment)(tab =>
            {
                tab.OpenComponent<TabItems>(145);
                tab.AddAttribute(146, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<TabItem>(147);
                    items.AddAttribute(148, "ChildContent", (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabHeader>(149);
                        header.AddAttribute(150, "Text", "Select File");
                        header.CloseComponent();
                    }));
                    items.AddAttribute(151, "ContentTemplate", (RenderFragment)RenderSelectFileTab);
                    items.CloseComponent();

                    items.OpenComponent<TabItem>(188);
                    items.AddAttribute(189, "ChildContent", (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabHeader>(190);
                        header.AddAttribute(191, "Text", "Use Google Drive File Picker");
                        header.CloseComponent();
                    }));
                    items.AddAttribute(192, "ContentTemplate", (RenderFragment)RenderFilePickerTab);
                    items.CloseComponent();
                }));
                tab.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The list box is bound to SelectedFiles, whose setter does the navigation. Picking the
        /// parent entry or a folder changes the listed folder, and picking a file sets the file id
        /// and loads its worksheets.
        /// </summary>
        private void RenderSelectFileTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(152, "div");
            builder.AddAttribute(153, "class", "ae-grid");
            builder.AddAttribute(154, "style", "grid-template-columns:auto auto 1fr;");
            builder.AddMarkupContent(155, "<div class=\"ae-text-green\" style=\"grid-row:1;grid-column:1/span 3;align-self:center;\">Missing files? Open Google Drive in browser, select items, Open With > PririTia...</div>");
            builder.AddMarkupContent(156, "<div style=\"grid-row:3;grid-column:1;align-self:start;\"><b>Select a File</b></div>");
            builder.AddMarkupContent(157, "<div class=\"ae-text-green\" style=\"grid-row:3;grid-column:2;align-self:center;\">Folder:</div>");
            builder.OpenElement(158, "div");
            builder.AddAttribute(159, "class", "ae-text-green");
            builder.AddAttribute(160, "style", "grid-row:3;grid-column:3;align-self:center;");
            builder.AddContent(161, DriveFolder);
            builder.CloseElement();

            builder.OpenElement(163, "div");
            builder.AddAttribute(164, "style", "grid-row:5;grid-column:1/span 3;");
            builder.OpenComponent<SfListBox<string[], Item>>(165);
            builder.AddAttribute(166, "Height", "300px");
            builder.AddAttribute(167, "AllowFiltering", true);
            builder.AddAttribute(168, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
            builder.AddAttribute(169, "FilterBarPlaceholder", "type to filter");
            // DriveItems holds the loading placeholder while LoadDriveFiles runs, and the current
            // folder's entries after FillDriveItems.
            builder.AddAttribute(170, "DataSource", (IEnumerable<Item>)DriveItems);
            builder.AddAttribute(171, "Value", SelectedFiles);
            builder.AddAttribute(172, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => SelectedFiles = value));
            builder.AddAttribute(173, "ValueExpression", (Expression<Func<string[]>>)(() => SelectedFiles));
            builder.AddAttribute(174, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<ListBoxFieldSettings>(175);
                // The list's value comes from Item.Key and its text from Item.Value, so
                // SelectedFiles holds Drive ids or the parent marker, never display names.
                settings.AddAttribute(176, "Value", "Key");
                settings.AddAttribute(177, "Text", "Value");
                settings.CloseComponent();
                settings.OpenComponent<ListBoxSelectionSettings>(179);
                // With single selection, SelectedFiles has at most one element, and the setter
                // reads only value[0].
                settings.AddAttribute(180, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(182, "<div class=\"ae-text-green\" style=\"grid-row:6;grid-column:1;align-self:center;\">Folder Id:</div>");
            builder.OpenElement(183, "div");
            builder.AddAttribute(184, "class", "ae-text-green");
            builder.AddAttribute(185, "style", "grid-row:6;grid-column:2/span 2;align-self:center;");
            builder.AddContent(186, driveFolderId);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Browse uses the online picker instead of the list. AccountButtonClick needs a selected
        /// account for this path and returns early without one.
        /// </summary>
        private void RenderFilePickerTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(193, "div");
            builder.AddAttribute(194, "class", "ae-grid");
            builder.AddAttribute(195, "style", "grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(196, "<div class=\"ae-text-green\" style=\"grid-row:1;grid-column:1/span 2;align-self:center;\">Click Browse to open a browser and use the online file picker.</div>");
            builder.OpenElement(197, "button");
            builder.AddAttribute(198, "class", "btn btn-secondary");
            builder.AddAttribute(199, "style", "grid-row:2;grid-column:1;align-self:center;");
            // The tag is compared with raldaDex.g[6784] in AccountButtonClick.
            builder.AddAttribute(200, "onclick", OnClick(() => AccountButtonClick("GoogleSheetsBrowse")));
            builder.AddContent(201, "Browse...");
            builder.CloseElement();
            builder.AddMarkupContent(203, "<div class=\"ae-text-green\" style=\"grid-row:2;grid-column:2;align-self:center;\">Login to the Google Drive File Picker</div>");
            builder.CloseElement();
        }

        /// <summary>
        /// The list is bound to SelectedSheet. BuildCommand requires a non-empty selection and
        /// writes it after the file id.
        /// </summary>
        private void RenderSheetPanel(RenderTreeBuilder builder)
        {
            builder.OpenElement(209, "div");
            builder.AddAttribute(210, "class", "ae-grid0");
            builder.AddAttribute(211, "style", "grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(212, "<div style=\"grid-row:1;grid-column:1;align-self:start;\"><b>Select Sheet *</b></div>");
            builder.OpenElement(213, "div");
            builder.AddAttribute(214, "style", "grid-row:1;grid-column:2;background-color:white;");
            builder.OpenComponent<SfListBox<string, string>>(215);
            builder.AddAttribute(216, "DataSource", (IEnumerable<string>)Worksheets);
            builder.AddAttribute(217, "Height", "340px");
            builder.AddAttribute(218, "Value", SelectedSheet);
            builder.AddAttribute(219, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedSheet = value));
            builder.AddAttribute(220, "ValueExpression", (Expression<Func<string>>)(() => SelectedSheet));
            builder.AddAttribute(221, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<ListBoxSelectionSettings>(222);
                settings.AddAttribute(223, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Help, the notes box and the "* required" hint are always shown. OK and Cancel appear
        /// only outside the login view.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(225, "div");
            builder.AddAttribute(226, "class", "aewiz-footer");

            builder.OpenElement(227, "button");
            builder.AddAttribute(228, "class", "btn btn-secondary");
            builder.AddAttribute(229, "onclick", OnClick(() => FooterButtonClick("Help")));
            builder.AddContent(230, "Help");
            builder.CloseElement();

            builder.OpenComponent<SfTextBox>(232);
            builder.AddAttribute(233, "Placeholder", "notes");
            builder.AddAttribute(234, "Value", Notes);
            builder.AddAttribute(235, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddAttribute(236, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();

            builder.AddMarkupContent(238, "<div style>* required</div>");

            // During login, the Cancel Login button in RenderLogin takes the place of the footer's
            // Cancel.
            if (!IsLoggingIn)
            {
                builder.OpenElement(239, "button");
                builder.AddAttribute(240, "class", "btn btn-success");
                builder.AddAttribute(241, "onclick", OnClick(() => FooterButtonClick("OK")));
                builder.AddContent(242, "OK");
                builder.CloseElement();

                builder.OpenElement(244, "button");
                builder.AddAttribute(245, "class", "btn btn-secondary");
                builder.AddAttribute(246, "onclick", OnClick(() => FooterButtonClick("Cancel")));
                builder.AddContent(247, "Cancel");
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        #endregion

        /// <summary>
        /// Reads sheet lists when the popup's pane offers them, then reloads the account list. It
        /// then either replays saved lines or loads Drive files for the first account. Errors go to
        /// Message, and the finally block always clears IsBusy and re-renders.
        /// </summary>
        async Task Initialize()
        {
            IsBusy = true;

            try
            {
                try
                {
                    // The null-conditional chain skips this read when there is no popup, pane or
                    // Ae7jb3gq.
                    if (popup?.OpeningPane?.Ae7jb3gq != null)
                        await popup.OpeningPane.Ae7jb3gq.ReadSheetListsAsync(popup.AebQxk);

                    // The return value is ignored here. GsAccount is taken from
                    // GoogleSheetsAccounts below instead.
                    ReloadAccounts();

                    // Saved lines take priority. With no saved lines and no accounts, nothing is
                    // loaded and the lists stay empty.
                    if (existingRefNames != null && existingRefNames.Count > 0)
                    {
                        await LoadExistingRefNames(popup.AebQxk);
                    }
                    else if (GoogleSheetsAccounts.Count > 0)
                    {
                        // The first entry is used as it is, including any leading '*'. For
                        // example, with ["*Work", "Home"] both GsAccount and the Drive load get
                        // "*Work".
                        GsAccount = GoogleSheetsAccounts[0];
                        await LoadDriveFiles(GsAccount, popup.AebQxk);
                    }
                }
                catch (Exception ex)
                {
                    // The error is shown in the header, where MessageStyle gives it the third
                    // style.
                    if (Message != null)
                        Message = "!Exception " + ex?.Message;
                }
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
        /// Each line is matched by prefix, ignoring case, against raldaDex.g[4872],
        /// raldaDex.g[6773] and raldaDex.g[6774], and lines matching none are ignored. The value is
        /// the text after the first '='; when there is no '=', IndexOf gives -1 and the whole line
        /// is taken. A cancelled source skips the replay and keeps the saved lines.
        /// </summary>
        private async Task LoadExistingRefNames(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            try
            {
                foreach (string s in existingRefNames)
                {
                    // Empty lines inside the saved list are skipped.
                    if (String.IsNullOrEmpty(s))
                        continue;

                    // The notes line restores the footer's notes box. BuildCommand writes it with
                    // the same prefix, so a saved query round-trips.
                    if (s.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                    {
                        Notes = s.Substring(s.IndexOf('=') + 1);
                        continue;
                    }

                    if (s.StartsWith(raldaDex.g[6773], StringComparison.OrdinalIgnoreCase))
                    {
                        string refname = s.Substring(s.IndexOf('=') + 1);
                        // The saved account is matched first as given and then with a '*' prefix.
                        // Anything else is treated as an account value and resolved through
                        // GetReferenceValueAsync. An empty result there loads no drive files.
                        if (GoogleSheetsAccounts.Contains(refname))
                        {
                            GsAccount = refname;
                        }
                        else if (GoogleSheetsAccounts.Contains("*" + refname))
                        {
                            GsAccount = "*" + refname;
                        }
                        else
                        {
                            AccountValue = refname;
                            // The resolved value, which may be null or empty, also becomes
                            // GsAccount. AccountValue keeps the unresolved text, so BuildCommand
                            // writes that text again on OK.
                            refname = await popup.OpeningPane.GetReferenceValueAsync(refname, cts);
                            GsAccount = refname;
                        }

                        // Drive files load only for a resolved name, so a failed resolution leaves
                        // DriveItems as it was.
                        if (!String.IsNullOrEmpty(refname))
                        {
                            await LoadDriveFiles(refname, cts);
                        }

                        continue;
                    }

                    if (s.StartsWith(raldaDex.g[6774], StringComparison.OrdinalIgnoreCase))
                    {
                        // idrange is "fileId/range" as written by BuildCommand.
                        string idrange = s.Substring(s.IndexOf('=') + 1);
                        int slshInd1 = idrange.IndexOf('/');
                        int slshInd2 = idrange.LastIndexOf('/');

                        // With no slash, or with a slash only at index 0, neither the file id nor
                        // the sheet is restored.
                        if (slshInd1 > 0)
                        {
                            if (slshInd2 > slshInd1)
                            {
                                // With two or more slashes the id is the text before the first
                                // slash, and the range is everything after the first slash.
                                // Example: "abc/Sheet/1" gives id "abc" and range "Sheet/1".
                                GoogleSheetsFileId = idrange.Substring(0, slshInd1);
                                await LoadWorksheets();
                                string range = idrange.Substring(slshInd1 + 1);
                                // A saved range missing from the loaded list is added, so it can
                                // still be selected and written again on OK.
                                if (!Worksheets.Contains(range))
                                    Worksheets.Add(range);
                                SelectedSheet = range;
                            }
                            else if (slshInd2 > 0)
                            {
                                GoogleSheetsFileId = idrange.Substring(0, slshInd1);
                                await LoadWorksheets();
                                string range = idrange.Substring(slshInd1 + 1);
                                if (!Worksheets.Contains(range))
                                    Worksheets.Add(range);
                                SelectedSheet = range;
                            }
                        }

                        continue;
                    }
                }

                // The list is reset only after a full loop, so a second call does not replay the
                // same lines. An exception skips this reset.
                this.existingRefNames = new List<string>();
            }
            catch (Exception ex)
            {
                if (Message != null)
                    Message = "!Exception " + ex?.Message;
            }
        }

        /// <summary>
        /// Lines are added in a fixed order: a FUNCTION header, an optional notes line, the
        /// account, "fileId/sheet", and a closing raldaDex.g[6778] line. For the account, a
        /// non-empty AccountValue is written in preference to GsAccount. A missing id or sheet sets
        /// Message and returns false before existingRefNames is touched. True is returned only
        /// after the lines have been stored.
        /// </summary>
        private async Task<bool> BuildCommand(CancellationTokenSource cts)
        {
            try
            {
                try
                {
                    if (cts.IsCancellationRequested)
                        return false;

                    List<string> commands = new List<string>();

                    // With notes, the header carries them, and a separate raldaDex.g[4872] line
                    // lets LoadExistingRefNames restore the notes box.
                    if (!string.IsNullOrEmpty(Notes))
                    {
                        commands.Add("FUNCTION " + raldaDex.g[6775] + Notes);
                        commands.Add(raldaDex.g[4872] + Notes);
                    }
                    else
                    {
                        // Without notes, the header uses raldaDex.g[554] and no notes line is
                        // written.
                        commands.Add("FUNCTION " + raldaDex.g[554]);
                    }

                    // Account
                    if (string.IsNullOrEmpty(AccountValue))
                        commands.Add(raldaDex.g[6773] + GsAccount);
                    else
                        commands.Add(raldaDex.g[6773] + AccountValue);

                    // Sheet ID
                    if (string.IsNullOrEmpty(GoogleSheetsFileId))
                    {
                        Message = raldaDex.g[6776];
                        return false;
                    }

                    // The sheet check comes after the id check, so a missing id is reported first
                    // when both are empty.
                    if (string.IsNullOrEmpty(SelectedSheet))
                    {
                        Message = raldaDex.g[6777];
                        return false;
                    }

                    // Joined with '/', which LoadExistingRefNames splits at the first slash. "abc"
                    // and "Sheet1" become "abc/Sheet1".
                    commands.Add(raldaDex.g[6774] + GoogleSheetsFileId + "/" + SelectedSheet);
                    commands.Add(raldaDex.g[6778]);

                    // FooterButtonClick reads this list right after a true result and sets it as
                    // popup.ResultLines.
                    this.existingRefNames = commands;
                }
                catch
                {
                    // Any exception gives false without changing Message, so the page stays open
                    // with the previous status.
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
        /// Dispatches on tags compared with raldaDex.g entries: add, refresh, delete, set default,
        /// cell reference and browse. It does nothing while busy or when raldaDex.Ae5vj1jK.AekzwG
        /// is already cancelled. Exceptions are swallowed, and the finally block clears ctsButton
        /// and IsBusy and re-renders.
        /// </summary>
        private async Task AccountButtonClick(object value)
        {
            if (IsBusy) // Already busy
                return;

            // A null tag is ignored.
            string addType = value?.ToString();
            if (addType == null || raldaDex.Ae5vj1jK.AekzwG.IsCancellationRequested)
                return;

            IsBusy = true;
            await InvokeAsync(StateHasChanged);

            // The short delay gives the queued render time to show the spinner before the work
            // starts.
            await Task.Delay(50);

            try
            {
                try
                {
                    using (CancelScope token = new CancelScope(raldaDex.Ae5vj1jK.AekzwG))
                    {
                        // Publishing the scope's source lets the login Cancel buttons stop this
                        // action while RunLogin waits.
                        ctsButton = token.AebQxk;

                        // The add path logs in with no name and reads the chosen name from
                        // raldaDex.g[580]. A status entry under raldaDex.g[47] is reported, and an
                        // empty name reports raldaDex.g[4852]. Otherwise the tokens are saved, the
                        // list is reloaded, the new account is selected and its Drive files are
                        // loaded.
                        if (addType.Equals(raldaDex.g[6779]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);

                            string refname = null;
                            Dictionary<string, string> res = await AddAccount(null, null, token.AebQxk);
                            if (res.ContainsKey(raldaDex.g[580]))
                                refname = res[raldaDex.g[580]];

                            if (res.ContainsKey(raldaDex.g[47]))
                            {
                                raldaDex.Ae5vj1jK.AeJ3y3jJ(res[raldaDex.g[47]]);
                            }
                            else if (string.IsNullOrEmpty(refname))
                            {
                                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4852]);
                            }
                            else
                            {
                                // Tokens are stored under the confirmed reference name, which
                                // ReloadAccounts then lists.
                                GoogleAccountStore.SaveTokens(refname, res);
                                ReloadAccounts();
                                GsAccount = refname;
                                await LoadDriveFiles(refname, token.AebQxk);
                                // Written to the field after the load, so this assignment raises
                                // no PropertyChanged.
                                gsAccount = refname;
                            }
                        }
                        else if (addType == raldaDex.g[6780])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);

                            if (string.IsNullOrEmpty(GsAccount))
                            {
                                Message = raldaDex.g[4855];
                                return;
                            }

                            string refname = GsAccount;
                            // The refresh path logs in again for the selected account. The stored
                            // value under the account name plus raldaDex.g[22] is passed through
                            // raldaDex.AeX7v1b1b as the cell reference.
                            string cellref = raldaDex.AeX7v1b1b(GoogleAccountStore.GetValue(refname + raldaDex.g[22]));
                            // A non-empty refname makes RunLogin return right after authorization,
                            // without asking for a name. The tokens are then saved under the same
                            // name, and Drive files are not reloaded.
                            Dictionary<string, string> res = await AddAccount(refname, cellref, token.AebQxk);
                            if (res.ContainsKey(raldaDex.g[47]))
                            {
                                raldaDex.Ae5vj1jK.AeJ3y3jJ(res[raldaDex.g[47]]);
                            }
                            else if (string.IsNullOrEmpty(refname))
                            {
                                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4852]);
                            }
                            else
                            {
                                GoogleAccountStore.SaveTokens(refname, res);
                                ReloadAccounts();
                            }
                        }
                        else if (addType.Equals(raldaDex.g[6781]))
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);

                            if (string.IsNullOrEmpty(GsAccount))
                            {
                                Message = raldaDex.g[4855];
                                return;
                            }

                            // After removal the selection is cleared, but DriveItems and
                            // Worksheets keep their contents.
                            GoogleAccountStore.RemoveAccount(GsAccount);
                            ReloadAccounts();
                            GsAccount = null;
                        }
                        else if (addType == raldaDex.g[6782])
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4859]);

                            if (string.IsNullOrEmpty(GsAccount))
                            {
                                Message = raldaDex.g[4855];
                                return;
                            }

                            string refname = GsAccount;
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[6783]);
                            // Marks the selected account as default, then reloads so the drop-down
                            // shows the store's current names.
                            GoogleAccountStore.SetDefaultAccount(refname);
                            ReloadAccounts();
                        }
                        else if (addType.Equals(raldaDex.g[5037]))
                        {
                            // GetCellReference returns null unless the pick contains '!'.
                            // AccountValue is set through the property only, so ApplyAccountValue
                            // does not run and no Drive files load.
                            string res2 = await GetCellReference(token.AebQxk);
                            AccountValue = res2;
                        }
                        else if (addType.Equals(raldaDex.g[6784]))
                        {
                            // Browse
                            if (string.IsNullOrEmpty(GsAccount))
                                return;

                            // Browse needs a selected account both for the picker URL and for
                            // LoadWorksheets.
                            string refname = GsAccount;

                            try
                            {
                                try
                                {
                                    // An early return here still runs StopSignInListener in the finally
                                    // block below and resets IsBusy in the outer finally block.
                                    if (string.IsNullOrEmpty(raldaDex.AeJ7qgB()))
                                        return;

                                    // The picker URL is built for the selected account and opened
                                    // in a browser.
                                    raldaDex.OpenUrl(GoogleAccountStore.DrivePickerUrl(refname));
                                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[6785]);

                                    // Waits for query values until they arrive or the scope is
                                    // cancelled. The file id is read from the raldaDex.g[51]
                                    // entry.
                                    NameValueCollection qs = await raldaDex.Aeb6yY(token.AebQxk);

                                    if (!token.AebQxk.IsCancellationRequested)
                                    {
                                        // Written to the field directly, so no PropertyChanged is
                                        // raised for the new id.
                                        string id = qs[raldaDex.g[51]];
                                        googleSheetsFileId = id;
                                        // LoadWorksheets runs its own busy cycle and sets IsBusy
                                        // to false in its finally block, before this handler's own
                                        // finally block runs.
                                        await LoadWorksheets();
                                    }
                                }
                                catch
                                {
                                }
                            }
                            finally
                            {
                                // Stopped in every path, including the early return and a
                                // cancelled wait.
                                raldaDex.StopSignInListener();
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            finally
            {
                // Cleared first, so a later login Cancel no longer reaches this finished scope.
                ctsButton = null;

                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Cancel is handled before the busy check, so it works during long operations. During
        /// login it records the cancel value and cancels ctsButton, which ends RunLogin's wait.
        /// Otherwise it cancels the popup's source and finishes the page. Help opens the help page,
        /// and OK finishes only when BuildCommand succeeds.
        /// </summary>
        private async Task FooterButtonClick(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                if (IsLoggingIn)
                {
                    // Cancel the login request
                    if (retValuesDictionary.ContainsKey(raldaDex.g[47]))
                        retValuesDictionary[raldaDex.g[47]] = raldaDex.g[48];
                    else
                        retValuesDictionary.Add(raldaDex.g[47], raldaDex.g[48]);

                    // Cancel with token
                    if (ctsButton != null && !ctsButton.IsCancellationRequested)
                        ctsButton.Cancel();
                }
                else
                {
                    // Cancelling the popup's source also stops any load running under a
                    // CancelScope built from it.
                    if (popup.AebQxk != null && !popup.AebQxk.IsCancellationRequested)
                        popup.AebQxk.Cancel();

                    await popup.FinishPage();
                }

                return;
            }

            // Help and OK are ignored while busy.
            if (IsBusy)
                return;

            Message = description;
            IsBusy = true;

            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                try
                {
                    using (CancelScope token = new CancelScope(popup.AebQxk))
                    {
                        string command = tag as string;
                        if (command.Equals("Help"))
                        {
                            string funchelpname = raldaDex.g[6786];
                            raldaDex.OpenUrl("https://help.docs.example/function/" + funchelpname + raldaDex.Aevjqx);
                        }
                        else if (command.Equals("OK"))
                        {
                            // On false, Message already holds the reason for a missing id or
                            // sheet, and the page stays open for correction.
                            if (await BuildCommand(token.AebQxk))
                            {
                                popup.ResultLines = existingRefNames;
                                await popup.FinishPage();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Message != null)
                        Message = "!Exception " + ex?.Message;
                }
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
        /// Saves Message, shows the waiting text that MessageStyle styles separately, and asks the
        /// popup for a cell address. A result is returned only if it contains '!', as in
        /// "Sheet1!A1"; a bare "A1" gives null. The previous message is restored either way.
        /// </summary>
        private async Task<string> GetCellReference(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string errRes = null;
            string tmpLastLoad = Message;

            Message = "...WAITING FOR MAIN WINDOW ACTION...";
            string res = await popup.PickCellAddress(false, cts);
            // An empty pick also gives null.
            if (!String.IsNullOrEmpty(res) && res.Contains('!'))
            {
                errRes = res;
            }
            Message = tmpLastLoad;
            return errRes;
        }

        private async Task<string> GetCellReferenceAlt(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string errRes = null;
            string tmpLastLoad = Message;

            Message = "...WAITING FOR MAIN WINDOW ACTION...";
            string res = await popup.PickCellAddress(true, cts);
            if (!String.IsNullOrEmpty(res) && res.Contains('!'))
            {
                errRes = res;
            }
            Message = tmpLastLoad;
            return errRes;
        }

        /// <summary>
        /// The cancel tag is handled before the busy check. OK with a non-empty ReferenceName
        /// stores the name and releases the semaphore, which resumes RunLogin. OK with an empty
        /// name does nothing.
        /// </summary>
        private async Task LoginButtonClick(object tag)
        {
            Message = description;

            // Writing the cancel value under raldaDex.g[47] makes RunLogin skip storing the name,
            // and makes AccountButtonClick report the value instead of saving tokens.
            if (tag.Equals(raldaDex.g[4868]))
            {
                if (retValuesDictionary.ContainsKey(raldaDex.g[47]))
                    retValuesDictionary[raldaDex.g[47]] = raldaDex.g[48];
                else
                    retValuesDictionary.Add(raldaDex.g[47], raldaDex.g[48]);

                // Cancelling the token makes the pending WaitAsync throw
                // OperationCanceledException, which RunLogin catches.
                if (ctsButton != null && !ctsButton.IsCancellationRequested)
                    ctsButton.Cancel();

                return;
            }

            // RunLogin clears IsBusy just before waiting, so OK is accepted only while the name
            // prompt is waiting.
            if (IsBusy)
                return;

            // The name stored here is replaced in RunLogin by the trimmed ReferenceName once the
            // wait ends.
            if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(ReferenceName))
            {
                if (retValuesDictionary.ContainsKey(raldaDex.g[580]))
                    retValuesDictionary[raldaDex.g[580]] = ReferenceName;
                else
                    retValuesDictionary.Add(raldaDex.g[580], ReferenceName);

                // The CurrentCount check keeps a double click from releasing past the maximum of
                // 1.
                if (semaForAccountAdded != null && semaForAccountAdded.CurrentCount == 0)
                    semaForAccountAdded.Release();
            }

            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }

        /// <summary>
        /// Clears the shared dictionary and publishes cts as ctsButton. It then builds the
        /// authorization request, which must contain raldaDex.g[46], the URL RunLogin opens, and
        /// raldaDex.g[39]. The returned dictionary is the one RunLogin last assigned. It always
        /// holds either a status entry or the login results.
        /// </summary>
        private async Task<Dictionary<string, string>> AddAccount(string refName, string cellRef, CancellationTokenSource cts)
        {
            retValuesDictionary.Clear();
            if (cts == null || cts.IsCancellationRequested)
                return retValuesDictionary;

            // Set here as well, so a Cancel during login reaches the same source that RunLogin
            // waits on.
            ctsButton = cts;

            Dictionary<string, string> loginInfo = GoogleAccountStore.BuildAuthorizationRequest();
            // A missing request entry returns raldaDex.g[4862] as the status, without opening a
            // browser.
            if (!loginInfo.ContainsKey(raldaDex.g[46]) || !loginInfo.ContainsKey(raldaDex.g[39]))
            {
                retValuesDictionary.Add(raldaDex.g[47], raldaDex.g[4862]);
                IsLoggingIn = false;
                return retValuesDictionary;
            }

            // One leading '*' is removed, so "*Work" is shown and stored by RunLogin as "Work".
            if (refName != null && refName.StartsWith('*'))
                refName = refName.Substring(1);

            // The cell reference is URL-encoded with GoogleAccountStore.UrlEncodeOption and
            // appended to the login URL after raldaDex.g[4863].
            if (!string.IsNullOrEmpty(cellRef))
                loginInfo[raldaDex.g[46]] = loginInfo[raldaDex.g[46]] + raldaDex.g[4863] + raldaDex.UrlEncode(cellRef, GoogleAccountStore.UrlEncodeOption);

            try
            {
                IsLoggingIn = true;
                // Because of ConfigureAwait(false), the code after this await may run off the
                // renderer's context. Rendering is left to callers, which await AddAccount
                // normally and call StateHasChanged.
                await RunLogin(loginInfo, refName, cellRef, cts).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                retValuesDictionary.Clear();
                retValuesDictionary.Add(raldaDex.g[47], "!Exception " + raldaDex.g[6788] + raldaDex.MessageSeparator + ex?.Message);
            }

            // A run that ends with no entries at all, such as a cts cancelled before RunLogin
            // starts, counts as cancelled, so callers report instead of saving tokens.
            if (retValuesDictionary.Count == 0)
                retValuesDictionary.Add(raldaDex.g[47], raldaDex.g[48]);

            // Resetting IsLoggingIn makes the next render show the accordion again.
            IsLoggingIn = false;
            return retValuesDictionary;
        }

        /// <summary>
        /// First it shows and opens the login URL and waits for CompleteAuthorizationAsync. After
        /// success it switches the highlight to the name step. A given refName is stored, with any
        /// cellRef, and the method returns without waiting. Otherwise a name is proposed, the
        /// user's OK is awaited, and the trimmed name, or raldaDex.g[181] when blank, is stored.
        /// </summary>
        private async Task RunLogin(Dictionary<string, string> loginInfo, string refName, string cellRef, CancellationTokenSource cts)
        {
            if (cts == null || cts.IsCancellationRequested)
                return;

            // Before the browser opens, the URL box is enabled and the reference name box is
            // disabled. The login state in the panel flips once CompleteAuthorizationAsync returns without an error.
            string loginUrl = loginInfo[raldaDex.g[46]];
            LoginBackground = raldaDex.g[4860];
            LoginUrlEnabled = true;
            LoginUrl = loginUrl.ToString();
            ReferenceBackground = raldaDex.g[4861];
            ReferenceNameEnabled = false;
            if (!string.IsNullOrEmpty(refName))
                ReferenceName = refName;
            else
                ReferenceName = null;

            raldaDex.OpenUrl(loginUrl.ToString());
            await InvokeAsync(StateHasChanged);

            // From here retValuesDictionary is the instance returned by
            // CompleteAuthorizationAsync, not the one AddAccount cleared.
            retValuesDictionary = await GoogleAccountStore.CompleteAuthorizationAsync(loginInfo, cts).ConfigureAwait(false);
            // Any error entry from CompleteAuthorizationAsync ends the login here. AddAccount then returns that
            // dictionary unchanged.
            if (retValuesDictionary.ContainsKey(raldaDex.g[47]))
                return;

            // The highlight moves to the name step and the URL box is disabled, with its text
            // replaced by raldaDex.g[4865].
            LoginBackground = raldaDex.g[4861];
            LoginUrlEnabled = false;
            LoginUrl = raldaDex.g[4865];
            ReferenceBackground = raldaDex.g[4860];
            ReferenceNameEnabled = true;

            // The refresh path supplies refName, so no name prompt is shown.
            if (!string.IsNullOrEmpty(refName))
            {
                if (retValuesDictionary.ContainsKey(raldaDex.g[580]))
                    retValuesDictionary[raldaDex.g[580]] = refName;
                else
                    retValuesDictionary.Add(raldaDex.g[580], refName);

                if (!string.IsNullOrEmpty(cellRef))
                {
                    if (retValuesDictionary.ContainsKey(raldaDex.g[33]))
                        retValuesDictionary[raldaDex.g[33]] = cellRef;
                    else
                        retValuesDictionary.Add(raldaDex.g[33], cellRef);
                }
                // Returning here skips the semaphore wait and the final name step below.
                return;
            }

            // Without a reference name, the value from GetUserInfoAsync is stored under the same key as a
            // given cellRef. It also becomes the proposed reference name shown in the text box.
            cellRef = await GoogleAccountStore.GetUserInfoAsync(retValuesDictionary, cts).ConfigureAwait(false);
            // An empty user-info result leaves ReferenceName null, so the fallback below applies.
            if (!string.IsNullOrEmpty(cellRef))
            {
                if (retValuesDictionary.ContainsKey(raldaDex.g[33]))
                    retValuesDictionary[raldaDex.g[33]] = cellRef;
                else
                    retValuesDictionary.Add(raldaDex.g[33], cellRef);

                ReferenceName = cellRef;
            }

            // The proposal falls back to raldaDex.g[181] so the name box is never blank when it
            // becomes enabled.
            if (string.IsNullOrEmpty(ReferenceName))
                ReferenceName = raldaDex.g[181];

            try
            {
                try
                {
                    // A count of 1 left over from an earlier release is discarded by swapping in a
                    // fresh semaphore at 0, so the wait below really blocks.
                    if (semaForAccountAdded != null && semaForAccountAdded.CurrentCount == 1)
                        semaForAccountAdded = new SemaphoreSlim(0, 1);

                    if (!raldaDex.Ae8xbQZ)
                        await raldaDex.Ae6k6q7zK;

                    // Clearing IsBusy hides the spinner and lets LoginButtonClick accept OK.
                    // WaitAsync then blocks on cts.Token until OK releases it or a cancel throws.
                    IsBusy = false;
                    await InvokeAsync(StateHasChanged);

                    // Wait for the reference name to be confirmed
                    if (semaForAccountAdded != null)
                        await semaForAccountAdded.WaitAsync(cts.Token);
                }
                catch
                {
                }
            }
            finally
            {
                // The page is busy again while the caller saves tokens and reloads.
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }

            if (!retValuesDictionary.ContainsKey(raldaDex.g[47]))
            {
                // Surrounding spaces are removed. "  Work  " is stored as "Work", and an all-blank
                // name becomes raldaDex.g[181].
                refName = ReferenceName?.Trim();
                if (string.IsNullOrWhiteSpace(refName))
                    refName = raldaDex.g[181];

                // Skipped when a cancel wrote the status key, so a cancelled prompt stores no
                // name.
                if (retValuesDictionary.ContainsKey(raldaDex.g[580]))
                    retValuesDictionary[raldaDex.g[580]] = refName;
                else
                    retValuesDictionary.Add(raldaDex.g[580], refName);
            }
        }

        string gsAccount;
        /// <summary>
        /// Raises PropertyChanged only on a real change. Several methods write gsAccount directly,
        /// which bypasses the event.
        /// </summary>
        string GsAccount
        {
            get
            {
                return gsAccount;
            }
            set
            {
                if (value != gsAccount)
                {
                    gsAccount = value;
                    OnPropertyChanged(nameof(GsAccount));
                }
            }
        }

        /// <summary>
        /// Refills GoogleSheetsAccounts from the store in the store's order. It returns the first
        /// name with one leading '*' removed, or null when the list is empty or its first name is
        /// empty. ["*Work", "Home"] returns "Work".
        /// </summary>
        private string ReloadAccounts()
        {
            GoogleSheetsAccounts.Clear();
            List<string> accounts = GoogleAccountStore.GetAccountNames();
            foreach (string account in accounts)
                GoogleSheetsAccounts.Add(account);

            // Only the first entry is checked. Later entries keep their '*' in the list.
            if (accounts.Count > 0 && !string.IsNullOrEmpty(accounts[0]))
            {
                if (accounts[0].StartsWith('*'))
                    return accounts[0].Substring(1);
                return accounts[0];
            }

            return null;
        }

        /// <summary>
        /// Ignored while busy or when nothing is selected. Otherwise it loads the Drive files of
        /// the chosen name under the popup's cancel scope, and errors go to Message.
        /// </summary>
        public async Task OnAccountSelected(SelectEventArgs<string> args)
        {
            if (IsBusy)
                return;

            // Default account change...
            string result = args?.ItemData;

            if (string.IsNullOrEmpty(result))
                return;

            // The header goes back to the idle text before the new load.
            Message = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);

            await Task.Delay(50);
            try
            {
                try
                {
                    using (CancelScope token = new CancelScope(popup.AebQxk))
                    {
                        // Loads files for the name exactly as listed, including any leading '*'.
                        await LoadDriveFiles(result, token.AebQxk);
                        gsAccount = result;
                    }
                }
                catch (Exception ex)
                {
                    if (Message != null)
                        Message = "!Exception " + ex?.Message;
                }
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
        /// Shows the placeholder and renders, then fetches every file for the account and resets
        /// the view to the Drive root. There is no catch here, so failures reach the caller's
        /// handler. Each call returns to the root folder.
        /// </summary>
        private async Task LoadDriveFiles(string accountRef, CancellationTokenSource cts)
        {
            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[6789]);
            DriveItems.Clear();
            // Clearing and adding the placeholder before rendering makes the list show only the
            // loading text during the fetch.
            DriveItems.Add(new Item(loadingText));
            await InvokeAsync(StateHasChanged);

            // The whole Drive listing is fetched at once. Folder navigation afterwards only
            // filters this map.
            driveFiles = await GoogleDrive.ListAllFiles(accountRef, cts);

            // The listing starts at GoogleDrive.RootFolderId, so FillDriveItems adds no parent
            // entry.
            driveFolderId = GoogleDrive.RootFolderId;
            // The root folder is shown as the platform's directory separator, "\\" on Windows and
            // "/" elsewhere.
            DriveFolder = Path.DirectorySeparatorChar.ToString();
            FillDriveItems();
            await InvokeAsync(StateHasChanged);
        }

        string accountValue;
        /// <summary>
        /// When non-empty, BuildCommand writes this value as the account instead of GsAccount.
        /// </summary>
        public string AccountValue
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
                    OnPropertyChanged(nameof(AccountValue));
                }
            }
        }

        /// <summary>
        /// Unlike the other handlers it does not set IsBusy first, but its finally block still
        /// clears IsBusy and re-renders.
        /// </summary>
        private async Task OnAccountValueChanged(string args)
        {
            try
            {
                try
                {
                    using (CancelScope token = new CancelScope(popup.AebQxk))
                    {
                        string result = args;
                        await ApplyAccountValue(result, token.AebQxk);
                    }
                }
                catch (Exception ex)
                {
                    if (Message != null)
                        Message = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                // This also clears a busy state left by a load that ApplyAccountValue started.
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Writes the backing fields directly, so no PropertyChanged is raised. The previous
        /// selection is cleared before resolving. When the resolved name is empty, Drive files are
        /// not reloaded and the selection stays null.
        /// </summary>
        private async Task ApplyAccountValue(string value, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // The selection is cleared first, so a failed resolution leaves no account
                    // selected.
                    gsAccount = null;
                    string accountRef;
                    // A '*' prefix selects the default account and replaces the displayed value.
                    // Any other value is resolved through popup.ResolveInput. An empty value changes
                    // nothing.
                    if (value.StartsWith('*'))
                    {
                        // The text box then shows this label instead of what was typed, and
                        // BuildCommand writes the label as the account value.
                        accountValue = "* Default Account";
                        accountRef = GoogleAccountStore.GetDefaultAccount();
                        gsAccount = accountRef;
                    }
                    else
                    {
                        accountValue = value;
                        // Any other value, for example a cell reference, is resolved by the popup
                        // into an account name.
                        accountRef = await popup.ResolveInput(value, cts);
                    }

                    if (!string.IsNullOrEmpty(accountRef))
                    {
                        await LoadDriveFiles(accountRef, cts);
                        gsAccount = accountRef;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Message != null)
                    Message = "!Exception " + ex?.Message;
            }
        }

        /// <summary>
        /// Name of the folder shown above the list, or the directory separator for the root.
        /// </summary>
        string DriveFolder { get; set; }

        /// <summary>
        /// Id of the folder whose direct children FillDriveItems lists.
        /// </summary>
        string driveFolderId;

        string[] selectedFiles;
        /// <summary>
        /// Runs on each list selection. The parent marker goes up one folder, an entry whose
        /// MimeType contains raldaDex.g[849] opens that folder, and anything else becomes the file
        /// id and loads its worksheets. Both folder moves clear GoogleSheetsFileId.
        /// </summary>
        public string[] SelectedFiles
        {
            get
            {
                return selectedFiles;
            }
            set
            {
                selectedFiles = value;
                // An empty selection only stores the array and re-renders.
                if (value.Length != 0 && !string.IsNullOrEmpty(value[0]))
                {
                    // The parent entry's key is raldaDex.g[652] + "." + the parent id, as built in
                    // FillDriveItems, so this prefix separates it from plain Drive ids.
                    if (value[0].StartsWith(raldaDex.g[652] + "."))
                    {
                        // Up to the parent folder
                        GoogleSheetsFileId = null;
                        if (driveFiles.ContainsKey(driveFolderId))
                        {
                            // Going up follows the current folder's Parent in driveFiles, not the
                            // id stored in the marker key.
                            driveFolderId = driveFiles[driveFolderId].Parent;
                            // An empty folder name is shown as the directory separator.
                            DriveFolder = driveFiles[driveFolderId].Name;
                            if (string.IsNullOrEmpty(DriveFolder))
                                DriveFolder = Path.DirectorySeparatorChar.ToString();
                            FillDriveItems();
                        }
                    }
                    else if (!string.IsNullOrEmpty(driveFiles[value[0]].MimeType) && driveFiles[value[0]].MimeType.Contains(raldaDex.g[849]))
                    {
                        // Into a folder
                        GoogleSheetsFileId = null;
                        // Entering a folder makes its id current, and FillDriveItems then lists
                        // that folder's children.
                        driveFolderId = driveFiles[value[0]]?.Id;
                        DriveFolder = driveFiles[driveFolderId].Name;
                        if (string.IsNullOrEmpty(DriveFolder))
                            DriveFolder = Path.DirectorySeparatorChar.ToString();
                        FillDriveItems();
                    }
                    else
                    {
                        // Choosing a file sets its id through the property, which raises
                        // PropertyChanged.
                        GoogleSheetsFileId = driveFiles[value[0]]?.Id;
                        // The setter is synchronous, so LoadWorksheets keeps running after the
                        // setter returns.
                        LoadWorksheets();
                    }
                }
                // Re-renders so the folder label and list reflect the navigation.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Rebuilds the list for driveFolderId in three groups: the parent entry when not at the
        /// root, then folders, then files. Each item must have its Parent equal to the current
        /// folder. Within a group, order follows the dictionary's enumeration.
        /// </summary>
        private void FillDriveItems()
        {
            DriveItems.Clear();
            // At the root there is no parent entry, so the user cannot go above it.
            if (driveFolderId != GoogleDrive.RootFolderId)
            {
                string parent = driveFiles[driveFolderId].Parent;
                // The display text raldaDex.g[6790] marks the way up. The key carries the marker
                // prefix that the SelectedFiles setter checks.
                DriveItems.Add(new Item(raldaDex.g[652] + "." + parent, raldaDex.g[6790]));
            }

            // Folders
            foreach (string key in driveFiles.Keys)
            {
                // Only entries directly inside the current folder are listed. Entries whose
                // MimeType matches neither test never appear.
                if (!string.IsNullOrEmpty(driveFiles[key].MimeType) && driveFiles[key].MimeType.Contains(raldaDex.g[849]) && driveFiles[key].Parent == driveFolderId)
                    DriveItems.Add(new Item(driveFiles[key].Id, "[" + driveFiles[key].Name + "]"));
            }

            // Files
            foreach (string key in driveFiles.Keys)
            {
                // Files need a MimeType containing raldaDex.g[6791]. Folders are shown in
                // brackets, so "Reports" is listed as "[Reports]", and files by their plain name.
                if (!string.IsNullOrEmpty(driveFiles[key].MimeType) && driveFiles[key].MimeType.Contains(raldaDex.g[6791]) && driveFiles[key].Parent == driveFolderId)
                    DriveItems.Add(new Item(driveFiles[key].Id, driveFiles[key].Name));
            }
        }

        string googleSheetsFileId;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even with the same id.
        /// </summary>
        public string GoogleSheetsFileId
        {
            get
            {
                return googleSheetsFileId;
            }
            set
            {
                googleSheetsFileId = value;
                OnPropertyChanged(nameof(GoogleSheetsFileId));
            }
        }

        /// <summary>
        /// Stores the typed id in the field, then reloads the worksheet list. An empty id just
        /// empties the list, through LoadWorksheets' early return.
        /// </summary>
        private async Task OnFileIdChanged(string args)
        {
            googleSheetsFileId = args;

            try
            {
                try
                {
                    // The scope's token is not passed on. LoadWorksheets opens its own scope from
                    // popup.AebQxk.
                    using (new CancelScope(popup.AebQxk))
                    {
                        await LoadWorksheets();
                    }
                }
                catch (Exception ex)
                {
                    if (Message != null)
                        Message = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }

        string selectedSheet;
        /// <summary>
        /// Raises PropertyChanged only when the selection really changes.
        /// </summary>
        public string SelectedSheet
        {
            get
            {
                return selectedSheet;
            }
            set
            {
                if (selectedSheet != value)
                {
                    selectedSheet = value;
                    OnPropertyChanged(nameof(SelectedSheet));
                }
            }
        }

        /// <summary>
        /// Clears the list, then needs both a selected account and a file id. It shows the
        /// placeholder, fetches the sheets for GsAccount and the id, and lists the returned values.
        /// IsBusy is reset and the page re-renders in the finally block.
        /// </summary>
        private async Task LoadWorksheets()
        {
            Worksheets.Clear();
            // Returning here leaves the list empty and IsBusy unchanged.
            if (String.IsNullOrEmpty(GsAccount) || String.IsNullOrEmpty(GoogleSheetsFileId))
                return;

            // While loading, the placeholder is the only entry, so it cannot be mistaken for a
            // sheet.
            Worksheets.Add(loadingText);

            // IsBusy is set after the early return, so the finally block below is what clears it.
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                try
                {
                    using (CancelScope token = new CancelScope(popup.AebQxk))
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[6792]);
                        // The account name is passed as selected, including any leading '*'.
                        Dictionary<string, string> res = await GoogleSheetsApi.GetSheetIdsAsync(GsAccount, GoogleSheetsFileId, token.AebQxk);
                        // The list is cleared again to drop the placeholder. The values are
                        // listed, not the keys, and values starting with "ᴁ" are skipped. An
                        // exception empties the list and shows its message.
                        Worksheets.Clear();
                        foreach (string refname in res.Keys)
                        {
                            if (!res[refname].StartsWith("ᴁ"))
                                Worksheets.Add(res[refname]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On failure the list is emptied, including the placeholder, so no stale sheet
                    // stays selectable.
                    Worksheets.Clear();
                    if (Message != null)
                        Message = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                IsBusy = false;
                StateHasChanged();
            }
        }

        bool isAccountChanging;
        public bool IsAccountChanging
        {
            get
            {
                return isAccountChanging;
            }
            set
            {
                if (isAccountChanging != value)
                {
                    isAccountChanging = value;
                    OnPropertyChanged(nameof(IsAccountChanging));
                }
            }
        }
    }
}
