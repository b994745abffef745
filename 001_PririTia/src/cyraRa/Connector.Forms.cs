using System.Collections.Generic;

namespace PririTia.cyraRa
{
    /// <summary>
    /// Argument editor the Constant Contact editor chooser (Connector.DoWork) opens; OK returns the
    /// edited lines.
    /// </summary>
    internal class Form_Targeting : FunctionArgumentsForm
    {
        internal Form_Targeting(Connector ae, List<string> arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// Argument editor the Constant Contact editor chooser (Connector.DoWork) opens; OK returns the
    /// edited lines.
    /// </summary>
    internal class Form_Unsubscribed : FunctionArgumentsForm
    {
        internal Form_Unsubscribed(Connector ae, List<string> arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// Argument editor the Constant Contact editor chooser (Connector.DoWork) opens; OK returns the
    /// edited lines.
    /// </summary>
    internal class Form_ContactsList : FunctionArgumentsForm
    {
        internal Form_ContactsList(Connector ae, List<string> arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// Argument editor the Constant Contact editor chooser (Connector.DoWork) opens; OK returns the
    /// edited lines.
    /// </summary>
    internal class OpportunitiesList : FunctionArgumentsForm
    {
        internal OpportunitiesList(Connector ae, List<string> arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// Argument editor the Constant Contact editor chooser (Connector.DoWork) opens; OK returns the
    /// edited lines.
    /// </summary>
    internal class contacts_get_Test : FunctionArgumentsForm
    {
        internal contacts_get_Test(Connector ae, List<string> arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// Argument editor the Constant Contact editor chooser (Connector.DoWork) opens; OK returns the
    /// edited lines.
    /// </summary>
    internal class UpdateContact : FunctionArgumentsForm
    {
        internal UpdateContact(Connector ae, List<string> arguments) : base(arguments)
        {
        }
    }
}
