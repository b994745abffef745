namespace PririTia
{
    /// <summary>
    /// The column-letter conversions the WinForms editors and ConfigParser reach under their own
    /// names; each is aeCore's IndexToLetters or LettersToIndex.
    /// </summary>
    public partial class aeCore
    {
        #region column letters

        /// <summary>The letters of a zero-based column position, as the editors label their column lists.</summary>
        internal static string _487(int index) => IndexToLetters(index);

        internal static string ColumnLetter(int index) => IndexToLetters(index);

        internal static string ToColumnLabel(int index) => IndexToLetters(index);

        internal static string GetCachedVariable(int index) => IndexToLetters(index);

        internal static string GetColumnName(int index) => IndexToLetters(index);

        /// <summary>The zero-based position of a column from its letters.</summary>
        internal static int _492(string letters) => LettersToIndex(letters);

        /// <summary>
        /// The zero-based position named by the column letters a field name starts with: "B" and
        /// "B: Sales" give 1.
        /// </summary>
        internal static int GetFieldPosition(string name)
        {
            int length = 0;
            while (length < name.Length && char.IsLetter(name[length]))
            {
                length++;
            }
            return LettersToIndex(name.Substring(0, length));
        }

        #endregion
    }
}
