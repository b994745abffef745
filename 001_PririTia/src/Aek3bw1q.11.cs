using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Microsoft.Win32;
using ExcelDna.Integration;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace PririTia;

public partial class Aek3bw1q : INotifyPropertyChanged
{
	private async Task<string> AekWkWXr9q(CancellationTokenSource cts)
	{
		if (cts.IsCancellationRequested)
		{
			return null;
		}
		if (raldaDex.AeV3zk2j.Ae8v2xGj != raldaDex.AeXZ3b8j)
		{
			return ("!Error " + raldaDex.g[465]);
		}
		if (!AeV3zk2j.AeJgJZ(raldaDex.AeXZ3b8j))
		{
			return ("!Error " + raldaDex.g[466]);
		}
		if (Aej5z7kB == null)
		{
			return ("!Error " + raldaDex.g[467]);
		}
		AeV3zk2j.Ae8jBqQ(raldaDex.g[306] + Aej5z7kB);
		// The continuation after this await runs on the main thread, so the position Ae3y1zK, the
		// row list Ae2jWzz and AeJwJ6z are read and reset there.
		if (!raldaDex.IsOnMainThread) await raldaDex.MainThreadContext;
		// A position of -1 or one past the last row restarts at 0. Clearing AeJwJ6z here means no
		// column keys from an earlier run survive into this one.
		if (Ae3y1zK == -1 || Ae3y1zK >= Ae2jWzz.Count)
			// If taking all of worksheet we want to start with the first row
		{
			Ae3y1zK = 0;
			AeJwJ6z.Clear();
			AeJW5j4v();
		}
		// Settings mode runs only from position 0, and only when the first cell of the first row
		// contains the g[341] marker. The null and count checks keep the indexing from throwing on
		// an empty sheet.
		if (Ae3y1zK < 1
			&& Ae2jWzz.Count > 0
			&& Ae2jWzz[0] != null
			&& Ae2jWzz[0].Count > 0
			&& Ae2jWzz[0][0] != null
			&& Ae2jWzz[0][0].Contains(raldaDex.g[341]))
		{
			string err = null;
			int counter = 0;
			try
				// Settings
			{
				_ = Aej7vwX.AeJ3kzb;
				string worksheet = null;
				string queryText = null;
				string connectionName = AejjZy;
				string leftTopCell = null;
				string errorCellText = null;
				int rowGrouping = 1;
				bool hasSpecialSetting1 = false;
				bool doLogging = false;
				bool includeErrorsInHistory = false;
				bool exceptionOnError = false;
				// Each non-empty cell of the first row is matched by a case-insensitive prefix,
				// and the first matching branch wins. The value is the text after the first '=',
				// trimmed. Cells that match no prefix are ignored.
				foreach (string s in Ae2jWzz[0])
				// First Row
				{
					if (!string.IsNullOrEmpty(s))
					{
						if (s.StartsWith(raldaDex.g[468], StringComparison.OrdinalIgnoreCase))
						{
							connectionName = s.Substring(s.IndexOf('=') + 1).Trim();
						}
						else if (s.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
						{
							worksheet = s.Substring(s.IndexOf('=') + 1).Trim();
						}
						else if (s.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
						{
							leftTopCell = s.Substring(s.IndexOf('=') + 1).Trim().ToUpper();
						}
						else if (s.StartsWith(raldaDex.g[469], StringComparison.OrdinalIgnoreCase))
						{
							errorCellText = s.Substring(s.IndexOf('=') + 1).Trim().ToUpper();
						}
						else if (s.StartsWith(raldaDex.g[470], StringComparison.OrdinalIgnoreCase))
						{
							// A value that does not parse leaves rowGrouping at 0, which is then
							// clamped to 1. For example, "abc" and "-3" both become 1, while "3"
							// stays 3.
							int.TryParse(s.Substring(s.IndexOf('=') + 1).Trim(), out rowGrouping);
							if (rowGrouping < 1) { rowGrouping = 1; }
						}
						else if (s.StartsWith(raldaDex.g[471], StringComparison.OrdinalIgnoreCase))
						{
							queryText = s.Substring(s.IndexOf('=') + 1).Trim();
						}
						else if (s.StartsWith(raldaDex.g[472], StringComparison.OrdinalIgnoreCase))
						{
							hasSpecialSetting1 = true;
						}
						else if (s.StartsWith(raldaDex.g[473], StringComparison.OrdinalIgnoreCase))
						{
							doLogging = true;
						}
						else if (s.StartsWith(raldaDex.g[474], StringComparison.OrdinalIgnoreCase))
						{
							exceptionOnError = true;
						}
					}
				}
				if (!string.IsNullOrEmpty(queryText))
				{ await Aej7vwX.Ae4qww7b(queryText, hasSpecialSetting1, doLogging, cts); }
				aeTable table = new aeTable((object)this);
				try
				{
					// Create main connector object
					AexgGG fb = Aej7vwX;
					// A connection name other than the default AejjZy builds a separate AexgGG.
					// The run aborts with the first non-null result from its two setup calls.
					if (connectionName != AejjZy)
					{
						fb = new AexgGG(this, Aej7vwX.Ae5vZvk, Aej7vwX.AeXG4yX, connectionName);
						raldaDex.usageLog.Add(raldaDex.g[97]);
						if ((err = await fb.Aek3kbx(false, cts)) != null)
						{ return err; }
						if ((err = await fb.AeQG2bv(cts)) != null)
						{ return err; }
					}
					if (string.IsNullOrEmpty(fb.Ae9v1zV9x))
					{
						return raldaDex.g[475] + connectionName;
					}
					table = await fb.Aeqj0wz(worksheet, leftTopCell, errorCellText, false, includeErrorsInHistory, cts);
					if (table == null)
					{
						return raldaDex.g[476];
					}
					// When fb.Ae7q5w3bv is set, Aexg4z is awaited after the table is read.
					if (fb.Ae7q5w3bv)
					{ await fb.Aexg4z(cts); }
					fb = null;
				}
				catch (Exception ex)
				{
					Ae5q3y2gW();
					raldaDex.AeQ8vyG(raldaDex.g[477], ex);
					return "!Error " + raldaDex.g[478] + ex.Message;
				}
				int tw = table.Aekjgx;
				int columnStart = 0;
				int rowStart = 0;
				// rowStart is used only to number the row in the error message below.
				raldaDex.AeqX1yb(leftTopCell, out columnStart, out rowStart);
				try
				{
					// counter steps through table positions by rowGrouping. With tw 5 and grouping
					// 2, counter takes 0, 2 and 4, and the last block holds one value because the
					// inner loop also stops at tw.
					while (counter < tw)
					{
						if (cts.IsCancellationRequested) { return raldaDex.g[47]; }
						AeV3zk2j.Ae8jBqQ(raldaDex.g[479] + (1 + counter) + raldaDex.g[480] + tw);
						Ae5q3y2gW();
						bool rv = true;
						// Each column i stores its block of values under "ᴁ" plus AekQ3qy(i).
						// Removing an existing key first lets Add replace the previous block's
						// entry.
						for (int i = 0, l = table.Aej0v9y5g.Count; i < l; i++)
						{
							string[] values = table.AeJ9bGJ(i);
							List<string> qrw = new List<string>();
							for (int j = 0; j < rowGrouping && counter + j < tw; j++)
							{
								// rv stays true only when every value in the block, across all
								// columns, is null or empty. Such blank blocks skip row processing
								// but still advance counter.
								if (!string.IsNullOrEmpty(values[counter + j])) { rv = false; }
								qrw.Add(values[counter + j]);
							}
							string key = "ᴁ" + table.AekQ3qy(i);
							if (AeJwJ6z.ContainsKey(key)) { AeJwJ6z.Remove(key); }
							AeJwJ6z.Add(key, qrw);
						}
						if (!rv)
						{
							if (!raldaDex.IsOnMainThread) await raldaDex.MainThreadContext;
							Ae9kjWb["ᴁ Current Table"] = table.Ae1j5gQj(counter, rowGrouping);
							// Ae3y1zK is set to 1 so the rows after the settings row are
							// processed. They are cloned first, so Ae9qQZ9x works on a snapshot.
							Ae3y1zK = 1; // Starting row of query
							List<List<string>> sh = new List<List<string>>();
							for (int i = 1; i < Ae2jWzz.Count; i++)
							{
								List<string> l = raldaDex.Clone(Ae2jWzz[i]);
								sh.Add(l);
							}
							Aeg(false);
							foreach (List<string> qrw in sh)
							{
								err = await Ae9qQZ9x(qrw, true, cts);
								if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) { err = raldaDex.g[47]; }
								if (!string.IsNullOrEmpty(err))
								{
									// Cancellation, or an error that arrives while
									// exceptionOnError is false and does not start with g[103],
									// ends the whole run. Otherwise only this block's remaining
									// rows are skipped and the next block follows.
									if (cts.IsCancellationRequested || !(exceptionOnError || err.StartsWith(raldaDex.g[103])))
									{
										// The reported row is one-based, derived from the top-left
										// cell: with rowStart 4, grouping 2 and counter 6 the
										// message names row 11.
										return raldaDex.g[481] + ((rowStart + counter) + 1) + " " + err;
									}
									break;
								}
								Aeg(false);
							}
						}
						Aeg(false);
						AeJW5j4v();
						counter += rowGrouping;
					}
				}
				catch (Exception ex)
				{
					Ae5q3y2gW();
					Aeg(false);
					raldaDex.AeQ8vyG(raldaDex.g[482], ex);
					err = "!Exception " + raldaDex.g[483] + ex.Message;
					// Any exception message containing g[484] is replaced by a fixed message.
					if (err.Contains(raldaDex.g[484]))
					{ err = "!Exception " + raldaDex.g[485]; }
				}
			}
			catch (Exception ex)
			{
				Ae5q3y2gW();
				Aeg(false);
				raldaDex.AeQ8vyG(raldaDex.g[486], ex);
				err = "!Exception " + raldaDex.g[487] + ex.Message;
				if (err.Contains(raldaDex.g[484]))
				{ err = "!Exception " + raldaDex.g[488]; }
			}
			// err is returned as last assigned, by the latest row result or catch; it stays null
			// if neither set it.
			return err;
		}
		try
		{
			// In plain mode, rows from Ae3y1zK to the end are cloned and processed in order. The
			// first non-empty result, or the g[47] text on cancellation, is returned at once. A
			// full pass calls AeJW5j4v and returns null.
			List<List<string>> si = new List<List<string>>();
			for (int i = Ae3y1zK; i < Ae2jWzz.Count; i++)
			{
				List<string> l = raldaDex.Clone(Ae2jWzz[i]);
				si.Add(l);
			}
			Aeg(false);
			foreach (List<string> sj in si)
			{
				string result = await Ae9qQZ9x(sj, true, cts);
				if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) { result = raldaDex.g[47]; }
				if (!string.IsNullOrEmpty(result)) { return result; }
				Aeg(false);
			}
			Aeg(false);
			AeJW5j4v();
			return null;
		}
		catch (Exception ex)
		{
			Ae5q3y2gW();
			Aeg(false);
			raldaDex.AeQ8vyG(raldaDex.g[489], ex);
			string err = "!Exception " + raldaDex.g[490] + ex.Message;
			if (err.Contains(raldaDex.g[484]))
			{ err = "!Exception " + raldaDex.g[488]; }
			return err;
		}
	}
}
