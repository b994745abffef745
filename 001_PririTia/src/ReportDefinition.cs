using System.Collections.Generic;

namespace PririTia
{
    /// <summary>
    /// One report type a report page offers: its id, display name and group, whether it is listed
    /// among queries and among reports, whether it can run on its own, and the reports it is made
    /// of.
    /// </summary>
    public class ReportDefinition
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public bool InQueryList { get; set; }
        public bool InReportList { get; set; }
        public bool IsRunnable { get; set; }
        public List<string> SubReports { get; set; } = new List<string>();
    }
}
