// Stand-in for the Windows Task Scheduler service (the TaskScheduler package only drives that Windows service).
// A task's definition: who made it and why, when it starts (time and daily triggers) and what it runs
// (programs); kept as the XML of the task's file in the store.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public sealed partial class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public ActionCollection Actions { get; } = new ActionCollection();
        public TriggerCollection Triggers { get; } = new TriggerCollection();

        internal XElement ToXml() => new XElement("Task",
            new XElement("RegistrationInfo", new XElement("Author", RegistrationInfo.Author), new XElement("Description", RegistrationInfo.Description)),
            new XElement("Triggers", Triggers.Select(t => t.ToXml())),
            new XElement("Actions", Actions.Select(a => new XElement("Exec",
                new XElement("Command", a.Path), new XElement("Arguments", a.Arguments), new XElement("WorkingDirectory", a.WorkingDirectory)))),
            new XElement("Principal", new XElement("UserId", Principal.UserId), new XElement("LogonType", Principal.LogonType)),
            new XElement("Settings", new XElement("ExecutionTimeLimit", System.Xml.XmlConvert.ToString(Settings.ExecutionTimeLimit))));

        internal static TaskDefinition FromXml(XElement task)
        {
            var definition = new TaskDefinition();
            XElement info = task.Element("RegistrationInfo");
            definition.RegistrationInfo.Author = NullIfEmpty(info?.Element("Author"));
            definition.RegistrationInfo.Description = NullIfEmpty(info?.Element("Description"));
            foreach (XElement trigger in task.Element("Triggers")?.Elements() ?? Enumerable.Empty<XElement>())
                definition.Triggers.Add(Trigger.FromXml(trigger));
            foreach (XElement exec in task.Element("Actions")?.Elements("Exec") ?? Enumerable.Empty<XElement>())
                definition.Actions.Add(new ExecAction(NullIfEmpty(exec.Element("Command")), NullIfEmpty(exec.Element("Arguments")), NullIfEmpty(exec.Element("WorkingDirectory"))));
            XElement principal = task.Element("Principal"), settings = task.Element("Settings");
            definition.Principal.UserId = NullIfEmpty(principal?.Element("UserId"));
            if (principal?.Element("LogonType") != null)
                definition.Principal.LogonType = (TaskLogonType)Enum.Parse(typeof(TaskLogonType), principal.Element("LogonType").Value);
            if (settings?.Element("ExecutionTimeLimit") != null)
                definition.Settings.ExecutionTimeLimit = System.Xml.XmlConvert.ToTimeSpan(settings.Element("ExecutionTimeLimit").Value);
            return definition;
        }

        private static string NullIfEmpty(XElement element) => string.IsNullOrEmpty(element?.Value) ? null : element.Value;
    }

    public sealed partial class RegistrationInfo
    {
        public string Author { get; set; }
        public string Description { get; set; }
    }

    /// <summary>Starts a program.</summary>
    public sealed partial class ExecAction
    {
        public ExecAction(string path, string arguments = null, string workingDirectory = null)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }

        public string Path { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
    }

    public sealed partial class ActionCollection : List<ExecAction> { }

    public sealed partial class TriggerCollection : List<Trigger> { }

    public abstract partial class Trigger
    {
        /// <summary>When the trigger first fires.</summary>
        public DateTime StartBoundary { get; set; } = DateTime.Now;

        /// <summary>The next time the trigger fires after <paramref name="now"/>, or a time not after it when it fires no more.</summary>
        internal abstract DateTime NextAfter(DateTime now);

        internal virtual XElement ToXml() => new XElement(GetType().Name, new XAttribute("StartBoundary", StartBoundary));

        internal static Trigger FromXml(XElement element)
        {
            Trigger trigger;
            switch (element.Name.LocalName)
            {
                case nameof(DailyTrigger): trigger = new DailyTrigger((short)(int)element.Attribute("DaysInterval")); break;
                case nameof(TimeTrigger): trigger = new TimeTrigger(); break;
                default: throw new FormatException("Unknown trigger " + element.Name);
            }
            trigger.StartBoundary = (DateTime)element.Attribute("StartBoundary");
            return trigger;
        }
    }

    /// <summary>Fires once, at <see cref="Trigger.StartBoundary"/>.</summary>
    public sealed partial class TimeTrigger : Trigger
    {
        public TimeTrigger() { }

        public TimeTrigger(DateTime startBoundary) { StartBoundary = startBoundary; }

        internal override DateTime NextAfter(DateTime now) => StartBoundary;

        public override string ToString() => "At " + StartBoundary.ToString("g");
    }

    /// <summary>Fires at the time of <see cref="Trigger.StartBoundary"/> every <see cref="DaysInterval"/> days from that day on.</summary>
    public sealed partial class DailyTrigger : Trigger
    {
        public DailyTrigger(short daysInterval = 1) { DaysInterval = daysInterval; }

        public short DaysInterval { get; set; }

        internal override DateTime NextAfter(DateTime now)
        {
            if (StartBoundary > now)
                return StartBoundary;
            int periods = (int)((now - StartBoundary).TotalDays / DaysInterval) + 1;
            return StartBoundary.AddDays(periods * DaysInterval);
        }

        internal override XElement ToXml()
        {
            XElement element = base.ToXml();
            element.Add(new XAttribute("DaysInterval", DaysInterval));
            return element;
        }

        public override string ToString() => "At " + StartBoundary.ToString("t") + (DaysInterval == 1 ? " every day" : " every " + DaysInterval + " days");
    }
}
