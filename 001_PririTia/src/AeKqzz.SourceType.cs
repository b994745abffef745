/*
 * Lists the kinds of source the nested enum names; None is zero, the enum's default value.
 */
using System.Dynamic;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia
{
    internal partial class AeKqzz
    {
        #region ATTRIBUTES
        internal enum AeSourceType
        {
            None = 0,
            ExcelFile = 1,
            GoogleSheets = 2,
            Excel = 3,
          }
        #endregion
    }
}
