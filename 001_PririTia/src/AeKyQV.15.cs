/*
 * Runs the step lists in Ae0j4wxg, either once from position Ae6y1z8y or, when the first list is a
 * settings block carrying the g[346] marker, once per page of rows read from a table. In the table
 * case the settings choose source, worksheet, cell range, page size and flags, a table is fetched
 * through an Aek1z2qG connection, and each page's column values go into AeJWBz under "ᴁ"-prefixed
 * names before the other steps run through Ae1qQqx. Ae5g(false), AeJ1wb5v and AeQ9w1qW are called
 * between steps, after pages and on failures. Failures come back as strings starting with "!Error"
 * or "!Exception"; null means the steps finished without a message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using PririTia.aeData;
using PririTia.aeDna;
using AeGlobals;

namespace PririTia
{
	public partial class AeKyQV : INotifyPropertyChanged
	{
		private async Task<string> Aε0gE0(CancellationTokenSource cts = default)
		{
			// A null source is swapped for a new one, so the later IsCancellationRequested checks
			// never dereference null.
			if (cts == null)
				cts = new CancellationTokenSource();
			if (cts.IsCancellationRequested)
				return null;
			if (aeCore.Aevz9y3g.Ae0v6k1jG != aeCore.Ae0x0qzx)
				return "!Error " + aeCore.g[470];
			if (!Aevz9y3g.AeJ5gVw(aeCore.Ae0x0qzx))
				return "!Error " + aeCore.g[471];
			if (AejZ6yq == null)
				return "!Error " + aeCore.g[472];
			Aevz9y3g.AeJbV8q(aeCore.g[311] + AejZ6yq);
			// When aeCore.Ae2x1vZW is false, the method waits on aeCore.Ae6xGGQ before touching
			// the step lists.
			if (!aeCore.Ae2x1vZW)
				await aeCore.Ae6xGGQ;
			// A position of -1 or past the last list restarts the run at 0 and clears the AeJWBz
			// variables.
			if (Ae6y1z8y == -1 || Ae6y1z8y >= Ae0j4wxg.Count)
			{
				Ae6y1z8y = 0;
				AeJWBz.Clear();
				AeJ1wb5v();
			}
			// The table path is taken only from position 0; the null and count checks keep the
			// indexing from throwing on an empty or partial first list.
			if (Ae6y1z8y < 1 && Ae0j4wxg.Count > 0 && Ae0j4wxg[0] != null && Ae0j4wxg[0].Count > 0 && Ae0j4wxg[0][0] != null && Ae0j4wxg[0][0].Contains(aeCore.g[346]))
			{
				string result = null;
				int row = 0;
				try
				{
					string worksheet = null;
					string connectionName = null;
					string sourceName = Ae7jJxw;
					string topLeftCell = null;
					string extentCell = null;
					int rowsPerPage = 1;
					bool appendable = false;
					bool inOrderColumns = false;
					bool yieldRead = false;
					// Each line is matched by prefix, ignoring case, and its value is the text
					// after the first '='; a later line overrides an earlier one for the same
					// setting.
					foreach (var setting in Ae0j4wxg[0])
					{
						if (string.IsNullOrEmpty(setting))
							continue;
						if (setting.StartsWith(aeCore.g[473], StringComparison.OrdinalIgnoreCase))
							sourceName = setting.Substring(setting.IndexOf('=') + 1).Trim();
						else if (setting.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
						{
							worksheet = setting.Substring(setting.IndexOf('=') + 1).Trim();
							worksheet = await Ae5vvV(worksheet, cts);
						}
						else if (setting.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
							topLeftCell = setting.Substring(setting.IndexOf('=') + 1).Trim().ToUpper();
						else if (setting.StartsWith(aeCore.g[474], StringComparison.OrdinalIgnoreCase))
							extentCell = setting.Substring(setting.IndexOf('=') + 1).Trim().ToUpper();
						else if (setting.StartsWith(aeCore.g[475], StringComparison.OrdinalIgnoreCase))
						{
							// A failed parse leaves 0, which the clamp turns into 1, so "abc"
							// gives one row per page.
							int.TryParse(setting.Substring(setting.IndexOf('=') + 1).Trim(), out rowsPerPage);
							if (rowsPerPage < 1)
								rowsPerPage = 1;
						}
						else if (setting.StartsWith(aeCore.g[476], StringComparison.OrdinalIgnoreCase))
							connectionName = setting.Substring(setting.IndexOf('=') + 1).Trim();
						else if (setting.StartsWith(aeCore.g[477], StringComparison.OrdinalIgnoreCase))
							appendable = true;
						else if (setting.StartsWith(aeCore.g[478], StringComparison.OrdinalIgnoreCase))
							inOrderColumns = true;
						else if (setting.StartsWith(aeCore.g[479], StringComparison.OrdinalIgnoreCase))
							yieldRead = true;
					}

					if (!string.IsNullOrEmpty(connectionName))
					{
						await Ae2jBjj.AeqgZG(connectionName, appendable, inOrderColumns, cts);
					}
					aeTable table = new aeTable((object)this);
					try
					{
						var connection = Ae2jBjj;
						// A source other than Ae7jJxw gets its own connection built from Ae2jBjj's
						// AevZGq and Ae0xggX; a non-null string from either setup call is returned
						// as the result.
						if (sourceName != Ae7jJxw)
						{
							connection = new Aek1z2qG(this, Ae2jBjj.AevZGq, Ae2jBjj.Ae0xggX, sourceName);
							aeCore.Aevz9y3g.AeJbV8q(aeCore.g[101]);
							var connRes = await connection.Aek7k9gQ(false, cts);
							if (connRes != null)
							{
								result = connRes;
								return result;
							}
							connRes = await connection.AeQG8w9g(cts);
							if (connRes != null)
							{
								result = connRes;
								return result;
							}
						}

						if (string.IsNullOrEmpty(connection.AeV7zGZ))
						{
							result = aeCore.g[480] + sourceName;
							return result;
						}

						table = await connection.Ae9qjG8v(worksheet, topLeftCell, extentCell, false, false, cts);
						if (table == null)
						{
							result = aeCore.g[481];
							return result;
						}

						// AexGJ runs only after the table has been read, and only when AeQww1y is
						// set.
						if (connection.AeQww1y)
							await connection.AexGJ(cts);

						connection = null;
					}
					catch (Exception connectionException)
					{
						AeQ9w1qW();
						aeCore.AeqbzQ(aeCore.g[482], connectionException);
						result = "!Error " + aeCore.g[483] + connectionException?.Message;
						return result;
					}

					int upper = table.Aek3xqV;
					int col = 0;
					// col is used only in the record number reported when a step stops the run.
					aeCore.Aeqxg4b(topLeftCell, out _, out col);

					try
					{
						// Rows advance by rowsPerPage; with upper 5 and rowsPerPage 2 the pages
						// start at rows 0, 2 and 4, and the last holds one value per column
						// because the inner loop stops at upper.
						while (row < upper)
						{
							if (cts.IsCancellationRequested)
							{
								result = aeCore.g[48];
								return result;
							}

							Aevz9y3g.AeJbV8q(aeCore.g[484] + (row + 1) + aeCore.g[485] + upper);

							AeQ9w1qW();
							bool pageEmpty = true;

							int columnCount = table.AeJBQ6w.Count;
							for (int column = 0; column < columnCount; column++)
							{
								string[] values = table.Ae5j2yj8g(column);
								List<string> pageValues = new List<string>();
								for (int offset = 0; offset < rowsPerPage && row + offset < upper; offset++)
								{
									if (!string.IsNullOrEmpty(values[row + offset]))
										pageEmpty = false;
									pageValues.Add(values[row + offset]);
								}
								string variableName = "ᴁ"+ table.AekqkZ(column);
								// The old entry is removed so each page replaces the previous
								// page's values for that column.
								if (AeJWBz.ContainsKey(variableName))
									AeJWBz.Remove(variableName);
								AeJWBz.Add(variableName, pageValues);
							}

							// A page whose values are all empty skips the steps but still advances
							// the row.
							if (!pageEmpty)
							{
								if (!aeCore.Ae2x1vZW)
								{
									await aeCore.Ae6xGGQ;
								}

								Aekxz5w["ᴁ Current Table"] = table.AejgV5q(row, rowsPerPage);

								// Setting the position to 1 and copying from index 1 keeps the
								// settings block out of the steps run for each page.
								Ae6y1z8y = 1;
								List<List<string>> steps = new List<List<string>>();
								for (int stepIndex = 1; stepIndex < Ae0j4wxg.Count; stepIndex++)
								{
									List<string> step = aeCore.Clone(Ae0j4wxg[stepIndex]);
									steps.Add(step);
								}
								Ae5g(false);

								foreach (var step in steps)
								{
									result = await Ae1qQqx(step, true, cts);

									if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
										result = aeCore.g[48];
									if (!string.IsNullOrEmpty(result))
									{
										// On cancellation, or when yieldRead is off and the result
										// lacks the g[107] prefix, the whole run stops; otherwise
										// break skips only this page's remaining steps and reading
										// moves to the next page.
										if (cts.IsCancellationRequested || !yieldRead && !result.StartsWith(aeCore.g[107]))
										{
											// The record number is col + row + 1,
											// where col comes from topLeftCell. For example, col
											// 2, row 3 and rowsPerPage 1 give 6.
											result = aeCore.g[486] + (col + row + 1) + " " + result;
											return result;
										}
										break;
									}
									Ae5g(false);
								}
							}

							Ae5g(false);
							AeJ1wb5v();
							row += rowsPerPage;
						}
					}
					catch (Exception exe)
					{
						AeQ9w1qW();
						Ae5g(false);
						aeCore.AeqbzQ(aeCore.g[487], exe);
						result = "!Exception " + aeCore.g[488] + exe?.Message;
						// A message containing g[489] is replaced by a fixed text.
						if (result.Contains(aeCore.g[489]))
							result = "!Exception " + aeCore.g[490];
					}
				}
				catch (Exception outerException)
				{
					AeQ9w1qW();
					Ae5g(false);
					aeCore.AeqbzQ(aeCore.g[491], outerException);
					result = "!Exception " + aeCore.g[492] + outerException?.Message;
					if (result.Contains(aeCore.g[489]))
						result = "!Exception " + aeCore.g[493];
				}

				return result;
			}

			try
			{
				var steps = new List<List<string>>();
				// Outside the table path, steps run from the current position to the end, and the
				// first non-empty result is returned at once, skipping the final Ae5g and AeJ1wb5v
				// calls.
				for (int stepIndex = Ae6y1z8y; stepIndex < Ae0j4wxg.Count; stepIndex++)
				{
					List<string> step = aeCore.Clone(Ae0j4wxg[stepIndex]);
					steps.Add(step);
				}

				Ae5g(false);

				foreach (var step in steps)
				{
					string stepResult = await Ae1qQqx(step, true, cts);

					if (cts.IsCancellationRequested && string.IsNullOrEmpty(stepResult))
						stepResult = aeCore.g[48];
					if (!string.IsNullOrEmpty(stepResult))
						return stepResult;
					Ae5g(false);
				}
				Ae5g(false);
				AeJ1wb5v();

				return null;
			}
			catch (Exception ex)
			{
				AeQ9w1qW();
				Ae5g(false);
				aeCore.AeqbzQ(aeCore.g[494], ex);
				var message = "!Exception " + aeCore.g[495] + ex?.Message;
				if (message.Contains(aeCore.g[489]))
					message = "!Exception " + aeCore.g[493];
				return message;
			}
		}
	}
}
