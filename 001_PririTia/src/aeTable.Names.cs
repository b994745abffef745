// Other names under which the program reaches the engine's types.
// ePriority is the aggregation enum declared in the pane, Ae4kwVq.Aejy8j1v (aeTable.Join.cs takes it under this name).
global using ePriority = PririTia.Ae4kwVq.Aejy8j1v;
