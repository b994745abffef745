// Stands in for Syncfusion's Blazor components (paid, not served): SfTab with its TabItems,
// TabItem and TabHeader, as plain divs. Each TabItem renders its header (a click selects it)
// and, while it is the selected one, its content.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Navigations
{
    public class SfTab : ComponentBase
    {
        private readonly List<TabItem> items = new List<TabItem>();

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>The index of the tab shown.</summary>
        [Parameter]
        public int SelectedItem { get; set; }

        [Parameter]
        public EventCallback<int> SelectedItemChanged { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> HtmlAttributes { get; set; }

        internal void Add(TabItem item)
        {
            items.Add(item);
        }

        internal void Remove(TabItem item)
        {
            items.Remove(item);
        }

        internal bool IsSelected(TabItem item)
        {
            return items.IndexOf(item) == SelectedItem;
        }

        internal async Task SelectAsync(TabItem item)
        {
            int index = items.IndexOf(item);
            if (index < 0 || index == SelectedItem)
                return;
            SelectedItem = index;
            await SelectedItemChanged.InvokeAsync(index);
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-tab");
            builder.AddMultipleAttributes(2, HtmlAttributes);
            builder.OpenComponent<CascadingValue<SfTab>>(3);
            builder.AddComponentParameter(4, "Value", this);
            builder.AddComponentParameter(5, "IsFixed", true);
            builder.AddComponentParameter(6, "ChildContent", ChildContent);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    public class TabItems : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, ChildContent);
        }
    }

    public class TabItem : ComponentBase, IDisposable
    {
        [CascadingParameter]
        private SfTab Parent { get; set; }

        /// <summary>The header (a TabHeader).</summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public RenderFragment HeaderTemplate { get; set; }

        [Parameter]
        public RenderFragment ContentTemplate { get; set; }

        protected override void OnInitialized()
        {
            Parent?.Add(this);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            bool selected = Parent == null || Parent.IsSelected(this);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", selected ? "e-toolbar-item e-active" : "e-toolbar-item");
            builder.AddAttribute(2, "role", "tab");
            builder.AddAttribute(3, "aria-selected", selected ? "true" : "false");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Parent?.SelectAsync(this) ?? Task.CompletedTask));
            builder.AddContent(5, ChildContent);
            builder.AddContent(6, HeaderTemplate);
            builder.CloseElement();
            if (selected)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "e-content e-item");
                builder.AddAttribute(9, "role", "tabpanel");
                builder.AddContent(10, ContentTemplate);
                builder.CloseElement();
            }
        }

        public void Dispose()
        {
            Parent?.Remove(this);
        }
    }

    public class TabHeader : ComponentBase
    {
        [Parameter]
        public string Text { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "e-tab-text");
            builder.AddContent(2, Text);
            builder.CloseElement();
        }
    }
}
