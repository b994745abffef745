/*
 * Holds one named parameter with its current value and a default value, both untyped objects; the
 * parameterless constructor leaves all three null.
 */
using Microsoft.CSharp.RuntimeBinder;
namespace PririTia.quameMex
{
    internal class ParameterEntry
    {
        internal string Name { get; set; }
        internal object Value { get; set; }
        internal object DefaultValue { get; set; }

        internal ParameterEntry() { }
        internal ParameterEntry(string name, object value, object defaultValue)
        {
            Name = name;
            Value = value;
            DefaultValue = defaultValue;
        }
    }
}
