using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using Task = Microsoft.Win32.TaskScheduler.Task;

namespace qualaZo
{
    /// <summary>
    /// The refresh scheduler wizard: lists the add-in's scheduled refresh tasks (named
    /// PririTiaRefresh...) and adds, edits, deletes and runs them through the Task Scheduler.
    /// A task name or workbook path given on the command line preselects the matching task.
    /// </summary>
    public class WizardScheduler : System.Windows.Forms.Form
    {
        internal const string TaskPrefix = "PririTiaRefresh";
        private const string TriggerOnce = "Once";
        private const string TriggerDaily = "Daily";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView listViewTasks;
        private System.Windows.Forms.ListView listViewActions;
        private System.Windows.Forms.TableLayoutPanel tableFields;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.TextBox textBoxProgram;
        private System.Windows.Forms.TextBox textBoxArguments;
        private System.Windows.Forms.TextBox textBoxWorkingDirectory;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.TextBox textBoxAuthor;
        private System.Windows.Forms.ComboBox comboBoxTrigger;
        private System.Windows.Forms.TextBox textBoxStartTime;
        private System.Windows.Forms.TextBox textBoxInterval;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxTimeout;
        private System.Windows.Forms.FlowLayoutPanel panelButtons;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonRunNow;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelStatus;

        private readonly List<TaskDetails> tasks = new List<TaskDetails>();

        public WizardScheduler(string[] args)
        {
            InitializeComponent();
            textBoxName.Text = TaskPrefix;
            textBoxAuthor.Text = Environment.UserName;
            comboBoxTrigger.SelectedItem = TriggerDaily;
            textBoxStartTime.Text = DateTime.Today.AddDays(1).AddHours(6).ToString("g");
            LoadTasks(args != null && args.Length > 0 ? args[0] : null);
        }

        #region Task list

        /// <summary>
        /// Reads the PririTiaRefresh tasks of the root folder into the list and selects the task
        /// named <paramref name="select"/>, or the task whose action names that workbook.
        /// </summary>
        private void LoadTasks(string select)
        {
            tasks.Clear();
            listViewTasks.Items.Clear();
            listViewActions.Items.Clear();
            using (TaskService ts = new TaskService())
            {
                foreach (Task t in ts.RootFolder.Tasks)
                {
                    if (!t.Name.StartsWith(TaskPrefix))
                    {
                        continue;
                    }
                    TaskDetails details = new TaskDetails
                    {
                        Name = t.Name,
                        Folder = t.Folder.Path,
                        Path = t.Path,
                        State = t.State.ToString(),
                        LastRunTime = t.LastRunTime == DateTime.MinValue ? string.Empty : t.LastRunTime.ToString("g"),
                        NextRunTime = t.NextRunTime == DateTime.MinValue ? string.Empty : t.NextRunTime.ToString("g"),
                        LastResult = "0x" + t.LastTaskResult.ToString("X"),
                        Description = t.Definition.RegistrationInfo.Description
                    };
                    tasks.Add(details);
                    ListViewItem item = new ListViewItem(new[] { details.Name, details.Folder, details.State, details.LastRunTime, details.NextRunTime, details.LastResult, details.Description });
                    item.Tag = details;
                    listViewTasks.Items.Add(item);
                    bool byWorkbook = false;
                    foreach (ExecAction action in t.Definition.Actions)
                    {
                        byWorkbook |= !string.IsNullOrEmpty(select) && action.Arguments != null && action.Arguments.IndexOf(select, StringComparison.OrdinalIgnoreCase) >= 0;
                    }
                    if (details.Name == select || byWorkbook)
                    {
                        item.Selected = true;
                        item.EnsureVisible();
                        select = null;
                    }
                }
            }
            labelStatus.Text = tasks.Count + " scheduled refresh task(s)";
        }

        private TaskDetails SelectedTask()
        {
            return listViewTasks.SelectedItems.Count == 0 ? null : (TaskDetails)listViewTasks.SelectedItems[0].Tag;
        }

        /// <summary>
        /// Shows the selected task's actions and fills the fields with its settings for editing.
        /// </summary>
        private void OnTaskSelected(object sender, EventArgs e)
        {
            listViewActions.Items.Clear();
            TaskDetails details = SelectedTask();
            if (details == null)
            {
                return;
            }
            using (TaskService ts = new TaskService())
            {
                Task t = ts.GetTask(details.Path);
                if (t == null)
                {
                    return;
                }
                TaskDefinition td = t.Definition;
                foreach (GetActions action in ReadActions(t))
                {
                    listViewActions.Items.Add(new ListViewItem(new[] { action.ActionType, action.Program, action.Arguments, action.WorkingDirectory }));
                }
                ExecAction exec = td.Actions.Count > 0 ? td.Actions[0] : null;
                textBoxName.Text = t.Name;
                textBoxProgram.Text = exec?.Path;
                textBoxArguments.Text = exec?.Arguments;
                textBoxWorkingDirectory.Text = exec?.WorkingDirectory;
                textBoxDescription.Text = td.RegistrationInfo.Description;
                textBoxAuthor.Text = td.RegistrationInfo.Author;
                Trigger trigger = td.Triggers.Count > 0 ? td.Triggers[0] : null;
                comboBoxTrigger.SelectedItem = trigger is DailyTrigger ? TriggerDaily : TriggerOnce;
                textBoxStartTime.Text = trigger?.StartBoundary.ToString("g");
                textBoxInterval.Text = (trigger as DailyTrigger)?.DaysInterval.ToString();
                textBoxUser.Text = td.Principal.UserId;
                textBoxPassword.Text = string.Empty;
                textBoxTimeout.Text = td.Settings.ExecutionTimeLimit > TimeSpan.Zero ? td.Settings.ExecutionTimeLimit.TotalMinutes.ToString() : string.Empty;
            }
        }

        private static List<GetActions> ReadActions(Task t)
        {
            List<GetActions> actions = new List<GetActions>();
            foreach (ExecAction action in t.Definition.Actions)
            {
                actions.Add(new GetActions(t.Name, action.GetType().Name, action.Path, action.Arguments, action.WorkingDirectory));
            }
            return actions;
        }

        #endregion

        #region Add, edit, delete

        private void OnAddClick(object sender, EventArgs e)
        {
            SaveTask(null);
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            TaskDetails details = SelectedTask();
            if (details == null)
            {
                ShowMessage("Please select the task to change.");
                return;
            }
            SaveTask(details.Name);
        }

        /// <summary>
        /// Registers the task the fields describe; <paramref name="replaces"/> names the task being
        /// edited (null when adding), which is removed when the task was renamed.
        /// </summary>
        private void SaveTask(string replaces)
        {
            TaskAdd entry = new TaskAdd
            {
                TaskName = textBoxName.Text.Trim(),
                Program = textBoxProgram.Text.Trim(),
                Arguments = textBoxArguments.Text,
                WorkingDirectory = textBoxWorkingDirectory.Text.Trim(),
                Description = textBoxDescription.Text,
                Author = textBoxAuthor.Text,
                TriggerType = comboBoxTrigger.Text,
                StartTime = textBoxStartTime.Text
            };
            AeUser user = new AeUser
            {
                name = textBoxUser.Text.Trim(),
                PW = textBoxPassword.Text,
                Interval = textBoxInterval.Text.Trim(),
                Timeout = textBoxTimeout.Text.Trim()
            };
            if (!entry.TaskName.StartsWith(TaskPrefix))
            {
                entry.TaskName = TaskPrefix + entry.TaskName;
            }
            DateTime start = DateTime.MinValue;
            short interval = 1;
            int timeout = 0;
            string refusal = null;
            if (entry.TaskName == TaskPrefix)
            {
                refusal = "Please enter a task name.";
            }
            else if (entry.TaskName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                refusal = "The task name must not contain any of \\ / : * ? \" < > |.";
            }
            else if (string.IsNullOrEmpty(entry.Program) || !File.Exists(entry.Program))
            {
                refusal = "The program \"" + entry.Program + "\" does not exist.";
            }
            else if (entry.WorkingDirectory.Length > 0 && !Directory.Exists(entry.WorkingDirectory))
            {
                refusal = "The working directory \"" + entry.WorkingDirectory + "\" does not exist.";
            }
            else if (!DateTime.TryParse(entry.StartTime, out start))
            {
                refusal = "Please enter a valid start time.";
            }
            else if (user.Interval.Length > 0 && (!short.TryParse(user.Interval, out interval) || interval < 1))
            {
                refusal = "The interval must be a whole number of days.";
            }
            else if (user.Timeout.Length > 0 && (!int.TryParse(user.Timeout, out timeout) || timeout < 1))
            {
                refusal = "The timeout must be a whole number of minutes.";
            }
            using (TaskService ts = new TaskService())
            {
                if (refusal == null && entry.TaskName != replaces && ts.GetTask(entry.TaskName) != null)
                {
                    refusal = "A task named " + entry.TaskName + " already exists.";
                }
                if (refusal != null)
                {
                    ShowMessage(refusal);
                    return;
                }
                TaskDefinition td = ts.NewTask();
                td.RegistrationInfo.Description = entry.Description;
                td.RegistrationInfo.Author = entry.Author;
                td.Actions.Add(new ExecAction(entry.Program, entry.Arguments, entry.WorkingDirectory));
                Trigger trigger = entry.TriggerType == TriggerDaily ? (Trigger)new DailyTrigger(interval) : new TimeTrigger();
                trigger.StartBoundary = start;
                td.Triggers.Add(trigger);
                if (timeout > 0)
                {
                    td.Settings.ExecutionTimeLimit = TimeSpan.FromMinutes(timeout);
                }
                if (string.IsNullOrEmpty(user.name))
                {
                    ts.RootFolder.RegisterTaskDefinition(entry.TaskName, td);
                }
                else
                {
                    // With a password the task runs as that user whether or not the user is logged on.
                    ts.RootFolder.RegisterTaskDefinition(entry.TaskName, td, TaskCreation.CreateOrUpdate, user.name, string.IsNullOrEmpty(user.PW) ? null : user.PW,
                        string.IsNullOrEmpty(user.PW) ? TaskLogonType.InteractiveToken : TaskLogonType.Password);
                }
                if (replaces != null && replaces != entry.TaskName)
                {
                    ts.RootFolder.DeleteTask(replaces, false);
                }
            }
            LoadTasks(entry.TaskName);
            labelStatus.Text = entry.TaskName + (replaces == null ? " added" : " saved");
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            TaskDetails details = SelectedTask();
            if (details == null)
            {
                ShowMessage("Please select the task to delete.");
                return;
            }
            using (TaskService ts = new TaskService())
            {
                ts.RootFolder.DeleteTask(details.Name, false);
            }
            LoadTasks(null);
            labelStatus.Text = details.Name + " deleted";
        }

        #endregion

        #region Run now

        /// <summary>
        /// Runs the selected task now and waits up to 60 minutes for its program; the Task
        /// Scheduler records the exit code as the task's last result.
        /// </summary>
        private async void OnRunNowClick(object sender, EventArgs e)
        {
            TaskDetails details = SelectedTask();
            if (details == null)
            {
                ShowMessage("Please select the task to run.");
                return;
            }
            buttonRunNow.Enabled = false;
            labelStatus.Text = details.Name + " is running...";
            string result;
            try
            {
                RunningTask running;
                using (TaskService ts = new TaskService())
                {
                    running = ts.GetTask(details.Path).Run();
                }
                using (Process process = Process.GetProcessById((int)running.EnginePID))
                {
                    result = details.Name + " finished with exit code " + await process.WaitForExitWithTimeoutAsync(ProcessExtensions.DefaultTimeout);
                }
            }
            catch (Exception ex)
            {
                result = details.Name + ": " + ex.Message;
            }
            buttonRunNow.Enabled = true;
            LoadTasks(details.Name);
            labelStatus.Text = result;
        }

        #endregion

        /// <summary>
        /// Shows a refusal or an error in the status line and in a message box.
        /// </summary>
        private void ShowMessage(string message)
        {
            labelStatus.Text = message;
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private TextBox AddField(string label, string name, int row, int column)
        {
            TextBox textBox = new TextBox();
            textBox.Name = name;
            textBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            AddField(label, textBox, row, column);
            return textBox;
        }

        private void AddField(string label, Control control, int row, int column)
        {
            Label caption = new Label();
            caption.Text = label;
            caption.AutoSize = true;
            caption.Anchor = AnchorStyles.Left;
            this.tableFields.Controls.Add(caption, column * 2, row);
            this.tableFields.Controls.Add(control, column * 2 + 1, row);
        }

        private Button AddButton(string text, string name, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Size = new System.Drawing.Size(100, 28);
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            this.panelButtons.Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            this.listViewTasks = new System.Windows.Forms.ListView();
            this.listViewActions = new System.Windows.Forms.ListView();
            this.tableFields = new System.Windows.Forms.TableLayoutPanel();
            this.panelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.comboBoxTrigger = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // listViewTasks
            // 
            this.listViewTasks.Name = "listViewTasks";
            this.listViewTasks.Dock = DockStyle.Fill;
            this.listViewTasks.View = View.Details;
            this.listViewTasks.FullRowSelect = true;
            this.listViewTasks.HideSelection = false;
            this.listViewTasks.MultiSelect = false;
            this.listViewTasks.Columns.Add("Name", 170);
            this.listViewTasks.Columns.Add("Folder", 60);
            this.listViewTasks.Columns.Add("State", 70);
            this.listViewTasks.Columns.Add("Last run", 120);
            this.listViewTasks.Columns.Add("Next run", 120);
            this.listViewTasks.Columns.Add("Last result", 85);
            this.listViewTasks.Columns.Add("Description", 240);
            this.listViewTasks.SelectedIndexChanged += new System.EventHandler(this.OnTaskSelected);
            // 
            // listViewActions
            // 
            this.listViewActions.Name = "listViewActions";
            this.listViewActions.Dock = DockStyle.Bottom;
            this.listViewActions.Height = 80;
            this.listViewActions.View = View.Details;
            this.listViewActions.FullRowSelect = true;
            this.listViewActions.Columns.Add("Action", 90);
            this.listViewActions.Columns.Add("Program", 300);
            this.listViewActions.Columns.Add("Arguments", 260);
            this.listViewActions.Columns.Add("Working directory", 200);
            // 
            // tableFields
            // 
            this.tableFields.Name = "tableFields";
            this.tableFields.Dock = DockStyle.Bottom;
            this.tableFields.Height = 190;
            this.tableFields.Padding = new System.Windows.Forms.Padding(4);
            this.tableFields.ColumnCount = 4;
            this.tableFields.RowCount = 6;
            this.tableFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            for (int row = 0; row < this.tableFields.RowCount; row++)
            {
                this.tableFields.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            }
            this.textBoxName = AddField("Task name", "textBoxName", 0, 0);
            this.textBoxProgram = AddField("Program", "textBoxProgram", 1, 0);
            this.textBoxArguments = AddField("Arguments", "textBoxArguments", 2, 0);
            this.textBoxWorkingDirectory = AddField("Working directory", "textBoxWorkingDirectory", 3, 0);
            this.textBoxDescription = AddField("Description", "textBoxDescription", 4, 0);
            this.textBoxAuthor = AddField("Author", "textBoxAuthor", 5, 0);
            this.comboBoxTrigger.Name = "comboBoxTrigger";
            this.comboBoxTrigger.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTrigger.Items.AddRange(new object[] { TriggerOnce, TriggerDaily });
            AddField("Trigger", this.comboBoxTrigger, 0, 1);
            this.textBoxStartTime = AddField("Start time", "textBoxStartTime", 1, 1);
            this.textBoxInterval = AddField("Every (days)", "textBoxInterval", 2, 1);
            this.textBoxUser = AddField("Run as user", "textBoxUser", 3, 1);
            this.textBoxPassword = AddField("Password", "textBoxPassword", 4, 1);
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxTimeout = AddField("Timeout (minutes)", "textBoxTimeout", 5, 1);
            // 
            // panelButtons
            // 
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Height = 38;
            this.panelButtons.Padding = new System.Windows.Forms.Padding(4);
            this.buttonAdd = AddButton("Add", "buttonAdd", new System.EventHandler(this.OnAddClick));
            this.buttonSave = AddButton("Save changes", "buttonSave", new System.EventHandler(this.OnSaveClick));
            this.buttonDelete = AddButton("Delete", "buttonDelete", new System.EventHandler(this.OnDeleteClick));
            this.buttonRunNow = AddButton("Run now", "buttonRunNow", new System.EventHandler(this.OnRunNowClick));
            this.buttonClose = AddButton("Close", "buttonClose", (s, e) => Close());
            // 
            // labelStatus
            // 
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Dock = DockStyle.Bottom;
            this.labelStatus.Height = 22;
            this.labelStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // WizardScheduler
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.listViewTasks);
            this.Controls.Add(this.listViewActions);
            this.Controls.Add(this.tableFields);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.labelStatus);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            this.Name = "WizardScheduler";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PririTia refresh scheduler";
            this.CancelButton = this.buttonClose;
            this.ResumeLayout(false);
        }
    }
}
