namespace qualaZo
{
    /// <summary>
    /// Every field is text and there is no constructor, so any property left unset stays null.
    /// </summary>
    class ScheduleRecord
    {
        internal string TaskName { get; set; }
        internal string Folder { get; set; }
        internal string Description { get; set; }
        internal string Triggers { get; set; }
        internal string Actions { get; set; }
        internal string NextRunTime { get; set; }
        internal string LastRunTime { get; set; }
        internal string State { get; set; }


    }




    partial class ScheduleEntry
    {
        /// <summary>
        /// All five parameters are strings, so arguments passed in the wrong order still compile.
        /// Nothing is checked, so null or empty values are stored as given.
        /// </summary>
        internal ScheduleEntry(string name, string command, string arguments, string description, string workingDirectory)
        {
            Name = name;
            Command = command;
            Arguments = arguments;
            Description = description;
            WorkingDirectory= workingDirectory;

        }
        internal string WorkingDirectory { get; set; }



    }
}
