// Other names under which the ConfigParser steps reach the types they work with.
// DimensionKind is the number format of the pane's format steps, WorkbookPane.NumberFormatKind (ConfigParser.EventPath.cs hands it to them).
global using DimensionKind = PririTia.WorkbookPane.NumberFormatKind;
