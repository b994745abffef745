/*
 * Builds the markup of a routed Blazor page at /youtubeanalytics/reports that collects the
 * settings of a YouTube Analytics report query with Syncfusion controls. BuildRenderTree lays out
 * a header with a status line, an accordion body and a footer. The IsLoginMode flag chooses
 * between a single Google account login item and five query items: accounts, fields, dates,
 * filters and sort/count. Most inputs are two-way bound to component members, so an edit writes
 * the new value back and the component re-renders with it. Buttons pass fixed action strings to a
 * few shared handlers, and list controls are captured into reference fields that the rest of the
 * class can use.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using ClosedEventArgs = Syncfusion.Blazor.DropDowns.ClosedEventArgs;
using FilterType = Syncfusion.Blazor.DropDowns.FilterType;
using SelectionMode = Syncfusion.Blazor.DropDowns.SelectionMode;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.zaldeTix;

[Route("/youtubeanalytics/reports")]
public partial class Reports : ComponentBase
{
    /// <summary>
    /// Describes the whole page as a flat sequence of render tree frames. Every OpenElement or
    /// OpenComponent must be matched by a CloseElement or CloseComponent in the same nesting order,
    /// or the tree is built wrong. The integer passed with each call is a sequence number that the
    /// renderer uses to match frames between renders. It has to stay the same for the same position
    /// on every render, even when conditional blocks such as IsBusy, IsLoginMode or
    /// ShowRequiredFilter add or remove frames. Without that, the diff would rebuild controls
    /// instead of updating them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The outer container div opened here is closed by the very last CloseElement of the
        // method. The header, the content div and the footer div are nested inside it, in that
        // order.
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "aewiz-container");
        // Header row. It holds a static title and a status div, and it is closed just before the
        // whitespace markup that follows.
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", "aewiz-header");
        // AddMarkupContent inserts its string as raw HTML without encoding. It is used here and
        // further down only for fixed text and layout that never contain component state.
        __builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>YouTube Analytics</b></div>\r\n        ");
        __builder.OpenElement(5, "div");
        // StatusStyle is appended after a fixed "align-self:center; " prefix, so it must itself be
        // a list of CSS declarations. Concatenating a null string in C# adds nothing, which leaves
        // just the prefix and the default look.
        __builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
        // AddContent HTML-encodes StatusText, so status messages that contain markup characters
        // show up as literal text rather than being parsed.
        __builder.AddContent(7, StatusText);
        __builder.CloseElement();
        __builder.CloseElement();
        // Whitespace-only markup keeps the same spacing between elements that the layout had. It
        // has no effect on behaviour, but it still takes a sequence number, so removing it does
        // not renumber its neighbours.
        __builder.AddMarkupContent(8, "    \r\n\r\n    ");
        __builder.OpenElement(9, "div");
        __builder.AddAttribute(10, "class", "aewiz-content");
        __builder.AddAttribute(11, "style", "padding:10px;");
        // While IsBusy is true a spinner is drawn above the accordion. The accordion is still
        // rendered and stays usable underneath, so handlers cannot count on the spinner to block
        // input. Its sequence number 12 lets the diff add or drop just this block when IsBusy
        // flips.
        if (IsBusy)
        {
            __builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
        }
        // A single SfAccordion hosts every section of the page. Its ExpandMode is fixed by an enum
        // cast, and the items it contains depend on IsLoginMode.
        __builder.OpenComponent<SfAccordion>(13);
        __builder.AddComponentParameter(14, "ExpandMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Navigations.ExpandMode>((Syncfusion.Blazor.Navigations.ExpandMode)0));
        // ChildContent is a RenderFragment lambda, so the code inside runs later, when the
        // accordion renders its children. It reads field values at that time, not at the time
        // BuildRenderTree was called. Each nested fragment gets its own builder (__builder2,
        // __builder3 and so on), but sequence numbers still increase across the whole method.
        __builder.AddAttribute(15, "ChildContent", (RenderFragment)((__builder2) =>
        {
            // AccordionItems wraps the individual AccordionItem components. The accordion reads
            // its items from this child content.
            __builder2.OpenComponent<AccordionItems>(16);
            __builder2.AddAttribute(17, "ChildContent", (RenderFragment)((__builder3) =>
            {
                // IsLoginMode switches the accordion between two sets of items. When true, only
                // the login item (sequence 18) is emitted. When false, the accounts, fields,
                // dates, filters and sort/count items (sequences 69 to 599) are emitted instead.
                // Because the two branches use different sequence numbers, flipping the flag makes
                // the renderer replace one set with the other rather than trying to reuse the
                // controls.
                if (IsLoginMode)
                {
                    // The login item walks the user through two numbered steps shown as fieldsets.
                    // Each step's background colour comes from a component member, so step
                    // progress can be shown by changing colours and re-rendering.
                    __builder3.OpenComponent<AccordionItem>(18);
                    // Expanded is passed as a constant true, so this item opens each time the
                    // login branch is rendered.
                    __builder3.AddComponentParameter(19, "Expanded", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddAttribute(20, "HeaderTemplate", (RenderFragment)((__builder4) =>
                    {
                        // The header text is added with AddContent, so it is encoded plain text
                        // inside the accordion header template.
                        __builder4.AddContent(21, "Google Account Login");
                    }));
                    __builder3.AddAttribute(22, "ContentTemplate", (RenderFragment)((__builder4) =>
                    {
                        // This grid declares five rows: the intro text, the two step fieldsets,
                        // the Cancel Login button in row 4, and a final 1fr row that takes up the
                        // remaining height.
                        __builder4.OpenElement(23, "div");
                        __builder4.AddAttribute(24, "class", "ae-grid0");
                        __builder4.AddAttribute(25, "style", "grid-template-rows:auto auto auto auto 1fr;");
                        // Fixed user instructions. The wording states that a browser opens
                        // automatically and that the reference name can be changed after login;
                        // this method does neither, it only displays the text.
                        __builder4.AddMarkupContent(26, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>\r\n                            ");
                        __builder4.OpenElement(27, "fieldset");
                        // BrowserStepColor is concatenated straight into the background-color
                        // declaration. If it is null or empty, the declaration has no value and
                        // the browser ignores it, leaving the default background.
                        __builder4.AddAttribute(28, "style", "grid-row:2;grid-column:1;background-color:" + BrowserStepColor);
                        __builder4.AddMarkupContent(29, "<legend>1. Opening a Browser Window</legend>\r\n                                ");
                        // An inner two-row grid: the waiting message sits above the text box that
                        // shows the login address.
                        __builder4.OpenElement(30, "div");
                        __builder4.AddAttribute(31, "class", "ae-grid");
                        __builder4.AddAttribute(32, "style", "grid-template-rows:auto auto;");
                        __builder4.AddMarkupContent(33, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>\r\n                                    ");
                        __builder4.OpenElement(34, "div");
                        __builder4.AddAttribute(35, "style", "grid-row:2;");
                        // The login address text box is enabled or disabled through
                        // LoginUrlEnabled. Its Value, ValueChanged and ValueExpression together
                        // form a two-way binding on LoginUrl, so anything the user types there
                        // overwrites LoginUrl.
                        __builder4.OpenComponent<SfTextBox>(36);
                        __builder4.AddComponentParameter(37, "Enabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(LoginUrlEnabled));
                        __builder4.AddComponentParameter(38, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(LoginUrl));
                        // CreateInferredEventCallback wraps the setter lambda "LoginUrl =
                        // __value". The trailing LoginUrl argument only lets the compiler infer
                        // the string type. Because the callback is created with this as receiver,
                        // ComponentBase re-renders the page after the assignment, and the new
                        // value flows back into Value on the next render.
                        __builder4.AddComponentParameter(39, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => LoginUrl = __value, LoginUrl))));
                        // ValueExpression hands the text box an expression naming the bound
                        // member. Input components use it to identify the field, for example to
                        // attach validation messages; it does not affect the value itself.
                        __builder4.AddComponentParameter(40, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => LoginUrl)));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(41, "\r\n                            ");
                        __builder4.OpenElement(42, "fieldset");
                        // Second step. ReferenceNameStepColor colours it the same way
                        // BrowserStepColor colours the first, so the two steps can be highlighted
                        // independently.
                        __builder4.AddAttribute(43, "style", "grid-row:3;grid-column:1;background-color:" + ReferenceNameStepColor);
                        __builder4.AddMarkupContent(44, "<legend>2. Assigning a Reference Name</legend>\r\n                                ");
                        __builder4.OpenElement(45, "div");
                        __builder4.AddAttribute(46, "class", "ae-grid");
                        // The grid declares two columns, but the OK button further down sits in
                        // column 3. CSS grid then adds an implicit third column for it.
                        __builder4.AddAttribute(47, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
                        // The explanation spans both declared columns of row 1 so it sits above
                        // the label, the text box and the button.
                        __builder4.AddMarkupContent(48, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>\r\n                                    ");
                        __builder4.AddMarkupContent(49, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>\r\n                                    ");
                        __builder4.OpenElement(50, "div");
                        __builder4.AddAttribute(51, "style", "grid-row:2;grid-column:2;");
                        __builder4.OpenComponent<SfTextBox>(52);
                        // ReferenceNameEnabled lets the reference-name text box stay read-only
                        // until the class allows editing. The binding to ReferenceName is the same
                        // three-part pattern as the login address box.
                        __builder4.AddComponentParameter(53, "Enabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ReferenceNameEnabled));
                        __builder4.AddComponentParameter(54, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ReferenceName));
                        __builder4.AddComponentParameter(55, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => ReferenceName = __value, ReferenceName))));
                        __builder4.AddComponentParameter(56, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => ReferenceName)));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(57, "\r\n                                    ");
                        __builder4.OpenElement(58, "button");
                        __builder4.AddAttribute(59, "class", "btn btn-secondary ae-green");
                        __builder4.AddAttribute(60, "style", "grid-column:3; grid-row:2;");
                        // The OK button routes through OnAccountLoginClick with the action key
                        // "AccountLogin_LoginOK". Buttons on this page do not get handlers of
                        // their own; each one passes a string key to a shared handler. A key
                        // changed here must be changed in the handler too, or the click has no
                        // matching case there.
                        __builder4.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnAccountLoginClick("AccountLogin_LoginOK"))));
                        __builder4.AddMarkupContent(62, "\r\n                                        OK\r\n                                    ");
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(63, "\r\n                                ");
                        __builder4.OpenElement(64, "button");
                        __builder4.AddAttribute(65, "class", "btn btn-secondary ae-red");
                        __builder4.AddAttribute(66, "style", "grid-row:4;grid-column:1;justify-self:start;");
                        // Cancel Login uses the same handler with the key
                        // "AccountLogin_LoginCancel". It sits in grid row 4 of the outer login
                        // grid, outside both step fieldsets, so it stays visible whichever step is
                        // highlighted.
                        __builder4.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnAccountLoginClick("AccountLogin_LoginCancel"))));
                        __builder4.AddMarkupContent(68, "\r\n                                Cancel Login\r\n                            ");
                        __builder4.CloseElement();
                        // Closes the outer login grid div. The three CloseElement calls just
                        // before it closed the step 2 inner grid and the step 2 fieldset in
                        // nesting order.
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                }
                else
                {
                    // First item of the query branch. It is the only query item given Expanded
                    // true, so on entering this branch the accounts section opens and the other
                    // four use the accordion's default state.
                    __builder3.OpenComponent<AccordionItem>(69);
                    __builder3.AddComponentParameter(70, "Expanded", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddAttribute(71, "HeaderTemplate", (RenderFragment)((__builder4) =>
                    {
                        // The asterisk in "Accounts *" and in the other headers marks a required
                        // section; the footer explains it with the text "* required".
                        __builder4.AddContent(72, "Accounts *");
                    }));
                    __builder3.AddAttribute(73, "ContentTemplate", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenElement(74, "div");
                        __builder4.AddAttribute(75, "class", "ae-grid0");
                        __builder4.AddAttribute(76, "style", "grid-template-columns:1fr;");
                        __builder4.OpenElement(77, "fieldset");
                        __builder4.AddAttribute(78, "style", "grid-row:1;background-color:whitesmoke;");
                        __builder4.AddMarkupContent(79, "<legend><b>Login Account/Channel</b></legend>\r\n                                    ");
                        __builder4.OpenElement(80, "div");
                        __builder4.AddAttribute(81, "class", "ae-grid");
                        // Five column tracks are declared, but the delete and refresh buttons sit
                        // in columns 5 and 6. CSS grid adds an implicit sixth column for the
                        // refresh and cell-reference buttons.
                        __builder4.AddAttribute(82, "style", "grid-template-columns:auto auto 1fr auto auto;");
                        __builder4.OpenElement(83, "button");
                        __builder4.AddAttribute(84, "style", "grid-row:1;grid-column:1/span 4;");
                        __builder4.AddAttribute(85, "class", "ae-button-googlelogin");
                        __builder4.AddAttribute(86, "title", "add");
                        // The add-account button has no text content; its look comes from the
                        // ae-button-googlelogin class and its tooltip from the title attribute.
                        // Clicking it sends "Accounts_AddAccount" to OnButtonClick.
                        __builder4.AddAttribute(87, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnButtonClick("Accounts_AddAccount"))));
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(88, "\r\n\r\n                                        ");
                        __builder4.AddMarkupContent(89, "<div style=\"grid-row:2;grid-column:1;align-self:center;\">Account/Channel</div>\r\n                                        ");
                        __builder4.OpenElement(90, "div");
                        __builder4.AddAttribute(91, "style", "grid-row:2;grid-column:2/span 3;");
                        // The account picker is an SfDropDownList whose value and items are both
                        // plain strings, with AccountList as data source. AllowFiltering lets the
                        // user type to narrow the list, using the FilterType chosen by the enum
                        // cast.
                        __builder4.OpenComponent<SfDropDownList<string, string>>(92);
                        __builder4.AddComponentParameter(93, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<string>>((IEnumerable<string>)AccountList));
                        __builder4.AddComponentParameter(94, "AllowFiltering", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder4.AddComponentParameter(95, "FilterType", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<FilterType>((FilterType)2));
                        // PopupHeight caps the drop-down list at 250px. Longer account lists
                        // scroll inside the popup instead of stretching the page.
                        __builder4.AddComponentParameter(96, "PopupHeight", (object)"250px");
                        __builder4.AddComponentParameter(97, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SelectedAccount));
                        // SelectedAccount is two-way bound, so choosing an account updates it and
                        // causes a re-render through the same inferred callback pattern used by
                        // the text boxes.
                        __builder4.AddComponentParameter(98, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => SelectedAccount = __value, SelectedAccount))));
                        __builder4.AddComponentParameter(99, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => SelectedAccount)));
                        __builder4.AddAttribute(100, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            // DropDownListEvents attaches OnAccountSelect to the select event.
                            // This is separate from the ValueChanged binding above, so a selection
                            // reaches both SelectedAccount and OnAccountSelect. Any code that
                            // relies on the order of the two should check it.
                            __builder5.OpenComponent<DropDownListEvents<string, string>>(101);
                            __builder5.AddComponentParameter(102, "OnValueSelect", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<SelectEventArgs<string>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<SelectEventArgs<string>>((object)this, OnAccountSelect)));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(103, "\r\n                                    ");
                        __builder4.OpenElement(104, "button");
                        __builder4.AddAttribute(105, "style", "grid-row:2;grid-column:5;align-self: center;");
                        __builder4.AddAttribute(106, "class", "ae-button-delete");
                        __builder4.AddAttribute(107, "title", "delete");
                        // Delete acts on the account context through OnButtonClick with
                        // "Accounts_DeleteAccount". No account value is passed with the click, so
                        // the handler has to read SelectedAccount or AccountValue itself.
                        __builder4.AddAttribute(108, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnButtonClick("Accounts_DeleteAccount"))));
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(109, "\r\n                                    ");
                        __builder4.OpenElement(110, "button");
                        __builder4.AddAttribute(111, "style", "grid-row:2;grid-column:6;align-self: center;");
                        __builder4.AddAttribute(112, "class", "ae-button-refresh");
                        __builder4.AddAttribute(113, "title", "refresh");
                        // Refresh uses the same handler with "Accounts_RefreshAccount". Like
                        // delete, it passes only the key.
                        __builder4.AddAttribute(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnButtonClick("Accounts_RefreshAccount"))));
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(115, "\r\n\r\n                                    ");
                        // The "or value" row offers a typed alternative to picking from
                        // AccountList, placed under the drop-down in row 3.
                        __builder4.AddMarkupContent(116, "<div style=\"grid-row:3;grid-column:2;align-self:center;\">or value</div>\r\n                                    ");
                        __builder4.OpenElement(117, "div");
                        __builder4.AddAttribute(118, "style", "grid-row:3;grid-column:3/span 3;");
                        // Unlike the other text boxes, this one is bound one way. Value shows
                        // AccountValue, and typed text goes to OnAccountValueChanged instead of
                        // being assigned directly. AccountValue changes only if that handler
                        // assigns it; otherwise the next render puts the old value back.
                        __builder4.OpenComponent<SfTextBox>(119);
                        __builder4.AddComponentParameter(120, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(AccountValue));
                        __builder4.AddComponentParameter(121, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, OnAccountValueChanged)));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(122, "\r\n                                    ");
                        __builder4.OpenElement(123, "button");
                        __builder4.AddAttribute(124, "style", "grid-row:3;grid-column:6;");
                        __builder4.AddAttribute(125, "class", "ae-button-cellreference");
                        __builder4.AddAttribute(126, "title", "cell reference");
                        // The cell-reference button sends "Accounts_CellRef". The other buttons of
                        // this style further down send their own keys, either to OnButtonClick or
                        // to the section's own handler.
                        __builder4.AddAttribute(127, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnButtonClick("Accounts_CellRef"))));
                        __builder4.CloseElement();
                        // The three closes end, in order, the inner account grid, the "Login
                        // Account/Channel" fieldset and the single-column wrapper div of the
                        // accounts content.
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    // The Fields item has no Expanded parameter, so its open state follows the
                    // accordion's own default and user clicks.
                    __builder3.OpenComponent<AccordionItem>(128);
                    __builder3.AddAttribute(129, "HeaderTemplate", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(130, "Fields *");
                    }));
                    __builder3.AddAttribute(131, "ContentTemplate", (RenderFragment)((__builder4) =>
                    {
                        // The outer fields grid uses six column tracks: dimensions take columns 1
                        // to 3 and metrics take columns 4 to 6, with the delete buttons in the
                        // auto-sized tracks.
                        __builder4.OpenElement(132, "div");
                        __builder4.AddAttribute(133, "class", "ae-grid");
                        __builder4.AddAttribute(134, "style", "grid-template-columns:1fr auto auto 1fr auto auto;");
                        __builder4.OpenElement(135, "div");
                        __builder4.AddAttribute(136, "class", "ae-grid0");
                        // The report row is its own nested grid spanning all six columns, so its
                        // five tracks stay independent of the dimension and metric layout below.
                        __builder4.AddAttribute(137, "style", "grid-column:1/span 6;grid-template-columns:auto 1fr auto 1fr auto;");
                        __builder4.AddMarkupContent(138, "<div style=\"grid-column:1;align-self:center;\"><b>Report *</b></div>\r\n                                    ");
                        __builder4.OpenElement(139, "div");
                        __builder4.AddAttribute(140, "style", "grid-column:2/span 4;");
                        // The report picker binds to ReportDefinition objects from ReportList but
                        // stores only the selected item's Id as the string value in
                        // SelectedReport.
                        __builder4.OpenComponent<SfDropDownList<string, ReportDefinition>>(141);
                        __builder4.AddComponentParameter(142, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<ReportDefinition>>((IEnumerable<ReportDefinition>)ReportList));
                        __builder4.AddComponentParameter(143, "Height", (object)"200px");
                        __builder4.AddComponentParameter(144, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SelectedReport));
                        __builder4.AddComponentParameter(145, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => SelectedReport = __value, SelectedReport))));
                        __builder4.AddComponentParameter(146, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => SelectedReport)));
                        __builder4.AddAttribute(147, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<DropDownListFieldSettings>(148);
                            // GroupBy, Text and Value name properties of ReportDefinition as
                            // strings, so items are grouped under Category headers, shown by Name
                            // and identified by Id. Renaming one of those properties is not caught
                            // by the compiler, and the drop-down would then show or group the
                            // items wrongly.
                            __builder5.AddComponentParameter(149, "GroupBy", (object)"Category");
                            __builder5.AddComponentParameter(150, "Text", (object)"Name");
                            __builder5.AddComponentParameter(151, "Value", (object)"Id");
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        // The required-filter row is emitted only while ShowRequiredFilter is
                        // true. When it is false, the report grid holds just the report drop-down,
                        // and the binding to SelectedRequiredFilter leaves the tree with that
                        // block.
                        if (ShowRequiredFilter)
                        {
                            __builder4.OpenElement(152, "div");
                            __builder4.AddAttribute(153, "style", "grid-row:2;grid-column:2;");
                            // The required-filter picker reuses the ReportDefinition item type and
                            // the same Category/Name/Id field settings, but takes its items from
                            // RequiredFilterList and stores the chosen Id in
                            // SelectedRequiredFilter.
                            __builder4.OpenComponent<SfDropDownList<string, ReportDefinition>>(154);
                            __builder4.AddComponentParameter(155, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<ReportDefinition>>((IEnumerable<ReportDefinition>)RequiredFilterList));
                            __builder4.AddComponentParameter(156, "Height", (object)"200px");
                            __builder4.AddComponentParameter(157, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SelectedRequiredFilter));
                            __builder4.AddComponentParameter(158, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => SelectedRequiredFilter = __value, SelectedRequiredFilter))));
                            __builder4.AddComponentParameter(159, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => SelectedRequiredFilter)));
                            __builder4.AddAttribute(160, "ChildContent", (RenderFragment)((__builder5) =>
                            {
                                __builder5.OpenComponent<DropDownListFieldSettings>(161);
                                __builder5.AddComponentParameter(162, "GroupBy", (object)"Category");
                                __builder5.AddComponentParameter(163, "Text", (object)"Name");
                                __builder5.AddComponentParameter(164, "Value", (object)"Id");
                                __builder5.CloseComponent();
                            }));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(165, "\r\n                                        ");
                            // A typed value can be given in place of a list choice; it goes to
                            // RequiredFilterValue through the text box below.
                            __builder4.AddMarkupContent(166, "<div style=\"grid-row:2;grid-column:3;align-self:center;\">or value</div>\r\n                                        ");
                            __builder4.OpenElement(167, "div");
                            __builder4.AddAttribute(168, "style", "grid-row:2;grid-column:4;");
                            // The text box binds Value two ways, so typed text is written back to
                            // RequiredFilterValue.
                            __builder4.OpenComponent<SfTextBox>(169);
                            __builder4.AddComponentParameter(170, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(RequiredFilterValue));
                            __builder4.AddComponentParameter(717, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => RequiredFilterValue = __value, RequiredFilterValue))));
                            __builder4.AddComponentParameter(718, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => RequiredFilterValue)));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(171, "\r\n                                        ");
                            __builder4.OpenElement(172, "button");
                            __builder4.AddAttribute(173, "style", "grid-row:2;grid-column:5;");
                            __builder4.AddAttribute(174, "class", "ae-button-cellreference");
                            __builder4.AddAttribute(175, "title", "cell reference");
                            // The required-filter cell-reference button goes to OnFieldsClick with
                            // "FilterRequired_CellRef", the fields section's handler, not
                            // OnButtonClick.
                            __builder4.AddAttribute(176, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnFieldsClick("FilterRequired_CellRef"))));
                            __builder4.CloseElement();
                        }
                        // This CloseElement sits outside the ShowRequiredFilter block and closes
                        // the report grid opened at sequence 135, whichever branch ran. Moving it
                        // inside the block would leave that div unclosed whenever the flag is
                        // false.
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(177, "\r\n\r\n                                ");
                        __builder4.OpenElement(178, "div");
                        __builder4.AddAttribute(179, "style", "grid-row:2; grid-column:1/span 3;");
                        // The dimension picker has no Value binding, so a choice is not kept in a
                        // field by this method. It reaches the component only through the
                        // OnDimensionSelect and OnDimensionClosed events, and the placeholder "add
                        // dimension" shows whenever nothing is selected.
                        __builder4.OpenComponent<SfDropDownList<string, Item>>(180);
                        __builder4.AddComponentParameter(181, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Item>>((IEnumerable<Item>)DimensionOptions));
                        __builder4.AddComponentParameter(182, "AllowFiltering", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder4.AddComponentParameter(183, "PopupHeight", (object)"300px");
                        __builder4.AddComponentParameter(184, "Placeholder", (object)"add dimension");
                        __builder4.AddComponentParameter(185, "FilterType", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<FilterType>((FilterType)2));
                        __builder4.AddAttribute(186, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<DropDownListFieldSettings>(187);
                            // Field settings map each Item's Value property to the visible text
                            // and its Key property to the value, so dimensions are shown by Value
                            // and identified by Key.
                            __builder5.AddComponentParameter(188, "Text", (object)"Value");
                            __builder5.AddComponentParameter(189, "Value", (object)"Key");
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(190, "\r\n                                        ");
                            __builder5.OpenComponent<DropDownListEvents<string, Item>>(191);
                            // OnValueSelect fires when an entry is chosen and Closed fires when
                            // the popup closes. Both handlers are created with this as receiver,
                            // so the page re-renders after each.
                            __builder5.AddComponentParameter(192, "OnValueSelect", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<SelectEventArgs<Item>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<SelectEventArgs<Item>>((object)this, OnDimensionSelect)));
                            __builder5.AddComponentParameter(193, "Closed", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<ClosedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ClosedEventArgs>((object)this, OnDimensionClosed)));
                            __builder5.CloseComponent();
                        }));
                        // The reference capture stores the live drop-down in DimensionDropDown
                        // once it has rendered. Until then the field keeps its previous value, so
                        // handlers that run before this control is first rendered cannot rely on
                        // it.
                        __builder4.AddComponentReferenceCapture(194, (__value) =>
                        {
                            DimensionDropDown = (SfDropDownList<string, Item>)__value;
                        });
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(195, "\r\n\r\n                                ");
                        // Label row for the chosen dimensions. The drag hint describes the list
                        // box below, whose AllowDragAndDrop is turned on.
                        __builder4.AddMarkupContent(196, "<div style=\"grid-row:3;grid-column:1;\"><b>Dimensions</b></div>\r\n                                ");
                        __builder4.AddMarkupContent(197, "<div style=\"grid-row:3;grid-column:2;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>\r\n                                ");
                        __builder4.OpenElement(198, "button");
                        __builder4.AddAttribute(199, "style", "grid-row:3;grid-column:3; align-self: center;");
                        __builder4.AddAttribute(200, "class", "ae-button-delete");
                        __builder4.AddAttribute(201, "title", "delete");
                        // The delete button sends "FieldsDimensions_Delete" to OnFieldsClick. No
                        // item is passed, so the handler has to work out the target from
                        // SelectedDimensions or DimensionListBox.
                        __builder4.AddAttribute(202, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnFieldsClick("FieldsDimensions_Delete"))));
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(203, "\r\n                                ");
                        __builder4.OpenElement(204, "div");
                        __builder4.AddAttribute(205, "style", "grid-row:4; grid-column:1/span 3");
                        // The chosen dimensions appear in an SfListBox over DimensionList whose
                        // value type is string[], holding the Key of each selected Item. It uses
                        // the same Value-for-text and Key-for-value field mapping as the picker
                        // above.
                        __builder4.OpenComponent<SfListBox<string[], Item>>(206);
                        __builder4.AddComponentParameter(207, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Item>>((IEnumerable<Item>)DimensionList));
                        __builder4.AddComponentParameter(208, "Height", (object)"200px");
                        // AllowDragAndDrop lets the user reorder entries in place; the hint text
                        // above tells the user the order can be changed this way.
                        __builder4.AddComponentParameter(209, "AllowDragAndDrop", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        // SelectedDimensions is two-way bound as an array of keys, so selecting
                        // entries updates it and re-renders the page.
                        __builder4.AddComponentParameter(210, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(SelectedDimensions));
                        __builder4.AddComponentParameter(211, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string[]>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string[]>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string[]>((object)this, __value => SelectedDimensions = __value, SelectedDimensions))));
                        __builder4.AddComponentParameter(212, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string[]>>>((Expression<Func<string[]>>)(() => SelectedDimensions)));
                        __builder4.AddAttribute(213, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<ListBoxFieldSettings>(214);
                            __builder5.AddComponentParameter(215, "Text", (object)"Value");
                            __builder5.AddComponentParameter(216, "Value", (object)"Key");
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(217, "\r\n                                        ");
                            // ListBoxSelectionSettings fixes the selection mode through an enum
                            // cast. The same setting is repeated on the metrics, filter rules and
                            // sort rules list boxes.
                            __builder5.OpenComponent<ListBoxSelectionSettings>(218);
                            __builder5.AddComponentParameter(219, "Mode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<SelectionMode>((SelectionMode)0));
                            __builder5.CloseComponent();
                        }));
                        // DimensionListBox receives the list box instance after render, in the
                        // same way as DimensionDropDown.
                        __builder4.AddComponentReferenceCapture(220, (__value) =>
                        {
                            DimensionListBox = (SfListBox<string[], Item>)__value;
                        });
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(221, "\r\n\r\n                                ");
                        __builder4.OpenElement(222, "div");
                        __builder4.AddAttribute(223, "style", "grid-row:2; grid-column:4/span 3;");
                        // The metric picker mirrors the dimension picker: MetricOptions as source,
                        // no Value binding, the "add metric" placeholder, and the OnMetricSelect
                        // and OnMetricClosed event handlers.
                        __builder4.OpenComponent<SfDropDownList<string, Item>>(224);
                        __builder4.AddComponentParameter(225, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Item>>((IEnumerable<Item>)MetricOptions));
                        __builder4.AddComponentParameter(226, "AllowFiltering", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder4.AddComponentParameter(227, "PopupHeight", (object)"300px");
                        __builder4.AddComponentParameter(228, "Placeholder", (object)"add metric");
                        __builder4.AddComponentParameter(229, "FilterType", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<FilterType>((FilterType)2));
                        __builder4.AddAttribute(230, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<DropDownListFieldSettings>(231);
                            __builder5.AddComponentParameter(232, "Text", (object)"Value");
                            __builder5.AddComponentParameter(233, "Value", (object)"Key");
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(234, "\r\n                                        ");
                            __builder5.OpenComponent<DropDownListEvents<string, Item>>(235);
                            __builder5.AddComponentParameter(236, "OnValueSelect", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<SelectEventArgs<Item>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<SelectEventArgs<Item>>((object)this, OnMetricSelect)));
                            __builder5.AddComponentParameter(237, "Closed", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<ClosedEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ClosedEventArgs>((object)this, OnMetricClosed)));
                            __builder5.CloseComponent();
                        }));
                        // MetricDropDown captures the metric picker after render.
                        __builder4.AddComponentReferenceCapture(238, (__value) =>
                        {
                            MetricDropDown = (SfDropDownList<string, Item>)__value;
                        });
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(239, "\r\n\r\n                                ");
                        // "Metrics *" is marked required while "Dimensions" is not, matching the
                        // asterisk rule explained in the footer.
                        __builder4.AddMarkupContent(240, "<div style=\"grid-row:3;grid-column:4;\"><b>Metrics *</b></div>\r\n                                ");
                        __builder4.AddMarkupContent(241, "<div style=\"grid-row:3;grid-column:5;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>\r\n                                ");
                        __builder4.OpenElement(242, "button");
                        __builder4.AddAttribute(243, "style", "grid-row:3;grid-column:6; align-self: center;");
                        __builder4.AddAttribute(244, "class", "ae-button-delete");
                        __builder4.AddAttribute(245, "title", "delete");
                        // The metrics delete button sends "FieldsMetrics_Delete" to the same
                        // OnFieldsClick handler as the dimension delete button; only the key tells
                        // them apart.
                        __builder4.AddAttribute(246, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnFieldsClick("FieldsMetrics_Delete"))));
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(247, "\r\n                                ");
                        __builder4.OpenElement(248, "div");
                        __builder4.AddAttribute(249, "style", "grid-row:4;grid-column:4/span 3;");
                        // The metrics list box mirrors the dimension list box, with MetricList as
                        // source and SelectedMetrics holding the selected keys.
                        __builder4.OpenComponent<SfListBox<string[], Item>>(250);
                        __builder4.AddComponentParameter(251, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Item>>((IEnumerable<Item>)MetricList));
                        __builder4.AddComponentParameter(252, "Height", (object)"200px");
                        __builder4.AddComponentParameter(253, "AllowDragAndDrop", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder4.AddComponentParameter(254, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(SelectedMetrics));
                        __builder4.AddComponentParameter(255, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string[]>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string[]>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string[]>((object)this, __value => SelectedMetrics = __value, SelectedMetrics))));
                        __builder4.AddComponentParameter(256, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string[]>>>((Expression<Func<string[]>>)(() => SelectedMetrics)));
                        __builder4.AddAttribute(257, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<ListBoxFieldSettings>(258);
                            __builder5.AddComponentParameter(259, "Text", (object)"Value");
                            __builder5.AddComponentParameter(260, "Value", (object)"Key");
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(261, "\r\n                                        ");
                            __builder5.OpenComponent<ListBoxSelectionSettings>(262);
                            __builder5.AddComponentParameter(263, "Mode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<SelectionMode>((SelectionMode)0));
                            __builder5.CloseComponent();
                        }));
                        // MetricListBox captures the metrics list box after render.
                        __builder4.AddComponentReferenceCapture(264, (__value) =>
                        {
                            MetricListBox = (SfListBox<string[], Item>)__value;
                        });
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        // Closes the outer six-column fields grid opened at sequence 132.
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    // The Dates item holds an SfTab with two tabs: a preset range and an explicit
                    // date range.
                    __builder3.OpenComponent<AccordionItem>(265);
                    __builder3.AddAttribute(266, "HeaderTemplate", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(267, "Dates *");
                    }));
                    __builder3.AddAttribute(268, "ContentTemplate", (RenderFragment)((__builder4) =>
                    {
                        // DateTabIndex is two-way bound to the selected tab, and the index follows
                        // the order in which TabItem components are emitted: 0 for "Preset Range",
                        // 1 for "Date Range". Inserting a tab before either one shifts those
                        // indices.
                        __builder4.OpenComponent<SfTab>(269);
                        __builder4.AddComponentParameter(270, "SelectedItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(DateTabIndex));
                        __builder4.AddComponentParameter(271, "SelectedItemChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int>((object)this, __value => DateTabIndex = __value, DateTabIndex))));
                        __builder4.AddAttribute(272, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<TabItems>(273);
                            __builder5.AddAttribute(274, "ChildContent", (RenderFragment)((__builder6) =>
                            {
                                // The first tab, "Preset Range", contains the fresh-data checkbox
                                // and the preset drop-down.
                                __builder6.OpenComponent<TabItem>(275);
                                __builder6.AddAttribute(276, "HeaderTemplate", (RenderFragment)((__builder7) =>
                                {
                                    __builder7.AddContent(277, "Preset Range");
                                }));
                                __builder6.AddAttribute(278, "ContentTemplate", (RenderFragment)((__builder7) =>
                                {
                                    __builder7.OpenElement(279, "div");
                                    __builder7.AddAttribute(280, "class", "ae-grid");
                                    __builder7.AddAttribute(281, "style", "grid-template-columns:1fr;");
                                    __builder7.OpenElement(282, "div");
                                    __builder7.AddAttribute(283, "style", "grid-row:1;");
                                    // The checkbox is built by a helper that takes the builder,
                                    // then pairs each sequence number with one argument: the label
                                    // text, the current IncludeFreshData, a callback that writes
                                    // the new bool back, and an expression naming the field. Seven
                                    // sequence numbers are used in this one call.
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfCheckBox_0<bool>(__builder7, 284, 285, "Include Fresh Data (subject to change)", 286, IncludeFreshData, 287, EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, __value => IncludeFreshData = __value, IncludeFreshData)), 288, (Expression<Func<bool>>)(() => IncludeFreshData));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(289, "\r\n                                                ");
                                    __builder7.OpenElement(290, "div");
                                    __builder7.AddAttribute(291, "class", "ae-grid0");
                                    __builder7.AddAttribute(292, "style", "grid-row:2;grid-template-columns:auto 1fr;");
                                    __builder7.AddMarkupContent(293, "<div style=\"grid-column:1;\">Preset</div>\r\n                                                    ");
                                    __builder7.OpenElement(294, "div");
                                    __builder7.AddAttribute(295, "style", "grid-column: 2;");
                                    // The preset picker lists the plain strings in PresetList and
                                    // keeps the chosen string in SelectedPreset.
                                    __builder7.OpenComponent<SfDropDownList<string, string>>(296);
                                    __builder7.AddComponentParameter(297, "PopupHeight", (object)"300px");
                                    __builder7.AddComponentParameter(298, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<string>>((IEnumerable<string>)PresetList));
                                    __builder7.AddComponentParameter(299, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SelectedPreset));
                                    __builder7.AddComponentParameter(300, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => SelectedPreset = __value, SelectedPreset))));
                                    __builder7.AddComponentParameter(301, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => SelectedPreset)));
                                    __builder7.CloseComponent();
                                    __builder7.CloseElement();
                                    __builder7.CloseElement();
                                    __builder7.CloseElement();
                                }));
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(302, "\r\n                                    ");
                                // The second tab, "Date Range", combines optional start, duration
                                // and end rows, each with its own checkbox.
                                __builder6.OpenComponent<TabItem>(303);
                                __builder6.AddAttribute(304, "HeaderTemplate", (RenderFragment)((__builder7) =>
                                {
                                    __builder7.AddContent(305, "Date Range");
                                }));
                                __builder6.AddAttribute(306, "ContentTemplate", (RenderFragment)((__builder7) =>
                                {
                                    __builder7.OpenElement(307, "div");
                                    __builder7.AddAttribute(308, "class", "ae-grid");
                                    __builder7.AddAttribute(309, "style", "grid-template-columns:1fr;");
                                    __builder7.OpenElement(310, "div");
                                    __builder7.AddAttribute(311, "style", "grid-row:1;");
                                    // This checkbox is bound to the same IncludeFreshData as the
                                    // one on the preset tab, so ticking it in one tab shows the
                                    // same state in the other.
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfCheckBox_1<bool>(__builder7, 312, 313, "Include Fresh Data (subject to change)", 314, IncludeFreshData, 315, EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, __value => IncludeFreshData = __value, IncludeFreshData)), 316, (Expression<Func<bool>>)(() => IncludeFreshData));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(317, "\r\n                                                ");
                                    __builder7.OpenElement(318, "div");
                                    __builder7.AddAttribute(319, "class", "ae-grid0");
                                    // The three-row grid holds the start row, the duration row and
                                    // the end row. Each row pairs a checkbox in column 1 with its
                                    // inputs in columns 2 and 3.
                                    __builder7.AddAttribute(320, "style", "grid-row:2;grid-template-columns:auto auto 1fr; grid-template-rows:auto auto auto;");
                                    __builder7.OpenElement(321, "div");
                                    __builder7.AddAttribute(322, "style", "grid-row:1; grid-column:1;");
                                    // UseStart turns the start row on or off. The controls in the
                                    // start fieldset are still rendered and editable when it is
                                    // off, so code reading StartMode, StartDate, StartOf or
                                    // StartValue has to check UseStart itself.
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfCheckBox_2<bool>(__builder7, 323, 324, "Start", 325, UseStart, 326, EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, __value => UseStart = __value, UseStart)), 327, (Expression<Func<bool>>)(() => UseStart));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(328, "\r\n                                                    ");
                                    __builder7.OpenElement(329, "fieldset");
                                    __builder7.AddAttribute(330, "style", "grid-row:1; grid-column: 2 / span 2;background-color:whitesmoke;");
                                    __builder7.OpenElement(331, "div");
                                    __builder7.AddAttribute(332, "class", "ae-grid");
                                    __builder7.AddAttribute(333, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto auto;");
                                    __builder7.OpenElement(334, "div");
                                    __builder7.AddAttribute(335, "style", "grid-row:1; grid-column: 1; align-self:center;");
                                    // The three start radio buttons pass the same "rbDateStart"
                                    // string, distinct strings "startdate", "startat" and
                                    // "startvalue", and one shared StartMode binding. Picking a
                                    // button therefore writes one of those three strings into
                                    // StartMode; code that switches on StartMode must use exactly
                                    // these strings.
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfRadioButton_3<string>(__builder7, 336, 337, "Start on", 338, "rbDateStart", 339, "startdate", 340, StartMode, 341, EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => StartMode = __value, StartMode)), 342, (Expression<Func<string>>)(() => StartMode));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(343, "\r\n                                                            ");
                                    __builder7.OpenElement(344, "div");
                                    __builder7.AddAttribute(345, "style", "grid-row:1; grid-column: 2/span 2;");
                                    // The start date picker shows StartDate using the DateFormat
                                    // string. StartDate is a non-nullable DateTime, so the picker
                                    // always has some date to bind to.
                                    __builder7.OpenComponent<SfDateTimePicker<DateTime>>(346);
                                    __builder7.AddComponentParameter(347, "Format", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DateFormat));
                                    __builder7.AddComponentParameter(348, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime>(StartDate));
                                    __builder7.AddComponentParameter(349, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<DateTime>((object)this, __value => StartDate = __value, StartDate))));
                                    __builder7.AddComponentParameter(350, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<DateTime>>>((Expression<Func<DateTime>>)(() => StartDate)));
                                    __builder7.CloseComponent();
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(351, "\r\n                                                            ");
                                    __builder7.OpenElement(352, "div");
                                    __builder7.AddAttribute(353, "style", "grid-row:2; grid-column: 1; align-self:center;");
                                    // The "Start of" option stores "startat" in StartMode; the
                                    // period it refers to comes from StartOf in the drop-down next
                                    // to it.
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfRadioButton_4<string>(__builder7, 354, 355, "Start of", 356, "rbDateStart", 357, "startat", 358, StartMode, 359, EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => StartMode = __value, StartMode)), 360, (Expression<Func<string>>)(() => StartMode));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(361, "\r\n                                                            ");
                                    __builder7.OpenElement(362, "div");
                                    __builder7.AddAttribute(363, "style", "grid-row:2; grid-column: 2/span 2;");
                                    __builder7.OpenComponent<SfDropDownList<string, string>>(364);
                                    // StartOf holds one string chosen from StartOfOptions.
                                    __builder7.AddComponentParameter(365, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<string>>((IEnumerable<string>)StartOfOptions));
                                    __builder7.AddComponentParameter(366, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(StartOf));
                                    __builder7.AddComponentParameter(367, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => StartOf = __value, StartOf))));
                                    __builder7.AddComponentParameter(368, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => StartOf)));
                                    __builder7.CloseComponent();
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(369, "\r\n                                                            ");
                                    __builder7.OpenElement(370, "div");
                                    __builder7.AddAttribute(371, "style", "grid-row:3; grid-column: 1; align-self:center;");
                                    // The "Value" option stores "startvalue" in StartMode and
                                    // pairs with the free-text StartValue box.
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfRadioButton_5<string>(__builder7, 372, 373, "Value", 374, "rbDateStart", 375, "startvalue", 376, StartMode, 377, EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => StartMode = __value, StartMode)), 378, (Expression<Func<string>>)(() => StartMode));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(379, "\r\n                                                            ");
                                    __builder7.OpenElement(380, "div");
                                    __builder7.AddAttribute(381, "style", "grid-row:3; grid-column: 2;");
                                    // StartValue is free text bound two ways; this method does no
                                    // parsing or date checking on it.
                                    __builder7.OpenComponent<SfTextBox>(382);
                                    __builder7.AddComponentParameter(383, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(StartValue));
                                    __builder7.AddComponentParameter(384, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => StartValue = __value, StartValue))));
                                    __builder7.AddComponentParameter(385, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => StartValue)));
                                    __builder7.CloseComponent();
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(386, "\r\n                                                            ");
                                    __builder7.OpenElement(387, "button");
                                    __builder7.AddAttribute(388, "style", "grid-row:3; grid-column:3;");
                                    __builder7.AddAttribute(389, "class", "ae-button-cellreference");
                                    __builder7.AddAttribute(390, "title", "cell reference");
                                    // The start value cell-reference button uses OnButtonClick
                                    // with "TextDates_StartValue_CellRef". The Dates section has
                                    // no handler of its own, unlike Fields, Filters and Sort.
                                    __builder7.AddAttribute(391, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnButtonClick("TextDates_StartValue_CellRef"))));
                                    __builder7.CloseElement();
                                    __builder7.CloseElement();
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(392, "\r\n\r\n                                                    ");
                                    __builder7.OpenElement(393, "div");
                                    __builder7.AddAttribute(394, "style", "grid-row:2; grid-column:1;");
                                    // UseDuration turns the duration row on or off. Like UseStart,
                                    // it does not disable the inputs next to it.
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfCheckBox_6<bool>(__builder7, 395, 396, "Duration", 397, UseDuration, 398, EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, __value => UseDuration = __value, UseDuration)), 399, (Expression<Func<bool>>)(() => UseDuration));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(400, "\r\n                                                    ");
                                    __builder7.OpenElement(401, "div");
                                    __builder7.AddAttribute(402, "style", "grid-row:2; grid-column: 2;");
                                    __builder7.OpenComponent<SfTextBox>(403);
                                    // Duration is bound as text, so a number typed here reaches
                                    // the component as a string. It is read together with the unit
                                    // chosen in DurationUnit.
                                    __builder7.AddComponentParameter(404, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Duration));
                                    __builder7.AddComponentParameter(405, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => Duration = __value, Duration))));
                                    __builder7.AddComponentParameter(406, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => Duration)));
                                    __builder7.CloseComponent();
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(407, "\r\n                                                    ");
                                    __builder7.OpenElement(408, "div");
                                    __builder7.AddAttribute(409, "style", "grid-row:2; grid-column: 3;");
                                    // DurationUnit holds one string chosen from DurationUnits.
                                    __builder7.OpenComponent<SfDropDownList<string, string>>(410);
                                    __builder7.AddComponentParameter(411, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<string>>((IEnumerable<string>)DurationUnits));
                                    __builder7.AddComponentParameter(412, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DurationUnit));
                                    __builder7.AddComponentParameter(413, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => DurationUnit = __value, DurationUnit))));
                                    __builder7.AddComponentParameter(414, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => DurationUnit)));
                                    __builder7.CloseComponent();
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(415, "\r\n\r\n                                                    ");
                                    __builder7.OpenElement(416, "div");
                                    __builder7.AddAttribute(417, "style", "grid-row:3; grid-column:1;");
                                    // UseEnd controls the end row in the same way UseStart
                                    // controls the start row.
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfCheckBox_7<bool>(__builder7, 418, 419, "End", 420, UseEnd, 421, EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, __value => UseEnd = __value, UseEnd)), 422, (Expression<Func<bool>>)(() => UseEnd));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(423, "\r\n                                                    ");
                                    __builder7.OpenElement(424, "fieldset");
                                    __builder7.AddAttribute(425, "style", "grid-row:3; grid-column: 2 / span 2;background-color:whitesmoke;");
                                    __builder7.OpenElement(426, "div");
                                    __builder7.AddAttribute(427, "class", "ae-grid");
                                    __builder7.AddAttribute(428, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto auto;");
                                    __builder7.OpenElement(429, "div");
                                    __builder7.AddAttribute(430, "style", "grid-row:1; grid-column: 1; align-self:center;");
                                    // The end radio buttons repeat the start pattern with the
                                    // shared "rbDateEnd" string and the values "enddate", "endat"
                                    // and "endvalue", all bound to EndMode. Using a group string
                                    // distinct from the start group keeps the two sets of buttons
                                    // independent.
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfRadioButton_8<string>(__builder7, 431, 432, "End on", 433, "rbDateEnd", 434, "enddate", 435, EndMode, 436, EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => EndMode = __value, EndMode)), 437, (Expression<Func<string>>)(() => EndMode));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(438, "\r\n                                                            ");
                                    __builder7.OpenElement(439, "div");
                                    __builder7.AddAttribute(440, "style", "grid-row:1; grid-column: 2/span 2;");
                                    // The end date picker uses the same DateFormat as the start
                                    // picker, so both dates are shown in one format.
                                    __builder7.OpenComponent<SfDateTimePicker<DateTime>>(441);
                                    __builder7.AddComponentParameter(442, "Format", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DateFormat));
                                    __builder7.AddComponentParameter(443, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime>(EndDate));
                                    __builder7.AddComponentParameter(444, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<DateTime>((object)this, __value => EndDate = __value, EndDate))));
                                    __builder7.AddComponentParameter(445, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<DateTime>>>((Expression<Func<DateTime>>)(() => EndDate)));
                                    __builder7.CloseComponent();
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(446, "\r\n                                                            ");
                                    __builder7.OpenElement(447, "div");
                                    __builder7.AddAttribute(448, "style", "grid-row:2; grid-column: 1; align-self:center;");
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfRadioButton_9<string>(__builder7, 449, 450, "End of", 451, "rbDateEnd", 452, "endat", 453, EndMode, 454, EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => EndMode = __value, EndMode)), 455, (Expression<Func<string>>)(() => EndMode));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(456, "\r\n                                                            ");
                                    __builder7.OpenElement(457, "div");
                                    __builder7.AddAttribute(458, "style", "grid-row:2; grid-column: 2/span 2;");
                                    __builder7.OpenComponent<SfDropDownList<string, string>>(459);
                                    // EndOf holds one string chosen from EndOfOptions, which is a
                                    // separate list from StartOfOptions.
                                    __builder7.AddComponentParameter(460, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<string>>((IEnumerable<string>)EndOfOptions));
                                    __builder7.AddComponentParameter(461, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(EndOf));
                                    __builder7.AddComponentParameter(462, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => EndOf = __value, EndOf))));
                                    __builder7.AddComponentParameter(463, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => EndOf)));
                                    __builder7.CloseComponent();
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(464, "\r\n                                                            ");
                                    __builder7.OpenElement(465, "div");
                                    __builder7.AddAttribute(466, "style", "grid-row:3; grid-column: 1; align-self:center;");
                                    __Blazor.PririTia.zaldeTix.Reports.TypeInference.CreateSfRadioButton_10<string>(__builder7, 467, 468, "Value", 469, "rbDateEnd", 470, "endvalue", 471, EndMode, 472, EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => EndMode = __value, EndMode)), 473, (Expression<Func<string>>)(() => EndMode));
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(474, "\r\n                                                            ");
                                    __builder7.OpenElement(475, "div");
                                    __builder7.AddAttribute(476, "style", "grid-row:3; grid-column: 2;");
                                    __builder7.OpenComponent<SfTextBox>(477);
                                    // EndValue is free text, bound two ways like StartValue.
                                    __builder7.AddComponentParameter(478, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(EndValue));
                                    __builder7.AddComponentParameter(479, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => EndValue = __value, EndValue))));
                                    __builder7.AddComponentParameter(480, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => EndValue)));
                                    __builder7.CloseComponent();
                                    __builder7.CloseElement();
                                    __builder7.AddMarkupContent(481, "\r\n                                                            ");
                                    __builder7.OpenElement(482, "button");
                                    __builder7.AddAttribute(483, "style", "grid-row:3; grid-column:3;");
                                    __builder7.AddAttribute(484, "class", "ae-button-cellreference");
                                    __builder7.AddAttribute(485, "title", "cell reference");
                                    // The end value cell-reference button sends
                                    // "TextDates_EndValue_CellRef" to OnButtonClick.
                                    __builder7.AddAttribute(486, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnButtonClick("TextDates_EndValue_CellRef"))));
                                    __builder7.CloseElement();
                                    // These five closes end, in order, the end fieldset's inner
                                    // grid, the end fieldset, the three-row date grid, the tab's
                                    // outer grid, and the tab content itself.
                                    __builder7.CloseElement();
                                    __builder7.CloseElement();
                                    __builder7.CloseElement();
                                    __builder7.CloseElement();
                                }));
                                __builder6.CloseComponent();
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    // The Filters item builds filter rules from a filter field, a criteria choice
                    // and a value, and lists the rules already added.
                    __builder3.OpenComponent<AccordionItem>(487);
                    __builder3.AddAttribute(488, "HeaderTemplate", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(489, "Filters");
                    }));
                    __builder3.AddAttribute(490, "ContentTemplate", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenElement(491, "div");
                        __builder4.AddAttribute(492, "class", "ae-grid");
                        __builder4.AddAttribute(493, "style", "grid-template-columns:1fr auto auto; grid-template-rows:auto;");
                        __builder4.OpenElement(494, "fieldset");
                        __builder4.AddAttribute(495, "style", "grid-row:1;grid-column:1/span 3;background-color:whitesmoke;");
                        __builder4.AddMarkupContent(496, "<legend><b>Add Filter</b></legend>\r\n                                    ");
                        __builder4.OpenElement(497, "div");
                        __builder4.AddAttribute(498, "class", "ae-grid");
                        __builder4.AddAttribute(499, "style", "grid-template-columns:1fr; grid-template-rows:auto;");
                        __builder4.OpenElement(500, "div");
                        __builder4.AddAttribute(501, "class", "ae-grid0");
                        __builder4.AddAttribute(502, "style", "grid-row:1;grid-template-columns:auto 1fr;");
                        __builder4.AddMarkupContent(503, "<div style=\"grid-column:1;align-self:center;\">Filter</div>\r\n                                            ");
                        __builder4.OpenElement(504, "div");
                        __builder4.AddAttribute(505, "style", "grid-column:2;align-self:center;");
                        // The filter field picker binds Item objects from FilterOptions but stores
                        // the selected Key in SelectedFilter. Its field settings list Value before
                        // Text, but they map the same properties as the other Item pickers.
                        __builder4.OpenComponent<SfDropDownList<string, Item>>(506);
                        __builder4.AddComponentParameter(507, "PopupHeight", (object)"300px");
                        __builder4.AddComponentParameter(508, "AllowFiltering", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder4.AddComponentParameter(509, "FilterType", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<FilterType>((FilterType)2));
                        __builder4.AddComponentParameter(510, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Item>>((IEnumerable<Item>)FilterOptions));
                        __builder4.AddComponentParameter(511, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SelectedFilter));
                        __builder4.AddComponentParameter(512, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => SelectedFilter = __value, SelectedFilter))));
                        __builder4.AddComponentParameter(513, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => SelectedFilter)));
                        __builder4.AddAttribute(514, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<DropDownListFieldSettings>(515);
                            __builder5.AddComponentParameter(516, "Value", (object)"Key");
                            __builder5.AddComponentParameter(517, "Text", (object)"Value");
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(518, "\r\n                                        ");
                        __builder4.OpenElement(519, "div");
                        __builder4.AddAttribute(520, "class", "ae-grid0");
                        __builder4.AddAttribute(521, "style", "grid-row:2;grid-template-columns:auto 1fr;");
                        __builder4.AddMarkupContent(522, "<div style=\"grid-column:1;align-self:center;\">Criteria</div>\r\n                                            ");
                        __builder4.OpenElement(523, "div");
                        __builder4.AddAttribute(524, "style", "grid-column:2;align-self:center;");
                        __builder4.OpenComponent<SfDropDownList<string, string>>(525);
                        // SelectedCriteria is chosen from the plain strings in CriteriaList; the
                        // placeholder shows only when nothing is chosen.
                        __builder4.AddComponentParameter(526, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<string>>((IEnumerable<string>)CriteriaList));
                        __builder4.AddComponentParameter(527, "PopupHeight", (object)"300px");
                        __builder4.AddComponentParameter(528, "Placeholder", (object)"e.g. criteria");
                        __builder4.AddComponentParameter(529, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SelectedCriteria));
                        __builder4.AddComponentParameter(530, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => SelectedCriteria = __value, SelectedCriteria))));
                        __builder4.AddComponentParameter(531, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => SelectedCriteria)));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(532, "\r\n                                        ");
                        __builder4.OpenElement(533, "div");
                        __builder4.AddAttribute(534, "class", "ae-grid0");
                        __builder4.AddAttribute(535, "style", "grid-row:3;grid-template-columns:auto 1fr auto;");
                        __builder4.AddMarkupContent(536, "<div style=\"grid-column:1;align-self:center;\">Value</div>\r\n                                            \r\n                                                ");
                        __builder4.OpenElement(537, "div");
                        __builder4.AddAttribute(538, "style", "grid-column:2;");
                        __builder4.OpenComponent<SfTextBox>(539);
                        // FilterValue holds the typed comparison value as text; this method does
                        // not convert it.
                        __builder4.AddComponentParameter(540, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(FilterValue));
                        __builder4.AddComponentParameter(541, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => FilterValue = __value, FilterValue))));
                        __builder4.AddComponentParameter(542, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => FilterValue)));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(543, "\r\n                                            \r\n                                            ");
                        __builder4.OpenElement(544, "button");
                        __builder4.AddAttribute(545, "class", "btn btn-secondary ae-green");
                        __builder4.AddAttribute(546, "style", "grid-column:3;");
                        // Add sends "ButtonFilterAdd_Click" to OnFiltersClick. The handler has to
                        // read SelectedFilter, SelectedCriteria and FilterValue itself, since the
                        // click passes only the key.
                        __builder4.AddAttribute(547, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnFiltersClick("ButtonFilterAdd_Click"))));
                        __builder4.AddMarkupContent(548, "\r\n                                                Add\r\n                                            ");
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(549, "\r\n                                        ");
                        __builder4.OpenElement(550, "div");
                        __builder4.AddAttribute(551, "class", "ae-text-green");
                        __builder4.AddAttribute(552, "style", "grid-row:4;");
                        // FilterHint is added with AddContent, so it is encoded text in green
                        // under the inputs.
                        __builder4.AddContent(553, FilterHint);
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(554, "\r\n                                        ");
                        __builder4.OpenElement(555, "div");
                        __builder4.AddAttribute(556, "class", "ae-text-green");
                        __builder4.AddAttribute(557, "style", "grid-row:5;");
                        // FilterDescription follows in row 5 and is encoded the same way.
                        __builder4.AddContent(558, FilterDescription);
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(559, "\r\n\r\n                                ");
                        __builder4.AddMarkupContent(560, "<div style=\"grid-row:2;\"><b>Filter Rules</b></div>\r\n                                ");
                        __builder4.AddMarkupContent(561, "<div style=\"grid-row:2;grid-column:2;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>\r\n                                ");
                        __builder4.OpenElement(562, "button");
                        __builder4.AddAttribute(563, "style", "grid-row:2; grid-column: 3; align-self: center;");
                        __builder4.AddAttribute(564, "class", "ae-button-delete");
                        __builder4.AddAttribute(565, "title", "delete");
                        // The rule delete button sends "FilterRuleDelete" to OnFiltersClick; the
                        // selected rules are available in SelectedFilterRules.
                        __builder4.AddAttribute(566, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnFiltersClick("FilterRuleDelete"))));
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(567, "\r\n\r\n                                ");
                        __builder4.OpenElement(568, "div");
                        __builder4.AddAttribute(569, "style", "grid-row:3;grid-column:1/span 3;");
                        // FilterRules is a list of plain strings, so this list box needs no field
                        // settings: each string serves as both the text and the value.
                        // SelectedFilterRules holds the selected strings, and two identical rule
                        // strings would be hard to tell apart.
                        __builder4.OpenComponent<SfListBox<string[], string>>(570);
                        __builder4.AddComponentParameter(571, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<string>>((IEnumerable<string>)FilterRules));
                        __builder4.AddComponentParameter(572, "Height", (object)"150px");
                        __builder4.AddComponentParameter(573, "AllowDragAndDrop", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder4.AddComponentParameter(574, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(SelectedFilterRules));
                        __builder4.AddComponentParameter(575, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string[]>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string[]>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string[]>((object)this, __value => SelectedFilterRules = __value, SelectedFilterRules))));
                        __builder4.AddComponentParameter(576, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string[]>>>((Expression<Func<string[]>>)(() => SelectedFilterRules)));
                        __builder4.AddAttribute(577, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<ListBoxSelectionSettings>(578);
                            __builder5.AddComponentParameter(579, "Mode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<SelectionMode>((SelectionMode)0));
                            __builder5.CloseComponent();
                        }));
                        // FilterRuleListBox captures the rule list box after render.
                        __builder4.AddComponentReferenceCapture(580, (__value) =>
                        {
                            FilterRuleListBox = (SfListBox<string[], string>)__value;
                        });
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(581, "\r\n\r\n                                ");
                        __builder4.OpenElement(582, "div");
                        __builder4.AddAttribute(583, "class", "ae-grid0");
                        // This row spans all three columns of the filters grid and has its own
                        // three tracks for the label, the raw filter box and the cell-reference
                        // button.
                        __builder4.AddAttribute(584, "style", "grid-row:4;grid-column:1/span 3;grid-template-columns:auto 1fr auto; grid-template-rows:auto;");
                        __builder4.AddMarkupContent(585, "<div style=\"grid-column:1;align-self:center;\">or value</div>\r\n                                    ");
                        __builder4.OpenElement(586, "div");
                        __builder4.AddAttribute(587, "style", "grid-column: 2;");
                        __builder4.OpenComponent<SfTextBox>(588);
                        __builder4.AddComponentParameter(589, "Placeholder", (object)"e.g. raw API filter expression");
                        // RawFilter takes a typed filter expression as an alternative to the rule
                        // list, bound two ways like the other text boxes.
                        __builder4.AddComponentParameter(590, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(RawFilter));
                        __builder4.AddComponentParameter(591, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => RawFilter = __value, RawFilter))));
                        __builder4.AddComponentParameter(592, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => RawFilter)));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(593, "\r\n                                    ");
                        __builder4.OpenElement(594, "button");
                        __builder4.AddAttribute(595, "style", "grid-column:3;");
                        __builder4.AddAttribute(596, "class", "ae-button-cellreference");
                        __builder4.AddAttribute(597, "title", "cell reference");
                        // The raw filter cell-reference button sends "TextFilterRawValue_CellRef"
                        // to OnFiltersClick.
                        __builder4.AddAttribute(598, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnFiltersClick("TextFilterRawValue_CellRef"))));
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    // The Sort / Count item builds sort rules from a column and a sort type, and
                    // holds the row limit.
                    __builder3.OpenComponent<AccordionItem>(599);
                    __builder3.AddAttribute(600, "HeaderTemplate", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(601, "Sort / Count");
                    }));
                    __builder3.AddAttribute(602, "ContentTemplate", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenElement(603, "div");
                        __builder4.AddAttribute(604, "class", "ae-grid");
                        __builder4.AddAttribute(605, "style", "grid-template-columns:1fr auto auto; grid-template-rows:auto;");
                        __builder4.OpenElement(606, "fieldset");
                        __builder4.AddAttribute(607, "style", "grid-row:1;grid-column:1/span 3;background-color:whitesmoke;");
                        __builder4.AddMarkupContent(608, "<legend><b>Add Sort</b></legend>\r\n                                    ");
                        __builder4.OpenElement(609, "div");
                        __builder4.AddAttribute(610, "class", "ae-grid");
                        __builder4.AddAttribute(611, "style", "grid-template-columns:1fr;");
                        __builder4.OpenElement(612, "div");
                        __builder4.AddAttribute(613, "class", "ae-grid0");
                        __builder4.AddAttribute(614, "style", "grid-row:1;grid-template-columns:auto 1fr;");
                        __builder4.AddMarkupContent(615, "<div style=\"grid-column:1;align-self:center;\">Column</div>\r\n                                            ");
                        __builder4.OpenElement(616, "div");
                        __builder4.AddAttribute(617, "style", "grid-column:2;");
                        __builder4.OpenComponent<SfDropDownList<string, Item>>(618);
                        // The sort column picker binds Item objects from SortColumns and keeps the
                        // chosen Key in SelectedSortColumn.
                        __builder4.AddComponentParameter(619, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Item>>((IEnumerable<Item>)SortColumns));
                        __builder4.AddComponentParameter(620, "PopupHeight", (object)"300px");
                        __builder4.AddComponentParameter(621, "AllowFiltering", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder4.AddComponentParameter(622, "FilterType", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<FilterType>((FilterType)2));
                        __builder4.AddComponentParameter(623, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SelectedSortColumn));
                        __builder4.AddComponentParameter(624, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => SelectedSortColumn = __value, SelectedSortColumn))));
                        __builder4.AddComponentParameter(625, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => SelectedSortColumn)));
                        __builder4.AddAttribute(626, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<DropDownListFieldSettings>(627);
                            __builder5.AddComponentParameter(628, "Text", (object)"Value");
                            __builder5.AddComponentParameter(629, "Value", (object)"Key");
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(630, "\r\n                                        ");
                        __builder4.OpenElement(631, "div");
                        __builder4.AddAttribute(632, "class", "ae-grid0");
                        __builder4.AddAttribute(633, "style", "grid-row:2;grid-template-columns:auto 1fr auto auto;");
                        __builder4.AddMarkupContent(634, "<div style=\"grid-column:1;align-self:center;\">Type</div>\r\n                                            ");
                        __builder4.OpenElement(635, "div");
                        __builder4.AddAttribute(636, "style", "grid-column:2;");
                        __builder4.OpenComponent<SfDropDownList<string, string>>(637);
                        // SelectedSortType is one string chosen from SortTypes.
                        __builder4.AddComponentParameter(638, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<string>>((IEnumerable<string>)SortTypes));
                        __builder4.AddComponentParameter(639, "PopupHeight", (object)"300px");
                        __builder4.AddComponentParameter(640, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SelectedSortType));
                        __builder4.AddComponentParameter(641, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => SelectedSortType = __value, SelectedSortType))));
                        __builder4.AddComponentParameter(642, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => SelectedSortType)));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(643, "\r\n                                            ");
                        __builder4.OpenElement(644, "button");
                        __builder4.AddAttribute(645, "style", "grid-column:3;");
                        __builder4.AddAttribute(646, "class", "btn btn-secondary ae-green");
                        // Ascending and Descending both go to OnSortClick, with
                        // "Sort_SortRuleAscending" and "Sort_SortRuleDescending" respectively. The
                        // direction travels only in the key, not in any bound field.
                        __builder4.AddAttribute(647, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnSortClick("Sort_SortRuleAscending"))));
                        __builder4.AddMarkupContent(648, "\r\n                                                Ascending\r\n                                            ");
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(649, "\r\n                                            ");
                        __builder4.OpenElement(650, "button");
                        __builder4.AddAttribute(651, "style", "grid-column:4;");
                        __builder4.AddAttribute(652, "class", "btn btn-secondary ae-green");
                        __builder4.AddAttribute(653, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnSortClick("Sort_SortRuleDescending"))));
                        __builder4.AddMarkupContent(654, "\r\n                                                Descending\r\n                                            ");
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(655, "\r\n\r\n                                ");
                        __builder4.AddMarkupContent(656, "<div style=\"grid-row:2;\"><b>Sorting Rules</b></div>\r\n                                ");
                        __builder4.AddMarkupContent(657, "<div style=\"grid-row:2;grid-column:2;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>\r\n                                ");
                        __builder4.OpenElement(658, "button");
                        __builder4.AddAttribute(659, "style", "grid-row:2;grid-column:3; align-self: center;");
                        __builder4.AddAttribute(660, "class", "ae-button-delete");
                        __builder4.AddAttribute(661, "title", "delete");
                        // The sort rule delete button sends "Sort_SortRuleDelete"; the selection
                        // is available in SelectedSortRules.
                        __builder4.AddAttribute(662, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnSortClick("Sort_SortRuleDelete"))));
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(663, "\r\n\r\n                                ");
                        __builder4.OpenElement(664, "div");
                        __builder4.AddAttribute(665, "style", "grid-row:3;grid-column:1/span 3;");
                        // SortRules, like FilterRules, is a list of plain strings in a reorderable
                        // list box, with SelectedSortRules holding the selected strings.
                        __builder4.OpenComponent<SfListBox<string[], string>>(666);
                        __builder4.AddComponentParameter(667, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<string>>((IEnumerable<string>)SortRules));
                        __builder4.AddComponentParameter(668, "Height", (object)"150px");
                        __builder4.AddComponentParameter(669, "AllowDragAndDrop", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder4.AddComponentParameter(670, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(SelectedSortRules));
                        __builder4.AddComponentParameter(671, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string[]>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string[]>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string[]>((object)this, __value => SelectedSortRules = __value, SelectedSortRules))));
                        __builder4.AddComponentParameter(672, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string[]>>>((Expression<Func<string[]>>)(() => SelectedSortRules)));
                        __builder4.AddAttribute(673, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<ListBoxSelectionSettings>(674);
                            __builder5.AddComponentParameter(675, "Mode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<SelectionMode>((SelectionMode)0));
                            __builder5.CloseComponent();
                        }));
                        // SortRuleListBox captures the sort rule list box after render.
                        __builder4.AddComponentReferenceCapture(676, (__value) =>
                        {
                            SortRuleListBox = (SfListBox<string[], string>)__value;
                        });
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(677, "\r\n\r\n                                ");
                        __builder4.OpenElement(678, "fieldset");
                        __builder4.AddAttribute(679, "style", "grid-row:4;grid-column:1/span 3;background-color:whitesmoke;");
                        __builder4.AddMarkupContent(680, "<legend><b>Count</b></legend>\r\n                                    ");
                        __builder4.OpenElement(681, "div");
                        __builder4.AddAttribute(682, "class", "ae-grid");
                        __builder4.AddAttribute(683, "style", "grid-template-columns:auto 1fr auto;");
                        __builder4.AddMarkupContent(684, "<div style=\"grid-row:1; grid-column:1; align-self: center;\">Maximum Number Of Rows</div>\r\n                                        ");
                        __builder4.OpenElement(685, "div");
                        __builder4.AddAttribute(686, "style", "grid-row:1; grid-column:2;");
                        // MaxRows is bound as a string, so any text can be typed. This method does
                        // not parse it; the hint beside it tells the user that 0 means no limit.
                        __builder4.OpenComponent<SfTextBox>(687);
                        __builder4.AddComponentParameter(688, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(MaxRows));
                        __builder4.AddComponentParameter(689, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => MaxRows = __value, MaxRows))));
                        __builder4.AddComponentParameter(690, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => MaxRows)));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(691, "\r\n                                        ");
                        __builder4.AddMarkupContent(692, "<div style=\"grid-row:1; grid-column:3; align-self: center;\" class=\"ae-green-text\">\r\n                                            0 for no limit\r\n                                        </div>");
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
        }));
        // Closes the SfAccordion, then the content div opened at sequence 9. The footer that
        // follows is therefore a sibling of the content, not part of it.
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(693, "\r\n    ");
        // The footer holds Help, the notes box, the required-field legend and, outside login mode,
        // the OK and Cancel buttons.
        __builder.OpenElement(694, "div");
        __builder.AddAttribute(695, "class", "aewiz-footer");
        __builder.OpenElement(696, "button");
        __builder.AddAttribute(697, "class", "btn btn-secondary");
        // Help is rendered in both modes and sends "Help" to OnButtonClick.
        __builder.AddAttribute(698, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnButtonClick("Help"))));
        __builder.AddContent(699, "Help");
        __builder.CloseElement();
        __builder.AddMarkupContent(700, "\r\n        ");
        // Notes is a free-text box bound two ways, shown in both modes.
        __builder.OpenComponent<SfTextBox>(701);
        __builder.AddComponentParameter(702, "Placeholder", (object)"notes");
        __builder.AddComponentParameter(703, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Notes));
        __builder.AddComponentParameter(704, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => Notes = __value, Notes))));
        __builder.AddComponentParameter(705, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => Notes)));
        __builder.CloseComponent();
        __builder.AddMarkupContent(706, "\r\n        ");
        __builder.AddMarkupContent(707, "<div style>* required</div>");
        // OK and Cancel appear only when IsLoginMode is false. In login mode the footer offers
        // just Help and notes, and the login item carries its own OK and Cancel Login buttons.
        if (!IsLoginMode)
        {
            __builder.OpenElement(708, "button");
            __builder.AddAttribute(709, "class", "btn btn-success");
            // OK and Cancel both go through OnButtonClick, with the keys "OK" and "Cancel". They
            // share the handler used by Help and the account buttons, so those keys must stay
            // distinct from the other keys sent to it.
            __builder.AddAttribute(710, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnButtonClick("OK"))));
            __builder.AddContent(711, "OK");
            __builder.CloseElement();
            __builder.AddMarkupContent(712, "\r\n            ");
            __builder.OpenElement(713, "button");
            __builder.AddAttribute(714, "class", "btn btn-secondary");
            __builder.AddAttribute(715, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Func<Task>)(() => OnButtonClick("Cancel"))));
            __builder.AddContent(716, "Cancel");
            __builder.CloseElement();
        }
        // The last two closes end the footer div and then the outer container div opened at
        // sequence 0, which balances the whole tree.
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
