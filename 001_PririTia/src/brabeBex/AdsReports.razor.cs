/*
 * Builds, through RenderTreeBuilder calls, the interface of a Blazor component that composes a
 * Google Ads report query. BuildRenderTree lays out a busy spinner, a header with a status line, a
 * Syncfusion accordion and a footer. The accordion body is delegated to RenderAccordionItems,
 * which shows either a single login panel or six query panels, each filled by its own Render
 * method. Most inputs are bound to members of the partial class through a value plus a change
 * callback, and every button passes a fixed action string to one of a few handler methods. All
 * state lives in those members: after a callback created with this component as receiver, the
 * framework re-renders and the builders read the new values.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using SelectionMode = Syncfusion.Blazor.DropDowns.SelectionMode;
using AccordionItem = Syncfusion.Blazor.Navigations.AccordionItem;
using AccordionItems = Syncfusion.Blazor.Navigations.AccordionItems;
using ExpandMode = Syncfusion.Blazor.Navigations.ExpandMode;
using SfAccordion = Syncfusion.Blazor.Navigations.SfAccordion;
using SfTab = Syncfusion.Blazor.Navigations.SfTab;
using TabItem = Syncfusion.Blazor.Navigations.TabItem;
using TabItems = Syncfusion.Blazor.Navigations.TabItems;
using SfTextBox = Syncfusion.Blazor.Inputs.SfTextBox;
using SfDateTimePicker = Syncfusion.Blazor.Calendars.SfDateTimePicker<System.Nullable<System.DateTime>>;
using SfCheckBox = Syncfusion.Blazor.Buttons.SfCheckBox<bool>;
using SfRadioButton = Syncfusion.Blazor.Buttons.SfRadioButton<string>;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.brabeBex
{
    public partial class AdsReports : ComponentBase
    {
        /// <summary>
        /// Emits the outer frame on each render. The first argument of every builder call is a
        /// sequence number naming that call's source position. The diff uses these numbers to match
        /// frames between the previous and next render, so they must stay literal constants that
        /// rise in source order and must never be computed at runtime. Numbers used inside a
        /// RenderFragment lambda or one of the Render methods belong to that fragment's own frame
        /// region, so they cannot collide with the numbers used here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The container div opened here is closed by the last CloseElement of this method.
            // Every OpenElement and OpenComponent in the file is paired with a close call in
            // strict nesting order, so moving or dropping one changes which parent the later
            // frames end up in.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");
            // When IsBusy is true, a Bootstrap spinner is inserted as raw markup ahead of the
            // header. When it is false, frame 2 is simply absent. Because its sequence number is
            // fixed, the diff can add or remove the spinner without rebuilding the header that
            // follows.
            if (IsBusy)
            {
                builder.AddMarkupContent(2, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "aewiz-header");
            // The title is static markup and forms a single frame. The trailing line break and
            // spaces are kept as whitespace text between elements.
            builder.AddMarkupContent(5, "<div style=\"align-self:center;\"><b>Google Ads Report</b></div>\r\n        ");
            builder.OpenElement(6, "div");
            // StatusStyle is appended directly after a fixed declaration, so it must itself be
            // complete CSS declarations such as "color:red;". A null StatusStyle concatenates as
            // an empty string, leaving only the centering rule.
            builder.AddAttribute(7, "style", "align-self:center;" + StatusStyle);
            // AddContent writes StatusMessage as a text node, so any HTML inside it is shown
            // literally rather than interpreted, and a null message shows no text.
            builder.AddContent(8, StatusMessage);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n\r\n    ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "aewiz-content");
            builder.AddAttribute(12, "style", "padding:10px;");
            // The accordion's ChildContent only wraps an AccordionItems component, whose own
            // ChildContent is RenderAccordionItems converted to a RenderFragment. That method
            // therefore runs when the accordion renders its items, not as part of this method's
            // call.
            builder.OpenComponent<SfAccordion>(13);
            // ExpandMode.Single lets the accordion keep at most one panel open at a time.
            builder.AddComponentParameter(14, "ExpandMode", ExpandMode.Single);
            builder.AddComponentParameter(15, "ExpandedIndices", ExpandedIndices);
            // ExpandedIndices is passed in and written back by this callback, forming a two-way
            // binding. Without the write-back, the field would keep its old indices and hand them
            // to the accordion again on the next render. For example, opening Dates (index 3
            // outside login mode) reports [3], the field becomes [3], and the next render passes
            // [3] back.
            builder.AddComponentParameter(16, "ExpandedIndicesChanged", EventCallback.Factory.Create<int[]>(this, value => ExpandedIndices = value));
            // The cast to RenderFragment is what lets a lambda taking a RenderTreeBuilder be
            // passed as component content. The lambda gets its own builder region, whose sequence
            // numbers start fresh.
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(accordion =>
            {
                accordion.OpenComponent<AccordionItems>(18);
                // A method group converts to RenderFragment because the delegate takes just a
                // RenderTreeBuilder. The framework supplies the builder for the AccordionItems
                // content when it invokes it.
                accordion.AddAttribute(19, "ChildContent", (RenderFragment)RenderAccordionItems);
                accordion.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            // The footer's numbers start at 735, above every number used in the accordion
            // fragments (20 to 734), so each literal in the file is unique. Within this builder
            // only their rising order matters.
            builder.AddMarkupContent(735, "\r\n\r\n    ");

            builder.OpenElement(736, "div");
            builder.AddAttribute(737, "class", "aewiz-footer");
            builder.OpenElement(738, "button");
            builder.AddAttribute(739, "class", "btn btn-secondary");
            // The three footer buttons all call OnFooterAction and differ only in the string they
            // pass ("Help", "OK", "Cancel"), so that string is the handler's sole way to tell them
            // apart. Help is emitted unconditionally, unlike OK and Cancel below.
            builder.AddAttribute(740, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterAction("Help")));
            builder.AddContent(741, "Help");
            builder.CloseElement();
            builder.AddMarkupContent(742, "\r\n        ");
            // Notes is bound two-way. Value pushes the field into the box, ValueChanged stores
            // what the user types, and ValueExpression tells the component which property it
            // edits, the Blazor convention used for validation inside an EditForm.
            builder.OpenComponent<SfTextBox>(743);
            builder.AddComponentParameter(744, "Placeholder", "notes");
            builder.AddComponentParameter(745, "Value", Notes);
            builder.AddComponentParameter(746, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(747, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(748, "\r\n        ");
            // This is a static legend for the asterisks that mark required sections: the Accounts,
            // Fields and Dates headers and the Login Account and Customer legends.
            builder.AddMarkupContent(749, "<div style>* required</div>");
            // OK and Cancel are left out while IsLoggingIn is true, so the footer offers only Help
            // and the notes box until login ends. During that time the login panel's own buttons
            // are the way to proceed or give up.
            if (!IsLoggingIn)
            {
                builder.OpenElement(750, "button");
                builder.AddAttribute(751, "class", "btn btn-success");
                builder.AddAttribute(752, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterAction("OK")));
                builder.AddContent(753, "OK");
                builder.CloseElement();
                builder.AddMarkupContent(754, "\r\n            ");
                builder.OpenElement(755, "button");
                builder.AddAttribute(756, "class", "btn btn-secondary");
                builder.AddAttribute(757, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterAction("Cancel")));
                builder.AddContent(758, "Cancel");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Decides which accordion panels exist. In login mode it emits one expanded "Account
        /// Login" item and returns. Otherwise it emits six items in a fixed order, and that order
        /// sets the indices carried by ExpandedIndices: 0 Accounts, 1 Preset Reports, 2 Fields, 3
        /// Dates, 4 Filters, 5 Sort / Count. Inserting, removing or reordering items shifts those
        /// indices for any code that compares them.
        /// </summary>
        private void RenderAccordionItems(RenderTreeBuilder builder)
        {
            // The early return keeps every query panel out of the tree during login. The two modes
            // use different sequence numbers (20 versus 71 onward), so switching mode replaces the
            // items instead of reusing one item with new content.
            if (IsLoggingIn)
            {
                builder.OpenComponent<AccordionItem>(20);
                builder.AddComponentParameter(21, "Expanded", true);
                // Header templates are tiny inline fragments that write plain text. A trailing
                // asterisk on some headers marks a required section, matching the footer's "*
                // required" note.
                builder.AddAttribute(22, "HeaderTemplate", (RenderFragment)(header => header.AddContent(23, "Account Login")));
                builder.AddAttribute(24, "ContentTemplate", (RenderFragment)RenderAccountLogin);
                builder.CloseComponent();
                return;
            }

            // Expanded is set to true only on the first item of each mode; the other five items
            // pass no Expanded value and depend on ExpandedIndices.
            builder.OpenComponent<AccordionItem>(71);
            builder.AddComponentParameter(72, "Expanded", true);
            builder.AddAttribute(73, "HeaderTemplate", (RenderFragment)(header => header.AddContent(74, "Accounts *")));
            builder.AddAttribute(75, "ContentTemplate", (RenderFragment)RenderAccounts);
            builder.CloseComponent();

            // Each item wires its body to a separate Render method through ContentTemplate, so a
            // panel's controls are built only when the accordion invokes that template.
            builder.OpenComponent<AccordionItem>(164);
            builder.AddAttribute(165, "HeaderTemplate", (RenderFragment)(header => header.AddContent(166, "Preset Reports")));
            builder.AddAttribute(167, "ContentTemplate", (RenderFragment)RenderPresetReports);
            builder.CloseComponent();

            builder.OpenComponent<AccordionItem>(188);
            builder.AddAttribute(189, "HeaderTemplate", (RenderFragment)(header => header.AddContent(190, "Fields *")));
            builder.AddAttribute(191, "ContentTemplate", (RenderFragment)RenderFields);
            builder.CloseComponent();

            builder.OpenComponent<AccordionItem>(312);
            builder.AddAttribute(313, "HeaderTemplate", (RenderFragment)(header => header.AddContent(314, "Dates *")));
            builder.AddAttribute(315, "ContentTemplate", (RenderFragment)RenderDates);
            builder.CloseComponent();

            builder.OpenComponent<AccordionItem>(519);
            builder.AddAttribute(520, "HeaderTemplate", (RenderFragment)(header => header.AddContent(521, "Filters")));
            builder.AddAttribute(522, "ContentTemplate", (RenderFragment)RenderFilters);
            builder.CloseComponent();

            builder.OpenComponent<AccordionItem>(651);
            builder.AddAttribute(652, "HeaderTemplate", (RenderFragment)(header => header.AddContent(653, "Sort / Count")));
            builder.AddAttribute(654, "ContentTemplate", (RenderFragment)RenderSortAndCount);
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out the login panel as a grid with two numbered steps. Step 1 shows the login URL,
        /// step 2 lets the user set a reference name and confirm it, and a final row offers Cancel
        /// Login. The fieldset backgrounds come from BrowserStepColor and ReferenceStepColor, and
        /// whether each text box accepts input comes from IsLoginUrlEnabled and
        /// IsReferenceNameEnabled. Which step looks active and editable therefore depends entirely
        /// on those four members at render time.
        /// </summary>
        private void RenderAccountLogin(RenderTreeBuilder builder)
        {
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "ae-grid");
            // Four auto rows hold the intro text, the two step fieldsets and the Cancel Login
            // button. A fifth flexible row absorbs any leftover height.
            builder.AddAttribute(27, "style", "grid-template-rows:auto auto auto auto 1fr;");
            builder.AddMarkupContent(28, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>\r\n                                ");
            builder.OpenElement(29, "fieldset");
            // BrowserStepColor is appended after "background-color:", so it must be a bare CSS
            // colour value such as "lightgreen". A null value leaves the declaration with nothing
            // after the colon.
            builder.AddAttribute(30, "style", "grid-row:2;grid-column:1;background-color:" + BrowserStepColor);
            builder.AddMarkupContent(31, "<legend>1. Opening a Browser Window</legend>\r\n                                    ");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "ae-grid");
            builder.AddAttribute(34, "style", "grid-template-rows:auto auto;");
            builder.AddMarkupContent(35, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>\r\n                                        ");
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "style", "grid-row:2;");
            builder.OpenComponent<SfTextBox>(38);
            // The URL box is bound two-way, so edits are written back into LoginUrl. When
            // IsLoginUrlEnabled is false, the box still displays LoginUrl but takes no input.
            builder.AddComponentParameter(39, "Enabled", IsLoginUrlEnabled);
            builder.AddComponentParameter(40, "Value", LoginUrl);
            builder.AddComponentParameter(41, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LoginUrl = value));
            builder.AddComponentParameter(42, "ValueExpression", (Expression<Func<string>>)(() => LoginUrl));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(43, "\r\n                                ");

            builder.OpenElement(44, "fieldset");
            // ReferenceStepColor follows the same rule as BrowserStepColor: a bare colour value
            // appended after "background-color:".
            builder.AddAttribute(45, "style", "grid-row:3;grid-column:1;background-color:" + ReferenceStepColor);
            builder.AddMarkupContent(46, "<legend>2. Assigning a Reference Name</legend>\r\n                                    ");
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "ae-grid");
            builder.AddAttribute(49, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
            builder.AddMarkupContent(50, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>\r\n                                        ");
            builder.AddMarkupContent(51, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>\r\n                                        ");
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "style", "grid-row:2;grid-column:2;");
            builder.OpenComponent<SfTextBox>(54);
            // The same pattern applies here: ReferenceName is written back on change, and
            // IsReferenceNameEnabled decides whether the user can type into it yet.
            builder.AddComponentParameter(55, "Enabled", IsReferenceNameEnabled);
            builder.AddComponentParameter(56, "Value", ReferenceName);
            builder.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReferenceName = value));
            builder.AddComponentParameter(58, "ValueExpression", (Expression<Func<string>>)(() => ReferenceName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(59, "\r\n                                        ");
            builder.OpenElement(60, "button");
            builder.AddAttribute(61, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(62, "style", "grid-column:3; grid-row:2;");
            // OK and Cancel Login both call OnAccountLoginAction with only an action string
            // ("AccountLogin_LoginOK" or "AccountLogin_LoginCancel"), so that string alone
            // distinguishes them. Their labels are raw markup with surrounding whitespace rather
            // than AddContent text.
            builder.AddAttribute(63, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountLoginAction("AccountLogin_LoginOK")));
            builder.AddMarkupContent(64, "\r\n                                            OK\r\n                                        ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(65, "\r\n                                ");

            builder.OpenElement(66, "button");
            builder.AddAttribute(67, "class", "btn btn-secondary ae-red");
            // Cancel Login sits in row 4, and justify-self:start keeps it at its natural width on
            // the left instead of stretching across the column.
            builder.AddAttribute(68, "style", "grid-row:4;grid-column:1;justify-self:start;");
            builder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountLoginAction("AccountLogin_LoginCancel")));
            builder.AddMarkupContent(70, "\r\n                                    Cancel Login\r\n                                ");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds two fieldsets, Login Account and Customer. Each lets the user either pick from a
        /// filtered drop-down or type a value, with a cell-reference button beside the text box.
        /// The drop-downs receive Value one way and report picks through OnValueSelect handlers.
        /// The text boxes report through OnAccountValueChanged and OnCustomerValueChanged. Any
        /// syncing among SelectedAccount, AccountValue, SelectedCustomer and CustomerValue
        /// therefore has to come from those handlers or other code, not from the bindings here.
        /// </summary>
        private void RenderAccounts(RenderTreeBuilder builder)
        {
            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", "ae-grid");
            builder.AddAttribute(78, "style", "grid-template-columns:1fr;");

            builder.OpenElement(79, "fieldset");
            builder.AddAttribute(80, "style", "grid-column:1;background-color:whitesmoke;");
            builder.AddMarkupContent(81, "<legend><b>Login Account *</b></legend>\r\n                                    ");
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "ae-grid");
            builder.AddAttribute(84, "style", "grid-template-columns:auto auto 1fr auto auto;");
            // The add-account button has no text. Its look comes from the ae-button-googlelogin
            // class, its tooltip from the title "add", and it spans all five columns of row 1.
            builder.OpenElement(85, "button");
            builder.AddAttribute(86, "style", "grid-row:1;grid-column:1/span 5;");
            builder.AddAttribute(87, "class", "ae-button-googlelogin");
            builder.AddAttribute(88, "title", "add");
            builder.AddAttribute(89, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountsAction("Accounts_AddAccount")));
            builder.CloseElement();
            builder.AddMarkupContent(90, "\r\n\r\n                                        ");
            builder.AddMarkupContent(91, "<div style=\"grid-row:2;grid-column:1;align-self:center;\">Account</div>\r\n                                        ");
            builder.OpenElement(92, "div");
            builder.AddAttribute(93, "style", "grid-row:2;grid-column:2/span 2;");
            // AccountNames is a plain string list, so each account name is both the shown text and
            // the value. AllowFiltering with FilterType.Contains matches typed text anywhere in a
            // name: typing "Shop" keeps "Main Shop" in the popup.
            builder.OpenComponent<SfDropDownList<string, string>>(94);
            builder.AddComponentParameter(95, "DataSource", AccountNames);
            // SelectedAccount is passed without ValueChanged, so picking an account does not
            // assign it here. OnAccountSelected receives the SelectEventArgs and must set
            // SelectedAccount itself if the member is to follow the choice.
            builder.AddComponentParameter(96, "Value", SelectedAccount);
            builder.AddComponentParameter(97, "AllowFiltering", true);
            builder.AddComponentParameter(98, "FilterType", FilterType.Contains);
            builder.AddComponentParameter(99, "PopupHeight", "250px");
            builder.AddAttribute(100, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<string, string>>(101);
                // DropDownListEvents registers event handlers on the enclosing drop-down. Its type
                // arguments repeat the parent list's own <TValue, TItem>, here <string, string>.
                content.AddComponentParameter(102, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, OnAccountSelected));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(103, "\r\n                                        ");
            builder.OpenElement(104, "button");
            builder.AddAttribute(105, "style", "grid-row:2;grid-column:4;align-self:center;");
            // The refresh and delete buttons are icon-only, styled by class, and sit in columns 4
            // and 5 of the account row. Both go through OnAccountsAction with their own action
            // strings.
            builder.AddAttribute(106, "class", "ae-button-refresh");
            builder.AddAttribute(107, "title", "refresh");
            builder.AddAttribute(108, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountsAction("Accounts_RefreshAccount")));
            builder.CloseElement();
            builder.AddMarkupContent(109, "\r\n                                        ");
            builder.OpenElement(110, "button");
            builder.AddAttribute(111, "style", "grid-row:2;grid-column:5;align-self:center;");
            builder.AddAttribute(112, "class", "ae-button-delete");
            builder.AddAttribute(113, "title", "delete");
            builder.AddAttribute(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountsAction("Accounts_DeleteAccount")));
            builder.CloseElement();
            builder.AddMarkupContent(115, "\r\n\r\n                                        ");
            builder.AddMarkupContent(116, "<div style=\"grid-row:3;grid-column:2;align-self:center;\">or value</div>\r\n                                        ");
            builder.OpenElement(117, "div");
            builder.AddAttribute(118, "style", "grid-row:3;grid-column:3/span 2;");
            builder.OpenComponent<SfTextBox>(119);
            builder.AddComponentParameter(120, "Value", AccountValue);
            // AccountValue has no ValueExpression, and its changes go to OnAccountValueChanged
            // rather than to a plain assignment, so the handler decides what is stored. If the
            // handler leaves AccountValue unchanged, the next render passes the old value back
            // into the box.
            builder.AddComponentParameter(121, "ValueChanged", EventCallback.Factory.Create<string>(this, OnAccountValueChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(122, "\r\n                                        ");
            builder.OpenElement(123, "button");
            builder.AddAttribute(124, "style", "grid-row:3;grid-column:5;");
            builder.AddAttribute(125, "class", "ae-button-cellreference");
            builder.AddAttribute(126, "title", "cell reference");
            // The cell-reference buttons in this panel share OnAccountsAction. "Accounts_CellRef"
            // and "Customer_CellRef" tell them apart, just as "Accounts_AddAccount",
            // "Accounts_RefreshAccount" and "Accounts_DeleteAccount" identify the account-row
            // buttons.
            builder.AddAttribute(127, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountsAction("Accounts_CellRef")));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(128, "\r\n\r\n                                ");

            builder.OpenElement(129, "fieldset");
            builder.AddAttribute(130, "style", "grid-row:2; grid-column:1;background-color:whitesmoke;");
            builder.AddMarkupContent(131, "<legend><b>Customer *</b></legend>\r\n                                    ");
            builder.OpenElement(132, "div");
            builder.AddAttribute(133, "class", "ae-grid");
            builder.AddAttribute(134, "style", "grid-template-columns:auto auto 1fr auto auto;");
            builder.AddMarkupContent(135, "<div style=\"grid-row:1;grid-column:1;align-self:center;\">Customer</div>\r\n                                        ");
            builder.OpenElement(136, "div");
            builder.AddAttribute(137, "style", "grid-row:1; grid-column:2/span 4;background-color:white;");
            // Customers are Item objects. The field settings below map each item's Key property to
            // the value and its Value property to the shown text, so SelectedCustomer must hold a
            // Key, not display text. For example, an item with Key "k1" and Value "North store"
            // shows "North store" and is matched by SelectedCustomer "k1".
            builder.OpenComponent<SfDropDownList<string, Item>>(138);
            builder.AddComponentParameter(139, "PopupHeight", "300px");
            builder.AddComponentParameter(140, "AllowFiltering", true);
            builder.AddComponentParameter(141, "FilterType", FilterType.Contains);
            builder.AddComponentParameter(142, "DataSource", Customers);
            builder.AddComponentParameter(143, "Value", SelectedCustomer);
            builder.AddAttribute(144, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(145);
                content.AddComponentParameter(146, "Value", "Key");
                content.AddComponentParameter(147, "Text", "Value");
                content.CloseComponent();
                content.AddMarkupContent(148, "\r\n                                                ");
                content.OpenComponent<DropDownListEvents<string, Item>>(149);
                content.AddComponentParameter(150, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Item>>(this, OnCustomerSelected));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(151, "\r\n\r\n                                        ");
            builder.AddMarkupContent(152, "<div style=\"grid-row:2; grid-column: 2; align-self:center;\">or value</div>\r\n                                        ");
            builder.OpenElement(153, "div");
            builder.AddAttribute(154, "style", "grid-row:2; grid-column: 3/span 2;");
            builder.OpenComponent<SfTextBox>(155);
            builder.AddComponentParameter(156, "Value", CustomerValue);
            // This follows the same one-way-plus-handler pattern as the account value:
            // OnCustomerValueChanged decides what CustomerValue becomes.
            builder.AddComponentParameter(157, "ValueChanged", EventCallback.Factory.Create<string>(this, OnCustomerValueChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(158, "\r\n                                        ");
            builder.OpenElement(159, "button");
            builder.AddAttribute(160, "style", "grid-row:2; grid-column:5;");
            builder.AddAttribute(161, "class", "ae-button-cellreference");
            builder.AddAttribute(162, "title", "cell reference");
            builder.AddAttribute(163, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountsAction("Customer_CellRef")));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Shows a grouped, single-selection list of preset reports, and a pick sets
        /// SelectedPresetReport through the two-way binding. Nothing in this method applies a
        /// preset to fields, dates or sorting. Any such effect comes from code outside this markup
        /// that reads or reacts to that member.
        /// </summary>
        private void RenderPresetReports(RenderTreeBuilder builder)
        {
            builder.OpenElement(168, "div");
            builder.AddAttribute(169, "class", "ae-grid0");
            builder.AddAttribute(170, "style");
            builder.AddMarkupContent(171, "<div class=\"ae-text-green\" style>Select a preset report to preselect field, date and sorting options</div>\r\n                                ");
            builder.OpenElement(172, "div");
            builder.AddAttribute(173, "style");
            builder.OpenComponent<SfListBox<string, PresetReport>>(174);
            builder.AddComponentParameter(175, "DataSource", PresetReports);
            builder.AddComponentParameter(176, "Height", "300px");
            builder.AddComponentParameter(177, "Value", SelectedPresetReport);
            builder.AddComponentParameter(178, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedPresetReport = value));
            builder.AddComponentParameter(179, "ValueExpression", (Expression<Func<string>>)(() => SelectedPresetReport));
            builder.AddAttribute(180, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxFieldSettings>(181);
                // Items are grouped by their Category property, and Name serves as both text and
                // value, so SelectedPresetReport holds a Name. Two presets sharing the same Name
                // cannot be told apart by the selection.
                content.AddComponentParameter(182, "GroupBy", "Category");
                content.AddComponentParameter(183, "Text", "Name");
                content.AddComponentParameter(184, "Value", "Name");
                content.CloseComponent();
                content.AddMarkupContent(185, "\r\n                                        ");
                content.OpenComponent<ListBoxSelectionSettings>(186);
                // Single selection keeps one preset highlighted at a time, which matches the
                // list's string value type rather than string[].
                content.AddComponentParameter(187, "Mode", SelectionMode.Single);
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds a six-column grid. A resource picker spans the top with its description below it.
        /// Dimensions fill the left three columns and metrics the right three, each with an "add"
        /// drop-down, a reorderable multi-select list and a delete button, and an Update button
        /// closes the panel. The bindings only carry the selection within each list. Moving items
        /// from AvailableDimensions into Dimensions, or between the metric pair, has to happen in
        /// the handlers and OnFieldsAction.
        /// </summary>
        private void RenderFields(RenderTreeBuilder builder)
        {
            builder.OpenElement(192, "div");
            builder.AddAttribute(193, "class", "ae-grid0");
            builder.AddAttribute(194, "style", "grid-template-columns:auto 1fr auto auto 1fr auto;");

            builder.OpenElement(195, "div");
            builder.AddAttribute(196, "class", "ae-grid0");
            builder.AddAttribute(197, "style", "grid-row:1;grid-column:1/span 6;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(198, "<div style=\"align-self:center;\"><b>Based on Resource *</b></div>\r\n                                    ");
            builder.OpenElement(199, "div");
            builder.AddAttribute(200, "style", "grid-column:2;");
            // The resource picker mirrors the customer picker: Key is the value and Value the
            // text, Value is passed one way, and the pick is reported through OnResourceSelected.
            builder.OpenComponent<SfDropDownList<string, Item>>(201);
            builder.AddComponentParameter(202, "DataSource", Resources);
            builder.AddComponentParameter(203, "Value", SelectedResource);
            builder.AddComponentParameter(204, "AllowFiltering", true);
            builder.AddComponentParameter(205, "FilterType", FilterType.Contains);
            builder.AddComponentParameter(206, "PopupHeight", "250px");
            builder.AddAttribute(207, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(208);
                content.AddComponentParameter(209, "Text", "Value");
                content.AddComponentParameter(210, "Value", "Key");
                content.CloseComponent();
                content.AddMarkupContent(211, "\r\n                                            ");
                content.OpenComponent<DropDownListEvents<string, Item>>(212);
                content.AddComponentParameter(213, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Item>>(this, OnResourceSelected));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(214, "\r\n\r\n                                ");

            builder.OpenElement(215, "div");
            builder.AddAttribute(216, "style", "grid-row:2;grid-column:1/span 6;color:forestgreen;");
            // ResourceDescription is written as encoded text in green under the picker, and a null
            // or empty description leaves the row blank.
            builder.AddContent(217, ResourceDescription);
            builder.CloseElement();
            builder.AddMarkupContent(218, "\r\n\r\n                                ");

            builder.OpenElement(219, "div");
            builder.AddAttribute(220, "style", "grid-row:3; grid-column:1/span 3;");
            // The "add dimension" drop-down gets no Value at all, so it acts purely as a picker.
            // OnDimensionSelected receives each pick, and OnDimensionListClosed runs when its
            // popup closes.
            builder.OpenComponent<SfDropDownList<string, Item>>(221);
            builder.AddComponentParameter(222, "DataSource", AvailableDimensions);
            builder.AddComponentParameter(223, "PopupHeight", "300px");
            builder.AddComponentParameter(224, "Placeholder", "add dimension");
            builder.AddComponentParameter(225, "AllowFiltering", true);
            builder.AddComponentParameter(226, "FilterType", FilterType.Contains);
            builder.AddAttribute(227, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(228);
                content.AddComponentParameter(229, "Text", "Value");
                content.AddComponentParameter(230, "Value", "Key");
                content.CloseComponent();
                content.AddMarkupContent(231, "   \r\n                                        ");
                content.OpenComponent<DropDownListEvents<string, Item>>(232);
                content.AddComponentParameter(233, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Item>>(this, OnDimensionSelected));
                content.AddComponentParameter(234, "Closed", EventCallback.Factory.Create<ClosedEventArgs>(this, OnDimensionListClosed));
                content.CloseComponent();
            }));
            // A reference capture assigns the field when the component instance is created. Until
            // the Fields panel has rendered, DimensionDropDown, DimensionListBox, MetricDropDown
            // and MetricListBox are null, so handlers that touch them depend on this panel having
            // been shown.
            builder.AddComponentReferenceCapture(235, reference => DimensionDropDown = (SfDropDownList<string, Item>)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(236, "\r\n\r\n                                ");
            builder.AddMarkupContent(237, "<div style=\"grid-row:4;grid-column:1;\"><b>Dimensions</b></div>\r\n                                ");
            builder.AddMarkupContent(238, "<div style=\"grid-row:4;grid-column:2;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>\r\n                                ");
            builder.OpenElement(239, "button");
            builder.AddAttribute(240, "style", "grid-row:4;grid-column:3; align-self: center;");
            builder.AddAttribute(241, "class", "ae-button-delete");
            builder.AddAttribute(242, "title", "delete");
            builder.AddAttribute(243, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFieldsAction("FieldsDimensions_Delete")));
            builder.CloseElement();
            builder.AddMarkupContent(244, "\r\n                                ");
            builder.OpenElement(245, "div");
            builder.AddAttribute(246, "style", "grid-row:5; grid-column:1/span 3");
            // The dimensions list binds SelectedDimensions as a string[] of Item keys. With
            // multiple selection, two highlighted rows give a two-element array. Drag-and-drop
            // reorders rows inside the component, and no binding here reports the new order.
            builder.OpenComponent<SfListBox<string[], Item>>(247);
            builder.AddComponentParameter(248, "DataSource", Dimensions);
            builder.AddComponentParameter(249, "Height", "200px");
            builder.AddComponentParameter(250, "AllowDragAndDrop", true);
            builder.AddComponentParameter(251, "Value", SelectedDimensions);
            builder.AddComponentParameter(252, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => SelectedDimensions = value));
            builder.AddComponentParameter(253, "ValueExpression", (Expression<Func<string[]>>)(() => SelectedDimensions));
            builder.AddAttribute(254, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxFieldSettings>(255);
                content.AddComponentParameter(256, "Text", "Value");
                content.AddComponentParameter(257, "Value", "Key");
                content.CloseComponent();
                content.AddMarkupContent(258, "\r\n                                        ");
                content.OpenComponent<ListBoxSelectionSettings>(259);
                content.AddComponentParameter(260, "Mode", SelectionMode.Multiple);
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(261, reference => DimensionListBox = (SfListBox<string[], Item>)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(262, "\r\n\r\n                                ");

            // The metrics side repeats the dimensions layout in columns 4 to 6, using
            // AvailableMetrics, Metrics, SelectedMetrics, MetricDropDown and MetricListBox.
            // Changes to one half usually need the same change in the other.
            builder.OpenElement(263, "div");
            builder.AddAttribute(264, "style", "grid-row:3; grid-column:4/span 3;");
            builder.OpenComponent<SfDropDownList<string, Item>>(265);
            builder.AddComponentParameter(266, "DataSource", AvailableMetrics);
            builder.AddComponentParameter(267, "PopupHeight", "300px");
            builder.AddComponentParameter(268, "Placeholder", "add metric");
            builder.AddComponentParameter(269, "AllowFiltering", true);
            builder.AddComponentParameter(270, "FilterType", FilterType.Contains);
            builder.AddAttribute(271, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(272);
                content.AddComponentParameter(273, "Text", "Value");
                content.AddComponentParameter(274, "Value", "Key");
                content.CloseComponent();
                content.AddMarkupContent(275, "\r\n                                        ");
                content.OpenComponent<DropDownListEvents<string, Item>>(276);
                content.AddComponentParameter(277, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Item>>(this, OnMetricSelected));
                content.AddComponentParameter(278, "Closed", EventCallback.Factory.Create<ClosedEventArgs>(this, OnMetricListClosed));
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(279, reference => MetricDropDown = (SfDropDownList<string, Item>)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(280, "\r\n\r\n                                ");
            builder.AddMarkupContent(281, "<div style=\"grid-row:4;grid-column:4;\"><b>Metrics *</b></div>\r\n                                ");
            builder.AddMarkupContent(282, "<div style=\"grid-row:4;grid-column:5;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>\r\n                                ");
            builder.OpenElement(283, "button");
            builder.AddAttribute(284, "style", "grid-row:4;grid-column:6; align-self: center;");
            builder.AddAttribute(285, "class", "ae-button-delete");
            builder.AddAttribute(286, "title", "delete");
            // The two delete buttons pass "FieldsDimensions_Delete" and "FieldsMetrics_Delete" to
            // OnFieldsAction, which is how that single handler learns which list the click came
            // from.
            builder.AddAttribute(287, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFieldsAction("FieldsMetrics_Delete")));
            builder.CloseElement();
            builder.AddMarkupContent(288, "\r\n                                ");
            builder.OpenElement(289, "div");
            builder.AddAttribute(290, "style", "grid-row:5;grid-column:4/span 3;");
            builder.OpenComponent<SfListBox<string[], Item>>(291);
            builder.AddComponentParameter(292, "DataSource", Metrics);
            builder.AddComponentParameter(293, "Height", "200px");
            builder.AddComponentParameter(294, "AllowDragAndDrop", true);
            builder.AddComponentParameter(295, "Value", SelectedMetrics);
            builder.AddComponentParameter(296, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => SelectedMetrics = value));
            builder.AddComponentParameter(297, "ValueExpression", (Expression<Func<string[]>>)(() => SelectedMetrics));
            builder.AddAttribute(298, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxFieldSettings>(299);
                content.AddComponentParameter(300, "Text", "Value");
                content.AddComponentParameter(301, "Value", "Key");
                content.CloseComponent();
                content.AddMarkupContent(302, "\r\n                                        ");
                content.OpenComponent<ListBoxSelectionSettings>(303);
                content.AddComponentParameter(304, "Mode", SelectionMode.Multiple);
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(305, reference => MetricListBox = (SfListBox<string[], Item>)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(306, "\r\n\r\n                                ");

            builder.OpenElement(307, "button");
            builder.AddAttribute(308, "style", "grid-row:6;grid-column:1/span 6;justify-self:start;");
            builder.AddAttribute(309, "class", "btn btn-secondary");
            // Update passes "Fields_Update" to OnFieldsAction. The button spans the whole row, but
            // justify-self:start keeps it at its natural width on the left.
            builder.AddAttribute(310, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFieldsAction("Fields_Update")));
            builder.AddContent(311, "Update");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// When SupportsDates is false, the panel shows only an italic notice and no date controls.
        /// Otherwise it shows two tabs, Preset Range and Date Range, with the selected tab bound
        /// two-way to SelectedDateTab (0 and 1 by item order). This code clears nothing when the
        /// user switches tabs, so both tabs' members keep their values side by side.
        /// </summary>
        private void RenderDates(RenderTreeBuilder builder)
        {
            if (SupportsDates)
            {
                builder.OpenComponent<SfTab>(316);
                builder.AddComponentParameter(317, "SelectedItem", SelectedDateTab);
                builder.AddComponentParameter(318, "SelectedItemChanged", EventCallback.Factory.Create<int>(this, value => SelectedDateTab = value));
                builder.AddAttribute(319, "ChildContent", (RenderFragment)(tab =>
                {
                    tab.OpenComponent<TabItems>(320);
                    tab.AddAttribute(321, "ChildContent", (RenderFragment)(tabItems =>
                    {
                        tabItems.OpenComponent<TabItem>(322);
                        tabItems.AddAttribute(323, "HeaderTemplate", (RenderFragment)(header => header.AddContent(324, "Preset Range")));
                        tabItems.AddAttribute(325, "ContentTemplate", (RenderFragment)RenderPresetRangeTab);
                        tabItems.CloseComponent();
                        tabItems.AddMarkupContent(341, "\r\n                                        ");
                        tabItems.OpenComponent<TabItem>(342);
                        tabItems.AddAttribute(343, "HeaderTemplate", (RenderFragment)(header => header.AddContent(344, "Date Range")));
                        tabItems.AddAttribute(345, "ContentTemplate", (RenderFragment)RenderDateRangeTab);
                        tabItems.CloseComponent();
                    }));
                    tab.CloseComponent();
                }));
                builder.CloseComponent();
                return;
            }
            // The notice uses sequence 518, beyond the tab branch's numbers, and is reached only
            // when the early return above did not run.
            builder.AddMarkupContent(518, "<div class=\"ae-text-green\" style=\"grid-column:1;align-self:center;\"><i>This resource does not support date selections</i></div>");
        }

        /// <summary>
        /// Holds a single labelled drop-down of DatePresets strings, bound two-way to
        /// SelectedDatePreset, so the stored preset is its display string.
        /// </summary>
        private void RenderPresetRangeTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(326, "div");
            builder.AddAttribute(327, "class", "ae-grid");
            builder.AddAttribute(328, "style", "grid-template-columns:1fr;");
            builder.OpenElement(329, "div");
            builder.AddAttribute(330, "class", "ae-grid0");
            builder.AddAttribute(331, "style", "grid-row:1;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(332, "<div style=\"grid-column:1;align-self:center;\">Preset</div>\r\n                                                        ");
            builder.OpenElement(333, "div");
            builder.AddAttribute(334, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(335);
            builder.AddComponentParameter(336, "PopupHeight", "300px");
            builder.AddComponentParameter(337, "DataSource", DatePresets);
            builder.AddComponentParameter(338, "Value", SelectedDatePreset);
            builder.AddComponentParameter(339, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedDatePreset = value));
            builder.AddComponentParameter(340, "ValueExpression", (Expression<Func<string>>)(() => SelectedDatePreset));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds three rows: Start, Duration and End. Start and End each have a checkbox flag plus
        /// a fieldset whose radio group picks one of three ways to give the bound: a chosen date,
        /// the start or end of a period from a list, or a free value with a cell-reference button.
        /// Duration has its own checkbox, a free-text amount and a unit drop-down. None of the
        /// checkboxes disables the controls beside it, so a bound can be filled in while its flag
        /// is off.
        /// </summary>
        private void RenderDateRangeTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(346, "div");
            builder.AddAttribute(347, "class", "ae-grid");
            builder.AddAttribute(348, "style", "grid-template-columns:1fr;");
            builder.OpenElement(349, "div");
            builder.AddAttribute(350, "class", "ae-grid0");
            builder.AddAttribute(351, "style", "grid-row:1;grid-template-columns:auto auto 1fr; grid-template-rows:auto auto auto;");

            builder.OpenElement(352, "div");
            builder.AddAttribute(353, "style", "grid-row:1; grid-column:1;");
            // UseStartDate is bound two-way, and ticking or clearing the box changes only that
            // flag.
            builder.OpenComponent<SfCheckBox>(354);
            builder.AddComponentParameter(355, "Label", "Start");
            builder.AddComponentParameter(356, "Checked", UseStartDate);
            builder.AddComponentParameter(357, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => UseStartDate = value));
            builder.AddComponentParameter(358, "CheckedExpression", (Expression<Func<bool>>)(() => UseStartDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(359, "\r\n                                                        ");

            builder.OpenElement(360, "fieldset");
            builder.AddAttribute(361, "style", "grid-row:1; grid-column: 2 / span 2;background-color:whitesmoke;");
            builder.OpenElement(362, "div");
            builder.AddAttribute(363, "class", "ae-grid");
            builder.AddAttribute(364, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto auto;");
            builder.OpenElement(365, "div");
            builder.AddAttribute(366, "style", "grid-row:1; grid-column: 1; align-self:center;");
            // The three start radios share the group name "rbDateStart" and all bind to
            // StartDateMode. A radio shows as checked when StartDateMode equals its own Value, and
            // choosing it writes that Value back. For example, choosing "Start of" sets
            // StartDateMode to "startat". A StartDateMode matching none of "startdate", "startat"
            // or "startvalue", null included, leaves all three unchecked.
            builder.OpenComponent<SfRadioButton>(367);
            builder.AddComponentParameter(368, "Label", "Start on");
            builder.AddComponentParameter(369, "Name", "rbDateStart");
            builder.AddComponentParameter(370, "Value", "startdate");
            builder.AddComponentParameter(371, "Checked", StartDateMode);
            builder.AddComponentParameter(372, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => StartDateMode = value));
            builder.AddComponentParameter(373, "CheckedExpression", (Expression<Func<string>>)(() => StartDateMode));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(374, "\r\n                                                                ");
            builder.OpenElement(375, "div");
            builder.AddAttribute(376, "style", "grid-row:1; grid-column: 2/span 2;");
            builder.OpenComponent<SfDateTimePicker>(377);
            // DateTimeFormat is shared by the start and end pickers, so both display in one
            // pattern. The pickers are typed DateTime?, so clearing one stores null in StartDate
            // here, or in EndDate below.
            builder.AddComponentParameter(378, "Format", DateTimeFormat);
            builder.AddComponentParameter(379, "Value", StartDate);
            builder.AddComponentParameter(380, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => StartDate = value));
            builder.AddComponentParameter(381, "ValueExpression", (Expression<Func<DateTime?>>)(() => StartDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(382, "\r\n                                                                ");
            builder.OpenElement(383, "div");
            builder.AddAttribute(384, "style", "grid-row:2; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton>(385);
            builder.AddComponentParameter(386, "Label", "Start of");
            builder.AddComponentParameter(387, "Name", "rbDateStart");
            builder.AddComponentParameter(388, "Value", "startat");
            builder.AddComponentParameter(389, "Checked", StartDateMode);
            builder.AddComponentParameter(390, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => StartDateMode = value));
            builder.AddComponentParameter(391, "CheckedExpression", (Expression<Func<string>>)(() => StartDateMode));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(392, "\r\n                                                                ");
            builder.OpenElement(393, "div");
            builder.AddAttribute(394, "style", "grid-row:2; grid-column: 2/span 2;");
            builder.OpenComponent<SfDropDownList<string, string>>(395);
            // The "Start of" choice comes from StartOfOptions as plain strings bound to
            // SelectedStartOf. It is kept whether or not "Start of" is the checked radio.
            builder.AddComponentParameter(396, "DataSource", StartOfOptions);
            builder.AddComponentParameter(397, "Value", SelectedStartOf);
            builder.AddComponentParameter(398, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedStartOf = value));
            builder.AddComponentParameter(399, "ValueExpression", (Expression<Func<string>>)(() => SelectedStartOf));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(400, "\r\n                                                                ");
            builder.OpenElement(401, "div");
            builder.AddAttribute(402, "style", "grid-row:3; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton>(403);
            builder.AddComponentParameter(404, "Label", "Value");
            builder.AddComponentParameter(405, "Name", "rbDateStart");
            builder.AddComponentParameter(406, "Value", "startvalue");
            builder.AddComponentParameter(407, "Checked", StartDateMode);
            builder.AddComponentParameter(408, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => StartDateMode = value));
            builder.AddComponentParameter(409, "CheckedExpression", (Expression<Func<string>>)(() => StartDateMode));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(410, "\r\n                                                                ");
            builder.OpenElement(411, "div");
            builder.AddAttribute(412, "style", "grid-row:3; grid-column: 2;");
            builder.OpenComponent<SfTextBox>(413);
            // StartValue is free text that this markup never parses. The cell-reference button
            // beside it sends "Dates_StartValue_CellRef" to OnDatesAction.
            builder.AddComponentParameter(414, "Value", StartValue);
            builder.AddComponentParameter(415, "ValueChanged", EventCallback.Factory.Create<string>(this, value => StartValue = value));
            builder.AddComponentParameter(416, "ValueExpression", (Expression<Func<string>>)(() => StartValue));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(417, "\r\n                                                                ");
            builder.OpenElement(418, "button");
            builder.AddAttribute(419, "style", "grid-row:3; grid-column:3;");
            builder.AddAttribute(420, "class", "ae-button-cellreference");
            builder.AddAttribute(421, "title", "cell reference");
            builder.AddAttribute(422, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDatesAction("Dates_StartValue_CellRef")));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(423, "\r\n\r\n                                                        ");

            builder.OpenElement(424, "div");
            builder.AddAttribute(425, "style", "grid-row:2; grid-column:1;align-self:center;");
            builder.OpenComponent<SfCheckBox>(426);
            builder.AddComponentParameter(427, "Label", "Duration");
            // UseDuration flags whether a duration applies. Duration itself is a string, so an
            // amount such as "7" is stored as text and paired with SelectedDurationUnit from
            // DurationUnits.
            builder.AddComponentParameter(428, "Checked", UseDuration);
            builder.AddComponentParameter(429, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => UseDuration = value));
            builder.AddComponentParameter(430, "CheckedExpression", (Expression<Func<bool>>)(() => UseDuration));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(431, "\r\n                                                        ");
            builder.OpenElement(432, "div");
            builder.AddAttribute(433, "style", "grid-row:2; grid-column: 2;");
            builder.OpenComponent<SfTextBox>(434);
            builder.AddComponentParameter(435, "Value", Duration);
            builder.AddComponentParameter(436, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Duration = value));
            builder.AddComponentParameter(437, "ValueExpression", (Expression<Func<string>>)(() => Duration));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(438, "\r\n                                                        ");
            builder.OpenElement(439, "div");
            builder.AddAttribute(440, "style", "grid-row:2; grid-column: 3;");
            builder.OpenComponent<SfDropDownList<string, string>>(441);
            builder.AddComponentParameter(442, "DataSource", DurationUnits);
            builder.AddComponentParameter(443, "Value", SelectedDurationUnit);
            builder.AddComponentParameter(444, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedDurationUnit = value));
            builder.AddComponentParameter(445, "ValueExpression", (Expression<Func<string>>)(() => SelectedDurationUnit));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(446, "\r\n\r\n                                                        ");

            builder.OpenElement(447, "div");
            builder.AddAttribute(448, "style", "grid-row:3; grid-column:1;");
            builder.OpenComponent<SfCheckBox>(449);
            builder.AddComponentParameter(450, "Label", "End");
            // The end row mirrors the start row in grid row 3, with its own flag UseEndDate, group
            // "rbDateEnd", mode values "enddate", "endat" and "endvalue", and fields EndDate,
            // SelectedEndOf and EndValue. The separate group names keep start and end radios from
            // unchecking each other.
            builder.AddComponentParameter(451, "Checked", UseEndDate);
            builder.AddComponentParameter(452, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => UseEndDate = value));
            builder.AddComponentParameter(453, "CheckedExpression", (Expression<Func<bool>>)(() => UseEndDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(454, "\r\n                                                        ");

            builder.OpenElement(455, "fieldset");
            builder.AddAttribute(456, "style", "grid-row:3; grid-column: 2 / span 2;background-color:whitesmoke;");
            builder.OpenElement(457, "div");
            builder.AddAttribute(458, "class", "ae-grid");
            builder.AddAttribute(459, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto auto;");
            builder.OpenElement(460, "div");
            builder.AddAttribute(461, "style", "grid-row:1; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton>(462);
            builder.AddComponentParameter(463, "Label", "End on");
            builder.AddComponentParameter(464, "Name", "rbDateEnd");
            builder.AddComponentParameter(465, "Value", "enddate");
            builder.AddComponentParameter(466, "Checked", EndDateMode);
            builder.AddComponentParameter(467, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => EndDateMode = value));
            builder.AddComponentParameter(468, "CheckedExpression", (Expression<Func<string>>)(() => EndDateMode));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(469, "\r\n                                                                ");
            builder.OpenElement(470, "div");
            builder.AddAttribute(471, "style", "grid-row:1; grid-column: 2/span 2;");
            builder.OpenComponent<SfDateTimePicker>(472);
            builder.AddComponentParameter(473, "Format", DateTimeFormat);
            builder.AddComponentParameter(474, "Value", EndDate);
            builder.AddComponentParameter(475, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => EndDate = value));
            builder.AddComponentParameter(476, "ValueExpression", (Expression<Func<DateTime?>>)(() => EndDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(477, "\r\n                                                                ");
            builder.OpenElement(478, "div");
            builder.AddAttribute(479, "style", "grid-row:2; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton>(480);
            builder.AddComponentParameter(481, "Label", "End of");
            builder.AddComponentParameter(482, "Name", "rbDateEnd");
            builder.AddComponentParameter(483, "Value", "endat");
            builder.AddComponentParameter(484, "Checked", EndDateMode);
            builder.AddComponentParameter(485, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => EndDateMode = value));
            builder.AddComponentParameter(486, "CheckedExpression", (Expression<Func<string>>)(() => EndDateMode));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(487, "\r\n                                                                ");
            builder.OpenElement(488, "div");
            builder.AddAttribute(489, "style", "grid-row:2; grid-column: 2/span 2;");
            builder.OpenComponent<SfDropDownList<string, string>>(490);
            builder.AddComponentParameter(491, "DataSource", EndOfOptions);
            builder.AddComponentParameter(492, "Value", SelectedEndOf);
            builder.AddComponentParameter(493, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedEndOf = value));
            builder.AddComponentParameter(494, "ValueExpression", (Expression<Func<string>>)(() => SelectedEndOf));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(495, "\r\n                                                                ");
            builder.OpenElement(496, "div");
            builder.AddAttribute(497, "style", "grid-row:3; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton>(498);
            builder.AddComponentParameter(499, "Label", "Value");
            builder.AddComponentParameter(500, "Name", "rbDateEnd");
            builder.AddComponentParameter(501, "Value", "endvalue");
            builder.AddComponentParameter(502, "Checked", EndDateMode);
            builder.AddComponentParameter(503, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => EndDateMode = value));
            builder.AddComponentParameter(504, "CheckedExpression", (Expression<Func<string>>)(() => EndDateMode));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(505, "\r\n                                                                ");
            builder.OpenElement(506, "div");
            builder.AddAttribute(507, "style", "grid-row:3; grid-column: 2;");
            builder.OpenComponent<SfTextBox>(508);
            builder.AddComponentParameter(509, "Value", EndValue);
            builder.AddComponentParameter(510, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EndValue = value));
            builder.AddComponentParameter(511, "ValueExpression", (Expression<Func<string>>)(() => EndValue));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(512, "\r\n                                                                ");
            builder.OpenElement(513, "button");
            builder.AddAttribute(514, "style", "grid-row:3; grid-column:3;");
            builder.AddAttribute(515, "class", "ae-button-cellreference");
            builder.AddAttribute(516, "title", "cell reference");
            // The end value's cell-reference button sends "Dates_EndValue_CellRef", the
            // counterpart of the start button's string.
            builder.AddAttribute(517, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDatesAction("Dates_EndValue_CellRef")));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Composes one filter at a time in the Add Filter fieldset (field, criteria and value) and
        /// submits it with Add through OnFiltersAction. Below it, the Filter Rules list shows
        /// FilterRules strings, reorderable and multi-selectable, with a delete button. A raw text
        /// box with a cell-reference button offers a free-form filter expression instead. The value
        /// control shown depends on IsFilterValueText and SelectedCriteria, so a change to either
        /// swaps the control on the next render.
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenElement(523, "div");
            builder.AddAttribute(524, "class", "ae-grid");
            builder.AddAttribute(525, "style", "grid-template-columns:1fr auto auto; grid-template-rows:auto;");

            builder.OpenElement(526, "fieldset");
            builder.AddAttribute(527, "style", "grid-row:1;grid-column:1/span 3;background-color:whitesmoke;");
            builder.AddMarkupContent(528, "<legend><b>Add Filter</b></legend>\r\n                                    ");
            builder.OpenElement(529, "div");
            builder.AddAttribute(530, "class", "ae-grid");
            builder.AddAttribute(531, "style", "grid-template-columns:1fr; grid-template-rows:auto;");

            builder.OpenElement(532, "div");
            builder.AddAttribute(533, "class", "ae-grid0");
            builder.AddAttribute(534, "style", "grid-row:1;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(535, "<div style=\"grid-column:1;align-self:center;\">Filter</div>\r\n                                            ");
            builder.OpenElement(536, "div");
            builder.AddAttribute(537, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, Item>>(538);
            builder.AddComponentParameter(539, "PopupHeight", "300px");
            builder.AddComponentParameter(540, "AllowFiltering", true);
            builder.AddComponentParameter(541, "FilterType", FilterType.Contains);
            builder.AddComponentParameter(542, "DataSource", FilterFields);
            // The filter field list binds SelectedFilterField two-way to the chosen Item's Key,
            // with the item's Value as the shown text.
            builder.AddComponentParameter(543, "Value", SelectedFilterField);
            builder.AddComponentParameter(544, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedFilterField = value));
            builder.AddComponentParameter(545, "ValueExpression", (Expression<Func<string>>)(() => SelectedFilterField));
            builder.AddAttribute(546, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(547);
                content.AddComponentParameter(548, "Value", "Key");
                content.AddComponentParameter(549, "Text", "Value");
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(550, "\r\n                                        ");

            builder.OpenElement(551, "div");
            builder.AddAttribute(552, "class", "ae-grid0");
            builder.AddAttribute(553, "style", "grid-row:2;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(554, "<div style=\"grid-column:1;align-self:center;\">Criteria</div>\r\n                                            ");
            builder.OpenElement(555, "div");
            builder.AddAttribute(556, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(557);
            builder.AddComponentParameter(558, "DataSource", FilterCriteria);
            builder.AddComponentParameter(559, "PopupHeight", "300px");
            builder.AddComponentParameter(560, "Placeholder", "e.g. criteria");
            // FilterCriteria are plain strings. SelectedCriteria is stored here and also read just
            // below to pick the value control, so choosing a criterion re-renders the value row
            // with the matching input.
            builder.AddComponentParameter(561, "Value", SelectedCriteria);
            builder.AddComponentParameter(562, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedCriteria = value));
            builder.AddComponentParameter(563, "ValueExpression", (Expression<Func<string>>)(() => SelectedCriteria));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(564, "\r\n                                        ");

            builder.OpenElement(565, "div");
            builder.AddAttribute(566, "class", "ae-grid0");
            builder.AddAttribute(567, "style", "grid-row:3;grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(568, "<div style=\"grid-column:1;align-self:center;\">Value</div>");
            // Chooses among three value controls: a text box when IsFilterValueText is true,
            // otherwise a multi-select when SelectedCriteria contains "IN", otherwise a single
            // drop-down. The "IN" test is a case-sensitive substring match. "IN" and "NOT IN"
            // qualify, as does any criterion holding those two letters together, such as
            // "CONTAINS", while null falls through to the single drop-down. Each branch binds its
            // own member (FilterTextValue, SelectedFilterValues, SelectedFilterValue), and
            // switching branches clears none of them.
            if (IsFilterValueText)
            {
                builder.OpenElement(569, "div");
                builder.AddAttribute(570, "style", "grid-column:2;");
                builder.OpenComponent<SfTextBox>(571);
                builder.AddComponentParameter(572, "Value", FilterTextValue);
                builder.AddComponentParameter(573, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FilterTextValue = value));
                builder.AddComponentParameter(574, "ValueExpression", (Expression<Func<string>>)(() => FilterTextValue));
                builder.CloseComponent();
                builder.CloseElement();
            }
            else if (SelectedCriteria != null && SelectedCriteria.Contains("IN"))
            {
                builder.OpenElement(575, "div");
                builder.AddAttribute(576, "style", "grid-column:2;");
                // The multi-select draws from FilterValueOptions in checkbox mode and stores the
                // checked values as a string array in SelectedFilterValues.
                builder.OpenComponent<SfMultiSelect<string[], string>>(577);
                builder.AddComponentParameter(578, "Placeholder", "select value(s)");
                builder.AddComponentParameter(579, "DataSource", FilterValueOptions);
                builder.AddComponentParameter(580, "PopupHeight", "350px");
                builder.AddComponentParameter(581, "Mode", VisualMode.CheckBox);
                builder.AddComponentParameter(582, "EnableSelectionOrder", true);
                builder.AddComponentParameter(583, "ShowDropDownIcon", true);
                builder.AddComponentParameter(584, "Value", SelectedFilterValues);
                builder.AddComponentParameter(585, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => SelectedFilterValues = value));
                builder.AddComponentParameter(586, "ValueExpression", (Expression<Func<string[]>>)(() => SelectedFilterValues));
                builder.CloseComponent();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(587, "div");
                builder.AddAttribute(588, "style", "grid-column:2;");
                // The single-value fallback reads FilterValueChoices, a different source from the
                // multi-select's FilterValueOptions, so each branch shows only its own list.
                builder.OpenComponent<SfDropDownList<string, string>>(589);
                builder.AddComponentParameter(590, "DataSource", FilterValueChoices);
                builder.AddComponentParameter(591, "PopupHeight", "300px");
                builder.AddComponentParameter(592, "Placeholder", "select value");
                builder.AddComponentParameter(593, "Value", SelectedFilterValue);
                builder.AddComponentParameter(594, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedFilterValue = value));
                builder.AddComponentParameter(595, "ValueExpression", (Expression<Func<string>>)(() => SelectedFilterValue));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.OpenElement(596, "button");
            builder.AddAttribute(597, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(598, "style", "grid-column:3;");
            // Add sits in the third column of the value row and sends "ButtonFilterAdd_Click". The
            // click carries no values, so any field, criteria or value used for the new rule has
            // to be read from the members bound above.
            builder.AddAttribute(599, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFiltersAction("ButtonFilterAdd_Click")));
            builder.AddMarkupContent(600, "\r\n                                                Add\r\n                                            ");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(601, "\r\n                                        ");

            builder.OpenElement(602, "div");
            builder.AddAttribute(603, "class", "ae-text-green");
            builder.AddAttribute(604, "style", "grid-row:4;");
            // FilterHint and FilterMessage are written as encoded text in two green rows under the
            // inputs, and null or empty strings leave those rows blank.
            builder.AddContent(605, FilterHint);
            builder.CloseElement();
            builder.AddMarkupContent(606, "\r\n                                        ");
            builder.OpenElement(607, "div");
            builder.AddAttribute(608, "class", "ae-text-green");
            builder.AddAttribute(609, "style", "grid-row:5;");
            builder.AddContent(610, FilterMessage);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(611, "\r\n\r\n                                ");
            builder.AddMarkupContent(612, "<div style=\"grid-row:2;\"><b>Filter Rules</b></div>\r\n                                ");
            builder.AddMarkupContent(613, "<div style=\"grid-row:2;grid-column:2;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>\r\n                                ");
            builder.OpenElement(614, "button");
            builder.AddAttribute(615, "style", "grid-row:2; grid-column: 3; align-self: center;");
            builder.AddAttribute(616, "class", "ae-button-delete");
            builder.AddAttribute(617, "title", "delete");
            // Delete sends "FilterRuleDelete" while SelectedFilterRules holds the highlighted rule
            // strings. Because each rule's text is also its value, two identical rules in
            // FilterRules share one value and cannot be selected apart.
            builder.AddAttribute(618, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFiltersAction("FilterRuleDelete")));
            builder.CloseElement();
            builder.AddMarkupContent(619, "\r\n\r\n                                ");

            builder.OpenElement(620, "div");
            builder.AddAttribute(621, "style", "grid-row:3;grid-column:1/span 3;");
            builder.OpenComponent<SfListBox<string[], string>>(622);
            builder.AddComponentParameter(623, "DataSource", FilterRules);
            builder.AddComponentParameter(624, "Height", "150px");
            builder.AddComponentParameter(625, "AllowDragAndDrop", true);
            builder.AddComponentParameter(626, "Value", SelectedFilterRules);
            builder.AddComponentParameter(627, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => SelectedFilterRules = value));
            builder.AddComponentParameter(628, "ValueExpression", (Expression<Func<string[]>>)(() => SelectedFilterRules));
            builder.AddAttribute(629, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxSelectionSettings>(630);
                content.AddComponentParameter(631, "Mode", SelectionMode.Multiple);
                content.CloseComponent();
            }));
            // FilterRuleListBox receives the rules list component when it is created and stays
            // null until the Filters panel has rendered.
            builder.AddComponentReferenceCapture(632, reference => FilterRuleListBox = (SfListBox<string[], string>)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(633, "\r\n\r\n                                ");

            builder.OpenElement(634, "div");
            builder.AddAttribute(635, "class", "ae-grid0");
            builder.AddAttribute(636, "style", "grid-row:4;grid-column:1/span 3;grid-template-columns:auto 1fr auto; grid-template-rows:auto;");
            builder.AddMarkupContent(637, "<div style=\"grid-column:1;align-self:center;\">or value</div>\r\n                                    ");
            builder.OpenElement(638, "div");
            builder.AddAttribute(639, "style", "grid-column: 2;");
            builder.OpenComponent<SfTextBox>(640);
            builder.AddComponentParameter(641, "Placeholder", "e.g. raw API filter expression");
            builder.AddComponentParameter(642, "Value", RawFilterValue);
            // RawFilterValue is free text bound two-way. Nothing here checks it against the rules
            // list above, and its cell-reference button sends "TextFilterRawValue_CellRef".
            builder.AddComponentParameter(643, "ValueChanged", EventCallback.Factory.Create<string>(this, value => RawFilterValue = value));
            builder.AddComponentParameter(644, "ValueExpression", (Expression<Func<string>>)(() => RawFilterValue));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(645, "\r\n                                    ");
            builder.OpenElement(646, "button");
            builder.AddAttribute(647, "style", "grid-column:3;");
            builder.AddAttribute(648, "class", "ae-button-cellreference");
            builder.AddAttribute(649, "title", "cell reference");
            builder.AddAttribute(650, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFiltersAction("TextFilterRawValue_CellRef")));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds sort rules by picking a column and pressing Ascending or Descending, lists them in
        /// a reorderable multi-select list with a delete button, and ends with a Count fieldset for
        /// the row limit. The three buttons go through OnSortAction with "Sort_SortRuleAscending",
        /// "Sort_SortRuleDescending" and "Sort_SortRuleDelete". SelectedSortColumn,
        /// SelectedSortRules and MaxRows are bound two-way.
        /// </summary>
        private void RenderSortAndCount(RenderTreeBuilder builder)
        {
            builder.OpenElement(655, "div");
            builder.AddAttribute(656, "class", "ae-grid");
            builder.AddAttribute(657, "style", "grid-template-columns:auto 1fr auto; grid-template-rows:auto auto 1fr;");

            builder.OpenElement(658, "fieldset");
            builder.AddAttribute(659, "style", "grid-row:1;grid-column:1/span 3;background-color:whitesmoke;");
            builder.AddMarkupContent(660, "<legend><b>Add Sort</b></legend>\r\n                                    ");
            builder.OpenElement(661, "div");
            builder.AddAttribute(662, "class", "ae-grid");
            builder.AddAttribute(663, "style", "grid-template-columns:1fr;");
            builder.OpenElement(664, "div");
            builder.AddAttribute(665, "class", "ae-grid0");
            builder.AddAttribute(666, "style", "grid-row:1;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(667, "<div style=\"grid-column:1;align-self:center;\">Column</div>\r\n                                            ");
            builder.OpenElement(668, "div");
            builder.AddAttribute(669, "style", "grid-column:2;");
            builder.OpenComponent<SfDropDownList<string, Item>>(670);
            builder.AddComponentParameter(671, "PopupHeight", "300px");
            builder.AddComponentParameter(672, "DataSource", SortColumns);
            builder.AddComponentParameter(673, "AllowFiltering", true);
            builder.AddComponentParameter(674, "FilterType", FilterType.Contains);
            // SelectedSortColumn holds the picked Item's Key, with the item's Value as the shown
            // text, as in the other Item pickers.
            builder.AddComponentParameter(675, "Value", SelectedSortColumn);
            builder.AddComponentParameter(676, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedSortColumn = value));
            builder.AddComponentParameter(677, "ValueExpression", (Expression<Func<string>>)(() => SelectedSortColumn));
            builder.AddAttribute(678, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(679);
                content.AddComponentParameter(680, "Value", "Key");
                content.AddComponentParameter(681, "Text", "Value");
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(682, "\r\n                                        ");
            builder.OpenElement(683, "div");
            builder.AddAttribute(684, "class", "ae-grid0");
            // The button row has four columns, but only the third and fourth are filled. The empty
            // auto column collapses and the 1fr column takes the free width, which pushes both
            // buttons to the right.
            builder.AddAttribute(685, "style", "grid-row:2;grid-template-columns:auto 1fr auto auto;");
            builder.OpenElement(686, "button");
            builder.AddAttribute(687, "style", "grid-column:3;");
            builder.AddAttribute(688, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(689, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSortAction("Sort_SortRuleAscending")));
            builder.AddMarkupContent(690, "\r\n                                                Ascending\r\n                                            ");
            builder.CloseElement();
            builder.AddMarkupContent(691, "\r\n                                            ");
            builder.OpenElement(692, "button");
            builder.AddAttribute(693, "style", "grid-column:4;");
            builder.AddAttribute(694, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(695, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSortAction("Sort_SortRuleDescending")));
            builder.AddMarkupContent(696, "\r\n                                                Descending\r\n                                            ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(697, "\r\n\r\n                                ");
            builder.AddMarkupContent(698, "<div style=\"grid-row:2;\"><b>Sorting Rules</b></div>\r\n                                ");
            builder.AddMarkupContent(699, "<div style=\"grid-row:2;grid-column:2;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>\r\n                                ");
            builder.OpenElement(700, "button");
            builder.AddAttribute(701, "style", "grid-row:2; grid-column:3; align-self: center;");
            builder.AddAttribute(702, "class", "ae-button-delete");
            builder.AddAttribute(703, "title", "delete");
            builder.AddAttribute(704, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSortAction("Sort_SortRuleDelete")));
            builder.CloseElement();
            builder.AddMarkupContent(705, "\r\n\r\n                                ");

            builder.OpenElement(706, "div");
            builder.AddAttribute(707, "style", "grid-row:3;grid-column:1/span 3;");
            builder.OpenComponent<SfListBox<string[], string>>(708);
            // Sort rules are plain strings, so SelectedSortRules carries the rule texts
            // themselves, and two identical rules share one value.
            builder.AddComponentParameter(709, "DataSource", SortRules);
            builder.AddComponentParameter(710, "Height", "150px");
            builder.AddComponentParameter(711, "AllowDragAndDrop", true);
            builder.AddComponentParameter(712, "Value", SelectedSortRules);
            builder.AddComponentParameter(713, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => SelectedSortRules = value));
            builder.AddComponentParameter(714, "ValueExpression", (Expression<Func<string[]>>)(() => SelectedSortRules));
            builder.AddAttribute(715, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxSelectionSettings>(716);
                content.AddComponentParameter(717, "Mode", SelectionMode.Multiple);
                content.CloseComponent();
            }));
            // SortRuleListBox receives the list component when it is created and stays null until
            // the Sort / Count panel has been shown.
            builder.AddComponentReferenceCapture(718, reference => SortRuleListBox = (SfListBox<string[], string>)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(719, "\r\n\r\n                                ");

            builder.OpenElement(720, "fieldset");
            builder.AddAttribute(721, "style", "grid-row:4;grid-column:1/span 3;background-color:whitesmoke;");
            builder.AddMarkupContent(722, "<legend><b>Count</b></legend>\r\n                                    ");
            builder.OpenElement(723, "div");
            builder.AddAttribute(724, "class", "ae-grid");
            builder.AddAttribute(725, "style", "grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(726, "<div style=\"grid-row:1; grid-column:1; align-self: center;\">Maximum Number Of Rows</div>\r\n                                        ");
            builder.OpenElement(727, "div");
            builder.AddAttribute(728, "style", "grid-row:1; grid-column:2;");
            builder.OpenComponent<SfTextBox>(729);
            // MaxRows is a string bound straight from the text box, so non-numeric text is stored
            // exactly as typed. The hint beside it states that 0 means no limit.
            builder.AddComponentParameter(730, "Value", MaxRows);
            builder.AddComponentParameter(731, "ValueChanged", EventCallback.Factory.Create<string>(this, value => MaxRows = value));
            builder.AddComponentParameter(732, "ValueExpression", (Expression<Func<string>>)(() => MaxRows));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(733, "\r\n                                        ");
            builder.AddMarkupContent(734, "<div style=\"grid-row:1; grid-column:3; align-self: center;\" class=\"ae-green-text\">\r\n                                            0 for no limit\r\n                                        </div>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
