/*
 * Holds, as plain strings, the settings for a new scheduled task: what it runs, its description,
 * author, trigger type and start time.
 */
using Microsoft.Win32.TaskScheduler;
using System.Windows.Forms;

namespace qualaZo
{
    /// <summary>
    /// Has no constructor, so each property stays null until it is set.
    /// </summary>
    internal class TaskAdd
    {
        internal string TaskName { get; set; }
        internal string Program { get; set; }
        internal string Arguments { get; set; }
        internal string WorkingDirectory { get; set; }
        internal string Description { get; set; }
        internal string Author { get; set; }
        internal string TriggerType { get; set; }
        internal string StartTime { get; set; }
    }
}
