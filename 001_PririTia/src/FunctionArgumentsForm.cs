using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PririTia
{
    /// <summary>
    /// Modal editor of a connector function's argument lines, one line per argument, as the
    /// connectors' editor choosers open it: OK hands the edited lines back through GetFunction,
    /// Cancel keeps the caller's list.
    /// </summary>
    internal class FunctionArgumentsForm : System.Windows.Forms.Form
    {
        private IContainer components;
        private TextBox argumentsBox;
        private Button okButton;
        private Button cancelButton;
        private Label hintLabel;
        private List<string> function;

        internal FunctionArgumentsForm(List<string> arguments)
        {
            function = arguments ?? new List<string>();
            InitializeComponent();
            argumentsBox.Lines = function.ToArray();
        }

        /// <summary>
        /// The argument lines as edited; empty lines are dropped. Before OK it is the list the
        /// form was opened with.
        /// </summary>
        internal List<string> GetFunction()
        {
            return function;
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            List<string> lines = new List<string>();
            foreach (string line in argumentsBox.Lines)
            {
                if (!string.IsNullOrWhiteSpace(line))
                {
                    lines.Add(line);
                }
            }
            function = lines;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.argumentsBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.hintLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // hintLabel
            this.hintLabel.AutoSize = true;
            this.hintLabel.Location = new System.Drawing.Point(12, 17);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.TabIndex = 3;
            this.hintLabel.Text = "One argument per line.";
            // okButton
            this.okButton.Location = new System.Drawing.Point(250, 11);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(86, 25);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            // cancelButton
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(342, 11);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(86, 25);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
            // argumentsBox
            this.argumentsBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.argumentsBox.Location = new System.Drawing.Point(0, 45);
            this.argumentsBox.Multiline = true;
            this.argumentsBox.Name = "argumentsBox";
            this.argumentsBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.argumentsBox.Size = new System.Drawing.Size(440, 417);
            this.argumentsBox.TabIndex = 0;
            this.argumentsBox.WordWrap = false;
            // FunctionArgumentsForm
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(440, 462);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.argumentsBox);
            this.Name = "FunctionArgumentsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
