/*
 * Builds and runs a report query for one or more views from the pane's settings, and returns
 * either a table or an error table. AeQ4zkx reads the access token, the view list, metrics,
 * dimensions, filter rows, sampling level, options and date rules from Pane. Some of these entries
 * are resolved through Pane.GetReferenceValueAsync. It turns the filter rows into JSON fragments
 * and works out a main date range and an optional comparison range. When grouping is set, it
 * splits each range into per-period ranges and sends one request per range through Ae8q6v2b7w and
 * AeWWB, with at most sixteen in flight per view. Partial results are read back by request index
 * from the shared requestStates list, stitched into one DataFrame per view, optionally joined with
 * annotation, difference and change columns, relabelled, and appended to the overall result.
 */
using ExcelDna.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xaml;

namespace PririTia.belveVia
{
   partial class Connector
   {
      /// <summary>
      /// Downloads data from Google Analytics API.
      /// </summary>
      /// <param name="query"></param>
      /// <param name="cts"></param>
      /// <returns>The result table, or an error value.</returns>
      public async Task<Object> AeQ4zkx(string query, CancellationTokenSource cts)
      {
         // A request that is already cancelled before any work returns null. Every later
         // cancellation check instead returns raldaDex.ErrorTable(raldaDex.g[48]), so callers see
         // two different shapes for cancellation.
         if (cts.IsCancellationRequested) return null;

         // result collects the tables of every view. It stays empty until a view's table replaces
         // it, and the tables of later views are appended to it with Aeqgv7z.
         DataFrame result = new DataFrame();

         #region Authentication (AccessToken)

         // accessToken ends up as the raw setting, a value resolved from a reference, or the
         // default account. Whichever it is, it must pass AnalyticsAccounts.HasToken before any
         // view or request work starts.
         string accessToken = null;
         // When the setting raldaDex.g[581] is true, the token setting may be evaluated as a
         // reference. Otherwise the setting text is taken as it stands.
         if (Pane.IsSettingTrue(raldaDex.g[581]))
         {

            accessToken = Pane.GetSetting(raldaDex.g[580]);
            if (!String.IsNullOrEmpty(accessToken))
            {
               // Only text containing raldaDex.g[190] is sent to GetReferenceValueAsync. A null
               // result becomes an empty string, which then falls through to the default account
               // below.
               if (accessToken.Contains(raldaDex.g[190]))
               {
                  var evaluatedToken = await Pane.GetReferenceValueAsync(accessToken, cts);
                  accessToken = evaluatedToken ?? String.Empty;
               }
            }
         }
         else
         {
            // On this path a value containing raldaDex.g[190] is not evaluated, so it reaches the
            // HasToken check as plain text.
            accessToken = Pane.GetSetting(raldaDex.g[580]);
         }
         // An empty token, or one starting with '*', is replaced by the value from AnalyticsAccounts.GetDefaultAccount.
         if (String.IsNullOrEmpty(accessToken) || accessToken.StartsWith('*')) accessToken = AnalyticsAccounts.GetDefaultAccount();
         // An unknown token stops the query. The error message ends with the token text, placed
         // after raldaDex.MessageSeparator.
         if (!AnalyticsAccounts.HasToken(accessToken)) return raldaDex.ErrorTable(raldaDex.g[3782] + raldaDex.MessageSeparator + accessToken);
         #endregion

         #region ViewID
         // viewIds is edited in place below, by resolving the first entry or by dropping empty
         // entries. Every later step, including the request loop, sees the edited list.
         List<String> viewIds = Pane.GetSettingList(raldaDex.g[3783]);
         if (viewIds.Count > 0)
         {
            // Interpret commands or predefined profiles.
            if (Pane.IsSettingTrue(raldaDex.g[3784]))
            {
               // Aeqz9q7z is awaited before accountSummaries is searched below. Its returned text
               // is discarded on this path, unlike the multi-view check further down, which turns
               // non-empty text into an error.
               await Aeqz9q7z(accessToken, cts);

               // Only the first entry is resolved and matched in this mode. Any further entries
               // are used as they stand, empty ones included.
               string firstViewId = viewIds[0] ?? string.Empty;
               if (!String.IsNullOrEmpty(firstViewId))
               {
                  // As with the token, only an entry containing raldaDex.g[190] is evaluated, and
                  // a null evaluation becomes an empty string.
                  if (firstViewId.Contains(raldaDex.g[190]))
                  {
                     var evaluatedViewId = await Pane.GetReferenceValueAsync(firstViewId, cts);
                     firstViewId = evaluatedViewId ?? string.Empty;
                  }
               }
               // Everything up to and including the first dot is dropped before matching. For
               // example, 'abc.123' becomes '123'; an entry with several dots keeps everything
               // after the first one.
               if (!String.IsNullOrEmpty(firstViewId)) if (firstViewId.Contains('.'))
                     firstViewId = firstViewId.Substring(firstViewId.IndexOf('.') + 1);

               // The first view whose Id or Name equals the entry wins, and its Id replaces the
               // entry. With no match the entry is kept unchanged and is later sent as a view ID
               // as it is.
               bool found = false;
               foreach (AnalyticsAccount account in accountSummaries)
               {
                  foreach (AnalyticsProperty view in account.Properties)
                  {
                     if (firstViewId == view.Id || firstViewId == view.Name)
                     {
                        firstViewId = view.Id;
                        found = true;
                        break;
                     }
                  }
                  if (found) break;
               }
               viewIds[0] = firstViewId;
            }
            else
            {
               // Without the interpretation flag, empty entries are removed. Walking the list
               // backwards keeps the remaining indices valid while RemoveAt shifts the later items
               // down.
               for (int i = viewIds.Count - 1; i >= 0; i--)
               {
                  if (String.IsNullOrEmpty(viewIds[i]))
                  {
                     viewIds.RemoveAt(i);
                  }
               }
            }
         }

         // With several views, any non-empty text from Aeqz9q7z ends the query. Cancellation
         // during that call is reported first, so a cancelled run never shows the profile error.
         if (viewIds.Count > 1)
         {
            var profileError = await Aeqz9q7z(accessToken, cts);
            if (cts.IsCancellationRequested) return raldaDex.ErrorTable(raldaDex.g[48]);
            if (!String.IsNullOrEmpty(profileError)) return raldaDex.ErrorTable(raldaDex.g[3785] + profileError);
         }
         else if (viewIds.Count == 1)
         {
            // A single entry that is only whitespace is rejected. Together with the empty-list
            // error below, this keeps the unconditional use of viewIds[0] further down valid.
            if (String.IsNullOrEmpty((viewIds[0] ?? string.Empty).Trim())) return raldaDex.ErrorTable(raldaDex.g[3786]);
         }
         else
         {
            // An empty view list returns an error before any index into viewIds is taken.
            return raldaDex.ErrorTable(raldaDex.g[3787]);
         }

         // groupPeriod decides how each date range is split into separate requests. An empty value
         // means one request for the whole range.
         string groupPeriod = Pane.GetSetting(raldaDex.g[3788]);

         var metricsText = Pane.GetSetting(raldaDex.g[2227]);
         List<String> metrics = new List<String>();
         if (!String.IsNullOrEmpty(metricsText))
         {
            // Metrics and dimensions are comma-separated settings. Empty pieces are dropped, but
            // pieces are not trimmed, so 'a, b' yields 'a' and ' b' with its leading space.
            metrics = metricsText.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
         }

         #region Group By

         var dimensionsText = Pane.GetSetting(raldaDex.g[3789]);
         List<String> dimensions = new List<String>();
         if (!String.IsNullOrEmpty(dimensionsText))
         {
            dimensions = dimensionsText.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
         }

         #endregion

         #endregion

         #region Validation of dimensions and metrics

         // AejzqW is awaited with the first view ID before the header aliases are read. Nothing it
         // returns is kept here.
         await AejzqW(accessToken, viewIds[0], cts);

         // headerAliases is used only at the end, when column headers are relabelled.
         List<String> headerAliases = Pane.GetSettingList(raldaDex.g[3790]);

         // A cancellation during the awaits above stops the query before any filter or date work.
         if (cts.IsCancellationRequested) return raldaDex.ErrorTable(raldaDex.g[48]);

         #endregion

         #region Build dimensions and metrics

         // Handle deprecated dimensions and metrics.
         for (int i = 0; i < metrics.Count(); i++)
         {
            // A deprecated name is only reported through raldaDex.Ae5vj1jK.AeJ3y3jJ. The list
            // entry is not replaced, so the same name is still sent in the request.
            if (ApiNamesByDeprecatedName.ContainsKey(metrics[i]))
            {
               raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3791] + metrics[i]);
            }
         }

         for (int i = 0; i < dimensions.Count(); i++)
         {
            // Dimensions get the same notice-only treatment as metrics, with the message prefix
            // raldaDex.g[3792].
            if (ApiNamesByDeprecatedName.ContainsKey(dimensions[i]))
            {
               raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3792] + dimensions[i]);
            }
         }

         #endregion

         #region Dimension filter

         // filters first holds the raw filter setting. It is then replaced by its evaluated text,
         // and later replaced or extended by the fragments built from the dimension and metric
         // filter lists.
         var filters = Pane.GetSetting(raldaDex.g[734]);

         if (!String.IsNullOrEmpty(filters))
         {
            foreach (string deprecatedName in ApiNamesByDeprecatedName.Keys)
            {
               // A deprecated name counts as present only when a space follows it. This matches
               // the 'field operation value' shape that the filter rows below are parsed with.
               if (filters.Contains(deprecatedName + " "))
               {
                  raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3793] + deprecatedName);
               }
            }

            // Unlike the token and view ID, the whole filter text is passed to
            // GetReferenceValueAsync whether or not it contains raldaDex.g[190].
            var evaluatedFilters = await Pane.GetReferenceValueAsync(filters, cts);
            filters = evaluatedFilters;
         }

         #endregion

         #region Dimension filter1

         // Each dimension filter row becomes one JSON expression, and the rows are grouped into
         // AND and OR groups further down.
         var dimensionFilters = Pane.GetSettingList(raldaDex.g[3794]);

         #endregion

         #region Dimension filter2

         // Metric filter rows are parsed the same way, but into numeric expressions.
         var metricFilters = Pane.GetSettingList(raldaDex.g[3795]);

         #endregion

         #region Metric filter

         // metricConditions are copied into metricConditionList unchanged, and that list is passed
         // to Ae8q6v2b7w for every request. The inner loop only reports deprecated names.
         var metricConditions = Pane.GetSettingList(raldaDex.g[3796]);
         List<string> metricConditionList = new List<string>();
         foreach (string metricCondition in metricConditions)
         {
            foreach (string deprecatedName in ApiNamesByDeprecatedName.Keys)
            {
               if (metricCondition.Contains(deprecatedName + " "))
               {
                  raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3797] + deprecatedName);
               }
            }
            metricConditionList.Add(metricCondition);
         }

         #endregion

         #region Sampling level

         // The sampling setting is parsed as an integer. If it is empty or not a number,
         // samplingLevel stays 0.
         var samplingText = Pane.GetSetting(raldaDex.g[3798]);

         Int32 samplingLevel = 0;

         if (!Int32.TryParse(samplingText, out samplingLevel))
         {
            samplingLevel = 0;
         }

         #endregion

         #region Options

         // Option 1. Include empty rows
         bool includeEmptyRows = Pane.IsSettingTrue(raldaDex.g[3799]);

         // Option 2. Date as YYYY-MM-DD
         bool isoDates = Pane.IsSettingTrue(raldaDex.g[3800]);

         // Option 3. Include annotations  
         bool includeAnnotations = Pane.IsSettingTrue(raldaDex.g[3801]);


         #endregion

         #region Automatic dates

         // autoDates is upper-cased and its spaces become underscores. For example, 'last week'
         // and 'LAST_WEEK' then compare the same against the raldaDex.g entries in the date rules
         // below.
         var autoDates = Pane.GetSetting(raldaDex.g[1414]);
         if (!String.IsNullOrEmpty(autoDates))
         {
            autoDates = autoDates.ToUpper().Replace(' ', '_');
         }

         // shiftToPreviousPeriod replaces the main dates with an earlier period. lastYear moves
         // the anchor of both the manual and the automatic dates back a year.
         bool shiftToPreviousPeriod = Pane.IsSettingTrue(raldaDex.g[2889]);
         bool lastYear = Pane.IsSettingTrue(raldaDex.g[2890]);
         #endregion

         #region Task 1: Metadata

         // A query needs at least one metric. This check runs after all settings have been read,
         // but before any filter is built or any request is sent.
         if (metrics.Count() == 0) return raldaDex.ErrorTable(raldaDex.g[3802]);

         #endregion



         #region Dimension/metric filter

         // A row starting with orPrefix or orPrefixAlt opens a new OR group, and one starting with
         // andPrefix joins the current group. notPrefix on the operation word negates it, and
         // caseSensitiveSuffix marks a string match as case sensitive.
         string andPrefix = raldaDex.g[1126];
         string orPrefix = raldaDex.g[3803];
         string orPrefixAlt = raldaDex.g[1127];
         string notPrefix = raldaDex.g[3804];
         string caseSensitiveSuffix = raldaDex.g[3805];

         // Rows are folded into groups. A row without an OR prefix is ANDed onto the current
         // group, and a row with one closes that group and starts a new one. For example, rows A,
         // B, orC give the AND group [A,B] and the single expression [C], which are then joined in
         // an orGroup.
         if (dimensionFilters.Count > 0)
         {
            StringBuilder filterBuilder = new StringBuilder();
            try
            {
               List<String> andGroups = new List<String>();
               List<String> singleExpressions = new List<String>();
               // currentGroup holds the expressions of the open group, joined with
               // raldaDex.g[219]. groupHasAnd turns true once a second expression has been joined
               // to it.
               string currentGroup = null;
               bool groupHasAnd = false;
               bool newGroup = false;
               foreach (string dimensionFilter in dimensionFilters)
               {
                  newGroup = false;
                  bool caseSensitive = false;
                  bool negate = false;
                  string condition = dimensionFilter;

                  #region Simple not filter parsing
                  // The OR prefixes are tested before the AND prefix. A row with none of the
                  // prefixes is handled like an AND row.
                  if (condition.StartsWith(orPrefix))
                  {
                     newGroup = true;
                     condition = condition.Substring(orPrefix.Length);
                  }
                  else if (condition.StartsWith(orPrefixAlt))
                  {
                     newGroup = true;
                     condition = condition.Substring(orPrefixAlt.Length);
                  }
                  else if (condition.StartsWith(andPrefix))
                  {
                     // Use common as and
                     condition = condition.Substring(andPrefix.Length);
                  }
                  #endregion
                  // The field name is the text before the first space. A row with no space makes
                  // IndexOf return -1, so Substring throws, and the catch below turns that into
                  // the dimension filter error for the whole query.
                  var fieldName = condition.Substring(0, condition.IndexOf(' '));
                  if (ApiNamesByDeprecatedName.ContainsKey(fieldName))
                  {
                     raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3793] + fieldName);
                  }

                  // remainder is everything after the first space: the operation word, then
                  // optionally a space and the value. For example, 'pageTitle CONTAINS Home Page'
                  // gives the operation 'CONTAINS' and the value 'Home Page', internal spaces
                  // kept.
                  var remainder = condition.Substring(condition.IndexOf(' ') + 1);
                  var operation = remainder;

                  #region Valid for all data types

                  if (remainder.Contains(' '))
                  {
                     operation = remainder.Substring(0, remainder.IndexOf(' '));
                  }

                  // The suffix and the prefix are removed with Replace, which deletes every
                  // occurrence inside the operation word, not only the one at its end or start.
                  if (operation.EndsWith(caseSensitiveSuffix))
                  {
                     caseSensitive = true;
                     operation = operation.Replace(caseSensitiveSuffix, string.Empty);
                  }

                  if (operation.StartsWith(notPrefix))
                  {
                     negate = true;
                     operation = operation.Replace(notPrefix, string.Empty);
                  }

                  // Concrete filter value
                  string filterValue = null;
                  // Without a second space, filterValue stays null. The string filter then writes
                  // an empty value, because the null-conditional Replace yields null and appending
                  // null adds nothing.
                  if (remainder.Contains(' '))
                  {
                     filterValue = remainder.Substring(remainder.IndexOf(' ') + 1);
                  }

                  #endregion

                  StringBuilder expression = new StringBuilder();

                  #region Build a concrete OR expression

                  // An operation equal to raldaDex.g[3806] builds an emptyFilter expression and
                  // ignores any value. Every other word is sent unchanged as the stringFilter
                  // matchType.
                  if (operation == raldaDex.g[3806])
                  {
                     expression.Append("{\"filter\":{\"fieldName\":\"");
                     expression.Append(fieldName);
                     expression.Append("\",\"emptyFilter\":{}}}");
                  }
                  else
                  {
                     expression.Append("{\"filter\":{\"fieldName\":\"");
                     expression.Append(fieldName);
                     expression.Append("\",\"stringFilter\":{\"matchType\":\"");
                     expression.Append(operation);
                     expression.Append("\",\"value\":\"");
                     // Backslashes are escaped before quotes, so the backslashes added in front of
                     // quotes are not doubled a second time.
                     expression.Append(filterValue?.Replace("\\", "\\\\").Replace("\"", "\\\""));
                     expression.Append("\",\"caseSensitive\":");
                     expression.Append(caseSensitive.ToString().ToLower());
                     expression.Append(raldaDex.g[1312]);
                  }
                  #endregion
                  #region NOT
                  // A negated expression is wrapped by inserting the notExpression key at the
                  // front and appending raldaDex.g[220] at the end.
                  if (negate)
                  {
                     expression.Append(raldaDex.g[220]);
                     expression.Insert(0, "{\"notExpression\":");
                  }
                  #endregion

                  // The first expression always opens the group, whatever its prefix, so an OR
                  // prefix on the first row has no effect.
                  if (String.IsNullOrEmpty(currentGroup))
                  {
                     currentGroup = expression.ToString();
                  }
                  else
                  {
                     // On an OR row the finished group is filed: it goes to andGroups if it holds
                     // more than one expression, and to singleExpressions otherwise. The new
                     // expression then opens the next group.
                     if (newGroup)
                     {
                        if (groupHasAnd)
                        {
                           andGroups.Add(currentGroup);
                        }
                        else
                        {
                           singleExpressions.Add(currentGroup);
                        }

                        currentGroup = expression.ToString();
                        groupHasAnd = false;
                     }
                     else
                     {
                        // Joining a second expression marks the group as an AND group, so it is
                        // later wrapped in andGroup.
                        groupHasAnd = true;
                        currentGroup = currentGroup + raldaDex.g[219] + expression.ToString();
                     }
                  }
               }

               // The last open group is filed the same way after the loop. Without this step the
               // final rows would never reach the output.
               if (!String.IsNullOrEmpty(currentGroup))
               {
                  if (groupHasAnd)
                  {
                     andGroups.Add(currentGroup);
                  }
                  else
                  {
                     singleExpressions.Add(currentGroup);
                  }

               }

               // With more than one group, the output is an orGroup that lists every AND group
               // first and every single expression after them, separated by raldaDex.g[219].
               if (andGroups.Count + singleExpressions.Count > 1)
               {
                  filterBuilder.Append("\"dimensionFilter\":");
                  filterBuilder.Append("{\"orGroup\":{\"expressions\":[");
                  // separatorNeeded places raldaDex.g[219] between entries but not before the
                  // first, across both loops.
                  bool separatorNeeded = false;
                  foreach (string andGroup in andGroups)
                  {
                     if (separatorNeeded)
                     {
                        filterBuilder.Append(raldaDex.g[219]);
                     }
                     separatorNeeded = true;
                     filterBuilder.Append("{\"andGroup\":{\"expressions\":[");
                     filterBuilder.Append(andGroup);
                     // Each andGroup entry ends with raldaDex.g[3807], and after the loops the
                     // outer orGroup ends with it as well.
                     filterBuilder.Append(raldaDex.g[3807]);
                  }

                  foreach (string singleExpression in singleExpressions)
                  {
                     if (separatorNeeded)
                     {
                        filterBuilder.Append(raldaDex.g[219]);
                     }
                     separatorNeeded = true;
                     filterBuilder.Append(singleExpression);
                  }
                  filterBuilder.Append(raldaDex.g[3807]);
               }
               else if (andGroups.Count == 1)
               {
                  filterBuilder.Append("\"dimensionFilter\":");
                  filterBuilder.Append("{\"andGroup\":{\"expressions\":[");
                  filterBuilder.Append(andGroups[0]);
                  filterBuilder.Append(raldaDex.g[3807]);
               }
               else if (singleExpressions.Count == 1)
               {
                  filterBuilder.Append("\"dimensionFilter\":");
                  filterBuilder.Append(singleExpressions[0]);
               }

            }
            catch
            {
               // Any exception while parsing or building, such as a row without a space, aborts
               // the whole query with this error rather than skipping the row.
               return raldaDex.ErrorTable(raldaDex.g[3808]);
            }

            // The built dimension fragment replaces the filter text that was read and evaluated
            // earlier.
            filters = filterBuilder.ToString();

         }

         // Metric filter rows follow the same grouping rules as dimension filters, but build
         // numericFilter expressions and take no case-sensitive suffix.
         if (metricFilters.Count > 0)
         {
            StringBuilder metricFilterBuilder = new StringBuilder();
            try
            {
               List<String> andGroups = new List<String>();
               List<String> singleExpressions = new List<String>();
               string currentGroup = null;
               bool groupHasAnd = false;
               bool newGroup = false;
               foreach (string metricFilter in metricFilters)
               {
                  newGroup = false;
                  bool negate = false;
                  string condition = metricFilter;

                  #region Simple not filter parsing
                  if (condition.StartsWith(orPrefix))
                  {
                     newGroup = true;
                     condition = condition.Substring(orPrefix.Length);
                  }
                  else if (condition.StartsWith(orPrefixAlt))
                  {
                     newGroup = true;
                     condition = condition.Substring(orPrefixAlt.Length);
                  }
                  else if (condition.StartsWith(andPrefix))
                  {
                     // Use common as and
                     condition = condition.Substring(andPrefix.Length);
                  }
                  #endregion
                  // As with dimension rows, a row with no space throws here and ends in the metric
                  // filter error.
                  var fieldName = condition.Substring(0, condition.IndexOf(' '));
                  if (ApiNamesByDeprecatedName.ContainsKey(fieldName))
                  {
                     raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3793] + fieldName);
                  }

                  var remainder = condition.Substring(condition.IndexOf(' ') + 1);
                  var operation = remainder;

                  #region Only valid for metrics filter

                  if (remainder.Contains(' '))
                  {
                     operation = remainder.Substring(0, remainder.IndexOf(' '));
                  }

                  // The NOT prefix is removed with Replace, so every occurrence inside the
                  // operation word is deleted.
                  if (operation.StartsWith(notPrefix))
                  {
                     negate = true;
                     operation = operation.Replace(notPrefix, string.Empty);
                  }

                  // Concrete filter value
                  string filterValue = null;
                  if (remainder.Contains(' '))
                  {
                     filterValue = remainder.Substring(remainder.IndexOf(' ') + 1);
                  }

                  #endregion

                  StringBuilder expression = new StringBuilder();

                  #region Build a concrete OR expression


                  // The value text is inserted as a raw JSON number after doubleValue, neither
                  // parsed nor quoted. A row with no value leaves nothing between the key and the
                  // closing text.
                  expression.Append("{\"filter\":{\"fieldName\":\"");
                  expression.Append(fieldName);
                  expression.Append("\",\"numericFilter\":{\"operation\":\"");
                  expression.Append(operation);
                  expression.Append("\",\"value\":{\"doubleValue\":");
                  expression.Append(filterValue);
                  expression.Append(raldaDex.g[220]);
                  expression.Append(raldaDex.g[1312]);

                  #endregion

                  #region NOT
                  // Negation is wrapped the same way as for dimension expressions.
                  if (negate)
                  {
                     expression.Append(raldaDex.g[220]);
                     expression.Insert(0, "{\"notExpression\":");
                  }
                  #endregion

                  // Group filing is the same as in the dimension loop: the first expression opens
                  // the group, OR rows close it, and other rows join it.
                  if (String.IsNullOrEmpty(currentGroup))
                  {
                     currentGroup = expression.ToString();
                  }
                  else
                  {
                     if (newGroup)
                     {
                        if (groupHasAnd)
                        {
                           andGroups.Add(currentGroup);
                        }
                        else
                        {
                           singleExpressions.Add(currentGroup);
                        }

                        currentGroup = expression.ToString();
                        groupHasAnd = false;
                     }
                     else
                     {
                        groupHasAnd = true;
                        currentGroup = currentGroup + raldaDex.g[219] + expression.ToString();
                     }
                  }
               }

               // The final open metric group is filed after the loop so that the last rows are
               // kept.
               if (!String.IsNullOrEmpty(currentGroup))
               {
                  if (groupHasAnd)
                  {
                     andGroups.Add(currentGroup);
                  }
                  else
                  {
                     singleExpressions.Add(currentGroup);
                  }
               }

               // The metric output has the same orGroup, andGroup or bare-expression shape as the
               // dimension output, under the metricFilter key.
               if (andGroups.Count + singleExpressions.Count > 1)
               {
                  metricFilterBuilder.Append("\"metricFilter\":");
                  metricFilterBuilder.Append("{\"orGroup\":{\"expressions\":[");
                  bool separatorNeeded = false;
                  foreach (string andGroup in andGroups)
                  {
                     if (separatorNeeded)
                     {
                        metricFilterBuilder.Append(raldaDex.g[219]);
                     }
                     separatorNeeded = true;
                     metricFilterBuilder.Append("{\"andGroup\":{\"expressions\":[");
                     metricFilterBuilder.Append(andGroup);
                     metricFilterBuilder.Append(raldaDex.g[3807]);
                  }

                  foreach (string singleExpression in singleExpressions)
                  {
                     if (separatorNeeded)
                     {
                        metricFilterBuilder.Append(raldaDex.g[219]);
                     }

                     separatorNeeded = true;
                     metricFilterBuilder.Append(singleExpression);
                  }

                  metricFilterBuilder.Append(raldaDex.g[3807]);
               }
               else if (andGroups.Count == 1)
               {
                  metricFilterBuilder.Append("\"metricFilter\":");
                  metricFilterBuilder.Append("{\"andGroup\":{\"expressions\":[");
                  metricFilterBuilder.Append(andGroups[0]);
                  metricFilterBuilder.Append(raldaDex.g[3807]);
               }
               else if (singleExpressions.Count == 1)
               {
                  metricFilterBuilder.Append("\"metricFilter\":");
                  metricFilterBuilder.Append(singleExpressions[0]);
               }

            }
            catch
            {
               // Any exception while building metric expressions returns the metric filter error
               // instead of data.
               return raldaDex.ErrorTable(raldaDex.g[3809]);
            }

            // The metric fragment is appended to any existing filter text with raldaDex.g[219]
            // between them, so one string carries both kinds of filter to Ae8q6v2b7w.
            if (String.IsNullOrEmpty(filters))
            {
               filters = metricFilterBuilder.ToString();
            }
            else
            {
               filters = filters + raldaDex.g[219] + metricFilterBuilder.ToString();
            }

         }

         #endregion

         #region Build dates optionally applying the automatic dates feature

         // Both dates start as today and are then overwritten, either by parsing the settings or
         // by the automatic date rules.
         DateTime startDate = DateTime.Today;
         DateTime endDate = DateTime.Today;

         // Without automatic dates, the start and end come from the step settings formatted as
         // yyyy-MM-dd. Each is evaluated through GetReferenceValueAsync when it contains
         // raldaDex.g[190].
         if (String.IsNullOrEmpty(autoDates))
         {

            var startText = AeX4vwK(Pane.StepSettings, "yyyy-MM-dd");
            if (startText.Contains(raldaDex.g[190]))
            {
               var evaluatedStart = await Pane.GetReferenceValueAsync(startText, "yyyy-MM-dd", cts);
               startText = evaluatedStart;
            }

            string endText = AeKj0vg(Pane.StepSettings, "yyyy-MM-dd");
            if (endText.Contains(raldaDex.g[190]))
            {
               var evaluatedEnd = await Pane.GetReferenceValueAsync(endText, "yyyy-MM-dd", cts);
               endText = evaluatedEnd;
            }

            var startSetting = Pane.GetSetting(raldaDex.g[789]);
            var endSetting = Pane.GetSetting(raldaDex.g[961]);
            // AeJg2xY may rewrite both texts through ref before parsing, using the last-year flag
            // and the raw start and end settings.
            AeJg2xY(ref startText, ref endText, lastYear, startSetting, endSetting);

            // Both texts must match yyyy-MM-dd exactly under the invariant culture. A failed parse
            // leaves that date at DateTime.MinValue, which is why the flags are checked before the
            // dates are used.
            bool startParsed = DateTime.TryParseExact(startText,
                     "yyyy-MM-dd",
                     System.Globalization.CultureInfo.InvariantCulture,
                     System.Globalization.DateTimeStyles.None,
                     out startDate);

            bool endParsed = DateTime.TryParseExact(endText,
                  "yyyy-MM-dd",
                  System.Globalization.CultureInfo.InvariantCulture,
                  System.Globalization.DateTimeStyles.None,
                  out endDate);

            // When both parses fail, the error chosen depends on whether a text is empty, still
            // contains raldaDex.g[190], or is just malformed. When only one side fails, the error
            // names that side alone.
            if (startParsed == false && endParsed == false)
            {
               if (String.IsNullOrEmpty(startText) || String.IsNullOrEmpty(endText))
               {
                  return raldaDex.ErrorTable(raldaDex.g[3810] + startText + raldaDex.g[491] + endText);
               }
               else if (startText.Contains(raldaDex.g[190]) || endText.Contains(raldaDex.g[190]))
               {
                  return raldaDex.ErrorTable(raldaDex.g[3811] + startText + raldaDex.g[491] + endText);
               }
               else
               {
                  return raldaDex.ErrorTable(raldaDex.g[3812] + startText + raldaDex.g[491] + endText);
               }
            }
            else if (startParsed == false)
            {
               return raldaDex.ErrorTable(raldaDex.g[3813] + startText);
            }
            else if (endParsed == false)
            {
               return raldaDex.ErrorTable(raldaDex.g[3814] + endText);
            }

         }
         else
         {
            // Automatic dates

            if (lastYear)
            {
               // The anchor is today, or the same day a year earlier when lastYear is set. Every
               // rule below counts from endDate, so the whole range shifts by a year with the
               // flag.
               startDate = DateTime.Today.AddYears(-1);
               endDate = DateTime.Today.AddYears(-1);
            }
            else
            {
               startDate = DateTime.Today;
               endDate = DateTime.Today;
            }

            // Each branch compares the normalised text with one raldaDex.g entry. A value that
            // matches none leaves start and end on the anchor day, giving a one-day range.
            if (autoDates == raldaDex.g[2892])
            {
               // Yesterday
               startDate = endDate.AddDays(-1);
               // For this rule both ends move back one day, so the range is the single day before
               // the anchor.
               endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[2894])
            {
               // Last seven days
               startDate = endDate.AddDays(-7);
               // For an anchor on day N, this rule gives N-7 to N-1: seven days that end the day
               // before the anchor.
               endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3815])
            {
               // Week to date
               int daysSinceWeekStart = (int)endDate.DayOfWeek - 1;
               // DayOfWeek counts Sunday as 0, so subtracting 1 gives days since Monday, and a
               // Sunday gives -1, which is wrapped to 6. For example, a Wednesday (3) anchor moves
               // the start back 2 days to Monday, and the end stays on the anchor.
               if (daysSinceWeekStart < 0) daysSinceWeekStart += 7;
               startDate = endDate.AddDays(-daysSinceWeekStart);
            }
            else if (autoDates == raldaDex.g[3816])
            {
               // Week to yesterday
               int daysSinceWeekStart = (int)endDate.DayOfWeek;
               // DayOfWeek is used as it is here, so the start goes back to the most recent
               // Sunday, which is the anchor itself on a Sunday. The end stays on the anchor.
               if (daysSinceWeekStart < 0) daysSinceWeekStart += 7;
               startDate = endDate.AddDays(-daysSinceWeekStart);
            }
            else if (autoDates == raldaDex.g[3817])
            {
               // Last week
               int daysSinceWeekStart = (int)endDate.DayOfWeek - 1;
               if (daysSinceWeekStart < 0) daysSinceWeekStart += 7;
               // The start is the Monday of the previous week and the end six days later. For
               // example, a Wednesday anchor goes 2 days back to Monday and then 7 more. A Sunday
               // anchor wraps to 6 and goes 13 days back.
               startDate = endDate.AddDays(-daysSinceWeekStart - 7);
               endDate = startDate.AddDays(6);
            }
            else if (autoDates == raldaDex.g[3818])
            {
               // Last full week
               int daysSinceWeekStart = (int)endDate.DayOfWeek;
               if (daysSinceWeekStart < 0) daysSinceWeekStart += 7;
               // This is the Sunday-based counterpart: the start is the Sunday a week before the
               // current week's Sunday, and the end is the Saturday after it. A Sunday anchor goes
               // exactly 7 days back.
               startDate = endDate.AddDays(-daysSinceWeekStart - 7);
               endDate = startDate.AddDays(6);
            }
            else if (autoDates == raldaDex.g[2896])
            {
               // Last 28 days
               startDate = endDate.AddDays(-28);
               // This and the next two rules end the day before the anchor and start 28, 30 or 90
               // days back. Each range therefore covers exactly that many days.
               endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3819])
            {
               // Last 30 days
               startDate = endDate.AddDays(-30);
               endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3820])
            {
               // Last 90 days
               startDate = endDate.AddDays(-90);
               endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3821])
            {
               // Last full month
               var monthStart = new DateTime(endDate.Year, endDate.Month, 1);
               // This rule runs from the first day of the previous month to the day before the
               // first of the anchor's month. For example, an anchor in March gives all of
               // February, whatever its length.
               startDate = monthStart.AddMonths(-1);
               endDate = monthStart.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3822])
            {
               // Last 12 months.
               startDate = endDate.AddMonths(-12);
               // This rule starts on the same day twelve months back and ends the day before the
               // anchor. AddMonths clamps a day that does not exist in the target month to that
               // month's last day.
               endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3823])
            {
               // Last full year
               startDate = new DateTime(endDate.Year - 1, 1, 1);
               // This rule runs from January 1 of the previous year to the day before January 1 of
               // the anchor year, which is December 31. The year-to-date rule that follows starts
               // on January 1 of the anchor year and keeps the anchor as the end.
               endDate = new DateTime(endDate.Year, 1, 1).AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3824])
            {
               // Year to date
               startDate = new DateTime(endDate.Year, 1, 1);
            }
         }

         // A reversed range is swapped rather than rejected, whether it comes from manual settings
         // entered backwards or from a rule.
         if (startDate > endDate)
         {
            var swapDate = endDate;
            endDate = startDate;
            startDate = swapDate;
         }

         // Future dates not allowed.
         if (endDate > DateTime.Today) endDate = DateTime.Today;

         // After the end has been clamped to today, only a start in the future can still be wrong.
         // That case returns an error showing both dates.
         if (startDate > DateTime.Today)
         {
            // Date period and start Date both are Future. Error.
            return raldaDex.ErrorTable(raldaDex.g[3825] + startDate.ToString("yyyy-MM-dd") + raldaDex.g[491] + endDate.ToString("yyyy-MM-dd"));

         }



         #endregion

         #region Relative dates

         // The comparison range begins equal to the main range. The second request pass runs only
         // when compareStart differs from startDate, so leaving compareStart unchanged means no
         // comparison is made.
         DateTime compareStart = startDate;
         DateTime compareEnd = endDate;
         // These flags are read with HasSetting rather than IsSettingTrue, and the first match in
         // the order previous period, previous year, custom period, shift wins.
         bool previousPeriod = Pane.HasSetting(raldaDex.g[3826]);
         bool previousYear = Pane.HasSetting(raldaDex.g[3827]);
         bool customPeriod = Pane.HasSetting(raldaDex.g[3828]);
         bool showDifference = Pane.HasSetting(raldaDex.g[3829]);
         bool showChange = Pane.HasSetting(raldaDex.g[3830]);


         // Previous period
         if (previousPeriod)
         {
            if (!String.IsNullOrEmpty(autoDates))
            {
               // With automatic dates, the comparison ends the day before the main start, and its
               // start moves back from the main start by the length of the chosen rule. For
               // example, 'last 7 days' on day N gives a main range of N-7 to N-1 and a comparison
               // of N-14 to N-8.
               compareEnd = compareStart.AddDays(-1);
               // A rule that matches none of these branches leaves compareStart equal to
               // startDate, so no comparison pass runs even though compareEnd has moved.
               if (autoDates == raldaDex.g[3831])
               {
                  // This branch moves the comparison start back by a single day.
                  compareStart = compareStart.AddDays(-1);
               }
               else if (autoDates == raldaDex.g[2892])
               {
                  //yesterday
                  compareStart = compareStart.AddDays(-1);
               }
               else if (autoDates == raldaDex.g[2894])
               {
                  //last 7 day
                  compareStart = compareStart.AddDays(-7);
               }
               else if (autoDates == raldaDex.g[3816])
               {
                  //week to yesterday
                  compareStart = compareStart.AddDays(-7);
               }
               else if (autoDates == raldaDex.g[3815])
               {
                  //week to date
                  compareStart = compareStart.AddDays(-7);
               }
               else if (autoDates == raldaDex.g[3817])
               {
                  // The week rules all step back seven days from the main start, and the
                  // comparison always ends the day before the main start.
                  compareStart = compareStart.AddDays(-7);
               }
               else if (autoDates == raldaDex.g[3818])
               {
                  compareStart = compareStart.AddDays(-7);
               }
               else if (autoDates == raldaDex.g[2896])
               {
                  // These day-count rules step back by their own length: 28, 30 or 90 days.
                  compareStart = compareStart.AddDays(-28);
               }
               else if (autoDates == raldaDex.g[3819])
               {
                  compareStart = compareStart.AddDays(-30);
               }
               else if (autoDates == raldaDex.g[3820])
               {
                  compareStart = compareStart.AddDays(-90);
               }
               else if (autoDates == raldaDex.g[3821])
               {
                  // For the last-full-month rule the main start is a first of month, so the
                  // comparison is the whole month before it, ending on that month's last day.
                  compareStart = compareStart.AddMonths(-1);
               }
               else if (autoDates == raldaDex.g[3822])
               {
                  // The twelve-month and year rules step back twelve months. For year to date, the
                  // comparison therefore runs from January 1 to December 31 of the previous year.
                  compareStart = compareStart.AddMonths(-12);
               }
               else if (autoDates == raldaDex.g[3823])
               {
                  compareStart = compareStart.AddMonths(-12);
               }
               else if (autoDates == raldaDex.g[3824])
               {
                  compareStart = compareStart.AddMonths(-12);
               }
            }
            else if (!String.IsNullOrEmpty(Pane.GetSetting(raldaDex.g[961])))
            {
               // The new period ends the day before the start of the current period.
               string compareStartText = raldaDex.g[325];
               // With a manual end setting, the comparison end text is the day before the main
               // start and the start text begins as raldaDex.g[325]. The Pane overload of AeJg2xY
               // then rewrites both through ref before they are parsed.
               string compareEndText = compareStart.AddDays(-1).ToString("yyyy-MM-dd");

               Pane.AeJg2xY(ref compareStartText, ref compareEndText, "yyyy-MM-dd");

               bool compareStartParsed = DateTime.TryParseExact(compareStartText,
                     "yyyy-MM-dd",
                     System.Globalization.CultureInfo.InvariantCulture,
                     System.Globalization.DateTimeStyles.None,
                     out compareStart);

               bool compareEndParsed = DateTime.TryParseExact(compareEndText,
                     "yyyy-MM-dd",
                     System.Globalization.CultureInfo.InvariantCulture,
                     System.Globalization.DateTimeStyles.None,
                     out compareEnd);

               // If either comparison text fails to parse, an error names both texts.
               if (compareStartParsed == false || compareEndParsed == false)
               {
                  return raldaDex.ErrorTable(raldaDex.g[3812] + compareStartText + raldaDex.g[491] + compareEndText);
               }
            }
            else
            {
               // Shift the period back by its own length.
               var periodLength = compareEnd - compareStart;
               // This keeps the period length. For example, a main range from day 10 to day 16
               // spans 6 days, so the comparison ends on day 9 and starts on day 3, the same seven
               // days.
               compareEnd = compareStart.AddDays(-1);
               compareStart = compareEnd.AddDays(-periodLength.TotalDays);
            }
         }
         else if (previousYear)
         {
            //previous year
            compareStart = compareStart.AddYears(-1);
            // Both ends move back one year, and AddYears clamps a leap day to the last day of
            // February.
            compareEnd = compareEnd.AddYears(-1);
         }
         else if (customPeriod)
         {
            //relative date
            var compareStartText
               = Pane.GetSetting(raldaDex.g[3832], "yyyy-MM-dd");
            // The evaluated setting raldaDex.g[3833] is computed every time, but it is used only
            // when the plain setting raldaDex.g[3832] is empty.
            var evaluatedCompareStart
               = await Pane.GetReferenceValueAsync(Pane.GetSetting(raldaDex.g[3833]), "yyyy-MM-dd", cts);
            // If both start sources are empty, compareStart stays equal to startDate, and no
            // comparison pass runs even when an end was supplied.
            if (!String.IsNullOrEmpty(compareStartText))
            {
               // If the text does not parse, an error is returned.
               if (!DateTime.TryParseExact(compareStartText,
                                "yyyy-MM-dd",
                                System.Globalization.CultureInfo.InvariantCulture,
                                System.Globalization.DateTimeStyles.None,
                                out compareStart))
                  return raldaDex.ErrorTable(raldaDex.g[3813] + compareStartText);
            }
            else if (!String.IsNullOrEmpty(evaluatedCompareStart))
            {
               // An evaluated value that is not exactly yyyy-MM-dd returns the same start-date
               // error as the plain setting.
               if (!DateTime.TryParseExact(evaluatedCompareStart,
                                 "yyyy-MM-dd",
                                 System.Globalization.CultureInfo.InvariantCulture,
                                 System.Globalization.DateTimeStyles.None,
                                 out compareStart))
                  return raldaDex.ErrorTable(raldaDex.g[3813] + evaluatedCompareStart);
            }

            // The comparison end follows the same priority: the plain setting first, then the
            // evaluated setting, and otherwise the main end date is kept.
            var compareEndText = Pane.GetSetting(raldaDex.g[3834], "yyyy-MM-dd");
            var evaluatedCompareEnd = await Pane.GetReferenceValueAsync(Pane.GetSetting(raldaDex.g[3835]), "yyyy-MM-dd", cts);
            if (!String.IsNullOrEmpty(compareEndText))
            {
               if (!DateTime.TryParseExact(compareEndText,
                                "yyyy-MM-dd",
                                System.Globalization.CultureInfo.InvariantCulture,
                                System.Globalization.DateTimeStyles.None,
                                out compareEnd))
                  return raldaDex.ErrorTable(raldaDex.g[3814] + compareEndText);
            }
            else if (!String.IsNullOrEmpty(evaluatedCompareEnd))
            {
               if (!DateTime.TryParseExact(evaluatedCompareEnd,
                                 "yyyy-MM-dd",
                                 System.Globalization.CultureInfo.InvariantCulture,
                                 System.Globalization.DateTimeStyles.None,
                                 out compareEnd))
                  return raldaDex.ErrorTable(raldaDex.g[3814] + evaluatedCompareEnd);
            }
         }
         else if (shiftToPreviousPeriod)
         {
            // Shift the main period to the previous period.

            if (!String.IsNullOrEmpty(autoDates))
            {
               // Unlike the comparison options, shiftToPreviousPeriod replaces the main dates
               // themselves. No second period is requested, because compareStart is then set to
               // the new start.
               endDate = startDate.AddDays(-1);
               // These branches move the start back by the rule's length, and the end has already
               // been set to the day before the old start. For example, 'last 7 days' from N-7 to
               // N-1 becomes N-14 to N-8.
               if (autoDates == raldaDex.g[2892])
               {
                  //yesterday
                  startDate = startDate.AddDays(-1);
               }
               else if (autoDates == raldaDex.g[2894])
               {
                  //last 7 day
                  startDate = startDate.AddDays(-7);
               }
               else if (autoDates == raldaDex.g[2895])
               {
                  //last 14 day
                  startDate = startDate.AddDays(-14);
               }
               else if (autoDates == raldaDex.g[3819])
               {
                  //previous 30 days
                  startDate = startDate.AddDays(-30);
               }
               else if (autoDates == raldaDex.g[3821])
               {
                  //previous month
                  startDate = startDate.AddMonths(-1);
               }
            }
            else if (!String.IsNullOrEmpty(Pane.GetSetting(raldaDex.g[961])))
            {
               // With a manual end setting, this class's AeJg2xY rewrites the texts with the
               // last-year flag, and the parsed values overwrite startDate and endDate directly.
               string shiftedStartText = raldaDex.g[325];
               string shiftedEndText = startDate.AddDays(-1).ToString("yyyy-MM-dd");
               var startSetting = Pane.GetSetting(raldaDex.g[789]);
               var endSetting = Pane.GetSetting(raldaDex.g[961]);
               AeJg2xY(ref shiftedStartText, ref shiftedEndText, lastYear, startSetting, endSetting);

               bool shiftedStartParsed = DateTime.TryParseExact(shiftedStartText,
                     "yyyy-MM-dd",
                     System.Globalization.CultureInfo.InvariantCulture,
                     System.Globalization.DateTimeStyles.None,
                     out startDate);

               bool shiftedEndParsed = DateTime.TryParseExact(shiftedEndText,
                     "yyyy-MM-dd",
                     System.Globalization.CultureInfo.InvariantCulture,
                     System.Globalization.DateTimeStyles.None,
                     out endDate);

               if(shiftedStartParsed == false ||shiftedEndParsed == false)
               {
                  // A parse failure on either shifted date returns raldaDex.g[3836] followed by
                  // both texts separated by a space.
                  return raldaDex.ErrorTable(raldaDex.g[3836] + shiftedStartText + " " + shiftedEndText); 
               }
            }
            else
            {
               // This is the same length-keeping shift as the comparison case, but applied to the
               // main range itself.
               var periodLength = endDate - startDate;
               endDate = startDate.AddDays(-1);
               startDate = endDate.AddDays(-periodLength.TotalDays);
            }
            // This copy is made for all three shift paths, so at the combine step the view takes
            // the plain append, and no difference or change columns are built.
            compareStart = startDate;
            compareEnd = endDate;
         }

         #endregion

         #region Task 2: Requests

         // Every request in both passes is sent to AeWWB with this method.
         string method = "POST";
         // headerDimensions starts as a copy of dimensions. A period column name is inserted at
         // its front when grouping is set, and it is passed to AeXv0q8z when the previous and
         // current data are combined.
         List<String> headerDimensions = new List<string>();
         headerDimensions.AddRange(dimensions);

         // periodDimensions maps each of the four grouping values to the name of the column added
         // to each partial result. Any other non-empty groupPeriod builds no ranges, so no
         // requests are sent for the view.
         Dictionary<string, string> periodDimensions = new Dictionary<string, string>
         {
            {raldaDex.g[2938], raldaDex.g[3837] },
            {raldaDex.g[2936], raldaDex.g[3838] },
            {raldaDex.g[3839], raldaDex.g[3840] },
            {raldaDex.g[3101], raldaDex.g[3841] },
         };

         // An exception inside the per-view loop, including a request failure surfaced by WhenAll,
         // ends the query with raldaDex.g[3853] and the exception message.
         try
         {
            foreach (var viewId in viewIds)
            {
               // Empty entries can still be here when the interpretation flag was set, because
               // only the first entry was cleaned on that path.
               if (String.IsNullOrEmpty(viewId)) continue;

               // Cancellation is checked once per view, before that view's requests are queued.
               if (cts.IsCancellationRequested) return raldaDex.ErrorTable(raldaDex.g[48]);

               // Look up the view name.
               string viewName = raldaDex.g[325];
               // viewName defaults to raldaDex.g[325] and takes the Name of the view whose Id
               // matches exactly. Any exception during the lookup is swallowed, which leaves the
               // default.
               try
               {
                  bool viewFound = false;
                  foreach (AnalyticsAccount account in accountSummaries)
                  {
                     foreach (AnalyticsProperty view in account.Properties)
                     {
                        if (viewId == view.Id)
                        {
                           viewName = view.Name;
                           viewFound = true;
                           break;
                        }
                     }

                     if (viewFound) break;
                  }

               }
               catch { }


               // viewResult receives this view's finished table: the plain current data, the
               // combined table, or the difference table.
               DataFrame viewResult = new DataFrame();

               // The semaphore allows at most 16 requests in flight for this view. It is shared by
               // the main pass and the comparison pass.
               var throttle = new System.Threading.SemaphoreSlim(16);

               #region Several requests

               // The shared result list is cleared before each view and before the comparison
               // pass. The partial results are then read back by request index, requestStates[index],
               // which assumes one entry per date range.
               requestStates.Clear();

               // Request tasks
               List<System.Threading.Tasks.Task> requests = new List<System.Threading.Tasks.Task>();

               // currentData gathers the current-period partial results. Each entry of dateRanges
               // is a JSON fragment holding a startDate and an endDate.
               DataFrame currentData = new DataFrame();
               List<String> dateRanges = new List<string>();

               if (string.IsNullOrEmpty(groupPeriod))
               {
                  // Without grouping, a single range covers the whole period and produces one
                  // request.
                  dateRanges.Add("\"startDate\":\"" + startDate.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + endDate.ToString("yyyy-MM-dd") + "\"");
               }
               else if (groupPeriod == raldaDex.g[2938])
               {
                  // The period column name is put at the front of the header list so that it lines
                  // up with the column inserted into each partial result.
                  headerDimensions.Insert(0, periodDimensions[groupPeriod]);

                  // Monthly requests
                  var rangeStart = startDate;
                  // Monthly ranges run from the start to the day before the same day of the next
                  // month, not to calendar month ends. For example, a start on the 15th gives
                  // ranges from the 15th to the 14th, with the last one cut at endDate.
                  var rangeEnd = rangeStart.AddMonths(1).AddDays(-1);
                  if (rangeEnd > endDate)
                  {
                     rangeEnd = endDate;
                  }

                  // The loop stops once the next range would start after endDate. Each step starts
                  // on the day after the previous range ends, so the ranges neither overlap nor
                  // leave gaps.
                  while (rangeStart <= endDate)
                  {
                     dateRanges.Add("\"startDate\":\"" + rangeStart.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + rangeEnd.ToString("yyyy-MM-dd") + "\"");

                     rangeStart = rangeEnd.AddDays(1);
                     rangeEnd = rangeStart.AddMonths(1).AddDays(-1);
                     if (rangeEnd > endDate)
                     {
                        rangeEnd = endDate;
                     }
                  }
               }
               else if (groupPeriod == raldaDex.g[2936])
               {
                  // Sunday as first day of week per Google Data API.

                  headerDimensions.Insert(0, periodDimensions[groupPeriod]);

                  // Weekly requests
                  var rangeStart = startDate;
                  // The first range ends on the Saturday of the start's week, 6 minus DayOfWeek
                  // days later. A Wednesday (3) start gives 3 days, and a Saturday start gives a
                  // one-day range.
                  var rangeEnd = rangeStart.AddDays(6 - (int)rangeStart.DayOfWeek).Date;
                  if (rangeEnd > endDate)
                  {
                     rangeEnd = endDate;
                  }

                  while (rangeStart <= endDate)
                  {
                     dateRanges.Add("\"startDate\":\"" + rangeStart.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + rangeEnd.ToString("yyyy-MM-dd") + "\"");

                     rangeStart = rangeEnd.AddDays(1);
                     // After the first range, every range is a full Sunday-to-Saturday week,
                     // except that the last is cut at endDate.
                     rangeEnd = rangeStart.AddDays(6);
                     if (rangeEnd > endDate)
                     {
                        rangeEnd = endDate;
                     }
                  }
               }
               else if (groupPeriod == raldaDex.g[3839])
               {
                  // Monday as first day of week per Google Data API.
                  headerDimensions.Insert(0, periodDimensions[groupPeriod]);

                  // Weekly requests
                  var rangeStart = startDate;
                  // Monday-start week: the first range ends on the coming Sunday. Example: a
                  // Wednesday start gives 7 - 3 = 4 days, so the range runs Wednesday to Sunday. A
                  // Sunday start gives 0 days, so its first range is that Sunday alone.
                  var rangeEnd = rangeStart.AddDays((7 - (int)rangeStart.DayOfWeek) % 7).Date;
                  // A first range that would pass endDate is shortened, and later ranges run
                  // Monday to Sunday until endDate.
                  if (rangeEnd > endDate)
                  {
                     rangeEnd = endDate;
                  }

                  while (rangeStart <= endDate)
                  {
                     dateRanges.Add("\"startDate\":\"" + rangeStart.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + rangeEnd.ToString("yyyy-MM-dd") + "\"");

                     rangeStart = rangeEnd.AddDays(1);
                     rangeEnd = rangeStart.AddDays(6);
                     if (rangeEnd > endDate)
                     {
                        rangeEnd = endDate;
                     }
                  }
               }
               else if (groupPeriod == raldaDex.g[3101])
               {
                  headerDimensions.Insert(0, periodDimensions[groupPeriod]);

                  // Daily requests
                  var rangeStart = startDate;
                  // Daily grouping makes every range a single day, so an N-day period sends N
                  // requests through the semaphore.
                  var rangeEnd = rangeStart;
                  if (rangeEnd > endDate)
                  {
                     rangeEnd = endDate;
                  }
                  while (rangeStart <= endDate)
                  {
                     dateRanges.Add("\"startDate\":\"" + rangeStart.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + rangeEnd.ToString("yyyy-MM-dd") + "\"");

                     rangeStart = rangeEnd.AddDays(1);
                     rangeEnd = rangeStart;
                     if (rangeEnd > endDate)
                     {
                        rangeEnd = endDate;
                     }
                  }
               }

               // Execute the build series.
               for (int index = 0; index < dateRanges.Count; index++)
               {
                  // Fresh builders are created for every range, because Ae8q6v2b7w fills them
                  // through ref and each task keeps its own pair.
                  var requestBody = new StringBuilder();
                  var requestInfo = new StringBuilder();


                  // Every range uses the same view, dimensions, metrics, sampling level, filter
                  // fragment and metric conditions; only the date range differs.
                  Ae8q6v2b7w(viewId, dimensions, metrics, dateRanges[index], samplingLevel, filters, metricConditionList, ref requestBody, ref requestInfo);

                  // requestIndex copies the loop variable so that each lambda keeps its own index.
                  // The partial result is later read from requestStates at that index.
                  var requestIndex = index;
                  // WaitAsync is awaited before Task.Run, so the loop itself pauses while 16
                  // requests are running. Release sits in finally, so a failed request still frees
                  // its slot.
                  await throttle.WaitAsync();
                  requests.Add(System.Threading.Tasks.Task.Run(async () =>
                  {
                     try
                     {
                        await AeWWB(accessToken, method, viewId, requestBody, requestInfo, requestIndex, isoDates, includeEmptyRows, null, samplingLevel, cts);
                     }
                     finally
                     {
                        throttle.Release();
                     }
                  }));
               }

               // WhenAll waits for every range, and if any task faults, its exception reaches the
               // outer catch.
               await System.Threading.Tasks.Task.WhenAll(requests);


               if (string.IsNullOrEmpty(groupPeriod))
               {
                  // Without grouping, the single range's result at index 0 is the whole current
                  // data.
                  currentData = requestStates[0];
               }
               else
               {
                  // Insert the period index column into each partial result.
                  for (int index = 0; index < dateRanges.Count; index++)
                  {
                     // Each partial result gets a first column in which every cell is the range
                     // index, formatted with raldaDex.g[3842]. The partial results are then
                     // appended to currentData in range order.
                     var periodLabel = index.ToString(raldaDex.g[3842]);
                     var periodColumn = new List<string>();
                     // The countdown loop only counts RowCount cells, since every cell carries the
                     // same label.
                     for (int row = requestStates[index].RowCount; row-- > 0;)
                     {
                        periodColumn.Add(periodLabel);
                     }
                     requestStates[index].InsertColumn(0, periodColumn, periodDimensions[groupPeriod]);
                     currentData.Aeqgv7z(requestStates[index]);
                  }
               }

               // Annotation columns are built only when a dimension equals raldaDex.g[3843],
               // raldaDex.g[3844] or raldaDex.g[3845]. They need a column named raldaDex.g[666]
               // with type code 3 to match rows by date.
               if (dimensions.Contains(raldaDex.g[3843]) ||
                     dimensions.Contains(raldaDex.g[3844]) ||
                     dimensions.Contains(raldaDex.g[3845]))
               {
                  // Annotations
                  List<String> titles = new List<String>();
                  List<String> descriptions = new List<String>();
                  List<String> colors = new List<String>();

                  int dateColumn = -1;

                  for (int column = 0; column < currentData.ColumnNames.Count; column++)
                  {
                     // Detect a date dimension column based exclusively on friendly column name.
                     if (currentData.ColumnNames[column] == raldaDex.g[666] && currentData.ColumnTypeCodes[column] == 3)
                     {
                        dateColumn = column;
                        break;
                     }
                  }
                  if (dateColumn == -1)
                  {
                     // When no such column exists, the whole query returns this error, even though
                     // the data itself was fetched.
                     return raldaDex.ErrorTable(raldaDex.g[3846]);
                  }

                  // AeqKYb is awaited for this view and the main range. The per-row matching below
                  // runs only when it returns null, and it reads the annotations from AexZ0v.
                  var annotationsResult = await AeqKYb(accessToken, viewId, startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd"), cts);
                  if (annotationsResult == null)
                  {

                     // Each row gets three null slots first, so the lists stay row-aligned even
                     // for rows that no annotation matches.
                     for (int row = 0; row < currentData.RowCount; row++)
                     {
                        titles.Add(null);
                        descriptions.Add(null);
                        colors.Add(null);
                        foreach (ReportingDataAnnotation annotation in AexZ0v)
                        {
                           if (includeAnnotations && annotation.AeJwwx) continue;

                           var rowDate = currentData.AeKZgX[dateColumn][row];
                           if (rowDate.HasValue)
                           {
                              // An annotation with a date range is tested before one with a single
                              // date. An annotation that has neither is never attached.
                              if (annotation.annotationDateRange != null)
                              {
                                 // Find with possible annotation range.
                                 var rowKey = rowDate.Value.Year * 10000 + rowDate.Value.Month * 100 + rowDate.Value.Day;
                                 // Dates are compared as yyyymmdd integers, and a zero date part
                                 // takes the row's own value. For example, a start with year 0,
                                 // month 3 and day 1 against a row in month 5 gives a key of
                                 // rowYear*10000+301, which is below the row key, so the row
                                 // passes the start check.
                                 var annotationStartKey = (annotation.annotationDateRange.startDate.year != 0 ? annotation.annotationDateRange.startDate.year : rowDate.Value.Year) * 10000
                                    + (annotation.annotationDateRange.startDate.month != 0 ? annotation.annotationDateRange.startDate.month : rowDate.Value.Month) * 100
                                    + (annotation.annotationDateRange.startDate.day != 0 ? annotation.annotationDateRange.startDate.day : rowDate.Value.Day);
                                 if (annotationStartKey > rowKey) continue;

                                 var annotationEndKey = (annotation.annotationDateRange.endDate.year != 0 ? annotation.annotationDateRange.endDate.year : rowDate.Value.Year) * 10000
                                    + (annotation.annotationDateRange.endDate.month != 0 ? annotation.annotationDateRange.endDate.month : rowDate.Value.Month) * 100
                                    + (annotation.annotationDateRange.endDate.day != 0 ? annotation.annotationDateRange.endDate.day : rowDate.Value.Day);
                                 // The end bound uses the same wildcard rule. A row passes only if
                                 // its key lies between the two keys, both inclusive.
                                 if (annotationEndKey < rowKey) continue;


                                 // Several matching annotations on one row are joined with
                                 // Environment.NewLine, in the order of AexZ0v.
                                 if (titles[row] == null)
                                    titles[row] = annotation.title;
                                 else
                                    titles[row] += Environment.NewLine + annotation.title;

                                 if (descriptions[row] == null)
                                    descriptions[row] = annotation.description;
                                 else
                                    descriptions[row] += Environment.NewLine + annotation.description;

                                 // Colours are lower-cased. A null colour on a later match still
                                 // adds a new line followed by nothing.
                                 if (colors[row] == null)
                                    colors[row] = annotation.color?.ToLower();
                                 else
                                    colors[row] += Environment.NewLine + annotation.color?.ToLower();
                              }
                              else if (annotation.annotationDate != null)
                              {
                                 // Find with possible annotation date.
                                 if (annotation.annotationDate.year != 0)
                                    if (annotation.annotationDate.year != rowDate.Value.Year) continue;
                                 // Each non-zero part must equal the row's part, and a zero part
                                 // matches anything. For example, year 0, month 12 and day 0 match
                                 // every December row.
                                 if (annotation.annotationDate.month != 0)
                                    if (annotation.annotationDate.month != rowDate.Value.Month) continue;
                                 if (annotation.annotationDate.day != 0)
                                    if (annotation.annotationDate.day != rowDate.Value.Day) continue;

                                 if (titles[row] == null)
                                    titles[row] = annotation.title;
                                 else
                                    titles[row] += Environment.NewLine + annotation.title;

                                 if (descriptions[row] == null)
                                    descriptions[row] = annotation.description;
                                 else
                                    descriptions[row] += Environment.NewLine + annotation.description;

                                 if (colors[row] == null)
                                    colors[row] = annotation.color?.ToLower();
                                 else
                                    colors[row] += Environment.NewLine + annotation.color?.ToLower();
                              }
                           }
                        }
                     }
                  }

                  // Each annotation column is inserted at its dimension's position in the
                  // requested list. When AeqKYb did not return null, the lists are empty and the
                  // columns are inserted without values.
                  for (int dimensionIndex = 0; dimensionIndex < dimensions.Count; dimensionIndex++)
                  {
                     if (dimensions[dimensionIndex] == raldaDex.g[3843])
                     {
                        currentData.InsertColumn(dimensionIndex, titles, raldaDex.g[3843]);
                     }
                     else if (dimensions[dimensionIndex] == raldaDex.g[3844])
                     {
                        currentData.InsertColumn(dimensionIndex, descriptions, raldaDex.g[3844]);
                     }
                     else if (dimensions[dimensionIndex] == raldaDex.g[3845])
                     {
                        currentData.InsertColumn(dimensionIndex, colors, raldaDex.g[3845]);
                     }
                  }

               }

               #region previous period part

               // requestStates is cleared so that the comparison pass can use indices from 0.
               // currentData still holds its own reference to the earlier result or its appended
               // rows.
               requestStates.Clear();
               List<System.Threading.Tasks.Task> previousRequests = new List<System.Threading.Tasks.Task>();
               DataFrame previousData = new DataFrame();

               // The comparison pass repeats the range splitting, requests, period labels and
               // annotation steps for compareStart to compareEnd. It does not insert the period
               // name into headerDimensions again.
               if (startDate != compareStart)
               {
                  dateRanges = new List<string>();

                  if (string.IsNullOrEmpty(groupPeriod))
                  {
                     dateRanges.Add("\"startDate\":\"" + compareStart.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + compareEnd.ToString("yyyy-MM-dd") + "\"");
                  }
                  else if (groupPeriod == raldaDex.g[2938])
                  {
                     // Monthly requests
                     var rangeStart = compareStart;
                     // The comparison pass uses the same monthly splitting, bounded by compareEnd
                     // instead of endDate.
                     var rangeEnd = rangeStart.AddMonths(1).AddDays(-1);
                     if (rangeEnd > compareEnd)
                     {
                        rangeEnd = compareEnd;
                     }

                     while (rangeStart <= compareEnd)
                     {
                        dateRanges.Add("\"startDate\":\"" + rangeStart.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + rangeEnd.ToString("yyyy-MM-dd") + "\"");

                        rangeStart = rangeEnd.AddDays(1);
                        rangeEnd = rangeStart.AddMonths(1).AddDays(-1);
                        if (rangeEnd > compareEnd)
                        {
                           rangeEnd = compareEnd;
                        }
                     }
                  }
                  else if (groupPeriod == raldaDex.g[2936])
                  {
                     // Sunday as first day of week.
                     // Weekly requests
                     var rangeStart = compareStart;
                     // The comparison pass uses the same Sunday-based first range, ending on the
                     // Saturday of compareStart's week.
                     var rangeEnd = rangeStart.AddDays(6 - (int)rangeStart.DayOfWeek).Date;
                     if (rangeEnd > compareEnd)
                     {
                        rangeEnd = compareEnd;
                     }

                     while (rangeStart <= compareEnd)
                     {
                        dateRanges.Add("\"startDate\":\"" + rangeStart.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + rangeEnd.ToString("yyyy-MM-dd") + "\"");

                        rangeStart = rangeEnd.AddDays(1);
                        rangeEnd = rangeStart.AddDays(6);
                        if (rangeEnd > compareEnd)
                        {
                           rangeEnd = compareEnd;
                        }
                     }
                  }
                  else if (groupPeriod == raldaDex.g[3839])
                  {
                     // Monday as first day of week.
                     // Weekly requests
                     var rangeStart = compareStart;
                     // The comparison pass uses the same Monday-based first range, ending on the
                     // coming Sunday, or on compareStart itself when it is a Sunday.
                     var rangeEnd = rangeStart.AddDays((7 - (int)rangeStart.DayOfWeek) % 7).Date;
                     if (rangeEnd > compareEnd)
                     {
                        rangeEnd = compareEnd;
                     }

                     while (rangeStart <= compareEnd)
                     {
                        dateRanges.Add("\"startDate\":\"" + rangeStart.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + rangeEnd.ToString("yyyy-MM-dd") + "\"");

                        rangeStart = rangeEnd.AddDays(1);
                        rangeEnd = rangeStart.AddDays(6);
                        if (rangeEnd > compareEnd)
                        {
                           rangeEnd = compareEnd;
                        }
                     }
                  }
                  else if (groupPeriod == raldaDex.g[3101])
                  {
                     // Daily requests
                     var rangeStart = compareStart;
                     // The comparison pass uses the same one-day ranges as the main pass.
                     var rangeEnd = rangeStart;
                     if (rangeEnd > compareEnd)
                     {
                        rangeEnd = compareEnd;
                     }
                     while (rangeStart <= compareEnd)
                     {
                        dateRanges.Add("\"startDate\":\"" + rangeStart.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + rangeEnd.ToString("yyyy-MM-dd") + "\"");

                        rangeStart = rangeEnd.AddDays(1);
                        rangeEnd = rangeStart;
                        if (rangeEnd > compareEnd)
                        {
                           rangeEnd = compareEnd;
                        }
                     }
                  }

                  for (int index = 0; index < dateRanges.Count; index++)
                  {
                     var dateRange = dateRanges[index];

                     // Execute the build series.

                     var requestBody = new StringBuilder();
                     var requestInfo = new StringBuilder();

                     // The comparison requests reuse the main pass's filters and metric
                     // conditions, so both periods are filtered alike.
                     Ae8q6v2b7w(viewId, dimensions, metrics, dateRange, samplingLevel, filters, metricConditionList, ref requestBody, ref requestInfo);

                     var requestIndex = index;
                     // The comparison requests share the same semaphore, which is free again
                     // because the main pass has already completed.
                     await throttle.WaitAsync();
                     previousRequests.Add(System.Threading.Tasks.Task.Run(async () =>
                     {
                        try
                        {
                           await AeWWB(accessToken, method, viewId, requestBody, requestInfo, requestIndex, isoDates, includeEmptyRows, null, samplingLevel, cts);
                        }
                        finally
                        {
                           throttle.Release();
                        }
                     }));
                  }

                  await System.Threading.Tasks.Task.WhenAll(previousRequests);

                  if (string.IsNullOrEmpty(groupPeriod))
                  {
                     // Without grouping, index 0 holds the comparison result.
                     previousData = requestStates[0];
                  }
                  else
                  {
                     // Insert the period index column into each partial result.
                     for (int index = 0; index < dateRanges.Count; index++)
                     {
                        // Period labels restart at 0 in this pass, so the comparison rows carry
                        // the same range indices as the main rows.
                        var periodLabel = index.ToString(raldaDex.g[3842]);
                        var periodColumn = new List<string>();
                        for (int row = requestStates[index].RowCount; row-- > 0;)
                        {
                           periodColumn.Add(periodLabel);
                        }
                        requestStates[index].InsertColumn(0, periodColumn, periodDimensions[groupPeriod]);
                        previousData.Aeqgv7z(requestStates[index]);
                     }
                  }

                  if (dimensions.Contains(raldaDex.g[3843]) ||
                        dimensions.Contains(raldaDex.g[3844]) ||
                        dimensions.Contains(raldaDex.g[3845]))
                  {
                     // Annotations
                     List<String> titles = new List<String>();
                     List<String> descriptions = new List<String>();
                     List<String> colors = new List<String>();

                     int dateColumn = -1;
                     for (int column = 0; column < previousData.ColumnNames.Count; column++)
                     {
                        // Detect a date dimension column based exclusively on friendly column name.
                        if (previousData.ColumnNames[column] == raldaDex.g[666] && previousData.ColumnTypeCodes[column] == 3)
                        {
                           dateColumn = column;
                           break;
                        }
                     }

                     if (dateColumn == -1)
                     {
                        return raldaDex.ErrorTable(raldaDex.g[3846]);
                     }

                     // Annotations are requested for the comparison dates, not the main dates.
                     var annotationsResult = await AeqKYb(accessToken, viewId, compareStart.ToString("yyyy-MM-dd"), compareEnd.ToString("yyyy-MM-dd"), cts);
                     if (annotationsResult == null)
                     {
                        for (int row = 0; row < previousData.RowCount; row++)
                        {
                           titles.Add(null);
                           descriptions.Add(null);
                           colors.Add(null);
                           foreach (ReportingDataAnnotation annotation in AexZ0v)
                           {
                              // Matching for the comparison rows follows exactly the same rules as
                              // for the current rows above.
                              if (includeAnnotations && annotation.AeJwwx) continue;

                              var rowDate = previousData.AeKZgX[dateColumn][row];
                              if (rowDate.HasValue)
                              {
                                 if (annotation.annotationDateRange != null)
                                 {
                                    // Find with possible annotation range.
                                    var rowKey = rowDate.Value.Year * 10000 + rowDate.Value.Month * 100 + rowDate.Value.Day;
                                    var annotationStartKey = (annotation.annotationDateRange.startDate.year != 0 ? annotation.annotationDateRange.startDate.year : rowDate.Value.Year) * 10000
                                       + (annotation.annotationDateRange.startDate.month != 0 ? annotation.annotationDateRange.startDate.month : rowDate.Value.Month) * 100
                                       + (annotation.annotationDateRange.startDate.day != 0 ? annotation.annotationDateRange.startDate.day : rowDate.Value.Day);
                                    if (annotationStartKey > rowKey) continue;

                                    var annotationEndKey = (annotation.annotationDateRange.endDate.year != 0 ? annotation.annotationDateRange.endDate.year : rowDate.Value.Year) * 10000
                                       + (annotation.annotationDateRange.endDate.month != 0 ? annotation.annotationDateRange.endDate.month : rowDate.Value.Month) * 100
                                       + (annotation.annotationDateRange.endDate.day != 0 ? annotation.annotationDateRange.endDate.day : rowDate.Value.Day);
                                    if (annotationEndKey < rowKey) continue;


                                    if (titles[row] == null)
                                       titles[row] = annotation.title;
                                    else
                                       titles[row] += Environment.NewLine + annotation.title;

                                    if (descriptions[row] == null)
                                       descriptions[row] = annotation.description;
                                    else
                                       descriptions[row] += Environment.NewLine + annotation.description;

                                    if (colors[row] == null)
                                       colors[row] = annotation.color?.ToLower();
                                    else
                                       colors[row] += Environment.NewLine + annotation.color?.ToLower();
                                 }
                                 else if (annotation.annotationDate != null)
                                 {
                                    // Find with possible annotation date.
                                    if (annotation.annotationDate.year != 0)
                                       if (annotation.annotationDate.year != rowDate.Value.Year) continue;
                                    if (annotation.annotationDate.month != 0)
                                       if (annotation.annotationDate.month != rowDate.Value.Month) continue;
                                    if (annotation.annotationDate.day != 0)
                                       if (annotation.annotationDate.day != rowDate.Value.Day) continue;

                                    if (titles[row] == null)
                                       titles[row] = annotation.title;
                                    else
                                       titles[row] += Environment.NewLine + annotation.title;

                                    if (descriptions[row] == null)
                                       descriptions[row] = annotation.description;
                                    else
                                       descriptions[row] += Environment.NewLine + annotation.description;

                                    if (colors[row] == null)
                                       colors[row] = annotation.color?.ToLower();
                                    else
                                       colors[row] += Environment.NewLine + annotation.color?.ToLower();
                                 }
                              }
                           }
                        }
                     }

                     // Annotation columns go into previousData at the same positions as in
                     // currentData, so the two tables keep matching layouts.
                     for (int dimensionIndex = 0; dimensionIndex < dimensions.Count; dimensionIndex++)
                     {
                        if (dimensions[dimensionIndex] == raldaDex.g[3843])
                        {
                           previousData.InsertColumn(dimensionIndex, titles, raldaDex.g[3843]);
                        }
                        else if (dimensions[dimensionIndex] == raldaDex.g[3844])
                        {
                           previousData.InsertColumn(dimensionIndex, descriptions, raldaDex.g[3844]);
                        }
                        else if (dimensions[dimensionIndex] == raldaDex.g[3845])
                        {
                           previousData.InsertColumn(dimensionIndex, colors, raldaDex.g[3845]);
                        }
                     }

                  }
               }
               #endregion

               #endregion

               // This check runs after both passes; a cancelled view discards its fetched data and
               // ends the query.
               if (cts.IsCancellationRequested) return raldaDex.ErrorTable(raldaDex.g[48]);



               #region Combined data and difference

               var combinedData = new DataFrame();


               // Without a comparison range, the current data is appended into the empty
               // viewResult.
               if (startDate == compareStart)
               {
                  viewResult.Aeqgv7z(currentData);
               }
               else
               {
                  if (!cts.IsCancellationRequested)
                  {
                     // Previous data is added before current data, so in the combined table the
                     // comparison column of each metric comes before the current one. When both
                     // tables have a non-empty Status, the current one's Status overwrites the
                     // previous one's.
                     if (previousData.RowCount > 0)
                     {
                        var metadata = previousData.Status;
                        if (!String.IsNullOrEmpty(metadata))
                           combinedData.Status = metadata;

                        // The header prefix is compareStart formatted with raldaDex.g[3847], then
                        // raldaDex.g[3848], compareEnd, raldaDex.g[171] and a new line. The
                        // difference step below reads the metric name back from the text after
                        // that new line.
                        var headerPrefix = compareStart.ToString(raldaDex.g[3847]) + raldaDex.g[3848] + compareEnd.ToString("yyyy-MM-dd") + raldaDex.g[171] + Environment.NewLine;
                        combinedData.AeXv0q8z(previousData, headerDimensions, headerPrefix);
                     }

                     if (currentData.RowCount > 0)
                     {
                        var metadata = currentData.Status;
                        if (!String.IsNullOrEmpty(metadata))
                           combinedData.Status = metadata;

                        // The current data gets its own range prefix, so the two columns of each
                        // metric have headers that differ only before the new line.
                        var headerPrefix = startDate.ToString(raldaDex.g[3847]) + raldaDex.g[3848] + endDate.ToString("yyyy-MM-dd") + raldaDex.g[171] + Environment.NewLine;
                        combinedData.AeXv0q8z(currentData, headerDimensions, headerPrefix);
                     }

                  }

                  // Difference and change columns are built only for the three comparison options;
                  // otherwise the combined table is used as it is.
                  if (previousPeriod || previousYear || customPeriod)
                  {
                     var differenceData = new DataFrame();//using a new metadata object to hold the difference period information
                     differenceData.Status = combinedData.Status;//pass along the metadata information

                     List<int> metricColumns = new List<int>();//store the indexes of all metric columns

                     // Non-metric columns are copied first, in their own order, so dimension, date
                     // and empty columns come before any metric or computed column.
                     for (int i = 0; i < combinedData.ColumnNames.Count; i++)
                     {//iterate entire metadata columns
                        if (combinedData.ColumnTypeCodes[i] == 1)//if current column is a dimension, pass the column along
                        {
                           differenceData.addColumn(combinedData.AekqZX[i],//passing the column into anther metadata object
                                                combinedData.ColumnNames[i]);
                        }
                        else if (combinedData.ColumnTypeCodes[i] == 2)//metric column
                        {
                           // Metric columns are only collected here and are added later in pairs,
                           // so their relative order follows the header matching below.
                           metricColumns.Add(i);
                        }
                        else if (combinedData.ColumnTypeCodes[i] == 3)//if current column is a date, pass the time period to the new metadata
                        {
                           differenceData.addColumn(combinedData.AeKZgX[i],
                                 combinedData.ColumnNames[i]);
                        }
                        else if (combinedData.ColumnTypeCodes[i] == 0)
                        {
                           differenceData.AddEmptyColumn(combinedData.ColumnNames[i]);
                        }
                     }

                     // handledHeaders ensures each metric name is handled once. The first column
                     // with a name is taken as the previous values and each later column with the
                     // same name as the current values.
                     List<String> handledHeaders = new List<String>();

                     for (int j = 0; j < metricColumns.Count; j++)
                     {
                        var firstColumn = metricColumns[j];
                        var firstHeader = combinedData.ColumnNames[firstColumn];
                        // Metric headers without Environment.NewLine are left out of the
                        // difference table entirely.
                        if (firstHeader.Contains(Environment.NewLine))
                        {
                           //using new line charater to partition the string
                           var metricHeader = firstHeader.Substring(firstHeader.IndexOf(Environment.NewLine) + Environment.NewLine.Length);
                           // For example, a header made of a range prefix, a new line and
                           // 'sessions' gives metricHeader 'sessions'. The previous column is
                           // added first, then each matching current column, then the computed
                           // columns.
                           if (!handledHeaders.Contains(metricHeader))
                           {
                              differenceData.addColumn(combinedData.AeXqB5q[firstColumn],//add the old column entry from original data
                                                   combinedData.ColumnNames[firstColumn]);

                              for (int k = j + 1; k < metricColumns.Count; k++)
                              {
                                 var secondColumn = metricColumns[k];
                                 var secondHeader = combinedData.ColumnNames[secondColumn];
                                 if (secondHeader.Contains(Environment.NewLine))
                                 {
                                    var secondMetricHeader = secondHeader.Substring(secondHeader.IndexOf(Environment.NewLine) + Environment.NewLine.Length);
                                    if (secondMetricHeader == metricHeader)
                                    {//if header are the same, then difference can be caculated
                                       differenceData.addColumn(combinedData.AeXqB5q[secondColumn],//add the old column entry from original data
                                                      combinedData.ColumnNames[secondColumn]);
                                       if (showDifference)
                                       {//if only present the difference
                                          var differences = new List<double?>();
                                          for (int n = 0; n < combinedData.AeXqB5q[firstColumn].Count; n++)
                                          {
                                             // Each difference is the current value minus the
                                             // previous value, with null read as 0. The loop runs
                                             // over the previous column's row count.
                                             differences.Add(combinedData.AeXqB5q[secondColumn][n].GetValueOrDefault() - combinedData.AeXqB5q[firstColumn][n].GetValueOrDefault());
                                          }

                                          differenceData.addColumn(differences, raldaDex.g[3849] + Environment.NewLine + metricHeader);


                                       }

                                       if (showChange)
                                       {//if present both the lift
                                          var changes = new List<double?>();
                                          for (int n = 0; n < combinedData.RowCount; n++)
                                          {
                                             var previousValue = combinedData.AeXqB5q[firstColumn][n];
                                             var currentValue = combinedData.AeXqB5q[secondColumn][n];
                                             // Each change is (current minus previous) divided by
                                             // previous, and a null or zero previous value gives
                                             // null. For example, a previous value of 80 and a
                                             // current value of 100 give 0.25.
                                             if (previousValue == null || previousValue == 0)
                                             {
                                                changes.Add(null);
                                             }
                                             else
                                             {
                                                changes.Add((currentValue.GetValueOrDefault() - (double)previousValue) / (double)previousValue);

                                             }

                                          }

                                          differenceData.addColumn(changes, raldaDex.g[3850] + Environment.NewLine + metricHeader);
                                       }
                                    }
                                 }
                              }
                              handledHeaders.Add(metricHeader);
                           }

                        }
                     }
                     // The copied and computed columns can come from different counts, so
                     // PadToLongestColumn is applied before the table is taken as the view result.
                     differenceData.PadToLongestColumn();
                     viewResult = differenceData;
                  }
                  else
                  {
                     viewResult = combinedData;
                  }
               }

               #endregion


               // Headers are relabelled in place through viewResult.ColumnNames. It is indexed by
               // position, and ContainsKey skips missing positions.
               var headers = viewResult.ColumnNames;


               // lineEnd is the last character of Environment.NewLine, so the split works whether
               // the new line has one character or two. The prefix keeps everything up to and
               // including that character.
               var lineEnd = Environment.NewLine[Environment.NewLine.Length - 1];
               for (int i = 0; i < headers.Count(); i++)
               {
                  if (headers.ContainsKey(i) && !String.IsNullOrEmpty(headers[i]))
                  {
                     string headerPrefix = null;
                     string headerName = headers[i];
                     if (headerName.Contains(lineEnd))
                     {
                        headerPrefix = headerName.Substring(0, headerName.LastIndexOf(lineEnd) + 1);
                        headerName = headerName.Substring(headerName.LastIndexOf(lineEnd) + 1);
                     }

                     // The name is tried in order. First, every headerLabels value is replaced by
                     // its key; then MetadataByApiName gives its UiName; then a ConnectorOptions
                     // value gives its key; and finally the aliases are checked.
                     foreach (string replacementKey in headerLabels.Keys)
                     {
                        headerName = headerName.Replace(headerLabels[replacementKey], replacementKey);
                     }

                     if (MetadataByApiName.ContainsKey(headerName))
                     {
                        headers[i] = headerPrefix + MetadataByApiName[headerName].UiName;
                     }
                     else if (ConnectorOptions.ContainsValue(headerName))
                     {
                        headers[i] = headerPrefix + ConnectorOptions.FirstOrDefault(x => x.Value == headerName).Key;
                     }
                     else
                     {
                        // An alias applies when it starts with the whole current header, prefix
                        // included, followed by a comma. The text after the first comma becomes
                        // the label, with the range prefix kept. For example, the alias 'x,Visits'
                        // turns the header 'x' into 'Visits'.
                        foreach (var alias in headerAliases)
                        {
                           if (alias != null)
                           {
                              if (alias.StartsWith(headers[i] + ","))
                              {
                                 headers[i] = headerPrefix + alias.Substring(alias.IndexOf(',') + 1);
                                 break;
                              }
                           }
                        }
                     }
                  }
               }

               // With several views, view ID and view name columns are inserted at positions 0 and
               // 1, so rows from different views can be told apart once they are appended
               // together.
               if (viewIds.Count > 1)
               {
                  // Add viewid and view in the header row.
                  var viewIdColumn = new List<String>();
                  var viewNameColumn = new List<String>();
                  for (int row = viewResult.RowCount; row-- > 0;)
                  {
                     viewIdColumn.Add(viewId);
                     viewNameColumn.Add(viewName);
                  }

                  viewResult.InsertColumn(0, viewIdColumn, raldaDex.g[3851]);
                  viewResult.InsertColumn(1, viewNameColumn, raldaDex.g[3852]);
               }

               // A result that is still empty takes the view's table itself, and later views are
               // appended in view order. A view that returned no rows is therefore replaced by the
               // next one.
               if (result.RowCount == 0)
               {
                  result = viewResult;
               }
               else
               {
                  result.Aeqgv7z(viewResult);
               }
            }
         }
         catch (Exception ex)
         {
            // ex.Message is placed after raldaDex.MessageSeparator, so the error text shows both
            // the fixed message and the cause.
            return raldaDex.ErrorTable(raldaDex.g[3853] + raldaDex.MessageSeparator + ex?.Message);
         }

         #endregion

         #region Garbage collector

         // Finalizers are awaited and a full collection is forced once, after every view's data
         // has been built and before the table is returned.
         GC.WaitForPendingFinalizers();
         GC.Collect();

         #endregion

         // The success path returns result.objects(). Every error path above returns
         // raldaDex.ErrorTable output instead, and only the first cancellation check returns null.
         return result.objects();
      }
   }
}
