using System.ComponentModel;
using ExcelDna.Integration;

namespace PririTia
{
    public partial class AnalyticsPanel
    {
        /// <summary>
        /// The captions and messages of the WinForms editors. ExportWorkbook fills it from the
        /// companion workbook, which is not in the source: until then it holds
        /// as many entries as the highest index read (1921), every entry empty.
        /// </summary>
        internal static List<string> Messages = Enumerable.Repeat(string.Empty, 1922).ToList();

        private Microsoft.Office.Interop.Excel.Application app = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;

        private IContainer components = new Container();
    }
}
