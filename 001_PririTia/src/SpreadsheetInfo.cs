/*
 * Plain data holders describe a spreadsheet and its sheets, with each sheet stored in a
 * string-keyed dictionary on the spreadsheet.
 */
using System;
using System.Collections.Generic;

namespace PririTia
{
    public class SpreadsheetInfo
    {
        public string id { get; set; }
        public string title { get; set; }
        public string Url { get; set; }
        public string Locale { get; set; }
        /// <summary>
        /// The dictionary starts empty, not null, so sheets can be added and enumerated without
        /// creating it first.
        /// </summary>
        public Dictionary<string, SheetInfo> Sheets { get; set; } = new Dictionary<string, SheetInfo>();
    } 

    public class SheetInfo
    {
        public String SheetId { get; set; }
        public String title { get; set; }
        public String SheetType { get; set; }
        public int RowCount { get; set; }
        public Int32 ColumnCount { get; set; }
    }
}
