#pragma warning disable BL0005
using Microsoft.AspNetCore.Components;
using Microsoft.Win32;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;

namespace PririTia.zenvoLor
{
	public partial class AdsReports : ComponentBase
	{
		/// <summary>
		/// Handles selection of an ad: stores the picked item and strips the display prefix so only
		/// the part after the separator is kept.
		/// </summary>
		public async Task Ae6vo6f(SelectEventArgs<string> args)
		{
			StatusText = description;
			IsBusy = true;
			await InvokeAsync(StateHasChanged);
			// The short delay gives the renderer a chance to paint the busy state before the work
			// starts.
			await Task.Delay(50);
			try
			{
				AeJj6wJ = args?.ItemData;
				using var scope = new CancelScope(HostWindow.AebQxk);
				_ad = AeJj6wJ;
				if (_ad != null)
				{
					if (_ad.Contains(aeCore.MessageSeparator))
					{
						// Skips the separator plus two more characters, so the separator is taken
						// to be three characters long; items are built as name, separator, id,
						// leaving just the id.
						_ad = _ad.Substring(_ad.IndexOf(aeCore.MessageSeparator) + 3);
					}
				}
			}
			catch (Exception ex)
			{
				// An error is only reported while a status message exists; a null status stays
				// null.
				if (StatusText != null) StatusText = "!Exception " + ex.Message;
			}
			finally
			{
				// Waits for the shared initialisation task before clearing the busy state, so the
				// page never leaves busy while that task is still running.
				if (!aeCore.Ae8xbQZ)
					await aeCore.Ae6k6q7zK;
				IsBusy = false;
				StateHasChanged();
			}
		}

		public async Task Ae7wx3oi(string? value)
		{
			IsBusy = true;
			await InvokeAsync(StateHasChanged);
			await Task.Delay(50);
			try
			{
				AejGZW = value;
				using var scope = new CancelScope(HostWindow.AebQxk);
				AccountName = await HostWindow.ResolveInput(value, scope.AebQxk);
				// Changing the account invalidates every dependent choice, so campaign, lower
				// selections and the ad are cleared before campaigns reload.
				AdAccountId = null;
				AeKk4xk = null;
				AeVV6y2v = null;
				_ad = null;
				var campaigns = await Connector.Current.getAdAccountData(AccountName, scope.AebQxk);
				AeQbv8b(campaigns);
			}
			catch (Exception ex)
			{
				if (StatusText != null) StatusText = "!Exception " + ex.Message;
			}
			finally
			{
				if (!aeCore.Ae8xbQZ)
					await aeCore.Ae6k6q7zK;
				IsBusy = false;
				StateHasChanged();
			}
		}

		public async Task<List<string>?> Ae2xl99()
		{
			if (!aeCore.Ae8xbQZ)
				await aeCore.Ae6k6q7zK;
			List<string> items = AeQ6bXG.ToList();
			if (Ae3q3k4zq != null)
			{
				var dataList = Ae3q3k4zq.GetDataList();
				if (dataList == null)
				{
					// A list component with no data yields an empty list rather than the default
					// items.
					items = new List<string>();
				}
				else
				{
					items = dataList.ToList();
				}
			}
			return items;
		}

		public async Task Ae9x6ft(bool Aex5wgv = true)
		{
			// Passing false makes this a no-op, leaving busy state and status untouched.
			if (!Aex5wgv)
			{
				return;
			}
			StatusText = description;
			IsBusy = true;
			await InvokeAsync(StateHasChanged);
			await Task.Delay(50);
			try
			{
				using var scope = new CancelScope(HostWindow.AebQxk);
				LoadAccountNames();
				if (Ae9k9kx9w == null || Ae9k9kx9w.Length == 0)
				{
					Ae9k9kx9w = Connector.Current.GetFieldTitles();
					if (Ae9k9kx9w == null || Ae9k9kx9w.Length == 0)
					{
						StatusText = aeCore.g[5668];
					}
				}
				Aejj3jq(null);
				AeJwbz(null);
				if (Connector.StepLines.Count > 0)
				{
					await Ae7qWKb(Connector.StepLines, scope.AebQxk);
				}
				else if (AccountNames.Count > 0)
				{
					SelectedAccount = AccountNames[0];
					AccountName = SelectedAccount;
					// A leading asterisk is stripped before the value is used as the account key.
					if (AccountName.StartsWith('*'))
					{
						AccountName = AccountName.Substring(1);
					}
					var campaigns = await Connector.Current.GetAdAccountsAsync(AccountName, scope.AebQxk);
					AeQbv8b(campaigns);
					if (campaigns.Count > 0)
					{
						Ae2qjKJ = Ae8jv4zy[0];
						AdAccountId = Ae3qz4bb;
						if (AdAccountId != null && AdAccountId.Contains(aeCore.MessageSeparator))
						{
							AdAccountId = AdAccountId.Substring(AdAccountId.IndexOf(aeCore.MessageSeparator) + 3);
							await Connector.Current.LoadAdAccountObjectsAsync(AccountName, AdAccountId, true, scope.AebQxk);
							var items = new List<string>();
							if (Connector.AdAccountsByLogin[AccountName].ContainsKey(AdAccountId))
							{
								foreach (var entry in Connector.AdAccountsByLogin[AccountName][AdAccountId].campaigns)
								{
									items.Add(entry.name + aeCore.MessageSeparator + entry.id);
								}
								// Entries are sorted by their display text, which begins with the
								// name.
								items.Sort();
							}
							AeQwvb(items);
						}
					}
					else
					{
						AeQwvb(new List<string>());
					}
					AeKk4xk = null;
					AeVV6y2v = null;
					_ad = null;
					AejkjX(new List<string>());
					Ae2xZgQ(new List<string>());
					await AeG7q2g(scope.AebQxk);
					AeQx3q1y.Add(new Item(aeCore.g[4350], aeCore.g[4353]));
					AeQx3q1y.Add(new Item(aeCore.g[5669], aeCore.g[5670]));
					await Ae1qqwY();
				}
			}
			catch (Exception ex)
			{
				if (StatusText != null) StatusText = "!Exception " + ex.Message;
			}
			finally
			{
				if (!aeCore.Ae8xbQZ)
					await aeCore.Ae6k6q7zK;
				IsBusy = false;
				StateHasChanged();
			}
		}

	}
}
