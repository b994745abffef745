using System;

namespace PririTia
{
    /// <summary>
    /// Members of the add-in class that the Google account store (GoogleAccountStore) and the Sheets client
    /// (GoogleSheetsApi) reach as raldaDex.X and that nothing else declares.
    /// </summary>
    public partial class aeCore
    {
        /// <summary>The JSON decoder the Sheets client reads the sheet list of a spreadsheet with.</summary>
        internal static JsonTableDecoder AeVJJv { get; } = new JsonTableDecoder();

        /// <summary>
        /// Escapes text for a URL query or path (written from its twin alleLix.Connector.UrlEncode).
        /// Null and empty give the empty string. With urlEncodeMinimal the apostrophe, which
        /// EscapeDataString leaves as it is, becomes "%27" as well.
        /// </summary>
        internal static string UrlEncode(string value, bool urlEncodeMinimal)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            value = Uri.EscapeDataString(value);
            if (urlEncodeMinimal)
            {
                value = value.Replace("'", "%27");
            }
            return value;
        }
    }
}
