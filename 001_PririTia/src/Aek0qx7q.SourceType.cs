namespace PririTia
{
    partial class Aek0qx7q
    {
        internal enum SourceType
        {
            /// <summary>
            /// First member has value zero, so an unset SourceType reads as None.
            /// </summary>
            None,
            ExcelFile,
            GoogleSheets,
            Excel
        }
    }
}
