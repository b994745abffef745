namespace PririTia.belveVia
{
    using PririTia;
    using Syncfusion.Blazor;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    #region Classes

    /// <summary>
    /// This class defines the Google Analytics 4 Reports component
    /// </summary>
    public partial class GA4Reports : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// Loads the saved report parameters into the report selections.
        /// </summary>
        /// <param name="cts">The cancellation token.</param>
        /// <returns>Task.</returns>
        protected async Task OnInitializedAsync(CancellationToken cts)
        {
            // Cancellation is checked only once, here. After this point, only the awaited calls
            // that are given the token can observe a later cancellation.
            if (cts.IsCancellationRequested == true)
            {
                return;
            }

            // The shared static list is reused when one exists, so the Clear() at the end of this
            // method also empties that shared list. Otherwise a new empty list is used.
            this.StepLines =!(GA4Reports.Ae8kg5g5y == null)? GA4Reports.Ae8kg5g5y: new();   // Account details header list

            // Parse the Desktop Connector program variables

            this.Notes = this.StringValue(aeCore.g[4870]);  // General.Refresh Only + Parameters; Refresh access token only
            this.AccountName = this.StringValue(aeCore.g[580]);     // General.Account + Report.Account

            if (string.IsNullOrEmpty(this.AccountName) != true)
            {
                // A leading '*' marks the default account. The saved value is replaced by the
                // result of AnalyticsAccounts.GetDefaultAccount(), and only the fixed display text is kept.
                if (this.AccountName.StartsWith('*') == true)
                {
                    this.Aeqxyv = null;
                    this.AejGZW = "* Default Account";
                    this.AccountName = AnalyticsAccounts.GetDefaultAccount();
                    await AegQw(cts);
                }
                else if (this.BoolValue(aeCore.g[581]) == true)
                {
                    this.AejGZW = this.AccountName;
                    // The saved value is treated here as a name and resolved through ResolveInput.
                    // AccountName and SelectedAccount both take whatever that call returns.
                    this.AccountName = await this.HostWindow.ResolveInput(this.AejGZW, cts);  // Resolve the Profile ID from it's name
                    this.SelectedAccount = this.AccountName;
                    await AegQw(cts);     // Update the Account Combo Box if required
                }
                else if (this.AccountNames.Contains(this.AccountName) == true)
                {
                    this.SelectedAccount = this.AccountName;
                    await AegQw(cts);     // Update the Account Combo Box if required
                }
                else if (this.AccountNames.Contains("*" + this.AccountName) == true)
                {
                    // The plain value is tried before the '*'-prefixed one, so if AccountNames holds
                    // both, the plain entry wins.
                    this.SelectedAccount = "*" + this.AccountName;
                    await AegQw(cts);     // Update the Account Combo Box if required
                }
                else // Use the value to attempt to play a Account ID on Combo-box entry
                {
                    // With no match, Aeqxyv is cleared and the raw value survives only as display
                    // text.
                    this.Aeqxyv = null;
                    this.AejGZW = this.AccountName;
                }
            }

            this.Ae5x6qvW = this.StringValue(aeCore.g[3783]);     // Report.Profile
            // Resolution needs both the flag and a non-empty value. Braces become square brackets
            // before the lookup, e.g. "{x}" becomes "[x]".
            if ((this.BoolValue(aeCore.g[3784]) == true) && (string.IsNullOrEmpty(this.Ae5x6qvW) != true))
            {
                // Resolve Google Analytics $variables
                this.AeJwZ0z = this.Ae5x6qvW.Replace('{', '[').Replace('}', ']');
                this.Ae5x6qvW = await this.HostWindow.ResolveInput(this.AeJwZ0z, cts);   // Resolve the Property ID from it's Name
                // The resolved value may be null. Only the first dot splits it: "123.456" gives
                // Ae2xkky "123" and property "456", while "1.2.3" gives "1" and "2.3".
                if ((this.Ae5x6qvW != null) && (this.Ae5x6qvW.Contains('.') == true))
                {
                    this.Ae2xkky = this.Ae5x6qvW.Substring(0, this.Ae5x6qvW.IndexOf('.'));
                    this.Ae5x6qvW = this.Ae5x6qvW.Substring(this.Ae5x6qvW.IndexOf('.') + 1);
                }
            }

            /* Examine previous selections to assist in determining the proper selections to use
             * 1. Account
             * 2. Web Property
             */

            bool propertyFound = false;

            //  Iterate through the account list to find the Web Property's parent account
            foreach (AnalyticsAccount account in Connector.Current.accountSummaries)     // Account
            {
                foreach (AnalyticsProperty property in account.Properties) // Property
                {
                    // This is an exact, case-sensitive match, and the first account owning the
                    // property wins.
                    if (this.Ae5x6qvW == property.Id)  // Is this Property myself?
                    {
                        this.Ae2xkky = account.Id;  // Yes... Parent account is the current account
                        this.Ae0qkB6w = this.Ae2xkky; // Yes... Parent account is the current account
                                                      // The Selected Account changed, reset the Property list
                        this.AeQ0q1wW();

                        this.AeqjG6y = this.Ae5x6qvW; // Reselect the Combo-box on update in Refesh Account List
                        propertyFound = true;
                        // This break leaves only the inner loop. The flag check below stops the
                        // outer loop.
                        break;
                    }
                }
                if (propertyFound == true)
                {
                    break;
                }
            }

            // With no owning account, both the property and the parent account are cleared,
            // including an account prefix taken from a dotted value above.
            if (!propertyFound)  // Did not find this property so reset things
            {
                this.Ae5x6qvW = null;
                this.Ae2xkky = null;
            }

            string? hdmResult;
            // The result may be null. Only a result starting with '!' is kept; any other result is
            // dropped here.
            hdmResult = await Connector.Current.AejzqW(this.AccountName, this.Ae5x6qvW, cts);    // Get the dimensions and metrics, may be null
            if ((hdmResult != null) && (hdmResult.StartsWith('!') == true))
            {
                this.StatusText = hdmResult;
            }

            var reportName = this.StringValue(aeCore.g[3788]);  // Report.Name
            // An empty or missing name leaves the current Aev6gv as it was.
            if (!string.IsNullOrEmpty(reportName))
            {
                this.Aev6gv = reportName;
            }

            this.Aej5jG1q = this.MultiValue(aeCore.g[3790]);       // Report.OrderBy

            // These two lists are rebuilt from scratch, but OfferedDimensions and OfferedMetrics are not cleared. The
            // Contains checks below keep earlier selections from being added twice.
            this.AeGzJ.Clear();
            this.Ae6yY5y.Clear();

            if (string.IsNullOrEmpty(this.StringValue(aeCore.g[3789])) != true)   // Report.Dimensions
            {
                // Empty entries are dropped, so "a,,b" yields two dimensions. Entries are not
                // trimmed, so " b" keeps its leading space and misses exact key lookups.
                var dimensions = this.StringValue(aeCore.g[3789]).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                List<PickerItem>? dimensionItems = new();   // Define the new collection for pickup into the the treeview temporarily

                foreach (var dimension in dimensions)
                {
                    string? dimensionName = dimension;
                    if (Connector.ApiNamesByDeprecatedName.ContainsKey(dimension) == true)   // Google Dimension fix
                    {
                        dimensionName = Connector.ApiNamesByDeprecatedName[dimension];
                        // Busy is switched off and the view re-rendered so the alert can be used,
                        // then restored once it closes. Each remapped name raises and awaits its
                        // own alert.
                        this.IsBusy = false;
                        this.StateHasChanged();
                        await this.DialogService.AlertAsync(aeCore.g[5974] + dimension + aeCore.g[3848] + dimensionName);  // Notify the user of the remapped dimension

                        this.IsBusy = true;
                        this.StateHasChanged();
                    }

                    // The key and name default to the raw or remapped name. Name and category are
                    // overwritten only on a lookup hit.
                    var dimensionItem = new PickerItem(dimensionName, dimensionName, aeCore.g[1790]); // String?_primaryKeyValue, string?_name, string?_category, Syncfusion.BlazorIcon? _icon = null)

                    //  Google dimension names are not quite as friendly as Google UI in that they need to be looked up

                    if (Connector.MetadataByApiName.ContainsKey(dimensionName))  // Google Dimensions or Metrics direct hit
                    {
                        var hdmElement = Connector.MetadataByApiName[dimensionName];   // Google Analytics available HDM element data
                        if (hdmElement.Kind.StartsWith(aeCore.g[1282]))
                        {
                            dimensionItem.Name = hdmElement.UiName;
                            dimensionItem.Category = hdmElement.Category;
                        }
                    }
                    else  // No Google Dimensions or Metrics direct hit
                    {
                        foreach (var lookupName in this.Aej5jG1q)    // Check Property Metric Lookup Names for custom Metric names (metricName name)
                        {
                            // Lookup entries have the form name, separator, display text, and the
                            // first match wins. The text after the first separator becomes the
                            // name. The +1 assumes a one-character separator.
                            if (lookupName.StartsWith(dimensionName + aeCore.g[219]))
                            {
                                dimensionItem.Name = lookupName.Substring(lookupName.IndexOf(aeCore.g[219]) + 1);   // +1 to skip the separator
                                dimensionItem.Category = aeCore.g[5975];
                                break;
                            }
                        }
                    }

                    dimensionItems.Add(dimensionItem);
                }

                foreach (var item in dimensionItems)   // Setup of the respective  Dimiensions
                {
                    this.AeGzJ.Add(item);           // Dimensions available for selection
                    this.Ae6yY5y.Add(item);            // Loaded dimensions
                    if (this.OfferedDimensions.Contains(item) != true)
                    {
                        this.OfferedDimensions.Add(item);         // Load the initial selection
                    }
                }

                dimensionItems = null;
            }

            this.AeQx3q1y.Clear();
            if (string.IsNullOrEmpty(this.StringValue(aeCore.g[2227])) != true)  // Report.Metrics  Load the Metrics Pan
            {
                var customFound = false;

                var metrics = this.StringValue(aeCore.g[2227]).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                List<PickerItem> metricItems = new();   // Define the new collection for pickup into the the treeview temporarily

                foreach (var metric in metrics)
                {
                    string metricName = metric;

                    // These two fixed renames run first. The ApiNamesByDeprecatedName check below still tests the
                    // original metric string, so a hit there overrides them.
                    if (metricName == aeCore.g[5976])
                    {
                        metricName = aeCore.g[5977];
                    }

                    if (metricName == aeCore.g[5978])
                    {
                        metricName = aeCore.g[5979];
                    }

                    if (Connector.ApiNamesByDeprecatedName.ContainsKey(metric) == true)   // Google Metric fix
                    {
                        metricName = Connector.ApiNamesByDeprecatedName[metric];
                        this.IsBusy = false;
                        this.StateHasChanged();
                        await this.DialogService.AlertAsync(aeCore.g[5974] + metric + aeCore.g[3848] + metricName);  // Notify the user of the remapped metric

                        this.IsBusy = true;
                        this.StateHasChanged();
                    }

                    var metricItem = new PickerItem(metricName, metricName, aeCore.g[1790]); // String?_primaryKeyValue, string?_name, string?_category, Syncfusion.BlazorIcon? _icon = null)

                    //  Google dimension names are not quite as friendly as Google UI in that they need to be looked up

                    if (Connector.MetadataByApiName.ContainsKey(metricName))  // Google Dimensions or Metrics direct hit
                    {
                        var _gHDM = Connector.MetadataByApiName[metricName];   // Google Analytics available HDM element data
                        if (!_gHDM.Kind.StartsWith(aeCore.g[1282]))
                        {
                            metricItem.Name = _gHDM.UiName;
                            metricItem.Category = _gHDM.Category;
                        }
                    }
                    else if (Connector.ConnectorOptions.ContainsValue(metricName))    // Custom Metrics direct hit
                    {
                        // This is a reverse lookup: the first key whose value equals the metric
                        // name becomes its display name.
                        metricItem.Name = Connector.ConnectorOptions.FirstOrDefault(entry => entry.Value == metricName).Key; // stored as "Name", "ga:dimension38"
                        // Once set, the flag is never reset within this loop, so one custom hit is
                        // enough.
                        customFound = true;    // Yes we found the custom dimension
                    }
                    else  // No Google Dimension or Metrics direct hit
                    {
                        foreach (var lookupName in this.Aej5jG1q)    // Check Property Metric Lookup Names for custom Metric names (metricName name)
                        {
                            if (lookupName.StartsWith(metricName + aeCore.g[219]))
                            {
                                metricItem.Name = lookupName.Substring(lookupName.IndexOf(aeCore.g[219]) + 1);   // +1 to skip the separator
                                break;
                            }
                        }
                    }

                    metricItems.Add(metricItem);              // Add the Metrics onto the (temporary) list
                }


                foreach (var item in metricItems)   // Setup of the respective Metrics
                {
                    this.AeQx3q1y.Add(item);       // Metrics available for selection
                    this.Ae6yY5y.Add(item);        // Loaded metrics
                    if (this.OfferedMetrics.Contains(item) != true)
                    {
                        this.OfferedMetrics.Add(item);      // Load the initial selection
                    }

                }

                if (customFound == true)
                {
                    // AexXj is only ever set to true here, never cleared.
                    this.AexXj = true;  // We found the custom dimension
                }

                metricItems = null;
            }

            // Exclude Zero value Dimensions (Default: TRUE)
            string? zeroDimension = this.StringValue(aeCore.g[1414]);    // ZeroDimension
            // A non-empty value selects custom mode (0). It takes the first Ae5qJbb entry equal to
            // the value either as is or upper-cased with spaces replaced by underscores; for
            // example "Not Zero" matches "NOT_ZERO". With no match, Ae3kGQ is left unchanged.
            if (!string.IsNullOrEmpty(zeroDimension))
            {
                // User selected zero dimension filter value
                this.TimePeriodMode = 0;  // Custom value
                foreach (var _z in this.Ae5qJbb)
                {
                    if ((zeroDimension == _z.ToUpper().Replace(' ', '_')) || (zeroDimension == _z))
                    {
                        this.Ae3kGQ = _z;
                        break;
                    }
                }
            }
            else
            {
                // Default zero dimension filter value
                this.TimePeriodMode = 1;  // On - Default Google Analytics behavior

                // Date Range
                if (!string.IsNullOrEmpty(this.StringValue(aeCore.g[949]))) // Report.DateRangeIsEndDate = Use last date in range instead of first date
                {
                    // The date-range, filter-group and metric date-range settings in this block
                    // are restored only when no zero-dimension value was saved.
                    this.AeW9v1v = true;                            // Event is running
                    this.AeJB6x1x = aeCore.g[949];  // Report.DateRangeIsEndDate
                    DateTime? _d = this.DateValue(aeCore.g[949]);    // Report.DateRangeIsEndDate
                    this.AegQK = _d;
                }

                if (!string.IsNullOrEmpty(this.StringValue(aeCore.g[950]))) // Report.DateRangeMatchTimeZoneSetup
                {
                    this.AeW9v1v = true;                            // Event is running
                    this.AeJB6x1x = aeCore.g[950];  // Report.DateRangeMatchTimeZoneSetup
                    string timeZoneSetup = this.StringValue(aeCore.g[950]);  // Report.DateRangeMatchTimeZoneSetup
                    // A saved time-zone value is applied only if it is one of the known options.
                    // AeW9v1v is set to true even when the value is rejected.
                    if (this.Ae0q2q0jG.Contains(timeZoneSetup))
                    {
                        this.AekQG = timeZoneSetup;
                    }
                }

                // Find range values
                string? dateRangeSpan = this.StringValue(aeCore.g[951]);    // Report.DateRangeSpan
                // The span takes precedence, and the relative value is read only when the span is
                // empty. AeJB6x1x is set to the span key in either case.
                if (string.IsNullOrEmpty(dateRangeSpan))   // Report.DateRangeRelative
                {
                    dateRangeSpan = this.StringValue(aeCore.g[952]);    // Report.DateRangeRelative
                }

                if (!string.IsNullOrEmpty(dateRangeSpan))
                {
                    this.AeW9v1v = true;                            // Event is running
                    this.AeJB6x1x = aeCore.g[951];    // Report.DateRangeSpan
                    this.Ae2qbz5v = dateRangeSpan;
                }

                if (!string.IsNullOrEmpty(this.StringValue(aeCore.g[789])))  // Report.DataOperationGroup Load the Dimension Filter Pan Group Button
                {
                    this.AeV5vw = true;    // Event is running
                    this.Aey3q0z = this.StringValue(aeCore.g[789]); // Report.DataOperationGroup Dimension Filter Pan Group Button

                    string matchType = this.StringValue(aeCore.g[961]);

                    // An unknown match type is ignored while the group value is still applied.
                    if (this.Ae9g3g8z.Contains(matchType))
                    {
                        this.Ae8xK4q = matchType;    // Report.DataOperationMatchType Dimension Filter Pan Not Button
                    }
                }

                // Date Range
                if (!string.IsNullOrEmpty(this.StringValue(aeCore.g[954]))) // Report.MetricDateRangeIsEndDate = Use last date in range instead of first date
                {
                    this.Ae2qq8qy = true;                            // Event is running
                    this.AeXzGW = aeCore.g[954];    // Report.MetricDateRangeIsEndDate
                    DateTime? _d = this.DateValue(aeCore.g[954]);    // Report.MetricDateRangeIsEndDate
                    this.AeQqWx = _d;
                }

                if (!string.IsNullOrEmpty(this.StringValue(aeCore.g[955]))) // Report.MetricDateRangeMatchTimeZoneSetup
                {
                    this.Ae2qq8qy = true;                            // Event is running
                    this.AeXzGW = aeCore.g[955];  // Report.MetricDateRangeMatchTimeZoneSetup
                    string metricTimeZoneSetup = this.StringValue(aeCore.g[955]);  // Report.MetricDateRangeMatchTimeZoneSetup
                    // The same rule applies as for the dimension range: an unknown value is
                    // skipped, but the running flag stays set.
                    if (this.AeQk7kW.Contains(metricTimeZoneSetup))
                    {
                        this.Aev6bg = metricTimeZoneSetup;
                    }
                }

                // Find range values
                string? metricDateRangeSpan = this.StringValue(aeCore.g[956]);    // Report.MetricDateRangeSpan
                // The span again takes precedence over the relative value, and AeXzGW always
                // records the span key.
                if (string.IsNullOrEmpty(metricDateRangeSpan))   // Report.MetricDateRangeRelative
                {
                    metricDateRangeSpan = this.StringValue(aeCore.g[957]);    // Report.MetricDateRangeRelative
                }

                if (!string.IsNullOrEmpty(metricDateRangeSpan))
                {
                    this.Ae2qq8qy = true;                            // Event is running
                    this.AeXzGW = aeCore.g[956];    // Report.MetricDateRangeSpan
                    this.Ae0qGW4y = metricDateRangeSpan;
                }
            }

            // Report types are tested in order, and the first flagged type wins. The monochrome
            // and formula flags are only ever set to true, never cleared.
            if (this.HasArgument(aeCore.g[3826]) == true) // Report.type Standard report
            {
                this.Ae6j7k2xb = aeCore.g[2889];
                if (this.HasArgument(aeCore.g[3829]) == true)    // Monochrome
                {
                    this.AeBKg = true;
                }
                if (this.HasArgument(aeCore.g[3830]) == true)    // Excel Formulae
                {
                    this.Aexxx = true;
                }
            }
            else if (this.HasArgument(aeCore.g[3827]) == true) // Report.type Real-Time report
            {
                this.Ae6j7k2xb = aeCore.g[2890];
                if (this.HasArgument(aeCore.g[3829]) == true)    // Monochrome
                {
                    this.AeBKg = true;
                }
                if (this.HasArgument(aeCore.g[3830]) == true)    // Excel Formulae
                {
                    this.Aexxx = true;
                }
            }
            else if (this.HasArgument(aeCore.g[3828]) == true) // Report.type Audience report
            {
                this.Ae6j7k2xb = aeCore.g[5980];
                if (this.HasArgument(aeCore.g[3829]) == true)    // Monochrome
                {
                    this.AeBKg = true;
                }
                if (this.HasArgument(aeCore.g[3830]) == true)    // Excel Formulae
                {
                    this.Aexxx = true;
                }
                // If both the date and the day-count variant are flagged, the later test decides
                // AeqXXV, and both value fields keep what was loaded.
                if (this.HasArgument(aeCore.g[3832]) == true) //  Report.type Audience report // Number or Date
                {
                    this.AeqXXV = aeCore.g[666];
                    this.Aejg8x = this.DateValue(aeCore.g[3832]);   // Report.DateValueAccurateAfter Start Date
                }
                if (this.HasArgument(aeCore.g[3833]) == true) //  Report.type Audience report
                {
                    this.AeqXXV = aeCore.g[206];
                    this.AeXy5v = this.StringValue(aeCore.g[3833]);   // Report.DateCountAccurateAfter Start Days Ago
                }
                // The same order rule applies to the end setting: the day-count test runs last and
                // wins.
                if (this.HasArgument(aeCore.g[3834]) == true)   //  Report.type Audience report Number or Date
                {
                    this.AeQbBJ = aeCore.g[666];
                    this.Ae1kkV = this.DateValue(aeCore.g[3834]);   // Report.DateValueChangedAfter End Date
                }
                if (this.HasArgument(aeCore.g[3835]) == true)   //  Report.type Audience report
                {
                    this.AeQbBJ = aeCore.g[206];
                    this.Ae4vj1b = this.StringValue(aeCore.g[3835]);   // Report.DateCountChangedAfter End Days Ago
                }
            }

            foreach (var pivotEntry in this.MultiValue(aeCore.g[3794]))  // Report.PivotOnDimension
            {
                var pivotLabel = pivotEntry;

                foreach (var _oStr in Connector.ApiNamesByDeprecatedName.Keys)
                {
                    // The old name must be followed by a space, so a name at the very end of a
                    // label is not remapped. Replace changes every occurrence, and one alert is
                    // raised per old name found.
                    if (pivotLabel.Contains(_oStr + " ") == true)
                    {
                        pivotLabel = pivotLabel.Replace(_oStr + " ", Connector.ApiNamesByDeprecatedName[_oStr] + " ");
                        this.IsBusy = false;
                        this.StateHasChanged();
                        await this.DialogService.AlertAsync(aeCore.g[5981] + _oStr + aeCore.g[3848] + Connector.ApiNamesByDeprecatedName[_oStr]);  // Notify the user of the remapped dimension
                        this.IsBusy = true;
                        this.StateHasChanged();
                    }
                }

                // A label beginning with AND gets a "» " prefix before the uniqueness check.
                if (pivotLabel.StartsWith(this.AND) == true)
                {
                    pivotLabel = "» " + pivotLabel;
                }

                // Duplicates are made unique by appending " †" until unseen. For example, the
                // second "x" becomes "x †" and the third "x † †".
                while (this.Aeqq6y2q.Contains(pivotLabel) == true)
                {
                    pivotLabel = pivotLabel + " †"; // Unique on hidden suffix
                }

                this.Aeqq6y2q.Add(pivotLabel);
            }

            foreach (var columnEntry in this.MultiValue(aeCore.g[3795]))   // (DialogNotAvailableColumnsS) 
            {
                var columnLabel = columnEntry;

                foreach (var _oStr in Connector.ApiNamesByDeprecatedName.Keys)
                {
                    if (columnLabel.Contains(_oStr + " ") == true)
                    {
                        columnLabel = columnLabel.Replace(_oStr + " ", Connector.ApiNamesByDeprecatedName[_oStr] + " ");
                        this.IsBusy = false;
                        this.StateHasChanged();
                        await this.DialogService.AlertAsync(aeCore.g[5981] + _oStr + aeCore.g[3848] + Connector.ApiNamesByDeprecatedName[_oStr]);  // Notify the user of the remapped dimension
                        this.IsBusy = true;
                        this.StateHasChanged();
                    }
                }

                if (columnLabel.StartsWith(this.AND) == true)
                {
                    columnLabel = "» " + columnLabel;
                }

                // The same suffix rule applies to this list, independently of the pivot list.
                while (this.Ae9qq2yJ.Contains(columnLabel) == true)
                {
                    columnLabel = columnLabel + " †"; // Unique on hidden suffix
                }


                this.Ae9qq2yJ.Add(columnLabel);
            }

            // Report Restrictions labels
            this.AeQ9xv4j = this.StringValue(aeCore.g[734]);   // Report.LabelsRestrictDimensionsNot
            if (string.IsNullOrEmpty(this.AeQ9xv4j) != true)
            {
                foreach (var _oStr in Connector.ApiNamesByDeprecatedName.Keys)
                {
                    // Here the remap works on one saved string rather than a list. Every old name
                    // found raises its own alert.
                    if (this.AeQ9xv4j.Contains(_oStr + " ") == true)
                    {
                        this.AeQ9xv4j = this.AeQ9xv4j.Replace(_oStr + " ", Connector.ApiNamesByDeprecatedName[_oStr] + " ");
                        this.IsBusy = false;
                        this.StateHasChanged();
                        await this.DialogService.AlertAsync(aeCore.g[5981] + _oStr + aeCore.g[3848] + Connector.ApiNamesByDeprecatedName[_oStr]);  // Notify the user of the remapped dimension
                        this.IsBusy = true;
                        this.StateHasChanged();
                    }
                }
            }

            foreach (var restrictEntry in this.MultiValue(aeCore.g[3796]))    // Report.LabelsRestrictColumnsNot
            {
                var restrictLabel = restrictEntry;

                foreach (var _oStr in Connector.ApiNamesByDeprecatedName.Keys)
                {
                    if (restrictLabel.Contains(_oStr + " ") == true)
                    {
                        restrictLabel = restrictLabel.Replace(_oStr + " ", Connector.ApiNamesByDeprecatedName[_oStr] + " ");
                        this.IsBusy = false;
                        this.StateHasChanged();
                        // This alert uses a different message prefix from the dimension remaps
                        // above.
                        await this.DialogService.AlertAsync(aeCore.g[5982] + _oStr + aeCore.g[3848] + Connector.ApiNamesByDeprecatedName[_oStr]);  // Notify the user of the remapped metric
                        this.IsBusy = true;
                        this.StateHasChanged();
                    }
                }

                // Unlike the pivot and column lists, these labels get no "» " prefix and no
                // uniqueness suffix, so duplicates are kept.
                this.AeJzXY.Add(restrictLabel);
            }

            // This is assigned unconditionally, so a missing setting gives whatever StringValue
            // returns for it.
            this.Ae4qbWg = this.StringValue(aeCore.g[3798]);   // Report.CellSubstituteValue
            if (this.BoolValue(aeCore.g[3799]) == true)   // Report.CellFormulaErrors
            {
                // Each cell option is set only when its flag is true. A false flag leaves the
                // existing value untouched.
                this.Aej7k1xW = aeCore.g[5983];
            }

            if (this.BoolValue(aeCore.g[3800]) == true)   // Report.CellColumnReNameColumns
            {
                this.Aejbxv = aeCore.g[962];
            }

            if (this.BoolValue(aeCore.g[3801]) == true)   // Report.CellRowIndendForPivot
            {
                this.Ae1qX7x3b = aeCore.g[5984];
            }

            // This also clears the shared static list whenever line 38 picked it up.
            this.StepLines.Clear();
        }
    }
    #endregion

}
