using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia.quameMex
{
    /// <summary>
    /// The editor the Facebook connector opens for an "Advanced Insights Call": it shows the
    /// function's lines, one per row, and after OK gives them back as edited (GetFunction). Cancel
    /// leaves the caller's lines as they were.
    /// </summary>
    internal class FunctionSearch : Form
    {
        private TextBox linesTextBox;
        private Button okButton;
        private Button cancelButton;
        private List<string> lines;

        internal FunctionSearch(Connector connector, List<string> functionLines)
        {
            InitializeComponent();
            lines = functionLines;
            if (functionLines != null)
            {
                linesTextBox.Lines = functionLines.ToArray();
            }
        }

        /// <summary>The function's lines as they stand after the dialog closed, empty rows left out.</summary>
        internal List<string> GetFunction()
        {
            return lines;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            lines = new List<string>();
            foreach (string line in linesTextBox.Lines)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    lines.Add(line);
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            linesTextBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            linesTextBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            linesTextBox.Location = new Point(13, 13);
            linesTextBox.Multiline = true;
            linesTextBox.Name = "linesTextBox";
            linesTextBox.ScrollBars = ScrollBars.Both;
            linesTextBox.Size = new Size(560, 300);
            linesTextBox.TabIndex = 0;
            linesTextBox.WordWrap = false;
            okButton.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            okButton.Location = new Point(385, 325);
            okButton.Name = "okButton";
            okButton.Size = new Size(90, 25);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(OnOkClick);
            cancelButton.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            cancelButton.Location = new Point(483, 325);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(90, 25);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new EventHandler(OnCancelClick);
            CancelButton = cancelButton;
            ClientSize = new Size(586, 362);
            Controls.Add(linesTextBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FunctionSearch";
            StartPosition = FormStartPosition.CenterParent;
            Text = "PririTia | Advanced Insights";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
