/*
 * On the first render only, fills AekJw2g from YouTubeAccounts when it is empty and rebuilds the
 * option list from Ae0kbBy. It then either passes the settings to Aeqy4yy or takes the first entry
 * of AejW5z7y, and selects the first option if none is set. IsBusy brackets all of this.
 */
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace PririTia.zaldeTix
{
    public partial class Reports : ComponentBase
    {
        protected override async Task OnAfterRenderAsync(bool firstRender) 
        {
            // Later renders return at once, so the loading never repeats.
            if (!firstRender)
                return;

            // The settings come from YouTubeAccounts only when the window gave none or an empty list, so a
            // non-empty list from the window always wins.
            if (AekJw2g is null || AekJw2g.Count == 0)
            {
                await YouTubeAccounts.WaitForTablesAsync();
                AekJw2g = YouTubeAccounts.StepLines;
            }

            using (var busy = new aeBusy(Aev7xg5y.Ae6vGJ3g))
            {
                IsBusy = true;
                // Renders once so the busy state shows before the slow work starts.
                await InvokeAsync(StateHasChanged);

                try
                {
                    Aeq8gy0y();

                    AejxVK.Clear();
                    // The selection is reset here, so the check below picks the first option
                    // unless Aeqy4yy sets one.
                    Ae7q6qkX = null;
                    
                    foreach (var key in Ae0kbBy.Keys)
                        AejxVK.Add(new Option(key, Ae0kbBy[key].Name, Ae0kbBy[key].Category));

                    if (AekJw2g.Count > 0)
                        await Aeqy4yy(AekJw2g, busy.Ae6vGJ3g);
                    else
                    {
                        if (AejW5z7y.Count > 0)
                        {
                            Aeq0k1g3z = AejW5z7y[0];

                            Aek3b3vG = Aeq0k1g3z;
                            // Example: "*abc" gives Aek3b3vG "abc", while Aeq0k1g3z keeps "*abc".
                            if (Aek3b3vG.StartsWith('*'))
                                Aek3b3vG = Aek3b3vG.Substring(1);

                            Ae7qbzJ = 0;
                        }
                    }

                    if (string.IsNullOrEmpty(Ae7q6qkX) && AejxVK.Count > 0)
                    {
                        // Selects the first option; skipped when Ae0kbBy has no entries.
                        Ae7q6qkX = AejxVK[0].Id;
                        await Ae8qWzZ();
                    }
                }
                finally
                {
                    // The awaits above may finish off the main thread, so this goes back to it
                    // before IsBusy and StateHasChanged run.
                    if (!raldaDex.IsOnMainThread)
                        await raldaDex.MainThreadContext;

                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }
    }
}
