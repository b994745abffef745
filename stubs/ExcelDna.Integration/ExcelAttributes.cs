// Stands in for Excel-DNA (ExcelDna.Integration): the attributes that register a worksheet function and describe its arguments.
namespace ExcelDna.Integration
{
    /// <summary>Marks a public static method as a worksheet function; <see cref="Name"/> is the name Excel calls it by.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ExcelFunctionAttribute : Attribute
    {
        public string Name;
        public string Description;
        public string Category;
        public bool IsMacroType;
    }

    /// <summary>Describes one argument of a worksheet function.</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ExcelArgumentAttribute : Attribute
    {
        public bool AllowReference;
    }

    /// <summary>The value a worksheet function receives for an argument the formula leaves out.</summary>
    public sealed class ExcelMissing
    {
        public static readonly ExcelMissing Value = new ExcelMissing();

        private ExcelMissing()
        {
        }
    }
}
