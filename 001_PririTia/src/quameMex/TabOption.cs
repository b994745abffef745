/*
 * Groups a radio button, a tab page and a list of parameter entries into one option; the class
 * only stores them, and the parameterless constructor leaves all three null.
 */
using Microsoft.CSharp.RuntimeBinder;
using System.Windows.Forms;
namespace PririTia.quameMex
{
    internal class TabOption
    {
        internal RadioButton OptionButton { get; set; }
        internal TabPage Page { get; set; }
        internal List<ParameterEntry> Parameters { get; set; }

        internal TabOption() { }
        internal TabOption(RadioButton optionButton, TabPage tab, List<ParameterEntry> parameters)
        {
            OptionButton = optionButton;
            Page = tab;
            Parameters = parameters;
        }
    }
}
