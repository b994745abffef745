// Stands in for Microsoft Excel (a host program): the Excel enumerations the add-in names, with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
	public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0, xlSheetVeryHidden = 2 }

	public enum XlReferenceStyle { xlA1 = 1 }

	public enum XlLineStyle { xlLineStyleNone = -4142 }

	public enum XlCellType { xlCellTypeComments = -4144 }

	// The add-in only casts numbers to it.
	public enum XlBordersIndex { }

	public enum XlFixedFormatType { xlTypePDF = 0 }

	public enum XlFixedFormatQuality { xlQualityStandard = 0 }

	public enum XlFormatConditionType { xlExpression = 2 }
}
