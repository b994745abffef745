/*
 * Handles the report dialog's buttons and turns its form state into a list of argument lines.
 * aeK3u runs the Cancel, Help and OK actions, and IsBusy keeps a second action from starting while
 * one is running. OK calls BuildArgumentLines, which rebuilds StepLines from the form fields and
 * checks that an account and enough time settings are present. Only when those checks pass is the
 * list handed to HostWindow and the page finished. On failure, BuildArgumentLines leaves a message
 * in StatusText for the user instead. GetReportItemsAsync supplies the breakdown items that go
 * into one of the lines.
 */
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace PririTia.zenvoLor
{
    public partial class AdsReports : ComponentBase
    {
        /// <summary>
        /// Cancel is handled before the IsBusy check, so it still works while an OK action is
        /// running. Every other tag is ignored until IsBusy clears.
        /// </summary>
        private async Task aeK3u(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                // While AeQKqY is set, Cancel only records a flag and signals ActionCancellation, then returns
                // without running the rest of the cancel path.
                if (AeQKqY)
                {
                    // The entry is updated if the key already exists and added otherwise, so
                    // pressing Cancel more than once does not throw on a duplicate key.
                    if (this.LoginResult.ContainsKey(raldaDex.g[47])) this.LoginResult[raldaDex.g[47]] = raldaDex.g[48];
                    else this.LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);

                    if (this.ActionCancellation != null && !this.ActionCancellation.IsCancellationRequested) this.ActionCancellation.Cancel();
                    return;
                }
                else
                {
                    // When AeQKqY is false, Cancel instead cancels HostWindow's shared source,
                    // unless it is null or already cancelled, and closes the page.
                    if (this.HostWindow.AebQxk != null && !this.HostWindow.AebQxk.IsCancellationRequested) this.HostWindow.AebQxk.Cancel();
                    await this.HostWindow.FinishPage();
                }

                // This awaited helper call runs only when raldaDex.Ae8xbQZ is false. The same
                // guarded call appears at several steps throughout the file.
                if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
                return;
            }

            // Re-entry guard: a click that arrives while an earlier action is still processing
            // returns at once.
            if (this.IsBusy) return;
            this.StatusText = AdsReports.description;
            this.IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50); // Render before processing
            if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);

            try
            {
                // The scoped token source is built from the shared one held by HostWindow, so
                // cancelling that shared source also stops this build of the parameters.
                using var cts = new CancelScope(this.HostWindow.AebQxk);

                // Help returns early, but the finally block still clears IsBusy and re-renders.
                if (tag.Equals("Help"))
                {
                    raldaDex.OpenUrl("https://help.vendor.example/function/" + this.AeBJxj + raldaDex.Aevjqx);
                    return;
                }
                
                if (tag.Equals("OK"))
                {                        
                    // If validation fails, the method returns without finishing the page, so the
                    // StatusText set by BuildArgumentLines stays on screen.
                    if (!await BuildArgumentLines(cts.AebQxk)) return;
                    // The list is handed over only after validation succeeds; on failure the
                    // previous value stays with HostWindow.
                    this.HostWindow.ResultLines = this.StepLines;
                    await this.HostWindow.FinishPage();
                }
            }
            catch (Exception exc)
            {
                // An exception becomes a status message, but only when StatusText is non-null, as
                // it is after the assignment above unless AdsReports.description is null.
                if (this.StatusText != null) this.StatusText = "!Exception " + exc?.Message;
            }
            finally
            {
                // This runs on every exit, including the early returns for Help and failed
                // validation, so IsBusy is always reset.
                if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
                this.IsBusy = false;
                this.StateHasChanged();
            }
        }
        /// <summary>
        /// Returns false when the token source is already cancelled, when no account is set, or
        /// when fewer than two time settings are counted. On false, the partly filled StepLines is
        /// never handed to HostWindow.
        /// </summary>
        private async Task<bool> BuildArgumentLines(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return false;

            if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);

            // A new list is built on each call, so a list already given to HostWindow.ResultLines
            // is not changed by a later build.
            this.StepLines = new List<string>();

            // When Notes is set, two lines are added, each carrying Notes. Otherwise one fixed
            // line takes their place.
            if (!string.IsNullOrEmpty(this.Notes))
            {
                this.StepLines.Add(raldaDex.g[5689] + this.Notes);
                this.StepLines.Add(raldaDex.g[4872] + this.Notes);

            }
            else this.StepLines.Add(raldaDex.g[5690]);

            // A campaign value takes precedence over AccountName; if neither is set the request is
            // refused before any dates are checked.
            if (!string.IsNullOrEmpty(this.AccountValue))
            {
                this.StepLines.Add(raldaDex.g[2823]);
                this.StepLines.Add(raldaDex.g[2824] + this.AccountValue);
            }
            else if (!string.IsNullOrEmpty(this.AccountName)) this.StepLines.Add(raldaDex.g[2824] + this.AccountName);
            else
            {
                this.StatusText = raldaDex.g[4855];
                return false;
            }

            // Follows the same precedence as the account lines, but nothing is refused when both
            // values are empty.
            if (!string.IsNullOrEmpty(this.AejYJ3z))
            {
                this.StepLines.Add(raldaDex.g[5654]);
                this.StepLines.Add(raldaDex.g[5655] + this.AejYJ3z);
            }
            else if (!string.IsNullOrEmpty(this.AdAccountId)) this.StepLines.Add(raldaDex.g[5655] + this.AdAccountId);

            // The Contains checks run in order and the first match wins. If none match, no
            // aggregation line is added.
            string agg = this.AeQg9gK;
            if (agg.Contains(raldaDex.g[5671])) this.StepLines.Add(raldaDex.g[5691]);
            else if (agg.Contains(raldaDex.g[1807])) this.StepLines.Add(raldaDex.g[5650]);
            else if (agg.Contains(raldaDex.g[5672])) this.StepLines.Add(raldaDex.g[5651]);
            else if (agg.Contains(raldaDex.g[1805])) this.StepLines.Add(raldaDex.g[5652]);

            // Uses the first non-empty value among AeJg3bQ, AejYJ3z, _ad, AeVV6y2v and AeKk4xk,
            // and falls back to AdAccountId. Only the first two choices also add the g[5657] line.
            if (!string.IsNullOrEmpty(this.AeJg3bQ))
            {
                this.StepLines.Add(raldaDex.g[5657]);
                this.StepLines.Add(raldaDex.g[5658] + this.AeJg3bQ);
            }
            else if (!string.IsNullOrEmpty(this.AejYJ3z))
            {
                this.StepLines.Add(raldaDex.g[5657]);
                this.StepLines.Add(raldaDex.g[5658] + this.AejYJ3z);
            }
            else if (!string.IsNullOrEmpty(this._ad)) this.StepLines.Add(raldaDex.g[5658] + this._ad);
            else if (!string.IsNullOrEmpty(this.AeVV6y2v)) this.StepLines.Add(raldaDex.g[5658] + this.AeVV6y2v);
            else if (!string.IsNullOrEmpty(this.AeKk4xk)) this.StepLines.Add(raldaDex.g[5658] + this.AeKk4xk);
            else this.StepLines.Add(raldaDex.g[5658] + this.AdAccountId);

            if (this.Aew6v3y) this.StepLines.Add(raldaDex.g[5692]);
            if (this.Ae9qjv2g) this.StepLines.Add(raldaDex.g[5693]);

            // Each of these lines is added only when its value differs from the sentinel
            // AdsReports.AevVYg.
            if (this.AeqJVJ != AdsReports.AevVYg) this.StepLines.Add(raldaDex.g[5694] + this.AeqJVJ);
            if (this.AeqV3yv != AdsReports.AevVYg) this.StepLines.Add(raldaDex.g[5695] + this.AeqV3yv);
            if (this.AeqGV5x != AdsReports.AevVYg) this.StepLines.Add(raldaDex.g[5696] + this.AeqGV5x);

            // Keys from both lists are joined into one line, with a separator before every key
            // after the first non-empty text. For example, keys a and b followed by c give a, sep,
            // b, sep, c. The line is added even when both lists are empty.
            List<Item> _breakdowns = await this.GetReportItemsAsync();
            List<Item> _actionbreakdowns = await this.AeK5xV();
            System.Text.StringBuilder break_breakdowns = new System.Text.StringBuilder();
            foreach (var it in _breakdowns)
            {
                if (break_breakdowns.Length > 0) break_breakdowns.Append(raldaDex.g[219]);
                break_breakdowns.Append(it?.Key);
            }
            foreach (var it in _actionbreakdowns)
            {
                if (break_breakdowns.Length > 0) break_breakdowns.Append(raldaDex.g[219]);
                break_breakdowns.Append(it?.Key);
            }
            this.StepLines.Add(raldaDex.g[3091] + break_breakdowns.ToString());

            // _params counts the time settings supplied. Mode 0 sets it straight to 2, which
            // always passes the check below.
            int _params = 0;
            if (this.TimePeriodMode == 0)
            {
                // Maps Ae3kGQ through a fixed lookup table. A value that matches no entry passes
                // through unchanged.
                string _level = this.Ae3kGQ;

                if (_level == raldaDex.g[423]) _level = raldaDex.g[667];
                else if (_level == raldaDex.g[424]) _level = raldaDex.g[669];
                else if (_level == raldaDex.g[2211]) _level = raldaDex.g[3430];
                else if (_level == raldaDex.g[5677]) _level = raldaDex.g[3442];
                else if (_level == raldaDex.g[5679]) _level = raldaDex.g[5678];
                else if (_level == raldaDex.g[5680]) _level = raldaDex.g[3440];
                else if (_level == raldaDex.g[5682]) _level = raldaDex.g[5681];
                else if (_level == raldaDex.g[4879]) _level = raldaDex.g[3432];
                else if (_level == raldaDex.g[4880]) _level = raldaDex.g[3436];
                else if (_level == raldaDex.g[432]) _level = raldaDex.g[5683];

                StepLines.Add(raldaDex.g[3094] + _level);
                _params = 2;
            }
            else
            {
                // Each of the three enabled groups adds at most one to _params. The start and end
                // groups count only when one of their variants matches, and a date variant also
                // needs a value. So two of the three groups must contribute: start plus end gives
                // 2 and passes, while the middle group alone gives 1 and is refused.
                if (this.AeW9v1v)
                {
                    if (this.AeJB6x1x == raldaDex.g[949] && this.AegQK is DateTime)
                    {
                        this.StepLines.Add(raldaDex.g[4895] + this.AegQK.Value.ToString("yyyy-MM-dd"));
                        _params++;
                    }
                    else if (this.AeJB6x1x == raldaDex.g[950])
                    {
                        this.StepLines.Add(raldaDex.g[4896] + this.AekQG);
                        _params++;
                    }
                    else if (this.AeJB6x1x == raldaDex.g[951])
                    {
                        this.StepLines.Add(raldaDex.g[4897] + this.Ae2qbz5v);
                        _params++;
                    }
                }

                if (this.AeV5vw)
                {
                    // This group writes two lines but counts as a single setting.
                    this.StepLines.Add(raldaDex.g[4898] + this.Aey3q0z);
                    this.StepLines.Add(raldaDex.g[4899] + this.Ae8xK4q);
                    _params++;
                }

                if (this.Ae2qq8qy)
                {
                    if (this.AeXzGW == raldaDex.g[954] && this.AeQqWx is DateTime)
                    {
                        this.StepLines.Add(raldaDex.g[4900] + this.AeQqWx.Value.ToString("yyyy-MM-dd"));
                        _params++;
                    }
                    else if (this.AeXzGW == raldaDex.g[955])
                    {
                        this.StepLines.Add(raldaDex.g[4901] + this.Aev6bg);
                        _params++;
                    }
                    else if (this.AeXzGW == raldaDex.g[956])
                    {
                        this.StepLines.Add(raldaDex.g[4902] + this.Ae0qGW4y);
                        _params++;
                    }
                }
            }

            if (_params < 2)
            {
                this.StatusText = raldaDex.g[5637];
                return false;
            }

            // The fields start as a copy of AeQ6bXG. When Ae3q3k4zq is present, its list replaces
            // them, and a null list from it gives no field lines.
            List<string> _fields = this.AeQ6bXG.ToList();
            if (this.Ae3q3k4zq is not null) _fields = this.Ae3q3k4zq.GetDataList()?.ToList() ?? new List<string>();
            foreach (string _field in _fields) this.StepLines.Add(raldaDex.g[4907] + _field);

            if (this.AeQvQy != AdsReports.AevVYg) this.StepLines.Add(raldaDex.g[4908] + this.AeQvQy + raldaDex.g[180] + this.Aeg1x2q);

            if (this.Ae9x2yq is not null) foreach (var _s in this.Ae9x2yq) this.StepLines.Add(raldaDex.g[5697] + _s);

            // At most one of these two lines is added, depending on AeQ2b5bx. The fixed line after
            // them is always added last.
            if (this.AeQ2b5bx == raldaDex.g[5687]) this.StepLines.Add(raldaDex.g[5698]);
            else if (this.AeQ2b5bx == raldaDex.g[5688]) this.StepLines.Add(raldaDex.g[5699]);
            this.StepLines.Add(raldaDex.g[5700]);
            
            if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);

            return true;
        }
        /// <summary>
        /// Returns a copy of AeQx3q1y unless AeQZw4q is present, in which case its data list is
        /// used. A null data list becomes an empty list, so callers can loop over the result
        /// without a null check.
        /// </summary>
        private async Task<List<Item>> GetReportItemsAsync()
        {
            List<Item> _ret;

            if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);

            _ret = this.AeQx3q1y.ToList();
            if (this.AeQZw4q is not null) _ret = this.AeQZw4q.GetDataList()?.ToList() ?? new List<Item>();

            return _ret;
        }
    }
}
