using System.Collections.Generic;

namespace PririTia.quameMex
{
    /// <summary>
    /// Argument editor the Facebook editor chooser (Connector.ChangeOperationFunction) opens; OK
    /// returns the edited lines.
    /// </summary>
    internal class LeadGenForm : FunctionArgumentsForm
    {
        internal LeadGenForm(Connector ae, List<string> arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// Argument editor the Facebook editor chooser (Connector.ChangeOperationFunction) opens; OK
    /// returns the edited lines.
    /// </summary>
    internal class LeadSearch : FunctionArgumentsForm
    {
        internal LeadSearch(Connector ae, List<string> arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// Argument editor the Facebook editor chooser (Connector.ChangeOperationFunction) opens; OK
    /// returns the edited lines.
    /// </summary>
    internal class RunReportSearch : FunctionArgumentsForm
    {
        internal RunReportSearch(Connector ae, List<string> arguments) : base(arguments)
        {
        }
    }
}
