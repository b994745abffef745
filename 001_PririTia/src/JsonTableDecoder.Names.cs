// Other names under which the program reaches the JSON-to-table decoder JsonTableDecoder
// (shared/survey/missing-types.md, JSON decoders): new jsonDecoder().JsonDecode(json, root[, key]).
global using jsonDecoder = PririTia.JsonTableDecoder;
