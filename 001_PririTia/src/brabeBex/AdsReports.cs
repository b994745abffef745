/*
 * Assembles, checks and runs report requests for a Blazor component, keeping shared state in
 * component fields. Ael3y rebuilds StepLines from the current selections. Along the way it calls
 * the helper lists Aejjj, AeK5xV, AevWv and AeY8wg, and uses Connector.Current.GetCustomersAsync
 * for one customer lookup. When a required choice is missing, it writes text into Ae1j1bbW and
 * returns false. Ae8k11e runs Ae9jQYQ under a CancelScope and, whatever happens, clears IsBusy and
 * re-renders afterwards. Most methods first await raldaDex.Ae6k6q7zK while raldaDex.Ae8xbQZ is
 * false, before they read state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Licensing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
namespace PririTia.brabeBex
{
    public partial class AdsReports : ComponentBase
    {
        /// <summary>
        /// Rebuilds the parameter list in StepLines from the current screen state and returns true
        /// only when every required choice is present; on a missing choice it sets Ae1j1bbW and
        /// returns false, leaving a partly built list.
        /// </summary>
        private async Task<bool> Ael3y(CancellationTokenSource cts)
        {
            // A source that is already cancelled returns false before StepLines is replaced, so
            // the previous list stays in place.
            if (cts.IsCancellationRequested)
                return false;

            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

            // A new list is made on every call, so no lines from an earlier run survive, even when
            // this run stops early.
            this.StepLines = new List<string>();

            // A non-empty Notes adds two lines that both carry Notes. A null or empty Notes adds
            // one fixed line.
            if (!string.IsNullOrEmpty(this.Notes))
            {
                this.StepLines.Add(raldaDex.g[5815]+this.Notes);
                this.StepLines.Add(raldaDex.g[4872]+this.Notes);
            }
            else
            {
                this.StepLines.Add(raldaDex.g[5816]);
            }

            // AccountValue takes precedence over AccountName; when both are empty no query can be built,
            // so the method stops here.
            if (!string.IsNullOrEmpty(this.AccountValue))
            {
                this.StepLines.Add(raldaDex.g[2823]);
                this.StepLines.Add(raldaDex.g[2824]+this.AccountValue);
            }
            else if (!string.IsNullOrEmpty(this.AccountName))
            {
                this.StepLines.Add(raldaDex.g[2824]+this.AccountName);
            }
            else
            {
                this.Ae1j1bbW=raldaDex.g[4855];
                return false;
            }

            // AeXJx4k wins over Aeqb4z0k. When neither is set, nothing is added and the method
            // goes on, unlike the account check above.
            if (!string.IsNullOrEmpty(this.AeXJx4k))
            {
                this.StepLines.Add(raldaDex.g[4885]);
                this.StepLines.Add(raldaDex.g[4883]+this.AeXJx4k);
            }
            else if (this.Aeqb4z0k!=null)
            {
                this.StepLines.Add(raldaDex.g[4883]+this.Ae2x0yBX);
                // The lookup is made with AccountName and keyed by Ae2x0yBX. The loginCustomerId
                // line is added only when that key is present; otherwise it is skipped without an
                // error.
                var lookup = await Connector.Current.GetCustomersAsync(this.AccountName,cts);
                if (lookup.ContainsKey(this.Ae2x0yBX))
                {
                    this.StepLines.Add(raldaDex.g[5817]+lookup[this.Ae2x0yBX].loginCustomerId);
                }
            }

            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            var value = this.Ae7jyY;
            this.StepLines.Add(raldaDex.g[5818]+value);

            // A null item still adds a line, because item?.Key is null and string concatenation
            // treats null as empty.
            foreach (var item in await Aejjj()) this.StepLines.Add(raldaDex.g[5611]+item?.Key);
            foreach (var item in (await AeK5xV()))
                this.StepLines.Add(raldaDex.g[5611]+item?.Key);

            // Counts the conditions added below. When Aejj6k5w is set, at least two are required.
            var conditionCount = 0;

            if (this.Aejj6k5w)
            {
                // Mode 0 adds a single period line but counts it as 2, so it always passes the
                // check at the end.
                if (this.TimePeriodMode == 0)
                {
                    string period = this.Ae3kGQ;
                    // The eight equality tests map Ae3kGQ to another entry. A value that matches
                    // none of them is used unchanged.
                    if(period==raldaDex.g[423])period=raldaDex.g[3831];
                    else if(period==raldaDex.g[424]) period = raldaDex.g[2892];
                    else if(period ==raldaDex.g[2211]) period = raldaDex.g[2894];
                    else if(period ==raldaDex.g[5679]) period = raldaDex.g[5811];
                    else if(period ==raldaDex.g[4879]) period = raldaDex.g[2895];
                    else if(period ==raldaDex.g[5682]) period = raldaDex.g[5812];
                    else if(period ==raldaDex.g[4880]) period = raldaDex.g[3819];
                    else if(period ==raldaDex.g[432]) period = raldaDex.g[5814];
                    this.StepLines.Add(raldaDex.g[3094]+period);
                    conditionCount = 2;
                }
                else
                {
                    // In other modes, each of the three groups adds at most 1. For example, only
                    // AeV5vw set gives 1, which fails. AeV5vw plus a matching AeW9v1v choice gives
                    // 2, which passes.
                    if (this.AeW9v1v)
                    {
                        // The is DateTime test is false when AegQK holds no value, so that branch
                        // is skipped. When AeJB6x1x matches none of the three entries, the group
                        // adds nothing even though its flag is set.
                        if (this.AeJB6x1x == raldaDex.g[949] && this.AegQK is DateTime)
                        {
                            this.StepLines.Add(raldaDex.g[4895] + this.AegQK.Value.ToString("yyyy-MM-dd"));
                            conditionCount += 1;
                        }
                        else if (this.AeJB6x1x == raldaDex.g[950])
                        {
                            this.StepLines.Add(raldaDex.g[4896] + this.AekQG);
                            conditionCount += 1;
                        }
                        else if (this.AeJB6x1x == raldaDex.g[951])
                        {
                            this.StepLines.Add(raldaDex.g[4897] + this.Ae2qbz5v);
                            conditionCount += 1;
                        }
                    }

                    if (this.AeV5vw)
                    {
                        // Two lines are added here but counted as one condition.
                        this.StepLines.Add(raldaDex.g[4898] + this.Aey3q0z);
                        this.StepLines.Add(raldaDex.g[4899] + this.Ae8xK4q);
                        conditionCount += 1;
                    }

                    if (this.Ae2qq8qy)
                    {
                        if (this.AeXzGW == raldaDex.g[954] && this.AeQqWx is DateTime)
                        {
                            this.StepLines.Add(raldaDex.g[4900] + this.AeQqWx.Value.ToString("yyyy-MM-dd"));
                            conditionCount += 1;
                        }
                        else if (this.AeXzGW == raldaDex.g[955])
                        {
                            this.StepLines.Add(raldaDex.g[4901] + this.Aev6bg);
                            conditionCount += 1;
                        }
                        else if (this.AeXzGW == raldaDex.g[956])
                        {
                            this.StepLines.Add(raldaDex.g[4902] + this.Ae0qGW4y);
                            conditionCount += 1;
                        }

                    }
                }

                // This check is reached only when Aejj6k5w is true. Without that flag, no
                // condition lines are added and nothing is checked.
                if(conditionCount<2)
                {
                    this.Ae1j1bbW= raldaDex.g[5637];
                    return false;
                }


            }

            string RefreshQuery;

            // A non-empty AeQ9xv4j replaces all field lines from AevWv with one line. The AeY8wg
            // lines below are added in both cases.
            if (!string.IsNullOrEmpty(this.AeQ9xv4j))
            {
                RefreshQuery = this.AeQ9xv4j;
                this.StepLines.Add(raldaDex.g[5819] + RefreshQuery);
            }
            else foreach (var field in (await AevWv())) this.StepLines.Add(raldaDex.g[4907] + field);
    
            foreach (var field in (await AeY8wg()))
                this.StepLines.Add(raldaDex.g[4908] + field);

            // Skipped when Ae4qbWg is empty or equals one particular entry.
            if (!string.IsNullOrEmpty(this.Ae4qbWg) && this.Ae4qbWg != raldaDex.g[652])
            {
                this.StepLines.Add(raldaDex.g[5820] + this.Ae4qbWg);
            }

            // The closing line is appended only after every check has passed, just before
            // returning true.
            this.StepLines.Add(raldaDex.g[5821]);

            return true;
        }

        private async Task<List<Item>> Aejjj()
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            // ToList makes a copy, so a caller that changes the returned list leaves AeGzJ
            // untouched.
            var items = this.AeGzJ.ToList();

            if(this.Ae0yXq != null)
            {
                // When the control exists its data list wins over AeGzJ; a null list becomes
                // empty rather than falling back.
                items = (this.Ae0yXq.GetDataList())?.ToList();
                if(items == null)
                    items = new List<Item>();
            }

            return items;
        }

        private async Task Ae8k11e(string args)
        {
            try
            {
                try
                {
                    using (var scope = new CancelScope(this.HostWindow.AebQxk))
                    {
                        // The argument is stored in AejGQJ before the run starts, so it is set
                        // even if Ae9jQYQ throws.
                        this.AejGQJ=args;
                        // Ae9jQYQ receives the token that the scope builds from HostWindow.AebQxk.
                        // The scope is disposed once the await completes or throws.
                        await this.Ae9jQYQ(args,scope.AebQxk);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is caught here rather than rethrown. Its message goes into
                    // Ae1j1bbW only when that field is already non-null.
                    if(this.Ae1j1bbW!=null) this.Ae1j1bbW="!Exception "+ex?.Message;
                }
            }
            finally
            {
                // The finally block runs after both success and failure, so IsBusy is cleared and
                // StateHasChanged re-renders in either case.
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                this.IsBusy = false;
                this.StateHasChanged();
            }
        }

        private async Task<List<string>> GetSelectedStrings()
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            // Same rule as Aejjj, but for strings: a copy of AeJzXY, unless Ae0qyxq exists, in
            // which case its data list, or an empty list, replaces it.
            var values = this.AeJzXY.ToList();

            if(this.Ae0qyxq != null)
            {
                values = (this.Ae0qyxq.GetDataList())?.ToList();
                if(values == null)
                    values = new List<string>();
            }

            return values;
        }
    }

}
