// Stands in for Excel-DNA (ExcelDna.Integration): the Excel application the add-in is hosted in.
namespace ExcelDna.Integration
{
    public static class ExcelDnaUtil
    {
        /// <summary>The hosting Excel application (typed object, as in Excel-DNA); the loader sets it.</summary>
        public static object Application { get; internal set; }
    }
}
