/*
 * Queries search analytics rows for one site, driven entirely by pane settings. It resolves an
 * account and access token, works out date ranges, search types and filter groups, and builds one
 * JSON body per request. Each request goes through Ae8w2q3g on a worker task gated by a 16-slot
 * semaphore, and each worker stores its DataFrame in the shared requestStates map under its index.
 * The method polls that map in index order and merges each part into one result. Comparison
 * layouts are then regrouped by metric, with optional change and percent columns, and date and
 * hour columns are converted before result.objects() is returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.alleLix
{
    internal partial class Connector
    {
        /// <summary>
        /// Returns null if the token source is already cancelled, and an ErrorTable when the
        /// account, token or a date text cannot be resolved. Otherwise it returns result.objects()
        /// on the merged frame. Setup runs in a fixed order: credentials, date ranges, search
        /// types, formats, filters, then request bodies. All the early error returns happen before
        /// any report body is sent.
        /// </summary>
        public async Task<object> AekvJ(string arguments, CancellationTokenSource cts)
        {
            // Checked once up front, so a cancelled run returns null rather than an error table.
            // Cancellation later on is handled inside the send and collect loops instead.
            if (cts.IsCancellationRequested) { return null; }
            // The account comes from the g[580] setting. An empty value stops here with the
            // g[4251] error table, the same message used below when no default account exists
            // either.
            string account = Pane.GetSetting(raldaDex.g[580]); if (string.IsNullOrEmpty(account)) { return raldaDex.ErrorTable(raldaDex.g[4251]); }
            // The account is resolved through GetReferenceValueAsync only when the g[581] flag is
            // set and the text contains g[190]. The site, search types, query, page, device and
            // appearance below resolve on the g[190] test alone, while the country uses its own
            // flag.
            if (Pane.IsSettingTrue(raldaDex.g[581]) && account.Contains(raldaDex.g[190]) == true) { account = await Pane.GetReferenceValueAsync(account, cts); }
            // A blank result, or one starting with '*', falls back to the default account from
            // SearchConsoleAccounts. If no token comes back for the account, the error text includes the account
            // name so the user can tell which sign-in failed.
            if (string.IsNullOrEmpty(account) || account.StartsWith('*')) { account = SearchConsoleAccounts.GetDefaultAccount(); }; if (string.IsNullOrEmpty(account)) { return raldaDex.ErrorTable(raldaDex.g[4251]); } string accessToken = null; accessToken = await SearchConsoleAccounts.GetTokenAsync(account, false, cts); if (string.IsNullOrEmpty(accessToken)) { return raldaDex.ErrorTable(raldaDex.g[4252] + raldaDex.MessageSeparator + account); }
            // The site may be a reference, like the account. Its raw text goes to Aeq2qB2b and to
            // the top-value lookups, and it is escaped with Uri.EscapeDataString only when the
            // request URL is built.
            string siteUrl = Pane.GetSetting(raldaDex.g[2230]); if (siteUrl.Contains(raldaDex.g[190]) == true) { siteUrl = await Pane.GetReferenceValueAsync(siteUrl, cts); }
            // Dimension names keep their setting case in this list. The Contains checks for
            // g[4324], g[666], g[4275], g[1396] and the header lists all compare against it; only
            // the JSON array text is lower-cased.
            List<string> dimensions = Pane.GetSettingList(raldaDex.g[3789]);
            string dimensionList = string.Empty;
            // Builds the contents of the dimensions array: each name is lower-cased, quoted and
            // joined to the next by g[219]. For dimensions A and Bc the text is "a", then g[219],
            // then "bc". An empty list leaves the text empty, and then no dimensions key is
            // written into any body.
            foreach (string dimensionName in dimensions) { if (string.IsNullOrEmpty(dimensionList) == false) { dimensionList = dimensionList + raldaDex.g[219]; }; dimensionList = dimensionList + "\"" + dimensionName.ToLower() + "\""; }
            // Metrics, the g[4254] response option and the extra fields do not shape the body.
            // They are passed through to Ae8w2q3g, and metrics and extra fields also go to the
            // top-value lookups.
            List<string> metrics = Pane.GetSettingList(raldaDex.g[2227]);
            // freshData makes latestDate today and writes dataState "all" instead of "final" into
            // every body, unless the hour dimension forces "hourly_all".
            bool freshData = Pane.IsSettingTrue(raldaDex.g[4253]);
            bool responseOption = Pane.IsSettingTrue(raldaDex.g[4254]);
            List<string> extraFields = Pane.GetSettingList(raldaDex.g[3796]);
            // startDates and endDates are parallel lists: entry i of both is one inclusive request
            // range. Every branch below adds to both together, and the reverse further down flips
            // both, so each start stays paired with its end.
            List<DateTime> startDates = new List<DateTime>();
            List<DateTime> endDates = new List<DateTime>();
            string datePreset = Pane.GetSetting(raldaDex.g[1414]);
            // latestDate caps the ranges built below. With fresh data it is today; otherwise it
            // comes from Aeq2qB2b for this token and site, so a non-fresh run awaits that call
            // before any range is worked out.
            DateTime workDate = DateTime.Today; DateTime latestDate = workDate.AddDays(-1); if (freshData == true) { latestDate = DateTime.Today; } else { latestDate = await Aeq2qB2b(accessToken, siteUrl, freshData, cts); }
            // Both ends start at latestDate, so a preset that matches no branch below gives a
            // one-day range on latestDate.
            DateTime startDate = latestDate; DateTime endDate = latestDate;
            // An empty preset takes the custom-range path. Otherwise the chain below gives an
            // inclusive range ending at latestDate D: g[423] is D alone and g[424] is D-1 alone.
            // g[2211] runs D-6 to D (seven days), g[4258] covers ten days, g[2214] 28 and g[2218]
            // 90. g[2217] is the whole calendar month before today's month, with its end clipped
            // to D. The month presets start the day after D minus 3, 6, 12 or 16 months, so with D
            // on the 15th, g[2220] starts on the 16th three months earlier.
            if (string.IsNullOrEmpty(datePreset) == true)
            {
                // Both awaited calls receive latestDate and return yyyy-MM-dd texts.
                // FillDateRangeFromPeriod then gets its chance to adjust them before they are
                // parsed.
                string startText = await Aejxw5z("yyyy-MM-dd", latestDate, cts);
                string endText = await AejWz5k("yyyy-MM-dd", latestDate, cts);
                // FillDateRangeFromPeriod may rewrite both texts in place, so both are parsed only after it has
                // run. Each parse failure returns its own message, naming the text that failed.
                FillDateRangeFromPeriod(ref startText, ref endText, "yyyy-MM-dd");
                bool startParsed = DateTime.TryParseExact(startText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate);
                bool endParsed = DateTime.TryParseExact(endText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate);
                if (startParsed == false && endParsed == false) { return raldaDex.ErrorTable(raldaDex.g[4255] + startText + raldaDex.g[287] + endText); }
                else if (startParsed == false) { return raldaDex.ErrorTable(raldaDex.g[4256] + startText); }
                else if (endParsed == false) { return raldaDex.ErrorTable(raldaDex.g[4257] + endText); }
            }
            else if (datePreset == raldaDex.g[423]) { startDate = latestDate; endDate = startDate; }
            else if (datePreset == raldaDex.g[424]) { startDate = latestDate.AddDays(-1); endDate = startDate; }
            else if (datePreset == raldaDex.g[2211]) { startDate = latestDate.AddDays(-6); endDate = latestDate; }
            else if (datePreset == raldaDex.g[4258]) { startDate = latestDate.AddDays(-9); endDate = latestDate; }
            else if (datePreset == raldaDex.g[2214]) { startDate = latestDate.AddDays(-27); endDate = latestDate; }
            else if (datePreset == raldaDex.g[2218]) { startDate = latestDate.AddDays(-89); endDate = latestDate; }
            else if (datePreset == raldaDex.g[2217]) { workDate = DateTime.Today; int year = workDate.Year; workDate = DateTime.Today; DateTime monthStart = new DateTime(year, workDate.Month, 1); startDate = monthStart.AddMonths(-1); endDate = monthStart.AddDays(-1); if (endDate > latestDate) { endDate = latestDate; } }
            else if (datePreset == raldaDex.g[2220]) { workDate = latestDate.AddMonths(-3); startDate = workDate.AddDays(1); endDate = latestDate; }
            else if (datePreset == raldaDex.g[2222]) { workDate = latestDate.AddMonths(-6); startDate = workDate.AddDays(1); endDate = latestDate; }
            else if (datePreset == raldaDex.g[2224]) { workDate = latestDate.AddMonths(-12); startDate = workDate.AddDays(1); endDate = latestDate; }
            else if (datePreset == raldaDex.g[2225]) { workDate = latestDate.AddMonths(-16); startDate = workDate.AddDays(1); endDate = latestDate; }
            // The layout starts as g[4259]. The g[4260] flag replaces it and the g[4261] flag then
            // replaces that, so g[4261] wins when both are set. Any comparison mode below forces
            // g[4263] whatever was chosen here.
            string layout = raldaDex.g[4259]; if (Pane.IsSettingTrue(raldaDex.g[4260]) == true) { layout = raldaDex.g[4260]; }; if (Pane.IsSettingTrue(raldaDex.g[4261]) == true) { layout = raldaDex.g[4261]; };
            // Each split below sets splitBy to the key of the setting that chose it, and the date
            // splits also read reverseOrder from g[4266]. splitBy stays null when no split is
            // chosen.
            bool reverseOrder = false; string splitBy = null;
            // Only the first true option in the chain below is used: previous period, then week,
            // then year, then the custom comparison, then the date splits. addChange and
            // addPercent act only after the merge, where they add difference and ratio columns.
            bool comparePrevious = Pane.IsSettingTrue(raldaDex.g[3826]);
            bool compareWeek = Pane.IsSettingTrue(raldaDex.g[4262]);
            bool compareYear = Pane.IsSettingTrue(raldaDex.g[3827]);
            bool compareCustom = Pane.IsSettingTrue(raldaDex.g[3828]);
            bool addChange = Pane.IsSettingTrue(raldaDex.g[3829]);
            bool addPercent = Pane.IsSettingTrue(raldaDex.g[3830]);
            // Previous-period comparison sets the layout to g[4263], clips the current end to
            // latestDate and yields exactly two pairs: the comparison range at index 0 and the
            // current range at index 1. The week and year comparisons below shift both ends back
            // by 7 days or one year. The custom comparison takes each end from its setting or its
            // resolved reference, and keeps the current value where both are empty. All three also
            // yield two pairs in that order.
            if (comparePrevious == true) { layout = raldaDex.g[4263]; if (endDate > latestDate) { endDate = latestDate; } DateTime previousStart = startDate; DateTime previousEnd = endDate;
                // With a preset, the comparison ends the day before the current start and starts
                // one preset length earlier. For g[2211] with latestDate D, the current range is
                // D-6 to D, so previousEnd is D-7 and previousStart is D-13, again seven days. For
                // the month presets the start moves back by calendar months instead.
                if (string.IsNullOrEmpty(datePreset) == false)
                {
                    previousEnd = startDate.AddDays(-1);
                    // Single-day presets compare against the one day before the current start.
                    if (datePreset == raldaDex.g[423]) { previousStart = previousEnd; }
                    else if (datePreset == raldaDex.g[424]) { previousStart = previousEnd; }
                    else if (datePreset == raldaDex.g[2211]) { previousStart = previousStart.AddDays(-7); }
                    else if (datePreset == raldaDex.g[4258]) { previousStart = previousStart.AddDays(-10); }
                    else if (datePreset == raldaDex.g[2214]) { previousStart = previousStart.AddDays(-28); }
                    else if (datePreset == raldaDex.g[2218]) { previousStart = previousStart.AddDays(-90); }
                    else if (datePreset == raldaDex.g[2217]) { previousStart = previousStart.AddMonths(-1); }
                    else if (datePreset == raldaDex.g[2220]) { previousStart = previousStart.AddMonths(-3); }
                    else if (datePreset == raldaDex.g[2222]) { previousStart = previousStart.AddMonths(-6); }
                    else if (datePreset == raldaDex.g[2224]) { previousStart = previousStart.AddMonths(-12); }
                    else if (datePreset == raldaDex.g[2225]) { previousStart = previousStart.AddMonths(-16); }
                    // The comparison pair goes in first; the current pair is added after the if
                    // chain.
                    startDates.Add(previousStart); endDates.Add(previousEnd);
                }
                else if (string.IsNullOrEmpty(Pane.GetSetting(raldaDex.g[961])) == false)
                {
                    // The comparison range for a custom date range starts from the g[325] text and
                    // ends the day before the current start. FillDateRangeFromPeriod can then adjust both texts
                    // before they are parsed.
                    string previousStartText = raldaDex.g[325];
                    // At this point previousStart still equals startDate, so this end text is the
                    // day before the current start.
                    workDate = previousStart.AddDays(-1);
                    string previousEndText = workDate.ToString("yyyy-MM-dd");
                    FillDateRangeFromPeriod(ref previousStartText, ref previousEndText, "yyyy-MM-dd");
                    bool startParsed = DateTime.TryParseExact(previousStartText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out previousStart);
                    bool endParsed = DateTime.TryParseExact(previousEndText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out previousEnd);
                    // A failure of either parse returns one message that holds both texts, joined
                    // by g[491].
                    if (startParsed == false || endParsed == false) { return raldaDex.ErrorTable(raldaDex.g[4264] + previousStartText + raldaDex.g[491] + previousEndText); }
                    startDates.Add(previousStart); endDates.Add(previousEnd);
                }
                else { TimeSpan span = previousEnd - previousStart; previousEnd = startDate.AddDays(-1); previousStart = previousEnd.AddDays(-span.TotalDays); startDates.Add(previousStart); endDates.Add(previousEnd); }
                // Runs after every sub-branch. Without a preset or a g[961] setting, the fallback
                // keeps the same length. For a current range of D-9 to D the span is 9 days, so
                // the comparison runs from D-19 to D-10.
                startDates.Add(startDate); endDates.Add(endDate);
            }
            else if (compareWeek == true) { layout = raldaDex.g[4263]; if (endDate > latestDate) { endDate = latestDate; } DateTime previousStart = startDate; DateTime previousEnd = endDate; previousStart = previousStart.AddDays(-7); previousEnd = previousEnd.AddDays(-7); startDates.Add(previousStart); endDates.Add(previousEnd); startDates.Add(startDate); endDates.Add(endDate); }
            else if (compareYear == true) { layout = raldaDex.g[4263]; if (endDate > latestDate) { endDate = latestDate; } DateTime previousStart = startDate; DateTime previousEnd = endDate; previousStart = previousStart.AddYears(-1); previousEnd = previousEnd.AddYears(-1); startDates.Add(previousStart); endDates.Add(previousEnd); startDates.Add(startDate); endDates.Add(endDate); }
            else if (compareCustom == true) { layout = raldaDex.g[4263]; if (endDate > latestDate) { endDate = latestDate; } DateTime compareStart = startDate; DateTime compareEnd = endDate; string compareStartText = Pane.GetSetting(raldaDex.g[3832], "yyyy-MM-dd"); string compareStartResolved = await Pane.GetReferenceValueAsync(Pane.GetSetting(raldaDex.g[3833]), "yyyy-MM-dd", cts); if (string.IsNullOrEmpty(compareStartText) == false) { if (!DateTime.TryParseExact(compareStartText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out compareStart)) { return raldaDex.ErrorTable(raldaDex.g[4256] + compareStartText); } } else if (string.IsNullOrEmpty(compareStartResolved) == false) { if (!DateTime.TryParseExact(compareStartResolved, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out compareStart)) { return raldaDex.ErrorTable(raldaDex.g[4256] + compareStartResolved); } } string compareEndText = Pane.GetSetting(raldaDex.g[3834], "yyyy-MM-dd"); string compareEndResolved = await Pane.GetReferenceValueAsync(Pane.GetSetting(raldaDex.g[3835]), "yyyy-MM-dd", cts); if (string.IsNullOrEmpty(compareEndText) == false) { if (!DateTime.TryParseExact(compareEndText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out compareEnd)) { return raldaDex.ErrorTable(raldaDex.g[4257] + compareEndText); } } else if (string.IsNullOrEmpty(compareEndResolved) == false) { if (!DateTime.TryParseExact(compareEndResolved, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out compareEnd)) { return raldaDex.ErrorTable(raldaDex.g[4257] + compareEndResolved); } } startDates.Add(compareStart); endDates.Add(compareEnd); startDates.Add(startDate); endDates.Add(endDate); }
            else if (Pane.IsSettingTrue(raldaDex.g[4265]) == true) { splitBy = raldaDex.g[4265]; reverseOrder = Pane.IsSettingTrue(raldaDex.g[4266]); while (endDate.DayOfWeek != DayOfWeek.Saturday) { endDate = endDate.AddDays(-1); } DateTime firstWeek = endDate.AddDays(-6); while (firstWeek.AddDays(-7) >= startDate) { firstWeek = firstWeek.AddDays(-7); } for (DateTime weekStart = firstWeek; weekStart.Date < endDate.Date; weekStart = weekStart.AddDays(7)) { startDates.Add(weekStart); if (weekStart.AddDays(6) > latestDate) { endDates.Add(latestDate); } else { endDates.Add(weekStart.AddDays(6)); } } }
            else if (Pane.IsSettingTrue(raldaDex.g[4267]) == true) { splitBy = raldaDex.g[4267]; reverseOrder = Pane.IsSettingTrue(raldaDex.g[4266]); while (endDate.DayOfWeek != DayOfWeek.Sunday) { endDate = endDate.AddDays(-1); } DateTime firstWeek = endDate.AddDays(-6); while (firstWeek.AddDays(-7) >= startDate) { firstWeek = firstWeek.AddDays(-7); } for (DateTime weekStart = firstWeek; weekStart.Date < endDate.Date; weekStart = weekStart.AddDays(7)) { startDates.Add(weekStart); if (weekStart.AddDays(6) > latestDate) { endDates.Add(latestDate); } else { endDates.Add(weekStart.AddDays(6)); } } }
            else if (Pane.IsSettingTrue(raldaDex.g[4268]) == true) { splitBy = raldaDex.g[4268]; reverseOrder = Pane.IsSettingTrue(raldaDex.g[4266]); for (DateTime day = startDate; day.Date <= endDate.Date; day = day.AddDays(1)) { startDates.Add(day); endDates.Add(day); } }
            else if (Pane.IsSettingTrue(raldaDex.g[4269]) == true) { splitBy = raldaDex.g[4269]; reverseOrder = Pane.IsSettingTrue(raldaDex.g[4266]); DateTime firstBlock = endDate.AddDays(-6); while (firstBlock.AddDays(-7) >= startDate) { firstBlock = firstBlock.AddDays(-7); } for (DateTime blockStart = firstBlock; blockStart.Date < endDate.Date; blockStart = blockStart.AddDays(7)) { startDates.Add(blockStart); if (blockStart.AddDays(6) > latestDate) { endDates.Add(latestDate); } else { endDates.Add(blockStart.AddDays(6)); } } }
            else if (Pane.IsSettingTrue(raldaDex.g[4270]) == true) { splitBy = raldaDex.g[4270]; reverseOrder = Pane.IsSettingTrue(raldaDex.g[4266]); DateTime firstBlock = endDate.AddDays(-13); while (firstBlock.AddDays(-14) >= startDate) { firstBlock = firstBlock.AddDays(-14); } for (DateTime blockStart = firstBlock; blockStart.Date < endDate.Date; blockStart = blockStart.AddDays(14)) { startDates.Add(blockStart); if (blockStart.AddDays(13) > latestDate) { endDates.Add(latestDate); } else { endDates.Add(blockStart.AddDays(13)); } } }
            else if (Pane.IsSettingTrue(raldaDex.g[4271]) == true) { splitBy = raldaDex.g[4271]; reverseOrder = Pane.IsSettingTrue(raldaDex.g[4266]); DateTime firstBlock = endDate.AddDays(-27); while (firstBlock.AddDays(-28) >= startDate) { firstBlock = firstBlock.AddDays(-28); } for (DateTime blockStart = firstBlock; blockStart.Date < endDate.Date; blockStart = blockStart.AddDays(28)) { startDates.Add(blockStart); if (blockStart.AddDays(27) > latestDate) { endDates.Add(latestDate); } else { endDates.Add(blockStart.AddDays(27)); } } }
            else if (Pane.IsSettingTrue(raldaDex.g[4272]) == true) { splitBy = raldaDex.g[4272]; reverseOrder = Pane.IsSettingTrue(raldaDex.g[4266]); DateTime firstMonth = endDate.AddDays(1).AddMonths(-1); while (firstMonth.AddDays(1).AddMonths(-1).AddDays(-1) >= startDate) { firstMonth = firstMonth.AddDays(1).AddMonths(-1).AddDays(-1); } for (DateTime monthStart = firstMonth; monthStart.Date < endDate.Date; monthStart = monthStart.AddMonths(1)) { startDates.Add(monthStart); if (monthStart.AddMonths(1).AddDays(-1) > latestDate) { endDates.Add(latestDate); } else { endDates.Add(monthStart.AddMonths(1).AddDays(-1)); } } }
            else { if (endDate > latestDate) { endDate = latestDate; } startDates.Add(startDate); endDates.Add(endDate); }
            // The date splits above build consecutive blocks, oldest first, with each end clipped
            // to latestDate. g[4265] first pulls endDate back to a Saturday and g[4267] back to a
            // Sunday. Blocks of 7, 14 or 28 days, or calendar months, are then stepped back from
            // that end for as long as the earlier block still starts on or after startDate.
            // g[4268] gives one pair per day. Reversing both lists together keeps each start
            // paired with its end.
            if (reverseOrder == true) { startDates.Reverse(); endDates.Reverse(); }
            // At least one search type always ends up in this list: the g[4274] split types, a
            // valid single setting, or the g[4281] fallback.
            List<string> searchTypes = new List<string>();
            // The setting is resolved before the split check, but it is used only when the g[4274]
            // split is off.
            string searchTypeSetting = Pane.GetSetting(raldaDex.g[4273]); if (searchTypeSetting.Contains(raldaDex.g[190]) == true) { searchTypeSetting = await Pane.GetReferenceValueAsync(searchTypeSetting, cts); }
            // Splitting by search type lists four to six types. g[4276] is added only when
            // dimensions contain neither g[4275] nor g[1396], and g[4277] only when g[1396] is
            // absent; g[4278] to g[4281] are added every time. Without the split, a single setting
            // is kept only if it equals one of those six values, and anything else falls back to
            // g[4281].
            if (Pane.IsSettingTrue(raldaDex.g[4274]) == true) { splitBy = raldaDex.g[4274]; if (dimensions.Contains(raldaDex.g[4275]) == false && dimensions.Contains(raldaDex.g[1396]) == false) { searchTypes.Add(raldaDex.g[4276]); }; if (dimensions.Contains(raldaDex.g[1396]) == false) { searchTypes.Add(raldaDex.g[4277]); }; searchTypes.Add(raldaDex.g[4278]); searchTypes.Add(raldaDex.g[4279]); searchTypes.Add(raldaDex.g[4280]); searchTypes.Add(raldaDex.g[4281]); }
            else { if (string.IsNullOrEmpty(searchTypeSetting) == false) { if (searchTypeSetting == raldaDex.g[4276] || searchTypeSetting == raldaDex.g[4277] || searchTypeSetting == raldaDex.g[4278] || searchTypeSetting == raldaDex.g[4279] || searchTypeSetting == raldaDex.g[4280] || searchTypeSetting == raldaDex.g[4281]) { searchTypes.Add(searchTypeSetting); } } }; if (searchTypes.Count == 0) { searchTypes.Add(raldaDex.g[4281]); };
            // An extra type is resolved the same way, and a valid one is appended. Whenever a
            // non-empty value is given, a list left with one entry gets g[4281] added. So such a
            // value always leads to at least two types, and to one body per type when only one
            // date range exists.
            string extraSearchType = Pane.GetSetting(raldaDex.g[4282]); if (extraSearchType.Contains(raldaDex.g[190]) == true) { extraSearchType = await Pane.GetReferenceValueAsync(extraSearchType, cts); }
            if (string.IsNullOrEmpty(extraSearchType) == false) { if (extraSearchType == raldaDex.g[4276] || extraSearchType == raldaDex.g[4277] || extraSearchType == raldaDex.g[4278] || extraSearchType == raldaDex.g[4279] || extraSearchType == raldaDex.g[4280] || extraSearchType == raldaDex.g[4281]) { searchTypes.Add(extraSearchType); } if (searchTypes.Count == 1) { searchTypes.Add(raldaDex.g[4281]); } };
            // maxRows is not written into the bodies, which all ask for rowLimit 25000; it is
            // passed to Ae8w2q3g with each request.
            int maxRows = Pane.GetSettingInt(raldaDex.g[924]);
            // realDates asks for the first date column to come back as dates rather than text. It
            // is also switched on below when no format is set and no date dimension is present.
            bool realDates = Pane.IsSettingTrue(raldaDex.g[4283]);
            string dateFormat = Pane.GetSetting(raldaDex.g[811]);
            string hourFormat = Pane.GetSetting(raldaDex.g[4284]);
            // The g[4263] layout forces hours to be handled as text and supplies g[4287] as the
            // period format when none is set. These values drive the ordinal and hour columns
            // built while merging.
            bool hourAsText = Pane.IsSettingTrue(raldaDex.g[4285]); if (layout == raldaDex.g[4263]) { hourAsText = true; }
            string periodFormat = Pane.GetSetting(raldaDex.g[4286]); if (layout == raldaDex.g[4263] && string.IsNullOrEmpty(periodFormat) == true) { periodFormat = raldaDex.g[4287]; }
            // With no format and no real dates, a g[666] dimension keeps yyyy-MM-dd text, and
            // without that dimension realDates is switched on. The check after this block then
            // fills any format that is still empty, which covers real dates chosen with no format.
            if (string.IsNullOrEmpty(dateFormat) == true && realDates == false)
            {
                if (dimensions.Contains(raldaDex.g[666]) == true)
                {
                    dateFormat = "yyyy-MM-dd";
                }
                else { realDates = true; }
            }
            if (string.IsNullOrEmpty(dateFormat) == true)
            {
                dateFormat = "yyyy-MM-dd";
            }
            // The hour format falls back to the plain date pattern. Only a different hour format
            // triggers the hour re-formatting near the end.
            if (string.IsNullOrEmpty(hourFormat) == true) { hourFormat = "yyyy-MM-dd"; }
            // startOnly drops the end date from labels and from the date seed columns. Inline
            // labels end with a space, while the other labels end with g[171] and a newline; the
            // regrouping later finds each metric name after that space or newline.
            bool startOnly = Pane.IsSettingTrue(raldaDex.g[4288]);
            bool inlineLabels = Pane.IsSettingTrue(raldaDex.g[4289]);
            bool friendlyNames = Pane.IsSettingTrue(raldaDex.g[4290]);
            // Each filter group is a JSON fragment that starts with a comma and the
            // dimensionFilterGroups key and ends with g[4309], ready to be appended to a body.
            List<StringBuilder> filterGroups = new List<StringBuilder>();
            // groupLabels is filled only for the filter comparison, with one label per side.
            List<string> groupLabels = new List<string>();
            // A blank label is taken from the first filter built below, in the order query, page,
            // country, device, appearance. A dimension that is split on adds no filter here, so it
            // does not set the label.
            string firstLabel = Pane.GetSetting(raldaDex.g[4291]);
            bool filterChange = Pane.IsSettingTrue(raldaDex.g[4292]);
            bool filterPercent = Pane.IsSettingTrue(raldaDex.g[4293]);
            // All fixed filters are combined with "and" in one group; a split adds one extra
            // equals filter to each of its groups.
            List<string> filters = new List<string>();
            // These texts come from the main range after the comparison or split steps, including
            // the week splits' move of endDate back to a Saturday or Sunday. They bound the
            // top-value lookups for the splits below.
            string rangeStart = startDate.ToString("yyyy-MM-dd");
            string rangeEnd = endDate.ToString("yyyy-MM-dd");
            // queryValues holds the filter expression when filtering, or every top value when
            // splitting. Later its count is compared with bodies.Count to pick the merge branch.
            List<string> queryValues = new List<string>();
            string queryOperator = Pane.GetSetting(raldaDex.g[1396]);
            string queryExpression = Pane.GetSetting(raldaDex.g[4294]); if (queryExpression.Contains(raldaDex.g[190]) == true) { queryExpression = await Pane.GetReferenceValueAsync(queryExpression, cts); }
            // The presence of the g[4295] setting, not its truth value, selects the query split,
            // and its number is read later as the top count. Otherwise a query filter is added
            // unless the operator is g[4296] or the expression is empty.
            if (Pane.HasSetting(raldaDex.g[4295]) == true) { splitBy = raldaDex.g[4295]; } else if (queryOperator != raldaDex.g[4296] && string.IsNullOrEmpty(queryExpression) == false) { filters.Add("{\"dimension\":\"query\",\"operator\":\"" + queryOperator + "\",\"expression\":\"" + queryExpression + "\"}"); queryValues.Add(queryExpression); if (string.IsNullOrEmpty(firstLabel) == true) { firstLabel = raldaDex.g[2947] + queryOperator + " " + queryExpression; } }
            List<string> pageValues = new List<string>();
            string pageOperator = Pane.GetSetting(raldaDex.g[2242]);
            string pageExpression = Pane.GetSetting(raldaDex.g[4297]); if (pageExpression.Contains(raldaDex.g[190]) == true) { pageExpression = await Pane.GetReferenceValueAsync(pageExpression, cts); }
            // The page works like the query: a g[4298] setting splits by page, and otherwise an
            // operator of g[4296] or an empty expression skips the filter.
            if (Pane.HasSetting(raldaDex.g[4298]) == true) { splitBy = raldaDex.g[4298]; } else if (pageOperator != raldaDex.g[4296] && string.IsNullOrEmpty(pageExpression) == false) { filters.Add("{\"dimension\":\"page\",\"operator\":\"" + pageOperator + "\",\"expression\":\"" + pageExpression + "\"}"); pageValues.Add(pageExpression); if (string.IsNullOrEmpty(firstLabel) == true) { firstLabel = raldaDex.g[4299] + pageOperator + " " + pageExpression; } }
            List<string> countryValues = new List<string>();
            // Both g[4300] and g[4296] mean no country. A reference is resolved only when the
            // g[4301] flag is set.
            string country = Pane.GetSetting(raldaDex.g[2273]); if (country == raldaDex.g[4300] || country == raldaDex.g[4296]) { country = string.Empty; }
            if (Pane.IsSettingTrue(raldaDex.g[4301]) && country.Contains(raldaDex.g[190]) == true) { country = await Pane.GetReferenceValueAsync(country, cts); }
            // A country given either as a key of CountryNames or as that key's name, compared
            // without case, is replaced by the key. The first match wins, and text that matches
            // nothing is kept as typed.
            if (string.IsNullOrEmpty(country) == false) { foreach (string countryCode in CountryNames.Keys) { if (country.Equals(CountryNames[countryCode], StringComparison.OrdinalIgnoreCase) == true || country.Equals(countryCode, StringComparison.OrdinalIgnoreCase) == true) { country = countryCode; break; } } }
            // Unlike query and page filters, country filters carry no operator field.
            if (Pane.HasSetting(raldaDex.g[4302]) == true) { splitBy = raldaDex.g[4302]; } else if (string.IsNullOrEmpty(country) == false) { filters.Add("{\"dimension\":\"country\",\"expression\":\"" + country + "\"}"); countryValues.Add(country); if (string.IsNullOrEmpty(firstLabel) == true) { firstLabel = raldaDex.g[4303] + country; } }
            List<string> deviceValues = new List<string>();
            string device = Pane.GetSetting(raldaDex.g[4275]); if (device.Contains(raldaDex.g[190]) == true) { device = await Pane.GetReferenceValueAsync(device, cts); }
            // The device split is chosen by the g[4304] flag being true, not by the setting being
            // present. A device of g[4296] means no filter.
            if (Pane.IsSettingTrue(raldaDex.g[4304]) == true) { splitBy = raldaDex.g[4304]; } else if (string.IsNullOrEmpty(device) == false && device != raldaDex.g[4296]) { filters.Add("{\"dimension\":\"device\",\"expression\":\"" + device + "\"}"); deviceValues.Add(device); if (string.IsNullOrEmpty(firstLabel) == true) { firstLabel = raldaDex.g[4305] + device; } }
            List<string> appearanceValues = new List<string>();
            // An appearance of g[4296] is cleared before reference resolution. A name is then
            // mapped to its SearchAppearanceNames key in the same way as countries.
            string appearance = Pane.GetSetting(raldaDex.g[4306]); if (appearance == raldaDex.g[4296]) { appearance = string.Empty; }; if (appearance.Contains(raldaDex.g[190]) == true) { appearance = await Pane.GetReferenceValueAsync(appearance, cts); }
            foreach (string appearanceKey in SearchAppearanceNames.Keys) { if (appearance.Equals(SearchAppearanceNames[appearanceKey], StringComparison.OrdinalIgnoreCase) == true || appearance.Equals(appearanceKey, StringComparison.OrdinalIgnoreCase) == true) { appearance = appearanceKey; break; } }
            // As with device, the appearance split is chosen by a true flag rather than by the
            // setting being present.
            if (Pane.IsSettingTrue(raldaDex.g[4307]) == true) { splitBy = raldaDex.g[4307]; } else if (string.IsNullOrEmpty(appearance) == false) { filters.Add("{\"dimension\":\"searchAppearance\",\"expression\":\"" + appearance + "\"}"); appearanceValues.Add(appearance); if (string.IsNullOrEmpty(firstLabel) == true) { firstLabel = raldaDex.g[4308] + appearance; } }
            // For a query split, Ae5jq6g1q supplies the top values of the main range, limited by
            // topCount. Each value gets its own group: all fixed filters, then g[219] if there
            // were any, then an equals filter on the value, then g[4309]. With filters F1 and F2
            // and top values v1 and v2, two groups result, each holding F1, F2 and one of the
            // values.
            if (splitBy == raldaDex.g[4295])
            {
                // The same setting that chose the split holds the number of top values to fetch.
                int topCount = Pane.GetSettingInt(raldaDex.g[4295]);
                foreach (string value in await Ae5jq6g1q(accessToken, siteUrl, rangeStart, rangeEnd, metrics, false, extraFields, topCount, cts))
                { StringBuilder group = new StringBuilder(); group.Append(",\"dimensionFilterGroups\":[{\"groupType\":\"and\",\"filters\":["); bool first = true; foreach (string filter in filters) { if (first == true) { first = false; } else { group.Append(raldaDex.g[219]); }; group.Append(filter); } if (filters.Count > 0) { group.Append(raldaDex.g[219]); } group.Append("{\"dimension\":\"query\",\"operator\":\"equals\",\"expression\":\"" + value + "\"}"); group.Append(raldaDex.g[4309]); filterGroups.Add(group); queryValues.Add(value); }
            }
            else if (splitBy == raldaDex.g[4298])
            {
                // The page split mirrors the query split, with its values from Ae1jvwx.
                int topCount = Pane.GetSettingInt(raldaDex.g[4298]);
                foreach (string value in await Ae1jvwx(accessToken, siteUrl, rangeStart, rangeEnd, metrics, false, extraFields, topCount, cts))
                { StringBuilder group = new StringBuilder(); group.Append(",\"dimensionFilterGroups\":[{\"groupType\":\"and\",\"filters\":["); bool first = true; foreach (string filter in filters) { if (first == true) { first = false; } else { group.Append(raldaDex.g[219]); }; group.Append(filter); } if (filters.Count > 0) { group.Append(raldaDex.g[219]); } group.Append("{\"dimension\":\"page\",\"operator\":\"equals\",\"expression\":\"" + value + "\"}"); group.Append(raldaDex.g[4309]); filterGroups.Add(group); pageValues.Add(value); }
            }
            else if (splitBy == raldaDex.g[4302])
            {
                // The country split takes its values from AeQwxJ, and each group filter uses the
                // value as returned, without the CountryNames mapping.
                int topCount = Pane.GetSettingInt(raldaDex.g[4302]);
                foreach (string value in await AeQwxJ(accessToken, siteUrl, rangeStart, rangeEnd, metrics, false, extraFields, topCount, cts))
                { StringBuilder group = new StringBuilder(); group.Append(",\"dimensionFilterGroups\":[{\"groupType\":\"and\",\"filters\":["); bool first = true; foreach (string filter in filters) { if (first == true) { first = false; } else { group.Append(raldaDex.g[219]); }; group.Append(filter); } if (filters.Count > 0) { group.Append(raldaDex.g[219]); } group.Append("{\"dimension\":\"country\",\"operator\":\"equals\",\"expression\":\"" + value + "\"}"); group.Append(raldaDex.g[4309]); filterGroups.Add(group); countryValues.Add(value); }
            }
            else if (splitBy == raldaDex.g[4304])
            {
                // The device split needs no lookup: the three values g[4310], g[4311] and g[4312]
                // each get a group.
                List<string> deviceTypes = new List<string>();
                deviceTypes.Add(raldaDex.g[4310]); deviceTypes.Add(raldaDex.g[4311]); deviceTypes.Add(raldaDex.g[4312]);
                foreach (string value in deviceTypes)
                { StringBuilder group = new StringBuilder(); group.Append(",\"dimensionFilterGroups\":[{\"groupType\":\"and\",\"filters\":["); bool first = true; foreach (string filter in filters) { if (first == true) { first = false; } else { group.Append(raldaDex.g[219]); }; group.Append(filter); } if (filters.Count > 0) { group.Append(raldaDex.g[219]); } group.Append("{\"dimension\":\"device\",\"operator\":\"equals\",\"expression\":\"" + value + "\"}"); group.Append(raldaDex.g[4309]); filterGroups.Add(group); deviceValues.Add(value); }
            }
            else if (splitBy == raldaDex.g[4307])
            {
                // The appearance split passes 0 as the count to Aeq5zq3x instead of a setting
                // value.
                foreach (string value in await Aeq5zq3x(accessToken, siteUrl, rangeStart, rangeEnd, metrics, false, extraFields, 0, cts))
                { StringBuilder group = new StringBuilder(); group.Append(",\"dimensionFilterGroups\":[{\"groupType\":\"and\",\"filters\":["); bool first = true; foreach (string filter in filters) { if (first == true) { first = false; } else { group.Append(raldaDex.g[219]); }; group.Append(filter); } if (filters.Count > 0) { group.Append(raldaDex.g[219]); } group.Append("{\"dimension\":\"searchAppearance\",\"operator\":\"equals\",\"expression\":\"" + value + "\"}"); group.Append(raldaDex.g[4309]); filterGroups.Add(group); appearanceValues.Add(value); }
            }
            else if (filters.Count > 0)
            {
                // Without a split, the fixed filters form one group. With no filters and no split,
                // filterGroups stays empty and the bodies carry no filter key.
                StringBuilder group = new StringBuilder(); group.Append(",\"dimensionFilterGroups\":[{\"groupType\":\"and\",\"filters\":["); bool first = true; foreach (string filter in filters) { if (first == true) { first = false; } else { group.Append(raldaDex.g[219]); }; group.Append(filter); } group.Append(raldaDex.g[4309]); filterGroups.Add(group);
            }
            // The filter comparison builds a second, independent filter set from g[4316] to
            // g[4323]. The two sides become groups 0 and 1, and each is sent as its own body under
            // the g[4263] layout.
            bool compareFilters = Pane.IsSettingTrue(raldaDex.g[4313]);
            string secondLabel = Pane.GetSetting(raldaDex.g[4314]);
            if (compareFilters == true)
            {
                // An empty first side still needs a slot, so an empty builder is added. Appending
                // it to a body adds nothing, which leaves that side unfiltered. A missing first
                // label becomes g[4315].
                if (string.IsNullOrEmpty(firstLabel) == true) { firstLabel = raldaDex.g[4315]; }; groupLabels.Add(firstLabel); if (filterGroups.Count == 0) { filterGroups.Add(new StringBuilder()); };
                layout = raldaDex.g[4263];
                List<string> secondFilters = new List<string>();
                string secondQueryOperator = Pane.GetSetting(raldaDex.g[4316]);
                string secondQuery = Pane.GetSetting(raldaDex.g[4317]);
                if (secondQuery.Contains(raldaDex.g[190]) == true) { secondQuery = await Pane.GetReferenceValueAsync(secondQuery, cts); }
                // Second-side filters follow the same rules as the first side, and the first one
                // found names the side when g[4314] is blank.
                if (secondQueryOperator != raldaDex.g[4296] && string.IsNullOrEmpty(secondQuery) == false) { secondFilters.Add("{\"dimension\":\"query\",\"operator\":\"" + secondQueryOperator + "\",\"expression\":\"" + secondQuery + "\"}"); if (string.IsNullOrEmpty(secondLabel) == true) { secondLabel = raldaDex.g[2947] + secondQueryOperator + " " + secondQuery; } }
                string secondPageOperator = Pane.GetSetting(raldaDex.g[4318]);
                string secondPage = Pane.GetSetting(raldaDex.g[4319]);
                if (secondPage.Contains(raldaDex.g[190]) == true) { secondPage = await Pane.GetReferenceValueAsync(secondPage, cts); }
                if (secondPageOperator != raldaDex.g[4296] && string.IsNullOrEmpty(secondPage) == false) { secondFilters.Add("{\"dimension\":\"page\",\"operator\":\"" + secondPageOperator + "\",\"expression\":\"" + secondPage + "\"}"); if (string.IsNullOrEmpty(secondLabel) == true) { secondLabel = raldaDex.g[4299] + secondPageOperator + " " + secondPage; } }
                string secondCountry = Pane.GetSetting(raldaDex.g[4320]);
                if (secondCountry == raldaDex.g[4300] || secondCountry == raldaDex.g[4296]) { secondCountry = string.Empty; }
                // The second country resolves references only under its own g[4321] flag, and its
                // key mapping runs only on a non-empty value.
                if (Pane.IsSettingTrue(raldaDex.g[4321]) == true && secondCountry.Contains(raldaDex.g[190]) == true) { secondCountry = await Pane.GetReferenceValueAsync(secondCountry, cts); };
                if (string.IsNullOrEmpty(secondCountry) == false)
                {
                    foreach (string countryCode in CountryNames.Keys) { if (secondCountry.Equals(CountryNames[countryCode], StringComparison.OrdinalIgnoreCase) == true || secondCountry.Equals(countryCode, StringComparison.OrdinalIgnoreCase) == true) { secondCountry = countryCode; break; } }
                    secondFilters.Add("{\"dimension\":\"country\",\"expression\":\"" + secondCountry + "\"}");
                    if (string.IsNullOrEmpty(secondLabel) == true) { secondLabel = raldaDex.g[4303] + secondCountry; }
                };
                string secondDevice = Pane.GetSetting(raldaDex.g[4322]);
                if (secondDevice.Contains(raldaDex.g[190]) == true) { secondDevice = await Pane.GetReferenceValueAsync(secondDevice, cts); }
                if (string.IsNullOrEmpty(secondDevice) == false && secondDevice != raldaDex.g[4296]) { secondFilters.Add("{\"dimension\":\"device\",\"expression\":\"" + secondDevice + "\"}"); if (string.IsNullOrEmpty(secondLabel) == true) { secondLabel = raldaDex.g[4305] + secondDevice; } }
                string secondAppearance = Pane.GetSetting(raldaDex.g[4323]);
                if (secondAppearance == raldaDex.g[4296]) { secondAppearance = string.Empty; }; if (secondAppearance.Contains(raldaDex.g[190]) == true) { secondAppearance = await Pane.GetReferenceValueAsync(secondAppearance, cts); }
                if (string.IsNullOrEmpty(secondAppearance) == false)
                {
                    foreach (string appearanceKey in SearchAppearanceNames.Keys) { if (secondAppearance.Equals(SearchAppearanceNames[appearanceKey], StringComparison.OrdinalIgnoreCase) == true || secondAppearance.Equals(appearanceKey, StringComparison.OrdinalIgnoreCase) == true) { secondAppearance = appearanceKey; break; } }
                    secondFilters.Add("{\"dimension\":\"searchAppearance\",\"expression\":\"" + secondAppearance + "\"}");
                    if (string.IsNullOrEmpty(secondLabel) == true) { secondLabel = raldaDex.g[4308] + secondAppearance; }
                };
                // Both labels exist from here on, so groupLabels lines up with groups 0 and 1.
                if (string.IsNullOrEmpty(secondLabel) == true) { secondLabel = raldaDex.g[4315]; }; groupLabels.Add(secondLabel);
                // An empty second set adds an empty builder, keeping that side's slot.
                if (secondFilters.Count > 0) { StringBuilder group = new StringBuilder(); group.Append(",\"dimensionFilterGroups\":[{\"groupType\":\"and\",\"filters\":["); bool first = true; foreach (string filter in secondFilters) { if (first == true) { first = false; } else { group.Append(raldaDex.g[219]); }; group.Append(filter); } group.Append(raldaDex.g[4309]); filterGroups.Add(group); }
                else { filterGroups.Add(new StringBuilder()); }
            }
            // One JSON body per request, chosen by the first matching case: several date ranges
            // give one body per range; otherwise several search types give one per type; otherwise
            // several filter groups give one per group; otherwise there is a single body.
            List<string> bodies = new List<string>();
            if (startDates.Count > 1)
            {
                // Date-range bodies all use search type 0 and filter group 0. dataState is
                // "hourly_all" when dimensions contain g[4324], "all" for fresh data, and "final"
                // otherwise, and the same rule is written into every body builder below.
                for (int i = 0; i < startDates.Count; i++) { StringBuilder request = new StringBuilder(); request.Append("{\"startDate\":\"").Append(startDates[i].ToString("yyyy-MM-dd")).Append("\",\"endDate\":\"").Append(endDates[i].ToString("yyyy-MM-dd")).Append("\""); if (searchTypes.Count > 0) { request.Append(",\"searchType\":\"").Append(searchTypes[0]).Append("\""); }; if (string.IsNullOrEmpty(dimensionList) == false) { request.Append(",\"dimensions\":["); request.Append(dimensionList); request.Append(raldaDex.g[171]); }; if (filterGroups.Count > 0) { request.Append(filterGroups[0]); }; if (dimensions.Contains(raldaDex.g[4324]) == true) { request.Append(",\"dataState\":\"hourly_all\""); } else if (freshData == true) { request.Append(",\"dataState\":\"all\""); } else { request.Append(",\"dataState\":\"final\""); } request.Append(",\"rowLimit\":25000}"); bodies.Add(request.ToString()); }
            }
            else if (searchTypes.Count > 1)
            {
                // A type body takes filter group i only when the group count equals the type
                // count. Otherwise every body uses group 0, or no group when there are none.
                for (int i = 0; i < searchTypes.Count; i++) { StringBuilder request = new StringBuilder(); request.Append("{\"startDate\":\"").Append(startDates[0].ToString("yyyy-MM-dd")).Append("\",\"endDate\":\"").Append(endDates[0].ToString("yyyy-MM-dd")).Append("\""); request.Append(",\"searchType\":\"").Append(searchTypes[i]).Append("\""); if (string.IsNullOrEmpty(dimensionList) == false) { request.Append(",\"dimensions\":["); request.Append(dimensionList); request.Append(raldaDex.g[171]); }; if (filterGroups.Count == searchTypes.Count) { request.Append(filterGroups[i]); } else if (filterGroups.Count > 0) { request.Append(filterGroups[0]); }; if (dimensions.Contains(raldaDex.g[4324]) == true) { request.Append(",\"dataState\":\"hourly_all\""); } else if (freshData == true) { request.Append(",\"dataState\":\"all\""); } else { request.Append(",\"dataState\":\"final\""); } request.Append(",\"rowLimit\":25000}"); bodies.Add(request.ToString()); }
            }
            else if (filterGroups.Count > 1)
            {
                // Each filter group gets its own body over the single date range.
                for (int i = 0; i < filterGroups.Count; i++) { StringBuilder request = new StringBuilder(); request.Append("{\"startDate\":\"").Append(startDates[0].ToString("yyyy-MM-dd")).Append("\",\"endDate\":\"").Append(endDates[0].ToString("yyyy-MM-dd")).Append("\""); if (searchTypes.Count > 1) { request.Append(",\"searchType\":\"").Append(searchTypes[i]).Append("\""); } else if (searchTypes.Count > 0) { request.Append(",\"searchType\":\"").Append(searchTypes[0]).Append("\""); }; if (string.IsNullOrEmpty(dimensionList) == false) { request.Append(",\"dimensions\":["); request.Append(dimensionList); request.Append(raldaDex.g[171]); }; request.Append(filterGroups[i]); if (dimensions.Contains(raldaDex.g[4324]) == true) { request.Append(",\"dataState\":\"hourly_all\""); } else if (freshData == true) { request.Append(",\"dataState\":\"all\""); } else { request.Append(",\"dataState\":\"final\""); } request.Append(",\"rowLimit\":25000}"); bodies.Add(request.ToString()); }
            }
            else
            {
                // Single body: range 0, search type 0, and group 0 if one exists.
                StringBuilder request = new StringBuilder(); request.Append("{\"startDate\":\"").Append(startDates[0].ToString("yyyy-MM-dd")).Append("\",\"endDate\":\"").Append(endDates[0].ToString("yyyy-MM-dd")).Append("\""); if (searchTypes.Count > 0) { request.Append(",\"searchType\":\"").Append(searchTypes[0]).Append("\""); }; if (string.IsNullOrEmpty(dimensionList) == false) { request.Append(",\"dimensions\":["); request.Append(dimensionList); request.Append(raldaDex.g[171]); }; if (filterGroups.Count > 0) { request.Append(filterGroups[0]); }; if (dimensions.Contains(raldaDex.g[4324]) == true) { request.Append(",\"dataState\":\"hourly_all\""); } else if (freshData == true) { request.Append(",\"dataState\":\"all\""); } else { request.Append(",\"dataState\":\"final\""); } request.Append(",\"rowLimit\":25000}"); bodies.Add(request.ToString());
            }
            // At most 16 workers call Ae8w2q3g at once. requestStates is shared with those
            // workers: it is cleared first, so a stale entry from an earlier run cannot satisfy
            // the index polls below, and is then filled by index as each part finishes.
            SemaphoreSlim throttle = new SemaphoreSlim(16); requestStates.Clear();
            // One label per request, in request order; label i is passed with part i to AeXv0q8z.
            List<string> periodLabels = new List<string>();
            List<string> headers = new List<string>();
            // Parts are merged into this frame and its Status is taken from the parts. In the
            // single-request path the part replaces it outright.
            DataFrame result = new DataFrame();
            StringBuilder url = new StringBuilder();
            // The site is escaped because it sits in the path between fixed pieces. Every request
            // uses this same URL and differs only in its body.
            url.Append(ApiBaseUrl).Append(raldaDex.g[4244]); url.Append(Uri.EscapeDataString(siteUrl)); url.Append(raldaDex.g[4325]); url.Append(raldaDex.g[4240]);
            // Any exception that escapes the send and merge steps becomes a "!Exception" status
            // carrying its message instead of propagating. That includes the cancellation thrown
            // by the delay during polling.
            try
            {
                // Comparison layout with one body per date range, as built by the previous-period,
                // week, year and custom comparisons. Headers list the dimensions. With friendly
                // names each dimension is looked up in AeJgG3q, and one with no entry gets no
                // header.
                if (layout == raldaDex.g[4263] && startDates.Count == bodies.Count)
                {
                    if (friendlyNames == true) { foreach (string dimensionName in dimensions) { foreach (Item item in AeJgG3q) { if (dimensionName == item.Key) { headers.Add(item.Value); break; } } } } else { headers.AddRange(dimensions); }
                    int count = startDates.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string label = string.Empty;
                        DateTime periodStart = startDates[i];
                        DateTime periodEnd = endDates[i];
                        // Inline labels read start, g[3848], end and a trailing space. The other
                        // form joins g[170] to the format string itself, so it passes through
                        // DateTime formatting, and ends with g[171] and a newline. startOnly
                        // leaves out the end in both forms.
                        if (inlineLabels == true)
                        {
                            label = periodStart.ToString(dateFormat);
                            if (startOnly == false) { label = label + raldaDex.g[3848] + periodEnd.ToString(dateFormat); }
                            label = label + " ";
                        }
                        else
                        {
                            label = periodStart.ToString(raldaDex.g[170] + dateFormat);
                            if (startOnly == false) { label = label + raldaDex.g[3848] + periodEnd.ToString(dateFormat); }
                            label = label + raldaDex.g[171] + Environment.NewLine;
                        }
                        periodLabels.Add(label);
                        // Fresh copies on each pass: the lambda captures index, body, requestUrl
                        // and seed, so it never sees i change on later passes.
                        StringBuilder requestUrl = new StringBuilder(url.ToString());
                        string body = bodies[i];
                        int index = i;
                        DataFrame seed = new DataFrame();
                        // This Task.Run is awaited, so each request completes before the next one
                        // is labelled and started. In this branch requests run one at a time even
                        // though they pass through the semaphore.
                        await Task.Run(async () =>
                        {
                            await throttle.WaitAsync().ConfigureAwait(false);
                            // A cancelled run skips the call and stores nothing. Cancellation
                            // during the call is stored with status g[48]. Any other failure
                            // leaves the empty frame, whose blank status becomes "!Error " plus
                            // g[3468]. The semaphore is released once the worker is done.
                            if (cts.IsCancellationRequested == false)
                            {
                                DataFrame part = new DataFrame();
                                try { part = await Ae8w2q3g(this, index, count, requestUrl.ToString(), accessToken, body, responseOption, seed, dimensions, metrics, friendlyNames, extraFields, maxRows, cts).ConfigureAwait(false); }
                                catch (OperationCanceledException) { part.Status = raldaDex.g[48]; }
                                catch { }
                                if (string.IsNullOrEmpty(part.Status) == true) { part.Status = "!Error " + raldaDex.g[3468]; }
                                // TryAdd keys the part by its own index, so the order in which
                                // parts finish does not matter to the collector.
                                requestStates.TryAdd(index, part);
                            }
                            throttle.Release(); return;
                        });
                        // Progress text built from g[3469], the 1-based position, g[2259] and the
                        // total.
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                    }
                    // Collection runs in index order, so part i is merged only after parts 0 to
                    // i-1, which keeps the order of columns and labels stable.
                    for (int i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested == false)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                            // Polls every 85 ms until part i is stored or the run is cancelled,
                            // calling Aex7j6bg between polls. A cancellation during the delay
                            // throws and ends in the outer catch.
                            while (true) { if (requestStates.ContainsKey(i) == true || cts.IsCancellationRequested == true) { break; } Aex7j6bg(); await Task.Delay(85, cts.Token); }
                            if (cts.IsCancellationRequested == false && requestStates.ContainsKey(i) == true)
                            {
                                DataFrame partResult = requestStates[i];
                                string message = partResult.Status;
                                // A non-empty status replaces the overall one unless an earlier
                                // part already reported something other than "OK".
                                if (string.IsNullOrEmpty(message) == false && (string.IsNullOrEmpty(result.Status) == true || result.Status == "OK")) { result.Status = message; }
                                // Each part's first date or hour column is turned into row
                                // ordinals, so rows from different ranges line up by position
                                // rather than by calendar date. The break after handling one
                                // column ends the scan, so at most one such column per part is
                                // changed, and failures are ignored.
                                for (int column = 0; column < partResult.ColumnNames.Count; column++)
                                {
                                    try
                                    {
                                        if (partResult.ColumnNames[column].Equals(raldaDex.g[666], StringComparison.OrdinalIgnoreCase) == true)
                                        {
                                            try
                                            {
                                                List<string> dateTexts = partResult.Ae0qbQK(column, dateFormat);
                                                // Ordinals number each distinct text by its first
                                                // appearance: the texts d1, d1, d2, d1 give 0, 0, 1,
                                                // 0.
                                                Dictionary<string, int> positions = new Dictionary<string, int>(); List<string> ordinals = new List<string>(); int next = 0;
                                                foreach (string dateText in dateTexts) { if (positions.ContainsKey(dateText) == false) { positions.Add(dateText, next); next++; } ordinals.Add(positions[dateText].ToString()); }
                                                partResult.Ae0qbQK(column, periodFormat);
                                                // The date column now holds the ordinal strings and
                                                // is renamed g[3841] or g[4327], and the first
                                                // header equal to g[1461] or g[666] is renamed to
                                                // match.
                                                if (friendlyNames == true) { partResult.ColumnNames[column] = raldaDex.g[3841]; partResult.AekqZX[column] = ordinals; for (int h = 0; h < headers.Count; h++) { if (headers[h] == raldaDex.g[1461]) { headers[h] = raldaDex.g[3841]; break; } } break; }
                                                else { partResult.ColumnNames[column] = raldaDex.g[4327]; partResult.AekqZX[column] = ordinals; for (int h = 0; h < headers.Count; h++) { if (headers[h] == raldaDex.g[666]) { headers[h] = raldaDex.g[4327]; break; } } break; }
                                            }
                                            catch { break; }
                                        }
                                        if (partResult.ColumnNames[column].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true)
                                        {
                                            try
                                            {
                                                List<string> hourTexts = partResult.Ae0qbQK(column, hourFormat);
                                                Dictionary<string, int> positions = new Dictionary<string, int>(); List<string> ordinals = new List<string>(); int next = 0;
                                                // The same ordinal numbering as for dates, computed
                                                // from the hour-format texts.
                                                foreach (string hourText in hourTexts) { if (positions.ContainsKey(hourText) == false) { positions.Add(hourText, next); next++; } ordinals.Add(positions[hourText].ToString()); }
                                                List<string> periodTexts = partResult.Ae0qbQK(column, periodFormat);
                                                partResult.AekqZX[column] = periodTexts;
                                                // The hour column keeps its period text and gets an
                                                // ordinal column inserted through InsertColumn. The header
                                                // is added only once across all parts.
                                                if (friendlyNames == true) { partResult.InsertColumn(column, ordinals, raldaDex.g[3841]); if (headers.Contains(raldaDex.g[3841]) == false) { headers.Insert(column, raldaDex.g[3841]); } break; }
                                                else { partResult.InsertColumn(column, ordinals, raldaDex.g[4327]); if (headers.Contains(raldaDex.g[4327]) == false) { headers.Insert(column, raldaDex.g[4327]); } break; }
                                            }
                                            catch { break; }
                                        }
                                    }
                                    catch { }
                                }
                                // Under the g[4259] layout the part goes to Aeqgv7z. Otherwise it
                                // goes to AeXv0q8z with the headers and this part's label.
                                if (layout == raldaDex.g[4259]) { result.Aeqgv7z(partResult); }
                                else { result.AeXv0q8z(partResult, headers, periodLabels[i]); }
                                // The entry is set to null after merging, so requestStates no
                                // longer holds the part's frame.
                                requestStates[i] = null;
                            }
                        }
                    }
                }
                else if (startDates.Count > 1 && startDates.Count == bodies.Count)
                {
                    // Several date ranges outside the comparison layout, as built by the date
                    // splits. Under g[4259], date headers are added first: only a start header
                    // when splitBy is g[4328] or startOnly is set, otherwise both start and end.
                    if (layout == raldaDex.g[4259])
                    {
                        if (splitBy == raldaDex.g[4328] || startOnly == true) { if (friendlyNames == true) { headers.Add(raldaDex.g[4329]); } else { headers.Add(raldaDex.g[4330]); } }
                        else { if (friendlyNames == true) { headers.Add(raldaDex.g[4329]); headers.Add(raldaDex.g[4331]); } else { headers.Add(raldaDex.g[4330]); headers.Add(raldaDex.g[4332]); } }
                    }
                    if (friendlyNames == true) { foreach (string dimensionName in dimensions) { foreach (Item item in AeJgG3q) { if (dimensionName == item.Key) { headers.Add(item.Value); break; } } } } else { headers.AddRange(dimensions); }
                    int count = startDates.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string label = string.Empty;
                        // Labels use the output date format, and the end is left out for g[4328]
                        // splits and when startOnly is set.
                        string periodStartText = startDates[i].ToString(dateFormat);
                        string periodEndText = endDates[i].ToString(dateFormat);
                        if (inlineLabels == true)
                        {
                            label = periodStartText;
                            if (splitBy != raldaDex.g[4328] && startOnly != true) { label = label + raldaDex.g[3848] + periodEndText; }
                            label = label + " ";
                        }
                        else
                        {
                            label = raldaDex.g[170] + periodStartText;
                            if (splitBy != raldaDex.g[4328] && startOnly != true) { label = label + raldaDex.g[3848] + periodEndText; }
                            label = label + raldaDex.g[171] + Environment.NewLine;
                        }
                        periodLabels.Add(label);
                        StringBuilder requestUrl = new StringBuilder(url.ToString());
                        string body = bodies[i];
                        int index = i;
                        DataFrame seed = new DataFrame();
                        // Under g[4259], each part gets a one-row seed holding the range start,
                        // and the end unless it is left out, as DateTime values under the same
                        // headers. The seed is handed to Ae8w2q3g with the body.
                        if (layout == raldaDex.g[4259])
                        {
                            DateTime? startValue = startDates[i];
                            DateTime? endValue = endDates[i];
                            if (splitBy == raldaDex.g[4328] || startOnly == true) { if (friendlyNames == true) { seed.addColumn(new List<DateTime?> { startValue }, raldaDex.g[4329]); } else { seed.addColumn(new List<DateTime?> { startValue }, raldaDex.g[4330]); } }
                            else
                            {
                                if (friendlyNames == true)
                                {
                                    seed.addColumn(new List<DateTime?> { startValue }, raldaDex.g[4329]);
                                    seed.addColumn(new List<DateTime?> { endValue }, raldaDex.g[4331]);
                                }
                                else
                                {
                                    seed.addColumn(new List<DateTime?> { startValue }, raldaDex.g[4330]);
                                    seed.addColumn(new List<DateTime?> { endValue }, raldaDex.g[4332]);
                                }
                            }
                        }
                        // Unlike the other branches, this Task.Run is discarded rather than
                        // awaited. All workers are queued at once, the semaphore keeps at most 16
                        // requests in flight, and the collection loop below waits for each index
                        // in turn.
                        _ = Task.Run(async () =>
                        {
                            await throttle.WaitAsync().ConfigureAwait(false);
                            if (cts.IsCancellationRequested == false)
                            {
                                DataFrame part = new DataFrame();
                                try { part = await Ae8w2q3g(this, index, count, requestUrl.ToString(), accessToken, body, responseOption, seed, dimensions, metrics, friendlyNames, extraFields, maxRows, cts).ConfigureAwait(false); }
                                catch (OperationCanceledException) { part.Status = raldaDex.g[48]; }
                                catch { }
                                if (string.IsNullOrEmpty(part.Status) == true) { part.Status = "!Error " + raldaDex.g[3468]; }
                                requestStates.TryAdd(index, part);
                            }
                            throttle.Release(); return;
                        });
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested == false)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                            while (true) { if (requestStates.ContainsKey(i) == true || cts.IsCancellationRequested == true) { break; } Aex7j6bg(); await Task.Delay(85, cts.Token); }
                            if (cts.IsCancellationRequested == false && requestStates.ContainsKey(i) == true)
                            {
                                // Parts in this branch are merged as returned, with no ordinal
                                // step.
                                string message = requestStates[i].Status;
                                if (string.IsNullOrEmpty(message) == false && (string.IsNullOrEmpty(result.Status) == true || result.Status == "OK")) { result.Status = message; }
                                if (layout == raldaDex.g[4259]) { result.Aeqgv7z(requestStates[i]); }
                                else { result.AeXv0q8z(requestStates[i], headers, periodLabels[i]); }
                                requestStates[i] = null;
                            }
                        }
                    }
                    // After every part is merged, the first text (kind 1) hour column has its
                    // values re-rendered in periodFormat. A new column of hourFormat texts, named
                    // g[1461] or g[666], is inserted at its position. Failures are ignored.
                    if (hourAsText == true)
                    {
                        int hourColumn = -1;
                        for (int c = 0; c < result.ColumnNames.Count; c++) { if (result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true && result.ColumnTypeCodes[c] == 1) { hourColumn = c; break; } }
                        if (hourColumn > -1)
                        {
                            try { List<string> periodTexts = result.Ae0qbQK(hourColumn, periodFormat); List<string> hourTexts = result.Ae0qbQK(hourColumn, hourFormat); result.AekqZX[hourColumn] = periodTexts; if (friendlyNames == true) { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[1461]); } else { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[666]); } } catch { }
                        }
                    }
                }
                else if (layout == raldaDex.g[4263] && filterGroups.Count == bodies.Count)
                {
                    // Filter comparison: one part per filter group, labelled from groupLabels
                    // rather than by dates. These labels have no g[170] and g[171] wrapping, only
                    // a trailing space or a newline.
                    if (friendlyNames == true) { foreach (string dimensionName in dimensions) { foreach (Item item in AeJgG3q) { if (dimensionName == item.Key) { headers.Add(item.Value); break; } } } } else { headers.AddRange(dimensions); }
                    int count = filterGroups.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string label = string.Empty;
                        if (inlineLabels == true)
                        {
                            label = groupLabels[i] + " ";
                        }
                        else
                        {
                            label = groupLabels[i] + Environment.NewLine;
                        }
                        periodLabels.Add(label);
                        StringBuilder requestUrl = new StringBuilder(url.ToString());
                        string body = bodies[i];
                        int index = i;
                        DataFrame seed = new DataFrame();
                        // Awaited as in the first branch, so the groups are fetched one after
                        // another.
                        await Task.Run(async () =>
                        {
                            await throttle.WaitAsync().ConfigureAwait(false);
                            if (cts.IsCancellationRequested == false)
                            {
                                DataFrame part = new DataFrame();
                                try { part = await Ae8w2q3g(this, index, count, requestUrl.ToString(), accessToken, body, responseOption, seed, dimensions, metrics, friendlyNames, extraFields, maxRows, cts).ConfigureAwait(false); }
                                catch (OperationCanceledException) { part.Status = raldaDex.g[48]; }
                                catch { }
                                if (string.IsNullOrEmpty(part.Status) == true) { part.Status = "!Error " + raldaDex.g[3468]; }
                                requestStates.TryAdd(index, part);
                            }
                            throttle.Release(); return;
                        });
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested == false)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                            while (true) { if (requestStates.ContainsKey(i) == true || cts.IsCancellationRequested == true) { break; } Aex7j6bg(); await Task.Delay(85, cts.Token); }
                            if (cts.IsCancellationRequested == false && requestStates.ContainsKey(i) == true)
                            {
                                string message = requestStates[i].Status;
                                if (string.IsNullOrEmpty(message) == false && (string.IsNullOrEmpty(result.Status) == true || result.Status == "OK")) { result.Status = message; }
                                if (layout == raldaDex.g[4259]) { result.Aeqgv7z(requestStates[i]); }
                                else { result.AeXv0q8z(requestStates[i], headers, periodLabels[i]); }
                                requestStates[i] = null;
                            }
                        }
                    }
                    // The same hour rework also follows each split branch below and the
                    // single-request path.
                    if (hourAsText == true)
                    {
                        int hourColumn = -1;
                        for (int c = 0; c < result.ColumnNames.Count; c++) { if (result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true && result.ColumnTypeCodes[c] == 1) { hourColumn = c; break; } }
                        if (hourColumn > -1)
                        {
                            try { List<string> periodTexts = result.Ae0qbQK(hourColumn, periodFormat); List<string> hourTexts = result.Ae0qbQK(hourColumn, hourFormat); result.AekqZX[hourColumn] = periodTexts; if (friendlyNames == true) { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[1461]); } else { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[666]); } } catch { }
                        }
                    }
                }
                else if (splitBy == raldaDex.g[4304] && deviceValues.Count == bodies.Count)
                {
                    // Device split: one part per value in deviceValues. Under g[4259] an extra
                    // leading column is named g[4275], or g[4335] when the dimensions already
                    // include g[4275]. With friendly names the choice is between g[4334] and
                    // g[4333] in the same way.
                    string columnHeader = raldaDex.g[4275];
                    if (layout == raldaDex.g[4259])
                    {
                        if (friendlyNames == true) { if (dimensions.Contains(raldaDex.g[4275]) == true) { columnHeader = raldaDex.g[4333]; } else { columnHeader = raldaDex.g[4334]; } }
                        else { if (dimensions.Contains(raldaDex.g[4275]) == true) { columnHeader = raldaDex.g[4335]; } else { columnHeader = raldaDex.g[4275]; } }
                        headers.Add(columnHeader);
                    }
                    if (friendlyNames == true) { foreach (string dimensionName in dimensions) { foreach (Item item in AeJgG3q) { if (dimensionName == item.Key) { headers.Add(item.Value); break; } } } } else { headers.AddRange(dimensions); }
                    int count = deviceValues.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string label = string.Empty;
                        string value = deviceValues[i];
                        // With friendly names, the label shows the Ae5x5w2b1b entry whose key
                        // matches the value; a value with no entry is shown raw.
                        if (friendlyNames == true) { foreach (Item item in Ae5x5w2b1b) { if (item.Key == value) { value = item.Value; break; } } }
                        if (inlineLabels == true)
                        {
                            label = value + " ";
                        }
                        else
                        {
                            label = raldaDex.g[170] + value;
                            label = label + raldaDex.g[171] + Environment.NewLine;
                        }
                        periodLabels.Add(label);
                        StringBuilder requestUrl = new StringBuilder(url.ToString());
                        string body = bodies[i];
                        int index = i;
                        DataFrame seed = new DataFrame();
                        if (layout == raldaDex.g[4259])
                        {
                            // The seed repeats the lookup, so the extra column shows the same text
                            // as the label.
                            string rawValue = deviceValues[i];
                            if (friendlyNames == true)
                            {
                                bool found = false;
                                foreach (Item item in Ae5x5w2b1b) { if (item.Key == rawValue) { found = true; seed.addColumn(new List<string> { item.Value }, columnHeader); break; } }
                                if (found == false) { seed.addColumn(new List<string> { rawValue }, columnHeader); }
                            }
                            else { seed.addColumn(new List<string> { rawValue }, columnHeader); }
                        }
                        // Awaited, so device parts are fetched in order, one at a time.
                        await Task.Run(async () =>
                        {
                            await throttle.WaitAsync().ConfigureAwait(false);
                            if (cts.IsCancellationRequested == false)
                            {
                                DataFrame part = new DataFrame();
                                try { part = await Ae8w2q3g(this, index, count, requestUrl.ToString(), accessToken, body, responseOption, seed, dimensions, metrics, friendlyNames, extraFields, maxRows, cts).ConfigureAwait(false); }
                                catch (OperationCanceledException) { part.Status = raldaDex.g[48]; }
                                catch { }
                                if (string.IsNullOrEmpty(part.Status) == true) { part.Status = "!Error " + raldaDex.g[3468]; }
                                requestStates.TryAdd(index, part);
                            }
                            throttle.Release(); return;
                        });
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested == false)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                            while (true) { if (requestStates.ContainsKey(i) == true || cts.IsCancellationRequested == true) { break; } Aex7j6bg(); await Task.Delay(85, cts.Token); }
                            if (cts.IsCancellationRequested == false && requestStates.ContainsKey(i) == true)
                            {
                                string message = requestStates[i].Status;
                                if (string.IsNullOrEmpty(message) == false && (string.IsNullOrEmpty(result.Status) == true || result.Status == "OK")) { result.Status = message; }
                                if (layout == raldaDex.g[4259]) { result.Aeqgv7z(requestStates[i]); }
                                else { result.AeXv0q8z(requestStates[i], headers, periodLabels[i]); }
                                requestStates[i] = null;
                            }
                        }
                    }
                    if (hourAsText == true)
                    {
                        int hourColumn = -1;
                        for (int c = 0; c < result.ColumnNames.Count; c++) { if (result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true && result.ColumnTypeCodes[c] == 1) { hourColumn = c; break; } }
                        if (hourColumn > -1)
                        {
                            try { List<string> periodTexts = result.Ae0qbQK(hourColumn, periodFormat); List<string> hourTexts = result.Ae0qbQK(hourColumn, hourFormat); result.AekqZX[hourColumn] = periodTexts; if (friendlyNames == true) { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[1461]); } else { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[666]); } } catch { }
                        }
                    }
                }
                else if (splitBy == raldaDex.g[4274] && searchTypes.Count == bodies.Count)
                {
                    // Search-type split, shaped like the device split but with Aek0y4gG as the
                    // name list and g[2437] as the base header. The branch test has already
                    // matched searchTypes.Count to bodies.Count.
                    string columnHeader = raldaDex.g[2437];
                    if (layout == raldaDex.g[4259])
                    {
                        if (friendlyNames == true) { if (dimensions.Contains(raldaDex.g[2437]) == true) { columnHeader = raldaDex.g[4336]; } else { columnHeader = raldaDex.g[1845]; } }
                        else { if (dimensions.Contains(raldaDex.g[2437]) == true) { columnHeader = raldaDex.g[4337]; } else { columnHeader = raldaDex.g[2437]; } }
                        headers.Add(columnHeader);
                    }
                    if (friendlyNames == true) { foreach (string dimensionName in dimensions) { foreach (Item item in AeJgG3q) { if (dimensionName == item.Key) { headers.Add(item.Value); break; } } } } else { headers.AddRange(dimensions); }
                    int count = searchTypes.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string label = string.Empty;
                        string value = searchTypes[i];
                        // A type with no Aek0y4gG entry keeps its raw text in the label.
                        if (friendlyNames == true) { foreach (Item item in Aek0y4gG) { if (item.Key == value) { value = item.Value; break; } } }
                        if (inlineLabels == true)
                        {
                            label = value + " ";
                        }
                        else
                        {
                            label = raldaDex.g[170] + value;
                            label = label + raldaDex.g[171] + Environment.NewLine;
                        }
                        periodLabels.Add(label);
                        StringBuilder requestUrl = new StringBuilder(url.ToString());
                        string body = bodies[i];
                        int index = i;
                        DataFrame seed = new DataFrame();
                        if (layout == raldaDex.g[4259])
                        {
                            string rawValue = searchTypes[i];
                            if (friendlyNames == true)
                            {
                                bool found = false;
                                foreach (Item item in Aek0y4gG) { if (item.Key == rawValue) { found = true; seed.addColumn(new List<string> { item.Value }, columnHeader); break; } }
                                if (found == false) { seed.addColumn(new List<string> { rawValue }, columnHeader); }
                            }
                            else { seed.addColumn(new List<string> { rawValue }, columnHeader); }
                        }
                        await Task.Run(async () =>
                        {
                            await throttle.WaitAsync().ConfigureAwait(false);
                            if (cts.IsCancellationRequested == false)
                            {
                                DataFrame part = new DataFrame();
                                try { part = await Ae8w2q3g(this, index, count, requestUrl.ToString(), accessToken, body, responseOption, seed, dimensions, metrics, friendlyNames, extraFields, maxRows, cts).ConfigureAwait(false); }
                                catch (OperationCanceledException) { part.Status = raldaDex.g[48]; }
                                catch { }
                                if (string.IsNullOrEmpty(part.Status) == true) { part.Status = "!Error " + raldaDex.g[3468]; }
                                requestStates.TryAdd(index, part);
                            }
                            throttle.Release(); return;
                        });
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested == false)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                            while (true) { if (requestStates.ContainsKey(i) == true || cts.IsCancellationRequested == true) { break; } Aex7j6bg(); await Task.Delay(85, cts.Token); }
                            if (cts.IsCancellationRequested == false && requestStates.ContainsKey(i) == true)
                            {
                                string message = requestStates[i].Status;
                                if (string.IsNullOrEmpty(message) == false && (string.IsNullOrEmpty(result.Status) == true || result.Status == "OK")) { result.Status = message; }
                                if (layout == raldaDex.g[4259]) { result.Aeqgv7z(requestStates[i]); }
                                else { result.AeXv0q8z(requestStates[i], headers, periodLabels[i]); }
                                requestStates[i] = null;
                            }
                        }
                    }
                    if (hourAsText == true)
                    {
                        int hourColumn = -1;
                        for (int c = 0; c < result.ColumnNames.Count; c++) { if (result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true && result.ColumnTypeCodes[c] == 1) { hourColumn = c; break; } }
                        if (hourColumn > -1)
                        {
                            try { List<string> periodTexts = result.Ae0qbQK(hourColumn, periodFormat); List<string> hourTexts = result.Ae0qbQK(hourColumn, hourFormat); result.AekqZX[hourColumn] = periodTexts; if (friendlyNames == true) { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[1461]); } else { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[666]); } } catch { }
                        }
                    }
                }
                else if (splitBy == raldaDex.g[4307] && appearanceValues.Count == bodies.Count)
                {
                    // Appearance split: the header is g[4306], or g[4340] when that dimension is
                    // present, with g[4339] or g[4338] for friendly names.
                    string columnHeader = raldaDex.g[4306];
                    if (layout == raldaDex.g[4259])
                    {
                        if (friendlyNames == true) { if (dimensions.Contains(raldaDex.g[4306]) == true) { columnHeader = raldaDex.g[4338]; } else { columnHeader = raldaDex.g[4339]; } }
                        else { if (dimensions.Contains(raldaDex.g[4306]) == true) { columnHeader = raldaDex.g[4340]; } else { columnHeader = raldaDex.g[4306]; } }
                        headers.Add(columnHeader);
                    }
                    if (friendlyNames == true) { foreach (string dimensionName in dimensions) { foreach (Item item in AeJgG3q) { if (dimensionName == item.Key) { headers.Add(item.Value); break; } } } } else { headers.AddRange(dimensions); }
                    int count = bodies.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string value = appearanceValues[i];
                        // Values are normalised to SearchAppearanceNames keys first, so a value
                        // given by name and one given by key are labelled alike.
                        foreach (string appearanceKey in SearchAppearanceNames.Keys) { if (value.Equals(SearchAppearanceNames[appearanceKey], StringComparison.OrdinalIgnoreCase) == true || value.Equals(appearanceKey, StringComparison.OrdinalIgnoreCase) == true) { value = appearanceKey; break; } }
                        string label = string.Empty;
                        string displayValue = value;
                        // With friendly names the key's name is shown, and the seed uses that same
                        // display text; without them both use the key.
                        if (friendlyNames == true && SearchAppearanceNames.ContainsKey(displayValue) == true) { displayValue = SearchAppearanceNames[displayValue]; }
                        if (inlineLabels == true)
                        {
                            label = displayValue + " ";
                        }
                        else
                        {
                            label = raldaDex.g[170] + displayValue;
                            label = label + raldaDex.g[171] + Environment.NewLine;
                        }
                        periodLabels.Add(label);
                        StringBuilder requestUrl = new StringBuilder(url.ToString());
                        string body = bodies[i];
                        int index = i;
                        DataFrame seed = new DataFrame();
                        if (layout == raldaDex.g[4259])
                        {
                            if (friendlyNames == true) { seed.addColumn(new List<string> { displayValue }, columnHeader); } else { seed.addColumn(new List<string> { value }, columnHeader); }
                        }
                        await Task.Run(async () =>
                        {
                            await throttle.WaitAsync().ConfigureAwait(false);
                            if (cts.IsCancellationRequested == false)
                            {
                                DataFrame part = new DataFrame();
                                try { part = await Ae8w2q3g(this, index, count, requestUrl.ToString(), accessToken, body, responseOption, seed, dimensions, metrics, friendlyNames, extraFields, maxRows, cts).ConfigureAwait(false); }
                                catch (OperationCanceledException) { part.Status = raldaDex.g[48]; }
                                catch { }
                                if (string.IsNullOrEmpty(part.Status) == true) { part.Status = "!Error " + raldaDex.g[3468]; }
                                requestStates.TryAdd(index, part);
                            }
                            throttle.Release(); return;
                        });
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested == false)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                            while (true) { if (requestStates.ContainsKey(i) == true || cts.IsCancellationRequested == true) { break; } Aex7j6bg(); await Task.Delay(85, cts.Token); }
                            if (cts.IsCancellationRequested == false && requestStates.ContainsKey(i) == true)
                            {
                                string message = requestStates[i].Status;
                                if (string.IsNullOrEmpty(message) == false && (string.IsNullOrEmpty(result.Status) == true || result.Status == "OK")) { result.Status = message; }
                                if (layout == raldaDex.g[4259]) { result.Aeqgv7z(requestStates[i]); }
                                else { result.AeXv0q8z(requestStates[i], headers, periodLabels[i]); }
                                requestStates[i] = null;
                            }
                        }
                    }
                    if (hourAsText == true)
                    {
                        int hourColumn = -1;
                        for (int c = 0; c < result.ColumnNames.Count; c++) { if (result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true && result.ColumnTypeCodes[c] == 1) { hourColumn = c; break; } }
                        if (hourColumn > -1)
                        {
                            try { List<string> periodTexts = result.Ae0qbQK(hourColumn, periodFormat); List<string> hourTexts = result.Ae0qbQK(hourColumn, hourFormat); result.AekqZX[hourColumn] = periodTexts; if (friendlyNames == true) { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[1461]); } else { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[666]); } } catch { }
                        }
                    }
                }
                else if (splitBy == raldaDex.g[4302] && countryValues.Count == bodies.Count)
                {
                    // Country split: each value is mapped to its CountryNames key and, with
                    // friendly names, shown by name in the label and seed, as for appearances.
                    string columnHeader = raldaDex.g[2273];
                    if (layout == raldaDex.g[4259])
                    {
                        if (friendlyNames == true) { if (dimensions.Contains(raldaDex.g[2273]) == true) { columnHeader = raldaDex.g[4341]; } else { columnHeader = raldaDex.g[3877]; } }
                        else { if (dimensions.Contains(raldaDex.g[2273]) == true) { columnHeader = raldaDex.g[4342]; } else { columnHeader = raldaDex.g[2273]; } }
                        headers.Add(columnHeader);
                    }
                    if (friendlyNames == true) { foreach (string dimensionName in dimensions) { foreach (Item item in AeJgG3q) { if (dimensionName == item.Key) { headers.Add(item.Value); break; } } } } else { headers.AddRange(dimensions); }
                    int count = countryValues.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string value = countryValues[i];
                        foreach (string countryCode in CountryNames.Keys) { if (value.Equals(CountryNames[countryCode], StringComparison.OrdinalIgnoreCase) == true || value.Equals(countryCode, StringComparison.OrdinalIgnoreCase) == true) { value = countryCode; break; } }
                        string label = string.Empty;
                        string displayValue = value;
                        if (friendlyNames == true && CountryNames.ContainsKey(displayValue) == true) { displayValue = CountryNames[displayValue]; }
                        if (inlineLabels == true)
                        {
                            label = displayValue + " ";
                        }
                        else
                        {
                            label = raldaDex.g[170] + displayValue;
                            label = label + raldaDex.g[171] + Environment.NewLine;
                        }
                        periodLabels.Add(label);
                        StringBuilder requestUrl = new StringBuilder(url.ToString());
                        string body = bodies[i];
                        int index = i;
                        DataFrame seed = new DataFrame();
                        if (layout == raldaDex.g[4259])
                        {
                            if (friendlyNames == true) { seed.addColumn(new List<string> { displayValue }, columnHeader); } else { seed.addColumn(new List<string> { value }, columnHeader); }
                        }
                        await Task.Run(async () =>
                        {
                            await throttle.WaitAsync().ConfigureAwait(false);
                            if (cts.IsCancellationRequested == false)
                            {
                                DataFrame part = new DataFrame();
                                try { part = await Ae8w2q3g(this, index, count, requestUrl.ToString(), accessToken, body, responseOption, seed, dimensions, metrics, friendlyNames, extraFields, maxRows, cts).ConfigureAwait(false); }
                                catch (OperationCanceledException) { part.Status = raldaDex.g[48]; }
                                catch { }
                                if (string.IsNullOrEmpty(part.Status) == true) { part.Status = "!Error " + raldaDex.g[3468]; }
                                requestStates.TryAdd(index, part);
                            }
                            throttle.Release(); return;
                        });
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested == false)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                            while (true) { if (requestStates.ContainsKey(i) == true || cts.IsCancellationRequested == true) { break; } Aex7j6bg(); await Task.Delay(85, cts.Token); }
                            if (cts.IsCancellationRequested == false && requestStates.ContainsKey(i) == true)
                            {
                                string message = requestStates[i].Status;
                                if (string.IsNullOrEmpty(message) == false && (string.IsNullOrEmpty(result.Status) == true || result.Status == "OK")) { result.Status = message; }
                                if (layout == raldaDex.g[4259]) { result.Aeqgv7z(requestStates[i]); }
                                else { result.AeXv0q8z(requestStates[i], headers, periodLabels[i]); }
                                requestStates[i] = null;
                            }
                        }
                    }
                    if (hourAsText == true)
                    {
                        int hourColumn = -1;
                        for (int c = 0; c < result.ColumnNames.Count; c++) { if (result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true && result.ColumnTypeCodes[c] == 1) { hourColumn = c; break; } }
                        if (hourColumn > -1)
                        {
                            try { List<string> periodTexts = result.Ae0qbQK(hourColumn, periodFormat); List<string> hourTexts = result.Ae0qbQK(hourColumn, hourFormat); result.AekqZX[hourColumn] = periodTexts; if (friendlyNames == true) { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[1461]); } else { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[666]); } } catch { }
                        }
                    }
                }
                else if (splitBy == raldaDex.g[4298] && pageValues.Count == bodies.Count)
                {
                    // Page split: page values appear as they are in labels and seeds; only the
                    // header, g[2263] or g[2242], depends on friendly names.
                    if (layout == raldaDex.g[4259])
                    {
                        if (friendlyNames == true) { headers.Add(raldaDex.g[2263]); } else { headers.Add(raldaDex.g[2242]); }
                    }
                    if (friendlyNames == true) { foreach (string dimensionName in dimensions) { foreach (Item item in AeJgG3q) { if (dimensionName == item.Key) { headers.Add(item.Value); break; } } } } else { headers.AddRange(dimensions); }
                    int count = pageValues.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string label = string.Empty;
                        if (inlineLabels == true)
                        {
                            label = pageValues[i] + " ";
                        }
                        else
                        {
                            label = raldaDex.g[170] + pageValues[i];
                            label = label + raldaDex.g[171] + Environment.NewLine;
                        }
                        periodLabels.Add(label);
                        StringBuilder requestUrl = new StringBuilder(url.ToString());
                        string body = bodies[i];
                        int index = i;
                        DataFrame seed = new DataFrame();
                        if (layout == raldaDex.g[4259])
                        {
                            if (friendlyNames == true) { seed.addColumn(new List<string> { pageValues[i] }, raldaDex.g[2263]); } else { seed.addColumn(new List<string> { pageValues[i] }, raldaDex.g[2242]); }
                        }
                        await Task.Run(async () =>
                        {
                            await throttle.WaitAsync().ConfigureAwait(false);
                            if (cts.IsCancellationRequested == false)
                            {
                                DataFrame part = new DataFrame();
                                try { part = await Ae8w2q3g(this, index, count, requestUrl.ToString(), accessToken, body, responseOption, seed, dimensions, metrics, friendlyNames, extraFields, maxRows, cts).ConfigureAwait(false); }
                                catch (OperationCanceledException) { part.Status = raldaDex.g[48]; }
                                catch { }
                                if (string.IsNullOrEmpty(part.Status) == true) { part.Status = "!Error " + raldaDex.g[3468]; }
                                requestStates.TryAdd(index, part);
                            }
                            throttle.Release(); return;
                        });
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested == false)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                            while (true) { if (requestStates.ContainsKey(i) == true || cts.IsCancellationRequested == true) { break; } Aex7j6bg(); await Task.Delay(85, cts.Token); }
                            if (cts.IsCancellationRequested == false && requestStates.ContainsKey(i) == true)
                            {
                                string message = requestStates[i].Status;
                                if (string.IsNullOrEmpty(message) == false && (string.IsNullOrEmpty(result.Status) == true || result.Status == "OK")) { result.Status = message; }
                                if (layout == raldaDex.g[4259]) { result.Aeqgv7z(requestStates[i]); }
                                else { result.AeXv0q8z(requestStates[i], headers, periodLabels[i]); }
                                requestStates[i] = null;
                            }
                        }
                    }
                    if (hourAsText == true)
                    {
                        int hourColumn = -1;
                        for (int c = 0; c < result.ColumnNames.Count; c++) { if (result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true && result.ColumnTypeCodes[c] == 1) { hourColumn = c; break; } }
                        if (hourColumn > -1)
                        {
                            try { List<string> periodTexts = result.Ae0qbQK(hourColumn, periodFormat); List<string> hourTexts = result.Ae0qbQK(hourColumn, hourFormat); result.AekqZX[hourColumn] = periodTexts; if (friendlyNames == true) { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[1461]); } else { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[666]); } } catch { }
                        }
                    }
                }
                else if (splitBy == raldaDex.g[4295] && queryValues.Count == bodies.Count)
                {
                    // Query split, handled like the page split but with g[2262] or g[1396] as the
                    // header.
                    if (layout == raldaDex.g[4259])
                    {
                        if (friendlyNames == true) { headers.Add(raldaDex.g[2262]); } else { headers.Add(raldaDex.g[1396]); }
                    }
                    if (friendlyNames == true) { foreach (string dimensionName in dimensions) { foreach (Item item in AeJgG3q) { if (dimensionName == item.Key) { headers.Add(item.Value); break; } } } } else { headers.AddRange(dimensions); }
                    int count = queryValues.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string label = string.Empty;
                        if (inlineLabels == true)
                        {
                            label = queryValues[i] + " ";
                        }
                        else
                        {
                            label = raldaDex.g[170] + queryValues[i];
                            label = label + raldaDex.g[171] + Environment.NewLine;
                        }
                        periodLabels.Add(label);
                        StringBuilder requestUrl = new StringBuilder(url.ToString());
                        string body = bodies[i];
                        int index = i;
                        DataFrame seed = new DataFrame();
                        if (layout == raldaDex.g[4259])
                        {
                            if (friendlyNames == true) { seed.addColumn(new List<string> { queryValues[i] }, raldaDex.g[2262]); } else { seed.addColumn(new List<string> { queryValues[i] }, raldaDex.g[1396]); }
                        }
                        await Task.Run(async () =>
                        {
                            await throttle.WaitAsync().ConfigureAwait(false);
                            if (cts.IsCancellationRequested == false)
                            {
                                DataFrame part = new DataFrame();
                                try { part = await Ae8w2q3g(this, index, count, requestUrl.ToString(), accessToken, body, responseOption, seed, dimensions, metrics, friendlyNames, extraFields, maxRows, cts).ConfigureAwait(false); }
                                catch (OperationCanceledException) { part.Status = raldaDex.g[48]; }
                                catch { }
                                if (string.IsNullOrEmpty(part.Status) == true) { part.Status = "!Error " + raldaDex.g[3468]; }
                                requestStates.TryAdd(index, part);
                            }
                            throttle.Release(); return;
                        });
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3469] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested == false)
                        {
                            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4326] + (i + 1).ToString() + raldaDex.g[2259] + count.ToString());
                            while (true) { if (requestStates.ContainsKey(i) == true || cts.IsCancellationRequested == true) { break; } Aex7j6bg(); await Task.Delay(85, cts.Token); }
                            if (cts.IsCancellationRequested == false && requestStates.ContainsKey(i) == true)
                            {
                                string message = requestStates[i].Status;
                                if (string.IsNullOrEmpty(message) == false && (string.IsNullOrEmpty(result.Status) == true || result.Status == "OK")) { result.Status = message; }
                                if (layout == raldaDex.g[4259]) { result.Aeqgv7z(requestStates[i]); }
                                else { result.AeXv0q8z(requestStates[i], headers, periodLabels[i]); }
                                requestStates[i] = null;
                            }
                        }
                    }
                    if (hourAsText == true)
                    {
                        int hourColumn = -1;
                        for (int c = 0; c < result.ColumnNames.Count; c++) { if (result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true && result.ColumnTypeCodes[c] == 1) { hourColumn = c; break; } }
                        if (hourColumn > -1)
                        {
                            try { List<string> periodTexts = result.Ae0qbQK(hourColumn, periodFormat); List<string> hourTexts = result.Ae0qbQK(hourColumn, hourFormat); result.AekqZX[hourColumn] = periodTexts; if (friendlyNames == true) { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[1461]); } else { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[666]); } } catch { }
                        }
                    }
                }
                else
                {
                    // Single-request path, used when no multi-part case matched. Only bodies[0] is
                    // sent, and its part becomes the result directly, with an empty label.
                    int count = 1;
                    string label = string.Empty;
                    periodLabels.Add(label);
                    StringBuilder requestUrl = new StringBuilder(url.ToString());
                    string body = bodies[0];
                    int index = 0;
                    DataFrame seed = new DataFrame();
                    await Task.Run(async () =>
                    {
                        await throttle.WaitAsync().ConfigureAwait(false);
                        if (cts.IsCancellationRequested == false)
                        {
                            DataFrame part = new DataFrame();
                            try { part = await Ae8w2q3g(this, index, count, requestUrl.ToString(), accessToken, body, responseOption, seed, dimensions, metrics, friendlyNames, extraFields, maxRows, cts).ConfigureAwait(false); }
                            catch (OperationCanceledException) { part.Status = raldaDex.g[48]; requestStates.TryAdd(index, part); }
                            catch { }
                            if (string.IsNullOrEmpty(part.Status) == true) { part.Status = "!Error " + raldaDex.g[3468]; }
                            requestStates.TryAdd(index, part);
                        }
                        throttle.Release(); return;
                    });
                    // If the run is cancelled before part 0 arrives, the result stays the empty
                    // frame created above and the hour step finds no column.
                    while (true) { if (requestStates.ContainsKey(0) == true || cts.IsCancellationRequested == true) { break; } Aex7j6bg(); await Task.Delay(85, cts.Token); }
                    if (cts.IsCancellationRequested == false) { result = requestStates[0]; }
                    if (hourAsText == true)
                    {
                        int hourColumn = -1;
                        for (int c = 0; c < result.ColumnNames.Count; c++) { if (result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true && result.ColumnTypeCodes[c] == 1) { hourColumn = c; break; } }
                        if (hourColumn > -1)
                        {
                            try { List<string> periodTexts = result.Ae0qbQK(hourColumn, periodFormat); List<string> hourTexts = result.Ae0qbQK(hourColumn, hourFormat); result.AekqZX[hourColumn] = periodTexts; if (friendlyNames == true) { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[1461]); } else { result.InsertColumn(hourColumn, hourTexts, raldaDex.g[666]); } } catch { }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is kept in Status. The regrouping below is then skipped, but the
                // date and hour conversions after it still run.
                result.Status = "!Exception " + ex.Message;
            }
            // Regrouping runs only when the merged status is exactly OK and nothing was cancelled.
            // Any other status taken from a part during collection skips it.
            if (result.Status == "OK" && cts.IsCancellationRequested == false)
            {
                // Change and percent columns are wanted when a date comparison has addChange or
                // addPercent set, or a filter comparison has filterChange or filterPercent.
                // Because && binds tighter than ||, each pair is tested together as written.
                if ((comparePrevious || compareWeek || compareYear || compareCustom) && (addChange || addPercent) || compareFilters && (filterChange || filterPercent))
                {
                    // The rebuilt frame first copies kind 1 text columns from AekqZX, kind 3 date
                    // columns from AeKZgX, and kind 0 columns as empty ones, in their original
                    // order. The kind 2 numeric columns, held in AeXqB5q, are set aside and added
                    // after them, grouped by metric.
                    DataFrame merged = new DataFrame();
                    merged.Status = result.Status;
                    List<int> valueColumns = new List<int>();
                    for (int c = 0; c < result.ColumnNames.Count; c++)
                    {
                        if (result.ColumnTypeCodes[c] == 1) { merged.addColumn(result.AekqZX[c], result.ColumnNames[c]); }
                        else if (result.ColumnTypeCodes[c] == 2) { valueColumns.Add(c); }
                        else if (result.ColumnTypeCodes[c] == 3) { merged.addColumn(result.AeKZgX[c], result.ColumnNames[c]); }
                        else if (result.ColumnTypeCodes[c] == 0) { merged.AddEmptyColumn(result.ColumnNames[c]); }
                    }
                    // Each metric is handled once, at its first column, which then collects every
                    // later column with the same metric.
                    List<string> doneMetrics = new List<string>();
                    for (int k = 0; k < valueColumns.Count; k++)
                    {
                        int column = valueColumns[k];
                        string header = result.ColumnNames[column];
                        // Inline headers end with a space and the metric name, so the metric is
                        // the text after the last space. A header "L1 m" gives m, and any later
                        // header ending in " m" joins it.
                        if (inlineLabels == true && header.Contains(' '))
                        {
                            string metric = header.Substring(header.LastIndexOf(' ') + 1);
                            if (doneMetrics.Contains(metric) == false)
                            {
                                merged.addColumn(result.AeXqB5q[column], result.ColumnNames[column]);
                                for (int m = k + 1; m < valueColumns.Count; m++)
                                {
                                    int other = valueColumns[m];
                                    string otherHeader = result.ColumnNames[other];
                                    if (otherHeader.Contains(' ') && otherHeader.Substring(otherHeader.LastIndexOf(' ') + 1) == metric)
                                    {
                                        merged.addColumn(result.AeXqB5q[other], result.ColumnNames[other]);
                                        // Change is the later column minus the first, row by row,
                                        // with missing values counted as 0: 10 and 14 give 4. With
                                        // three or more periods, each later column is compared
                                        // with the first one.
                                        if ((comparePrevious || compareWeek || compareYear || compareCustom) && addChange || compareFilters && filterChange)
                                        {
                                            List<double?> change = new List<double?>();
                                            for (int r = 0; r < result.AeXqB5q[column].Count; r++) { change.Add(result.AeXqB5q[other][r].GetValueOrDefault() - result.AeXqB5q[column][r].GetValueOrDefault()); }
                                            merged.addColumn(change, raldaDex.g[3849] + " " + metric);
                                        }
                                        // Percent is the change divided by the first value, as a
                                        // ratio: 10 to 14 gives 0.4. A missing or zero first value
                                        // gives null instead of a division by zero.
                                        if ((comparePrevious || compareWeek || compareYear || compareCustom) && addPercent || compareFilters && filterPercent)
                                        {
                                            List<double?> percent = new List<double?>();
                                            for (int r = 0; r < result.RowCount; r++)
                                            {
                                                double? before = result.AeXqB5q[column][r];
                                                double? after = result.AeXqB5q[other][r];
                                                if (before.HasValue == false || before.Value == 0) { percent.Add(null); continue; }
                                                percent.Add((after.GetValueOrDefault() - before.Value) / before.Value);
                                            }
                                            merged.addColumn(percent, raldaDex.g[3850] + " " + metric);
                                        }
                                    }
                                }
                                doneMetrics.Add(metric);
                            }
                        }
                        else if (header.Contains(Environment.NewLine))
                        {
                            // For headers with the label on its own line, the metric is the text
                            // after the first newline. The change and percent headers built here
                            // also use a newline before the metric.
                            string metric = header.Substring(header.IndexOf(Environment.NewLine) + Environment.NewLine.Length);
                            if (doneMetrics.Contains(metric) == false)
                            {
                                merged.addColumn(result.AeXqB5q[column], result.ColumnNames[column]);
                                for (int m = k + 1; m < valueColumns.Count; m++)
                                {
                                    int other = valueColumns[m];
                                    string otherHeader = result.ColumnNames[other];
                                    if (otherHeader.Contains(Environment.NewLine) && otherHeader.Substring(otherHeader.IndexOf(Environment.NewLine) + Environment.NewLine.Length) == metric)
                                    {
                                        merged.addColumn(result.AeXqB5q[other], result.ColumnNames[other]);
                                        if ((comparePrevious || compareWeek || compareYear || compareCustom) && addChange || compareFilters && filterChange)
                                        {
                                            List<double?> change = new List<double?>();
                                            for (int r = 0; r < result.AeXqB5q[column].Count; r++) { change.Add(result.AeXqB5q[other][r].GetValueOrDefault() - result.AeXqB5q[column][r].GetValueOrDefault()); }
                                            merged.addColumn(change, raldaDex.g[3849] + Environment.NewLine + metric);
                                        }
                                        if ((comparePrevious || compareWeek || compareYear || compareCustom) && addPercent || compareFilters && filterPercent)
                                        {
                                            List<double?> percent = new List<double?>();
                                            for (int r = 0; r < result.RowCount; r++)
                                            {
                                                double? before = result.AeXqB5q[column][r];
                                                double? after = result.AeXqB5q[other][r];
                                                if (before.HasValue == false || before.Value == 0) { percent.Add(null); continue; }
                                                percent.Add((after.GetValueOrDefault() - before.Value) / before.Value);
                                            }
                                            merged.addColumn(percent, raldaDex.g[3850] + Environment.NewLine + metric);
                                        }
                                    }
                                }
                                doneMetrics.Add(metric);
                            }
                        }
                    }
                    // Columns are padded to the longest one, so every column of the new frame has
                    // the same length.
                    merged.PadToLongestColumn();
                    result = merged;
                }
                else if (layout == raldaDex.g[4261] || layout == raldaDex.g[4263])
                {
                    // Without change columns, comparison layouts and g[4261] still regroup the
                    // numeric columns by metric, so the periods of one metric sit next to each
                    // other: A m1, A m2, B m1, B m2 becomes A m1, B m1, A m2, B m2.
                    DataFrame merged = new DataFrame();
                    merged.Status = result.Status;
                    List<int> valueColumns = new List<int>();
                    for (int c = 0; c < result.ColumnNames.Count; c++)
                    {
                        if (result.ColumnTypeCodes[c] == 1) { merged.addColumn(result.AekqZX[c], result.ColumnNames[c]); }
                        else if (result.ColumnTypeCodes[c] == 2) { valueColumns.Add(c); }
                        else if (result.ColumnTypeCodes[c] == 3) { merged.addColumn(result.AeKZgX[c], result.ColumnNames[c]); }
                        else if (result.ColumnTypeCodes[c] == 0) { merged.AddEmptyColumn(result.ColumnNames[c]); }
                    }
                    List<string> doneMetrics = new List<string>();
                    for (int k = 0; k < valueColumns.Count; k++)
                    {
                        int column = valueColumns[k];
                        string header = result.ColumnNames[column];
                        if (inlineLabels == true && header.Contains(' '))
                        {
                            string metric = header.Substring(header.LastIndexOf(' ') + 1);
                            if (doneMetrics.Contains(metric) == false)
                            {
                                merged.addColumn(result.AeXqB5q[column], result.ColumnNames[column]);
                                for (int m = k + 1; m < valueColumns.Count; m++)
                                {
                                    int other = valueColumns[m];
                                    string otherHeader = result.ColumnNames[other];
                                    if (otherHeader.Contains(' ') && otherHeader.Substring(otherHeader.LastIndexOf(' ') + 1) == metric) { merged.addColumn(result.AeXqB5q[other], otherHeader); }
                                }
                                doneMetrics.Add(metric);
                            }
                        }
                        else if (header.Contains(Environment.NewLine))
                        {
                            // Here the metric is taken after the last newline, not the first as in
                            // the change pass.
                            string metric = header.Substring(header.LastIndexOf(Environment.NewLine) + Environment.NewLine.Length);
                            if (doneMetrics.Contains(metric) == false)
                            {
                                merged.addColumn(result.AeXqB5q[column], result.ColumnNames[column]);
                                for (int m = k + 1; m < valueColumns.Count; m++)
                                {
                                    int other = valueColumns[m];
                                    string otherHeader = result.ColumnNames[other];
                                    if (otherHeader.Contains(Environment.NewLine) && otherHeader.Substring(otherHeader.LastIndexOf(Environment.NewLine) + Environment.NewLine.Length) == metric) { merged.addColumn(result.AeXqB5q[other], otherHeader); }
                                }
                                doneMetrics.Add(metric);
                            }
                        }
                    }
                    merged.PadToLongestColumn();
                    result = merged;
                }
            }
            // These conversions run even when the regrouping was skipped, so failed and cancelled
            // results pass through them too.
            if (realDates == true)
            {
                for (int c = 0; c < result.ColumnNames.Count; c++)
                {
                    // Only the first date or period-start column is converted, and only when it is
                    // kind 1 text. It becomes a kind 3 column built by ColumnAsDates.
                    if (result.ColumnNames[c].Equals(raldaDex.g[666], StringComparison.OrdinalIgnoreCase) == true || result.ColumnNames[c].Equals(raldaDex.g[4330], StringComparison.OrdinalIgnoreCase) == true)
                    {
                        if (result.ColumnTypeCodes[c] == 1)
                        {
                            // The text list is removed from AekqZX only after the date list is
                            // stored and the kind switched. If ColumnAsDates throws, the column
                            // stays text.
                            try { result.AeKZgX.Add(c, result.ColumnAsDates(c)); result.ColumnTypeCodes[c] = 3; result.AekqZX.Remove(c); }
                            catch { }
                        }
                        break;
                    }
                }
            }
            else
            {
                // With text dates and startOnly set, a g[4330] start column that holds dates is
                // turned back into text in dateFormat.
                if (startOnly == true)
                {
                    for (int c = 0; c < result.ColumnNames.Count; c++)
                    {
                        if (result.ColumnNames[c].Equals(raldaDex.g[4330], StringComparison.OrdinalIgnoreCase) == true)
                        {
                            if (result.ColumnTypeCodes[c] == 3)
                            {
                                try { result.AekqZX.Add(c, result.ColumnAsText(c, dateFormat)); result.ColumnTypeCodes[c] = 1; result.AeKZgX.Remove(c); }
                                catch { }
                            }
                            break;
                        }
                    }
                }
                // Date text from the request is in yyyy-MM-dd. A different output format rewrites
                // each value of every text g[666] column that parses that way, leaving null or
                // unparseable values alone. Unlike the conversions above, this loop does not stop
                // at the first match.
                if (dateFormat != "yyyy-MM-dd")
                {
                    for (int c = 0; c < result.ColumnNames.Count; c++)
                    {
                        if (result.ColumnNames[c].Equals(raldaDex.g[666], StringComparison.OrdinalIgnoreCase) == true && result.ColumnTypeCodes[c] == 1)
                        {
                            List<string> values = result.AekqZX[c];
                            int valueCount = values.Count;
                            for (int r = 0; r < valueCount; r++)
                            {
                                try
                                {
                                    string text = values[r];
                                    DateTime parsed = DateTime.Today;
                                    if (text != null)
                                    {
                                        if (DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed) == true) { values[r] = parsed.ToString(dateFormat); }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            // With hours kept as values, outside the g[4263] layout the first hour column is
            // converted from text to dates, like the date column above.
            if (hourAsText == false)
            {
                for (int c = 0; c < result.ColumnNames.Count; c++)
                {
                    if (layout != raldaDex.g[4263] && result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true)
                    {
                        if (result.ColumnTypeCodes[c] == 1)
                        {
                            try { result.AeKZgX.Add(c, result.ColumnAsDates(c)); result.ColumnTypeCodes[c] = 3; result.AekqZX.Remove(c); }
                            catch { }
                        }
                        break;
                    }
                }
            }
            else
            {
                // With hours as text, layouts other than g[4259] run the start-only conversion
                // again and then re-format the hour texts.
                if (layout != raldaDex.g[4259])
                {
                    if (startOnly == true)
                    {
                        for (int c = 0; c < result.ColumnNames.Count; c++)
                        {
                            if (result.ColumnNames[c].Equals(raldaDex.g[4330], StringComparison.OrdinalIgnoreCase) == true)
                            {
                                if (result.ColumnTypeCodes[c] == 3)
                                {
                                    try { result.AekqZX.Add(c, result.ColumnAsText(c, dateFormat)); result.ColumnTypeCodes[c] = 1; result.AeKZgX.Remove(c); }
                                    catch { }
                                }
                                break;
                            }
                        }
                    }
                    // Hour texts are parsed with the g[4343] pattern and rewritten in hourFormat;
                    // values that do not parse stay as they are. The scan stops at the first hour
                    // column, and if that column is not text nothing changes.
                    if (hourFormat != "yyyy-MM-dd")
                    {
                        for (int c = 0; c < result.ColumnNames.Count; c++)
                        {
                            if (result.ColumnNames[c].Equals(raldaDex.g[4324], StringComparison.OrdinalIgnoreCase) == true)
                            {
                                if (result.ColumnTypeCodes[c] != 1) { break; }
                                List<string> values = result.AekqZX[c];
                                int valueCount = values.Count;
                                for (int r = 0; r < valueCount; r++)
                                {
                                    try
                                    {
                                        string text = values[r];
                                        DateTime parsed = DateTime.Today;
                                        if (text != null)
                                        {
                                            if (DateTime.TryParseExact(text, raldaDex.g[4343], CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed) == true) { values[r] = parsed.ToString(hourFormat); }
                                        }
                                    }
                                    catch { }
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // Runs pending finalizers and then a full blocking collection before returning. This
            // happens on every path that gets past the setup, including failed and cancelled runs.
            GC.WaitForPendingFinalizers();
            GC.Collect();
            // An OK status is turned into null before conversion, so only a failure, cancellation
            // or other message reaches the caller as a status.
            if (result.Status == "OK") { result.Status = null; }
            return result.objects();
        }
    }
}
