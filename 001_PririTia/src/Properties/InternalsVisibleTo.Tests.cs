// Lets the add-in's tests (tests/PririTia.Tests) reach its internal types, e.g. JsonTableDecoder.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PririTia.Tests")]
