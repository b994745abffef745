/*
 * Renders the insights report dialog as a hand-written Blazor render tree built from Syncfusion
 * controls. BuildRenderTree draws a header with a status line and then a content area. In login
 * mode the content area holds the device-code login panel; otherwise it holds a single-open
 * accordion whose Account, Fields and Dates sections are each built by their own method. A footer
 * with Help, a notes box and OK/Cancel follows. Most controls are two-way bound to fields of this
 * partial class: the control reads the field, a ValueChanged lambda writes the user's change back,
 * and the component then re-renders. Buttons decide nothing here; they pass a string key to a
 * handler such as HandleDialogButtonAsync, HandleParameterSetAsync, OnAccountLoginButtonClick,
 * OnFieldsButtonClick or OnDatesButtonClick.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using SelectionMode = Syncfusion.Blazor.DropDowns.SelectionMode;
using Syncfusion.Blazor.Inputs;
using Navigations = Syncfusion.Blazor.Navigations;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.quameMex
{
    public partial class PageInsights : ComponentBase
    {
        /// <summary>
        /// Blazor calls this on every render and diffs the frames it emits against those of the
        /// previous render. The first numeric argument of each builder call is therefore a sequence
        /// number tied to that call's place in the code, not a running counter. It must stay the
        /// same for the same call site and rise through the method. Gaps such as 7 to 9 or 79 to
        /// 167 are harmless, but reusing or reordering numbers can make the diff rebuild elements
        /// that did not change and lose their state.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The outer container stacks three parts: header, content and footer. The final
            // CloseElement of this method closes this div, after the footer has been closed.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            // AddMarkupContent inserts its string as raw HTML without encoding, which suits fixed
            // markup like this title. Text that can change, such as StatusText in the next
            // element, goes through AddContent, which HTML-encodes it; a null StatusText simply
            // renders nothing.
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Facebook Insights Report</b></div>");
            builder.OpenElement(5, "div");
            // AeKkQj is appended after a fixed rule, so it must be a complete CSS
            // declaration list, such as one ending in a semicolon, or empty.
            builder.AddAttribute(6, "style", "align-self:center;" + AeKkQj);
            builder.AddContent(7, StatusText);
            builder.CloseElement();
            builder.CloseElement();

            // The content area holds the busy spinner, if any, followed by exactly one of two
            // bodies: the login panel or the accordion.
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");

            // The spinner is added next to the content, not in place of it. While IsBusy is true,
            // the login panel or accordion below is still rendered beside the spinner.
            if (IsBusy)
            {
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }

            // AeQKqY sets the mode of the whole dialog. When it is true, the content area shows
            // only the device-code login panel, and the footer further down leaves out its OK and
            // Cancel buttons, so only Help, the notes box and the required note remain.
            if (AeQKqY)
            {
                // BuildDeviceCodeLogin writes into this same builder rather than into a separate
                // fragment. Its sequence numbers, 12 to 67, therefore sit between the spinner's 11
                // and the accordion's 68, which keeps the order rising within one builder.
                BuildDeviceCodeLogin(builder);
            }
            else
            {
                // ExpandMode.Single allows only one section to be open at a time. ExpandedIndices
                // is bound both ways through AeJ7b2v1z, so the index array of the open section is
                // stored in that field on every change and fed back on the next render.
                builder.OpenComponent<Navigations.SfAccordion>(68);
                builder.AddComponentParameter(69, "ExpandMode", Navigations.ExpandMode.Single);
                builder.AddComponentParameter(70, "ExpandedIndices", AeJ7b2v1z);
                builder.AddComponentParameter(71, "ExpandedIndicesChanged", EventCallback.Factory.Create<int[]>(this, value => AeJ7b2v1z = value));
                // The Syncfusion structure is nested through ChildContent fragments: SfAccordion
                // contains AccordionItems, which contains one AccordionItem per section. Each
                // lambda receives its own builder, so the sequence numbers inside a lambda only
                // need to be stable and rising within it.
                builder.AddAttribute(72, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<Navigations.AccordionItems>(73);
                    items.AddAttribute(74, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<Navigations.AccordionItem>(75);
                        // Only the first section is marked Expanded, so the Account section is the
                        // one shown open when nothing else has been chosen through
                        // ExpandedIndices.
                        item.AddComponentParameter(76, "Expanded", true);
                        // The asterisk in each section header matches the '* required' note
                        // rendered in the footer.
                        item.AddAttribute(77, "HeaderTemplate", (RenderFragment)(header => header.AddContent(78, "Account *")));
                        // Each ContentTemplate is a method group cast to RenderFragment, so
                        // BuildAccountContent, BuildFieldsContent and BuildDatesContent each build
                        // into a fresh builder. Their numbers (80 to 165, 171 to 241, 247 to 449)
                        // fall in the gaps left here, though a separate fragment does not need
                        // them to.
                        item.AddAttribute(79, "ContentTemplate", (RenderFragment)BuildAccountContent);
                        item.CloseComponent();

                        item.OpenComponent<Navigations.AccordionItem>(167);
                        item.AddAttribute(168, "HeaderTemplate", (RenderFragment)(header => header.AddContent(169, "Fields *")));
                        item.AddAttribute(170, "ContentTemplate", (RenderFragment)BuildFieldsContent);
                        item.CloseComponent();

                        item.OpenComponent<Navigations.AccordionItem>(243);
                        item.AddAttribute(244, "HeaderTemplate", (RenderFragment)(header => header.AddContent(245, "Dates *")));
                        item.AddAttribute(246, "ContentTemplate", (RenderFragment)BuildDatesContent);
                        item.CloseComponent();
                    }));
                    items.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // The footer sits below the content area in both modes. Only the presence of the OK
            // and Cancel buttons depends on AeQKqY.
            builder.OpenElement(451, "div");
            builder.AddAttribute(452, "class", "aewiz-footer");
            builder.OpenElement(453, "button");
            builder.AddAttribute(454, "class", "btn btn-secondary");
            // The footer buttons share HandleDialogButtonAsync and differ only in the string they
            // pass: "Help", "OK" or "Cancel". That string alone tells the handler which button was
            // pressed.
            builder.AddAttribute(455, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleDialogButtonAsync("Help")));
            builder.AddContent(456, "Help");
            builder.CloseElement();
            // Notes follows the two-way pattern used throughout this file. Value shows the field
            // and ValueChanged stores what the user typed. Because the callback is created with
            // this as its receiver, the component re-renders after the assignment. ValueExpression
            // names the bound field so the component can relate validation messages to it.
            builder.OpenComponent<SfTextBox>(458);
            builder.AddComponentParameter(459, "Placeholder", "notes");
            builder.AddComponentParameter(460, "Value", Notes);
            builder.AddComponentParameter(461, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(462, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(464, "<div style>* required</div>");
            // In login mode these two buttons are left out of the tree entirely, not just
            // disabled.
            if (!AeQKqY)
            {
                builder.OpenElement(465, "button");
                builder.AddAttribute(466, "class", "btn btn-success");
                builder.AddAttribute(467, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleDialogButtonAsync("OK")));
                builder.AddContent(468, "OK");
                builder.CloseElement();
                builder.OpenElement(470, "button");
                builder.AddAttribute(471, "class", "btn btn-secondary");
                builder.AddAttribute(472, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleDialogButtonAsync("Cancel")));
                builder.AddContent(473, "Cancel");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Draws the login panel into the caller's builder. It contains an instruction line, a
        /// fieldset with the code box and Copy button, a fieldset for the reference name, and a
        /// Cancel Login button. All three buttons call OnAccountLoginButtonClick, each with a
        /// different entry of raldaDex.g, so that argument is the only thing that tells the handler
        /// which button was used. The grid declares six rows: row 4 is left empty, and the final
        /// 1fr row takes any spare height below Cancel Login in row 5.
        /// </summary>
        private void BuildDeviceCodeLogin(RenderTreeBuilder builder)
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "ae-grid");
            builder.AddAttribute(14, "style", "grid-template-rows:auto auto auto auto auto 1fr;");
            builder.AddMarkupContent(15, "<div style=\"grid-row:1;\">Click the Copy button. A browser window will open -- login and Paste the code when requested.</div>");

            builder.OpenElement(16, "fieldset");
            // Ae4wQ is placed straight into a CSS background-color, so it must be a
            // valid CSS color value.
            builder.AddAttribute(17, "style", "grid-row:2;grid-column:1;background-color:" + Ae4wQ);
            builder.AddMarkupContent(18, "<legend>Device Code Login</legend>");
            // The inner grid puts the code box in a stretching first column and the Copy button in
            // an auto-sized second column. The status text then spans both columns in the row
            // below.
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "ae-grid");
            builder.AddAttribute(21, "style", "grid-template-rows:auto;grid-template-columns:1fr auto");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "style", "grid-column:1;");
            builder.OpenComponent<SfTextBox>(24);
            // AeXJw is used twice: it sets the textbox's Enabled here, and, negated, the Copy
            // button's disabled attribute below. The code can therefore be edited only while it
            // can also be copied.
            builder.AddComponentParameter(25, "Enabled", AeXJw);
            builder.AddComponentParameter(26, "Value", Ae4j3x7qQ);
            builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae4j3x7qQ = value));
            builder.AddComponentParameter(28, "ValueExpression", (Expression<Func<string>>)(() => Ae4j3x7qQ));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(30, "button");
            builder.AddAttribute(31, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(32, "style", "grid-column:2;");
            // The Copy step passes its own key to the login handler. The code in the textbox is
            // used from Ae4j3x7qQ, which ValueChanged keeps in step with any edits.
            builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountLoginButtonClick(raldaDex.g[5625])));
            // Blazor renders a bool attribute by presence: true writes disabled and false omits
            // it. For example, when AeXJw is false, !AeXJw is true and the Copy button renders as
            // disabled.
            builder.AddAttribute(34, "disabled", !AeXJw);
            builder.AddContent(35, "Copy");
            builder.CloseElement();
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "style", "grid-row:3;grid-column:1/span 2;");
            // Aej9x4gV is added with AddContent, so it shows as encoded text under the code row
            // and spans both columns; a null value shows nothing.
            builder.AddContent(39, Aej9x4gV);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(41, "fieldset");
            // Aewj is appended as a CSS color, the same way as the copy fieldset's
            // color.
            builder.AddAttribute(42, "style", "grid-row:3;grid-column:1;background-color:" + Aewj);
            // The reference-name textbox is enabled by AeXJg, a flag separate from AeXJw, so the
            // two fieldsets can be enabled independently. The OK button in this fieldset has no
            // disabled binding and stays clickable whatever AeXJg holds.
            builder.AddMarkupContent(43, "<legend>2. Assigning a Reference Name</legend>");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "ae-grid");
            builder.AddAttribute(46, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto;");
            builder.AddMarkupContent(47, "<div style=\"grid-row:1;grid-column:1 / span 2;\">For privacy reasons, you can change the way you refer to this account by assigning a 'reference name'. The reference name will be visible in query wizards and saved queries in the workbook. You can use a descriptive name such as 'Acme Company'.</div>");
            builder.AddMarkupContent(48, "<div style=\"grid-row:2;grid-column:1;\">Reference name:</div>");
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "style", "grid-row:2;grid-column:2;");
            builder.OpenComponent<SfTextBox>(51);
            builder.AddComponentParameter(52, "Enabled", AeXJg);
            builder.AddComponentParameter(53, "Value", Ae1kz9z);
            // The reference name is stored in Ae1kz9z on each change. The OK button passes only
            // its raldaDex.g key, so the handler must read the name from Ae1kz9z.
            builder.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae1kz9z = value));
            builder.AddComponentParameter(55, "ValueExpression", (Expression<Func<string>>)(() => Ae1kz9z));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(57, "button");
            builder.AddAttribute(58, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(59, "style", "grid-column:3; grid-row:2;");
            // OK in the reference-name fieldset sends the entry of raldaDex.g at index 4869, which
            // differs from the keys used by Copy and Cancel Login.
            builder.AddAttribute(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountLoginButtonClick(raldaDex.g[4869])));
            builder.AddContent(61, "OK");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(63, "button");
            builder.AddAttribute(64, "class", "btn btn-secondary ae-red");
            // justify-self:start keeps the button at its own width on the left of column 1 rather
            // than stretching it across the column.
            builder.AddAttribute(65, "style", "grid-column:1; grid-row:5;justify-self:start;");
            // Cancel Login sends the entry of raldaDex.g at index 4868 to the same
            // OnAccountLoginButtonClick handler as the other two buttons.
            builder.AddAttribute(66, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAccountLoginButtonClick(raldaDex.g[4868])));
            builder.AddContent(67, "Cancel Login");
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the Account section as two fieldsets stacked in rows 1 and 2 of a one-column
        /// grid: one chooses the account and one chooses the page. Each choice can come either from
        /// a filtered drop-down or from a free-text box beside an 'or value' label. The drop-downs
        /// are two-way bound, while the text boxes report through OnTokenChanged and
        /// PageValueChanged.
        /// </summary>
        private void BuildAccountContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "ae-grid0");
            builder.AddAttribute(82, "style", "grid-template-columns:1fr;grid-template-rows:auto auto auto auto;");

            builder.OpenElement(83, "fieldset");
            builder.AddAttribute(84, "style", "grid-row:1; grid-column:1;background-color:whitesmoke;");
            builder.AddMarkupContent(85, "<legend><b>Account *</b></legend>");
            builder.OpenElement(86, "div");
            builder.AddAttribute(87, "class", "ae-grid0");
            // The inner grid has five columns. The login button spans all five in row 1, the
            // account drop-down takes columns 2 and 3 of row 2 with the refresh and delete buttons
            // in columns 4 and 5, and row 3 holds the free-text line.
            builder.AddAttribute(88, "style", "grid-template-columns:auto auto 1fr auto auto;");

            // This button has no text content; its look comes from the ae-button-facebooklogin
            // class, and title only sets the tooltip. Clicking it passes "Load" to
            // HandleParameterSetAsync.
            builder.OpenElement(89, "button");
            builder.AddAttribute(90, "style", "grid-row:1;grid-column:1/span 5;");
            builder.AddAttribute(91, "class", "ae-button-facebooklogin");
            builder.AddAttribute(92, "title", "add");
            builder.AddAttribute(93, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleParameterSetAsync("Load")));
            builder.CloseElement();

            builder.AddMarkupContent(95, "<div style=\"grid-row:2;grid-column:1;align-self:center;\">Account</div>");
            builder.OpenElement(96, "div");
            builder.AddAttribute(97, "style", "grid-row:2; grid-column: 2/span 2;");
            // With both type arguments set to string, each entry in AccountNames serves as both
            // its own text and its own value, so SelectedAccount holds the chosen name.
            // FilterType.Contains keeps every item that contains the typed text anywhere: for
            // example, 'ac' keeps both 'main account' and 'back office'. PopupHeight caps the open
            // list at 250px, and longer lists scroll.
            builder.OpenComponent<SfDropDownList<string, string>>(98);
            builder.AddComponentParameter(99, "DataSource", AccountNames);
            builder.AddComponentParameter(100, "AllowFiltering", true);
            builder.AddComponentParameter(101, "FilterType", FilterType.Contains);
            builder.AddComponentParameter(102, "PopupHeight", "250px");
            builder.AddComponentParameter(103, "Value", SelectedAccount);
            builder.AddComponentParameter(104, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAccount = value));
            builder.AddComponentParameter(105, "ValueExpression", (Expression<Func<string>>)(() => SelectedAccount));
            builder.AddAttribute(106, "ChildContent", (RenderFragment)(events =>
            {
                // DropDownListEvents is placed as child content of the drop-down, which is how it
                // attaches handlers to the list that encloses it. The same pattern recurs for the
                // Grouped By list and the metric picker.
                events.OpenComponent<DropDownListEvents<string, string>>(107);
                // OnValueSelect fires when the user picks an item, before ValueChanged.
                // OnQuerySelected takes the new account and clears the page chosen for the
                // previous one.
                events.AddComponentParameter(108, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, OnQuerySelected));
                events.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(110, "button");
            builder.AddAttribute(111, "style", "grid-row:2;grid-column:4;align-self: center;");
            builder.AddAttribute(112, "class", "ae-button-refresh");
            builder.AddAttribute(113, "title", "refresh");
            // The refresh and delete icon buttons pass "Save" and "Delete" to
            // HandleParameterSetAsync. As with every button in this method, the string key is what
            // the handler acts on; the class and title set only the icon and tooltip.
            builder.AddAttribute(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleParameterSetAsync("Save")));
            builder.CloseElement();
            builder.OpenElement(116, "button");
            builder.AddAttribute(117, "style", "grid-row:2;grid-column:5; align-self: center;");
            builder.AddAttribute(118, "class", "ae-button-delete");
            builder.AddAttribute(119, "title", "delete");
            builder.AddAttribute(120, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleParameterSetAsync("Delete")));
            builder.CloseElement();

            // An account can also be given as free text. This box binds only Value and a custom
            // ValueChanged handler, with no ValueExpression, so OnTokenChanged decides how
            // the typed text and the drop-down value relate.
            builder.AddMarkupContent(122, "<div style=\"grid-row:3; grid-column: 2; align-self:center;\">or value</div>");
            builder.OpenElement(123, "div");
            builder.AddAttribute(124, "style", "grid-row:3; grid-column: 3/span 2;");
            // This textbox has no ValueExpression, so it offers no field identity for validation,
            // unlike the drop-down above it.
            builder.OpenComponent<SfTextBox>(125);
            // AejGZW is separate from SelectedAccount. Typing here does not write into the
            // drop-down's bound value unless the handler does so.
            builder.AddComponentParameter(126, "Value", AejGZW);
            builder.AddComponentParameter(127, "ValueChanged", EventCallback.Factory.Create<string>(this, OnTokenChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(129, "button");
            builder.AddAttribute(130, "style", "grid-row:3; grid-column:5;");
            builder.AddAttribute(131, "class", "ae-button-cellreference");
            builder.AddAttribute(132, "title", "cell reference");
            // The cell-reference button in the account row sends "Today", while the one in the
            // page row sends "Yesterday". Changing either key changes what HandleParameterSetAsync
            // receives.
            builder.AddAttribute(133, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleParameterSetAsync("Today")));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(135, "fieldset");
            builder.AddAttribute(136, "style", "grid-row:2;grid-column:1;background-color:whitesmoke;");
            builder.AddMarkupContent(137, "<legend><b>Page *</b></legend>");
            builder.OpenElement(138, "div");
            builder.AddAttribute(139, "class", "ae-grid0");
            builder.AddAttribute(140, "style", "grid-row:2;grid-template-columns:auto auto 1fr auto;");
            builder.AddMarkupContent(141, "<div style=\"grid-row:1;grid-column:1;align-self:center;\">Page</div>");
            builder.OpenElement(142, "div");
            builder.AddAttribute(143, "style", "grid-row:1; grid-column: 2/span 3;");
            // The page drop-down uses the same filtering and 250px popup settings as the account
            // list. AeXgY3b supplies the page names.
            builder.OpenComponent<SfDropDownList<string, string>>(144);
            // The page list depends on the chosen account. Unlike the account list, it has no
            // select event, so picking a page only updates Aevw1g1w.
            builder.AddComponentParameter(145, "DataSource", AeXgY3b);
            builder.AddComponentParameter(146, "AllowFiltering", true);
            builder.AddComponentParameter(147, "FilterType", FilterType.Contains);
            builder.AddComponentParameter(148, "PopupHeight", "250px");
            builder.AddComponentParameter(149, "Value", Aevw1g1w);
            builder.AddComponentParameter(150, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Aevw1g1w = value));
            builder.AddComponentParameter(151, "ValueExpression", (Expression<Func<string>>)(() => Aevw1g1w));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(153, "<div style=\"grid-row:2; grid-column: 2; align-self:center;\">or value</div>");
            builder.OpenElement(154, "div");
            builder.AddAttribute(155, "style", "grid-row:2; grid-column: 3;");
            builder.OpenComponent<SfTextBox>(156);
            builder.AddComponentParameter(157, "Value", AexY3yX);
            // Free-text page entry goes through PageValueChanged, like the account text box, and
            // stays separate from Aevw1g1w.
            builder.AddComponentParameter(158, "ValueChanged", EventCallback.Factory.Create<string>(this, PageValueChanged));
            // The placeholder shows only while AexY3yX is empty and is never stored as a value.
            builder.AddComponentParameter(159, "Placeholder", "e.g. page_id");
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(161, "button");
            builder.AddAttribute(162, "style", "grid-row:2; grid-column:4;");
            builder.AddAttribute(163, "class", "ae-button-cellreference");
            builder.AddAttribute(164, "title", "cell reference");
            // This is the only button in the Page fieldset, and it sends "Yesterday".
            builder.AddAttribute(165, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleParameterSetAsync("Yesterday")));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the Fields section on a two-column grid. The left column holds the Grouped By
        /// drop-down, the Segmented Metrics checkbox and its note. The right column holds an
        /// add-metric picker, a header row with a delete button, and a list box of chosen metrics
        /// spanning rows 3 to 6. Metrics reach the list through AeqjK and AddSelectedItemAsync, and
        /// the delete button calls OnFieldsButtonClick with a raldaDex.g key.
        /// </summary>
        private void BuildFieldsContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(171, "div");
            builder.AddAttribute(172, "class", "ae-grid0");
            builder.AddAttribute(173, "style", "grid-template-columns:1fr 1fr;grid-template-rows:auto auto auto auto auto 1fr");

            builder.AddMarkupContent(174, "<div style=\"grid-row:2;grid-column:1;align-self:center;\"><b>Grouped By</b></div>");
            builder.OpenElement(175, "div");
            builder.AddAttribute(176, "style", "grid-row:3;grid-column:1;");
            // Grouped By has no filtering. When the user picks an item, OnItemSelected runs
            // through OnValueSelect, and ValueChanged also stores the value in AeJ7z7kB.
            builder.OpenComponent<SfDropDownList<string, string>>(177);
            builder.AddComponentParameter(178, "DataSource", AexB0b7y);
            builder.AddComponentParameter(179, "PopupHeight", "250px");
            builder.AddComponentParameter(180, "Value", AeJ7z7kB);
            builder.AddComponentParameter(181, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AeJ7z7kB = value));
            builder.AddComponentParameter(182, "ValueExpression", (Expression<Func<string>>)(() => AeJ7z7kB));
            builder.AddAttribute(183, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<DropDownListEvents<string, string>>(184);
                events.AddComponentParameter(185, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, OnItemSelected));
                events.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(187, "div");
            builder.AddAttribute(188, "style", "grid-row:4; grid-column:1;");
            // Aej4zB5b is two-way bound like the text boxes. The checkbox shows the field, and
            // each toggle writes the new bool back.
            builder.OpenComponent<SfCheckBox<bool>>(189);
            builder.AddComponentParameter(190, "Label", "Segmented Metrics");
            builder.AddComponentParameter(191, "Checked", Aej4zB5b);
            builder.AddComponentParameter(192, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => Aej4zB5b = value));
            builder.AddComponentParameter(193, "CheckedExpression", (Expression<Func<bool>>)(() => Aej4zB5b));
            builder.CloseComponent();
            builder.CloseElement();
            // The note is raw markup. Its embedded line breaks and indentation collapse to single
            // spaces in the browser, so they do not affect layout.
            builder.AddMarkupContent(195, "<div class=\"ae-text-green\" style=\"grid-row:5;grid-column:1;align-self:center;\">\r\n                                    Only 1 segmented metric can be selected per query. Some metrics may not be available for the past 3 days.\r\n                                </div>");

            builder.OpenElement(196, "div");
            builder.AddAttribute(197, "style", "grid-row:1;grid-column:2;align-self:end;");
            // The picker lists Item objects but has string as its value type. No Value parameter
            // is bound, so nothing here stores the picker's own selection; the pick is captured
            // only through the events below.
            builder.OpenComponent<SfDropDownList<string, Item>>(198);
            builder.AddComponentParameter(199, "DataSource", OfferedMetrics);
            builder.AddComponentParameter(200, "AllowFiltering", true);
            builder.AddComponentParameter(201, "PopupHeight", "300px");
            builder.AddComponentParameter(202, "Placeholder", "add metric");
            builder.AddComponentParameter(203, "FilterType", FilterType.Contains);
            builder.AddAttribute(204, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<DropDownListFieldSettings>(205);
                // Text maps to Item's Value property and Value maps to Item's Key, so each row
                // shows the Item's Value while the selection identifies it by Key.
                settings.AddComponentParameter(206, "Text", "Value");
                settings.AddComponentParameter(207, "Value", "Key");
                settings.CloseComponent();
                settings.OpenComponent<DropDownListEvents<string, Item>>(209);
                // Picking a metric keeps it in AeqjK; AddSelectedItemAsync then moves it into
                // AeQx3q1y. The drop-down itself acts as an add picker with a placeholder,
                // not as a stored value.
                settings.AddComponentParameter(210, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Item>>(this, args => AeqjK = args.ItemData));
                // The Closed event runs when the popup shuts, so the pick is added and the picker
                // reset after each pick.
                settings.AddComponentParameter(211, "Closed", EventCallback.Factory.Create<ClosedEventArgs>(this, () => AddSelectedItemAsync()));
                settings.CloseComponent();
            }));
            // The component reference is captured after the first render. AeB9jK is
            // null until then, so code that uses it must not run before the first render.
            builder.AddComponentReferenceCapture(212, value => AeB9jK = (SfDropDownList<string, Item>)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(214, "div");
            builder.AddAttribute(215, "class", "ae-grid0");
            builder.AddAttribute(216, "style", "grid-row:2;grid-column:2;grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(217, "<div style=\"grid-column:1;align-self:center;\"><b>Metrics *</b></div>");
            builder.AddMarkupContent(218, "<div style=\"grid-column:2;align-self:center;justify-self:end; color:forestgreen;\">drag and drop</div>");
            builder.OpenElement(219, "button");
            builder.AddAttribute(220, "style", "grid-column:3;align-self:center;");
            builder.AddAttribute(221, "class", "ae-button-delete");
            builder.AddAttribute(222, "title", "delete");
            // Delete removes the list-box items whose keys are in Ae8kx4y.
            builder.AddAttribute(223, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFieldsButtonClick(raldaDex.g[5046])));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(225, "div");
            builder.AddAttribute(226, "style", "grid-row:3/span 4;grid-column:2;");
            // TValue is string[] because multiple selection is enabled. Ae8kx4y holds
            // the keys of the highlighted rows, not the list of chosen metrics. That list is
            // AeQx3q1y.
            builder.OpenComponent<SfListBox<string[], Item>>(227);
            // AeQx3q1y is passed in as the data source, and the list box displays whatever it
            // holds on each render.
            builder.AddComponentParameter(228, "DataSource", AeQx3q1y);
            builder.AddComponentParameter(229, "Height", "300px");
            // Drag and drop reorders AeQx3q1y on screen, and the "drag and drop" hint above
            // refers to this. The order shown is the order the list holds.
            builder.AddComponentParameter(230, "AllowDragAndDrop", true);
            builder.AddComponentParameter(231, "Value", Ae8kx4y);
            builder.AddComponentParameter(232, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => Ae8kx4y = value));
            builder.AddComponentParameter(233, "ValueExpression", (Expression<Func<string[]>>)(() => Ae8kx4y));
            builder.AddAttribute(234, "ChildContent", (RenderFragment)(settings =>
            {
                // The list box uses the same field mapping as the picker, with text from
                // Item.Value and value from Item.Key, so the keys it reports in Ae8kx4y are the
                // same Keys the picker uses.
                settings.OpenComponent<ListBoxFieldSettings>(235);
                settings.AddComponentParameter(236, "Text", "Value");
                settings.AddComponentParameter(237, "Value", "Key");
                settings.CloseComponent();
                settings.OpenComponent<ListBoxSelectionSettings>(239);
                // Multiple selection lets several rows be highlighted at once. For example,
                // highlighting two metrics makes Ae8kx4y a two-element array of their Keys.
                settings.AddComponentParameter(240, "Mode", SelectionMode.Multiple);
                settings.CloseComponent();
            }));
            // AeQZw4q is set by reference capture and stays null until the list box
            // has rendered once.
            builder.AddComponentReferenceCapture(241, value => AeQZw4q = (SfListBox<string[], Item>)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the Dates section. When AeQGjV is false, the section shows only a note that dates
        /// are not supported, and no date controls are rendered, so none of the date fields can be
        /// edited. When it is true, a two-tab control shows BuildPresetRangeContent and
        /// BuildDateRangeContent.
        /// </summary>
        private void BuildDatesContent(RenderTreeBuilder builder)
        {
            if (AeQGjV)
            {
                builder.OpenComponent<Navigations.SfTab>(247);
                // TimePeriodMode is bound both ways, so the active tab (0 for preset, 1 for custom
                // range) survives re-renders and can be read when the user confirms.
                builder.AddComponentParameter(248, "SelectedItem", TimePeriodMode);
                builder.AddComponentParameter(249, "SelectedItemChanged", EventCallback.Factory.Create<int>(this, value => TimePeriodMode = value));
                builder.AddAttribute(250, "ChildContent", (RenderFragment)(tabs =>
                {
                    tabs.OpenComponent<Navigations.TabItems>(251);
                    tabs.AddAttribute(252, "ChildContent", (RenderFragment)(tab =>
                    {
                        tab.OpenComponent<Navigations.TabItem>(253);
                        tab.AddAttribute(254, "HeaderTemplate", (RenderFragment)(header => header.AddContent(255, "Preset Range")));
                        // Each tab's content is a method group cast to RenderFragment and built in
                        // its own builder, like the accordion sections.
                        tab.AddAttribute(256, "ContentTemplate", (RenderFragment)BuildPresetRangeContent);
                        tab.CloseComponent();

                        tab.OpenComponent<Navigations.TabItem>(273);
                        tab.AddAttribute(274, "HeaderTemplate", (RenderFragment)(header => header.AddContent(275, "Date Range")));
                        tab.AddAttribute(276, "ContentTemplate", (RenderFragment)BuildDateRangeContent);
                        tab.CloseComponent();
                    }));
                    tabs.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                // The else branch uses 449, which is still higher than every number in the tab
                // branch, so the fragment's numbers keep rising.
                builder.AddMarkupContent(449, "<div class=\"ae-text-green\" style=\"grid-column:1;align-self:center;\"><i>This resource does not support date selections</i></div>");
            }
        }

        /// <summary>
        /// Builds the Preset Range tab: a label and a single drop-down over Ae5qJbb, two-way bound
        /// to Ae3kGQ, inside an outer one-column grid and an inner label-plus-control grid.
        /// </summary>
        private void BuildPresetRangeContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(257, "div");
            builder.AddAttribute(258, "class", "ae-grid");
            builder.AddAttribute(259, "style", "grid-template-columns:1fr;");
            builder.OpenElement(260, "div");
            builder.AddAttribute(261, "class", "ae-grid0");
            builder.AddAttribute(262, "style", "grid-row:1;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(263, "<div style=\"grid-column:1;align-self:center;\">Preset</div>");
            builder.OpenElement(264, "div");
            builder.AddAttribute(265, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(266);
            // Unlike the account and page lists, the preset list has no filtering, and its popup
            // is 300px high.
            builder.AddComponentParameter(267, "PopupHeight", "300px");
            // Presets are plain strings. Ae3kGQ holds the preset text itself.
            builder.AddComponentParameter(268, "DataSource", Ae5qJbb);
            builder.AddComponentParameter(269, "Value", Ae3kGQ);
            builder.AddComponentParameter(270, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae3kGQ = value));
            builder.AddComponentParameter(271, "ValueExpression", (Expression<Func<string>>)(() => Ae3kGQ));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the Date Range tab as a three-row grid for Start, Duration and End. Start and End
        /// each have an enabling checkbox and a fieldset of three radio-chosen ways to give the
        /// boundary: a date picker, an offset drop-down, or a free value with a cell-reference
        /// button. Duration has a checkbox, a text box and a drop-down. Every control is bound on
        /// its own, so nothing here disables an input when its checkbox is cleared or its radio is
        /// not chosen; combining the fields into a range is up to the code that reads them.
        /// </summary>
        private void BuildDateRangeContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(277, "div");
            builder.AddAttribute(278, "class", "ae-grid");
            builder.AddAttribute(279, "style", "grid-template-columns:1fr;");
            builder.OpenElement(280, "div");
            builder.AddAttribute(281, "class", "ae-grid0");
            // Column 1 holds the Start, Duration and End checkboxes, and columns 2 and 3 hold what
            // each row controls. The Start and End fieldsets span both of those columns, while the
            // Duration row splits them between its text box and drop-down.
            builder.AddAttribute(282, "style", "grid-row:1;grid-template-columns:auto auto 1fr; grid-template-rows:auto auto auto;");

            builder.OpenElement(283, "div");
            builder.AddAttribute(284, "style", "grid-row:1; grid-column:1;");
            builder.OpenComponent<SfCheckBox<bool>>(285);
            builder.AddComponentParameter(286, "Label", "Start");
            builder.AddComponentParameter(287, "Checked", AeW9v1v);
            builder.AddComponentParameter(288, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => AeW9v1v = value));
            builder.AddComponentParameter(289, "CheckedExpression", (Expression<Func<bool>>)(() => AeW9v1v));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(291, "fieldset");
            builder.AddAttribute(292, "style", "grid-row:1; grid-column: 2 / span 2;background-color:whitesmoke;");
            builder.OpenElement(293, "div");
            builder.AddAttribute(294, "class", "ae-grid");
            builder.AddAttribute(295, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto auto;");

            builder.OpenElement(296, "div");
            builder.AddAttribute(297, "style", "grid-row:1; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton<string>>(298);
            builder.AddComponentParameter(299, "Label", "Start on");
            // All three start radios share the group name "rbDateStart" and bind to AeJB6x1x.
            // The string holds "--date", "--start-offset" or "--none", whichever is chosen.
            builder.AddComponentParameter(300, "Name", "rbDateStart");
            builder.AddComponentParameter(301, "Value", "--date");
            // SfRadioButton's Checked is the group's current value, not a bool. A radio shows as
            // checked when AeJB6x1x equals its own Value.
            builder.AddComponentParameter(302, "Checked", AeJB6x1x);
            builder.AddComponentParameter(303, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeJB6x1x = value));
            builder.AddComponentParameter(304, "CheckedExpression", (Expression<Func<string>>)(() => AeJB6x1x));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(306, "div");
            builder.AddAttribute(307, "style", "grid-row:1; grid-column: 2/span 2;");
            builder.OpenComponent<SfDateTimePicker<DateTime?>>(308);
            // Both pickers use AeQgWW, so start and end are shown and parsed the same way.
            builder.AddComponentParameter(309, "Format", AeQgWW);
            // AegQK is nullable. Nothing is chosen until the user picks a date, and the value
            // matters only when AeW9v1v is checked with "--date" selected.
            builder.AddComponentParameter(310, "Value", AegQK);
            builder.AddComponentParameter(311, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => AegQK = value));
            builder.AddComponentParameter(312, "ValueExpression", (Expression<Func<DateTime?>>)(() => AegQK));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(314, "div");
            builder.AddAttribute(315, "style", "grid-row:2; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton<string>>(316);
            builder.AddComponentParameter(317, "Label", "Start of");
            builder.AddComponentParameter(318, "Name", "rbDateStart");
            builder.AddComponentParameter(319, "Value", "--start-offset");
            builder.AddComponentParameter(320, "Checked", AeJB6x1x);
            builder.AddComponentParameter(321, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeJB6x1x = value));
            builder.AddComponentParameter(322, "CheckedExpression", (Expression<Func<string>>)(() => AeJB6x1x));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(324, "div");
            builder.AddAttribute(325, "style", "grid-row:2; grid-column: 2/span 2;");
            // The 'Start of' option comes from Ae0q2q0jG and is stored in AekQG. This list has no
            // filtering.
            builder.OpenComponent<SfDropDownList<string, string>>(326);
            builder.AddComponentParameter(327, "DataSource", Ae0q2q0jG);
            builder.AddComponentParameter(328, "Value", AekQG);
            builder.AddComponentParameter(329, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AekQG = value));
            builder.AddComponentParameter(330, "ValueExpression", (Expression<Func<string>>)(() => AekQG));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(332, "div");
            builder.AddAttribute(333, "style", "grid-row:3; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton<string>>(334);
            builder.AddComponentParameter(335, "Label", "Value");
            builder.AddComponentParameter(336, "Name", "rbDateStart");
            builder.AddComponentParameter(337, "Value", "--none");
            builder.AddComponentParameter(338, "Checked", AeJB6x1x);
            builder.AddComponentParameter(339, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeJB6x1x = value));
            builder.AddComponentParameter(340, "CheckedExpression", (Expression<Func<string>>)(() => AeJB6x1x));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(342, "div");
            builder.AddAttribute(343, "style", "grid-row:3; grid-column: 2;");
            builder.OpenComponent<SfTextBox>(344);
            // With "--none" chosen, the start is given as free text in Ae2qbz5v. The button beside
            // it sends "Resolution1" to OnDatesButtonClick.
            builder.AddComponentParameter(345, "Value", Ae2qbz5v);
            builder.AddComponentParameter(346, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae2qbz5v = value));
            builder.AddComponentParameter(347, "ValueExpression", (Expression<Func<string>>)(() => Ae2qbz5v));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(349, "button");
            builder.AddAttribute(350, "style", "grid-row:3; grid-column:3;");
            builder.AddAttribute(351, "class", "ae-button-cellreference");
            builder.AddAttribute(352, "title", "cell reference");
            builder.AddAttribute(353, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDatesButtonClick("Resolution1")));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(355, "div");
            builder.AddAttribute(356, "style", "grid-row:2; grid-column:1;align-self:center;");
            // AeV5vw switches the Duration row on or off in the bound state, independently of the
            // Start and End checkboxes.
            builder.OpenComponent<SfCheckBox<bool>>(357);
            builder.AddComponentParameter(358, "Label", "Duration");
            builder.AddComponentParameter(359, "Checked", AeV5vw);
            builder.AddComponentParameter(360, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => AeV5vw = value));
            builder.AddComponentParameter(361, "CheckedExpression", (Expression<Func<bool>>)(() => AeV5vw));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(363, "div");
            builder.AddAttribute(364, "style", "grid-row:2; grid-column: 2;");
            builder.OpenComponent<SfTextBox>(365);
            // The duration is kept as text. Any parsing into a number, and pairing it with
            // Ae8xK4q, happens outside this markup.
            builder.AddComponentParameter(366, "Value", Aey3q0z);
            builder.AddComponentParameter(367, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Aey3q0z = value));
            builder.AddComponentParameter(368, "ValueExpression", (Expression<Func<string>>)(() => Aey3q0z));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(370, "div");
            builder.AddAttribute(371, "style", "grid-row:2; grid-column: 3;");
            builder.OpenComponent<SfDropDownList<string, string>>(372);
            // The Duration drop-down lists Ae9g3g8z, and its choice is stored in Ae8xK4q.
            builder.AddComponentParameter(373, "DataSource", Ae9g3g8z);
            builder.AddComponentParameter(374, "Value", Ae8xK4q);
            builder.AddComponentParameter(375, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae8xK4q = value));
            builder.AddComponentParameter(376, "ValueExpression", (Expression<Func<string>>)(() => Ae8xK4q));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(378, "div");
            builder.AddAttribute(379, "style", "grid-row:3; grid-column:1;");
            builder.OpenComponent<SfCheckBox<bool>>(380);
            builder.AddComponentParameter(381, "Label", "End");
            // Ae2qq8qy is the End counterpart of AeW9v1v and is bound the same way.
            builder.AddComponentParameter(382, "Checked", Ae2qq8qy);
            builder.AddComponentParameter(383, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => Ae2qq8qy = value));
            builder.AddComponentParameter(384, "CheckedExpression", (Expression<Func<bool>>)(() => Ae2qq8qy));
            builder.CloseComponent();
            builder.CloseElement();

            // The End fieldset mirrors the Start fieldset with its own fields: AeQqWx for the
            // date, AeQk7kW and Aev6bg for the offset, Ae0qGW4y for the free value, and
            // "Resolution3" for its button.
            builder.OpenElement(386, "fieldset");
            builder.AddAttribute(387, "style", "grid-row:3; grid-column: 2 / span 2;background-color:whitesmoke;");
            builder.OpenElement(388, "div");
            builder.AddAttribute(389, "class", "ae-grid");
            builder.AddAttribute(390, "style", "grid-template-columns:auto 1fr; grid-template-rows:auto auto auto;");

            builder.OpenElement(391, "div");
            builder.AddAttribute(392, "style", "grid-row:1; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton<string>>(393);
            builder.AddComponentParameter(394, "Label", "End on");
            // The end radios use their own group "rbDateEnd" so they never clear the start choice.
            // AeXzGW holds "--end-date", "--end-offset" or "--end-none".
            builder.AddComponentParameter(395, "Name", "rbDateEnd");
            builder.AddComponentParameter(396, "Value", "--end-date");
            builder.AddComponentParameter(397, "Checked", AeXzGW);
            builder.AddComponentParameter(398, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeXzGW = value));
            builder.AddComponentParameter(399, "CheckedExpression", (Expression<Func<string>>)(() => AeXzGW));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(401, "div");
            builder.AddAttribute(402, "style", "grid-row:1; grid-column: 2/span 2;");
            builder.OpenComponent<SfDateTimePicker<DateTime?>>(403);
            builder.AddComponentParameter(404, "Format", AeQgWW);
            // AeQqWx is nullable, like AegQK, and is used only with Ae2qq8qy and "--end-date".
            builder.AddComponentParameter(405, "Value", AeQqWx);
            builder.AddComponentParameter(406, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => AeQqWx = value));
            builder.AddComponentParameter(407, "ValueExpression", (Expression<Func<DateTime?>>)(() => AeQqWx));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(409, "div");
            builder.AddAttribute(410, "style", "grid-row:2; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton<string>>(411);
            builder.AddComponentParameter(412, "Label", "End of");
            builder.AddComponentParameter(413, "Name", "rbDateEnd");
            builder.AddComponentParameter(414, "Value", "--end-offset");
            builder.AddComponentParameter(415, "Checked", AeXzGW);
            builder.AddComponentParameter(416, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeXzGW = value));
            builder.AddComponentParameter(417, "CheckedExpression", (Expression<Func<string>>)(() => AeXzGW));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(419, "div");
            builder.AddAttribute(420, "style", "grid-row:2; grid-column: 2/span 2;");
            builder.OpenComponent<SfDropDownList<string, string>>(421);
            // The 'End of' option comes from AeQk7kW and is stored in Aev6bg, separate from the
            // start offset list.
            builder.AddComponentParameter(422, "DataSource", AeQk7kW);
            builder.AddComponentParameter(423, "Value", Aev6bg);
            builder.AddComponentParameter(424, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Aev6bg = value));
            builder.AddComponentParameter(425, "ValueExpression", (Expression<Func<string>>)(() => Aev6bg));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(427, "div");
            builder.AddAttribute(428, "style", "grid-row:3; grid-column: 1; align-self:center;");
            builder.OpenComponent<SfRadioButton<string>>(429);
            builder.AddComponentParameter(430, "Label", "Value");
            builder.AddComponentParameter(431, "Name", "rbDateEnd");
            builder.AddComponentParameter(432, "Value", "--end-none");
            builder.AddComponentParameter(433, "Checked", AeXzGW);
            builder.AddComponentParameter(434, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeXzGW = value));
            builder.AddComponentParameter(435, "CheckedExpression", (Expression<Func<string>>)(() => AeXzGW));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(437, "div");
            builder.AddAttribute(438, "style", "grid-row:3; grid-column: 2;");
            builder.OpenComponent<SfTextBox>(439);
            // With "--end-none" chosen, the end is given as free text in Ae0qGW4y.
            builder.AddComponentParameter(440, "Value", Ae0qGW4y);
            builder.AddComponentParameter(441, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae0qGW4y = value));
            builder.AddComponentParameter(442, "ValueExpression", (Expression<Func<string>>)(() => Ae0qGW4y));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(444, "button");
            builder.AddAttribute(445, "style", "grid-row:3; grid-column:3;");
            builder.AddAttribute(446, "class", "ae-button-cellreference");
            builder.AddAttribute(447, "title", "cell reference");
            // The end row's button sends "Resolution3", which lets OnDatesButtonClick tell it
            // apart from the start row's "Resolution1".
            builder.AddAttribute(448, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDatesButtonClick("Resolution3")));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These two closes end the inner and outer grids opened at the top of the method; the
            // End fieldset and its grid were closed just above.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
