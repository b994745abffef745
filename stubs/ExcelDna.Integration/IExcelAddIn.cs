// Stands in for Excel-DNA (ExcelDna.Integration): the interface of an add-in class that the loader creates and opens.
namespace ExcelDna.Integration
{
    /// <summary>
    /// An add-in class: the loader creates each class implementing it, calls <see cref="AutoOpen"/> after loading
    /// and <see cref="AutoClose"/> when the add-in is removed.
    /// </summary>
    public interface IExcelAddIn
    {
        void AutoOpen();
        void AutoClose();
    }
}
