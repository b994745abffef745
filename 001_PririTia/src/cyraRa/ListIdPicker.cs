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
    /// Modal picker that lists mailing lists with member counts and returns the chosen list ids.
    /// </summary>
    public class ListIdPicker : System.Windows.Forms.Form
    {
        private Connector connector;
        private IContainer components;
        private ListBox listBox;
        private Button okButton;
        private Label hintLabel;
        private string Stats_Status = raldaDex.g[182];
        private string spc = raldaDex.g[287]; // space

        /// <summary>
        /// When TokenOnly is false, path is used as given. When it is true, path is resolved only
        /// if it contains the marker; otherwise the default status stays.
        /// </summary>
        internal ListIdPicker(Connector ae, string path, bool TokenOnly)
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
        /// Returns every selected id joined by newlines. With no selection it returns an empty
        /// string rather than null.
        /// </summary>
        internal string SelectedId()
        {
            string selected = string.Empty;
            if (listBox.SelectedIndices.Count > 0)
                foreach (int i in listBox.SelectedIndices)
                {
                    // The separator goes only between ids, so there is never a leading or trailing
                    // newline.
                    if (!(listBox.Items[i] is KeyValuePair<string, string> kv)) continue;
                    if (selected.Length > 0) selected += raldaDex.g[219]; // \n
                    selected += kv.Value;
                }
            return selected;
        }

        private async void LoadItems()
        {
            // Yields so the constructor returns before the query runs.
            await Task.Delay(1);
            // The shared static settings are saved so they can be restored after the temporary
            // query.
            Dictionary<string, object> backup = new Dictionary<string, object>(); // backup
            try
            {
                foreach (string paramName in Connector.Pane.StepSettings.Keys)
                {
                    backup.Add(paramName, Connector.Pane.StepSettings[paramName]);
                }
                Connector.Pane.StepSettings.Clear();

                Connector.Pane.StepSettings.Add(raldaDex.g[580], Stats_Status); // Stats_Status
                Connector.Pane.StepSettings.Add(raldaDex.g[712], raldaDex.g[2401]);
                Connector.Pane.StepSettings.Add(raldaDex.g[2338], raldaDex.g[2814]);

                // The linked token lets a global cancellation also stop this query.
                using var cts = CancellationTokenSource.CreateLinkedTokenSource(Connector.Current.Ae1xQv5v.Token);
                var res = await connector.AeY6zX(null, cts);
                listBox.Items.Clear();

                // A null result or any non-array result leaves the list empty.
                if (res != null && res.GetType() == typeof(object[]))
                {
                    aeTable table = new aeTable(res); 
                    if (table.TextData.Count == 2 && table.NumberData.Count == 1)
                    {
                        SortedList<string, string> items = new SortedList<string, string>();

                        string[] value = table.TextData[0];
                        // The member count comes from the numeric column. A null count prints as
                        // nothing.
                        double?[] Members = table.NumberData[1];
                        string[] Names = table.TextData[2];
                        for (int i = 0; i < value.Length; i++)
                        {
                            // For example, a list named Newsletter with 120 members shows as
                            // "Newsletter (120 contacts)".
                            string key = Names[i] + spc +raldaDex.g[2815] + Members[i].ToString() + raldaDex.g[332]; // "(", " contacts)"
                            // Lists with identical display text keep only the first id.
                            if(!items.ContainsKey(key))items.Add(key, value[i]);
                        }
                        listBox.DataSource = new BindingSource(items, null);
                        listBox.DisplayMember = raldaDex.g[632]; // "key"
                        listBox.ValueMember = raldaDex.g[634];  // "Value"
                        // Preselecting the first row means OK returns something straight away.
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
                // Restores the saved settings, whether or not an exception occurred.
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
            this.okButton.Location = new System.Drawing.Point(253, 12);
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
            this.hintLabel.Size = new System.Drawing.Size(218, 13);
            this.hintLabel.TabIndex = 3;
            this.hintLabel.Text = "Double click on a list, or select and click OK.";
            // ListIdPicker
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(351, 462);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.listBox);
            this.Name = "ListIdPicker";
            this.Text = "Select List";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
