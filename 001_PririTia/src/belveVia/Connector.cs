/*
 * Static helpers turn loosely typed values into text, numbers, dates and integers, map spreadsheet
 * column letters to numbers and back, and work out the start and end date strings of a date
 * filter. The dictionary-based overloads pull entries by key through ConvertToString and then call
 * the matching string-based overloads, so the key names and the value types accepted are fixed in
 * those readers. Start dates come from EvaluateDateString and end dates from EvaluateDateString2;
 * each picks an absolute value first, then a named relative period measured from the local current
 * date, then a widget value. The EvaluateViewBy overloads take a count and a unit (Days, Weeks,
 * Months, Quarters or Years) and, through ref strings, rewrite the end from the start, or the
 * start from the end when no start is given. The methods keep no state between calls, and none of
 * them reads or writes the class fields.
 */
using System;
using System.Collections.Generic;

namespace PririTia.belveVia
{
    internal partial class Connector
    {
        private bool initialized;

        #region Exposed Fields
        internal static Connector Default;
        internal string Identifier;
        #endregion Exposed Fields


        /// <summary>
        /// Returns null for null input, unlike the ConvertToString helpers below, which give an
        /// empty string for a missing or null entry.
        /// </summary>
        internal static string ToString( object o )
        {
            if ( o == null )
            {
                return null;
            }

            return o.ToString( );
        }

        /// <summary>
        /// Parse a string interpreted from worksheet and return a DateTime object
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        internal static DateTime? ToDateTime( object o )
        {
            if ( o == null )
            {
                return null;
            }

            // Only an exact DateTime is returned as is; everything else goes through its ToString
            // text and DateTime.TryParse under the current culture, so text that fails to parse
            // gives null rather than an exception.
            if ( o.GetType( ) == typeof( DateTime ) )
            {
                return (DateTime?)o;
            }

            if ( DateTime.TryParse( o.ToString( ), out var dt ) )
            {
                return dt;
            }

            return null;

        }

        /// <summary>
        /// Strict counterpart: s must match format exactly under the invariant culture, with
        /// DateTimeStyles.None allowing no surrounding whitespace; null or any mismatch gives null.
        /// </summary>
        internal static DateTime? ToDateTime( string s , string format )
        {
            if ( s == null )
            {
                return null;
            }

            if ( DateTime.TryParseExact( s, format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var dt ) )
            {
                return dt;
            }

            return null;

        }

        internal static double? ToDouble( object o )
        {
            if ( o == null )
            {
                return null;
            }

            // A boxed double is returned as is and a decimal is converted numerically; other
            // types, such as int or float, are parsed from their ToString text under the current
            // culture, which still succeeds for plain numbers.
            if ( o.GetType( ) == typeof( double ) )
            {
                return (double?)o;
            }

            if ( o.GetType( ) == typeof( decimal ) )
            {
                return Convert.ToDouble( o );
            }

            double d;
            if ( double.TryParse( o.ToString( ), out d ) )
            {
                return d;
            }

            return null;
        }

        /// <summary>
        /// Parses with the current culture's default number style, so the decimal and group
        /// separators depend on the thread culture; the overload taking NumberFormatInfo fixes
        /// them.
        /// </summary>
        internal static double? ToDouble( string s )
        {
            if ( s == null )
            {
                return null;
            }

            if ( double.TryParse( s, out var d ) )
            {
                return d;
            }

            return null;
        }

        /// <summary>
        /// NumberStyles.Any accepts leading and trailing signs, whitespace, parentheses, group
        /// separators, an exponent and the currency symbol as defined by numberFormat.
        /// </summary>
        internal static double? ToDouble( string s, System.Globalization.NumberFormatInfo numberFormat )
        {
            if ( s == null )
            {
                return null;
            }

            if ( double.TryParse( s, System.Globalization.NumberStyles.Any, numberFormat, out var d ) )
            {
                return d;
            }

            return null;
        }

        /// <summary>
        /// Turns column letters into a zero-based index: "A" gives 0 and "AB" gives 27, because
        /// Evaluate returns 28 for it.
        /// </summary>
        internal static int LetterToIndex( string x )
        {
            int v = ((int)Connector.Evaluate( x ));
            return v - 1;
        }

        /// <summary>
        /// Reads column letters as a base-26 number where A is 1 and Z is 26, with no zero digit,
        /// so the result is one-based.
        /// </summary>
        internal static int Evaluate( string x )
        {
            int retVal = 0;
            string col = x.ToUpper( );
            // Inputs longer than three letters return 0, so LetterToIndex gives -1 for them.
            if ( x.Length > 3 ) return 0;
            for ( int iChar = col.Length - 1; iChar >= 0; iChar-- )
            {
                // Subtracting 64 maps the uppercase letters A..Z to 1..26, and each position is
                // weighted by a power of 26 counted from the right. For "AB", B contributes 2 × 1
                // and A contributes 1 × 26, giving 28.
                int colPiece = col[iChar] - 64;
                retVal = retVal + ((int)(colPiece * Math.Pow( 26, (col.Length - (iChar + 1)) )));
            }
            return retVal;
        }

        /// <summary>
        /// Inverse of LetterToIndex: a zero-based index becomes column letters, so 0 gives "A" and
        /// 27 gives "AB".
        /// </summary>
        internal static string IndexToLetters( int x )
        {
            return ConvertToColumnName( x + 1 );
        }

        /// <summary>
        /// Builds the letters from the right, one bijective base-26 digit per pass; a number of 0
        /// or below skips the loop and returns an empty string.
        /// </summary>
        internal static string ConvertToColumnName( int number )
        {
            string name = string.Empty;
            decimal index = number;
            while ( index > 0 )
            {
                // Subtracting 1 before the remainder makes 26 map to 'Z' instead of a zero digit.
                // For 28, tmp is 1, giving 'B', and index becomes (28 - 2) / 26 = 1; next tmp is
                // 0, giving 'A', and index becomes 0, so the result is "AB".
                decimal tmp = (index - 1) % 26;
                Char c = (char)(tmp + 65);
                name = c + name;
                index = (index - (tmp + 1)) / 26;
            }
            return name;
        }

        /// <summary>
        /// Null or empty text is never a number.
        /// </summary>
        internal static bool IsNumber( string s, System.Globalization.NumberFormatInfo numberFormat )
        {
            if ( string.IsNullOrEmpty( s ) )
            {
                return false;
            }

            bool b = double.TryParse( s, System.Globalization.NumberStyles.Any, numberFormat, out var d );
            // Text that starts with '0' but parses to 1 or more is rejected, so "007" gives false
            // while "0", "0.5" and "10" follow the parse result. When the parse fails, d is 0,
            // this test is skipped and the false parse result is returned.
            if ( s[0] == '0' && d >= 1 )
            {
                return false;
            }

            return b;
        }

        /// <summary>
        /// Start side of a date filter: reads the absolute "Start" text, the "StartRelative" period
        /// label and the widget value (a DateTime entry is formatted with dateFormat), falling back
        /// to "StartWidgetControl" when "StartWidget" is missing or empty, then resolves them with
        /// the string overload.
        /// </summary>
        internal static string EvaluateDateString( Dictionary<string, object> args, string dateFormat )
        {
            string absolute = Connector.ConvertToString( args, "Start" );
            string relative = Connector.ConvertToString( args, "StartRelative" );
            string value = Connector.ConvertToString( args, "StartWidget", dateFormat );
            if ( string.IsNullOrEmpty( value ) )
            {
                value = Connector.ConvertToString( args, "StartWidgetControl", dateFormat );
            }

            return EvaluateDateString( absolute, relative, value, dateFormat );
        }

        /// <summary>
        /// Precedence is absolute text, then a relative label, then the widget value. A non-empty
        /// relative label that matches none of the cases below gives an empty string even when
        /// value is set, because value is only consulted when relative is empty. Labels are
        /// compared ordinally and so are case-sensitive; the ones tested with StartsWith also match
        /// any text after the prefix.
        /// </summary>
        internal static string EvaluateDateString( string absolute, string relative, string value, string dateFormat )
        {
            // An absolute value is returned untouched, without any check against dateFormat.
            if ( !string.IsNullOrEmpty( absolute ) )
            {
                return absolute;
            }

            if ( !string.IsNullOrEmpty( relative ) )
            {
                // DateTime.Today is the local date at midnight, so every relative result depends
                // on the machine's local date and carries no time of day.
                DateTime today = System.DateTime.Today;
                if ( relative.Equals( "Yesterday" , StringComparison.Ordinal) )
                {
                    return today.ToString( dateFormat );
                }

                DateTime dt;
                if ( relative.Equals( "Day Before Yesterday" , StringComparison.Ordinal) )
                {
                    dt = today.AddDays( -1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.Equals( "This week to date (Sun-today)" , StringComparison.Ordinal) )
                {
                    // DayOfWeek counts Sunday as 0, so going back that many days lands on this
                    // week's Sunday: three days back on a Wednesday (3), and today on a Sunday.
                    int d1 = 0 - (int)today.DayOfWeek;
                    dt = today.AddDays( (double)d1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.Equals( "This week to date (Mon-today)" , StringComparison.Ordinal) )
                {
                    // Goes back to this week's Monday. On a Wednesday d1 is 1 - 3 = -2; on a
                    // Sunday d1 would be +1, a future day, so 7 is subtracted and the result is
                    // the Monday six days earlier.
                    int d1 = 1 - (int)today.DayOfWeek;
                    if ( d1 > 0 )
                    {
                        d1 = d1 - 7;
                    }

                    dt = today.AddDays( (double)d1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.StartsWith( "This Month" , StringComparison.Ordinal) )
                {
                    // Moving back Day - 1 days gives the first of the current month; on the 15th
                    // that is 14 days back.
                    int dd = 1 - today.Day;
                    dt = today.AddDays( (double)dd );
                    return dt.ToString( dateFormat );
                }

                if ( relative.StartsWith( "This Quarter" , StringComparison.Ordinal) )
                {
                    // Months 1-3, 4-6, 7-9 and 10-12 map to the quarters starting on January 1,
                    // April 1, July 1 and October 1 of the current year.
                    int month = today.Month;
                    if ( month < 4 )
                    {
                        // 'jan-mar
                        dt = new DateTime( today.Year , 1 , 1);
                        return dt.ToString( dateFormat );
                    }

                    if ( month < 7 )
                    {
                        // 'apr-jun
                        dt = new DateTime( today.Year, 4, 1 );
                        return dt.ToString( dateFormat );
                    }

                    if ( month < 10 )
                    {
                        // 'jul-sep
                        dt = new DateTime( today.Year , 7 , 1 );
                        return dt.ToString( dateFormat );
                    }

                    // 'oct-dec
                    dt = new DateTime( today.Year , 10 , 1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.StartsWith( "This Year" , StringComparison.Ordinal) )
                {
                    dt = new DateTime( today.Year, 1, 1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.Equals( "Last Complete Week (Sun-Sat)" , StringComparison.Ordinal) )
                {
                    // Sunday of the previous week, found as this week's Sunday minus 7 more days;
                    // on a Wednesday that is 3 + 7 = 10 days back.
                    int d1 = 0 - (int)today.DayOfWeek;
                    dt = today.AddDays( ((double)(d1 - 7)) );
                    return dt.ToString( dateFormat );
                }

                if ( relative.Equals( "Last Complete Week (Mon-Sun)" , StringComparison.Ordinal) )
                {
                    // Same Monday computation as the week-to-date case, then 7 more days back,
                    // giving the Monday of the previous Monday-based week; that is 9 days back on
                    // a Wednesday and 13 on a Sunday.
                    int d1 = 1 - (int)today.DayOfWeek;
                    if ( d1 > 0 )
                    {
                        d1 = d1 - 7;
                    }

                    dt = today.AddDays( ((double)(d1 - 7)) );
                    return dt.ToString( dateFormat );
                }

                if ( relative.Equals( "Last Complete Month" , StringComparison.Ordinal) )
                {
                    // First of the current month, then one month back, so the result is the first
                    // of the previous month; working from day 1 means AddMonths never has to clamp
                    // a day such as the 31st.
                    int dd = 1 - today.Day;
                    dt = today.AddDays( (double)dd );
                    dt = dt.AddMonths( -1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.StartsWith( "Last Complete Quarter" , StringComparison.Ordinal) )
                {
                    // First day of the previous quarter: in January to March this is October 1 of
                    // the prior year, otherwise the first day of the quarter before the current
                    // one.
                    int month = today.Month;
                    if ( month < 4 )
                    {
                        // 'jan-mar
                        dt = new DateTime( today.Year - 1, 10, 1 );
                        return dt.ToString( dateFormat );
                    }

                    if ( month < 7 )
                    {
                        // 'apr-jun
                        dt = new DateTime( today.Year, 1, 1 );
                        return dt.ToString( dateFormat );
                    }

                    if ( month < 10 )
                    {
                        // 'jul-sep
                        dt = new DateTime( today.Year, 4, 1 );
                        return dt.ToString( dateFormat );
                    }

                    // 'oct-dec
                    dt = new DateTime( today.Year, 7, 1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.StartsWith( "Last Complete Year" , StringComparison.Ordinal) )
                {
                    // January 1 of the previous year.
                    dt = new DateTime( today.Year - 1, 1, 1 );
                    return dt.ToString( dateFormat );
                }

            }
            else if (!string.IsNullOrEmpty(value))
            {
                // n/a -- unexpected
                return value;
            }

            // Reached when the relative label matches no case, or when all three inputs are empty.
            return string.Empty;
        }

        /// <summary>
        /// End-side counterpart of EvaluateDateString: reads "End", "EndRelative" and "EndWidget"
        /// (falling back to "EndWidgetControl") and resolves them with EvaluateDateString2, which
        /// gives the last day of each relative period instead of its first.
        /// </summary>
        internal static string EvaluateDateString2( Dictionary<string, object> args, string dateFormat )
        {
            string absolute = Connector.ConvertToString( args, "End" );
            string relative = Connector.ConvertToString( args, "EndRelative" );
            string value = Connector.ConvertToString( args, "EndWidget", dateFormat );
            if ( string.IsNullOrEmpty( value ) )
            {
                value = Connector.ConvertToString( args, "EndWidgetControl", dateFormat );
            }

            return EvaluateDateString2( absolute, relative, value, dateFormat );
        }

        /// <summary>
        /// Calculate Date strings from cascading filters
        /// </summary>
        /// <param name="value"></param>
        /// <param name="relative"></param>
        /// <param name="dateFormat"></param>
        /// <returns></returns>
        internal static string EvaluateDateString2( string absolute, string relative, string value, string dateFormat )
        {
            // Same precedence as EvaluateDateString: absolute text wins, then a relative label;
            // value is only returned when relative is empty, and an unmatched label gives an empty
            // string.
            if ( !string.IsNullOrEmpty( absolute ) )
            {
                return absolute;
            }

            if ( !string.IsNullOrEmpty( relative ) )
            {
                DateTime today = System.DateTime.Today;
                if ( relative.Equals( "Yesterday" , StringComparison.Ordinal ) )
                {
                    return today.ToString( dateFormat );
                }

                DateTime dt;
                if ( relative.Equals( "Day Before Yesterday" , StringComparison.Ordinal ) )
                {
                    dt = today.AddDays( -1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.Equals( "This week to date (Sun-today)" , StringComparison.Ordinal ) )
                {
                    // Saturday of the current week: 6 - DayOfWeek is 3 on a Wednesday, moving
                    // three days ahead, and 0 on a Saturday, giving today.
                    int d1 = 6 - (int)today.DayOfWeek;
                    if ( d1 < 0 )
                    {
                        d1 = d1 + 7;
                    }

                    dt = today.AddDays( (double)d1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.Equals( "This week to date (Mon-today)" , StringComparison.Ordinal ) )
                {
                    // Sunday that closes a Monday-based week: on a Wednesday d1 is -3, raised by 7
                    // to 4 days ahead; on a Sunday it stays 0, giving today.
                    int d1 = 0 - (int)today.DayOfWeek;
                    if ( d1 < 0 )
                    {
                        d1 = d1 + 7;
                    }

                    dt = today.AddDays( (double)d1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.StartsWith( "This Month" , StringComparison.Ordinal ) )
                {
                    // First of the month, plus one month, minus one day gives the month's last
                    // day, such as the 30th for April or the 29th for a leap-year February.
                    dt = new DateTime( today.Year, today.Month, 1 );
                    dt = dt.AddMonths( 1 );
                    dt = dt.AddDays( -1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.StartsWith( "This Quarter" , StringComparison.Ordinal ) )
                {
                    // Each quarter maps to its fixed last day: March 31, June 30, September 30 or
                    // December 31 of the current year.
                    int month = today.Month;
                    if ( month < 4 )
                    {
                        dt = new DateTime( today.Year, 3, 31 );
                        return dt.ToString( dateFormat );
                    }

                    if ( month < 7 )
                    {
                        dt = new DateTime( today.Year , 6 , 30 );
                        return dt.ToString( dateFormat );
                    }

                    if ( month < 10 )
                    {
                        dt = new DateTime( today.Year, 9, 30 );
                        return dt.ToString( dateFormat );
                    }
                    dt = new DateTime( today.Year, 12, 31 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.StartsWith( "This Year" , StringComparison.Ordinal ) )
                {
                    dt = new DateTime( today.Year, 12, 31 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.Equals( "Last Complete Week (Sun-Sat)" , StringComparison.Ordinal ) )
                {
                    // Saturday just before this week's Sunday: DayOfWeek + 1 days back, so 4 days
                    // on a Wednesday and 1 day on a Sunday.
                    int d1 = ((((int)today.DayOfWeek - 0) + 1) * -1);
                    dt = today.AddDays( (double)d1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.Equals( "Last Complete Week (Mon-Sun)" , StringComparison.Ordinal ) )
                {
                    // Goes back DayOfWeek days to the most recent Sunday; on a Sunday this is
                    // a week back.
                    int d1 = (int)today.DayOfWeek - 0;
                    if ( d1 == 0 )
                    {
                        d1 = 7;
                    }
                    dt = today.AddDays( ((double)(d1 * -1)) );
                    return dt.ToString( dateFormat );
                }

                if ( relative.Equals( "Last Complete Month" , StringComparison.Ordinal ) )
                {
                    // The day before the first of the current month is the last day of the
                    // previous month, whatever its length.
                    dt = new DateTime( today.Year, today.Month, 1 );
                    dt = dt.AddDays( -1 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.StartsWith( "Last Complete Quarter" , StringComparison.Ordinal ) )
                {
                    // Last day of the previous quarter; in January to March that is December 31 of
                    // the prior year.
                    int month = today.Month;
                    if ( month < 4 )
                    {
                        // 'jan-mar
                        dt = new DateTime( today.Year - 1, 12, 31 );
                        return dt.ToString( dateFormat );
                    }

                    if ( month < 7 )
                    {
                        // 'apr-jun
                        dt = new DateTime( today.Year, 3, 31 );
                        return dt.ToString( dateFormat );
                    }

                    if ( month < 10 )
                    {
                        // 'jul-sep
                        dt = new DateTime( today.Year, 6, 30 );
                        return dt.ToString( dateFormat );
                    }

                    // 'oct-dec
                    dt = new DateTime( today.Year, 9, 30 );
                    return dt.ToString( dateFormat );
                }

                if ( relative.StartsWith( "Last Complete Year" , StringComparison.Ordinal) )
                {
                    // December 31 of the previous year.
                    dt = new DateTime( today.Year - 1, 12, 31 );
                    return dt.ToString( dateFormat );
                }

            }
            else if (!string.IsNullOrEmpty(value)) {
                // n/a -- unexpected
                return value;
            }
            // Reached when the relative label matches no case, or when all three inputs are empty.
            return string.Empty;
        }

        /// <summary>
        /// Calculate start and end date for "View By" cascading filters
        /// </summary>
        /// <param name="args"></param>
        /// <param name="strStartDate"></param>
        /// <param name="strEndDate"></param>
        /// <param name="dateFormat"></param>
        internal static void EvaluateViewBy( Dictionary<string, object> args, ref string strStartDate, ref string strEndDate, string dateFormat )
        {
            // Reads the unit from "ViewBy" and the count from "ViewByValue"; the string overload
            // takes the count first and the unit second.
            string viewBy = Connector.ConvertToString( args, "ViewBy" );
            string viewByValue = Connector.ConvertToString( args, "ViewByValue" );
            EvaluateViewBy( viewByValue, viewBy, ref strStartDate, ref strEndDate, dateFormat );
        }

        /// <summary>
        /// Calculate start and end date for "View By" cascading filters
        /// </summary>
        /// <param name="value"></param>
        /// <param name="strViewBy"></param>
        /// <param name="strStartDate"></param>
        /// <param name="strEndDate"></param>
        /// <param name="dateFormat"></param>
        internal static void EvaluateViewBy( string value, string strViewBy, ref string strStartDate, ref string strEndDate, string dateFormat )
        {
            // Date parts are cut from the strings at offsets taken from this format, so the format
            // and both strings must share one layout.
            if ( String.IsNullOrEmpty( dateFormat ) )
            {
                dateFormat = "yyyy-MM-dd";
            }

            // Any exception inside, such as a part that fails to parse (leaving 0) and so builds
            // an invalid DateTime, is swallowed by the empty catch; each ref string is assigned
            // only after its DateTime work succeeds, so it then keeps its previous value.
            try
            {
                // A format lacking any of yyyy, MM or dd skips all work and leaves both dates
                // unchanged.
                if ( dateFormat.Contains( "yyyy" ) && dateFormat.Contains( "MM" ) && dateFormat.Contains( "dd" ) )
                {
                    // && binds tighter than ||, so either date that is non-empty and not exactly
                    // as long as the format stops the method with no change. With "yyyy-MM-dd",
                    // the year is read from offset 0, the month from 5 and the day from 8.
                    if ( strStartDate.Length != 0 && dateFormat.Length != strStartDate.Length || strEndDate.Length != 0 && dateFormat.Length != strEndDate.Length )
                    {
                        return;
                    }

                    int intUsedIter = 0;
                    int tmpYear = 0;
                    int tmpMonth = 0;
                    int tmpDay = 0;
                    int posYear = dateFormat.IndexOf( "yyyy" );
                    int posMonth = dateFormat.IndexOf( "MM" );
                    int posDay = dateFormat.IndexOf( "dd" );
                    // A count that is not an integer leaves both dates unchanged. When a start
                    // date is present it drives the result and the end is overwritten; the start
                    // is computed only when it is empty and an end exists.
                    if ( int.TryParse( value, out intUsedIter ) )
                    {
                        if ( !string.IsNullOrEmpty( strStartDate ) )
                        {
                            int.TryParse( strStartDate.Substring( posYear, 4 ), out tmpYear );
                            int.TryParse( strStartDate.Substring( posMonth, 2 ), out tmpMonth );
                            int.TryParse( strStartDate.Substring( posDay, 2 ), out tmpDay );
                            DateTime tmp = new DateTime( tmpYear, tmpMonth, tmpDay );
                            if ( strViewBy == "Days" )
                            {
                                // Days are counted inclusively: a count of 3 starting on the 10th
                                // ends on the 12th.
                                strEndDate = tmp.AddDays( (double)(intUsedIter - 1) ).ToString( dateFormat );
                            }
                            else if ( strViewBy == "Weeks" )
                            {
                                // Weeks span 7 × count days inclusive, so 2 weeks from a Monday
                                // end on the Sunday 13 days later.
                                strEndDate = tmp.AddDays( (double)(intUsedIter * 7 - 1) ).ToString( dateFormat );
                            }
                            else if ( strViewBy == "Months" )
                            {
                                // Count months forward, then one day back: a start on the 1st with
                                // count 2 ends on the last day of the following month.
                                strEndDate = tmp.AddMonths( intUsedIter ).AddDays( -1 ).ToString( dateFormat );
                            }
                            else if ( strViewBy == "Quarters" )
                            {
                                // Steps from the start's quarter through count quarters, wrapping
                                // from 4 to 1 into the next year, and ends on that quarter's last
                                // day. A start in May (quarter 2) with count 3 runs the loop for i
                                // = 2 and 3, reaching quarter 4, so the end is December 31 of the
                                // same year; a count of 1 or less skips the loop and ends the
                                // start's own quarter.
                                int y = tmp.Year;
                                int m = tmp.Month;
                                int q = 0;
                                if ( m < 4 )
                                {
                                    q = 1;
                                }
                                else if ( m < 7 )
                                {
                                    q = 2;
                                }
                                else if ( m < 10 )
                                {
                                    q = 3;
                                }
                                else
                                {
                                    q = 4;
                                }

                                for ( int i = 2; i <= intUsedIter; i++ )
                                {
                                    q++;
                                    if ( q > 4 )
                                    {
                                        q = 1;
                                        y++;
                                    }
                                }

                                if ( q == 1 )
                                {
                                    strEndDate = new DateTime( y, 3, 31 ).ToString( dateFormat );
                                }
                                else if ( q == 2 )
                                {
                                    strEndDate = new DateTime( y, 6, 30 ).ToString( dateFormat );
                                }
                                else if ( q == 3 )
                                {
                                    strEndDate = new DateTime( y, 9, 30 ).ToString( dateFormat );
                                }
                                else
                                {
                                    strEndDate = new DateTime( y, 12, 31 ).ToString( dateFormat );
                                }
                            }
                            else if ( strViewBy == "Years" )
                            {
                                // Count years forward, minus one day: a start on January 1 with
                                // count 1 ends on December 31 of that year.
                                strEndDate = tmp.AddYears( intUsedIter ).AddDays( -1 ).ToString( dateFormat );
                            }
                        }
                        else if ( !string.IsNullOrEmpty( strEndDate ) )
                        {
                            // With only an end date, the same units are applied backwards to
                            // compute the start.
                            int.TryParse( strEndDate.Substring( posYear, 4 ), out tmpYear );
                            int.TryParse( strEndDate.Substring( posMonth, 2 ), out tmpMonth );
                            int.TryParse( strEndDate.Substring( posDay, 2 ), out tmpDay );
                            DateTime dtEndDate = new DateTime( tmpYear, tmpMonth, tmpDay );
                            if ( strViewBy == "Days" )
                            {
                                // Inclusive count back: an end on the 12th with count 3 starts on
                                // the 10th.
                                strStartDate = dtEndDate.AddDays( (double)(-(intUsedIter - 1)) ).ToString( dateFormat );
                            }
                            else if ( strViewBy == "Weeks" )
                            {
                                strStartDate = dtEndDate.AddDays( (double)(-(intUsedIter * 7) + 1) ).ToString( dateFormat );
                            }
                            else if ( strViewBy == "Months" )
                            {
                                // A day is added first so that an end on a month's last day steps
                                // back whole months: an end on April 30 with count 2 becomes May 1
                                // minus 2 months, March 1.
                                strStartDate = dtEndDate.AddDays( 1 ).AddMonths( -intUsedIter ).ToString( dateFormat );
                            }
                            else if ( strViewBy == "Quarters" )
                            {
                                // Walks back from the end's quarter, wrapping from 1 to 4 into the
                                // previous year, and starts on that quarter's first day; an end in
                                // February (quarter 1) with count 2 gives quarter 4 of the prior
                                // year, starting October 1.
                                int y = dtEndDate.Year;
                                int m = dtEndDate.Month;
                                int q = 0;
                                if ( m < 4 )
                                {
                                    q = 1;
                                }
                                else if ( m < 7 )
                                {
                                    q = 2;
                                }
                                else if ( m < 10 )
                                {
                                    q = 3;
                                }
                                else
                                {
                                    q = 4;
                                }

                                for ( int i = 2; i <= intUsedIter; i++ )
                                {
                                    q--;
                                    if ( q < 1 )
                                    {
                                        q = 4;
                                        y--;
                                    }
                                }

                                if ( q == 1 )
                                {
                                    strStartDate = new DateTime( y, 1, 1 ).ToString( dateFormat );
                                }
                                else if ( q == 2 )
                                {
                                    strStartDate = new DateTime( y, 4, 1 ).ToString( dateFormat );
                                }
                                else if ( q == 3 )
                                {
                                    strStartDate = new DateTime( y, 7, 1 ).ToString( dateFormat );
                                }
                                else
                                {
                                    strStartDate = new DateTime( y, 10, 1 ).ToString( dateFormat );
                                }
                            }
                            else if ( strViewBy == "Years" )
                            {
                                // End plus one day, minus count years: an end on December 31 with
                                // count 1 starts on January 1 of the same year.
                                strStartDate = dtEndDate.AddDays( 1 ).AddYears( -intUsedIter ).ToString( dateFormat );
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
        /// Advanced Date Shifting Pattern
        /// </summary>
        /// <param name="strStartDate"></param>
        /// <param name="strEndDate"></param>
        /// <param name="isReconcile"></param>
        /// <param name="value"></param>
        /// <param name="strViewBy"></param>
        internal static void EvaluateViewBy( ref string strStartDate, ref string strEndDate, bool isReconcile, string value, string strViewBy )
        {
            const string dateFormat = "yyyy-MM-dd";

            // With the fixed format, the year, month and day are cut from offsets 0, 5 and 8.
            int posYear = dateFormat.IndexOf( "yyyy" );
            int posMonth = dateFormat.IndexOf( "MM" );
            int posDay = dateFormat.IndexOf( "dd" );

            try
            {
                // Same length guard as the other overload; a later exception, including one from
                // an invalid date in either string, is swallowed and leaves the ref values as they
                // stand at that point.
                if ( strStartDate.Length != 0 && dateFormat.Length != strStartDate.Length || strEndDate.Length != 0 && dateFormat.Length != strEndDate.Length )
                {
                    return;
                }

                int tmpYear = 0;
                int tmpMonth = 0;
                int tmpDay = 0;

                // When reconciling, both dates are moved back one year and written back before the
                // span logic runs, so a computed end or start is based on the shifted date;
                // AddYears turns February 29 into February 28. Without reconciling, these blocks
                // still build each date, so an invalid date ends the method with no change.
                if ( !string.IsNullOrEmpty( strStartDate ) )
                {
                    int.TryParse( strStartDate.Substring( posYear, 4 ), out tmpYear );
                    int.TryParse( strStartDate.Substring( posMonth, 2 ), out tmpMonth );
                    int.TryParse( strStartDate.Substring( posDay, 2 ), out tmpDay );
                    DateTime tmp = new(tmpYear, tmpMonth, tmpDay);

                    if (isReconcile)
                    {
                        tmp = tmp.AddYears(-1);
                        strStartDate = tmp.ToString(dateFormat);
                    }
                }

                if (!string.IsNullOrEmpty(strEndDate))
                {
                    int.TryParse(strEndDate.Substring(posYear, 4), out tmpYear);
                    int.TryParse(strEndDate.Substring(posMonth, 2), out tmpMonth);
                    int.TryParse(strEndDate.Substring(posDay, 2), out tmpDay);
                    DateTime tmp = new(tmpYear, tmpMonth, tmpDay);
                    if (isReconcile)
                    {
                        tmp = tmp.AddYears(-1);
                        strEndDate = tmp.ToString(dateFormat);
                    }
                }

                int intUsedIter = 0;
                // A count that is not an integer stops here, after any reconcile shift has already
                // been written to the ref strings.
                if (!int.TryParse(value, out intUsedIter)) return;

                // From here the rules match the configurable-format overload: a present start sets
                // the end, otherwise a present end sets the start.
                if (!string.IsNullOrEmpty(strStartDate))
                {
                    int.TryParse(strStartDate.Substring(posYear, 4), out tmpYear);
                    int.TryParse(strStartDate.Substring(posMonth, 2), out tmpMonth);
                    int.TryParse(strStartDate.Substring(posDay, 2), out tmpDay);
                    DateTime tmp = new(tmpYear, tmpMonth, tmpDay);
                    if (strViewBy == "Days")
                    {
                        strEndDate = tmp.AddDays(intUsedIter - 1).ToString(dateFormat);
                    }
                    else if (strViewBy == "Weeks")
                    {
                        strEndDate = tmp.AddDays(intUsedIter * 7 - 1).ToString(dateFormat);
                    }
                    else if (strViewBy == "Months")
                    {
                        strEndDate = tmp.AddMonths(intUsedIter).AddDays(-1).ToString(dateFormat);
                    }
                    else if (strViewBy == "Quarters")
                    {

                        // Quarter stepping as in the other overload: a start in November (quarter
                        // 4) with count 2 wraps to quarter 1 of the next year and ends on March
                        // 31.
                        int y = tmp.Year;
                        int m = tmp.Month;
                        int q;
                        if (m < 4)
                        {
                            q = 1;
                        }
                        else if (m < 7)
                        {
                            q = 2;
                        }
                        else if (m < 10)
                        {
                            q = 3;
                        }
                        else
                        {
                            q = 4;
                        }

                        for (int i = 2, loopTo = intUsedIter; i <= loopTo; i++)
                        {
                            q++;
                            if (q > 4)
                            {
                                q = 1;
                                y++;
                            }
                        }

                        if (q == 1)
                        {
                            strEndDate = new DateTime(y, 3, 31).ToString(dateFormat);
                        }
                        else if (q == 2)
                        {
                            strEndDate = new DateTime(y, 6, 30).ToString(dateFormat);
                        }
                        else if (q == 3)
                        {
                            strEndDate = new DateTime(y, 9, 30).ToString(dateFormat);
                        }
                        else
                        {
                            strEndDate = new DateTime(y, 12, 31).ToString(dateFormat);
                        }
                    }
                    else if (strViewBy == "Years")
                    {
                        strEndDate = tmp.AddYears(intUsedIter).AddDays(-1).ToString(dateFormat);
                    }
                }
                else if (!string.IsNullOrEmpty(strEndDate))
                {
                    int.TryParse(strEndDate.Substring(posYear, 4), out tmpYear);
                    int.TryParse(strEndDate.Substring(posMonth, 2), out tmpMonth);
                    int.TryParse(strEndDate.Substring(posDay, 2), out tmpDay);
                    DateTime dtEndDate = new(tmpYear, tmpMonth, tmpDay);
                    if (strViewBy == "Days")
                    {
                        strStartDate = dtEndDate.AddDays(-(intUsedIter - 1)).ToString(dateFormat);
                    }
                    else if (strViewBy == "Weeks")
                    {
                        // Weeks back, inclusive: an end on a Sunday with count 1 starts on the
                        // Monday six days earlier.
                        strStartDate = dtEndDate.AddDays(-(intUsedIter * 7) + 1).ToString(dateFormat);
                    }
                    else if (strViewBy == "Months")
                    {
                        strStartDate = dtEndDate.AddDays(1).AddMonths(-intUsedIter).ToString(dateFormat);
                    }
                    else if (strViewBy == "Quarters")
                    {

                        int y = dtEndDate.Year;
                        int m = dtEndDate.Month;
                        int q;
                        if (m < 4)
                        {
                            q = 1;
                        }
                        else if (m < 7)
                        {
                            q = 2;
                        }
                        else if (m < 10)
                        {
                            q = 3;
                        }
                        else
                        {
                            q = 4;
                        }

                        // Walking back: an end in August (quarter 3) with count 3 reaches quarter
                        // 1 and starts on January 1 of the same year.
                        for (int i = 2, loopTo1 = intUsedIter; i <= loopTo1; i++)
                        {
                            q--;
                            if (q < 1)
                            {
                                q = 4;
                                y--;
                            }
                        }

                        if (q == 1)
                        {
                            strStartDate = new DateTime(y, 1, 1).ToString(dateFormat);
                        }
                        else if (q == 2)
                        {
                            strStartDate = new DateTime(y, 4, 1).ToString(dateFormat);
                        }
                        else if (q == 3)
                        {
                            strStartDate = new DateTime(y, 7, 1).ToString(dateFormat);
                        }
                        else
                        {
                            strStartDate = new DateTime(y, 10, 1).ToString(dateFormat);
                        }
                    }
                    else if (strViewBy == "Years")
                    {
                        strStartDate = dtEndDate.AddDays(1).AddYears(-intUsedIter).ToString(dateFormat);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads a dictionary entry as text: a missing or null entry gives an empty string, a
        /// string is returned as is, a List&lt;string&gt; gives its first item or an empty string
        /// when it is empty, and anything else gives its ToString. The type checks are exact, so
        /// other list types fall through to ToString.
        /// </summary>
        internal static string ConvertToString( Dictionary<string , object> args , string name )
        {
            if ( args.ContainsKey( name ) && args[name] != null )
            {
                object o = args[name];

                if ( o.GetType( ) == typeof( string ) )
                {
                    return (string)o;
                }

                if ( o.GetType( ) == typeof( List<string> ) )
                {
                    var lst = (List<string>)o;
                    if ( lst.Count > 0 )
                    {
                        return lst[0];
                    }

                    return string.Empty;
                }

                return o.ToString( );
            }

            return string.Empty;
        }

        /// <summary>
        /// Same as the two-argument form, except that a boxed DateTime is formatted with dateFormat
        /// instead of its culture-dependent default text.
        /// </summary>
        internal static string ConvertToString( Dictionary<string, object> args, string name, string dateFormat )
        {
            if ( args.ContainsKey( name ) && args[name] != null )
            {
                object o = args[name];

                if ( o.GetType( ) == typeof( string ) )
                {
                    return (string)o;
                }

                if ( o.GetType( ) == typeof( List<string> ) )
                {
                    var lst = (List<string>)o;
                    if ( lst.Count > 0 )
                    {
                        return lst[0];
                    }

                    return string.Empty;
                }

                if ( o.GetType( ) == typeof( DateTime ) )
                {
                    return ((DateTime)o).ToString( dateFormat );
                }

                return o.ToString( );
            }

            return string.Empty;
        }

        /// <summary>
        /// A stored List&lt;string&gt; is returned as the same instance, so changes the caller
        /// makes show up in args; a string or other value is wrapped in a new one-item list, and a
        /// missing or null entry gives a new empty list.
        /// </summary>
        internal static List<string> ConvertToStringList( Dictionary<string, object> args, string name )
        {
            if ( args.ContainsKey( name ) && args[name] != null )
            {
                object o = args[name];

                if ( o.GetType( ) == typeof( string ) )
                {
                    return new List<string>( ) { (string)o };
                }

                if ( o.GetType( ) == typeof( List<string> ) )
                {
                    return (List<string>)o;
                }

                return new List<string>( ) { o.ToString( ) };
            }

            return new List<string>( );
        }

        internal static bool IsNotNull( Dictionary<string , object> args , string name )
        {
            if ( args.ContainsKey( name ) && args[name] != null )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only string values count: "True" in any letter case passes, while a boxed bool true
        /// fails because the as-cast gives null.
        /// </summary>
        internal static bool IsTrue( Dictionary<string, object> args, string name )
        {
            if ( args.ContainsKey( name ) && args[name] != null && string.Equals( args[name] as string, "True" , StringComparison.InvariantCultureIgnoreCase ))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gives 0 for a missing or null entry, an unparseable string, a list with no parseable
        /// item, and any type other than string, List&lt;string&gt; or int, such as long or double.
        /// </summary>
        internal static int ConvertToInteger( Dictionary<string, object> args, string name )
        {
            if ( args.ContainsKey( name ) && args[name] != null )
            {
                object o = args[name];

                if ( o.GetType( ) == typeof( string ) )
                {
                    int i = 0;
                    if ( int.TryParse( (string)o , out i ) )
                    {
                        return i;
                    }

                    return 0;
                }

                if ( o.GetType( ) == typeof( List<string> ) )
                {
                    var lst = (List<string>)o;
                    // The first item that parses wins and items that fail are skipped, so a list
                    // of "x", "5", "7" gives 5.
                    foreach ( string item in lst )
                    {
                        int i = 0;
                        if ( int.TryParse( item, out i ) )
                        {
                            return i;
                        }
                    }

                    return 0;
                }

                if ( o.GetType( ) == typeof( int ) )
                {
                    return (int)o;
                }

            }

            return 0;

        }

        /// <summary>
        /// Empty text, or text not in exact "yyyy-MM-dd" form, counts as not future, because the
        /// parse exception is swallowed and the method falls through to true.
        /// </summary>
        internal static bool IsNotFutureDate( string date )
        {
            if ( !string.IsNullOrEmpty( date ) )
            {
                try
                {
                    var dt = System.DateTime.ParseExact( date , "yyyy-MM-dd" , System.Globalization.CultureInfo.InvariantCulture );

                    // The parsed date is at midnight and is compared with the current local time,
                    // so today passes (except at exactly midnight) and tomorrow or later fails.
                    if ( dt >= System.DateTime.Now )
                    {
                        return false;
                    }
                }
                catch
                {
                }
            }

            return true;
        }

        /// <summary>
        /// Finds the first "item: " label in text and returns the run of lowercase hex digits right
        /// after the single space, or an empty string when there is no match; for item "id" and
        /// text "id: 3fa0 x" the result is "3fa0". item is placed into the pattern without
        /// escaping, so regex metacharacters in it act as pattern syntax.
        /// </summary>
        internal static string Find( string item , string text )
        {
            var r = System.Text.RegularExpressions.Regex.Match( text , string.Format( "{0}: (?<cr>[a-f0-9]+)" , item ) );
            if ( !r.Success )
            {
                return string.Empty;
            }

            return r.Groups["cr"].Value;
        }

    }

}
