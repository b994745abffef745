using System;
using System.Windows.Forms;

namespace PririTia
{
    /// <summary>
    /// The help window of the WinForms editors: shows the help page of a topic, whose address is
    /// built as the add-in's other help links build theirs (the help site, the topic, then the
    /// suffix the caller passes). It is shown modeless, so each call opens another window.
    /// </summary>
    internal partial class ExportRequest : Form
    {
        private WebBrowser helpBrowser;

        /// <summary>The address of the page this window shows.</summary>
        internal string PageAddress { get; }

        internal ExportRequest(string topic, string suffix)
        {
            InitializeComponent();
            PageAddress = "https://help.priritia.com/function/" + topic + suffix;
            Text = topic;
        }

        private void InitializeComponent()
        {
            helpBrowser = new WebBrowser();
            SuspendLayout();
            helpBrowser.Dock = DockStyle.Fill;
            helpBrowser.Name = "helpBrowser";
            ClientSize = new System.Drawing.Size(800, 600);
            Controls.Add(helpBrowser);
            Name = "ExportRequest";
            StartPosition = FormStartPosition.CenterScreen;
            Load += OnLoad;
            ResumeLayout(false);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            helpBrowser.Navigate(new Uri(PageAddress));
        }
    }
}
