/*
 * Async handlers that each drive one request cycle. Most of them return early when the token is
 * already cancelled, or post the g[147] message when Aeg0q is empty. Before touching shared state,
 * each waits on raldaDex.Aekz3bz whenever raldaDex.AeXVb0y is false. They then pass status text to
 * Ae4vQb, await a request helper, and finish with a refresh call such as Aez or Aeqz.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.Web.WebView2.WinForms;
using Syncfusion.Blazor.Inputs;
using System.Net.Http.Json;
using System.Text.Json;
using ExcelDna.Integration;

namespace PririTia;

public partial class AeKy5gY : INotifyPropertyChanged
{
	/// <summary>
	/// Because this is async void with an outer empty catch, callers cannot await it and every
	/// exception is dropped.
	/// </summary>
	public async void AeKx5gWkW()
	{
		// Awaiting the delay yields first, so the remaining work runs after the caller has
		// returned.
		await Task.Delay(1);
		if (AevQbV.AeX2wy4x)
			return;
		try
		{
			Ae4vQb(null);
			if (Aeg0q == null || Aeg0q == Aej7z6gw)
				return;
			var text = Aeg0q;
			AejGqZ.Clear();
			Ae3j0gQV();

			// Only the AeX8zKw value opens the provider dialog. An empty choice falls back to
			// Ae0j7bb4y.AeJkW2z. A choice that passes Aeqk4yB, or a cancelled dialog, turns text
			// into Aej7z6gw.
			if (text == AeX8zKw)
			{
				AevQbV.AeJ7b5g8b(raldaDex.g[114]);
				if (!raldaDex.AevQbV.AeKZkv.IsCancellationRequested)
				{
					try
					{
						using var cts = new AeKKzb(AevQbV.AeKZkv);
						await Ae7qB8ky(cts.Aeb7z9b2g);
						var selectedProvider = null as string;
						var providerDialog = new Aejjgg(null);
						providerDialog.ShowDialog();
						if (providerDialog.DialogResult == DialogResult.OK)
						{
							selectedProvider = providerDialog.Ae0jy9wv();
							if(string.IsNullOrEmpty(selectedProvider))
								selectedProvider = Ae0j7bb4y.AeJkW2z;
							
							if (Ae0j7bb4y.Aeqk4yB(selectedProvider))
							{
								AevQbV.Ae0j5w6qv(raldaDex.g[115], raldaDex.g[116]);
								text = Aej7z6gw;
							}
							else
							{
								await Ae0j7bb4y.Aeqj0xB(selectedProvider, [], cts.Aeb7z9b2g);
								var settingsSaved = await Ae0j7bb4y.Aew8g3g(cts.Aeb7z9b2g);
								text = selectedProvider;
							}
						}
						else
							text = Aej7z6gw;
					}
					catch { }
				}
			}
			else
				AevQbV.AeJ7b5g8b(raldaDex.g[117] + text);

			if (!raldaDex.AeXVb0y)
				await raldaDex.Aekz3bz;

			AeqxZ5g(text);
		}
		catch {}
	}

	
	public async Task<string> AeKbZK(string AeKbZK, CancellationTokenSource cts)
	{
		if (cts.IsCancellationRequested)
			return null;

		if(!raldaDex.AeXVb0y)
			await raldaDex.Aekz3bz;
		
		Clear();
		AeqxZ5g(AeKbZK);
		// When AeqxZ5g leaves AeJW1ww empty, no request is made; g[474] plus the input is returned
		// instead.
		if (AeJW1ww.Count == 0)
			return raldaDex.g[474] + AeKbZK;

		var response = await AeyW6g(cts);

		// A cancelled call with no reply shows and returns g[48]. A null reply shows g[109] but
		// still returns null.
		if(cts.IsCancellationRequested && string.IsNullOrEmpty(response))
			response = raldaDex.g[48];

		AeQXX3j(response ?? raldaDex.g[109]);
		return response;
	}

	
	public async Task AeJvF(CancellationTokenSource cts)
	{
		if (cts.IsCancellationRequested)
			return;
		if (!raldaDex.AeXVb0y)
			await raldaDex.Aekz3bz;
		if (string.IsNullOrEmpty(Aeg0q))
		{
			Ae4vQb(raldaDex.g[147]);
			return;
		}
		AeKxGB = false;
		Ae4vQb(string.Empty);
		List<int> indices = Aeq7q();
		var responseText = await Ae1xV(indices, cts);
		if (!raldaDex.AeXVb0y)
			await raldaDex.Aekz3bz;
		// The index is reset only after the request and the readiness wait, so Ae1xV still sees
		// the old value.
		Aeyjw = -1;

		if (!string.IsNullOrEmpty(responseText))
			Ae4vQb(responseText);

		await Task.Delay(45);
		await Ae7qB8ky(cts);
		if (!raldaDex.AeXVb0y)
			await raldaDex.Aekz3bz;
		Aez();
	}

	public async Task AeZx(CancellationTokenSource cts)
	{
		if (cts.IsCancellationRequested)
			return;
		if (string.IsNullOrEmpty(Aeg0q))
		{
			Ae4vQb(raldaDex.g[147]);
			return;
		}

		AeKxGB = true;
		await Task.Delay(45);

		if (!raldaDex.AeXVb0y)
			await raldaDex.Aekz3bz;

		try
		{
			// A leading '!' in Aex1b9g discards the stored index. If Ae6y then gives -1, the
			// stored index is used.
			if (!string.IsNullOrEmpty(Aex1b9g) && Aex1b9g.StartsWith('!'))
				Aeyjw = -1;
			Ae4vQb(Aev2k2kK);
			if (!raldaDex.AeXVb0y)
				await raldaDex.Aekz3bz;
			var indices = Ae6y();
			if (indices == -1)
				indices = Aeyjw;

			await Task.Delay(45);

			string? responseText = null;
			try
			{
				responseText = await AeJjV(indices, cts);

				if(cts.IsCancellationRequested && string.IsNullOrEmpty(responseText))
					responseText = raldaDex.g[48];
			}
			catch { }

			if (string.IsNullOrEmpty(responseText))
				Ae4vQb(raldaDex.g[109]);
			else
				Ae4vQb(responseText);
			if (!raldaDex.AeXVb0y)
				await raldaDex.Aekz3bz;
			Aej();

			// The reply is added to AejZwy, sent as an array, then cleared, so each call sends at
			// most one item.
			if (!string.IsNullOrEmpty(responseText))
				AejZwy.Add(responseText);

			raldaDex.AeqWXY(raldaDex.g[148], AejZwy?.ToArray());
			AejZwy.Clear();
			responseText = null;
		}
		finally
		{
			await raldaDex.AeQyKG();

			if (!raldaDex.AeXVb0y)
				await raldaDex.Aekz3bz;

			Aez();
		}
	}

	public async Task AevT(CancellationTokenSource cts)
	{
		if (cts.IsCancellationRequested)
			return;
		if (string.IsNullOrEmpty(Aeg0q))
		{
			Ae4vQb(raldaDex.g[147]);
			return;
		}
		Ae4vQb(string.Empty);
		AeKxGB = false;
		await Ae0j7bb4y.Ae7q8z9zW(Aej7z6gw, cts);
		await Ae7qB8ky(cts);
		if (!raldaDex.AeXVb0y)
			await raldaDex.Aekz3bz;
		Aeqz();
		Aeyjw = -1;
	}

	public async Task<string> AeK2q6GP(bool Ae0kG9kw, CancellationTokenSource cts)
	{
		if (cts.IsCancellationRequested)
			return null;
		if (string.IsNullOrEmpty(Aeg0q))
		{
			Ae4vQb(raldaDex.g[147]);
			return null;
		}

		if(!raldaDex.AeXVb0y)
			await raldaDex.Aekz3bz;
		
		Ae1wV();
		// The index is captured before Ae1wV's effects are used and before the dialog opens.
		var indices = Aeyjw;
		string? folder = null;
		// When Ae0kG9kw is true the folder stays null. Cancelling the dialog returns null without
		// changing the status.
		if(Ae0kG9kw)
			Aey();
		else
		{
			var fbd = new FolderBrowserDialog();
			if(fbd.ShowDialog() == DialogResult.OK)
				folder = fbd.SelectedPath;
			else
				return null;
		}

		Ae4vQb(string.Empty);
		var responseText = await Ae1xV(indices, cts, folder, true);
		if (!raldaDex.AeXVb0y)
			await raldaDex.Aekz3bz;
		Aeyjw = -1;
		Ae4vQb(responseText);
		return responseText;
	}
}
