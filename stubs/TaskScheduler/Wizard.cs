// Stand-in for the Windows Task Scheduler service (the TaskScheduler package only drives that Windows service).
// What the refresh scheduler wizard (002_qualaZo) uses beyond the rest of the stand-in: registering a task
// under a user account with its logon type, and the task's run time limit.
using System;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskCreation
    {
        Create = 2,
        Update = 4,
        CreateOrUpdate = 6,
    }

    public enum TaskLogonType
    {
        None = 0,
        Password = 1,
        S4U = 2,
        InteractiveToken = 3,
    }

    public sealed partial class TaskDefinition
    {
        public TaskPrincipal Principal { get; } = new TaskPrincipal();
        public TaskSettings Settings { get; } = new TaskSettings();
    }

    /// <summary>The account a task runs under.</summary>
    public sealed partial class TaskPrincipal
    {
        public string UserId { get; set; }
        public TaskLogonType LogonType { get; set; } = TaskLogonType.InteractiveToken;
    }

    public sealed partial class TaskSettings
    {
        /// <summary>How long a run may take before it is stopped; zero for no limit.</summary>
        public TimeSpan ExecutionTimeLimit { get; set; } = TimeSpan.FromHours(72);
    }

    public sealed partial class TaskFolder
    {
        /// <summary>
        /// Registers the task to run as <paramref name="userId"/>. The service checks the password against the account;
        /// the stand-in has no accounts: it sets the user and logon type on the definition and keeps no password.
        /// </summary>
        public Task RegisterTaskDefinition(string path, TaskDefinition definition, TaskCreation createType, string userId,
            string password = null, TaskLogonType logonType = TaskLogonType.S4U, string sddl = null)
        {
            bool exists = Tasks.Any(t => string.Equals(t.Name, path.TrimStart('\\'), StringComparison.OrdinalIgnoreCase));
            if (!exists && (createType & TaskCreation.Create) == 0 || exists && (createType & TaskCreation.Update) == 0)
                throw new InvalidOperationException((exists ? "The task exists: " : "No such task: ") + path);
            if (logonType == TaskLogonType.Password && string.IsNullOrEmpty(password))
                throw new ArgumentException("A password is required for this logon type.", nameof(password));
            definition.Principal.UserId = userId;
            definition.Principal.LogonType = logonType;
            return RegisterTaskDefinition(path, definition);
        }
    }
}
