// Stands in for Syncfusion's Blazor components (paid, not served): a column of a pivot view's
// layout, by field name and caption.
namespace Syncfusion.Blazor.PivotView
{
    public class PivotViewColumn
    {
        public string Name { get; set; }

        public string Caption { get; set; }
    }
}
