using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// The Facebook Ads report page's readings of plain values: saved settings (JSON text), list
    /// entries ("key, separator, value"), A1 addresses of a row, and settings in a block's values.
    /// </summary>
    internal static class AdsReportsValues
    {
        /// <summary>A saved setting's text (JSON: true, ["a","b"], …) as a T.</summary>
        internal static T nameMap<T>(this string value) => JsonSerializer.Deserialize<T>(value);

        /// <summary>Part index of an entry "key, separator, value" (raldaDex.MessageSeparator); empty when the
        /// entry has no such part.</summary>
        internal static string AeQwbw(this string entry, int index)
        {
            string[] parts = string.IsNullOrEmpty(raldaDex.MessageSeparator) ? new[] { entry } : entry.Split(raldaDex.MessageSeparator);
            return index < parts.Length ? parts[index] : string.Empty;
        }

        /// <summary>The A1 address of a cell of the row (moved down by rowOffset) in the column given
        /// (1 = A, 16384 = XFD, the sheet's last column).</summary>
        internal static string AegyvbW(this int row, int rowOffset = 0, int column = 1)
        {
            StringBuilder letters = new StringBuilder();
            for (int n = column; n > 0; n = (n - 1) / 26)
            {
                letters.Insert(0, (char)('A' + (n - 1) % 26));
            }
            return letters.ToString() + (row + rowOffset);
        }

        /// <summary>
        /// The setting named in a block's values (ReportRange.Value2: one setting a row, its name in
        /// the first column and its JSON value in the next) as a T; default when the block has no
        /// row for it.
        /// </summary>
        internal static Task<T> AeWXeWjW<T>(this object values, string name)
        {
            if (values is object[,] cells)
            {
                int first = cells.GetLowerBound(1);
                if (cells.GetUpperBound(1) > first)
                {
                    for (int row = cells.GetLowerBound(0); row <= cells.GetUpperBound(0); row++)
                    {
                        if (ReportRange.Text(cells[row, first]) == name)
                        {
                            string text = ReportRange.Text(cells[row, first + 1]);
                            return Task.FromResult(string.IsNullOrEmpty(text) ? default : text.nameMap<T>());
                        }
                    }
                }
            }
            return Task.FromResult<T>(default);
        }
    }
}
