/*
 * Maps strings to enum values and runs stored function definitions as line-by-line scripts against
 * shared tables. The eight static mappers compare ordinally, return the first match and fall back
 * to AeVYvQ. AeqJb9x loads a named table from AejV9w9q.Ae1jZx2k into Ae6jy2gK. Ae1bbZ runs each
 * stored definition through AeqG9yv, which feeds its blocks to Ae3qQZZ; Ae7vyX turns a formula
 * into a definition, runs it, then hands it to AeVY6k and runs its output lines. Throughout, a
 * null or empty string means success and any other string is a message that stops the current
 * block, while AeYzK and the "ᴁ Current Table" entry of Ae3kJ6vk are state shared across these
 * calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.aeCore;

#nullable disable

namespace PririTia {

	public partial class AekBvg : INotifyPropertyChanged {

		/// <summary>
		/// Checks run top to bottom with case-sensitive ordinal Equals, so the first matching entry
		/// wins; null, empty and unmatched strings all give AeVYvQ.
		/// </summary>
		public static Aejkyx Ae7qGx7b(string value) {
			// string.IsNullOrEmpty included to be explicit
			if (string.IsNullOrEmpty(value)) {
				return Aejkyx.AeVYvQ;
			}
			if (value.Equals(g[362], StringComparison.Ordinal)) {
				return Aejkyx.AeV5qjZ;
			}
			if (value.Equals(g[374], StringComparison.Ordinal)) {
				return Aejkyx.Ae6xYQ8g;
			}
			if (value.Equals(g[390], StringComparison.Ordinal)) {
				return Aejkyx.AeXqzY;
			}
			if (value.Equals(g[391], StringComparison.Ordinal)) {
				return Aejkyx.Ae5qjxx;
			}
			if (value.Equals(g[392], StringComparison.Ordinal)) {
				return Aejkyx.Ae1k5zBq;
			}
			if (value.Equals(g[393], StringComparison.Ordinal)) {
				return Aejkyx.AeQy6xx;
			}
			return Aejkyx.AeVYvQ;
		}

		/// <summary>
		/// Shares the keys g[362] and g[374] with Ae7qGx7b and maps them to the same-named members
		/// of AejW8gv; any other unmatched text gives AeVYvQ.
		/// </summary>
		public static AejW8gv AeJJWv(string value) {
			// string.IsNullOrEmpty included to be explicit
			if (string.IsNullOrEmpty(value)) {
				return AejW8gv.AeVYvQ;
			}
			if (value.Equals(g[362], StringComparison.Ordinal)) {
				return AejW8gv.AeV5qjZ;
			}
			if (value.Equals(g[374], StringComparison.Ordinal)) {
				return AejW8gv.Ae6xYQ8g;
			}
			if (value.Equals(g[394], StringComparison.Ordinal)) {
				return AejW8gv.Aev5qQ4w;
			}
			if (value.Equals(g[395], StringComparison.Ordinal)) {
				return AejW8gv.AeVK4vX;
			}
			if (value.Equals(g[396], StringComparison.Ordinal)) {
				return AejW8gv.Ae3j2jY1j;
			}
			if (value.Equals(g[397], StringComparison.Ordinal)) {
				return AejW8gv.AejK1vg;
			}
			if (value.Equals(g[398], StringComparison.Ordinal)) {
				return AejW8gv.AejbBV;
			}
			if (value.Equals(g[399], StringComparison.Ordinal)) {
				return AejW8gv.AeK6yVk;
			}
			return AejW8gv.AeVYvQ;
		}

		/// <summary>
		/// Matches by prefix rather than whole string, in the listed order, so a value starting
		/// with both g[400] and a later prefix gets AeKZ4b5b; reordering these checks changes
		/// results whenever one prefix begins another.
		/// </summary>
		public static Ae1jK7kw Ae7q6g3xJ(string value) {
			// string.IsNullOrEmpty included to be explicit
			if (string.IsNullOrEmpty(value)) {
				return Ae1jK7kw.AeVYvQ;
			}
			if (value.StartsWith(g[400], StringComparison.Ordinal)) {
				return Ae1jK7kw.AeKZ4b5b;
			}
			if (value.StartsWith(g[401], StringComparison.Ordinal)) {
				return Ae1jK7kw.AeX3kZk;
			}
			if (value.StartsWith(g[402], StringComparison.Ordinal)) {
				return Ae1jK7kw.AeKZ4bV;
			}
			if (value.StartsWith(g[403], StringComparison.Ordinal)) {
				return Ae1jK7kw.Aex2k8z3j;
			}
			if (value.StartsWith(g[404], StringComparison.Ordinal)) {
				return Ae1jK7kw.AeJwWG;
			}
			if (value.StartsWith(g[405], StringComparison.Ordinal)) {
				return Ae1jK7kw.AeXKzQ;
			}
			if (value.StartsWith(g[406], StringComparison.Ordinal)) {
				return Ae1jK7kw.AeKZ6vB;
			}
			if (value.StartsWith(g[407], StringComparison.Ordinal)) {
				return Ae1jK7kw.Ae1xX4gJ;
			}
			if (value.StartsWith(g[408], StringComparison.Ordinal)) {
				return Ae1jK7kw.Ae2kZVV;
			}
			return Ae1jK7kw.AeVYvQ;
		}

		/// <summary>
		/// Prefix matching again, so order decides the result when prefixes overlap; exact case is
		/// required because the comparison is ordinal.
		/// </summary>
		public static AeKQvK Ae9xq3kj(string value) {
			// string.IsNullOrEmpty included to be explicit
			if (string.IsNullOrEmpty(value)) {
				return AeKQvK.AeVYvQ;
			}
			if (value.StartsWith(g[409], StringComparison.Ordinal)) {
				return AeKQvK.Aev2gGv;
			}
			if (value.StartsWith(g[410], StringComparison.Ordinal)) {
				return AeKQvK.Ae9vy6bZ;
			}
			if (value.StartsWith(g[411], StringComparison.Ordinal)) {
				return AeKQvK.AeKYVx;
			}
			if (value.StartsWith(g[412], StringComparison.Ordinal)) {
				return AeKQvK.AevKv2w;
			}
			if (value.StartsWith(g[413], StringComparison.Ordinal)) {
				return AeKQvK.Ae5kYbG;
			}
			if (value.StartsWith(g[414], StringComparison.Ordinal)) {
				return AeKQvK.AeVybJ;
			}
			return AeKQvK.AeVYvQ;
		}

		/// <summary>
		/// Mostly whole-string matches, with one prefix test on g[419] placed in the middle of the
		/// list.
		/// </summary>
		public static AeJqB1j Ae1q3vVq(string value) {
			// string.IsNullOrEmpty included to be explicit
			if (string.IsNullOrEmpty(value)) {
				return AeJqB1j.AeVYvQ;
			}
			if (value.Equals(g[415], StringComparison.Ordinal)) {
				return AeJqB1j.Ae2vkB1y;
			}
			if (value.Equals(g[416], StringComparison.Ordinal)) {
				return AeJqB1j.Aekz6y0v;
			}
			if (value.Equals(g[417], StringComparison.Ordinal)) {
				return AeJqB1j.AeK7xGz;
			}
			if (value.Equals(g[418], StringComparison.Ordinal)) {
				return AeJqB1j.Ae2x5kz7v;
			}
			// Because this prefix test runs before the g[420] to g[426] checks, a value that
			// equals one of those but also starts with g[419] maps to AekZBY.
			if (value.StartsWith(g[419], StringComparison.Ordinal)) {
				return AeJqB1j.AekZBY;
			}
			if (value.Equals(g[420], StringComparison.Ordinal)) {
				return AeJqB1j.AexKZ4b;
			}
			if (value.Equals(g[421], StringComparison.Ordinal)) {
				return AeJqB1j.Aekxgq;
			}
			if (value.Equals(g[422], StringComparison.Ordinal)) {
				return AeJqB1j.AeKx0yy;
			}
			if (value.Equals(g[423], StringComparison.Ordinal)) {
				return AeJqB1j.AeX0xgK;
			}
			if (value.Equals(g[424], StringComparison.Ordinal)) {
				return AeJqB1j.Ae1kZ1bZ;
			}
			if (value.Equals(g[425], StringComparison.Ordinal)) {
				return AeJqB1j.AexX2g6b;
			}
			if (value.Equals(g[426], StringComparison.Ordinal)) {
				return AeJqB1j.AeKx3y8w;
			}
			return AeJqB1j.AeVYvQ;
		}

		/// <summary>
		/// The same first-match rule; only g[433] is tested as a prefix, so it shadows the later
		/// exact checks for any value beginning with it.
		/// </summary>
		public static AejbqX AeJ9qz0y(string value) {
			// string.IsNullOrEmpty included to be explicit
			if (string.IsNullOrEmpty(value)) {
				return AejbqX.AeVYvQ;
			}
			if (value.Equals(g[427], StringComparison.Ordinal)) {
				return AejbqX.AevkVB;
			}
			if (value.Equals(g[428], StringComparison.Ordinal)) {
				return AejbqX.Aejw3wj;
			}
			if (value.Equals(g[429], StringComparison.Ordinal)) {
				return AejbqX.Aexq6zb;
			}
			if (value.Equals(g[430], StringComparison.Ordinal)) {
				return AejbqX.AevYKV;
			}
			if (value.Equals(g[431], StringComparison.Ordinal)) {
				return AejbqX.Aex5qZ4w;
			}
			if (value.Equals(g[432], StringComparison.Ordinal)) {
				return AejbqX.AeX8xGv;
			}
			if (value.StartsWith(g[433], StringComparison.Ordinal)) {
				return AejbqX.Ae8v5gGk;
			}
			if (value.Equals(g[434], StringComparison.Ordinal)) {
				return AejbqX.Aek3yv3b;
			}
			if (value.Equals(g[435], StringComparison.Ordinal)) {
				return AejbqX.Ae0kxw3w;
			}
			if (value.Equals(g[436], StringComparison.Ordinal)) {
				return AejbqX.AeBZ8zK;
			}
			if (value.Equals(g[437], StringComparison.Ordinal)) {
				return AejbqX.Ae7kY5vj;
			}
			if (value.Equals(g[438], StringComparison.Ordinal)) {
				return AejbqX.Ae7vk3vk;
			}
			if (value.Equals(g[439], StringComparison.Ordinal)) {
				return AejbqX.AeJWwQ;
			}
			// LEGACY:  START
			if (value.Equals(g[440], StringComparison.Ordinal)) {
				return AejbqX.Aex1x5gQ;
			}
			if (value.Equals(g[441], StringComparison.Ordinal)) {
				return AejbqX.Aev0qJB;
			}
			if (value.Equals(g[442], StringComparison.Ordinal)) {
				return AejbqX.AebZzZ;
			}
			if (value.Equals(g[443], StringComparison.Ordinal)) {
				return AejbqX.AeB7zZq;
			}
			// LEGACY:  END
			if (value.Equals(g[444], StringComparison.Ordinal)) {
				return AejbqX.Ae7kyb4z;
			}
			if (value.Equals(g[445], StringComparison.Ordinal)) {
				return AejbqX.AekYV3g;
			}
			if (value.Equals(g[446], StringComparison.Ordinal)) {
				return AejbqX.Aek0xy7k;
			}
			if (value.Equals(g[447], StringComparison.Ordinal)) {
				return AejbqX.Ae8v1qjX;
			}
			return AejbqX.AeVYvQ;
		}

		/// <summary>
		/// Reuses keys g[436], g[437], g[438], g[444] and g[445] from AeJ9qz0y and maps them to
		/// AeKWKV members with the same names, while the g[454] prefix test comes before g[455] and
		/// those later checks.
		/// </summary>
		public static AeKWKV Ae6xyx1w(string value) {
			// string.IsNullOrEmpty included to be explicit
			if (string.IsNullOrEmpty(value)) {
				return AeKWKV.AeVYvQ;
			}
			if (value.Equals(g[448], StringComparison.Ordinal)) {
				return AeKWKV.Ae5vG7gX;
			}
			if (value.Equals(g[449], StringComparison.Ordinal)) {
				return AeKWKV.Ae3k9xW1g;
			}
			if (value.Equals(g[450], StringComparison.Ordinal)) {
				return AeKWKV.Aex2k5zx;
			}
			if (value.Equals(g[451], StringComparison.Ordinal)) {
				return AeKWKV.AeKX5wj;
			}
			if (value.Equals(g[452], StringComparison.Ordinal)) {
				return AeKWKV.AeV5q6qG;
			}
			if (value.Equals(g[453], StringComparison.Ordinal)) {
				return AeKWKV.AekzV4y;
			}
			if (value.StartsWith(g[454], StringComparison.Ordinal)) {
				return AeKWKV.Ae0v5qJq;
			}
			if (value.Equals(g[455], StringComparison.Ordinal)) {
				return AeKWKV.Ae2kZ0v9g;
			}
			// LEGACY:  START
			if (value.Equals(g[437], StringComparison.Ordinal)) {
				return AeKWKV.Ae7kY5vj;
			}
			if (value.Equals(g[438], StringComparison.Ordinal)) {
				return AeKWKV.Ae7vk3vk;
			}
			// LEGACY:  END
			if (value.Equals(g[444], StringComparison.Ordinal)) {
				return AeKWKV.Ae7kyb4z;
			}
			if (value.Equals(g[445], StringComparison.Ordinal)) {
				return AeKWKV.AekYV3g;
			}
			if (value.Equals(g[436], StringComparison.Ordinal)) {
				return AeKWKV.AeBZ8zK;
			}
			return AeKWKV.AeVYvQ;
		}

		/// <summary>
		/// Whole-string ordinal matches only, so input must match a key exactly, including case.
		/// </summary>
		public static AegWQ Aeq8qqz(string value) {
			// string.IsNullOrEmpty included to be explicit
			if (string.IsNullOrEmpty(value)) {
				return AegWQ.AeVYvQ;
			}
			if (value.Equals(g[456], StringComparison.Ordinal)) {
				return AegWQ.Ae5kYb2q;
			}
			if (value.Equals(g[457], StringComparison.Ordinal)) {
				return AegWQ.Ae9vkVy;
			}
			if (value.Equals(g[458], StringComparison.Ordinal)) {
				return AegWQ.Ae0vyKK;
			}
			if (value.Equals(g[459], StringComparison.Ordinal)) {
				return AegWQ.Ae3vKBW;
			}
			if (value.Equals(g[460], StringComparison.Ordinal)) {
				return AegWQ.Aekx1y7b;
			}
			if (value.Equals(g[461], StringComparison.Ordinal)) {
				return AegWQ.AeVqJY;
			}
			if (value.Equals(g[462], StringComparison.Ordinal)) {
				return AegWQ.Ae0kXWY;
			}
			if (value.Equals(g[463], StringComparison.Ordinal)) {
				return AegWQ.Aevk1y7q;
			}
			return AegWQ.AeVYvQ;
		}

		/// <summary>
		/// Selects the named table as Ae6jy2gK, refreshing it only when its contents changed, then
		/// calls Aey3wg and AeKgY on every path, including after an exception.
		/// </summary>
		internal void AeqJb9x(string name) {
			try {
				// An empty name or a name missing from AejV9w9q.Ae1jZx2k goes to Ae7qg1gq instead
				// of selecting anything.
				if (!string.IsNullOrEmpty(name) && AejV9w9q.Ae1jZx2k.ContainsKey(name)) {
					// Set new table
					if (AejZxY != name) {
						// Switching to another table restarts the AeYzK count, which Ae3qQZZ
						// increments after each run that ends with an empty result.
						AeYzK = -1;
						AejZxY = name;
						Ae6jy2gK = aeCore.Clone(AejV9w9q.Ae1jZx2k[name]);
					}
					else {
						bool isDif = false;
						// For the same name, the stored table is compared with Ae6jy2gK and
						// replaces it only when the row count, a row's cell count or any cell text
						// differs, so an identical table leaves Ae6jy2gK as it was.
						List<List<string>> copy = aeCore.Clone(AejV9w9q.Ae1jZx2k[name]);
						// Check each row is the same
						if (copy.Count == Ae6jy2gK.Count) {
							for (int i = 0; i < Ae6jy2gK.Count; ++i) {
								// Check each cell in the row is the same
								if (copy[i].Count == Ae6jy2gK[i].Count) {
									for (int j = 0; j < Ae6jy2gK[i].Count; ++j) {
										if (copy[i][j] != Ae6jy2gK[i][j]) {
											isDif = true;
											// This break only leaves the cell loop; the isDif
											// check below then leaves the row loop.
											break;
										}
									}
								}
								else {
									isDif = true;
								}
								if (isDif) {
									break;
								}
							}
						}
						else {
							isDif = true;
						}
						if (isDif) {
							Ae6jy2gK = copy;
						}
					}
				}
				else {
					Ae7qg1gq();
				}
			}
			catch (Exception e) {
				// Failures are logged under g[464] and then handled like an unknown name.
				Ae5q8v2yx(g[464], e);
				Ae7qg1gq();
			}
			// Passes the current AejZxY, which this method itself changes only when switching to a
			// different known name.
			Aey3wg(AejZxY);
			AeKgY();
		}

		/// <summary>
		/// Runs every definition named by AejV9w9q.Aeqg2yK and returns the collected messages, or
		/// null when none produced one or cancellation was already requested on entry.
		/// </summary>
		internal async Task<string> Ae1bbZ(bool continueOnError, CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return null;
			}
			string errors = null;
			// AeYYJ is awaited before the names are read, so the list reflects whatever that call
			// loads.
			await AejV9w9q.AeYYJ(cts);
			List<string> names = AejV9w9q.Aeqg2yK();
			foreach (string name in names) {
				if (cts.IsCancellationRequested) {
					break;
				}
				Ae3v9zjZ.AeJb2qz(g[312] + name);
				// Clear runs before every definition, including ones skipped below for having no
				// Function lines.
				Clear();
				AeVzKj function = AejV9w9q.AeQgY0b(name);
				if (function.Function.Count > 0) {
					string result = await AeqG9yv(function, cts);
					// If cancellation requested, stop
					if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) {
						result = g[48];
					}
					if (!string.IsNullOrEmpty(result)) {
						if (!string.IsNullOrEmpty(errors)) {
							errors += Environment.NewLine;
						}
						// Messages are newline-separated, each built as "!" + name + g[465] +
						// result; when definitions A and B both fail, errors ends up as the A
						// entry, a newline, then the B entry, unless continueOnError is false,
						// which stops after A.
						errors += "!" + name + g[465] + result;
						if (!continueOnError) {
							break;
						}
					}
				}
				// The 50 ms pause happens after every name, whether it ran, was skipped or
				// produced no message.
				await Task.Delay(50);
			}
			return errors;
		}

		/// <summary>
		/// Runs one stored definition block by block and returns the first non-empty message, null
		/// when all blocks succeed, or an "!Error" or "!Exception" string.
		/// </summary>
		internal async Task<string> AeqG9yv(AeVzKj definition, CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return null;
			}
			// AeK5jbk is false here, while Ae7vyX sets it to true before running a formula.
			this.AeJzXw = definition.Name;
			this.AeK5jbk = false;
			try {
				Ae9jW4qV.Clear();
				Ae1j3wJZ();
				// Test for valid database
				if (!Ae3v9zjZ.Aej7gq1q(Ae3v9zjZ.AeVXBw)) {
					return "!Error " + g[468];
				}
				List<List<string>> lines = new List<List<string>>();
				// Blocks run in this order: Function first; the AeVW1vB, Aevz0vz, Filter, Sort,
				// Top and Ae4jY7w1x blocks only when AeVXBw equals Ae5xZ7vb; the Ae9j8v8y5j block
				// last in every case. Empty blocks are skipped.
				if (definition.Function.Count > 0) {
					lines.Add(definition.Function);
				}
				if (aeCore.Ae3v9zjZ.AeVXBw == aeCore.Ae5xZ7vb) {
					if (definition.AeVW1vB.Count > 0) {
						lines.Add(definition.AeVW1vB);
					}
					if (definition.Aevz0vz.Count > 0) {
						lines.Add(definition.Aevz0vz);
					}
					if (definition.Filter.Count > 0) {
						lines.Add(definition.Filter);
					}
					if (definition.Sort.Count > 0) {
						lines.Add(definition.Sort);
					}
					if (definition.Top.Count > 0) {
						lines.Add(definition.Top);
					}
					if (definition.Ae4jY7w1x.Count > 0) {
						lines.Add(definition.Ae4jY7w1x);
					}
				}
				if (definition.Ae9j8v8y5j.Count > 0) {
					lines.Add(definition.Ae9j8v8y5j);
				}
				foreach (List<string> block in lines) {
					string result = await Ae3qQZZ(block, false, cts);
					// If cancellation requested, stop
					if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) {
						result = g[48];
					}
					if (!string.IsNullOrEmpty(result)) {
						// Ae1j3wJZ is called on both the early-return and the success path; the
						// exception path calls AeQYWw instead.
						Ae1j3wJZ();
						return result;
					}
				}
				Ae1j3wJZ();
				return null;
			}
			catch (Exception e) {
				Ae5q8v2yx(g[512], e);
				AeQYWw();
				string result = "!Exception " + g[513] + e?.Message;
				// Any exception text containing g[486] is replaced by the fixed g[514] message
				// instead of carrying e.Message.
				if (result.Contains(g[486])) {
					result = "!Exception " + g[514];
				}
				return result;
			}
		}

		/// <summary>
		/// Builds a definition named target from formula and template, runs its function lines, and
		/// returns it with its message in Ae7v9yvY; an empty formula returns a definition holding
		/// only the name.
		/// </summary>
		internal async Task<AeVzKj> Ae7vyX(string formula, AeVzKj template, string target, CancellationTokenSource cts) {
			AeVzKj definition = new AeVzKj();
			if (cts.IsCancellationRequested) {
				return definition;
			}
			definition.Name = target;
			if (string.IsNullOrEmpty(formula)) {
				return definition;
			}
			List<string> outputLines = new List<string>();
			// Target is split at its first '!': for "Sheet1!b2" the sheet is "Sheet1" and the cell
			// is "B2" (assuming neither contains g[165] or g[166], which are removed), and these
			// feed the "set" lines.
			if (!string.IsNullOrEmpty(target) && target.Contains(Char.ToString('!'))) {
				string sheet = target.Substring(0, target.IndexOf(Char.ToString('!'))).Replace(g[165], string.Empty);
				string cell = target.Substring(target.IndexOf(Char.ToString('!')) + 1).Replace(g[166], string.Empty).ToUpper();
				outputLines.Add("FUNCTION " + g[348] + target);
				outputLines.Add("set worksheet=" + sheet);
				outputLines.Add("set topleftcell=" + cell);
				outputLines.Add(g[333]);
				outputLines.Add(g[334]);
				// Template's output lines are filled only when it has none, so the definitions
				// built below carry them.
				if (template.Ae9j8v8y5j.Count == 0) {
					template.Ae9j8v8y5j = outputLines;
				}
			}
			this.AeJzXw = definition.Name;
			this.AeK5jbk = true;
			await AejV9w9q.AeQGVy(cts);
			if (cts.IsCancellationRequested) {
				definition.Ae7v9yvY = g[48];
				return definition;
			}
			List<string> functionLines = new List<string>();
			// For a formula starting with "ᴁ", Ae9x6v7q runs without the template lines.
			{
				// A formula starting with "ᴁ" is passed with null instead of template.Function, so
				// no template lines go into Ae9x6v7q.
				functionLines = await Ae9x6v7q(formula, formula.StartsWith("ᴁ", StringComparison.Ordinal) ? null : template.Function, cts);
				if (cts.IsCancellationRequested) {
					definition.Ae7v9yvY = g[48];
					return definition;
				}
				string result = null;
				// A single returned line starting with '!' is a formula error: it becomes the
				// result and the function lines are emptied, so nothing runs.
				if (functionLines != null && functionLines.Count == 1 && functionLines[0] != null && functionLines[0].StartsWith(Char.ToString('!'))) {
					result = functionLines[0];
					functionLines.Clear(); // clear if this is a formula error
				}
				else {
					Ae9jW4qV.Clear();
					Ae1j3wJZ();
					// AeK4jj0z is set to g[315] before each Ae3qQZZ call in this method.
					AeK4jj0z = g[315];
					result = await Ae3qQZZ(functionLines, false, cts);
					// If cancellation requested, stop
					if (cts.IsCancellationRequested) {
						await AeqVGZ(cts);
						definition.Ae7v9yvY = g[48];
						return definition;
					}
				}
				// After an error, or when no "ᴁ Current Table" exists, the template's other blocks
				// are copied unchanged and AeVY6k and the output lines are skipped.
				if (!string.IsNullOrEmpty(result) || !Ae3kJ6vk.ContainsKey("ᴁ Current Table")) {
					// String Error Message OR No current table
					Ae1j3wJZ();
					definition.Function = functionLines;
					definition.AeVW1vB = template.AeVW1vB;
					definition.Aevz0vz = template.Aevz0vz;
					definition.Filter = template.Filter;
					definition.Sort = template.Sort;
					definition.Top = template.Top;
					definition.Ae4jY7w1x = template.Ae4jY7w1x;
					definition.Ae9j8v8y5j = template.Ae9j8v8y5j;
					definition.Ae7v9yvY = result;
					await AeqVGZ(cts);
					return definition;
				}
				// AeVY6k supplies the definition from here on, so its Ae7v9yvY decides whether the
				// output lines run.
				definition = await AeVY6k(target, template, functionLines, cts);
				if (cts.IsCancellationRequested) {
					definition.Ae7v9yvY = g[48];
					return definition;
				}
				result = definition.Ae7v9yvY;
				// If there is no output error, refresh the output table
				if (string.IsNullOrEmpty(result) && Ae3kJ6vk.ContainsKey("ᴁ Current Table") && definition.Ae9j8v8y5j != null && definition.Ae9j8v8y5j.Count > 0) {
					try {
						// Run the (OUTPUT) lines
						AeK4jj0z = g[315];
						result = await Ae3qQZZ(definition.Ae9j8v8y5j, false, cts);
					}
					catch (Exception e) {
						// Exceptions here become a message instead of escaping, so AeqVGZ below
						// still runs.
						result = "!Exception " + g[515] + AekvV7k + e?.Message;
					}
					definition.Ae7v9yvY = result;
				}
				await AeqVGZ(cts);
				return definition;
			}
		}

		/// <summary>
		/// Holds the definition AeVY6k fills in; AeVY6k returns this property's value after its
		/// awaited calls.
		/// </summary>
		internal AeVzKj Ae6jv9w7k { get; set; }
		internal string AejVw8x { get; set; }

		/// <summary>
		/// Sets Ae6jv9w7k from template, overwrites its Name and Function, and returns template
		/// instead when cancellation is seen at entry or after AeqBg0z.
		/// </summary>
		internal async Task<AeVzKj> AeVY6k(string target, AeVzKj template, List<string> functionLines, CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return template;
			}
			Ae6jv9w7k = template;
			Ae6jv9w7k.Name = target;
			Ae6jv9w7k.Function = functionLines;
			if (aeCore.Ae3v9zjZ.AeVXBw == aeCore.Ae5xZ7vb) {
				// The AeqqW7v and AeqBg0z steps run only when AeVXBw equals Ae5xZ7vb; otherwise
				// the definition is returned right after its Name and Function are set.
				await AeqqW7v(cts);
				string command = g[516];
				await AeqBg0z(command, null, 700, 800, cts);
				if (cts.IsCancellationRequested) {
					return template;
				}
			}
			return Ae6jv9w7k;
		}

		/// <summary>
		/// Empties destination, then adds each column of source in order, choosing the copy by the
		/// type code from AeX9qxY.
		/// </summary>
		internal void Ae3jyKx(aeTable source, aeTable destination) {
			destination.Clear();
			// The column count is read once into i before the loop starts.
			for (int i = source.AeJVy7y.Count, j = 0; j < i; j++) {
				if (source.AeX9qxY(j) == 1) {
					// Codes 1, 2 and 3 copy string, double? and DateTime? arrays element by
					// element into new arrays of the same length.
					string[] column = new string[source.Aexqkk(j).Length];
					source.Aexqkk(j).CopyTo(column, 0);
					destination.addColumn(column, source.AeKz7w7y(j));
				}
				else if (source.AeX9qxY(j) == 2) {
					double?[] column = new double?[source.Aejkwj(j).Length];
					source.Aejkwj(j).CopyTo(column, 0);
					destination.addColumn(column, source.AeKz7w7y(j));
				}
				else if (source.AeX9qxY(j) == 3) {
					DateTime?[] column = new DateTime?[source.AeX2qXg(j).Length];
					source.AeX2qXg(j).CopyTo(column, 0);
					destination.addColumn(column, source.AeKz7w7y(j));
				}
				else {
					// Any other type code adds a column from AeKz7w7y(j) alone, without copying
					// values.
					destination.AeXZ3k0q(source.AeKz7w7y(j));
				}
			}
		}

		/// <summary>
		/// Runs script lines one at a time and returns the first non-empty result, or null on entry
		/// when cancellation is already requested.
		/// </summary>
		internal async Task<string> Ae3qQZZ(List<string> lines, bool queryFlag, CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return null;
			}

			// A non-empty Aejv4wv is returned as the result without running any line.
			string result = Ae3v9zjZ.Aejv4wv;
			if (string.IsNullOrEmpty(result)) {
				// Null or empty input yields g[48] and does not count as a run for AeYzK.
				if (lines == null || lines.Count == 0) {
					// nothing to do
					result = g[48];
				}
				else {
					// Create a default current table
					if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table")) {
						// Lines can assume a "ᴁ Current Table" entry exists, since one is added
						// here when missing.
						Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
					}
					foreach (string line in lines) {
						if (cts.IsCancellationRequested) {
							AeQYWw();
							result = g[48];
							break;
						}
						if (!string.IsNullOrEmpty(line)) {
							// Prefixes are tested case-insensitively, g[170] before g[148], so a
							// line matching both is handled as g[170].
							if (line.StartsWith(g[170], StringComparison.OrdinalIgnoreCase)) {
								// (INPUT) Digest the command
								result = Ae8vyxW(line.Substring(g[170].Length));
							}
							else if (line.StartsWith(g[148], StringComparison.OrdinalIgnoreCase)) {
								// (QUERY) parse and execute query into a table
								string query = line.Substring(g[148].Length);
								try {
									// The query runs on a thread-pool task, and any exception it
									// throws becomes an "!"-prefixed message instead of
									// propagating.
									result = await Task.Run(async () => await AeQyXb(query, queryFlag, cts));
								}
								catch (Exception e) {
									result = "!" + e?.Message;
								}
								// If cancellation requested, stop
								if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) {
									result = g[48];
								}
								AeQYWw();
							}
							else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase)) {
								AeQYWw();
								string functionName = line.Substring("FUNCTION ".Length);
								// A FUNCTION header only logs its name and leaves result
								// unchanged, so the loop continues.
								Ae3v9zjZ.AeJb2qz(g[517] + functionName);
							}
							else {
								// Any line with an unrecognised prefix stops the script with
								// g[518].
								result = g[518];
								break;
							}
							if (!string.IsNullOrEmpty(result)) {
								break;
							}
						}
					}
					if (string.IsNullOrEmpty(result)) {
						// AeYzK grows by one for each script that ends with an empty result; any
						// message instead leads to AeQYWw.
						AeYzK++;
					}
					else {
						AeQYWw();
					}
				}
			}
			return result;
		}
	}
}
