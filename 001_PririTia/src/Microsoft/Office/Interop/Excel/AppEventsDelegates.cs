using System.Runtime.InteropServices;
using System.Windows;
namespace Microsoft.Office.Interop.Excel
{
	//
	// Summary:
	//     Occurs when any sheet is activated.
	//
	// Parameters:
	//   Sh:
	//     The activated sheet.
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_SheetActivateEventHandler")]
	public delegate void AppEvents_SheetActivateEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh);

	//
	// Summary:
	//     Occurs when the selection changes on any worksheet.
	//
	// Parameters:
	//   Sh:
	//     The worksheet on which the selection changed.
	//
	//   Target:
	//     The selected range.
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_SheetSelectionChangeEventHandler")]
	public delegate void AppEvents_SheetSelectionChangeEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh, [In][MarshalAs(UnmanagedType.Interface)] Range Target);

	//
	// Summary:
	//     Occurs when any workbook is activated.
	//
	// Parameters:
	//   Wb:
	//     The activated workbook.
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WorkbookActivateEventHandler")]
	public delegate void AppEvents_WorkbookActivateEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb);

	//
	// Summary:
	//     Occurs before any open workbook closes.
	//
	// Parameters:
	//   Wb:
	//     The workbook that is closing.
	//
	//   Cancel:
	//     coms cancel parameter.
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WorkbookBeforeCloseEventHandler")]
	public delegate void AppEvents_WorkbookBeforeCloseEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [Out][In] ref bool Cancel);

	//
	// Summary:
	//     Occurs before any open workbook is saved.
	//
	// Parameters:
	//   Wb:
	//     The workbook that is being saved.
	//
	//   SaveAsUI:
	//     True if the save as UI is to be displayed.
	//
	//   Cancel:
	//     coms cancel parameter.
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WorkbookBeforeSaveEventHandler")]
	public delegate void AppEvents_WorkbookBeforeSaveEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In] bool SaveAsUI, [In][Out] ref bool Cancel);
}
