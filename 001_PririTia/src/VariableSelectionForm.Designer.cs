using PririTia;
using System.Linq;

namespace PririTia {
   internal class VariableSelectionForm: System.Windows.Forms.Form {
      internal object app;
      private ConfigParser _config;
      private System.Collections.Generic.List<string> _function;
      private string _workbookName;
      private string _sheetName;
      private System.Collections.Generic.List<int> _selectedIndices;
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.TabPage _variablesPage;
      private System.Windows.Forms.Button _okButton;
      private System.Windows.Forms.Button _exportButton;
      private System.Windows.Forms.Button _cancelButton;
      private System.Windows.Forms.TabControl _tabControl;
      private System.Windows.Forms.ListBox _variableListBox;
      private System.Windows.Forms.CheckBox _optionCheckBox;
      private System.Windows.Forms.TextBox _secondTextBox;
      private System.Windows.Forms.TextBox _firstTextBox;
      private System.Windows.Forms.Label _descriptionLabel;
      private System.Windows.Forms.Panel _headerPanel;
      private System.Windows.Forms.Label _headerLabel;
      private System.Windows.Forms.Label _titleLabel;
      private System.Windows.Forms.Label _secondLabel;
      private System.Windows.Forms.Label _firstLabel;
      private System.Windows.Forms.Label _listLabel;
      private System.Windows.Forms.CheckBox _useNamesCheckBox;
      private System.Windows.Forms.Label _optionDetailLabel;
      private System.Windows.Forms.Label _optionDescriptionLabel;
      private System.Windows.Forms.RadioButton _option3RadioButton;
      private System.Windows.Forms.RadioButton _option2RadioButton;
      private System.Windows.Forms.RadioButton _option1RadioButton;
      internal VariableSelectionForm(ConfigParser config, System.Collections.Generic.List<string> arguments) {
         app = (Microsoft.Office.Interop.Excel.Application)ExcelDna.Integration.ExcelDnaUtil.Application;
         _selectedIndices = new System.Collections.Generic.List<int>();
         InitializeComponent();
         this.Height = 449;
         _workbookName = ((Microsoft.Office.Interop.Excel._Application)app).ActiveWorkbook.Name;
         _sheetName = (string)((Microsoft.Office.Interop.Excel._Application)app).ActiveSheet.GetType().InvokeMember(Runtime2.RuntimeNames.GetString(12366), System.Reflection.BindingFlags.GetProperty, null, ((Microsoft.Office.Interop.Excel._Application)app).ActiveSheet, new object[]{ });
         _config = config;
         LoadVariables();
         if (arguments != null) {
            LoadArguments(arguments);
         }
      }
      
      internal System.Collections.Generic.List<string> GetFunction() {
         return _function;
      }
      
      private void RangeButton_Click(System.Object sender, System.EventArgs e) {
         System.Collections.Generic.List<string> variables = _config._variables.Keys.ToList();
         RangePickerForm picker = new RangePickerForm(variables);
         picker.ShowDialog();
         if (picker.DialogResult != System.Windows.Forms.DialogResult.OK)
            return;
         string range = picker.SelectedRange();
         if (!string.IsNullOrEmpty(range)) {
            if (sender.GetType() == typeof(System.Windows.Forms.TextBox))
               ((System.Windows.Forms.TextBox)sender).Text = range;
         }
      }
      
      private void Button_Click(System.Object sender, System.EventArgs e) {
         string tag = ((System.Windows.Forms.Control)(sender)).Tag.ToString();
         if (tag.Equals(AnalyticsPanel.Messages[709])) {
            this.Close(); return; }
         if (tag.Equals(AnalyticsPanel.Messages[724])) {
            ExportRequest request = new ExportRequest(AnalyticsPanel.Messages[1587], (string)_config.ExportStatus);
            request.Show(); return; }
         if (tag.Equals(AnalyticsPanel.Messages[1047])) {
            _tabControl.SelectedTab = _variablesPage; return; }
         if (tag.Equals(AnalyticsPanel.Messages[726])) {
            BuildFunction(); }
      }
      
      private void BuildFunction() {
         _function = new System.Collections.Generic.List<string>();
         _function.Add(AnalyticsPanel.Messages[1588] + _firstTextBox.Text);
         if (_optionCheckBox.Checked == true && _option3RadioButton.Checked == false) {
            _function.Add(AnalyticsPanel.Messages[1001]);
         }
         if (_option1RadioButton.Checked == true) {
            _function.Add(AnalyticsPanel.Messages[1589]);
         } else if (_option2RadioButton.Checked == true) {
            _function.Add(AnalyticsPanel.Messages[1590]);
         } else if (_option3RadioButton.Checked == true) {
            _function.Add(AnalyticsPanel.Messages[1591]);
         }
         if (_useNamesCheckBox.Checked == false) {
            _function.Add(AnalyticsPanel.Messages[753]);
         }
         _function.Add(AnalyticsPanel.Messages[1592] + _firstTextBox.Text);
         _function.Add(AnalyticsPanel.Messages[1593] + _secondTextBox.Text);
         foreach (int index in _variableListBox.SelectedIndices) {
            string item = _variableListBox.Items[index].ToString();
            if (_useNamesCheckBox.Checked == true) {
               if (item.Contains(AnalyticsPanel.Messages[0])) {
                  item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);
               }
               _function.Add(AnalyticsPanel.Messages[873] + item);
            } else {
               if (item.Contains(AnalyticsPanel.Messages[0])) {
                  item = item.Substring(0, item.IndexOf(AnalyticsPanel.Messages[0]));
               }
               _function.Add(AnalyticsPanel.Messages[767] + item);
            }
         }
         _function.Add(AnalyticsPanel.Messages[1594]);
         this.DialogResult = System.Windows.Forms.DialogResult.OK;
      }
      
      private void LoadArguments(System.Collections.Generic.List<string> arguments) {
         _useNamesCheckBox.Checked = true;
         _selectedIndices = new System.Collections.Generic.List<int>();
         foreach (string argument in arguments) {
            if (argument.StartsWith(AnalyticsPanel.Messages[1001], System.StringComparison.OrdinalIgnoreCase)) {
               _optionCheckBox.Checked = true;
            } else if (argument.StartsWith(AnalyticsPanel.Messages[1589], System.StringComparison.OrdinalIgnoreCase)) {
               _option1RadioButton.Checked = true;
            } else if (argument.StartsWith(AnalyticsPanel.Messages[1590], System.StringComparison.OrdinalIgnoreCase)) {
               _option2RadioButton.Checked = true;
            } else if (argument.StartsWith(AnalyticsPanel.Messages[1591], System.StringComparison.OrdinalIgnoreCase)) {
               _option3RadioButton.Checked = true;
            } else if (argument.StartsWith(AnalyticsPanel.Messages[753], System.StringComparison.OrdinalIgnoreCase)) {
               _useNamesCheckBox.Checked = false;
            } else if (argument.StartsWith(AnalyticsPanel.Messages[1592], System.StringComparison.OrdinalIgnoreCase)) {
               string value = argument.Substring(argument.IndexOf(AnalyticsPanel.Messages[157]) + 1);
               _firstTextBox.Text = value;
            } else if (argument.StartsWith(AnalyticsPanel.Messages[1593], System.StringComparison.OrdinalIgnoreCase)) {
               string value = argument.Substring(argument.IndexOf(AnalyticsPanel.Messages[157]) + 1);
               _secondTextBox.Text = value;
            } else if (argument.StartsWith(AnalyticsPanel.Messages[873], System.StringComparison.OrdinalIgnoreCase)) {
               string name = argument.Substring(argument.IndexOf(AnalyticsPanel.Messages[157]) + 1);
               for (int i = 0; i < _variableListBox.Items.Count; i++) {
                  string item = _variableListBox.Items[i].ToString();
                  if (item.Contains(AnalyticsPanel.Messages[0])) {
                     item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);
                  }
                  if (item.Equals(name)) {
                     _selectedIndices.Add(i);
                     break;
                  }
               }
            } else if (argument.StartsWith(AnalyticsPanel.Messages[767], System.StringComparison.OrdinalIgnoreCase)) {
               string position = argument.Substring(argument.IndexOf(AnalyticsPanel.Messages[157]) + 1);
               for (int i = 0; i < _variableListBox.Items.Count; i++) {
                  string item = _variableListBox.Items[i].ToString();
                  if (item.StartsWith(string.Concat(position, AnalyticsPanel.Messages[0]))) {
                     _selectedIndices.Add(i);
                     break;
                  }
               }
            } else if (argument.StartsWith(AnalyticsPanel.Messages[65], System.StringComparison.OrdinalIgnoreCase)) {
               foreach (int i in _selectedIndices) {
                  _variableListBox.SetSelected(i, true);
               }
            }
         }
         _function = new System.Collections.Generic.List<string>();
      }
      
      private void LoadVariables() {
         ColumnParser parser = _config.Entries[raldaDex.CacheKey];
         _variableListBox.Items.Clear();
         System.Collections.Generic.Dictionary<int, string> columns = parser.GetColumns();
         parser.Reset();
         for (int i = 0; i < columns.Count; i++) {
            string item = raldaDex.GetCachedVariable(i) + AnalyticsPanel.Messages[0] + columns[i];
            _variableListBox.Items.Add(item);
         }
         _selectedIndices.Clear();
      }
      
      private void VariableList_DrawItem(System.Object sender, System.Windows.Forms.DrawItemEventArgs e) {
         if (e.Index < 0) {
            return;
         }
         if ((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected) {
            e = new System.Windows.Forms.DrawItemEventArgs(
               e.Graphics,
               e.Font,
               e.Bounds,
               e.Index,
               e.State ^ System.Windows.Forms.DrawItemState.Selected,
               e.ForeColor,
               System.Drawing.Color.Yellow);
         }
         e.DrawBackground();
         string text = _variableListBox.Items[e.Index].ToString();
         System.Drawing.Size size = System.Windows.Forms.TextRenderer.MeasureText(text, _variableListBox.Font);
         int width = size.Width;
         if (width > _variableListBox.HorizontalExtent) {
            _variableListBox.HorizontalExtent = width;
         }
         int separator = text.IndexOf(AnalyticsPanel.Messages[0]);
         if (separator > 0 && separator < text.Length - 1) {
            string position = text.Substring(0, separator);
            string name = text.Substring(separator + 1);
            e.Graphics.DrawString(
               position,
               e.Font,
               _useNamesCheckBox.Checked ?
                  System.Drawing.Brushes.LimeGreen
                  : System.Drawing.Brushes.Black,
               e.Bounds,
               System.Drawing.StringFormat.GenericDefault);
            System.Drawing.Rectangle bounds = e.Bounds;
            bounds.X = bounds.X + (int)e.Graphics.MeasureString(position + AnalyticsPanel.Messages[0], e.Font).Width;
            e.Graphics.DrawString(
               name,
               e.Font,
               _useNamesCheckBox.Checked ?
                  System.Drawing.Brushes.Black
                  : System.Drawing.Brushes.LimeGreen,
               bounds,
               System.Drawing.StringFormat.GenericDefault);
         } else {
            e.Graphics.DrawString(text,
               e.Font,
               System.Drawing.Brushes.Black,
               e.Bounds,
               System.Drawing.StringFormat.GenericDefault);
         }
         e.DrawFocusRectangle();
      }
      
      private void UseNames_CheckedChanged(System.Object sender, System.EventArgs e) {
         _variableListBox.Refresh();
      }
      
      private void Option1_CheckedChanged(System.Object sender, System.EventArgs e) {
         if (_option1RadioButton.Checked == true) {
            _optionDescriptionLabel.Text = AnalyticsPanel.Messages[1595];
            _optionDetailLabel.Text = AnalyticsPanel.Messages[1596];
            _optionCheckBox.Enabled = true;
         }
      }
      
      private void Option2_CheckedChanged(System.Object sender, System.EventArgs e) {
         if (_option2RadioButton.Checked == true) {
            _optionDescriptionLabel.Text = AnalyticsPanel.Messages[1597];
            _optionDetailLabel.Text = AnalyticsPanel.Messages[1598];
            _optionCheckBox.Enabled = true;
         }
      }
      
      private void Option3_CheckedChanged(System.Object sender, System.EventArgs e) {
         if (_option3RadioButton.Checked == true) {
            _optionDescriptionLabel.Text = AnalyticsPanel.Messages[1599];
            _optionDetailLabel.Text = AnalyticsPanel.Messages[1600];
            _optionCheckBox.Checked = false;
            _optionCheckBox.Enabled = false;
         }
      }
      
      protected override void Dispose(bool disposing) {
         if (disposing && components != null) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      
      private void InitializeComponent() {
         _variablesPage = new System.Windows.Forms.TabPage();
         _option3RadioButton = new System.Windows.Forms.RadioButton();
         _option2RadioButton = new System.Windows.Forms.RadioButton();
         _option1RadioButton = new System.Windows.Forms.RadioButton();
         _useNamesCheckBox = new System.Windows.Forms.CheckBox();
         _listLabel = new System.Windows.Forms.Label();
         _descriptionLabel = new System.Windows.Forms.Label();
         _optionDescriptionLabel = new System.Windows.Forms.Label();
         _optionDetailLabel = new System.Windows.Forms.Label();
         _optionCheckBox = new System.Windows.Forms.CheckBox();
         _secondTextBox = new System.Windows.Forms.TextBox();
         _firstTextBox = new System.Windows.Forms.TextBox();
         _variableListBox = new System.Windows.Forms.ListBox();
         _secondLabel = new System.Windows.Forms.Label();
         _firstLabel = new System.Windows.Forms.Label();
         _okButton = new System.Windows.Forms.Button();
         _exportButton = new System.Windows.Forms.Button();
         _cancelButton = new System.Windows.Forms.Button();
         _headerPanel = new System.Windows.Forms.Panel();
         _headerLabel = new System.Windows.Forms.Label();
         _titleLabel = new System.Windows.Forms.Label();
         _tabControl = new System.Windows.Forms.TabControl();
         _variablesPage.SuspendLayout();
         _headerPanel.SuspendLayout();
         _tabControl.SuspendLayout();
         this.SuspendLayout();
         //
         // variables page
         //
         _variablesPage.Controls.Add(_option3RadioButton);
         _variablesPage.Controls.Add(_option2RadioButton);
         _variablesPage.Controls.Add(_option1RadioButton);
         _variablesPage.Controls.Add(_useNamesCheckBox);
         _variablesPage.Controls.Add(_listLabel);
         _variablesPage.Controls.Add(_descriptionLabel);
         _variablesPage.Controls.Add(_optionDescriptionLabel);
         _variablesPage.Controls.Add(_optionDetailLabel);
         _variablesPage.Controls.Add(_optionCheckBox);
         _variablesPage.Controls.Add(_secondTextBox);
         _variablesPage.Controls.Add(_firstTextBox);
         _variablesPage.Controls.Add(_variableListBox);
         _variablesPage.Controls.Add(_secondLabel);
         _variablesPage.Controls.Add(_firstLabel);
         _variablesPage.Controls.Add(_okButton);
         _variablesPage.Controls.Add(_exportButton);
         _variablesPage.Controls.Add(_cancelButton);
         _variablesPage.Controls.Add(_headerPanel);
         _variablesPage.ForeColor = System.Drawing.Color.Silver;
         _variablesPage.Location = new System.Drawing.Point(4, 4);
         _variablesPage.Name = AnalyticsPanel.Messages[733];
         _variablesPage.Padding = new System.Windows.Forms.Padding(3);
         _variablesPage.Size = new System.Drawing.Size(576, 416);
         _variablesPage.TabIndex = 99;
         _variablesPage.Text = AnalyticsPanel.Messages[733];
         _variablesPage.UseVisualStyleBackColor = true;
         //
         // option 3
         //
         _option3RadioButton.AutoSize = true;
         _option3RadioButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _option3RadioButton.ForeColor = System.Drawing.Color.Black;
         _option3RadioButton.Location = new System.Drawing.Point(47, 318);
         _option3RadioButton.Name = AnalyticsPanel.Messages[816];
         _option3RadioButton.Size = new System.Drawing.Size(244, 20);
         _option3RadioButton.TabIndex = 110;
         _option3RadioButton.Text = AnalyticsPanel.Messages[1601];
         _option3RadioButton.UseVisualStyleBackColor = true;
         _option3RadioButton.CheckedChanged += new System.EventHandler(Option3_CheckedChanged);
         //
         // option 2
         //
         _option2RadioButton.AutoSize = true;
         _option2RadioButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _option2RadioButton.ForeColor = System.Drawing.Color.Black;
         _option2RadioButton.Location = new System.Drawing.Point(47, 293);
         _option2RadioButton.Name = AnalyticsPanel.Messages[818];
         _option2RadioButton.Size = new System.Drawing.Size(138, 20);
         _option2RadioButton.TabIndex = 109;
         _option2RadioButton.Text = AnalyticsPanel.Messages[1602];
         _option2RadioButton.UseVisualStyleBackColor = true;
         _option2RadioButton.CheckedChanged += new System.EventHandler(Option2_CheckedChanged);
         //
         // option 1
         //
         _option1RadioButton.AutoSize = true;
         _option1RadioButton.Checked = true;
         _option1RadioButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _option1RadioButton.ForeColor = System.Drawing.Color.Black;
         _option1RadioButton.Location = new System.Drawing.Point(47, 268);
         _option1RadioButton.Name = AnalyticsPanel.Messages[820];
         _option1RadioButton.Size = new System.Drawing.Size(201, 20);
         _option1RadioButton.TabIndex = 108;
         _option1RadioButton.TabStop = true;
         _option1RadioButton.Text = AnalyticsPanel.Messages[1603];
         _option1RadioButton.UseVisualStyleBackColor = true;
         _option1RadioButton.CheckedChanged += new System.EventHandler(Option1_CheckedChanged);
         //
         // use names
         //
         _useNamesCheckBox.AutoSize = true;
         _useNamesCheckBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _useNamesCheckBox.ForeColor = System.Drawing.Color.Black;
         _useNamesCheckBox.Location = new System.Drawing.Point(473, 122);
         _useNamesCheckBox.Name = AnalyticsPanel.Messages[918];
         _useNamesCheckBox.Size = new System.Drawing.Size(83, 20);
         _useNamesCheckBox.TabIndex = 106;
         _useNamesCheckBox.Text = AnalyticsPanel.Messages[791];
         _useNamesCheckBox.UseVisualStyleBackColor = true;
         _useNamesCheckBox.CheckedChanged += new System.EventHandler(UseNames_CheckedChanged);
         //
         // list label
         //
         _listLabel.AutoSize = true;
         _listLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _listLabel.ForeColor = System.Drawing.Color.Black;
         _listLabel.Location = new System.Drawing.Point(366, 123);
         _listLabel.Name = AnalyticsPanel.Messages[784];
         _listLabel.Size = new System.Drawing.Size(101, 16);
         _listLabel.TabIndex = 105;
         _listLabel.Text = AnalyticsPanel.Messages[913];
         //
         // description
         //
         _descriptionLabel.BackColor = System.Drawing.Color.Transparent;
         _descriptionLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _descriptionLabel.ForeColor = System.Drawing.Color.ForestGreen;
         _descriptionLabel.Location = new System.Drawing.Point(20, 68);
         _descriptionLabel.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
         _descriptionLabel.Name = AnalyticsPanel.Messages[734];
         _descriptionLabel.Size = new System.Drawing.Size(536, 34);
         _descriptionLabel.TabIndex = 104;
         _descriptionLabel.Text = AnalyticsPanel.Messages[1604] + AnalyticsPanel.Messages[1605] + AnalyticsPanel.Messages[1606];
         //
         // option description
         //
         _optionDescriptionLabel.AutoSize = true;
         _optionDescriptionLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _optionDescriptionLabel.ForeColor = System.Drawing.Color.ForestGreen;
         _optionDescriptionLabel.Location = new System.Drawing.Point(68, 169);
         _optionDescriptionLabel.Name = AnalyticsPanel.Messages[711];
         _optionDescriptionLabel.Size = new System.Drawing.Size(176, 16);
         _optionDescriptionLabel.TabIndex = 35;
         _optionDescriptionLabel.Text = AnalyticsPanel.Messages[1597];
         //
         // option detail
         //
         _optionDetailLabel.AutoSize = true;
         _optionDetailLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _optionDetailLabel.ForeColor = System.Drawing.Color.ForestGreen;
         _optionDetailLabel.Location = new System.Drawing.Point(68, 237);
         _optionDetailLabel.Name = AnalyticsPanel.Messages[1276];
         _optionDetailLabel.Size = new System.Drawing.Size(208, 16);
         _optionDetailLabel.TabIndex = 35;
         _optionDetailLabel.Text = AnalyticsPanel.Messages[1598];
         //
         // option check box
         //
         _optionCheckBox.AutoSize = true;
         _optionCheckBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _optionCheckBox.ForeColor = System.Drawing.Color.Black;
         _optionCheckBox.Location = new System.Drawing.Point(47, 353);
         _optionCheckBox.Name = AnalyticsPanel.Messages[792];
         _optionCheckBox.Size = new System.Drawing.Size(98, 20);
         _optionCheckBox.TabIndex = 33;
         _optionCheckBox.Text = AnalyticsPanel.Messages[1016];
         _optionCheckBox.UseVisualStyleBackColor = true;
         //
         // second text box
         //
         _secondTextBox.Location = new System.Drawing.Point(71, 213);
         _secondTextBox.Name = AnalyticsPanel.Messages[807];
         _secondTextBox.Size = new System.Drawing.Size(220, 21);
         _secondTextBox.TabIndex = 32;
         //
         // first text box
         //
         _firstTextBox.Location = new System.Drawing.Point(71, 145);
         _firstTextBox.Name = AnalyticsPanel.Messages[710];
         _firstTextBox.Size = new System.Drawing.Size(220, 21);
         _firstTextBox.TabIndex = 30;
         //
         // variable list
         //
         _variableListBox.BackColor = System.Drawing.Color.White;
         _variableListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         _variableListBox.FormattingEnabled = true;
         _variableListBox.HorizontalScrollbar = true;
         _variableListBox.ItemHeight = 16;
         _variableListBox.Location = new System.Drawing.Point(369, 142);
         _variableListBox.Name = AnalyticsPanel.Messages[717];
         _variableListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
         _variableListBox.Size = new System.Drawing.Size(185, 228);
         _variableListBox.TabIndex = 28;
         _variableListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(VariableList_DrawItem);
         //
         // second label
         //
         _secondLabel.AutoSize = true;
         _secondLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _secondLabel.ForeColor = System.Drawing.Color.Black;
         _secondLabel.Location = new System.Drawing.Point(39, 194);
         _secondLabel.Name = AnalyticsPanel.Messages[774];
         _secondLabel.Size = new System.Drawing.Size(105, 16);
         _secondLabel.TabIndex = 24;
         _secondLabel.Text = AnalyticsPanel.Messages[1607];
         //
         // first label
         //
         _firstLabel.AutoSize = true;
         _firstLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _firstLabel.ForeColor = System.Drawing.Color.Black;
         _firstLabel.Location = new System.Drawing.Point(39, 126);
         _firstLabel.Name = AnalyticsPanel.Messages[713];
         _firstLabel.Size = new System.Drawing.Size(76, 16);
         _firstLabel.TabIndex = 24;
         _firstLabel.Text = AnalyticsPanel.Messages[1608];
         //
         // ok button
         //
         _okButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _okButton.ForeColor = System.Drawing.Color.Black;
         _okButton.Location = new System.Drawing.Point(493, 387);
         _okButton.Name = AnalyticsPanel.Messages[914];
         _okButton.Size = new System.Drawing.Size(75, 23);
         _okButton.TabIndex = 0;
         _okButton.Tag = AnalyticsPanel.Messages[726];
         _okButton.Text = AnalyticsPanel.Messages[726];
         _okButton.UseVisualStyleBackColor = true;
         _okButton.Click += new System.EventHandler(Button_Click);
         //
         // export button
         //
         _exportButton.Enabled = false;
         _exportButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _exportButton.ForeColor = System.Drawing.Color.Black;
         _exportButton.Location = new System.Drawing.Point(8, 387);
         _exportButton.Name = AnalyticsPanel.Messages[1609];
         _exportButton.Size = new System.Drawing.Size(75, 23);
         _exportButton.TabIndex = 6;
         _exportButton.Tag = AnalyticsPanel.Messages[724];
         _exportButton.Text = AnalyticsPanel.Messages[724];
         _exportButton.UseVisualStyleBackColor = true;
         _exportButton.Click += new System.EventHandler(Button_Click);
         //
         // cancel button
         //
         _cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         _cancelButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _cancelButton.ForeColor = System.Drawing.Color.Black;
         _cancelButton.Location = new System.Drawing.Point(331, 387);
         _cancelButton.Name = AnalyticsPanel.Messages[915];
         _cancelButton.Size = new System.Drawing.Size(75, 23);
         _cancelButton.TabIndex = 5;
         _cancelButton.Tag = AnalyticsPanel.Messages[709];
         _cancelButton.Text = AnalyticsPanel.Messages[709];
         _cancelButton.UseVisualStyleBackColor = true;
         _cancelButton.Click += new System.EventHandler(Button_Click);
         //
         // header panel
         //
         _headerPanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
         _headerPanel.Controls.Add(_headerLabel);
         _headerPanel.Controls.Add(_titleLabel);
         _headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
         _headerPanel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _headerPanel.Location = new System.Drawing.Point(3, 3);
         _headerPanel.Margin = new System.Windows.Forms.Padding(0);
         _headerPanel.Name = AnalyticsPanel.Messages[737];
         _headerPanel.Padding = new System.Windows.Forms.Padding(10);
         _headerPanel.Size = new System.Drawing.Size(570, 55);
         _headerPanel.TabIndex = 103;
         //
         // header label
         //
         _headerLabel.BackColor = System.Drawing.Color.Transparent;
         _headerLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _headerLabel.ForeColor = System.Drawing.Color.Black;
         _headerLabel.Location = new System.Drawing.Point(146, 10);
         _headerLabel.Margin = new System.Windows.Forms.Padding(0);
         _headerLabel.Name = AnalyticsPanel.Messages[738];
         _headerLabel.Size = new System.Drawing.Size(414, 34);
         _headerLabel.TabIndex = 100;
         _headerLabel.Text = AnalyticsPanel.Messages[1610] + AnalyticsPanel.Messages[1611];
         //
         // title label
         //
         _titleLabel.BackColor = System.Drawing.Color.Transparent;
         _titleLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         _titleLabel.ForeColor = System.Drawing.Color.Black;
         _titleLabel.Location = new System.Drawing.Point(1, 1);
         _titleLabel.Margin = new System.Windows.Forms.Padding(10);
         _titleLabel.Name = AnalyticsPanel.Messages[741];
         _titleLabel.Size = new System.Drawing.Size(135, 53);
         _titleLabel.TabIndex = 99;
         _titleLabel.Text = AnalyticsPanel.Messages[17];
         _titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         //
         // tab control
         //
         _tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
         _tabControl.Controls.Add(_variablesPage);
         _tabControl.Dock = System.Windows.Forms.DockStyle.Top;
         _tabControl.Location = new System.Drawing.Point(0, 0);
         _tabControl.Multiline = true;
         _tabControl.Name = AnalyticsPanel.Messages[748];
         _tabControl.SelectedIndex = 0;
         _tabControl.Size = new System.Drawing.Size(584, 444);
         _tabControl.TabIndex = 2;
         //
         // form
         //
         this.AcceptButton = _okButton;
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.BackColor = System.Drawing.Color.White;
         this.CancelButton = _cancelButton;
         this.ClientSize = new System.Drawing.Size(584, 458);
         this.Controls.Add(_tabControl);
         this.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.ForeColor = System.Drawing.Color.DimGray;
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Margin = new System.Windows.Forms.Padding(4);
         this.Name = AnalyticsPanel.Messages[1612];
         this.Text = AnalyticsPanel.Messages[750];
         _variablesPage.ResumeLayout(false);
         _variablesPage.PerformLayout();
         _headerPanel.ResumeLayout(false);
         _tabControl.ResumeLayout(false);
         this.ResumeLayout(false);
      }
   }
}
