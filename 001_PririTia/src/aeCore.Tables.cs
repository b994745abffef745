// The add-in's hidden string tables (shared/DESIGN.md, "Hidden strings and resources"). Their text is not in the
// source: the tables are declared so the code compiles, every entry empty, and nothing decodes them.
namespace PririTia
{
    public partial class aeCore
    {
        #region hidden string tables

        /// <summary>
        /// The hidden string table, as long as the highest index read through any of its names (7249); every entry is empty.
        /// </summary>
        internal static readonly string[] g = Enumerable.Repeat(string.Empty, 7250).ToArray();

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static string[] Strings => g;

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static string[] STRINGS => g;

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static string[] stringTable => g;

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static string[] DPH => g;

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static string[] text => g;

        #endregion
    }
}
