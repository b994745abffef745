/*
 * Backs a Blazor popup page that edits the settings of a pivot step on the popup's "ᴁ Current
 * Table". The settings are the pivot column, the columns listed for the pivot, the values column,
 * the aggregation, several flags and date fill-in options. On first render, UpdateCode parses the
 * code list held by the PopupWindow registered for this page's relative URI into properties; when
 * that list is empty, DefaultCode picks starting columns from the table's column types. The action
 * and selection handlers rebuild the choice lists and keep all selections in the current naming
 * form, and they ignore input while IsBusy is set, except Cancel. On OK, ApplyCurrentTableCode
 * writes the properties back as code lines in the form UpdateCode reads, and the popup receives
 * them before it closes.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace PririTia.Function
{
    [Route("/function/functionpivot")]
    public partial class FunctionPivot : ComponentBase
    {
        /// <summary>
        /// Default status text. StatusStyle compares StatusText against this exact string, and the
        /// handlers reset StatusText to it before acting, so any other text is shown with a
        /// different style.
        /// </summary>
        private static string description =
            "Pivot the data by a selected column, choose the cell values and aggregation";

        /// <summary>
        /// Starts true so the page counts as busy until LoadCodesAsync finishes its first load; the
        /// handlers return early while it is set.
        /// </summary>
        private bool _isBusy = true;

        /// <summary>
        /// Raised through OnPropertyChanged by IsBusy, DateOptions and most of the date properties;
        /// the other property setters only store their value.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Message shown in the status area. Error paths write text beginning with "!Exception",
        /// and StatusStyle derives the style from this value.
        /// </summary>
        public string StatusText { get; set; } = description;

        /// <summary>
        /// Page URI with the base URI text replaced, used as the key into raldaDex.function_ok to
        /// find this page's popup.
        /// </summary>
        private string currentUri;
        /// <summary>
        /// PopupWindow that owns this page: it supplies the incoming codes, the data source holding
        /// the current table and the busyState, and it receives NewCodes on OK.
        /// </summary>
        private PopupWindow thispopup;
        /// <summary>
        /// List box holding the pivot columns; when it is bound, PivotByName reads the list from it
        /// rather than from PivotColumns.
        /// </summary>
        private SfListBox<string[], string> _listBox;

        /// <summary>
        /// Code lines exchanged with the popup: taken from it on init, replaced by an empty list
        /// after UpdateCode parses them, and filled again only by a successful
        /// ApplyCurrentTableCode.
        /// </summary>
        private List<string> codes = new List<string>();

        /// <summary>
        /// CallerMemberName fills name with the calling property's name when no argument is passed;
        /// a null name raises nothing.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null)
        {
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Used only in OnInitialized, to turn the full URI into currentUri.
        /// </summary>
        [Inject] NavigationManager nm { get; set; }

        /// <summary>
        /// Guard against overlapping actions; every assignment raises PropertyChanged, even when
        /// the value does not change.
        /// </summary>
        internal bool IsBusy
        {
            get
            {
                return this._isBusy;
            }

            set
            {
                this._isBusy = value;
                this.OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Value read from the raldaDex.Strings[4872] code; when non-empty, ApplyCurrentTableCode
        /// names it in the FUNCTION line instead of the pivot column.
        /// </summary>
        private string inputCode { get; set; }

        /// <summary>
        /// Runs before the first render, so codes is settled before OnAfterRenderAsync parses it.
        /// When function_ok has no entry for currentUri, thispopup stays null and codes keeps its
        /// empty initial list.
        /// </summary>
        protected override void OnInitialized()
        {
            currentUri = nm.Uri.Replace(nm.BaseUri, raldaDex.Strings[59]);

            if (raldaDex.function_ok.ContainsKey(currentUri))
            {
                thispopup = raldaDex.function_ok[currentUri];
                // The popup's own list object is taken, not copied. UpdateCode later points codes
                // at a new list, so the popup's list is left as it was.
                codes = thispopup.codes;
            }
        }

        /// <summary>
        /// Loads the codes only once, after the first render. Later renders return at once, so
        /// edits made in the popup are never overwritten by a reload.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender) return;

            try
            {
                await LoadCodesAsync();
            }
            catch (Exception e)
            {

                // A requested cancellation on raldaDex.access.cts selects one warning and any
                // other exception a second warning carrying the message; in both cases the popup
                // is then closed.
                if (raldaDex.access.cts?.IsCancellationRequested == true)
                {
                    raldaDex.access.WarningMessage(raldaDex.Strings[48]);
                }
                else
                {
                    raldaDex.access.WarningMessage("!Exception " + raldaDex.Strings[6304] + raldaDex.NewLine + e?.Message);
                }
                await thispopup.ClosePopup();
            }
        }

        /// <summary>
        /// Chooses between parsing the incoming codes and filling defaults. Exceptions are reported
        /// in StatusText rather than rethrown, and finally clears IsBusy and requests a render on
        /// the main context whether or not parsing threw.
        /// </summary>
        private async Task LoadCodesAsync()
        {
            IsBusy = true;
            try
            {
                // A null or empty code list means the pivot has no stored settings yet, so
                // DefaultCode fills the properties from the table instead.
                if (codes != null && codes.Count > 0)
                {
                    UpdateCode();
                }
                else
                {
                    DefaultCode();
                }
            }
            catch (Exception e)
            {
                if (StatusText != null)
                {
                    StatusText = "!Exception " + e?.Message;
                }
            }
            finally
            {
                // Awaits raldaDex.MainContext first when not on the main thread, so the busy flag
                // and the render request happen there.
                if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        // Get values from the codes / update Popup
        private void UpdateCode()
        {

            // The naming mode must be fixed before any column code is read, because SetPivotChoice
            // builds both choice lists either as plain headers or in the prefixed form, and every
            // lookup below compares against that form. These three codes are matched with
            // Contains, so each must be a whole list entry. When none is present, the prefixed
            // form is used.
            if (codes.Contains(raldaDex.Strings[6377]))
            {
                PivotColByName = false;
            }
            else if (codes.Contains(raldaDex.Strings[6716]))
            {
                PivotColByName = true;
            }
            else if (codes.Contains(raldaDex.Strings[6378]))
            {
                PivotColByName = true;
            }
            else
            {
                PivotColByName = false;
            }
            // Rebuilds PivotChoice and ValuesChoice from the current table's headers in the form
            // just chosen.
            SetPivotChoice(PivotColByName);
            Truncate = false;


            // Codes are applied in list order. A later code of a single-value kind overrides an
            // earlier one, while pivot column codes accumulate. Each value is the text after the
            // first '=': for "key=a=b" it is "a=b". A code with no '=' gets -1 from IndexOf, so
            // the whole code becomes the value.
            foreach (var code in codes)
            {
                // Null and empty entries are skipped, not treated as errors.
                if (string.IsNullOrEmpty(code)) continue;

                if (code.StartsWith(raldaDex.Strings[4872], StringComparison.OrdinalIgnoreCase))
                {
                    // Kept so that ApplyCurrentTableCode can write it back, both in the FUNCTION
                    // line and as its own code.
                    inputCode = code.Substring(code.IndexOf('=') + 1);
                }
                else if (code.StartsWith(raldaDex.Strings[6717], StringComparison.OrdinalIgnoreCase))
                {
                    // Adds one entry to the pivot column list. PivotColumns is not cleared before
                    // the loop, so the list grows by one entry for each such code.
                    string pivotValue = code.Substring(code.IndexOf('=') + 1);
                    bool ok = false;
                    if (PivotColByName)
                    {
                        // In name mode the value must equal a choice exactly. A name that matches
                        // no choice is still added as given, and StatusText reports it, so a
                        // missing column stays visible in the list.
                        for (int i = PivotChoice.Count - 1; i >= 0; i--)
                        {
                            if (PivotChoice[i] == pivotValue)
                            {
                                ok = true;
                                PivotColumns.Add(PivotChoice[i]);
                                break;
                            }
                        }
                        if (!ok)
                        {
                            PivotColumns.Add(pivotValue);
                            StatusText = raldaDex.Strings[6718] + pivotValue;
                        }
                    }
                    else
                    {
                        // In prefixed mode the code holds only the prefix, which is compared with
                        // the text before the first space of each choice: the choice "P (Qty)"
                        // matches the code value "P". An unmatched value is listed as "value (~)".
                        foreach (var value in PivotChoice)
                        {
                            if (pivotValue == (value.Split(' ', StringSplitOptions.None)[0]))
                            {
                                ok = true;
                                PivotColumns.Add(value);
                                break;
                            }
                        }
                        if (!ok)
                        {
                            string msg_value = "" + pivotValue + " (~)";
                            PivotColumns.Add(msg_value);
                            StatusText = raldaDex.Strings[6718] + pivotValue;
                        }
                    }
                }

                else if (code.StartsWith(raldaDex.Strings[6523], StringComparison.OrdinalIgnoreCase))
                {
                    IgnoreCase = true;
                }
                else if (code.StartsWith(raldaDex.Strings[6719], StringComparison.OrdinalIgnoreCase))
                {
                    // Selects the single pivot column with the same matching as above. An
                    // unmatched value is also appended to PivotChoice, so after this branch
                    // PivotCol always names an entry of PivotChoice.
                    string pivotValue = code.Substring(code.IndexOf('=') + 1);
                    bool ok = false;
                    if (PivotColByName)
                    {
                        for (int i = 0; i < PivotChoice.Count; i++)
                        {
                            if (pivotValue == PivotChoice[i])
                            {
                                ok = true;
                                PivotCol = PivotChoice[i];
                                break;
                            }
                        }
                        if (!ok)
                        {
                            PivotChoice.Add(pivotValue);
                            PivotCol = pivotValue;
                        }
                    }
                    else
                    {
                        foreach (var value in PivotChoice)
                        {
                            if (pivotValue == (value.Split(' ', StringSplitOptions.None)[0]))
                            {
                                ok = true;
                                PivotCol = value;
                                break;
                            }
                        }
                        if (!ok)
                        {
                            string msg_value = pivotValue + " (~)";
                            PivotChoice.Add(msg_value);
                            PivotCol = msg_value;
                        }
                    }
                }
                else if (code.StartsWith(raldaDex.Strings[6720], StringComparison.OrdinalIgnoreCase))
                {
                    RemoveEmpty = true;
                }
                else if (code.StartsWith(raldaDex.Strings[6721], StringComparison.OrdinalIgnoreCase))
                {
                    FillNA = true;
                }
                else if (code.StartsWith(raldaDex.Strings[6722], StringComparison.OrdinalIgnoreCase))
                {
                    Truncate = true;
                }
                else if (code.StartsWith(raldaDex.Strings[6723], StringComparison.OrdinalIgnoreCase))
                {
                    // Same matching as the pivot column code, but against ValuesChoice and
                    // ValuesCol; an unmatched value is appended to ValuesChoice.
                    string valuesValue = code.Substring(code.IndexOf('=') + 1);
                    bool ok = false;
                    if (PivotColByName)
                    {
                        for (int i = 0; i < ValuesChoice.Count; i++)
                        {
                            if (valuesValue == ValuesChoice[i])
                            {
                                ok = true;
                                ValuesCol = ValuesChoice[i];
                                break;
                            }
                        }
                        if (!ok)
                        {
                            ValuesChoice.Add(valuesValue);
                            ValuesCol = valuesValue;
                        }
                    }
                    else
                    {
                        foreach (var value in ValuesChoice)
                        {
                            if (valuesValue == (value.Split(' ', StringSplitOptions.None)[0]))
                            {
                                ok = true;
                                ValuesCol = value;
                                break;
                            }
                        }
                        if (!ok)
                        {
                            string msg_value = valuesValue + " (~)";
                            ValuesChoice.Add(msg_value);
                            ValuesCol = msg_value;
                        }
                    }
                }
                else if (code.StartsWith(raldaDex.Strings[4887], StringComparison.OrdinalIgnoreCase))
                {
                    // SetAggregations first fills AggregationChoice for the current ValuesCol and
                    // sets that column's default aggregation, and the parsed value then replaces
                    // that default. If the values code has not been read yet, ValuesCol is null
                    // and the choice list stays as it was; ApplyCurrentTableCode writes the values
                    // code earlier for this reason.
                    SetAggregations();
                    string aggregation = code.Substring(code.IndexOf('=') + 1);
                    Aggregation = aggregation;
                }
                else if (code.StartsWith(raldaDex.Strings[6724], StringComparison.OrdinalIgnoreCase))
                {
                    string format = code.Substring(code.IndexOf('=') + 1);
                    DateFormat = format;
                }
                else if (code.StartsWith(raldaDex.Strings[6725], StringComparison.OrdinalIgnoreCase))
                {
                    // The CustomDateFormat setter also sets DateFormat to raldaDex.Strings[779]
                    // for a non-empty value. This matches ApplyCurrentTableCode, which writes this
                    // code only when DateFormat has that value.
                    string customFormat = code.Substring(code.IndexOf('=') + 1);
                    CustomDateFormat = customFormat;
                }
                else if (code.StartsWith(raldaDex.Strings[6726], StringComparison.OrdinalIgnoreCase))
                {
                    DateFillIn = true;
                }
                else if (code.StartsWith(raldaDex.Strings[6727], StringComparison.OrdinalIgnoreCase))
                {
                    string rest = code.Substring(code.IndexOf('=') + 1);
                    DateFillInValue = rest;
                }
                else if (code.StartsWith(raldaDex.Strings[6728], StringComparison.OrdinalIgnoreCase))
                {
                    // Plain option codes carry no value; only the option string is set.
                    DateStartOption = raldaDex.Strings[6729];
                }
                else if (code.StartsWith(raldaDex.Strings[6730], StringComparison.OrdinalIgnoreCase))
                {
                    // Fixed start. The option is set first. A value of ten characters with '-' at
                    // index 4 is parsed as yyyy-MM-dd into DateStartCalendar; any other text, or a
                    // ten-character value that fails to parse, is kept in DateStartString. Both
                    // setters also set DateStartOption to this same option.
                    DateStartOption = raldaDex.Strings[6731];

                    string rest = code.Substring(code.IndexOf('=') + 1);
                    if (rest.Length == 10 && rest.IndexOf('-') == 4)
                    {
                        try
                        {
                            var date = DateTime.ParseExact(rest, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                            DateStartCalendar = date;
                        }
                        catch
                        {
                            DateStartString = rest;
                        }
                    }
                    else
                    {
                        DateStartString = rest;
                    }
                }
                else if (code.StartsWith(raldaDex.Strings[6732], StringComparison.OrdinalIgnoreCase))
                {
                    // Assigning either duration option goes through the DateStartOption setter,
                    // which rebuilds DateStartPeriodChoice for that kind of period.
                    DateStartOption = raldaDex.Strings[6435];
                }
                else if (code.StartsWith(raldaDex.Strings[6733], StringComparison.OrdinalIgnoreCase))
                {
                    DateStartOption = raldaDex.Strings[6734];
                }
                else if (code.StartsWith(raldaDex.Strings[4898], StringComparison.OrdinalIgnoreCase))
                {
                    string rest = code.Substring(code.IndexOf('=') + 1);
                    DateStartValue = rest;
                }
                else if (code.StartsWith(raldaDex.Strings[6735], StringComparison.OrdinalIgnoreCase))
                {
                    string rest = code.Substring(code.IndexOf('=') + 1);
                    // Read after the option code in the order ApplyCurrentTableCode writes, so
                    // this value replaces the period left by the option's period rebuild.
                    DateStartPeriod = rest;
                }
                else if (code.StartsWith(raldaDex.Strings[6736], StringComparison.OrdinalIgnoreCase))
                {
                    DateEndOption = raldaDex.Strings[6737];
                }
                else if (code.StartsWith(raldaDex.Strings[6738], StringComparison.OrdinalIgnoreCase))
                {
                    // Same parsing as the fixed start value, stored in DateEndCalendar or
                    // DateEndString.
                    DateEndOption = raldaDex.Strings[6731];
                    string rest = code.Substring(code.IndexOf('=') + 1);
                    if (rest.Length == 10 && rest.IndexOf('-') == 4)
                    {
                        try
                        {
                            var date = DateTime.ParseExact(rest, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                            DateEndCalendar = date;
                        }
                        catch
                        {
                            DateEndString = rest;
                        }
                    }
                    else
                    {
                        DateEndString = rest;
                    }
                }
                else if (code.StartsWith(raldaDex.Strings[6739], StringComparison.OrdinalIgnoreCase))
                {
                    // The DateEndPeriod setter also sets DateEndOption to this option for a
                    // non-null value.
                    DateEndOption = raldaDex.Strings[6740];
                    string rest = code.Substring(code.IndexOf('=') + 1);
                    DateEndPeriod = rest;
                }
            }
            // After parsing, codes holds an empty list until a successful ApplyCurrentTableCode
            // fills it again.
            codes = new List<string>();
        }

        // Build the codes from the popup values
        private async Task<bool> ApplyCurrentTableCode()
        {
            // Validation failures return false with a message in StatusText and leave this.codes
            // unchanged; only a complete build replaces this.codes and returns true.
            StatusText = description;

            // Local list that shadows the codes field; it is published to the field only at the
            // end.
            List<string> codes = new List<string>();

            // A pivot or values column whose text before the first space is "~" is refused. In
            // name mode SetPivotChoice gives an empty header the choice "~", so a column without a
            // header cannot be chosen.
            if (PivotCol == null || PivotCol?.Split(' ', StringSplitOptions.None)[0] == "~")
            {
                StatusText = raldaDex.Strings[6741] + PivotCol;
                return false;
            }

            if (ValuesCol == null || ValuesCol?.Split(' ', StringSplitOptions.None)[0] == "~")
            {
                StatusText = raldaDex.Strings[6741] + ValuesCol;
                return false;
            }

            if (Aggregation == null)
            {
                StatusText = raldaDex.Strings[6742];
                return false;
            }

            // The pivot column list is read from the list box when one is bound, so removals made
            // there are included.
            List<string> pivotByNames = await PivotByName();

            // Name mode writes the full choice text, while prefixed mode writes only the text
            // before the first space: "P (Region)" becomes "P". UpdateCode reads each form back
            // with the matching comparison, so the mode flag written here must agree with the form
            // of the values that follow it.
            if (PivotColByName)
            {
                // With an inputCode, the FUNCTION line names it and it is repeated as its own code
                // so the next UpdateCode restores it. Without one, the FUNCTION line names the
                // pivot column.
                if (!string.IsNullOrEmpty(inputCode))
                {
                    codes.Add("FUNCTION " + raldaDex.Strings[6743] + inputCode);
                    codes.Add(raldaDex.Strings[4872] + inputCode);
                }
                else
                {
                    codes.Add("FUNCTION " + raldaDex.Strings[6744] + PivotCol);
                }


                codes.Add(raldaDex.Strings[6716]);

                for (int i = 0; i < pivotByNames.Count; i++)
                {
                    codes.Add(raldaDex.Strings[6717] + pivotByNames[i]);
                }

                codes.Add(raldaDex.Strings[6719] + PivotCol);
                codes.Add(raldaDex.Strings[6723] + ValuesCol);

            }
            else
            {
                if (!string.IsNullOrEmpty(inputCode))
                {
                    codes.Add("FUNCTION " + raldaDex.Strings[6743] + inputCode);
                    codes.Add(raldaDex.Strings[4872] + inputCode);
                }
                else
                {
                    codes.Add("FUNCTION " + raldaDex.Strings[6744] + PivotCol?.Split(' ', StringSplitOptions.None)[0]);
                }

                codes.Add(raldaDex.Strings[6377]);
                for (int i = 0; i < pivotByNames.Count; i++)
                {
                    codes.Add(raldaDex.Strings[6717] + pivotByNames[i].Split(' ', StringSplitOptions.None)[0]);
                }
                codes.Add(raldaDex.Strings[6719] + PivotCol?.Split(' ', StringSplitOptions.None)[0]);
                codes.Add(raldaDex.Strings[6723] + ValuesCol?.Split(' ', StringSplitOptions.None)[0]);
            }

            // Written after the values code, so UpdateCode knows the values column when it reaches
            // this code.
            codes.Add(raldaDex.Strings[4887] + Aggregation);

            if (IgnoreCase)
            {
                codes.Add(raldaDex.Strings[6523]);
            }

            if (RemoveEmpty)
            {
                codes.Add(raldaDex.Strings[6720]);
            }
            if (FillNA)
            {
                codes.Add(raldaDex.Strings[6721]);
            }
            if (Truncate)
            {
                codes.Add(raldaDex.Strings[6722]);
            }

            // The date format is written every time, even without date options; the custom format
            // follows only when DateFormat is raldaDex.Strings[779].
            codes.Add(raldaDex.Strings[6724] + DateFormat);

            if (DateFormat == raldaDex.Strings[779])
            {
                codes.Add(raldaDex.Strings[6725] + CustomDateFormat);
            }

            // Start and end settings are written only while fill-in is on; with it off they are
            // left out of the codes even if they were set in the popup.
            if (DateFillIn)
            {
                codes.Add(raldaDex.Strings[6726]);
                codes.Add(raldaDex.Strings[6727] + DateFillInValue);

                if (DateStartOption == raldaDex.Strings[6729])
                {
                    codes.Add(raldaDex.Strings[6728]);
                }
                else if (DateStartOption == raldaDex.Strings[6731])
                {
                    // Typed start text takes precedence; otherwise the calendar date is written as
                    // yyyy-MM-dd, the form UpdateCode parses back. A null calendar date writes the
                    // bare prefix.
                    if (string.IsNullOrEmpty(DateStartString))
                    {
                        codes.Add(raldaDex.Strings[6730] + DateStartCalendar?.ToString("yyyy-MM-dd"));
                    }
                    else
                    {
                        codes.Add(raldaDex.Strings[6730] + DateStartString);
                    }
                }
                else if (DateStartOption == raldaDex.Strings[6435])
                {
                    codes.Add(raldaDex.Strings[6732]);
                    codes.Add(raldaDex.Strings[4898] + DateStartValue);
                    codes.Add(raldaDex.Strings[6735] + DateStartPeriod);
                }
                else if (DateStartOption == raldaDex.Strings[6734])
                {
                    codes.Add(raldaDex.Strings[6733]);
                    codes.Add(raldaDex.Strings[4898] + DateStartValue);
                    codes.Add(raldaDex.Strings[6735] + DateStartPeriod);
                }

                if (DateEndOption == raldaDex.Strings[6737])
                {
                    codes.Add(raldaDex.Strings[6736]);
                }
                else if (DateEndOption == raldaDex.Strings[6731])
                {
                    // Same rule as the start: non-empty typed text wins over the calendar date.
                    if (string.IsNullOrEmpty(DateEndString))
                    {
                        codes.Add(raldaDex.Strings[6738] + DateEndCalendar?.ToString("yyyy-MM-dd"));
                    }
                    else
                    {
                        codes.Add(raldaDex.Strings[6738] + DateEndString);
                    }
                }
                else if (DateEndOption == raldaDex.Strings[6740])
                {
                    codes.Add(raldaDex.Strings[6739] + DateEndPeriod);
                }
            }
            // Closing code, added after all options as the last entry.
            codes.Add(raldaDex.Strings[1250]);

            this.codes = codes;
            return true;

        }

        /// <summary>
        /// Dispatches the popup buttons by tag. Cancel closes at once, even while busy. Any other
        /// tag is ignored while IsBusy is set; otherwise it runs inside a BusyScope on the popup's
        /// busyState, with errors shown in StatusText and IsBusy cleared in finally.
        /// </summary>
        private async Task ActionHit(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                await thispopup.ClosePopup();
                return;
            }

            if (IsBusy) return;

            StatusText = description;
            IsBusy = true;
            // Requests a render and then waits 50 ms before starting the work, giving the busy
            // state a chance to be drawn first.
            await InvokeAsync(StateHasChanged);

            await Task.Delay(50);

            if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;

            try
            {
                using (new BusyScope(thispopup.busyState))
                {
                    string action = tag as string;

                    if (action.Equals("Help"))
                    {
                        string fn = raldaDex.Strings[6745];
                        // Opens the help page named by raldaDex.Strings[6745] followed by
                        // raldaDex.HelpUrlSuffix.
                        raldaDex.OpenUrl("https://help.priritia.com/function/" + fn + raldaDex.HelpUrlSuffix);
                    }
                    else if (action.Equals(raldaDex.Strings[6663]))
                    {
                        // With no selection nothing is removed. The return still passes through
                        // finally, so IsBusy is cleared.
                        if (SelectedPivotColumns == null) return;

                        // Removes the selected entries from the list box, then copies the list
                        // box's remaining items back into PivotColumns so the two hold the same
                        // entries.
                        List<string> selectedItems = SelectedPivotColumns.ToList();
                        await _listBox.RemoveItemAsync(selectedItems, null);
                        List<string> _codes = await PivotByName();
                        if (_codes != null)
                        {
                            PivotColumns.Clear();
                            foreach (string name in _codes)
                            {
                                PivotColumns.Add(name);
                            }
                        }
                    }
                    else if (action.Equals(raldaDex.Strings[6746]))
                    {
                        // Resets the pivot column list to every entry of PivotChoice.
                        PivotColumns.Clear();
                        foreach (string name in PivotChoice)
                        {
                            PivotColumns.Add(name);
                        }
                    }
                    else if (action.Equals(raldaDex.Strings[6268]))
                    {
                        string fn = raldaDex.Strings[6269];
                        raldaDex.OpenUrl("https://help.priritia.com/function/" + fn + raldaDex.HelpUrlSuffix);
                    }
                    else if (action.Equals("OK"))
                    {
                        // On a successful build the new codes go to the popup before it closes. On
                        // failure the popup stays open with the reason in StatusText.
                        if (await ApplyCurrentTableCode())
                        {
                            thispopup.NewCodes = codes;
                            await thispopup.ClosePopup();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (StatusText != null)
                {
                    StatusText = "!Exception " + e?.Message;
                }
            }
            finally
            {
                if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        // Set initial values of popup
        private void DefaultCode()
        {
            // A pivot without stored codes starts in name mode. columnTypes keys are used as
            // positions in PivotChoice and ValuesChoice, which SetPivotChoice built from the
            // header keys in ascending order, so the keys are expected to run 0, 1, 2 with one
            // header per key.
            PivotColByName = true;
            SetPivotChoice(PivotColByName);

            aeTable table = thispopup.dataSource.tables_ok["ᴁ Current Table"];
            SortedDictionary<int, int> columnTypes = table.columnTypes;

            foreach (int key in columnTypes.Keys)
            {
                // The first column of type 2 in key order becomes the values column and the first
                // of type 3 the pivot column; the null checks pass over later columns of those
                // types.
                if (columnTypes[key] == 2 && ValuesCol == null)
                {
                    ValuesCol = ValuesChoice[key];
                }
                if (columnTypes[key] == 3 && PivotCol == null)
                {
                    PivotCol = PivotChoice[key];
                }
            }
            // Every column that is not of type 2 and is not the pivot column is listed as a pivot
            // column. Example: types {0:3, 1:1, 2:2} give PivotCol = choice 0, ValuesCol = choice
            // 2 and PivotColumns = [choice 1].
            foreach (int key in columnTypes.Keys)
            {
                if (columnTypes[key] != 2 && PivotCol != PivotChoice[key])
                {
                    PivotColumns.Add(PivotChoice[key]);
                }
            }
            // With no type 3 column, the first choice becomes the pivot column. PivotColumns was
            // filled while PivotCol was still null, so that column also appears in the list.
            if (PivotCol == null && PivotChoice.Count > 0)
            {
                PivotCol = PivotChoice[0];
            }
            // Called last, once ValuesCol is known; with no type 2 column ValuesCol is null and
            // the aggregation list is not filled.
            SetAggregations();
        }

        // Update PopUp
        private void SetPivotChoice(bool set)
        {
            // Both lists are rebuilt from scratch with the same entries, one per header in
            // ascending key order. An empty header becomes "~". With set false, each entry becomes
            // the IndexToLetters result, a space and the header in parentheses: header "Qty" with
            // prefix P gives "P (Qty)".
            PivotChoice.Clear();
            ValuesChoice.Clear();

            SortedDictionary<int, string> table1head = thispopup.dataSource.tables_ok["ᴁ Current Table"].headers;

            foreach (int key in table1head.Keys)
            {
                string value = table1head[key];
                if (string.IsNullOrEmpty(value)) value = "~";

                if (!set) value = raldaDex.IndexToLetters(key) + " (" + value + ")";

                PivotChoice.Add(value);
                ValuesChoice.Add(value);
            }
        }

        // Update PopUp
        private void SetAggregations()
        {
            // Does nothing while ValuesCol is null.
            if (ValuesCol != null)
            {
                int valuesColumn = -1;
                aeTable table = thispopup.dataSource.tables_ok["ᴁ Current Table"];
                SortedDictionary<int, int> columnTypes = table.columnTypes;
                SortedDictionary<int, string> headers = table.headers;

                // Finds the header key whose displayed form equals ValuesCol: the plain header in
                // name mode and the prefixed form otherwise, with "~" for empty headers as in
                // SetPivotChoice. The first match wins, so among duplicate names in name mode the
                // lowest key is used.
                foreach (int key in headers.Keys)
                {
                    string header = headers[key];
                    if (string.IsNullOrEmpty(header)) header = "~";

                    string letterHeader = raldaDex.IndexToLetters(key) + " (" + header + ")";
                    if (PivotColByName)
                    {
                        if (ValuesCol != header) continue;
                        valuesColumn = key;
                        break;
                    }
                    if (ValuesCol == letterHeader)
                    {
                        valuesColumn = key;
                        break;
                    }
                }

                // When no column matches, AggregationChoice and Aggregation keep their previous
                // contents.
                if (valuesColumn < 0) return;

                // The list is cleared before the type check, so a matched column without a
                // columnTypes entry leaves an empty list and Aggregation unchanged.
                AggregationChoice.Clear();
                if (columnTypes.ContainsKey(valuesColumn))
                {
                    // Column types 1, 2 and 3 each get their own fixed list and default, and any
                    // other type gets the combined list. Assigning Aggregation here replaces the
                    // previous choice every time the values column is picked again.
                    if (columnTypes[valuesColumn] == 1)
                    {
                        foreach (string value in new string[] { raldaDex.Strings[6532], raldaDex.Strings[436], raldaDex.Strings[439], raldaDex.Strings[443], raldaDex.Strings[442], raldaDex.Strings[447], raldaDex.Strings[448] })
                        {
                            AggregationChoice.Add(value);
                        }
                        Aggregation = raldaDex.Strings[436];
                    }
                    else if (columnTypes[valuesColumn] == 2)
                    {
                        foreach (string value in new string[] { raldaDex.Strings[437], raldaDex.Strings[440], raldaDex.Strings[435], raldaDex.Strings[438], raldaDex.Strings[444], raldaDex.Strings[445], raldaDex.Strings[450], raldaDex.Strings[449], raldaDex.Strings[451], raldaDex.Strings[452], raldaDex.Strings[453], raldaDex.Strings[447], raldaDex.Strings[448] })
                        {
                            AggregationChoice.Add(value);
                        }
                        Aggregation = raldaDex.Strings[444];
                    }
                    else if (columnTypes[valuesColumn] == 3)
                    {
                        foreach (string value in new string[] { raldaDex.Strings[436], raldaDex.Strings[439], raldaDex.Strings[454], raldaDex.Strings[455], raldaDex.Strings[447], raldaDex.Strings[448] })
                        {
                            AggregationChoice.Add(value);
                        }
                        Aggregation = raldaDex.Strings[436];
                    }
                    else
                    {
                        foreach (string value in new string[] { raldaDex.Strings[6532], raldaDex.Strings[436], raldaDex.Strings[439], raldaDex.Strings[443], raldaDex.Strings[442], raldaDex.Strings[447], raldaDex.Strings[448], raldaDex.Strings[435], raldaDex.Strings[438], raldaDex.Strings[444], raldaDex.Strings[445], raldaDex.Strings[450], raldaDex.Strings[449], raldaDex.Strings[451], raldaDex.Strings[452], raldaDex.Strings[453], raldaDex.Strings[454], raldaDex.Strings[455] })
                        {
                            AggregationChoice.Add(value);
                        }
                        Aggregation = raldaDex.Strings[436];
                    }
                }
            }
        }

        // Update Popup
        private void SetDateStartRollingPeriods()
        {
            // Acts only when the start option is raldaDex.Strings[6435]. The current period is
            // saved first and restored after the list is rebuilt.
            if (DateStartOption == raldaDex.Strings[6435])
            {
                string period = DateStartPeriod;
                DateStartPeriodChoice.Clear();
                // This list leaves out raldaDex.Strings[6747], so a saved period equal to it is
                // replaced by raldaDex.Strings[468]. Any other saved period is restored as it was,
                // whether or not the new list contains it.
                foreach (string value in new string[] { raldaDex.Strings[467], raldaDex.Strings[468], raldaDex.Strings[470], raldaDex.Strings[471], raldaDex.Strings[472] })
                {
                    DateStartPeriodChoice.Add(value);
                }
                if (period == raldaDex.Strings[6747])
                {
                    DateStartPeriod = raldaDex.Strings[468];
                    return;
                }
                DateStartPeriod = period;
            }

        }

        // Update Popup
        private void SetDateStartCalendarPeriods()
        {
            // Rebuilds the full period list, including raldaDex.Strings[6747], and restores the
            // previous period unchanged.
            if (DateStartOption == raldaDex.Strings[6734])
            {
                string period = DateStartPeriod;
                DateStartPeriodChoice.Clear();
                foreach (string value in new string[] { raldaDex.Strings[467], raldaDex.Strings[468], raldaDex.Strings[6747], raldaDex.Strings[470], raldaDex.Strings[471], raldaDex.Strings[472] })
                {
                    DateStartPeriodChoice.Add(value);
                }
                DateStartPeriod = period;
            }

        }

        /// <summary>
        /// One style for the default description, one for the exact waiting text, and one for
        /// anything else, including "!Exception" messages.
        /// </summary>
        public string StatusStyle
        {
            get
            {
                if (StatusText == description)
                {
                    return raldaDex.Strings[4806];
                }
                if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.Strings[4807];
                }
                return raldaDex.Strings[4808];
            }
        }

        /// <summary>
        /// Switches the naming mode and converts every current selection to the new form, so
        /// PivotCol, ValuesCol and the pivot column list still refer to the same columns. The mode
        /// is written to the field directly. Headers are read by position 0 to Count - 1, so the
        /// header keys are expected to run consecutively from 0.
        /// </summary>
        private async Task ActionPivotByName(ChangeEventArgs args)
        {
            if (IsBusy)
                return;

            if (args == null)
                return;

            StatusText = description;

            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                // A value that is not a bool throws here and is reported in StatusText.
                _pivotColByName = (bool)args.Value;

                using (new BusyScope(thispopup.busyState))
                {
                    List<string> choices = new List<string>();
                    string valuesCol = ValuesCol;
                    string pivotCol = PivotCol;
                    // Works on copies, so the bound collections are replaced only at the end.
                    List<string> keepColumns = PivotColumns.ToList();
                    SortedDictionary<int, string> _succ_head_back0 = thispopup.dataSource.tables_ok["ᴁ Current Table"].headers;

                    if (_pivotColByName)
                    {
                        // To name mode: a kept entry that starts with IndexToLetters(i) and a
                        // space is replaced by the raw header at i. The trailing space stops one
                        // prefix from matching a longer prefix that begins with it.
                        for (int val3 = 0; val3 < keepColumns.Count; val3++)
                        {
                            for (int i = 0; i < _succ_head_back0.Count; i++)
                            {
                                if (keepColumns[val3].StartsWith(raldaDex.IndexToLetters(i) + " "))
                                {
                                    keepColumns[val3] = _succ_head_back0[i];
                                    break;
                                }
                            }
                        }
                        // Name-mode choices use the header, or the IndexToLetters result alone
                        // when the header is empty; pivotCol and valuesCol are converted with the
                        // same prefix test.
                        for (int val3 = 0; val3 < _succ_head_back0.Count; val3++)
                        {
                            string value = _succ_head_back0[val3];
                            if (string.IsNullOrEmpty(value)) value = raldaDex.IndexToLetters(val3);
                            choices.Add(value);
                            if (pivotCol.StartsWith(raldaDex.IndexToLetters(val3) + " ")) pivotCol = value;
                            if (valuesCol != null && valuesCol.StartsWith(raldaDex.IndexToLetters(val3) + " "))
                            {
                                valuesCol = value;
                            }
                        }
                    }
                    else
                    {
                        // To prefixed mode: a kept entry equal to a raw header becomes the prefix,
                        // a space and the header in parentheses, with the prefix alone standing in
                        // for an empty header.
                        for (int val3 = 0; val3 < keepColumns.Count; val3++)
                        {
                            for (int i = 0; i < _succ_head_back0.Count; i++)
                            {
                                string value = _succ_head_back0[i];

                                if (string.IsNullOrEmpty(value)) value = raldaDex.IndexToLetters(i);

                                if (keepColumns[val3] == _succ_head_back0[i])
                                {
                                    string value2 = raldaDex.IndexToLetters(i) + " (" + value + ")";
                                    keepColumns[val3] = value2;
                                    break;
                                }
                            }
                        }
                        for (int val3 = 0; val3 < _succ_head_back0.Count; val3++)
                        {
                            string value = _succ_head_back0[val3];

                            if (string.IsNullOrEmpty(value)) value = raldaDex.IndexToLetters(val3);

                            string value2 = raldaDex.IndexToLetters(val3) + " (" + value + ")";
                            choices.Add(value2);
                            if (pivotCol == _succ_head_back0[val3]) pivotCol = value2;
                            if (valuesCol != null && valuesCol == _succ_head_back0[val3])
                            {
                                valuesCol = value2;
                            }
                        }
                    }
                    // Both choice lists receive the same entries, and each selection is assigned
                    // after its list is refilled.
                    PivotChoice.Clear();
                    foreach (string name in choices)
                    {
                        PivotChoice.Add(name);
                    }
                    PivotCol = pivotCol;
                    ValuesChoice.Clear();
                    foreach (string name in choices)
                    {
                        ValuesChoice.Add(name);
                    }
                    ValuesCol = valuesCol;
                    PivotColumns.Clear();
                    foreach (string name in keepColumns)
                    {
                        PivotColumns.Add(name);
                    }
                }
            }
            catch (Exception e)
            {
                if (StatusText != null)
                {
                    StatusText = "!Exception " + e?.Message;
                }
            }
            finally
            {
                if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Returns the pivot column list as shown: the list box's data list when the list box is
        /// bound, an empty list if that data list is null, and otherwise a copy of PivotColumns.
        /// The result is always a new list, so callers can clear PivotColumns while iterating it.
        /// </summary>
        private async Task<List<string>> PivotByName()
        {
            if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;

            List<string> _codes = PivotColumns.ToList();

            if (_listBox != null)
            {
                IEnumerable<string> _itemsInListBox = _listBox.GetDataList();

                if (_itemsInListBox == null)
                {
                    _codes = new List<string>();
                }
                else
                {

                    _codes = _itemsInListBox.ToList();
                }
            }
            return _codes;
        }

        /// <summary>
        /// Stores the picked pivot column directly in the field, then sets DateOptions to whether
        /// that column is of type 3. Matching uses the same display forms as SetAggregations, and
        /// when nothing matches DateOptions keeps its value.
        /// </summary>
        private async Task OnPivotColSelect(SelectEventArgs<string> args)
        {
            if (IsBusy || args == null)
                return;

            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                _pivotCol = args?.ItemData;
                using (new BusyScope(thispopup.busyState))
                {
                    aeTable table = thispopup.dataSource.tables_ok["ᴁ Current Table"];
                    SortedDictionary<int, int> columnTypes = table.columnTypes;
                    SortedDictionary<int, string> headers = table.headers;

                    foreach (int key in headers.Keys)
                    {
                        string header = headers[key];
                        if (string.IsNullOrEmpty(header)) header = "~";

                        string letterHeader = raldaDex.IndexToLetters(key) + " (" + header + ")";
                        if (PivotColByName)
                        {
                            if (_pivotCol != header) continue;
                            DateOptions = columnTypes[key] == 3;
                            break;
                        }
                        if (_pivotCol == letterHeader)
                        {
                            DateOptions = columnTypes[key] == 3;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (StatusText != null)
                {
                    StatusText = "!Exception " + e?.Message;
                }
            }
            finally
            {
                if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Stores the picked values column, then SetAggregations rebuilds AggregationChoice and
        /// resets Aggregation to the default for that column's type.
        /// </summary>
        private async Task OnValuesColSelect(SelectEventArgs<string> args)
        {
            if (IsBusy || args == null)
                return;

            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                _valuesCol = args?.ItemData;
                using (new BusyScope(thispopup.busyState))
                {
                    SetAggregations();
                }
            }
            catch (Exception e)
            {
                if (StatusText != null)
                {
                    StatusText = "!Exception " + e?.Message;
                }
            }
            finally
            {
                if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        #region Properties


        /// <summary>
        /// True keeps plain header names in the choice lists and codes; false keeps the prefixed
        /// form. The setter raises no notification.
        /// </summary>
        private bool _pivotColByName = true;
        public bool PivotColByName
        {
            get
            {
                return _pivotColByName;
            }
            set
            {
                if (_pivotColByName != value)
                {
                    _pivotColByName = value;
                }
            }
        }

        /// <summary>
        /// Entries of the pivot column list, in the current naming form; PivotByName and the remove
        /// action copy the list box contents back into it.
        /// </summary>
        public ObservableCollection<string> PivotColumns { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Entries are in the current naming form; the lookups in UpdateCode, SetAggregations and
        /// OnPivotColSelect compare against that form.
        /// </summary>
        public ObservableCollection<string> PivotChoice { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Built with the same entries as PivotChoice; UpdateCode may append an unmatched values
        /// column to it.
        /// </summary>
        public ObservableCollection<string> ValuesChoice { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Filled only by SetAggregations, from a fixed list that depends on the values column's
        /// type.
        /// </summary>
        public ObservableCollection<string> AggregationChoice { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Entries selected in the list box; the remove action reads it, and null means there is
        /// nothing to remove.
        /// </summary>
        private string[] _selectedPivotColumns;
        public string[] SelectedPivotColumns
        {
            get
            {
                return _selectedPivotColumns;
            }
            set
            {
                if (_selectedPivotColumns != value)
                {
                    _selectedPivotColumns = value;
                }
            }
        }

        /// <summary>
        /// Held in the current naming form; ApplyCurrentTableCode refuses null or a value whose
        /// text before the first space is "~".
        /// </summary>
        private string _pivotCol;
        public string PivotCol
        {
            get
            {
                return _pivotCol;
            }
            set
            {
                if (_pivotCol != value)
                {
                    _pivotCol = value;
                }
            }
        }

        private bool _ignoreCase = false;
        public bool IgnoreCase
        {
            get
            {
                return _ignoreCase;
            }
            set
            {
                if (_ignoreCase != value)
                {
                    _ignoreCase = value;
                }
            }
        }

        private bool _removeEmpty = false;
        public bool RemoveEmpty
        {
            get
            {
                return _removeEmpty;
            }
            set
            {
                if (_removeEmpty != value)
                {
                    _removeEmpty = value;
                }
            }
        }

        /// <summary>
        /// SetAggregations locates the values column from this value, and it is checked against the
        /// same rules as PivotCol.
        /// </summary>
        private string _valuesCol;
        public string ValuesCol
        {
            get
            {
                return _valuesCol;
            }
            set
            {
                if (_valuesCol != value)
                {
                    _valuesCol = value;
                }
            }
        }

        /// <summary>
        /// A null value blocks OK in ApplyCurrentTableCode.
        /// </summary>
        private string _aggregation;
        public string Aggregation
        {
            get
            {
                return _aggregation;
            }
            set
            {
                if (_aggregation == value)
                    return;
                _aggregation = value;
            }
        }

        private bool _fillNA = false;
        public bool FillNA
        {
            get
            {
                return _fillNA;
            }
            set
            {
                if (_fillNA != value)
                {
                    _fillNA = value;
                }
            }
        }
        /// <summary>
        /// Truncation starts on, unlike the other options; UpdateCode turns it off first and sets
        /// it true only when the truncate code is present.
        /// </summary>
        private bool _truncate = true;
        public bool Truncate
        {
            get
            {
                return _truncate;
            }
            set
            {
                if (_truncate != value)
                {
                    _truncate = value;
                }
            }
        }

        /// <summary>
        /// Offered date formats; only the last entry, raldaDex.Strings[779], makes
        /// ApplyCurrentTableCode also write CustomDateFormat.
        /// </summary>
        public ObservableCollection<string> DateFormatChoice { get; set; } = new ObservableCollection<string>
        { "yyyy-MM-dd", raldaDex.Strings[6748], raldaDex.Strings[6749], raldaDex.Strings[6750], raldaDex.Strings[6751], raldaDex.Strings[6752], raldaDex.Strings[6753], raldaDex.Strings[6754], raldaDex.Strings[64], raldaDex.Strings[779] };

        /// <summary>
        /// Default format; ApplyCurrentTableCode writes the date format on every successful build.
        /// </summary>
        private string _dateFormat = "yyyy-MM-dd";
        public string DateFormat
        {
            get
            {
                return _dateFormat;
            }
            set
            {
                if (_dateFormat != value)
                {
                    _dateFormat = value;
                }
            }
        }

        private string _customDateFormat;
        public string CustomDateFormat
        {
            get
            {
                return _customDateFormat;
            }
            set
            {
                if (_customDateFormat != value)
                {
                    _customDateFormat = value;
                    if (!string.IsNullOrEmpty(value) && DateFormat != raldaDex.Strings[779])
                    {
                        DateFormat = raldaDex.Strings[779];
                    }
                }
            }
        }

        public ObservableCollection<string> DateFillInChoice { get; set; } = new ObservableCollection<string>
        { raldaDex.Strings[465], raldaDex.Strings[466], raldaDex.Strings[467], raldaDex.Strings[468], raldaDex.Strings[470], raldaDex.Strings[471], raldaDex.Strings[472] };

        /// <summary>
        /// Starts at the first entry of the plain periods shared with the period lists.
        /// </summary>
        private string _dateFillInValue = raldaDex.Strings[467];
        public string DateFillInValue
        {
            get
            {
                return _dateFillInValue;
            }
            set
            {
                if (_dateFillInValue != value)
                {
                    _dateFillInValue = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The field is set before either helper runs, because both helpers check DateStartOption
        /// before doing anything. Any other option leaves DateStartPeriodChoice as it is.
        /// </summary>
        private string _dateStartOption = raldaDex.Strings[6729];
        public string DateStartOption
        {
            get
            {
                return _dateStartOption;
            }
            set
            {
                if (_dateStartOption != value)
                {
                    _dateStartOption = value;
                    if (value == raldaDex.Strings[6435])
                    {
                        SetDateStartRollingPeriods();
                        return;
                    }
                    if (value == raldaDex.Strings[6734])
                    {
                        SetDateStartCalendarPeriods();
                    }
                }
            }
        }

        /// <summary>
        /// True for the two options under which ApplyCurrentTableCode writes DateStartValue and
        /// DateStartPeriod.
        /// </summary>
        public bool DateStartIsDuration
        {
            get
            {
                return _dateStartOption == raldaDex.Strings[6435] || _dateStartOption == raldaDex.Strings[6734];
            }
        }

        /// <summary>
        /// Set by OnPivotColSelect; the setter notifies on every assignment.
        /// </summary>
        private bool _dateOptions = false;
        public bool DateOptions
        {
            get
            {
                return _dateOptions;
            }
            set
            {
                _dateOptions = value;
                OnPropertyChanged(nameof(DateOptions));
            }
        }

        /// <summary>
        /// Defaults to today. A change switches DateStartOption to raldaDex.Strings[6731];
        /// ApplyCurrentTableCode writes this date under that option only while DateStartString is
        /// empty.
        /// </summary>
        private DateTime? _dateStartCalendar = DateTime.Today;
        public DateTime? DateStartCalendar
        {
            get
            {
                return _dateStartCalendar;
            }
            set
            {
                if (_dateStartCalendar != value)
                {
                    _dateStartCalendar = value;
                    OnPropertyChanged();

                    DateStartOption = raldaDex.Strings[6731];
                }
            }
        }

        /// <summary>
        /// A non-null value switches the start option to the fixed one; non-empty text takes
        /// precedence over DateStartCalendar in ApplyCurrentTableCode.
        /// </summary>
        private string _dateStartString;
        public string DateStartString
        {
            get
            {
                return _dateStartString;
            }
            set
            {
                if (_dateStartString != value)
                {
                    _dateStartString = value;
                    OnPropertyChanged();
                    if (value != null)
                    {
                        DateStartOption = raldaDex.Strings[6731];
                    }
                }
            }
        }

        private string _dateStartValue;
        public string DateStartValue
        {
            get
            {
                return _dateStartValue;
            }
            set
            {
                if (_dateStartValue != value)
                {
                    _dateStartValue = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Starts with the full list that SetDateStartCalendarPeriods builds, which still includes
        /// raldaDex.Strings[6747].
        /// </summary>
        public ObservableCollection<string> DateStartPeriodChoice { get; set; } = new ObservableCollection<string>
        { raldaDex.Strings[467], raldaDex.Strings[468], raldaDex.Strings[6747], raldaDex.Strings[470], raldaDex.Strings[471], raldaDex.Strings[472] };

        private string _dateStartPeriod = raldaDex.Strings[467];
        public string DateStartPeriod
        {
            get
            {
                return _dateStartPeriod;
            }
            set
            {
                if (_dateStartPeriod != value)
                {
                    _dateStartPeriod = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gates every start and end setting in ApplyCurrentTableCode.
        /// </summary>
        private bool _addFill = false;
        public bool DateFillIn
        {
            get
            {
                return _addFill;
            }
            set
            {
                if (_addFill != value)
                {
                    _addFill = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Plain property; the DateEndCalendar, DateEndString and DateEndPeriod setters switch it
        /// to their own option when changed.
        /// </summary>
        public string DateEndOption { get; set; } = raldaDex.Strings[6737];

        /// <summary>
        /// Short date pattern of the current culture, read once when the component is constructed.
        /// </summary>
        private string DatePickerFormat { get; } = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        /// <summary>
        /// Defaults to today; a change switches DateEndOption to the fixed-date option.
        /// </summary>
        private DateTime? _dateEndCalendar = DateTime.Today;
        public DateTime? DateEndCalendar
        {
            get
            {
                return _dateEndCalendar;
            }
            set
            {
                if (_dateEndCalendar != value)
                {
                    _dateEndCalendar = value;
                    OnPropertyChanged();

                    DateEndOption = raldaDex.Strings[6731];
                }
            }
        }

        /// <summary>
        /// As with the start, non-empty text takes precedence over DateEndCalendar when the codes
        /// are built.
        /// </summary>
        private string _dateEndString;
        public string DateEndString
        {
            get
            {
                return _dateEndString;
            }
            set
            {
                if (_dateEndString != value)
                {
                    _dateEndString = value;
                    OnPropertyChanged();
                    if (value != null)
                    {
                        DateEndOption = raldaDex.Strings[6731];
                    }
                }
            }
        }

        public ObservableCollection<string> DateEndPeriodChoice { get; set; } = new ObservableCollection<string>
        { raldaDex.Strings[423], raldaDex.Strings[424], raldaDex.Strings[425], raldaDex.Strings[426], raldaDex.Strings[427], raldaDex.Strings[428], raldaDex.Strings[429], raldaDex.Strings[430], raldaDex.Strings[431], raldaDex.Strings[432], raldaDex.Strings[433], raldaDex.Strings[434] };

        private string _dateEndPeriod = raldaDex.Strings[423];
        public string DateEndPeriod
        {
            get
            {
                return _dateEndPeriod;
            }
            set
            {
                if (_dateEndPeriod != value)
                {
                    _dateEndPeriod = value;
                    OnPropertyChanged();
                    if (value != null)
                    {
                        DateEndOption = raldaDex.Strings[6740];
                    }
                }
            }
        }


        #endregion
    }
}
