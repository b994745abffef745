using System.Collections.Generic;

namespace PririTia.quameMex
{
    /// <summary>
    /// Argument editor the Facebook editor chooser (Connector.ChangeOperationFunction) opens for an
    /// "Advanced Insights Call", as it opens its siblings LeadGenForm, LeadSearch and
    /// RunReportSearch; OK returns the edited lines.
    /// </summary>
    internal class FunctionSearch : FunctionArgumentsForm
    {
        internal FunctionSearch(Connector ae, List<string> arguments) : base(arguments)
        {
        }
    }
}
