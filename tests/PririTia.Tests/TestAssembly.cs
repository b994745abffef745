// The add-in keeps its state in statics (aeCore, the Excel-DNA host's application), as it does in Excel:
// the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
