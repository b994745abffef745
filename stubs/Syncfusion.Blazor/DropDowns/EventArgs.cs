// Stands in for Syncfusion's Blazor components (paid, not served): the drop-down event arguments.
// ChangeEventArgs<TValue, TItem> is generic, so it never clashes with the non-generic
// Microsoft.AspNetCore.Components.ChangeEventArgs where both namespaces are imported.
namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Raised when the user picks an item, before the value changes.</summary>
    public class SelectEventArgs<T>
    {
        public T ItemData { get; set; }
    }

    /// <summary>Raised after a drop-down list's value changed.</summary>
    public class ChangeEventArgs<TValue, TItem>
    {
        public TValue Value { get; set; }

        public TItem ItemData { get; set; }
    }

    /// <summary>Raised after a list box's selection changed.</summary>
    public class ListBoxChangeEventArgs<TValue, TItem>
    {
        public TValue Value { get; set; }
    }

    /// <summary>Raised when a drop-down list's popup closes (after a pick).</summary>
    public class ClosedEventArgs
    {
    }
}
