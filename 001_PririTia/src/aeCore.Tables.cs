// The add-in's hidden string tables. Their text is not in the source: the tables are declared so the code compiles,
// every entry empty, and nothing decodes them.
namespace PririTia
{
    public partial class aeCore
    {
        #region hidden string tables

        /// <summary>
        /// The hidden string table, as long as the highest index read through any of its names (7249); every entry is empty.
        /// A list, as the code reads it (its Count is read in AddListSettings).
        /// </summary>
        internal static readonly List<string> g = Enumerable.Repeat(string.Empty, 7250).ToList();

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static List<string> Strings => g;

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static List<string> STRINGS => g;

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static List<string> stringTable => g;

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static List<string> DPH => g;

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static List<string> text => g;

        /// <summary>The hidden string table <see cref="g"/> under another name.</summary>
        internal static List<string> Ae6vvZj => g;

        #endregion
    }
}
