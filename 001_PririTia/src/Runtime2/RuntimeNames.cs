// The hidden member names: the names are not in the source and
// nothing decodes them; every lookup gives an empty name.
namespace PririTia.Runtime2
{
    internal static class RuntimeNames
    {
        /// <summary>The hidden member name with number <paramref name="id"/>; empty, as the names are not in the source.</summary>
        internal static string eHJNYN113(int id)
        {
            return string.Empty;
        }

        /// <summary>The hidden member name with number <paramref name="id"/>; empty, as the names are not in the source.</summary>
        internal static string GetString(int id)
        {
            return string.Empty;
        }
    }
}
