/*
 * Shows a modal dialog that lists the lists returned by a connector query, each with its count,
 * and reports the ids of the selected entries. The constructor decides the lookup value, builds
 * the controls and starts LoadItems without awaiting it. LoadItems temporarily replaces the shared
 * Connector.AexyJw.Ae4j2gQw parameters with three of its own and awaits the query. It binds the
 * name-and-count lines, sorted by display text, then restores the caller's parameters in finally.
 * SelectedId joins the ids of every selected row into one string.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia.cyraRa
{
    public class ListIdPicker : Form
    {

        private Connector connector;

        private System.ComponentModel.IContainer components;
        private ListBox listBox;
        private Button okButton;

        private Label instructionLabel;

        /// <summary>
        /// Query value used by LoadItems; it keeps this default when resolve is true and value
        /// lacks the marker text.
        /// </summary>
        private string lookupValue = raldaDex.g[182];

        /// <summary>
        /// Separator between the list name and its count part.
        /// </summary>
        private string spc = raldaDex.g[286];




        /// <summary>
        /// InitializeComponent has to come before LoadItems, because loading rebinds listBox. With
        /// resolve true, value must be non-null for Contains.
        /// </summary>
        internal ListIdPicker(Connector ae, string value, bool resolve)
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
        /// Returns an empty string, not null, when nothing is selected. Entries that are not
        /// key/value pairs, such as the placeholder row, are skipped.
        /// </summary>
        internal string SelectedId()
        {
            string thisId = string.Empty;

            if (listBox.SelectedIndices.Count > 0)
            {
                foreach (int i in listBox.SelectedIndices)
                {
                    if (!(listBox.Items[i] is KeyValuePair<string, string> kv))
                    {
                        continue;
                    }
                    // The separator is placed only between ids. Selected ids 7 and 9 give "7",
                    // then the separator, then "9"; a single selection gives just its id.
                    if (thisId.Length > 0)
                    {
                        thisId += raldaDex.g[218];
                    }
                    thisId += kv.Value;
                }
            }

            return thisId;
        }



        /// <summary>
        /// Is async void, so exceptions are handled inside and the constructor does not wait for
        /// loading to finish.
        /// </summary>
        private async void LoadItems()
        {
            // Yields so that the query runs after the constructor has returned.
            await Task.Delay(1);

            // Snapshot of the shared parameters, which the query reads and this method overwrites.
            Dictionary<string, object> savedParameters = new Dictionary<string, object>();
            foreach (string key in Connector.AexyJw.Ae4j2gQw.Keys)
            {
                savedParameters.Add(key, Connector.AexyJw.Ae4j2gQw[key]);
            }

            try
            {

                // Clears the shared dictionary so that only this dialog's three parameters reach
                // the query.
                Connector.AexyJw.Ae4j2gQw.Clear();
                Connector.AexyJw.Ae4j2gQw.Add(raldaDex.g[578], lookupValue);
                Connector.AexyJw.Ae4j2gQw.Add(raldaDex.g[711], raldaDex.g[2374]);
                Connector.AexyJw.Ae4j2gQw.Add(raldaDex.g[2310], raldaDex.g[2762]);

                // Ties the query to the connector-wide cancellation token.
                using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(Connector.AeVwk8b.AeXqxQ.Token))
                {
                    object result = await connector.Ae7b3gW(null, cts);
                    // Removes the placeholder row before the results are bound.
                    listBox.Items.Clear();

                    if (result != null && result.GetType() == typeof(object[]))
                    {
                        aeTable table = new aeTable(result);

                        // Expects two string columns and one numeric column; any other shape
                        // leaves the list empty.
                        if (table.Ae7xy9vZ.Count == 2 && table.Ae4j2wGX.Count == 1)
                        {
                            // Keyed by display text, so entries show sorted by name and the id
                            // travels as the pair's value.
                            SortedList<string, string> items = new SortedList<string, string>();
                            string[] ids = table.Ae7xy9vZ[0];
                            // A null count prints as empty text, because Nullable<T>.ToString
                            // returns "" when there is no value.
                            double?[] counts = table.Ae4j2wGX[1];
                            string[] names = table.Ae7xy9vZ[2];

                            for (int i = 0; i < ids.Length; i++)
                            {
                                string display = names[i] + spc +
                                                raldaDex.g[2763] + counts[i].ToString() + raldaDex.g[331];

                                // Rows with identical display text collapse into one entry that
                                // keeps the first row's id.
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
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                MessageBox.Show(ex.Message);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Puts the caller's parameters back on every exit path.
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
        /// Builds the controls with a placeholder row, and makes OK the AcceptButton so Enter
        /// confirms.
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
            okButton.Location = new System.Drawing.Point(253, 12);
            okButton.Name = "button2";
            okButton.Size = new System.Drawing.Size(86, 25);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = false;
            okButton.Click += OkButton_Click;
            instructionLabel.AutoSize = true;
            instructionLabel.Location = new System.Drawing.Point(12, 18);
            instructionLabel.Name = "label1";
            instructionLabel.Size = new System.Drawing.Size(218, 13);
            instructionLabel.TabIndex = 3;
            instructionLabel.Text = "Double click on a list, or select and click OK.";
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(351, 462);
            Controls.Add(instructionLabel);
            Controls.Add(okButton);
            Controls.Add(listBox);
            Name = "ListIdPicker";
            Text = "Select List";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
