// Stands in for Syncfusion's Blazor components (paid, not served): the settings components nested
// in a drop-down list or list box; each hands its values to the list it sits in.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Names the item members a drop-down list shows (Text), binds (Value) and groups by.</summary>
    public class DropDownListFieldSettings : ComponentBase
    {
        [CascadingParameter]
        private IFieldSettingsHost Parent { get; set; }

        [Parameter]
        public string Text { get; set; }

        [Parameter]
        public string Value { get; set; }

        [Parameter]
        public string GroupBy { get; set; }

        protected override void OnParametersSet()
        {
            Parent?.SetFields(Text, Value, GroupBy);
        }
    }

    /// <summary>Names the item members a list box shows (Text), binds (Value) and groups by.</summary>
    public class ListBoxFieldSettings : ComponentBase
    {
        [CascadingParameter]
        private IFieldSettingsHost Parent { get; set; }

        [Parameter]
        public string Text { get; set; }

        [Parameter]
        public string Value { get; set; }

        [Parameter]
        public string GroupBy { get; set; }

        protected override void OnParametersSet()
        {
            Parent?.SetFields(Text, Value, GroupBy);
        }
    }

    /// <summary>Receives the selection settings of a nested ListBoxSelectionSettings.</summary>
    internal interface ISelectionSettingsHost
    {
        void SetSelection(SelectionMode mode, bool showCheckbox);
    }

    /// <summary>Single or multiple selection, with or without a checkbox per item.</summary>
    public class ListBoxSelectionSettings : ComponentBase
    {
        [CascadingParameter]
        private ISelectionSettingsHost Parent { get; set; }

        [Parameter]
        public SelectionMode Mode { get; set; } = SelectionMode.Multiple;

        [Parameter]
        public bool ShowCheckbox { get; set; }

        protected override void OnParametersSet()
        {
            Parent?.SetSelection(Mode, ShowCheckbox);
        }
    }
}
