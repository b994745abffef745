// Other names under which the program reaches the engine's types.
// ePriority is the aggregation enum declared in the pane, Ae4kwVq.Aejy8j1v (aeTable.Join.cs takes it under this name).
global using ePriority = PririTia.Ae4kwVq.Aejy8j1v;
// Ae9x5wz4q is the list-based table DataFrame (columns as List<T>, read into aeTable by aeTable.Ae2jxX);
// its members used under their obfuscated names forward to DataFrame's own in DataFrame.Names.cs.
global using Ae9x5wz4q = PririTia.DataFrame;
// Ae9v3bZ4q is the JSON-to-table decoder JsonTableDecoder (new Ae9v3bZ4q().JsonDecode(json, root, ...)).
global using Ae9v3bZ4q = PririTia.JsonTableDecoder;
