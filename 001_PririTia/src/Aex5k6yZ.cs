using System.Runtime.InteropServices;

namespace PririTia
{
    /// <summary>
    /// The task pane control of the main version's pane (Ae4kwVq.AeqkY0v creates it and hands it
    /// to CustomTaskPaneFactory, as the other versions do with Aexxxj/AeXXJv). Content is the pane
    /// it shows; its step list (AeQZVz) is listed in the control.
    /// </summary>
    [ComVisible(true)]
    public class Aex5k6yZ : System.Windows.Forms.UserControl
    {
        internal Ae4kwVq Content { get; }

        /// <summary>COM needs this constructor. Built this way, Content stays null.</summary>
        public Aex5k6yZ()
        {
        }

        internal Aex5k6yZ(Ae4kwVq ae)
        {
            Content = ae;
            var steps = new System.Windows.Forms.ListBox { Dock = System.Windows.Forms.DockStyle.Fill };
            foreach (AeXqKV step in ae.AeQZVz)
            {
                steps.Items.Add(step.Name);
            }
            ae.AeQZVz.CollectionChanged += (sender, e) =>
            {
                steps.Items.Clear();
                foreach (AeXqKV step in ae.AeQZVz)
                {
                    steps.Items.Add(step.Name);
                }
            };
            Controls.Add(steps);
        }
    }
}
