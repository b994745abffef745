// Stands in for Syncfusion's Blazor components (paid, not served): the events components nested
// in a drop-down list or list box; each hands itself to the list it sits in.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    public class DropDownListEvents<TValue, TItem> : ComponentBase
    {
        [CascadingParameter]
        private SfDropDownList<TValue, TItem> Parent { get; set; }

        [Parameter]
        public EventCallback<SelectEventArgs<TItem>> OnValueSelect { get; set; }

        [Parameter]
        public EventCallback<ChangeEventArgs<TValue, TItem>> ValueChange { get; set; }

        [Parameter]
        public EventCallback<ClosedEventArgs> Closed { get; set; }

        protected override void OnInitialized()
        {
            if (Parent != null)
                Parent.Events = this;
        }
    }

    public class ListBoxEvents<TValue, TItem> : ComponentBase
    {
        [CascadingParameter]
        private SfListBox<TValue, TItem> Parent { get; set; }

        [Parameter]
        public EventCallback<ListBoxChangeEventArgs<TValue, TItem>> ValueChange { get; set; }

        protected override void OnInitialized()
        {
            if (Parent != null)
                Parent.Events = this;
        }
    }
}
