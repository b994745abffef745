/*
 * Shows a modal dialog that lists campaigns returned by a connector query and reports which one
 * the user picked. The constructor sets the lookup value, builds the controls, then starts
 * LoadItems without awaiting it. LoadItems swaps its own query parameters into the shared
 * Connector.AexyJw.Ae4j2gQw dictionary, awaits the query and turns the returned table into date,
 * name and status lines bound to the list. It then puts the caller's original parameters back.
 * After the dialog closes, the caller reads the choice through SelectedId.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia.cyraRa
{
    public class CampaignPicker : Form
    {
        private Connector connector;

        private System.ComponentModel.IContainer components;
        private ListBox listBox;
        private Button okButton;

        private Label instructionLabel;

        /// <summary>
        /// Query value sent by LoadItems; it keeps this default when resolve is true and value
        /// lacks the marker text the constructor checks for.
        /// </summary>
        private string lookupValue = raldaDex.g[182];

        /// <summary>
        /// Separator placed between the date, name and status parts of each display line.
        /// </summary>
        private string spc = raldaDex.g[286];




        /// <summary>
        /// InitializeComponent must run before LoadItems, because LoadItems clears and rebinds
        /// listBox. When resolve is true, value must not be null, since Contains is called on it.
        /// </summary>
        internal CampaignPicker(Connector ae, string value, bool resolve)
        {
            connector = ae;
            if (resolve)
            {
                if (value.Contains(raldaDex.g[190]))
                {
                    lookupValue = connector.Ae6qbJq(value);
                }
            }
            else
            {
                lookupValue = value;
            }
            InitializeComponent();
            LoadItems();
        }



        /// <summary>
        /// Returns null when no row is selected, otherwise the bound value-member text of the
        /// selected entry.
        /// </summary>
        internal string SelectedId()
        {
            if (listBox.SelectedValue == null)
            {
                return null;
            }
            return listBox.SelectedValue.ToString();
        }



        /// <summary>
        /// Is async void, so the constructor cannot await it and any exception must be handled
        /// inside; the bare catch below swallows all of them.
        /// </summary>
        private async void LoadItems()
        {
            // Yields so that the rest of the method runs after the constructor has returned.
            await Task.Delay(1);

            // Snapshot of the shared parameter dictionary, restored in finally so callers see
            // their parameters unchanged once the query is done.
            Dictionary<string, object> savedParameters = new Dictionary<string, object>();
            foreach (string key in Connector.AexyJw.Ae4j2gQw.Keys)
            {
                savedParameters.Add(key, Connector.AexyJw.Ae4j2gQw[key]);
            }

            try
            {

                // The query reads its inputs from the shared dictionary, so it is emptied and
                // filled with only this dialog's three parameters.
                Connector.AexyJw.Ae4j2gQw.Clear();
                Connector.AexyJw.Ae4j2gQw.Add(raldaDex.g[578], lookupValue);
                Connector.AexyJw.Ae4j2gQw.Add(raldaDex.g[711], raldaDex.g[2317]);
                Connector.AexyJw.Ae4j2gQw.Add(raldaDex.g[2310], raldaDex.g[2759]);

                // Linking to the connector-wide token lets a global cancel stop this query too.
                using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(Connector.AeVwk8b.AeXqxQ.Token))
                {
                    object result = await connector.AeBzZ(null, cts);
                    // Removes the placeholder row, so the list stays empty if the result has an
                    // unexpected type or shape.
                    listBox.Items.Clear();

                    if (result != null && result.GetType() == typeof(object[]))
                    {
                        aeTable table = new aeTable(result);

                        // Only a result with exactly three string columns and one date column is
                        // shown; anything else leaves the list empty.
                        if (table.Ae7xy9vZ.Count == 3 && table.Ae6xY2x8q.Count == 1)
                        {
                            Dictionary<string, string> items = new Dictionary<string, string>();
                            // A fixed first entry goes in before the rows, so it is always the
                            // first item and gets selected by default.
                            items.Add(raldaDex.g[182], raldaDex.g[2760]);
                            string[] ids = table.Ae7xy9vZ[0];
                            DateTime?[] dates = table.Ae6xY2x8q[1];
                            string[] names = table.Ae7xy9vZ[2];
                            string[] statuses = table.Ae7xy9vZ[3];

                            for (int i = 0; i < ids.Length; i++)
                            {
                                DateTime? date = dates[i];
                                // A missing date is shown as today's date rather than left blank.
                                date = ((!date.HasValue) ? new DateTime?(DateTime.Today) : date);

                                string display = date.Value.ToString(raldaDex.g[952]) + spc +
                                                names[i] + spc +
                                                statuses[i];

                                // A repeated id makes Dictionary.Add throw, which the bare catch
                                // swallows, so the list stays empty.
                                items.Add(ids[i], display);
                            }

                            listBox.DataSource = new BindingSource(items, null);
                            listBox.DisplayMember = raldaDex.g[633];
                            listBox.ValueMember = raldaDex.g[631];

                            if (listBox.Items.Count > 0)
                            {
                                listBox.SelectedIndex = 0;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs on success, failure and cancel alike, replacing this dialog's parameters
                // with the snapshot taken before the query.
                Connector.AexyJw.Ae4j2gQw.Clear();
                foreach (string key in savedParameters.Keys)
                {
                    Connector.AexyJw.Ae4j2gQw.Add(key, savedParameters[key]);
                }
            }
        }



        private void CancelButton_Click(object sender, EventArgs eArgs)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }



        private void OkButton_Click(object sender, EventArgs eArgs)
        {
            DialogResult = DialogResult.OK;
            Close();
        }



        private void ListBox_DoubleClick(object sender, EventArgs eArgs)
        {
            DialogResult = DialogResult.OK;
            Close();
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Builds the controls. The list starts with a placeholder row until LoadItems replaces it,
        /// and the OK button doubles as AcceptButton so Enter confirms.
        /// </summary>
        private void InitializeComponent()
        {
            listBox = new ListBox();
            okButton = new Button();
            instructionLabel = new Label();
            SuspendLayout();
            listBox.Dock = DockStyle.Top;
            listBox.FormattingEnabled = true;
            listBox.Items.AddRange(new object[] { "Refreshing..." });
            listBox.Location = new System.Drawing.Point(0, 44);
            listBox.Name = "listBox1";
            listBox.Size = new System.Drawing.Size(505, 225);
            listBox.TabIndex = 0;
            listBox.DoubleClick += ListBox_DoubleClick;
            okButton.BackColor = System.Drawing.SystemColors.Control;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(407, 12);
            okButton.Name = "button2";
            okButton.Size = new System.Drawing.Size(86, 25);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = false;
            okButton.Click += OkButton_Click;
            instructionLabel.AutoSize = true;
            instructionLabel.Location = new System.Drawing.Point(12, 18);
            instructionLabel.Name = "label1";
            instructionLabel.Size = new System.Drawing.Size(310, 13);
            instructionLabel.TabIndex = 3;
            instructionLabel.Text = "Double click on a campaign, or select a campaign and click OK.";
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(505, 269);
            Controls.Add(instructionLabel);
            Controls.Add(okButton);
            Controls.Add(listBox);
            Name = "CampaignPicker";
            Text = "Select Campaign";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
