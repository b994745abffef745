/*
 * Shows a dialog that lists names drawn from a ConfigParser, lets the user pick one, and turns
 * that pick into a short list of prefixed strings for the caller. The constructor reads the
 * current Excel application through ExcelDna and builds the controls. It fills the combo box from
 * the config.Entries keys and one optional list in config._variables, then either preselects from
 * the caller's earlier strings or picks the first item. Every button goes through Button_Click,
 * which tells them apart by their Tag strings; the OK path builds the result in AcceptSelection
 * and sets DialogResult, after which the caller reads it with GetFunction. Entries of
 * AnalyticsPanel.Messages serve as both display prefixes and result prefixes, so building and
 * parsing must use the same entries.
 */
namespace PririTia {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Excel = Microsoft.Office.Interop.Excel;
    using ExcelDna.Integration;
    internal class FunctionSelectionForm:System.Windows.Forms.Form {
        /// <summary>
        /// Excel application object taken from ExcelDnaUtil.Application; it is stored as object, so
        /// each use casts it back to the Excel interop interface.
        /// </summary>
        internal object app;
        private ConfigParser config;
        /// <summary>
        /// Result returned by GetFunction: null until SelectFunctions or AcceptSelection assigns
        /// it, empty after SelectFunctions, and filled with prefixed strings by AcceptSelection.
        /// </summary>
        private System.Collections.Generic.List<string> selectedFunction;
        /// <summary>
        /// Name of the workbook that was active when the form was built, read once in the
        /// constructor.
        /// </summary>
        private object workbookName;
        /// <summary>
        /// Active sheet name, read through dynamic because the interop ActiveSheet property is
        /// typed as object.
        /// </summary>
        private object sheetName;
        private System.Collections.Generic.List<int> selectedIndices;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPage;
        private System.Windows.Forms.ComboBox functionComboBox;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Label headerTextLabel;
        private System.Windows.Forms.Label headerTitleLabel;
        private System.Windows.Forms.Button helpButton;

        internal FunctionSelectionForm (ConfigParser parser, List<string> functions) {
            // The explicit cast throws if the ExcelDna host object is not an Excel application.
            app = (Excel.Application) ExcelDnaUtil.Application;
            selectedIndices = new List<int>();
            InitializeComponent();
            // Set after InitializeComponent, so it overrides the height that the ClientSize of 584
            // by 458 produced there.
            Height = 449;
            // An active workbook must exist when the form is built, since its Name is read here
            // without a null check.
            workbookName = ((Excel._Application) app).ActiveWorkbook.Name;
            sheetName = (string) ((dynamic) ((Excel._Application) app).ActiveSheet).Name;
            config = parser;
            okButton.Enabled = true;
            AcceptButton = okButton;
            // The list is filled before preselection so that setting the combo box text can match
            // an existing item; with a null list the first item is chosen instead.
            PopulateFunctionList();
            if (functions != null) {
                SelectFunctions(functions);
            } else {
                // Index 0 is the first Entries key that was not skipped, or the first variable if
                // no key remains.
                functionComboBox.SelectedIndex = 0;
            }
       }

        /// <summary>
        /// Returns the list built by AcceptSelection, an empty list if preselection ran but OK
        /// never succeeded, or null if neither ran.
        /// </summary>
        internal List<string> GetFunction () {
             return selectedFunction;
        }

        /// <summary>
        /// Dispatches on the Tag string that InitializeComponent gave each button: the cancel tag
        /// closes the form, the help tag opens an ExportRequest window with config.ExportStatus,
        /// and the OK tag builds the result. A sender whose Tag is null throws at ToString.
        /// </summary>
        private void Button_Click (object sender, EventArgs e) {
            string tag = ((Control) sender).Tag.ToString();
            if (tag.Equals(AnalyticsPanel.Messages[709])) {
                Close();
            } else if (tag.Equals(AnalyticsPanel.Messages[724])) {
                // Show opens the ExportRequest window modelessly, so this form stays open behind
                // it.
                new ExportRequest(AnalyticsPanel.Messages[725], (string) config.ExportStatus).Show();
            } else if (tag.Equals(AnalyticsPanel.Messages[726])) {
                AcceptSelection();
            }
        }

        /// <summary>
        /// Rebuilds the combo box from scratch, so repeated calls do not duplicate items. Each
        /// config.Entries key except raldaDex._554 is listed with the Messages[727] prefix,
        /// followed by each string in the raldaDex._452 list of config._variables with the
        /// Messages[728] prefix; AcceptSelection later uses these two prefixes to tell the kinds
        /// apart.
        /// </summary>
        internal void PopulateFunctionList () {
            functionComboBox.Items.Clear();
            foreach (var key in config.Entries.Keys) {
                if (key.Equals(raldaDex._554)) continue;
                functionComboBox.Items.Add(AnalyticsPanel.Messages[727] + key);
            }
            if (config._variables.ContainsKey(raldaDex._452)) {
                // The stored value must be a List<string>, otherwise this cast throws
                // InvalidCastException.
                foreach (var variable in (List<string>) config._variables[raldaDex._452]) {
                    functionComboBox.Items.Add(AnalyticsPanel.Messages[728] + variable);
                }
            }
            Refresh();
        }

        private void AcceptSelection () {
            // Does nothing unless SelectedIndex points to a listed item; in that case the dialog
            // stays open and selectedFunction keeps its previous value.
            if (functionComboBox.SelectedIndex > -1) {
                // The result is rebuilt on each accept: for a box text of Messages[727] + "Sales"
                // it becomes Messages[729] + that whole text, then Messages[730] + "Sales", then
                // Messages[732].
                selectedFunction = new List<string>();
                selectedFunction.Add(AnalyticsPanel.Messages[729] + functionComboBox.Text);
                string text = functionComboBox.Text;
                if (text.StartsWith(AnalyticsPanel.Messages[727])) {
                    selectedFunction.Add(AnalyticsPanel.Messages[730] + text.Substring(AnalyticsPanel.Messages[727].Length));
                } else if (text.StartsWith(AnalyticsPanel.Messages[728])) {
                    selectedFunction.Add(AnalyticsPanel.Messages[731] + text.Substring(AnalyticsPanel.Messages[728].Length));
                }
                selectedFunction.Add(AnalyticsPanel.Messages[732]);
                // Setting DialogResult on a form shown with ShowDialog closes it and hands OK back
                // to the caller.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Parses strings in the shape AcceptSelection produces and sets the combo box text to the
        /// matching display entry. Strings that start with Messages[730] or Messages[731], ignoring
        /// case, are mapped back to the Messages[727] or Messages[728] display prefix, and other
        /// strings are ignored. When several strings match, the last one sets the text.
        /// </summary>
        private void SelectFunctions (List<string> functions) {
            selectedIndices = new List<int>();
            foreach (var function in functions) {
                if (function.StartsWith(AnalyticsPanel.Messages[730], StringComparison.OrdinalIgnoreCase)) {
                    // The name is everything after the character at the first occurrence of
                    // Messages[157]; if that is absent, IndexOf returns -1 and the whole string,
                    // prefix included, becomes the name.
                    string name = function.Substring(function.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    // Assigning Text also selects a listed item with matching text when there is
                    // one, which AcceptSelection relies on through SelectedIndex.
                    functionComboBox.Text = AnalyticsPanel.Messages[727] + name;
                } else if (function.StartsWith(AnalyticsPanel.Messages[731], StringComparison.OrdinalIgnoreCase)) {
                    string name = function.Substring(function.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    functionComboBox.Text = AnalyticsPanel.Messages[728] + name;
                }
            }
            // Reset to an empty list, so GetFunction returns an empty list rather than null if the
            // user never accepts.
            selectedFunction = new List<string>();
        }

        private void Form_Shown (object sender, EventArgs e) {}

        /// <summary>
        /// Disposes the designer component container when one exists, before the base form releases
        /// its controls.
        /// </summary>
        protected override void Dispose (bool disposing) {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree at fixed pixel positions: one TabPage inside a TabControl holds
        /// the header panel, the description, the title label, the combo box and three buttons.
        /// Layout is suspended while properties are set and resumed at the end, so the controls are
        /// not laid out again after each change.
        /// </summary>
        private void InitializeComponent () {
            tabPage = new System.Windows.Forms.TabPage();
            descriptionLabel = new System.Windows.Forms.Label();
            headerPanel = new System.Windows.Forms.Panel();
            headerTextLabel = new System.Windows.Forms.Label();
            headerTitleLabel = new System.Windows.Forms.Label();
            functionComboBox = new System.Windows.Forms.ComboBox();
            titleLabel = new System.Windows.Forms.Label();
            helpButton = new System.Windows.Forms.Button();
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            tabControl = new System.Windows.Forms.TabControl();
            tabPage.SuspendLayout();
            headerPanel.SuspendLayout();
            tabControl.SuspendLayout();
            SuspendLayout();
            tabPage.Controls.Add(descriptionLabel);
            tabPage.Controls.Add(headerPanel);
            tabPage.Controls.Add(functionComboBox);
            tabPage.Controls.Add(titleLabel);
            tabPage.Controls.Add(helpButton);
            tabPage.Controls.Add(okButton);
            tabPage.Controls.Add(cancelButton);
            tabPage.ForeColor = System.Drawing.Color.Silver;
            tabPage.Location = new System.Drawing.Point(4, 4);
            tabPage.Name = AnalyticsPanel.Messages[733];
            tabPage.Padding = new System.Windows.Forms.Padding(3);
            tabPage.Size = new System.Drawing.Size(576, 416);
            tabPage.TabIndex = 99;
            tabPage.Text = AnalyticsPanel.Messages[733];
            descriptionLabel.BackColor = System.Drawing.Color.Transparent;
            // Every font in this form is created from the Messages[456] family name, at sizes from
            // 8.25 to 9.75 points.
            descriptionLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            descriptionLabel.ForeColor = System.Drawing.Color.ForestGreen;
            descriptionLabel.Location = new System.Drawing.Point(20, 68);
            descriptionLabel.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
            descriptionLabel.Name = AnalyticsPanel.Messages[734];
            descriptionLabel.Size = new System.Drawing.Size(536, 34);
            descriptionLabel.TabIndex = 104;
            descriptionLabel.Text = AnalyticsPanel.Messages[735] + AnalyticsPanel.Messages[736];
            headerPanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            headerPanel.Controls.Add(headerTextLabel);
            headerPanel.Controls.Add(headerTitleLabel);
            headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            headerPanel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerPanel.Location = new System.Drawing.Point(3, 3);
            headerPanel.Margin = new System.Windows.Forms.Padding(0);
            headerPanel.Name = AnalyticsPanel.Messages[737];
            headerPanel.Padding = new System.Windows.Forms.Padding(10);
            headerPanel.Size = new System.Drawing.Size(570, 55);
            headerPanel.TabIndex = 103;
            headerTextLabel.BackColor = System.Drawing.Color.Transparent;
            headerTextLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerTextLabel.ForeColor = System.Drawing.Color.Black;
            headerTextLabel.Location = new System.Drawing.Point(146, 10);
            headerTextLabel.Margin = new System.Windows.Forms.Padding(0);
            headerTextLabel.Name = AnalyticsPanel.Messages[738];
            headerTextLabel.Size = new System.Drawing.Size(414, 34);
            headerTextLabel.TabIndex = 100;
            headerTextLabel.Text = AnalyticsPanel.Messages[739] + AnalyticsPanel.Messages[740];
            headerTitleLabel.BackColor = System.Drawing.Color.Transparent;
            headerTitleLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            headerTitleLabel.ForeColor = System.Drawing.Color.Black;
            headerTitleLabel.Location = new System.Drawing.Point(1, 1);
            headerTitleLabel.Margin = new System.Windows.Forms.Padding(10);
            headerTitleLabel.Name = AnalyticsPanel.Messages[741];
            headerTitleLabel.Size = new System.Drawing.Size(135, 53);
            headerTitleLabel.TabIndex = 99;
            headerTitleLabel.Text = AnalyticsPanel.Messages[1];
            headerTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            functionComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            functionComboBox.FormattingEnabled = true;
            functionComboBox.Location = new System.Drawing.Point(65, 201);
            functionComboBox.Name = AnalyticsPanel.Messages[742];
            functionComboBox.Size = new System.Drawing.Size(206, 23);
            functionComboBox.TabIndex = 0;
            titleLabel.AutoSize = true;
            titleLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            titleLabel.ForeColor = System.Drawing.Color.Black;
            titleLabel.Location = new System.Drawing.Point(62, 182);
            titleLabel.Margin = new System.Windows.Forms.Padding(25, 25, 25, 0);
            titleLabel.Name = AnalyticsPanel.Messages[743];
            titleLabel.Size = new System.Drawing.Size(150, 16);
            titleLabel.TabIndex = 6;
            titleLabel.Text = AnalyticsPanel.Messages[744];
            helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            helpButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            helpButton.ForeColor = System.Drawing.Color.Black;
            helpButton.Location = new System.Drawing.Point(8, 387);
            helpButton.Name = AnalyticsPanel.Messages[745];
            helpButton.Size = new System.Drawing.Size(75, 23);
            helpButton.TabIndex = 7;
            // Each button's Tag and Text come from the same Messages entry that Button_Click
            // compares against, so changing one entry changes both the label and the dispatch key.
            helpButton.Tag = AnalyticsPanel.Messages[724];
            helpButton.Text = AnalyticsPanel.Messages[724];
            helpButton.UseVisualStyleBackColor = true;
            helpButton.Click += Button_Click;
            okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            okButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            okButton.ForeColor = System.Drawing.Color.Black;
            okButton.Location = new System.Drawing.Point(493, 387);
            okButton.Name = AnalyticsPanel.Messages[746];
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 0;
            okButton.Tag = AnalyticsPanel.Messages[726];
            okButton.Text = AnalyticsPanel.Messages[726];
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += Button_Click;
            // Besides the Click handler, DialogResult.Cancel lets a modal caller receive Cancel
            // when this button closes the form.
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cancelButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cancelButton.ForeColor = System.Drawing.Color.Black;
            cancelButton.Location = new System.Drawing.Point(331, 387);
            cancelButton.Name = AnalyticsPanel.Messages[747];
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 5;
            cancelButton.Tag = AnalyticsPanel.Messages[709];
            cancelButton.Text = AnalyticsPanel.Messages[709];
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += Button_Click;
            // Tabs sit at the bottom edge; with a single page, the strip shows only the
            // Messages[733] caption.
            tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            tabControl.Controls.Add(tabPage);
            tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Multiline = true;
            tabControl.Name = AnalyticsPanel.Messages[748];
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(584, 444);
            tabControl.TabIndex = 2;
            AcceptButton = okButton;
            // With AutoScaleMode set to None, the fixed pixel coordinates above are not rescaled
            // for font or DPI.
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            // Escape triggers cancelButton here, just as Enter triggers okButton through
            // AcceptButton.
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(584, 458);
            Controls.Add(tabControl);
            Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ForeColor = System.Drawing.Color.DimGray;
            // FixedDialog stops the user from resizing the fixed layout.
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Margin = new System.Windows.Forms.Padding(4);
            Name = AnalyticsPanel.Messages[749];
            Text = AnalyticsPanel.Messages[750];
            Shown += Form_Shown;
            tabPage.ResumeLayout(false);
            // PerformLayout on tabPage lays out the children that were added while its layout was
            // suspended.
            tabPage.PerformLayout();
            headerPanel.ResumeLayout(false);
            tabControl.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
