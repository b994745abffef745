using System.Runtime.InteropServices;

namespace PririTia
{
    /// <summary>
    /// The task pane control of the main version's pane (WorkbookPane.AeqkY0v creates it and hands it
    /// to CustomTaskPaneFactory, as the other versions do with Aexxxj/AeXXJv). Content is the pane
    /// it shows; its step list (StepItems) is listed in the control, under a toolbar whose buttons
    /// hand their tags to the pane's toolbar dispatcher (AeQ65a).
    /// </summary>
    [ComVisible(true)]
    public class Aex5k6yZ : System.Windows.Forms.UserControl
    {
        internal WorkbookPane Content { get; }

        /// <summary>COM needs this constructor. Built this way, Content stays null.</summary>
        public Aex5k6yZ()
        {
        }

        internal Aex5k6yZ(WorkbookPane ae)
        {
            Content = ae;
            var steps = new System.Windows.Forms.ListBox { Dock = System.Windows.Forms.DockStyle.Fill };
            foreach (StepListItem step in ae.StepItems)
            {
                steps.Items.Add(step.Name);
            }
            ae.StepItems.CollectionChanged += (sender, e) =>
            {
                steps.Items.Clear();
                foreach (StepListItem step in ae.StepItems)
                {
                    steps.Items.Add(step.Name);
                }
            };
            Controls.Add(steps);
            // The pane's toolbar: a button for each tag its dispatcher (AeQ65a) knows, Stop first.
            var toolbar = new System.Windows.Forms.ToolStrip { Dock = System.Windows.Forms.DockStyle.Top };
            foreach (int entry in new[] { 111, 120, 122, 124, 126, 128, 130, 132, 134, 136, 138, 140, 142 })
            {
                string tag = raldaDex.g[entry];
                toolbar.Items.Add(new System.Windows.Forms.ToolStripButton(tag, null, async (sender, e) => await ae.AeQ65a(tag)) { Tag = tag });
            }
            Controls.Add(toolbar);
        }
    }
}
