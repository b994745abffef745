namespace PririTia
{
    /// <summary>
    /// aeCore members that only the Google connectors (brabeBex, belveVia, alleLix, dorviRio,
    /// zaldeTix) use.
    /// </summary>
    public partial class aeCore
    {
        /// <summary>
        /// Separators of the Ver4 parameter lines ("set name=value", the form the Search Console
        /// pages write: alleLix/SiteAdmin.razor.cs ParameterPrefix and ParameterSeparator).
        /// </summary>
        internal static class Constant
        {
            internal const string Ver4ParameterSeparator = "set ";
            internal const char Ver4KeyValueSeparator = '=';

            internal static class Character
            {
                internal const char SquareBracketLeft = '[';
                internal const char SquareBracketRight = ']';
            }
        }
    }
}
