using PririTia;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json.Nodes;
using System.ComponentModel;

namespace PririTia.cyraRa
{
    /// <summary>
    /// Modal picker that lists campaigns as date, name and channel and returns the id of the chosen
    /// campaign.
    /// </summary>
    public class CampaignPicker : System.Windows.Forms.Form
    {
        private Connector connector;
        private IContainer components;
        private ListBox listBox;
        private Button okButton;
        private Label hintLabel;
        private string Stats_Status = raldaDex.g[182];
        private string spc = raldaDex.g[287]; // space

        /// <summary>
        /// When TokenOnly is false, path is used as given. When it is true, path is resolved
        /// through the connector only if it contains the marker; otherwise the default status is
        /// kept.
        /// </summary>
        internal CampaignPicker(Connector ae, string path, bool TokenOnly)
        {
            connector = ae;

            if (TokenOnly)
            {
                if (path.Contains(raldaDex.g[190])) // "function"
                {
                    Stats_Status = connector.ReadCellReference(path);
                }
            }
            else
            {
                Stats_Status = path;
            }
            InitializeComponent();
            LoadItems();


        }

        /// <summary>
        /// Returns null until a row is selected. The value is the dictionary key, which is the
        /// campaign id.
        /// </summary>
        internal string SelectedId()
        {
            if (listBox.SelectedValue == null) { return null; }
            return listBox.SelectedValue.ToString();
        }

        /// <summary>
        /// This is async void so the constructor can start the load without waiting. Any exception
        /// ends in the catch, which clears the list and shows the error.
        /// </summary>
        private async void LoadItems()
        {
            // Yields first, so the constructor returns and the form can appear before the query
            // runs.
            await Task.Delay(1);
            // The query settings are shared static state. They are copied here so this
            // dialog's temporary settings can be put back after the load.
            Dictionary<string, object> backup = new Dictionary<string, object>(); // backup
            foreach (string paramName in Connector.Pane.StepSettings.Keys)
            {
                backup.Add(paramName, Connector.Pane.StepSettings[paramName]);
            }
            try
            {
                Connector.Pane.StepSettings.Clear();

                Connector.Pane.StepSettings.Add(raldaDex.g[580], Stats_Status); // Stats_Status
                Connector.Pane.StepSettings.Add(raldaDex.g[712], raldaDex.g[2344]);
                Connector.Pane.StepSettings.Add(raldaDex.g[2338], raldaDex.g[2811]);

                // The linked token lets a global cancellation also stop this query. It is disposed
                // when the method exits.
                using var cts = CancellationTokenSource.CreateLinkedTokenSource(Connector.Current.Ae1xQv5v.Token);
                var res = await connector.Aeb0zY(null, cts);
                listBox.Items.Clear();

                // Any result other than an object array, including null, leaves the list empty.
                if (res != null && res.GetType() == typeof(object[]))
                {
                    aeTable table = new aeTable(res);
                    if (table.TextData.Count == 3 && table.DateData.Count == 1)
                    {
                        Dictionary<string, string> items = new Dictionary<string, string>();
                        // This fixed entry is added before the rows. Add throws on a duplicate
                        // key, and that ends the load through the catch.
                        items.Add(raldaDex.g[182], raldaDex.g[2812]);

                        string[] Campaigns = table.TextData[0];
                        DateTime?[] Dates = table.DateData[1];
                        string[] Names = table.TextData[2];
                        string[] Channels = table.TextData[3];
                        for (int i = 0; i < Campaigns.Length; i++)
                        {
                            DateTime? DT = Dates[i];
                            // A missing date falls back to today so the formatting below never
                            // sees null.
                            if (DT == null) DT = DateTime.Today;
                            // The display text is the short date, a space, the name, a space and
                            // the channel.
                            string key = DT.Value.ToString(raldaDex.g[953]) + spc + Names[i] + spc + Channels[i]; //"d"
                            items.Add(Campaigns[i], key);
                        }
                        // The user sees the Value (the text), while the Key (the id) becomes
                        // SelectedValue.
                        listBox.DataSource = new BindingSource(items, null);
                        listBox.DisplayMember = raldaDex.g[634]; // "Value"
                        listBox.ValueMember = raldaDex.g[632];  // "key"
                        // Preselecting the first row means OK returns a choice straight away.
                        if (listBox.Items.Count > 0) listBox.SelectedIndex = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                listBox.Items.Clear();
                MessageBox.Show(this, ex.Message, Text);
            }
            finally
            {
                // The saved settings are put back whether or not the load completes.
                Connector.Pane.StepSettings.Clear(); // restore
                foreach (string paramName in backup.Keys)
                {
                    Connector.Pane.StepSettings.Add(paramName, backup[paramName]);
                }
            }
        }
        private void CancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ListBoxDoubleClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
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
            this.listBox = new System.Windows.Forms.ListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.hintLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // listBox1
            this.listBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listBox.FormattingEnabled = true;
            this.listBox.Items.AddRange(new object[] {
            "Refreshing..."});
            this.listBox.Location = new System.Drawing.Point(0, 44);
            this.listBox.Name = "listBox1";
            this.listBox.Size = new System.Drawing.Size(505, 225);
            this.listBox.TabIndex = 0;
            this.listBox.DoubleClick += new System.EventHandler(this.ListBoxDoubleClick);
            // button2
            this.okButton.BackColor = System.Drawing.SystemColors.Control;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(407, 12);
            this.okButton.Name = "button2";
            this.okButton.Size = new System.Drawing.Size(86, 25);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            // label1
            this.hintLabel.AutoSize = true;
            this.hintLabel.Location = new System.Drawing.Point(12, 18);
            this.hintLabel.Name = "label1";
            this.hintLabel.Size = new System.Drawing.Size(310, 13);
            this.hintLabel.TabIndex = 3;
            this.hintLabel.Text = "Double click on a campaign, or select a campaign and click OK.";
            // CampaignPicker
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(505, 269);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.listBox);
            this.Name = "CampaignPicker";
            this.Text = "Select Campaign";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
