/*
 * Describes one report field: its identifiers, display name, type, category, allowed options,
 * description and format, held as plain settable properties without behaviour.
 */
using System.Collections.Generic;

namespace PririTia.talnoTra {
    internal class ReportField {
        internal string name { get; set; }
        internal string Id { get; set; }
        internal string DisplayName { get; set; }
        internal string Type { get; set; }
        internal string Category { get; set; }
        internal List<string> Options { get; set; }
        internal string Description { get; set; }
        internal string Format { get; set; }
    }
}
