// Other names under which the ConfigParser steps reach the types they work with.
// CacheEntry is the steps' table ColumnParser (ConfigParser.10.cs stores one in Entries and reads one from it).
global using CacheEntry = PririTia.ColumnParser;
// DimensionKind is the number format of the pane's format steps, WorkbookPane.NumberFormatKind (ConfigParser.3.cs hands it to them).
global using DimensionKind = PririTia.WorkbookPane.NumberFormatKind;
