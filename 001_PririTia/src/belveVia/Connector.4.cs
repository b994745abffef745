/*
 * Runs a configurable report query for one or more views and returns the combined table as
 * objects, or an error value from raldaDex.ERROR at the first step that fails. Settings are read
 * from Parameters in a fixed order: the credential, the view list, dimensions and metrics, filter
 * operator lists that are turned into nested filter JSON text, and a date range taken either from
 * explicit dates or from a preset type. For each view, the date range is split into chunks
 * according to VIEW_AS. setPostBody builds one request body per chunk, APILOOPER sends them with
 * at most 16 running at once, and the per-chunk tables collected in the shared EACH list are
 * stacked. When a comparison range differs from the base range, the same fetch runs again and the
 * two tables are merged column-wise, optionally with delta and percentage columns. Headers are
 * then relabelled, view columns are added when several views are queried, and each view's table is
 * appended to the result.
 */
using PririTia;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing.Imaging;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;

namespace PririTia.belveVia
{
    partial class Connector
    {    
        public async Task<object> dataConnector(string PARAMETERS, CancellationTokenSource cts)
        {
            // Checked before any setting is read or any request is made, so a run that is already
            // cancelled does no work. This is the only exit that returns null rather than an error
            // value.
            if (cts.IsCancellationRequested)
                return null;

            // Accumulates the tables of every view. While it has no rows, a view table replaces it
            // outright, and later view tables are appended (see the end of the view loop).
            AeTable FULLDATA = new AeTable();

            string service_account = null;

            // When this flag is set, a service account value containing the STRINGS[190] marker is
            // resolved through Parameters.ResolveAsync. A null resolution becomes an empty string,
            // so it falls through to the JWT fallback below. Without the flag, the raw setting is
            // used as it stands.
            if (Parameters.GetBool(raldaDex.STRINGS[581]))
            {
                service_account = Parameters.GetString(raldaDex.STRINGS[580]);
                if (!string.IsNullOrEmpty(service_account) && service_account.Contains(raldaDex.STRINGS[190]))
                {
                    var tmp = await Parameters.ResolveAsync(service_account, cts);
                    service_account = tmp ?? string.Empty;
                }
            }
            else
            {
                service_account = Parameters.GetString(raldaDex.STRINGS[580]);
            }

            // An empty value, or one starting with '*', means no explicit account is given, so the
            // credential comes from AUTHENTICATION.GetJWT(). ValidCredentials then checks
            // whichever value was chosen, and a rejected value is echoed after raldaDex.eol in the
            // error text.
            if (string.IsNullOrEmpty(service_account) || service_account.StartsWith("*"))
            {
                service_account = AUTHENTICATION.GetJWT();
            }

            if (!AUTHENTICATION.ValidCredentials(service_account))
            {
                return raldaDex.ERROR(raldaDex.STRINGS[3782] + raldaDex.eol + service_account);
            }

            // Entries may be ids, names, or text with a prefix before a dot. The list is
            // normalised below before any count checks, and the checks then run on the normalised
            // list.
            List<string> VIEWS = Parameters.GetList(raldaDex.STRINGS[3783]);

            if (VIEWS.Count > 0)
            {
                // With this flag, only the first entry is normalised. Account summaries are loaded
                // so that ACCOUNTS can be searched, placeholders are resolved, and any text up to
                // the first '.' is dropped, so "abc.123" becomes "123". A match on either profile
                // Id or Name replaces the entry with the Id; with no match, the entry keeps its
                // stripped text.
                if (Parameters.GetBool(raldaDex.STRINGS[3784]))
                {
                    await ACCOUNT_SUMMARIES(service_account, cts);

                    string VIEW = VIEWS[0] ?? string.Empty;
                    if (!string.IsNullOrEmpty(VIEW) && VIEW.Contains(raldaDex.STRINGS[190]))
                    {
                        VIEW = (await Parameters.ResolveAsync(VIEW, cts)) ?? string.Empty;
                    }

                    if (!string.IsNullOrEmpty(VIEW) && VIEW.Contains("."))
                    {
                        VIEW = VIEW.Substring(VIEW.IndexOf('.') + 1);
                    }

                    bool FOUND = false;
                    // FOUND carries the inner break out to the outer loop, so the search stops at
                    // the first matching profile across all accounts.
                    foreach (Account account in ACCOUNTS)
                    {
                        foreach (Profile profile in account.Profiles)
                            if (VIEW == profile.Id || VIEW == profile.Name)
                            {
                                VIEW = profile.Id;
                                FOUND = true;
                                break;
                            }
                        if (FOUND)
                            break;
                    }
                    // Writes the normalised value back, so the count checks, setAccountFilters and
                    // the request loop all use the id.
                    VIEWS[0] = VIEW;
                }
                else
                {
                    // Removes blank entries walking backwards, so RemoveAt does not shift the
                    // indices still to be visited. A list that is all blank ends up empty and
                    // fails the count check below.
                    for (var i = VIEWS.Count - 1; i >= 0; i--)
                        if (string.IsNullOrEmpty(VIEWS[i]))
                            VIEWS.RemoveAt(i);
                }
            }

            // With several views, account summaries are loaded, a second time if the flag above
            // already loaded them, and a non-empty string result is treated as an error message. A
            // single view must not be blank, and an empty list is an error.
            if (VIEWS.Count() > 1)
            {
                // get our list of good profiles - and fix up our profiles section->

                string result = await ACCOUNT_SUMMARIES(service_account, cts);

                // Cancellation during the summary load ends the run here, before any filter or
                // date work.
                if (cts.IsCancellationRequested)
                    return raldaDex.ERROR(raldaDex.STRINGS[48]);
                if (!string.IsNullOrEmpty(result))
                    return raldaDex.ERROR(raldaDex.STRINGS[3854] + result);
            }
            else if (VIEWS.Count() == 1)
            {
                if (string.IsNullOrEmpty((VIEWS[0] ?? string.Empty).Trim()))
                {
                    return raldaDex.ERROR(raldaDex.STRINGS[3855]);
                }
            }
            else
            {
                return raldaDex.ERROR(raldaDex.STRINGS[3856]);
            }

            // Selects how the date range is split into request chunks further down. Empty means
            // one request covering the whole range.
            string VIEW_AS = Parameters.GetString(raldaDex.STRINGS[3788]);
            var DIMENSION_STRING = Parameters.GetString(raldaDex.STRINGS[2227]);

            List<string> DIMENSIONS = new List<string>();
            // Comma lists with empty entries dropped, so "a,,b" gives [a, b]. Spaces around names
            // are kept as they are.
            if (!string.IsNullOrEmpty(DIMENSION_STRING))
                DIMENSIONS = DIMENSION_STRING.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();

            var METRICS_STRING = Parameters.GetString(raldaDex.STRINGS[3789]);
            List<string> METRICS = new List<string>();
            if (!string.IsNullOrEmpty(METRICS_STRING))
                METRICS = METRICS_STRING.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();

            // process incoming filter set
            await setAccountFilters(service_account, VIEWS[0], cts);
            List<string> STOPS = Parameters.GetList(raldaDex.STRINGS[3790]);

            if (cts.IsCancellationRequested)
                return raldaDex.ERROR(raldaDex.STRINGS[48]);

            // check for unrecognized dimensions or metrics in our settings->
            for (var COL_IDX = 0; COL_IDX < DIMENSIONS.Count(); COL_IDX++)
                if (_CUSTOM_DIMENSIONS_REVERSE_CODE.ContainsKey(DIMENSIONS[COL_IDX]))
                    raldaDex.LOG.Warning(raldaDex.STRINGS[3791] + DIMENSIONS[COL_IDX]);
            for (var COL_IDX = 0; COL_IDX < METRICS.Count(); COL_IDX++)
                if (_CUSTOM_DIMENSIONS_REVERSE_CODE.ContainsKey(METRICS[COL_IDX]))
                    raldaDex.LOG.Warning(raldaDex.STRINGS[3792] + METRICS[COL_IDX]);

            // The raw clause setting is scanned for custom names followed by a space and is then
            // placeholder-resolved. It reaches the request only when no dimension operators are
            // set; otherwise the generated clause below overwrites it.
            string DIMENSIONS_FILTER_CLAUSES = Parameters.GetString(raldaDex.STRINGS[734]);
            if (!string.IsNullOrEmpty(DIMENSIONS_FILTER_CLAUSES))
            {
                foreach (string key in _CUSTOM_DIMENSIONS_REVERSE_CODE.Keys)
                    if (DIMENSIONS_FILTER_CLAUSES.Contains(key + " "))
                        raldaDex.LOG.Warning(raldaDex.STRINGS[3793] + key);

                DIMENSIONS_FILTER_CLAUSES = await Parameters.ResolveAsync(DIMENSIONS_FILTER_CLAUSES, cts);
            }

            // some special filter processing->
            // Get The filterClauses for the dimension filters->
            var DIMENSIONS_OPERATORS = Parameters.GetList(raldaDex.STRINGS[3794]);
            var METRIC_OPERATORS = Parameters.GetList(raldaDex.STRINGS[3795]);

            // ORDER_BY ends as a copy of the settings list in the same order; the inner scan only
            // logs warnings.
            List<string> ORDER_BY_SETTINGS = Parameters.GetList(raldaDex.STRINGS[3796]);
            List<string> ORDER_BY = new List<string>();
            foreach (string order in ORDER_BY_SETTINGS)
            {
                foreach (string key in _CUSTOM_DIMENSIONS_REVERSE_CODE.Keys)
                    if (order.Contains(key + " "))
                        raldaDex.LOG.Warning(raldaDex.STRINGS[3797] + key);
                ORDER_BY.Add(order);
            }

            // A missing or non-numeric value gives 0, which is passed unchanged to setPostBody and
            // APILOOPER.
            string maxResultsSetting = Parameters.GetString(raldaDex.STRINGS[3798]);
            int maxResults = 0;
            if (!int.TryParse(maxResultsSetting, out maxResults))
                maxResults = 0;

            bool REQUEST_OPTION_B = Parameters.GetBool(raldaDex.STRINGS[3799]);
            bool REQUEST_OPTION_A = Parameters.GetBool(raldaDex.STRINGS[3800]);
            bool SKIP_HIDDEN_ANNOTATIONS = Parameters.GetBool(raldaDex.STRINGS[3801]);

            // Normalised so that "last month" and "LAST_MONTH" compare equal against the preset
            // keys below.
            string DATE_RANGE_TYPE = Parameters.GetString(raldaDex.STRINGS[1414]);
            if (!string.IsNullOrEmpty(DATE_RANGE_TYPE))
                DATE_RANGE_TYPE = DATE_RANGE_TYPE.ToUpper().Replace(' ', '_');

            // seqbefore shifts explicit sequence dates and moves preset ranges back one year.
            // seqcompare, further down, replaces the main range itself.
            bool seqcompare = Parameters.GetBool(raldaDex.STRINGS[2889]);
            bool seqbefore = Parameters.GetBool(raldaDex.STRINGS[2890]);

            // Checked only after all settings are read. At least one dimension is required before
            // any request is built.
            if (DIMENSIONS.Count() == 0)
                return raldaDex.ERROR(raldaDex.STRINGS[3857]);

            // Prefix and suffix markers shared by both filter parsers. A group prefix, in either
            // form, starts a new filter group. The join prefix is stripped, and that entry joins
            // the current group just as an entry with no prefix does.
            string JOIN_PREFIX = raldaDex.STRINGS[1126];
            string GROUP_PREFIX = raldaDex.STRINGS[3803];
            string GROUP_PREFIX_ALT = raldaDex.STRINGS[1127];
            string NOT_PREFIX = raldaDex.STRINGS[3804];
            string CASE_SUFFIX = raldaDex.STRINGS[3805];

            // Builds one dimensionFilter clause from the operator list. An entry without a group
            // prefix joins the current group, and an entry with one closes the current group and
            // starts the next. A closed group with several expressions goes to COLLECTIVELY and is
            // wrapped in an andGroup; a group of one goes to SEQUENTIALLY. For entries A, B and
            // then grouped C, the result is orGroup[andGroup[A,B], C].
            if (DIMENSIONS_OPERATORS.Count > 0)
            {
                StringBuilder sb_SEG = new StringBuilder();
                try
                {
                    List<string> COLLECTIVELY = new List<string>();
                    List<string> SEQUENTIALLY = new List<string>();
                    string FILTER = null;
                    bool use_or = false;
                    bool seqByDate = false;
                    foreach (var dfilter in DIMENSIONS_OPERATORS)
                    {
                        // Reset for each entry, so a prefix seen on one entry does not carry over
                        // into the next.
                        seqByDate = false;
                        bool caseSensitive = false;
                        bool notExpression = false;
                        string dval = dfilter;

                        // A prefix on the very first entry has no effect, because the prefix only
                        // matters when FILTER already holds a group.
                        if (dval.StartsWith(GROUP_PREFIX))
                        {
                            seqByDate = true;
                            dval = dval.Substring(GROUP_PREFIX.Length);
                        }
                        else if (dval.StartsWith(GROUP_PREFIX_ALT))
                        {
                            seqByDate = true;
                            dval = dval.Substring(GROUP_PREFIX_ALT.Length);
                        }
                        else if (dval.StartsWith(JOIN_PREFIX))
                        {
                            dval = dval.Substring(JOIN_PREFIX.Length);
                        }

                        // Get the dimension name->
                        string filterFieldName = dval.Substring(0, dval.IndexOf(' '));
                        // An entry without any space makes the Substring above throw; the catch
                        // below then returns one error for the whole filter set.
                        if (_CUSTOM_DIMENSIONS_REVERSE_CODE.ContainsKey(filterFieldName))
                            raldaDex.LOG.Warning(raldaDex.STRINGS[3793] + filterFieldName);

                        // Get the operator->
                        string filterOperator = dval.Substring(dval.IndexOf(' ') + 1);
                        // For "x EXACT foo bar", filterOperator is "EXACT foo bar", matchType is
                        // "EXACT" and value is "foo bar". With no second space, matchType is the
                        // whole remainder and value stays null.
                        string matchType = filterOperator;
                        if (filterOperator.Contains(' '))
                            matchType = filterOperator.Substring(0, filterOperator.IndexOf(' '));

                        // The case suffix is checked before the not prefix. Replace removes every
                        // occurrence of each marker from matchType, not only the one at the end or
                        // the start.
                        if (matchType.EndsWith(CASE_SUFFIX))
                        {
                            caseSensitive = true;
                            matchType = matchType.Replace(CASE_SUFFIX, string.Empty);
                        }
                        if (matchType.StartsWith(NOT_PREFIX))
                        {
                            notExpression = true;
                            matchType = matchType.Replace(NOT_PREFIX, string.Empty);
                        }

                        string value = null;
                        if (filterOperator.Contains(' '))
                            value = filterOperator.Substring(filterOperator.IndexOf(' ') + 1);

                        StringBuilder buf = new StringBuilder();
                        // This match type produces an emptyFilter that carries no value. Every
                        // other match type builds a stringFilter with the value and the case flag.
                        if (matchType == raldaDex.STRINGS[3806])
                        {
                            buf.Append("{\"filter\":{\"fieldName\":\"");
                            buf.Append(filterFieldName);
                            buf.Append("\",\"emptyFilter\":{}}}");
                        }
                        else
                        {
                            buf.Append("{\"filter\":{\"fieldName\":\"");
                            buf.Append(filterFieldName);
                            buf.Append("\",\"stringFilter\":{\"matchType\":\"");
                            buf.Append(matchType);
                            buf.Append("\",\"value\":\"");
                            // Backslashes are escaped before quotes, so the backslashes added for
                            // quotes are not doubled: a"b becomes a\"b. A null value appends
                            // nothing, which gives an empty string value.
                            buf.Append(value?.Replace("\\", "\\\\").Replace("\"", "\\\""));
                            buf.Append("\",\"caseSensitive\":");
                            buf.Append(caseSensitive.ToString().ToLower());
                            buf.Append(raldaDex.STRINGS[1312]);
                        }

                        // Wraps the finished expression by prepending the notExpression key and
                        // appending a closing marker, so the negation covers exactly this one
                        // expression.
                        if (notExpression)
                        {
                            buf.Append(raldaDex.STRINGS[220]);
                            buf.Insert(0, "{\"notExpression\":");
                        }

                        // The first expression always opens a group, whatever its prefix.
                        if (string.IsNullOrEmpty(FILTER))
                            FILTER = buf.ToString();
                        else if (seqByDate)
                        {
                            // Closing a group: use_or records whether the group gained a second
                            // expression, and so whether it needs an andGroup wrapper.
                            if (use_or)
                                COLLECTIVELY.Add(FILTER);
                            else
                                SEQUENTIALLY.Add(FILTER);

                            FILTER = buf.ToString();
                            use_or = false;
                        }
                        else
                        {
                            // Joining: the expression is added to the current group text after the
                            // separator, and the group is marked as having several expressions.
                            use_or = true;
                            FILTER = FILTER + raldaDex.STRINGS[219] + buf.ToString();
                        }
                    }

                    // Flushes the last open group, which the loop itself never closes.
                    if (!string.IsNullOrEmpty(FILTER))
                    {
                        if (use_or)
                            COLLECTIVELY.Add(FILTER);
                        else
                            SEQUENTIALLY.Add(FILTER);
                    }
                    // Several groups become one orGroup. Groups with several expressions are
                    // listed first, each wrapped in an andGroup, followed by the single
                    // expressions; the input order across the two lists is therefore not
                    // preserved.
                    if (COLLECTIVELY.Count + SEQUENTIALLY.Count > 1)
                    {
                        sb_SEG.Append("\"dimensionFilter\":");
                        sb_SEG.Append("{\"orGroup\":{\"expressions\":[");
                        bool nxt = false;

                        foreach (var andfilt in COLLECTIVELY)
                        {
                            if (nxt)
                                sb_SEG.Append(raldaDex.STRINGS[219]);
                            nxt = true;
                            sb_SEG.Append("{\"andGroup\":{\"expressions\":[");
                            sb_SEG.Append(andfilt);
                            sb_SEG.Append(raldaDex.STRINGS[3807]);
                        }
                        foreach (var andfilt in SEQUENTIALLY)
                        {
                            if (nxt)
                                sb_SEG.Append(raldaDex.STRINGS[219]);
                            nxt = true;
                            sb_SEG.Append(andfilt);
                        }

                        sb_SEG.Append(raldaDex.STRINGS[3807]);
                    }
                    else if (COLLECTIVELY.Count == 1)
                    {
                        sb_SEG.Append("\"dimensionFilter\":");
                        sb_SEG.Append("{\"andGroup\":{\"expressions\":[");
                        sb_SEG.Append(COLLECTIVELY[0]);
                        sb_SEG.Append(raldaDex.STRINGS[3807]);
                    }
                    else if (SEQUENTIALLY.Count == 1)
                    {
                        sb_SEG.Append("\"dimensionFilter\":");
                        sb_SEG.Append(SEQUENTIALLY[0]);
                    }

                    // Replaces the resolved raw clause from the settings with the generated
                    // clause.
                    DIMENSIONS_FILTER_CLAUSES = sb_SEG.ToString();
                }
                catch
                {
                    // Any exception while parsing, such as an entry without a space, returns one
                    // error for the dimension filters.
                    return raldaDex.ERROR(raldaDex.STRINGS[3858]);
                }
            }

            // Get the filterClauses for the metric filters->
            if (METRIC_OPERATORS.Count > 0)
            {
                // Same grouping scheme as the dimension filters, producing a metricFilter clause.
                // It has no case suffix, and every expression is a numericFilter.
                StringBuilder sb_SEG = new StringBuilder();
                try
                {
                    List<string> COLLECTIVELY = new List<string>();
                    List<string> SEQUENTIALLY = new List<string>();
                    string FILTER = null;
                    bool use_or = false;
                    bool seqByDate = false;
                    foreach (var metric in METRIC_OPERATORS)
                    {
                        seqByDate = false;
                        bool notExpression = false;
                        string dval = metric;

                        if (dval.StartsWith(GROUP_PREFIX))
                        {
                            seqByDate = true;
                            dval = dval.Substring(GROUP_PREFIX.Length);
                        }
                        else if (dval.StartsWith(GROUP_PREFIX_ALT))
                        {
                            seqByDate = true;
                            dval = dval.Substring(GROUP_PREFIX_ALT.Length);
                        }
                        else if (dval.StartsWith(JOIN_PREFIX))
                        {
                            dval = dval.Substring(JOIN_PREFIX.Length);
                        }

                        // Get the metric name->
                        string filterName = dval.Substring(0, dval.IndexOf(' '));
                        if (_CUSTOM_DIMENSIONS_REVERSE_CODE.ContainsKey(filterName))
                            raldaDex.LOG.Warning(raldaDex.STRINGS[3793] + filterName);

                        // Get the operator->
                        string filterOperator = dval.Substring(dval.IndexOf(' ') + 1);

                        string matchType = filterOperator;
                        if (filterOperator.Contains(' '))
                            matchType = filterOperator.Substring(0, filterOperator.IndexOf(' '));

                        if (matchType.StartsWith(NOT_PREFIX))
                        {
                            notExpression = true;
                            matchType = matchType.Replace(NOT_PREFIX, string.Empty);
                        }

                        string value = null;
                        if (filterOperator.Contains(' '))
                            value = filterOperator.Substring(filterOperator.IndexOf(' ') + 1);

                        StringBuilder buf = new StringBuilder();
                        buf.Append("{\"filter\":{\"fieldName\":\"");
                        buf.Append(filterName);
                        buf.Append("\",\"numericFilter\":{\"operation\":\"");
                        buf.Append(matchType);
                        buf.Append("\",\"value\":{\"doubleValue\":");
                        // The value is written unquoted as doubleValue, so the setting text must
                        // already be numeric for the body to hold a number. A missing value
                        // appends nothing.
                        buf.Append(value);
                        buf.Append(raldaDex.STRINGS[220]);
                        buf.Append(raldaDex.STRINGS[1312]);

                        if (notExpression)
                        {
                            buf.Append(raldaDex.STRINGS[220]);
                            buf.Insert(0, "{\"notExpression\":");
                        }

                        if (string.IsNullOrEmpty(FILTER))
                            FILTER = buf.ToString();
                        else if (seqByDate)
                        {
                            if (use_or)
                                COLLECTIVELY.Add(FILTER);
                            else
                                SEQUENTIALLY.Add(FILTER);

                            FILTER = buf.ToString();
                            use_or = false;
                        }
                        else
                        {
                            use_or = true;
                            FILTER = FILTER + raldaDex.STRINGS[219] + buf.ToString();
                        }
                    }

                    if (!string.IsNullOrEmpty(FILTER))
                    {
                        if (use_or)
                            COLLECTIVELY.Add(FILTER);
                        else
                            SEQUENTIALLY.Add(FILTER);
                    }

                    if (COLLECTIVELY.Count + SEQUENTIALLY.Count > 1)
                    {
                        sb_SEG.Append("\"metricFilter\":");
                        sb_SEG.Append("{\"orGroup\":{\"expressions\":[");
                        bool nxt = false;

                        foreach (var andfilt in COLLECTIVELY)
                        {
                            if (nxt)
                                sb_SEG.Append(raldaDex.STRINGS[219]);
                            nxt = true;
                            sb_SEG.Append("{\"andGroup\":{\"expressions\":[");
                            sb_SEG.Append(andfilt);
                            sb_SEG.Append(raldaDex.STRINGS[3807]);
                        }
                        foreach (var andfilt in SEQUENTIALLY)
                        {
                            if (nxt)
                                sb_SEG.Append(raldaDex.STRINGS[219]);
                            nxt = true;
                            sb_SEG.Append(andfilt);
                        }

                        sb_SEG.Append(raldaDex.STRINGS[3807]);
                    }
                    else if (COLLECTIVELY.Count == 1)
                    {
                        sb_SEG.Append("\"metricFilter\":");
                        sb_SEG.Append("{\"andGroup\":{\"expressions\":[");
                        sb_SEG.Append(COLLECTIVELY[0]);
                        sb_SEG.Append(raldaDex.STRINGS[3807]);
                    }
                    else if (SEQUENTIALLY.Count == 1)
                    {
                        sb_SEG.Append("\"metricFilter\":");
                        sb_SEG.Append(SEQUENTIALLY[0]);
                    }
                }
                catch
                {
                    return raldaDex.ERROR(raldaDex.STRINGS[3859]);
                }

                // The metric clause is appended after any dimension clause, joined by the same
                // separator used between expressions, so setPostBody receives both in one string.
                if (string.IsNullOrEmpty(DIMENSIONS_FILTER_CLAUSES))
                    DIMENSIONS_FILTER_CLAUSES = sb_SEG.ToString();
                else
                    DIMENSIONS_FILTER_CLAUSES = DIMENSIONS_FILTER_CLAUSES + raldaDex.STRINGS[219] + sb_SEG.ToString();
            }

            // Both dates default to today. The preset branch overwrites them, and the explicit
            // branch takes them from TryParseExact.
            DateTime START_DATE = DateTime.Today, END_DATE = DateTime.Today;
            string DATE;
            // Without a preset, the start and end strings come from the date parameter, are
            // placeholder-resolved, and are then adjusted by sequenceDates before being parsed as
            // yyyy-MM-dd.
            if (string.IsNullOrEmpty(DATE_RANGE_TYPE))
            {
                DATE = getStartDate(Parameters.DateParameter, "yyyy-MM-dd");
                if (DATE.Contains(raldaDex.STRINGS[190]))
                {
                    DATE = await Parameters.ResolveAsync(DATE, "yyyy-MM-dd", cts);
                }

                var ENDATE = getEndDate(Parameters.DateParameter, "yyyy-MM-dd");
                if (ENDATE.Contains(raldaDex.STRINGS[190]))
                {
                    ENDATE = await Parameters.ResolveAsync(ENDATE, "yyyy-MM-dd", cts);
                }

                string seq_step1_val = Parameters.GetString(raldaDex.STRINGS[789]);
                string seq_step2_val = Parameters.GetString(raldaDex.STRINGS[961]);

                sequenceDates(ref DATE, ref ENDATE, seqbefore, seq_step1_val, seq_step2_val);

                bool DATE_PARSE_SUCCESS = DateTime.TryParseExact(DATE, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out START_DATE);
                bool ENDATE_PARSE_SUCCESS = DateTime.TryParseExact(ENDATE, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out END_DATE);

                // When both dates fail, the error is split by cause: empty input, an unresolved
                // placeholder still holding the marker, or a plain format error. When only one
                // fails, just that date is named.
                if (!DATE_PARSE_SUCCESS && !ENDATE_PARSE_SUCCESS)
                {
                    if (string.IsNullOrEmpty(DATE) || string.IsNullOrEmpty(ENDATE))
                        return raldaDex.ERROR(raldaDex.STRINGS[3860] + DATE + raldaDex.STRINGS[491] + ENDATE);
                    else if (DATE.Contains(raldaDex.STRINGS[190]) || ENDATE.Contains(raldaDex.STRINGS[190]))
                        return raldaDex.ERROR(raldaDex.STRINGS[3861] + DATE + raldaDex.STRINGS[491] + ENDATE);
                    else
                        return raldaDex.ERROR(raldaDex.STRINGS[3862] + DATE + raldaDex.STRINGS[491] + ENDATE);
                }
                else if (!DATE_PARSE_SUCCESS)
                    return raldaDex.ERROR(raldaDex.STRINGS[3863] + DATE);
                else if (!ENDATE_PARSE_SUCCESS)
                    return raldaDex.ERROR(raldaDex.STRINGS[3864] + ENDATE);
            }
            else
            {
                // Presets are counted back from today, or from the same day one year earlier when
                // seqbefore is set.
                if (seqbefore)
                {
                    START_DATE = DateTime.Today.AddYears(-1);
                    END_DATE = DateTime.Today.AddYears(-1);
                }
                else
                {
                    START_DATE = DateTime.Today;
                    END_DATE = DateTime.Today;
                }

                // Each preset derives its range from END_DATE. For the seven-day preset on a
                // Wednesday, the range runs from the previous Wednesday through yesterday,
                // Tuesday.
                if (DATE_RANGE_TYPE == raldaDex.STRINGS[2892])
                {
                    START_DATE = END_DATE.AddDays(-1);
                    END_DATE = END_DATE.AddDays(-1);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[2894])
                {
                    // last seven days
                    START_DATE = END_DATE.AddDays(-7);
                    END_DATE = END_DATE.AddDays(-1);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3815])
                {
                    // this week from monday
                    int DIFF = ((int)END_DATE.DayOfWeek) - 1;
                    // DayOfWeek counts Sunday as 0, so a Sunday gives -1, which wraps to 6 and
                    // reaches back to Monday. On a Wednesday, DIFF is 2.
                    if (DIFF < 0)
                        DIFF = DIFF + 7;
                    START_DATE = END_DATE.AddDays(-1 * DIFF);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3816])
                {
                    // this week from sunday
                    int DIFF = ((int)END_DATE.DayOfWeek);
                    // DIFF is the DayOfWeek value itself, 0 for Sunday, so the range starts on the
                    // latest Sunday.
                    if (DIFF < 0)
                        DIFF = DIFF + 7;
                    START_DATE = END_DATE.AddDays(-1 * DIFF);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3817])
                {
                    // last week monday to sunday
                    int DIFF = ((int)END_DATE.DayOfWeek) - 1;
                    if (DIFF < 0)
                        DIFF = DIFF + 7;

                    // Steps back to this week's Monday and then seven more days. The end is six
                    // days later: the Sunday just before this week.
                    START_DATE = END_DATE.AddDays(-1 * DIFF - 7);
                    END_DATE = START_DATE.AddDays(6);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3818])
                {
                    // last week sunday to saturday
                    int DIFF = ((int)END_DATE.DayOfWeek);
                    if (DIFF < 0)
                        DIFF = DIFF + 7;

                    // Steps back to this week's Sunday and then seven more days. The end is six
                    // days later: the Saturday just before this week.
                    START_DATE = END_DATE.AddDays(-1 * DIFF - 7);
                    END_DATE = START_DATE.AddDays(6);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[2896])
                {
                    // last 28 days
                    START_DATE = END_DATE.AddDays(-28);
                    END_DATE = END_DATE.AddDays(-1);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3819])
                {
                    // last 30 days
                    START_DATE = END_DATE.AddDays(-30);
                    END_DATE = END_DATE.AddDays(-1);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3820])
                {
                    // last 90 days
                    START_DATE = END_DATE.AddDays(-90);
                    END_DATE = END_DATE.AddDays(-1);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3821])
                {
                    // last month
                    DateTime FIRST = new DateTime(END_DATE.Year, END_DATE.Month, 1);
                    // FIRST is the first day of END_DATE's month. The range therefore runs from
                    // the first day of the previous month to the day before FIRST, the last day of
                    // that month, whatever its length.
                    START_DATE = FIRST.AddMonths(-1);
                    END_DATE = FIRST.AddDays(-1);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3822])
                {
                    // last 12 months
                    START_DATE = END_DATE.AddMonths(-12);
                    END_DATE = END_DATE.AddDays(-1);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3823])
                {
                    // Previous calendar year: from 1 January through 31 December of the year
                    // before END_DATE's year.
                    START_DATE = new DateTime(END_DATE.Year - 1, 1, 1);
                    END_DATE = new DateTime(END_DATE.Year, 1, 1).AddDays(-1);
                }
                else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3824])
                {
                    // Year to date: the start moves to 1 January, and the end stays at the base
                    // date.
                    START_DATE = new DateTime(END_DATE.Year, 1, 1);
                }
            }

            // A reversed range is swapped, an end date in the future is clamped to today, and a
            // start that is still in the future is an error.
            if (START_DATE > END_DATE)
            {
                DateTime tmp = END_DATE;
                END_DATE = START_DATE;
                START_DATE = tmp;
            }

            if (END_DATE > DateTime.Today)
            {
                END_DATE = DateTime.Today;
            }

            if (START_DATE > DateTime.Today)
            {
                return raldaDex.ERROR(raldaDex.STRINGS[3865] + START_DATE.ToString("yyyy-MM-dd") + raldaDex.STRINGS[491] + END_DATE.ToString("yyyy-MM-dd"));
            }

            // The comparison range starts as a copy of the base range. If no comparison option
            // changes its start, the comparison fetch further down is skipped.
            DateTime COMP_START_DATE = START_DATE;
            DateTime COMP_END_DATE = END_DATE;

            bool COMP_YOY = Parameters.IsChecked(raldaDex.STRINGS[3827]);
            bool COMP_PREV = Parameters.IsChecked(raldaDex.STRINGS[3826]);
            bool COMP_CUSTOM = Parameters.IsChecked(raldaDex.STRINGS[3828]);
            bool COMP_DELTA = Parameters.IsChecked(raldaDex.STRINGS[3829]);
            bool COMP_DELTA_PCT = Parameters.IsChecked(raldaDex.STRINGS[3830]);
            // With a preset, COMP_END becomes the day before the base start, and COMP_START steps
            // back from the base start by the preset's length. For the seven-day preset, the
            // comparison is the seven days just before the base range.
            if (COMP_PREV)
            {
                if (!string.IsNullOrEmpty(DATE_RANGE_TYPE))
                {
                    COMP_END_DATE = COMP_START_DATE.AddDays(-1);
                    if (DATE_RANGE_TYPE == raldaDex.STRINGS[3831])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddDays(-1);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[2892])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddDays(-1);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[2894])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddDays(-7);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3816])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddDays(-7);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3815])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddDays(-7);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3817])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddDays(-7);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3818])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddDays(-7);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[2896])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddDays(-28);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3819])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddDays(-30);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3820])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddDays(-90);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3821])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddMonths(-1);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3822])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddMonths(-12);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3823])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddMonths(-12);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3824])
                    {
                        COMP_START_DATE = COMP_START_DATE.AddMonths(-12);
                    }
                }
                else if (!string.IsNullOrEmpty(Parameters.GetString(raldaDex.STRINGS[961])))
                {
                    // With a sequence setting, the comparison ends the day before the base start,
                    // and Parameters.AdjustDateRange sets its start from the STRINGS[325] value.
                    // Either date failing to parse is an error.
                    string SEQ_START = raldaDex.STRINGS[325];
                    string SEQ_END = COMP_START_DATE.AddDays(-1).ToString("yyyy-MM-dd");
                    Parameters.AdjustDateRange(ref SEQ_START, ref SEQ_END, "yyyy-MM-dd");
                    bool SEQ_START_OK = DateTime.TryParseExact(SEQ_START, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out COMP_START_DATE);
                    bool SEQ_END_OK = DateTime.TryParseExact(SEQ_END, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out COMP_END_DATE);
                    if (!SEQ_START_OK || !SEQ_END_OK)
                        return raldaDex.ERROR(raldaDex.STRINGS[3862] + SEQ_START + raldaDex.STRINGS[491] + SEQ_END);
                }
                else
                {
                    // previous period of the same length
                    var RANGE = (COMP_END_DATE - COMP_START_DATE);
                    // For a base range from day 10 to day 16, RANGE is 6 days, so the comparison
                    // runs from day 3 to day 9, the same seven days in length.
                    COMP_END_DATE = START_DATE.AddDays(-1);
                    COMP_START_DATE = COMP_END_DATE.AddDays(-1 * RANGE.TotalDays);
                }
            }
            else if (COMP_YOY)
            {
                // Both comparison dates move back one calendar year; AddYears maps 29 February to
                // 28 February.
                COMP_START_DATE = COMP_START_DATE.AddYears(-1);
                COMP_END_DATE = COMP_END_DATE.AddYears(-1);
            }
            else if (COMP_CUSTOM)
            {
                // The first pair of settings gives the comparison start, and the second pair gives
                // the end. In each pair, the plain value is used when non-empty, otherwise the
                // resolved one. A failed TryParseExact sets the date to DateTime.MinValue, and an
                // empty pair leaves the copied base date in place.
                var CUS_S_DATE = Parameters.GetString(raldaDex.STRINGS[3832], "yyyy-MM-dd");
                var CUS_E_DATE = await Parameters.ResolveAsync(Parameters.GetString(raldaDex.STRINGS[3833]), "yyyy-MM-dd", cts);

                if (!string.IsNullOrEmpty(CUS_S_DATE))
                {
                    DateTime.TryParseExact(CUS_S_DATE, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out COMP_START_DATE);
                }
                else if (!string.IsNullOrEmpty(CUS_E_DATE))
                {
                    DateTime.TryParseExact(CUS_E_DATE, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out COMP_START_DATE);
                }

                var COMP_CUS_S_DATE = Parameters.GetString(raldaDex.STRINGS[3834], "yyyy-MM-dd");
                var COMP_CUS_E_DATE = await Parameters.ResolveAsync(Parameters.GetString(raldaDex.STRINGS[3835]), "yyyy-MM-dd", cts);

                if (!string.IsNullOrEmpty(COMP_CUS_S_DATE))
                {
                    DateTime.TryParseExact(COMP_CUS_S_DATE, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out COMP_END_DATE);
                }
                else if (!string.IsNullOrEmpty(COMP_CUS_E_DATE))
                {
                    DateTime.TryParseExact(COMP_CUS_E_DATE, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out COMP_END_DATE);
                }
            }
            else if (seqcompare)
            {
                // Unlike the options above, this branch moves the base range itself and then
                // copies it into the comparison dates. START_DATE then equals COMP_START_DATE, so
                // only the shifted range is fetched.
                if (!string.IsNullOrEmpty(DATE_RANGE_TYPE))
                {
                    END_DATE = START_DATE.AddDays(-1);

                    if (DATE_RANGE_TYPE == raldaDex.STRINGS[2892])
                    {
                        START_DATE = START_DATE.AddDays(-1);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[2894])
                    {
                        START_DATE = START_DATE.AddDays(-7);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[2895])
                    {
                        START_DATE = START_DATE.AddDays(-14);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3819])
                    {
                        START_DATE = START_DATE.AddDays(-30);
                    }
                    else if (DATE_RANGE_TYPE == raldaDex.STRINGS[3821])
                    {
                        START_DATE = START_DATE.AddMonths(-1);
                    }
                }
                else if (!string.IsNullOrEmpty(Parameters.GetString(raldaDex.STRINGS[961])))
                {
                    string SEQ_START = raldaDex.STRINGS[325];
                    string SEQ_END = START_DATE.AddDays(-1).ToString("yyyy-MM-dd");
                    string seq_step1_val = Parameters.GetString(raldaDex.STRINGS[789]);
                    string seq_step2_val = Parameters.GetString(raldaDex.STRINGS[961]);
                    sequenceDates(ref SEQ_START, ref SEQ_END, seqbefore, seq_step1_val, seq_step2_val);
                    bool SEQ_START_OK = DateTime.TryParseExact(SEQ_START, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out START_DATE);
                    bool SEQ_END_OK = DateTime.TryParseExact(SEQ_END, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out END_DATE);
                    // Either sequence date failing to parse ends the run, with both strings in the
                    // message.
                    if (!SEQ_START_OK || !SEQ_END_OK)
                        return raldaDex.ERROR(raldaDex.STRINGS[3866] + SEQ_START + " " + SEQ_END);
                }
                else
                {
                    // previous period of the same length
                    var RANGE = (END_DATE - START_DATE);
                    END_DATE = START_DATE.AddDays(-1);
                    START_DATE = END_DATE.AddDays(-1 * RANGE.TotalDays);
                }
                COMP_START_DATE = START_DATE;
                COMP_END_DATE = END_DATE;
            }

            // Passed unchanged to every APILOOPER call.
            string DATERANGES = "POST";

            // The columns named here are passed to MergeColumns. When VIEW_AS splits the range,
            // the chunk label column is inserted at the front.
            List<string> COLORING = new List<string>();
            COLORING.AddRange(METRICS);

            // Maps each VIEW_AS value to the name of the label column inserted in front of each
            // chunk's rows. A VIEW_AS outside these four keys produces no chunks, so no request is
            // made for it.
            Dictionary<string, string> ANNODIMMAP = new Dictionary<string, string>() {
                                { raldaDex.STRINGS[2938], raldaDex.STRINGS[3837] },
                                { raldaDex.STRINGS[2936], raldaDex.STRINGS[3838] },
                                { raldaDex.STRINGS[3839], raldaDex.STRINGS[3840] },
                                { raldaDex.STRINGS[3101], raldaDex.STRINGS[3841] } };

            try
            {
                foreach (var currentView in VIEWS)
                {
                    // Blank view entries are skipped, and cancellation is checked once per view
                    // before any of its requests.
                    if (string.IsNullOrEmpty(currentView))
                        continue;

                    if (cts.IsCancellationRequested)
                        return raldaDex.ERROR(raldaDex.STRINGS[48]);

                    // The display name defaults to STRINGS[325]. A failure while searching
                    // ACCOUNTS is swallowed and leaves that default.
                    string view_as_display = raldaDex.STRINGS[325];

                    try
                    {
                        foreach (Account account in ACCOUNTS)
                        {
                            bool fnd = false;
                            foreach (Profile profile in account.Profiles)
                            {
                                if (currentView == profile.Id)
                                {
                                    view_as_display = profile.Name;
                                    fnd = true;
                                    break;
                                }
                            }
                            if (fnd) break;
                        }
                    }
                    catch
                    {
                    }

                    AeTable VIEW_DATA = new AeTable();
                    // At most 16 requests for this view run at once, and the same semaphore serves
                    // both the base and the comparison fetch. EACH is cleared so this view's chunk
                    // results start at index 0.
                    var throttle = new SemaphoreSlim(16);
                    EACH.Clear();
                    var tasks = new List<Task>();

                    AeTable BASE_DATA = new AeTable();
                    List<string> DATERANGEPARAMS = new List<string>();

                    if (string.IsNullOrEmpty(VIEW_AS))
                    {
                        // No VIEW_AS: a single range covering the whole base period.
                        DATERANGEPARAMS.Add("\"startDate\":\"" + START_DATE.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + END_DATE.ToString("yyyy-MM-dd") + "\"");
                    }
                    else if (VIEW_AS == raldaDex.STRINGS[2938]) // monthly
                    {
                        COLORING.Insert(0, ANNODIMMAP[VIEW_AS]);

                        // days in month
                        var MO_BUILD = START_DATE;
                        // Chunks are month-length windows counted from the start date, not
                        // calendar months: a start on the 15th ends on the 14th of the next month.
                        // The last chunk is cut off at END_DATE.
                        var MO_END = MO_BUILD.AddMonths(1).AddDays(-1);
                        if (MO_END > END_DATE)
                            MO_END = END_DATE;
                        while (MO_BUILD <= END_DATE)
                        {
                            DATERANGEPARAMS.Add("\"startDate\":\"" + MO_BUILD.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + MO_END.ToString("yyyy-MM-dd") + "\"");
                            MO_BUILD = MO_END.AddDays(1);
                            MO_END = MO_BUILD.AddMonths(1).AddDays(-1);
                            if (MO_END > END_DATE)
                                MO_END = END_DATE;
                        }
                    }
                    else if (VIEW_AS == raldaDex.STRINGS[2936]) // weekly
                    {
                        COLORING.Insert(0, ANNODIMMAP[VIEW_AS]);

                        // First Day of week = Sunday
                        var WO_BUILD = START_DATE;
                        // Adding 6 minus DayOfWeek reaches the Saturday of the start's week. A
                        // Wednesday start gives a first chunk of four days, followed by full
                        // seven-day chunks.
                        var WO_END = WO_BUILD.AddDays(6 - (int)WO_BUILD.DayOfWeek).Date;
                        if (WO_END > END_DATE)
                            WO_END = END_DATE;

                        while (WO_BUILD <= END_DATE)
                        {
                            DATERANGEPARAMS.Add("\"startDate\":\"" + WO_BUILD.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + WO_END.ToString("yyyy-MM-dd") + "\"");
                            WO_BUILD = WO_END.AddDays(1);
                            WO_END = WO_BUILD.AddDays(6);
                            if (WO_END > END_DATE)
                                WO_END = END_DATE;
                        }
                    }
                    else if (VIEW_AS == raldaDex.STRINGS[3839]) // weekly (monday start)
                    {
                        COLORING.Insert(0, ANNODIMMAP[VIEW_AS]);

                        // First Day of week = Monday
                        var WO_BUILD = START_DATE;
                        // (7 - DayOfWeek) % 7 reaches the next Sunday. A Wednesday start gives
                        // Wednesday to Sunday, and a Sunday start gives a first chunk of one day.
                        var WO_END = WO_BUILD.AddDays((7 - (int)WO_BUILD.DayOfWeek) % 7).Date;
                        if (WO_END > END_DATE)
                            WO_END = END_DATE;

                        while (WO_BUILD <= END_DATE)
                        {
                            DATERANGEPARAMS.Add("\"startDate\":\"" + WO_BUILD.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + WO_END.ToString("yyyy-MM-dd") + "\"");
                            WO_BUILD = WO_END.AddDays(1);
                            WO_END = WO_BUILD.AddDays(6);
                            if (WO_END > END_DATE)
                                WO_END = END_DATE;
                        }
                    }
                    else if (VIEW_AS == raldaDex.STRINGS[3101]) // days
                    {
                        COLORING.Insert(0, ANNODIMMAP[VIEW_AS]);

                        // One chunk per day, so a seven-day range issues seven requests.
                        var DO_BUILD = START_DATE;
                        var DO_END = DO_BUILD;
                        if (DO_END > END_DATE)
                            DO_END = END_DATE;

                        while (DO_BUILD <= END_DATE)
                        {
                            DATERANGEPARAMS.Add("\"startDate\":\"" + DO_BUILD.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + DO_END.ToString("yyyy-MM-dd") + "\"");
                            DO_BUILD = DO_END.AddDays(1);
                            DO_END = DO_BUILD;
                            if (DO_END > END_DATE)
                                DO_END = END_DATE;
                        }
                    }
                    
                    // refactor - multiple async calls
                    for (var dpIdx = 0; dpIdx < DATERANGEPARAMS.Count; dpIdx ++)
                    {
                        // Each chunk gets fresh header and body builders, so concurrent requests
                        // never share one.
                        string daterange = DATERANGEPARAMS[dpIdx];
                        StringBuilder POST_BODY = new StringBuilder();
                        StringBuilder POST_HEADER = new StringBuilder();

                        setPostBody(
                            currentView, 
                            METRICS, 
                            DIMENSIONS, 
                            daterange, 
                            maxResults, 
                            DIMENSIONS_FILTER_CLAUSES, 
                            ORDER_BY, 
                            ref POST_HEADER, 
                            ref POST_BODY);

                        // threading pool with Task
                        var idx = dpIdx;
                        // The loop variable is copied into idx because a for loop variable is
                        // shared across iterations, and the lambda would otherwise see a later
                        // value. WaitAsync runs before Task.Run, so the loop pauses while 16
                        // requests are pending. The finally releases the slot even when APILOOPER
                        // throws.
                        await throttle.WaitAsync();
                        tasks.Add(Task.Run(async () =>
                        {
                            try
                            {
                                await APILOOPER(service_account, DATERANGES, currentView, POST_HEADER, POST_BODY, idx, REQUEST_OPTION_A, REQUEST_OPTION_B, null, maxResults, cts);
                            }
                            finally
                            {
                                throttle.Release();
                            }
                        }));
                    }
                    // WhenAll rethrows the exception of a failed request, which the outer catch
                    // turns into an error for the whole run.
                    await Task.WhenAll(tasks);

                    // With no VIEW_AS there is a single chunk, read from EACH[0]. Otherwise each
                    // chunk gets a label column holding its index formatted with STRINGS[3842],
                    // and the chunks are stacked in index order.
                    if (string.IsNullOrEmpty(VIEW_AS))
                        BASE_DATA = EACH[0];
                    else
                    {
                        for (var k1 = 0; k1 < DATERANGEPARAMS.Count(); k1++)
                        {
                            var k1s = k1.ToString(raldaDex.STRINGS[3842]);
                            List<string> VAL = new List<string>();
                            for (int i = 0, imax = EACH[k1].RowCount; i < imax; i++)
                                VAL.Add(k1s);

                            EACH[k1].InsertColumn(0, VAL, ANNODIMMAP[VIEW_AS]);
                            BASE_DATA.Append(EACH[k1]);
                        }
                    }

                    // When the metrics include any of the three annotation names, per-row
                    // annotation text is built from a date-typed column named STRINGS[666].
                    // Without that column, the run ends with an error.
                    if (METRICS.Contains(raldaDex.STRINGS[3843]) ||
                        METRICS.Contains(raldaDex.STRINGS[3844]) ||
                        METRICS.Contains(raldaDex.STRINGS[3845]))
                    {
                        List<string> ANNOTATION_TITLES = new List<string>();
                        List<string> ANNOTATION_DESCRIPTION = new List<string>();
                        List<string> ANNOTATION_COLORS = new List<string>();

                        int AnnotationDateIndex = -1;

                        for (int i = 0; i < BASE_DATA.ColumnNames.Count; i++)
                            if (BASE_DATA.ColumnNames[i] == raldaDex.STRINGS[666] && BASE_DATA.ColumnTypes[i] == 3)
                            {
                                AnnotationDateIndex = i;
                                break;
                            }

                        if (AnnotationDateIndex == -1)
                            return raldaDex.ERROR(raldaDex.STRINGS[3846]);

                        var annotateList = await getAnnotationsForView(service_account, currentView, START_DATE.ToString("yyyy-MM-dd"), END_DATE.ToString("yyyy-MM-dd"), cts);
                        if (annotateList == null)
                        {
                            // Each row starts with null in all three lists. Every matching
                            // annotation that is not skipped is appended after a newline, so a row
                            // with two matches holds both titles. Rows with a null date keep their
                            // nulls.
                            for (int rowidx = 0; rowidx < BASE_DATA.RowCount; rowidx++)
                            {
                                ANNOTATION_TITLES.Add(null);
                                ANNOTATION_DESCRIPTION.Add(null);
                                ANNOTATION_COLORS.Add(null);

                                foreach (Annotation annotation in annotations)
                                {
                                    if (SKIP_HIDDEN_ANNOTATIONS && annotation.IsHidden)
                                        continue;

                                    var theDate = BASE_DATA.DateColumns[AnnotationDateIndex][rowidx];
                                    if (theDate == null)
                                        continue;

                                    if (annotation.annotationDateRange != null)
                                    {
                                        // The date parts are compared in order, year, month, then
                                        // day, and a zero part means unspecified. A row is skipped
                                        // when it falls before the start or after the end.
                                        if (annotation.annotationDateRange.startDate.year != 0 && annotation.annotationDateRange.startDate.year != theDate.Value.Year)
                                        {
                                            if (annotation.annotationDateRange.startDate.year > theDate.Value.Year)
                                                continue;
                                        }
                                        else if (annotation.annotationDateRange.startDate.month != 0 && annotation.annotationDateRange.startDate.month != theDate.Value.Month)
                                        {
                                            if (annotation.annotationDateRange.startDate.month > theDate.Value.Month)
                                                continue;
                                        }
                                        else if (annotation.annotationDateRange.startDate.day != 0)
                                            if (annotation.annotationDateRange.startDate.day > theDate.Value.Day)
                                                continue;

                                        // The end test mirrors the start test: a differing year
                                        // decides on its own, and a row is skipped only when it
                                        // falls later than the end part being compared.
                                        if (annotation.annotationDateRange.endDate.year != 0 && annotation.annotationDateRange.endDate.year != theDate.Value.Year)
                                        {
                                            if (annotation.annotationDateRange.endDate.year < theDate.Value.Year)
                                                continue;
                                        }
                                        else if (annotation.annotationDateRange.endDate.month != 0 && annotation.annotationDateRange.endDate.month != theDate.Value.Month)
                                        {
                                            if (annotation.annotationDateRange.endDate.month < theDate.Value.Month)
                                                continue;
                                        }
                                        else if (annotation.annotationDateRange.endDate.day != 0)
                                            if (annotation.annotationDateRange.endDate.day < theDate.Value.Day)
                                                continue;

                                        if (ANNOTATION_TITLES[rowidx] == null)
                                            ANNOTATION_TITLES[rowidx] = annotation.title;
                                        else
                                            ANNOTATION_TITLES[rowidx] += Environment.NewLine + annotation.title;

                                        if (ANNOTATION_DESCRIPTION[rowidx] == null)
                                            ANNOTATION_DESCRIPTION[rowidx] = annotation.description;
                                        else
                                            ANNOTATION_DESCRIPTION[rowidx] += Environment.NewLine + annotation.description;

                                        if (ANNOTATION_COLORS[rowidx] == null)
                                            ANNOTATION_COLORS[rowidx] = annotation.color?.ToLower();
                                        else
                                            ANNOTATION_COLORS[rowidx] += Environment.NewLine + annotation.color?.ToLower();
                                    }
                                    else if (annotation.annotationDate != null)
                                    {
                                        // A single date matches when every non-zero part equals
                                        // the row's part, so a year of 0 matches that month and
                                        // day in any year.
                                        if (annotation.annotationDate.year != 0)
                                            if (annotation.annotationDate.year != theDate.Value.Year)
                                                continue;

                                        if (annotation.annotationDate.month != 0)
                                            if (annotation.annotationDate.month != theDate.Value.Month)
                                                continue;

                                        if (annotation.annotationDate.day != 0)
                                            if (annotation.annotationDate.day != theDate.Value.Day)
                                                continue;

                                        if (ANNOTATION_TITLES[rowidx] == null)
                                            ANNOTATION_TITLES[rowidx] = annotation.title;
                                        else
                                            ANNOTATION_TITLES[rowidx] += Environment.NewLine + annotation.title;

                                        if (ANNOTATION_DESCRIPTION[rowidx] == null)
                                            ANNOTATION_DESCRIPTION[rowidx] = annotation.description;
                                        else
                                            ANNOTATION_DESCRIPTION[rowidx] += Environment.NewLine + annotation.description;

                                        if (ANNOTATION_COLORS[rowidx] == null)
                                            ANNOTATION_COLORS[rowidx] = annotation.color?.ToLower();
                                        else
                                            ANNOTATION_COLORS[rowidx] += Environment.NewLine + annotation.color?.ToLower();
                                    }
                                }
                            }
                        }

                        // Each annotation column is inserted at the index its name holds in
                        // METRICS.
                        for (var i = 0; i < METRICS.Count; i++)
                            if (METRICS[i] == raldaDex.STRINGS[3843])
                                BASE_DATA.InsertColumn(i, ANNOTATION_TITLES, raldaDex.STRINGS[3843]);
                            else if (METRICS[i] == raldaDex.STRINGS[3844])
                                BASE_DATA.InsertColumn(i, ANNOTATION_DESCRIPTION, raldaDex.STRINGS[3844]);
                            else if (METRICS[i] == raldaDex.STRINGS[3845])
                                BASE_DATA.InsertColumn(i, ANNOTATION_COLORS, raldaDex.STRINGS[3845]);
                    }

                    // EACH is cleared again, so the comparison chunks also start at index 0.
                    EACH.Clear();
                    var tasksOrig = new List<Task>();

                    AeTable COMP_DATA = new AeTable();
                    // The comparison fetch runs only when its start differs from the base start.
                    // It repeats the chunking, throttled requests, stacking and annotation steps
                    // over COMP_START_DATE to COMP_END_DATE.
                    if (START_DATE != COMP_START_DATE)
                    {
                        DATERANGEPARAMS = new List<string>();

                        if (string.IsNullOrEmpty(VIEW_AS))
                        {
                            DATERANGEPARAMS.Add("\"startDate\":\"" + COMP_START_DATE.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + COMP_END_DATE.ToString("yyyy-MM-dd") + "\"");
                        }
                        else if (VIEW_AS == raldaDex.STRINGS[2938]) // monthly
                        {
                            // Same month-length windows as the base fetch, cut off at
                            // COMP_END_DATE.
                            var MO_BUILD = COMP_START_DATE;
                            var MO_END = MO_BUILD.AddMonths(1).AddDays(-1);
                            if (MO_END > COMP_END_DATE)
                                MO_END = COMP_END_DATE;
                            while (MO_BUILD <= COMP_END_DATE)
                            {
                                DATERANGEPARAMS.Add("\"startDate\":\"" + MO_BUILD.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + MO_END.ToString("yyyy-MM-dd") + "\"");
                                MO_BUILD = MO_END.AddDays(1);
                                MO_END = MO_BUILD.AddMonths(1).AddDays(-1);
                                if (MO_END > COMP_END_DATE)
                                    MO_END = COMP_END_DATE;
                            }
                        }
                        else if (VIEW_AS == raldaDex.STRINGS[2936]) // weekly
                        {
                            // First Day of week = Sunday
                            var WO_BUILD = COMP_START_DATE;
                            var WO_END = WO_BUILD.AddDays(6 - (int)WO_BUILD.DayOfWeek).Date;
                            if (WO_END > COMP_END_DATE)
                                WO_END = COMP_END_DATE;

                            while (WO_BUILD <= COMP_END_DATE)
                            {
                                DATERANGEPARAMS.Add("\"startDate\":\"" + WO_BUILD.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + WO_END.ToString("yyyy-MM-dd") + "\"");
                                WO_BUILD = WO_END.AddDays(1);
                                WO_END = WO_BUILD.AddDays(6);
                                if (WO_END > COMP_END_DATE)
                                    WO_END = COMP_END_DATE;
                            }
                        }
                        else if (VIEW_AS == raldaDex.STRINGS[3839]) // weekly (monday start)
                        {
                            // First Day of week = Monday
                            var WO_BUILD = COMP_START_DATE;
                            var WO_END = WO_BUILD.AddDays((7 - (int)WO_BUILD.DayOfWeek) % 7).Date;
                            if (WO_END > COMP_END_DATE)
                                WO_END = COMP_END_DATE;

                            while (WO_BUILD <= COMP_END_DATE)
                            {
                                DATERANGEPARAMS.Add("\"startDate\":\"" + WO_BUILD.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + WO_END.ToString("yyyy-MM-dd") + "\"");
                                WO_BUILD = WO_END.AddDays(1);
                                WO_END = WO_BUILD.AddDays(6);
                                if (WO_END > COMP_END_DATE)
                                    WO_END = COMP_END_DATE;
                            }
                        }
                        else if (VIEW_AS == raldaDex.STRINGS[3101]) // days
                        {
                            var DO_BUILD = COMP_START_DATE;
                            var DO_END = DO_BUILD;
                            if (DO_END > COMP_END_DATE)
                                DO_END = COMP_END_DATE;

                            while (DO_BUILD <= COMP_END_DATE)
                            {
                                DATERANGEPARAMS.Add("\"startDate\":\"" + DO_BUILD.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + DO_END.ToString("yyyy-MM-dd") + "\"");
                                DO_BUILD = DO_END.AddDays(1);
                                DO_END = DO_BUILD;
                                if (DO_END > COMP_END_DATE)
                                    DO_END = COMP_END_DATE;
                            }
                        }

                        // refactor - multiple async calls
                        for (var dpIdx = 0; dpIdx < DATERANGEPARAMS.Count; dpIdx++)
                        {
                            string daterange = DATERANGEPARAMS[dpIdx];
                            StringBuilder POST_BODY = new StringBuilder();
                            StringBuilder POST_HEADER = new StringBuilder();

                            setPostBody(
                                currentView, 
                                METRICS, 
                                DIMENSIONS, 
                                daterange, 
                                maxResults, 
                                DIMENSIONS_FILTER_CLAUSES, 
                                ORDER_BY, 
                                ref POST_HEADER, 
                                ref POST_BODY);

                            var idx = dpIdx;
                            await throttle.WaitAsync();
                            tasksOrig.Add(Task.Run(async () =>
                            {
                                try
                                {
                                    await APILOOPER(service_account, DATERANGES, currentView, POST_HEADER, POST_BODY, idx, REQUEST_OPTION_A, REQUEST_OPTION_B, null, maxResults, cts);
                                }
                                finally
                                {
                                    throttle.Release();
                                }
                            }));
                        }
                        await Task.WhenAll(tasksOrig);

                        // Same stacking as for the base data, driven by the count of comparison
                        // chunks.
                        if (string.IsNullOrEmpty(VIEW_AS))
                            COMP_DATA = EACH[0];
                        else
                        {
                            for (var k1 = 0; k1 < DATERANGEPARAMS.Count(); k1++)
                            {
                                var k1s = k1.ToString(raldaDex.STRINGS[3842]);
                                List<string> VAL = new List<string>();
                                for (int i = 0, imax = EACH[k1].RowCount; i < imax; i++)
                                    VAL.Add(k1s);

                                EACH[k1].InsertColumn(0, VAL, ANNODIMMAP[VIEW_AS]);
                                COMP_DATA.Append(EACH[k1]);
                            }
                        }

                        if (METRICS.Contains(raldaDex.STRINGS[3843]) ||
                            METRICS.Contains(raldaDex.STRINGS[3844]) ||
                            METRICS.Contains(raldaDex.STRINGS[3845]))
                        {
                            List<string> ANNOTATION_TITLES = new List<string>();
                            List<string> ANNOTATION_DESCRIPTION = new List<string>();
                            List<string> ANNOTATION_COLORS = new List<string>();

                            int AnnotationDateIndex = -1;

                            for (int i = 0; i < COMP_DATA.ColumnNames.Count; i++)
                                if (COMP_DATA.ColumnNames[i] == raldaDex.STRINGS[666] && COMP_DATA.ColumnTypes[i] == 3)
                                {
                                    AnnotationDateIndex = i;
                                    break;
                                }

                            if (AnnotationDateIndex == -1)
                                return raldaDex.ERROR(raldaDex.STRINGS[3846]);

                            var annotateList = await getAnnotationsForView(service_account, currentView, COMP_START_DATE.ToString("yyyy-MM-dd"), COMP_END_DATE.ToString("yyyy-MM-dd"), cts);
                            if (annotateList == null)
                            {
                                for (int rowidx = 0; rowidx < COMP_DATA.RowCount; rowidx++)
                                {
                                    ANNOTATION_COLORS.Add(null);
                                    ANNOTATION_DESCRIPTION.Add(null);
                                    ANNOTATION_TITLES.Add(null);

                                    foreach (Annotation annotation in annotations)
                                    {
                                        if (SKIP_HIDDEN_ANNOTATIONS && annotation.IsHidden)
                                            continue;

                                        var theDate = COMP_DATA.DateColumns[AnnotationDateIndex][rowidx];
                                        if (theDate == null)
                                            continue;

                                        if (annotation.annotationDateRange != null)
                                        {
                                            if (annotation.annotationDateRange.startDate.year != 0 && annotation.annotationDateRange.startDate.year != theDate.Value.Year)
                                            {
                                                if (annotation.annotationDateRange.startDate.year > theDate.Value.Year)
                                                    continue;
                                            }
                                            else if (annotation.annotationDateRange.startDate.month != 0 && annotation.annotationDateRange.startDate.month != theDate.Value.Month)
                                            {
                                                if (annotation.annotationDateRange.startDate.month > theDate.Value.Month)
                                                    continue;
                                            }
                                            else if (annotation.annotationDateRange.startDate.day != 0)
                                                if (annotation.annotationDateRange.startDate.day > theDate.Value.Day)
                                                    continue;

                                            if (annotation.annotationDateRange.endDate.year != 0 && annotation.annotationDateRange.endDate.year != theDate.Value.Year)
                                            {
                                                if (annotation.annotationDateRange.endDate.year < theDate.Value.Year)
                                                    continue;
                                            }
                                            else if (annotation.annotationDateRange.endDate.month != 0 && annotation.annotationDateRange.endDate.month != theDate.Value.Month)
                                            {
                                                if (annotation.annotationDateRange.endDate.month < theDate.Value.Month)
                                                    continue;
                                            }
                                            else if (annotation.annotationDateRange.endDate.day != 0)
                                                if (annotation.annotationDateRange.endDate.day < theDate.Value.Day)
                                                    continue;

                                            if (ANNOTATION_COLORS[rowidx] == null)
                                                ANNOTATION_COLORS[rowidx] = annotation.title;
                                            else
                                                ANNOTATION_COLORS[rowidx] += Environment.NewLine + annotation.title;

                                            if (ANNOTATION_DESCRIPTION[rowidx] == null)
                                                ANNOTATION_DESCRIPTION[rowidx] = annotation.description;
                                            else
                                                ANNOTATION_DESCRIPTION[rowidx] += Environment.NewLine + annotation.description;

                                            if (ANNOTATION_TITLES[rowidx] == null)
                                                ANNOTATION_TITLES[rowidx] = annotation.color?.ToLower();
                                            else
                                                ANNOTATION_TITLES[rowidx] += Environment.NewLine + annotation.color?.ToLower();
                                        }
                                        else if (annotation.annotationDate != null)
                                        {
                                            if (annotation.annotationDate.year != 0)
                                                if (annotation.annotationDate.year != theDate.Value.Year)
                                                    continue;

                                            if (annotation.annotationDate.month != 0)
                                                if (annotation.annotationDate.month != theDate.Value.Month)
                                                    continue;

                                            if (annotation.annotationDate.day != 0)
                                                if (annotation.annotationDate.day != theDate.Value.Day)
                                                    continue;

                                            if (ANNOTATION_COLORS[rowidx] == null)
                                                ANNOTATION_COLORS[rowidx] = annotation.title;
                                            else
                                                ANNOTATION_COLORS[rowidx] += Environment.NewLine + annotation.title;

                                            if (ANNOTATION_DESCRIPTION[rowidx] == null)
                                                ANNOTATION_DESCRIPTION[rowidx] = annotation.description;
                                            else
                                                ANNOTATION_DESCRIPTION[rowidx] += Environment.NewLine + annotation.description;

                                            if (ANNOTATION_TITLES[rowidx] == null)
                                                ANNOTATION_TITLES[rowidx] = annotation.color?.ToLower();
                                            else
                                                ANNOTATION_TITLES[rowidx] += Environment.NewLine + annotation.color?.ToLower();
                                        }
                                    }
                                }
                            }

                            for (var i = 0; i < METRICS.Count; i++)
                                if (METRICS[i] == raldaDex.STRINGS[3843])
                                    COMP_DATA.InsertColumn(i, ANNOTATION_COLORS, raldaDex.STRINGS[3843]);
                                else if (METRICS[i] == raldaDex.STRINGS[3844])
                                    COMP_DATA.InsertColumn(i, ANNOTATION_DESCRIPTION, raldaDex.STRINGS[3844]);
                                else if (METRICS[i] == raldaDex.STRINGS[3845])
                                    COMP_DATA.InsertColumn(i, ANNOTATION_TITLES, raldaDex.STRINGS[3845]);
                        }
                    }

                    // Checked after both fetches, so a cancelled run does not start merging.
                    if (cts.IsCancellationRequested)
                        return raldaDex.ERROR(raldaDex.STRINGS[48]);

                    AeTable MERGED = new AeTable();
                    // Equal starts mean there is no comparison data, so the base table is used on
                    // its own.
                    if (START_DATE == COMP_START_DATE) // if dates match then skip
                        VIEW_DATA.Append(BASE_DATA);
                    else // else generate the COMP dataset
                    {
                        if (!cts.IsCancellationRequested)
                        {
                            // The comparison table is merged first and the base table second. Each
                            // MergeColumns call gets a description that holds the range dates and
                            // ends in a newline. When both tables have rows, the base table's name
                            // wins because it is set last.
                            if (COMP_DATA.RowCount > 0)
                            {
                                var curName = COMP_DATA.Name;
                                if (!string.IsNullOrEmpty(curName))
                                    MERGED.Name = curName;

                                string curDesc = COMP_START_DATE.ToString(raldaDex.STRINGS[3847]) + raldaDex.STRINGS[3848] + COMP_END_DATE.ToString("yyyy-MM-dd") + raldaDex.STRINGS[171] + Environment.NewLine;
                                MERGED.MergeColumns(COMP_DATA, COLORING, curDesc);
                            }
                            if (BASE_DATA.RowCount > 0)
                            {
                                var oldName = BASE_DATA.Name;
                                if (!string.IsNullOrEmpty(oldName))
                                    MERGED.Name = oldName;

                                string oldDesc = START_DATE.ToString(raldaDex.STRINGS[3847]) + raldaDex.STRINGS[3848] + END_DATE.ToString("yyyy-MM-dd") + raldaDex.STRINGS[171] + Environment.NewLine;
                                MERGED.MergeColumns(BASE_DATA, COLORING, oldDesc);
                            }
                        }

                        // With a comparison option, the columns are regrouped. Text (type 1) and
                        // date (type 3) columns are copied, empty ones (type 0) are recreated, and
                        // number columns (type 2) are collected in xx for pairing.
                        if (COMP_PREV || COMP_YOY || COMP_CUSTOM)
                        {
                            AeTable ORDERED = new AeTable();
                            ORDERED.Name = MERGED.Name;
                            List<int> xx = new List<int>();
                            for (var colIdx = 0; colIdx < MERGED.ColumnNames.Count(); colIdx++)
                            {
                                if (MERGED.ColumnTypes[colIdx] == 1)
                                    ORDERED.addColumn(MERGED.TextColumns[colIdx], MERGED.ColumnNames[colIdx]);
                                else if (MERGED.ColumnTypes[colIdx] == 2)
                                    xx.Add(colIdx);
                                else if (MERGED.ColumnTypes[colIdx] == 3)
                                    ORDERED.addColumn(MERGED.DateColumns[colIdx], MERGED.ColumnNames[colIdx]);
                                else if (MERGED.ColumnTypes[colIdx] == 0)
                                    ORDERED.addEmptyColumn(MERGED.ColumnNames[colIdx]);
                            }

                            List<string> UNIQFND = new List<string>();

                            for (var i = 0; i < xx.Count(); i++)
                            {
                                var same1 = xx[i];
                                var sames = MERGED.ColumnNames[same1];
                                if (sames.Contains(Environment.NewLine))
                                {
                                    // The tag is the part of the column name after its first
                                    // newline, that is, the name without the range description
                                    // that MergeColumns prefixed.
                                    string tag = sames.Substring(sames.IndexOf(Environment.NewLine) + Environment.NewLine.Length);
                                    if (!UNIQFND.Contains(tag))
                                    {
                                        // The first number column carrying a tag is added,
                                        // followed by every later column with the same tag, each
                                        // followed by its optional delta and percentage columns.
                                        ORDERED.addColumn(MERGED.NumberColumns[same1], MERGED.ColumnNames[same1]);

                                        for (var subjdx = i + 1; subjdx < xx.Count(); subjdx++)
                                        {
                                            var subj = xx[subjdx];
                                            var subjName = MERGED.ColumnNames[subj];
                                            if (subjName.Contains(Environment.NewLine) &&
                                                subjName.Substring(subjName.IndexOf(Environment.NewLine) + Environment.NewLine.Length) == tag)
                                            {
                                                ORDERED.addColumn(MERGED.NumberColumns[subj], MERGED.ColumnNames[subj]);

                                                // Delta is the later column minus the first, with
                                                // null read as 0: 120 against 100 gives 20.
                                                if (COMP_DELTA)
                                                {
                                                    List<double?> DIFF = new List<double?>();
                                                    for (var cidx = 0; cidx < MERGED.NumberColumns[same1].Count(); cidx++)
                                                        DIFF.Add(MERGED.NumberColumns[subj][cidx].GetValueOrDefault() - MERGED.NumberColumns[same1][cidx].GetValueOrDefault());
                                                    ORDERED.addColumn(DIFF, raldaDex.STRINGS[3849] + Environment.NewLine + tag);
                                                }

                                                // Percentage change is (later - first) / first, as a
                                                // fraction: 120 against 100 gives 0.2. A null or
                                                // zero first value gives null instead of a division
                                                // by zero.
                                                if (COMP_DELTA_PCT)
                                                {
                                                    List<double?> PCT = new List<double?>();
                                                    for (var cidx = 0; cidx < MERGED.RowCount; cidx++)
                                                    {
                                                        var V1 = MERGED.NumberColumns[same1][cidx];
                                                        var V2 = MERGED.NumberColumns[subj][cidx];

                                                        if (V1 == null || V1 == 0.0)
                                                            PCT.Add(null);
                                                        else
                                                            PCT.Add((V2.GetValueOrDefault() - V1) / V1);
                                                    }
                                                    ORDERED.addColumn(PCT, raldaDex.STRINGS[3850] + Environment.NewLine + tag);
                                                }
                                            }
                                        }

                                        // Recording the tag stops the later columns of this group
                                        // from starting a new group when the outer loop reaches
                                        // them.
                                        UNIQFND.Add(tag);
                                    }
                                }
                            }
                            ORDERED.Normalize();
                            VIEW_DATA = ORDERED;
                        }
                        else
                            VIEW_DATA = MERGED;
                    }

                    // Headers are relabelled in place. NL is the last character of
                    // Environment.NewLine, so everything up to the last line break is kept as PRE
                    // and only the final line is translated.
                    var HEADERS = VIEW_DATA.ColumnNames;
                    var newline = Environment.NewLine;
                    var NL = newline[newline.Length - 1];

                    for (var k1 = 0; k1 < HEADERS.Count(); k1++)
                    {
                        if (HEADERS.ContainsKey(k1)
                            && !string.IsNullOrEmpty(HEADERS[k1]))
                        {
                            string PRE = null;
                            string val = HEADERS[k1];

                            if (val.Contains(NL))
                            {
                                PRE = val.Substring(0, val.LastIndexOf(NL) + 1);
                                val = val.Substring(val.LastIndexOf(NL) + 1);
                            }

                            // Every alias value found in the name is replaced by its key before
                            // the lookups below.
                            foreach (string alias in _FIELD_ALIASES.Keys)
                            {
                                val = val.Replace(_FIELD_ALIASES[alias], alias);
                            }

                            // Lookup order: the standard dimension label, then the key of the
                            // first standard metric whose value matches, then a STOPS entry of the
                            // form "name,label" whose name equals the full original header.
                            if (_STANDARD_DIMENSIONS.ContainsKey(val))
                            {
                                HEADERS[k1] = PRE + _STANDARD_DIMENSIONS[val].Label;
                            }
                            else if (_STANDARD_METRICS.ContainsValue(val))
                            {
                                HEADERS[k1] = PRE + _STANDARD_METRICS.FirstOrDefault(x => x.Value == val).Key;
                            }
                            else
                            {
                                foreach (string label in STOPS)
                                    if (label != null && label.StartsWith(HEADERS[k1] + ","))
                                    {
                                        HEADERS[k1] = PRE + label.Substring(label.IndexOf(',') + 1);
                                        break;
                                    }
                            }
                        }
                    }

                    // multi-view
                    if (VIEWS.Count > 1)
                    {
                        // With several views, each row gets the view id in column 0 and its
                        // display name in column 1, so rows from different views can be told apart
                        // after appending.
                        List<string> VIEW_IDS = new List<string>();
                        List<string> VIEW_NAMES = new List<string>();

                        for (int rowidx = 0, imax = VIEW_DATA.RowCount; rowidx < imax; rowidx++)
                        {
                            VIEW_IDS.Add(currentView);
                            VIEW_NAMES.Add(view_as_display);
                        }

                        VIEW_DATA.InsertColumn(0, VIEW_IDS, raldaDex.STRINGS[3851]);
                        VIEW_DATA.InsertColumn(1, VIEW_NAMES, raldaDex.STRINGS[3852]);
                    }

                    // The first view with rows becomes the result table, and later views are
                    // appended to it.
                    if (FULLDATA.RowCount == 0)
                        FULLDATA = VIEW_DATA;
                    else
                        FULLDATA.Append(VIEW_DATA);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the view loop, including a failed request rethrown by WhenAll,
                // ends the run with its message after eol, and tables from views already processed
                // are discarded.
                return raldaDex.ERROR(raldaDex.STRINGS[3867] + raldaDex.eol + ex?.Message);
            }

            // Waits for pending finalizers and forces a full collection once per call, after every
            // request has finished.
            GC.WaitForPendingFinalizers();
            GC.Collect();

            // The combined table is returned through objects(). If every view entry was blank,
            // this is the empty table created at the start.
            return FULLDATA.objects();
        }
    }
}
