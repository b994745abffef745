// Stand-in for the Windows Task Scheduler service (the TaskScheduler package only drives that Windows service).
// Tasks are kept as files, one per task, in the folder the TASKSCHEDULER_STORE environment variable names
// (default: <LocalApplicationData>/TaskScheduler). Only the root folder is kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    /// <summary>The connection to the task store.</summary>
    public sealed partial class TaskService : IDisposable
    {
        internal readonly string StorePath;

        public TaskService()
        {
            StorePath = Environment.GetEnvironmentVariable("TASKSCHEDULER_STORE");
            if (string.IsNullOrEmpty(StorePath))
                StorePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TaskScheduler");
            RootFolder = new TaskFolder(this);
        }

        public TaskFolder RootFolder { get; }

        public TaskDefinition NewTask() => new TaskDefinition();

        /// <summary>The task at <paramref name="taskPath"/> ("\Name" or "Name"), or null when there is none.</summary>
        public Task GetTask(string taskPath)
        {
            string name = taskPath.TrimStart('\\');
            return File.Exists(FileOf(name)) ? new Task(this, name) : null;
        }

        internal string FileOf(string name) => Path.Combine(StorePath, name + ".xml");

        public void Dispose() { }
    }

    /// <summary>The root task folder.</summary>
    public sealed partial class TaskFolder
    {
        private readonly TaskService service;

        internal TaskFolder(TaskService service) { this.service = service; }

        public string Name => "\\";
        public string Path => "\\";

        /// <summary>The tasks stored now, by name.</summary>
        public TaskCollection Tasks
        {
            get
            {
                var names = Directory.Exists(service.StorePath)
                    ? Directory.GetFiles(service.StorePath, "*.xml").Select(System.IO.Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                    : Enumerable.Empty<string>();
                return new TaskCollection(names.Select(n => new Task(service, n)).ToList());
            }
        }

        /// <summary>Writes the task's file, creating or replacing the task; an existing task keeps its run history.</summary>
        public Task RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            string name = path.TrimStart('\\');
            if (name.Length == 0 || name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("Invalid task name: " + path, nameof(path));
            var task = new Task(service, name);
            task.Save(definition, File.Exists(service.FileOf(name)) ? task.ReadRunInfo() : RunInfo.NotYetRun);
            return task;
        }

        public void DeleteTask(string name, bool exceptionOnNotExists = true)
        {
            string file = service.FileOf(name.TrimStart('\\'));
            if (File.Exists(file))
                File.Delete(file);
            else if (exceptionOnNotExists)
                throw new FileNotFoundException("No such task: " + name, file);
        }
    }

    public sealed partial class TaskCollection : IEnumerable<Task>
    {
        private readonly List<Task> tasks;

        internal TaskCollection(List<Task> tasks) { this.tasks = tasks; }

        public IEnumerator<Task> GetEnumerator() => tasks.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
