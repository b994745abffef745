/*
 * A modal Windows Forms dialog that shows a macro name in an editable text box. The constructor
 * builds the controls and then fills the box. The OK and Cancel handlers set DialogResult before
 * closing, and Enter and Escape trigger them through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia
{
    /// <summary>
    /// A modal rename dialog. The caller reads EnteredName after ShowDialog returns OK.
    /// </summary>
    public class RenameDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label macroNameLabel;
        private System.Windows.Forms.TextBox macroNameTextBox;
        private System.Windows.Forms.Label orderLabel;
        private System.Windows.Forms.Label underscoreLabel;
        //
        public RenameDialog(string macroName)
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, because that call creates macroNameTextBox.
            macroNameTextBox.Text = macroName;
        }
        private void OnOkClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Returns the text as typed, with no trimming or validation, so it may be empty.
        /// </summary>
        internal string EnteredName()
        {
            return this.macroNameTextBox.Text;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            macroNameLabel = new System.Windows.Forms.Label();
            macroNameTextBox = new System.Windows.Forms.TextBox();
            orderLabel = new System.Windows.Forms.Label();
            underscoreLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.okButton.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            this.okButton.Location = new System.Drawing.Point(202, 105);
            this.okButton.Name = "buttonOK";
            this.okButton.Margin = new System.Windows.Forms.Padding(4);
            this.okButton.Size = new System.Drawing.Size(90, 25);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOkClick);
            // 
            // buttonCancel
            // 
            this.cancelButton.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            this.cancelButton.Location = new System.Drawing.Point(300, 105);
            this.cancelButton.Name = "buttonCancel";
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
            this.cancelButton.Size = new System.Drawing.Size(90, 25);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // label1
            // 
            this.macroNameLabel.AutoSize = true;
            this.macroNameLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            this.macroNameLabel.Location = new System.Drawing.Point(29, 51);
            this.macroNameLabel.Name = "label1";
            this.macroNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.macroNameLabel.Size = new System.Drawing.Size(223, 17);
            this.macroNameLabel.TabIndex = 1;
            this.macroNameLabel.Text = "Macro Name (default is cell location)";
            // 
            // NewMacroName
            //  
            this.macroNameTextBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            this.macroNameTextBox.Location = new System.Drawing.Point(29, 72);
            this.macroNameTextBox.Name = "NewMacroName";
            this.macroNameTextBox.Margin = new System.Windows.Forms.Padding(20, 4, 20, 4);
            this.macroNameTextBox.Size = new System.Drawing.Size(361, 25);
            this.macroNameTextBox.TabIndex = 0;
            // 
            // label2
            // 
            this.orderLabel.AutoSize = true;
            this.orderLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            this.orderLabel.ForeColor = Color.DarkGreen;
            this.orderLabel.Location = new System.Drawing.Point(13, 9);
            this.orderLabel.Name = "label2";
            this.orderLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.orderLabel.Size = new System.Drawing.Size(256, 17);
            this.orderLabel.TabIndex = 1;
            this.orderLabel.Text = "Macros are executed in alphabetical order";
            // 
            // label3
            // 
            this.underscoreLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            this.underscoreLabel.ForeColor = Color.DarkGreen;
            this.underscoreLabel.Location = new System.Drawing.Point(13, 152);
            this.underscoreLabel.Name = "label3";
            this.underscoreLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.underscoreLabel.Size = new System.Drawing.Size(393, 41);
            this.underscoreLabel.TabIndex = 1;
            this.underscoreLabel.Text = "Macro names that start with an underscore do not run during Refresh All (e.g. _test)";
            // 
            // dialogForm1
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(419, 202);
            this.Controls.Add(this.macroNameTextBox);
            this.Controls.Add(this.underscoreLabel);
            this.Controls.Add(this.orderLabel);
            this.Controls.Add(this.macroNameLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Addin_RenameMacro";
            this.Text = "PririTia | Rename Macro";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
