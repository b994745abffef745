// Stands in for Microsoft Excel (a host program): the application events an add-in subscribes to (AppEvents_Event),
// raised here when the matching calls happen: a workbook opened, a workbook activated, a selection changed, a workbook
// about to close. (The add-in declares five of these delegates again for itself; it subscribes with methods or lambdas.)
namespace Microsoft.Office.Interop.Excel
{
	public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
	public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
	public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);
	public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);

	public partial class Application
	{
		/// <summary>After Workbooks.Open has read a file, before the workbook is activated.</summary>
		public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;

		/// <summary>When another workbook becomes the active one.</summary>
		public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;

		/// <summary>When a range is selected or activated.</summary>
		public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;

		/// <summary>Before a workbook closes; a handler setting Cancel keeps it open.</summary>
		public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;

		internal void OnWorkbookOpen(Workbook wb) => WorkbookOpen?.Invoke(wb);

		internal void OnWorkbookActivate(Workbook wb) => WorkbookActivate?.Invoke(wb);

		internal void OnSheetSelectionChange(Worksheet sheet, Range target) => SheetSelectionChange?.Invoke(sheet, target);

		internal bool OnWorkbookBeforeClose(Workbook wb)
		{
			bool cancel = false;
			WorkbookBeforeClose?.Invoke(wb, ref cancel);
			return cancel;
		}
	}
}
