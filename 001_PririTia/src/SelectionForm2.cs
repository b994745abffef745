/*
 * Runs a two-page dialog over the active Excel sheet's column list and builds a list of text lines
 * describing one column and how it is handled, which the caller reads through GetFunction after
 * OK. The options page picks a column, one of three radio types and two flags. For the second type
 * the Next button opens a preview page, where clicks on the column's first five values toggle
 * split positions held in splitColumns. BuildFunction turns the controls and splitColumns into
 * functionLines, and LoadFunction does the reverse for a saved list. Both read column items as a
 * prefix and a name joined by Messages[0], the format LoadColumns writes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ExcelDna.Integration;
using Exc = Microsoft.Office.Interop.Excel;

namespace PririTia
{
	internal class SelectionForm2 : Form
	{
		/// <summary>
		/// Host Excel application from ExcelDna; the constructor reads the active workbook and
		/// sheet names through it.
		/// </summary>
		internal object app;
		ConfigParser config;
		/// <summary>
		/// Output of the dialog: null until BuildFunction runs, and an empty list right after
		/// LoadFunction.
		/// </summary>
		List<string> functionLines;
		string workbookName;
		string sheetName;
		List<int> markedRows;
		/// <summary>
		/// Split positions, 1-based and kept sorted; edited by preview clicks and by LoadFunction,
		/// and written out by BuildFunction.
		/// </summary>
		List<int> splitColumns;
		/// <summary>
		/// Horizontal scroll of the preview list in pixels, shared by the click mapping and the
		/// marker drawing so both use the same coordinates.
		/// </summary>
		int scrollOffset;
		ScrollTrackingListBox previewList;
		System.ComponentModel.IContainer components;

		TabControl tabControl;
		TabPage optionsPage;
		TabPage previewPage;

		Label previewNoteLabel;
		Button previewInfoButton;
		Button backButton;
		Button previewOkButton;
		Button previewCancelButton;
		Label previewHintLabel;
		Panel previewHeaderPanel;
		Label previewHeaderLabel;
		Label previewStepLabel;
		ListBox placeholderList;

		Label optionsNoteLabel;
		CheckBox useNameCheckBox;
		Label columnListLabel;
		Button nextButton;
		Button optionsInfoButton;
		Button optionsOkButton;
		Button optionsCancelButton;
		Label optionsHintLabel;
		TextBox valueTextBox;
		ComboBox typeComboBox;
		CheckBox extraCheckBox;
		RadioButton thirdTypeRadioButton;
		RadioButton firstTypeRadioButton;
		RadioButton secondTypeRadioButton;
		ListBox columnList;
		Label typeLabel;
		Panel optionsHeaderPanel;
		Label optionsHeaderLabel;
		Label optionsStepLabel;

		/// <summary>
		/// Order matters: InitializePreviewList copies bounds from controls built by
		/// InitializeComponent, LoadColumns clears markedRows so it must be created first, and
		/// LoadFunction selects items in columnList so the columns must already be loaded.
		/// </summary>
		internal SelectionForm2(ConfigParser parser, List<string> savedFunction)
		{
			app = ExcelDnaUtil.Application;
			markedRows = new List<int>();
			splitColumns = new List<int>();
			previewList = new ScrollTrackingListBox();
			InitializeComponent();
			InitializePreviewList();
			this.Height = 449;
			workbookName = ((Exc._Application)app).ActiveWorkbook.Name;
			sheetName = (string)((dynamic)((Exc._Application)app).ActiveSheet).Name;
			config = parser;

			LoadColumns();

			if (savedFunction != null)
			{
				LoadFunction(savedFunction);
			}
		}

		/// <summary>
		/// Puts the scroll-tracking list in the place of the designer's placeholder, taking its
		/// location and size, then hides the placeholder and moves it below the page's 418-pixel
		/// height.
		/// </summary>
		private void InitializePreviewList()
		{
			previewList.DrawMode = DrawMode.OwnerDrawFixed;
			previewList.Font = new Font(AnalyticsPanel.Messages[1418], 9F, FontStyle.Regular, GraphicsUnit.Point,
				((byte)(0)));
			previewList.FormattingEnabled = true;
			previewList.HorizontalScrollbar = true;
			previewList.Location = placeholderList.Location;
			previewList.Name = AnalyticsPanel.Messages[1420];
			previewList.SelectionMode = SelectionMode.None;
			previewList.Size = placeholderList.Size;
			previewList.TabIndex = 120;
			previewList.DrawItem += new DrawItemEventHandler(PreviewList_DrawItem);
			previewList.MouseDown += new MouseEventHandler(PreviewList_MouseDown);
			previewList.HorizontalScrolled += new ScrollEventHandler(PreviewList_Scroll);
			previewPage.Controls.Add(previewList);
			placeholderList.Visible = false;
			placeholderList.Location = new Point(23, 824);
		}

		private void PreviewList_Scroll(object sender, ScrollEventArgs e)
		{
			// Kept so that the click mapping and the drawn markers follow the horizontal scroll.
			scrollOffset = e.NewValue;
			previewList.Refresh();
		}

		/// <summary>
		/// Returns the list itself, not a copy, so later edits by the caller show in this form's
		/// state.
		/// </summary>
		internal List<string> GetFunction()
		{
			return functionLines;
		}

		/// <summary>
		/// Routes every button by its Tag, compared to the Messages entries set in
		/// InitializeComponent; the two pages' Cancel, info and OK buttons share tags and so share
		/// behavior.
		/// </summary>
		private void Button_Click(object sender, EventArgs e)
		{
			string tag = ((Control)sender).Tag.ToString();

			if (tag.Equals(AnalyticsPanel.Messages[709]))
			{
				Close();
				return;
			}

			if (tag.Equals(AnalyticsPanel.Messages[724]))
			{
				// Shown modelessly, so the dialog stays open behind it.
				ExportRequest request = new ExportRequest(AnalyticsPanel.Messages[1678], (string)config.ExportStatus);
				request.Show();
				return;
			}

			if (tag.Equals(AnalyticsPanel.Messages[832]))
			{
				tabControl.SelectedTab = previewPage;
				LoadPreview();
				return;
			}

			if (tag.Equals(AnalyticsPanel.Messages[1047]))
			{
				tabControl.SelectedTab = optionsPage;
				return;
			}

			if (tag.Equals(AnalyticsPanel.Messages[726]))
			{
				BuildFunction();
			}
		}

		/// <summary>
		/// With no column selected it returns without setting DialogResult, so the form stays open
		/// and functionLines is unchanged. Setting DialogResult.OK is what closes the form when it
		/// runs modally.
		/// </summary>
		private void BuildFunction()
		{
			if (columnList.SelectedIndex == -1)
			{
				return;
			}

			functionLines = new List<string>();
			functionLines.Add(AnalyticsPanel.Messages[1679]);

			if (firstTypeRadioButton.Checked)
			{
				functionLines.Add(AnalyticsPanel.Messages[1424]);
				functionLines.Add(AnalyticsPanel.Messages[1287] + typeComboBox.Text);
				if (typeComboBox.Text == AnalyticsPanel.Messages[163])
				{
					functionLines.Add(AnalyticsPanel.Messages[1425] + valueTextBox.Text);
				}
			}
			else if (secondTypeRadioButton.Checked)
			{
				functionLines.Add(AnalyticsPanel.Messages[1427]);

				// Joins the sorted split positions with Messages[167] between them, so positions
				// 3, 8 and 15 become "3", "8" and "15" separated by that text.
				StringBuilder positions = new StringBuilder();
				foreach (int position in splitColumns)
				{
					if (positions.Length > 0) positions.Append(AnalyticsPanel.Messages[167]);
					positions.Append(position.ToString());
				}
				functionLines.Add(AnalyticsPanel.Messages[1428] + positions.ToString());
			}
			else if (thirdTypeRadioButton.Checked)
			{
				functionLines.Add(AnalyticsPanel.Messages[1680]);
			}

			if (extraCheckBox.Checked)
			{
				functionLines.Add(AnalyticsPanel.Messages[1285]);
			}

			// The Messages[753] line is written only when names are off; LoadFunction starts with
			// names on and turns them off when it finds this line.
			if (!useNameCheckBox.Checked)
			{
				functionLines.Add(AnalyticsPanel.Messages[753]);
			}

			// Items are prefix, separator, name: name mode keeps the text after the first
			// separator, and the other mode keeps the text before it.
			string column = columnList.SelectedItem.ToString();
			if (useNameCheckBox.Checked)
			{
				if (column.Contains(AnalyticsPanel.Messages[0]))
				{
					column = column.Substring(column.IndexOf(AnalyticsPanel.Messages[0]) + 1);
				}
				functionLines.Add(AnalyticsPanel.Messages[873] + column);
			}
			else
			{
				if (column.Contains(AnalyticsPanel.Messages[0]))
				{
					column = column.Substring(0, column.IndexOf(AnalyticsPanel.Messages[0]));
				}
				functionLines.Add(AnalyticsPanel.Messages[767] + column);
			}

			functionLines.Add(AnalyticsPanel.Messages[1681]);
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Lines may come in any order; each is matched case-insensitively by its leading text, and
		/// its value is everything after the first Messages[157]. Lines that match no prefix are
		/// ignored.
		/// </summary>
		private void LoadFunction(List<string> savedFunction)
		{
			useNameCheckBox.Checked = true;
			markedRows = new List<int>();
			foreach (string line in savedFunction)
			{
				if (line.StartsWith(AnalyticsPanel.Messages[753], StringComparison.OrdinalIgnoreCase))
				{
					useNameCheckBox.Checked = false;
				}
				else if (line.StartsWith(AnalyticsPanel.Messages[1285], StringComparison.OrdinalIgnoreCase))
				{
					extraCheckBox.Checked = true;
				}
				else if (line.StartsWith(AnalyticsPanel.Messages[1436], StringComparison.OrdinalIgnoreCase))
				{
					// Only a value equal to one of the three Messages entries checks a radio
					// button; any other value leaves the designer default, the first type,
					// checked.
					string value = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);

					if (value == AnalyticsPanel.Messages[162])
					{
						firstTypeRadioButton.Checked = true;
					}
					else if (value == AnalyticsPanel.Messages[223])
					{
						secondTypeRadioButton.Checked = true;
					}
					else if (value == AnalyticsPanel.Messages[243])
					{
						thirdTypeRadioButton.Checked = true;
					}
				}
				else if (line.StartsWith(AnalyticsPanel.Messages[1428], StringComparison.OrdinalIgnoreCase))
				{
					string value = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
					string[] parts = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					splitColumns = new List<int>();
					foreach (string part in parts)
					{
						// Empty parts were dropped by the split; Convert.ToInt32 throws on a
						// non-numeric part.
						splitColumns.Add(Convert.ToInt32(part));
					}
					splitColumns.Sort();
				}
				else if (line.StartsWith(AnalyticsPanel.Messages[1287], StringComparison.OrdinalIgnoreCase))
				{
					string value = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
					typeComboBox.Text = value;
				}
				else if (line.StartsWith(AnalyticsPanel.Messages[1425], StringComparison.OrdinalIgnoreCase))
				{
					string value = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
					valueTextBox.Text = value;
				}
				else if (line.StartsWith(AnalyticsPanel.Messages[873], StringComparison.OrdinalIgnoreCase))
				{
					string value = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
					for (int i = 0; i < columnList.Items.Count; i++)
					{
						string item = columnList.Items[i].ToString();
						if (item.Contains(AnalyticsPanel.Messages[0]))
						{
							item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);
						}
						if (item.Equals(value))
						{
							// Selecting the item raises SelectedIndexChanged, which updates the
							// Next and OK buttons.
							columnList.SetSelected(i, true);
							break;
						}
					}
				}
				else if (line.StartsWith(AnalyticsPanel.Messages[767], StringComparison.OrdinalIgnoreCase))
				{
					string value = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
					for (int i = 0; i < columnList.Items.Count; i++)
					{
						string item = columnList.Items[i].ToString();
						// Appending the separator makes this a whole-prefix match, so a value of A
						// matches an item starting with A and the separator but not one starting
						// with AB.
						if (item.StartsWith(value + AnalyticsPanel.Messages[0]))
						{
							columnList.SetSelected(i, true);
							break;
						}
					}
				}
			}
			functionLines = new List<string>();
		}

		/// <summary>
		/// Builds one item per column index from zero, joining the result of raldaDex._487 and the
		/// column name with Messages[0]; indices must run 0 to Count-1 or the dictionary lookup
		/// throws.
		/// </summary>
		private void LoadColumns()
		{
			ColumnParser data = config.Entries[raldaDex._554];
			columnList.Items.Clear();
			Dictionary<int, string> columns = data.CopyColumnNames();
			data.CopyColumnKinds();

			for (int i = 0; i < columns.Count; i++)
			{
				string entry = raldaDex._487(i) + AnalyticsPanel.Messages[0] + columns[i];
				columnList.Items.Add(entry);
			}

			markedRows.Clear();
		}

		private void ColumnList_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}

			// Clears the Selected flag and swaps in a yellow back color, so DrawBackground paints
			// yellow instead of the system highlight.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
					e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);
			}
			e.DrawBackground();

			string text = columnList.Items[e.Index].ToString();
			Size textSize = TextRenderer.MeasureText(text, columnList.Font);
			// The extent only grows, to the widest item drawn so far, which keeps the horizontal
			// scrollbar wide enough.
			if (textSize.Width > columnList.HorizontalExtent)
			{
				columnList.HorizontalExtent = textSize.Width;
			}

			int separator = text.IndexOf(AnalyticsPanel.Messages[0]);
			// Needs text on both sides of the separator; the half that goes into the output (name
			// when the box is checked, prefix otherwise) is drawn in green.
			if (separator > 0 && separator < text.Length - 1)
			{
				string letter = text.Substring(0, separator);
				string name = text.Substring(separator + 1);
				e.Graphics.DrawString(letter, e.Font, useNameCheckBox.Checked ? Brushes.LimeGreen : Brushes.Black, e.Bounds, StringFormat.GenericDefault);

				Rectangle nameBounds = e.Bounds;
				nameBounds.X = nameBounds.X + (int)e.Graphics.MeasureString(letter + AnalyticsPanel.Messages[0], e.Font).Width;
				e.Graphics.DrawString(name, e.Font, useNameCheckBox.Checked ? Brushes.Black : Brushes.LimeGreen, nameBounds, StringFormat.GenericDefault);
			}
			else
			{
				e.Graphics.DrawString(text, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
			}

			e.DrawFocusRectangle();
		}

		private void SecondTypeRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void TypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (typeComboBox.Text == AnalyticsPanel.Messages[163])
			{
				valueTextBox.Enabled = true;
				return;
			}

			valueTextBox.Enabled = false;
		}

		private void ColumnList_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// The second type needs split positions from the preview page, so with a column selected
		/// it enables Next and not OK; the other types finish straight from this page.
		/// </summary>
		private void UpdateButtons()
		{
			if (secondTypeRadioButton.Checked && columnList.SelectedIndex > -1)
			{
				nextButton.Enabled = true;
				optionsOkButton.Enabled = false;
			}
			else if (columnList.SelectedIndex > -1)
			{
				nextButton.Enabled = false;
				optionsOkButton.Enabled = true;
			}
			else
			{
				nextButton.Enabled = false;
				optionsOkButton.Enabled = false;
			}
		}

		/// <summary>
		/// Fills the list with the first five values of the selected column and then inserts a
		/// ruler as item 0, so rows follow the ruler.
		/// </summary>
		private void LoadPreview()
		{
			previewList.Items.Clear();
			ColumnParser data = config.Entries[raldaDex._554];
			data.CopyColumnNames();
			data.CopyColumnKinds();

			string column = columnList.SelectedItem.ToString();
			if (column.Contains(AnalyticsPanel.Messages[0]))
			{
				column = column.Substring(0, column.IndexOf(AnalyticsPanel.Messages[0]));
			}
			string[] rows = data.ColumnAsText(raldaDex._492(column));

			int longest = 0;
			for (int i = 0; i < 5; i++)
			{
				string row = rows[i];
				if (row.Length > longest)
				{
					longest = row.Length;
				}
				previewList.Items.Add(row);
			}

			StringBuilder ruler = new StringBuilder();
			// One character per text position: multiples of ten show the tens count, other
			// multiples of five show a bar, the rest a dot; for a longest row of 12 the ruler is
			// ••••│••••1••.
			for (int position = 1; position <= longest; position++)
			{
				if (position % 10 == 0)
				{
					ruler.Append(position / 10);
				}
				else if (position % 5 == 0)
				{
					ruler.Append('│');
				}
				else
				{
					ruler.Append('•');
				}
			}
			previewList.Items.Insert(0, ruler.ToString());

			Graphics g = previewList.CreateGraphics();
			SizeF rulerSize = g.MeasureString(ruler.ToString(), new Font(AnalyticsPanel.Messages[1418], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
			previewList.HorizontalExtent = (int)rulerSize.Width;
		}

		private void PreviewList_MouseDown(object sender, MouseEventArgs e)
		{
			// Maps pixels to a 1-based position at 70 positions per 520 pixels; with e.X 60 and
			// scrollOffset 40 it gives 100 * 70 / 520 + 1 = 14. Clicking an existing position
			// removes it.
			int position = (e.X + scrollOffset) * 70 / 520 + 1;
			if (position > 0)
			{
				if (splitColumns.Contains(position))
				{
					splitColumns.Remove(position);
				}
				else
				{
					splitColumns.Add(position);
				}
				splitColumns.Sort();
				previewList.Refresh();
			}
		}

		private void PreviewList_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}

			// The ruler row is always painted with a yellow background.
			if (e.Index == 0)
			{
				e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
					DrawItemState.Default, e.ForeColor, Color.Yellow);
			}
			else if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
					e.State ^ DrawItemState.Selected, Color.Black, Color.White);
			}

			e.DrawBackground();
			e.Graphics.DrawString(previewList.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
			e.DrawFocusRectangle();

			Pen pen = new Pen(Color.Red, 1f);
			for (int i = 0; i < splitColumns.Count; i++)
			{
				// Inverse of the click mapping: position 14 is drawn at 13 * 520 / 70 = 96 pixels
				// minus the scroll offset, slightly left of the 100 that was clicked.
				int x = (splitColumns[i] - 1) * 520 / 70 - scrollOffset;
				e.Graphics.DrawLine(pen, x, 0, x, 100);
			}
		}

		/// <summary>
		/// Redraws the column list so the green half switches to match the new setting.
		/// </summary>
		private void UseNameCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			columnList.Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The columnList draw mode must stay OwnerDrawFixed for ColumnList_DrawItem to run, and
		/// each button's Tag must match a branch in Button_Click. The options page is added first,
		/// so it is the one shown when the form opens.
		/// </summary>
		private void InitializeComponent()
		{
			this.previewPage = new TabPage();
			this.previewNoteLabel = new Label();
			this.previewInfoButton = new Button();
			this.backButton = new Button();
			this.previewOkButton = new Button();
			this.previewCancelButton = new Button();
			this.previewHintLabel = new Label();
			this.previewHeaderPanel = new Panel();
			this.previewHeaderLabel = new Label();
			this.previewStepLabel = new Label();
			this.placeholderList = new ListBox();
			this.optionsPage = new TabPage();
			this.optionsNoteLabel = new Label();
			this.useNameCheckBox = new CheckBox();
			this.columnListLabel = new Label();
			this.nextButton = new Button();
			this.optionsInfoButton = new Button();
			this.optionsOkButton = new Button();
			this.optionsCancelButton = new Button();
			this.optionsHintLabel = new Label();
			this.valueTextBox = new TextBox();
			this.typeComboBox = new ComboBox();
			this.extraCheckBox = new CheckBox();
			this.thirdTypeRadioButton = new RadioButton();
			this.firstTypeRadioButton = new RadioButton();
			this.secondTypeRadioButton = new RadioButton();
			this.columnList = new ListBox();
			this.typeLabel = new Label();
			this.optionsHeaderPanel = new Panel();
			this.optionsHeaderLabel = new Label();
			this.optionsStepLabel = new Label();
			this.tabControl = new TabControl();
			this.previewPage.SuspendLayout();
			this.previewHeaderPanel.SuspendLayout();
			this.optionsPage.SuspendLayout();
			this.optionsHeaderPanel.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// previewPage
			// 
			this.previewPage.Controls.Add(this.previewNoteLabel);
			this.previewPage.Controls.Add(this.previewInfoButton);
			this.previewPage.Controls.Add(this.backButton);
			this.previewPage.Controls.Add(this.previewOkButton);
			this.previewPage.Controls.Add(this.previewCancelButton);
			this.previewPage.Controls.Add(this.previewHintLabel);
			this.previewPage.Controls.Add(this.previewHeaderPanel);
			this.previewPage.Controls.Add(this.placeholderList);
			this.previewPage.Location = new Point(4, 4);
			this.previewPage.Name = AnalyticsPanel.Messages[877];
			this.previewPage.Padding = new Padding(3);
			this.previewPage.Size = new Size(576, 418);
			this.previewPage.TabIndex = 4;
			this.previewPage.Text = AnalyticsPanel.Messages[877];
			this.previewPage.UseVisualStyleBackColor = true;
			// 
			// previewNoteLabel
			// 
			this.previewNoteLabel.AutoSize = true;
			this.previewNoteLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.previewNoteLabel.ForeColor = Color.Black;
			this.previewNoteLabel.Location = new Point(39, 155);
			this.previewNoteLabel.Name = AnalyticsPanel.Messages[743];
			this.previewNoteLabel.Size = new Size(486, 32);
			this.previewNoteLabel.TabIndex = 110;
			this.previewNoteLabel.Text = AnalyticsPanel.Messages[1441];
			// 
			// previewInfoButton
			// 
			this.previewInfoButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.previewInfoButton.ForeColor = Color.Black;
			this.previewInfoButton.Location = new Point(7, 387);
			this.previewInfoButton.Name = AnalyticsPanel.Messages[995];
			this.previewInfoButton.Size = new Size(75, 23);
			this.previewInfoButton.TabIndex = 107;
			this.previewInfoButton.Tag = AnalyticsPanel.Messages[724];
			this.previewInfoButton.Text = AnalyticsPanel.Messages[724];
			this.previewInfoButton.UseVisualStyleBackColor = true;
			this.previewInfoButton.Click += new EventHandler(this.Button_Click);
			// 
			// backButton
			// 
			this.backButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.backButton.ForeColor = Color.Black;
			this.backButton.Location = new Point(412, 387);
			this.backButton.Name = AnalyticsPanel.Messages[994];
			this.backButton.Size = new Size(75, 23);
			this.backButton.TabIndex = 108;
			this.backButton.Tag = AnalyticsPanel.Messages[1047];
			this.backButton.Text = AnalyticsPanel.Messages[878];
			this.backButton.UseVisualStyleBackColor = true;
			this.backButton.Click += new EventHandler(this.Button_Click);
			// 
			// previewOkButton
			// 
			this.previewOkButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.previewOkButton.ForeColor = Color.Black;
			this.previewOkButton.Location = new Point(493, 387);
			this.previewOkButton.Name = AnalyticsPanel.Messages[1353];
			this.previewOkButton.Size = new Size(75, 23);
			this.previewOkButton.TabIndex = 0;
			this.previewOkButton.Tag = AnalyticsPanel.Messages[726];
			this.previewOkButton.Text = AnalyticsPanel.Messages[726];
			this.previewOkButton.UseVisualStyleBackColor = true;
			this.previewOkButton.Click += new EventHandler(this.Button_Click);
			// 
			// previewCancelButton
			// 
			this.previewCancelButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.previewCancelButton.ForeColor = Color.Black;
			this.previewCancelButton.Location = new Point(331, 387);
			this.previewCancelButton.Name = AnalyticsPanel.Messages[1357];
			this.previewCancelButton.Size = new Size(75, 23);
			this.previewCancelButton.TabIndex = 106;
			this.previewCancelButton.Tag = AnalyticsPanel.Messages[709];
			this.previewCancelButton.Text = AnalyticsPanel.Messages[709];
			this.previewCancelButton.UseVisualStyleBackColor = true;
			this.previewCancelButton.Click += new EventHandler(this.Button_Click);
			// 
			// previewHintLabel
			// 
			this.previewHintLabel.BackColor = Color.Transparent;
			this.previewHintLabel.Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.previewHintLabel.ForeColor = Color.ForestGreen;
			this.previewHintLabel.Location = new Point(20, 68);
			this.previewHintLabel.Margin = new Padding(20, 10, 20, 0);
			this.previewHintLabel.Name = AnalyticsPanel.Messages[801];
			this.previewHintLabel.Size = new Size(536, 34);
			this.previewHintLabel.TabIndex = 104;
			this.previewHintLabel.Text = AnalyticsPanel.Messages[1682] + AnalyticsPanel.Messages[1683] + AnalyticsPanel.Messages[1684];
			// 
			// previewHeaderPanel
			// 
			this.previewHeaderPanel.BackColor = Color.FromArgb(192, 255, 192);
			this.previewHeaderPanel.Controls.Add(this.previewHeaderLabel);
			this.previewHeaderPanel.Controls.Add(this.previewStepLabel);
			this.previewHeaderPanel.Dock = DockStyle.Top;
			this.previewHeaderPanel.Font = new Font(AnalyticsPanel.Messages[456], 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.previewHeaderPanel.Location = new Point(3, 3);
			this.previewHeaderPanel.Margin = new Padding(0);
			this.previewHeaderPanel.Name = AnalyticsPanel.Messages[704];
			this.previewHeaderPanel.Padding = new Padding(10);
			this.previewHeaderPanel.Size = new Size(570, 55);
			this.previewHeaderPanel.TabIndex = 103;
			// 
			// previewHeaderLabel
			// 
			this.previewHeaderLabel.BackColor = Color.Transparent;
			this.previewHeaderLabel.Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.previewHeaderLabel.ForeColor = Color.Black;
			this.previewHeaderLabel.Location = new Point(146, 10);
			this.previewHeaderLabel.Margin = new Padding(0);
			this.previewHeaderLabel.Name = AnalyticsPanel.Messages[803];
			this.previewHeaderLabel.Size = new Size(414, 34);
			this.previewHeaderLabel.TabIndex = 100;
			this.previewHeaderLabel.Text = AnalyticsPanel.Messages[1685];
			// 
			// previewStepLabel
			// 
			this.previewStepLabel.BackColor = Color.Transparent;
			this.previewStepLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.previewStepLabel.ForeColor = Color.Black;
			this.previewStepLabel.Location = new Point(1, 1);
			this.previewStepLabel.Margin = new Padding(10);
			this.previewStepLabel.Name = AnalyticsPanel.Messages[812];
			this.previewStepLabel.Size = new Size(135, 53);
			this.previewStepLabel.TabIndex = 99;
			this.previewStepLabel.Text = AnalyticsPanel.Messages[19];
			this.previewStepLabel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// placeholderList
			// 
			this.placeholderList.BackColor = Color.Silver;
			this.placeholderList.DrawMode = DrawMode.OwnerDrawFixed;
			this.placeholderList.Font = new Font(AnalyticsPanel.Messages[1418], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.placeholderList.FormattingEnabled = true;
			this.placeholderList.HorizontalScrollbar = true;
			this.placeholderList.Location = new Point(23, 249);
			this.placeholderList.Name = AnalyticsPanel.Messages[1447];
			this.placeholderList.SelectionMode = SelectionMode.None;
			this.placeholderList.Size = new Size(533, 108);
			this.placeholderList.TabIndex = 109;
			// 
			// optionsPage
			// 
			this.optionsPage.Controls.Add(this.optionsNoteLabel);
			this.optionsPage.Controls.Add(this.useNameCheckBox);
			this.optionsPage.Controls.Add(this.columnListLabel);
			this.optionsPage.Controls.Add(this.nextButton);
			this.optionsPage.Controls.Add(this.optionsInfoButton);
			this.optionsPage.Controls.Add(this.optionsOkButton);
			this.optionsPage.Controls.Add(this.optionsCancelButton);
			this.optionsPage.Controls.Add(this.optionsHintLabel);
			this.optionsPage.Controls.Add(this.valueTextBox);
			this.optionsPage.Controls.Add(this.typeComboBox);
			this.optionsPage.Controls.Add(this.extraCheckBox);
			this.optionsPage.Controls.Add(this.thirdTypeRadioButton);
			this.optionsPage.Controls.Add(this.firstTypeRadioButton);
			this.optionsPage.Controls.Add(this.secondTypeRadioButton);
			this.optionsPage.Controls.Add(this.columnList);
			this.optionsPage.Controls.Add(this.typeLabel);
			this.optionsPage.Controls.Add(this.optionsHeaderPanel);
			this.optionsPage.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.optionsPage.Location = new Point(4, 4);
			this.optionsPage.Name = AnalyticsPanel.Messages[733];
			this.optionsPage.Padding = new Padding(3);
			this.optionsPage.Size = new Size(576, 416);
			this.optionsPage.TabIndex = 1;
			this.optionsPage.Text = AnalyticsPanel.Messages[733];
			this.optionsPage.UseVisualStyleBackColor = true;
			// 
			// optionsNoteLabel
			// 
			this.optionsNoteLabel.BackColor = Color.Transparent;
			this.optionsNoteLabel.Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.optionsNoteLabel.ForeColor = Color.ForestGreen;
			this.optionsNoteLabel.Location = new Point(44, 217);
			this.optionsNoteLabel.Margin = new Padding(20, 10, 20, 0);
			this.optionsNoteLabel.Name = AnalyticsPanel.Messages[711];
			this.optionsNoteLabel.Size = new Size(303, 48);
			this.optionsNoteLabel.TabIndex = 117;
			this.optionsNoteLabel.Text = AnalyticsPanel.Messages[1686] + AnalyticsPanel.Messages[1687];
			// 
			// useNameCheckBox
			// 
			this.useNameCheckBox.AutoSize = true;
			this.useNameCheckBox.ForeColor = Color.Black;
			this.useNameCheckBox.Location = new Point(476, 117);
			this.useNameCheckBox.Name = AnalyticsPanel.Messages[918];
			this.useNameCheckBox.Size = new Size(83, 20);
			this.useNameCheckBox.TabIndex = 116;
			this.useNameCheckBox.Text = AnalyticsPanel.Messages[791];
			this.useNameCheckBox.UseVisualStyleBackColor = true;
			this.useNameCheckBox.CheckedChanged += new EventHandler(this.UseNameCheckBox_CheckedChanged);
			// 
			// columnListLabel
			// 
			this.columnListLabel.AutoSize = true;
			this.columnListLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.columnListLabel.ForeColor = Color.Black;
			this.columnListLabel.Location = new Point(370, 118);
			this.columnListLabel.Name = AnalyticsPanel.Messages[1276];
			this.columnListLabel.Size = new Size(97, 16);
			this.columnListLabel.TabIndex = 115;
			this.columnListLabel.Text = AnalyticsPanel.Messages[1277];
			this.columnListLabel.TextAlign = ContentAlignment.TopRight;
			// 
			// nextButton
			// 
			this.nextButton.Enabled = false;
			this.nextButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.nextButton.ForeColor = Color.Black;
			this.nextButton.Location = new Point(412, 387);
			this.nextButton.Name = AnalyticsPanel.Messages[1173];
			this.nextButton.Size = new Size(75, 23);
			this.nextButton.TabIndex = 113;
			this.nextButton.Tag = AnalyticsPanel.Messages[832];
			this.nextButton.Text = AnalyticsPanel.Messages[928];
			this.nextButton.UseVisualStyleBackColor = true;
			this.nextButton.Click += new EventHandler(this.Button_Click);
			// 
			// optionsInfoButton
			// 
			this.optionsInfoButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.optionsInfoButton.ForeColor = Color.Black;
			this.optionsInfoButton.Location = new Point(8, 387);
			this.optionsInfoButton.Name = AnalyticsPanel.Messages[1456];
			this.optionsInfoButton.Size = new Size(75, 23);
			this.optionsInfoButton.TabIndex = 111;
			this.optionsInfoButton.Tag = AnalyticsPanel.Messages[724];
			this.optionsInfoButton.Text = AnalyticsPanel.Messages[724];
			this.optionsInfoButton.UseVisualStyleBackColor = true;
			this.optionsInfoButton.Click += new EventHandler(this.Button_Click);
			// 
			// optionsOkButton
			// 
			this.optionsOkButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.optionsOkButton.ForeColor = Color.Black;
			this.optionsOkButton.Location = new Point(493, 387);
			this.optionsOkButton.Name = AnalyticsPanel.Messages[1172];
			this.optionsOkButton.Size = new Size(75, 23);
			this.optionsOkButton.TabIndex = 0;
			this.optionsOkButton.Tag = AnalyticsPanel.Messages[726];
			this.optionsOkButton.Text = AnalyticsPanel.Messages[726];
			this.optionsOkButton.UseVisualStyleBackColor = true;
			this.optionsOkButton.Click += new EventHandler(this.Button_Click);
			// 
			// optionsCancelButton
			// 
			this.optionsCancelButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.optionsCancelButton.ForeColor = Color.Black;
			this.optionsCancelButton.Location = new Point(331, 387);
			this.optionsCancelButton.Name = AnalyticsPanel.Messages[1240];
			this.optionsCancelButton.Size = new Size(75, 23);
			this.optionsCancelButton.TabIndex = 110;
			this.optionsCancelButton.Tag = AnalyticsPanel.Messages[709];
			this.optionsCancelButton.Text = AnalyticsPanel.Messages[709];
			this.optionsCancelButton.UseVisualStyleBackColor = true;
			this.optionsCancelButton.Click += new EventHandler(this.Button_Click);
			// 
			// optionsHintLabel
			// 
			this.optionsHintLabel.BackColor = Color.Transparent;
			this.optionsHintLabel.Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.optionsHintLabel.ForeColor = Color.ForestGreen;
			this.optionsHintLabel.Location = new Point(23, 68);
			this.optionsHintLabel.Margin = new Padding(20, 10, 20, 0);
			this.optionsHintLabel.Name = AnalyticsPanel.Messages[782];
			this.optionsHintLabel.Size = new Size(536, 34);
			this.optionsHintLabel.TabIndex = 104;
			this.optionsHintLabel.Text = AnalyticsPanel.Messages[1688] + AnalyticsPanel.Messages[1689] + AnalyticsPanel.Messages[1690];
			// 
			// valueTextBox
			// 
			this.valueTextBox.Location = new Point(255, 141);
			this.valueTextBox.Name = AnalyticsPanel.Messages[710];
			this.valueTextBox.Size = new Size(42, 22);
			this.valueTextBox.TabIndex = 22;
			// 
			// typeComboBox
			// 
			this.typeComboBox.FormattingEnabled = true;
			this.typeComboBox.Items.AddRange(new object[] {
				AnalyticsPanel.Messages[165],
				AnalyticsPanel.Messages[166],
				AnalyticsPanel.Messages[168],
				AnalyticsPanel.Messages[169],
				AnalyticsPanel.Messages[171],
				AnalyticsPanel.Messages[163]});
			this.typeComboBox.Location = new Point(156, 141);
			this.typeComboBox.Name = AnalyticsPanel.Messages[910];
			this.typeComboBox.Size = new Size(93, 24);
			this.typeComboBox.TabIndex = 21;
			this.typeComboBox.Text = AnalyticsPanel.Messages[165];
			this.typeComboBox.SelectedIndexChanged += new EventHandler(this.TypeComboBox_SelectedIndexChanged);
			// 
			// extraCheckBox
			// 
			this.extraCheckBox.AutoSize = true;
			this.extraCheckBox.ForeColor = Color.Black;
			this.extraCheckBox.Location = new Point(26, 287);
			this.extraCheckBox.Name = AnalyticsPanel.Messages[792];
			this.extraCheckBox.Size = new Size(172, 20);
			this.extraCheckBox.TabIndex = 19;
			this.extraCheckBox.Text = AnalyticsPanel.Messages[1691];
			this.extraCheckBox.UseVisualStyleBackColor = true;
			// 
			// thirdTypeRadioButton
			// 
			this.thirdTypeRadioButton.AutoSize = true;
			this.thirdTypeRadioButton.ForeColor = Color.Black;
			this.thirdTypeRadioButton.Location = new Point(26, 194);
			this.thirdTypeRadioButton.Name = AnalyticsPanel.Messages[816];
			this.thirdTypeRadioButton.Size = new Size(125, 20);
			this.thirdTypeRadioButton.TabIndex = 18;
			this.thirdTypeRadioButton.Text = AnalyticsPanel.Messages[1692];
			this.thirdTypeRadioButton.UseVisualStyleBackColor = true;
			// 
			// firstTypeRadioButton
			// 
			this.firstTypeRadioButton.AutoSize = true;
			this.firstTypeRadioButton.Checked = true;
			this.firstTypeRadioButton.ForeColor = Color.Black;
			this.firstTypeRadioButton.Location = new Point(26, 142);
			this.firstTypeRadioButton.Name = AnalyticsPanel.Messages[818];
			this.firstTypeRadioButton.Size = new Size(124, 20);
			this.firstTypeRadioButton.TabIndex = 18;
			this.firstTypeRadioButton.TabStop = true;
			this.firstTypeRadioButton.Text = AnalyticsPanel.Messages[1461];
			this.firstTypeRadioButton.UseVisualStyleBackColor = true;
			// 
			// secondTypeRadioButton
			// 
			this.secondTypeRadioButton.AutoSize = true;
			this.secondTypeRadioButton.ForeColor = Color.Black;
			this.secondTypeRadioButton.Location = new Point(26, 168);
			this.secondTypeRadioButton.Name = AnalyticsPanel.Messages[820];
			this.secondTypeRadioButton.Size = new Size(116, 20);
			this.secondTypeRadioButton.TabIndex = 18;
			this.secondTypeRadioButton.Text = AnalyticsPanel.Messages[1693];
			this.secondTypeRadioButton.UseVisualStyleBackColor = true;
			this.secondTypeRadioButton.CheckedChanged += new EventHandler(this.SecondTypeRadioButton_CheckedChanged);
			// 
			// columnList
			// 
			this.columnList.BackColor = Color.White;
			this.columnList.DrawMode = DrawMode.OwnerDrawFixed;
			this.columnList.FormattingEnabled = true;
			this.columnList.HorizontalScrollbar = true;
			this.columnList.ItemHeight = 16;
			this.columnList.Location = new Point(370, 142);
			this.columnList.Name = AnalyticsPanel.Messages[717];
			this.columnList.Size = new Size(189, 228);
			this.columnList.TabIndex = 17;
			this.columnList.DrawItem += new DrawItemEventHandler(this.ColumnList_DrawItem);
			this.columnList.SelectedIndexChanged += new EventHandler(this.ColumnList_SelectedIndexChanged);
			// 
			// typeLabel
			// 
			this.typeLabel.AutoSize = true;
			this.typeLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.typeLabel.ForeColor = Color.Black;
			this.typeLabel.Location = new Point(23, 118);
			this.typeLabel.Name = AnalyticsPanel.Messages[713];
			this.typeLabel.Size = new Size(94, 16);
			this.typeLabel.TabIndex = 13;
			this.typeLabel.Text = AnalyticsPanel.Messages[1694];
			// 
			// optionsHeaderPanel
			// 
			this.optionsHeaderPanel.BackColor = Color.FromArgb(192, 255, 192);
			this.optionsHeaderPanel.Controls.Add(this.optionsHeaderLabel);
			this.optionsHeaderPanel.Controls.Add(this.optionsStepLabel);
			this.optionsHeaderPanel.Dock = DockStyle.Top;
			this.optionsHeaderPanel.Font = new Font(AnalyticsPanel.Messages[456], 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.optionsHeaderPanel.Location = new Point(3, 3);
			this.optionsHeaderPanel.Margin = new Padding(0);
			this.optionsHeaderPanel.Name = AnalyticsPanel.Messages[688];
			this.optionsHeaderPanel.Padding = new Padding(10);
			this.optionsHeaderPanel.Size = new Size(570, 55);
			this.optionsHeaderPanel.TabIndex = 103;
			// 
			// optionsHeaderLabel
			// 
			this.optionsHeaderLabel.BackColor = Color.Transparent;
			this.optionsHeaderLabel.Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.optionsHeaderLabel.ForeColor = Color.Black;
			this.optionsHeaderLabel.Location = new Point(146, 10);
			this.optionsHeaderLabel.Margin = new Padding(0);
			this.optionsHeaderLabel.Name = AnalyticsPanel.Messages[796];
			this.optionsHeaderLabel.Size = new Size(414, 34);
			this.optionsHeaderLabel.TabIndex = 100;
			this.optionsHeaderLabel.Text = AnalyticsPanel.Messages[1695];
			// 
			// optionsStepLabel
			// 
			this.optionsStepLabel.BackColor = Color.Transparent;
			this.optionsStepLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.optionsStepLabel.ForeColor = Color.Black;
			this.optionsStepLabel.Location = new Point(1, 1);
			this.optionsStepLabel.Margin = new Padding(10);
			this.optionsStepLabel.Name = AnalyticsPanel.Messages[799];
			this.optionsStepLabel.Size = new Size(135, 53);
			this.optionsStepLabel.TabIndex = 99;
			this.optionsStepLabel.Text = AnalyticsPanel.Messages[19];
			this.optionsStepLabel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// tabControl
			// 
			this.tabControl.Alignment = TabAlignment.Bottom;
			this.tabControl.Controls.Add(this.optionsPage);
			this.tabControl.Controls.Add(this.previewPage);
			this.tabControl.Dock = DockStyle.Top;
			this.tabControl.Location = new Point(0, 0);
			this.tabControl.Multiline = true;
			this.tabControl.Name = AnalyticsPanel.Messages[748];
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(584, 444);
			this.tabControl.TabIndex = 2;
			// 
			// SelectionForm2
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.White;
			this.ClientSize = new Size(584, 458);
			this.Controls.Add(this.tabControl);
			this.Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = Color.DimGray;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Margin = new Padding(4);
			this.Name = AnalyticsPanel.Messages[1696];
			this.Text = AnalyticsPanel.Messages[750];
			this.previewPage.ResumeLayout(false);
			this.previewPage.PerformLayout();
			this.previewHeaderPanel.ResumeLayout(false);
			this.optionsPage.ResumeLayout(false);
			this.optionsPage.PerformLayout();
			this.optionsHeaderPanel.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
