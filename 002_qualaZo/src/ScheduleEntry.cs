using System.Windows.Forms;

namespace qualaZo
{
    class ScheduleEntry
    {
        /// <summary>
        /// Stores all five values exactly as passed, with no checks, so null or empty strings are
        /// kept.
        /// </summary>
        internal ScheduleEntry(string name, string command, string arguments, string description, string schedule)
        {
            Name = name;
            Command = command;
            Arguments = arguments;
            Description = description;
            Schedule = schedule;
        }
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
