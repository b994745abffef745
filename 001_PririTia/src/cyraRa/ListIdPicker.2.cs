/*
 * Shows a dialog that lists the lists fetched through a Connector, each labeled with its count,
 * and returns the ids of the selection. The constructor settles the account, builds the controls
 * and starts LoadItems. LoadItems snapshots Connector.AeXBxZ.AeJwJ6z, replaces it with a
 * three-entry request, and awaits connector.AeBy0j. It then binds a label-to-id map sorted by
 * label and restores the snapshot in finally. SelectedId walks every selected index and joins the
 * ids it finds there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia.cyraRa
{
    public class ListIdPicker : Form
    {
        Connector connector;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Default account value, kept when resolveToken is true but accountValue does not contain
        /// raldaDex.g[186].
        /// </summary>
        private string account = raldaDex.g[178];
        /// <summary>
        /// Separator between the list name and the count part of each label.
        /// </summary>
        string spc = raldaDex.g[281];
        internal ListIdPicker(Connector ae, string accountValue, bool resolveToken)
        {
            connector = ae;
            // With resolveToken, only a value containing raldaDex.g[186] is passed through
            // connector.Ae7q1vb7b. Without resolveToken, accountValue is used as given.
            if (resolveToken)
            {
                if (accountValue.Contains(raldaDex.g[186]))
                {
                    account = connector.Ae7q1vb7b(accountValue);
                }
            }
            else
            {
                account = accountValue;
            }
            // The controls must exist before LoadItems starts, because LoadItems writes to
            // listBox1 after its await.
            InitializeComponent();
            LoadItems();
        }

        /// <summary>
        /// Joins every selected list id with the separator from raldaDex.g[213]; returns an empty
        /// string, not null, when nothing is selected.
        /// </summary>
        internal string SelectedId()
        {
            string x = string.Empty;
            // Non-pair items, such as the Refreshing... placeholder, are skipped without adding a
            // separator. With nothing selected, the result stays empty.
            if (listBox1.SelectedIndices.Count > 0)
                foreach (int i in listBox1.SelectedIndices)
                {
                    // A separator goes in only before a pair that follows text already collected.
                    // For example, selected ids 7 and 9 give 7, then raldaDex.g[213], then 9.
                    if (x.Length > 0 && listBox1.Items[i] is KeyValuePair<string, string>) x += raldaDex.g[213];
                    if (!(listBox1.Items[i] is KeyValuePair<string, string>)) continue;
                    x +=  ((KeyValuePair<string, string>)listBox1.Items[i]).Value;
                }
            return x;
        }

        private async void LoadItems()
        {
            // Yields once, so the remaining work runs after the constructor has returned.
            await System.Threading.Tasks.Task.Delay(1);
            Dictionary<string, object> savedParameters = new Dictionary<string, object>();
            // The snapshot is taken before the try, so finally always has the complete set to
            // restore.
            foreach (string pn in Connector.AeXBxZ.AeJwJ6z.Keys)
            {
                savedParameters.Add(pn, Connector.AeXBxZ.AeJwJ6z[pn]);
            }
            try
            {
                // From here until finally, the map holds only the three request entries added
                // below.
                Connector.AeXBxZ.AeJwJ6z.Clear();
                // Make the hard-wired function call
                Connector.AeXBxZ.AeJwJ6z.Add(raldaDex.g[787], account);
                Connector.AeXBxZ.AeJwJ6z.Add(raldaDex.g[640], raldaDex.g[2274]);
                Connector.AeXBxZ.AeJwJ6z.Add(raldaDex.g[2212], raldaDex.g[2666]);

                // Linked to Connector.Ae4vbg0k.AeXzjY, so cancelling that source also stops this
                // request; the using disposes the link.
                using (System.Threading.CancellationTokenSource cts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(Connector.Ae4vbg0k.AeXzjY.Token)) {
                    object ret = await connector.AeBy0j(null, cts);
                    // Runs only if the call returned. An exception skips it, and the placeholder
                    // remains.
                    listBox1.Items.Clear();

                    // if it worked, the function should return a table
                    if (ret != null && ret.GetType() == typeof(object[]))
                    {
                        aeTable returned_table = new aeTable(ret);
                        // Expects two text columns and one numeric column. Indexes are column
                        // positions, so the id and name text sit at 0 and 2 and the count at 1.
                        if (returned_table.Aexb7vX.Count == 2 && returned_table.Ae1jY7gY.Count == 1)
                        {
                            // Build the dictionary
                            SortedList<string, string> items = new SortedList<string, string>();
                            // The SortedList is keyed by label, so rows appear sorted by label
                            // rather than in the returned order.
                            string[] C_listId = returned_table.Aexb7vX[0];
                            double?[] C_contact_count = returned_table.Ae1jY7gY[1];
                            string[] C_listName = returned_table.Aexb7vX[2];

                            for (int i = 0; i < C_listId.Length; i++)
                            {
                                // A label is the name, spc, raldaDex.g[2667], the count, then
                                // raldaDex.g[321]. A null count prints as nothing, because
                                // ToString on an empty nullable returns an empty string.
                                string newKey = C_listName[i] + spc + raldaDex.g[2667] + C_contact_count[i].ToString() + raldaDex.g[321];
                                // Duplicate labels keep the id of the first row only.
                                if (!items.ContainsKey(newKey))
                                {
                                    items.Add(newKey, C_listId[i]);
                                }
                            }
                            // Each label is shown and carries its id, which SelectedId reads from
                            // the pair.
                            listBox1.DataSource = new BindingSource(items, null);
                            listBox1.DisplayMember = raldaDex.g[2664];
                            listBox1.ValueMember = raldaDex.g[1281];
                            // Preselects the first label in sort order.
                            if (listBox1.Items.Count > 0)
                                listBox1.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch { }
            finally
            {
                // Restores the snapshot even after a swallowed error, so other users of the shared
                // map get their parameters back.
                Connector.AeXBxZ.AeJwJ6z.Clear();
                foreach (string pn in savedParameters.Keys)
                {
                    Connector.AeXBxZ.AeJwJ6z.Add(pn, savedParameters[pn]);
                }
            }
        }
        private void Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel; Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK; Close();
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK; Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            listBox1 = new System.Windows.Forms.ListBox();
            button2 = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // listBox1
            // 
            listBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            listBox1.FormattingEnabled = true;
            listBox1.Items.AddRange(new object[] {
                                                       "Refreshing..."});
            listBox1.Location = new System.Drawing.Point(0, 55);
            listBox1.Name = "listBox1";
            listBox1.Size = new System.Drawing.Size(351, 407);
            listBox1.TabIndex = 0;
            listBox1.DoubleClick += new System.EventHandler(listBox1_DoubleClick);
            // 
            // button2
            // 
            button2.BackColor = SystemColors.Control;
            button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            button2.Location = new System.Drawing.Point(253, 12);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(86, 25);
            button2.TabIndex = 2;
            button2.Text = "OK";
            button2.UseVisualStyleBackColor = false;
            button2.Click += new System.EventHandler(button2_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 18);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(218, 13);
            label1.TabIndex = 3;
            label1.Text = "Double click on a list, or select and click OK.";
            // 
            // ListIdPicker
            // 
            AcceptButton = button2;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(351, 462);
            Controls.Add(label1);
            Controls.Add(button2);
            Controls.Add(listBox1);
            Name = "ListIdPicker";
            Text = "Select List";
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
