/*
 * Carries a named task's executable, arguments, path and schedule together as plain strings,
 * without validating any of them.
 */
namespace qualaZo
{
    class TaskActionInfo
    {
        /// <summary>
        /// Stores each argument unchanged, so null or empty values pass straight through.
        /// </summary>
        internal TaskActionInfo(string name, string executable, string arguments, string path, string schedule)
        {
            this.Name = name;
            this.Executable = executable;
            this.Arguments = arguments;
            this.Path = path;
            this.Schedule = schedule;
        }
        internal string Name { get; set; }
        internal string Executable { get; set; }
        internal string Arguments { get; set; }
        internal string Path { get; set; }
        internal string Schedule { get; set; }
    }
}
