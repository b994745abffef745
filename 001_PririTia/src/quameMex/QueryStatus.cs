using System;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia.quameMex
{
    /// <summary>
    /// The progress window the Facebook queries show while they page through results: a status
    /// line (Ae9x1xgq) and a count line (Ae0xXGZ). It is shown modeless; Cancel sets DialogResult
    /// to Cancel (the query throws its results away), Stop to Abort (the query keeps what it has),
    /// and the query reads DialogResult between pages.
    /// </summary>
    internal class QueryStatus : Form
    {
        private Label statusLabel;
        private Label countLabel;
        private Button stopButton;
        private Button cancelButton;

        internal QueryStatus()
        {
            InitializeComponent();
        }

        /// <summary>Shows the text on the status line.</summary>
        internal void Ae9x1xgq(string text)
        {
            statusLabel.Text = text;
        }

        /// <summary>Shows the text on the count line.</summary>
        internal void Ae0xXGZ(string text)
        {
            countLabel.Text = text;
        }

        /// <summary>Whether the window is on screen already.</summary>
        internal bool AevVqK => Visible;

        private void OnStopClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            statusLabel = new Label();
            countLabel = new Label();
            stopButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            statusLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            statusLabel.Location = new Point(13, 13);
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new Size(360, 20);
            statusLabel.TabIndex = 0;
            countLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            countLabel.Location = new Point(13, 40);
            countLabel.Name = "countLabel";
            countLabel.Size = new Size(360, 20);
            countLabel.TabIndex = 1;
            stopButton.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            stopButton.Location = new Point(185, 72);
            stopButton.Name = "stopButton";
            stopButton.Size = new Size(90, 25);
            stopButton.TabIndex = 2;
            stopButton.Text = "Stop";
            stopButton.UseVisualStyleBackColor = true;
            stopButton.Click += new EventHandler(OnStopClick);
            cancelButton.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            cancelButton.Location = new Point(283, 72);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(90, 25);
            cancelButton.TabIndex = 3;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new EventHandler(OnCancelClick);
            ClientSize = new Size(386, 110);
            Controls.Add(statusLabel);
            Controls.Add(countLabel);
            Controls.Add(stopButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "QueryStatus";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "PririTia";
            ResumeLayout(false);
        }
    }
}
