// Stands in for Syncfusion's Blazor components (paid, not served): SfDropDownList as a plain
// <select>. Picking an option raises OnValueSelect, then ValueChanged and ValueChange, then Closed
// (the popup of the real list closes after a pick).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.DropDowns
{
    public class SfDropDownList<TValue, TItem> : SfDropDownBase<TItem>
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
        public string Height { get; set; }

        [Parameter]
        public bool Enabled { get; set; } = true;

        /// <summary>The events component nested in ChildContent, if any.</summary>
        internal DropDownListEvents<TValue, TItem> Events { get; set; }

        /// <summary>Clears the value; ValueChange reports no item.</summary>
        public async Task ClearAsync()
        {
            Value = default;
            await ValueChanged.InvokeAsync(Value);
            if (Events != null)
                await Events.ValueChange.InvokeAsync(new ChangeEventArgs<TValue, TItem> { Value = Value });
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            string current = SfValue.Key(Value);
            bool known = current != null && ListData.Any(item => ItemKey(item) == current);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-ddl e-input-group");
            if (!string.IsNullOrEmpty(Height))
                builder.AddAttribute(2, "style", "height:" + Height);
            builder.AddMultipleAttributes(3, HtmlAttributes);
            RenderChildContent(builder, 4, this);
            RenderFilterBar(builder, 10, null);

            builder.OpenElement(20, "select");
            builder.AddAttribute(21, "class", "e-dropdownlist");
            builder.AddAttribute(22, "disabled", !Enabled);
            if (!string.IsNullOrEmpty(PopupHeight))
                builder.AddAttribute(23, "style", "max-height:" + PopupHeight);
            builder.AddAttribute(24, "value", known ? current : string.Empty);
            builder.AddAttribute(25, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
            if (!known)
            {
                builder.OpenElement(26, "option");
                builder.AddAttribute(27, "value", string.Empty);
                builder.AddAttribute(28, "selected", true);
                builder.AddContent(29, Placeholder);
                builder.CloseElement();
            }
            foreach (IGrouping<string, TItem> group in Grouped(Filtered()))
            {
                if (group.Key != null)
                {
                    builder.OpenElement(30, "optgroup");
                    builder.AddAttribute(31, "label", group.Key);
                }
                foreach (TItem item in group)
                {
                    string key = ItemKey(item);
                    builder.OpenElement(32, "option");
                    builder.AddAttribute(33, "value", key);
                    builder.AddAttribute(34, "selected", known && key == current);
                    builder.AddContent(35, ItemText(item));
                    builder.CloseElement();
                }
                if (group.Key != null)
                    builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        private async Task OnChangeAsync(ChangeEventArgs e)
        {
            string key = SfValue.Key(e.Value);
            int index = ListData.FindIndex(i => ItemKey(i) == key);
            if (key == null || index < 0)
                return;
            TItem item = ListData[index];

            if (Events != null)
                await Events.OnValueSelect.InvokeAsync(new SelectEventArgs<TItem> { ItemData = item });

            Value = SfValue.ConvertTo<TValue>(ItemValue(item));
            FilterText = string.Empty;
            await ValueChanged.InvokeAsync(Value);
            if (Events != null)
            {
                await Events.ValueChange.InvokeAsync(new ChangeEventArgs<TValue, TItem> { Value = Value, ItemData = item });
                await Events.Closed.InvokeAsync(new ClosedEventArgs());
            }
        }
    }
}
