// Stands in for Syncfusion's Blazor components (paid, not served): SfMultiSelect as a plain
// <select multiple>, or a checkbox per item in CheckBox mode; a change raises ValueChanged.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.DropDowns
{
    public class SfMultiSelect<TValue, TItem> : SfDropDownBase<TItem>
    {
        [Parameter]
        public TValue Value { get; set; }

        [Parameter]
        public EventCallback<TValue> ValueChanged { get; set; }

        [Parameter]
        public Expression<Func<TValue>> ValueExpression { get; set; }

        [Parameter]
        public string PopupHeight { get; set; }

        [Parameter]
        public VisualMode Mode { get; set; }

        /// <summary>In CheckBox mode the selected items are listed first.</summary>
        [Parameter]
        public bool EnableSelectionOrder { get; set; }

        [Parameter]
        public bool ShowDropDownIcon { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            List<string> selected = SfValue.Keys(Value);
            string style = string.IsNullOrEmpty(PopupHeight) ? null : "max-height:" + PopupHeight + ";overflow:auto";

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-multiselect e-input-group");
            builder.AddMultipleAttributes(2, HtmlAttributes);
            RenderChildContent(builder, 3, this);
            if (selected.Count == 0 && !string.IsNullOrEmpty(Placeholder))
            {
                builder.OpenElement(8, "span");
                builder.AddAttribute(9, "class", "e-placeholder");
                builder.AddContent(10, Placeholder);
                builder.CloseElement();
            }
            if (ShowDropDownIcon)
            {
                builder.OpenElement(11, "span");
                builder.AddAttribute(12, "class", "e-ddl-icon");
                builder.AddContent(13, "\u25BE");
                builder.CloseElement();
            }
            RenderFilterBar(builder, 14, null);

            if (Mode == VisualMode.CheckBox)
            {
                IEnumerable<TItem> items = Filtered();
                if (EnableSelectionOrder)
                    items = items.OrderBy(item => selected.Contains(ItemKey(item)) ? 0 : 1).ToList();
                builder.OpenElement(20, "ul");
                builder.AddAttribute(21, "class", "e-list-parent");
                builder.AddAttribute(22, "style", style);
                foreach (TItem item in items)
                {
                    string key = ItemKey(item);
                    builder.OpenElement(23, "li");
                    builder.AddAttribute(24, "class", "e-list-item");
                    builder.OpenElement(25, "label");
                    builder.OpenElement(26, "input");
                    builder.AddAttribute(27, "type", "checkbox");
                    builder.AddAttribute(28, "value", key);
                    builder.AddAttribute(29, "checked", selected.Contains(key));
                    builder.AddAttribute(30, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnCheckAsync(key, SfValue.IsOn(e.Value))));
                    builder.CloseElement();
                    builder.AddContent(31, ItemText(item));
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(40, "select");
                builder.AddAttribute(41, "multiple", true);
                builder.AddAttribute(42, "style", style);
                builder.AddAttribute(43, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSelectAsync));
                foreach (TItem item in Filtered())
                {
                    string key = ItemKey(item);
                    builder.OpenElement(44, "option");
                    builder.AddAttribute(45, "value", key);
                    builder.AddAttribute(46, "selected", selected.Contains(key));
                    builder.AddContent(47, ItemText(item));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private Task OnCheckAsync(string key, bool on)
        {
            List<string> selected = SfValue.Keys(Value);
            if (on && !selected.Contains(key))
                selected.Add(key);
            else if (!on)
                selected.Remove(key);
            return SetValueAsync(selected);
        }

        /// <summary>A multiple select reports every selected option value (string[]).</summary>
        private Task OnSelectAsync(ChangeEventArgs e)
        {
            return SetValueAsync(SfValue.Keys(e.Value));
        }

        private async Task SetValueAsync(List<string> keys)
        {
            List<object> values = new List<object>();
            foreach (string key in keys)
            {
                int index = ListData.FindIndex(item => ItemKey(item) == key);
                if (index >= 0)
                    values.Add(ItemValue(ListData[index]));
            }
            Value = SfValue.Build<TValue>(values);
            await ValueChanged.InvokeAsync(Value);
        }
    }
}
