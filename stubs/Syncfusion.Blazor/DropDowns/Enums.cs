// Stands in for Syncfusion's Blazor components (paid, not served): the drop-down enums the pages use.
namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>How many items a list box lets the user select.</summary>
    public enum SelectionMode
    {
        Single,
        Multiple
    }

    /// <summary>How the filter text is matched against an item's text.</summary>
    public enum FilterType
    {
        StartsWith,
        Contains
    }

    /// <summary>How a multi-select shows its items.</summary>
    public enum VisualMode
    {
        Default,
        CheckBox
    }
}
