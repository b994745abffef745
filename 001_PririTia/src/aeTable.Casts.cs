/*
 * Converts and reshapes columns of an aeTable. The table keeps each column in one of three stores
 * keyed by column position: NumberData (double?[]), DateData (DateTime?[]) and TextData
 * (string[]). Each cast method reads one column's array and builds a new array of the target type,
 * using a rule chosen from the option string aeObjTypeB4. It then passes the result to an overload
 * with the same or a related name that takes the built array. aeAdjustDt rewrites dates without
 * changing their type, and aeCompareColumnsNeither builds a new table holding only the rows and
 * columns that pass its blank tests. Null cells stay null in every conversion, and option keys are
 * compared against entries of the shared g lookup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static PririTia.aeCore;

#pragma warning disable IDE1006 // Naming Styles

namespace PririTia {
    #region ==========   CLASS AEDATAFRAME   ==========

    public partial class aeTable {

        // ****************   Cast a Doubles column to Dates   ****************
        public void aeCastStrToDbl(int aeColId, string aeObjTypeB4) {

            // Turns a NumberData column into dates by one of three rules picked from aeObjTypeB4.
            // With no option or the key g[1091], each number is read as an OLE Automation date. An
            // option starting with g[1092] names a calendar anchor after the colon. An option
            // starting with g[1109] gives an explicit start date after the colon. An option
            // matching none of these returns without calling aeCastStrToDt.
            if (string.IsNullOrEmpty(aeObjTypeB4) || aeObjTypeB4 == PririTia.aeCore.g[1091]) {
                double?[] aeOriginalData = NumberData[aeColId];
                // Cells left unset stay null, so a null number gives a null date in the same row.
                DateTime?[] aeNewData = new DateTime?[RowCount];
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalData[aeI] != null) {
                        // FromOADate reads whole numbers as days and the fraction as time of day,
                        // so a value ending in .5 lands at noon; a value outside the range
                        // FromOADate accepts throws ArgumentException.
                        aeNewData[aeI] = DateTime.FromOADate((double)aeOriginalData[aeI]);
                    }
                }
                // The built array goes to the aeCastStrToDt overload that takes a DateTime?[]; the
                // return keeps the later option checks from running.
                aeCastStrToDt(aeColId, aeNewData);
                return;
            }

            // This prefix and every anchor key below are matched ignoring case, so upper or lower
            // case selects the same branch.
            if (aeObjTypeB4.StartsWith(PririTia.aeCore.g[1092], StringComparison.OrdinalIgnoreCase)) {
                // The part after the first colon names the anchor; with no colon IndexOf returns
                // -1, so the whole option string is compared instead.
                string aeDayId = aeObjTypeB4.Substring(aeObjTypeB4.IndexOf(char.ToString(':')) + 1) ?? string.Empty;
                // All relative anchors are taken from DateTime.Today, so results depend on the day
                // the cast runs and carry no time of day except what fractional numbers add.
                DateTime aeTodayDate = DateTime.Today;
                double?[] aeOriginalData = NumberData[aeColId];
                // Rows whose number is null stay null here. If the anchor name matches no key,
                // every row stays null.
                DateTime?[] aeNewData = new DateTime?[RowCount];
                if (aeDayId.Equals(PririTia.aeCore.g[1093], StringComparison.OrdinalIgnoreCase)) {
                    // Get last Sunday
                    // DayOfWeek: Sun = 0, Mon = 1, Tue = 2, Weds = 3, Thurs = 4, Fri = 5, Sat = 6
                    int aeWeekDay = (int)aeTodayDate.DayOfWeek;
                    // Subtracting the day number lands on the Sunday of the current week: a
                    // Wednesday (3) goes back three days, and a Sunday stays on today.
                    DateTime aeStartDate = aeTodayDate.AddDays(-aeWeekDay);
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            // Each number is a day offset from the anchor, so 0 is the anchor
                            // itself, 6 is six days on, and negative values go back.
                            aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1094], StringComparison.OrdinalIgnoreCase)) {
                    // Get last Monday
                    // DayOfWeek: Sun = 0, Mon = 1, Tue = 2, Weds = 3, Thurs = 4, Fri = 5, Sat = 6
                    int aeWeekDay = (int)aeTodayDate.DayOfWeek;
                    // Sunday counts as 7, so on a Sunday the start is the Monday six days earlier
                    // and never tomorrow. On a Wednesday (3) the start is the Monday two days back.
                    if (aeWeekDay == 0) {
                        aeWeekDay = 7;
                    }
                    // One less than the day number is taken off, so Monday (1) gives yesterday's
                    // date on Tuesday and today's date on Monday.
                    DateTime aeStartDate = aeTodayDate.AddDays(-aeWeekDay + 1);
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1095], StringComparison.OrdinalIgnoreCase)) {
                    // Prev Sunday
                    // DayOfWeek: Sun = 0, Mon = 1, Tue = 2, Weds = 3, Thurs = 4, Fri = 5, Sat = 6
                    int aeWeekDay = (int)aeTodayDate.DayOfWeek;
                    // Seven more days are taken off to reach the Sunday of the week before: on a
                    // Wednesday (3) that is 3 + 7 = 10 days back, and on a Sunday exactly 7 days
                    // back.
                    DateTime aeStartDate = aeTodayDate.AddDays(-aeWeekDay - 7);
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1096], StringComparison.OrdinalIgnoreCase)) {
                    // Prev Monday
                    // DayOfWeek: Sun = 0, Mon = 1, Tue = 2, Weds = 3, Thurs = 4, Fri = 5, Sat = 6
                    int aeWeekDay = (int)aeTodayDate.DayOfWeek;
                    if (aeWeekDay == 0) {
                        aeWeekDay = 7;
                    }
                    // Same Monday as the branch above, one week earlier: on a Wednesday -3 + 1 - 7
                    // gives 9 days back, and on a Sunday, counted as 7, it gives 13 days back.
                    DateTime aeStartDate = aeTodayDate.AddDays(-aeWeekDay + 1 - 7);
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1097], StringComparison.OrdinalIgnoreCase)) {
                    // The anchor is the first of the current month, so offset 0 is day 1 and
                    // offset 14 is day 15.
                    DateTime aeStartDate = new DateTime(aeTodayDate.Year, aeTodayDate.Month, 1);
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1098], StringComparison.OrdinalIgnoreCase)) {
                    // AddMonths(-1) from the first of the month crosses the year boundary, so in
                    // January the anchor is 1 December of the prior year.
                    DateTime aeStartDate = new DateTime(aeTodayDate.Year, aeTodayDate.Month, 1).AddMonths(-1);
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1099], StringComparison.OrdinalIgnoreCase)) {
                    // The start of the current quarter is picked from the month; the initial today
                    // value is always replaced because a DateTime month is 1 to 12.
                    DateTime aeStartDate = aeTodayDate;
                    int aeCurrMonth = aeTodayDate.Month;
                    if (aeCurrMonth >= 1 && aeCurrMonth <= 3) {
                        aeStartDate = new DateTime(aeTodayDate.Year, 1, 1);
                    }
                    else if (aeCurrMonth >= 4 && aeCurrMonth <= 6) {
                        aeStartDate = new DateTime(aeTodayDate.Year, 4, 1);
                    }
                    else if (aeCurrMonth >= 7 && aeCurrMonth <= 9) {
                        aeStartDate = new DateTime(aeTodayDate.Year, 7, 1);
                    }
                    else if (aeCurrMonth >= 10 && aeCurrMonth <= 12) {
                        aeStartDate = new DateTime(aeTodayDate.Year, 10, 1);
                    }
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1100], StringComparison.OrdinalIgnoreCase)) {
                    DateTime aeStartDate = aeTodayDate;
                    int aeCurrMonth = aeTodayDate.Month;
                    if (aeCurrMonth >= 1 && aeCurrMonth <= 3) {
                        aeStartDate = new DateTime(aeTodayDate.Year, 1, 1);
                    }
                    else if (aeCurrMonth >= 4 && aeCurrMonth <= 6) {
                        aeStartDate = new DateTime(aeTodayDate.Year, 4, 1);
                    }
                    else if (aeCurrMonth >= 7 && aeCurrMonth <= 9) {
                        aeStartDate = new DateTime(aeTodayDate.Year, 7, 1);
                    }
                    else if (aeCurrMonth >= 10 && aeCurrMonth <= 12) {
                        aeStartDate = new DateTime(aeTodayDate.Year, 10, 1);
                    }
                    // Going back three months from the current quarter's first day gives the
                    // previous quarter's start; in the first quarter that is 1 October of the
                    // prior year.
                    aeStartDate = aeStartDate.AddMonths(-3);
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1101], StringComparison.OrdinalIgnoreCase)) {
                    // Offsets count from 1 January of the current year, so offset 31 gives 1
                    // February.
                    DateTime aeStartDate = new DateTime(aeTodayDate.Year, 1, 1);
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1102], StringComparison.OrdinalIgnoreCase)) {
                    // Same day offsets, counted from 1 January of the previous year.
                    DateTime aeStartDate = new DateTime(aeTodayDate.Year - 1, 1, 1);
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1103], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            // Each number is rounded to an int by Convert.ToInt32, which rounds
                            // halves to even (2.5 gives 2). It is then passed with the current
                            // year as a week number to aeGetDateByWeek.
                            aeNewData[aeI] = aeCore.aeGetDateByWeek(aeTodayDate.Year, Convert.ToInt32(aeOriginalData[aeI]));
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1104], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            // Same week lookup, in the previous year.
                            aeNewData[aeI] = aeCore.aeGetDateByWeek(aeTodayDate.Year - 1, Convert.ToInt32(aeOriginalData[aeI]));
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1105], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            // The rounded number becomes the month of the current year, day 1; a
                            // value outside 1 to 12 makes the DateTime constructor throw
                            // ArgumentOutOfRangeException.
                            aeNewData[aeI] = new DateTime(aeTodayDate.Year, Convert.ToInt32(aeOriginalData[aeI]), 1);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1106], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            // Same month rule, in the previous year.
                            aeNewData[aeI] = new DateTime(aeTodayDate.Year - 1, Convert.ToInt32(aeOriginalData[aeI]), 1);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1107], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            // Values 1 to 4 pick the first day of the matching quarter in the
                            // current year; any other number, including 2.5 or 0, leaves the cell
                            // null.
                            if (aeOriginalData[aeI] == 1) {
                                aeNewData[aeI] = new DateTime(aeTodayDate.Year, 1, 1);
                            }
                            else if (aeOriginalData[aeI] == 2) {
                                aeNewData[aeI] = new DateTime(aeTodayDate.Year, 4, 1);
                            }
                            else if (aeOriginalData[aeI] == 3) {
                                aeNewData[aeI] = new DateTime(aeTodayDate.Year, 7, 1);
                            }
                            else if (aeOriginalData[aeI] == 4) {
                                aeNewData[aeI] = new DateTime(aeTodayDate.Year, 10, 1);
                            }
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1108], StringComparison.OrdinalIgnoreCase)) {
                    // Same quarter mapping in the previous year; numbers other than 1 to 4 stay
                    // null.
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            if (aeOriginalData[aeI] == 1) {
                                aeNewData[aeI] = new DateTime(aeTodayDate.Year - 1, 1, 1);
                            }
                            else if (aeOriginalData[aeI] == 2) {
                                aeNewData[aeI] = new DateTime(aeTodayDate.Year - 1, 4, 1);
                            }
                            else if (aeOriginalData[aeI] == 3) {
                                aeNewData[aeI] = new DateTime(aeTodayDate.Year - 1, 7, 1);
                            }
                            else if (aeOriginalData[aeI] == 4) {
                                aeNewData[aeI] = new DateTime(aeTodayDate.Year - 1, 10, 1);
                            }
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[422], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalData[aeI] != null) {
                            // The rounded number is used as the year itself, giving 1 January of
                            // it; a year outside 1 to 9999 makes the constructor throw.
                            aeNewData[aeI] = new DateTime(Convert.ToInt32(aeOriginalData[aeI]), 1, 1);
                        }
                    }
                }
                // Every anchor branch falls through to here, so an unmatched anchor name still
                // passes on an array of nulls.
                aeCastStrToDt(aeColId, aeNewData);
                return;
            }

            if (aeObjTypeB4.StartsWith(PririTia.aeCore.g[1109], StringComparison.OrdinalIgnoreCase)) {
                DateTime aeStartDate = DateTime.Today;
                // Text after the first colon is parsed with the current culture into the start
                // date that every offset is added to.
                DateTime.TryParse(aeObjTypeB4.AsSpan(aeObjTypeB4.IndexOf(char.ToString(':')) + 1), out aeStartDate);
                double?[] aeOriginalData = NumberData[aeColId];
                DateTime?[] aeNewData = new DateTime?[RowCount];
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalData[aeI] != null) {
                        // As in the anchor cases, a number is a day offset and its fraction adds
                        // time of day.
                        aeNewData[aeI] = aeStartDate.AddDays((double)aeOriginalData[aeI]);
                    }
                }
                aeCastStrToDt(aeColId, aeNewData);
                return;
            }
        }

        // ****************   Convert DateTime Column to String   ****************
        public void aeCastDtToStr(int aeColId, string aeObjTypeB4) {

            // The default format g[1082] and the current culture are used unless an option
            // starting with g[1111] supplies a format.
            string aeFormatString = PririTia.aeCore.g[1082];
            CultureInfo aeCulture = CultureInfo.CurrentCulture;

            // aeFormatTemp starts as the whole option and is cut down when a time-zone marker is
            // present.
            string aeFormatTemp = aeObjTypeB4;

            // At most one of these flags is set, because the marker checks below form an if/else.
            bool aeSpecialToLocal = false;
            bool aeSpecialToUniversal = false;

            // With a null or empty option nothing below fills this array, so a column of nulls is
            // passed on.
            string[] aeNewArr = new string[RowCount];
            DateTime?[] aeOriginalArr = DateData[aeColId];

            if (!string.IsNullOrEmpty(aeObjTypeB4)) {
                // Options are checked in order: the g[406] marker gives week numbers, g[407] gives
                // quarter numbers, and only otherwise is a date format applied. Containment, not
                // equality, is tested, so a marker can sit anywhere in the option.
                if (aeObjTypeB4.Contains(PririTia.aeCore.g[406])) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            var aeTempL = aeOriginalArr[aeI] ?? DateTime.Now;
                            aeNewArr[aeI] = PririTia.aeCore.aeGetWeekByDate(aeTempL).ToString();
                        }
                    }
                }
                else if (aeObjTypeB4.Contains(PririTia.aeCore.g[407])) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            var aeTempL = aeOriginalArr[aeI] ?? DateTime.Now;
                            // Quarter numbers are formatted with the g[1110] format string rather
                            // than plain ToString.
                            aeNewArr[aeI] = PririTia.aeCore.aeGetQuarterByDate(aeTempL).ToString(PririTia.aeCore.g[1110]);
                        }
                    }
                }
                else {
                    // convert to string
                    if (aeObjTypeB4.Contains(PririTia.aeCore.g[1079])) {
                        // The local marker g[1079] is checked before the universal marker g[1080],
                        // so an option holding both takes the local path.
                        aeSpecialToLocal = true;
                        // Everything before the last space is kept as the format option; an option
                        // with the marker but no space makes Substring throw.
                        aeFormatTemp = aeObjTypeB4.Substring(0, aeObjTypeB4.LastIndexOf(' '));
                    }
                    else if (aeObjTypeB4.Contains(PririTia.aeCore.g[1080])) {
                        aeSpecialToUniversal = true;
                        aeFormatTemp = aeObjTypeB4.Substring(0, aeObjTypeB4.LastIndexOf(' '));
                    }
                    if ((aeFormatTemp ?? string.Empty).StartsWith(PririTia.aeCore.g[1111], StringComparison.OrdinalIgnoreCase)) {
                        // The format is everything after the first colon of the trimmed option.
                        aeFormatString = aeFormatTemp.Substring(aeFormatTemp.IndexOf(char.ToString(':')) + 1);
                        // A one-character format is a .NET standard format specifier and keeps the
                        // current culture, so "d" still gives the machine's short date. Longer
                        // custom patterns use the invariant culture, so month and day names do not
                        // vary by machine.
                        if (aeFormatString.Length > 1) {
                            aeCulture = CultureInfo.InvariantCulture;
                        }
                    }
                    if (aeSpecialToLocal) {
                        for (int aeI = 0; aeI < RowCount; aeI++) {
                            if (aeOriginalArr[aeI] != null) {
                                // ToLocalTime treats Unspecified values as UTC and leaves Local
                                // values unchanged, so the result depends on each value's Kind.
                                aeNewArr[aeI] = ((DateTime)aeOriginalArr[aeI]).ToLocalTime().ToString(aeFormatString, aeCulture);
                            }
                        }
                    }
                    else if (aeSpecialToUniversal) {
                        for (int aeI = 0; aeI < RowCount; aeI++) {
                            if (aeOriginalArr[aeI] != null) {
                                // ToUniversalTime treats Unspecified values as local time and
                                // leaves Utc values unchanged.
                                aeNewArr[aeI] = ((DateTime)aeOriginalArr[aeI]).ToUniversalTime().ToString(aeFormatString, aeCulture);
                            }
                        }
                    }
                    else {
                        for (int aeI = 0; aeI < RowCount; aeI++) {
                            if (aeOriginalArr[aeI] != null) {
                                // Without a marker the stored value is formatted as it stands,
                                // with no time-zone shift.
                                aeNewArr[aeI] = ((DateTime)aeOriginalArr[aeI]).ToString(aeFormatString, aeCulture);
                            }
                        }
                    }
                }
            }
            // The finished array goes to the aeCastDtToStr overload that takes a string[].
            aeCastDtToStr(aeColId, aeNewArr);
            return;
        }

        // ****************   Cast a Dates column to Doubles   ****************
        public void aeCastDtToDbl(int aeColId, string aeObjTypeB4) {

            // Each branch fills aeConvertArr from this column; null dates, and options that match
            // no branch, leave null numbers, and the array is handed on at the end in every case.
            DateTime?[] aeOriginalArr = DateData[aeColId];
            double?[] aeConvertArr = new double?[RowCount];

            if (string.IsNullOrEmpty(aeObjTypeB4) || aeObjTypeB4 == PririTia.aeCore.g[1091]) {
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalArr[aeI] != null) {
                        // ToOADate is the inverse of the FromOADate branch in aeCastStrToDbl, so
                        // noon adds 0.5 to the whole day number.
                        aeConvertArr[aeI] = ((DateTime)aeOriginalArr[aeI]).ToOADate();
                    }
                }
            }
            else if (aeObjTypeB4.StartsWith(PririTia.aeCore.g[1109], StringComparison.OrdinalIgnoreCase)) {
                // The reference date after the colon is parsed by Convert.ToDateTime with the
                // current culture; text that does not parse throws FormatException.
                DateTime aeToCompare = Convert.ToDateTime(aeObjTypeB4.Substring(aeObjTypeB4.IndexOf(char.ToString(':')) + 1));
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalArr[aeI] != null) {
                        // TimeSpan.Days keeps whole days and truncates toward zero, so 36 hours
                        // later gives 1 and 36 hours earlier gives -1.
                        aeConvertArr[aeI] = Convert.ToDouble(((DateTime)aeOriginalArr[aeI] - aeToCompare).Days);
                    }
                }
            }
            else if (aeObjTypeB4.StartsWith(PririTia.aeCore.g[1112], StringComparison.OrdinalIgnoreCase)) {
                // As in the anchor parsing of aeCastStrToDbl, the text after the first colon
                // selects which part of each date to extract.
                string aeDayId = aeObjTypeB4.Substring(aeObjTypeB4.IndexOf(char.ToString(':')) + 1);
                if (aeDayId.Equals(PririTia.aeCore.g[998], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            // Hour of day, 0 to 23.
                            aeConvertArr[aeI] = ((DateTime)aeOriginalArr[aeI]).Hour;
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1113], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            // Day of the week, Sun = 0, Sat = 6
                            aeConvertArr[aeI] = Convert.ToDouble((int)((DateTime)aeOriginalArr[aeI]).DayOfWeek);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1114], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            // Shifts DayOfWeek so Monday is 0 and Sunday wraps from -1 to 6;
                            // Wednesday (3) gives 2.
                            int aeTempDay = ((int)((DateTime)aeOriginalArr[aeI]).DayOfWeek) - 1;
                            if (aeTempDay < 0) {
                                aeTempDay += 7;
                            }
                            aeConvertArr[aeI] = Convert.ToDouble(aeTempDay);
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1115], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            // Day of month, starting at 1.
                            aeConvertArr[aeI] = ((DateTime)aeOriginalArr[aeI]).Day;
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1116], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            DateTime aeTempDt = (DateTime)aeOriginalArr[aeI];
                            int aeTempMonth = aeTempDt.Month;
                            if (aeTempMonth >= 1 && aeTempMonth <= 3) {
                                // Zero-based day within the quarter: the first day of a quarter
                                // gives 0 and 1 February gives 31.
                                aeConvertArr[aeI] = Convert.ToDouble((aeTempDt - new DateTime(aeTempDt.Year, 1, 1)).Days);
                            }
                            else if (aeTempMonth >= 4 && aeTempMonth <= 6) {
                                aeConvertArr[aeI] = Convert.ToDouble((aeTempDt - new DateTime(aeTempDt.Year, 4, 1)).Days);
                            }
                            else if (aeTempMonth >= 7 && aeTempMonth <= 9) {
                                aeConvertArr[aeI] = Convert.ToDouble((aeTempDt - new DateTime(aeTempDt.Year, 7, 1)).Days);
                            }
                            else if (aeTempMonth >= 10 && aeTempMonth <= 12) {
                                aeConvertArr[aeI] = Convert.ToDouble((aeTempDt - new DateTime(aeTempDt.Year, 10, 1)).Days);
                            }
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1117], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            // DayOfYear starts at 1, unlike the quarter-day branch above, which
                            // starts at 0.
                            aeConvertArr[aeI] = ((DateTime)aeOriginalArr[aeI]).DayOfYear;
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1118], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            DateTime aeTempDt = (DateTime)aeOriginalArr[aeI];
                            // The week number comes from aeGetWeekByDate.
                            aeConvertArr[aeI] = Convert.ToDouble(aeCore.aeGetWeekByDate(aeTempDt));
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[1119], StringComparison.OrdinalIgnoreCase)
                       || aeDayId.Equals(PririTia.aeCore.g[419], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            DateTime aeTempDt = (DateTime)aeOriginalArr[aeI];
                            aeConvertArr[aeI] = Convert.ToDouble(aeCore.aeGetQuarterByDate(aeTempDt));
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[420], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            aeConvertArr[aeI] = ((DateTime)aeOriginalArr[aeI]).Month;
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[421], StringComparison.OrdinalIgnoreCase)) {
                    // The quarter 1 to 4 is worked out from the month directly rather than through
                    // aeGetQuarterByDate; August (8) gives 3.
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            DateTime aeTempDt = (DateTime)aeOriginalArr[aeI];
                            int aeTempMonth = aeTempDt.Month;
                            if (aeTempMonth >= 1 && aeTempMonth <= 3) {
                                aeConvertArr[aeI] = 1;
                            }
                            else if (aeTempMonth >= 4 && aeTempMonth <= 6) {
                                aeConvertArr[aeI] = 2;
                            }
                            else if (aeTempMonth >= 7 && aeTempMonth <= 9) {
                                aeConvertArr[aeI] = 3;
                            }
                            else if (aeTempMonth >= 10 && aeTempMonth <= 12) {
                                aeConvertArr[aeI] = 4;
                            }
                        }
                    }
                }
                else if (aeDayId.Equals(PririTia.aeCore.g[422], StringComparison.OrdinalIgnoreCase)) {
                    for (int aeI = 0; aeI < RowCount; aeI++) {
                        if (aeOriginalArr[aeI] != null) {
                            // The g[422] key gives the year here, matching aeCastStrToDbl, where
                            // the same key turns a number back into 1 January of that year.
                            aeConvertArr[aeI] = ((DateTime)aeOriginalArr[aeI]).Year;
                        }
                    }
                }

            }
            // The numbers go to the aeCastDtToDbl overload that takes a double?[].
            aeCastDtToDbl(aeColId, aeConvertArr);
            return;
        }

        // ****************   Adjust a Dates column in place   ****************
        public void aeAdjustDt(int aeColId, string aeObjTypeB4) {

            // Every branch writes back into this array taken from DateData, so the column keeps
            // its date type. A null option and g[1120] share the first branch, and an option
            // matching nothing changes no cell.
            DateTime?[] aeOriginalArr = DateData[aeColId];

            // Date only
            if (string.IsNullOrEmpty(aeObjTypeB4) || aeObjTypeB4 == PririTia.aeCore.g[1120]) {
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalArr[aeI] != null) {
                        DateTime aeTempDt = (DateTime)aeOriginalArr[aeI];
                        // The three-part constructor drops the time and gives
                        // DateTimeKind.Unspecified, so a Local or Utc kind is lost.
                        aeOriginalArr[aeI] = new DateTime(aeTempDt.Year, aeTempDt.Month, aeTempDt.Day);
                    }
                }
                return;
            }

            // First day of the month
            if (aeObjTypeB4 == PririTia.aeCore.g[1121]) {
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalArr[aeI] != null) {
                        DateTime aeTempDt = (DateTime)aeOriginalArr[aeI];
                        aeOriginalArr[aeI] = new DateTime(aeTempDt.Year, aeTempDt.Month, 1);
                    }
                }
                return;
            }

            // Last day of the month
            if (aeObjTypeB4 == PririTia.aeCore.g[1122]) {
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalArr[aeI] != null) {
                        DateTime aeTempDt = (DateTime)aeOriginalArr[aeI];
                        // Going one month on from the first and back a day gives the last day, so
                        // February of a leap year ends on 29 and April on 30; the time is dropped.
                        aeOriginalArr[aeI] = new DateTime(aeTempDt.Year, aeTempDt.Month, 1).AddMonths(1).AddDays(-1);
                    }
                }
                return;
            }

            // Week starting Sunday
            if (aeObjTypeB4 == PririTia.aeCore.g[1123]) {
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalArr[aeI] != null) {
                        DateTime aeTempDt = (DateTime)aeOriginalArr[aeI];
                        // Subtracting the day number moves to the Sunday of the same week and
                        // keeps the time of day; a Sunday stays put.
                        aeOriginalArr[aeI] = aeTempDt.AddDays(-(int)aeTempDt.DayOfWeek);
                    }
                }
                return;
            }

            // Week starting Monday
            if (aeObjTypeB4 == PririTia.aeCore.g[1124]) {
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalArr[aeI] != null) {
                        DateTime aeTempDt = (DateTime)aeOriginalArr[aeI];
                        // The offset is the number of days since Monday: Sunday (0) gives (7 - 1)
                        // % 7 = 6 and Wednesday (3) gives 9 % 7 = 2. Adding 7 keeps the Sunday
                        // case from going negative.
                        int aeOffset = (7 + ((int)aeTempDt.DayOfWeek - 1)) % 7;
                        aeOriginalArr[aeI] = aeTempDt.AddDays(-aeOffset);
                    }
                }
                return;
            }

            // Time only
            if (aeObjTypeB4 == PririTia.aeCore.g[1125]) {
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalArr[aeI] != null) {
                        DateTime aeTempDt = (DateTime)aeOriginalArr[aeI];
                        // The date part becomes year 1, 1 January, keeping hour, minute and second
                        // but dropping milliseconds.
                        aeOriginalArr[aeI] = new DateTime(1, 1, 1, aeTempDt.Hour, aeTempDt.Minute, aeTempDt.Second);
                    }
                }
                return;
            }

            // The same local marker used by aeCastDtToStr converts each stored value with
            // ToLocalTime, which treats Unspecified values as UTC.
            if (aeObjTypeB4 == PririTia.aeCore.g[1079]) {
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalArr[aeI] != null) {
                        aeOriginalArr[aeI] = ((DateTime)aeOriginalArr[aeI]).ToLocalTime();
                    }
                }
                return;
            }

            // The universal marker converts with ToUniversalTime, treating Unspecified values as
            // local time; as the last branch it needs no return.
            if (aeObjTypeB4 == PririTia.aeCore.g[1080]) {
                for (int aeI = 0; aeI < RowCount; aeI++) {
                    if (aeOriginalArr[aeI] != null) {
                        aeOriginalArr[aeI] = ((DateTime)aeOriginalArr[aeI]).ToUniversalTime();
                    }
                }
            }
        }

        // ****************   Compare Columns - Columns with neither pass ****************
        public aeTable aeCompareColumnsNeither(bool aeOnlyBlank, bool aeCheckAllColsForBlank) {

            // Create new datatable for results
            aeTable aeDataTableX = new aeTable();

            // Indices of kept rows, in their original order.
            List<int> aeValidRows = [];
            int aeNewRowCount;

            // *******   Find rows to keep   *******
            for (int aeI = 0; aeI < RowCount; aeI++) {
                // When aeOnlyBlank is false every row is kept; when true, a row is kept only if
                // some cell in the text, number or date stores is non-null.
                bool aeSetValid = true;
                if (aeOnlyBlank) {
                    aeSetValid = false;
                    // Check strings
                    foreach (int aeK in TextData.Keys) {
                        if (TextData[aeK][aeI] != null) {
                            aeSetValid = true;
                            break;
                        }
                    }
                    // Check doubles
                    if (!aeSetValid) {
                        foreach (int aeK in NumberData.Keys) {
                            if (NumberData[aeK][aeI] != null) {
                                aeSetValid = true;
                                break;
                            }
                        }
                    }

                    // Check datetimes
                    if (!aeSetValid) {
                        foreach (int aeK in DateData.Keys) {
                            if (DateData[aeK][aeI] != null) {
                                aeSetValid = true;
                                break;
                            }
                        }
                    }
                }

                // Add row
                if (aeSetValid) {
                    aeValidRows.Add(aeI);
                }
            }

            // Every new column gets this many cells, so rows dropped above disappear from all
            // columns alike.
            aeNewRowCount = aeValidRows.Count;

            // *******   Restructure and add to new table   *******           
            for (int aeI = 0; aeI < ColumnNames.Count; aeI++) {
                // The type code selects the store: 1 reads TextData, 2 reads NumberData, and 3
                // reads DateData, all keyed by the column position.
                int aeTempColType = ColumnTypeCodes[aeI];
                if (aeTempColType == 1) {
                    bool aeAddCol = false;
                    // With aeCheckAllColsForBlank, a text column is copied only if some kept row
                    // holds a non-empty string. A column of nulls and empty strings is therefore
                    // left out, even though the row test above counts an empty string as present.
                    if (aeCheckAllColsForBlank) {
                        // Only kept rows are inspected, so content in dropped rows does not keep a
                        // column.
                        foreach (int aeJ in aeValidRows) {
                            if (!string.IsNullOrEmpty(TextData[aeI][aeJ])) {
                                aeAddCol = true;
                                break;
                            }
                        }
                    }
                    else {
                        aeAddCol = true;
                    }
                    if (aeAddCol) {
                        // Kept rows are copied in order into a compact array: rows 0, 3 and 4
                        // become cells 0, 1 and 2.
                        string[] aeArr = new string[aeNewRowCount];
                        int aeIndexTo = 0;
                        foreach (int aeJ in aeValidRows) {
                            aeArr[aeIndexTo] = TextData[aeI][aeJ];
                            aeIndexTo++;
                        }
                        // The column is added to the new table under its original name.
                        aeDataTableX.addColumn(aeArr, ColumnNames[aeI]);
                    }
                }
                else if (aeTempColType == 2) {
                    bool aeAddCol = false;
                    // For numbers, and for dates below, one non-null kept cell is enough to keep
                    // the column.
                    if (aeCheckAllColsForBlank) {
                        foreach (int aeJ in aeValidRows) {
                            if (NumberData[aeI][aeJ] != null) {
                                aeAddCol = true;
                                break;
                            }
                        }
                    }
                    else {
                        aeAddCol = true;
                    }
                    if (aeAddCol) {
                        double?[] aeArr = new double?[aeNewRowCount];
                        int aeIndexTo = 0;
                        foreach (int aeJ in aeValidRows) {

                            aeArr[aeIndexTo] = NumberData[aeI][aeJ];
                            aeIndexTo++;
                        }
                        aeDataTableX.addColumn(aeArr, ColumnNames[aeI]);
                    }
                }
                else if (aeTempColType == 3) {
                    bool aeAddCol = false;
                    if (aeCheckAllColsForBlank) {
                        foreach (int aeJ in aeValidRows) {
                            if (DateData[aeI][aeJ] != null) {
                                aeAddCol = true;
                                break;
                            }
                        }
                    }
                    else {
                        aeAddCol = true;
                    }
                    if (aeAddCol) {
                        DateTime?[] aeArr = new DateTime?[aeNewRowCount];
                        int aeIndexTo = 0;
                        foreach (int aeJ in aeValidRows) {
                            aeArr[aeIndexTo] = DateData[aeI][aeJ];
                            aeIndexTo++;
                        }
                        aeDataTableX.addColumn(aeArr, ColumnNames[aeI]);
                    }
                }
                else {
                    // It's some type of weird, exclude
                    aeDataTableX.aeRemoveColumn(ColumnNames[aeI]);
                }
            }
            // The source table is only read here; all results are in the new table.
            return aeDataTableX;

        }

    }

    #endregion

}
