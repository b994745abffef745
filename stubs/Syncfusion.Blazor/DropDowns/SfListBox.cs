// Stands in for Syncfusion's Blazor components (paid, not served): SfListBox as a plain <ul>.
// Clicking an item (or its checkbox) selects it and raises ValueChanged and ValueChange; with
// AllowDragAndDrop an item dropped on another moves before it.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.DropDowns
{
    public class SfListBox<TValue, TItem> : SfDropDownBase<TItem>, ISelectionSettingsHost
    {
        private SelectionMode mode = SelectionMode.Multiple;
        private bool showCheckbox;
        private int dragIndex = -1;

        [Parameter]
        public TValue Value { get; set; }

        [Parameter]
        public EventCallback<TValue> ValueChanged { get; set; }

        [Parameter]
        public Expression<Func<TValue>> ValueExpression { get; set; }

        [Parameter]
        public string Height { get; set; }

        [Parameter]
        public bool AllowDragAndDrop { get; set; }

        [Parameter]
        public string FilterBarPlaceholder { get; set; }

        /// <summary>The events component nested in ChildContent, if any.</summary>
        internal ListBoxEvents<TValue, TItem> Events { get; set; }

        /// <summary>The items the list box holds now, in their shown order.</summary>
        public IEnumerable<TItem> GetDataList()
        {
            return ListData.ToList();
        }

        /// <summary>
        /// Removes the given items (matched by value), or the item at itemIndex; a removed item
        /// leaves the selection.
        /// </summary>
        public async Task RemoveItemAsync(IEnumerable<TItem> items = null, int? itemIndex = null)
        {
            if (items != null)
            {
                HashSet<string> keys = new HashSet<string>(items.Select(ItemKey));
                ListData.RemoveAll(item => keys.Contains(ItemKey(item)));
            }
            else if (itemIndex.HasValue && itemIndex.Value >= 0 && itemIndex.Value < ListData.Count)
            {
                ListData.RemoveAt(itemIndex.Value);
            }

            List<string> selected = SfValue.Keys(Value);
            List<object> kept = ListData.Where(item => selected.Contains(ItemKey(item))).Select(ItemValue).ToList();
            if (kept.Count != selected.Count)
                await SetValueAsync(kept);
            StateHasChanged();
        }

        void ISelectionSettingsHost.SetSelection(SelectionMode mode, bool showCheckbox)
        {
            if (this.mode == mode && this.showCheckbox == showCheckbox)
                return;
            this.mode = mode;
            this.showCheckbox = showCheckbox;
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            List<string> selected = SfValue.Keys(Value);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-listbox-container");
            if (!string.IsNullOrEmpty(Height))
                builder.AddAttribute(2, "style", "height:" + Height + ";overflow:auto");
            builder.AddMultipleAttributes(3, HtmlAttributes);
            RenderChildContent(builder, 4, this);
            RenderFilterBar(builder, 10, FilterBarPlaceholder);

            builder.OpenElement(20, "ul");
            builder.AddAttribute(21, "class", "e-list-parent");
            builder.AddAttribute(22, "role", "listbox");
            foreach (IGrouping<string, TItem> group in Grouped(Filtered()))
            {
                if (group.Key != null)
                {
                    builder.OpenElement(23, "li");
                    builder.AddAttribute(24, "class", "e-list-group-item");
                    builder.AddContent(25, group.Key);
                    builder.CloseElement();
                }
                foreach (TItem item in group)
                {
                    TItem current = item;
                    string key = ItemKey(item);
                    bool isSelected = selected.Contains(key);
                    builder.OpenElement(30, "li");
                    builder.AddAttribute(31, "class", isSelected ? "e-list-item e-selected" : "e-list-item");
                    builder.AddAttribute(32, "data-value", key);
                    builder.AddAttribute(33, "aria-selected", isSelected ? "true" : "false");
                    builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OnItemClickAsync(current, e.CtrlKey || e.MetaKey)));
                    if (AllowDragAndDrop)
                    {
                        builder.AddAttribute(35, "draggable", "true");
                        builder.AddAttribute(36, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => dragIndex = ListData.IndexOf(current)));
                        builder.AddEventPreventDefaultAttribute(37, "ondragover", true);
                        builder.AddAttribute(39, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, () => MoveBefore(current)));
                    }
                    if (showCheckbox)
                    {
                        builder.OpenElement(40, "input");
                        builder.AddAttribute(41, "type", "checkbox");
                        builder.AddAttribute(42, "class", "e-checkbox");
                        builder.AddAttribute(43, "checked", isSelected);
                        builder.AddAttribute(44, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => OnItemClickAsync(current, true)));
                        builder.AddEventStopPropagationAttribute(45, "onclick", true);
                        builder.CloseElement();
                    }
                    builder.OpenElement(46, "span");
                    builder.AddAttribute(47, "class", "e-list-text");
                    builder.AddContent(48, ItemText(item));
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Single mode selects only the item; multiple mode toggles it with a checkbox or Ctrl,
        /// else selects only it.
        /// </summary>
        private Task OnItemClickAsync(TItem item, bool toggle)
        {
            string key = ItemKey(item);
            List<string> selected = SfValue.Keys(Value);
            if (mode == SelectionMode.Single || !(toggle || showCheckbox))
            {
                selected = new List<string> { key };
            }
            else if (!selected.Remove(key))
            {
                selected.Add(key);
            }
            List<object> values = ListData.Where(i => selected.Contains(ItemKey(i))).Select(ItemValue).ToList();
            return SetValueAsync(values);
        }

        private async Task SetValueAsync(List<object> values)
        {
            Value = SfValue.Build<TValue>(values);
            await ValueChanged.InvokeAsync(Value);
            if (Events != null)
                await Events.ValueChange.InvokeAsync(new ListBoxChangeEventArgs<TValue, TItem> { Value = Value });
        }

        private void MoveBefore(TItem target)
        {
            int to = ListData.IndexOf(target);
            if (dragIndex < 0 || dragIndex >= ListData.Count || to < 0 || to == dragIndex)
                return;
            TItem moved = ListData[dragIndex];
            ListData.RemoveAt(dragIndex);
            ListData.Insert(to, moved);
            dragIndex = -1;
        }
    }
}
