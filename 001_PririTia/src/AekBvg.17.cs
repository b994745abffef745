using System;
using System.Threading;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using ExcelDna.Integration;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using aeCommon;
using Mod;
using Path = System.IO.Path;
using aeConfig;
using aeExcel;
using System.Security.Cryptography;

namespace PririTia {
	public partial class AekBvg : System.ComponentModel.INotifyPropertyChanged {
		// Refresh
		public async Task<string> RefreshFunctions(List<int> AeK6gkK, CancellationTokenSource cts) {
			// Cancellation returns null, the same value as a successful refresh, so no message is
			// shown.
			if (cts.IsCancellationRequested) {
				return null;
			}
			
			if (!aeCore.AeXkbj) {
				await aeCore.Aex3gKZ;
			}
			
			// If no selection in GUI, refresh all functions
			List<List<string>> AeqesW = new List<List<string>>();
			int aeqwl4 = -1;
			
			// With no selection, all existing functions are kept and the returned ones are
			// appended after them.
			if (Ae6jy2gK.Count > 0 && AeK6gkK.Count == 0) {
				AeqesW = new List<List<string>>();
				for (int i = 0; i < Ae6jy2gK.Count; i++) {
					AeqesW.Add(aeCore.Clone(Ae6jy2gK[i]));
				}
			}
			// If there's a selection in GUI, find the index of the latest selected function
			else if (Ae6jy2gK.Count > 0) {
				// This branch runs only with a non-empty selection, so index 0 exists.
				aeqwl4 = AeK6gkK[0];
				
				foreach (int e in AeK6gkK) {
					if (e > aeqwl4)
						aeqwl4 = e;
				}
				
				// A selection past the end is clamped to the last function.
				if (aeqwl4 >= Ae6jy2gK.Count) {
					aeqwl4 = Ae6jy2gK.Count - 1;
				}
				
				// Add each function up to this selected function index to the list
				for (int i = 0; i <= aeqwl4; i++) {
					AeqesW.Add(aeCore.Clone(Ae6jy2gK[i]));
				}
			}

			// Step 1: ran
			if (aeCore.Ae6qX9yy()) {
				string aeqvGw4 = await aeCore.Ae6qx0yW(cts);

				if (!aeCore.AeXkbj) {
					await aeCore.Aex3gKZ;
				}

				if (!string.IsNullOrEmpty(aeqvGw4)) {
					string[] AeqGw9 = aeqvGw4.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
					
					// The reply is read only if its first line equals g[158], the same header
					// Ae5x3v writes first.
					if (AeqGw9.Length > 1&& AeqGw9[0] == aeCore.g[158]) {
						var current = new List<string>();
						bool AeqBvL9a = false;
										
						for (int i = 1; i < AeqGw9.Length; i++) {
							var trimmed = (AeqGw9[i] ?? string.Empty).Trim();
		
							if (!string.IsNullOrEmpty(trimmed)) {
								// Undoes the escaping in Ae5x3v, which turns line breaks inside a
								// line into the literal text \r\n so each line travels as one
								// line.
								trimmed = trimmed.Replace("\\r\\n", System.Environment.NewLine);
								
								if (AeqBvL9a) {
									// A new FUNCTION line inside an open block closes the previous
									// block even though its end line never came.
									if (trimmed.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase)) {
										AeqesW.Add(current);
										current = new List<string>();
										current.Add(trimmed);
									} else if (trimmed.StartsWith(aeCore.g[159], StringComparison.OrdinalIgnoreCase)) {
										current.Add(trimmed);
										AeqesW.Add(current);
										current = new List<string>();
										AeqBvL9a = false;
									} else {
										current.Add(trimmed);
									}
								} else if (trimmed.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase)) {
									AeqBvL9a = true;
									current.Add(trimmed);
								} else {
									// Lines outside a FUNCTION block are stored as one-line
									// entries.
									current.Add(trimmed);
									AeqesW.Add(current);
									current = new List<string>();
								}
							}
						}

						// Keeps a last block whose end line never came.
						if (current.Count > 0)
							AeqesW.Add(current);
					}
				}

				// Performing some clean up
				await aeCore.AeQ7y1zx(cts);
				
				if (!aeCore.AeXkbj) {
					await aeCore.Aex3gKZ;
				}
			}
			
			// Add the functions of the matrix that follow the last selected function
			if (Ae6jy2gK.Count > 0 && aeqwl4 > -1) {
				// Returned functions land right after the latest selected one. With 5 functions
				// and selection {1, 3}, rows 0 to 3 come first, then the returned functions, then
				// row 4.
				for (int m = aeqwl4 + 1; m < Ae6jy2gK.Count; m++) {
					AeqesW.Add(aeCore.Clone(Ae6jy2gK[m]));
				}
			}

			// If user runs more functions than in matrix, modify the matrix and call aeTable
			if (AeqesW.Count > Ae6jy2gK.Count) { 
				await AejV9w9q.Ae6qQG8j(AejZxY, AeqesW, cts);
				await AejV9w9q.AeW6b8g(cts);

				// Re-write formulas to cells (if it's Excel app)
				if (!aeCore.AeXkbj) {
					await aeCore.Aex3gKZ;
				}

				AeqJb9x(AejZxY);
			}
			else {
				return aeCore.g[160];
			}

			return null;
		}
		
		public async Task AekjG(CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return;
			}

			if (!aeCore.AeXkbj) {
				await aeCore.Aex3gKZ;
			}

			// Before refresh 
			// Event "Beforerefresh"
			if (string.IsNullOrEmpty(AeGZ)) {
				AekGW(aeCore.g[144]);
				return;
			}
			
			// Event "Cancel result view"
			AeK5jbk = false;

			// Event "Reset message"
			AekGW(string.Empty);  // This will clear message
			
			var AekjF = AeQ2q(); 
			
			var AeKtKBE = await Ae5x3v(AekjF, cts);

			if (!aeCore.AeXkbj) {
				await aeCore.Aex3gKZ;
			}
			
			// Event "After refresh"
			AeYzK = -1;
			if (!string.IsNullOrEmpty(AeKtKBE)) {
				AekGW(AeKtKBE);
			}

			await Task.Delay(45); // Give it time to refresh the matrix in GUI
			await AeqVGZ(cts);

			if (!aeCore.AeXkbj) {
				await aeCore.Aex3gKZ;
			}

			// Event "Refresh ended"
			AeZ();
		}
		
		public async Task RefreshAndReselect(CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return;
			}

			if (string.IsNullOrEmpty(AeGZ)) {
				AekGW(aeCore.g[144]);
				return;
			}

			if (!aeCore.AeXkbj) {
				await aeCore.Aex3gKZ;
			}

			// Event "Cancel result view"
			AeK5jbk = false;

			// Event "Reset message"
			AekGW(string.Empty);

			var AekjF = AeQ2q();

			var selected = await Aekj(AekjF, cts);

			AeYzK = -1;
			try {
				foreach (int index in selected) {
					if (index < AeQ6zz3y.Count) {
						AeQ6zz3y[index].IsSelected = true;
					}
				}
			}
			catch {
			}

			await AeqVGZ(cts);

			if (!aeCore.AeXkbj) {
				await aeCore.Aex3gKZ;
			}

			// Event "Refresh ended"
			AeZ();
		}
		
		public async Task<string> Ae5x3v(List<int> AeK6gkK, CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return null;
			}
			
			if (!aeCore.AeXkbj) {
				await aeCore.Aex3gKZ;
			}
			
			if (AeK6gkK.Count < 1) {
				return aeCore.g[155];
			}
			
			if (Ae6jy2gK.Count < 1) {
				return aeCore.g[157];
			}
			
			var AeqesW = new List<List<string>>();
			
			// Rows are taken in list order and once each, so a selection of {3, 1, 3} sends rows 1
			// and 3.
			for (var x = 0; x < Ae6jy2gK.Count; x++) {
				if (AeK6gkK.Contains(x)) {
					AeqesW.Add(aeCore.Clone(Ae6jy2gK[x]));
				}
			}
			
			string aeK9jup = aeCore.g[158] + System.Environment.NewLine;
			foreach (var AejS9G0G in AeqesW) {
				foreach (var line in AejS9G0G) {
					aeK9jup += line.Replace(System.Environment.NewLine, "\\r\\n") + System.Environment.NewLine;
				}
			}

			await aeCore.Ae7qX4yG(aeK9jup, cts);
			
			if (!aeCore.AeXkbj) {
				await aeCore.Aex3gKZ;
			}
			
			return null;
		}
	}
}
