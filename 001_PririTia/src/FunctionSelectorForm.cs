/*
 * Provides a dialog for choosing spreadsheet columns, a mode and two options, and turns these
 * choices into a list of strings. The constructor fills the list box from the configured column
 * parser. If an earlier list is passed in, it restores the controls from it. Pressing OK runs
 * BuildFunction, which rebuilds functionList and sets DialogResult. Callers then read the result
 * through GetFunction. Each column row holds a label and a name joined by the separator
 * Messages[0], and the Invert check box chooses which half is written out.
 */
#pragma warning disable
namespace PririTia
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using ExcelDna.Integration;
  using Excel = Microsoft.Office.Interop.Excel;

  internal class FunctionSelectorForm : Form
  {
    internal object app;

    private ConfigParser config;

    /// <summary>
    /// Stays null until LoadFunction or BuildFunction assigns it. LoadFunction leaves it as an
    /// empty list; BuildFunction fills it.
    /// </summary>
    private List<string> functionList;

    private string workbookName;

    private string sheetName;

    /// <summary>
    /// Cleared by LoadColumns and replaced by LoadFunction; it is read only when an entry starting
    /// with Messages[65] is restored.
    /// </summary>
    private List<int> selectedIndices;

    private IContainer components;

    private TabPage mainTabPage;

    private Button okButton;

    private Button cancelButton;

    private TabControl tabControl;

    private ListBox columnListBox;

    private Label columnsLabel;

    private ComboBox modeComboBox;

    private CheckBox secondOptionCheckBox;

    private CheckBox firstOptionCheckBox;

    private Label optionsLabel;

    private Label instructionsLabel;

    private Panel headerPanel;

    private Label headerTextLabel;

    private Label headerTitleLabel;

    private Label modeLabel;

    private Button statusButton;

    private CheckBox invertCheckBox;

    /// <summary>
    /// selectedIndices must exist before LoadColumns, because LoadColumns clears it. The columns
    /// must be loaded before LoadFunction, which selects rows by matching their text.
    /// </summary>
    internal FunctionSelectorForm(ConfigParser config, List<string> function)
    {
      app = ExcelDnaUtil.Application;
      selectedIndices = new List<int>();
      InitializeComponent();
      Height = 449;
      workbookName = ((Excel._Application)app).ActiveWorkbook.Name;
      sheetName = (string)((Excel._Application)app).ActiveSheet.Name;
      this.config = config;
      LoadColumns();

      if (function != null) LoadFunction(function);
      else
      {
        modeComboBox.Text = AnalyticsPanel.Messages[418];
        firstOptionCheckBox.Checked = false;
        secondOptionCheckBox.Checked = false;
      }
    }

    /// <summary>
    /// May return null if the dialog was closed without building or restoring a list.
    /// </summary>
    internal List<string> GetFunction()
    {
      return functionList;
    }

    /// <summary>
    /// The buttons are told apart by their Tag strings, set in InitializeComponent to the same text
    /// as each button. The status form is shown without blocking this dialog.
    /// </summary>
    private void ButtonClick(object sender, EventArgs e)
    {
      string tag;

      ExportRequest statusForm;
      tag = ((Control)sender).Tag.ToString();

      if (tag.Equals(AnalyticsPanel.Messages[709]))
      {
        Close();
      }
      else if (tag.Equals(AnalyticsPanel.Messages[724]))
      {
        statusForm = new ExportRequest(AnalyticsPanel.Messages[1697], (string)config.ExportStatus);
        statusForm.Show();
      }
      else if (tag.Equals(AnalyticsPanel.Messages[726]))
      {
        BuildFunction();
      }
    }

    /// <summary>
    /// With no row selected it returns without setting DialogResult, so the dialog stays open.
    /// Entries are added in a fixed order: start marker, a marker only when not inverted, one entry
    /// per selected row, the mode, the checked options, then the end marker. LoadFunction reads
    /// this order back.
    /// </summary>
    private void BuildFunction()
    {
      string item;

      if (columnListBox.SelectedItems.Count == 0) return;

      functionList = new List<string>();
      functionList.Add(AnalyticsPanel.Messages[1698]);

      if (!invertCheckBox.Checked) functionList.Add(AnalyticsPanel.Messages[753]);

      foreach (int index in columnListBox.SelectedIndices)
      {
        item = columnListBox.Items[index].ToString();

        // For a row "L" + separator + "N", inverted mode adds Messages[873] + "N". Otherwise it
        // adds Messages[767] + "L". The split is at the first separator.
        if (invertCheckBox.Checked)
        {
          if (item.Contains(AnalyticsPanel.Messages[0])) item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);

          functionList.Add(AnalyticsPanel.Messages[873] + item);
        }
        else
        {
          if (item.Contains(AnalyticsPanel.Messages[0])) item = item.Substring(0, item.IndexOf(AnalyticsPanel.Messages[0]));

          functionList.Add(AnalyticsPanel.Messages[767] + item);
        }
      }

      functionList.Add(AnalyticsPanel.Messages[1324] + modeComboBox.Text);

      if (firstOptionCheckBox.Checked) functionList.Add(AnalyticsPanel.Messages[1001]);

      if (secondOptionCheckBox.Checked) functionList.Add(AnalyticsPanel.Messages[1002]);

      functionList.Add(AnalyticsPanel.Messages[1699]);
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Invert starts checked, and a Messages[753] entry unchecks it, because BuildFunction writes
    /// that marker only when not inverted. Prefixes are matched without regard to case and tested
    /// in order, and entries that match none are skipped. Each value is the text after the first
    /// Messages[157]; if that text is absent, IndexOf gives -1 and the whole entry is used.
    /// </summary>
    private void LoadFunction(List<string> function)
    {
      int index;

      string name, item, label;
      int i, j;

      invertCheckBox.Checked = true;
      selectedIndices = new List<int>();

      foreach (string entry in function)
      {
        if (entry.StartsWith(AnalyticsPanel.Messages[753], StringComparison.OrdinalIgnoreCase)) invertCheckBox.Checked = false;
        else
        {
          if (entry.StartsWith(AnalyticsPanel.Messages[873], StringComparison.OrdinalIgnoreCase))
          {
            name = entry.Substring(entry.IndexOf(AnalyticsPanel.Messages[157]) + 1);

            // Compares against the name half of each row and selects only the first row that
            // matches.
            for (i = 0; i < columnListBox.Items.Count; i++)
            {
              item = columnListBox.Items[i].ToString();

              if (item.Contains(AnalyticsPanel.Messages[0])) item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);

              if (item.Equals(name))
              {
                columnListBox.SetSelected(i, true);
                break;
              }
            }
          }
          else
          {
            if (entry.StartsWith(AnalyticsPanel.Messages[767], StringComparison.OrdinalIgnoreCase))
            {
              label = entry.Substring(entry.IndexOf(AnalyticsPanel.Messages[157]) + 1);

              for (j = 0; j < columnListBox.Items.Count; j++)
              {
                item = columnListBox.Items[j].ToString();

                // Requires the label followed by the separator, so a label such as "A" does not
                // match a row labelled "AB".
                if (item.StartsWith(label + AnalyticsPanel.Messages[0]))
                {
                  columnListBox.SetSelected(j, true);
                  break;
                }
              }
            }
            else
            {
              if (entry.StartsWith(AnalyticsPanel.Messages[1324], StringComparison.OrdinalIgnoreCase))
              {
                name = entry.Substring(entry.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                modeComboBox.Text = name;
              }
              else
              {
                if (entry.StartsWith(AnalyticsPanel.Messages[1001], StringComparison.OrdinalIgnoreCase)) firstOptionCheckBox.Checked = true;
                else
                {
                  if (entry.StartsWith(AnalyticsPanel.Messages[1002], StringComparison.OrdinalIgnoreCase)) secondOptionCheckBox.Checked = true;
                  else
                  {
                    if (entry.StartsWith(AnalyticsPanel.Messages[65], StringComparison.OrdinalIgnoreCase))
                    {
                      foreach (int selected in selectedIndices)
                      {
                        index = selected;
                        columnListBox.SetSelected(index, true);
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }

      // An empty list means GetFunction returns no entries until OK rebuilds it.
      functionList = new List<string>();
    }

    private void LoadColumns()
    {
      int i;
      ColumnParser parser;

      // GetColumnNames is indexed from 0 to Count-1, so its keys are expected to run without gaps
      // from zero. The parser is released once the names have been copied.
      parser = config.Entries[raldaDex.CacheKey];
      Dictionary<int, string> columns;
      string item;

      columnListBox.Items.Clear();
      columns = parser.GetColumnNames();
      parser.Release();

      for (i = 0; i < columns.Count; i++)
      {
        item = raldaDex.ToColumnLabel(i) + AnalyticsPanel.Messages[0] + columns[i];
        columnListBox.Items.Add(item);
      }

      columnListBox.Refresh();
      selectedIndices.Clear();
    }

    /// <summary>
    /// Index is negative when the list has no items. For selected rows the Selected flag is removed
    /// and yellow is given as the background, so DrawBackground paints yellow instead of the system
    /// highlight.
    /// </summary>
    private void DrawColumnItem(object sender, DrawItemEventArgs e)
    {
      string item, label, name;
      int width, separator;
      Size size;
      Rectangle bounds;

      if (e.Index < 0) return;

      if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
      {
        e = new DrawItemEventArgs(e.Graphics
        , e.Font
        , e.Bounds
        , e.Index
        , e.State ^ DrawItemState.Selected
        , e.ForeColor, Color.Yellow);
      }

      e.DrawBackground();

      item = columnListBox.Items[e.Index].ToString();
      size = TextRenderer.MeasureText(item, columnListBox.Font);
      width = size.Width;

      // Grows the scroll extent to the widest text seen, so the horizontal scrollbar can reach it.
      if (width > columnListBox.HorizontalExtent) columnListBox.HorizontalExtent = width;

      separator = item.IndexOf(AnalyticsPanel.Messages[0]);

      // A row is split only when the separator is neither its first nor its last character. The
      // half that BuildFunction will write is drawn in lime green: the name when inverted, the
      // label otherwise.
      if (separator > 0 && separator < item.Length - 1)
      {
        label = item.Substring(0, separator);
        name = item.Substring(separator + 1);
        e.Graphics.DrawString(label, e.Font, invertCheckBox.Checked ? Brushes.LimeGreen : Brushes.Black, (RectangleF)e.Bounds, StringFormat.GenericDefault);
        bounds = e.Bounds;
        bounds.X = bounds.X + (int)e.Graphics.MeasureString(label + AnalyticsPanel.Messages[0], e.Font).Width;
        e.Graphics.DrawString(name, e.Font, invertCheckBox.Checked ? Brushes.Black : Brushes.LimeGreen, (RectangleF)bounds, StringFormat.GenericDefault);
      }
      else e.Graphics.DrawString(item, e.Font, Brushes.Black, (RectangleF)e.Bounds, StringFormat.GenericDefault);

      e.DrawFocusRectangle();
    }

    /// <summary>
    /// Repaints so that the colouring of the label and name halves follows the check box.
    /// </summary>
    private void InvertChanged(object sender, EventArgs e)
    {
      columnListBox.Refresh();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) components.Dispose();

      base.Dispose(disposing);
    }

    /// <summary>
    /// Wires the owner-drawn multi-select list, the Invert handler and the three button handlers.
    /// Cancel also carries DialogResult.Cancel and is the form's CancelButton, and OK is the
    /// AcceptButton.
    /// </summary>
    private void InitializeComponent()
    {
      mainTabPage = new TabPage();
      invertCheckBox = new CheckBox();
      modeLabel = new Label();
      instructionsLabel = new Label();
      modeComboBox = new ComboBox();
      secondOptionCheckBox = new CheckBox();
      firstOptionCheckBox = new CheckBox();
      optionsLabel = new Label();
      columnListBox = new ListBox();
      columnsLabel = new Label();
      statusButton = new Button();
      okButton = new Button();
      cancelButton = new Button();
      headerPanel = new Panel();
      headerTextLabel = new Label();
      headerTitleLabel = new Label();
      tabControl = new TabControl();
      mainTabPage.SuspendLayout();
      headerPanel.SuspendLayout();
      tabControl.SuspendLayout();
      SuspendLayout();
      mainTabPage.Controls.Add(invertCheckBox);
      mainTabPage.Controls.Add(modeLabel);
      mainTabPage.Controls.Add(instructionsLabel);
      mainTabPage.Controls.Add(modeComboBox);
      mainTabPage.Controls.Add(secondOptionCheckBox);
      mainTabPage.Controls.Add(firstOptionCheckBox);
      mainTabPage.Controls.Add(optionsLabel);
      mainTabPage.Controls.Add(columnListBox);
      mainTabPage.Controls.Add(columnsLabel);
      mainTabPage.Controls.Add(statusButton);
      mainTabPage.Controls.Add(okButton);
      mainTabPage.Controls.Add(cancelButton);
      mainTabPage.Controls.Add(headerPanel);
      mainTabPage.ForeColor = Color.Silver;
      mainTabPage.Location = new Point(4, 4);
      mainTabPage.Name = AnalyticsPanel.Messages[733];
      mainTabPage.Padding = new Padding(3);
      mainTabPage.Size = new Size(576, 416);
      mainTabPage.TabIndex = 99;
      mainTabPage.Text = AnalyticsPanel.Messages[733];
      mainTabPage.UseVisualStyleBackColor = true;
      invertCheckBox.AutoSize = true;
      invertCheckBox.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      invertCheckBox.ForeColor = Color.Black;
      invertCheckBox.Location = new Point(473, 110);
      invertCheckBox.Name = AnalyticsPanel.Messages[918];
      invertCheckBox.Size = new Size(83, 20);
      invertCheckBox.TabIndex = 106;
      invertCheckBox.Text = AnalyticsPanel.Messages[791];
      invertCheckBox.UseVisualStyleBackColor = true;
      invertCheckBox.CheckedChanged += new EventHandler(InvertChanged);
      modeLabel.AutoSize = true;
      modeLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      modeLabel.ForeColor = Color.Black;
      modeLabel.Location = new Point(73, 204);
      modeLabel.Name = AnalyticsPanel.Messages[774];
      modeLabel.Size = new Size(82, 16);
      modeLabel.TabIndex = 105;
      modeLabel.Text = AnalyticsPanel.Messages[1346];
      instructionsLabel.BackColor = Color.Transparent;
      instructionsLabel.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      instructionsLabel.ForeColor = Color.ForestGreen;
      instructionsLabel.Location = new Point(20, 68);
      instructionsLabel.Margin = new Padding(20, 10, 20, 0);
      instructionsLabel.Name = AnalyticsPanel.Messages[734];
      instructionsLabel.Size = new Size(536, 34);
      instructionsLabel.TabIndex = 104;
      instructionsLabel.Text = string.Concat(AnalyticsPanel.Messages[1700], AnalyticsPanel.Messages[1701], AnalyticsPanel.Messages[1702]);
      modeComboBox.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      modeComboBox.ForeColor = Color.Black;
      modeComboBox.FormattingEnabled = true;
      modeComboBox.Items.AddRange(new object[] { AnalyticsPanel.Messages[267], AnalyticsPanel.Messages[268], AnalyticsPanel.Messages[418], AnalyticsPanel.Messages[419], AnalyticsPanel.Messages[420], AnalyticsPanel.Messages[421], AnalyticsPanel.Messages[422], AnalyticsPanel.Messages[423], AnalyticsPanel.Messages[424] });
      modeComboBox.Location = new Point(161, 201);
      modeComboBox.Name = AnalyticsPanel.Messages[1350];
      modeComboBox.Size = new Size(134, 23);
      modeComboBox.TabIndex = 1;
      modeComboBox.Text = AnalyticsPanel.Messages[418];
      secondOptionCheckBox.AutoSize = true;
      secondOptionCheckBox.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      secondOptionCheckBox.ForeColor = Color.Black;
      secondOptionCheckBox.Location = new Point(180, 144);
      secondOptionCheckBox.Name = AnalyticsPanel.Messages[1013];
      secondOptionCheckBox.Size = new Size(113, 20);
      secondOptionCheckBox.TabIndex = 8;
      secondOptionCheckBox.Text = AnalyticsPanel.Messages[1014];
      secondOptionCheckBox.UseVisualStyleBackColor = true;
      firstOptionCheckBox.AutoSize = true;
      firstOptionCheckBox.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      firstOptionCheckBox.ForeColor = Color.Black;
      firstOptionCheckBox.Location = new Point(76, 144);
      firstOptionCheckBox.Name = AnalyticsPanel.Messages[1015];
      firstOptionCheckBox.Size = new Size(98, 20);
      firstOptionCheckBox.TabIndex = 7;
      firstOptionCheckBox.Text = AnalyticsPanel.Messages[1016];
      firstOptionCheckBox.UseVisualStyleBackColor = true;
      optionsLabel.AutoSize = true;
      optionsLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
      optionsLabel.ForeColor = Color.Black;
      optionsLabel.Location = new Point(20, 111);
      optionsLabel.Name = AnalyticsPanel.Messages[713];
      optionsLabel.Size = new Size(61, 16);
      optionsLabel.TabIndex = 41;
      optionsLabel.Text = AnalyticsPanel.Messages[1203];
      columnListBox.BackColor = Color.White;
      columnListBox.DrawMode = DrawMode.OwnerDrawFixed;
      columnListBox.FormattingEnabled = true;
      columnListBox.HorizontalScrollbar = true;
      columnListBox.ItemHeight = 16;
      columnListBox.Location = new Point(355, 130);
      columnListBox.Name = AnalyticsPanel.Messages[717];
      columnListBox.SelectionMode = SelectionMode.MultiExtended;
      columnListBox.Size = new Size(201, 244);
      columnListBox.TabIndex = 0;
      columnListBox.DrawItem += new DrawItemEventHandler(DrawColumnItem);
      columnsLabel.AutoSize = true;
      columnsLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
      columnsLabel.ForeColor = Color.Black;
      columnsLabel.Location = new Point(352, 111);
      columnsLabel.Name = AnalyticsPanel.Messages[711];
      columnsLabel.Size = new Size(115, 16);
      columnsLabel.TabIndex = 24;
      columnsLabel.Text = AnalyticsPanel.Messages[826];
      statusButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      statusButton.ForeColor = Color.Black;
      statusButton.Location = new Point(8, 387);
      statusButton.Name = AnalyticsPanel.Messages[718];
      statusButton.Size = new Size(75, 23);
      statusButton.TabIndex = 0;
      statusButton.Tag = AnalyticsPanel.Messages[724];
      statusButton.Text = AnalyticsPanel.Messages[724];
      statusButton.UseVisualStyleBackColor = true;
      statusButton.Click += new EventHandler(ButtonClick);
      okButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      okButton.ForeColor = Color.Black;
      okButton.Location = new Point(493, 387);
      okButton.Name = AnalyticsPanel.Messages[914];
      okButton.Size = new Size(75, 23);
      okButton.TabIndex = 0;
      okButton.Tag = AnalyticsPanel.Messages[726];
      okButton.Text = AnalyticsPanel.Messages[726];
      okButton.UseVisualStyleBackColor = true;
      okButton.Click += new EventHandler(ButtonClick);
      cancelButton.DialogResult = DialogResult.Cancel;
      cancelButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      cancelButton.ForeColor = Color.Black;
      cancelButton.Location = new Point(331, 387);
      cancelButton.Name = AnalyticsPanel.Messages[915];
      cancelButton.Size = new Size(75, 23);
      cancelButton.TabIndex = 9;
      cancelButton.Tag = AnalyticsPanel.Messages[709];
      cancelButton.Text = AnalyticsPanel.Messages[709];
      cancelButton.UseVisualStyleBackColor = true;
      cancelButton.Click += new EventHandler(ButtonClick);
      headerPanel.BackColor = Color.FromArgb(192, 255, 192);
      headerPanel.Controls.Add(headerTextLabel);
      headerPanel.Controls.Add(headerTitleLabel);
      headerPanel.Dock = DockStyle.Top;
      headerPanel.Font = new Font(AnalyticsPanel.Messages[456], 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      headerPanel.Location = new Point(3, 3);
      headerPanel.Margin = new Padding(0);
      headerPanel.Name = AnalyticsPanel.Messages[737];
      headerPanel.Padding = new Padding(10);
      headerPanel.Size = new Size(570, 55);
      headerPanel.TabIndex = 103;
      headerTextLabel.BackColor = Color.Transparent;
      headerTextLabel.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      headerTextLabel.ForeColor = Color.Black;
      headerTextLabel.Location = new Point(146, 10);
      headerTextLabel.Margin = new Padding(0);
      headerTextLabel.Name = AnalyticsPanel.Messages[738];
      headerTextLabel.Size = new Size(407, 34);
      headerTextLabel.TabIndex = 100;
      headerTextLabel.Text = string.Concat(AnalyticsPanel.Messages[1703], AnalyticsPanel.Messages[1704]);
      headerTitleLabel.BackColor = Color.Transparent;
      headerTitleLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
      headerTitleLabel.ForeColor = Color.Black;
      headerTitleLabel.Location = new Point(1, 1);
      headerTitleLabel.Margin = new Padding(10);
      headerTitleLabel.Name = AnalyticsPanel.Messages[741];
      headerTitleLabel.Size = new Size(135, 53);
      headerTitleLabel.TabIndex = 99;
      headerTitleLabel.Text = AnalyticsPanel.Messages[20];
      headerTitleLabel.TextAlign = ContentAlignment.MiddleCenter;
      tabControl.Alignment = TabAlignment.Bottom;
      tabControl.Controls.Add(mainTabPage);
      tabControl.Dock = DockStyle.Top;
      tabControl.Location = new Point(0, 0);
      tabControl.Multiline = true;
      tabControl.Name = AnalyticsPanel.Messages[748];
      tabControl.SelectedIndex = 0;
      tabControl.Size = new Size(584, 444);
      tabControl.TabIndex = 2;
      AcceptButton = okButton;
      AutoScaleMode = AutoScaleMode.None;
      BackColor = Color.White;
      CancelButton = cancelButton;
      ClientSize = new Size(584, 458);
      Controls.Add(tabControl);
      Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      ForeColor = Color.DimGray;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      Margin = new Padding(4);
      Name = AnalyticsPanel.Messages[1705];
      Text = AnalyticsPanel.Messages[750];
      mainTabPage.ResumeLayout(false);
      mainTabPage.PerformLayout();
      headerPanel.ResumeLayout(false);
      tabControl.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
