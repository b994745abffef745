/*
 * Shows a dialog that lists contacts fetched through a Connector and returns the id of the chosen
 * one. The flow matches the other pickers: settle the account, build the controls, then run
 * LoadItems asynchronously. LoadItems snapshots Connector.AeXBxZ.AeJwJ6z, replaces it with a
 * four-entry request, and awaits connector.Aeb3yq. It then binds a label-to-id map sorted by label
 * and restores the snapshot in finally. SelectedId reads the id from the selected pair after the
 * dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia.cyraRa
{
    public class ContactIdPicker : Form
    {
        Connector connector;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Default account value, overwritten on every path through the constructor.
        /// </summary>
        private string account = raldaDex.g[178];
        /// <summary>
        /// Separator between the name and email parts of each label.
        /// </summary>
        string spc = raldaDex.g[281];
        internal ContactIdPicker(Connector ae, string accountValue, bool resolveToken)
        {
            connector = ae;
            if (resolveToken)
            {
                // With resolveToken, the stored value from connector.AexyyQ(raldaDex.g[787])
                // decides the path. If it contains raldaDex.g[186], accountValue is passed through
                // Ae7q1vb7b; otherwise accountValue is used unchanged.
                account = connector.AexyyQ(raldaDex.g[787]);
                if (account.Contains(raldaDex.g[186]))
                {
                    account = connector.Ae7q1vb7b(accountValue);
                }
                else
                {
                    account = accountValue;
                }
            }
            else
            {
                account = accountValue;
            }
            // listBox1 must exist before LoadItems starts, because LoadItems fills it after its
            // await.
            InitializeComponent();
            LoadItems();
        }

        internal string SelectedId()
        {
            // Loaded items are label-to-id pairs, so the id is the pair's Value. The Refreshing...
            // placeholder, or no selection, gives null.
            if (!(listBox1.SelectedItem is KeyValuePair<string, string> kv))
                return null;
            return kv.Value;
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
                // From here until finally, the map holds only the four request entries added
                // below.
                Connector.AeXBxZ.AeJwJ6z.Clear();
                // Make the hard-wired function call
                Connector.AeXBxZ.AeJwJ6z.Add(raldaDex.g[787], account);
                Connector.AeXBxZ.AeJwJ6z.Add(raldaDex.g[640], raldaDex.g[2269]);
                Connector.AeXBxZ.AeJwJ6z.Add(raldaDex.g[2212], raldaDex.g[2665]);
                Connector.AeXBxZ.AeJwJ6z.Add(raldaDex.g[1313], raldaDex.g[581]);

                // Linked to Connector.Ae4vbg0k.AeXzjY, so cancelling that source also stops this
                // request.
                using (System.Threading.CancellationTokenSource cts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(Connector.Ae4vbg0k.AeXzjY.Token)) {
                    object ret = await connector.Aeb3yq(null, cts);
                    // Runs only if the call returned. An exception skips it, and the placeholder
                    // remains.
                    listBox1.Items.Clear();

                    // if it worked, the function should return a table
                    if (ret != null && ret.GetType() == typeof(object[]))
                    {
                        aeTable returned_table = new aeTable(ret);
                        // Expects exactly three text columns, read below as id, name and email at
                        // positions 0, 1 and 2.
                        if (returned_table.Aexb7vX.Count == 3)
                        {
                            // Build the dictionary
                            SortedList<string, string> items = new SortedList<string, string>();
                            // The SortedList is keyed by label, so rows appear in label order
                            // under the default string comparer, not in the returned order.
                            string[] C_id = returned_table.Aexb7vX[0];
                            string[] C_name = returned_table.Aexb7vX[1];
                            string[] C_email = returned_table.Aexb7vX[2];

                            for (int i = 0; i < C_id.Length; i++)
                            {
                                string newKey = C_name[i] + spc + C_email[i];
                                // Rows with the same name and email keep only the first id. For
                                // example, two rows both giving name A and email B produce one
                                // entry that points at the earlier row's id.
                                if (!items.ContainsKey(newKey))
                                {
                                    items.Add(newKey, C_id[i]);
                                }
                            }
                            // Each label is shown and carries its id; SelectedId reads the id from
                            // the pair itself, not from SelectedValue.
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
            button2.Location = new System.Drawing.Point(250, 11);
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
            label1.Location = new System.Drawing.Point(12, 17);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(232, 13);
            label1.TabIndex = 3;
            label1.Text = "Double click on a value, or select and click OK.";
            // 
            // ContactIdPicker
            // 
            AcceptButton = button2;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(351, 462);
            Controls.Add(label1);
            Controls.Add(button2);
            Controls.Add(listBox1);
            Name = "ContactIdPicker";
            Text = "Select Contact";
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
