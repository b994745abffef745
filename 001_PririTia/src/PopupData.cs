using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace PririTia
{
    /// <summary>
    /// The pane's data as a page reads it through its popup (PopupWindow.data): the pane's tables,
    /// and its settings (the "set name=value" values, StepSettings) by name as text, a setting that
    /// holds several values reading as a JSON array. A name the pane has no setting for reads null.
    /// </summary>
    internal sealed class PopupData : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly WorkbookPane pane;

        internal PopupData(WorkbookPane pane)
        {
            this.pane = pane;
        }

        internal Dictionary<string, aeTable> Tables => pane.Tables;

        internal bool ContainsKey(string name) => pane.StepSettings.ContainsKey(name);

        internal string this[string name] => pane.StepSettings.TryGetValue(name, out object value) ? Text(value) : null;

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
            => pane.StepSettings.Select(e => new KeyValuePair<string, string>(e.Key, Text(e.Value))).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private static string Text(object value) => value is List<string> values ? JsonSerializer.Serialize(values) : value?.ToString();
    }
}
