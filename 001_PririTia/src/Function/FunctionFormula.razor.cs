/*
 * Renders a form for adding a formula column and turns it into and out of a block of `key=value`
 * code lines for a popup window. `OnInitialized` finds the popup window entry for this page and
 * takes its saved code lines. After the first render, `Initialize` fills the column lists from the
 * current table and then `ParseCode` loads any saved lines into the form fields. The fields and
 * the column lists are shared state: toggling either checkbox rebuilds the lists through
 * `UpdateColumnChoice`. Typing in the formula box keeps a leading '=' on the formula. Pressing OK
 * runs `ReFormatCode` to check the fields and build fresh lines, which are handed to the popup
 * window's `CodeBlock` before `ButtonResult` is awaited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using ExcelDna.Integration;
using PririTia;
using Syncfusion.Blazor.Inputs;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using MimeKit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;

namespace PririTia.Function
{
	[Route("/function/functionformula")]
	public class FunctionFormula : ComponentBase
	{
		/// <summary>
		/// Key into raldaDex.AePopupWindows, built in OnInitialized from the current URI.
		/// </summary>
		private string aeTag;
		/// <summary>
		/// Popup entry found under aeTag. It supplies the saved code, the table manager and the
		/// busy indicator, and it receives the finished CodeBlock. ButtonResult is awaited on
		/// Cancel, on OK and when initialization fails.
		/// </summary>
		private PopupWindow aePopupWindow;

		/// <summary>
		/// Default header text. AeDescriptionStyle checks for exactly this string to pick the
		/// normal style, so any other text counts as a status or error message.
		/// </summary>
		private static string description = "Add a formula column to be calcuated in Excel when written to a worksheet";

		#region Layout
		/// <summary>
		/// Sequence numbers are fixed per position so Blazor's diff can match elements between
		/// renders. Each binding passes Value, ValueChanged and ValueExpression, and its
		/// ValueChanged goes through the property setter, so setter side effects such as list
		/// rebuilds and the '=' prefix run on user input.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			__builder.OpenElement(0, "div");
			__builder.AddAttribute(1, "class", "aewiz-container");

			// header
			__builder.OpenElement(2, "div");
			__builder.AddAttribute(3, "class", "aewiz-header");
			__builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Formula</b></div>");
			__builder.OpenElement(5, "div");
			__builder.AddAttribute(6, "style", "align-self:center; " + AeDescriptionStyle);
			__builder.AddContent(7, AeDescription);
			__builder.CloseElement();
			__builder.CloseElement();

			// content
			__builder.OpenElement(8, "div");
			__builder.AddAttribute(9, "class", "aewiz-content");
			__builder.AddAttribute(10, "style", "grid-template-columns:1fr;grid-template-rows: auto auto auto auto auto auto 1fr;");
			// The spinner shows while IsBusy is true. aeIsBusy starts true, so the spinner is
			// visible until Initialize finishes.
			if (IsBusy)
			{
				__builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
			}
			__builder.AddMarkupContent(12, "<div style=\"grid-row:1; color:forestgreen;align-self:center;\">This column will have no value until written to Excel, which should be done in the next step</div>");

			// new column name
			__builder.OpenElement(13, "div");
			__builder.AddAttribute(14, "class", "ae-grid0");
			__builder.AddAttribute(15, "style", "grid-row:2;grid-template-columns: auto 1fr;");
			__builder.AddMarkupContent(16, "<div style=\"grid-column:1;align-self:center;\"><b>New Column Name *</b></div>");
			__builder.OpenElement(17, "div");
			__builder.AddAttribute(18, "style", "grid-column:2;align-self:center;");
			__builder.OpenComponent<SfTextBox>(19);
			__builder.AddAttribute(20, "Value", AeNewName);
			__builder.AddAttribute(21, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AeNewName = value));
			__builder.AddAttribute(22, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => AeNewName));
			__builder.CloseComponent();
			__builder.CloseElement();
			__builder.CloseElement();

			// formula
			__builder.OpenElement(23, "div");
			__builder.AddAttribute(24, "class", "ae-grid0");
			__builder.AddAttribute(25, "style", "grid-row:3;grid-template-columns: 1fr auto; grid-template-rows: auto;");
			__builder.AddMarkupContent(26, "<div class=\"ae-grid0\" style=\"grid-row:1;grid-column:1;grid-template-columns:auto 1fr;align-self:center;\"><div style=\"align-self:center;\"><b>Enter Formula</b></div><div style=\"grid-column:2;color:forestgreen;align-self:center;\">e.g. =(2+[ColName])*100</div></div>");
			__builder.OpenElement(27, "div");
			__builder.AddAttribute(28, "style", "grid-row:2;grid-column:1;");
			__builder.OpenComponent<SfTextBox>(29);
			__builder.AddAttribute(30, "Multiline", true);
			__builder.AddAttribute(31, "Value", AeFormula);
			__builder.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AeFormula = value));
			__builder.AddAttribute(33, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => AeFormula));
			__builder.CloseComponent();
			__builder.CloseElement();

			// column reference
			__builder.OpenElement(34, "fieldset");
			__builder.AddAttribute(35, "style", "grid-row:1/span 2; grid-column:2;background-color:whitesmoke;");
			__builder.AddMarkupContent(36, "<legend>Insert Column Reference</legend>");
			__builder.OpenElement(37, "div");
			__builder.AddAttribute(38, "class", "ae-grid");
			__builder.AddAttribute(39, "style", "grid-template-columns:1fr auto;grid-template-rows:auto auto;");
			__builder.OpenElement(40, "div");
			__builder.AddAttribute(41, "style", "grid-row:1;grid-column:1/span 2;");
			// Source for OnAeTextAdd. Items are bare column names when
			// AebAddNewColumnToBackOfTable is true, and "letters (name)" strings when it is false.
			__builder.OpenComponent<SfDropDownList<string, string>>(42);
			__builder.AddAttribute(43, "DataSource", (IEnumerable<string>)AeColumnChoices);
			__builder.AddAttribute(44, "PopupHeight", "300px");
			__builder.AddAttribute(45, "Value", AesColumnChoice);
			__builder.AddAttribute(46, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AesColumnChoice = value));
			__builder.AddAttribute(47, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => AesColumnChoice));
			__builder.CloseComponent();
			__builder.CloseElement();
			__builder.OpenElement(48, "div");
			__builder.AddAttribute(49, "style", "grid-row:2;grid-column:1;align-self:center;");
			// This checkbox sets AebAddNewColumnToBackOfTable, whose setter rebuilds
			// AeColumnChoices in the matching format.
			__builder.OpenComponent<SfCheckBox<bool>>(50);
			__builder.AddAttribute(51, "Label", "By Name");
			__builder.AddAttribute(52, "Checked", AebAddNewColumnToBackOfTable);
			__builder.AddAttribute(53, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => AebAddNewColumnToBackOfTable = value));
			__builder.AddAttribute(54, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => AebAddNewColumnToBackOfTable));
			__builder.CloseComponent();
			__builder.CloseElement();
			__builder.OpenElement(55, "button");
			__builder.AddAttribute(56, "class", "btn btn-secondary");
			__builder.AddAttribute(57, "style", "grid-row:2;grid-column:2;");
			// Add appends a bracketed reference for AesColumnChoice to the end of AeFormula.
			__builder.AddAttribute(58, "onclick", EventCallback.Factory.Create(this, () => OnClickAction("Add")));
			__builder.AddContent(59, "Add");
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();

			// insert position
			__builder.OpenElement(60, "div");
			__builder.AddAttribute(61, "class", "ae-grid0");
			__builder.AddAttribute(62, "style", "grid-row:4;grid-template-columns: auto auto auto 1fr;");
			__builder.AddMarkupContent(63, "<div style=\"grid-column:1;align-self:center;\"><b>Insert at</b></div>");
			__builder.OpenElement(64, "div");
			__builder.AddAttribute(65, "style", "grid-column:2;align-self:center;");
			// Both radio buttons share the Name "AesInsert", so they form one group. Only "AFTER"
			// is written into the code; any other value means insert before.
			__builder.OpenComponent<SfRadioButton<string>>(66);
			__builder.AddAttribute(67, "Name", "AesInsert");
			__builder.AddAttribute(68, "Value", "BEFORE");
			__builder.AddAttribute(69, "Label", "Before");
			__builder.AddAttribute(70, "Checked", AesInsert);
			__builder.AddAttribute(71, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AesInsert = value));
			__builder.AddAttribute(72, "CheckedExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => AesInsert));
			__builder.CloseComponent();
			__builder.CloseElement();
			__builder.OpenElement(73, "div");
			__builder.AddAttribute(74, "style", "grid-column:3;align-self:center;");
			__builder.OpenComponent<SfRadioButton<string>>(75);
			__builder.AddAttribute(76, "Name", "AesInsert");
			__builder.AddAttribute(77, "Value", "AFTER");
			__builder.AddAttribute(78, "Label", "After selected column");
			__builder.AddAttribute(79, "Checked", AesInsert);
			__builder.AddAttribute(80, "CheckedChanged", EventCallback.Factory.Create<string>(this, value => AesInsert = value));
			__builder.AddAttribute(81, "CheckedExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => AesInsert));
			__builder.CloseComponent();
			__builder.CloseElement();
			__builder.CloseElement();

			// column selection
			__builder.OpenElement(82, "div");
			__builder.AddAttribute(83, "class", "ae-grid0");
			__builder.AddAttribute(84, "style", "grid-row:5;grid-template-columns: auto 1fr;");
			__builder.AddMarkupContent(85, "<div style=\"grid-column:1;align-self:center;\"><b>Select Column</b></div>");
			__builder.OpenElement(86, "div");
			__builder.AddAttribute(87, "style", "grid-column:2;align-self:center;");
			// AebByName switches the list below between bare names and "letters (name)" entries.
			// It also decides whether ReFormatCode writes a ByName= line or a ColumnArg= line.
			__builder.OpenComponent<SfCheckBox<bool>>(88);
			__builder.AddAttribute(89, "Label", "By Name");
			__builder.AddAttribute(90, "Checked", AebByName);
			__builder.AddAttribute(91, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => AebByName = value));
			__builder.AddAttribute(92, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => AebByName));
			__builder.CloseComponent();
			__builder.CloseElement();
			__builder.CloseElement();

			__builder.OpenElement(93, "div");
			__builder.AddAttribute(94, "style", "grid-row:6;");
			// Single-selection list; the chosen string becomes AesColumnSelection, which
			// ReFormatCode reads.
			__builder.OpenComponent<SfListBox<string, string>>(95);
			__builder.AddAttribute(96, "DataSource", (IEnumerable<string>)AeColumnSelectionListChoices);
			__builder.AddAttribute(97, "Height", "250px");
			__builder.AddAttribute(98, "Value", AesColumnSelection);
			__builder.AddAttribute(99, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AesColumnSelection = value));
			__builder.AddAttribute(100, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => AesColumnSelection));
			__builder.AddAttribute(101, "ChildContent", (RenderFragment)(childBuilder =>
			{
				childBuilder.OpenComponent<ListBoxSelectionSettings>(102);
				childBuilder.AddAttribute(103, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
				childBuilder.CloseComponent();
			}));
			__builder.CloseComponent();
			__builder.CloseElement();
			__builder.CloseElement();

			// footer
			__builder.OpenElement(104, "div");
			__builder.AddAttribute(105, "class", "aewiz-footer");
			__builder.OpenElement(106, "button");
			__builder.AddAttribute(107, "class", "btn btn-secondary");
			__builder.AddAttribute(108, "onclick", EventCallback.Factory.Create(this, () => OnClickAction("Help")));
			__builder.AddContent(109, "Help");
			__builder.CloseElement();
			__builder.OpenComponent<SfTextBox>(110);
			__builder.AddAttribute(111, "Placeholder", "notes");
			// Notes end up both in the FUNCTION header line and in a separate Notes= line.
			__builder.AddAttribute(112, "Value", _AeNotes);
			__builder.AddAttribute(113, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _AeNotes = value));
			__builder.AddAttribute(114, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => _AeNotes));
			__builder.CloseComponent();
			__builder.AddMarkupContent(115, "<div style>* required</div>");
			__builder.OpenElement(116, "button");
			__builder.AddAttribute(117, "class", "btn btn-success");
			__builder.AddAttribute(118, "onclick", EventCallback.Factory.Create(this, () => OnClickAction("OK")));
			__builder.AddContent(119, "OK");
			__builder.CloseElement();
			__builder.OpenElement(120, "button");
			__builder.AddAttribute(121, "class", "btn btn-secondary");
			__builder.AddAttribute(122, "onclick", EventCallback.Factory.Create(this, () => OnClickAction("Cancel")));
			__builder.AddContent(123, "Cancel");
			__builder.CloseElement();
			__builder.CloseElement();

			__builder.CloseElement();
		}
		#endregion

		#region Load
		/// <summary>
		/// Drives the spinner and stops OnClickAction from starting a second action while one is
		/// running. Raising PropertyChanged does not re-render by itself; the callers also invoke
		/// StateHasChanged.
		/// </summary>
		internal bool IsBusy
		{
			get { return aeIsBusy; }
			set
			{
				aeIsBusy = value;
				OnPropertyChanged("IsBusy");
			}
		}
		private bool aeIsBusy = true;
		/// <summary>
		/// Working code lines. They hold the same list object as aePopupWindow.AeNewCode after
		/// OnInitialized, are replaced by an empty list once parsed, and are rebuilt by
		/// ReFormatCode on OK.
		/// </summary>
		private List<string> AeNewCode = new List<string>();

		public string AeDescription { get; set; } = description;
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged([CallerMemberName] string name = null)
		{
			if (name != null)
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
			}
		}

		private string _AeNotes { get; set; }
		/// <summary>
		/// Replaces the base-URI part of the current URI with the tag from AeObjectIdDic, giving
		/// the tag text followed by the relative path. If no popup window is stored under that key,
		/// aePopupWindow stays null and AeNewCode stays empty.
		/// </summary>
		protected override void OnInitialized()
		{
			aeTag = nm.Uri.Replace(nm.BaseUri, raldaDex.AeObjectIdDic["TagPopupFunDataFormula"]);
			if (raldaDex.AePopupWindows.ContainsKey(aeTag))
			{
				aePopupWindow = raldaDex.AePopupWindows[aeTag];
				AeNewCode = aePopupWindow.AeNewCode;
			}

		}
		/// <summary>
		/// Setup runs only after the first render, so the spinner is already on screen while the
		/// column lists load. On failure it logs either a cancellation or the exception text, then
		/// awaits ButtonResult to end the dialog.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				try
				{
					await Initialize();

				}
				catch (Exception e1)
				{
					if (raldaDex.AeSession.aeCts != null && raldaDex.AeSession.aeCts.IsCancellationRequested)
					{
						raldaDex.AeSession.Log("Task was cancelled");
					}
					else
					{
						raldaDex.AeSession.Log("!Exception " + raldaDex.AeOriginalMessage + raldaDex.AeNewLine + e1?.Message);
					}
					await aePopupWindow.ButtonResult();

				}
			}
		}
		/// <summary>
		/// Column lists are filled before parsing because ParseCode matches saved column references
		/// against them. With no saved code, the insert position defaults to BEFORE. Errors are
		/// shown in the header instead of being rethrown.
		/// </summary>
		private async Task Initialize()
		{
			IsBusy = true;
			try
			{
				try
				{
					UpdateColumnChoice();
					if (AeNewCode != null && AeNewCode.Count > 0)
					{
						await ParseCode();
					}
					else
					{
						AesInsert = "BEFORE";
					}

				}
				catch (Exception e1)
				{
					if (AeDescription != null)
						AeDescription = "!Exception " + e1?.Message;
				}
			}
			finally
			{
				// Awaiting AeMainSyncContext resumes on the main thread before the busy flag is
				// cleared and a render is requested.
				if (!raldaDex.AeIsOnMainThread)
				{
					await raldaDex.AeMainSyncContext;
				}
				IsBusy = false;
				StateHasChanged();
			}
		}
		#endregion

		#region Code<->Fields
		/// <summary>
		/// Checks the fields and builds the code lines. It returns false with an error in the
		/// header and leaves AeNewCode untouched if the formula or the new name is empty. Example,
		/// with no notes: formula "=(2+[Price])*100", name "Total", AFTER selected, by name with
		/// "Price" gives FUNCTION New, Formula==(2+[Price])*100, NewName=Total, InsertAfter=true,
		/// ByName=Price, ENDFUNCTION.
		/// </summary>
		private bool ReFormatCode()
		{
			// Resetting the header first clears any earlier error message.
			AeDescription = description;
			if (string.IsNullOrEmpty(AeFormula))
			{
				AeDescription = "ERROR: Missing formula";
				return false;
			}
			if (string.IsNullOrEmpty(AeNewName))
			{
				AeDescription = "ERROR: Missing new column name";
				return false;
			}
			List<string> newCode = new List<string>();
			if (!string.IsNullOrEmpty(_AeNotes))
			{
				newCode.Add("FUNCTION " + "Notes" + "=" + _AeNotes);
				newCode.Add("Notes=" + _AeNotes);
			}
			else
			{
				newCode.Add("FUNCTION " + "New");
			}
			newCode.Add("Formula=" + AeFormula);
			newCode.Add("NewName=" + AeNewName);
			// BEFORE writes no line; ParseCode resets to BEFORE before reading, so a missing line
			// reads back as BEFORE.
			if (AesInsert == "AFTER")
			{
				newCode.Add("InsertAfter=true");
			}
			var text = AesColumnSelection;
			if (AebByName)
			{
				newCode.Add("ByName=" + text);
			}
			else
			{
				// Only the text before the first space is kept, e.g. "C (Price)" becomes "C".
				// ParseCode matches this against the first word of each list entry.
				newCode.Add("ColumnArg=" + text.Split(' ')[0]);
			}
			newCode.Add("ENDFUNCTION");
			AeNewCode = newCode;
			return true;
		}
		/// <summary>
		/// Reads each line by a case-insensitive prefix. The value is everything after the first
		/// '=', so "Formula==A1*2" yields "=A1*2". Lines with no known prefix, such as FUNCTION and
		/// ENDFUNCTION, are skipped.
		/// </summary>
		private async Task ParseCode()
		{
			AesInsert = "BEFORE";
			// Column entry found by the last ByName= or ColumnArg= line; it stays null if there is
			// none.
			string result = null;
			foreach (var code in AeNewCode)
			{
				if (string.IsNullOrEmpty(code)) continue;
				if (code.StartsWith("Notes=", StringComparison.OrdinalIgnoreCase))
				{
					_AeNotes = code.Substring(code.IndexOf('=') + 1);
				}
				else if (code.StartsWith("Formula=", StringComparison.OrdinalIgnoreCase))
				{
					var x = code.Substring(code.IndexOf('=') + 1);
					// Curly braces become square brackets, e.g. "={Price}*2" becomes "=[Price]*2".
					// The AeFormula setter also adds a leading '=' if it is missing.
					AeFormula = x.Replace('{', '[').Replace('}', ']');
				}
				else if (code.StartsWith("Formula=", StringComparison.OrdinalIgnoreCase))
				{
					var x = code.Substring(code.IndexOf('=') + 1);
					AeFormula = x;
				}
				else if (code.StartsWith("NewName=", StringComparison.OrdinalIgnoreCase))
				{
					var x = code.Substring(code.IndexOf('=') + 1);
					AeNewName = x;
				}
				else if (code.StartsWith("InsertAfter=true", StringComparison.OrdinalIgnoreCase))
				{
					AesInsert = "AFTER";
				}
				else if (code.StartsWith("ByName=", StringComparison.OrdinalIgnoreCase))
				{
					// Setting AebByName first matters: if it changes, the setter rebuilds the list
					// into bare names before the exact, case-sensitive match below. An unknown
					// name is appended so the list can still show it as selected.
					AebByName = true;
					var passed = code.Substring(code.IndexOf('=') + 1);
					var alreadyAdded = false;
					foreach (var str in AeColumnSelectionListChoices)
					{
						if (str.Equals(passed))
						{
							alreadyAdded = true;
							result = str;
							break;
						}
					}
					if (!alreadyAdded)
					{
						AeColumnSelectionListChoices.Add(passed);
						result = passed;
					}
				}
				else if (code.StartsWith("ColumnArg=", StringComparison.OrdinalIgnoreCase))
				{
					// Switching to false rebuilds the list as "letters (name)" entries, and the
					// match compares only the first word. An unmatched value is added as "X (~)",
					// the same "~" used for unnamed columns.
					AebByName = false;
					var passed = code.Substring(code.IndexOf('=') + 1);
					var alreadyAdded = false;
					foreach (var str in AeColumnSelectionListChoices)
					{
						if (str.Split(' ')[0].Equals(passed))
						{
							alreadyAdded = true;
							result = str;
							break;
						}
					}
					if (!alreadyAdded)
					{
						var add = passed + " (~)";
						AeColumnSelectionListChoices.Add(add);
						result = add;
					}
				}
			}
			// The selection is applied once, after every line has been read.
			AesColumnSelection = result;
			// Emptying the lines means the same code is not parsed again; OK builds a fresh list.
			AeNewCode = new List<string>();
			if (!raldaDex.AeIsOnMainThread)
			{
				await raldaDex.AeMainSyncContext;
			}
		}
		#endregion

		#region Buttons
		[Inject]
		private NavigationManager nm { get; set; }
		/// <summary>
		/// Cancel is handled before the busy check, so it works even while another action is
		/// running. For the other buttons, the spinner is rendered and a 50 ms delay gives the UI
		/// time to paint before the work starts. A return from inside the try still runs the
		/// finally block, which clears the busy flag.
		/// </summary>
		async Task OnClickAction(object tag)
		{
			if (tag.Equals("Cancel"))
			{
				await aePopupWindow.ButtonResult();
				return;
			}
			if (IsBusy) return;
			AeDescription = description;
			IsBusy = true;
			await InvokeAsync(StateHasChanged);
			await Task.Delay(50);
			try
			{
				try
				{
					// The popup's own busy indicator stays active for the whole action, because
					// the AeBusyScope is disposed when the using block exits.
					using (new AeBusyScope(aePopupWindow.AeBusyIndicator))
					{
						var passedTag = tag as string;
						if (passedTag.Equals("Help"))
						{
							var helpwebpage = raldaDex.AeHelpWebsiteTags["TagHelpFunctionFormula"];
							raldaDex.OpenBrowserWithCustomUrl("https://help.docs.example/function/" + helpwebpage + raldaDex.AeUrlVersion);
						}
						else if (passedTag.Equals("OK"))
						{
							// On failed validation nothing is handed to the popup, and the error
							// stays in the header.
							if (!ReFormatCode())
							{
								return;
							}
							aePopupWindow.CodeBlock = AeNewCode;
							await aePopupWindow.ButtonResult();
						}
						else if (passedTag.Equals("Add"))
						{
							OnAeTextAdd();
						}
					}
				}
				catch (Exception e1)
				{
					if (AeDescription != null)
						AeDescription = "!Exception " + e1?.Message;
				}
			}
			finally
			{
				if (!raldaDex.AeIsOnMainThread)
				{
					await raldaDex.AeMainSyncContext;
				}
				IsBusy = false;
				StateHasChanged();
			}
		}

		public bool IsButtonEnabled(object tag)
		{
			if (string.IsNullOrEmpty(tag as string))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the table stored under the fixed key and clears both lists first, so repeated
		/// calls from the setters never duplicate entries. For each entry, the key goes through
		/// IndexToLetters and the value is shown as the name, with an empty name replaced by "~".
		/// Each list then gets either the bare name or "letters (name)", depending on its own
		/// checkbox.
		/// </summary>
		private void UpdateColumnChoice()
		{
			var table = aePopupWindow.aeKDBManager.aeDBByTag["ᴁ Current Table"];
			AeColumnChoices.Clear();
			AeColumnSelectionListChoices.Clear();
			var columnToIndex = table.ColumnToIndex;
			foreach (var column in columnToIndex.Keys)
			{
				columnToIndex.TryGetValue(column, out var letter);
				if (string.IsNullOrEmpty(letter))
				{
					letter = "~";
				}
				var colString = raldaDex.IndexToLetters(column) + " (" + letter + ")";
				if (AebByName)
				{
					AeColumnSelectionListChoices.Add(letter);
				}
				else
					AeColumnSelectionListChoices.Add(colString);
				if (AebAddNewColumnToBackOfTable)
				{
					AeColumnChoices.Add(letter);
				}
				else
				{
					AeColumnChoices.Add(colString);
				}
			}
		}
		#endregion

		#region On
		/// <summary>
		/// Does nothing when no column is chosen. In letters mode, "C (Price)" becomes "[C]". In
		/// name mode, the backtick, the square brackets and the single quote are replaced by
		/// raldaDex escape strings in that order before bracketing. Appending through the setter
		/// also adds '=', so an empty formula plus "[C]" becomes "=[C]".
		/// </summary>
		private void OnAeTextAdd()
		{
			if (AesColumnChoice == null)
			{
				return;
			}

			var arg = "";
			if (!AebAddNewColumnToBackOfTable)
			{
				// The entries built in this mode always contain " (", so a space is always found.
				var extract = AesColumnChoice.Substring(0, AesColumnChoice.IndexOf(' '));
				arg = "[" + extract + "]";
			}
			else
			{
				var extract = AesColumnChoice;
				extract = extract.
					Replace(raldaDex.AeBacktick, raldaDex.AeEscapeBacktick).
					Replace(char.ToString('['), raldaDex.AeEscapeFormulaLeftBracket).
					Replace(char.ToString(']'), raldaDex.AeEscapeFormulaRightBracket).
					Replace(raldaDex.AeSingleQuote, raldaDex.AeEscapeSingleQuote);
				arg = "[" + extract + "]";
			}

			AeFormula += arg;
		}
		/// <summary>
		/// Setting AeFormula from inside its own setter calls this method again, but the new value
		/// starts with '=', so it stops after one nested call.
		/// </summary>
		private void OnAeFormulaChange()
		{
			if (!AeFormula.StartsWith(char.ToString('=')))
			{
				AeFormula = "=" + AeFormula;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Only the exact default text gets the normal style and only the exact waiting text gets
		/// the waiting style; every other header text gets the error style.
		/// </summary>
		public string AeDescriptionStyle
		{
			get
			{
				if (AeDescription == description)
				{
					return raldaDex.AeStyleNormal;
				}
				if (AeDescription == "...WAITING FOR MAIN WINDOW ACTION...")
				{
					return raldaDex.AeStyleWaiting;
				}
				return raldaDex.AeStyleError;
			}
		}

		/// <summary>
		/// Notifies only when the value actually changes.
		/// </summary>
		public string AeNewName
		{
			get { return aeNewName; }
			set
			{
				if (aeNewName != value)
				{
					aeNewName = value;
					OnPropertyChanged("AeNewName");
				}
			}
		}
		private string aeNewName;

		/// <summary>
		/// Starts true. A change rebuilds the column lists, and ParseCode relies on that rebuild.
		/// </summary>
		public bool AebByName
		{
			get { return aebByName; }
			set
			{
				if (aebByName != value)
				{
					aebByName = value;
					OnPropertyChanged("AebByName");
					UpdateColumnChoice();
				}
			}
		}
		private bool aebByName = true;

		public string AesColumnSelection
		{
			get { return aesColumnSelection; }
			set
			{
				if (aesColumnSelection != value)
				{
					aesColumnSelection = value;
					OnPropertyChanged("AesColumnSelection");
				}
			}
		}
		private string aesColumnSelection;

		/// <summary>
		/// Starts true, so the reference dropdown first lists bare names.
		/// </summary>
		public bool AebAddNewColumnToBackOfTable
		{
			get { return aebAddNewColumnToBackOfTable; }
			set
			{
				if (aebAddNewColumnToBackOfTable != value)
				{
					aebAddNewColumnToBackOfTable = value;
					OnPropertyChanged("AebAddNewColumnToBackOfTable");
					UpdateColumnChoice();
				}
			}
		}
		private bool aebAddNewColumnToBackOfTable = true;

		/// <summary>
		/// When nothing is stored, the getter picks the first choice, so Add works without touching
		/// the dropdown. Once a choice is stored, it is kept when the lists are rebuilt.
		/// </summary>
		public string AesColumnChoice
		{
			get
			{
				if (aesColumnChoice == null && AeColumnChoices.Count > 0)
				{
					aesColumnChoice = AeColumnChoices[0];
				}
				return aesColumnChoice;
			}
			set
			{
				if (aesColumnChoice != value)
				{
					aesColumnChoice = value;
					OnPropertyChanged("AesColumnChoice");
				}
			}
		}
		private string aesColumnChoice;

		/// <summary>
		/// Every change through the setter runs OnAeFormulaChange to keep the leading '='.
		/// </summary>
		public string AeFormula
		{
			get { return aeFormula; }
			set
			{
				if (aeFormula != value)
				{
					aeFormula = value;
					OnPropertyChanged("AeFormula");
					OnAeFormulaChange();
				}
			}
		}
		private string aeFormula;

		/// <summary>
		/// Plain property with no change notification; the radio buttons and ParseCode write it
		/// directly.
		/// </summary>
		public string AesInsert { get; set; } = "BEFORE";

		/// <summary>
		/// Column list entries, either bare names or "letters (name)", as set by AebByName.
		/// </summary>
		public ObservableCollection<string> AeColumnSelectionListChoices { get; set; } = new ObservableCollection<string>();

		/// <summary>
		/// Entries for the reference dropdown, in the format set by AebAddNewColumnToBackOfTable.
		/// </summary>
		public ObservableCollection<string> AeColumnChoices { get; set; } = new ObservableCollection<string>();
		#endregion
	}
}
