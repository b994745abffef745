// Stands in for Excel-DNA (ExcelDna.Integration.CustomUI): the base class of an add-in that has a ribbon, and the ribbon it is handed.
namespace ExcelDna.Integration.CustomUI
{
    /// <summary>
    /// Base of a ribbon add-in class. The add-in overrides nothing; with no Excel window here no ribbon is shown.
    /// </summary>
    public abstract class ExcelRibbon
    {
    }

    /// <summary>The loaded ribbon, through which the add-in asks Excel to redraw its controls.</summary>
    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }
}
