/*
 * Nested enum inside the partial WorkbookModel class, whose first member None is its default
 * value.
 */
namespace PririTia
{
    partial class WorkbookModel
    {
        internal enum SourceType
        {
            None,
            ExcelFile,
            GoogleSheets,
            Excel
        }
    }
}
