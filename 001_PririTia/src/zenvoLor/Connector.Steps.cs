using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.zenvoLor
{
    internal class FacebookAdAccount
    {
        internal string id { get; set; }
        internal string name { get; set; }
        internal string Ae3qzBQ { get; set; }
        /// <summary>
        /// The lists start empty so they can be filled without null checks.
        /// </summary>
        internal List<FacebookCampaign> campaigns { get; set; } = new List<FacebookCampaign>();
        internal List<FacebookAdSet> adSets { get; set; } = new List<FacebookAdSet>();
        internal List<FacebookAd> ads { get; set; } = new List<FacebookAd>();
    }

    internal class FacebookCampaign
    {
        internal string id { get; set; }
        internal string name { get; set; }
        internal string Ae2kqqv { get; set; }
        internal string AeJVBZ { get; set; }
        internal string AekXg1q { get; set; }
        internal string createdTime { get; set; }
    }

    internal class FacebookAdSet
    {
        internal string id { get; set; }
        internal string name { get; set; }
        internal string Ae2kqqv { get; set; }
        internal string campaignId { get; set; }
        internal string AeJVBZ { get; set; }
    }

    internal class FacebookAd
    {
        internal string id { get; set; }
        internal string name { get; set; }
        internal string Ae2kqqv { get; set; }
        internal string campaignId { get; set; }
        internal string adSetId { get; set; }
        internal string AeJVBZ { get; set; }
    }

    internal class AutoName
    {
        internal string Category { get; set; }
        internal string Title { get; set; }
        internal string ApiName { get; set; }
        internal string AeXZ3q8w { get; set; }
    }

    internal partial class Connector
    {
        internal static Connector Current;

        public Connector(WorkbookPane pane)
        {
            // Publishes this instance through Current before anything else in the constructor
            // runs.
            Current = this;
            // FlattenJson reads its skip lists and label cache through Instance.
            Instance = this;
            Pane = pane;

            string[] folders = [aeCore.NAMESPACE];
            string dllSuffix = aeCore._dll;
            string configSuffix = aeCore._config;
            foreach (string folder in folders)
            {
                string sourcePath = aeCore.CombinePath(aeCore.AejzBq, folder + dllSuffix);
                if (aeCore.Aek9jKg(sourcePath))
                {
                    string targetPath = aeCore.CombinePath(aeCore.UserRoot, folder + configSuffix);
                    bool upToDate = aeCore.Aek9jKg(targetPath);
                    // The copy is made when the target is missing or older than the source. At
                    // this point the flag only means that the target exists.
                    if (upToDate)
                    {
                        DateTime sourceTime = aeCore.Ae7j9zzb(sourcePath);
                        DateTime targetTime = aeCore.Ae7j9zzb(targetPath);
                        if (sourceTime > targetTime) upToDate = false;
                    }
                    if (!upToDate)
                    {
                        aeCore.Ae0kgWk(sourcePath, targetPath);
                        // Stamping the current time makes the target newer than the source, so
                        // later loads skip the copy until the source changes again.
                        aeCore.AeJZ0zW(targetPath, DateTime.Now);
                    }
                }
                else
                    aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore._attempted + folder);
            }
        }

        bool AeXk8v8y { get; set; }

        /// <summary>
        /// Relative paths are appended directly after the trailing slash.
        /// </summary>
        internal static string ApiBaseUrl = "https://graph.facebook.com/v24.0/";

        internal static Dictionary<string, Dictionary<string, FacebookAdAccount>> AdAccountsByLogin = [];

        private static long Ae4jbG3w = 0;

        public static string Aej3gq3q => typeof(Connector).Namespace.Replace(aeCore._AE, string.Empty);

        public static WorkbookPane Pane { get; set; } = null;

        internal static List<string> StepLines { get; set; } = [];

        public string AexJjx() => Aej3gq3q;

        public string AeQ4yGk() => ServiceName;

        public NameValueCollection AeJqVJ() => Aeq0gzv;

        /// <summary>
        /// A new collection is built on every access.
        /// </summary>
        public static NameValueCollection Aeq0gzv => new() {
            { aeCore._appID, $"ᴁ{aeCore._appID}" },
            { aeCore._github, $"https://github.com/{aeCore._AE_UC}/{aeCore._AE}{aeCore.NAMESPACE}" },
            { aeCore._webcast, $"https://connectors.example/solutions/excel/{aeCore.NAMESPACE}" }
        };

        public static string ServiceName { get; } = "Facebook Ads";

        private async Task<object> AeV9xzx(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            // An empty token, or one starting with '*', is treated as absent and replaced by the
            // value from aeFacebookAdsLogin.
            string token = GetSetting(aeCore._AccessToken);
            if (String.IsNullOrEmpty(token) || token.StartsWith('*'))
                token = aeFacebookAdsLogin.GetTemplateCustomer();
            aeFacebookAdsLogin.RemoveSpecifiedFromCustomerList(token);

            // Waits for aeCore's readiness task before building the request.
            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK;

            // The request string is the key, then aeCore.MessageSeparator, then the token.
            return aeCore.ErrorTable(aeCore._AccessToken + aeCore.MessageSeparator + token);
        }

        public async Task<List<string>> OpenEditor(
            string AeVY0kJ,
            List<string> stepLines,
            CancellationTokenSource cts
        )
        {
            // On cancellation the incoming list is returned untouched, before any shared state
            // changes.
            if (cts.IsCancellationRequested) return stepLines;
            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK;
            // These statics are shared by all calls, so the latest call's token source and list
            // replace any earlier ones.
            Ae1xQv5v = cts;
            StepLines = stepLines;
            // This is false here and true in RunFunction, so it records which of the two entry points
            // ran last.
            AeXk8v8y = false;

            if (AeVY0kJ == aeCore.NA)
            {
                const string howItWorksPrompt = "Has_a__how_does_it_work?";
                return await Pane.Aeq4y6bj(howItWorksPrompt, stepLines, 700, 800, cts);
            }
            else if (AeVY0kJ == aeCore.NAI)
            {
                const string dateAxisPrompt = "Has_Date_X-axis?";
                return await Pane.Aeq4y6bj(dateAxisPrompt, stepLines, 700, 800, cts);
            }
            else if (AeVY0kJ == aeCore.NAN)
            {
                const string measurePrompt = "Has_a_measure?";
                return await Pane.Aeq4y6bj(measurePrompt, stepLines, 700, 800, cts);
            }

            // An unrecognized query type returns the list unchanged.
            return stepLines;
        }

        public async Task<object> RunFunction(
            string AeVY0kJ,
            string AeV9jgZ,
            CancellationTokenSource cts
        )
        {
            if (cts.IsCancellationRequested) return null;
            AeXk8v8y = true;

            object result = null;

            if (AeVY0kJ == aeCore.AeO3q)
                result = await AeQ0q5g5k(AeV9jgZ, cts);
            else if (AeVY0kJ == aeCore.AeO7q)
                result = await Ae7g0jB(AeV9jgZ, cts);
            else if (AeVY0kJ == aeCore.AeO8q)
                result = await Aew6qV(AeV9jgZ, cts);

            // An unrecognized query type gives null, the same as cancellation.
            return result;
        }
    }

    /// <summary>
    /// Token codes: 0 end or unrecognized, 1 and 2 braces, 3 and 4 brackets, 5 colon, 6 comma, 7
    /// string, 8 number, 9 true, 10 false, 11 null.
    /// </summary>
    public class JsonMapDecoder
    {
        public const int AeKk5qX = 0;
        public const int AejBbg = 1;
        public const int AejK8yJ = 2;
        public const int AejJV1y = 3;
        public const int AeJzw7w = 4;
        public const int AekZy7q = 5;
        public const int Ae3kz0yJ = 6;
        public const int Ae3xY1kx = 7;
        public const int Ae7xy4kj = 8;
        public const int Aekkq5v = 9;
        public const int AeK8zYx = 10;
        public const int AeKk3qk = 11;
        private const int Ae0jVJ8j = 2000;

        public static object JsonDecode(string AebJvZ)
        {
            // The success flag is discarded, so a failure cannot be told apart from a JSON null.
            bool success = true;
            return JsonDecode(AebJvZ, ref success);
        }

        /// <summary>
        /// Null input gives null with success left true, and empty or whitespace-only input fails.
        /// Only the first value is parsed, and anything after it is not examined.
        /// </summary>
        public static object JsonDecode(string AebJvZ, ref bool Ae7vVjg)
        {
            Ae7vVjg = true;
            if (AebJvZ != null)
            {
                char[] chars = AebJvZ.ToCharArray();
                int index = 0;
                return AekX6j5y(chars, ref index, ref Ae7vVjg);
            }
            return null;
        }

        protected static JsonObjectMap<string, object> AeXGWq(char[] AebJvZ, ref int AevG6gx,
            ref bool Ae7vVjg)
        {
            JsonObjectMap<string, object> table = new JsonObjectMap<string, object>();

            // Consumes the opening brace that the caller only peeked.
            AeK6bbg(AebJvZ, ref AevG6gx);
            int token;
            bool done = false;
            while (!done)
            {
                // The raw codes are 0 for end or unknown, 6 for comma and 2 for closing brace.
                // Commas are skipped rather than required, so {"a":1 "b":2} is accepted.
                token = Ae8kbKW(AebJvZ, AevG6gx);
                if (token == 0)
                {
                    Ae7vVjg = false;
                    return null;
                }
                if (token == 6)
                {
                    AeK6bbg(AebJvZ, ref AevG6gx);
                    continue;
                }
                if (token == 2)
                {
                    AeK6bbg(AebJvZ, ref AevG6gx);
                    return table;
                }
                string key = Ae2x0g3w9j(AebJvZ, ref AevG6gx, ref Ae7vVjg);
                if (Ae7vVjg == false)
                {
                    Ae7vVjg = false;
                    return null;
                }
                // The token after a key must be the colon.
                token = AeK6bbg(AebJvZ, ref AevG6gx);
                if (token != AekZy7q)
                {
                    Ae7vVjg = false;
                    return null;
                }
                object value = AekX6j5y(AebJvZ, ref AevG6gx, ref Ae7vVjg);
                if (Ae7vVjg == false)
                {
                    Ae7vVjg = false;
                    return null;
                }
                table[key] = value;
            }

            return table;
        }

        protected static System.Collections.ArrayList Ae8kxjb(char[] AebJvZ, ref int AevG6gx,
            ref bool Ae7vVjg)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            AeK6bbg(AebJvZ, ref AevG6gx);
            bool done = false;
            while (!done)
            {
                // The codes 0, 6 and 4 mean end or unknown, comma and closing bracket. As with
                // objects, commas between elements are optional.
                int token = Ae8kbKW(AebJvZ, AevG6gx);
                if (token == 0)
                {
                    Ae7vVjg = false;
                    return null;
                }
                if (token == 6)
                {
                    AeK6bbg(AebJvZ, ref AevG6gx);
                    continue;
                }
                if (token == 4)
                {
                    AeK6bbg(AebJvZ, ref AevG6gx);
                    break;
                }
                object value;
                value = AekX6j5y(AebJvZ, ref AevG6gx, ref Ae7vVjg);
                if (Ae7vVjg == false) return null;
                list.Add(value);
            }
            return list;
        }

        /// <summary>
        /// Dispatches on a peeked token. Strings, numbers, objects and arrays consume their own
        /// opening character, while the three literals are consumed here. A JSON null and a failure
        /// both return null, so callers must read the flag to tell them apart.
        /// </summary>
        protected static object AekX6j5y(char[] AebJvZ, ref int AevG6gx, ref bool Ae7vVjg)
        {
            switch (Ae8kbKW(AebJvZ, AevG6gx))
            {
                case Ae3xY1kx:
                    return Ae2x0g3w9j(AebJvZ, ref AevG6gx, ref Ae7vVjg);
                case Ae7xy4kj:
                    return AexgWZ(AebJvZ, ref AevG6gx, ref Ae7vVjg);
                case AejBbg:
                    return AeXGWq(AebJvZ, ref AevG6gx, ref Ae7vVjg);
                case AejJV1y:
                    return Ae8kxjb(AebJvZ, ref AevG6gx, ref Ae7vVjg);
                case Aekkq5v:
                    AeK6bbg(AebJvZ, ref AevG6gx);
                    return true;
                case AeK8zYx:
                    AeK6bbg(AebJvZ, ref AevG6gx);
                    return false;
                case AeKk3qk:
                    AeK6bbg(AebJvZ, ref AevG6gx);
                    return null;
                case AeKk5qX:
                default:
                    // End of input or an unrecognized character ends up here.
                    Ae7vVjg = false;
                    break;
            }
            return null;
        }

        protected static string Ae2x0g3w9j(char[] AebJvZ, ref int AevG6gx, ref bool Ae7vVjg)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(Ae0jVJ8j);

            Aex3jkK(AebJvZ, ref AevG6gx);

            // Takes the next non-space character as the opening quote without checking it.
            char current = AebJvZ[AevG6gx++];

            bool closed = false;
            while (!closed)
            {
                if (AevG6gx == AebJvZ.Length)
                    break;

                current = AebJvZ[AevG6gx++];
                if (current == '"')
                {
                    closed = true;
                    break;
                }

                if (current == '\\')
                {
                    if (AevG6gx == AebJvZ.Length)
                        break;
                    current = AebJvZ[AevG6gx++];
                    if (current == '"')
                        builder.Append('"');
                    else if (current == '\\')
                        builder.Append('\\');
                    else if (current == '/')
                        builder.Append('/');
                    else if (current == 'b')
                        builder.Append('\b');
                    else if (current == 'f')
                        builder.Append('\f');
                    else if (current == 'n')
                        builder.Append('\n');
                    else if (current == 'r')
                        builder.Append('\r');
                    else if (current == 't')
                        builder.Append('\t');
                    else if (current == 'u')
                    {
                        if (AebJvZ.Length - AevG6gx < 4)
                            break;
                        uint codePoint;
                        // If the four characters are not valid hex, the whole decode fails. The
                        // assignment also writes the parse result into the success flag.
                        if ((Ae7vVjg = UInt32.TryParse(new string(AebJvZ, AevG6gx, 4), System.Globalization.NumberStyles.HexNumber,
                            System.Globalization.CultureInfo.InvariantCulture, out codePoint)) == false)
                            return aeCore._empty;
                        try
                        {
                            string convertedUTF32Char = ((char)codePoint).ToString();
                            builder.Append(convertedUTF32Char);
                            AevG6gx += 4;
                        }
                        catch
                        {
                            builder.Append((char)codePoint);
                            AevG6gx += 4;
                        }
                    }
                    // Escaped characters other than the ones listed are dropped without appending
                    // anything.
                    continue;
                }
                builder.Append(current);
            }

            // Reaching the end of input before a closing quote means failure, and null is
            // returned.
            if (closed == false)
            {
                Ae7vVjg = false;
                return null;
            }

            return builder.ToString();
        }

        protected static double AexgWZ(char[] AebJvZ, ref int AevG6gx, ref bool Ae7vVjg)
        {
            Aex3jkK(AebJvZ, ref AevG6gx);

            int lastIndex = Ae6q4wj9b(AebJvZ, AevG6gx);
            // For "12.5," starting at index 0, Ae6q4wj9b returns 3, so length is 4 and the index
            // moves to 4, the comma.
            int length = lastIndex - AevG6gx + 1;

            double number;

            // When the parse fails, the flag is cleared and 0 is returned. The index still moves
            // past the scanned run.
            Ae7vVjg = Double.TryParse(new string(AebJvZ, AevG6gx, length), System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out number);
            AevG6gx = lastIndex + 1;

            return number;
        }

        protected static int Ae6q4wj9b(char[] AebJvZ, int AevG6gx)
        {
            int i = AevG6gx;
            for (; i < AebJvZ.Length; i++)
                if ((aeCore._000123456789 + aeCore._dash + aeCore._period +
                    aeCore.AeKokB).IndexOf(AebJvZ[i]) == -1)
                    break;
            // Returns the index of the last character in the accepted set, or one before the start
            // if the first character is outside it.
            return i - 1;
        }

        protected static void Aex3jkK(char[] AebJvZ, ref int AevG6gx)
        {
            while (AevG6gx < AebJvZ.Length)
            {
                if (" \t\n\r".IndexOf(AebJvZ[AevG6gx]) == -1)
                    break;
                AevG6gx++;
            }
        }

        /// <summary>
        /// Works on a copy of the index, so the caller's position is left unchanged.
        /// </summary>
        protected static int Ae8kbKW(char[] AebJvZ, int AevG6gx)
        {
            int peekIndex = AevG6gx;
            return AeK6bbg(AebJvZ, ref peekIndex);
        }

        /// <summary>
        /// Reads one token and advances past it. For a quote or a number, only the first character
        /// is consumed, so callers peek first and let the string and number readers start from the
        /// unconsumed position.
        /// </summary>
        protected static int AeK6bbg(char[] AebJvZ, ref int AevG6gx)
        {
            Aex3jkK(AebJvZ, ref AevG6gx);

            if (AevG6gx == AebJvZ.Length)
                return AeKk5qX;

            char current = AebJvZ[AevG6gx++];

            switch (current)
            {
                case '{':
                    return AejBbg;
                case '}':
                    return AejK8yJ;
                case '[':
                    return AejJV1y;
                case ']':
                    return AeJzw7w;
                case ',':
                    return Ae3kz0yJ;
                case '"':
                    return Ae3xY1kx;
                // Only '-' or a digit starts a number. A leading '+' or '.' gives code 0.
                case '-':
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    return Ae7xy4kj;
                case ':':
                    return AekZy7q;
                default:
                    // Steps back so the literal checks start at the unrecognized character. If
                    // none of them matches, the index stays there and 0 is returned.
                    AevG6gx--;
                    int remaining = AebJvZ.Length - AevG6gx;

                    // Each check first makes sure enough characters remain, so the lookups stay in
                    // bounds. "false" needs five characters, "true" and "null" need four.
                    if (remaining >= 5)
                    {
                        if (AebJvZ[AevG6gx] == 'f' && AebJvZ[AevG6gx + 1] == 'a' &&
                            AebJvZ[AevG6gx + 2] == 'l' && AebJvZ[AevG6gx + 3] == 's' && AebJvZ[AevG6gx + 4] == 'e')
                        {
                            AevG6gx += 5;
                            return AeK8zYx;
                        }
                    }

                    if (remaining >= 4)
                    {
                        if (AebJvZ[AevG6gx] == 't' && AebJvZ[AevG6gx + 1] == 'r' &&
                            AebJvZ[AevG6gx + 2] == 'u' && AebJvZ[AevG6gx + 3] == 'e')
                        {
                            AevG6gx += 4;
                            return Aekkq5v;
                        }

                        if (AebJvZ[AevG6gx] == 'n' &&
                            AebJvZ[AevG6gx + 1] == 'u' && AebJvZ[AevG6gx + 2] == 'l'
                            && AebJvZ[AevG6gx + 3] == 'l')
                        {
                            AevG6gx += 4;
                            return AeKk3qk;
                        }
                    }

                    return AeKk5qX;
            }
        }
    }
}
