/*
 * Builds the markup of the GBP performance report wizard directly on a RenderTreeBuilder for the
 * route declared below, without a Razor template. BuildRenderTree lays out a header with a status
 * line, then a content area, then a footer. The content area shows the login panel while
 * IsLoggingIn is true and the query panel otherwise. The query panel is an accordion, and its
 * sections and the Dates tabs are separate methods passed in as RenderFragment templates. Inputs
 * are two-way bound to the component's properties, buttons and list selections call handlers with
 * string action codes, and every callback targets this component so the tree is rebuilt from the
 * updated properties after it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using DropDownClosedEventArgs = Syncfusion.Blazor.DropDowns.ClosedEventArgs;
using DropDownFilterType = Syncfusion.Blazor.DropDowns.FilterType;
using ListBoxSelectionMode = Syncfusion.Blazor.DropDowns.SelectionMode;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.dorviRio
{
    [Route("/googlebusinessprofile/performancereport")]
    public partial class PerformanceReport : ComponentBase
    {
        /// <summary>
        /// Sequence numbers are literals tied to each code location, and they rise in the order
        /// frames are emitted within one builder. Here that is 0–12, then 13–58 or 59–63 for
        /// whichever panel is chosen, then 442, then the footer's 443–465. Blazor's diff matches
        /// frames across renders by these numbers, so a number must never be computed from data or
        /// reused for another element. New elements need an unused number that keeps the order
        /// rising.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The outer container is closed by the last CloseElement of this method. Every
            // OpenElement/OpenComponent must be matched by a Close in the same method, or all
            // later frames nest under the wrong parent.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            // AddMarkupContent inserts raw HTML without escaping, so only constant strings are
            // passed to it. Property values such as StatusText go through AddContent instead,
            // which emits escaped text.
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>GBP Performance Report</b></div>\r\n        ");
            builder.OpenElement(5, "div");
            // StatusStyle is appended after a declaration that ends in ';', so it must itself be
            // CSS declarations. For example, "color:red;" yields "align-self:center;color:red;". A
            // null StatusStyle concatenates as empty and leaves only the alignment.
            builder.AddAttribute(6, "style", "align-self:center;" + StatusStyle);
            builder.AddContent(7, StatusText);
            builder.CloseElement();
            builder.CloseElement();
            // The whitespace-only markup between elements reproduces template spacing. Between
            // inline elements it can show as a small gap, and it has no other effect.
            builder.AddMarkupContent(8, "\r\n\r\n    ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            builder.AddAttribute(11, "style", "padding:10px;");
            // The spinner is added in addition to the panel below, not instead of it, so a busy
            // state still shows the current panel and its controls.
            if (IsBusy)
            {
                builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            // Exactly one of the two panels is emitted per render. Both branches sit in the same
            // builder, so their number ranges (13–58 and 59–63) must not overlap.
            if (IsLoggingIn)
            {
                BuildLoginPanel(builder);
            }
            else
            {
                BuildQueryPanel(builder);
            }
            builder.CloseElement();
            // 442 is larger than every number used in either panel branch, which keeps the
            // sequence rising when the builder moves on to the footer.
            builder.AddMarkupContent(442, "\r\n\r\n    ");

            // The footer is always rendered. Inside it, the OK and Cancel buttons depend on
            // IsLoggingIn, while Help and the notes box do not.
            BuildFooter(builder);

            builder.CloseElement();
        }

        /// <summary>
        /// Lays out the two login steps as fieldsets in a single-column grid, with a cancel button
        /// below them. Each step's background comes from LoginStep1Color or LoginStep2Color, so
        /// progress between steps is shown only by changing those properties.
        /// </summary>
        private void BuildLoginPanel(RenderTreeBuilder builder)
        {
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "ae-grid");
            builder.AddAttribute(15, "style", "grid-template-rows:auto auto auto auto 1fr;");
            builder.AddMarkupContent(16, "<div style=\"grid-row:1;\">A browser window should open automatically for you to log in. After login, you can change the reference name.</div>\r\n\r\n                ");

            builder.OpenElement(17, "fieldset");
            // LoginStep1Color is appended directly after "background-color:", so it must be a bare
            // CSS color value. For example, "lightgreen" gives
            // "grid-row:2;grid-column:1;background-color:lightgreen". A null value leaves the
            // declaration empty and the default background shows.
            builder.AddAttribute(18, "style", "grid-row:2;grid-column:1;background-color:" + LoginStep1Color);
            builder.AddMarkupContent(19, "<legend>1. Opening a Browser Window</legend>\r\n                    ");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "ae-grid");
            builder.AddAttribute(22, "style", "grid-template-rows:auto auto;");
            builder.AddMarkupContent(23, "<div style=\"grid-row:1;\">WAITING for you to login. If a browser window does not appear, open one to this URL:</div>\r\n                        ");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "style", "grid-row:2;");
            // The URL box is two-way bound to LoginUrl: Value pushes the property in, and
            // ValueChanged writes edits back. ValueExpression names the bound property, just as
            // @bind-Value would supply it. LoginUrlEnabled decides whether the user can edit the
            // text or only see it.
            builder.OpenComponent<SfTextBox>(26);
            builder.AddComponentParameter(27, "Enabled", LoginUrlEnabled);
            builder.AddComponentParameter(28, "Value", LoginUrl);
            builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LoginUrl = value));
            builder.AddComponentParameter(30, "ValueExpression", (Expression<Func<string>>)(() => LoginUrl));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(31, "\r\n                ");

            builder.OpenElement(32, "fieldset");
            builder.AddAttribute(33, "style", "grid-row:3;grid-column:1;background-color:" + LoginStep2Color);
            builder.AddMarkupContent(34, "<legend>2. Assigning a Reference Name</legend>\r\n                    ");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "ae-grid");
            builder.AddAttribute(37, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
            builder.AddMarkupContent(38, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>\r\n                        ");
            builder.AddMarkupContent(39, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>\r\n                        ");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "style", "grid-row:2;grid-column:2;");
            // Same binding pattern as the URL box, on ReferenceName, with ReferenceNameEnabled
            // controlling whether it can be edited.
            builder.OpenComponent<SfTextBox>(42);
            builder.AddComponentParameter(43, "Enabled", ReferenceNameEnabled);
            builder.AddComponentParameter(44, "Value", ReferenceName);
            builder.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReferenceName = value));
            builder.AddComponentParameter(46, "ValueExpression", (Expression<Func<string>>)(() => ReferenceName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(47, "\r\n                        ");
            builder.OpenElement(48, "button");
            builder.AddAttribute(49, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(50, "style", "grid-column:3; grid-row:2;");
            // Sends the fixed code "AccountLogin_LoginOK" to OnLoginAction. OnLoginAction tells
            // actions apart only by this string, so renaming it here requires the same change in
            // the handler. The reference name is read from the ReferenceName property, which holds
            // whatever the text box last reported.
            builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginAction("AccountLogin_LoginOK")));
            builder.AddMarkupContent(52, "\r\n                            OK\r\n                        ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(53, "\r\n                ");

            builder.OpenElement(54, "button");
            builder.AddAttribute(55, "class", "btn btn-secondary ae-red");
            builder.AddAttribute(56, "style", "grid-row:4;grid-column:1;justify-self:start;");
            // Cancel goes through the same OnLoginAction dispatcher with its own code,
            // "AccountLogin_LoginCancel", rather than a separate handler.
            builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLoginAction("AccountLogin_LoginCancel")));
            builder.AddMarkupContent(58, "\r\n                    Cancel Login\r\n                ");
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the three-section accordion: Accounts, Fields and Dates. Each section body is one
        /// of the Build*Section methods, which runs only when the accordion renders that item's
        /// content.
        /// </summary>
        private void BuildQueryPanel(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfAccordion>(59);
            // Single mode lets only one section be open at a time. Opening another section
            // collapses the current one.
            builder.AddComponentParameter(60, "ExpandMode", ExpandMode.Single);
            builder.AddComponentParameter(61, "ExpandedIndices", ExpandedIndices);
            // Writing ExpandedIndices back on every change lets the open section survive
            // re-renders. Without it, the next render would pass the old indices and the accordion
            // could jump back.
            builder.AddComponentParameter(62, "ExpandedIndicesChanged", EventCallback.Factory.Create<int[]>(this, value => ExpandedIndices = value));
            // ChildContent is a RenderFragment lambda that runs with its own builder. Its frames
            // (64 onward) belong to the accordion's content, not to this method's frame list.
            builder.AddAttribute(63, "ChildContent", (RenderFragment)(accordion =>
            {
                accordion.OpenComponent<AccordionItems>(64);
                accordion.AddAttribute(65, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<AccordionItem>(66);
                    // Only the first item is marked Expanded, so Accounts is open initially. Later
                    // changes come through ExpandedIndices.
                    items.AddComponentParameter(67, "Expanded", true);
                    items.AddAttribute(68, "HeaderTemplate", (RenderFragment)(header => header.AddContent(69, "Accounts *")));
                    // The method group converts to RenderFragment because its signature is
                    // void(RenderTreeBuilder). BuildAccountsSection uses 71–154, the gap left
                    // between 70 here and 155 below. BuildFieldsSection and BuildDatesSection fill
                    // the gaps 160–215 and 221–441 in the same way.
                    items.AddAttribute(70, "ContentTemplate", (RenderFragment)BuildAccountsSection);
                    items.CloseComponent();
                    items.AddMarkupContent(155, "\r\n\r\n                ");

                    items.OpenComponent<AccordionItem>(156);
                    items.AddAttribute(157, "HeaderTemplate", (RenderFragment)(header => header.AddContent(158, "Fields *")));
                    items.AddAttribute(159, "ContentTemplate", (RenderFragment)BuildFieldsSection);
                    items.CloseComponent();
                    items.AddMarkupContent(216, "\r\n\r\n                ");

                    items.OpenComponent<AccordionItem>(217);
                    items.AddAttribute(218, "HeaderTemplate", (RenderFragment)(header => header.AddContent(219, "Dates *")));
                    items.AddAttribute(220, "ContentTemplate", (RenderFragment)BuildDatesSection);
                    items.CloseComponent();
                }));
                accordion.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds two fieldsets. The first chooses an account from AccountList or a typed value,
        /// with add, refresh, delete and cell-reference buttons. The second chooses a GBP account
        /// and a location. Every button routes to OnAccountsAction with its own code, and each list
        /// reports selections to its own handler.
        /// </summary>
        private void BuildAccountsSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "ae-grid");
            builder.AddAttribute(73, "style", "grid-template-columns:auto 1fr;grid-template-rows:auto auto auto 1fr;");

            builder.OpenElement(74, "fieldset");
            builder.AddAttribute(75, "style", "grid-row:1; grid-column:1/span 2;background-color:whitesmoke;");
            builder.AddMarkupContent(76, "<legend><b>Account *</b></legend>\r\n                                    ");
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "ae-grid");
            builder.AddAttribute(79, "style", "grid-template-columns:auto auto 1fr auto auto;");

            // The button has no content: its look comes from the ae-button-googlelogin class, and
            // its title gives the tooltip. It spans all five columns of the inner grid on row 1.
            builder.OpenElement(80, "button");
            builder.AddAttribute(81, "style", "grid-row:1;grid-column:1/span 5;");
            builder.AddAttribute(82, "class", "ae-button-googlelogin");
            builder.AddAttribute(83, "title", "add");
            builder.AddAttribute(84, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountsAction("Accounts_AddAccount")));
            builder.CloseElement();
            builder.AddMarkupContent(85, "\r\n\r\n                                    ");

            builder.AddMarkupContent(86, "<div style=\"grid-row:2;grid-column:1;align-self:center;\">Account</div>\r\n                                    ");
            builder.OpenElement(87, "div");
            builder.AddAttribute(88, "style", "grid-row:2; grid-column: 2/span 2;");
            // Value is passed one way from SelectedAccount and there is no ValueChanged.
            // SelectedAccount therefore changes only through OnAccountSelected, which the
            // DropDownListEvents child registers for the OnValueSelect event.
            builder.OpenComponent<SfDropDownList<string, string>>(89);
            builder.AddComponentParameter(90, "DataSource", (IEnumerable<string>)AccountList);
            builder.AddComponentParameter(91, "Value", SelectedAccount);
            builder.AddComponentParameter(92, "AllowFiltering", true);
            // With Contains filtering, typing "co" matches any entry containing "co" anywhere, not
            // only entries that start with it.
            builder.AddComponentParameter(93, "FilterType", DropDownFilterType.Contains);
            builder.AddComponentParameter(94, "PopupHeight", "250px");
            builder.AddAttribute(95, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<string, string>>(96);
                content.AddComponentParameter(97, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, OnAccountSelected));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(98, "\r\n                                    ");

            builder.OpenElement(99, "button");
            builder.AddAttribute(100, "style", "grid-row:2;grid-column:4;align-self: center;");
            builder.AddAttribute(101, "class", "ae-button-refresh");
            builder.AddAttribute(102, "title", "refresh");
            // Refresh, delete, add and cell reference all share OnAccountsAction and differ only
            // in the code string passed, here "Accounts_RefreshAccount".
            builder.AddAttribute(103, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountsAction("Accounts_RefreshAccount")));
            builder.CloseElement();
            builder.AddMarkupContent(104, "\r\n                                    ");

            builder.OpenElement(105, "button");
            builder.AddAttribute(106, "style", "grid-row:2;grid-column:5; align-self: center;");
            builder.AddAttribute(107, "class", "ae-button-delete");
            builder.AddAttribute(108, "title", "delete");
            builder.AddAttribute(109, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountsAction("Accounts_DeleteAccount")));
            builder.CloseElement();
            builder.AddMarkupContent(110, "\r\n\r\n                                    ");

            // The "or value" box is a typed alternative to picking from the list. Its edits go to
            // OnAccountValueChanged instead of straight into AccountValue, so any effect on the
            // dropdown selection is up to that handler.
            builder.AddMarkupContent(111, "<div style=\"grid-row:3; grid-column: 2; align-self:center;\">or value</div>\r\n                                    ");
            builder.OpenElement(112, "div");
            builder.AddAttribute(113, "style", "grid-row:3; grid-column: 3/span 2;");
            builder.OpenComponent<SfTextBox>(114);
            builder.AddComponentParameter(115, "Value", AccountValue);
            builder.AddComponentParameter(116, "ValueChanged", EventCallback.Factory.Create<string>(this, OnAccountValueChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(117, "\r\n                                    ");

            builder.OpenElement(118, "button");
            builder.AddAttribute(119, "style", "grid-row:3; grid-column:5;");
            builder.AddAttribute(120, "class", "ae-button-cellreference");
            builder.AddAttribute(121, "title", "cell reference");
            // "Accounts_CellRef" asks OnAccountsAction to supply the account value from a cell
            // reference; it is the counterpart of the typed value box on the same row.
            builder.AddAttribute(122, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountsAction("Accounts_CellRef")));
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(123, "\r\n\r\n                            ");

            // The location fieldset has the same one-way pattern twice. GbpAccountList with
            // SelectedGbpAccount reports to OnGbpAccountSelected, and LocationList with
            // SelectedLocation reports to OnLocationSelected. Whatever fills LocationList after a
            // GBP account is picked happens in those handlers.
            builder.OpenElement(124, "fieldset");
            builder.AddAttribute(125, "style", "grid-row:2; grid-column:1/span 2;background-color:whitesmoke;");
            builder.AddMarkupContent(126, "<legend><b>Select A Location *</b></legend>\r\n                                ");
            builder.OpenElement(127, "div");
            builder.AddAttribute(128, "class", "ae-grid");
            builder.AddAttribute(129, "style", "grid-template-columns:auto auto 1fr auto;");

            builder.AddMarkupContent(130, "<div style=\"grid-row:1;grid-column:1;align-self:center;\">GBP Account</div>\r\n                                        ");
            builder.OpenElement(131, "div");
            builder.AddAttribute(132, "style", "grid-row:1; grid-column: 2/span 3;");
            builder.OpenComponent<SfDropDownList<string, string>>(133);
            builder.AddComponentParameter(134, "DataSource", (IEnumerable<string>)GbpAccountList);
            builder.AddComponentParameter(135, "Value", SelectedGbpAccount);
            builder.AddComponentParameter(136, "AllowFiltering", true);
            builder.AddComponentParameter(137, "FilterType", DropDownFilterType.Contains);
            builder.AddComponentParameter(138, "PopupHeight", "250px");
            builder.AddAttribute(139, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<string, string>>(140);
                content.AddComponentParameter(141, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, OnGbpAccountSelected));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(142, "\r\n                                        ");

            builder.AddMarkupContent(143, "<div style=\"grid-row:2;grid-column:1;align-self:center;\">Location</div>\r\n                                        ");
            builder.OpenElement(144, "div");
            builder.AddAttribute(145, "style", "grid-row:2;grid-column:2/span 3;");
            builder.OpenComponent<SfDropDownList<string, string>>(146);
            builder.AddComponentParameter(147, "DataSource", (IEnumerable<string>)LocationList);
            builder.AddComponentParameter(148, "Value", SelectedLocation);
            builder.AddComponentParameter(149, "AllowFiltering", true);
            builder.AddComponentParameter(150, "FilterType", DropDownFilterType.Contains);
            builder.AddComponentParameter(151, "PopupHeight", "250px");
            builder.AddAttribute(152, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<string, string>>(153);
                content.AddComponentParameter(154, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, OnLocationSelected));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Places every child by explicit grid-row and grid-column, so the order of emission does
        /// not decide the layout. Dimensions sit on the left (columns 1–3), and the metric picker,
        /// header and list sit on the right (columns 4–6). Rows 1 and 2 are not assigned to any
        /// child.
        /// </summary>
        private void BuildFieldsSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(160, "div");
            builder.AddAttribute(161, "class", "ae-grid0");
            builder.AddAttribute(162, "style", "grid-template-columns:1fr auto auto 1fr auto auto;");

            builder.AddMarkupContent(163, "<div style=\"grid-row:4;grid-column:1;\"><b>Dimensions</b></div>\r\n                            ");
            builder.OpenElement(164, "div");
            builder.AddAttribute(165, "style", "grid-row:5;grid-column:1/span 3;");
            // Multiple selection lets several dimensions be highlighted at once. The list shows
            // the strings in DimensionList as they are.
            builder.OpenComponent<SfListBox<string, string>>(166);
            builder.AddComponentParameter(167, "DataSource", (IEnumerable<string>)DimensionList);
            builder.AddComponentParameter(168, "Height", "200px");
            builder.AddAttribute(169, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxSelectionSettings>(170);
                content.AddComponentParameter(171, "Mode", ListBoxSelectionMode.Multiple);
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(172, "\r\n\r\n                            ");

            builder.OpenElement(173, "div");
            builder.AddAttribute(174, "style", "grid-row:3; grid-column:4/span 3;");
            // The metric picker lists Item objects from AvailableMetrics. Its placeholder stays
            // visible because no Value is bound, so a choice is reported only through
            // OnMetricSelected.
            builder.OpenComponent<SfDropDownList<string, Item>>(175);
            builder.AddComponentParameter(176, "DataSource", (IEnumerable<Item>)AvailableMetrics);
            builder.AddComponentParameter(177, "AllowFiltering", true);
            builder.AddComponentParameter(178, "PopupHeight", "300px");
            builder.AddComponentParameter(179, "Placeholder", "add metric");
            builder.AddComponentParameter(180, "FilterType", DropDownFilterType.Contains);
            builder.AddAttribute(181, "ChildContent", (RenderFragment)(content =>
            {
                // The field settings display each Item's Value property and use its Key property
                // as the value. A selection therefore carries the Item, whose Key identifies the
                // metric.
                content.OpenComponent<DropDownListFieldSettings>(182);
                content.AddComponentParameter(183, "Text", "Value");
                content.AddComponentParameter(184, "Value", "Key");
                content.CloseComponent();
                content.AddMarkupContent(185, "\r\n                                    ");
                content.OpenComponent<DropDownListEvents<string, Item>>(186);
                content.AddComponentParameter(187, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Item>>(this, OnMetricSelected));
                // Closed fires when the popup closes, whether or not something was picked.
                // OnMetricDropDownClosed receives that event separately from the selection event.
                content.AddComponentParameter(188, "Closed", EventCallback.Factory.Create<DropDownClosedEventArgs>(this, OnMetricDropDownClosed));
                content.CloseComponent();
            }));
            // Blazor fills MetricDropDown after this component renders, so it is null during the
            // first render and only usable from handlers or later lifecycle code. The cast is
            // required because the capture delegate receives the component as object.
            builder.AddComponentReferenceCapture(189, component => MetricDropDown = (SfDropDownList<string, Item>)component);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(190, "\r\n                            ");

            builder.AddMarkupContent(191, "<div style=\"grid-row:4;grid-column:4;\"><b>Metrics *</b></div>\r\n                            ");
            builder.AddMarkupContent(192, "<div style=\"grid-row:4;grid-column:5;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>\r\n                            ");
            builder.OpenElement(193, "button");
            builder.AddAttribute(194, "style", "grid-row:4;grid-column:6; align-self: center;");
            builder.AddAttribute(195, "class", "ae-button-delete");
            builder.AddAttribute(196, "title", "delete");
            // "FieldsMetrics_Delete" asks OnFieldsAction to remove metrics. The highlighted ones
            // are available in SelectedMetricKeys through the binding on the list below.
            builder.AddAttribute(197, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFieldsAction("FieldsMetrics_Delete")));
            builder.CloseElement();
            builder.AddMarkupContent(198, "\r\n                            ");

            builder.OpenElement(199, "div");
            builder.AddAttribute(200, "style", "grid-row:5;grid-column:4/span 3;");
            // TValue is string[] because multiple selection yields an array of the Key values of
            // the highlighted items. For example, highlighting two metrics gives
            // SelectedMetricKeys a two-element array of their Keys. SelectedMetrics is the
            // displayed list, and drag and drop reorders its items inside the list box.
            builder.OpenComponent<SfListBox<string[], Item>>(201);
            builder.AddComponentParameter(202, "DataSource", (IEnumerable<Item>)SelectedMetrics);
            builder.AddComponentParameter(203, "Height", "200px");
            builder.AddComponentParameter(204, "AllowDragAndDrop", true);
            builder.AddComponentParameter(205, "Value", SelectedMetricKeys);
            builder.AddComponentParameter(206, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => SelectedMetricKeys = value));
            builder.AddComponentParameter(207, "ValueExpression", (Expression<Func<string[]>>)(() => SelectedMetricKeys));
            builder.AddAttribute(208, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxFieldSettings>(209);
                content.AddComponentParameter(210, "Text", "Value");
                content.AddComponentParameter(211, "Value", "Key");
                content.CloseComponent();
                content.AddMarkupContent(212, "\r\n                                    ");
                content.OpenComponent<ListBoxSelectionSettings>(213);
                content.AddComponentParameter(214, "Mode", ListBoxSelectionMode.Multiple);
                content.CloseComponent();
            }));
            // Captures the list box into MetricListBox under the same after-render timing as
            // MetricDropDown, so handlers can call methods on it directly.
            builder.AddComponentReferenceCapture(215, component => MetricListBox = (SfListBox<string[], Item>)component);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the Summarize choice and a two-tab area that picks the date range. Which tab is
        /// active is kept in DateTabIndex, so handlers can tell whether the preset or the explicit
        /// range applies.
        /// </summary>
        private void BuildDatesSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(221, "div");
            builder.AddAttribute(222, "class", "ae-grid");
            builder.AddAttribute(223, "style", "grid-template-columns:auto 1fr;");

            builder.AddMarkupContent(224, "<div style=\"grid-row:1;grid-column:1;align-self:center;\">Summarize</div>\r\n                                ");
            builder.OpenElement(225, "div");
            builder.AddAttribute(226, "style", "grid-row:1;grid-column:2;");
            // Summarize is bound to a plain string list, so the stored value is the chosen string
            // itself.
            builder.OpenComponent<SfDropDownList<string, string>>(227);
            builder.AddComponentParameter(228, "PopupHeight", "300px");
            builder.AddComponentParameter(229, "DataSource", (IEnumerable<string>)SummarizeOptions);
            builder.AddComponentParameter(230, "Value", Summarize);
            builder.AddComponentParameter(231, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Summarize = value));
            builder.AddComponentParameter(232, "ValueExpression", (Expression<Func<string>>)(() => Summarize));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(233, "\r\n\r\n                                ");

            builder.OpenElement(234, "div");
            builder.AddAttribute(235, "style", "grid-row:2;grid-column:1/span 2;");
            // Tab indices follow TabItem order: 0 is Preset Range and 1 is Date Range. Reordering
            // the items changes what a stored DateTabIndex means.
            builder.OpenComponent<SfTab>(236);
            builder.AddComponentParameter(237, "SelectedItem", DateTabIndex);
            builder.AddComponentParameter(238, "SelectedItemChanged", EventCallback.Factory.Create<int>(this, value => DateTabIndex = value));
            builder.AddAttribute(239, "ChildContent", (RenderFragment)(tab =>
            {
                tab.OpenComponent<TabItems>(240);
                tab.AddAttribute(241, "ChildContent", (RenderFragment)(tabItems =>
                {
                    tabItems.OpenComponent<TabItem>(242);
                    tabItems.AddAttribute(243, "HeaderTemplate", (RenderFragment)(header => header.AddContent(244, "Preset Range")));
                    // The tab bodies use 246–264 and 270–441, the gaps left between the header
                    // numbers here.
                    tabItems.AddAttribute(245, "ContentTemplate", (RenderFragment)BuildPresetRangeTab);
                    tabItems.CloseComponent();
                    tabItems.AddMarkupContent(265, "\r\n                                            ");
                    tabItems.OpenComponent<TabItem>(266);
                    tabItems.AddAttribute(267, "HeaderTemplate", (RenderFragment)(header => header.AddContent(268, "Date Range")));
                    tabItems.AddAttribute(269, "ContentTemplate", (RenderFragment)BuildDateRangeTab);
                    tabItems.CloseComponent();
                }));
                tab.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds one labelled dropdown bound to DatePreset.
        /// </summary>
        private void BuildPresetRangeTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(246, "div");
            builder.AddAttribute(247, "class", "ae-grid");
            builder.AddAttribute(248, "style", "grid-template-columns:1fr;");
            builder.OpenElement(249, "div");
            builder.AddAttribute(250, "class", "ae-grid0");
            builder.AddAttribute(251, "style", "grid-row:1;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(252, "<div style=\"grid-column:1;align-self:center;\">Preset</div>\r\n                                                            ");
            builder.OpenElement(253, "div");
            builder.AddAttribute(254, "style", "grid-column:2;align-self:center;");
            // The field settings map Value to Key and Text to Value, so DatePreset holds the
            // selected preset's Key, not its displayed text.
            builder.OpenComponent<SfDropDownList<string, Item>>(255);
            builder.AddComponentParameter(256, "PopupHeight", "300px");
            builder.AddComponentParameter(257, "DataSource", (IEnumerable<Item>)DatePresets);
            builder.AddComponentParameter(258, "Value", DatePreset);
            builder.AddComponentParameter(259, "ValueChanged", EventCallback.Factory.Create<string>(this, value => DatePreset = value));
            builder.AddComponentParameter(260, "ValueExpression", (Expression<Func<string>>)(() => DatePreset));
            builder.AddAttribute(261, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(262);
                content.AddComponentParameter(263, "Value", "Key");
                content.AddComponentParameter(264, "Text", "Value");
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Lays out three rows: Start, Duration and End. Each row begins with a checkbox (UseStart,
        /// UseDuration, UseEnd) bound to a bool, and the rows differ in their inputs. Start and End
        /// each offer three radio choices: a date picker, a dropdown of StartAtOptions or
        /// EndAtOptions, or a typed value with a cell-reference button. Every helper call here
        /// consumes a block of sequence numbers starting at its base, and the next literal is
        /// chosen just past that block.
        /// </summary>
        private void BuildDateRangeTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(270, "div");
            builder.AddAttribute(271, "class", "ae-grid");
            builder.AddAttribute(272, "style", "grid-template-columns:1fr;");
            builder.OpenElement(273, "div");
            builder.AddAttribute(274, "class", "ae-grid0");
            builder.AddAttribute(275, "style", "grid-row:1;grid-template-columns:auto auto 1fr; grid-template-rows:auto auto auto;");

            // Start of the range
            builder.OpenElement(276, "div");
            builder.AddAttribute(277, "style", "grid-row:1; grid-column:1;");
            // AddCheckBox uses five numbers, so base 278 takes 278–282, and the next literal is
            // 283.
            AddCheckBox(builder, 278, "Start", UseStart, value => UseStart = value, () => UseStart);
            builder.CloseElement();
            builder.AddMarkupContent(283, "\r\n                                                            ");
            builder.OpenElement(284, "fieldset");
            builder.AddAttribute(285, "style", "grid-row:1; grid-column: 2 / span 2;background-color:whitesmoke;");
            builder.OpenElement(286, "div");
            builder.AddAttribute(287, "class", "ae-grid");
            builder.AddAttribute(288, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto auto;");

            builder.OpenElement(289, "div");
            builder.AddAttribute(290, "style", "grid-row:1; grid-column: 1; align-self:center;");
            // The three Start radios share the group name "rbDateStart", so checking one unchecks
            // the others. Each passes StartOption as the group's current value and carries its own
            // option string. Picking "Start of" stores "startat" in StartOption. AddRadioButton
            // takes seven numbers, so base 291 uses 291–297.
            AddRadioButton(builder, 291, "Start on", "rbDateStart", "startdate", StartOption, value => StartOption = value, () => StartOption);
            builder.CloseElement();
            builder.AddMarkupContent(298, "\r\n                                                                    ");
            builder.OpenElement(299, "div");
            builder.AddAttribute(300, "style", "grid-row:1; grid-column: 2/span 2;");
            // The picker's type is DateTime?, so a cleared picker stores null in StartDate. Start
            // and End share DateFormat for display.
            builder.OpenComponent<SfDateTimePicker<DateTime?>>(301);
            builder.AddComponentParameter(302, "Format", DateFormat);
            builder.AddComponentParameter(303, "Value", StartDate);
            builder.AddComponentParameter(304, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => StartDate = value));
            builder.AddComponentParameter(305, "ValueExpression", (Expression<Func<DateTime?>>)(() => StartDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(306, "\r\n                                                                    ");

            builder.OpenElement(307, "div");
            builder.AddAttribute(308, "style", "grid-row:2; grid-column: 1; align-self:center;");
            AddRadioButton(builder, 309, "Start of", "rbDateStart", "startat", StartOption, value => StartOption = value, () => StartOption);
            builder.CloseElement();
            builder.AddMarkupContent(316, "\r\n                                                                    ");
            builder.OpenElement(317, "div");
            builder.AddAttribute(318, "style", "grid-row:2; grid-column: 2/span 2;");
            // AddBoundDropDown takes five numbers, so base 319 uses 319–323, and the next literal
            // is 324.
            AddBoundDropDown(builder, 319, StartAtOptions, StartAt, value => StartAt = value, () => StartAt);
            builder.CloseElement();
            builder.AddMarkupContent(324, "\r\n                                                                    ");

            builder.OpenElement(325, "div");
            builder.AddAttribute(326, "style", "grid-row:3; grid-column: 1; align-self:center;");
            AddRadioButton(builder, 327, "Value", "rbDateStart", "startvalue", StartOption, value => StartOption = value, () => StartOption);
            builder.CloseElement();
            builder.AddMarkupContent(334, "\r\n                                                                    ");
            builder.OpenElement(335, "div");
            builder.AddAttribute(336, "style", "grid-row:3; grid-column: 2;");
            // StartValue is kept as free text. AddBoundTextBox takes four numbers, so base 337
            // uses 337–340.
            AddBoundTextBox(builder, 337, StartValue, value => StartValue = value, () => StartValue);
            builder.CloseElement();
            builder.AddMarkupContent(341, "\r\n                                                                    ");
            builder.OpenElement(342, "button");
            builder.AddAttribute(343, "style", "grid-row:3; grid-column:3;");
            builder.AddAttribute(344, "class", "ae-button-cellreference");
            builder.AddAttribute(345, "title", "cell reference");
            // "Dates_StartValue_CellRef" is handled by OnDatesAction and relates to the StartValue
            // box beside it.
            builder.AddAttribute(346, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDatesAction("Dates_StartValue_CellRef")));
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(347, "\r\n\r\n                                                            ");

            // Duration
            builder.OpenElement(348, "div");
            builder.AddAttribute(349, "style", "grid-row:2; grid-column:1;");
            AddCheckBox(builder, 350, "Duration", UseDuration, value => UseDuration = value, () => UseDuration);
            builder.CloseElement();
            builder.AddMarkupContent(355, "\r\n                                                            ");
            builder.OpenElement(356, "div");
            builder.AddAttribute(357, "style", "grid-row:2; grid-column: 2;");
            // The duration is stored as text in DurationValue, with its unit chosen from
            // DurationUnits into DurationUnit. Any conversion to a number happens elsewhere.
            AddBoundTextBox(builder, 358, DurationValue, value => DurationValue = value, () => DurationValue);
            builder.CloseElement();
            builder.AddMarkupContent(362, "\r\n                                                            ");
            builder.OpenElement(363, "div");
            builder.AddAttribute(364, "style", "grid-row:2; grid-column: 3;");
            AddBoundDropDown(builder, 365, DurationUnits, DurationUnit, value => DurationUnit = value, () => DurationUnit);
            builder.CloseElement();
            builder.AddMarkupContent(370, "\r\n\r\n                                                            ");

            // End of the range
            builder.OpenElement(371, "div");
            builder.AddAttribute(372, "style", "grid-row:3; grid-column:1;");
            AddCheckBox(builder, 373, "End", UseEnd, value => UseEnd = value, () => UseEnd);
            builder.CloseElement();
            builder.AddMarkupContent(378, "\r\n                                                            ");
            builder.OpenElement(379, "fieldset");
            builder.AddAttribute(380, "style", "grid-row:3; grid-column: 2 / span 2;background-color:whitesmoke;");
            builder.OpenElement(381, "div");
            builder.AddAttribute(382, "class", "ae-grid");
            builder.AddAttribute(383, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto auto;");

            builder.OpenElement(384, "div");
            builder.AddAttribute(385, "style", "grid-row:1; grid-column: 1; align-self:center;");
            // The End radios use their own group name, "rbDateEnd", so the Start and End choices
            // stay independent. With a shared name, checking an End option would clear the Start
            // selection.
            AddRadioButton(builder, 386, "End on", "rbDateEnd", "enddate", EndOption, value => EndOption = value, () => EndOption);
            builder.CloseElement();
            builder.AddMarkupContent(393, "\r\n                                                                    ");
            builder.OpenElement(394, "div");
            builder.AddAttribute(395, "style", "grid-row:1; grid-column: 2/span 2;");
            builder.OpenComponent<SfDateTimePicker<DateTime?>>(396);
            builder.AddComponentParameter(397, "Format", DateFormat);
            builder.AddComponentParameter(398, "Value", EndDate);
            builder.AddComponentParameter(399, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => EndDate = value));
            builder.AddComponentParameter(400, "ValueExpression", (Expression<Func<DateTime?>>)(() => EndDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(401, "\r\n                                                                    ");

            builder.OpenElement(402, "div");
            builder.AddAttribute(403, "style", "grid-row:2; grid-column: 1; align-self:center;");
            // Same numbering pattern as the Start radios: base 404 uses 404–410, and the next
            // literal is 411.
            AddRadioButton(builder, 404, "End of", "rbDateEnd", "endat", EndOption, value => EndOption = value, () => EndOption);
            builder.CloseElement();
            builder.AddMarkupContent(411, "\r\n                                                                    ");
            builder.OpenElement(412, "div");
            builder.AddAttribute(413, "style", "grid-row:2; grid-column: 2/span 2;");
            AddBoundDropDown(builder, 414, EndAtOptions, EndAt, value => EndAt = value, () => EndAt);
            builder.CloseElement();
            builder.AddMarkupContent(419, "\r\n                                                                    ");

            builder.OpenElement(420, "div");
            builder.AddAttribute(421, "style", "grid-row:3; grid-column: 1; align-self:center;");
            AddRadioButton(builder, 422, "Value", "rbDateEnd", "endvalue", EndOption, value => EndOption = value, () => EndOption);
            builder.CloseElement();
            builder.AddMarkupContent(429, "\r\n                                                                    ");
            builder.OpenElement(430, "div");
            builder.AddAttribute(431, "style", "grid-row:3; grid-column: 2;");
            AddBoundTextBox(builder, 432, EndValue, value => EndValue = value, () => EndValue);
            builder.CloseElement();
            builder.AddMarkupContent(436, "\r\n                                                                    ");
            builder.OpenElement(437, "button");
            builder.AddAttribute(438, "style", "grid-row:3; grid-column:3;");
            builder.AddAttribute(439, "class", "ae-button-cellreference");
            builder.AddAttribute(440, "title", "cell reference");
            // Mirrors the Start cell-reference button with its own code, so OnDatesAction can tell
            // the two boxes apart.
            builder.AddAttribute(441, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDatesAction("Dates_EndValue_CellRef")));
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders Help, the notes box and the required-field hint on every screen. OK and Cancel
        /// are rendered only outside login. Each button routes through OnFooterAction with its
        /// label as the action code.
        /// </summary>
        private void BuildFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(443, "div");
            builder.AddAttribute(444, "class", "aewiz-footer");

            builder.OpenElement(445, "button");
            builder.AddAttribute(446, "class", "btn btn-secondary");
            builder.AddAttribute(447, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterAction("Help")));
            builder.AddContent(448, "Help");
            builder.CloseElement();
            builder.AddMarkupContent(449, "\r\n        ");

            builder.OpenComponent<SfTextBox>(450);
            builder.AddComponentParameter(451, "Placeholder", "notes");
            // Notes uses the same Value, ValueChanged and ValueExpression binding as the other
            // text boxes.
            builder.AddComponentParameter(452, "Value", Notes);
            builder.AddComponentParameter(453, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(454, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(455, "\r\n        ");
            builder.AddMarkupContent(456, "<div style>* required</div>");

            // During login the panel has its own OK and cancel buttons, so the footer's OK and
            // Cancel are left out there. Their numbers 457–465 simply do not appear in that
            // render.
            if (!IsLoggingIn)
            {
                builder.OpenElement(457, "button");
                builder.AddAttribute(458, "class", "btn btn-success");
                builder.AddAttribute(459, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterAction("OK")));
                builder.AddContent(460, "OK");
                builder.CloseElement();
                builder.AddMarkupContent(461, "\r\n            ");
                builder.OpenElement(462, "button");
                builder.AddAttribute(463, "class", "btn btn-secondary");
                builder.AddAttribute(464, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFooterAction("Cancel")));
                builder.AddContent(465, "Cancel");
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        private void AddCheckBox(RenderTreeBuilder builder, int sequence, string label, bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression)
        {
            builder.OpenComponent<SfCheckBox<bool>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Checked", value);
            builder.AddComponentParameter(sequence + 3, "CheckedChanged", EventCallback.Factory.Create<bool>(this, setValue));
            builder.AddComponentParameter(sequence + 4, "CheckedExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits one radio button using numbers sequence to sequence+6, seven in total. Name groups
        /// the buttons, and Value is this button's option. Checked receives the group's current
        /// value, and CheckedChanged hands the chosen option string to setValue. Passing the same
        /// property to every button of a group is what keeps the group in sync.
        /// </summary>
        private void AddRadioButton(RenderTreeBuilder builder, int sequence, string label, string name, string optionValue, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenComponent<SfRadioButton<string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Name", name);
            builder.AddComponentParameter(sequence + 3, "Value", optionValue);
            builder.AddComponentParameter(sequence + 4, "Checked", value);
            builder.AddComponentParameter(sequence + 5, "CheckedChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(sequence + 6, "CheckedExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits a two-way bound text box using numbers sequence to sequence+3. It is the same
        /// pattern as the inline text boxes elsewhere, with the setter and expression supplied by
        /// the caller.
        /// </summary>
        private void AddBoundTextBox(RenderTreeBuilder builder, int sequence, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenComponent<SfTextBox>(sequence);
            builder.AddComponentParameter(sequence + 1, "Value", value);
            builder.AddComponentParameter(sequence + 2, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(sequence + 3, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits a two-way bound dropdown over plain strings using numbers sequence to sequence+4.
        /// Because the data source holds strings, the stored value is exactly the displayed text of
        /// the chosen entry.
        /// </summary>
        private void AddBoundDropDown(RenderTreeBuilder builder, int sequence, IEnumerable<string> dataSource, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenComponent<SfDropDownList<string, string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "DataSource", dataSource);
            builder.AddComponentParameter(sequence + 2, "Value", value);
            builder.AddComponentParameter(sequence + 3, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(sequence + 4, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }
    }
}
