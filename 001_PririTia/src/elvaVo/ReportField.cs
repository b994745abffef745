/*
 * Holds a report field's name, description, data type and category as settable strings.
 */
namespace PririTia.elvaVo
{
    internal class ReportField
    {
        internal string Name { get; set; }
        internal string description { get; set; }
        internal string DataType { get; set; }

        internal string Category { get; set; }
    }
}
