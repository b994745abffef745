namespace PririTia
{
    /// <summary>
    /// Members of the add-in class that the WinForms editors, ConfigParser and SheetIndexer reach
    /// under their own names. Strings whose text is not in the source are declared like the hidden
    /// tables: empty.
    /// </summary>
    public partial class aeCore
    {
        #region names the editors use

        /// <summary>The key of the current table (ConfigParser.CacheKey, the pane's "ᴁ Current Table").</summary>
        internal const string CacheKey = "ᴁ Current Table";

        /// <summary>
        /// The key the editors read the current table under, and a part of the companion workbook's
        /// password (hidden text).
        /// </summary>
        internal static string _554 => string.Empty;

        /// <summary>The key of the setting that lists the workbook's sheets (hidden text).</summary>
        internal static string _452 => string.Empty;

        internal static string SheetNamesKey => _452;

        internal static string VariableKey => _452;

        /// <summary>The name of SheetIndexer's data sheet, and a part of the companion workbook's password (hidden text).</summary>
        internal static string _792 => string.Empty;

        /// <summary>A part of the companion workbook's password (hidden text).</summary>
        internal static string _764 => string.Empty;

        /// <summary>The prefix that hides a duplicate column of SheetIndexer's data sheet (hidden text).</summary>
        internal static string _1667 => string.Empty;

        /// <summary>
        /// The prefix of the editors' variable names, and the name of the companion workbook's
        /// sheet of messages (hidden text).
        /// </summary>
        internal static string ae => string.Empty;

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
