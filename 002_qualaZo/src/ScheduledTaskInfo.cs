using System.Windows.Forms;

namespace qualaZo
{
    /// <summary>
    /// Every field, run times and triggers included, is plain text that is never parsed or checked
    /// here, and properties left unset stay null.
    /// </summary>
    class ScheduledTaskInfo
    {
        internal string Name
        {
            get;
            set;
        }
        internal string Folder
        {
            get;
            set;
        }
        internal string Description
        {
            get;
            set;
        }
        internal string Author
        {
            get;
            set;
        }
        internal string Status
        {
            get;
            set;
        }
        internal string LastRunTime
        {
            get;
            set;
        }
        internal string NextRunTime
        {
            get;
            set;
        }
        internal string Triggers
        {
            get;
            set;
        }
    }
}
