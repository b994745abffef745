/*
 * Lists the columns of one ConfigParser entry in an owner-drawn, multi-select list box, lets the
 * user pick items, fill two text boxes and toggle a check box, then turns those choices into a
 * list of text lines. The constructor records the active Excel workbook and sheet names, fills the
 * list and, when saved lines are given, restores an earlier selection from them. OnButtonClick
 * dispatches on each button's Tag. OK runs AcceptSelection, which fills functionLines and sets
 * DialogResult. Callers read the result through GetFunction. The check box decides which half of
 * each item text is used and which half is drawn lime green.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ExcelDna.Integration;
using Microsoft.CSharp.RuntimeBinder;

namespace PririTia
{
	internal class PageSelectionForm : Form
	{
		internal object app;
		private ConfigParser parser;
		/// <summary>
		/// Null until AcceptSelection or RestoreSelection runs. RestoreSelection leaves it empty,
		/// so GetFunction returns an empty list after a restore unless OK is pressed later.
		/// </summary>
		private System.Collections.Generic.List<string> functionLines;
		private string workbookName;
		private string sheetName;
		/// <summary>
		/// Collects the list positions matched while reading saved lines; they are selected only
		/// when a Messages[65] line is reached.
		/// </summary>
		private System.Collections.Generic.List<int> restoredIndices;
		private System.ComponentModel.IContainer components;
		private TabPage mainTabPage;
		private Label descriptionLabel;
		private TextBox secondValueTextBox;
		private TextBox firstValueTextBox;
		private Label secondValueLabel;
		private Label firstValueLabel;
		private ListBox pageListBox;
		private Label listTitleLabel;
		private Label instructionLabel;
		private Panel headerPanel;
		private Label headerTextLabel;
		private Label headerTitleLabel;
		private Button infoButton;
		private Button okButton;
		private Button cancelButton;
		private TabControl tabControl;
		private CheckBox secondaryCheckBox;

		internal PageSelectionForm(ConfigParser parser, List<string> savedLines)
		{
			this.app = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
			this.restoredIndices = new List<int>();
			InitializeComponent();
			// Applied after InitializeComponent, so it overrides the form size set by the designer
			// code.
			this.Height = 449;
			this.workbookName = ((Microsoft.Office.Interop.Excel._Application)app).ActiveWorkbook.Name;
			// The dynamic call sites are built once and kept in static fields shared by every
			// instance. ActiveSheet is typed as object, so a member is read from it at runtime and
			// then converted to string.
			if (CallSiteCache.ConvertSite == null)
			{
				CallSiteCache.ConvertSite = CallSite<Func<CallSite, object, string>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(PageSelectionForm)));
			}
			if (CallSiteCache.MemberSite == null)
			{
				CallSiteCache.MemberSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, Runtime2.RuntimeNames.eHJNYN113(11416), typeof(PageSelectionForm), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			}
			object activeSheet = ((Microsoft.Office.Interop.Excel._Application)app).ActiveSheet;
			this.sheetName = CallSiteCache.ConvertSite.Target(CallSiteCache.ConvertSite, CallSiteCache.MemberSite.Target(CallSiteCache.MemberSite, activeSheet));

			this.parser = parser;

			// Must run before RestoreSelection, which matches saved names against the items added
			// here.
			this.LoadPages();
			if (savedLines != null)
			{
				this.RestoreSelection(savedLines);
			}
		}

		/// <summary>
		/// Returns the field itself, which is null if the form closed without OK and without saved
		/// lines.
		/// </summary>
		internal List<string> GetFunction()
		{
			return functionLines;
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
			// Tags are the same strings as the button texts set in InitializeComponent. A control
			// without a Tag would throw here.
			string tag = ((Control)sender).Tag.ToString();
			if (tag.Equals(AnalyticsPanel.Messages[709]))
			{
				this.Close();
				return;
			}
			if (tag.Equals(AnalyticsPanel.Messages[724]))
			{
				// Opens a non-modal window, so this form stays open. ExportStatus is cast to
				// string and throws if it holds another type.
				ExportRequest form = new ExportRequest(AnalyticsPanel.Messages[1777], (string)this.parser.ExportStatus);
				form.Show();
				return;
			}
			if (tag.Equals(AnalyticsPanel.Messages[726]))
			{
				// The form is not closed here; setting DialogResult inside AcceptSelection ends a
				// modal ShowDialog.
				this.AcceptSelection();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mainTabPage = new System.Windows.Forms.TabPage();
			this.secondaryCheckBox = new System.Windows.Forms.CheckBox();
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.secondValueTextBox = new System.Windows.Forms.TextBox();
			this.firstValueTextBox = new System.Windows.Forms.TextBox();
			this.secondValueLabel = new System.Windows.Forms.Label();
			this.firstValueLabel = new System.Windows.Forms.Label();
			this.pageListBox = new System.Windows.Forms.ListBox();
			this.listTitleLabel = new System.Windows.Forms.Label();
			this.instructionLabel = new System.Windows.Forms.Label();
			this.headerPanel = new System.Windows.Forms.Panel();
			this.headerTextLabel = new System.Windows.Forms.Label();
			this.headerTitleLabel = new System.Windows.Forms.Label();
			this.infoButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.mainTabPage.SuspendLayout();
			this.headerPanel.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTabPage
			// 
			this.mainTabPage.Controls.Add(this.secondaryCheckBox);
			this.mainTabPage.Controls.Add(this.descriptionLabel);
			this.mainTabPage.Controls.Add(this.secondValueTextBox);
			this.mainTabPage.Controls.Add(this.firstValueTextBox);
			this.mainTabPage.Controls.Add(this.secondValueLabel);
			this.mainTabPage.Controls.Add(this.firstValueLabel);
			this.mainTabPage.Controls.Add(this.pageListBox);
			this.mainTabPage.Controls.Add(this.listTitleLabel);
			this.mainTabPage.Controls.Add(this.instructionLabel);
			this.mainTabPage.Controls.Add(this.headerPanel);
			this.mainTabPage.Controls.Add(this.infoButton);
			this.mainTabPage.Controls.Add(this.okButton);
			this.mainTabPage.Controls.Add(this.cancelButton);
			this.mainTabPage.Location = new System.Drawing.Point(4, 4);
			this.mainTabPage.Name = AnalyticsPanel.Messages[733];
			this.mainTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.mainTabPage.Size = new System.Drawing.Size(576, 416);
			this.mainTabPage.TabIndex = 103;
			this.mainTabPage.Text = AnalyticsPanel.Messages[733];
			this.mainTabPage.UseVisualStyleBackColor = true;
			// 
			// secondaryCheckBox
			// 
			this.secondaryCheckBox.AutoSize = true;
			this.secondaryCheckBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.secondaryCheckBox.ForeColor = System.Drawing.Color.Black;
			this.secondaryCheckBox.Location = new System.Drawing.Point(127, 114);
			this.secondaryCheckBox.Name = AnalyticsPanel.Messages[918];
			this.secondaryCheckBox.Size = new System.Drawing.Size(83, 20);
			this.secondaryCheckBox.TabIndex = 159;
			this.secondaryCheckBox.Text = AnalyticsPanel.Messages[791];
			this.secondaryCheckBox.UseVisualStyleBackColor = true;
			this.secondaryCheckBox.CheckedChanged += new System.EventHandler(this.OnSecondaryCheckedChanged);
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
			this.descriptionLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.descriptionLabel.ForeColor = System.Drawing.Color.ForestGreen;
			this.descriptionLabel.Location = new System.Drawing.Point(227, 137);
			this.descriptionLabel.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
			this.descriptionLabel.Name = AnalyticsPanel.Messages[1782];
			this.descriptionLabel.Size = new System.Drawing.Size(324, 29);
			this.descriptionLabel.TabIndex = 158;
			this.descriptionLabel.Text = AnalyticsPanel.Messages[1783];
			// 
			// secondValueTextBox
			// 
			this.secondValueTextBox.Location = new System.Drawing.Point(266, 247);
			this.secondValueTextBox.Name = AnalyticsPanel.Messages[1579];
			this.secondValueTextBox.Size = new System.Drawing.Size(178, 21);
			this.secondValueTextBox.TabIndex = 157;
			this.secondValueTextBox.Text = AnalyticsPanel.Messages[1232];
			// 
			// firstValueTextBox
			// 
			this.firstValueTextBox.Location = new System.Drawing.Point(268, 194);
			this.firstValueTextBox.Name = AnalyticsPanel.Messages[970];
			this.firstValueTextBox.Size = new System.Drawing.Size(178, 21);
			this.firstValueTextBox.TabIndex = 155;
			this.firstValueTextBox.Text = AnalyticsPanel.Messages[1784];
			// 
			// secondValueLabel
			// 
			this.secondValueLabel.AutoSize = true;
			this.secondValueLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.secondValueLabel.ForeColor = System.Drawing.Color.Black;
			this.secondValueLabel.Location = new System.Drawing.Point(247, 229);
			this.secondValueLabel.Name = AnalyticsPanel.Messages[1785];
			this.secondValueLabel.Size = new System.Drawing.Size(174, 16);
			this.secondValueLabel.TabIndex = 156;
			this.secondValueLabel.Text = AnalyticsPanel.Messages[1786];
			// 
			// firstValueLabel
			// 
			this.firstValueLabel.AutoSize = true;
			this.firstValueLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.firstValueLabel.ForeColor = System.Drawing.Color.Black;
			this.firstValueLabel.Location = new System.Drawing.Point(247, 176);
			this.firstValueLabel.Name = AnalyticsPanel.Messages[961];
			this.firstValueLabel.Size = new System.Drawing.Size(223, 16);
			this.firstValueLabel.TabIndex = 154;
			this.firstValueLabel.Text = AnalyticsPanel.Messages[1787];
			// 
			// pageListBox
			// 
			this.pageListBox.BackColor = System.Drawing.Color.White;
			this.pageListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.pageListBox.FormattingEnabled = true;
			this.pageListBox.HorizontalScrollbar = true;
			this.pageListBox.ItemHeight = 16;
			this.pageListBox.Location = new System.Drawing.Point(23, 137);
			this.pageListBox.Name = AnalyticsPanel.Messages[717];
			this.pageListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.pageListBox.Size = new System.Drawing.Size(187, 244);
			this.pageListBox.TabIndex = 151;
			this.pageListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnPageListDrawItem);
			// 
			// listTitleLabel
			// 
			this.listTitleLabel.AutoSize = true;
			this.listTitleLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listTitleLabel.ForeColor = System.Drawing.Color.Black;
			this.listTitleLabel.Location = new System.Drawing.Point(20, 115);
			this.listTitleLabel.Name = AnalyticsPanel.Messages[1788];
			this.listTitleLabel.Size = new System.Drawing.Size(101, 16);
			this.listTitleLabel.TabIndex = 150;
			this.listTitleLabel.Text = AnalyticsPanel.Messages[913];
			// 
			// instructionLabel
			// 
			this.instructionLabel.BackColor = System.Drawing.Color.Transparent;
			this.instructionLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.instructionLabel.ForeColor = System.Drawing.Color.ForestGreen;
			this.instructionLabel.Location = new System.Drawing.Point(20, 68);
			this.instructionLabel.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
			this.instructionLabel.Name = AnalyticsPanel.Messages[1789];
			this.instructionLabel.Size = new System.Drawing.Size(531, 34);
			this.instructionLabel.TabIndex = 148;
			this.instructionLabel.Text = AnalyticsPanel.Messages[1790] + AnalyticsPanel.Messages[1791];
			// 
			// headerPanel
			// 
			this.headerPanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.headerPanel.Controls.Add(this.headerTextLabel);
			this.headerPanel.Controls.Add(this.headerTitleLabel);
			this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPanel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headerPanel.Location = new System.Drawing.Point(3, 3);
			this.headerPanel.Margin = new System.Windows.Forms.Padding(0);
			this.headerPanel.Name = AnalyticsPanel.Messages[934];
			this.headerPanel.Padding = new System.Windows.Forms.Padding(10);
			this.headerPanel.Size = new System.Drawing.Size(570, 55);
			this.headerPanel.TabIndex = 147;
			// 
			// headerTextLabel
			// 
			this.headerTextLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerTextLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headerTextLabel.ForeColor = System.Drawing.Color.Black;
			this.headerTextLabel.Location = new System.Drawing.Point(146, 10);
			this.headerTextLabel.Margin = new System.Windows.Forms.Padding(0);
			this.headerTextLabel.Name = AnalyticsPanel.Messages[1792];
			this.headerTextLabel.Size = new System.Drawing.Size(414, 34);
			this.headerTextLabel.TabIndex = 100;
			this.headerTextLabel.Text = AnalyticsPanel.Messages[1793] + AnalyticsPanel.Messages[1794];
			// 
			// headerTitleLabel
			// 
			this.headerTitleLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerTitleLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headerTitleLabel.ForeColor = System.Drawing.Color.Black;
			this.headerTitleLabel.Location = new System.Drawing.Point(1, 1);
			this.headerTitleLabel.Margin = new System.Windows.Forms.Padding(10);
			this.headerTitleLabel.Name = AnalyticsPanel.Messages[1795];
			this.headerTitleLabel.Size = new System.Drawing.Size(135, 53);
			this.headerTitleLabel.TabIndex = 99;
			this.headerTitleLabel.Text = AnalyticsPanel.Messages[1796];
			this.headerTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// infoButton
			// 
			this.infoButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.infoButton.ForeColor = System.Drawing.Color.Black;
			this.infoButton.Location = new System.Drawing.Point(8, 387);
			this.infoButton.Name = AnalyticsPanel.Messages[1797];
			this.infoButton.Size = new System.Drawing.Size(75, 23);
			this.infoButton.TabIndex = 145;
			this.infoButton.Tag = AnalyticsPanel.Messages[724];
			this.infoButton.Text = AnalyticsPanel.Messages[724];
			this.infoButton.UseVisualStyleBackColor = true;
			this.infoButton.Click += new System.EventHandler(this.OnButtonClick);
			// 
			// okButton
			// 
			this.okButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.okButton.ForeColor = System.Drawing.Color.Black;
			this.okButton.Location = new System.Drawing.Point(493, 387);
			this.okButton.Name = AnalyticsPanel.Messages[1798];
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 143;
			this.okButton.Tag = AnalyticsPanel.Messages[726];
			this.okButton.Text = AnalyticsPanel.Messages[726];
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OnButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cancelButton.ForeColor = System.Drawing.Color.Black;
			this.cancelButton.Location = new System.Drawing.Point(331, 387);
			this.cancelButton.Name = AnalyticsPanel.Messages[1799];
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 144;
			this.cancelButton.Tag = AnalyticsPanel.Messages[709];
			this.cancelButton.Text = AnalyticsPanel.Messages[709];
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.OnButtonClick);
			// 
			// tabControl
			// 
			this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tabControl.Controls.Add(this.mainTabPage);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Multiline = true;
			this.tabControl.Name = AnalyticsPanel.Messages[748];
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(584, 444);
			this.tabControl.TabIndex = 2;
			// 
			// PageSelectionForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(584, 458);
			this.Controls.Add(this.tabControl);
			this.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.DimGray;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = AnalyticsPanel.Messages[1800];
			this.Text = AnalyticsPanel.Messages[750];
			this.mainTabPage.ResumeLayout(false);
			this.mainTabPage.PerformLayout();
			this.headerPanel.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Builds a header line, then a Messages[753] line only when the box is unchecked, one line
		/// per selected item, two value lines and a closing line. For an item made of "A", the
		/// Messages[0] marker and "Name": checked yields Messages[873]+"Name", unchecked yields
		/// Messages[767]+"A". Items without the marker, such as the appended Messages[769] item,
		/// are used whole.
		/// </summary>
		private void AcceptSelection()
		{
			this.functionLines = new List<string>();
			this.functionLines.Add(AnalyticsPanel.Messages[1778]);
			if (!this.secondaryCheckBox.Checked)
			{
				this.functionLines.Add(AnalyticsPanel.Messages[753]);
			}
			foreach (int index in this.pageListBox.SelectedIndices)
			{
				string s = this.pageListBox.Items[index].ToString();
				if (this.secondaryCheckBox.Checked)
				{
					if (s.Contains(AnalyticsPanel.Messages[0]))
					{
						s = s.Substring(s.IndexOf(AnalyticsPanel.Messages[0]) + 1);
					}
					this.functionLines.Add(AnalyticsPanel.Messages[873] + s);
				}
				else
				{
					if (s.Contains(AnalyticsPanel.Messages[0]))
					{
						s = s.Substring(0, s.IndexOf(AnalyticsPanel.Messages[0]));
					}
					this.functionLines.Add(AnalyticsPanel.Messages[767] + s);
				}
			}

			this.functionLines.Add(AnalyticsPanel.Messages[1779] + this.firstValueTextBox.Text);
			this.functionLines.Add(AnalyticsPanel.Messages[1780] + this.secondValueTextBox.Text);
			this.functionLines.Add(AnalyticsPanel.Messages[1781]);

			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Starts checked; only a Messages[753] line unchecks the box. Each value is taken from one
		/// character past the first Messages[157] in the line. If Messages[157] is absent, IndexOf
		/// gives -1 and the whole line is kept.
		/// </summary>
		private void RestoreSelection(List<string> savedLines)
		{
			this.secondaryCheckBox.Checked = true;
			this.restoredIndices = new List<int>();
			foreach (string str in savedLines)
			{
				if (str.StartsWith(AnalyticsPanel.Messages[1779], StringComparison.OrdinalIgnoreCase))
				{
					this.firstValueTextBox.Text = str.Substring(str.IndexOf(AnalyticsPanel.Messages[157]) + 1);
					continue;
				}
				if (str.StartsWith(AnalyticsPanel.Messages[1780], StringComparison.OrdinalIgnoreCase))
				{
					this.secondValueTextBox.Text = str.Substring(str.IndexOf(AnalyticsPanel.Messages[157]) + 1);
					continue;
				}
				if (str.StartsWith(AnalyticsPanel.Messages[753], StringComparison.OrdinalIgnoreCase))
				{
					this.secondaryCheckBox.Checked = false;
					continue;
				}
				if (str.StartsWith(AnalyticsPanel.Messages[873], StringComparison.OrdinalIgnoreCase))
				{
					string savedName = str.Substring(str.IndexOf(AnalyticsPanel.Messages[157]) + 1);
					// Only the first item whose text after the marker equals the saved name is
					// recorded.
					for (int i = 0; i < this.pageListBox.Items.Count; i++)
					{
						string itemName = this.pageListBox.Items[i].ToString();
						if (itemName.Contains(AnalyticsPanel.Messages[0]))
						{
							itemName = itemName.Substring(itemName.IndexOf(AnalyticsPanel.Messages[0]) + 1);
						}
						if (itemName.Equals(savedName))
						{
							this.restoredIndices.Add(i);
							break;
						}
					}
					continue;
				}
				if (str.StartsWith(AnalyticsPanel.Messages[767], StringComparison.OrdinalIgnoreCase))
				{
					string name = str.Substring(str.IndexOf(AnalyticsPanel.Messages[157]) + 1);
					for (int index2 = 0; index2 < this.pageListBox.Items.Count; index2++)
					{
						string itemText = this.pageListBox.Items[index2].ToString();
						// Matching on the name plus the marker keeps a name from matching a longer
						// first part that merely begins with it.
						if (itemText.StartsWith(name + AnalyticsPanel.Messages[0]))
						{
							this.restoredIndices.Add(index2);
							break;
						}
					}
					continue;
				}
				// Selection happens only here. Saved lines without a Messages[65] line restore the
				// values and check state but select nothing.
				if (str.StartsWith(AnalyticsPanel.Messages[65], StringComparison.OrdinalIgnoreCase))
				{
					foreach (int index in this.restoredIndices)
					{
						this.pageListBox.SetSelected(index, true);
					}
				}
			}
			this.functionLines = new List<string>();
		}

		/// <summary>
		/// Walks keys 0 to Count-1 only. For pages {0:"A", 2:"C"}, Count is 2: item 0 gets "A",
		/// item 1 gets just its label, and key 2 is never shown. One extra Messages[769] item is
		/// always appended last.
		/// </summary>
		private void LoadPages()
		{
			ColumnParser entry = this.parser.Entries[raldaDex._554];
			this.pageListBox.Items.Clear();
			Dictionary<int, string> pages = entry.CopyColumnNames();

			for (int i = 0; i < pages.Count; i++)
			{
				string str;
				if (pages.TryGetValue(i, out str))
				{
					this.pageListBox.Items.Add(raldaDex._487(i) + AnalyticsPanel.Messages[0] + str);
				}
				else
				{
					this.pageListBox.Items.Add(raldaDex._487(i));
				}
			}

			this.pageListBox.Items.Add(AnalyticsPanel.Messages[769]);
			this.pageListBox.Refresh();
		}

		/// <summary>
		/// Index is -1 when there is nothing to draw. Selected items are redrawn with the Selected
		/// flag cleared and a yellow background instead of the system highlight.
		/// </summary>
		private void OnPageListDrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, System.Drawing.Color.Yellow);
			}
			e.DrawBackground();

			string itemText = this.pageListBox.Items[e.Index].ToString();
			System.Drawing.Size textSize = TextRenderer.MeasureText(itemText, this.pageListBox.Font);
			int width = textSize.Width;
			// HorizontalExtent only grows, tracking the widest text drawn so far, so the
			// horizontal scroll bar can reach it.
			if (width > this.pageListBox.HorizontalExtent)
			{
				this.pageListBox.HorizontalExtent = width;
			}

			int length = itemText.IndexOf(AnalyticsPanel.Messages[0]);
			// The text is split only when the marker is neither the first nor the last character.
			// The half AcceptSelection will use is drawn black and the other half lime green.
			if (length > 0 && length < itemText.Length - 1)
			{
				string firstPart = itemText.Substring(0, length);
				string secondPart = itemText.Substring(length + 1);
				e.Graphics.DrawString(firstPart, e.Font, this.secondaryCheckBox.Checked ? System.Drawing.Brushes.LimeGreen : System.Drawing.Brushes.Black, new System.Drawing.RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height), StringFormat.GenericDefault);
				System.Drawing.Rectangle bounds = e.Bounds;
				// The second half starts after the measured width of the first half plus the
				// marker.
				bounds.X = bounds.X + (int)e.Graphics.MeasureString(firstPart + AnalyticsPanel.Messages[0], e.Font).Width;
				e.Graphics.DrawString(secondPart, e.Font, this.secondaryCheckBox.Checked ? System.Drawing.Brushes.Black : System.Drawing.Brushes.LimeGreen, new System.Drawing.RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height), StringFormat.GenericDefault);
			}
			else
			{
				e.Graphics.DrawString(itemText, e.Font, System.Drawing.Brushes.Black, new System.Drawing.RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height), StringFormat.GenericDefault);
			}
			e.DrawFocusRectangle();
		}

		private void OnSecondaryCheckedChanged(object sender, EventArgs e)
		{
			// Redraws the items so their colours follow the new check state.
			this.pageListBox.Refresh();
		}

		private static class CallSiteCache
		{
			public static CallSite<Func<CallSite, object, string>> ConvertSite;
			public static CallSite<Func<CallSite, object, object>> MemberSite;
		}
	}
}
