/*
 * Builds a reporting query from the step's settings, sends it to the ads API and returns the
 * merged result as rows with readable column titles. It resolves the API URL, token and account
 * ID, expanding any that contain the reference marker through Pane, and checks the token before
 * reading the rest. The date window comes from a preset or from parsed start and end texts,
 * optionally shifted to a comparison period. The query string is assembled in a fixed order:
 * fields, filters, options, dates, groupings. It is then sent once for the account, or once per
 * campaign or ad set. The merged frame is reordered to follow columnList, and its API names are
 * replaced by titles taken from field definitions and from nameMap, which getPageData fills.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.zenvoLor;

internal partial class Connector
{
    /// <summary>
    /// Field titles cached on this instance from Current.GetFieldTitles. They are loaded only when
    /// columnList contains the lookup marker and the array is still null or empty, so later calls
    /// reuse them.
    /// </summary>
    private AutoName[] Ae9k9kx9w;

    /// Calls the Facebook Marketing API and returns the data.
    public async Task<object> Aew6qV(string AeV9jgZ, CancellationTokenSource cts)
    {
        // Returning null here, rather than an error table, lets a caller tell an early cancel
        // apart from a failed request.
        if (cts.IsCancellationRequested)
        {
            return null;
        }

        // Start and end both default to UTC midnight today, so a preset that moves only startDate
        // still ends on today.
        var today = DateTime.UtcNow.Date;
        DateTime startDate = today;
        DateTime endDate = today;

        string apiUrl = GetSetting(raldaDex.g[580]);
        // The URL is expanded through Pane only when the flag setting is true and the text
        // contains the reference marker. Otherwise it is used exactly as written.
        if (IsSettingTrue(raldaDex.g[581]) && apiUrl.Contains(raldaDex.g[190]))
        {
            apiUrl = await Pane.GetReferenceValueAsync(apiUrl, cts);
        }

        // If no API URL, use the default
        if (string.IsNullOrEmpty(apiUrl) || apiUrl.StartsWith('*'))
        {
            // An empty URL, or one beginning with '*', falls back to the login helper's template
            // value before validation.
            apiUrl = aeFacebookAdsLogin.GetTemplateCustomer();
        }

        // The check uses the resolved URL, so a failing token stops the method before any account,
        // column or date setting is read. The error text ends with that URL.
        if (!await ValidateAccessTokenAsync(apiUrl, cts))
        {
            return raldaDex.ErrorTable(raldaDex.g[3409] + apiUrl);
        }

        // The token and account ID are expanded only when they contain the marker, with no flag
        // check. A null setting is left as null.
        string accessToken = GetSetting(raldaDex.g[3363]);
        if (accessToken != null && accessToken.Contains(raldaDex.g[190]))
        {
            accessToken = await Pane.GetReferenceValueAsync(accessToken, cts);
        }

        string accountId = GetSetting(raldaDex.g[3366]);
        if (accountId != null && accountId.Contains(raldaDex.g[190]))
        {
            accountId = await Pane.GetReferenceValueAsync(accountId, cts);
        }

        // A null or empty ID after expansion stops the method here, before the ID is sliced below.
        if (string.IsNullOrEmpty(accountId))
        {
            return raldaDex.ErrorTable(raldaDex.g[3410]);
        }

        // Allow a URL to be passed in; keep only the trailing ID
        if (accountId.Contains(raldaDex.g[287]))
        {
            // Slicing from LastIndexOf plus one drops everything up to and including the last
            // occurrence of the separator. An ID containing it twice keeps only the final segment.
            accountId = accountId[(accountId.LastIndexOf(raldaDex.g[287]) + 1)..];
        }

        // A second trim on another separator is skipped when the ID also contains a further marker
        // string. Such IDs keep whatever the first trim left.
        if (accountId.Contains(raldaDex.g[180]) && !accountId.Contains(raldaDex.g[1433]))
        {
            accountId = accountId[(accountId.LastIndexOf(raldaDex.g[180]) + 1)..];
        }

        // When both flags are true, splitByItem wins, because its branch is tested first further
        // down.
        bool splitByAccount = IsSettingTrue(raldaDex.g[3411]);
        bool splitByItem = IsSettingTrue(raldaDex.g[3412]);

        string levelParameter = GetSetting(raldaDex.g[3365]);

        string extraOption = GetSetting(raldaDex.g[3413]);
        string wrappedOption = GetSetting(raldaDex.g[3414]);
        string windowOption = GetSetting(raldaDex.g[3415]);
        string windowPreset = GetSetting(raldaDex.g[3416]);
        List<string> groupings = GetParameterList(raldaDex.g[3417]);

        // columnList drives both the requested fields and the final column order. The lookup
        // marker only sets needsLookup, which is passed to every AeX2xyx call.
        string columnList = GetSetting(raldaDex.g[2227]);
        bool needsLookup = false;
        if (columnList.Contains(raldaDex.g[3418]))
        {
            needsLookup = true;
            if (Ae9k9kx9w == null || Ae9k9kx9w.Length == 0)
            {
                Ae9k9kx9w = Current.GetFieldTitles();
            }
        }

        // Three preset values replace windowOption and a fourth clears it. Any other value leaves
        // windowOption as read from settings.
        if (!string.IsNullOrEmpty(windowPreset))
        {
            if (windowPreset == raldaDex.g[3419])
            {
                windowOption = raldaDex.g[1830];
            }
            else if (windowPreset == raldaDex.g[3420])
            {
                windowOption = raldaDex.g[3421];
            }
            else if (windowPreset == raldaDex.g[3422])
            {
                windowOption = raldaDex.g[3423];
            }
            else if (windowPreset == raldaDex.g[3424])
            {
                windowOption = string.Empty;
            }

            // Whenever a window preset is given, two extra columns are appended to columnList
            // unless it already names them. They are then both requested and copied into the
            // output.
            if (!columnList.Contains(raldaDex.g[3313]))
            {
                columnList = columnList + raldaDex.g[3425];
            }

            if (!columnList.Contains(raldaDex.g[3314]))
            {
                columnList = columnList + raldaDex.g[3426];
            }
        }

        GetSetting(raldaDex.g[2883]);
        IsSettingTrue(raldaDex.g[2884]);
        IsSettingTrue(raldaDex.g[2885]);
        List<string> filterLines = GetParameterList(raldaDex.g[1411]);
        string filterText = GetSetting(raldaDex.g[1412]);
        GetSetting(raldaDex.g[2887]);
        IsSettingTrue(raldaDex.g[2888]);
        bool comparePrevious = IsSettingTrue(raldaDex.g[2889]);
        bool compareLastYear = IsSettingTrue(raldaDex.g[2890]);
        string datePreset = GetSetting(raldaDex.g[1414]);

        // Known presets are lowercased, compared and swapped for a replacement preset, and
        // startDate is moved back. For example, the first one sets startDate to today minus 3
        // days. While datePreset stays non-empty, the query sends the preset text instead of a
        // time range.
        if (!string.IsNullOrEmpty(datePreset))
        {
            datePreset = datePreset.ToLower();

            if (datePreset == raldaDex.g[3427])
            {
                datePreset = raldaDex.g[3428];
                startDate = today.AddDays(-3);
            }
            else if (datePreset == raldaDex.g[3429])
            {
                datePreset = raldaDex.g[3430];
                startDate = today.AddDays(-7);
            }
            else if (datePreset == raldaDex.g[3431])
            {
                datePreset = raldaDex.g[3432];
                startDate = today.AddDays(-14);
            }
            else if (datePreset == raldaDex.g[3433])
            {
                datePreset = raldaDex.g[3434];
                startDate = today.AddDays(-28);
            }
            else if (datePreset == raldaDex.g[3435])
            {
                datePreset = raldaDex.g[3436];
                startDate = today.AddDays(-30);
            }
            else if (datePreset == raldaDex.g[3437])
            {
                datePreset = raldaDex.g[3438];
                startDate = today.AddDays(-90);
            }
            else if (datePreset == raldaDex.g[3439])
            {
                datePreset = raldaDex.g[3440];
                startDate = today.AddDays(-21);
            }
            else if (datePreset == raldaDex.g[3441])
            {
                datePreset = raldaDex.g[3442];
                startDate = today.AddDays(-14);
            }
            else if (datePreset == raldaDex.g[3443])
            {
                // These three presets clear datePreset and add step settings before the start and
                // end texts are read below. If one Add throws, the empty catch hides it and the
                // later Adds in that block are skipped.
                datePreset = string.Empty;

                try
                {
                    Pane.StepSettings.Add(raldaDex.g[789], raldaDex.g[1834]);
                    Pane.StepSettings.Add(raldaDex.g[961], raldaDex.g[964]);
                    Pane.StepSettings.Add(raldaDex.g[955], raldaDex.g[432]);
                }
                catch
                {
                }
            }
            else if (datePreset == raldaDex.g[3444])
            {
                datePreset = string.Empty;

                try
                {
                    Pane.StepSettings.Add(raldaDex.g[789], raldaDex.g[3445]);
                    Pane.StepSettings.Add(raldaDex.g[961], raldaDex.g[964]);
                    Pane.StepSettings.Add(raldaDex.g[955], raldaDex.g[429]);
                }
                catch
                {
                }
            }
            else if (datePreset == raldaDex.g[3446])
            {
                datePreset = string.Empty;

                try
                {
                    Pane.StepSettings.Add(raldaDex.g[789], raldaDex.g[3445]);
                    Pane.StepSettings.Add(raldaDex.g[961], raldaDex.g[964]);
                    Pane.StepSettings.Add(raldaDex.g[955], raldaDex.g[434]);
                }
                catch
                {
                }
            }
            else if (datePreset == raldaDex.g[3103])
            {
                // This preset is only renamed, so the query still takes the preset path.
                datePreset = raldaDex.g[1028];
            }
        }

        // With no preset, both texts must parse exactly in the shared format under invariant
        // culture. If either fails, an error table showing both texts is returned.
        if (string.IsNullOrEmpty(datePreset))
        {
            string startText = await Aejxw5z(raldaDex.g[953], cts);
            string endText = await AejWz5k(raldaDex.g[953], cts);
            // FillDateRangeFromPeriod may adjust both texts before they are parsed with the same format.
            FillDateRangeFromPeriod(ref startText, ref endText, raldaDex.g[953]);

            bool startParsed = DateTime.TryParseExact(startText, raldaDex.g[953], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out startDate);
            bool endParsed = DateTime.TryParseExact(endText, raldaDex.g[953], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out endDate);
            if (!startParsed || !endParsed)
            {
                return raldaDex.ErrorTable(raldaDex.g[3447] + startText + raldaDex.g[287] + endText);
            }

            // comparePrevious is checked first, so compareLastYear applies only when
            // comparePrevious is false.
            if (comparePrevious)
            {
                // When the period setting is present, the comparison range is derived through
                // FillDateRangeFromPeriod. Otherwise it is a window of the same length ending the
                // day before the chosen start.
                string previousSetting = GetSetting(raldaDex.g[961]);
                if (!string.IsNullOrEmpty(previousSetting))
                {
                    string previousStart = raldaDex.g[325];
                    // The day before the chosen start becomes the end of the comparison period.
                    // Its start text is then resolved by FillDateRangeFromPeriod before both are parsed back into
                    // startDate and endDate.
                    startDate = startDate.AddDays(-1d);
                    string previousEnd = startDate.ToString(raldaDex.g[953]);
                    FillDateRangeFromPeriod(ref previousStart, ref previousEnd, raldaDex.g[953]);
                    bool previousStartParsed = DateTime.TryParseExact(previousStart, raldaDex.g[953], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out startDate);
                    bool previousEndParsed = DateTime.TryParseExact(previousEnd, raldaDex.g[953], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out endDate);
                    if (!previousStartParsed || !previousEndParsed)
                    {
                        return raldaDex.ErrorTable(raldaDex.g[3447] + previousStart + raldaDex.g[287] + previousEnd);
                    }
                }
                else
                {
                    // Example: start 10 Mar and end 16 Mar give a 6-day span. The end becomes 9
                    // Mar and the start 3 Mar, so seven inclusive days are covered, the same count
                    // as the original range.
                    TimeSpan span = endDate - startDate;
                    endDate = startDate.AddDays(-1d);
                    startDate = endDate.AddDays(-span.TotalDays);
                }
            }
            else if (compareLastYear)
            {
                // AddYears moves 29 Feb to 28 Feb when the earlier year is not a leap year.
                startDate = startDate.AddYears(-1);
                endDate = endDate.AddYears(-1);
            }

            // An end after today is clamped to today. A range starting after today then has start
            // greater than end, and the check below returns an error table.
            if (endDate > today)
            {
                endDate = today;
            }

            if (startDate > endDate)
            {
                return raldaDex.ErrorTable(raldaDex.g[3448]);
            }
        }

        // The query opens with a fixed prefix followed by the level setting. The remaining parts
        // are appended in the order of the code below, so moving a block changes the request.
        StringBuilder query = new StringBuilder();

        query.Append(raldaDex.g[3449]).Append(levelParameter);

        if (!string.IsNullOrEmpty(columnList))
        {
            List<string> fields = new List<string>();
            List<string> derivedFields = new List<string>();

            // The comma split does no trimming, so spaces around a name stay part of it. They then
            // fail the exact matches made later.
            foreach (string col in columnList.Split(','))
            {
                // Empty entries and columns listed in breakdownFields never reach the query.
                if (!string.IsNullOrEmpty(col) && !breakdownFields.Contains(col))
                {
                    // Derived entries go into their own list. The number of leading characters cut
                    // off is the length of raldaDex.g[3451], not of the marker tested here.
                    if (col.Contains(raldaDex.g[3450]))
                    {
                        // Derived-field definitions are fetched only once, while nameMap is still
                        // empty.
                        if (nameMap.Count == 0)
                        {
                            await getPageData(apiUrl, accessToken, cts);
                        }

                        derivedFields.Add(col[raldaDex.g[3451].Length..]);
                    }
                    else if (col.Contains(raldaDex.g[59]))
                    {
                        string fieldName = col.Substring(0, col.IndexOf(raldaDex.g[59]));
                        if (!fields.Contains(fieldName))
                        {
                            fields.Add(fieldName);
                        }
                    }
                    else if (col.Equals(raldaDex.g[3452]))
                    {
                        fields.Add(raldaDex.g[3453]);
                    }
                    else
                    {
                        fields.Add(col);
                    }
                }
            }

            query.Append(raldaDex.g[1293]);

            for (int index = 0; index < fields.Count; index++)
            {
                if (index > 0)
                {
                    query.Append(raldaDex.g[219]);
                }

                query.Append(fields[index]);
            }

            // Derived fields go in as one wrapped group after the plain fields. The group is left
            // out when the plain fields already include a particular name. A joining separator is
            // written first only if there are plain fields.
            if (derivedFields.Count > 0 && !fields.Contains(raldaDex.g[3247]))
            {
                if (fields.Count > 0)
                {
                    query.Append(raldaDex.g[219]);
                }

                query.Append(raldaDex.g[3454]);

                for (int index = 0; index < derivedFields.Count; index++)
                {
                    if (index > 0)
                    {
                        query.Append(raldaDex.g[219]);
                    }

                    query.Append(derivedFields[index]);
                }

                query.Append(raldaDex.g[220]);
            }
        }

        // Each line splits on MessageSeparator, or on spaces when it has none, and needs at least
        // three parts: field, operator and values. For example, "x gt 5" becomes field x, operator
        // GT, value 5. Lines with fewer parts are dropped.
        List<string> filters = new List<string>();
        foreach (string line in filterLines)
        {
            string[] pair = line.Split(raldaDex.MessageSeparator);

            if (!line.Contains(raldaDex.MessageSeparator))
            {
                pair = line.Split(' ');
            }

            if (pair.Length > 2)
            {
                string operatorText = pair[1];

                StringBuilder filterBuilder = new StringBuilder();
                filterBuilder.Append(raldaDex.g[3455]);

                // Two particular field names get an extra prefix before the field name. All other
                // fields are written as given.
                if (pair[0] == raldaDex.g[3205])
                {
                    filterBuilder.Append(raldaDex.g[3456]);
                }

                if (pair[0] == raldaDex.g[3204])
                {
                    filterBuilder.Append(raldaDex.g[3456]);
                }

                filterBuilder.Append(pair[0]);

                filterBuilder.Append(raldaDex.g[3457]);
                filterBuilder.Append(operatorText.ToUpper());
                filterBuilder.Append(raldaDex.g[3458]);

                // Every part from index 2 on is a value, joined with the separator. A space-split
                // line "x in a b" therefore yields two values, a and b.
                for (int index = 2; index < pair.Length; index++)
                {
                    if (index > 2)
                    {
                        filterBuilder.Append(raldaDex.g[287]);
                    }

                    filterBuilder.Append(pair[index]);
                }

                filterBuilder.Append(raldaDex.g[220]);

                filters.Add(filterBuilder.ToString());
            }
        }

        // All filter objects are joined into one wrapped list. The free-text filter is appended
        // separately after it.
        if (filters.Count > 0)
        {
            query.Append(raldaDex.g[3459]);

            for (int index = 0; index < filters.Count; index++)
            {
                if (index > 0)
                {
                    query.Append(raldaDex.g[219]);
                }

                query.Append(filters[index]);
            }

            query.Append(raldaDex.g[171]);
        }

        if (!string.IsNullOrEmpty(filterText))
        {
            query.Append(raldaDex.g[3460]);
            query.Append(filterText);
            query.Append(raldaDex.g[325]);
        }

        // Each option is appended only when non-empty. windowOption may already have been replaced
        // or cleared by the window preset above.
        if (!string.IsNullOrEmpty(extraOption))
        {
            query.Append(raldaDex.g[3461] + extraOption);
        }

        if (!string.IsNullOrEmpty(wrappedOption))
        {
            query.Append(raldaDex.g[3462] + wrappedOption + raldaDex.g[3463]);
        }

        if (!string.IsNullOrEmpty(windowOption))
        {
            query.Append(raldaDex.g[3464] + windowOption);
        }

        // A remaining preset is sent lowercased. Otherwise the range is sent as JSON since and
        // until values in the shared date format, covering both ends.
        if (!string.IsNullOrEmpty(datePreset))
        {
            query.Append(raldaDex.g[3465] + datePreset.ToLower());
        }
        else
        {
            query.Append("&time_range={\"since\":\"").Append(startDate.ToString(raldaDex.g[953]));
            query.Append("\",\"until\":\"").Append(endDate.ToString(raldaDex.g[953]));
            query.Append("\"}");
        }

        if (groupings.Count > 0)
        {
            query.Append(raldaDex.g[3466]);

            for (int index = 0; index < groupings.Count; index++)
            {
                if (index > 0)
                {
                    query.Append(raldaDex.g[219]);
                }

                query.Append(groupings[index]);
            }
        }

        query.Append(raldaDex.g[3467]);

        // This instance's own titles are used for renaming at the end. They are separate from the
        // cached Ae9k9kx9w taken from Current.
        AutoName[] fieldDefinitions = GetFieldTitles();

        DataFrame combined = new DataFrame();

        // Campaigns are kept when created on or before endDate, or when their date does not parse.
        // Each ad set whose campaignId is among the kept IDs becomes one request, and an ad set
        // with an unknown campaignId is skipped.
        if (splitByItem)
        {
            ConcurrentDictionary<int, DataFrame> results = new ConcurrentDictionary<int, DataFrame>();
            SemaphoreSlim throttle = new SemaphoreSlim(15);

            List<FacebookCampaign> accounts = await GetCampaignsAsync(apiUrl, accessToken, cts);

            List<string> recentAccountIds = new List<string>();
            foreach (FacebookCampaign account in accounts)
            {
                // Accounts whose creation date cannot be parsed are always kept. Accounts created
                // after the range end are left out.
                if (DateTime.TryParse(account.createdTime, out DateTime created))
                {
                    if (created.Date <= endDate)
                    {
                        recentAccountIds.Add(account.id);
                    }
                }
                else
                {
                    recentAccountIds.Add(account.id);
                }
            }

            List<FacebookAdSet> items = await GetAdSetsAsync(apiUrl, accessToken, cts);

            List<string> itemIds = new List<string>();
            foreach (FacebookAdSet item in items)
            {
                if (recentAccountIds.Contains(item.campaignId))
                {
                    itemIds.Add(item.id);
                }
            }

            // Task.Run with an async lambda returns a task that completes when the lambda
            // finishes. Because it is awaited here, each request ends before the progress message
            // and the 35 ms pause that follow.
            int count = itemIds.Count;
            for (int index = 0; index < count; index++)
            {
                // slot captures the position in itemIds. The result is stored under it, and
                // merging later walks the slots in that order.
                int slot = index;
                string itemId = itemIds[index];

                string url = ApiBaseUrl + itemId + raldaDex.g[2940];

                // Each request's token comes from the login helper for the resolved URL, not from
                // the accessToken setting read earlier.
                string token = aeFacebookAdsLogin.GetAccessToken(apiUrl);
                await Task.Run(async () =>
                {
                    await throttle.WaitAsync().ConfigureAwait(false);

                    if (!cts.IsCancellationRequested)
                    {
                        DataFrame partialResult = new DataFrame();

                        // A cancellation sets the cancel status, and any other exception leaves
                        // the empty frame. Either way the code reaches the status check and
                        // Release.
                        try
                        {
                            partialResult = await AeX2xyx(token, url, query.ToString(), needsLookup, cts);
                        }
                        catch (OperationCanceledException)
                        {
                            partialResult.Status = raldaDex.g[48];
                        }
                        catch
                        {
                        }

                        // A frame whose Status is still empty, whether from a caught failure or
                        // straight from AeX2xyx, gets the generic error text. Every stored frame
                        // therefore carries a non-empty Status.
                        if (string.IsNullOrEmpty(partialResult.Status))
                        {
                            partialResult.Status = "!Error " + raldaDex.g[3468];
                        }

                        // If cancellation came first, nothing is stored for the slot. The merge
                        // loop still ends, because it also watches cancellation.
                        results.TryAdd(slot, partialResult);
                    }

                    // Every exception from AeX2xyx is caught above, so Release follows each
                    // successful WaitAsync.
                    throttle.Release();
                    return;
                });

                // The progress message shows a 1-based position and the total, for example 3 of
                // 10.
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (index + 1).ToString() + raldaDex.g[2259] + count.ToString());
                await Task.Delay(35);
            }

            // Slots are merged in index order. Each frame's non-empty Status overwrites
            // combined.Status, so the last merged frame's status is the one kept. Each entry is
            // nulled after merging, and cancellation stops the merging of the remaining slots.
            for (int index = 0; index < count; index++)
            {
                if (!cts.IsCancellationRequested)
                {
                    while (!results.ContainsKey(index) && !cts.IsCancellationRequested)
                    {
                        await Task.Delay(35);
                    }

                    if (!cts.IsCancellationRequested && results.ContainsKey(index))
                    {
                        string message = results[index].Status;
                        if (!string.IsNullOrEmpty(message))
                        {
                            combined.Status = message;
                        }

                        combined.Aeqgv7z(results[index]);
                        results[index] = null;
                    }
                }
            }
        }
        else if (splitByAccount)
        {
            // Same request and merge scheme as the ad-set branch, but one request per kept
            // campaign ID with no ad-set lookup.
            ConcurrentDictionary<int, DataFrame> results = new ConcurrentDictionary<int, DataFrame>();
            SemaphoreSlim throttle = new SemaphoreSlim(15);

            List<FacebookCampaign> accounts = await GetCampaignsAsync(apiUrl, accessToken, cts);

            List<string> accountIds = new List<string>();
            foreach (FacebookCampaign account in accounts)
            {
                if (DateTime.TryParse(account.createdTime, out DateTime created))
                {
                    if (created.Date <= endDate)
                    {
                        accountIds.Add(account.id);
                    }
                }
                else
                {
                    accountIds.Add(account.id);
                }
            }

            // count is the number of campaigns kept by the creation-date test, and slots 0 to
            // count-1 are filled and merged in that order.
            int count = accountIds.Count;
            for (int index = 0; index < count; index++)
            {
                int slot = index;
                string currentAccount = accountIds[index];

                string url = ApiBaseUrl + currentAccount + raldaDex.g[2940];

                string token = aeFacebookAdsLogin.GetAccessToken(apiUrl);
                await Task.Run(async () =>
                {
                    await throttle.WaitAsync().ConfigureAwait(false);

                    if (!cts.IsCancellationRequested)
                    {
                        DataFrame partialResult = new DataFrame();

                        try
                        {
                            partialResult = await AeX2xyx(token, url, query.ToString(), needsLookup, cts);
                        }
                        catch (OperationCanceledException)
                        {
                            partialResult.Status = raldaDex.g[48];
                        }
                        catch
                        {
                        }

                        if (string.IsNullOrEmpty(partialResult.Status))
                        {
                            partialResult.Status = "!Error " + raldaDex.g[3468];
                        }

                        results.TryAdd(slot, partialResult);
                    }

                    throttle.Release();
                    return;
                });

                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (index + 1).ToString() + raldaDex.g[2259] + count.ToString());
                await Task.Delay(35);
            }

            for (int index = 0; index < count; index++)
            {
                if (!cts.IsCancellationRequested)
                {
                    while (!results.ContainsKey(index) && !cts.IsCancellationRequested)
                    {
                        await Task.Delay(35);
                    }

                    if (!cts.IsCancellationRequested && results.ContainsKey(index))
                    {
                        string message = results[index].Status;
                        if (!string.IsNullOrEmpty(message))
                        {
                            combined.Status = message;
                        }

                        combined.Aeqgv7z(results[index]);
                        results[index] = null;
                    }
                }
            }
        }
        else
        {
            // Single-request path: after WaitForRateLimit, one call for the trimmed account ID
            // replaces combined directly, with no throttle or slot handling.
            string url = ApiBaseUrl + accountId + raldaDex.g[2940];

            string token = aeFacebookAdsLogin.GetAccessToken(apiUrl);

            await WaitForRateLimit();

            combined = await AeX2xyx(token, url, query.ToString(), needsLookup, cts);
        }

        // A frame whose only column has this particular name is returned as is, skipping
        // conversion, reordering and retitling.
        if (combined.ColumnNames.Count == 1 && combined.ColumnNames[0] == raldaDex.g[172])
        {
            return combined.objects();
        }

        for (int i = 0; i < combined.ColumnNames.Count; i++)
        {
            // Every column not in adFields and not of type 2 is rewritten through Ae0ywW.
            if (!adFields.Contains(combined.ColumnNames[i]) &&
                combined.ColumnTypeCodes[i] != 2)
            {
                combined.SetColumn(i, combined.Ae0ywW(i));
            }
        }

        // The loops below index names by position 0 to Count-1, so they depend on its keys running
        // contiguously from zero.
        SortedDictionary<int, string> names = combined.ColumnNames;

        List<string> suffixes = new List<string>();

        // The empty suffix comes first, so the exact column name is tried before its breakdown
        // variants, each formed as separator plus breakdown field.
        suffixes.Add(string.Empty);
        foreach (string col in actionBreakdownFields)
        {
            suffixes.Add(raldaDex.g[59] + col);
        }

        DataFrame output = new DataFrame();

        // The output follows columnList order, including any appended preset columns. The first
        // exact match is copied by type code 1, 2 or 3, and any other code becomes an empty
        // column. A missing plain action field pulls in every column starting with its name and
        // the separator. Any other missing plain column is added empty, while missing suffixed
        // variants add nothing.
        foreach (string column in columnList.Split(','))
        {
            if (!string.IsNullOrEmpty(column))
            {
                foreach (string suffix in suffixes)
                {
                    // To check if the key exists or not
                    if (names.ContainsValue(column + suffix))
                    {
                        for (int i = 0; i < names.Count; i++)
                        {
                            if (names[i] == column + suffix)
                            {
                                if (combined.ColumnTypeCodes[i] == 1)
                                {
                                    output.addColumn(combined.AekqZX[i], column + suffix);
                                    break;
                                }
                                else if (combined.ColumnTypeCodes[i] == 2)
                                {
                                    output.addColumn(combined.AeXqB5q[i], column + suffix);
                                    break;
                                }
                                else if (combined.ColumnTypeCodes[i] == 3)
                                {
                                    output.addColumn(combined.AeKZgX[i], column + suffix);
                                    break;
                                }
                                else
                                {
                                    output.AddEmptyColumn(column + suffix);
                                    break;
                                }
                            }
                        }
                    }
                    else if (string.IsNullOrEmpty(suffix) && actionFields.Contains(column))
                    {
                        // Add all subordinate columns
                        for (int i = 0; i < names.Count; i++)
                        {
                            if (names[i].StartsWith(column + raldaDex.g[59]))
                            {
                                if (combined.ColumnTypeCodes[i] == 1)
                                {
                                    output.addColumn(combined.AekqZX[i], names[i]);
                                }
                                else if (combined.ColumnTypeCodes[i] == 2)
                                {
                                    output.addColumn(combined.AeXqB5q[i], names[i]);
                                }
                                else if (combined.ColumnTypeCodes[i] == 3)
                                {
                                    output.addColumn(combined.AeKZgX[i], names[i]);
                                }
                                else
                                {
                                    output.AddEmptyColumn(names[i]);
                                }
                            }
                        }
                    }
                    else if (string.IsNullOrEmpty(suffix))
                    {
                        output.AddEmptyColumn(column);
                    }
                }
            }
        }

        // The first definition for each API name supplies its title. nameMap entries from
        // getPageData are added afterwards with Add.
        Dictionary<string, string> titles = new Dictionary<string, string>();

        for (int index = 0; index < fieldDefinitions.Length; index++)
        {
            if (!titles.ContainsKey(fieldDefinitions[index].ApiName))
            {
                titles.Add(fieldDefinitions[index].ApiName, fieldDefinitions[index].Title);
            }
        }

        if (nameMap.Count > 0)
        {
            List<string> keysList = nameMap.Keys.ToList();
            for (int i = 0; i < keysList.Count; i++)
            {
                titles.Add(keysList[i], nameMap[keysList[i]]);
            }
        }

        // Each name is tested against the suffixes in order. The empty suffix compares the whole
        // name with titles. A name ending in a suffix has every occurrence of that suffix removed
        // by Replace, and its base name's title gets the suffix back. For example, x plus suffix
        // becomes X plus suffix when x has the title X.
        names = output.ColumnNames;
        for (int position = 0; position < names.Count; position++)
        {
            string col = names[position];
            foreach (string suffix in suffixes)
            {
                if (!string.IsNullOrEmpty(suffix))
                {
                    if (col.EndsWith(suffix))
                    {
                        string baseName = col.Replace(suffix, string.Empty);
                        if (titles.ContainsKey(baseName))
                        {
                            names[position] = titles[baseName] + suffix;
                            break;
                        }
                    }
                }
                else if (titles.ContainsKey(col))
                {
                    names[position] = titles[col];
                    break;
                }
            }
        }

        // The retitled output frame is returned as rows. Names with no matching title keep their
        // API names.
        return output.objects();
    }
}
