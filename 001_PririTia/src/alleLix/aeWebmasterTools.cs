namespace PririTia.alleLix
{
    /// <summary>
    /// The parameter names and relative-date keywords the Ver4 date helpers of the connector
    /// (Connector.cs) read. They are the entries of the string table the pane's own date steps
    /// read for the same settings (WorkbookPane.Ae6j4x3wq, Connector.ResolveDateAsync): start date
    /// g[949] to g[952], end date g[954] to g[957], period length g[789] and unit g[961], and the
    /// keywords g[423] to g[434], compared the same way (Equals or StartsWith).
    /// </summary>
    internal static class aeWebmasterTools
    {
        internal static string aeConstantStartDateConstant => raldaDex.g[949];
        internal static string aeConstantStartDateRelative => raldaDex.g[950];
        internal static string aeConstantStartDateVariable => raldaDex.g[951];
        internal static string aeConstantStartDateVariableList => raldaDex.g[952];
        internal static string aeConstantEndDateConstant => raldaDex.g[954];
        internal static string aeConstantEndDateRelative => raldaDex.g[955];
        internal static string aeConstantEndDateVariable => raldaDex.g[956];
        internal static string aeConstantEndDateVariableList => raldaDex.g[957];
        internal static string aeConstantPeriod => raldaDex.g[789];
        internal static string aeConstantGranularity => raldaDex.g[961];

        internal static string aeConstantTodayMonth => raldaDex.g[423];
        internal static string aeConstantYesterdayMonth => raldaDex.g[424];
        internal static string aeConstantThisSunday => raldaDex.g[425];
        internal static string aeConstantThisMonday => raldaDex.g[426];
        internal static string aeConstantThisMonth => raldaDex.g[427];
        internal static string aeConstantThisQuarter => raldaDex.g[428];
        internal static string aeConstantThisYear => raldaDex.g[429];
        internal static string aeConstantLastWeekSunday => raldaDex.g[430];
        internal static string aeConstantLastWeekMonday => raldaDex.g[431];
        internal static string aeConstantLastMonth => raldaDex.g[432];
        internal static string aeConstantLastQuarter => raldaDex.g[433];
        internal static string aeConstantLastYear => raldaDex.g[434];
    }
}
