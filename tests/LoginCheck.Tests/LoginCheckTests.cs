using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.CSharp;
using Microsoft.Win32.TaskScheduler;
using Xunit;

namespace LoginCheck.Tests
{
    /// <summary>
    /// Runs LoginCheck.exe as a user would, each time in a fresh process: Mono reads HOME (the Personal folder)
    /// once per process, and Program keeps its folders in static state. Each run has its own temporary
    /// program folder (holding qualaZo.exe; also its working directory unless a test names another), HOME and task store.
    /// </summary>
    public sealed class LoginCheckTests : IDisposable
    {
        private const string Licence = "aeLicense11.config", Queue = "aeRefreshQueue.config";
        private readonly string root = Path.Combine(Path.GetTempPath(), "LoginCheckTests-" + Guid.NewGuid().ToString("N"));
        private readonly string app, home, store;

        public LoginCheckTests()
        {
            app = Directory.CreateDirectory(Path.Combine(root, "app")).FullName;
            home = Directory.CreateDirectory(Path.Combine(root, "home")).FullName;
            store = Path.Combine(root, "store");
            foreach (string file in new[] { "LoginCheck.exe", "Microsoft.Win32.TaskScheduler.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(app, file));
            // Stands in for qualaZo.exe: marks in its working directory that it was started.
            CompilerResults fake = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(app, "qualaZo.exe") },
                "class P { static void Main() { System.IO.File.WriteAllText(\"qualaZo.started\", \"\"); } }");
            Assert.Empty(fake.Errors);
        }

        public void Dispose() => Directory.Delete(root, true);

        [Fact]
        public void LicenceBesideExeNamesUserDataFolder_ValueMayHoldEquals_QueueFileThereIsDeleted()
        {
            string data = Path.Combine(root, "data=1"), other = Path.Combine(root, "other");
            File.WriteAllLines(Path.Combine(app, Licence), new[] { "UserSomeoneElse=" + other, "", "User" + Environment.UserName + "=" + data });
            string[] queues = { Path.Combine(data, Queue), Path.Combine(other, Queue), Path.Combine(home, "PririTiaAddin", Queue) };
            foreach (string queue in queues)
                Touch(queue);

            RunLoginCheck();

            Assert.Equal(new[] { false, true, true }, Array.ConvertAll(queues, File.Exists));
        }

        [Fact]
        public void LicenceInDocumentsWithOnlyAnotherUsersLine_FallsBackToAddinFolder()
        {
            string other = Path.Combine(root, "other");
            File.WriteAllText(Touch(Path.Combine(home, "PririTiaAddin", Licence)), "UserSomeoneElse=" + other);
            string[] queues = { Path.Combine(home, "PririTiaAddin", Queue), Path.Combine(other, Queue) };
            foreach (string queue in queues)
                Touch(queue);

            RunLoginCheck();

            Assert.Equal(new[] { false, true }, Array.ConvertAll(queues, File.Exists));
        }

        [Fact]
        public void NoLicenceAnywhere_QueueFileInDocumentsIsDeleted()
        {
            string queue = Touch(Path.Combine(home, Queue));

            RunLoginCheck();

            Assert.False(File.Exists(queue));
        }

        [Fact]
        public void FailedRefreshTask_StartsQualaZo()
        {
            StoreTask("NightlyBackup", 0);
            StoreTask("PririTiaRefresh1", 1);

            RunLoginCheck();

            Assert.True(QualaZoStarted(TimeSpan.FromSeconds(30)));
        }

        [Fact]
        public void FailedRefreshTask_StartedFromAnotherFolder_StartsQualaZo()
        {
            StoreTask("PririTiaRefresh1", 1);
            string elsewhere = Directory.CreateDirectory(Path.Combine(root, "elsewhere")).FullName;

            RunLoginCheck(elsewhere);

            Assert.True(QualaZoStarted(TimeSpan.FromSeconds(30), elsewhere));
        }

        [Fact]
        public void FailedTaskNotNamedPririTiaRefresh_StartsNothing()
        {
            StoreTask("NightlyBackup", 1);

            RunLoginCheck();

            Assert.False(QualaZoStarted(TimeSpan.FromSeconds(3)));
        }

        [Fact]
        public void AllRefreshTasksSucceeded_StartsNothing()
        {
            StoreTask("PririTiaRefresh1", 0);
            StoreTask("PririTiaRefresh2", 0);

            RunLoginCheck();

            Assert.False(QualaZoStarted(TimeSpan.FromSeconds(3)));
        }

        private static string Touch(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Empty);
            return path;
        }

        /// <summary>Registers a task whose program exits with <paramref name="exitCode"/>, runs it and waits for its result.</summary>
        private void StoreTask(string name, int exitCode)
        {
            Environment.SetEnvironmentVariable("TASKSCHEDULER_STORE", store);
            using (var service = new TaskService())
            {
                TaskDefinition definition = service.NewTask();
                definition.Actions.Add(new ExecAction("/bin/sh", "-c \"exit " + exitCode + "\""));
                Task task = service.RootFolder.RegisterTaskDefinition(name, definition);
                task.Run();
                for (int i = 0; i < 400 && task.State == TaskState.Running; i++)
                    Thread.Sleep(50);
                Assert.Equal(exitCode, task.LastTaskResult);
            }
        }

        /// <summary>Starts LoginCheck.exe under Xvfb (it sets up WinForms) from its folder or <paramref name="workingDirectory"/>, and waits for it.</summary>
        private void RunLoginCheck(string workingDirectory = null)
        {
            var start = new ProcessStartInfo("xvfb-run", "-a mono \"" + Path.Combine(app, "LoginCheck.exe") + "\"") { WorkingDirectory = workingDirectory ?? app, UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["TASKSCHEDULER_STORE"] = store;
            using (Process process = Process.Start(start))
            {
                string errors = process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "LoginCheck did not exit");
                Assert.True(process.ExitCode == 0, "LoginCheck failed: " + errors);
            }
        }

        private bool QualaZoStarted(TimeSpan wait, string workingDirectory = null)
        {
            string marker = Path.Combine(workingDirectory ?? app, "qualaZo.started");
            for (DateTime end = DateTime.Now + wait; DateTime.Now < end; Thread.Sleep(100))
                if (File.Exists(marker))
                    return true;
            return File.Exists(marker);
        }
    }
}
