/*
 * Shows a dialog over the active Excel workbook that lists the column entries of one ConfigParser
 * entry and lets the user pick several of them, plus a mode and a scope. It turns those choices
 * into setting lines that the caller reads back through GetFunction. The constructor fills the
 * list through LoadSheetList and only then replays earlier lines through ApplySettings, because
 * that matching works only against items already loaded. OK runs CollectSettings, which writes the
 * lines and sets DialogResult.OK. The owner-drawn list colours each item's two halves according to
 * the checkbox.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ExcelDna.Integration;
using System.Xml.Linq;
using System.Drawing;

namespace PririTia
{
    /// <summary>
    /// Dialog for choosing the sheets and options used by a function
    /// </summary>
    internal class ExportForm3 : Form
    {
        /// <summary>
        /// Host application taken from Excel-DNA in the constructor; it is held as dynamic, so its
        /// members bind at run time.
        /// </summary>
        internal dynamic app;

        /// <summary>
        /// Source of the list entries and of the help text; it must be set before LoadSheetList
        /// runs, since that method reads it.
        /// </summary>
        private ConfigParser config;

        /// <summary>
        /// Null until CollectSettings or ApplySettings assigns it. ApplySettings leaves an empty
        /// list, so after Cancel GetFunction returns null when no earlier settings were given and
        /// an empty list when they were.
        /// </summary>
        private List<string> functionSettings;

        /// <summary>
        /// Captured once when the dialog opens, like sheetName below; neither follows later changes
        /// of the active workbook or sheet.
        /// </summary>
        private string workbookName;

        private string sheetName;

        /// <summary>
        /// Indices gathered by ApplySettings from item lines; they are selected in the list only
        /// when the closing marker line is reached.
        /// </summary>
        private List<int> selectedIndices;

        /// <summary>
        /// Start-up function
        /// </summary>
        /// <param name="parser"></param>
        /// <param name="previousSettings">Previous addin setting, if any</param>
        internal ExportForm3(ConfigParser parser, List<string> previousSettings)
        {
            app = (Excel.Application)ExcelDnaUtil.Application;

            selectedIndices = new List<int>();

            InitializeComponent();

            // Set after InitializeComponent because the designer assigns ClientSize there; an
            // earlier assignment would be overwritten.
            this.Height = 449;

            // With no workbook open, ActiveWorkbook is null and this dynamic call throws, so the
            // dialog needs an active workbook.
            workbookName = app.ActiveWorkbook.Name;
            sheetName = app.ActiveSheet.Name;

            config = parser;

            // Must follow the config assignment, which it reads, and precede ApplySettings, which
            // matches lines against the loaded items.
            LoadSheetList();

            if (previousSettings != null)
            {
                ApplySettings(previousSettings);
            }
        }

        /// <summary>
        /// Returns the shared list itself; read it after the dialog closes with OK to get the lines
        /// built by CollectSettings.
        /// </summary>
        internal List<string> GetFunction()
        {
            return functionSettings;
        }

        /// <summary>
        /// OK, Cancel and Help buttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, EventArgs e)
        {
            string tag;

            // Dispatch is by Tag text, which the designer sets to the same message as each
            // button's caption; the sender must have a non-null Tag.
            tag = ((Control)sender).Tag.ToString();
            if (tag.Equals(AnalyticsPanel.Messages[709]))
            {
                // The designer also gives this button DialogResult.Cancel and makes it the form's
                // CancelButton.
                this.Close();
                return;
            }
            else
            {
                if (tag.Equals(AnalyticsPanel.Messages[724]))
                {
                    // The help path leaves DialogResult unset, so the dialog stays open.
                    ExportRequest info = new ExportRequest(AnalyticsPanel.Messages[204], (string)config.ExportStatus);

                    info.Show();
                }
                else
                {
                    if (tag.Equals(AnalyticsPanel.Messages[726]))
                    {
                        CollectSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Build the setting lines from the current choices
        /// </summary>
        private void CollectSettings()
        {
            // The output order is fixed: a header line, a mode line, a scope line, an optional
            // marker when names are off, one line per selected item and a closing line. A radio
            // group with nothing checked writes no line.
            functionSettings = new List<string>();
            functionSettings.Add(AnalyticsPanel.Messages[1395]);

            if (modeRadioButton1.Checked)
            {
                functionSettings.Add(AnalyticsPanel.Messages[1396]);
            }
            else if (modeRadioButton2.Checked)
            {
                functionSettings.Add(AnalyticsPanel.Messages[1397]);
            }
            else if (modeRadioButton3.Checked)
            {
                functionSettings.Add(AnalyticsPanel.Messages[1398]);
            }
            else if (modeRadioButton4.Checked)
            {
                functionSettings.Add(AnalyticsPanel.Messages[1399]);
            }

            if (scopeRadioButton1.Checked)
            {
                functionSettings.Add(AnalyticsPanel.Messages[1400]);
            }
            else if (scopeRadioButton2.Checked)
            {
                functionSettings.Add(AnalyticsPanel.Messages[1401]);
            }

            // This marker is what makes ApplySettings turn the checkbox off on reload.
            if (!useNamesCheckBox.Checked)
            {
                functionSettings.Add(AnalyticsPanel.Messages[753]);
            }

            foreach (int index in sheetListBox.SelectedIndices)
            {
                string item = sheetListBox.Items[index].ToString();

                if (useNamesCheckBox.Checked)
                {
                    // Items are built as label + separator + name by LoadSheetList. With names on,
                    // the text after the first separator is kept; the +1 skips exactly one
                    // character.
                    if (item.Contains(AnalyticsPanel.Messages[0]))
                    {
                        item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);
                    }
                    functionSettings.Add(AnalyticsPanel.Messages[873] + item);
                }
                else
                {
                    // With names off, only the label before the first separator is kept;
                    // ApplySettings later finds it again by the prefix label + separator.
                    if (item.Contains(AnalyticsPanel.Messages[0]))
                    {
                        item = item.Substring(0, item.IndexOf(AnalyticsPanel.Messages[0]));
                    }
                    functionSettings.Add(AnalyticsPanel.Messages[767] + item);
                }
            }

            functionSettings.Add(AnalyticsPanel.Messages[1402]);

            // Setting DialogResult closes a modal dialog, so this has to stay the last step, after
            // the list is complete.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Initial display
        /// </summary>
        private void LoadSheetList()
        {
            ColumnParser parser;
            Dictionary<int, string> names;
            int index;
            string item;

            parser = config.Entries[raldaDex._554];

            sheetListBox.Items.Clear();

            names = parser.CopyColumnNames();
            parser.CopyColumnKinds();

            // The dictionary is read by position, so its keys must run from 0 to Count-1; a gap
            // throws KeyNotFoundException.
            for (index = 0; index < names.Count; index++)
            {
                // CollectSettings, ApplySettings and DrawItem all split on the first separator, so
                // a name that contains the separator stays whole in the name half.
                item = raldaDex._487(index) + AnalyticsPanel.Messages[0] + names[index];
                sheetListBox.Items.Add(item);
            }

            // Reloading drops any pending indices, which would otherwise point at the old items.
            selectedIndices.Clear();
        }

        private void SheetListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK is enabled only while at least one item is selected, and the designer starts it
            // disabled; selections made by ApplySettings through SetSelected raise this event too.
            if (sheetListBox.SelectedIndices.Count > 0)
            {
                okButton.Enabled = true;
            }
            else
            {
                okButton.Enabled = false;
            }
        }

        /// <summary>
        /// Import previous parameter setting
        /// </summary>
        /// <param name="settings"></param>
        private void ApplySettings(List<string> settings)
        {
            // Defaults are restored before parsing: names on and no pending indices. Only a marker
            // line turns names off.
            useNamesCheckBox.Checked = true;
            selectedIndices = new List<int>();
            foreach (string line in settings)
            {
                // Prefix checks ignore case. The value is the text after the first key separator;
                // if that separator is missing, IndexOf gives -1, the +1 makes 0, and the whole
                // line is compared.
                if (line.StartsWith(AnalyticsPanel.Messages[1403], StringComparison.OrdinalIgnoreCase))
                {
                    string mode = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    // Message entries 206, 204, 207 and 205 map to the first, second, third and
                    // fourth mode buttons; an unknown value keeps the designer default of the
                    // second button.
                    if (mode == AnalyticsPanel.Messages[206])
                    {
                        modeRadioButton1.Checked = true;
                    } else if (mode == AnalyticsPanel.Messages[204])
                    {
                        modeRadioButton2.Checked = true;
                    } else if (mode == AnalyticsPanel.Messages[207])
                    {
                        modeRadioButton3.Checked = true;
                    } else if (mode == AnalyticsPanel.Messages[205])
                    {
                        modeRadioButton4.Checked = true;
                    }
                } else if (line.StartsWith(AnalyticsPanel.Messages[755], StringComparison.OrdinalIgnoreCase))
                {
                    string scope = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    if (scope == AnalyticsPanel.Messages[1404])
                    {
                        scopeRadioButton1.Checked = true;
                    } else if (scope == AnalyticsPanel.Messages[1405])
                    {
                        scopeRadioButton2.Checked = true;
                    }
                } else if (line.StartsWith(AnalyticsPanel.Messages[753], StringComparison.OrdinalIgnoreCase))
                {
                    useNamesCheckBox.Checked = false;
                } else if (line.StartsWith(AnalyticsPanel.Messages[873], StringComparison.OrdinalIgnoreCase))
                {
                    // Each item is compared by the text after its first separator. The first equal
                    // item wins, and a name with no match is dropped without notice.
                    string name = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    for (int index = 0; index < sheetListBox.Items.Count; index++)
                    {
                        string item = sheetListBox.Items[index].ToString();
                        if (item.Contains(AnalyticsPanel.Messages[0]))
                        {
                            item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);
                        }
                        if (item.Equals(name))
                        {
                            selectedIndices.Add(index);
                            break;
                        }
                    }
                } else if (line.StartsWith(AnalyticsPanel.Messages[767], StringComparison.OrdinalIgnoreCase))
                {
                    // Appending the separator to the value keeps a shorter label from matching a
                    // longer label that starts with it.
                    string number = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    for (int index = 0; index < sheetListBox.Items.Count; index++)
                    {
                        string item = sheetListBox.Items[index].ToString();
                        if (item.StartsWith(number + AnalyticsPanel.Messages[0]))
                        {
                            selectedIndices.Add(index);
                            break;
                        }
                    }
                } else if (line.StartsWith(AnalyticsPanel.Messages[65], StringComparison.OrdinalIgnoreCase))
                {
                    // Selections are applied only at this marker, so item lines that come after it
                    // are collected but never shown; an index that appears twice is simply
                    // selected again.
                    foreach (int index in selectedIndices)
                    {
                        sheetListBox.SetSelected(index, true);
                    }
                }
            }

            // Once earlier settings are loaded this is an empty list rather than null;
            // CollectSettings replaces it on OK.
            functionSettings = new List<string>();
        }

        private void SheetListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An empty list can raise DrawItem with index -1, and then there is nothing to draw.
            if (e.Index < 0)
            {
                return;
            }

            // XOR clears the Selected bit here only because the test above proved it set. The
            // yellow back colour then makes DrawBackground paint yellow instead of the system
            // highlight.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^
                    DrawItemState.Selected, e.ForeColor,
                    Color.Yellow);
            }

            e.DrawBackground();

            string text = sheetListBox.Items[e.Index].ToString();

            Size textSize = TextRenderer.MeasureText(text, sheetListBox.Font);
            int width = textSize.Width;

            // The extent only grows, so the horizontal scrollbar covers the widest item drawn so
            // far and never shrinks after a reload.
            if (width > sheetListBox.HorizontalExtent)
            {
                sheetListBox.HorizontalExtent = width;
            }

            int separator = text.IndexOf(AnalyticsPanel.Messages[0]);

            // A split needs the separator after the first character and before the last. For a
            // 10-character text with the separator at 3, first is characters 0-2 and second is
            // 4-9; any other case draws the whole text in black.
            if (separator > 0 && separator < text.Length - 1)
            {
                string first = text.Substring(0, separator);
                string second = text.Substring(separator + 1);

                // With the checkbox on, the first half is lime green and the second black; with it
                // off, the colours swap.
                e.Graphics.DrawString(first, e.Font, useNamesCheckBox.Checked ? Brushes.LimeGreen : Brushes.Black, e.Bounds, StringFormat.GenericDefault);

                Rectangle secondBounds = e.Bounds;
                // The second half starts after the measured width of first plus separator, so the
                // separator shows only as a gap and is not drawn.
                secondBounds.X = secondBounds.X + (int)e.Graphics.MeasureString(first + AnalyticsPanel.Messages[0], e.Font).Width;

                e.Graphics.DrawString(second, e.Font, useNamesCheckBox.Checked ? Brushes.Black : Brushes.LimeGreen, secondBounds, StringFormat.GenericDefault);
            }
            else
            {
                e.Graphics.DrawString(text, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
            }

            e.DrawFocusRectangle();
        }

        private void UseNamesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Repaints the list so DrawItem re-colours the halves for the new checkbox state.
            sheetListBox.Refresh();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.settingsTabPage = new System.Windows.Forms.TabPage();
            this.useNamesCheckBox = new System.Windows.Forms.CheckBox();
            this.scopePanel = new System.Windows.Forms.Panel();
            this.scopeRadioButton2 = new System.Windows.Forms.RadioButton();
            this.scopeRadioButton1 = new System.Windows.Forms.RadioButton();
            this.sheetListLabel = new System.Windows.Forms.Label();
            this.modeRadioButton3 = new System.Windows.Forms.RadioButton();
            this.modeRadioButton2 = new System.Windows.Forms.RadioButton();
            this.modeRadioButton4 = new System.Windows.Forms.RadioButton();
            this.modeRadioButton1 = new System.Windows.Forms.RadioButton();
            this.sheetListBox = new System.Windows.Forms.ListBox();
            this.scopeLabel = new System.Windows.Forms.Label();
            this.modeLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.helpButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.headerTextLabel = new System.Windows.Forms.Label();
            this.headerTitleLabel = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.settingsTabPage.SuspendLayout();
            this.scopePanel.SuspendLayout();
            this.headerPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsTabPage
            // 
            this.settingsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.settingsTabPage.Controls.Add(this.useNamesCheckBox);
            this.settingsTabPage.Controls.Add(this.scopePanel);
            this.settingsTabPage.Controls.Add(this.sheetListLabel);
            this.settingsTabPage.Controls.Add(this.modeRadioButton3);
            this.settingsTabPage.Controls.Add(this.modeRadioButton2);
            this.settingsTabPage.Controls.Add(this.modeRadioButton4);
            this.settingsTabPage.Controls.Add(this.modeRadioButton1);
            this.settingsTabPage.Controls.Add(this.sheetListBox);
            this.settingsTabPage.Controls.Add(this.scopeLabel);
            this.settingsTabPage.Controls.Add(this.modeLabel);
            this.settingsTabPage.Controls.Add(this.descriptionLabel);
            this.settingsTabPage.Controls.Add(this.helpButton);
            this.settingsTabPage.Controls.Add(this.okButton);
            this.settingsTabPage.Controls.Add(this.cancelButton);
            this.settingsTabPage.Controls.Add(this.headerPanel);
            this.settingsTabPage.ForeColor = System.Drawing.Color.Silver;
            this.settingsTabPage.Location = new System.Drawing.Point(4, 4);
            this.settingsTabPage.Name = AnalyticsPanel.Messages[733];
            this.settingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.settingsTabPage.Size = new System.Drawing.Size(576, 416);
            this.settingsTabPage.TabIndex = 99;
            this.settingsTabPage.Text = AnalyticsPanel.Messages[733];
            this.settingsTabPage.UseVisualStyleBackColor = true;
            // 
            // useNamesCheckBox
            // 
            this.useNamesCheckBox.AutoSize = true;
            this.useNamesCheckBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.useNamesCheckBox.ForeColor = System.Drawing.Color.Black;
            this.useNamesCheckBox.Location = new System.Drawing.Point(471, 122);
            this.useNamesCheckBox.Name = AnalyticsPanel.Messages[918];
            this.useNamesCheckBox.Size = new System.Drawing.Size(83, 20);
            this.useNamesCheckBox.TabIndex = 114;
            this.useNamesCheckBox.Text = AnalyticsPanel.Messages[791];
            this.useNamesCheckBox.UseVisualStyleBackColor = true;
            this.useNamesCheckBox.CheckedChanged += new System.EventHandler(this.UseNamesCheckBox_CheckedChanged);
            // 
            // scopePanel
            // 
            this.scopePanel.Controls.Add(this.scopeRadioButton2);
            this.scopePanel.Controls.Add(this.scopeRadioButton1);
            this.scopePanel.Location = new System.Drawing.Point(48, 280);
            this.scopePanel.Name = AnalyticsPanel.Messages[688];
            this.scopePanel.Size = new System.Drawing.Size(247, 74);
            this.scopePanel.TabIndex = 113;
            // 
            // scopeRadioButton2
            // 
            this.scopeRadioButton2.AutoSize = true;
            this.scopeRadioButton2.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scopeRadioButton2.ForeColor = System.Drawing.Color.Black;
            this.scopeRadioButton2.Location = new System.Drawing.Point(37, 37);
            this.scopeRadioButton2.Name = AnalyticsPanel.Messages[925];
            this.scopeRadioButton2.Size = new System.Drawing.Size(186, 20);
            this.scopeRadioButton2.TabIndex = 0;
            this.scopeRadioButton2.Text = AnalyticsPanel.Messages[1406];
            this.scopeRadioButton2.UseVisualStyleBackColor = true;
            // 
            // scopeRadioButton1
            // 
            this.scopeRadioButton1.AutoSize = true;
            this.scopeRadioButton1.Checked = true;
            this.scopeRadioButton1.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scopeRadioButton1.ForeColor = System.Drawing.Color.Black;
            this.scopeRadioButton1.Location = new System.Drawing.Point(37, 12);
            this.scopeRadioButton1.Name = AnalyticsPanel.Messages[888];
            this.scopeRadioButton1.Size = new System.Drawing.Size(191, 20);
            this.scopeRadioButton1.TabIndex = 0;
            this.scopeRadioButton1.TabStop = true;
            this.scopeRadioButton1.Text = AnalyticsPanel.Messages[1407];
            this.scopeRadioButton1.UseVisualStyleBackColor = true;
            // 
            // sheetListLabel
            // 
            this.sheetListLabel.AutoSize = true;
            this.sheetListLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sheetListLabel.ForeColor = System.Drawing.Color.Black;
            this.sheetListLabel.Location = new System.Drawing.Point(366, 123);
            this.sheetListLabel.Name = AnalyticsPanel.Messages[711];
            this.sheetListLabel.Size = new System.Drawing.Size(101, 16);
            this.sheetListLabel.TabIndex = 34;
            this.sheetListLabel.Text = AnalyticsPanel.Messages[913];
            // 
            // modeRadioButton3
            // 
            this.modeRadioButton3.AutoSize = true;
            this.modeRadioButton3.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modeRadioButton3.ForeColor = System.Drawing.Color.Black;
            this.modeRadioButton3.Location = new System.Drawing.Point(85, 178);
            this.modeRadioButton3.Name = AnalyticsPanel.Messages[816];
            this.modeRadioButton3.Size = new System.Drawing.Size(86, 20);
            this.modeRadioButton3.TabIndex = 112;
            this.modeRadioButton3.Text = AnalyticsPanel.Messages[1408];
            this.modeRadioButton3.UseVisualStyleBackColor = true;
            // 
            // modeRadioButton2
            // 
            this.modeRadioButton2.AutoSize = true;
            this.modeRadioButton2.Checked = true;
            this.modeRadioButton2.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modeRadioButton2.ForeColor = System.Drawing.Color.Black;
            this.modeRadioButton2.Location = new System.Drawing.Point(85, 153);
            this.modeRadioButton2.Name = AnalyticsPanel.Messages[818];
            this.modeRadioButton2.Size = new System.Drawing.Size(58, 20);
            this.modeRadioButton2.TabIndex = 112;
            this.modeRadioButton2.TabStop = true;
            this.modeRadioButton2.Text = AnalyticsPanel.Messages[13];
            this.modeRadioButton2.UseVisualStyleBackColor = true;
            // 
            // modeRadioButton4
            // 
            this.modeRadioButton4.AutoSize = true;
            this.modeRadioButton4.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modeRadioButton4.ForeColor = System.Drawing.Color.Black;
            this.modeRadioButton4.Location = new System.Drawing.Point(85, 228);
            this.modeRadioButton4.Name = AnalyticsPanel.Messages[903];
            this.modeRadioButton4.Size = new System.Drawing.Size(72, 20);
            this.modeRadioButton4.TabIndex = 112;
            this.modeRadioButton4.Text = AnalyticsPanel.Messages[1409];
            this.modeRadioButton4.UseVisualStyleBackColor = true;
            // 
            // modeRadioButton1
            // 
            this.modeRadioButton1.AutoSize = true;
            this.modeRadioButton1.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modeRadioButton1.ForeColor = System.Drawing.Color.Black;
            this.modeRadioButton1.Location = new System.Drawing.Point(85, 203);
            this.modeRadioButton1.Name = AnalyticsPanel.Messages[820];
            this.modeRadioButton1.Size = new System.Drawing.Size(65, 20);
            this.modeRadioButton1.TabIndex = 112;
            this.modeRadioButton1.Text = AnalyticsPanel.Messages[1410];
            this.modeRadioButton1.UseVisualStyleBackColor = true;
            // 
            // sheetListBox
            // 
            this.sheetListBox.BackColor = System.Drawing.Color.White;
            this.sheetListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.sheetListBox.FormattingEnabled = true;
            this.sheetListBox.HorizontalScrollbar = true;
            this.sheetListBox.ItemHeight = 16;
            this.sheetListBox.Location = new System.Drawing.Point(369, 142);
            this.sheetListBox.Name = AnalyticsPanel.Messages[717];
            this.sheetListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.sheetListBox.Size = new System.Drawing.Size(185, 228);
            this.sheetListBox.TabIndex = 111;
            this.sheetListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.SheetListBox_DrawItem);
            this.sheetListBox.SelectedIndexChanged += new System.EventHandler(this.SheetListBox_SelectedIndexChanged);
            // 
            // scopeLabel
            // 
            this.scopeLabel.AutoSize = true;
            this.scopeLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scopeLabel.ForeColor = System.Drawing.Color.Black;
            this.scopeLabel.Location = new System.Drawing.Point(20, 261);
            this.scopeLabel.Name = AnalyticsPanel.Messages[784];
            this.scopeLabel.Size = new System.Drawing.Size(47, 16);
            this.scopeLabel.TabIndex = 110;
            this.scopeLabel.Text = AnalyticsPanel.Messages[1411];
            // 
            // modeLabel
            // 
            this.modeLabel.AutoSize = true;
            this.modeLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modeLabel.ForeColor = System.Drawing.Color.Black;
            this.modeLabel.Location = new System.Drawing.Point(20, 123);
            this.modeLabel.Name = AnalyticsPanel.Messages[713];
            this.modeLabel.Size = new System.Drawing.Size(153, 16);
            this.modeLabel.TabIndex = 110;
            this.modeLabel.Text = AnalyticsPanel.Messages[1412];
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.descriptionLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descriptionLabel.ForeColor = System.Drawing.Color.ForestGreen;
            this.descriptionLabel.Location = new System.Drawing.Point(20, 68);
            this.descriptionLabel.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
            this.descriptionLabel.Name = AnalyticsPanel.Messages[782];
            this.descriptionLabel.Size = new System.Drawing.Size(536, 34);
            this.descriptionLabel.TabIndex = 109;
            this.descriptionLabel.Text = AnalyticsPanel.Messages[1413] + AnalyticsPanel.Messages[1414];
            // 
            // helpButton
            // 
            this.helpButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpButton.ForeColor = System.Drawing.Color.Black;
            this.helpButton.Location = new System.Drawing.Point(8, 387);
            this.helpButton.Name = AnalyticsPanel.Messages[745];
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 105;
            this.helpButton.Tag = AnalyticsPanel.Messages[724];
            this.helpButton.Text = AnalyticsPanel.Messages[724];
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.Button_Click);
            // 
            // okButton
            // 
            this.okButton.Enabled = false;
            this.okButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(493, 387);
            this.okButton.Name = AnalyticsPanel.Messages[914];
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Tag = AnalyticsPanel.Messages[726];
            this.okButton.Text = AnalyticsPanel.Messages[726];
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.Button_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.ForeColor = System.Drawing.Color.Black;
            this.cancelButton.Location = new System.Drawing.Point(331, 387);
            this.cancelButton.Name = AnalyticsPanel.Messages[915];
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Tag = AnalyticsPanel.Messages[709];
            this.cancelButton.Text = AnalyticsPanel.Messages[709];
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.Button_Click);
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
            this.headerPanel.Name = AnalyticsPanel.Messages[737];
            this.headerPanel.Padding = new System.Windows.Forms.Padding(10);
            this.headerPanel.Size = new System.Drawing.Size(568, 55);
            this.headerPanel.TabIndex = 103;
            // 
            // headerTextLabel
            // 
            this.headerTextLabel.BackColor = System.Drawing.Color.Transparent;
            this.headerTextLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headerTextLabel.ForeColor = System.Drawing.Color.Black;
            this.headerTextLabel.Location = new System.Drawing.Point(146, 10);
            this.headerTextLabel.Margin = new System.Windows.Forms.Padding(0);
            this.headerTextLabel.Name = AnalyticsPanel.Messages[738];
            this.headerTextLabel.Size = new System.Drawing.Size(414, 34);
            this.headerTextLabel.TabIndex = 100;
            this.headerTextLabel.Text = AnalyticsPanel.Messages[1415] + AnalyticsPanel.Messages[1416];
            // 
            // headerTitleLabel
            // 
            this.headerTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.headerTitleLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headerTitleLabel.ForeColor = System.Drawing.Color.Black;
            this.headerTitleLabel.Location = new System.Drawing.Point(1, 1);
            this.headerTitleLabel.Margin = new System.Windows.Forms.Padding(10);
            this.headerTitleLabel.Name = AnalyticsPanel.Messages[741];
            this.headerTitleLabel.Size = new System.Drawing.Size(135, 53);
            this.headerTitleLabel.TabIndex = 99;
            this.headerTitleLabel.Text = AnalyticsPanel.Messages[13];
            this.headerTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Controls.Add(this.settingsTabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Multiline = true;
            this.tabControl.Name = AnalyticsPanel.Messages[748];
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(584, 444);
            this.tabControl.TabIndex = 2;
            // 
            // ExportForm3
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(584, 458);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.DimGray;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = AnalyticsPanel.Messages[1417];
            this.Text = AnalyticsPanel.Messages[750];
            this.settingsTabPage.ResumeLayout(false);
            this.settingsTabPage.PerformLayout();
            this.scopePanel.ResumeLayout(false);
            this.scopePanel.PerformLayout();
            this.headerPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage settingsTabPage;
        /// <summary>
        /// Starts disabled in the designer and is also the form's AcceptButton.
        /// </summary>
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Label headerTextLabel;
        private System.Windows.Forms.Label headerTitleLabel;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Panel scopePanel;
        private System.Windows.Forms.RadioButton scopeRadioButton2;
        private System.Windows.Forms.RadioButton scopeRadioButton1;
        private System.Windows.Forms.RadioButton modeRadioButton3;
        private System.Windows.Forms.RadioButton modeRadioButton2;
        private System.Windows.Forms.RadioButton modeRadioButton4;
        private System.Windows.Forms.RadioButton modeRadioButton1;
        /// <summary>
        /// Owner-drawn with fixed 16-pixel rows and extended multi-select; its DrawItem and
        /// SelectedIndexChanged handlers are wired in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ListBox sheetListBox;
        private System.Windows.Forms.Label scopeLabel;
        private System.Windows.Forms.Label modeLabel;
        private System.Windows.Forms.Label sheetListLabel;
        private System.Windows.Forms.CheckBox useNamesCheckBox;
    }
}
