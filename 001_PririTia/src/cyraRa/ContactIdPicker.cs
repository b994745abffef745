using PririTia;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

namespace PririTia.cyraRa
{
    /// <summary>
    /// Modal picker that lists contacts sorted by "name email" and returns the chosen contact id.
    /// </summary>
    public class ContactIdPicker : System.Windows.Forms.Form
    {
        private Connector connector;
        private IContainer components;
        private ListBox listBox;
        private Button okButton;
        private Label hintLabel;
        private string Stats_Status = raldaDex.g[182];
        private string spc = raldaDex.g[287]; // space

        /// <summary>
        /// When TokenOnly is true, the current status setting is read. If it contains the marker,
        /// path is resolved through the connector; otherwise path is used directly.
        /// </summary>
        internal ContactIdPicker(Connector ae, string path, bool TokenOnly)
        {
            connector = ae;
            if (TokenOnly)
            {
                Stats_Status = connector.GetSetting(raldaDex.g[580]);
                if (Stats_Status.Contains(raldaDex.g[190]))
                {
                    Stats_Status = connector.ReadCellReference(path);
                }
                else
                {
                    Stats_Status = path;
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
        /// The bound items are key/value pairs. Value holds the contact id, and Key is only the
        /// display text.
        /// </summary>
        internal string SelectedId()
        {
            if (!(listBox.SelectedItem is KeyValuePair<string, string> kv)) return null;
            return kv.Value;
        }

        private async void LoadItems()
        {
            // Yields so the form can show before the query starts.
            await Task.Delay(1);
            // The shared static settings are saved so the temporary ones below do not remain
            // after this load.
            Dictionary<string, object> backup = new Dictionary<string, object>(); // backup
            try
            {
                foreach (string paramName in Connector.Pane.StepSettings.Keys)
                {
                    backup.Add(paramName, Connector.Pane.StepSettings[paramName]);
                }
                Connector.Pane.StepSettings.Clear();

                Connector.Pane.StepSettings.Add(raldaDex.g[580], Stats_Status);
                Connector.Pane.StepSettings.Add(raldaDex.g[712], raldaDex.g[2396]);
                Connector.Pane.StepSettings.Add(raldaDex.g[2338], raldaDex.g[2813]);
                // This picker adds a fourth setting that the other two pickers do not use.
                Connector.Pane.StepSettings.Add(raldaDex.g[1413], raldaDex.g[652]);

                // The linked token makes a global cancellation also end this query.
                using var cts = CancellationTokenSource.CreateLinkedTokenSource(Connector.Current.Ae1xQv5v.Token);
                var res = await connector.AeYZj(null, cts);
                listBox.Items.Clear();

                // A null result or any non-array result leaves the list empty.
                if (res != null && res.GetType() == typeof(object[]))
                {
                    aeTable table = new aeTable(res);
                    if (table.TextData.Count == 3)
                    {
                        // SortedList orders rows alphabetically by display text and allows each
                        // text only once.
                        SortedList<string, string> items = new SortedList<string, string>();

                        string[] IDs = table.TextData[0];
                        string[] Names = table.TextData[1];
                        string[] Emails = table.TextData[2];
                        for (int i = 0; i < IDs.Length; i++)
                        {
                            string key = Names[i] + spc + Emails[i];
                            // Contacts with the same name and email keep only the first id; later
                            // duplicates are dropped silently.
                            if (!items.ContainsKey(key)) items.Add(key, IDs[i]);
                        }

                        // The display text is shown, and the id stays reachable through the pair's
                        // Value.
                        listBox.DataSource = new BindingSource(items, null);
                        listBox.DisplayMember = raldaDex.g[632]; // "key"
                        listBox.ValueMember = raldaDex.g[634];  // "Value"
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
                // Restores the settings saved above, whether or not an exception occurred.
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
            this.listBox.Location = new System.Drawing.Point(0, 55);
            this.listBox.Name = "listBox1";
            this.listBox.Size = new System.Drawing.Size(351, 407);
            this.listBox.TabIndex = 0;
            this.listBox.DoubleClick += new System.EventHandler(this.ListBoxDoubleClick);
            // button2
            this.okButton.BackColor = System.Drawing.SystemColors.Control;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(250, 11);
            this.okButton.Name = "button2";
            this.okButton.Size = new System.Drawing.Size(86, 25);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            // label1
            this.hintLabel.AutoSize = true;
            this.hintLabel.Location = new System.Drawing.Point(12, 17);
            this.hintLabel.Name = "label1";
            this.hintLabel.Size = new System.Drawing.Size(232, 13);
            this.hintLabel.TabIndex = 3;
            this.hintLabel.Text = "Double click on a value, or select and click OK.";
            // ContactIdPicker
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(351, 462);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.listBox);
            this.Name = "ContactIdPicker";
            this.Text = "Select Contact";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
