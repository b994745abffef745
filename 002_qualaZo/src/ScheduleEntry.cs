using System.Windows.Forms;

namespace qualaZo
{
    partial class ScheduleEntry
    {
        internal string Name
        {
            get;
            set;
        }
        internal string Command
        {
            get;
            set;
        }
        internal string Arguments
        {
            get;
            set;
        }
        internal string Description
        {
            get;
            set;
        }
        /// <summary>
        /// Schedule is free text, and every property stays writable after construction.
        /// </summary>
        internal string Schedule
        {
            get;
            set;
        }
    }
}
