/*
 * Handles dropdown selections and tagged button actions for the Reports component. Each handler
 * follows the same pattern. It sets StatusText to description, sets IsBusy, renders and waits 50
 * ms, then does its work inside a CancelScope built from HostWindow.AebQxk. Any exception becomes
 * a "!Exception " status. In finally it awaits raldaDex.Ae6k6q7zK when raldaDex.Ae8xbQZ is false,
 * then clears IsBusy and renders again. The tag handlers choose a branch by comparing the tag with
 * entries of raldaDex.g.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;

namespace PririTia.elvaVo
{
	public partial class Reports : ComponentBase
	{
		private async Task Ae5wYw(Syncfusion.Blazor.DropDowns.SelectEventArgs<Item> args)
		{
			if (args == null) return;

			StatusText = description;
			IsBusy = true;
			await InvokeAsync(StateHasChanged);
			// The short delay lets the renderer show the busy state before the work starts.
			await Task.Delay(50);

			try
			{
				using (var session = new CancelScope(HostWindow.AebQxk))
				{
					Item item = args.ItemData;
					// Only the selected key is stored, with nothing awaited afterwards, unlike the
					// handler below, which also awaits Aebk.
					Ae0qv3k = item.Key;
				}
			}
			catch (Exception ex)
			{
				if (StatusText != null)
					StatusText = "!Exception " + ex?.Message;
			}
			finally
			{
				if (raldaDex.Ae8xbQZ == false)
					await raldaDex.Ae6k6q7zK;
				IsBusy = false;
				StateHasChanged();
			}
		}

		private async Task Ae3wZz(Syncfusion.Blazor.DropDowns.SelectEventArgs<Item> args)
		{
			if (args == null) return;

			StatusText = description;
			IsBusy = true;
			await InvokeAsync(StateHasChanged);
			await Task.Delay(50);

			try
			{
				using (var session = new CancelScope(HostWindow.AebQxk))
				{
					Item item = args.ItemData;
					AeQ9vX = item.Key;
					// Aebk gets the scope's AebQxk token, so it can be cancelled through the
					// scope.
					await Aebk(session.AebQxk);
				}
			}
			catch (Exception ex)
			{
				if (StatusText != null)
					StatusText = "!Exception " + ex?.Message;
			}
			finally
			{
				if (raldaDex.Ae8xbQZ == false)
					await raldaDex.Ae6k6q7zK;
				IsBusy = false;
				StateHasChanged();
			}
		}

		private async Task Aeqw3b(object tag)
		{
			// A second action while one is running is ignored, not queued.
			if (IsBusy) return;

			StatusText = description;
			IsBusy = true;
			await InvokeAsync(StateHasChanged);
			await Task.Delay(50);

			using (var session = new CancelScope(HostWindow.AebQxk))
			{
				// ActionCancellation holds the scope's token while the action runs.
				ActionCancellation = session.AebQxk;
				try
				{
					try
					{
						if ((string)tag == raldaDex.g[5151])
						{
							raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
							AccountName = null;
							var values = await Aeqk4q0w(null, null, session.AebQxk);
							// If neither key comes back, AccountName stays null, which leads to
							// the g[4852] status instead of a save.
							if (values.ContainsKey(raldaDex.g[580])) AccountName = values[raldaDex.g[580]];
							if (values.ContainsKey(raldaDex.g[47])) StatusText = values[raldaDex.g[47]];
							else if (string.IsNullOrEmpty(AccountName)) StatusText = raldaDex.g[4852];
							else
							{
								// The user is saved only when there is no g[47] entry and a name
								// is present; then the list is reloaded and the new account is
								// selected.
								OAuthTokenManager.SaveUser(AccountName, values);
								LoadAccountNames();
								SelectedAccount = AccountName;
								await Ae3wZz(session.AebQxk);
							}
						}
						else if ((string)tag == raldaDex.g[5583])
						{
							raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);
							// This early return still runs the finally block, so IsBusy is
							// cleared.
							if (SelectedAccount == null) { StatusText = raldaDex.g[4855]; return; }

							AccountName = SelectedAccount;
							// The stored value is read under AccountName plus the g[22] suffix and
							// passed through raldaDex.AeX7v1b1b before Aeqk4q0w uses it.
							var encryptClientSecret = raldaDex.AeX7v1b1b( OAuthTokenManager.GetValue(AccountName + raldaDex.g[22]) );
							var values = await Aeqk4q0w(AccountName, encryptClientSecret, session.AebQxk);
							if (values.ContainsKey(raldaDex.g[47])) StatusText = values[raldaDex.g[47]];
							else if (string.IsNullOrEmpty(AccountName)) StatusText = raldaDex.g[4852];
							else
							{
								OAuthTokenManager.SaveUser(AccountName, values);
								LoadAccountNames();
								SelectedAccount = AccountName;
								await Ae3wZz(session.AebQxk);
							}
						}
						else if ((string)tag == raldaDex.g[5584])
						{
							raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
							if (SelectedAccount == null) { StatusText = raldaDex.g[4855]; return; }

							OAuthTokenManager.DeleteUser(SelectedAccount);
							// After the delete, the selection moves to whatever LoadAccountNames
							// returns.
							AccountName = LoadAccountNames();
							SelectedAccount = AccountName;
							await Ae3wZz(session.AebQxk);
						}
						else if ((string)tag == raldaDex.g[5037])
						{
							var accessCode = await WaitForMainWindowAsync(session.AebQxk);
							AccountValue = accessCode;
							await Aejq1jg(AccountValue, session.AebQxk);
						}
						else if ((string)tag == raldaDex.g[6141])
						{
							var accessCode = await WaitForMainWindowAsync(session.AebQxk);
							AeJg3xj = accessCode;
						}
					}
					catch (Exception ex)
					{
						// StatusText is replaced only when it is non-null, so a null status stays
						// null.
						if (StatusText != null)
							StatusText = "!Exception " + ex?.Message;
					}
				}
				finally
				{
					if (raldaDex.Ae8xbQZ == false)
						await raldaDex.Ae6k6q7zK;

					IsBusy = false;
					StateHasChanged();
				}
			}
			ActionCancellation = null;
		}

		private async Task Ae6bw0b(object tag)
		{
			if (IsBusy) return;

			StatusText = description;
			IsBusy = true;
			await InvokeAsync(StateHasChanged);
			await Task.Delay(50);

			try
			{
				using (var session = new CancelScope(HostWindow.AebQxk))
				{
					// A tag that matches neither entry does no work beyond the busy and render
					// cycle.
					if ((string)tag == raldaDex.g[5047])
					{
						var s = await WaitForMainWindowAsync(session.AebQxk);
						Ae2qbz5v = s;
					}
					else if ((string)tag == raldaDex.g[5048])
					{
						var s = await WaitForMainWindowAsync(session.AebQxk);
						Ae0qGW4y = s;
					}
				}
			}
			catch (Exception ex)
			{
				if (StatusText != null)
					StatusText = "!Exception " + ex?.Message;
			}
			finally
			{
				if (raldaDex.Ae8xbQZ == false)
					await raldaDex.Ae6k6q7zK;
				IsBusy = false;
				StateHasChanged();
			}
		}
    }
}
