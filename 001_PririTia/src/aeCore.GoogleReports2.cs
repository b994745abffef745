using System.Text;

namespace PririTia
{
    /// <summary>
    /// aeCore members that the YouTube Analytics and Business Profile report pages (zaldeTix,
    /// dorviRio) use and nothing declared.
    /// </summary>
    public partial class aeCore
    {
        /// <summary>
        /// Separator of the paths that name a report page's list entries, the key prefix of a
        /// source file's parameter list, the opening delimiter of a folder entry's text and the
        /// text of the source list's first entry. Their texts are product strings that are not in
        /// the source (like the hidden table), so they are empty here.
        /// </summary>
        internal static string URI = string.Empty;
        internal static string ParameterList = string.Empty;
        internal static string OpenDelimiter = string.Empty;
        internal static string AejeQg = string.Empty;

        /// <summary>
        /// Display text of a field key that is not in a page's field list, from camel case: a
        /// capital starts a new word and a dot becomes a slash, for example "estimatedMinutes"
        /// becomes "Estimated Minutes" (as the Google connectors' DisplayNameFromCamelCase).
        /// </summary>
        internal static string Aeq4kxy(string key)
        {
            if (key == null) { return null; }
            if (key.Length < 2) { return key.ToUpper(); }
            StringBuilder result = new StringBuilder();
            result.Append(char.ToUpperInvariant(key[0]));
            bool upperNext = false;
            for (int i = 1; i < key.Length; ++i)
            {
                char ch = key[i];
                if (char.IsUpper(ch))
                {
                    result.Append(' ');
                    result.Append(ch);
                }
                else if (ch == '.')
                {
                    result.Append('/');
                    upperNext = true;
                }
                else if (upperNext)
                {
                    upperNext = false;
                    result.Append(char.ToUpperInvariant(ch));
                }
                else
                {
                    result.Append(ch);
                }
            }
            return result.ToString();
        }
    }
}
