using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using SelectionMode = Syncfusion.Blazor.DropDowns.SelectionMode;
using SfTab = Syncfusion.Blazor.Navigations.SfTab;
using TabItem = Syncfusion.Blazor.Navigations.TabItem;
using TabItems = Syncfusion.Blazor.Navigations.TabItems;
using SfTextBox = Syncfusion.Blazor.Inputs.SfTextBox;
using SfDateTimePicker = Syncfusion.Blazor.Calendars.SfDateTimePicker<System.Nullable<System.DateTime>>;
using SfCheckBox = Syncfusion.Blazor.Buttons.SfCheckBox<bool>;
using SfRadioButton = Syncfusion.Blazor.Buttons.SfRadioButton<string>;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.zenvoLor
{
    public partial class AdsReports
    {
        /// <summary>
        /// The page's view: one control for each list and value the handlers and the argument-line
        /// builder (BuildArgumentLines) read, and one button for each tag the handlers test. The
        /// tags are passed as the handlers compare them (the hidden strings g[N]); the footer's
        /// keys are the ones aeK3u tests. Sequence numbers are literals, each used once in the
        /// file, rising in the order the calls run.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Facebook Ads Report</b></div>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "align-self:center; " + AeKkQj);
            builder.AddContent(7, StatusText);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "aewiz-content");
            if (IsBusy)
            {
                builder.AddMarkupContent(10, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            // The device-code panel stands while a sign-in runs (Aeqk4q0w sets AeQKqY, OnCommand
            // clears it).
            if (AeQKqY)
            {
                RenderSignIn(builder);
            }
            RenderAccounts(builder);
            RenderLevel(builder);
            RenderFields(builder);
            RenderDates(builder);
            RenderFilters(builder);
            RenderOutput(builder);
            builder.CloseElement();

            builder.OpenElement(900, "div");
            builder.AddAttribute(901, "class", "aewiz-footer");
            builder.OpenElement(902, "button");
            builder.AddAttribute(903, "class", "btn btn-secondary");
            builder.AddAttribute(904, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => aeK3u("Help")));
            builder.AddContent(905, "Help");
            builder.CloseElement();
            builder.OpenElement(906, "div");
            builder.OpenComponent<SfTextBox>(907);
            builder.AddComponentParameter(908, "Placeholder", "notes");
            builder.AddComponentParameter(909, "Value", Notes);
            builder.AddComponentParameter(910, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(911, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(912, "button");
            builder.AddAttribute(913, "class", "btn btn-success");
            builder.AddAttribute(914, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => aeK3u("OK")));
            builder.AddContent(915, "OK");
            builder.CloseElement();
            builder.OpenElement(916, "button");
            builder.AddAttribute(917, "class", "btn btn-secondary");
            builder.AddAttribute(918, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => aeK3u("Cancel")));
            builder.AddContent(919, "Cancel");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The device-code sign-in: the user code (copied by the g[5625] button, which then waits
        /// for the sign-in), the address to open, the time left, and the account's name (saved by
        /// the g[4869] button); g[4868] cancels the sign-in.
        /// </summary>
        private void RenderSignIn(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "ae-grid");
            builder.OpenElement(22, "fieldset");
            builder.AddAttribute(23, "style", "background-color:" + Ae4wQ);
            builder.AddMarkupContent(24, "<legend>Device Code Login</legend>");
            builder.OpenComponent<SfTextBox>(25);
            builder.AddComponentParameter(26, "Enabled", AeXJw);
            builder.AddComponentParameter(27, "Value", Ae4j3x7qQ);
            builder.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae4j3x7qQ = value));
            builder.AddComponentParameter(29, "ValueExpression", (Expression<Func<string>>)(() => Ae4j3x7qQ));
            builder.CloseComponent();
            builder.OpenElement(30, "button");
            builder.AddAttribute(31, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnCommand(raldaDex.g[5625])));
            builder.AddContent(33, "Copy");
            builder.CloseElement();
            builder.OpenElement(34, "div");
            builder.AddContent(35, Ae4j8byW);
            builder.CloseElement();
            builder.OpenElement(36, "div");
            builder.AddContent(37, Aej9x4gV);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(38, "fieldset");
            builder.AddAttribute(39, "style", "background-color:" + Aewj);
            builder.AddMarkupContent(40, "<legend>Reference name</legend>");
            builder.OpenComponent<SfTextBox>(41);
            builder.AddComponentParameter(42, "Enabled", AeXJg);
            builder.AddComponentParameter(43, "Value", Ae1kz9z);
            builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae1kz9z = value));
            builder.AddComponentParameter(45, "ValueExpression", (Expression<Func<string>>)(() => Ae1kz9z));
            builder.CloseComponent();
            builder.OpenElement(46, "button");
            builder.AddAttribute(47, "class", "btn btn-secondary ae-green");
            builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnCommand(raldaDex.g[4869])));
            builder.AddContent(49, "OK");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(50, "button");
            builder.AddAttribute(51, "class", "btn btn-secondary ae-red");
            builder.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnCommand(raldaDex.g[4868])));
            builder.AddContent(53, "Cancel Login");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The account (a name of the token store, or a value / cell reference), the ad account (a
        /// listed one, or a value / cell reference) and the campaign, ad set and ad lists. The
        /// account buttons send their tags to AeEwtAccountRefresh.
        /// </summary>
        private void RenderAccounts(RenderTreeBuilder builder)
        {
            builder.OpenElement(60, "fieldset");
            builder.AddMarkupContent(61, "<legend><b>Account *</b></legend>");
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "ae-grid");
            builder.OpenElement(64, "button");
            builder.AddAttribute(65, "class", "ae-button-facebooklogin");
            builder.AddAttribute(66, "title", "add");
            builder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AeEwtAccountRefresh(raldaDex.g[5151])));
            builder.CloseElement();
            builder.OpenComponent<SfDropDownList<string, string>>(68);
            builder.AddComponentParameter(69, "DataSource", AccountNames);
            builder.AddComponentParameter(70, "Value", SelectedAccount);
            builder.AddAttribute(71, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<string, string>>(72);
                content.AddComponentParameter(73, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, OnAccountSelected));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.OpenElement(74, "button");
            builder.AddAttribute(75, "class", "ae-button-refresh");
            builder.AddAttribute(76, "title", "refresh");
            builder.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AeEwtAccountRefresh(raldaDex.g[5583])));
            builder.CloseElement();
            builder.OpenElement(78, "button");
            builder.AddAttribute(79, "class", "ae-button-delete");
            builder.AddAttribute(80, "title", "delete");
            builder.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AeEwtAccountRefresh(raldaDex.g[5584])));
            builder.CloseElement();
            builder.AddMarkupContent(82, "<div>or value</div>");
            builder.OpenComponent<SfTextBox>(83);
            builder.AddComponentParameter(84, "Value", AccountValue);
            builder.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<string>(this, Ae7wx3oi));
            builder.CloseComponent();
            builder.OpenElement(86, "button");
            builder.AddAttribute(87, "class", "ae-button-cellreference");
            builder.AddAttribute(88, "title", "cell reference");
            builder.AddAttribute(89, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AeEwtAccountRefresh(raldaDex.g[5037])));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(90, "fieldset");
            builder.AddMarkupContent(91, "<legend><b>Ad Account *</b></legend>");
            builder.OpenElement(92, "div");
            builder.AddAttribute(93, "class", "ae-grid");
            builder.OpenComponent<SfDropDownList<string, string>>(94);
            builder.AddComponentParameter(95, "DataSource", Ae8jv4zy);
            builder.AddComponentParameter(96, "Value", Ae2qjKJ);
            builder.AddAttribute(97, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<string, string>>(98);
                content.AddComponentParameter(99, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, OnChanged));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(100, "<div>or value</div>");
            builder.OpenComponent<SfTextBox>(101);
            builder.AddComponentParameter(102, "Value", AejYJ3z);
            builder.AddComponentParameter(103, "ValueChanged", EventCallback.Factory.Create<string>(this, AeEwtRefreshOn));
            builder.CloseComponent();
            builder.OpenElement(104, "button");
            builder.AddAttribute(105, "class", "ae-button-cellreference");
            builder.AddAttribute(106, "title", "cell reference");
            builder.AddAttribute(107, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AeEwtAccountRefresh(raldaDex.g[5662])));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(108, "fieldset");
            builder.AddMarkupContent(109, "<legend><b>Campaign, Ad Set, Ad</b></legend>");
            builder.OpenElement(110, "div");
            builder.AddAttribute(111, "class", "ae-grid");
            builder.AddMarkupContent(112, "<div>Campaign</div>");
            builder.OpenComponent<SfDropDownList<string, string>>(113);
            builder.AddComponentParameter(114, "DataSource", AeJyK0v);
            builder.AddComponentParameter(115, "Value", Aeq6kXV);
            builder.AddAttribute(116, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<string, string>>(117);
                content.AddComponentParameter(118, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, Aeq97xb));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(119, "<div>Ad Set</div>");
            builder.OpenComponent<SfDropDownList<string, string>>(120);
            builder.AddComponentParameter(121, "DataSource", Ae7x6k0yj);
            builder.AddComponentParameter(122, "Value", AeQ4gkQ);
            builder.AddAttribute(123, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<string, string>>(124);
                content.AddComponentParameter(125, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, OnAdSetSelected));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(126, "<div>Ad</div>");
            builder.OpenComponent<SfDropDownList<string, string>>(127);
            builder.AddComponentParameter(128, "DataSource", AeKKvg);
            builder.AddComponentParameter(129, "Value", AeJVqj);
            builder.AddAttribute(130, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<string, string>>(131);
                content.AddComponentParameter(132, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, Ae6vo6f));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The report level (the four levels BuildArgumentLines tests), the object of that level
        /// as a value / cell reference, and the two options the builder writes as flags.
        /// </summary>
        private void RenderLevel(RenderTreeBuilder builder)
        {
            builder.OpenElement(140, "fieldset");
            builder.AddMarkupContent(141, "<legend><b>Level *</b></legend>");
            builder.OpenElement(142, "div");
            builder.AddAttribute(143, "class", "ae-grid");
            builder.OpenComponent<SfDropDownList<string, string>>(144);
            builder.AddComponentParameter(145, "DataSource", new[] { raldaDex.g[5671], raldaDex.g[1807], raldaDex.g[5672], raldaDex.g[1805] });
            builder.AddComponentParameter(146, "Value", AeQg9gK);
            builder.AddAttribute(147, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<string, string>>(148);
                content.AddComponentParameter(149, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<string>>(this, Ae0q8ty2));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(150, "<div>or value</div>");
            builder.OpenComponent<SfTextBox>(151);
            builder.AddComponentParameter(152, "Value", AeJg3bQ);
            builder.AddComponentParameter(153, "ValueChanged", EventCallback.Factory.Create<string>(this, AeEwtVersionOn));
            builder.CloseComponent();
            builder.OpenElement(154, "button");
            builder.AddAttribute(155, "class", "ae-button-cellreference");
            builder.AddAttribute(156, "title", "cell reference");
            builder.AddAttribute(157, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AeEwtAccountRefresh(raldaDex.g[5663])));
            builder.CloseElement();
            builder.OpenComponent<SfCheckBox>(158);
            builder.AddComponentParameter(159, "Checked", Aew6v3y);
            builder.AddComponentParameter(160, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => Aew6v3y = value));
            builder.AddComponentParameter(161, "CheckedExpression", (Expression<Func<bool>>)(() => Aew6v3y));
            builder.CloseComponent();
            builder.OpenComponent<SfCheckBox>(162);
            builder.AddComponentParameter(163, "Checked", Ae9qjv2g);
            builder.AddComponentParameter(164, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => Ae9qjv2g = value));
            builder.AddComponentParameter(165, "CheckedExpression", (Expression<Func<bool>>)(() => Ae9qjv2g));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The three option selectors (AeqJVJ, AeqV3yv, AeqGV5x), the field picker whose pick the
        /// add button puts in the breakdown list (Aet6wGGt), and the breakdown and attribute list
        /// boxes with their delete buttons (AekrvwA3n, tags g[5046] and g[5045]).
        /// </summary>
        private void RenderFields(RenderTreeBuilder builder)
        {
            builder.OpenElement(170, "fieldset");
            builder.AddMarkupContent(171, "<legend><b>Fields *</b></legend>");
            builder.OpenElement(172, "div");
            builder.AddAttribute(173, "class", "ae-grid");
            builder.OpenComponent<SfDropDownList<string, Item>>(174);
            builder.AddComponentParameter(175, "DataSource", Aej8vJV);
            builder.AddComponentParameter(176, "Value", AeqJVJ);
            builder.AddAttribute(177, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(178);
                content.AddComponentParameter(179, "Text", "Value");
                content.AddComponentParameter(180, "Value", "Key");
                content.CloseComponent();
                content.OpenComponent<DropDownListEvents<string, Item>>(181);
                content.AddComponentParameter(182, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Item>>(this, Ae1yv7nk3));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.OpenComponent<SfDropDownList<string, Item>>(183);
            builder.AddComponentParameter(184, "DataSource", Ae0jGvY);
            builder.AddComponentParameter(185, "Value", AeqV3yv);
            builder.AddComponentParameter(186, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AeqV3yv = value));
            builder.AddComponentParameter(187, "ValueExpression", (Expression<Func<string>>)(() => AeqV3yv));
            builder.AddAttribute(188, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(189);
                content.AddComponentParameter(190, "Text", "Value");
                content.AddComponentParameter(191, "Value", "Key");
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.OpenComponent<SfDropDownList<string, Item>>(192);
            builder.AddComponentParameter(193, "DataSource", AeXk0gq);
            builder.AddComponentParameter(194, "Value", AeqGV5x);
            builder.AddAttribute(195, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(196);
                content.AddComponentParameter(197, "Text", "Value");
                content.AddComponentParameter(198, "Value", "Key");
                content.CloseComponent();
                content.OpenComponent<DropDownListEvents<string, Item>>(199);
                content.AddComponentParameter(200, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Item>>(this, Ae34v));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SfDropDownList<string, PickerItem>>(201);
            builder.AddComponentParameter(202, "DataSource", OfferedMetrics);
            builder.AddComponentParameter(203, "Placeholder", "add field");
            builder.AddComponentParameter(204, "AllowFiltering", true);
            builder.AddComponentParameter(205, "FilterType", FilterType.Contains);
            builder.AddAttribute(206, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(207);
                content.AddComponentParameter(208, "Text", "Name");
                content.AddComponentParameter(209, "Value", "Id");
                content.CloseComponent();
                content.OpenComponent<DropDownListEvents<string, PickerItem>>(210);
                content.AddComponentParameter(211, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<PickerItem>>(this, Ae6qYz));
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(212, reference => AeB9jK = (SfDropDownList<string, PickerItem>)reference);
            builder.CloseComponent();
            builder.OpenElement(213, "button");
            builder.AddAttribute(214, "class", "btn btn-secondary");
            builder.AddAttribute(215, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Aet6wGGt()));
            builder.AddContent(216, "Add");
            builder.CloseElement();

            builder.OpenElement(217, "button");
            builder.AddAttribute(218, "class", "ae-button-delete");
            builder.AddAttribute(219, "title", "delete");
            builder.AddAttribute(220, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AekrvwA3n(raldaDex.g[5046])));
            builder.CloseElement();
            builder.OpenComponent<SfListBox<string[], Item>>(221);
            builder.AddComponentParameter(222, "DataSource", AeQx3q1y);
            builder.AddComponentParameter(223, "Value", Ae8kx4y);
            builder.AddComponentParameter(224, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => Ae8kx4y = value));
            builder.AddComponentParameter(225, "ValueExpression", (Expression<Func<string[]>>)(() => Ae8kx4y));
            builder.AddAttribute(226, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxFieldSettings>(227);
                content.AddComponentParameter(228, "Text", "Value");
                content.AddComponentParameter(229, "Value", "Key");
                content.CloseComponent();
                content.OpenComponent<ListBoxSelectionSettings>(230);
                content.AddComponentParameter(231, "Mode", SelectionMode.Multiple);
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(232, reference => AeQZw4q = (SfListBox<string[], Item>)reference);
            builder.CloseComponent();

            builder.OpenElement(233, "button");
            builder.AddAttribute(234, "class", "ae-button-delete");
            builder.AddAttribute(235, "title", "delete");
            builder.AddAttribute(236, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AekrvwA3n(raldaDex.g[5045])));
            builder.CloseElement();
            builder.OpenComponent<SfListBox<string[], Item>>(237);
            builder.AddComponentParameter(238, "DataSource", AeGzJ);
            builder.AddComponentParameter(239, "Value", Ae4jJv);
            builder.AddComponentParameter(240, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => Ae4jJv = value));
            builder.AddComponentParameter(241, "ValueExpression", (Expression<Func<string[]>>)(() => Ae4jJv));
            builder.AddAttribute(242, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxFieldSettings>(243);
                content.AddComponentParameter(244, "Text", "Value");
                content.AddComponentParameter(245, "Value", "Key");
                content.CloseComponent();
                content.OpenComponent<ListBoxSelectionSettings>(246);
                content.AddComponentParameter(247, "Mode", SelectionMode.Multiple);
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(248, reference => Ae0yXq = (SfListBox<string[], Item>)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// A preset period (TimePeriodMode 0) or a start, a duration and an end (TimePeriodMode 1), as
        /// BuildArgumentLines reads them. The start and end kinds are the values it tests
        /// (g[949]-g[951], g[954]-g[956]); the two offset cell references go to AeEwtVersionRefresh
        /// (g[5047], g[5048]).
        /// </summary>
        private void RenderDates(RenderTreeBuilder builder)
        {
            builder.OpenElement(300, "fieldset");
            builder.AddMarkupContent(301, "<legend><b>Dates *</b></legend>");
            builder.OpenComponent<SfTab>(302);
            builder.AddComponentParameter(303, "SelectedItem", TimePeriodMode);
            builder.AddComponentParameter(304, "SelectedItemChanged", EventCallback.Factory.Create<int>(this, value => TimePeriodMode = value));
            builder.AddAttribute(305, "ChildContent", (RenderFragment)(tab =>
            {
                tab.OpenComponent<TabItems>(306);
                tab.AddAttribute(307, "ChildContent", (RenderFragment)(tabItems =>
                {
                    tabItems.OpenComponent<TabItem>(308);
                    tabItems.AddAttribute(309, "HeaderTemplate", (RenderFragment)(header => header.AddContent(310, "Preset Range")));
                    tabItems.AddAttribute(311, "ContentTemplate", (RenderFragment)RenderPresetRange);
                    tabItems.CloseComponent();
                    tabItems.OpenComponent<TabItem>(320);
                    tabItems.AddAttribute(321, "HeaderTemplate", (RenderFragment)(header => header.AddContent(322, "Date Range")));
                    tabItems.AddAttribute(323, "ContentTemplate", (RenderFragment)RenderDateRange);
                    tabItems.CloseComponent();
                }));
                tab.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void RenderPresetRange(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDropDownList<string, string>>(312);
            builder.AddComponentParameter(313, "DataSource", Ae0q2q0jG);
            builder.AddComponentParameter(314, "Value", Ae3kGQ);
            builder.AddComponentParameter(315, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae3kGQ = value));
            builder.AddComponentParameter(316, "ValueExpression", (Expression<Func<string>>)(() => Ae3kGQ));
            builder.CloseComponent();
        }

        private void RenderDateRange(RenderTreeBuilder builder)
        {
            builder.OpenElement(330, "div");
            builder.AddAttribute(331, "class", "ae-grid");

            builder.OpenComponent<SfCheckBox>(332);
            builder.AddComponentParameter(333, "Label", "Start");
            builder.AddComponentParameter(334, "Checked", AeW9v1v);
            builder.AddComponentParameter(335, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => AeW9v1v = value));
            builder.AddComponentParameter(336, "CheckedExpression", (Expression<Func<bool>>)(() => AeW9v1v));
            builder.CloseComponent();
            builder.OpenComponent<SfRadioButton>(337);
            builder.AddComponentParameter(338, "Name", "AeJB6x1x");
            builder.AddComponentParameter(339, "Value", raldaDex.g[949]);
            builder.AddComponentParameter(340, "Checked", AeJB6x1x);
            builder.AddComponentParameter(341, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeJB6x1x = value));
            builder.AddComponentParameter(342, "CheckedExpression", (Expression<Func<string>>)(() => AeJB6x1x));
            builder.CloseComponent();
            builder.OpenComponent<SfDateTimePicker>(343);
            builder.AddComponentParameter(344, "Value", AegQK);
            builder.AddComponentParameter(345, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => AegQK = value));
            builder.AddComponentParameter(346, "ValueExpression", (Expression<Func<DateTime?>>)(() => AegQK));
            builder.CloseComponent();
            builder.OpenComponent<SfRadioButton>(347);
            builder.AddComponentParameter(348, "Name", "AeJB6x1x");
            builder.AddComponentParameter(349, "Value", raldaDex.g[950]);
            builder.AddComponentParameter(350, "Checked", AeJB6x1x);
            builder.AddComponentParameter(351, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeJB6x1x = value));
            builder.AddComponentParameter(352, "CheckedExpression", (Expression<Func<string>>)(() => AeJB6x1x));
            builder.CloseComponent();
            builder.OpenComponent<SfDropDownList<string, string>>(353);
            builder.AddComponentParameter(354, "DataSource", Ae0q2q0jG);
            builder.AddComponentParameter(355, "Value", AekQG);
            builder.AddComponentParameter(356, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AekQG = value));
            builder.AddComponentParameter(357, "ValueExpression", (Expression<Func<string>>)(() => AekQG));
            builder.CloseComponent();
            builder.OpenComponent<SfRadioButton>(358);
            builder.AddComponentParameter(359, "Name", "AeJB6x1x");
            builder.AddComponentParameter(360, "Value", raldaDex.g[951]);
            builder.AddComponentParameter(361, "Checked", AeJB6x1x);
            builder.AddComponentParameter(362, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeJB6x1x = value));
            builder.AddComponentParameter(363, "CheckedExpression", (Expression<Func<string>>)(() => AeJB6x1x));
            builder.CloseComponent();
            builder.OpenComponent<SfTextBox>(364);
            builder.AddComponentParameter(365, "Value", Ae2qbz5v);
            builder.AddComponentParameter(366, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae2qbz5v = value));
            builder.AddComponentParameter(367, "ValueExpression", (Expression<Func<string>>)(() => Ae2qbz5v));
            builder.CloseComponent();
            builder.OpenElement(368, "button");
            builder.AddAttribute(369, "class", "ae-button-cellreference");
            builder.AddAttribute(370, "title", "cell reference");
            builder.AddAttribute(371, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AeEwtVersionRefresh(raldaDex.g[5047])));
            builder.CloseElement();

            builder.OpenComponent<SfCheckBox>(372);
            builder.AddComponentParameter(373, "Label", "Duration");
            builder.AddComponentParameter(374, "Checked", AeV5vw);
            builder.AddComponentParameter(375, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => AeV5vw = value));
            builder.AddComponentParameter(376, "CheckedExpression", (Expression<Func<bool>>)(() => AeV5vw));
            builder.CloseComponent();
            builder.OpenComponent<SfTextBox>(377);
            builder.AddComponentParameter(378, "Value", Aey3q0z);
            builder.AddComponentParameter(379, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Aey3q0z = value));
            builder.AddComponentParameter(380, "ValueExpression", (Expression<Func<string>>)(() => Aey3q0z));
            builder.CloseComponent();
            builder.OpenComponent<SfDropDownList<string, string>>(381);
            builder.AddComponentParameter(382, "DataSource", Ae9g3g8z);
            builder.AddComponentParameter(383, "Value", Ae8xK4q);
            builder.AddComponentParameter(384, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae8xK4q = value));
            builder.AddComponentParameter(385, "ValueExpression", (Expression<Func<string>>)(() => Ae8xK4q));
            builder.CloseComponent();

            builder.OpenComponent<SfCheckBox>(386);
            builder.AddComponentParameter(387, "Label", "End");
            builder.AddComponentParameter(388, "Checked", Ae2qq8qy);
            builder.AddComponentParameter(389, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => Ae2qq8qy = value));
            builder.AddComponentParameter(390, "CheckedExpression", (Expression<Func<bool>>)(() => Ae2qq8qy));
            builder.CloseComponent();
            builder.OpenComponent<SfRadioButton>(391);
            builder.AddComponentParameter(392, "Name", "AeXzGW");
            builder.AddComponentParameter(393, "Value", raldaDex.g[954]);
            builder.AddComponentParameter(394, "Checked", AeXzGW);
            builder.AddComponentParameter(395, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeXzGW = value));
            builder.AddComponentParameter(396, "CheckedExpression", (Expression<Func<string>>)(() => AeXzGW));
            builder.CloseComponent();
            builder.OpenComponent<SfDateTimePicker>(397);
            builder.AddComponentParameter(398, "Value", AeQqWx);
            builder.AddComponentParameter(399, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => AeQqWx = value));
            builder.AddComponentParameter(400, "ValueExpression", (Expression<Func<DateTime?>>)(() => AeQqWx));
            builder.CloseComponent();
            builder.OpenComponent<SfRadioButton>(401);
            builder.AddComponentParameter(402, "Name", "AeXzGW");
            builder.AddComponentParameter(403, "Value", raldaDex.g[955]);
            builder.AddComponentParameter(404, "Checked", AeXzGW);
            builder.AddComponentParameter(405, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeXzGW = value));
            builder.AddComponentParameter(406, "CheckedExpression", (Expression<Func<string>>)(() => AeXzGW));
            builder.CloseComponent();
            builder.OpenComponent<SfDropDownList<string, string>>(407);
            builder.AddComponentParameter(408, "DataSource", AeQk7kW);
            builder.AddComponentParameter(409, "Value", Aev6bg);
            builder.AddComponentParameter(410, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Aev6bg = value));
            builder.AddComponentParameter(411, "ValueExpression", (Expression<Func<string>>)(() => Aev6bg));
            builder.CloseComponent();
            builder.OpenComponent<SfRadioButton>(412);
            builder.AddComponentParameter(413, "Name", "AeXzGW");
            builder.AddComponentParameter(414, "Value", raldaDex.g[956]);
            builder.AddComponentParameter(415, "Checked", AeXzGW);
            builder.AddComponentParameter(416, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeXzGW = value));
            builder.AddComponentParameter(417, "CheckedExpression", (Expression<Func<string>>)(() => AeXzGW));
            builder.CloseComponent();
            builder.OpenComponent<SfTextBox>(418);
            builder.AddComponentParameter(419, "Value", Ae0qGW4y);
            builder.AddComponentParameter(420, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae0qGW4y = value));
            builder.AddComponentParameter(421, "ValueExpression", (Expression<Func<string>>)(() => Ae0qGW4y));
            builder.CloseComponent();
            builder.OpenElement(422, "button");
            builder.AddAttribute(423, "class", "ae-button-cellreference");
            builder.AddAttribute(424, "title", "cell reference");
            builder.AddAttribute(425, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AeEwtVersionRefresh(raldaDex.g[5048])));
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// A filter is built from a field, an operator, a value and, for a list operator, the
        /// values one a line, and added by the g[5054] button; g[5055] removes the filters chosen in
        /// the list (Ae41igBRn).
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenElement(500, "fieldset");
            builder.AddMarkupContent(501, "<legend><b>Filters</b></legend>");
            builder.OpenElement(502, "div");
            builder.AddAttribute(503, "class", "ae-grid");
            builder.OpenComponent<SfTextBox>(504);
            builder.AddComponentParameter(505, "Placeholder", "field");
            builder.AddComponentParameter(506, "Value", AekJ1x);
            builder.AddComponentParameter(507, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AekJ1x = value));
            builder.AddComponentParameter(508, "ValueExpression", (Expression<Func<string>>)(() => AekJ1x));
            builder.CloseComponent();
            builder.OpenComponent<SfTextBox>(509);
            builder.AddComponentParameter(510, "Placeholder", "operator");
            builder.AddComponentParameter(511, "Value", AexkV);
            builder.AddComponentParameter(512, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AexkV = value));
            builder.AddComponentParameter(513, "ValueExpression", (Expression<Func<string>>)(() => AexkV));
            builder.CloseComponent();
            builder.OpenComponent<SfTextBox>(514);
            builder.AddComponentParameter(515, "Placeholder", "value");
            builder.AddComponentParameter(516, "Value", AeQWwb);
            builder.AddComponentParameter(517, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AeQWwb = value));
            builder.AddComponentParameter(518, "ValueExpression", (Expression<Func<string>>)(() => AeQWwb));
            builder.CloseComponent();
            builder.OpenComponent<SfTextBox>(519);
            builder.AddComponentParameter(520, "Placeholder", "values");
            builder.AddComponentParameter(521, "Multiline", true);
            builder.AddComponentParameter(522, "Value", string.Join("\n", AeV1gQ ?? Array.Empty<string>()));
            builder.AddComponentParameter(523, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AeV1gQ = (value ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None)));
            builder.CloseComponent();
            builder.OpenElement(524, "button");
            builder.AddAttribute(525, "class", "btn btn-secondary");
            builder.AddAttribute(526, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Ae41igBRn(raldaDex.g[5054])));
            builder.AddContent(527, "Add");
            builder.CloseElement();
            builder.OpenElement(528, "button");
            builder.AddAttribute(529, "class", "ae-button-delete");
            builder.AddAttribute(530, "title", "delete");
            builder.AddAttribute(531, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Ae41igBRn(raldaDex.g[5055])));
            builder.CloseElement();
            builder.OpenComponent<SfListBox<string[], string>>(532);
            builder.AddComponentParameter(533, "DataSource", AeQ6bXG);
            builder.AddComponentParameter(534, "Value", AeVGZ);
            builder.AddComponentParameter(535, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => AeVGZ = value));
            builder.AddComponentParameter(536, "ValueExpression", (Expression<Func<string[]>>)(() => AeVGZ));
            builder.AddAttribute(537, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxSelectionSettings>(538);
                content.AddComponentParameter(539, "Mode", SelectionMode.Multiple);
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(540, reference => Ae3q3k4zq = (SfListBox<string[], string>)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The sort field and its direction (g[4109], as a restored step sets it), the extra lines
        /// (Ae9x2yq, one a line) and the output mode (g[5687] or g[5688]).
        /// </summary>
        private void RenderOutput(RenderTreeBuilder builder)
        {
            builder.OpenElement(600, "fieldset");
            builder.AddMarkupContent(601, "<legend><b>Sort / Output</b></legend>");
            builder.OpenElement(602, "div");
            builder.AddAttribute(603, "class", "ae-grid");
            builder.OpenComponent<SfTextBox>(604);
            builder.AddComponentParameter(605, "Placeholder", "sort");
            builder.AddComponentParameter(606, "Value", AeQvQy);
            builder.AddComponentParameter(607, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AeQvQy = value));
            builder.AddComponentParameter(608, "ValueExpression", (Expression<Func<string>>)(() => AeQvQy));
            builder.CloseComponent();
            builder.OpenComponent<SfCheckBox>(609);
            builder.AddComponentParameter(610, "Checked", Aeg1x2q == raldaDex.g[4109]);
            builder.AddComponentParameter(611, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => Aeg1x2q = value ? raldaDex.g[4109] : null));
            builder.CloseComponent();
            builder.OpenComponent<SfTextBox>(612);
            builder.AddComponentParameter(613, "Multiline", true);
            builder.AddComponentParameter(614, "Value", string.Join("\n", Ae9x2yq ?? Array.Empty<string>()));
            builder.AddComponentParameter(615, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae9x2yq = string.IsNullOrEmpty(value) ? null : value.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)));
            builder.CloseComponent();
            builder.OpenComponent<SfRadioButton>(616);
            builder.AddComponentParameter(617, "Name", "AeQ2b5bx");
            builder.AddComponentParameter(618, "Value", raldaDex.g[5687]);
            builder.AddComponentParameter(619, "Checked", AeQ2b5bx);
            builder.AddComponentParameter(620, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeQ2b5bx = value));
            builder.AddComponentParameter(621, "CheckedExpression", (Expression<Func<string>>)(() => AeQ2b5bx));
            builder.CloseComponent();
            builder.OpenComponent<SfRadioButton>(622);
            builder.AddComponentParameter(623, "Name", "AeQ2b5bx");
            builder.AddComponentParameter(624, "Value", raldaDex.g[5688]);
            builder.AddComponentParameter(625, "Checked", AeQ2b5bx);
            builder.AddComponentParameter(626, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AeQ2b5bx = value));
            builder.AddComponentParameter(627, "CheckedExpression", (Expression<Func<string>>)(() => AeQ2b5bx));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
