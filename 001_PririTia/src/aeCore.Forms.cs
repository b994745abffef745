namespace PririTia
{
    /// <summary>
    /// Members of the add-in class that the WinForms editors, ConfigParser and SheetIndexer reach
    /// under their own names. Strings whose text is not in the source are declared like the hidden
    /// tables (shared/DESIGN.md): empty.
    /// </summary>
    public partial class aeCore
    {
        #region names the editors use

        /// <summary>The key of the current table (ConfigParser.CacheKey, the pane's "ᴁ Current Table").</summary>
        internal const string CacheKey = "ᴁ Current Table";

        /// <summary>The key of the current table where the editors read it under this name, as their siblings read CacheKey.</summary>
        internal static string _554 => CacheKey;

        /// <summary>The key of the setting that lists the workbook's sheets (hidden text).</summary>
        internal static string _452 => string.Empty;

        internal static string SheetNamesKey => _452;

        internal static string VariableKey => _452;

        /// <summary>
        /// The name of SheetIndexer's data sheet: the stored macros' sheet, as the workbook model
        /// names it on the twin lines (Aek0qx7q).
        /// </summary>
        internal static string _792 => "ᴁ PririTia Macros";

        /// <summary>A part of the companion workbook's password (hidden text).</summary>
        internal static string _764 => string.Empty;

        /// <summary>
        /// The prefix that hides a duplicate column of SheetIndexer's data sheet, as the workbook
        /// model writes it on the twin lines (Aek0qx7q.Aeqz8jJ).
        /// </summary>
        internal static string _1667 => "ᴂ";

        /// <summary>The prefix of the add-in's own names, as the pane writes it before list and sheet names.</summary>
        internal const string ae = "ᴁ";

        #endregion


        /// <summary>Lets go of a COM object the caller holds (nothing for null or a .NET object).</summary>
        internal static void ReleaseComObject(object o)
        {
            if (o != null && System.Runtime.InteropServices.Marshal.IsComObject(o))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
            }
        }
    }
}
