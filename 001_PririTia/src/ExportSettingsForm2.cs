/*
 * Shows a fixed dialog over Excel where the user picks columns of the active sheet and sets
 * ranking, style and option choices, then turns them into a list of argument strings that
 * GetFunction returns. The constructor loads the column list from the parsed config, sets default
 * control values, and, if earlier arguments are passed, restores the controls from them through
 * ApplyArguments. The OK button runs BuildArguments, which fills functionArgs and sets
 * DialogResult to OK. The Cancel button closes the dialog, and the status button opens a separate
 * ExportRequest window. Each list item has the form "column letter + Messages[0] + header", and
 * the condense box decides which half of each item goes into the arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia {
  class ExportSettingsForm2 : Form {
    internal object app;
    object config;
    /// <summary>
    /// Stays null until BuildArguments or ApplyArguments runs. If arguments were passed in and the
    /// user cancels, GetFunction returns an empty list, not null.
    /// </summary>
    List<string> functionArgs;
    object workbookName;
    object sheetName;
    /// <summary>
    /// Filled by ApplyArguments with the indices of matched items. They are selected in the list
    /// box only when the closing argument is reached.
    /// </summary>
    List<int> selectedColumnIndices;
    object components;
    TabPage settingsTabPage;
    Button okButton;
    Button statusButton;
    Button cancelButton;
    TabControl tabControl;
    ListBox columnsListBox;
    Label columnsLabel;
    Label descriptionLabel;
    Panel headerPanel;
    Label noteLabel;
    Label titleLabel;
    Panel rankPanel;
    RadioButton fullRadioButton;
    RadioButton topRadioButton;
    Label secondaryLabel;
    Label tertiaryLabel;
    Label primaryLabel;
    ComboBox primaryComboBox;
    ComboBox tertiaryComboBox;
    ComboBox secondaryComboBox;
    CheckBox resetColorsCheckBox;
    CheckBox interEventCheckBox;
    Label optionsLabel;
    Label rankLabel;
    RadioButton defaultStyleRadioButton;
    RadioButton customStyleRadioButton;
    RadioButton alternateStyleRadioButton;
    Label styleLabel;
    CheckBox condenseCheckBox;
    CheckBox partitionedCheckBox;

    /// <summary>
    /// The order matters here. InitializeComponent must create the controls before anything sets
    /// them, and config must be assigned before LoadColumns reads it. The defaults set after
    /// LoadColumns are then overridden by ApplyArguments when arguments are given.
    /// </summary>
    internal ExportSettingsForm2(ConfigParser config, List<string> arguments) {
      app = (Excel.Application)ExcelDnaUtil.Application;
      selectedColumnIndices = new List<int>();
      InitializeComponent();
      this.Height = 449;
      workbookName = ((Excel._Application)app).ActiveWorkbook.Name;
      sheetName = (string)((dynamic)((Excel._Application)app).ActiveSheet).Name;
      this.config = config;
      LoadColumns();
      topRadioButton.Checked = true;
      customStyleRadioButton.Checked = true;
      primaryComboBox.Text = AnalyticsPanel.Messages[1022];
      tertiaryComboBox.Text = AnalyticsPanel.Messages[426];
      secondaryComboBox.Text = AnalyticsPanel.Messages[418];
      interEventCheckBox.Checked = false;
      resetColorsCheckBox.Checked = false;
      if (arguments != null) {
        ApplyArguments(arguments);
      }
    }

    /// <summary>
    /// Returns the field itself, so the caller and the form share one list.
    /// </summary>
    internal List<string> GetFunction() {
      return functionArgs;
    } /* GetFunction */

    /// <summary>
    /// Dispatches on the sender's Tag string. Each Tag is compared with the same Messages entry
    /// that InitializeComponent assigned to that button's Tag, so a Tag and its comparison must be
    /// changed together.
    /// </summary>
    private void OnButtonClick(object sender, EventArgs e) {
      string tag = ((Control)sender).Tag.ToString();

      if (tag.Equals(AnalyticsPanel.Messages[709])) {
        this.Close();
        return;
      }

      if (tag.Equals(AnalyticsPanel.Messages[724])) {
        ExportRequest request = new ExportRequest(AnalyticsPanel.Messages[1188], (string)((ConfigParser)config).ExportStatus);
        request.Show();
        return;
      }

      // If no column is selected, BuildArguments returns without setting DialogResult, so the
      // dialog stays open.
      if (tag.Equals(AnalyticsPanel.Messages[726])) {
        BuildArguments();
      }
    } /* OnButtonClick */

    /// <summary>
    /// The arguments are built in a fixed order: the opening marker, an optional non-condensed
    /// marker, one entry per selected column, then rank, style and options, and finally the closing
    /// marker Messages[1197]. ApplyArguments selects the columns only when it reaches that closing
    /// marker, so the closing marker must stay last.
    /// </summary>
    private void BuildArguments() {
      string item;
      if (columnsListBox.SelectedItems.Count == 0) {
        return;
      }

      functionArgs = new List<string>();
      functionArgs.Add(AnalyticsPanel.Messages[1189]);
      if (!condenseCheckBox.Checked) {
        functionArgs.Add(AnalyticsPanel.Messages[753]);
      }

      foreach (int index in columnsListBox.SelectedIndices) {
        item = columnsListBox.Items[index].ToString();
        // Condensed mode keeps the header text after the separator, and normal mode keeps the
        // letter before it. For example, with a one-character separator, the item for column C
        // headed "Amount" becomes Messages[873]+"Amount" when condensed, or Messages[767]+"C"
        // otherwise.
        if (condenseCheckBox.Checked) {
          if (item.Contains(AnalyticsPanel.Messages[0])) {
            item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);
          }

          functionArgs.Add(AnalyticsPanel.Messages[873] + item);
        }
        else {
          if (item.Contains(AnalyticsPanel.Messages[0])) {
            item = item.Substring(0, item.IndexOf(AnalyticsPanel.Messages[0]));
          }

          functionArgs.Add(AnalyticsPanel.Messages[767] + item);
        }
      }

      if (topRadioButton.Checked) {
        functionArgs.Add(AnalyticsPanel.Messages[1190]);
      }

      // The default style adds nothing. The custom style adds its marker plus three prefixed combo
      // box values, written in primary, tertiary, secondary order.
      if (alternateStyleRadioButton.Checked) {
        functionArgs.Add(AnalyticsPanel.Messages[1191]);
      }
      else if (customStyleRadioButton.Checked) {
        functionArgs.Add(AnalyticsPanel.Messages[1192]);
        functionArgs.Add(AnalyticsPanel.Messages[1193] + primaryComboBox.Text);
        functionArgs.Add(AnalyticsPanel.Messages[1194] + tertiaryComboBox.Text);
        functionArgs.Add(AnalyticsPanel.Messages[1195] + secondaryComboBox.Text);
      }

      if (interEventCheckBox.Checked) {
        functionArgs.Add(AnalyticsPanel.Messages[1001]);
      }

      if (resetColorsCheckBox.Checked) {
        functionArgs.Add(AnalyticsPanel.Messages[1002]);
      }

      if (partitionedCheckBox.Checked) {
        functionArgs.Add(AnalyticsPanel.Messages[1196]);
      }

      functionArgs.Add(AnalyticsPanel.Messages[1197]);
      this.DialogResult = DialogResult.OK;
    } /* BuildArguments */

    /// <summary>
    /// First resets the condense box to checked, the rank to the full button and the style to the
    /// default button, so any marker missing from the arguments means those choices. Each argument
    /// is matched by a case-insensitive prefix, and the first test that matches wins, so the order
    /// of the tests matters if one marker is a prefix of another.
    /// </summary>
    private void ApplyArguments(List<string> arguments) {
      selectedColumnIndices = new List<int>();
      condenseCheckBox.Checked = true;
      fullRadioButton.Checked = true;
      defaultStyleRadioButton.Checked = true;
      foreach (string argument in arguments) {
        if ((argument.StartsWith(AnalyticsPanel.Messages[1190], StringComparison.OrdinalIgnoreCase))) {
          topRadioButton.Checked = true;
          continue;
        }

        if ((argument.StartsWith(AnalyticsPanel.Messages[1191], StringComparison.OrdinalIgnoreCase))) {
          alternateStyleRadioButton.Checked = true;
          continue;
        }

        if ((argument.StartsWith(AnalyticsPanel.Messages[1192], StringComparison.OrdinalIgnoreCase))) {
          customStyleRadioButton.Checked = true;
          continue;
        }

        if ((argument.StartsWith(AnalyticsPanel.Messages[753], StringComparison.OrdinalIgnoreCase))) {
          condenseCheckBox.Checked = false;
          continue;
        }

        if ((argument.StartsWith(AnalyticsPanel.Messages[1193], StringComparison.OrdinalIgnoreCase))) {
          // The value starts after the first occurrence of Messages[157]. If that string is
          // absent, IndexOf returns -1, the start index becomes 0, and the whole argument is used
          // as the value.
          var value = argument.Substring(argument.IndexOf(AnalyticsPanel.Messages[157]) + 1);
          primaryComboBox.Text = value;
          continue;
        }

        if ((argument.StartsWith(AnalyticsPanel.Messages[1194], StringComparison.OrdinalIgnoreCase))) {
          var value = argument.Substring(argument.IndexOf(AnalyticsPanel.Messages[157]) + 1);
          tertiaryComboBox.Text = value;
          continue;
        }

        if ((argument.StartsWith(AnalyticsPanel.Messages[1195], StringComparison.OrdinalIgnoreCase))) {
          var value = argument.Substring(argument.IndexOf(AnalyticsPanel.Messages[157]) + 1);
          secondaryComboBox.Text = value;
          continue;
        }

        if ((argument.StartsWith(AnalyticsPanel.Messages[1001], StringComparison.OrdinalIgnoreCase))) {
          interEventCheckBox.Checked = true;
          continue;
        }

        if ((argument.StartsWith(AnalyticsPanel.Messages[1002], StringComparison.OrdinalIgnoreCase))) {
          resetColorsCheckBox.Checked = true;
          continue;
        }

        if ((argument.StartsWith(AnalyticsPanel.Messages[1196], StringComparison.OrdinalIgnoreCase))) {
          partitionedCheckBox.Checked = true;
          continue;
        }

        // Compares the text after the separator in each item with the value, using exact
        // case-sensitive Equals, and selects only the first item that matches. A value that
        // matches no item is ignored.
        if ((argument.StartsWith(AnalyticsPanel.Messages[873], StringComparison.OrdinalIgnoreCase))) {
          var value = argument.Substring(argument.IndexOf(AnalyticsPanel.Messages[157]) + 1);
          for (int i = 0; i < columnsListBox.Items.Count; i++) {
            string item = columnsListBox.Items[i].ToString();
            if ((item.Contains(AnalyticsPanel.Messages[0]))) {
              item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);
            }

            if (item.Equals(value)) {
              selectedColumnIndices.Add(i);
              break;
            }
          }

          continue;
        }

        // Matches the letter form by requiring the item to start with the value followed by the
        // separator. For example, "C" matches "C"+separator+header but does not match
        // "CA"+separator+header.
        if ((argument.StartsWith(AnalyticsPanel.Messages[767], StringComparison.OrdinalIgnoreCase))) {
          var value = argument.Substring(argument.IndexOf(AnalyticsPanel.Messages[157]) + 1);
          for (int i = 0; i < columnsListBox.Items.Count; i++) {
            string item = columnsListBox.Items[i].ToString();
            if (item.StartsWith(value + AnalyticsPanel.Messages[0])) {
              selectedColumnIndices.Add(i);
              break;
            }
          }

          continue;
        }

        // Selection happens only here. If the arguments have no closing marker, nothing is
        // selected, and any column arguments that come after it are matched but never selected.
        if ((argument.StartsWith(AnalyticsPanel.Messages[1197], StringComparison.OrdinalIgnoreCase))) {
          foreach (int i in selectedColumnIndices) {
            columnsListBox.SetSelected(i, true);
          }
        }
      }

      functionArgs = new List<string>();
    } /* ApplyArguments */

    /// <summary>
    /// Reads the ColumnParser stored under raldaDex.CacheKey and calls Reset after GetColumns. The
    /// loop looks up columns[i] for i from 0 to Count-1, so the dictionary keys must be exactly 0
    /// to Count-1, or the lookup throws KeyNotFoundException.
    /// </summary>
    private void LoadColumns() {
      ColumnParser parser = ((ConfigParser)config).Entries[raldaDex.CacheKey];
      Dictionary<int, string> columns;
      columnsListBox.Items.Clear();
      columns = parser.GetColumns();
      parser.Reset();
      for (int i = 0; i < columns.Count; i++) {
        columnsListBox.Items.Add(raldaDex.ColumnLetter(i) + AnalyticsPanel.Messages[0] + columns[i]);
      }

      selectedColumnIndices.Clear();
    } /* LoadColumns */

    /// <summary>
    /// Owner-draws each item. A selected item is drawn with a yellow background by clearing its
    /// Selected flag and supplying yellow as the back color. HorizontalExtent is raised to the
    /// widest text measured so far, so the horizontal scrollbar can reach long headers.
    /// </summary>
    private void OnColumnsDrawItem(object sender, DrawItemEventArgs e) {
      string text, left, right;
      int width, separator;
      Size size;
      System.Drawing.Rectangle bounds;
      if (e.Index >= 0) {
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
          e = new DrawItemEventArgs(e.Graphics,
                e.Font,
                e.Bounds,
                e.Index,
                e.State ^ DrawItemState.Selected,
                e.ForeColor,
                Color.Yellow);
        }

        e.DrawBackground();

        text = columnsListBox.Items[e.Index].ToString();
        size = TextRenderer.MeasureText(text, columnsListBox.Font);
        width = size.Width;
        if (width > columnsListBox.HorizontalExtent) {
          columnsListBox.HorizontalExtent = width;
        }

        separator = text.IndexOf(AnalyticsPanel.Messages[0]);
        // Splits the item only when the separator is found after the first character and before
        // the last one. Otherwise the whole text is drawn in black.
        if (separator > 0 && separator < text.Length - 1) {
          left = text.Substring(0, separator);
          right = text.Substring(separator + 1);
          e.Graphics.DrawString(left,
            e.Font,
            condenseCheckBox.Checked ? Brushes.LimeGreen : Brushes.Black,
            e.Bounds,
            StringFormat.GenericDefault);
          bounds = e.Bounds;
          // The right half starts at the measured width of the left half plus the separator, so
          // the separator itself is never drawn.
          bounds.X += (int)e.Graphics.MeasureString(left + AnalyticsPanel.Messages[0], e.Font).Width;
          e.Graphics.DrawString(right,
            e.Font,
            condenseCheckBox.Checked ? Brushes.Black : Brushes.LimeGreen,
            bounds,
            StringFormat.GenericDefault);
        }
        else {
          e.Graphics.DrawString(text,
                    e.Font,
                    Brushes.Black,
                    e.Bounds,
                    StringFormat.GenericDefault);
        }

        e.DrawFocusRectangle();
      }
    } /* OnColumnsDrawItem */

    private void OnColumnsSelectedIndexChanged(object sender, EventArgs e) {

    } /* OnColumnsSelectedIndexChanged */

    /// <summary>
    /// Selecting items one by one works because the list box uses MultiExtended selection. In a
    /// single-selection mode, only the last item would stay selected.
    /// </summary>
    private void SelectAllColumns(object sender, EventArgs e) {
      int i = 0;
      while (i < columnsListBox.Items.Count) {
        columnsListBox.SetSelected(i, true);
        i++;
      } /* while */
    } /* SelectAllColumns */

    private void ClearColumnSelection(object sender, EventArgs e) {
      columnsListBox.SelectedItems.Clear();
    } /* ClearColumnSelection */

    /// <summary>
    /// The item colors depend on this box, so the list must be repainted here. Without the refresh,
    /// the old colors would remain until the next repaint.
    /// </summary>
    private void OnCondenseCheckedChanged(object sender, EventArgs e) {
      columnsListBox.Refresh();
    } /* OnCondenseCheckedChanged */

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          ((IDisposable)components).Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer layout; all names and captions come from the Messages table. AcceptButton makes
    /// Enter go through OnButtonClick like the OK button. Because cancelButton has DialogResult set
    /// to Cancel, Escape closes a modal dialog with that result.
    /// </summary>
    private void InitializeComponent() {
      settingsTabPage = new System.Windows.Forms.TabPage();
      partitionedCheckBox = new System.Windows.Forms.CheckBox();
      condenseCheckBox = new System.Windows.Forms.CheckBox();
      rankPanel = new System.Windows.Forms.Panel();
      fullRadioButton = new System.Windows.Forms.RadioButton();
      topRadioButton = new System.Windows.Forms.RadioButton();
      secondaryLabel = new System.Windows.Forms.Label();
      tertiaryLabel = new System.Windows.Forms.Label();
      primaryLabel = new System.Windows.Forms.Label();
      primaryComboBox = new System.Windows.Forms.ComboBox();
      tertiaryComboBox = new System.Windows.Forms.ComboBox();
      secondaryComboBox = new System.Windows.Forms.ComboBox();
      resetColorsCheckBox = new System.Windows.Forms.CheckBox();
      interEventCheckBox = new System.Windows.Forms.CheckBox();
      optionsLabel = new System.Windows.Forms.Label();
      rankLabel = new System.Windows.Forms.Label();
      defaultStyleRadioButton = new System.Windows.Forms.RadioButton();
      customStyleRadioButton = new System.Windows.Forms.RadioButton();
      alternateStyleRadioButton = new System.Windows.Forms.RadioButton();
      styleLabel = new System.Windows.Forms.Label();
      descriptionLabel = new System.Windows.Forms.Label();
      columnsListBox = new System.Windows.Forms.ListBox();
      columnsLabel = new System.Windows.Forms.Label();
      okButton = new System.Windows.Forms.Button();
      statusButton = new System.Windows.Forms.Button();
      cancelButton = new System.Windows.Forms.Button();
      headerPanel = new System.Windows.Forms.Panel();
      noteLabel = new System.Windows.Forms.Label();
      titleLabel = new System.Windows.Forms.Label();
      tabControl = new System.Windows.Forms.TabControl();
      settingsTabPage.SuspendLayout();
      rankPanel.SuspendLayout();
      headerPanel.SuspendLayout();
      tabControl.SuspendLayout();
      this.SuspendLayout();
      // 
      // settingsTabPage
      // 
      settingsTabPage.Controls.Add(partitionedCheckBox);
      settingsTabPage.Controls.Add(condenseCheckBox);
      settingsTabPage.Controls.Add(rankPanel);
      settingsTabPage.Controls.Add(secondaryLabel);
      settingsTabPage.Controls.Add(tertiaryLabel);
      settingsTabPage.Controls.Add(primaryLabel);
      settingsTabPage.Controls.Add(primaryComboBox);
      settingsTabPage.Controls.Add(tertiaryComboBox);
      settingsTabPage.Controls.Add(secondaryComboBox);
      settingsTabPage.Controls.Add(resetColorsCheckBox);
      settingsTabPage.Controls.Add(interEventCheckBox);
      settingsTabPage.Controls.Add(optionsLabel);
      settingsTabPage.Controls.Add(rankLabel);
      settingsTabPage.Controls.Add(defaultStyleRadioButton);
      settingsTabPage.Controls.Add(customStyleRadioButton);
      settingsTabPage.Controls.Add(alternateStyleRadioButton);
      settingsTabPage.Controls.Add(styleLabel);
      settingsTabPage.Controls.Add(descriptionLabel);
      settingsTabPage.Controls.Add(columnsListBox);
      settingsTabPage.Controls.Add(columnsLabel);
      settingsTabPage.Controls.Add(okButton);
      settingsTabPage.Controls.Add(statusButton);
      settingsTabPage.Controls.Add(cancelButton);
      settingsTabPage.Controls.Add(headerPanel);
      settingsTabPage.ForeColor = System.Drawing.Color.Silver;
      settingsTabPage.Location = new System.Drawing.Point(4, 4);
      settingsTabPage.Name = AnalyticsPanel.Messages[733];
      settingsTabPage.Padding = new System.Windows.Forms.Padding(3);
      settingsTabPage.Size = new System.Drawing.Size(576, 416);
      settingsTabPage.TabIndex = 99;
      settingsTabPage.Text = AnalyticsPanel.Messages[733];
      settingsTabPage.UseVisualStyleBackColor = true;
      // 
      // partitionedCheckBox
      // 
      partitionedCheckBox.AutoSize = true;
      partitionedCheckBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      partitionedCheckBox.ForeColor = System.Drawing.Color.Black;
      partitionedCheckBox.Location = new System.Drawing.Point(224, 315);
      partitionedCheckBox.Name = AnalyticsPanel.Messages[1198];
      partitionedCheckBox.Size = new System.Drawing.Size(135, 20);
      partitionedCheckBox.TabIndex = 121;
      partitionedCheckBox.Text = AnalyticsPanel.Messages[1199];
      partitionedCheckBox.UseVisualStyleBackColor = true;
      // 
      // condenseCheckBox
      // 
      condenseCheckBox.AutoSize = true;
      condenseCheckBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      condenseCheckBox.ForeColor = System.Drawing.Color.Black;
      condenseCheckBox.Location = new System.Drawing.Point(480, 119);
      condenseCheckBox.Name = AnalyticsPanel.Messages[918];
      condenseCheckBox.Size = new System.Drawing.Size(83, 20);
      condenseCheckBox.TabIndex = 120;
      condenseCheckBox.Text = AnalyticsPanel.Messages[791];
      condenseCheckBox.UseVisualStyleBackColor = true;
      condenseCheckBox.CheckedChanged += new System.EventHandler(this.OnCondenseCheckedChanged);
      // 
      // rankPanel
      // 
      rankPanel.Controls.Add(fullRadioButton);
      rankPanel.Controls.Add(topRadioButton);
      rankPanel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      rankPanel.Location = new System.Drawing.Point(224, 142);
      rankPanel.Name = AnalyticsPanel.Messages[948];
      rankPanel.Size = new System.Drawing.Size(84, 69);
      rankPanel.TabIndex = 119;
      // 
      // fullRadioButton
      // 
      fullRadioButton.AutoSize = true;
      fullRadioButton.ForeColor = System.Drawing.Color.Black;
      fullRadioButton.Location = new System.Drawing.Point(3, 34);
      fullRadioButton.Name = AnalyticsPanel.Messages[1200];
      fullRadioButton.Size = new System.Drawing.Size(78, 20);
      fullRadioButton.TabIndex = 37;
      fullRadioButton.Text = AnalyticsPanel.Messages[1201];
      fullRadioButton.UseVisualStyleBackColor = true;
      // 
      // topRadioButton
      // 
      topRadioButton.AutoSize = true;
      topRadioButton.Checked = true;
      topRadioButton.ForeColor = System.Drawing.Color.Black;
      topRadioButton.Location = new System.Drawing.Point(3, 9);
      topRadioButton.Name = AnalyticsPanel.Messages[1202];
      topRadioButton.Size = new System.Drawing.Size(58, 20);
      topRadioButton.TabIndex = 35;
      topRadioButton.TabStop = true;
      topRadioButton.Text = AnalyticsPanel.Messages[152];
      topRadioButton.UseVisualStyleBackColor = true;
      // 
      // secondaryLabel
      // 
      secondaryLabel.AutoSize = true;
      secondaryLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      secondaryLabel.ForeColor = System.Drawing.Color.Black;
      secondaryLabel.Location = new System.Drawing.Point(20, 275);
      secondaryLabel.Name = AnalyticsPanel.Messages[743];
      secondaryLabel.Size = new System.Drawing.Size(56, 16);
      secondaryLabel.TabIndex = 116;
      secondaryLabel.Text = AnalyticsPanel.Messages[470];
      // 
      // tertiaryLabel
      // 
      tertiaryLabel.AutoSize = true;
      tertiaryLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      tertiaryLabel.ForeColor = System.Drawing.Color.Black;
      tertiaryLabel.Location = new System.Drawing.Point(20, 306);
      tertiaryLabel.Name = AnalyticsPanel.Messages[795];
      tertiaryLabel.Size = new System.Drawing.Size(37, 16);
      tertiaryLabel.TabIndex = 117;
      tertiaryLabel.Text = AnalyticsPanel.Messages[1021];
      // 
      // primaryLabel
      // 
      primaryLabel.AutoSize = true;
      primaryLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      primaryLabel.ForeColor = System.Drawing.Color.Black;
      primaryLabel.Location = new System.Drawing.Point(20, 246);
      primaryLabel.Name = AnalyticsPanel.Messages[779];
      primaryLabel.Size = new System.Drawing.Size(34, 16);
      primaryLabel.TabIndex = 118;
      primaryLabel.Text = AnalyticsPanel.Messages[469];
      // 
      // primaryComboBox
      // 
      primaryComboBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      primaryComboBox.ForeColor = System.Drawing.Color.Black;
      primaryComboBox.FormattingEnabled = true;
      primaryComboBox.Items.AddRange(new object[] {
            AnalyticsPanel.Messages[267],
            AnalyticsPanel.Messages[268],
            AnalyticsPanel.Messages[411],
            AnalyticsPanel.Messages[416],
            AnalyticsPanel.Messages[417],
            AnalyticsPanel.Messages[1022]});
      primaryComboBox.Location = new System.Drawing.Point(79, 243);
      primaryComboBox.Name = AnalyticsPanel.Messages[1023];
      primaryComboBox.Size = new System.Drawing.Size(128, 24);
      primaryComboBox.TabIndex = 113;
      primaryComboBox.Text = AnalyticsPanel.Messages[1022];
      // 
      // tertiaryComboBox
      // 
      tertiaryComboBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      tertiaryComboBox.ForeColor = System.Drawing.Color.Black;
      tertiaryComboBox.FormattingEnabled = true;
      tertiaryComboBox.Items.AddRange(new object[] {
            AnalyticsPanel.Messages[267],
            AnalyticsPanel.Messages[268],
            AnalyticsPanel.Messages[411],
            AnalyticsPanel.Messages[425],
            AnalyticsPanel.Messages[426]});
      tertiaryComboBox.Location = new System.Drawing.Point(79, 303);
      tertiaryComboBox.Name = AnalyticsPanel.Messages[1024];
      tertiaryComboBox.Size = new System.Drawing.Size(128, 24);
      tertiaryComboBox.TabIndex = 114;
      tertiaryComboBox.Text = AnalyticsPanel.Messages[426];
      // 
      // secondaryComboBox
      // 
      secondaryComboBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      secondaryComboBox.ForeColor = System.Drawing.Color.Black;
      secondaryComboBox.FormattingEnabled = true;
      secondaryComboBox.Items.AddRange(new object[] {
            AnalyticsPanel.Messages[267],
            AnalyticsPanel.Messages[268],
            AnalyticsPanel.Messages[418],
            AnalyticsPanel.Messages[419],
            AnalyticsPanel.Messages[420],
            AnalyticsPanel.Messages[421],
            AnalyticsPanel.Messages[422],
            AnalyticsPanel.Messages[423],
            AnalyticsPanel.Messages[424]});
      secondaryComboBox.Location = new System.Drawing.Point(79, 272);
      secondaryComboBox.Name = AnalyticsPanel.Messages[1026];
      secondaryComboBox.Size = new System.Drawing.Size(128, 24);
      secondaryComboBox.TabIndex = 115;
      secondaryComboBox.Text = AnalyticsPanel.Messages[418];
      // 
      // resetColorsCheckBox
      // 
      resetColorsCheckBox.AutoSize = true;
      resetColorsCheckBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      resetColorsCheckBox.ForeColor = System.Drawing.Color.Black;
      resetColorsCheckBox.Location = new System.Drawing.Point(224, 289);
      resetColorsCheckBox.Name = AnalyticsPanel.Messages[1013];
      resetColorsCheckBox.Size = new System.Drawing.Size(113, 20);
      resetColorsCheckBox.TabIndex = 111;
      resetColorsCheckBox.Text = AnalyticsPanel.Messages[1014];
      resetColorsCheckBox.UseVisualStyleBackColor = true;
      // 
      // interEventCheckBox
      // 
      interEventCheckBox.AutoSize = true;
      interEventCheckBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      interEventCheckBox.ForeColor = System.Drawing.Color.Black;
      interEventCheckBox.Location = new System.Drawing.Point(224, 264);
      interEventCheckBox.Name = AnalyticsPanel.Messages[1015];
      interEventCheckBox.Size = new System.Drawing.Size(98, 20);
      interEventCheckBox.TabIndex = 112;
      interEventCheckBox.Text = AnalyticsPanel.Messages[1016];
      interEventCheckBox.UseVisualStyleBackColor = true;
      // 
      // optionsLabel
      // 
      optionsLabel.AutoSize = true;
      optionsLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
      optionsLabel.ForeColor = System.Drawing.Color.Black;
      optionsLabel.Location = new System.Drawing.Point(224, 245);
      optionsLabel.Margin = new System.Windows.Forms.Padding(3, 20, 3, 0);
      optionsLabel.Name = AnalyticsPanel.Messages[784];
      optionsLabel.Size = new System.Drawing.Size(61, 16);
      optionsLabel.TabIndex = 109;
      optionsLabel.Text = AnalyticsPanel.Messages[1203];
      // 
      // rankLabel
      // 
      rankLabel.AutoSize = true;
      rankLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
      rankLabel.ForeColor = System.Drawing.Color.Black;
      rankLabel.Location = new System.Drawing.Point(221, 123);
      rankLabel.Margin = new System.Windows.Forms.Padding(3, 30, 3, 0);
      rankLabel.Name = AnalyticsPanel.Messages[774];
      rankLabel.Size = new System.Drawing.Size(60, 16);
      rankLabel.TabIndex = 110;
      rankLabel.Text = AnalyticsPanel.Messages[1204];
      // 
      // defaultStyleRadioButton
      // 
      defaultStyleRadioButton.AutoSize = true;
      defaultStyleRadioButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      defaultStyleRadioButton.ForeColor = System.Drawing.Color.Black;
      defaultStyleRadioButton.Location = new System.Drawing.Point(21, 176);
      defaultStyleRadioButton.Name = AnalyticsPanel.Messages[1205];
      defaultStyleRadioButton.Size = new System.Drawing.Size(95, 20);
      defaultStyleRadioButton.TabIndex = 108;
      defaultStyleRadioButton.TabStop = true;
      defaultStyleRadioButton.Text = AnalyticsPanel.Messages[1206];
      defaultStyleRadioButton.UseVisualStyleBackColor = true;
      // 
      // customStyleRadioButton
      // 
      customStyleRadioButton.Checked = true;
      customStyleRadioButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      customStyleRadioButton.ForeColor = System.Drawing.Color.Black;
      customStyleRadioButton.Location = new System.Drawing.Point(21, 201);
      customStyleRadioButton.Name = AnalyticsPanel.Messages[1207];
      customStyleRadioButton.Size = new System.Drawing.Size(164, 36);
      customStyleRadioButton.TabIndex = 107;
      customStyleRadioButton.TabStop = true;
      customStyleRadioButton.Text = AnalyticsPanel.Messages[1208];
      customStyleRadioButton.UseVisualStyleBackColor = true;
      // 
      // alternateStyleRadioButton
      // 
      alternateStyleRadioButton.AutoSize = true;
      alternateStyleRadioButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      alternateStyleRadioButton.ForeColor = System.Drawing.Color.Black;
      alternateStyleRadioButton.Location = new System.Drawing.Point(21, 151);
      alternateStyleRadioButton.Name = AnalyticsPanel.Messages[1209];
      alternateStyleRadioButton.Size = new System.Drawing.Size(75, 20);
      alternateStyleRadioButton.TabIndex = 106;
      alternateStyleRadioButton.TabStop = true;
      alternateStyleRadioButton.Text = AnalyticsPanel.Messages[1210];
      alternateStyleRadioButton.UseVisualStyleBackColor = true;
      // 
      // styleLabel
      // 
      styleLabel.AutoSize = true;
      styleLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
      styleLabel.ForeColor = System.Drawing.Color.Black;
      styleLabel.Location = new System.Drawing.Point(20, 123);
      styleLabel.Name = AnalyticsPanel.Messages[713];
      styleLabel.Size = new System.Drawing.Size(82, 16);
      styleLabel.TabIndex = 105;
      styleLabel.Text = AnalyticsPanel.Messages[7];
      // 
      // descriptionLabel
      // 
      descriptionLabel.BackColor = System.Drawing.Color.Transparent;
      descriptionLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      descriptionLabel.ForeColor = System.Drawing.Color.ForestGreen;
      descriptionLabel.Location = new System.Drawing.Point(20, 68);
      descriptionLabel.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
      descriptionLabel.Name = AnalyticsPanel.Messages[734];
      descriptionLabel.Size = new System.Drawing.Size(536, 34);
      descriptionLabel.TabIndex = 104;
      descriptionLabel.Text = string.Concat(AnalyticsPanel.Messages[1211], AnalyticsPanel.Messages[1212], AnalyticsPanel.Messages[1213]);
      // 
      // columnsListBox
      // 
      columnsListBox.BackColor = System.Drawing.Color.White;
      columnsListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      columnsListBox.FormattingEnabled = true;
      columnsListBox.HorizontalScrollbar = true;
      columnsListBox.ItemHeight = 16;
      columnsListBox.Location = new System.Drawing.Point(362, 142);
      columnsListBox.Name = AnalyticsPanel.Messages[717];
      columnsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      columnsListBox.Size = new System.Drawing.Size(194, 228);
      columnsListBox.TabIndex = 28;
      columnsListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnColumnsDrawItem);
      columnsListBox.SelectedIndexChanged += new System.EventHandler(this.OnColumnsSelectedIndexChanged);
      // 
      // columnsLabel
      // 
      columnsLabel.AutoSize = true;
      columnsLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
      columnsLabel.ForeColor = System.Drawing.Color.Black;
      columnsLabel.Location = new System.Drawing.Point(359, 120);
      columnsLabel.Name = AnalyticsPanel.Messages[711];
      columnsLabel.Size = new System.Drawing.Size(115, 16);
      columnsLabel.TabIndex = 24;
      columnsLabel.Text = AnalyticsPanel.Messages[826];
      // 
      // okButton
      // 
      okButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      okButton.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      okButton.Location = new System.Drawing.Point(493, 387);
      okButton.Name = AnalyticsPanel.Messages[914];
      okButton.Size = new System.Drawing.Size(75, 23);
      okButton.TabIndex = 7;
      okButton.Tag = AnalyticsPanel.Messages[726];
      okButton.Text = AnalyticsPanel.Messages[726];
      okButton.UseVisualStyleBackColor = false;
      okButton.Click += new System.EventHandler(this.OnButtonClick);
      // 
      // statusButton
      // 
      statusButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      statusButton.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      statusButton.Location = new System.Drawing.Point(6, 387);
      statusButton.Name = AnalyticsPanel.Messages[745];
      statusButton.Size = new System.Drawing.Size(75, 23);
      statusButton.TabIndex = 6;
      statusButton.Tag = AnalyticsPanel.Messages[724];
      statusButton.Text = AnalyticsPanel.Messages[724];
      statusButton.UseVisualStyleBackColor = false;
      statusButton.Click += new System.EventHandler(this.OnButtonClick);
      // 
      // cancelButton
      // 
      cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      cancelButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      cancelButton.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      cancelButton.Location = new System.Drawing.Point(331, 387);
      cancelButton.Name = AnalyticsPanel.Messages[915];
      cancelButton.Size = new System.Drawing.Size(75, 23);
      cancelButton.TabIndex = 5;
      cancelButton.Tag = AnalyticsPanel.Messages[709];
      cancelButton.Text = AnalyticsPanel.Messages[709];
      cancelButton.UseVisualStyleBackColor = false;
      cancelButton.Click += new System.EventHandler(this.OnButtonClick);
      // 
      // headerPanel
      // 
      headerPanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
      headerPanel.Controls.Add(noteLabel);
      headerPanel.Controls.Add(titleLabel);
      headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
      headerPanel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      headerPanel.Location = new System.Drawing.Point(3, 3);
      headerPanel.Margin = new System.Windows.Forms.Padding(0);
      headerPanel.Name = AnalyticsPanel.Messages[737];
      headerPanel.Padding = new System.Windows.Forms.Padding(10);
      headerPanel.Size = new System.Drawing.Size(570, 55);
      headerPanel.TabIndex = 103;
      // 
      // noteLabel
      // 
      noteLabel.BackColor = System.Drawing.Color.Transparent;
      noteLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      noteLabel.ForeColor = System.Drawing.Color.Black;
      noteLabel.Location = new System.Drawing.Point(146, 10);
      noteLabel.Margin = new System.Windows.Forms.Padding(0);
      noteLabel.Name = AnalyticsPanel.Messages[738];
      noteLabel.Size = new System.Drawing.Size(414, 34);
      noteLabel.TabIndex = 100;
      noteLabel.Text = AnalyticsPanel.Messages[1214] + AnalyticsPanel.Messages[1215];
      // 
      // titleLabel
      // 
      titleLabel.BackColor = System.Drawing.Color.Transparent;
      titleLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
      titleLabel.ForeColor = System.Drawing.Color.Black;
      titleLabel.Location = new System.Drawing.Point(1, 1);
      titleLabel.Margin = new System.Windows.Forms.Padding(10);
      titleLabel.Name = AnalyticsPanel.Messages[741];
      titleLabel.Size = new System.Drawing.Size(135, 53);
      titleLabel.TabIndex = 99;
      titleLabel.Text = AnalyticsPanel.Messages[7];
      titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // tabControl
      // 
      tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
      tabControl.Controls.Add(settingsTabPage);
      tabControl.Dock = System.Windows.Forms.DockStyle.Top;
      tabControl.Location = new System.Drawing.Point(0, 0);
      tabControl.Multiline = true;
      tabControl.Name = AnalyticsPanel.Messages[748];
      tabControl.SelectedIndex = 0;
      tabControl.Size = new System.Drawing.Size(584, 444);
      tabControl.TabIndex = 2;
      // 
      // ExportSettingsForm2
      // 
      this.AcceptButton = okButton;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.CancelButton = cancelButton;
      this.ClientSize = new System.Drawing.Size(584, 458);
      this.Controls.Add(tabControl);
      this.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.ForeColor = System.Drawing.Color.DimGray;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = AnalyticsPanel.Messages[1216];
      this.Text = AnalyticsPanel.Messages[750];
      settingsTabPage.ResumeLayout(false);
      settingsTabPage.PerformLayout();
      rankPanel.ResumeLayout(false);
      rankPanel.PerformLayout();
      headerPanel.ResumeLayout(false);
      tabControl.ResumeLayout(false);
      this.ResumeLayout(false);
    } /* InitializeComponent */
    #endregion

  } /* ExportSettingsForm2 */
} /* PririTia */
