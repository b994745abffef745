/*
 * Holds one task action's details as plain strings: its task name, action type, program, arguments
 * and working directory.
 */
namespace qualaZo
{
    internal class GetActions
    {
        /// <summary>
        /// Sets all five values at once; the setters still allow later changes.
        /// </summary>
        internal GetActions(string taskName, string actionType, string program, string arguments, string workingDirectory)
        {
            TaskName = taskName;
            ActionType = actionType;
            Program = program;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }
        internal string TaskName { get; set; }
        internal string ActionType { get; set; }
        internal string Program { get; set; }
        internal string Arguments { get; set; }
        internal string WorkingDirectory { get; set; }
    }
}
