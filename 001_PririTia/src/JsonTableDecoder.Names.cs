// Other names under which the program reaches the JSON-to-table decoder JsonTableDecoder:
// new jsonDecoder().JsonDecode(json, root[, key]).
global using jsonDecoder = PririTia.JsonTableDecoder;
