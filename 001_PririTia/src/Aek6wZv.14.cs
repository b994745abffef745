/*
 * Runs asynchronous Excel-side work for this partial class: loading an extension through a named
 * connector, running a query over a selection, reading a table produced by an Excel macro,
 * counting, and searching. Most methods first check the cancellation source and, while
 * aeCore.AexVY1g is false, await aeCore.Aek3zyz before touching shared state. Failures come back
 * as message strings or message lists rather than thrown exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace PririTia
{
	public partial class Aek6wZv : INotifyPropertyChanged
	{

		/// <summary>
		/// The text before the first dot picks the connector and the text after it the method; for
		/// "X.ᴁFoo" the connector is "aeConnectorX" and the display name "Foo". Returns the
		/// incoming results when already cancelled, a new message list on failure, the extension's
		/// own list, or null.
		/// </summary>
		private async Task<List<string>> LoadExtensionAsync(string extensionName, List<string> results, CancellationTokenSource cts)
		{

			// 	" --- CheckExtension"

			if (cts.IsCancellationRequested)
			{
				return results;
			}

			List<string> messages = new List<string>();

			try
			{
				// An input without a dot makes parts[1] throw, and the catch below turns that into
				// an exception message.
				string[] parts = extensionName.Split('.');
				string prefix = parts[0];

				if (prefix == aeCore.g[356])
				{
					prefix = aeCore.g[358];
				}

				string connectorName = "aeConnector" + prefix;

				// Connector in Memory
				if (Ae1v5qyK.Ae5x7z6j5j(connectorName) == false)
				{
					Aek1kJx? connector = Ae1v5qyK.Ae1qQxW(connectorName);

					// A connector with a non-empty License stops here, before Aeww7v is called.
					if (connector != null && !string.IsNullOrEmpty(connector.License))
					{
						messages.Add(aeCore.g[359] + prefix);
						return messages;
					}

					string response = await aeCore.Ae1v5qyK.Aeww7v(connector.Product, connector.Version, aeCore.Ae2kk4zW, aeCore.Aev7vJW, null, true, cts);

					// Only a response that starts with g[246] lets loading continue.
					if (string.IsNullOrEmpty(response) || !response.StartsWith(aeCore.g[246]))
					{
						messages.Add(aeCore.g[359] + prefix);
						return messages;
					}

					aeCore.AeQwVv(aeCore.g[268] + connector.Product + "-" + connector.Version);
				}

				// 	" --- check extension in Memory"
				if (aeCore.AeJbW7z.Contains(connectorName) == false)
				{
					messages.Add(aeCore.g[360] + prefix);
					return messages;
				}

				// " --- display extension"
				string displayName = parts[1];

				if (displayName.StartsWith("ᴁ"))
				{
					displayName = displayName.Substring(1);
				}

				string methodName = aeCore.g[361] + displayName;
				object extensionResult = null;

				// " --- invoke the extension"
				if (aeCore.AeJbW7z.Contains(connectorName) == true)
				{
					// If no type of the composed name is found, control falls through to the null
					// return.
					Type extensionType = Type.GetType(aeCore.g[362] + connectorName + aeCore.g[363]);
					if (extensionType != null)
					{
						// The instance gets this object as its constructor argument, and AeqXK1z
						// is bound at run time; a result that is not a List<string> also ends in
						// null.
						dynamic extension = Activator.CreateInstance(extensionType, this);
						extensionResult = await extension.AeqXK1z(methodName, results, cts);
						if (extensionResult is List<string> extensionMessages)
						{
							return extensionMessages;
						}
					}
				}

				return null;
			}
			catch (Exception ex)
			{
				// The error is logged and then returned as a single "!Exception" message.
				aeCore.AeQb0kK(aeCore.g[364], ex);
				string message = "!Exception " + ex?.Message;
				messages = new List<string>();
				messages.Add(message);
				return messages;
			}
		}

		/// <summary>
		/// Steps run in a fixed order: clear the status, take the selection, run Ae9bv, reset
		/// AeyX3z to -1, show any message, then Ae3q6b8bj and Ae8z, waiting on Aek3zyz again
		/// between them.
		/// </summary>
		private async Task RunQueryAsync(CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested)
			{
				return;
			}

			if (aeCore.AexVY1g == false)
			{
				await aeCore.Aek3zyz;
			}

			// With no AeGQ the query stops after showing g[147].
			if (string.IsNullOrEmpty(AeGQ))
			{
				Aev5qw(aeCore.g[147]);
				return;
			}

			Ae7k9kZv = false;

			Aev5qw(string.Empty);

			List<int> selection = Aeqq();

			string message = await Ae9bv(selection, cts);

			if (aeCore.AexVY1g == false)
			{
				await aeCore.Aek3zyz;
			}

			AeyX3z = -1;

			if (!string.IsNullOrEmpty(message))
			{
				Aev5qw(message);
			}

			await Ae3q6b8bj(cts);

			if (aeCore.AexVY1g == false)
			{
				await aeCore.Aek3zyz;
			}

			Ae8z();
		}

		private async Task<string> GetCurrentTableAsync(string macroName)
		{
			// Wait for excel calculation
			await Task.Delay(45);

			string message = null;

			try
			{
				if (aeCore.AexVY1g == false)
				{
					await aeCore.Aek3zyz;
				}

				Application excel = (Application)ExcelDnaUtil.Application;

				// Run is called late-bound, with every optional macro argument filled by
				// Type.Missing.
				string tableText = ((Microsoft.Office.Interop.Excel._Application)excel).Run(
					macroName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing);

				aeTable table = aeCore.AejYGK(tableText);


				// The parsed table is stored under a fixed key, replacing any earlier entry.
				this.Aek3x1gV["ᴁ Current Table"] = table;

				await Task.Delay(45);
			}
			catch (Exception ex)
			{
				message = "!Exception " + ex?.Message;
			}

			// Exception messages that start with g[107] are suppressed, so the caller gets null as
			// on success.
			if (message != null && message.StartsWith(aeCore.g[107]))
				message = null;

			return message;
		}

		private async Task<int> GetCountAsync()
		{
			if (aeCore.AexVY1g == false)
			{
				await aeCore.Aek3zyz;
			}

			return AeY();
		}

		private async Task<string> RunSearchAsync(string query, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested)
			{
				return null;
			}

			if (aeCore.AexVY1g == false)
			{
				await aeCore.Aek3zyz;
			}

			Clear();

			Ae4qxQ4v(query);

			// An empty Ae8jGZX after Ae4qxQ4v means nothing matched, so the query is returned in
			// the message.
			if (Ae8jGZX.Count == 0)
			{
				return aeCore.g[470] + query;
			}

			string result = await Ae0yg6q(cts);

			// A cancelled run with no result is reported as g[48]; a null result is passed on as
			// g[109].
			if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
				result = aeCore.g[48];

			AeqX1kX(result ?? aeCore.g[109]);

			return result;
		}
	}
}
