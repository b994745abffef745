/*
 * Lets a user act on a report's field selections from a page, and loads stored values back into
 * that page. OnFormSelected compares its tag with entries of raldaDex.g and does one of three
 * things: it adds an assembled selection string to Ae3q3k4zq, it removes the chosen items from it,
 * or it stores text returned by WaitForMainWindowAsync. After an add or a remove, the displayed
 * list AeQ6bXG is rebuilt from AevWv. StartAsyncTask reads stored values through StringValue,
 * BoolValue, MultiValue and DateValue, and spreads them over the account, field-list and date
 * fields. Both methods await raldaDex.Ae6k6q7zK whenever raldaDex.Ae8xbQZ is false.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.brabeBex
{
    [Route("/googleadwords/adsreports")]
    public partial class AdsReports : ComponentBase
    {
        public async Task OnFormSelected(object tag)
        {
            // Re-entry guard: a call made while another is still running returns at once, because
            // IsBusy is only reset in the finally block.
            if (IsBusy) { return; }
            // The catch below writes the error text only when Ae1j1bbW is non-null, so the value
            // set here decides whether an exception gets reported.
            Ae1j1bbW = description;
            IsBusy = true;
            // Renders the busy state and pauses 50 ms before any awaited work starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            // When raldaDex.Ae8xbQZ is false, the method waits for raldaDex.Ae6k6q7zK to finish.
            // The finally block repeats this check before releasing the busy flag.
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            try
            {
                try
                {
                    // The scope's AebQxk is handed to WaitForMainWindowAsync, and the scope is
                    // disposed when the using block ends.
                    using (var session = new CancelScope(HostWindow.AebQxk))
                    {
                        // A tag that is not a string makes this cast throw InvalidCastException,
                        // which the catch below turns into a message.
                        if ((string)tag == raldaDex.g[5054])
                        {
                            if (AekJ1x != null)
                            {
                                // The result is AekJ1x, a separator, AexkV and a second separator,
                                // followed by an optional value part. With separator S, "A" and
                                // "B" give "A" S "B" S.
                                string strSelect = string.Concat(AekJ1x, raldaDex.MessageSeparator, AexkV, raldaDex.MessageSeparator);

                                // If AexkV contains either of these two entries, no value part is
                                // added and the string ends with the separator.
                                if (!AexkV.Contains(raldaDex.g[5785]) && !AexkV.Contains(raldaDex.g[5786]))
                                {
                                    if (Ae3q1zV0v)
                                    {
                                        if (Ae2ggv.Contains(raldaDex.g[5908]))
                                        {
                                            string cadID = AeQWwb;
                                            // Wraps the id in single quotes unless it already
                                            // holds one: abc becomes 'abc', while 'abc' and a'b
                                            // stay unchanged. A null id adds nothing, since
                                            // concatenation treats null as empty.
                                            if (cadID != null && !cadID.Contains('\'')) { cadID = string.Concat("'", cadID, "'"); }
                                            strSelect += cadID;
                                        }
                                        else
                                            strSelect += AeQWwb;
                                    }
                                    else if (AexkV.Contains(raldaDex.g[1942]))
                                    {
                                        // Builds an opening entry, then each non-empty value of
                                        // AeV1gQ wrapped in g[168] on both sides, then a closing
                                        // entry. Values x, "" and y give g[2815] g[168] x g[168]
                                        // g[219] g[168] y g[168] g[332].
                                        StringBuilder sbValues = new StringBuilder(raldaDex.g[2815]);
                                        // Makes g[219] appear only between values, never before
                                        // the first one. If every value is empty, only the opening
                                        // and closing entries remain.
                                        bool hasValue = false;

                                        foreach (string strValue in AeV1gQ)
                                        {
                                            if (!string.IsNullOrEmpty(strValue))
                                            {
                                                if (hasValue)
                                                    sbValues.Append(raldaDex.g[219]);

                                                sbValues.Append(raldaDex.g[168]);
                                                sbValues.Append(strValue);
                                                sbValues.Append(raldaDex.g[168]);
                                                hasValue = true;
                                            }
                                        }

                                        sbValues.Append(raldaDex.g[332]);
                                        strSelect += sbValues.ToString();
                                    }
                                    else
                                        strSelect += Ae2v4yj;
                                }

                                await Ae3q3k4zq.AddItemsAsync(new string[] { strSelect });

                                // AeQ6bXG is replaced only when AevWv returns a list. A null
                                // result leaves the current contents in place.
                                var lstSelect = (await AevWv());
                                if (lstSelect != null)
                                {
                                    AeQ6bXG.Clear();
                                    foreach (var item in lstSelect)
                                        AeQ6bXG.Add(item);
                                }
                            }
                        }
                        else if ((string)tag == raldaDex.g[5055])
                        {
                            if (AeVGZ != null)
                            {
                                // A ToList snapshot of the chosen items is what gets passed for
                                // removal.
                                var lstRemove = AeVGZ.ToList();
                                await Ae3q3k4zq.RemoveItemAsync(lstRemove);

                                var lstSelect = (await AevWv());
                                if (lstSelect != null)
                                {
                                    AeQ6bXG.Clear();
                                    foreach (var item in lstSelect)
                                        AeQ6bXG.Add(item);
                                }
                            }
                        }
                        else if ((string)tag == raldaDex.g[5912])
                        {
                            string strCustomList = await WaitForMainWindowAsync(session.AebQxk);
                            AeQ9xv4j = strCustomList;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The stored text is "!Exception " followed by the exception message.
                    if (Ae1j1bbW != null) Ae1j1bbW = "!Exception " + e?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }

                // Runs after an exception as well, so the page never stays marked busy.
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Restores saved settings into the page fields. The token source may be null, in which
        /// case the initial cancellation check is skipped.
        /// </summary>
        public async Task StartAsyncTask(List<string> lstTables = null, CancellationTokenSource cts = null)
        {
            // A source that is already cancelled ends the call before any field is changed.
            if (cts != null && cts.IsCancellationRequested) { return; }

            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            // When the caller passes a list, StepLines is that same list, so the Clear at the end
            // empties the caller's list.
            if (lstTables == null)
                StepLines = new List<string>();
            else
                StepLines = lstTables;

            Notes = StringValue(raldaDex.g[4870]);
            AccountName = StringValue(raldaDex.g[580]);

            // An empty or missing name skips every account branch. Otherwise the first matching
            // case wins: a leading '*' means the default account, the g[581] flag means the input
            // is resolved through HostWindow, then an exact match, then a match with '*' in front,
            // and finally only AccountValue is set.
            if (!string.IsNullOrEmpty(AccountName))
            {
                if (AccountName.StartsWith('*'))
                {
                    Aeqxyv = null;
                    AejGZW = "* Default Account";
                    AccountName = AdsAccounts.GetDefaultAccount();
                }
                else if (BoolValue(raldaDex.g[581]))
                {
                    Aeqxyv = null;
                    AccountValue = AccountName;
                    // AccountValue keeps the raw stored text, and AccountName is replaced with the
                    // resolved value.
                    AccountName = await HostWindow.ResolveInput(AccountValue, cts);
                    await AeQZj1y(cts);
                }
                else if (AccountNames.Contains(AccountName))
                {
                    SelectedAccount = AccountName;
                    await AeQZj1y(cts);
                }
                else if (AccountNames.Contains("*" + AccountName))
                {
                    // A stored "Main" that is listed only as "*Main" is selected as "*Main".
                    SelectedAccount = "*" + AccountName;
                    await AeQZj1y(cts);
                }
                else
                {
                    Aeqxyv = null;
                    AccountValue = AccountName;
                }
            }
            Ae2x0yBX = StringValue(raldaDex.g[1399]);
            // The same stored value goes into exactly one of two fields, chosen by the g[1401]
            // flag.
            if (BoolValue(raldaDex.g[1401]))
                AeXJx4k = Ae2x0yBX;
            else
                Aeqb4z0k = Ae2x0yBX;

            string strSchema = StringValue(raldaDex.g[3547]);
            Ae7jyY = strSchema;
            // The lists are cleared so that repeated loads do not duplicate entries. Ae6yY5y is
            // cleared here but is not refilled in this method.
            AeGzJ.Clear();
            AeQx3q1y.Clear();
            Ae6yY5y.Clear();
            foreach (string strItem in MultiValue(raldaDex.g[2567]))
            {
                string strLabel = strItem;
                // Each item keeps its full original text as the Item's first argument. Only the
                // label is shortened: the g[3604] prefix sends an item to AeQx3q1y, and any other
                // item has the schema-plus-g[288] prefix and then the g[5810] prefix stripped, in
                // that order, before going to AeGzJ.
                if (strLabel.StartsWith(raldaDex.g[3604]))
                {
                    strLabel = strLabel.Substring(raldaDex.g[3604].Length);
                    AeQx3q1y.Add(new Item(strItem, Connector.DisplayNameFromSnakeCase(strLabel).Replace(raldaDex.g[3606], string.Empty)));
                }
                else
                {
                    if (strLabel.StartsWith(strSchema + raldaDex.g[288]))
                        strLabel = strLabel.Substring((strSchema + raldaDex.g[288]).Length);
                    if (strLabel.StartsWith(raldaDex.g[5810]))
                        strLabel = strLabel.Substring((raldaDex.g[5810]).Length);
                    AeGzJ.Add(new Item(strItem, Connector.DisplayNameFromSnakeCase(strLabel).Replace(raldaDex.g[3606], string.Empty)));
                }
            }
            await AevK();
            string xDateID = StringValue(raldaDex.g[1414]);

            // A non-empty date id selects mode 0 and is mapped through the chain below. A value
            // that matches none of the entries is kept unchanged. An empty id selects mode 1.
            if (!string.IsNullOrEmpty(xDateID))
            {
                TimePeriodMode = 0;
                if (xDateID == raldaDex.g[3831])
                    xDateID = raldaDex.g[423];
                else if (xDateID == raldaDex.g[2892])
                    xDateID = raldaDex.g[424];
                else if (xDateID == raldaDex.g[5811])
                    xDateID = raldaDex.g[5679];
                else if (xDateID == raldaDex.g[2894])
                    xDateID = raldaDex.g[2211];
                else if (xDateID == raldaDex.g[5812])
                    xDateID = raldaDex.g[5682];
                else if (xDateID == raldaDex.g[2895])
                    xDateID = raldaDex.g[4879];
                else if (xDateID == raldaDex.g[5813])
                    xDateID = raldaDex.g[427];
                else if (xDateID == raldaDex.g[3819])
                    xDateID = raldaDex.g[4880];
                else if (xDateID == raldaDex.g[5814])
                    xDateID = raldaDex.g[432];
                Ae3kGQ = xDateID;
            }
            else
            {

                // In mode 1, each key is checked on its own. When several are set, later ones
                // overwrite AeJB6x1x, so g[951] wins over g[950], which wins over g[949].
                TimePeriodMode = 1;

                if (!string.IsNullOrEmpty(StringValue(raldaDex.g[949])))
                {
                    // DateValue is called only when the stored text is non-empty.
                    DateTime dtValue = DateValue(raldaDex.g[949]);
                    AeW9v1v = true;
                    AeJB6x1x = raldaDex.g[949];
                    AegQK = dtValue;
                }
                if (!string.IsNullOrEmpty(StringValue(raldaDex.g[950])))
                {
                    string str = StringValue(raldaDex.g[950]);
                    AeW9v1v = true;
                    AeJB6x1x = raldaDex.g[950];

                    // A value outside Ae0q2q0jG leaves AekQG unchanged, but AeW9v1v and AeJB6x1x
                    // are still set.
                    if (Ae0q2q0jG.Contains(str))
                        AekQG = str;
                }


                // Falls back to g[952], yet the recorded key is still g[951].
                string xDate = StringValue(raldaDex.g[951]);
                if (string.IsNullOrEmpty(xDate))
                    xDate = StringValue(raldaDex.g[952]);

                if (!string.IsNullOrEmpty(xDate))
                {
                    AeW9v1v = true;
                    AeJB6x1x = raldaDex.g[951];
                    Ae2qbz5v = xDate;
                }
                if (!string.IsNullOrEmpty(StringValue(raldaDex.g[789])))
                {
                    AeV5vw = true;
                    Aey3q0z = StringValue(raldaDex.g[789]);
                    string strUnit = StringValue(raldaDex.g[961]);
                    // The unit is accepted only if it appears in Ae9g3g8z. Otherwise Ae8xK4q keeps
                    // its previous value, while AeV5vw and Aey3q0z are still set.
                    if (Ae9g3g8z.Contains(strUnit))
                        Ae8xK4q = strUnit;
                }

                // The second date group mirrors the first through Ae2qq8qy and AeXzGW, so g[956]
                // wins over g[955], which wins over g[954].
                if (!string.IsNullOrEmpty(StringValue(raldaDex.g[954])))
                {
                    Ae2qq8qy = true;
                    AeXzGW = raldaDex.g[954];
                    DateTime dtValue = DateValue(raldaDex.g[954]);
                    AeQqWx = dtValue;
                }
                if (!string.IsNullOrEmpty(StringValue(raldaDex.g[955])))
                {
                    Ae2qq8qy = true;
                    AeXzGW = raldaDex.g[955];
                    string str = StringValue(raldaDex.g[955]);

                    if (AeQk7kW.Contains(str))
                        Aev6bg = str;
                }
                string xDate2 = StringValue(raldaDex.g[956]);
                if (string.IsNullOrEmpty(xDate2))
                    xDate2 = StringValue(raldaDex.g[957]);

                if (!string.IsNullOrEmpty(xDate2))
                {
                    Ae2qq8qy = true;
                    // The key is g[956] even when the value came from the g[957] fallback.
                    AeXzGW = raldaDex.g[956];
                    Ae0qGW4y = xDate2;
                }
            }

            // Stored tables are appended to AeQ6bXG without clearing it first, so existing entries
            // stay.
            foreach (string tableName in MultiValue(raldaDex.g[1411]))
            {
                AeQ6bXG.Add(tableName);
            }

            AeQ9xv4j = StringValue(raldaDex.g[734]);

            // A second wait on raldaDex.Ae6k6q7zK is made before AeQVZ8v runs and AeJzXY is
            // filled.
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }


            await AeQVZ8v();
            foreach (string tableID in MultiValue(raldaDex.g[1412]))
            {
                AeJzXY.Add(tableID);
            }

            Ae4qbWg = StringValue(raldaDex.g[1413]);

            // Empties StepLines once loading ends; when a list was passed in, this is the caller's
            // list.
            StepLines.Clear();
        }
    }
}
