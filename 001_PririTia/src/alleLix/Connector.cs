/*
 * Converts loosely typed values into strings, dates and doubles, and maps spreadsheet column
 * letters to and from numbers. It also builds report date ranges as strings. GetStartDate and
 * GetEndDate pick a fixed date, a relative keyword or a variable value, reading them through
 * GetSetting. ApplyPeriod then rewrites the end from the start, or the start from the end when
 * only the end is set, using a period count and a granularity. The parameter dictionary these read
 * comes from ParseParameters or AddParameters, which turn prefixed key/value argument strings into
 * entries holding either a string or a List<string>. ResolveVariable and
 * RemoveNonVariableParameters work on the entries whose keys carry the "ᴁ" marker.
 */
using PririTia;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ExcelDna.Integration;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using System.Net.Mail;
using System.Web;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Principal;
using System.Management;
using Microsoft.Win32;
using System.Net.Http.Headers;
using System.Security.Cryptography.Xml;
using MimeKit;
using MailKit.Net.Smtp;
using static PririTia.alleLix.Connector;
using System.Reflection.Metadata;
using System.ComponentModel.Design;
using MailKit;

using System.Diagnostics.Metrics;
using System.Dynamic;
using Newtonsoft.Json;

using System.Net.Cache;



namespace PririTia.alleLix
{
    internal partial class Connector
    {
        internal static Connector Instance;

        /// <summary>
        /// Returns null for a null input instead of throwing; otherwise returns the value's own
        /// ToString text.
        /// </summary>
        internal static string ToString(object o)
        {
            if (o == null)
            {
                return null;
            }
            else
            {
                return o.ToString();
            }
        }

        /// <summary>
        /// A boxed DateTime is returned as it is, because the exact runtime type is compared. Any
        /// other value goes through its text and DateTime.TryParse under the current culture. Null
        /// or unparsable input gives null rather than an exception.
        /// </summary>
        internal static DateTime? ToDateTime(object o)
        {
            if (o == null)
            {
                return null;
            }
            else if (o.GetType() == typeof(DateTime))
            {
                return ((DateTime?)o);
            }
            else if (DateTime.TryParse(o.ToString(), out DateTime result))
            {
                return result;
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Parses with the invariant culture and the exact pattern given. With "yyyy-MM-dd", text
        /// that carries a time part or uses other separators gives null.
        /// </summary>
        internal static DateTime? ToDateTime(string s, string format)
        {
            if (s == null) { return null; }
            else if (DateTime.TryParseExact(s, format, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
            {
                return result;
            }
            else { return null; }
        }
       
        /// <summary>
        /// Only a boxed double passes straight through, and a boxed decimal is converted. Every
        /// other type, int included, is parsed from its text under the current culture, so a failed
        /// parse gives null.
        /// </summary>
        internal static double? ToDouble(object o)
        {
            if (o == null) { return null; }
            else if (o.GetType() == typeof(double))
            {
                return ((double?)o);
            }
            else if (o.GetType()==typeof(decimal))
            {
                return System.Convert.ToDouble(o);
            }
            else if (double.TryParse(o.ToString(), out double result))
            {
                return result;
            }
            else { return null; }
        }

        /// <summary>
        /// Uses the current culture and the default float and thousands styles. Null or unparsable
        /// text gives null.
        /// </summary>
        internal static double? ToDouble(string s)
        {
            if (s == null) { return null; }
            else if (double.TryParse(s, out double result))
            {
                return result;
            }
            else { return null; }
        }

        /// <summary>
        /// NumberStyles.Any accepts currency symbols, thousands separators, parentheses and
        /// exponents, as numberFormat defines them. The same text can therefore parse differently
        /// under another NumberFormatInfo.
        /// </summary>
        internal static double? ToDouble(string s, NumberFormatInfo numberFormat)
        {
            if (s == null) { return null; }

            else if (double.TryParse(s, NumberStyles.Any, numberFormat, out double oDouble))
            {
                return oDouble;
            }
            else { return null; }
        }

        /// <summary>
        /// Zero-based form of LettersToNumber: "A" gives 0 and "AB" gives 27. Input of more than
        /// three letters gives -1.
        /// </summary>
        internal static int LettersToIndex(string letters)
        {
            return LettersToNumber(letters) - 1;
        }

        /// <summary>
        /// Reads the letters as a base-26 number with no zero digit, where 'A' is 1 and 'Z' is 26.
        /// Working from the rightmost letter, each letter is multiplied by a growing power of 26.
        /// For example, "AB" gives 1*26 + 2 = 28, and "ZZ" gives 26*26 + 26 = 702.
        /// </summary>
        internal static int LettersToNumber(string letters)
        {
            int total = 0;
            string columnName = letters.ToUpper();
            // Input longer than three letters returns 0. Three letters reach up to "ZZZ" (18278),
            // which covers Excel's last column. An empty string skips the loop and also returns 0.
            if (letters.Length > 3)
            {
                return 0;
            }

            for (int i = columnName.Length - 1; i >= 0; i--)
            {
                // After upper-casing, subtracting 64 maps 'A' (65) to 1 and 'Z' (90) to 26.
                int letterValue = (int)(columnName[i] - 64);
                total += letterValue * (int)Math.Pow(26, columnName.Length - (i + 1));
            }

            return total;
        }

        /// <summary>
        /// Zero-based inverse of LettersToIndex: 0 gives "A" and 27 gives "AB".
        /// </summary>
        internal static string IndexToLetters(int index)
        {
            return NumberToLetters(index + 1);
        }

        /// <summary>
        /// Builds the letters from the least significant digit leftwards. For 28: (28-1)%26 = 1
        /// gives 'B', and (28-2)/26 = 1 is left. Then (1-1)%26 = 0 gives 'A' with 0 left, so the
        /// result is "AB".
        /// </summary>
        internal static string NumberToLetters(int number)
        {
            string letters = string.Empty;
            decimal remaining = number;

            // A zero or negative number never enters the loop and yields an empty string.
            while (remaining > 0)
            {
                // Subtracting 1 before the modulo maps 26 to 'Z' instead of carrying into the next
                // letter. For 26: 25 gives 'Z', and (26-26)/26 ends the loop with "Z".
                decimal remainder = (remaining - 1) % 26;
                char letter = (char)(remainder + 65);

                letters = letter + letters;
                // Taking off the digit just emitted makes the division exact. The decimal
                // arithmetic therefore stays integral.
                remaining = (remaining - (remainder + 1)) / 26;
            }

            return letters;
        }
        

        /// <summary>
        /// Reports whether the text parses as a number under numberFormat with NumberStyles.Any.
        /// Text with a leading zero whose value is 1 or more is rejected as a number.
        /// </summary>
        internal static bool IsNumber(string s, NumberFormatInfo numberFormat)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            bool result = double.TryParse(s, NumberStyles.Any, numberFormat, out double oDouble);
            
            // "0123" gives false and "0.5" gives true, as does "0". When parsing fails, oDouble is
            // 0, so this check never turns a false result true.
            if (s[0] == '0' && oDouble >= 1)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Collects the three start-date settings. An empty variable setting falls back to the
        /// list-variable setting before the string overload decides.
        /// </summary>
        internal static string GetStartDate(Dictionary<string, object> parameters, string dateFormat)
        {
            var startDate = GetSetting(parameters, aeWebmasterTools.aeConstantStartDateConstant);
            var startDateRelative = GetSetting(parameters, aeWebmasterTools.aeConstantStartDateRelative);
            var startDateVariable = GetSetting(parameters, aeWebmasterTools.aeConstantStartDateVariable, dateFormat);

            if (string.IsNullOrEmpty(startDateVariable)) { startDateVariable = GetSetting(parameters, aeWebmasterTools.aeConstantStartDateVariableList, dateFormat); }

            return GetStartDate(startDate, startDateRelative, startDateVariable, dateFormat);
        }

        /// <summary>
        /// Precedence is: a non-empty constant date wins, then a relative keyword, then the
        /// variable value. When the relative value is non-empty but matches no keyword, the result
        /// is empty and the variable is not consulted.
        /// </summary>
        internal static string GetStartDate(string startDate, string startDateRelative, string startDateVariable, string dateFormat)
        {
            if (!string.IsNullOrEmpty(startDate))
            {
                return startDate;
            }
            else
            {
                if (!string.IsNullOrEmpty(startDateRelative))
                {
                    // DateTime.Today is the local date with a zero time, so each result is a whole
                    // day formatted with dateFormat.
                    var today = DateTime.Today;


                    // The day and week keywords must match exactly. The month, quarter and year
                    // keywords only need to be a prefix of the setting, so longer settings that
                    // start with them also match.
                    if (startDateRelative.Equals(aeWebmasterTools.aeConstantTodayMonth, StringComparison.Ordinal))
                    {
                        return today.ToString(dateFormat);
                    }
                    else if (startDateRelative.Equals(aeWebmasterTools.aeConstantYesterdayMonth, StringComparison.Ordinal))
                    {
                        return today.AddDays(-1).ToString(dateFormat);
                    }
                    else if (startDateRelative.Equals(aeWebmasterTools.aeConstantThisSunday, StringComparison.Ordinal))
                    {
                        // DayOfWeek numbers Sunday as 0, so this steps back to the most recent
                        // Sunday, or stays on today when today is Sunday. On a Wednesday (3) it
                        // goes back 3 days.
                        var dayOffset = 0 - (int)today.DayOfWeek;
                        return today.AddDays(dayOffset).ToString(dateFormat);
                    }
                    else if (startDateRelative.Equals(aeWebmasterTools.aeConstantThisMonday, StringComparison.Ordinal))
                    {
                        // Steps back to the Monday of the current week. On a Wednesday, 1-3 = -2.
                        // On a Sunday the offset would be +1, so 7 is taken off to give -6, which
                        // treats Sunday as the last day of a Monday-based week.
                        var dayOffset = 1 - (int)today.DayOfWeek;
                        if (dayOffset > 0) { dayOffset -= 7; }
                        return today.AddDays(dayOffset).ToString(dateFormat);
                    }
                    else if (startDateRelative.StartsWith(aeWebmasterTools.aeConstantThisMonth, StringComparison.Ordinal))
                    {
                        // Moves to day 1 of the current month: on the 15th the offset is -14.
                        var dayOffset = 1 - today.Day;
                        return today.AddDays(dayOffset).ToString(dateFormat);
                    }
                    else if (startDateRelative.StartsWith(aeWebmasterTools.aeConstantThisQuarter, StringComparison.Ordinal))
                    {
                        // Maps months 1–3, 4–6, 7–9 and 10–12 to the first day of their calendar
                        // quarter.
                        var mo = today.Month;
                        if (mo < 4)
                        {
                            return new DateTime(today.Year, 1, 1).ToString(dateFormat);
                        }
                        else if (mo < 7)
                        {
                            return new DateTime(today.Year, 4, 1).ToString(dateFormat);
                        }
                        else if (mo < 10)
                        {
                            return new DateTime(today.Year, 7, 1).ToString(dateFormat);
                        }
                        else
                        {
                            return new DateTime(today.Year, 10, 1).ToString(dateFormat);
                        }
                    }
                    else if (startDateRelative.StartsWith(aeWebmasterTools.aeConstantThisYear, StringComparison.Ordinal))
                    {
                        return new DateTime(today.Year, 1, 1).ToString(dateFormat);
                    }
                    else if (startDateRelative.Equals(aeWebmasterTools.aeConstantLastWeekSunday, StringComparison.Ordinal))
                    {
                        // The same Sunday as above, moved one more week back.
                        var dayOffset = 0 - (int)today.DayOfWeek;
                        return today.AddDays(dayOffset - 7).ToString(dateFormat);
                    }
                    else if (startDateRelative.Equals(aeWebmasterTools.aeConstantLastWeekMonday, StringComparison.Ordinal))
                    {
                        // The current week's Monday, found as above, moved one more week back.
                        var dayOffset = 1 - (int)today.DayOfWeek;
                        if (dayOffset > 0) { dayOffset -= 7; }
                        return today.AddDays(dayOffset - 7).ToString(dateFormat);
                    }
                    else if (startDateRelative.Equals(aeWebmasterTools.aeConstantLastMonth, StringComparison.Ordinal))
                    {
                        // Goes to the first of this month first and then back one month. Starting
                        // from day 1 keeps AddMonths from clamping a day, such as the 31st, into a
                        // shorter month.
                        var dayOffset = 1 - today.Day;
                        return today.AddDays(dayOffset).AddMonths(-1).ToString(dateFormat);
                    }
                    else if (startDateRelative.StartsWith(aeWebmasterTools.aeConstantLastQuarter, StringComparison.Ordinal))
                    {
                        // Starts the quarter before today's. January to March rolls back to 1
                        // October of the previous year.
                        var mo = today.Month;
                        if (mo < 4)
                        {
                            return new DateTime(today.Year - 1, 10, 1).ToString(dateFormat);
                        }
                        else if (mo < 7)
                        {
                            return new DateTime(today.Year, 1, 1).ToString(dateFormat);
                        }
                        else if (mo < 10)
                        {
                            return new DateTime(today.Year, 4, 1).ToString(dateFormat);
                        }
                        else
                        {
                            return new DateTime(today.Year, 7, 1).ToString(dateFormat);
                        }
                    }
                    else if (startDateRelative.StartsWith(aeWebmasterTools.aeConstantLastYear, StringComparison.Ordinal))
                    {
                        return new DateTime(today.Year - 1, 1, 1).ToString(dateFormat);
                    }
                }
                else if (!string.IsNullOrEmpty(startDateVariable))
                {
                    return startDateVariable;
                }
            }

            // Reached when every input is empty, or when the relative keyword is not recognised.
            return string.Empty;
        }

        /// <summary>
        /// Collects the three end-date settings. An empty variable setting falls back to the
        /// list-variable setting.
        /// </summary>
        internal static string GetEndDate(Dictionary<string, object> parameters, string dateFormat)
        {
            var endDate = GetSetting(parameters, aeWebmasterTools.aeConstantEndDateConstant);
            var endDateRelative = GetSetting(parameters, aeWebmasterTools.aeConstantEndDateRelative);
            var endDateVariable = GetSetting(parameters, aeWebmasterTools.aeConstantEndDateVariable, dateFormat);
            if (string.IsNullOrEmpty(endDateVariable)) { endDateVariable = GetSetting(parameters, aeWebmasterTools.aeConstantEndDateVariableList, dateFormat); }

            return GetEndDate(endDate, endDateRelative, endDateVariable, dateFormat);
        }

        /// <summary>
        /// Mirrors GetStartDate: a constant end date wins, then a relative keyword, then the
        /// variable value. An unrecognised keyword gives an empty string.
        /// </summary>
        internal static string GetEndDate(string endDate, string endDateRelative, string endDateVariable, string dateFormat)
        {
            if (!string.IsNullOrEmpty(endDate))
            {
                return endDate;
            }
            else
            {
                if (!string.IsNullOrEmpty(endDateRelative))
                {
                    var today = DateTime.Today;


                    if (endDateRelative.Equals(aeWebmasterTools.aeConstantTodayMonth, StringComparison.Ordinal))
                    {
                        return today.ToString(dateFormat);
                    }
                    else if (endDateRelative.Equals(aeWebmasterTools.aeConstantYesterdayMonth, StringComparison.Ordinal))
                    {
                        return today.AddDays(-1).ToString(dateFormat);
                    }
                    else if (endDateRelative.Equals(aeWebmasterTools.aeConstantThisSunday, StringComparison.Ordinal))
                    {
                        // Moves forward to the Saturday that closes a Sunday-based week: a
                        // Wednesday adds 3 and a Saturday adds 0. DayOfWeek never exceeds 6, so
                        // the offset is never negative here.
                        var dayOffset = 6 - (int)today.DayOfWeek;
                        if (dayOffset < 0) { dayOffset += 7; }
                        return today.AddDays(dayOffset).ToString(dateFormat);
                    }
                    else if (endDateRelative.Equals(aeWebmasterTools.aeConstantThisMonday, StringComparison.Ordinal))
                    {
                        // Moves forward to the Sunday that closes a Monday-based week. On a
                        // Wednesday the offset is -3+7 = 4, and on a Sunday it is 0, which is
                        // today.
                        var dayOffset = 0 - (int)today.DayOfWeek;
                        if (dayOffset < 0) { dayOffset += 7; }
                        return today.AddDays(dayOffset).ToString(dateFormat);
                    }
                    else if (endDateRelative.StartsWith(aeWebmasterTools.aeConstantThisMonth, StringComparison.Ordinal))
                    {
                        // Taking the first of the month, adding a month and stepping back a day
                        // lands on the last day of the current month whatever its length, for
                        // example the 29th of February in a leap year.
                        return new DateTime(today.Year, today.Month, 1).AddMonths(1).AddDays(-1).ToString(dateFormat);
                    }
                    else if (endDateRelative.StartsWith(aeWebmasterTools.aeConstantThisQuarter, StringComparison.Ordinal))
                    {
                        // Quarter ends are fixed calendar days: 31 March, 30 June, 30 September
                        // and 31 December.
                        var mo = today.Month;
                        if (mo < 4)
                        {
                            return new DateTime(today.Year, 3, 31).ToString(dateFormat);
                        }
                        else if (mo < 7)
                        {
                            return new DateTime(today.Year, 6, 30).ToString(dateFormat);
                        }
                        else if (mo < 10)
                        {
                            return new DateTime(today.Year, 9, 30).ToString(dateFormat);
                        }
                        else
                        {
                            return new DateTime(today.Year, 12, 31).ToString(dateFormat);
                        }
                    }
                    else if (endDateRelative.StartsWith(aeWebmasterTools.aeConstantThisYear, StringComparison.Ordinal))
                    {
                        return new DateTime(today.Year, 12, 31).ToString(dateFormat);
                    }
                    else if (endDateRelative.Equals(aeWebmasterTools.aeConstantLastWeekSunday, StringComparison.Ordinal))
                    {
                        // Steps back to the Saturday before the current Sunday-based week. A
                        // Wednesday goes back 3+1 = 4 days, and a Sunday goes back 1 day.
                        var dayOffset = (int)today.DayOfWeek - 0;
                        dayOffset++;
                        return today.AddDays(-dayOffset).ToString(dateFormat);
                    }
                    else if (endDateRelative.Equals(aeWebmasterTools.aeConstantLastWeekMonday, StringComparison.Ordinal))
                    {
                        // Steps back to the Sunday that closed the previous Monday-based week: a
                        // Wednesday goes back 3 days. On a Sunday it goes back 7, because today
                        // itself ends the current week.
                        var dayOffset = (int)today.DayOfWeek - 0;
                        if (dayOffset == 0) { dayOffset = 7; }
                        return today.AddDays(-dayOffset).ToString(dateFormat);
                    }
                    else if (endDateRelative.Equals(aeWebmasterTools.aeConstantLastMonth, StringComparison.Ordinal))
                    {
                        // The day before the first of this month is the last day of the previous
                        // month.
                        return new DateTime(today.Year, today.Month, 1).AddDays(-1).ToString(dateFormat);
                    }
                    else if (endDateRelative.StartsWith(aeWebmasterTools.aeConstantLastQuarter, StringComparison.Ordinal))
                    {
                        // Ends the quarter before today's. January to March gives 31 December of
                        // the previous year.
                        var mo = today.Month;
                        if (mo < 4)
                        {
                            return new DateTime(today.Year - 1, 12, 31).ToString(dateFormat);
                        }
                        else if (mo < 7)
                        {
                            return new DateTime(today.Year, 3, 31).ToString(dateFormat);
                        }
                        else if (mo < 10)
                        {
                            return new DateTime(today.Year, 6, 30).ToString(dateFormat);
                        }
                        else
                        {
                            return new DateTime(today.Year, 9, 30).ToString(dateFormat);
                        }
                    }
                    else if (endDateRelative.StartsWith(aeWebmasterTools.aeConstantLastYear, StringComparison.Ordinal))
                    {
                        return new DateTime(today.Year - 1, 12, 31).ToString(dateFormat);
                    }
                }
                else if (!string.IsNullOrEmpty(endDateVariable))
                {
                    return endDateVariable;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the period and granularity settings and delegates to the string overload, which
        /// updates the caller's dates through the ref parameters.
        /// </summary>
        internal static void ApplyPeriod(Dictionary<string, object> parameters, ref string startDate, ref string endDate, string dateFormat)
        {
            var period = GetSetting(parameters, aeWebmasterTools.aeConstantPeriod);
            var granularity = GetSetting(parameters, aeWebmasterTools.aeConstantGranularity);

            ApplyPeriod(period, granularity, ref startDate, ref endDate, dateFormat);
        }

        /// <summary>
        /// Turns a period count and a granularity ("Day", "Week", "Month", "Quarter" or "Year")
        /// into the missing side of a date range. The dates are strings in dateFormat. Any other
        /// granularity, or a period that is not an integer, leaves both dates unchanged.
        /// </summary>
        internal static void ApplyPeriod(string period, string granularity, ref string startDate, ref string endDate, string dateFormat)
        {
            // Falls back to the ISO day format when the caller gives none.
            if (string.IsNullOrEmpty(dateFormat))
            {
                dateFormat = "yyyy-MM-dd";
            }

            // Substring and the DateTime constructor can throw, for example on month 00, on a date
            // part that is not a number, or on a null date string. The empty catch then ends the
            // method. Each branch assigns its result only at the end, so both refs keep the values
            // they had on entry.
            try
            {
                // Date parts are read by their position in the format, so the format must contain
                // all three tokens. Otherwise the method does nothing.
                if (dateFormat.Contains("yyyy") && dateFormat.Contains("MM") && dateFormat.Contains("dd"))
                {
                    // A non-empty date must be exactly as long as the format, because the parts
                    // are read at fixed offsets. With "dd.MM.yyyy", for example, the day is read
                    // at offset 0, the month at 3 and the year at 6.
                    if (startDate.Length == 0 || dateFormat.Length == startDate.Length)
                    {
                        if (endDate.Length == 0 || dateFormat.Length == endDate.Length)
                        {
                            int periodCount = 0;
                            int year = 0;
                            int month = 0;
                            int day = 0;

                            int yearIndex = dateFormat.IndexOf("yyyy");
                            int monthIndex = dateFormat.IndexOf("MM");
                            int dayIndex = dateFormat.IndexOf("dd");

                            // Zero and negative counts are accepted and run through the same
                            // arithmetic. A "Day" period of 0, for example, puts the end one day
                            // before the start.
                            if (int.TryParse(period, out periodCount))
                            {
                                // When both dates are set, the start takes priority and the end is
                                // overwritten.
                                if (!string.IsNullOrEmpty(startDate))
                                {
                                    int.TryParse(startDate.Substring(yearIndex, 4), out year);
                                    int.TryParse(startDate.Substring(monthIndex, 2), out month);
                                    int.TryParse(startDate.Substring(dayIndex, 2), out day);

                                    var date = new DateTime(year, month, day);

                                    if (granularity == "Day")
                                    {
                                        // The count is inclusive of the start day: starting on the
                                        // 10th with a period of 7 ends on the 16th.
                                        endDate = date.AddDays(periodCount - 1).ToString(dateFormat);
                                    }
                                    else if (granularity == "Week")
                                    {
                                        // Whole weeks, inclusive: a period of 2 ends 13 days after
                                        // the start.
                                        endDate = date.AddDays((periodCount * 7) - 1).ToString(dateFormat);
                                    }
                                    else if (granularity == "Month")
                                    {
                                        // Starting on the 15th with a period of 1 ends on the 14th
                                        // of the next month. From 31 January, AddMonths clamps to
                                        // the end of February before one day is taken off.
                                        endDate = date.AddMonths(periodCount).AddDays(-1).ToString(dateFormat);
                                    }
                                    else if (granularity == "Quarter")
                                    {
                                        // For quarters, the end snaps to a calendar quarter end,
                                        // while the start keeps its own day.
                                        int currentYear = date.Year;
                                        int currentMonth = date.Month;
                                        int currentQuarter = 0;

                                        if (currentMonth < 4)
                                        {
                                            currentQuarter = 1;
                                        }
                                        else if (currentMonth < 7)
                                        {
                                            currentQuarter = 2;
                                        }
                                        else if (currentMonth < 10)
                                        {
                                            currentQuarter = 3;
                                        }
                                        else
                                        {
                                            currentQuarter = 4;
                                        }

                                        // Advances periodCount-1 quarters, wrapping Q4 into Q1 of
                                        // the next year. A May start (Q2) with a period of 3 ends
                                        // on 31 December. A period of 1 or less ends the start's
                                        // own quarter.
                                        for (int i = 2; i <= periodCount; i++)
                                        {
                                            currentQuarter++;
                                            if (currentQuarter > 4)
                                            {
                                                currentQuarter = 1;
                                                currentYear++;
                                            }
                                        }

                                        if (currentQuarter == 1)
                                        {
                                            endDate = new DateTime(currentYear, 3, 31).ToString(dateFormat);
                                        }
                                        else if (currentQuarter == 2)
                                        {
                                            endDate = new DateTime(currentYear, 6, 30).ToString(dateFormat);
                                        }
                                        else if (currentQuarter == 3)
                                        {
                                            endDate = new DateTime(currentYear, 9, 30).ToString(dateFormat);
                                        }
                                        else
                                        {
                                            endDate = new DateTime(currentYear, 12, 31).ToString(dateFormat);
                                        }
                                    }
                                    else if (granularity == "Year")
                                    {
                                        // Starting on 1 March with a period of 1 ends on the last
                                        // day of the following February, which is the 28th or
                                        // 29th.
                                        endDate = date.AddYears(periodCount).AddDays(-1).ToString(dateFormat);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(endDate))
                                {
                                    int.TryParse(endDate.Substring(yearIndex, 4), out year);
                                    int.TryParse(endDate.Substring(monthIndex, 2), out month);
                                    int.TryParse(endDate.Substring(dayIndex, 2), out day);

                                    var date = new DateTime(year, month, day);

                                    if (granularity == "Day")
                                    {
                                        // An end on the 16th with a period of 7 gives a start on
                                        // the 10th.
                                        startDate = date.AddDays(-(periodCount - 1)).ToString(dateFormat);
                                    }
                                    else if (granularity == "Week")
                                    {
                                        // A period of 2 weeks gives a start 13 days before the
                                        // end.
                                        startDate = date.AddDays(-(periodCount * 7) + 1).ToString(dateFormat);
                                    }
                                    else if (granularity == "Month")
                                    {
                                        // Adding a day before going back in months makes this the
                                        // inverse of the forward case. An end on 14 February
                                        // becomes 15 February and then a start on 15 January. An
                                        // end on 31 March gives 1 March for a period of 1, which
                                        // is the whole month.
                                        startDate = date.AddDays(1).AddMonths(-periodCount).ToString(dateFormat);
                                    }
                                    else if (granularity == "Quarter")
                                    {
                                        // For quarters, the start snaps to a calendar quarter
                                        // start, while the end keeps its own day.
                                        int currentYear = date.Year;
                                        int currentMonth = date.Month;
                                        int currentQuarter = 0;

                                        if (currentMonth < 4)
                                        {
                                            currentQuarter = 1;
                                        }
                                        else if (currentMonth < 7)
                                        {
                                            currentQuarter = 2;
                                        }
                                        else if (currentMonth < 10)
                                        {
                                            currentQuarter = 3;
                                        }
                                        else
                                        {
                                            currentQuarter = 4;
                                        }

                                        // Steps back periodCount-1 quarters, wrapping Q1 into Q4
                                        // of the previous year. An end in May (Q2) with a period
                                        // of 3 starts on 1 October of the previous year.
                                        for (int i = 2; i <= periodCount; i++)
                                        {
                                            currentQuarter--;
                                            if (currentQuarter < 1)
                                            {
                                                currentQuarter = 4;
                                                currentYear--;
                                            }
                                        }

                                        if (currentQuarter == 1)
                                        {
                                            startDate = new DateTime(currentYear, 1, 1).ToString(dateFormat);
                                        }
                                        else if (currentQuarter == 2)
                                        {
                                            startDate = new DateTime(currentYear, 4, 1).ToString(dateFormat);
                                        }
                                        else if (currentQuarter == 3)
                                        {
                                            startDate = new DateTime(currentYear, 7, 1).ToString(dateFormat);
                                        }
                                        else
                                        {
                                            startDate = new DateTime(currentYear, 10, 1).ToString(dateFormat);
                                        }
                                    }
                                    else if (granularity == "Year")
                                    {
                                        // An end on the last day of February moves to 1 March, so
                                        // a period of 1 starts on 1 March a year earlier.
                                        startDate = date.AddDays(1).AddYears(-periodCount).ToString(dateFormat);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works like the format-aware overload but always uses "yyyy-MM-dd". When previousYear is
        /// set, it first moves both dates back one year and then applies the period to the shifted
        /// dates.
        /// </summary>
        internal static void ApplyPeriod(ref string startDate, ref string endDate, bool previousYear, string period, string granularity)
        {
            string dateFormat = "yyyy-MM-dd";

            var periodCount = 0;
            var year = 0;
            var month = 0;
            var day = 0;

            int yearIndex = dateFormat.IndexOf("yyyy");
            int monthIndex = dateFormat.IndexOf("MM");
            int dayIndex = dateFormat.IndexOf("dd");

            // An exception is caught silently. A start already shifted by a year stays shifted
            // even when a later step fails on the end date.
            try
            {
                // The format here always holds all three tokens, so only the lengths need checking
                // before reading the parts at fixed offsets.
                if (startDate.Length == 0 || dateFormat.Length == startDate.Length)
                {
                    if (endDate.Length == 0 || dateFormat.Length == endDate.Length)
                    {
                        if (!string.IsNullOrEmpty(startDate))
                        {
                            int.TryParse(startDate.Substring(yearIndex, 4), out year);
                            int.TryParse(startDate.Substring(monthIndex, 2), out month);
                            int.TryParse(startDate.Substring(dayIndex, 2), out day);

                            // A malformed date throws here even when previousYear is false.
                            // Without previousYear, the parse only validates and never rewrites
                            // the date.
                            var date = new DateTime(year, month, day);

                            if (previousYear)
                            {
                                // AddYears moves 29 February to 28 February of the previous year.
                                date = date.AddYears(-1);

                                startDate = date.ToString(dateFormat);
                            }
                        }

                        if (!string.IsNullOrEmpty(endDate))
                        {
                            int.TryParse(endDate.Substring(yearIndex, 4), out year);
                            int.TryParse(endDate.Substring(monthIndex, 2), out month);
                            int.TryParse(endDate.Substring(dayIndex, 2), out day);

                            var date = new DateTime(year, month, day);

                            if (previousYear)
                            {
                                date = date.AddYears(-1);

                                endDate = date.ToString(dateFormat);
                            }
                        }

                        periodCount = 0;
                        // A period that is not an integer ends the method here, keeping the year
                        // shift but skipping any period arithmetic.
                        if (!int.TryParse(period, out periodCount))
                        {
                            return;
                        }

                        // The start, shifted if previousYear was set, takes priority again. The
                        // end shifted above is overwritten whenever the granularity is recognised.
                        if (!string.IsNullOrEmpty(startDate))
                        {
                            int.TryParse(startDate.Substring(yearIndex, 4), out year);
                            int.TryParse(startDate.Substring(monthIndex, 2), out month);
                            int.TryParse(startDate.Substring(dayIndex, 2), out day);

                            // The day, week, month, quarter and year arithmetic from here on is
                            // the same as in the format-aware overload, fixed to the ISO format.
                            var date = new DateTime(year, month, day);

                            if (granularity == "Day")
                            {
                                endDate = date.AddDays(periodCount - 1).ToString(dateFormat);
                            }
                            else if (granularity == "Week")
                            {
                                endDate = date.AddDays((periodCount * 7) - 1).ToString(dateFormat);
                            }
                            else if (granularity == "Month")
                            {
                                endDate = date.AddMonths(periodCount).AddDays(-1).ToString(dateFormat);
                            }
                            else if (granularity == "Quarter")
                            {
                                int currentYear = date.Year;
                                int currentMonth = date.Month;
                                int currentQuarter = 0;

                                if (currentMonth < 4)
                                {
                                    currentQuarter = 1;
                                }
                                else if (currentMonth < 7)
                                {
                                    currentQuarter = 2;
                                }
                                else if (currentMonth < 10)
                                {
                                    currentQuarter = 3;
                                }
                                else
                                {
                                    currentQuarter = 4;
                                }

                                for (int i = 2; i <= periodCount; i++)
                                {
                                    currentQuarter++;
                                    if (currentQuarter > 4)
                                    {
                                        currentQuarter = 1;
                                        currentYear++;
                                    }
                                }

                                if (currentQuarter == 1)
                                {
                                    endDate = new DateTime(currentYear, 3, 31).ToString(dateFormat);
                                }
                                else if (currentQuarter == 2)
                                {
                                    endDate = new DateTime(currentYear, 6, 30).ToString(dateFormat);
                                }
                                else if (currentQuarter == 3)
                                {
                                    endDate = new DateTime(currentYear, 9, 30).ToString(dateFormat);
                                }
                                else
                                {
                                    endDate = new DateTime(currentYear, 12, 31).ToString(dateFormat);
                                }
                            }
                            else if (granularity == "Year")
                            {
                                endDate = date.AddYears(periodCount).AddDays(-1).ToString(dateFormat);
                            }
                        }
                        else if (!string.IsNullOrEmpty(endDate))
                        {
                            int.TryParse(endDate.Substring(yearIndex, 4), out year);
                            int.TryParse(endDate.Substring(monthIndex, 2), out month);
                            int.TryParse(endDate.Substring(dayIndex, 2), out day);

                            var date = new DateTime(year, month, day);

                            if (granularity == "Day")
                            {
                                startDate = date.AddDays(-(periodCount - 1)).ToString(dateFormat);
                            }
                            else if (granularity == "Week")
                            {
                                startDate = date.AddDays(-(periodCount * 7) + 1).ToString(dateFormat);
                            }
                            else if (granularity == "Month")
                            {
                                startDate = date.AddDays(1).AddMonths(-periodCount).ToString(dateFormat);
                            }
                            else if (granularity == "Quarter")
                            {
                                int currentYear = date.Year;
                                int currentMonth = date.Month;
                                int currentQuarter = 0;

                                if (currentMonth < 4)
                                {
                                    currentQuarter = 1;
                                }
                                else if (currentMonth < 7)
                                {
                                    currentQuarter = 2;
                                }
                                else if (currentMonth < 10)
                                {
                                    currentQuarter = 3;
                                }
                                else
                                {
                                    currentQuarter = 4;
                                }

                                for (int i = 2; i <= periodCount; i++)
                                {
                                    currentQuarter--;
                                    if (currentQuarter < 1)
                                    {
                                        currentQuarter = 4;
                                        currentYear--;
                                    }
                                }

                                if (currentQuarter == 1)
                                {
                                    startDate = new DateTime(currentYear, 1, 1).ToString(dateFormat);
                                }
                                else if (currentQuarter == 2)
                                {
                                    startDate = new DateTime(currentYear, 4, 1).ToString(dateFormat);
                                }
                                else if (currentQuarter == 3)
                                {
                                    startDate = new DateTime(currentYear, 7, 1).ToString(dateFormat);
                                }
                                else
                                {
                                    startDate = new DateTime(currentYear, 10, 1).ToString(dateFormat);
                                }
                            }
                            else if (granularity == "Year")
                            {
                                startDate = date.AddDays(1).AddYears(-periodCount).ToString(dateFormat);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a dictionary from the arguments that start with the parameter prefix. Other
        /// arguments are skipped. A key seen once maps to its string, and a repeated key maps to a
        /// List&lt;string&gt; of its values in argument order.
        /// </summary>
        internal static Dictionary<string, object> ParseParameters(List<string> arguments)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            foreach (var p in arguments)
            {
                if (p.StartsWith(raldaDex.Constant.Ver4ParameterSeparator))
                {
                    string keyValue = p.Substring(raldaDex.Constant.Ver4ParameterSeparator.Length);
                    // The text splits at the first key/value separator, so a value may itself
                    // contain separators. An argument that has the prefix but no separator makes
                    // IndexOf return -1, and Substring then throws ArgumentOutOfRangeException to
                    // the caller.
                    string key = keyValue.Substring(0, keyValue.IndexOf(raldaDex.Constant.Ver4KeyValueSeparator));
                    string value = keyValue.Substring(keyValue.IndexOf(raldaDex.Constant.Ver4KeyValueSeparator) + 1);

                    if (parameters.ContainsKey(key))
                    {
                        var existing = parameters[key];

                        // On a second occurrence, a string value is replaced by a two-item list.
                        // Keys k=x and then k=y leave k mapped to [x, y].
                        if (existing.GetType() == typeof(string))
                        {
                            List<string> values = new List<string>();
                            values.Add((string)existing);
                            values.Add(value);
                            parameters.Remove(key);
                            parameters.Add(key, values);
                        }
                        else if (existing.GetType() == typeof(List<string>))
                        {
                            // Each further occurrence builds a new list rather than adding to the
                            // stored one, so a list obtained from an earlier lookup is not
                            // changed.
                            List<string> values = new List<string>((List<string>)existing);
                            values.Add(value);
                            parameters.Remove(key);
                            parameters.Add(key, values);
                        }
                    }
                    else
                    {
                        // The first occurrence stays a plain string, so readers must handle both
                        // the string and the List<string> shapes.
                        parameters.Add(key, value);
                    }
                }
            }

            return parameters;
        }

        /// <summary>
        /// Keeps only the entries whose keys start with the "ᴁ" marker, which are the keys
        /// ResolveVariable matches against. A null dictionary is ignored.
        /// </summary>
        internal static void RemoveNonVariableParameters(Dictionary<string, object> parameters)
        {
            if (parameters != null)
            {
                // Keys are collected first and removed in a second pass, because removing from a
                // Dictionary while enumerating its Keys throws InvalidOperationException.
                List<string> keysToRemove = new List<string>();

                foreach (string key in parameters.Keys)
                {
                    if (!key.StartsWith("ᴁ")) { keysToRemove.Add(key); }
                }

                foreach (string key in keysToRemove)
                {
                    parameters.Remove(key);
                }
            }
        }

        /// <summary>
        /// Replaces text of the form [name] with the value stored under the "ᴁ"-prefixed key of the
        /// same name. Any other text, or a bracketed name with no matching key, is returned
        /// unchanged, brackets included.
        /// </summary>
        internal static string ResolveVariable(Dictionary<string, object> parameters, string p)
        {
            if (!string.IsNullOrEmpty(p) && p.StartsWith(char.ToString(raldaDex.Constant.Character.SquareBracketLeft)) && p.EndsWith(char.ToString(raldaDex.Constant.Character.SquareBracketRight)))
            {
                foreach (string p2 in parameters.Keys)
                {
                    if (!string.IsNullOrEmpty(p2) && p2.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        // The marker is one character, so dropping it and wrapping the rest in
                        // literal brackets turns key "ᴁRegion" into "[Region]". The == comparison
                        // is ordinal and case-sensitive.
                        string key = "[" + p2.Substring(1) + "]";

                        if (p == key)
                        {
                            var existing = parameters[p2];

                            if (existing.GetType() == typeof(List<string>))
                            {
                                var values = (List<string>)existing;

                                // A repeated parameter resolves to its first value, so [Region]
                                // over [North, South] gives "North". An empty list gives null.
                                if (values.Count > 0) { return values[0]; } else { return null; }
                            }
                            else if (existing.GetType() == typeof(string))
                            {
                                return (string)existing;
                            }
                            else
                            {
                                // A value of any other type, for example one placed in the
                                // dictionary by other code, resolves to its ToString text.
                                return existing.ToString();
                            }
                        }
                    }
                }
            }

            return p;
        }

        /// <summary>
        /// Applies ParseParameters' splitting and duplicate handling to a dictionary the caller
        /// already holds, merging new values into the existing keys. When a repeated key currently
        /// holds a value that is neither a string nor a List&lt;string&gt;, the argument is dropped
        /// and that value stays as it is.
        /// </summary>
        internal static void AddParameters(Dictionary<string, object> parameters, List<string> arguments)
        {
            foreach (var p in arguments)
            {
                if (p.StartsWith(raldaDex.Constant.Ver4ParameterSeparator))
                {
                    string keyValue = p.Substring(raldaDex.Constant.Ver4ParameterSeparator.Length);
                    string key = keyValue.Substring(0, keyValue.IndexOf(raldaDex.Constant.Ver4KeyValueSeparator));
                    string value = keyValue.Substring(keyValue.IndexOf(raldaDex.Constant.Ver4KeyValueSeparator) + 1);

                    if (parameters.ContainsKey(key))
                    {
                        var existing = parameters[key];

                        if (existing.GetType() == typeof(string))
                        {
                            List<string> values = new List<string>();
                            values.Add((string)existing);
                            values.Add(value);
                            parameters.Remove(key);
                            parameters.Add(key, values);
                        }
                        else if (existing.GetType() == typeof(List<string>))
                        {
                            List<string> values = new List<string>((List<string>)existing);
                            values.Add(value);
                            parameters.Remove(key);
                            parameters.Add(key, values);
                        }
                    }
                    else
                    {
                        parameters.Add(key, value);
                    }
                }
            }
        }
    }
}
