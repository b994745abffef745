/*
 * Drives the GA4Reports dimension picker and account selection. GA4ReportsRefresh loads dimensions
 * through Connector only if none are offered yet. It then makes sure the picked dimension is among
 * the picker's items, adding it and possibly a default item, and copies the reread list into
 * AeGzJ. OnAccountSelected stores the account id, resolves a property id through HostWindow, and
 * splits that id at its first dot. Both methods finish by waiting on aeCore.Ae6k6q7zK when
 * aeCore.Ae8xbQZ is false, then clearing IsBusy and re-rendering.
 */
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

using Syncfusion.Blazor.DropDowns;
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using System;
using System.Linq;

namespace PririTia.belveVia
{
	public partial class GA4Reports: ComponentBase
	{
		private async Task GA4ReportsRefresh()
		{
			// Shows the busy state before any work, then pauses 50 ms.
			this.IsBusy = true;
			await InvokeAsync(StateHasChanged);
			await Task.Delay(50);

			// Dimensions are fetched only on the first refresh, and AeBG7q runs after the
			// connector call returns.
			if (OfferedDimensions.Count == 0)
			{
				using var settings = new CancelScope(HostWindow.AebQxk);

				Connector.AeQX3gG = aeCore.g[652];
				await Connector.Current.AejzqW(AccountName, Ae5x6qvW, settings.AebQxk);
				AeBG7q();
			}

			if (!aeCore.Ae8xbQZ)
			{
				await aeCore.Ae6k6q7zK;
			}

			try
			{
				// We will also update the ComboBox.
				try
				{
					PickerItem selected = PickedDimension;
					if (selected != null)
					{
						bool addDefault;
						// When the selected Id starts with this prefix, the default item may also
						// be needed; the loop below cancels that if the default Id is already
						// listed.
						addDefault = selected.Id.StartsWith(aeCore.g[3971]);

						using (var settings = new CancelScope(HostWindow.AebQxk))
						{
							var items = await Aejjj();

							// We will look at the default GTM account also and 
							//  active that one if it's not in the list.
							bool found = false;
							foreach (var item in items)
							{
								if ((addDefault == true) && (item.Id == aeCore.g[666]))
								{
									addDefault = false;
								}

								if (item.Id == selected.Id)
								{
									found = true;
									break;
								}
							}

							// Add to the list if no exists.
							if (found == false)
							{
								if (addDefault == true)
								{
									await Ae0yXq.AddItemsAsync(new PickerItem[] { new PickerItem(aeCore.g[666], aeCore.g[1461], aeCore.g[6081]) });
								}
								await Ae0yXq.AddItemsAsync(new PickerItem[] { selected });
								items = await Aejjj();

								// Repopulate the value into the model.
								if (items!=null)
								{
									AeGzJ.Clear();

									foreach (var entry in items)
									{
										AeGzJ.Add(entry);
									}
								}
							}

							await AeJKy8b(settings.AebQxk);

							await AeQVZ8v();

							if (Ae3x1wy != null)
							{
								await Ae3x1wy.ClearAsync();
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Errors are reported only when StatusText is non-null, and the finally block
					// still resets the busy state.
					if (StatusText != null)
                        StatusText = "!Exception " + ex?.Message;
				}
			}
			finally
			{
				if (!aeCore.Ae8xbQZ)
				{
					await aeCore.Ae6k6q7zK;
				}

				this.IsBusy = false;
				StateHasChanged();
			}
		}

		private async Task OnAccountSelected(string args)
		{
			try
			{
				try
				{
					using var settings = new CancelScope(HostWindow.AebQxk);
					{
						string accountId = args;
						AeJK6gZ = accountId;
						Ae8qZyW = null;
						string propertyId = await HostWindow.ResolveInput(accountId, settings.AebQxk);

						Ae5x6qvW = propertyId; 
						if (!string.IsNullOrEmpty(Ae5x6qvW))
						{
							AeQJ8j3x = null;

							// For "abc.123", Ae2xkky becomes "abc" and Ae5x6qvW "123"; "a.b.c"
							// keeps "b.c"; with no dot, Ae2xkky is left unchanged.
							if (Ae5x6qvW.Contains('.'))
							{
								Ae2xkky = Ae5x6qvW.Substring(0, Ae5x6qvW.IndexOf('.'));
								Ae5x6qvW = Ae5x6qvW.Substring(Ae5x6qvW.IndexOf('.') + 1);
							}
						}
					}
				}
				catch (Exception ex)
				{
					if (StatusText != null)
                        StatusText = "!Exception " + ex?.Message;
				}
			}
			finally
			{
				if (!aeCore.Ae8xbQZ)
				{
					await aeCore.Ae6k6q7zK;
				}

				this.IsBusy = false;
				StateHasChanged();
			}
		}
	}
}
