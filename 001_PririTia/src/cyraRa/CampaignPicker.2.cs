/*
 * Shows a dialog that lists campaigns fetched through a Connector and lets the user pick one by
 * id. The constructor settles the account value, builds the controls, then starts LoadItems, which
 * runs asynchronously. LoadItems saves the shared parameter map Connector.AeXBxZ.AeJwJ6z, replaces
 * it with a fixed request, and awaits connector.AeV2yB. It then binds the returned table to the
 * list as an id-to-label map and puts the saved parameters back. After the dialog closes with OK,
 * from the button or a double click, the caller reads the chosen id through SelectedId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia.cyraRa
{
    public class CampaignPicker : Form
    {
        Connector connector;
        /// <summary>
        /// Default account value, kept when resolveToken is true but accountValue does not contain
        /// the raldaDex.g[186] text.
        /// </summary>
        private string account = raldaDex.g[178];
        /// <summary>
        /// Separator placed between the date, name and status parts of each list label.
        /// </summary>
        string spc = raldaDex.g[281];
        internal CampaignPicker(Connector ae, string accountValue, bool resolveToken)
        {
            connector = ae;
            // With resolveToken, a value is passed through connector.Ae7q1vb7b only if it contains
            // raldaDex.g[186]; otherwise the field default stays. Without resolveToken,
            // accountValue is used as given.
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
            // Not awaited: LoadItems returns at its first await, so the constructor finishes while
            // the list still shows the Refreshing... placeholder.
            LoadItems();


        }

        /// <summary>
        /// Returns the value bound through ValueMember for the selected row, which is a campaign id
        /// or the fixed raldaDex.g[178] first key. Returns null while nothing is bound or selected.
        /// </summary>
        internal string SelectedId()
        {
            if (listBox1.SelectedValue == null)
                return null;
            return listBox1.SelectedValue.ToString();
        }

        private async void LoadItems()
        {
            // Yields once, so the remaining work runs after the constructor has returned.
            await System.Threading.Tasks.Task.Delay(1);
            Dictionary<string, object> savedParameters = new Dictionary<string, object>();
            // Set only after the snapshot is complete and just before the map is cleared, so
            // finally restores the map only if it was actually replaced.
            bool cleared = false;
            try
            {
                // Snapshot of every current parameter; the shared map is reused for this request
                // and must be put back afterwards.
                foreach (string pn in Connector.AeXBxZ.AeJwJ6z.Keys)
                {
                    savedParameters.Add(pn, Connector.AeXBxZ.AeJwJ6z[pn]);
                }
                cleared = true;
                // Cleared so that, during the call, the map holds only the account entry and the
                // two fixed entries added next.
                Connector.AeXBxZ.AeJwJ6z.Clear();
                // Make the hard-wired function call
                Connector.AeXBxZ.AeJwJ6z.Add(raldaDex.g[787], account);
                Connector.AeXBxZ.AeJwJ6z.Add(raldaDex.g[640], raldaDex.g[2217]);
                Connector.AeXBxZ.AeJwJ6z.Add(raldaDex.g[2212], raldaDex.g[2662]);

                // Linked to Connector.Ae4vbg0k.AeXzjY, so cancelling that source also cancels this
                // request; the using disposes the link afterwards.
                using (System.Threading.CancellationTokenSource cts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(Connector.Ae4vbg0k.AeXzjY.Token)) {
                    object ret = await connector.AeV2yB(null, cts);
                    // Removes the placeholder once the call returns. If the call throws, this line
                    // is skipped and Refreshing... stays.
                    listBox1.Items.Clear();

                    // if it worked, the function should return a table
                    if (ret != null && ret.GetType() == typeof(object[]))
                    {
                        aeTable returned_table = new aeTable(ret);
                        // Expects three text columns and one date column. The indexes below are
                        // column positions, so text sits at 0, 2 and 3 and the date at 1.
                        if (returned_table.Aexb7vX.Count == 3 && returned_table.AeXbXx.Count == 1)  // requested columns and any mandatory columns aren't returned, don't proceed
                        {
                            // Build the dictionary
                            Dictionary<string, string> items = new Dictionary<string, string>();
                            // A fixed first row keyed raldaDex.g[178] precedes the campaigns. A
                            // campaign id equal to that key, or any repeated id, makes Add throw,
                            // and the empty catch then leaves the list empty.
                            items.Add(raldaDex.g[178], raldaDex.g[2663]);
                            string[] C_id  = returned_table.Aexb7vX[0];
                            DateTime?[] C_created_at = returned_table.AeXbXx[1];
                            string[] C_name = returned_table.Aexb7vX[2];
                            string[] C_status = returned_table.Aexb7vX[3];
                            for (int i = 0; i < C_id.Length; i++)
                            {
                                DateTime? c1 = C_created_at[i];
                                // A missing creation date shows as today's date instead of failing
                                // the row.
                                if (!c1.HasValue) c1 = DateTime.Today;
                                string newKey = c1.Value.ToString(raldaDex.g[874]) + spc + C_name[i]+spc+C_status[i];
                                items.Add(C_id[i], newKey);
                            }
                            // Keys here are ids and values are labels, the reverse of the contact
                            // and list pickers, which set these two members the other way round.
                            listBox1.DataSource = new BindingSource(items, null);
                            listBox1.DisplayMember = raldaDex.g[1281];
                            listBox1.ValueMember = raldaDex.g[2664];
                            // Preselects the first row, which is the fixed raldaDex.g[178] entry.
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
                if (cleared)
                {
                    Connector.AeXBxZ.AeJwJ6z.Clear();
                    foreach (string pn in savedParameters.Keys)
                    {
                        Connector.AeXBxZ.AeJwJ6z.Add(pn, savedParameters[pn]);
                    }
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

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;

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
            listBox1.Location = new System.Drawing.Point(0, 44);
            listBox1.Name = "listBox1";
            listBox1.Size = new System.Drawing.Size(505, 225);
            listBox1.TabIndex = 0;
            listBox1.DoubleClick += new System.EventHandler(listBox1_DoubleClick);
            // 
            // button2
            // 
            button2.BackColor = SystemColors.Control;
            button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            button2.Location = new System.Drawing.Point(407, 12);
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
            label1.Size = new System.Drawing.Size(310, 13);
            label1.TabIndex = 3;
            label1.Text = "Double click on a campaign, or select a campaign and click OK.";
            // 
            // CampaignPicker
            // 
            AcceptButton = button2;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(505, 269);
            Controls.Add(label1);
            Controls.Add(button2);
            Controls.Add(listBox1);
            Name = "CampaignPicker";
            Text = "Select Campaign";
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
