// Stands in for Syncfusion's Blazor components (paid, not served): SfAccordion with its
// AccordionItems and AccordionItem, as plain divs. A click on an item's header expands or collapses
// it (Single mode keeps one expanded) and raises ExpandedIndicesChanged; content shows while expanded.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Navigations
{
    public enum ExpandMode
    {
        Single,
        Multiple
    }

    public class SfAccordion : ComponentBase
    {
        private readonly List<AccordionItem> items = new List<AccordionItem>();
        private readonly SortedSet<int> expanded = new SortedSet<int>();
        private int[] appliedIndices;

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public ExpandMode ExpandMode { get; set; } = ExpandMode.Multiple;

        /// <summary>The positions of the expanded items.</summary>
        [Parameter]
        public int[] ExpandedIndices { get; set; }

        [Parameter]
        public EventCallback<int[]> ExpandedIndicesChanged { get; set; }

        protected override void OnParametersSet()
        {
            if (ExpandedIndices != null && !ReferenceEquals(ExpandedIndices, appliedIndices))
            {
                expanded.Clear();
                foreach (int index in ExpandMode == ExpandMode.Single ? ExpandedIndices.Take(1) : ExpandedIndices)
                    expanded.Add(index);
            }
            appliedIndices = ExpandedIndices;
        }

        internal void Add(AccordionItem item, bool isExpanded)
        {
            items.Add(item);
            if (isExpanded)
            {
                SetExpanded(items.Count - 1, true);
                StateHasChanged();
            }
        }

        internal void Remove(AccordionItem item)
        {
            items.Remove(item);
        }

        internal bool IsExpanded(AccordionItem item)
        {
            return expanded.Contains(items.IndexOf(item));
        }

        internal void SetExpanded(AccordionItem item, bool isExpanded)
        {
            SetExpanded(items.IndexOf(item), isExpanded);
            StateHasChanged();
        }

        private void SetExpanded(int index, bool isExpanded)
        {
            if (index < 0)
                return;
            if (!isExpanded)
            {
                expanded.Remove(index);
                return;
            }
            if (ExpandMode == ExpandMode.Single)
                expanded.Clear();
            expanded.Add(index);
        }

        internal async Task ToggleAsync(AccordionItem item)
        {
            int index = items.IndexOf(item);
            SetExpanded(index, !expanded.Contains(index));
            ExpandedIndices = expanded.ToArray();
            appliedIndices = ExpandedIndices;
            await ExpandedIndicesChanged.InvokeAsync(ExpandedIndices);
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-accordion");
            builder.OpenComponent<CascadingValue<SfAccordion>>(2);
            builder.AddComponentParameter(3, "Value", this);
            builder.AddComponentParameter(4, "IsFixed", true);
            builder.AddComponentParameter(5, "ChildContent", ChildContent);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    public class AccordionItems : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, ChildContent);
        }
    }

    public class AccordionItem : ComponentBase, IDisposable
    {
        private bool? appliedExpanded;

        [CascadingParameter]
        private SfAccordion Parent { get; set; }

        [Parameter]
        public RenderFragment HeaderTemplate { get; set; }

        [Parameter]
        public RenderFragment ContentTemplate { get; set; }

        [Parameter]
        public bool Expanded { get; set; }

        protected override void OnParametersSet()
        {
            if (appliedExpanded == null)
                Parent?.Add(this, Expanded);
            else if (appliedExpanded != Expanded)
                Parent?.SetExpanded(this, Expanded);
            appliedExpanded = Expanded;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            bool isExpanded = Parent == null ? Expanded : Parent.IsExpanded(this);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", isExpanded ? "e-acrdn-item e-expand-state" : "e-acrdn-item");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "e-acrdn-header");
            builder.AddAttribute(4, "aria-expanded", isExpanded ? "true" : "false");
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Parent?.ToggleAsync(this) ?? Task.CompletedTask));
            builder.AddContent(6, HeaderTemplate);
            builder.CloseElement();
            if (isExpanded)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "e-acrdn-panel");
                builder.AddContent(9, ContentTemplate);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        public void Dispose()
        {
            Parent?.Remove(this);
        }
    }
}
