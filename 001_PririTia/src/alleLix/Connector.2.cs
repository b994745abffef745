/*
 * Reads and writes a name-to-object configuration dictionary holding strings, string lists or
 * other objects, and supplies helpers for token expiry checks, pulling values out of JSON text,
 * URL encoding and decoding, and hex parsing. Four async instance methods each test cancellation
 * once at entry and return null if it is already requested; otherwise they read settings from Pane
 * and resolve values containing "!" through Pane.GetReferenceValueAsync. Two of them fall back to
 * aeConfigurationWizard.GetDefaultAccount() for an empty or "*"-prefixed token. Each passes its
 * values to a query method and returns the objects() of the resulting DataFrame, and the last also
 * builds request URLs from ApiBaseUrl and Pane.authenticationToken.
 */
using PririTia.ae;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace PririTia.alleLix
{
    internal partial class Connector
    {
        #region AE Wrapper Configuration Functions


        /// <summary>
        /// Inserts or overwrites the entry for name, so a later call with the same name replaces
        /// the earlier value, even if that earlier value was a list.
        /// </summary>
        internal static void SetConfigValue(Dictionary<string, object> config, string name, string value)
        {
            if (config.ContainsKey(name))
            {
                config[name] = value;
            }
            else
            {
                config.Add(name, value);
            }
        }

        /// <summary>
        /// Follows the same insert-or-overwrite rule as the string overload, so one key can switch
        /// between holding a string and holding a list.
        /// </summary>
        internal static void SetConfigValue(Dictionary<string, object> config, string name, List<string> value)
        {
            if (config.ContainsKey(name))
            {
                config[name] = value;
            }
            else
            {
                config.Add(name, value);
            }
        }


        /// <summary>
        /// Flattens any stored value to one string: a string is returned as is, a list as its first
        /// entry, and anything else through ToString. A key that is absent or maps to null yields
        /// the empty string rather than null, so this method can't tell "unset" from "set to
        /// empty"; HasConfigValue makes that distinction.
        /// </summary>
        internal static string GetConfigString(Dictionary<string, object> config, string name)
        {
            if (config.ContainsKey(name) && config[name] != null)
            {
                object o = config[name];
                // The type tests compare exact runtime types, so the check against System.String
                // is the same as typeof(string), and a subclass of List<string> would fall to the
                // ToString branch.
                if (o.GetType() == System.Type.GetType("System.String"))
                {
                    return (string)o;
                }
                else if (o.GetType() == typeof(List<string>))
                {
                    // A list with entries returns only its first, so ["a","b"] yields "a", and an
                    // empty list yields the empty string.
                    if (((List<string>)o).Count > 0)
                    {
                        return ((List<string>)o)[0];
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    // Non-string, non-list values such as a boxed int 5 become "5" through their
                    // own ToString.
                    return o.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Matches the two-argument GetConfigString except that a stored DateTime is rendered with
        /// the given format, so format only matters for DateTime values.
        /// </summary>
        internal static string GetConfigString(Dictionary<string, object> config, string name, string format)
        {
            if (config.ContainsKey(name) && config[name] != null)
            {
                object o = config[name];
                if (o.GetType() == System.Type.GetType("System.String"))
                {
                    return (string)o;
                }
                else if (o.GetType() == typeof(List<string>))
                {
                    if (((List<string>)o).Count > 0)
                    {
                        return ((List<string>)o)[0];
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else if (o.GetType() == System.Type.GetType("System.DateTime"))
                {
                    // DateTime.ToString applies the current culture to any culture-dependent parts
                    // of the pattern; with "yyyy-MM-dd" only the date part is written.
                    return ((DateTime)o).ToString(format);
                }
                else
                {
                    return o.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Always returns a list, never null. A string becomes a one-item list, another object
        /// becomes a one-item list of its ToString text, and an absent or null entry becomes an
        /// empty list.
        /// </summary>
        internal static List<string> GetConfigList(Dictionary<string, object> config, string name)
        {
            if (config.ContainsKey(name) && config[name] != null)
            {
                object o = config[name];
                if (o.GetType() == System.Type.GetType("System.String"))
                {
                    return new List<string>(new string[] { (string)o });
                }
                else if (o.GetType() == typeof(List<string>))
                {
                    // Returns the stored list object itself, not a copy, so adding to or editing
                    // the result also changes the configuration entry.
                    return (List<string>)o;
                }
                else
                {
                    return new List<string>(new string[] { o.ToString() });
                }
            }
            // Creates a fresh empty list each time for the absent case, so editing it does not
            // touch the dictionary.
            return new List<string>();
        }

        /// <summary>
        /// Returns true only when the key exists and its value is not null; an empty string or an
        /// empty list still counts as present.
        /// </summary>
        internal static bool HasConfigValue(Dictionary<string, object> config, string name)
        {
            if (config.ContainsKey(name) && config[name] != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only for a stored string equal to "true" ignoring case, such as "TRUE";
        /// "1", "yes", and absent or null entries give false.
        /// </summary>
        internal static bool GetConfigBool(Dictionary<string, object> config, string name)
        {
            if (config.ContainsKey(name) && config[name] != null && (config[name] as string).Equals("true", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts the stored value to an int and returns 0 whenever no number can be found, so 0
        /// is both a real value and the failure result.
        /// </summary>
        internal static int GetConfigInt(Dictionary<string, object> config, string name)
        {
            if (config.ContainsKey(name) && config[name] != null)
            {
                object o = config[name];

                if (o.GetType() == System.Type.GetType("System.String"))
                {
                    int value = 0;
                    // TryParse follows the current culture's integer rules: "42" gives 42, while
                    // "4.2" or "" give 0.
                    if (int.TryParse((string)o, out value))
                    {
                        return value;
                    }
                    return 0;
                }
                else if (o.GetType() == typeof(List<string>))
                {
                    // A list yields its first entry that parses and skips the rest, so
                    // ["x","42","7"] returns 42.
                    foreach (string s in (List<string>)o)
                    {
                        int value = 0;
                        if (int.TryParse(s, out value))
                        {
                            return value;
                        }
                    }
                    return 0;
                }
                else if (o.GetType() == typeof(int))
                {
                    // Only an exact boxed int is unboxed; a stored long or double falls through to
                    // the final 0.
                    return (int)o;
                }
            }
            return 0;
        }

        /// <summary>
        /// Treats the token as still valid only when the string parses exactly in the pattern
        /// yyyy-MM-ddTHH:mm:ssZ and that moment is not earlier than DateTime.Now. Empty, null or
        /// unparseable input all count as expired.
        /// </summary>
        internal static bool IsTokenExpired(string authenticationTokenExpirationDate)
        {
            if (!string.IsNullOrEmpty(authenticationTokenExpirationDate))
            {
                try
                {
                    DateTime date = System.DateTime.MinValue;
                    // In the custom pattern, the T and the trailing Z are matched as literal
                    // characters, and InvariantCulture makes the parse independent of the machine
                    // culture. A value without the time part throws and lands in the empty catch.
                    date = System.DateTime.ParseExact(authenticationTokenExpirationDate, "yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);
                    // The comparison is inclusive, so a token expiring at exactly the current
                    // moment is still reported as not expired.
                    if (date >= System.DateTime.Now)
                    {
                        return false;
                    }
                }
                catch
                {
                }
            }
            // This line is reached for empty input, for a parse failure and for a date already
            // past.
            return true;
        }
        #endregion

        /// <summary>
        /// Finds the first occurrence of the attribute name followed by ":" and a double-quoted
        /// value, and returns that value; {"id":"abc"} with attribute "id" gives "abc". Values that
        /// are numbers or booleans, or that have spaces around the colon, are not matched and give
        /// the empty string.
        /// </summary>
        internal static string ExtractJsonValue(string attribute, string jsonString)
        {
            // The named group cValue captures everything after the opening quote up to the next
            // double quote, and it needs at least one character.
            Match match = System.Text.RegularExpressions.Regex.Match(jsonString, string.Format("{0}\":\"(?<cValue>[^\"]+)\"", attribute));
            if (match.Success)
            {
                return match.Groups["cValue"].Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Asks jsonDecoder.JsonDecode for the attribute and expects a two-row table, with names in
        /// row 0 and the matching values in row 1. The first column whose name equals the attribute
        /// supplies the result.
        /// </summary>
        internal static string DecodeJsonValue(string attribute, string jsonString)
        {
            jsonDecoder jdec = new jsonDecoder();
            object[,] output;
            output = jdec.JsonDecode(jsonString, string.Empty, attribute);
            // Any other shape, or a null result, skips the search. The method then returns null,
            // unlike ExtractJsonValue, which returns the empty string.
            if (output != null && output.GetLength(0) == 2)
            {
                for (int i = 0; i < output.GetLength(1); i++)
                {
                    // The name comparison uses string ==, which is ordinal and case-sensitive, on
                    // the ToString of the stored object.
                    if (output[0, i].ToString() == attribute)
                    {
                        return output[1, i].ToString();
                    }
                }
            }
            // Null here means either that nothing matched or that the decoder result had an
            // unexpected shape.
            return null;
        }


        /// <summary>
        /// Collects the first column of the decoder's output for the attribute, one string per row;
        /// null cells become null entries rather than being dropped.
        /// </summary>
        internal static List<string> DecodeJsonList(string attribute, string jsonString)
        {
            jsonDecoder jdec = new jsonDecoder();
            object[,] output;
            output = jdec.JsonDecode(jsonString, attribute);
            List<string> lstReturn = new List<string>();
            // Only a result with at least two rows is accepted. A single-row result therefore
            // returns null, just like a failed decode, and never a one-item list.
            if (output != null && output.GetLength(0) > 1)
            {
                for (int i = 0; i < output.GetLength(0); i++)
                {
                    lstReturn.Add(output[i, 0]?.ToString());
                }
                return lstReturn;
            }
            return null;
        }



        /// <summary>
        /// Produces Base64url text from the UTF-8 bytes: '+' becomes '-', '/' becomes '_', and
        /// trailing '=' padding is removed. For example, "a&gt;?" encodes to "YT4/" and then
        /// "YT4_", while "a" gives "YQ==" and then "YQ".
        /// </summary>
        internal static String Base64UrlEncode(string loginDetails)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(loginDetails)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }


        /// <summary>
        /// Applies full escaping without the extra apostrophe step.
        /// </summary>
        internal static string UrlEncode(string value)
        {
            return UrlEncode(value, false);
        }

        /// <summary>
        /// Null or empty input returns the empty string. Otherwise Uri.EscapeDataString
        /// percent-encodes the value as UTF-8, so a space becomes %20 rather than '+'.
        /// </summary>
        internal static string UrlEncode(string value, bool urlEncodeMinimal)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            value = Uri.EscapeDataString(value);
            if (urlEncodeMinimal)
            {
                // When the minimal flag is set, any apostrophe still present after escaping is
                // written as %27.
                value = value.Replace("'", "%27");
            }
            return value;
        }

        /// <summary>
        /// Adds a character to UrlDecode's byte buffer. Code points up to 255 go in as one raw
        /// byte, and larger ones are encoded with e. This lets bytes from %XX escapes sit next to
        /// each other and be decoded together at the end.
        /// </summary>
        internal static void AppendChar(IList buf, char ch, Encoding e)
        {
            // For example, '€' (U+20AC) with UTF-8 becomes E2 82 AC, while 'A' becomes the single
            // byte 41.
            if (ch > 255)
            {
                foreach (byte b in e.GetBytes(new char[] { ch }))
                    buf.Add(b);
            }
            else
                buf.Add((byte)ch);
        }

        /// <summary>
        /// Reads length hex digits starting at offset, most significant first, so "1F" gives
        /// 1*16+15 = 31. Any non-hex character returns -1, which callers use as the failure signal.
        /// offset plus length must stay within the string.
        /// </summary>
        internal static int ParseHex(string str, int offset, int length)
        {
            int val = 0;
            for (int i = offset, end = offset + length; i < end; i++)
            {
                char c = str[i];
                // Characters above 127 are rejected before the cast to byte, because the cast
                // would truncate them and could turn a non-ASCII character into a valid digit.
                if (c > 127)
                    return -1;
                int current = HexDigitValue((byte)c);
                if (current == -1)
                    return -1;
                // Each digit shifts the total left by four bits, so with four digits the largest
                // result is 0xFFFF, which still fits a char.
                val = (val << 4) + current;
            }
            return val;
        }

        /// <summary>
        /// Accepts 0-9, a-f and A-F, returning 0 to 15, and returns -1 for anything else.
        /// </summary>
        internal static int HexDigitValue(byte b)
        {
            char c = (char)b;
            if (c >= '0' && c <= '9')
                return c - '0';

            if (c >= 'a' && c <= 'f')
                return c - 'a' + 10;

            if (c >= 'A' && c <= 'F')
                return c - 'A' + 10;

            return -1;
        }

        internal static string UrlDecode(string str)
        {
            return UrlDecode(str, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Reverses percent-encoding: %XX gives a byte, %uXXXX gives a UTF-16 code unit, '+' gives
        /// a space, and every other character is kept. Bytes collect in a list and are turned into
        /// text with e only at the end, so a multi-byte sequence such as %C3%A9 decodes to 'é'
        /// under UTF-8.
        /// </summary>
        internal static string UrlDecode(string s, Encoding e)
        {
            if (s == null)
            {
                return null;
            }

            // Text with neither '%' nor '+' needs no work and is returned as the same instance.
            if (s.Contains('%') == false && s.Contains('+') == false)
            {
                return s;
            }

            // A null encoding falls back to UTF-8 rather than failing.
            if (e == null)
            {
                e = System.Text.Encoding.UTF8;
            }
            long len = s.Length;
            var bytes = new ArrayList();
            int a;

            for (int i = 0; i < len; i++)
            {
                char c = s[i];
                // A '%' is treated as an escape only when at least two characters follow it and
                // the next one is not another '%'. Otherwise the code below keeps the '%' as an
                // ordinary character.
                if (c == '%' && i + 2 < len && s[i + 1] != '%')
                {
                    // The %u form needs 'u' plus four hex digits after the '%', so "%u0041"
                    // decodes to 'A'. If the digits are not valid hex, the '%' is kept and the
                    // loop resumes at the 'u'.
                    if (s[i + 1] == 'u' && i + 5 < len)
                    {
                        a = ParseHex(s, i + 2, 4);
                        if (a != -1)
                        {
                            AppendChar(bytes, (char)a, e);
                            // Advancing by five, plus the loop's own increment, skips the 'u' and
                            // all four digits.
                            i += 5;
                        }
                        else
                            AppendChar(bytes, '%', e);
                    }
                    else if ((a = ParseHex(s, i + 1, 2)) != -1)
                    {
                        // Two hex digits give one raw byte, so "%41" adds 0x41.
                        AppendChar(bytes, (char)a, e);
                        // Skips both hex digits, and the for loop then moves past the last one.
                        i += 2;
                    }
                    else
                    {
                        // Invalid hex after '%', as in "%zz", keeps the '%', and the following
                        // characters are then copied as plain text.
                        AppendChar(bytes, '%', e);
                    }
                    // The continue stops the '%' from also going through the '+' and
                    // plain-character handling below.
                    continue;
                }

                // Outside escapes, '+' means a space, while an escaped "%2B" still yields a
                // literal '+'.
                if (c == '+')
                {
                    AppendChar(bytes, ' ', e);
                }
                else
                {
                    AppendChar(bytes, c, e);
                }
            }

            // The ArrayList holds boxed bytes, so ToArray with typeof(byte) unboxes them into a
            // byte[] for the final GetString.
            byte[] buf = (byte[])bytes.ToArray(typeof(byte));
            bytes = null;
            return e.GetString(buf);
        }

        /// <summary>
        /// Reads the site URL list, the top tracking site URL list and the tracking state code from
        /// Pane, and resolves "!" references in both lists. It passes them to getQueryData with the
        /// top tracking list first, then the site list, then the code.
        /// </summary>
        public async Task<object> AeV8qG(string input, System.Threading.CancellationTokenSource cts)
        {
            // Cancellation is tested only here within this method; after this point the token is
            // simply passed along to each awaited call.
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            List<string> _qsSiteUrl = Pane.GetSettingList("_qsSiteUrl");
            // A value containing "!" is handed to GetReferenceValueAsync and replaced by its result, or by the
            // empty string if that result is null. This only happens when the list holds exactly
            // one entry; multi-entry lists pass through unchanged.
            if (_qsSiteUrl.Count == 1 && _qsSiteUrl[0].Contains("!"))
            {
                _qsSiteUrl[0] = await Pane.GetReferenceValueAsync(_qsSiteUrl[0], cts) ?? string.Empty;
            }

            // Uses the same single-entry "!" resolution as the site URL list.
            List<string> _qsTopTrackingSiteUrl = Pane.GetSettingList("_qsTopTrackingSiteUrl");
            if (_qsTopTrackingSiteUrl.Count == 1 && _qsTopTrackingSiteUrl[0].Contains("!"))
            {
                _qsTopTrackingSiteUrl[0] = await Pane.GetReferenceValueAsync(_qsTopTrackingSiteUrl[0], cts) ?? string.Empty;
            }

            // The state code is passed on without reference resolution.
            string _qsTrackingStateCode = Pane.GetSetting("_qsTrackingStateCode");

            return (await getQueryData(_qsTopTrackingSiteUrl, _qsSiteUrl, _qsTrackingStateCode, cts)).objects();
        }

        /// <summary>
        /// Gathers a token, an account name, a property name and the site URL list from Pane, and
        /// passes them to getSiteData. Only the property name is used exactly as stored.
        /// </summary>
        public async Task<object> AebZ9w(string input, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            string _qsGoogleAnalyticsToken = Pane.GetSetting("_qsGoogleAnalyticsToken");
            if (_qsGoogleAnalyticsToken.Contains("!"))
            {
                _qsGoogleAnalyticsToken = await Pane.GetReferenceValueAsync(_qsGoogleAnalyticsToken, cts);
            }
            // An empty value or one starting with "*" is replaced by
            // aeConfigurationWizard.GetDefaultAccount(). This also covers a null result from GetReferenceValueAsync, which
            // is not coalesced on this path.
            if (string.IsNullOrEmpty(_qsGoogleAnalyticsToken) || _qsGoogleAnalyticsToken.StartsWith("*"))
            {
                _qsGoogleAnalyticsToken = aeConfigurationWizard.GetDefaultAccount();
            }

            // The account name is resolved through a reference when it contains "!", and a null
            // result becomes the empty string.
            string _qsGoogleAnalyticsAccountName = Pane.GetSetting("_qsGoogleAnalyticsAccountName");
            if (_qsGoogleAnalyticsAccountName.Contains("!"))
            {
                _qsGoogleAnalyticsAccountName = await Pane.GetReferenceValueAsync(_qsGoogleAnalyticsAccountName, cts) ?? string.Empty;
            }

            string _qsGoogleAnalyticsPropertyName = Pane.GetSetting("_qsGoogleAnalyticsPropertyName");

            // Uses the same single-entry list resolution as AeV8qG.
            List<string> _qsSiteUrl = Pane.GetSettingList("_qsSiteUrl");
            if (_qsSiteUrl.Count == 1 && _qsSiteUrl[0].Contains("!"))
            {
                _qsSiteUrl[0] = await Pane.GetReferenceValueAsync(_qsSiteUrl[0], cts) ?? string.Empty;
            }

            return (await getSiteData(_qsGoogleAnalyticsToken, _qsGoogleAnalyticsAccountName, _qsSiteUrl, _qsGoogleAnalyticsPropertyName, cts)).objects();
        }

        /// <summary>
        /// Resolves only the site URL list. The mitigating site URL and the two date-range settings
        /// go to getHealthData exactly as read, along with the unique-only flag.
        /// </summary>
        public async Task<object> Ae0xZ4z(string input, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            List<string> _qsSiteUrl = Pane.GetSettingList("_qsSiteUrl");
            if (_qsSiteUrl.Count == 1 && _qsSiteUrl[0].Contains("!"))
            {
                _qsSiteUrl[0] = await Pane.GetReferenceValueAsync(_qsSiteUrl[0], cts) ?? string.Empty;
            }

            bool uniqueOnly;
            string _qsMitigatingSiteUrl = Pane.GetSetting("_qsMitigatingSiteUrl");
            string _qsMitigatingDataframefrom = Pane.GetSetting("_qsMitigatingDataframefrom"); ;
            string _qsMitigatingDataframeto = Pane.GetSetting("_qsMitigatingDataframeto"); ;
            // Pane.IsSettingTrue turns the setting into the bool passed as uniqueOnly.
            uniqueOnly = Pane.IsSettingTrue("_qsUniqueOnly");

            return (await getHealthData(_qsSiteUrl, _qsMitigatingSiteUrl, _qsMitigatingDataframefrom, _qsMitigatingDataframeto, uniqueOnly, cts)).objects();
        }

        /// <summary>
        /// Chooses its work by the query type setting: "UserList", "AllProjects", "Emails" or
        /// "CTRData". Any other value skips every branch and returns the objects() of the freshly
        /// created DataFrame. The token and start date are gathered only for "Emails" and
        /// "CTRData".
        /// </summary>
        public async Task<object> AeQzK6k(string input, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            string _qsEvergageQueryType = Pane.GetSetting("_qsEvergageQueryType");
            // The token stays null for "UserList", and "AllProjects" sets it per project inside
            // its loop.
            string _qsEvergageToken = null;
            if ((_qsEvergageQueryType == "Emails") || (_qsEvergageQueryType == "CTRData"))
            {
                // With stored credentials, the token setting may be a "!" reference and is
                // resolved. Without them, the raw setting is used as is, even if it contains "!".
                if (Pane.IsSettingTrue("useStoredCredentials"))
                {
                    _qsEvergageToken = Pane.GetSetting("_qsGoogleAnalyticsToken");
                    if (_qsEvergageToken.Contains("!"))
                    {
                        _qsEvergageToken = await Pane.GetReferenceValueAsync(_qsEvergageToken, cts);
                    }
                }
                else
                {
                    _qsEvergageToken = Pane.GetSetting("_qsGoogleAnalyticsToken");
                }
                // Both the resolved and the unresolved paths fall back to
                // aeConfigurationWizard.GetDefaultAccount() when the token is empty or begins with "*".
                if (string.IsNullOrEmpty(_qsEvergageToken) || _qsEvergageToken.StartsWith("*"))
                {
                    _qsEvergageToken = aeConfigurationWizard.GetDefaultAccount();
                }
            }

            // The start date is read from the same account-name setting that AebZ9w also reads.
            string startDate = null;
            if ((_qsEvergageQueryType == "Emails") || (_qsEvergageQueryType == "CTRData"))
            {
                startDate = Pane.GetSetting("_qsGoogleAnalyticsAccountName");
                // When useStoredDates is on, a "!" value is resolved here, and the check below
                // resolves it again if the result still contains "!". The check below also
                // resolves "!" values when useStoredDates is off, so the flag only adds this first
                // pass.
                if (Pane.IsSettingTrue("useStoredDates") && startDate.Contains("!"))
                {
                    startDate = await Pane.GetReferenceValueAsync(startDate, cts) ?? string.Empty;
                }
                if (startDate.Contains("!"))
                {
                    startDate = await Pane.GetReferenceValueAsync(startDate, cts) ?? string.Empty;
                }
            }
            // Holds the result frame; each branch either replaces it or adds to it.
            DataFrame returnObject = new DataFrame();

            /* User List */
            if (_qsEvergageQueryType == "UserList")
            {
                // Builds one column named projectID listing the account names, without making any
                // request.
                List<string> columnNames = aeConfigurationWizard.GetAccountNames();
                returnObject.addColumn(columnNames, "projectID");
            }
            else if (_qsEvergageQueryType == "AllProjects")
            {
                // Issues one "Emails" request per account name and combines the reshaped results
                // into returnObject.
                List<string> projectIdList = aeConfigurationWizard.GetAccountNames();
                foreach (string projectId in projectIdList)
                {
                    DataFrame responseDataFrame = new DataFrame();

                    // The loop variable becomes the token for this request, so after the loop the
                    // token holds the last project.
                    _qsEvergageToken = projectId;
                    // A leading "*" is removed before the name is used as the token and as the
                    // projectID value.
                    if (_qsEvergageToken.StartsWith("*"))
                    {
                        _qsEvergageToken = _qsEvergageToken.Substring(1);
                    }
                    // The URL has the shape ApiBaseUrl + "Emails?p=PRODUCT_ID", plus "&t=" and the
                    // escaped authentication token when one is set.
                    StringBuilder queryBuilder = new StringBuilder();
                    queryBuilder.Append(ApiBaseUrl).Append("Emails");

                    queryBuilder.Append("?p=" + "PRODUCT_ID");

                    if (!string.IsNullOrEmpty(Pane.authenticationToken))
                    {
                        queryBuilder.Append("&t=").Append(System.Uri.EscapeDataString(Pane.authenticationToken));
                    }

                    // AeQ3kYw receives the query type, the built URL and the token, and its
                    // DataFrame replaces the empty one created above.
                    responseDataFrame = await AeQ3kYw("Emails", queryBuilder, _qsEvergageToken, cts);

                    int nameIndex = -1;
                    int idIndex = -1;
                    // Finds the columns named "name" and "id"; if a name appears twice, the last
                    // key wins. Rows are reshaped only when both columns exist, and otherwise the
                    // frame is added as returned.
                    foreach (int keyIndex in responseDataFrame.ColumnNames.Keys)
                    {
                        if (responseDataFrame.ColumnNames[keyIndex] == "name")
                        {
                            nameIndex = keyIndex;
                        }
                        if (responseDataFrame.ColumnNames[keyIndex] == "id")
                        {
                            idIndex = keyIndex;
                        }
                    }

                    if (nameIndex > -1 && idIndex > -1)
                    {
                        /* Sort the campaigns because evergage doesn't sort them for us */
                        List<string> nameList = new List<string>();
                        for (int i = 0; i < responseDataFrame.RowCount; i++)
                        {
                            // Names beginning with "Campaign:" are gathered first and all other
                            // names afterwards, so campaigns always come before plain emails in
                            // the output.
                            if (responseDataFrame.AekqZX[nameIndex][i].StartsWith("Campaign:"))
                            {
                                // Joining name and id with the "ᴁ" separator lets one sort order
                                // the rows by name while keeping each id attached; the pair is
                                // split apart again below.
                                nameList.Add(responseDataFrame.AekqZX[nameIndex][i] + "ᴁ" + responseDataFrame.AekqZX[idIndex][i]);
                            }
                        }
                        // List.Sort uses the default string comparer, which follows the current
                        // culture. For example, ("Welcome","7"), ("Campaign: B","2") and
                        // ("Campaign: A","9") end up as Campaign: A/9, Campaign: B/2, Welcome/7.
                        nameList.Sort();

                        List<string> emailList = new List<string>();
                        for (int i = 0; i < responseDataFrame.RowCount; i++)
                        {
                            if (!responseDataFrame.AekqZX[nameIndex][i].StartsWith("Campaign:"))
                            {
                                emailList.Add(responseDataFrame.AekqZX[nameIndex][i] + "ᴁ" + responseDataFrame.AekqZX[idIndex][i]);
                            }
                        }
                        emailList.Sort();

                        // The rebuilt frame has three columns, projectID, name and id, which
                        // AekqZX fills by position 0, 1 and 2. The addColumn order here must
                        // therefore match those indexes.
                        responseDataFrame = new DataFrame();
                        responseDataFrame.addColumn(new List<string>(), "projectID");
                        responseDataFrame.addColumn(new List<string>(), "name");
                        responseDataFrame.addColumn(new List<string>(), "id");
                        foreach (string nameIdPair in nameList)
                        {
                            // Entries with no separator are skipped after splitting, and only the
                            // first two parts are used.
                            string[] nameIdPairSplit = nameIdPair.Split("ᴁ", System.StringSplitOptions.None);
                            if (nameIdPairSplit.Length > 1)
                            {
                                responseDataFrame.AekqZX[0].Add(_qsEvergageToken);
                                responseDataFrame.AekqZX[1].Add(nameIdPairSplit[0]);
                                responseDataFrame.AekqZX[2].Add(nameIdPairSplit[1]);
                            }
                        }

                        foreach (string nameIdPair in emailList)
                        {
                            string[] nameIdPairSplit = nameIdPair.Split("ᴁ", System.StringSplitOptions.None);
                            if (nameIdPairSplit.Length > 1)
                            {
                                responseDataFrame.AekqZX[0].Add(_qsEvergageToken);
                                responseDataFrame.AekqZX[1].Add(nameIdPairSplit[0]);
                                responseDataFrame.AekqZX[2].Add(nameIdPairSplit[1]);
                            }
                        }
                        // In this branch, padding runs only when the frame was rebuilt.
                        responseDataFrame.PadToLongestColumn();
                    }
                    /* Add To Main List */
                    if (returnObject.RowCount == 0)
                    {
                        // While the accumulated frame has no rows, the response replaces it
                        // outright. Once it has rows, each later response is passed to Aeqgv7z on
                        // the accumulated frame.
                        returnObject = responseDataFrame;
                    }
                    else
                    {
                        returnObject.Aeqgv7z(responseDataFrame);
                    }
                }
            }

            /* Campaign And Email */
            else if (_qsEvergageQueryType == "Emails")
            {
                // Makes a single request with the resolved token. It applies the same sorted,
                // campaign-first reshaping as "AllProjects", but with only name and id columns.
                DataFrame responseDataFrame = new DataFrame();

                StringBuilder queryBuilder = new StringBuilder();
                queryBuilder.Append(ApiBaseUrl).Append("Emails");

                queryBuilder.Append("?p=" + "PRODUCT_ID");

                if (!string.IsNullOrEmpty(Pane.authenticationToken))
                {
                    queryBuilder.Append("&t=").Append(System.Uri.EscapeDataString(Pane.authenticationToken));
                }

                responseDataFrame = await AeQ3kYw("Emails", queryBuilder, _qsEvergageToken, cts);


                int nameIndex = -1;
                int idIndex = -1;
                foreach (int keyIndex in responseDataFrame.ColumnNames.Keys)
                {
                    if (responseDataFrame.ColumnNames[keyIndex] == "name")
                    {
                        nameIndex = keyIndex;
                    }
                    if (responseDataFrame.ColumnNames[keyIndex] == "id")
                    {
                        idIndex = keyIndex;
                    }
                }

                if (nameIndex > -1 && idIndex > -1)
                {
                    /* Sort the campaigns because evergage doesn't sort them for us */
                    List<string> nameList = new List<string>();
                    for (int i = 0; i < responseDataFrame.RowCount; i++)
                    {
                        if (responseDataFrame.AekqZX[nameIndex][i].StartsWith("Campaign:"))
                        {
                            nameList.Add(responseDataFrame.AekqZX[nameIndex][i] + "ᴁ" + responseDataFrame.AekqZX[idIndex][i]);
                        }
                    }
                    nameList.Sort();

                    List<string> emailList = new List<string>();
                    for (int i = 0; i < responseDataFrame.RowCount; i++)
                    {
                        if (!responseDataFrame.AekqZX[nameIndex][i].StartsWith("Campaign:"))
                        {
                            emailList.Add(responseDataFrame.AekqZX[nameIndex][i] + "ᴁ" + responseDataFrame.AekqZX[idIndex][i]);
                        }
                    }
                    emailList.Sort();

                    responseDataFrame = new DataFrame();
                    responseDataFrame.addColumn(new List<string>(), "name");
                    responseDataFrame.addColumn(new List<string>(), "id");
                    foreach (string nameIdPair in nameList)
                    {
                        string[] nameIdPairSplit = nameIdPair.Split("ᴁ", System.StringSplitOptions.None);
                        if (nameIdPairSplit.Length > 1)
                        {
                            responseDataFrame.AekqZX[0].Add(nameIdPairSplit[0]);
                            responseDataFrame.AekqZX[1].Add(nameIdPairSplit[1]);
                        }
                    }

                    foreach (string nameIdPair in emailList)
                    {
                        string[] nameIdPairSplit = nameIdPair.Split("ᴁ", System.StringSplitOptions.None);
                        if (nameIdPairSplit.Length > 1)
                        {
                            responseDataFrame.AekqZX[0].Add(nameIdPairSplit[0]);
                            responseDataFrame.AekqZX[1].Add(nameIdPairSplit[1]);
                        }
                    }
                }
                // Unlike the "AllProjects" branch, padding here runs whether or not the frame was
                // rebuilt.
                responseDataFrame.PadToLongestColumn();
                if (returnObject.RowCount == 0)
                {
                    returnObject = responseDataFrame;
                }
                else
                {
                    returnObject.Aeqgv7z(responseDataFrame);
                }
            }

            /* CTR Data */
            else if (_qsEvergageQueryType == "CTRData")
            {
                // Builds ApiBaseUrl + "EmailCTR?startDate=<escaped start
                // date>&endDate=&p=PRODUCT_ID", so the end date is sent empty, then adds "&t="
                // with the escaped authentication token when one is set.
                StringBuilder queryBuilder = new StringBuilder();

                queryBuilder.Append(ApiBaseUrl).Append("EmailCTR?startDate=")
                    .Append(System.Uri.EscapeDataString(startDate))
                    .Append("&endDate=")
                    .Append("&p=" + "PRODUCT_ID");

                if (!string.IsNullOrEmpty(Pane.authenticationToken))
                {
                    queryBuilder.Append("&t=").Append(System.Uri.EscapeDataString(Pane.authenticationToken));
                }
                // The response frame becomes the result without reshaping, and its columns are
                // converted below.
                returnObject = await AeQ3kYw(_qsEvergageQueryType, queryBuilder, _qsEvergageToken, cts);
            }

            /* Data Formatting */
            if (_qsEvergageQueryType == "CTRData" && returnObject.RowCount > 0)
            {
                // Each known column is converted in place only when the frame has rows and
                // Ae7jq6g8z returns an index above -1 for its name. The column keeps its original
                // name.
                int field;
                field = returnObject.Ae7jq6g8z("dateToConvert");
                if (field > -1)
                {
                    List<DateTime?> formattedRunDateList = new List<DateTime?>(returnObject.RowCount);
                    // The dateToConvert and runDate columns are replaced with the DateTime? list
                    // that AeQ1wjJ returns for the pattern "yyyy-MM-dd HH:mm:ss".
                    formattedRunDateList = returnObject.AeQ1wjJ(field, "yyyy-MM-dd HH:mm:ss");
                    returnObject.ReplaceColumn(field, formattedRunDateList, returnObject.ColumnNames[field]);
                }

                field = returnObject.Ae7jq6g8z("runDate");
                if (field > -1)
                {
                    List<DateTime?> formattedRunDateList = new List<DateTime?>(returnObject.RowCount);
                    formattedRunDateList = returnObject.AeQ1wjJ(field, "yyyy-MM-dd HH:mm:ss");
                    returnObject.ReplaceColumn(field, formattedRunDateList, returnObject.ColumnNames[field]);
                }

                // The impressionsSum, clicks, conversions and deliveries columns are replaced with
                // the double? list that Ae0ywW returns.
                field = returnObject.Ae7jq6g8z("impressionsSum");
                if (field > -1)
                {
                    List<double?> formattedImpressionsSumList = new List<double?>(returnObject.RowCount);
                    formattedImpressionsSumList = returnObject.Ae0ywW(field);
                    returnObject.ReplaceColumn(field, formattedImpressionsSumList, returnObject.ColumnNames[field]);
                }

                field = returnObject.Ae7jq6g8z("clicks");
                if (field > -1)
                {
                    List<double?> formattedClicksList = new List<double?>(returnObject.RowCount);
                    formattedClicksList = returnObject.Ae0ywW(field);
                    returnObject.ReplaceColumn(field, formattedClicksList, returnObject.ColumnNames[field]);
                }

                field = returnObject.Ae7jq6g8z("conversions");
                if (field > -1)
                {
                    List<double?> formattedConversionsList = new List<double?>(returnObject.RowCount);
                    formattedConversionsList = returnObject.Ae0ywW(field);
                    returnObject.ReplaceColumn(field, formattedConversionsList, returnObject.ColumnNames[field]);
                }

                field = returnObject.Ae7jq6g8z("deliveries");
                if (field > -1)
                {
                    List<double?> formattedDeliveriesList = new List<double?>(returnObject.RowCount);
                    formattedDeliveriesList = returnObject.Ae0ywW(field);
                    returnObject.ReplaceColumn(field, formattedDeliveriesList, returnObject.ColumnNames[field]);
                }
            }
            // Returns the objects() of whichever frame the branches left in returnObject.
            return returnObject.objects();

        }

    }
}
