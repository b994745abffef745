namespace PririTia
{
    /// <summary>
    /// Members of the add-in class that the Google Sheets client (GoogleSheetsApi) reaches as
    /// raldaDex.X and that nothing else declares.
    /// </summary>
    public partial class aeCore
    {
        /// <summary>The JSON decoder the Sheets client reads the sheet list of a spreadsheet with.</summary>
        internal static JsonTableDecoder AeVJJv { get; } = new JsonTableDecoder();
    }
}
