/*
 * Builds the whole Quick Functions panel by hand with a RenderTreeBuilder instead of markup: a
 * header with status text and a refresh button, a scrolling content area holding a six-item
 * accordion, and a footer with Help, OK and Cancel. BuildRenderTree lays out the frame and hands
 * each accordion item's body to its own Render method, and the Write item nests a tab strip whose
 * tabs call three further Render methods. Every button goes through ClickAction, which turns a
 * fixed action name into a callback to RunAction. Inputs are two-way bound to the component's own
 * members, so those members hold the user's current choices whenever an action runs. Each render
 * re-reads IsBusy, ShowPivotOptions and ArrangeMode to decide which optional parts appear.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace PririTia.Function
{
    public partial class QuickFunctions : ComponentBase
    {
        /// <summary>
        /// Blazor diffs successive renders by these sequence numbers, so each call site needs a
        /// fixed number that does not change between renders. Computing them, or reordering calls
        /// while keeping the numbers, would make the diff match the wrong frames. Every Open call
        /// must be paired with a Close of the same kind (element or component) in nesting order, or
        /// the builder throws when the frame tree is finalised.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Root element for the whole panel. It stays open until the last call of this method,
            // so the header, content and footer below are all its children.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            // Header strip: a fixed bold title, the status line and the refresh button sit side by
            // side as children of this div.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            // AddMarkupContent inserts the string as raw HTML without encoding. That is why it is
            // used only for fixed text like this title and never for StatusText.
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Quick Functions</b></div>");
            builder.OpenElement(5, "div");
            // StatusStyle is appended after a fixed vertical-alignment rule, so the status line
            // stays centred whatever extra CSS it supplies. If StatusStyle is null, C# string
            // concatenation treats it as empty and only the fixed rule remains.
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            // AddContent HTML-encodes the text, so any characters in StatusText appear literally
            // and are not parsed as markup.
            builder.AddContent(7, StatusText);
            builder.CloseElement();
            // The refresh button has no text content. What it shows comes from the
            // ae-button-refresh class, and the title attribute gives it a hover tooltip.
            builder.OpenElement(9, "button");
            // Passes the action name to RunAction through ClickAction, so RunAction performs the
            // preview refresh and the component re-renders afterwards.
            builder.AddAttribute(10, "onclick", ClickAction("ButtonRefresh_Click"));
            builder.AddAttribute(11, "class", "ae-button-refresh");
            builder.AddAttribute(12, "title", "refresh");
            // The first Close ends the refresh button, the second ends the header div; swapping
            // them or dropping one would nest the content area inside the header.
            builder.CloseElement();
            builder.CloseElement();

            // Content area that holds the busy spinner and the accordion, with fixed padding
            // around both.
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "aewiz-content");
            builder.AddAttribute(16, "style", "padding:10px;");
            // The spinner is added in front of the accordion, not in place of it, so the accordion
            // stays rendered and usable underneath while IsBusy is true. Because sequence 17
            // appears only in this branch, the diff simply inserts or removes that one frame when
            // IsBusy flips.
            if (IsBusy)
            {
                builder.AddMarkupContent(17, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            // The accordion and everything inside it are components, so they use OpenComponent and
            // CloseComponent rather than the element calls.
            builder.OpenComponent<SfAccordion>(18);
            // Single mode keeps at most one item expanded: opening another item collapses the one
            // that was open.
            builder.AddComponentParameter(19, "ExpandMode", ExpandMode.Single);
            // ChildContent is a RenderFragment lambda. Its builder argument is a separate builder
            // for the accordion's children, and its sequence numbers only need to be consistent
            // within that fragment.
            builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(accordion =>
            {
                accordion.OpenComponent<AccordionItems>(21);
                // AccordionItems takes its items through another nested fragment, so the six
                // AccordionItem components below are children of that container and not of the
                // accordion itself.
                accordion.AddComponentParameter(22, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<AccordionItem>(23);
                    // Only the Overview item receives Expanded, so it is the one shown open when
                    // the panel first appears. Given Single mode, it closes when the user opens
                    // any other item.
                    items.AddComponentParameter(24, "Expanded", true);
                    items.AddComponentParameter(25, "HeaderTemplate", (RenderFragment)(header => header.AddContent(26, "Overview")));
                    // The method group is cast to RenderFragment. RenderOverview runs only when
                    // the accordion renders this item's content, and it gets the accordion's
                    // builder for that content.
                    items.AddComponentParameter(27, "ContentTemplate", (RenderFragment)RenderOverview);
                    items.CloseComponent();

                    // Pivot item. Its header fragment and content method follow the same pattern
                    // as every other item here: a fixed text header and a Render method for the
                    // body.
                    items.OpenComponent<AccordionItem>(30);
                    items.AddComponentParameter(31, "HeaderTemplate", (RenderFragment)(header => header.AddContent(32, "Pivot")));
                    items.AddComponentParameter(33, "ContentTemplate", (RenderFragment)RenderPivot);
                    items.CloseComponent();

                    // The numbers between 33 and 101 are the ones RenderPivot uses in its own
                    // builder. The items step over each Render method's range in the same way,
                    // which keeps all numbers in ascending order through the file.
                    items.OpenComponent<AccordionItem>(101);
                    items.AddComponentParameter(102, "HeaderTemplate", (RenderFragment)(header => header.AddContent(103, "Arrange")));
                    items.AddComponentParameter(104, "ContentTemplate", (RenderFragment)RenderArrange);
                    items.CloseComponent();

                    // Filter item. Its content comes from RenderFilter, whose numbers fall between
                    // 232 and 347.
                    items.OpenComponent<AccordionItem>(229);
                    items.AddComponentParameter(230, "HeaderTemplate", (RenderFragment)(header => header.AddContent(231, "Filter")));
                    items.AddComponentParameter(232, "ContentTemplate", (RenderFragment)RenderFilter);
                    items.CloseComponent();

                    // The Sort / Count item bundles the sorting rules and the row-limit box into
                    // one body, both drawn by RenderSortCount.
                    items.OpenComponent<AccordionItem>(347);
                    items.AddComponentParameter(348, "HeaderTemplate", (RenderFragment)(header => header.AddContent(349, "Sort / Count")));
                    items.AddComponentParameter(350, "ContentTemplate", (RenderFragment)RenderSortCount);
                    items.CloseComponent();

                    // Write item, last in the list. Its body is a tab strip built by RenderWrite,
                    // not a plain form.
                    items.OpenComponent<AccordionItem>(441);
                    items.AddComponentParameter(442, "HeaderTemplate", (RenderFragment)(header => header.AddContent(443, "Write")));
                    items.AddComponentParameter(444, "ContentTemplate", (RenderFragment)RenderWrite);
                    items.CloseComponent();
                }));
                accordion.CloseComponent();
            }));
            // Ends the SfAccordion component. The following CloseElement then ends the content div
            // opened before the spinner.
            builder.CloseComponent();
            builder.CloseElement();

            // Footer with the Help, OK and Cancel buttons and the required-field note. Like the
            // header, it is a child of the root container.
            builder.OpenElement(622, "div");
            builder.AddAttribute(623, "class", "aewiz-footer");
            builder.OpenElement(624, "button");
            builder.AddAttribute(625, "class", "btn btn-secondary");
            // Help, OK and Cancel each pass only a fixed action name. Whatever they do happens
            // inside RunAction, and the component re-renders after it.
            builder.AddAttribute(626, "onclick", ClickAction("Help"));
            builder.AddContent(627, "Help");
            builder.CloseElement();
            // An empty div placed between the Help button and the required-field note. It has no
            // content of its own.
            builder.AddMarkupContent(628, "<div style></div>");
            // Static note keyed to an asterisk. This is plain markup, so nothing here marks any
            // input as required.
            builder.AddMarkupContent(629, "<div style>* required</div>");
            builder.OpenElement(630, "button");
            builder.AddAttribute(631, "class", "btn btn-success");
            // OK is given the success style to set it apart from Help and Cancel. Its behaviour,
            // like theirs, is decided by RunAction from the name passed here.
            builder.AddAttribute(632, "onclick", ClickAction("OK"));
            builder.AddContent(633, "OK");
            builder.CloseElement();
            builder.OpenElement(635, "button");
            builder.AddAttribute(636, "class", "btn btn-secondary");
            builder.AddAttribute(637, "onclick", ClickAction("Cancel"));
            builder.AddContent(638, "Cancel");
            builder.CloseElement();
            builder.CloseElement();

            // Closes the aewiz-container root. By this point every element and component opened in
            // this method has been closed in reverse order.
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps an action name in a mouse-click callback. With this component as receiver, Blazor
        /// re-renders the component after the delegate finishes. The MouseEventArgs is ignored, and
        /// the action string captured by the lambda is the only input RunAction gets. A new
        /// callback is created on every render, one per button.
        /// </summary>
        private EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs> ClickAction(string action)
        {
            return EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => RunAction(action));
        }

        /// <summary>
        /// Draws the Overview body as a single static block of markup with one sequence number,
        /// since nothing in it depends on component state.
        /// </summary>
        private void RenderOverview(RenderTreeBuilder builder)
        {
            // Three text rows laid out with inline grid positions; the third row is tinted green
            // to set off the note about the temporary worksheet. The embedded line breaks are
            // whitespace between the divs and do not affect layout.
            builder.AddMarkupContent(28, "<div class=\"ae-grid\" style=\"grid-template-rows:auto auto auto 1fr; grid-template-columns:auto 1fr auto;\"><div style=\"grid-row:1; grid-column:1; align-self: center;\">Quick Functions for Quick Queries</div>\r\n"
                + "<div style=\"grid-row:2; grid-column:1; align-self: center;\">Modify your data using these optional functions before writing the results into your worksheet. The functions are always executed in the order of the tabs. Preview your changes at any time by clicking the Refresh button (upper right). Convert your Quick Query to an PririTia Macro for more analysis capability.</div>\r\n"
                + "<div style=\"grid-row:3; grid-column:1; align-self: center; background-color:#C0FFC0;\">Interim results are shown in a temporary (AE Step Results) worksheet so you can see the effect of various function options. The temporary worksheet may contain only a sample of the actual results. Click the Write to Worksheet button to write the full results to your selected worksheet cell and remove the temporary worksheet.</div></div>");
        }

        /// <summary>
        /// Draws the Pivot body: a By Name checkbox and the column list are always shown. The
        /// columns-to-keep list, cell-value column and aggregation choices appear only while
        /// ShowPivotOptions is true.
        /// </summary>
        private void RenderPivot(RenderTreeBuilder builder)
        {
            // Outer grid for the whole Pivot body. It is closed at the end of the method, after
            // the optional block.
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "ae-grid");
            builder.AddAttribute(36, "style", "grid-template-rows:auto auto auto auto auto auto 1fr; grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(37, "<div style=\"grid-row:1; align-self: center;\"><b>Pivot to Columns</b></div>");

            // The checkbox cell spans columns 2 and 3 of the first row, next to the bold title in
            // column 1.
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "style", "grid-row:1;grid-column:2/span 2;");
            builder.OpenComponent<SfCheckBox<bool>>(40);
            // The onchange attribute is handed to the checkbox as an extra attribute, so
            // PivotByName_Changed receives a ChangeEventArgs. This is separate from the
            // CheckedChanged binding below.
            builder.AddAttribute(41, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, PivotByName_Changed));
            builder.AddComponentParameter(42, "Label", "By Name");
            builder.AddComponentParameter(43, "Checked", PivotByName);
            // CheckedChanged writes the new state into PivotByName, and CheckedExpression names
            // that member. Together with Checked these three parameters form the two-way binding
            // pattern.
            builder.AddComponentParameter(44, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => PivotByName = value));
            builder.AddComponentParameter(45, "CheckedExpression", (Expression<Func<bool>>)(() => PivotByName));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "style", "grid-row:2;grid-column:1/span 3;");
            // Column picker for the pivot. DataSource supplies the choices and Value shows
            // PivotColumn, but there is no ValueChanged. PivotColumn therefore changes only if
            // PivotColumn_Selected sets it.
            builder.OpenComponent<SfDropDownList<string, string>>(49);
            builder.AddComponentParameter(50, "PopupHeight", "300px");
            builder.AddComponentParameter(51, "DataSource", PivotColumns);
            builder.AddComponentParameter(52, "Value", PivotColumn);
            // The dropdown takes its event handlers as a DropDownListEvents child component inside
            // ChildContent, not as direct parameters.
            builder.AddComponentParameter(53, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<DropDownListEvents<string, string>>(54);
                // OnValueSelect passes a SelectEventArgs carrying the picked item to
                // PivotColumn_Selected.
                events.AddComponentParameter(55, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<string>>(this, PivotColumn_Selected));
                events.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // The whole options block, with the keep list, cell values and aggregation, exists
            // only while ShowPivotOptions is true. When it is false those components are removed
            // from the tree, and their list box reference is not captured on that render.
            if (ShowPivotOptions)
            {
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "ae-grid0");
                // Nested ae-grid0 row spanning all three outer columns, with its own three-column
                // template for the label, the hint and the delete button.
                builder.AddAttribute(58, "style", "grid-row:3;grid-column:1/span 3;grid-template-columns:1fr auto auto;");
                builder.AddMarkupContent(59, "<div style=\"grid-column:1; align-self: center;\"><b>Columns to Keep</b></div>");
                builder.AddMarkupContent(60, "<div style=\"grid-column:2;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>");
                builder.OpenElement(61, "button");
                builder.AddAttribute(62, "style", "grid-column:3; align-self: center;");
                builder.AddAttribute(63, "class", "ae-button-delete");
                builder.AddAttribute(64, "title", "delete");
                // The delete button carries only its action name. Which entries it removes is
                // decided in RunAction, which can reach the list through the captured
                // ListPivotKeepColumns reference.
                builder.AddAttribute(65, "onclick", ClickAction("ListPivotKeepColumnsDelete_Click"));
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "style", "grid-row:4;grid-column:1/span 3;");
                // The first type argument, string[], is the selection value type and the second,
                // string, is the item type. Selections arrive as an array of item strings.
                builder.OpenComponent<SfListBox<string[], string>>(69);
                builder.AddComponentParameter(70, "DataSource", PivotKeepColumns);
                builder.AddComponentParameter(71, "Height", "200px");
                // Drag and drop lets the user reorder the entries, as the hint above says. The
                // order the list box ends up with is held by the component, not written back into
                // the array bound here.
                builder.AddComponentParameter(72, "AllowDragAndDrop", true);
                builder.AddComponentParameter(73, "Value", PivotKeepColumnsSelected);
                // Two-way binding: selecting entries replaces PivotKeepColumnsSelected with a new
                // array of the selected strings.
                builder.AddComponentParameter(74, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => PivotKeepColumnsSelected = value));
                builder.AddComponentParameter(75, "ValueExpression", (Expression<Func<string[]>>)(() => PivotKeepColumnsSelected));
                builder.AddComponentParameter(76, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<ListBoxSelectionSettings>(77);
                    // Multiple mode allows several entries to be selected at once, which is why
                    // the bound value is an array.
                    settings.AddComponentParameter(78, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Multiple);
                    settings.CloseComponent();
                }));
                // Stores the live list box instance in ListPivotKeepColumns after this render, so
                // other methods can read or change the list directly. The cast matches the
                // component type opened above.
                builder.AddComponentReferenceCapture(79, value => ListPivotKeepColumns = (SfListBox<string[], string>)value);
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(80, "<div style=\"grid-row:5;grid-column:1/span 3; align-self: center;\"><b>Cell Values</b></div>");
                builder.OpenElement(81, "div");
                builder.AddAttribute(82, "style", "grid-row:6;grid-column:1/span 3;");
                builder.OpenComponent<SfDropDownList<string, string>>(83);
                // Cell value column picker. Like the pivot column picker, it has no ValueChanged
                // and relies on PivotValueColumn_Selected to react to a choice.
                builder.AddComponentParameter(84, "DataSource", PivotValueColumns);
                builder.AddComponentParameter(85, "PopupHeight", "300px");
                builder.AddComponentParameter(86, "Value", PivotValueColumn);
                builder.AddComponentParameter(87, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<DropDownListEvents<string, string>>(88);
                    events.AddComponentParameter(89, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<string>>(this, PivotValueColumn_Selected));
                    events.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(90, "<div style=\"grid-row:7;grid-column:1/span 3; align-self: center;\"><b>Aggregation</b></div>");
                builder.OpenElement(91, "div");
                builder.AddAttribute(92, "style", "grid-row:8;grid-column:1/span 3;");
                builder.OpenComponent<SfDropDownList<string, string>>(93);
                // Aggregation picker filled from PivotAggregations. PivotAggregation is shown one
                // way and is updated only through PivotAggregation_Selected.
                builder.AddComponentParameter(94, "DataSource", PivotAggregations);
                builder.AddComponentParameter(95, "PopupHeight", "300px");
                builder.AddComponentParameter(96, "Value", PivotAggregation);
                builder.AddComponentParameter(97, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<DropDownListEvents<string, string>>(98);
                    events.AddComponentParameter(99, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<string>>(this, PivotAggregation_Selected));
                    events.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Closes the outer Pivot grid whether or not the options block was drawn, so both
            // cases keep the open and close calls paired.
            builder.CloseElement();
        }

        /// <summary>
        /// Draws the Arrange body: five radio buttons choose ArrangeMode, and the mode then decides
        /// what the right-hand area shows. NAME and POSITION get a draggable list with reset and
        /// delete buttons, SORT gets from/to pickers and a checkbox list, and NONE or MULTIROW show
        /// the radio buttons alone.
        /// </summary>
        private void RenderArrange(RenderTreeBuilder builder)
        {
            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "ae-grid");
            builder.AddAttribute(107, "style", "grid-template-rows:auto auto auto auto auto auto auto auto auto 1fr; grid-template-columns:auto 1fr auto auto;");
            builder.AddMarkupContent(108, "<div style=\"grid-row:1; grid-column:1;\"><b>Arrange Columns</b></div>");

            builder.OpenElement(109, "div");
            builder.AddAttribute(110, "style", "grid-row:2; grid-column:1;");
            // The five radio buttons share the group name rbArrange, so the browser lets only one
            // be on at a time. Each carries its own fixed Value string.
            builder.OpenComponent<SfRadioButton<string>>(111);
            // Each radio also routes its change event to ArrangeMode_Changed, in addition to the
            // CheckedChanged binding that writes ArrangeMode.
            builder.AddAttribute(112, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ArrangeMode_Changed));
            builder.AddComponentParameter(113, "Value", "NONE");
            builder.AddComponentParameter(114, "Name", "rbArrange");
            builder.AddComponentParameter(115, "Label", "No Change");
            // Checked is bound to ArrangeMode for every button. A radio shows as selected when
            // ArrangeMode equals its Value; for example, ArrangeMode "SORT" selects only the Sort
            // By Column Name button.
            builder.AddComponentParameter(116, "Checked", ArrangeMode);
            builder.AddComponentParameter(117, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => ArrangeMode = value));
            builder.AddComponentParameter(118, "CheckedExpression", (Expression<Func<string>>)(() => ArrangeMode));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(120, "div");
            builder.AddAttribute(121, "style", "grid-row:3; grid-column:1;");
            builder.OpenComponent<SfRadioButton<string>>(122);
            builder.AddAttribute(123, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ArrangeMode_Changed));
            builder.AddComponentParameter(124, "Value", "NAME");
            builder.AddComponentParameter(125, "Name", "rbArrange");
            builder.AddComponentParameter(126, "Label", "By Name");
            builder.AddComponentParameter(127, "Checked", ArrangeMode);
            builder.AddComponentParameter(128, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => ArrangeMode = value));
            builder.AddComponentParameter(129, "CheckedExpression", (Expression<Func<string>>)(() => ArrangeMode));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(131, "div");
            builder.AddAttribute(132, "style", "grid-row:4; grid-column:1;");
            builder.OpenComponent<SfRadioButton<string>>(133);
            builder.AddAttribute(134, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ArrangeMode_Changed));
            builder.AddComponentParameter(135, "Value", "POSITION");
            builder.AddComponentParameter(136, "Name", "rbArrange");
            builder.AddComponentParameter(137, "Label", "By Position");
            builder.AddComponentParameter(138, "Checked", ArrangeMode);
            builder.AddComponentParameter(139, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => ArrangeMode = value));
            builder.AddComponentParameter(140, "CheckedExpression", (Expression<Func<string>>)(() => ArrangeMode));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(142, "div");
            builder.AddAttribute(143, "style", "grid-row:5; grid-column:1;");
            builder.OpenComponent<SfRadioButton<string>>(144);
            builder.AddAttribute(145, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ArrangeMode_Changed));
            builder.AddComponentParameter(146, "Value", "SORT");
            builder.AddComponentParameter(147, "Name", "rbArrange");
            builder.AddComponentParameter(148, "Label", "Sort By Column Name");
            builder.AddComponentParameter(149, "Checked", ArrangeMode);
            builder.AddComponentParameter(150, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => ArrangeMode = value));
            builder.AddComponentParameter(151, "CheckedExpression", (Expression<Func<string>>)(() => ArrangeMode));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(153, "div");
            builder.AddAttribute(154, "style", "grid-row:6; grid-column:1;");
            builder.OpenComponent<SfRadioButton<string>>(155);
            builder.AddAttribute(156, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ArrangeMode_Changed));
            builder.AddComponentParameter(157, "Value", "MULTIROW");
            builder.AddComponentParameter(158, "Name", "rbArrange");
            builder.AddComponentParameter(159, "Label", "MultiColumn (-1,-2) to MultiRow");
            builder.AddComponentParameter(160, "Checked", ArrangeMode);
            builder.AddComponentParameter(161, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => ArrangeMode = value));
            builder.AddComponentParameter(162, "CheckedExpression", (Expression<Func<string>>)(() => ArrangeMode));
            builder.CloseComponent();
            builder.CloseElement();

            // Only the NAME and POSITION modes show this block. Both use the same list, so a
            // maintainer adding a mode that needs a reorderable list would extend this condition.
            if (ArrangeMode == "NAME" || ArrangeMode == "POSITION")
            {
                // Hint placed in row 1 next to the title, right-aligned in column 2, above the
                // list.
                builder.AddMarkupContent(163, "<div class=\"ae-text-green\" style=\"grid-row:1; grid-column:2;justify-self:end;\">drag and drop to reorder</div>");
                builder.OpenElement(164, "button");
                builder.AddAttribute(165, "style", "grid-row:1; grid-column: 3; align-self: center;");
                builder.AddAttribute(166, "class", "ae-button-undo");
                builder.AddAttribute(167, "title", "reset");
                // The reset button sends this action name unchanged to RunAction; the SORT branch
                // below sends the same name.
                builder.AddAttribute(168, "onclick", ClickAction("AeQ9j6vQ"));
                builder.CloseElement();
                builder.OpenElement(170, "button");
                builder.AddAttribute(171, "style", "grid-row:1; grid-column: 4; align-self: center;");
                builder.AddAttribute(172, "class", "ae-button-delete");
                builder.AddAttribute(173, "title", "delete");
                // Delete button for the NAME and POSITION modes only; the SORT branch offers reset
                // but no delete.
                builder.AddAttribute(174, "onclick", ClickAction("ButtonArrangeDelete_Click"));
                builder.CloseElement();

                builder.OpenElement(175, "div");
                // The list spans rows 2 to 9 and columns 2 to 4, so it sits to the right of the
                // radio buttons, which occupy column 1.
                builder.AddAttribute(176, "style", "grid-row:2/span 8; grid-column:2/span 3;");
                builder.OpenComponent<SfListBox<string[], string>>(177);
                // ArrangeColumns feeds both this list and the SORT list below, so both modes work
                // from the same set of column entries.
                builder.AddComponentParameter(178, "DataSource", ArrangeColumns);
                builder.AddComponentParameter(179, "Height", "300px");
                builder.AddComponentParameter(180, "AllowDragAndDrop", true);
                builder.AddComponentParameter(181, "Value", ArrangeColumnsSelected);
                // Selecting entries replaces ArrangeColumnsSelected with the chosen strings; the
                // SORT list binds the same member.
                builder.AddComponentParameter(182, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => ArrangeColumnsSelected = value));
                builder.AddComponentParameter(183, "ValueExpression", (Expression<Func<string[]>>)(() => ArrangeColumnsSelected));
                builder.AddComponentParameter(184, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<ListBoxSelectionSettings>(185);
                    settings.AddComponentParameter(186, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Multiple);
                    settings.CloseComponent();
                }));
                // ListArrangeColumns is captured only from this branch. The SORT branch's list is
                // not captured, so the field is set only on renders where ArrangeMode is NAME or
                // POSITION.
                builder.AddComponentReferenceCapture(187, value => ListArrangeColumns = (SfListBox<string[], string>)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // SORT mode: the user picks a first and last column and ticks columns in the list; the
            // hint describes the sort as running from the first-selected to the last-selected
            // column.
            if (ArrangeMode == "SORT")
            {
                builder.AddMarkupContent(188, "<div class=\"ae-text-green\" style=\"grid-row:1; grid-column:2/span 3;\">Sort from first-selected to last-selected column</div>");
                builder.OpenElement(189, "button");
                // Here the reset button takes column 4, since the hint spans columns 2 and 3 and
                // there is no delete button beside it.
                builder.AddAttribute(190, "style", "grid-row:1; grid-column: 4; align-self: center;");
                builder.AddAttribute(191, "class", "ae-button-undo");
                builder.AddAttribute(192, "title", "reset");
                builder.AddAttribute(193, "onclick", ClickAction("AeQ9j6vQ"));
                builder.CloseElement();

                builder.OpenElement(194, "div");
                // The From picker goes in row 7 of column 1, under the five radio buttons in rows
                // 2 to 6, and the To picker follows in row 8.
                builder.AddAttribute(195, "style", "grid-row:7; grid-column:1;");
                builder.OpenComponent<SfDropDownList<string, string>>(196);
                builder.AddComponentParameter(197, "DataSource", ArrangeFromColumns);
                builder.AddComponentParameter(198, "PopupHeight", "300px");
                builder.AddComponentParameter(199, "Value", ArrangeFrom);
                // ArrangeFrom is two-way bound here and ArrangeFrom_Selected also runs on
                // selection. Both routes fire when the user picks an entry.
                builder.AddComponentParameter(200, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ArrangeFrom = value));
                builder.AddComponentParameter(201, "ValueExpression", (Expression<Func<string>>)(() => ArrangeFrom));
                builder.AddComponentParameter(202, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<DropDownListEvents<string, string>>(203);
                    events.AddComponentParameter(204, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<string>>(this, ArrangeFrom_Selected));
                    events.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(205, "div");
                builder.AddAttribute(206, "style", "grid-row:8; grid-column:1;");
                builder.OpenComponent<SfDropDownList<string, string>>(207);
                builder.AddComponentParameter(208, "PopupHeight", "300px");
                // The To picker lists ArrangeToColumns, a source separate from ArrangeFromColumns,
                // and binds ArrangeTo the same way, plus ArrangeTo_Selected on selection.
                builder.AddComponentParameter(209, "DataSource", ArrangeToColumns);
                builder.AddComponentParameter(210, "Value", ArrangeTo);
                builder.AddComponentParameter(211, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ArrangeTo = value));
                builder.AddComponentParameter(212, "ValueExpression", (Expression<Func<string>>)(() => ArrangeTo));
                builder.AddComponentParameter(213, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<DropDownListEvents<string, string>>(214);
                    events.AddComponentParameter(215, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<string>>(this, ArrangeTo_Selected));
                    events.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();

                // Same position and data as the NAME/POSITION list, but without drag and drop and
                // without a reference capture.
                builder.OpenElement(217, "div");
                builder.AddAttribute(218, "style", "grid-row:2/span 8; grid-column:2/span 3;");
                builder.OpenComponent<SfListBox<string[], string>>(219);
                builder.AddComponentParameter(220, "DataSource", ArrangeColumns);
                builder.AddComponentParameter(221, "Height", "300px");
                builder.AddComponentParameter(222, "Value", ArrangeColumnsSelected);
                builder.AddComponentParameter(223, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => ArrangeColumnsSelected = value));
                builder.AddComponentParameter(224, "ValueExpression", (Expression<Func<string[]>>)(() => ArrangeColumnsSelected));
                builder.AddComponentParameter(225, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<ListBoxSelectionSettings>(226);
                    // ShowCheckbox draws a checkbox beside each entry for selection; no selection
                    // Mode is set on this list.
                    settings.AddComponentParameter(227, "ShowCheckbox", true);
                    settings.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Closes the Arrange grid. It runs in every mode, so the element stays balanced
            // whichever branch ran.
            builder.CloseElement();
        }

        /// <summary>
        /// Draws the Filter body: an Add Filter box collects a column, a criteria and a value, and
        /// the Add button hands them to RunAction. Below it, the Keep/Remove choice, a delete
        /// button and a reorderable list show the rules collected so far.
        /// </summary>
        private void RenderFilter(RenderTreeBuilder builder)
        {
            builder.OpenElement(233, "div");
            builder.AddAttribute(234, "class", "ae-grid");
            builder.AddAttribute(235, "style", "grid-template-rows:auto; grid-template-columns:1fr;");

            // The fieldset with a legend frames the inputs for a new rule apart from the list of
            // existing rules.
            builder.OpenElement(236, "fieldset");
            builder.AddAttribute(237, "style", "grid-row:1;grid-column:1;background-color:whitesmoke;");
            builder.AddMarkupContent(238, "<legend><b>Add Filter</b></legend>");
            builder.OpenElement(239, "div");
            builder.AddAttribute(240, "class", "ae-grid");
            builder.AddAttribute(241, "style", "grid-template-columns:1fr;");

            builder.OpenElement(242, "div");
            builder.AddAttribute(243, "class", "ae-grid0");
            // Column row: label, By Name checkbox and dropdown in three columns, the dropdown
            // taking the remaining width.
            builder.AddAttribute(244, "style", "grid-row:1;grid-template-columns:auto auto 1fr;");
            builder.AddMarkupContent(245, "<div style=\"grid-column:1;align-self:center;\">Column</div>");
            builder.OpenElement(246, "div");
            builder.AddAttribute(247, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfCheckBox<bool>>(248);
            // FilterByName_Changed receives the checkbox's change event, while CheckedChanged
            // separately keeps FilterByName in step.
            builder.AddAttribute(249, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, FilterByName_Changed));
            builder.AddComponentParameter(250, "Label", "By Name");
            builder.AddComponentParameter(251, "Checked", FilterByName);
            builder.AddComponentParameter(252, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => FilterByName = value));
            builder.AddComponentParameter(253, "CheckedExpression", (Expression<Func<bool>>)(() => FilterByName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(255, "div");
            builder.AddAttribute(256, "style", "grid-column:3;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(257);
            builder.AddComponentParameter(258, "DataSource", FilterColumns);
            builder.AddComponentParameter(259, "PopupHeight", "300px");
            builder.AddComponentParameter(260, "Value", FilterColumn);
            // FilterColumn is two-way bound, and FilterColumn_Selected also runs when an entry is
            // picked. The handler can therefore rely on the bound value or on the event arguments.
            builder.AddComponentParameter(261, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FilterColumn = value));
            builder.AddComponentParameter(262, "ValueExpression", (Expression<Func<string>>)(() => FilterColumn));
            builder.AddComponentParameter(263, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<DropDownListEvents<string, string>>(264);
                events.AddComponentParameter(265, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<string>>(this, FilterColumn_Selected));
                events.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(267, "div");
            builder.AddAttribute(268, "class", "ae-grid0");
            builder.AddAttribute(269, "style", "grid-row:2;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(270, "<div style=\"grid-column:1;align-self:center;\">Criteria</div>");
            builder.OpenElement(271, "div");
            builder.AddAttribute(272, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(273);
            // The criteria picker has only the two-way binding and no event child, so a change
            // updates FilterCriteria without calling any handler.
            builder.AddComponentParameter(274, "DataSource", FilterCriteriaList);
            builder.AddComponentParameter(275, "PopupHeight", "300px");
            builder.AddComponentParameter(276, "Value", FilterCriteria);
            builder.AddComponentParameter(277, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FilterCriteria = value));
            builder.AddComponentParameter(278, "ValueExpression", (Expression<Func<string>>)(() => FilterCriteria));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(280, "div");
            builder.AddAttribute(281, "class", "ae-grid0");
            builder.AddAttribute(282, "style", "grid-row:3;grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(283, "<div style=\"grid-column:1;align-self:center;\">Value</div>");
            builder.OpenElement(284, "div");
            builder.AddAttribute(285, "style", "grid-column:2;");
            builder.OpenComponent<SfTextBox>(286);
            // Free-text value for the rule. FilterValue gets whatever the text box reports, and no
            // format is checked here.
            builder.AddComponentParameter(287, "Value", FilterValue);
            builder.AddComponentParameter(288, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FilterValue = value));
            builder.AddComponentParameter(289, "ValueExpression", (Expression<Func<string>>)(() => FilterValue));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(291, "button");
            builder.AddAttribute(292, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(293, "style", "grid-column:3;");
            // By the time Add is clicked, the column, criteria and value chosen above are already
            // in their bound members. RunAction reads this state when it handles
            // ButtonFilterAdd_Click.
            builder.AddAttribute(294, "onclick", ClickAction("ButtonFilterAdd_Click"));
            builder.AddContent(295, "Add");
            builder.CloseElement();
            builder.CloseElement();

            // The two closes end the inner grid and then the Add Filter fieldset, before the rules
            // header starts.
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(297, "div");
            builder.AddAttribute(298, "class", "ae-grid0");
            // Rules header row with five columns: the title, the two mode radios, the reorder hint
            // and the delete button.
            builder.AddAttribute(299, "style", "grid-row:3; grid-column:1;grid-template-columns:auto auto 1fr auto auto;");
            builder.AddMarkupContent(300, "<div style=\"grid-column:1; align-self: center;\"><b>Filter Rules</b></div>");
            builder.OpenElement(301, "div");
            builder.AddAttribute(302, "style", "grid-column:2;");
            builder.OpenComponent<SfRadioButton<string>>(303);
            // The Keep and Remove radios form the group rbFilter and bind FilterMode. Each also
            // calls FilterMode_Changed, so picking Remove matches sets FilterMode to "REMOVE" and
            // fires the handler.
            builder.AddAttribute(304, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, FilterMode_Changed));
            builder.AddComponentParameter(305, "Value", "KEEP");
            builder.AddComponentParameter(306, "Name", "rbFilter");
            builder.AddComponentParameter(307, "Label", "Keep matches");
            builder.AddComponentParameter(308, "Checked", FilterMode);
            builder.AddComponentParameter(309, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => FilterMode = value));
            builder.AddComponentParameter(310, "CheckedExpression", (Expression<Func<string>>)(() => FilterMode));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(312, "div");
            builder.AddAttribute(313, "style", "grid-column:3;");
            builder.OpenComponent<SfRadioButton<string>>(314);
            builder.AddAttribute(315, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, FilterMode_Changed));
            builder.AddComponentParameter(316, "Value", "REMOVE");
            builder.AddComponentParameter(317, "Name", "rbFilter");
            builder.AddComponentParameter(318, "Label", "Remove matches");
            builder.AddComponentParameter(319, "Checked", FilterMode);
            builder.AddComponentParameter(320, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => FilterMode = value));
            builder.AddComponentParameter(321, "CheckedExpression", (Expression<Func<string>>)(() => FilterMode));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(323, "<div style=\"grid-column:4;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>");
            builder.OpenElement(324, "button");
            builder.AddAttribute(325, "style", "grid-column:5; justify-self:end; align-self: center;");
            builder.AddAttribute(326, "class", "ae-button-delete");
            builder.AddAttribute(327, "title", "delete");
            // Removes rules through RunAction. The action can reach the list through the captured
            // ListFilterRules reference.
            builder.AddAttribute(328, "onclick", ClickAction("ButtonFilterDelete_Click"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(330, "div");
            builder.AddAttribute(331, "style", "grid-row:4;");
            builder.OpenComponent<SfListBox<string[], string>>(332);
            // FilterRules supplies the entries, drag and drop lets the user reorder them, and
            // Multiple mode lets several be selected for deletion.
            builder.AddComponentParameter(333, "DataSource", FilterRules);
            builder.AddComponentParameter(334, "Height", "150px");
            builder.AddComponentParameter(335, "AllowDragAndDrop", true);
            builder.AddComponentParameter(336, "Value", FilterRulesSelected);
            builder.AddComponentParameter(337, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => FilterRulesSelected = value));
            builder.AddComponentParameter(338, "ValueExpression", (Expression<Func<string[]>>)(() => FilterRulesSelected));
            builder.AddComponentParameter(339, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxEvents<string[], string>>(340);
                // Besides the ValueChanged binding, the ListBoxEvents child routes the list's
                // ValueChange event to FilterRules_ValueChange with the list's own change
                // arguments.
                content.AddComponentParameter(341, "ValueChange", EventCallback.Factory.Create<ListBoxChangeEventArgs<string[], string>>(this, FilterRules_ValueChange));
                content.CloseComponent();
                content.OpenComponent<ListBoxSelectionSettings>(343);
                content.AddComponentParameter(344, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Multiple);
                content.CloseComponent();
            }));
            // Keeps the filter list instance in ListFilterRules after each render; this list is
            // always rendered, so the field is refreshed on every render of the Filter body.
            builder.AddComponentReferenceCapture(345, value => ListFilterRules = (SfListBox<string[], string>)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Draws the Sort / Count body: an Add Sort box picks a column and adds it as ascending or
        /// descending, a reorderable rules list with a delete button sits below, and a Count box
        /// sets the row limit.
        /// </summary>
        private void RenderSortCount(RenderTreeBuilder builder)
        {
            builder.OpenElement(351, "div");
            builder.AddAttribute(352, "class", "ae-grid");
            builder.AddAttribute(353, "style", "grid-template-rows:auto auto auto; grid-template-columns:1fr;");

            builder.OpenElement(354, "fieldset");
            builder.AddAttribute(355, "style", "grid-row:1;grid-column:1;background-color:whitesmoke;");
            builder.AddMarkupContent(356, "<legend><b>Add Sort</b></legend>");
            builder.OpenElement(357, "div");
            builder.AddAttribute(358, "class", "ae-grid");
            builder.AddAttribute(359, "style", "grid-template-columns:1fr;");

            builder.OpenElement(360, "div");
            builder.AddAttribute(361, "class", "ae-grid0");
            builder.AddAttribute(362, "style", "grid-row:1;grid-template-columns:auto auto 1fr;");
            builder.AddMarkupContent(363, "<div style=\"grid-column:1; align-self: center;\">Column</div>");
            builder.OpenElement(364, "div");
            builder.AddAttribute(365, "style", "grid-column:2;align-self: center;");
            builder.OpenComponent<SfCheckBox<bool>>(366);
            // SortByName_Changed handles the checkbox's change event alongside the CheckedChanged
            // binding of SortByName.
            builder.AddAttribute(367, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, SortByName_Changed));
            builder.AddComponentParameter(368, "Label", "By Name");
            builder.AddComponentParameter(369, "Checked", SortByName);
            builder.AddComponentParameter(370, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => SortByName = value));
            builder.AddComponentParameter(371, "CheckedExpression", (Expression<Func<bool>>)(() => SortByName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(373, "div");
            builder.AddAttribute(374, "style", "grid-column:3; align-self: center;");
            builder.OpenComponent<SfDropDownList<string, string>>(375);
            // SortColumn is two-way bound with no event child, so choosing a column only updates
            // SortColumn until a button is clicked.
            builder.AddComponentParameter(376, "DataSource", SortColumns);
            builder.AddComponentParameter(377, "PopupHeight", "300px");
            builder.AddComponentParameter(378, "Value", SortColumn);
            builder.AddComponentParameter(379, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SortColumn = value));
            builder.AddComponentParameter(380, "ValueExpression", (Expression<Func<string>>)(() => SortColumn));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(382, "div");
            builder.AddAttribute(383, "class", "ae-grid0");
            builder.AddAttribute(384, "style", "grid-row:2;margin-top:10px;grid-template-columns:1fr auto auto;");
            builder.OpenElement(385, "button");
            builder.AddAttribute(386, "style", "grid-column:2;");
            builder.AddAttribute(387, "class", "btn btn-secondary ae-green");
            // Ascending and Descending each send their own action name, so RunAction can tell the
            // direction from the name alone, with SortColumn already set by the binding.
            builder.AddAttribute(388, "onclick", ClickAction("ButtonSortAscending_Click"));
            builder.AddContent(389, "Ascending");
            builder.CloseElement();
            builder.OpenElement(391, "button");
            builder.AddAttribute(392, "style", "grid-column:3;");
            builder.AddAttribute(393, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(394, "onclick", ClickAction("ButtonSortDescending_Click"));
            builder.AddContent(395, "Descending");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(397, "div");
            builder.AddAttribute(398, "class", "ae-grid0");
            builder.AddAttribute(399, "style", "grid-row:2;grid-template-columns:1fr auto auto;");
            // Sorting Rules header with the reorder hint and the delete button; delete goes
            // through RunAction like the other list deletes.
            builder.AddMarkupContent(400, "<div style=\"align-self: center;\"><b>Sorting Rules</b></div>");
            builder.AddMarkupContent(401, "<div style=\"grid-column:2;justify-self:end; color:forestgreen;\">drag and drop to reorder</div>");
            builder.OpenElement(402, "button");
            builder.AddAttribute(403, "style", "grid-column:3;align-self:center;");
            builder.AddAttribute(404, "class", "ae-button-delete");
            builder.AddAttribute(405, "title", "delete");
            builder.AddAttribute(406, "onclick", ClickAction("ButtonSortDelete_Click"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(408, "div");
            builder.AddAttribute(409, "style", "grid-row:3; grid-column:1");
            builder.OpenComponent<SfListBox<string[], string>>(410);
            // Sort rules list: draggable, multi-select and bound to SortRulesSelected, matching
            // the filter rules list.
            builder.AddComponentParameter(411, "DataSource", SortRules);
            builder.AddComponentParameter(412, "Height", "150px");
            builder.AddComponentParameter(413, "AllowDragAndDrop", true);
            builder.AddComponentParameter(414, "Value", SortRulesSelected);
            builder.AddComponentParameter(415, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => SortRulesSelected = value));
            builder.AddComponentParameter(416, "ValueExpression", (Expression<Func<string[]>>)(() => SortRulesSelected));
            builder.AddComponentParameter(417, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxEvents<string[], string>>(418);
                // The ValueChange event is routed to SortRules_ValueChange in addition to the
                // binding.
                content.AddComponentParameter(419, "ValueChange", EventCallback.Factory.Create<ListBoxChangeEventArgs<string[], string>>(this, SortRules_ValueChange));
                content.CloseComponent();
                content.OpenComponent<ListBoxSelectionSettings>(421);
                content.AddComponentParameter(422, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Multiple);
                content.CloseComponent();
            }));
            // ListSortRules receives the list instance after each render, so actions can work on
            // the list directly.
            builder.AddComponentReferenceCapture(423, value => ListSortRules = (SfListBox<string[], string>)value);
            builder.CloseComponent();
            builder.CloseElement();

            // The Count fieldset holds a single text field for the row limit and a hint.
            builder.OpenElement(425, "fieldset");
            builder.AddAttribute(426, "style", "grid-row:4;grid-column:1;background-color:whitesmoke;");
            builder.AddMarkupContent(427, "<legend><b>Count</b></legend>");
            builder.OpenElement(428, "div");
            builder.AddAttribute(429, "class", "ae-grid");
            builder.AddAttribute(430, "style", "grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(431, "<div style=\"grid-row:1; grid-column:1; align-self: center;\">Maximum Number of Rows</div>");
            builder.OpenElement(432, "div");
            builder.AddAttribute(433, "style", "grid-row:1; grid-column:2;");
            builder.OpenComponent<SfTextBox>(434);
            // MaxRows is held as text. No number check happens here, so any string typed reaches
            // MaxRows as entered.
            builder.AddComponentParameter(435, "Value", MaxRows);
            builder.AddComponentParameter(436, "ValueChanged", EventCallback.Factory.Create<string>(this, value => MaxRows = value));
            builder.AddComponentParameter(437, "ValueExpression", (Expression<Func<string>>)(() => MaxRows));
            builder.CloseComponent();
            builder.CloseElement();
            // Hint shown beside the box; this method does nothing to enforce the zero meaning.
            builder.AddMarkupContent(439, "<div style=\"grid-row:1; grid-column:3; align-self: center;\" class=\"ae-green-text\">\r\n    0 for no limit\r\n</div>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Draws the Write body as a tab strip of three write targets. The selected tab index is
        /// two-way bound to WriteTabIndex, so the member tracks which target the user is looking
        /// at.
        /// </summary>
        private void RenderWrite(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfTab>(445);
            // The style string is passed as a component parameter rather than an element
            // attribute, because SfTab is a component.
            builder.AddComponentParameter(446, "style", "grid-row:1; grid-column:1;");
            // SelectedItem is the index of a tab by its position in TabItems. Choosing Write to
            // Text File, the third tab, sets WriteTabIndex to 2 through SelectedItemChanged.
            builder.AddComponentParameter(447, "SelectedItem", WriteTabIndex);
            builder.AddComponentParameter(448, "SelectedItemChanged", EventCallback.Factory.Create<int>(this, value => WriteTabIndex = value));
            builder.AddComponentParameter(449, "ChildContent", (RenderFragment)(tabs =>
            {
                tabs.OpenComponent<TabItems>(450);
                tabs.AddComponentParameter(451, "ChildContent", (RenderFragment)(tab =>
                {
                    tab.OpenComponent<TabItem>(452);
                    // Each tab's header is a TabHeader child with fixed text, and the tab body
                    // comes from ContentTemplate.
                    tab.AddComponentParameter(453, "ChildContent", (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabHeader>(454);
                        header.AddComponentParameter(455, "Text", "Write to Worksheet");
                        header.CloseComponent();
                    }));
                    // RenderWriteToWorksheet fills the first tab. Its sequence numbers, 457 to
                    // 509, lie between this item's and the next one's.
                    tab.AddComponentParameter(456, "ContentTemplate", (RenderFragment)RenderWriteToWorksheet);
                    tab.CloseComponent();

                    tab.OpenComponent<TabItem>(511);
                    tab.AddComponentParameter(512, "ChildContent", (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabHeader>(513);
                        header.AddComponentParameter(514, "Text", "Append to Worksheet");
                        header.CloseComponent();
                    }));
                    // Second tab; its content numbers, 516 to 554, fall before the third tab's
                    // 556.
                    tab.AddComponentParameter(515, "ContentTemplate", (RenderFragment)RenderAppendToWorksheet);
                    tab.CloseComponent();

                    tab.OpenComponent<TabItem>(556);
                    tab.AddComponentParameter(557, "ChildContent", (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabHeader>(558);
                        header.AddComponentParameter(559, "Text", "Write to Text File");
                        header.CloseComponent();
                    }));
                    // Third tab, whose content numbers run from 561 up to the footer's 622.
                    tab.AddComponentParameter(560, "ContentTemplate", (RenderFragment)RenderWriteToTextFile);
                    tab.CloseComponent();
                }));
                tabs.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws the Write to Worksheet tab: three radio buttons choose how existing cell data is
        /// handled, and one checkbox controls the header row.
        /// </summary>
        private void RenderWriteToWorksheet(RenderTreeBuilder builder)
        {
            builder.OpenElement(457, "div");
            builder.AddAttribute(458, "class", "ae-grid");
            builder.AddAttribute(459, "style", "grid-template-columns:1fr;");

            builder.OpenElement(460, "fieldset");
            builder.AddAttribute(461, "style", "grid-row:1;background-color:whitesmoke;");
            builder.AddMarkupContent(462, "<legend><b>Existing Data</b></legend>");
            builder.OpenElement(463, "div");
            builder.AddAttribute(464, "class", "ae-grid");
            builder.AddAttribute(465, "style", "grid-template-columns: auto 1fr auto;");

            builder.OpenElement(466, "div");
            builder.AddAttribute(467, "style", "grid-row:1;");
            builder.OpenComponent<SfRadioButton<string>>(468);
            // nameof(ExistingData) yields the literal group name "ExistingData", shared by all
            // three radios so only one can be on.
            builder.AddComponentParameter(469, "Name", nameof(ExistingData));
            builder.AddComponentParameter(470, "Value", "KEEPFORMAT");
            builder.AddComponentParameter(471, "Label", "Do not clear cell formatting");
            // These radios have no onchange handler; their only effect is the binding that sets
            // ExistingData to KEEPFORMAT, CLEARBOTH or OVERWRITE.
            builder.AddComponentParameter(472, "Checked", ExistingData);
            builder.AddComponentParameter(473, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => ExistingData = value));
            builder.AddComponentParameter(474, "CheckedExpression", (Expression<Func<string>>)(() => ExistingData));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(476, "div");
            builder.AddAttribute(477, "style", "grid-row:2;");
            builder.OpenComponent<SfRadioButton<string>>(478);
            builder.AddComponentParameter(479, "Name", nameof(ExistingData));
            builder.AddComponentParameter(480, "Value", "CLEARBOTH");
            builder.AddComponentParameter(481, "Label", "Clear data and formatting");
            builder.AddComponentParameter(482, "Checked", ExistingData);
            builder.AddComponentParameter(483, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => ExistingData = value));
            builder.AddComponentParameter(484, "CheckedExpression", (Expression<Func<string>>)(() => ExistingData));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(486, "div");
            builder.AddAttribute(487, "style", "grid-row:3;");
            builder.OpenComponent<SfRadioButton<string>>(488);
            builder.AddComponentParameter(489, "Name", nameof(ExistingData));
            builder.AddComponentParameter(490, "Value", "OVERWRITE");
            builder.AddComponentParameter(491, "Label", "Overwrite (do not clear used range)");
            builder.AddComponentParameter(492, "Checked", ExistingData);
            builder.AddComponentParameter(493, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => ExistingData = value));
            builder.AddComponentParameter(494, "CheckedExpression", (Expression<Func<string>>)(() => ExistingData));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(496, "fieldset");
            builder.AddAttribute(497, "style", "grid-row:2;background-color:whitesmoke;");
            builder.AddMarkupContent(498, "<legend><b>Options</b></legend>");
            builder.OpenElement(499, "div");
            builder.AddAttribute(500, "class", "ae-grid");
            builder.AddAttribute(501, "style", "grid-template-columns: auto 1fr auto;");
            builder.OpenElement(502, "div");
            builder.AddAttribute(503, "style", "grid-row:1;");
            // NoHeaderRow is two-way bound and has no change handler.
            builder.OpenComponent<SfCheckBox<bool>>(504);
            builder.AddComponentParameter(505, "Label", "Do not include header row");
            builder.AddComponentParameter(506, "Name", "{NoHeaderRow}");
            builder.AddComponentParameter(507, "Checked", NoHeaderRow);
            builder.AddComponentParameter(508, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => NoHeaderRow = value));
            builder.AddComponentParameter(509, "CheckedExpression", (Expression<Func<bool>>)(() => NoHeaderRow));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Draws the Append to Worksheet tab: one radio group sets how rows that match existing
        /// rows are handled.
        /// </summary>
        private void RenderAppendToWorksheet(RenderTreeBuilder builder)
        {
            builder.OpenElement(516, "div");
            builder.AddAttribute(517, "class", "ae-grid");
            builder.AddAttribute(518, "style", "grid-template-columns:1fr;");

            builder.OpenElement(519, "fieldset");
            builder.AddAttribute(520, "style", "grid-row:1;background-color:whitesmoke;");
            builder.AddMarkupContent(521, "<legend><b>Matching Rows</b></legend>");
            builder.OpenElement(522, "div");
            builder.AddAttribute(523, "class", "ae-grid");
            builder.AddAttribute(524, "style", "grid-template-columns: 1fr;");
            // The matching rule is shown to the user as text only; this method does no comparison
            // of rows.
            builder.AddMarkupContent(525, "<div style=\"grid-row:1;color:forestgreen;align-self:center;\">A row matches if it has the same values in all text and date columns</div>");

            builder.OpenElement(526, "div");
            builder.AddAttribute(527, "style", "grid-row:2;");
            builder.OpenComponent<SfRadioButton<string>>(528);
            builder.AddComponentParameter(529, "Value", "BOTH");
            // The three radios share group rbWtw2 and bind MatchingRows to BOTH, NOUPDATE or
            // UPDATE, with no change handlers.
            builder.AddComponentParameter(530, "Name", "rbWtw2");
            builder.AddComponentParameter(531, "Label", "Keep both (may create duplicates)");
            builder.AddComponentParameter(532, "Checked", MatchingRows);
            builder.AddComponentParameter(533, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => MatchingRows = value));
            builder.AddComponentParameter(534, "CheckedExpression", (Expression<Func<string>>)(() => MatchingRows));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(536, "div");
            builder.AddAttribute(537, "style", "grid-row:3;");
            builder.OpenComponent<SfRadioButton<string>>(538);
            builder.AddComponentParameter(539, "Value", "NOUPDATE");
            builder.AddComponentParameter(540, "Name", "rbWtw2");
            builder.AddComponentParameter(541, "Label", "Do not change existing rows");
            builder.AddComponentParameter(542, "Checked", MatchingRows);
            builder.AddComponentParameter(543, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => MatchingRows = value));
            builder.AddComponentParameter(544, "CheckedExpression", (Expression<Func<string>>)(() => MatchingRows));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(546, "div");
            builder.AddAttribute(547, "style", "grid-row:4;");
            builder.OpenComponent<SfRadioButton<string>>(548);
            builder.AddComponentParameter(549, "Value", "UPDATE");
            builder.AddComponentParameter(550, "Name", "rbWtw2");
            builder.AddComponentParameter(551, "Label", "Update to new values");
            builder.AddComponentParameter(552, "Checked", MatchingRows);
            builder.AddComponentParameter(553, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => MatchingRows = value));
            builder.AddComponentParameter(554, "CheckedExpression", (Expression<Func<string>>)(() => MatchingRows));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Draws the Write to Text File tab: folder path, file name, delimiter and date format
        /// inputs, plus Browse and See Codes buttons that go through RunAction.
        /// </summary>
        private void RenderWriteToTextFile(RenderTreeBuilder builder)
        {
            builder.OpenElement(561, "div");
            builder.AddAttribute(562, "class", "ae-grid");
            builder.AddAttribute(563, "style", "grid-template-rows:auto; grid-template-columns:1fr;");

            builder.OpenElement(564, "div");
            builder.AddAttribute(565, "class", "ae-grid0");
            builder.AddAttribute(566, "style", "grid-row:1; grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(567, "<div style=\"grid-column:1;align-self:center;\"><b>Folder Path</b></div>");
            builder.OpenElement(568, "div");
            builder.AddAttribute(569, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfTextBox>(570);
            // FolderPath is two-way bound, so both typing and whatever WriteToFileBrowse assigns
            // to it show up here on the next render.
            builder.AddComponentParameter(571, "Value", FolderPath);
            builder.AddComponentParameter(572, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FolderPath = value));
            builder.AddComponentParameter(573, "ValueExpression", (Expression<Func<string>>)(() => FolderPath));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(575, "button");
            builder.AddAttribute(576, "class", "btn btn-secondary");
            builder.AddAttribute(577, "style", "grid-column:3;align-self:center;");
            // Browse sends its action name to RunAction, and the re-render that follows the
            // callback shows any path it stores.
            builder.AddAttribute(578, "onclick", ClickAction("WriteToFileBrowse"));
            builder.AddContent(579, "Browse...");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(581, "div");
            builder.AddAttribute(582, "class", "ae-grid0");
            builder.AddAttribute(583, "style", "grid-row:2; grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(584, "<div style=\"grid-column:1;align-self:center;\"><b>File Name</b></div>");
            builder.OpenElement(585, "div");
            builder.AddAttribute(586, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfTextBox>(587);
            builder.AddComponentParameter(588, "Value", FileName);
            builder.AddComponentParameter(589, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FileName = value));
            builder.AddComponentParameter(590, "ValueExpression", (Expression<Func<string>>)(() => FileName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(592, "div");
            builder.AddAttribute(593, "class", "ae-grid0");
            builder.AddAttribute(594, "style", "grid-row:3;grid-template-columns: auto 1fr;");
            builder.AddMarkupContent(595, "<div style=\"grid-column:1;align-self:center;\"><b>Delimiter</b></div>");
            builder.OpenElement(596, "div");
            builder.AddAttribute(597, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(598);
            // Delimiter choices come from Delimiters, and the picked entry is written to Delimiter
            // by the binding.
            builder.AddComponentParameter(599, "DataSource", Delimiters);
            builder.AddComponentParameter(600, "PopupHeight", "300px");
            builder.AddComponentParameter(601, "Value", Delimiter);
            builder.AddComponentParameter(602, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Delimiter = value));
            builder.AddComponentParameter(603, "ValueExpression", (Expression<Func<string>>)(() => Delimiter));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(605, "div");
            builder.AddAttribute(606, "class", "ae-grid0");
            builder.AddAttribute(607, "style", "grid-row:4;grid-template-columns: auto 1fr auto;");
            builder.AddMarkupContent(608, "<div style=\"grid-column:1;align-self:center;\"><b>Date Format</b></div>");
            builder.OpenElement(609, "div");
            builder.AddAttribute(610, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfTextBox>(611);
            // DateFormat is free text with no check here; See Codes sends WriteToFileDateCodes to
            // RunAction.
            builder.AddComponentParameter(612, "Value", DateFormat);
            builder.AddComponentParameter(613, "ValueChanged", EventCallback.Factory.Create<string>(this, value => DateFormat = value));
            builder.AddComponentParameter(614, "ValueExpression", (Expression<Func<string>>)(() => DateFormat));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(616, "button");
            builder.AddAttribute(617, "class", "btn btn-secondary");
            builder.AddAttribute(618, "style", "grid-column:3;align-self:center;");
            builder.AddAttribute(619, "onclick", ClickAction("WriteToFileDateCodes"));
            builder.AddContent(620, "See Codes");
            builder.CloseElement();
            builder.CloseElement();

            // Closes the text-file grid, ending the last tab's content.
            builder.CloseElement();
        }
    }
}
