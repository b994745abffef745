// Stands in for Microsoft Excel (a host program): the application object with its open workbooks, the active
// workbook, sheet and selection, the input box and the macros an add-in host registers for Run.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>The members the add-in calls through the interface name.</summary>
	public interface _Application
	{
		Workbooks Workbooks { get; }
		Workbook ActiveWorkbook { get; }
		dynamic ActiveSheet { get; }
		dynamic Run(object Macro, object Arg1 = null, object Arg2 = null, object Arg3 = null, object Arg4 = null, object Arg5 = null,
			object Arg6 = null, object Arg7 = null, object Arg8 = null, object Arg9 = null, object Arg10 = null, object Arg11 = null,
			object Arg12 = null, object Arg13 = null, object Arg14 = null, object Arg15 = null, object Arg16 = null, object Arg17 = null,
			object Arg18 = null, object Arg19 = null, object Arg20 = null, object Arg21 = null, object Arg22 = null, object Arg23 = null,
			object Arg24 = null, object Arg25 = null, object Arg26 = null, object Arg27 = null, object Arg28 = null, object Arg29 = null,
			object Arg30 = null);
	}

	public partial class Application : _Application
	{
		internal readonly Dictionary<string, Func<object[], object>> macros = new(StringComparer.OrdinalIgnoreCase);
		internal Workbook activeWorkbook;

		public Application() { Workbooks = new Workbooks(this); }

		public Workbooks Workbooks { get; }
		public bool DisplayAlerts { get; set; } = true;
		public bool ScreenUpdating { get; set; } = true;
		public bool Visible { get; set; }

		public Workbook ActiveWorkbook => activeWorkbook;
		public dynamic ActiveSheet => activeWorkbook?.ActiveSheet;
		public Range ActiveCell => activeWorkbook?.activeSheet?.selection.Cells[1, 1];
		public dynamic Selection => activeWorkbook?.activeSheet?.selection;

		/// <summary>What Excel-DNA's registration does in Excel: makes a command or function callable by name through Run.</summary>
		public void RegisterMacro(string name, Func<object[], object> macro) => macros[name] = macro;

		public dynamic Run(object Macro, object Arg1 = null, object Arg2 = null, object Arg3 = null, object Arg4 = null, object Arg5 = null,
			object Arg6 = null, object Arg7 = null, object Arg8 = null, object Arg9 = null, object Arg10 = null, object Arg11 = null,
			object Arg12 = null, object Arg13 = null, object Arg14 = null, object Arg15 = null, object Arg16 = null, object Arg17 = null,
			object Arg18 = null, object Arg19 = null, object Arg20 = null, object Arg21 = null, object Arg22 = null, object Arg23 = null,
			object Arg24 = null, object Arg25 = null, object Arg26 = null, object Arg27 = null, object Arg28 = null, object Arg29 = null,
			object Arg30 = null)
		{
			object[] args = { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17,
				Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30 };
			int count = Array.FindLastIndex(args, a => !Range.IsMissing(a)) + 1;
			if (Macro is string name && macros.TryGetValue(name, out var macro)) { return macro(args.Take(count).ToArray()); }
			throw new COMException("Cannot run the macro '" + Macro + "'.");
		}

		/// <summary>Asks on the console, as Excel's input box asks in a window; Type 8 answers with a range address, 1 a number.
		/// An empty answer cancels (False).</summary>
		public dynamic InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null,
			object HelpFile = null, object HelpContextID = null, object Type = null)
		{
			Console.Out.Write((Range.IsMissing(Title) ? string.Empty : Title + ": ") + Prompt + " ");
			string answer = Console.In.ReadLine();
			if (string.IsNullOrWhiteSpace(answer)) { return Range.IsMissing(Default) ? false : Default; }
			int type = Range.IsMissing(Type) ? 2 : Convert.ToInt32(Type);
			if (type == 8) { return activeWorkbook.activeSheet.get_Range(answer.Trim()); }
			if (type == 1) { return double.Parse(answer, System.Globalization.CultureInfo.CurrentCulture); }
			return answer;
		}
	}
}
