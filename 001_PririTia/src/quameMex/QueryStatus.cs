using System.Drawing;
using System.Windows.Forms;

namespace PririTia.quameMex
{
    /// <summary>
    /// The progress window of a Pages report that pages through its results: what is being read,
    /// how many rows so far, and Stop (keep the rows read so far, DialogResult Abort) or Cancel
    /// (drop the report, DialogResult Cancel). The report shows it, pumps messages between pages
    /// and reads DialogResult.
    /// </summary>
    internal class QueryStatus : Form
    {
        private readonly Label statusLabel = new Label();
        private readonly Label countLabel = new Label();
        private readonly Button stopButton = new Button();
        private readonly Button cancelButton = new Button();

        public QueryStatus()
        {
            Text = "Facebook";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(320, 110);

            statusLabel.SetBounds(12, 12, 296, 20);
            countLabel.SetBounds(12, 36, 296, 20);

            stopButton.Text = "Stop";
            stopButton.SetBounds(152, 72, 75, 25);
            stopButton.Click += (sender, e) => DialogResult = DialogResult.Abort;

            cancelButton.Text = "Cancel";
            cancelButton.SetBounds(233, 72, 75, 25);
            cancelButton.Click += (sender, e) => DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { statusLabel, countLabel, stopButton, cancelButton });
        }

        /// <summary>True while the window is shown.</summary>
        internal bool AevVqK => Visible;

        /// <summary>Shows what is being read.</summary>
        internal void Ae9x1xgq(string text)
        {
            statusLabel.Text = text;
        }

        /// <summary>Shows how many rows were read so far.</summary>
        internal void Ae0xXGZ(string text)
        {
            countLabel.Text = text;
        }
    }
}
