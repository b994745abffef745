/*
 * AeLgkvx takes one command string and routes it. Three literal mode names, a set of aeCore.g
 * entries, a "ᴁ" marker test, and otherwise the current mode held in Ae1jjw5k (Interactive, Query
 * or Macro) each lead to a different path through AeJ4byK and this class. Most paths first set
 * Ae1jjw5k and then await AeBZK, passing true only for Macro, before calling Aeb9gV. Paths that
 * produce text put it in HTMLCode, and at the end that text is shown, added to Ae6j3zg3q and
 * handed to aeCore.AeQ6wkQ. Early-returning paths skip that final step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
	public partial class
	AeK2wzv: System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Returns null from every early-returning branch. Otherwise it returns HTMLCode, which can
		/// still be null when no handler produced text.
		/// </summary>
		public async Task<string?> AeLgkvx(string command, CancellationToken cts)
		{
			// A token that is already cancelled on entry returns null before any mode or state
			// changes.
			if (cts.IsCancellationRequested) return null;
			string? HTMLCode = null;
			if (command == "Interactive")
			{
				Ae1jjw5k = AeX2wkX.Interactive;
				await AeBZK(false); aeCore.Ae1v2qYk.Aeb9gV();
				return null;
			}
			else if (command == "Quick Query")
			{
				Ae1jjw5k = AeX2wkX.Query;
				await AeBZK(false); aeCore.Ae1v2qYk.Aeb9gV();
				return null;
			}
			else if (command == "AE Macro")
			{
				Ae1jjw5k = AeX2wkX.Macro;
				await AeBZK(true); aeCore.Ae1v2qYk.Aeb9gV();
				return null;
			}
			else if (command == aeCore.g[296])
			{
				// Refreshes AeJ4byK through AeGJ9w and Ae2jZjb, then passes the first name in
				// AeXQ3k9g that lacks the "ᴁ" prefix, with g[297] appended, to Ae8bj9w. If the
				// list is empty or every name has the prefix, AeqBJ runs instead.
				await AeJ4byK.AeGJ9w(cts);
				await AeJ4byK.Ae2jZjb(cts);
				bool found = false;
				foreach (string sheetName in AeJ4byK.AeXQ3k9g)
				{
					if (!sheetName.StartsWith("ᴁ"))
					{
						await AeJ4byK.Ae8bj9w(sheetName + aeCore.g[297], cts);
						found = true;
						break;
					}
				}
				if (!found) await AeqBJ(cts);
				return null;
			}
			// eval is read once from Ae6jkWV here and shared by all later branches.
			string eval = AeJ4byK.Ae6jkWV;
			if (command == aeCore.g[298])
			{
				Ae1jjw5k = AeX2wkX.Query;
				await AeBZK(false); aeCore.Ae1v2qYk.Aeb9gV();
				// An empty eval gives Aexq3zx a fresh Ae0vqGy instead of a parsed one. No further
				// steps run.
				if (String.IsNullOrEmpty(eval))
				{
					Aexq3zx(new Ae0vqGy());
					return null;
				}
				Aexq3zx(AeJ4byK.AeJZk5x(eval));
				await AeJ4byK.AeYgg(eval, cts);
				// Waits on AekzbG only while AeX4vyY is false, so AeJz6yG runs after that pending
				// task. The g[298] path then clears AeJKy6x, while g[300] and plain Query commands
				// set it.
				if (!aeCore.AeX4vyY) { await aeCore.AekzbG; }
				await AeJ4byK.AeJz6yG(true, cts);
				Ae1v2qYk.AeJKy6x = false; Ae1v2qYk.AeBGb();
				return null;
			}
			else if (command == aeCore.g[299])
			{
				Ae1jjw5k = AeX2wkX.Query;
				await AeBZK(false); aeCore.Ae1v2qYk.Aeb9gV();
				if (String.IsNullOrEmpty(eval))
				{
					Aexq3zx(new Ae0vqGy());
					return null;
				}
				// Unlike g[298], this path skips AeYgg and the AekzbG wait and does not touch
				// AeJKy6x.
				Aexq3zx(AeJ4byK.AeJZk5x(eval));
				await AeJ4byK.AeJz6yG(true, cts);
				return null;
			}
			else if (command == aeCore.g[300])
			{
				Ae1jjw5k = AeX2wkX.Query;
				await AeBZK(false); aeCore.Ae1v2qYk.Aeb9gV();
				// An empty AeqxGj.Function ends silently. An empty eval is reported with g[301].
				if (AeqxGj.Function.Count == 0)
				{
					return null;
				}
				if (String.IsNullOrEmpty(eval))
				{
					aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[301]);
					return null;
				}
                // Ensure the selected Top-Left is correct, in the comments we will be replacing 'Sheet1'! by what is in the parameter 'eval'
                var listx = AeqxGj.AeJBB8v;
                // Rewrites whole lines of AeqxGj.AeJBB8v from eval. With eval "Data!B3", a line
                // containing "set worksheet=" becomes "set worksheet=Data" and one containing "set
                // topleftcell=" becomes "set topleftcell=B3". Without '!', IndexOf gives -1, so
                // topleftcell takes all of eval and the worksheet line is kept as is.
                if (listx.Count > 0)
                {
                    var regenerated = new List<string>();
                    foreach (var item in listx)
                    {
                        // Update macro comments - handle worksheet and topleftcell values
                        if (item.Contains("set worksheet=") && eval.Contains('!'))
                        {
                            regenerated.Add($"set worksheet={eval.Substring(0, eval.IndexOf(char.ToString('!')))}");
                        }
                        else if (item.Contains("set topleftcell="))
                        {
                            regenerated.Add($"set topleftcell={eval.Substring(eval.IndexOf(char.ToString('!'))+1)}");
                        }
                        else
                        {
                            regenerated.Add(item);
                        }
                    }
                    // A new list is built and assigned rather than editing AeJBB8v while it is
                    // enumerated.
                    AeqxGj.AeJBB8v = regenerated;
                }
				aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[302]);
                await AeJ4byK.Aeqz4jj(eval, AeqxGj, cts);
				if (!aeCore.AeX4vyY) { await aeCore.AekzbG; }
				await AeJ4byK.AeJz6yG(true, cts);
				Ae1v2qYk.AeJKy6x = true; Ae1v2qYk.AeBGb();
				return null;
			}
			else if (command == aeCore.g[303])
			{
				if (String.IsNullOrEmpty(AeJ4byK.Ae6jkWV)) { return null; }
				var temp = AeJ4byK.AeJZk5x(AeJ4byK.Ae6jkWV);
				// Collects only non-null, non-empty sections, in the fixed order Function,
				// Aeb8z3zY, AeVjz6v, Filter, Sort, Top, AejWW8v, AeJBB8v. Skipped sections leave
				// no gap.
				List<List<string>> sections = new List<List<string>>();
                if (temp.Function != null && temp.Function.Count > 0) { sections.Add(temp.Function); }
				if (temp.Aeb8z3zY != null && temp.Aeb8z3zY.Count > 0) { sections.Add(temp.Aeb8z3zY); }
				if (temp.AeVjz6v != null && temp.AeVjz6v.Count > 0) { sections.Add(temp.AeVjz6v); }
				if (temp.Filter != null && temp.Filter.Count > 0) { sections.Add(temp.Filter); }
				if (temp.Sort != null && temp.Sort.Count > 0) { sections.Add(temp.Sort); }
				if (temp.Top != null && temp.Top.Count > 0) { sections.Add(temp.Top); }
				if (temp.AejWW8v != null && temp.AejWW8v.Count > 0) { sections.Add(temp.AejWW8v); }
                if (temp.AeJBB8v != null && temp.AeJBB8v.Count > 0) { sections.Add(temp.AeJBB8v); }
                // Runs only when eval is not already in AeQ3q7b7w. Otherwise it reports g[304]
                // followed by eval and changes nothing.
                if (!AeJ4byK.AeQ3q7b7w().Contains(eval))
				{
					await AeJ4byK.AeqJ0k6z(eval, sections, cts);
					await AeJ4byK.AeG0z5q(cts);
					Aeq0xQ8x(eval);
					await AeJ4byK.AeYgg(eval, cts);
					await AeJ4byK.AeJz6yG(true, cts);
					Ae1v2qYk.AeJKy6x = false; Ae1v2qYk.AeBGb();
					Ae1jjw5k = AeX2wkX.Macro;
					await AeBZK(true); aeCore.Ae1v2qYk.Aeb9gV();
				}
				else { aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[304] + eval); }
				return null;
			}
			else if (command.StartsWith("ᴁ") || command.Contains(".ᴁ"))
			{
                // Removes every "ᴁ", so "ᴁBook.ᴁSheet" becomes "Book.Sheet" before it goes to
                // AejWXj.
                string priritiaopencommand = command.Replace("ᴁ", String.Empty);
                await AejWXj(priritiaopencommand, null, cts);
				await AeqBJ(cts);
				return null;
			}
			string? selectedEval = null;
			// An empty command skips all handlers and reaches the reporting step with HTMLCode
			// null.
			if (!String.IsNullOrEmpty(command))
			{
				if (command == aeCore.g[305])
				{
					// The selection returned by Ae3q6yVz is discarded here.
					await Ae3q6yVz(aeCore.g[306], new List<String>(), 700, 800, cts);
				}
				else if (command == aeCore.g[311] || command == aeCore.g[312])
				{
					// AeJxqv and AeqYv3k bracket the work, with AeqYv3k in finally so it also runs
					// after an exception. Ae8yGz is tried only when Aebw7v gave nothing, AeQw2x2k
					// holds and no cancellation is pending.
					await aeCore.AeJxqv();
					try
					{
						if (AeJ4byK.AeQBk3w()) { HTMLCode = await Aebw7v(false, cts); }
						if (string.IsNullOrEmpty(HTMLCode) && AeJ4byK.AeQw2x2k() && !(cts.IsCancellationRequested)) { HTMLCode = await Ae8yGz(false, cts); }
					}
					catch (System.Exception ex)
					{
						// The exception is logged under g[311], and its message becomes the
						// returned text.
						aeCore.AeqBxv(aeCore.g[311], ex); HTMLCode = ex?.Message;
					}
					finally
					{
						await AeqBJ(cts);
						await aeCore.AeqYv3k();
					}
				}
				else if (command == aeCore.g[313])
				{
					await aeCore.AeJxqv();
					Ae1jjw5k = AeX2wkX.Macro;
					await AeBZK(true);
					aeCore.Ae1v2qYk.Aeb9gV();
					await Task.Delay(50);
					try
					{
						await AeJ4byK.AeG0z5q(cts);
						await Ae1qB3vj(cts);
						List<string> vals = AeJ4byK.AeQ3q7b7w();
						var chosenevals = new List<string>();
						// Ae3q6yVz is shown only for a non-empty vals. Otherwise chosenevals stays
						// empty and nothing runs.
						if (vals.Count > 0) { chosenevals = await Ae3q6yVz(aeCore.g[314], vals, 400, 600, cts); }
						// A single choice starting with '!' is returned as the text itself, and no
						// entry runs.
						if (chosenevals.Count == 1 && chosenevals[0].StartsWith('!')) { HTMLCode = chosenevals[0]; }
						else
						{
							// Runs chosen entries in order and stops at the first non-empty
							// result. A result starting with g[107] is nulled, so the loop moves
							// on. A cancellation before a run, or one that leaves an empty result,
							// yields g[317] plus the name and ends the loop.
							foreach (string sfinal in chosenevals)
							{
								if (!String.IsNullOrEmpty(sfinal))
								{
									Clear();
									aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[316] + sfinal);
									if (cts.IsCancellationRequested) { HTMLCode = aeCore.g[317] + sfinal;  break; }
									HTMLCode = await Aej5z5jw(sfinal, cts);
									if (cts.IsCancellationRequested && String.IsNullOrEmpty(HTMLCode))
									{
										HTMLCode = aeCore.g[317] + sfinal;
									}
									if (!String.IsNullOrEmpty(HTMLCode) && HTMLCode.StartsWith(aeCore.g[107])) { HTMLCode = null; }
									if (!String.IsNullOrEmpty(HTMLCode)) { break; }
								}
							}
						}
					}
					finally
					{
						await AeqBJ(cts);
						await aeCore.AeqYv3k();
					}
				}
				else if (command == aeCore.g[318])
				{
					await aeCore.AeJxqv();
					Ae1jjw5k = AeX2wkX.Query;
					await AeBZK(false);
					aeCore.Ae1v2qYk.Aeb9gV();
					await Task.Delay(50);
					try
					{
						await AeJ4byK.AeWz8z(cts);
						List<string> vals = AeJ4byK.Ae7jZ5kq();
						var chosenevals = new List<string>();
						if (vals.Count > 0) { 
							chosenevals = await Ae3q6yVz(aeCore.g[314], vals, 400, 600, cts); 
						}
						if (chosenevals.Count == 1 && chosenevals[0].StartsWith('!')) { HTMLCode = chosenevals[0]; }
						else
						{
							// Unlike the g[313] loop, this loop does not stop on a result. Every
							// chosen name with a non-empty Function runs, and HTMLCode keeps the
							// last text assigned. Names with an empty Function are skipped.
							foreach (string funcname in chosenevals)
							{
								Clear();
								var settingsfinal = AeJ4byK.AeJZk5x(funcname);
								if (settingsfinal.Function.Count > 0)
								{
									aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[320] + funcname); 
									if (cts.IsCancellationRequested) { HTMLCode = aeCore.g[317] + funcname; break; }
									HTMLCode = await Ae9jZkJ(settingsfinal, cts);
									if (cts.IsCancellationRequested && String.IsNullOrEmpty(HTMLCode))
									{
										HTMLCode = aeCore.g[317] + funcname;
									}
								}
							}
						}
					}
					finally
					{
						await AeqBJ(cts);
						await aeCore.AeqYv3k();
					}
				}
				else if (command == aeCore.g[321])
				{
					await aeCore.AeJxqv();
					Ae1jjw5k = AeX2wkX.Query;
					await AeBZK(false);
					aeCore.Ae1v2qYk.Aeb9gV();
					await Task.Delay(50);
					try
					{
						Clear();
						await AeJ4byK.AeWz8z(cts);
						// Runs only the entry named by eval. A cancellation with an empty result
						// gives g[48].
						var vals = AeJ4byK.AeJZk5x(eval);
						if (vals.Function.Count > 0)
						{
							aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[320] + eval);
							HTMLCode = await Ae9jZkJ(vals, cts);
							if (cts.IsCancellationRequested && String.IsNullOrEmpty(HTMLCode))
							{
								HTMLCode = $"{aeCore.g[48]}";
							}
						}
					}
					finally
					{
						await AeqBJ(cts);
						await aeCore.AeqYv3k();
					}
				}
				else if (command == aeCore.g[322])
				{
					Ae1jjw5k = AeX2wkX.Query;
					selectedEval = eval;
					await AeBZK(false);
					aeCore.Ae1v2qYk.Aeb9gV();
					Clear();
					// Ae1kx8bQ is set for this path and reset to null at its end, as in the other
					// branches that use it. This path has no AeJxqv or AeqYv3k bracket.
					Ae1kx8bQ = aeCore.g[323];
					await AeJ4byK.AeWz8z(cts);
					var vals = AeJ4byK.AeJZk5x(selectedEval);
					if (vals.Function != null && vals.Function.Count > 0)
					{
						var funbits = vals.Function;
						if (funbits != null && funbits.Count > 0)
						{
							// Uses only the last Function line, and only when it is longer than
							// five characters. The g[151] text is swapped for g[324] before AeVGK.
							var lastbit = funbits[funbits.Count - 1];
							if (lastbit != null && lastbit.Length > 5)
							{
								lastbit = lastbit.Replace(aeCore.g[151], aeCore.g[324]);
								var toimprovems = await AeVGK(lastbit, vals, selectedEval, cts);
								// Ae1vGQV is taken even after a cancellation. The write-back
								// through Aeqz4jj needs no cancellation and a non-empty returned
								// Function.
								HTMLCode = toimprovems.Ae1vGQV;
								if (!cts.IsCancellationRequested)
								{
									if (toimprovems.Function != null && toimprovems.Function.Count > 0)
									{
										aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[302]); await AeJ4byK.Aeqz4jj(selectedEval, toimprovems, cts);
									}
									await AeqBJ(cts);
									await AeJ4byK.AeJz6yG(true, cts);
								}
							}
						}
					}
					Ae1kx8bQ = null;
				}
				else
				{
					// In Query mode, a command found in AeQkyK or AeqKyV first switches the mode
					// to Interactive, so the Interactive branch below handles it.
					if (Ae1jjw5k == AeX2wkX.Query && (AeQkyK.Contains(command) || AeqKyV.Contains(command)))
					{
						Ae1jjw5k = AeX2wkX.Interactive;
						await AeBZK(false);
						aeCore.Ae1v2qYk.Aeb9gV();
					}
					await AeJ4byK.Ae2jZjb(cts);
					if (Ae1jjw5k == AeX2wkX.Interactive)
					{
						Ae1kx8bQ = aeCore.g[325];
						HTMLCode = await Ae6bwx(command, cts);
						await AeqBJ(cts);
						Ae1kx8bQ = null;
					}
					else if (Ae1jjw5k == AeX2wkX.Query)
					{
						Ae1kx8bQ = aeCore.g[327];
						aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[320] + command);
						// Query commands without '.' are not run, and g[328] is returned instead.
						if (command.Contains('.'))
						{
							await AeJ4byK.AeWz8z(cts);
							HTMLCode = await AeQ5k7wb(command, eval, cts);
							await AeqBJ(cts);
						}
						else
						{
							HTMLCode = aeCore.g[328];
						}
						Ae1kx8bQ = null;
						if (!aeCore.AeX4vyY) { await aeCore.AekzbG; }
						await AeJ4byK.AeJz6yG(true, cts);
						Ae1v2qYk.AeJKy6x = true; Ae1v2qYk.AeBGb();
					}
					else if (Ae1jjw5k == AeX2wkX.Macro)
					{
						Ae1kx8bQ = aeCore.g[329];
						// Calls AeJxzb with that name when it is missing from AeXQ3k9g.
						if (!AeJ4byK.AeXQ3k9g.Contains("ᴁ PririTia Macros"))
						{
							await AeJ4byK.AeJxzb("ᴁ PririTia Macros", cts);
						}
						aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[316] + command);
						// With AeJqZj set, Ae7yxZ at -1 and AeJ7wgb non-empty, the user is asked
						// via g[330]. "OK" stores AeJ7wgb.Count in Ae7yxZ and keeps AeJqZj. Any
						// other answer clears AeJqZj, so a new name is chosen below.
						if (!String.IsNullOrEmpty(AeJqZj) && Ae7yxZ == -1 && AeJ7wgb.Count > 0)
						{
							if (await aeCore.Ae1v2qYk.Ae5q5w6xv(aeCore.g[330], cts) == "OK") { Ae7yxZ = AeJ7wgb.Count; }
							else { AeJqZj = null; }
						}
						if (String.IsNullOrEmpty(AeJqZj))
						{
							Clear();
							await AeJ4byK.AeG0z5q(cts);
							string macroName = eval;
							List<string> sheets = AeJ4byK.AeQ3q7b7w();
							if (sheets.Contains(macroName))
							{
								int suffix = 1;
								// Picks the smallest suffix from 1 up not already taken. If both
								// "M" and "M" + g[229] + "1" + g[331] exist, suffix ends at 2.
								while (sheets.Contains(macroName + aeCore.g[229] + suffix.ToString() + aeCore.g[331])) { suffix++; }
								macroName = macroName + aeCore.g[229] + suffix.ToString() + aeCore.g[331];
							}
							AeJqZj = macroName;
						}
						HTMLCode = await AeqKw4v(command, cts);
						Ae1kx8bQ = null;
						await AeqBJ(cts);
					}
				}
			}
			// Non-empty text is shown and queued in Ae6j3zg3q before the log call.
			if (!string.IsNullOrEmpty(HTMLCode))
			{
				aeCore.Ae1v2qYk.AeJY4zk(HTMLCode);
				Ae6j3zg3q.Add(HTMLCode);
			}
			string aew = command.ToLower();
            List<string> aex = Ae6j3zg3q;
            string[]? aey;
            if (aex == null) { aey = null; }
            else
            {
                // ToArray copies the list, so the Clear below does not empty the array AeQ6wkQ
                // received. The list is then empty for the next call.
                aey = aex.ToArray();
            }
            aeCore.AeQ6wkQ(aew, aey);
			Ae6j3zg3q.Clear();
			// As above, waits for AekzbG while AeX4vyY is false before returning.
			if (!aeCore.AeX4vyY) { await aeCore.AekzbG; }
			return HTMLCode;
		}
	}
}
