// Other names under which the program reaches the engine's types.
// ePriority is the aggregation enum declared in the pane, WorkbookPane.AggregateFunction (aeTable.Join.cs takes it under this name).
global using ePriority = PririTia.WorkbookPane.AggregateFunction;
