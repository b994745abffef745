// Stand-in for the Windows Task Scheduler service (the TaskScheduler package only drives that Windows service).
// A task is one XML file in the store; Run() starts its action's program here and, once it exits, writes
// its exit code and start time back into that file, as the service records a task's last run.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskState
    {
        Ready = 3,
        Running = 4,
    }

    /// <summary>A registered task, read from its file in the store.</summary>
    public partial class Task
    {
        /// <summary>The last results the service records while a task runs and before it ever ran.</summary>
        internal const int Running = 0x41301, NotYetRun = 0x41303;
        private static readonly object fileLock = new object();
        private readonly TaskService service;
        private TaskDefinition definition;

        internal Task(TaskService service, string name)
        {
            this.service = service;
            Name = name;
        }

        public string Name { get; }
        public string Path => "\\" + Name;
        public TaskFolder Folder => service.RootFolder;

        public TaskDefinition Definition => definition ?? (definition = TaskDefinition.FromXml(Load()));

        public int LastTaskResult => ReadRunInfo().LastTaskResult;
        public DateTime LastRunTime => ReadRunInfo().LastRunTime;
        public TaskState State => LastTaskResult == Running ? TaskState.Running : TaskState.Ready;

        /// <summary>The earliest time a trigger fires after now, or DateTime.MinValue when none will.</summary>
        public DateTime NextRunTime
        {
            get
            {
                DateTime now = DateTime.Now;
                return Definition.Triggers.Select(t => t.NextAfter(now)).Where(d => d > now).DefaultIfEmpty(DateTime.MinValue).Min();
            }
        }

        /// <summary>Writes changes made to <see cref="Definition"/> back to the store.</summary>
        public void RegisterChanges() => Save(Definition, ReadRunInfo());

        /// <summary>
        /// Starts the program of the task's first action with its arguments and working directory; the exit code
        /// and start time are recorded when it exits. The run is watched by this process only.
        /// </summary>
        public RunningTask Run()
        {
            ExecAction action = Definition.Actions.FirstOrDefault() ?? throw new InvalidOperationException("Task " + Name + " has no action.");
            var process = new Process { StartInfo = new ProcessStartInfo(action.Path, action.Arguments ?? string.Empty) { UseShellExecute = false }, EnableRaisingEvents = true };
            if (!string.IsNullOrEmpty(action.WorkingDirectory))
                process.StartInfo.WorkingDirectory = action.WorkingDirectory;
            DateTime started = DateTime.Now;
            process.Exited += (s, e) => SaveRunInfo(new RunInfo(started, process.ExitCode));
            SaveRunInfo(new RunInfo(started, Running));
            try
            {
                process.Start();
            }
            catch (Win32Exception ex)
            {
                // The service records a start failure as the HRESULT of the Win32 error (e.g. 0x80070002).
                SaveRunInfo(new RunInfo(started, unchecked((int)0x80070000) | ex.NativeErrorCode));
                throw;
            }
            return new RunningTask(service, Name, process);
        }

        internal RunInfo ReadRunInfo()
        {
            XElement run = Load().Element("RunInfo");
            return run == null ? RunInfo.NotYetRun : new RunInfo((DateTime)run.Attribute("LastRunTime"), (int)run.Attribute("LastTaskResult"));
        }

        /// <summary>Replaces the run record in the task's file; a task deleted meanwhile keeps none.</summary>
        private void SaveRunInfo(RunInfo runInfo)
        {
            lock (fileLock)
            {
                if (!File.Exists(service.FileOf(Name)))
                    return;
                XElement root = Load();
                root.Element("RunInfo")?.Remove();
                Write(root, runInfo);
            }
        }

        internal void Save(TaskDefinition taskDefinition, RunInfo runInfo) => Write(taskDefinition.ToXml(), runInfo);

        private void Write(XElement root, RunInfo runInfo)
        {
            root.Add(new XElement("RunInfo", new XAttribute("LastRunTime", runInfo.LastRunTime), new XAttribute("LastTaskResult", runInfo.LastTaskResult)));
            lock (fileLock)
            {
                Directory.CreateDirectory(service.StorePath);
                root.Save(service.FileOf(Name));
            }
        }

        private XElement Load()
        {
            lock (fileLock)
            {
                return XElement.Load(service.FileOf(Name));
            }
        }
    }

    /// <summary>A task started by <see cref="Task.Run"/>.</summary>
    public sealed partial class RunningTask : Task
    {
        internal RunningTask(TaskService service, string name, Process process) : base(service, name)
        {
            EnginePID = (uint)process.Id;
        }

        /// <summary>The id of the started process (here the program runs without a separate engine process).</summary>
        public uint EnginePID { get; }
    }

    internal struct RunInfo
    {
        internal static readonly RunInfo NotYetRun = new RunInfo(DateTime.MinValue, Task.NotYetRun);

        internal RunInfo(DateTime lastRunTime, int lastTaskResult)
        {
            LastRunTime = lastRunTime;
            LastTaskResult = lastTaskResult;
        }

        internal DateTime LastRunTime { get; }
        internal int LastTaskResult { get; }
    }
}
