/*
 * Groups a task's descriptive fields as strings with no constructor, so every value starts null
 * until a caller assigns it.
 */
namespace qualaZo
{
    class TaskDetails
    {
        internal string Name { get; set; }
        internal string Folder { get; set; }
        internal string Path { get; set; }
        internal string State { get; set; }
        internal string LastRunTime { get; set; }
        internal string NextRunTime { get; set; }
        internal string LastResult { get; set; }
        internal string Description { get; set; }
    }
}
