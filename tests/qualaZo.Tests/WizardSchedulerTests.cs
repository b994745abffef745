using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using qualaZo;
using Xunit;

namespace qualaZo.Tests
{
    /// <summary>
    /// Drives the wizard form as a user would (fields, buttons, the task list) against a temporary
    /// Task Scheduler store. Needs a display (xvfb-run).
    /// </summary>
    public class WizardSchedulerTests : IDisposable
    {
        private readonly string store = Path.Combine(Path.GetTempPath(), "qualaZoTests-" + Guid.NewGuid().ToString("N"));

        public WizardSchedulerTests()
        {
            Environment.SetEnvironmentVariable("TASKSCHEDULER_STORE", store);
        }

        public void Dispose()
        {
            if (Directory.Exists(store))
                Directory.Delete(store, true);
        }

        private static void Store(string name, string program, string arguments)
        {
            using (TaskService ts = new TaskService())
            {
                TaskDefinition td = ts.NewTask();
                td.RegistrationInfo.Description = "stored " + name;
                td.Actions.Add(new ExecAction(program, arguments, null));
                td.Triggers.Add(new DailyTrigger { StartBoundary = new DateTime(2030, 1, 1, 6, 0, 0) });
                ts.RootFolder.RegisterTaskDefinition(name, td);
            }
        }

        private static Task StoredTask(string name)
        {
            using (TaskService ts = new TaskService())
                return ts.GetTask(name);
        }

        private static WizardScheduler Open(params string[] args)
        {
            var form = new WizardScheduler(args);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static T Get<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        private static string[] Rows(Form form) =>
            Get<ListView>(form, "listViewTasks").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        private static void Fill(Form form, string name, string program, string arguments, string description)
        {
            Get<TextBox>(form, "textBoxName").Text = name;
            Get<TextBox>(form, "textBoxProgram").Text = program;
            Get<TextBox>(form, "textBoxArguments").Text = arguments;
            Get<TextBox>(form, "textBoxDescription").Text = description;
        }

        private static void Select(Form form, string name)
        {
            foreach (ListViewItem item in Get<ListView>(form, "listViewTasks").Items)
                item.Selected = item.Text == name;
            Application.DoEvents();
        }

        /// <summary>Clicks the button; a message box it opens is closed (as a user would) and counted.</summary>
        private static int Click(Form form, string button)
        {
            int boxes = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    boxes++;
                    open.Close();
                }
            };
            timer.Start();
            Get<Button>(form, button).PerformClick();
            timer.Stop();
            Application.DoEvents();
            return boxes;
        }

        [Fact]
        public void ListsTheRefreshTasksAndPreselectsTheWorkbookGiven()
        {
            Store("PririTiaRefresh1", "/bin/true", "/data/sales.xlsx");
            Store("PririTiaRefresh2", "/bin/true", "/data/budget.xlsx");
            Store("OtherTask", "/bin/true", null);
            using (var form = Open("/data/budget.xlsx"))
            {
                Assert.Equal(new[] { "PririTiaRefresh1", "PririTiaRefresh2" }, Rows(form));
                ListView list = Get<ListView>(form, "listViewTasks");
                Assert.Equal("PririTiaRefresh2", list.SelectedItems.Cast<ListViewItem>().Single().Text);
                Assert.Equal("stored PririTiaRefresh2", list.Items[1].SubItems[6].Text);
                Assert.Equal("/data/budget.xlsx", Get<ListView>(form, "listViewActions").Items[0].SubItems[2].Text);
            }
        }

        [Fact]
        public void AddsEditsAndDeletesATask()
        {
            using (var form = Open())
            {
                Fill(form, "Sales", "/bin/true", "/data/sales.xlsx", "nightly");
                Assert.Equal(0, Click(form, "buttonAdd"));
                Assert.Equal(new[] { "PririTiaRefreshSales" }, Rows(form));
                Task added = StoredTask("PririTiaRefreshSales");
                Assert.Equal("/data/sales.xlsx", added.Definition.Actions[0].Arguments);
                Assert.Equal("nightly", added.Definition.RegistrationInfo.Description);

                Select(form, "PririTiaRefreshSales");
                Get<TextBox>(form, "textBoxDescription").Text = "weekdays";
                Get<TextBox>(form, "textBoxInterval").Text = "2";
                Assert.Equal(0, Click(form, "buttonSave"));
                Task edited = StoredTask("PririTiaRefreshSales");
                Assert.Equal("weekdays", edited.Definition.RegistrationInfo.Description);
                Assert.Equal(2, ((DailyTrigger)edited.Definition.Triggers[0]).DaysInterval);

                Select(form, "PririTiaRefreshSales");
                Click(form, "buttonDelete");
                Assert.Empty(Rows(form));
                Assert.Null(StoredTask("PririTiaRefreshSales"));
            }
        }

        [Fact]
        public void RefusesAnEmptyNameAndAProgramThatDoesNotExist()
        {
            using (var form = Open())
            {
                Fill(form, "", "/bin/true", "", "");
                Assert.Equal(1, Click(form, "buttonAdd"));
                Assert.Equal("Please enter a task name.", Get<Label>(form, "labelStatus").Text);

                Fill(form, "Sales", "/no/such/program", "", "");
                Assert.Equal(1, Click(form, "buttonAdd"));
                Assert.Contains("does not exist", Get<Label>(form, "labelStatus").Text);
                Assert.Empty(Rows(form));
            }
        }

        [Fact]
        public void RunNowWaitsForTheProgramAndTheExitCodeIsRecorded()
        {
            Store("PririTiaRefresh1", "/bin/sh", "-c \"exit 3\"");
            using (var form = Open("PririTiaRefresh1"))
            {
                Click(form, "buttonRunNow");
                Button run = Get<Button>(form, "buttonRunNow");
                var clock = Stopwatch.StartNew();
                while (!run.Enabled && clock.Elapsed < TimeSpan.FromSeconds(30))
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.Equal("PririTiaRefresh1 finished with exit code 3", Get<Label>(form, "labelStatus").Text);
                while (StoredTask("PririTiaRefresh1").LastTaskResult != 3 && clock.Elapsed < TimeSpan.FromSeconds(30))
                    Thread.Sleep(20);
                Assert.Equal(3, StoredTask("PririTiaRefresh1").LastTaskResult);
            }
        }
    }
}
