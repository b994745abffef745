/*
 * Dispatches a command string to a handler and returns an optional message. Mode commands set
 * Aejj0gq, call Aebzv (passing true only for Macro mode) and refresh raldaDex.AeV4q9gB with
 * Aeb3g5b. Other commands either act on the current selection in AejbW2x, run macros or queries
 * picked through AeqyVB, or, if unrecognised, are routed by the current mode to Ae5bwk, Ae1qKgj or
 * AeQKGq. Batch branches call raldaDex.Aejx2j7j first and run AeQbj and raldaDex.AeQy5bz in a
 * finally. Paths that reach the end report a non-empty result, pass the lower-cased command and
 * the Ae9jzGw messages to raldaDex.AeqwKW, then clear Ae9jzGw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia;

public partial class AeKwJb : INotifyPropertyChanged
{
	/// <summary>
	/// Every early return yields null; only paths that reach the end return result, which is itself
	/// null when no handler produced text.
	/// </summary>
	public async Task<string> Aexxr1P8e(string command, CancellationTokenSource cts)
	{
		// A cancelled token stops the call before any mode change, logging or message handling.
		if (cts.IsCancellationRequested)
		{
			return null;
		}
		string result = null;
		// The three mode commands differ only in the mode stored and the flag passed to Aebzv.
		if (command == "Interactive")
		{
			Aejj0gq = AexW8bZ.Interactive;
			await Aebzv(false);
			raldaDex.AeV4q9gB.Aeb3g5b();
			return null;
		}
		else if (command == "Quick Query")
		{
			Aejj0gq = AexW8bZ.Query;
			await Aebzv(false);
			raldaDex.AeV4q9gB.Aeb3g5b();
			return null;
		}
		else if (command == "AE Macro")
		{
			Aejj0gq = AexW8bZ.Macro;
			await Aebzv(true);
			raldaDex.AeV4q9gB.Aeb3g5b();
			return null;
		}
		else if (command == raldaDex.g[296])
		{
			await AejbW2x.Ae2gXQ(cts);
			await AejbW2x.Aej8z5x1j(cts);
			bool moved = false;
			// Only the first sheet whose name lacks the ᴁ prefix is passed to Ae4b4jG; if every
			// sheet has the prefix, or there are none, AeQbj runs instead.
			foreach (string sheet in AejbW2x.AeXqb8x)
			{
				if (!sheet.StartsWith("ᴁ"))
				{
					await AejbW2x.Ae4b4jG(sheet + raldaDex.g[297], cts);
					moved = true;
					break;
				}
			}
			if (!moved)
			{
				await AeQbj(cts);
			}
			return null;
		}

		// The selection is read once here and reused by the branches below.
		string selection = AejbW2x.Aej5k3gX;
		if (command == raldaDex.g[298])
		{
			Aejj0gq = AexW8bZ.Query;
			await Aebzv(false);
			raldaDex.AeV4q9gB.Aeb3g5b();
			// With no selection, Aex5qQ9b gets a fresh AeVJQg and the branch ends before any
			// workbook call.
			if (string.IsNullOrEmpty(selection))
			{
				Aex5qQ9b(new AeVJQg());
				return null;
			}
			Aex5qQ9b(AejbW2x.Aej7zVZ(selection));
			await AejbW2x.Ae2w1zZ(selection, cts);
			// When raldaDex.AeXvG2k is false, raldaDex.AeK4z6wy is awaited before AeJ0zw1b.
			if (!raldaDex.AeXvG2k)
			{
				await raldaDex.AeK4z6wy;
			}
			await AejbW2x.AeJ0zw1b(true, cts);
			// Ae1jKWq is set false here; the branches that write a query back through AeQzJB or
			// run Ae1qKgj set it true before Ae9bG8y.
			AeV4q9gB.Ae1jKWq = false;
			AeV4q9gB.Ae9bG8y();
			return null;
		}
		else if (command == raldaDex.g[299])
		{
			Aejj0gq = AexW8bZ.Query;
			await Aebzv(false);
			raldaDex.AeV4q9gB.Aeb3g5b();
			if (string.IsNullOrEmpty(selection))
			{
				Aex5qQ9b(new AeVJQg());
				return null;
			}
			Aex5qQ9b(AejbW2x.Aej7zVZ(selection));
			await AejbW2x.AeJ0zw1b(true, cts);
			return null;
		}
		else if (command == raldaDex.g[300])
		{
			Aejj0gq = AexW8bZ.Query;
			await Aebzv(false);
			raldaDex.AeV4q9gB.Aeb3g5b();
			// Nothing happens when the current Ae3qXG1w has no Function entries.
			if (Ae3qXG1w.Function.Count == 0)
			{
				return null;
			}
			if (string.IsNullOrEmpty(selection))
			{
				raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[301]);
				return null;
			}
			List<string> settings = Ae3qXG1w.Ae5jbyk;
			if (settings.Count > 0)
			{
				List<string> list = new List<string>();
				// The worksheet and top-left-cell settings are rebuilt from the selection split at
				// '!'. For example, "Data!B2" gives "set worksheet=Data" and "set topleftcell=B2".
				// Other settings are copied unchanged.
				foreach (string setting in settings)
				{
					if (setting.Contains("set worksheet="))
					{
						list.Add("set worksheet=" + selection.Substring(0, selection.IndexOf(char.ToString('!'))));
					}
					else if (setting.Contains("set topleftcell="))
					{
						list.Add("set topleftcell=" + selection.Substring(selection.IndexOf(char.ToString('!')) + 1));
					}
					else
					{
						list.Add(setting);
					}
				}
				// The list is replaced only when there were settings, so an empty Ae5jbyk is left
				// as it is.
				Ae3qXG1w.Ae5jbyk = list;
			}
			raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[302]);
			await AejbW2x.AeQzJB(selection, Ae3qXG1w, cts);
			if (!raldaDex.AeXvG2k)
			{
				await raldaDex.AeK4z6wy;
			}
			await AejbW2x.AeJ0zw1b(true, cts);
			AeV4q9gB.Ae1jKWq = true;
			AeV4q9gB.Ae9bG8y();
			return null;
		}
		else if (command == raldaDex.g[303])
		{
			if (string.IsNullOrEmpty(AejbW2x.Aej5k3gX))
			{
				return null;
			}
			// Non-empty sections are collected in this fixed order: Function, Ae9bZxQ, AevjJ7y,
			// Filter, Sort, Top, Ae8j9wgB, Ae5jbyk. Null or empty sections are left out of the
			// list given to Ae2qjkB.
			AeVJQg query = AejbW2x.Aej7zVZ(AejbW2x.Aej5k3gX);
			List<List<string>> sections = new List<List<string>>();
			if (query.Function != null && query.Function.Count > 0)
			{
				sections.Add(query.Function);
			}
			if (query.Ae9bZxQ != null && query.Ae9bZxQ.Count > 0)
			{
				sections.Add(query.Ae9bZxQ);
			}
			if (query.AevjJ7y != null && query.AevjJ7y.Count > 0)
			{
				sections.Add(query.AevjJ7y);
			}
			if (query.Filter != null && query.Filter.Count > 0)
			{
				sections.Add(query.Filter);
			}
			if (query.Sort != null && query.Sort.Count > 0)
			{
				sections.Add(query.Sort);
			}
			if (query.Top != null && query.Top.Count > 0)
			{
				sections.Add(query.Top);
			}
			if (query.Ae8j9wgB != null && query.Ae8j9wgB.Count > 0)
			{
				sections.Add(query.Ae8j9wgB);
			}
			if (query.Ae5jbyk != null && query.Ae5jbyk.Count > 0)
			{
				sections.Add(query.Ae5jbyk);
			}
			// A macro is written from the sections only when no name in Ae7q2qY8k equals the
			// selection, after which Macro mode is entered. Otherwise only a message naming the
			// selection is shown.
			if (!AejbW2x.Ae7q2qY8k().Contains(selection))
			{
				await AejbW2x.Ae2qjkB(selection, sections, cts);
				await AejbW2x.Ae9g4zk(cts);
				AeQxQg(selection);
				await AejbW2x.Ae2w1zZ(selection, cts);
				await AejbW2x.AeJ0zw1b(true, cts);
				AeV4q9gB.Ae1jKWq = false;
				AeV4q9gB.Ae9bG8y();
				Aejj0gq = AexW8bZ.Macro;
				await Aebzv(true);
				raldaDex.AeV4q9gB.Aeb3g5b();
				return null;
			}
			raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[304] + selection);
			return null;
		}
		else if (command.StartsWith("ᴁ") || command.Contains(".ᴁ"))
		{
			// Every ᴁ is removed, not just the leading one: "Book.ᴁRun" becomes "Book.Run".
			string name = command.Replace("ᴁ", string.Empty);
			await AeJw5k9x(name, null, cts);
			await AeQbj(cts);
			return null;
		}

		if (!string.IsNullOrEmpty(command))
		{
			if (command == raldaDex.g[305])
			{
				// AeqyVB is shown with an empty item list, and the list it returns is ignored.
				await AeqyVB(raldaDex.g[306], new List<string>(), 700.0, 800.0, cts);
			}
			else if (command == raldaDex.g[311] || command == raldaDex.g[312])
			{
				await raldaDex.Aejx2j7j();
				try
				{
					try
					{
						// AeyG9q is tried only when Ae5bWb was skipped or returned nothing, the
						// token is still live, and AejbW2x.Ae4qw3kQ is true.
						if (AejbW2x.AeQBVk())
						{
							result = await Ae5bWb(false, cts);
						}
						if (string.IsNullOrEmpty(result) && !cts.IsCancellationRequested && AejbW2x.Ae4qw3kQ() && !cts.IsCancellationRequested)
						{
							result = await AeyG9q(false, cts);
						}
					}
					catch (Exception ex)
					{
						// The exception is logged and its message becomes the result, so it is
						// shown and recorded at the end instead of propagating.
						raldaDex.AeqBKq(raldaDex.g[311], ex);
						result = ex?.Message;
					}
				}
				finally
				{
					// This finally pairs with the Aejx2j7j call before the try, so AeQy5bz runs
					// even after an exception.
					await AeQbj(cts);
					await raldaDex.AeQy5bz();
				}
			}
			else if (command == raldaDex.g[313])
			{
				await raldaDex.Aejx2j7j();
				Aejj0gq = AexW8bZ.Macro;
				await Aebzv(true);
				raldaDex.AeV4q9gB.Aeb3g5b();
				await Task.Delay(50);
				try
				{
					await AejbW2x.Ae9g4zk(cts);
					await AeqB9vW(cts);
					List<string> macros = AejbW2x.Ae7q2qY8k();
					List<string> selected = new List<string>();
					if (macros.Count > 0)
					{
						selected = await AeqyVB(raldaDex.g[314], macros, 400.0, 600.0, cts);
					}
					// A single selected entry starting with '!' is taken as the result itself, not
					// as a macro name to run.
					if (selected.Count == 1 && selected[0].StartsWith('!'))
					{
						result = selected[0];
					}
					else
					{
						// Macros run in the order selected. The loop stops at the first non-empty
						// result, but a result starting with raldaDex.g[107] is cleared and the
						// loop continues.
						foreach (string item in selected)
						{
							if (string.IsNullOrEmpty(item))
							{
								continue;
							}
							Clear();
							raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[316] + item);
							// Before a run, cancellation ends the loop. After a run, cancellation
							// replaces the result with raldaDex.g[317] plus the item name.
							if (cts.IsCancellationRequested)
							{
								result = raldaDex.g[317] + item;
								break;
							}
							result = await AeJzXk(item, cts);
							if (cts.IsCancellationRequested)
							{
								result = raldaDex.g[317] + item;
							}
							if (!string.IsNullOrEmpty(result) && result.StartsWith(raldaDex.g[107]))
							{
								result = null;
							}
							if (!string.IsNullOrEmpty(result))
							{
								break;
							}
						}
					}
				}
				finally
				{
					await AeQbj(cts);
					await raldaDex.AeQy5bz();
				}
			}
			else if (command == raldaDex.g[318])
			{
				await raldaDex.Aejx2j7j();
				Aejj0gq = AexW8bZ.Query;
				await Aebzv(false);
				raldaDex.AeV4q9gB.Aeb3g5b();
				await Task.Delay(50);
				try
				{
					await AejbW2x.AeW7zq(cts);
					List<string> queries = AejbW2x.AejZKW();
					List<string> selected = new List<string>();
					if (queries.Count > 0)
					{
						selected = await AeqyVB(raldaDex.g[314], queries, 400.0, 600.0, cts);
					}
					if (selected.Count == 1 && selected[0].StartsWith('!'))
					{
						result = selected[0];
					}
					else
					{
						// Unlike the macro loop, this loop does not stop on a result. Each query
						// with Function entries runs and result keeps only the last value, while
						// queries without Function entries are skipped.
						foreach (string item in selected)
						{
							Clear();
							AeVJQg query = AejbW2x.Aej7zVZ(item);
							if (query.Function.Count <= 0)
							{
								continue;
							}
							raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[320] + item);
							if (cts.IsCancellationRequested)
							{
								result = raldaDex.g[317] + item;
								break;
							}
							result = await AeJZKg(query, cts);
							if (cts.IsCancellationRequested)
							{
								result = raldaDex.g[317] + item;
							}
						}
					}
				}
				finally
				{
					await AeQbj(cts);
					await raldaDex.AeQy5bz();
				}
			}
			else if (command == raldaDex.g[321])
			{
				await raldaDex.Aejx2j7j();
				Aejj0gq = AexW8bZ.Query;
				await Aebzv(false);
				raldaDex.AeV4q9gB.Aeb3g5b();
				await Task.Delay(50);
				try
				{
					Clear();
					await AejbW2x.AeW7zq(cts);
					// Only the query named by the selection runs, and cancellation during the run
					// replaces its result with raldaDex.g[48].
					AeVJQg query = AejbW2x.Aej7zVZ(selection);
					if (query.Function.Count > 0)
					{
						raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[320] + selection);
						result = await AeJZKg(query, cts);
						if (cts.IsCancellationRequested)
						{
							result = raldaDex.g[48];
						}
					}
				}
				finally
				{
					await AeQbj(cts);
					await raldaDex.AeQy5bz();
				}
			}
			else if (command == raldaDex.g[322])
			{
				Aejj0gq = AexW8bZ.Query;
				string queryName = selection;
				await Aebzv(false);
				raldaDex.AeV4q9gB.Aeb3g5b();
				Clear();
				// Aekx2wZ holds a value while the edit runs and is reset to null afterwards.
				Aekx2wZ = raldaDex.g[323];
				await AejbW2x.AeW7zq(cts);
				AeVJQg query = AejbW2x.Aej7zVZ(queryName);
				if (query.Function != null && query.Function.Count > 0)
				{
					List<string> functions = query.Function;
					if (functions != null && functions.Count > 0)
					{
						// Only the last Function entry is edited, and only if it is longer than
						// five characters. The query is written back only when the token is live
						// and the edited query still has Function entries.
						string lastFunction = functions[functions.Count - 1];
						if (lastFunction != null && lastFunction.Length > 5)
						{
							lastFunction = lastFunction.Replace(raldaDex.g[151], raldaDex.g[324]);
							AeVJQg edited = await Ae0v8gB(lastFunction, query, queryName, cts);
							result = edited.AeVgxw;
							if (!cts.IsCancellationRequested)
							{
								List<string> editedFunctions = edited.Function;
								if (editedFunctions != null && editedFunctions.Count > 0)
								{
									raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[302]);
									await AejbW2x.AeQzJB(queryName, edited, cts);
								}
								await AeQbj(cts);
								await AejbW2x.AeJ0zw1b(true, cts);
							}
						}
					}
				}
				Aekx2wZ = null;
			}
			else
			{
				// In Query mode, a command found in Aeqkw9z or AeQkWQ first switches to
				// Interactive mode, so Ae5bwk handles it below.
				if (Aejj0gq == AexW8bZ.Query && (Aeqkw9z.Contains(command) || AeQkWQ.Contains(command)))
				{
					Aejj0gq = AexW8bZ.Interactive;
					await Aebzv(false);
					raldaDex.AeV4q9gB.Aeb3g5b();
				}
				await AejbW2x.Aej8z5x1j(cts);
				if (Aejj0gq == AexW8bZ.Interactive)
				{
					Aekx2wZ = raldaDex.g[325];
					result = await Ae5bwk(command, cts);
					await AeQbj(cts);
					Aekx2wZ = null;
				}
				else if (Aejj0gq == AexW8bZ.Query)
				{
					Aekx2wZ = raldaDex.g[327];
					raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[320] + command);
					// Without a '.', Ae1qKgj is skipped and a fixed message is used, but the wait
					// and refresh steps below still run.
					if (command.Contains('.'))
					{
						await AejbW2x.AeW7zq(cts);
						result = await Ae1qKgj(command, selection, cts);
						await AeQbj(cts);
					}
					else
					{
						result = raldaDex.g[328];
					}
					Aekx2wZ = null;
					if (!raldaDex.AeXvG2k)
					{
						await raldaDex.AeK4z6wy;
					}
					await AejbW2x.AeJ0zw1b(true, cts);
					AeV4q9gB.Ae1jKWq = true;
					AeV4q9gB.Ae9bG8y();
				}
				else if (Aejj0gq == AexW8bZ.Macro)
				{
					Aekx2wZ = raldaDex.g[329];
					// The "ᴁ PririTia Macros" sheet is created if it is missing, before AeQKGq
					// runs.
					if (!AejbW2x.AeXqb8x.Contains("ᴁ PririTia Macros"))
					{
						await AejbW2x.AeJ3x9qx("ᴁ PririTia Macros", cts);
					}
					raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[316] + command);
					// When Ae5jQ8zg is set, Ae0y1x9q is -1 and Aej8gZy has entries, AeQw1kJ asks
					// the user. "OK" stores the current Aej8gZy count in Ae0y1x9q; any other
					// answer clears Ae5jQ8zg so a new name is chosen below.
					if (!string.IsNullOrEmpty(Ae5jQ8zg) && Ae0y1x9q == -1 && Aej8gZy.Count > 0)
					{
						if (await raldaDex.AeV4q9gB.AeQw1kJ(raldaDex.g[330], cts) == "OK")
						{
							Ae0y1x9q = Aej8gZy.Count;
						}
						else
						{
							Ae5jQ8zg = null;
						}
					}
					if (string.IsNullOrEmpty(Ae5jQ8zg))
					{
						Clear();
						await AejbW2x.Ae9g4zk(cts);
						string macroName = selection;
						List<string> existing = AejbW2x.Ae7q2qY8k();
						// A taken name gets the lowest free numeric suffix between the two
						// raldaDex.g parts. If the name with suffix 1 also exists, suffix 2 is
						// tried, and so on.
						if (existing.Contains(macroName))
						{
							int suffix;
							for (suffix = 1; existing.Contains(macroName + raldaDex.g[229] + suffix + raldaDex.g[331]); suffix++)
							{
							}
							macroName = macroName + raldaDex.g[229] + suffix + raldaDex.g[331];
						}
						Ae5jQ8zg = macroName;
					}
					result = await AeQKGq(command, cts);
					Aekx2wZ = null;
					await AeQbj(cts);
				}
			}
		}
		// Only a non-empty result is shown and added to Ae9jzGw.
		if (!string.IsNullOrEmpty(result))
		{
			raldaDex.AeV4q9gB.AeJYQk(result);
			Ae9jzGw.Add(result);
		}
		string s = command.ToLower();
		List<string> messages = Ae9jzGw;
		raldaDex.AeqwKW(s, (messages != null) ? messages.ToArray() : null);
		// Clearing Ae9jzGw after AeqwKW keeps these messages out of the next call.
		Ae9jzGw.Clear();
		// The last wait on raldaDex.AeK4z6wy happens before the result is returned.
		if (!raldaDex.AeXvG2k)
		{
			await raldaDex.AeK4z6wy;
		}
		return result;
	}
}
