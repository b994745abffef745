// Stands in for Syncfusion's Blazor components (paid, not served): the base of the list
// components (drop-down list, list box, multi-select). It keeps the items shown, loaded from
// DataSource, and the field names the settings components give it.
using System.Collections.Specialized;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Receives the field names of a nested field settings component.</summary>
    internal interface IFieldSettingsHost
    {
        void SetFields(string text, string value, string groupBy);
    }

    public abstract class SfDropDownBase<TItem> : ComponentBase, IFieldSettingsHost, IDisposable
    {
        private IEnumerable<TItem> loadedFrom;
        private List<TItem> loadedItems = new List<TItem>();
        private INotifyCollectionChanged observed;

        /// <summary>The items shown, in order; AddItemsAsync and the like change this copy.</summary>
        protected List<TItem> ListData { get; } = new List<TItem>();

        protected string TextField { get; private set; } = "Text";

        protected string ValueField { get; private set; } = "Value";

        protected string GroupByField { get; private set; }

        /// <summary>Text typed into the filter bar.</summary>
        protected string FilterText { get; set; } = string.Empty;

        [Parameter]
        public IEnumerable<TItem> DataSource { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public bool AllowFiltering { get; set; }

        [Parameter]
        public FilterType FilterType { get; set; } = FilterType.StartsWith;

        [Parameter]
        public string Placeholder { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> HtmlAttributes { get; set; }

        /// <summary>Adds items to the list shown (not to DataSource), at itemIndex or at the end.</summary>
        public Task AddItemsAsync(IEnumerable<TItem> items, int? itemIndex = null)
        {
            if (items != null)
            {
                int index = itemIndex.HasValue ? Math.Clamp(itemIndex.Value, 0, ListData.Count) : ListData.Count;
                ListData.InsertRange(index, items);
                StateHasChanged();
            }
            return Task.CompletedTask;
        }

        void IFieldSettingsHost.SetFields(string text, string value, string groupBy)
        {
            text = string.IsNullOrEmpty(text) ? "Text" : text;
            value = string.IsNullOrEmpty(value) ? "Value" : value;
            if (text == TextField && value == ValueField && groupBy == GroupByField)
                return;
            TextField = text;
            ValueField = value;
            GroupByField = groupBy;
            StateHasChanged();
        }

        /// <summary>
        /// Reloads the items shown when DataSource is another collection or its content changed;
        /// items added or removed through the methods stay until then.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (!ReferenceEquals(DataSource, loadedFrom) || !SameItems(DataSource, loadedItems))
                Load();
        }

        private void Load()
        {
            if (observed != null)
                observed.CollectionChanged -= OnSourceChanged;
            observed = DataSource as INotifyCollectionChanged;
            if (observed != null)
                observed.CollectionChanged += OnSourceChanged;
            loadedFrom = DataSource;
            loadedItems = DataSource == null ? new List<TItem>() : DataSource.ToList();
            ListData.Clear();
            ListData.AddRange(loadedItems);
        }

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _ = InvokeAsync(() =>
            {
                Load();
                StateHasChanged();
            });
        }

        private static bool SameItems(IEnumerable<TItem> source, List<TItem> snapshot)
        {
            if (source == null)
                return snapshot.Count == 0;
            int i = 0;
            foreach (TItem item in source)
            {
                if (i >= snapshot.Count || !EqualityComparer<TItem>.Default.Equals(item, snapshot[i]))
                    return false;
                i++;
            }
            return i == snapshot.Count;
        }

        protected string ItemText(TItem item)
        {
            object text = SfValue.Field(item, TextField);
            return text?.ToString() ?? string.Empty;
        }

        protected object ItemValue(TItem item)
        {
            return SfValue.Field(item, ValueField);
        }

        protected string ItemKey(TItem item)
        {
            return SfValue.Key(ItemValue(item));
        }

        /// <summary>The items matching the filter bar's text, by FilterType, ignoring case.</summary>
        protected IEnumerable<TItem> Filtered()
        {
            if (!AllowFiltering || string.IsNullOrEmpty(FilterText))
                return ListData;
            return ListData.Where(item => FilterType == FilterType.Contains
                ? ItemText(item).Contains(FilterText, StringComparison.CurrentCultureIgnoreCase)
                : ItemText(item).StartsWith(FilterText, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>The items in groups by the GroupBy field (one unnamed group without it), in first-seen order.</summary>
        protected IEnumerable<IGrouping<string, TItem>> Grouped(IEnumerable<TItem> items)
        {
            return items.GroupBy(item => string.IsNullOrEmpty(GroupByField) ? null : SfValue.Field(item, GroupByField)?.ToString());
        }

        /// <summary>Renders the nested settings and events components with this list as their host.</summary>
        protected void RenderChildContent<THost>(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence, THost host)
        {
            if (ChildContent == null)
                return;
            builder.OpenComponent<CascadingValue<THost>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Value", host);
            builder.AddComponentParameter(sequence + 2, "IsFixed", true);
            builder.AddComponentParameter(sequence + 3, "ChildContent", ChildContent);
            builder.CloseComponent();
        }

        /// <summary>Renders the filter bar when AllowFiltering is set.</summary>
        protected void RenderFilterBar(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence, string placeholder)
        {
            if (!AllowFiltering)
                return;
            builder.OpenElement(sequence, "input");
            builder.AddAttribute(sequence + 1, "type", "text");
            builder.AddAttribute(sequence + 2, "class", "e-input-filter");
            builder.AddAttribute(sequence + 3, "placeholder", placeholder);
            builder.AddAttribute(sequence + 4, "value", FilterText);
            builder.AddAttribute(sequence + 5, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => FilterText = e.Value?.ToString() ?? string.Empty));
            builder.CloseElement();
        }

        public virtual void Dispose()
        {
            if (observed != null)
                observed.CollectionChanged -= OnSourceChanged;
        }
    }
}
