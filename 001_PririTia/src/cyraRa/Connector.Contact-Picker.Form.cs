/*
 * Shows a modal dialog that lists contacts returned by a connector query, sorted by their display
 * text, and hands back the chosen contact's id. The constructor works out the lookup value, builds
 * the controls and starts LoadItems without awaiting it. LoadItems snapshots the shared
 * Connector.AexyJw.Ae4j2gQw parameters, replaces them with four of its own and awaits the query.
 * It binds the label and detail text of each row to the list, then restores the snapshot in
 * finally. SelectedId reads the id back from the selected pair.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia.cyraRa
{
    public class ContactIdPicker : Form
    {
        private Connector connector;

        private System.ComponentModel.IContainer components;
        private ListBox listBox;
        private Button okButton;

        private Label instructionLabel;

        /// <summary>
        /// Query value sent by LoadItems; both constructor branches overwrite this default.
        /// </summary>
        private string lookupValue = raldaDex.g[182];

        /// <summary>
        /// Separator between the label and detail parts of each display line.
        /// </summary>
        private string spc = raldaDex.g[286];




        /// <summary>
        /// When resolve is true, the AeX9wYZ result only decides the branch. If it contains the
        /// marker, value is resolved through Ae6qbJq; otherwise value is used unchanged, just as
        /// when resolve is false.
        /// </summary>
        internal ContactIdPicker(Connector ae, string value, bool resolve)
        {
            connector = ae;
            if (resolve)
            {
                lookupValue = connector.AeX9wYZ(raldaDex.g[578]);
                if (lookupValue.Contains(raldaDex.g[190]))
                {
                    lookupValue = connector.Ae6qbJq(value);
                }
                else
                {
                    lookupValue = value;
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
        /// Items are bound as KeyValuePair&lt;string, string&gt; pairs from a SortedList, so the
        /// cast holds once data is bound. Value is the contact id, because LoadItems keys the list
        /// by display text.
        /// </summary>
        internal string SelectedId()
        {
            if (listBox.SelectedItem == null)
            {
                return null;
            }
            return ((KeyValuePair<string, string>)listBox.SelectedItem).Value;
        }



        /// <summary>
        /// Is async void and is started by the constructor. The shared parameters are swapped out
        /// for the duration of the await, then restored.
        /// </summary>
        private async void LoadItems()
        {
            // Yields so that loading continues after the constructor has returned.
            await Task.Delay(1);

            Dictionary<string, object> savedParameters = new Dictionary<string, object>();
            foreach (string key in Connector.AexyJw.Ae4j2gQw.Keys)
            {
                savedParameters.Add(key, Connector.AexyJw.Ae4j2gQw[key]);
            }

            try
            {
                // The query takes its inputs only from the shared dictionary, so it is cleared
                // before this dialog's four parameters are added.
                Connector.AexyJw.Ae4j2gQw.Clear();

                Connector.AexyJw.Ae4j2gQw.Add(raldaDex.g[578], lookupValue);
                Connector.AexyJw.Ae4j2gQw.Add(raldaDex.g[711], raldaDex.g[2369]);
                Connector.AexyJw.Ae4j2gQw.Add(raldaDex.g[2310], raldaDex.g[2761]);
                Connector.AexyJw.Ae4j2gQw.Add(raldaDex.g[1406], raldaDex.g[651]);

                // Linked to the connector-wide token so a global cancel also ends this query.
                using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(Connector.AeVwk8b.AeXqxQ.Token))
                {
                    object result = await connector.Aebgy(null, cts);
                    // Drops the placeholder row before results are bound.
                    listBox.Items.Clear();

                    if (result != null && result.GetType() == typeof(object[]))
                    {
                        aeTable table = new aeTable(result);

                        // Requires exactly three string columns: id, label and detail. Any other
                        // shape leaves the list empty.
                        if (table.Ae7xy9vZ.Count == 3)
                        {
                            // Keyed by display text, so rows appear sorted alphabetically by what
                            // the user sees.
                            SortedList<string, string> items = new SortedList<string, string>();
                            string[] ids = table.Ae7xy9vZ[0];
                            string[] labels = table.Ae7xy9vZ[1];
                            string[] details = table.Ae7xy9vZ[2];

                            for (int i = 0; i < ids.Length; i++)
                            {
                                string display = labels[i] + spc +
                                                details[i];

                                // When two rows render the same text, only the first row's id is
                                // kept. For example, ids A and B that both show "Ann Lee" give one
                                // entry with id A.
                                if (!items.ContainsKey(display))
                                {
                                    items.Add(display, ids[i]);
                                }
                            }

                            listBox.DataSource = new BindingSource(items, null);
                            listBox.DisplayMember = raldaDex.g[631];
                            listBox.ValueMember = raldaDex.g[633];

                            if (listBox.Items.Count > 0)
                            {
                                listBox.SelectedIndex = 0;
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                listBox.Items.Clear();
            }
            catch (Exception ex)
            {
                // Any other failure empties the list and shows the error, using the dialog title
                // as the caption.
                listBox.Items.Clear();
                MessageBox.Show(this, ex.Message, Text);
            }
            finally
            {
                // Restores the caller's parameters whether the query succeeded, failed or was
                // cancelled.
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
        /// Builds the controls with a placeholder row. OK is also the AcceptButton, so Enter
        /// confirms the selection.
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
            listBox.Location = new System.Drawing.Point(0, 55);
            listBox.Name = "listBox1";
            listBox.Size = new System.Drawing.Size(351, 407);
            listBox.TabIndex = 0;
            listBox.DoubleClick += ListBox_DoubleClick;
            okButton.BackColor = System.Drawing.SystemColors.Control;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(250, 11);
            okButton.Name = "button2";
            okButton.Size = new System.Drawing.Size(86, 25);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = false;
            okButton.Click += OkButton_Click;
            instructionLabel.AutoSize = true;
            instructionLabel.Location = new System.Drawing.Point(12, 17);
            instructionLabel.Name = "label1";
            instructionLabel.Size = new System.Drawing.Size(232, 13);
            instructionLabel.TabIndex = 3;
            instructionLabel.Text = "Double click on a value, or select and click OK.";
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(351, 462);
            Controls.Add(instructionLabel);
            Controls.Add(okButton);
            Controls.Add(listBox);
            Name = "ContactIdPicker";
            Text = "Select Contact";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
