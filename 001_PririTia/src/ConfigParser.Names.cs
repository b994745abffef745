// Other names under which the ConfigParser steps reach the types they work with.
// CacheEntry is the steps' table ColumnParser (ConfigParser.Commands.cs stores one in Entries and reads one from it).
global using CacheEntry = PririTia.ColumnParser;
// DimensionKind is the number format of the pane's format steps, Ae4kwVq.AevZKV (ConfigParser.EventPath.cs hands it to them).
global using DimensionKind = PririTia.Ae4kwVq.AevZKV;
