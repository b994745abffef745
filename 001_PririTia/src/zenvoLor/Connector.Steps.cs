/*
 * Holds the ad account data model (accounts with their campaigns, ad sets and ads, plus a naming
 * record), the Connector's shared static state and request routing, and a hand-written JSON
 * decoder. The Connector constructor publishes itself through static fields, then copies one file
 * into the user folder when the copy there is absent or older. OpenEditor and RunFunction both
 * take a code and a CancellationTokenSource; OpenEditor stores the token source and step lines in
 * shared state and opens a pane page, while RunFunction passes the second string to one of three
 * handlers. JsonMapDecoder parses by recursive descent, passing one shared index and one success
 * flag by ref through every reader.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// Groups one account's campaigns, ad sets and ads. Each list starts empty rather than null, so
    /// callers can Add or enumerate without a null check.
    /// </summary>
    internal class FacebookAdAccount
    {
        internal string id { get; set; }
        internal string name { get; set; }
        internal string Ae3qzBQ { get; set; }
        internal List<FacebookCampaign> campaigns { get; set; } = new List<FacebookCampaign>();
        internal List<FacebookAdSet> adSets { get; set; } = new List<FacebookAdSet>();
        internal List<FacebookAd> ads { get; set; } = new List<FacebookAd>();
    }

    /// <summary>
    /// Every field is a string, including createdTime, so any date handling happens in the caller,
    /// not here.
    /// </summary>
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
        /// <summary>
        /// Points to the owning campaign by its id string, not by an object reference.
        /// </summary>
        internal string campaignId { get; set; }
        internal string AeJVBZ { get; set; }
    }

    /// <summary>
    /// Refers to both its campaign and its ad set by id strings, so a lookup must match these
    /// against the id fields of the other types.
    /// </summary>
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
        /// <summary>
        /// Static and replaced by every constructor call, so it always refers to the most recently
        /// built Connector.
        /// </summary>
        internal static Connector Current;

        public Connector(WorkbookPane pane)
        {
            // Publishes this instance through Current before anything else in the constructor
            // runs.
            Current = this;
            // FlattenJson reads its skip lists and label cache through Instance.
            Instance = this;
            Pane = pane;

            // The array has exactly one element, so the loop body runs once.
            string[] folders = [aeCore.NAMESPACE];
            string dllSuffix = aeCore._dll;
            string configSuffix = aeCore._config;
            foreach (string folder in folders)
            {
                // The source is built from aeCore.AejzBq and the target from aeCore.UserRoot, with
                // the same folder name but different suffixes.
                string sourcePath = aeCore.CombinePath(aeCore.AejzBq, folder + dllSuffix);
                // If Aek9jKg returns false for the source, nothing is copied; the else branch
                // passes aeCore._attempted joined with the folder name to
                // aeCore.Ae5vj1jK.AeJ3y3jJ.
                if (aeCore.Aek9jKg(sourcePath))
                {
                    string targetPath = aeCore.CombinePath(aeCore.UserRoot, folder + configSuffix);
                    bool upToDate = aeCore.Aek9jKg(targetPath);
                    // The timestamps are compared only when Aek9jKg returned true for the target.
                    // If it returned false, the copy happens without a comparison.
                    if (upToDate)
                    {
                        DateTime sourceTime = aeCore.Ae7j9zzb(sourcePath);
                        DateTime targetTime = aeCore.Ae7j9zzb(targetPath);
                        // An equal or later target time leaves upToDate true and skips the copy.
                        if (sourceTime > targetTime) upToDate = false;
                    }
                    if (!upToDate)
                    {
                        aeCore.Ae0kgWk(sourcePath, targetPath);
                        // Setting the target's time to now after copying makes its time later than
                        // the source's, so the next construction skips the copy until the source
                        // changes again.
                        aeCore.AeJZ0zW(targetPath, DateTime.Now);
                    }
                }
                else
                    aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore._attempted + folder);
            }
        }

        bool AeXk8v8y { get; set; }

        /// <summary>
        /// Ends in a slash, so relative Graph API paths can be appended directly.
        /// </summary>
        internal static string ApiBaseUrl = "https://graph.facebook.com/v24.0/";

        /// <summary>
        /// Static, so every Connector instance shares the same two-level dictionary. It starts
        /// empty.
        /// </summary>
        internal static Dictionary<string, Dictionary<string, FacebookAdAccount>> AdAccountsByLogin = [];

        private static long Ae4jbG3w = 0;

        /// <summary>
        /// String.Replace removes every occurrence of aeCore._AE from the namespace, not just the
        /// first.
        /// </summary>
        public static string Aej3gq3q => typeof(Connector).Namespace.Replace(aeCore._AE, string.Empty);

        /// <summary>
        /// Static but assigned in the constructor, so every instance uses the pane given to the
        /// most recent constructor call. It stays null until a Connector is built.
        /// </summary>
        public static WorkbookPane Pane { get; set; } = null;

        /// <summary>
        /// Static and overwritten by each OpenEditor call with the caller's list reference.
        /// </summary>
        internal static List<string> StepLines { get; set; } = [];

        /// <summary>
        /// These three instance members return the static values, so all instances report the same
        /// data.
        /// </summary>
        public string AexJjx() => Aej3gq3q;

        public string AeQ4yGk() => ServiceName;

        public NameValueCollection AeJqVJ() => Aeq0gzv;

        /// <summary>
        /// A new collection is built on every read, so a caller that changes the result does not
        /// affect later reads.
        /// </summary>
        public static NameValueCollection Aeq0gzv => new() {
            { aeCore._appID, $"ᴁ{aeCore._appID}" },
            { aeCore._github, $"https://github.com/{aeCore._AE_UC}/{aeCore._AE}{aeCore.NAMESPACE}" },
            { aeCore._webcast, $"https://connectors.example/solutions/excel/{aeCore.NAMESPACE}" }
        };

        public static string ServiceName { get; } = "Facebook Ads";

        /// <summary>
        /// Returns null at once if cancellation was already requested. Otherwise it picks a token,
        /// passes it to RemoveSpecifiedFromCustomerList, waits on aeCore.Ae6k6q7zK if
        /// aeCore.Ae8xbQZ is false, and returns what aeCore.ErrorTable gives for the combined
        /// string.
        /// </summary>
        private async Task<object> AeV9xzx(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            // An empty token, or one starting with '*', is treated as absent and replaced by the
            // value from aeFacebookAdsLogin.
            string token = GetSetting(aeCore._AccessToken);
            if (String.IsNullOrEmpty(token) || token.StartsWith('*'))
                token = aeFacebookAdsLogin.GetTemplateCustomer();
            // Runs for whichever token was chosen, whether it came from settings or from the
            // template.
            aeFacebookAdsLogin.RemoveSpecifiedFromCustomerList(token);

            // The await happens only while the flag is false, so once it is true this step costs
            // nothing.
            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK;

            // The request string is the key, then aeCore.MessageSeparator, then the token.
            return aeCore.ErrorTable(aeCore._AccessToken + aeCore.MessageSeparator + token);
        }

        /// <summary>
        /// Returns the caller's stepLines unchanged when cancelled or when the code matches none of
        /// the three values. Otherwise it returns whatever the opened page returns.
        /// </summary>
        public async Task<List<string>> OpenEditor(
            string AeVY0kJ,
            List<string> stepLines,
            CancellationTokenSource cts
        )
        {
            // Checked before the await and before any shared state is written, so a cancelled call
            // leaves Ae1xQv5v and StepLines as they were.
            if (cts.IsCancellationRequested) return stepLines;
            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK;
            Ae1xQv5v = cts;
            StepLines = stepLines;
            // This is false here and true in RunFunction, so it records which of the two entry points
            // ran last.
            AeXk8v8y = false;

            // The codes are compared with ==, which is ordinal and case-sensitive for strings.
            // Each match opens a page at the same 700 by 800 size, with a different prompt.
            if (AeVY0kJ == aeCore.NA)
            {
                const string howItWorksPrompt = "Has_a__how_does_it_work?";
                // Pane is static and starts as null, so calling this before any Connector has been
                // constructed throws a NullReferenceException.
                return await Pane.OpenPageAsync(howItWorksPrompt, stepLines, 700, 800, cts);
            }
            else if (AeVY0kJ == aeCore.NAI)
            {
                const string dateAxisPrompt = "Has_Date_X-axis?";
                return await Pane.OpenPageAsync(dateAxisPrompt, stepLines, 700, 800, cts);
            }
            else if (AeVY0kJ == aeCore.NAN)
            {
                const string measurePrompt = "Has_a_measure?";
                return await Pane.OpenPageAsync(measurePrompt, stepLines, 700, 800, cts);
            }

            return stepLines;
        }

        /// <summary>
        /// Unlike OpenEditor, this does not wait on aeCore.Ae6k6q7zK. It returns null when
        /// cancelled or when the code matches no handler.
        /// </summary>
        public async Task<object> RunFunction(
            string AeVY0kJ,
            string AeV9jgZ,
            CancellationTokenSource cts
        )
        {
            if (cts.IsCancellationRequested) return null;
            AeXk8v8y = true;

            object result = null;

            // The codes are tested in order and only the first match runs. AeV9jgZ and the same
            // cts go to the chosen handler.
            if (AeVY0kJ == aeCore.AeO3q)
                result = await AeQ0q5g5k(AeV9jgZ, cts);
            else if (AeVY0kJ == aeCore.AeO7q)
                result = await Ae7g0jB(AeV9jgZ, cts);
            else if (AeVY0kJ == aeCore.AeO8q)
                result = await Aew6qV(AeV9jgZ, cts);

            return result;
        }
    }

    /// <summary>
    /// ReadToken returns the integer token codes below. Objects become JsonObjectMap, arrays become
    /// ArrayList, numbers become double, and true, false and null map to the matching C# values.
    /// </summary>
    public class JsonMapDecoder
    {
        public const int TokenNone = 0;
        public const int TokenObjectStart = 1;
        public const int TokenObjectEnd = 2;
        public const int TokenArrayStart = 3;
        public const int TokenArrayEnd = 4;
        public const int TokenColon = 5;
        public const int TokenComma = 6;
        public const int TokenString = 7;
        public const int TokenNumber = 8;
        public const int TokenTrue = 9;
        public const int TokenFalse = 10;
        public const int TokenNull = 11;
        /// <summary>
        /// This is only the StringBuilder's starting capacity. Longer strings still grow past it.
        /// </summary>
        private const int BuilderCapacity = 2000;

        /// <summary>
        /// Discards the success flag, so a caller cannot tell a parse failure from a JSON null.
        /// </summary>
        public static object JsonDecode(string json)
        {
            bool success = true;
            return JsonDecode(json, ref success);
        }

        /// <summary>
        /// Null input returns null with success left true. Only the first value is read, so any
        /// text after it is ignored.
        /// </summary>
        public static object JsonDecode(string json, ref bool success)
        {
            success = true;
            if (json != null)
            {
                char[] chars = json.ToCharArray();
                int index = 0;
                return ReadValue(chars, ref index, ref success);
            }
            return null;
        }

        /// <summary>
        /// Consumes the opening brace, then loops until a closing brace. Commas are consumed
        /// wherever they appear, so separators are neither required nor counted. Running out of
        /// input sets success to false and returns null.
        /// </summary>
        protected static JsonObjectMap<string, object> ReadObject(char[] json, ref int index,
            ref bool success)
        {
            JsonObjectMap<string, object> table = new JsonObjectMap<string, object>();

            ReadToken(json, ref index);
            int token;
            bool done = false;
            while (!done)
            {
                token = PeekToken(json, index);
                if (token == TokenNone)
                {
                    success = false;
                    return null;
                }
                if (token == TokenComma)
                {
                    ReadToken(json, ref index);
                    continue;
                }
                if (token == TokenObjectEnd)
                {
                    ReadToken(json, ref index);
                    return table;
                }
                // ReadString skips whatever character comes first, expecting it to be the opening
                // quote of the key.
                string key = ReadString(json, ref index, ref success);
                if (success == false)
                {
                    success = false;
                    return null;
                }
                // Unlike PeekToken, ReadToken moves the index past the colon so that ReadValue
                // starts at the value.
                token = ReadToken(json, ref index);
                if (token != TokenColon)
                {
                    success = false;
                    return null;
                }
                object value = ReadValue(json, ref index, ref success);
                if (success == false)
                {
                    success = false;
                    return null;
                }
                table[key] = value;
            }

            return table;
        }

        /// <summary>
        /// Mirrors ReadObject but collects values in order. Reaching the closing bracket breaks out
        /// of the loop and returns the list.
        /// </summary>
        protected static System.Collections.ArrayList ReadArray(char[] json, ref int index,
            ref bool success)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            ReadToken(json, ref index);
            bool done = false;
            while (!done)
            {
                int token = PeekToken(json, index);
                if (token == TokenNone)
                {
                    success = false;
                    return null;
                }
                if (token == TokenComma)
                {
                    ReadToken(json, ref index);
                    continue;
                }
                if (token == TokenArrayEnd)
                {
                    ReadToken(json, ref index);
                    break;
                }
                object value;
                value = ReadValue(json, ref index, ref success);
                // On failure the partly filled list is dropped and null is returned. The flag
                // stays false for every caller up the chain.
                if (success == false) return null;
                list.Add(value);
            }
            return list;
        }

        /// <summary>
        /// Peeks without moving the index, so each reader it calls consumes its own opening
        /// character.
        /// </summary>
        protected static object ReadValue(char[] json, ref int index, ref bool success)
        {
            switch (PeekToken(json, index))
            {
                case TokenString:
                    return ReadString(json, ref index, ref success);
                case TokenNumber:
                    return ReadNumber(json, ref index, ref success);
                case TokenObjectStart:
                    return ReadObject(json, ref index, ref success);
                case TokenArrayStart:
                    return ReadArray(json, ref index, ref success);
                case TokenTrue:
                    ReadToken(json, ref index);
                    return true;
                case TokenFalse:
                    ReadToken(json, ref index);
                    return false;
                case TokenNull:
                    ReadToken(json, ref index);
                    return null;
                // A colon, comma or closing bracket here also lands in default, which sets success
                // to false and returns null.
                case TokenNone:
                default:
                    success = false;
                    break;
            }
            return null;
        }

        /// <summary>
        /// Skips whitespace, consumes the opening character, then copies characters until an
        /// unescaped quote. An escape letter not in the list appends nothing, so a backslash
        /// followed by x drops both characters.
        /// </summary>
        protected static string ReadString(char[] json, ref int index, ref bool success)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(BuilderCapacity);

            SkipWhitespace(json, ref index);

            char current = json[index++];

            bool closed = false;
            while (!closed)
            {
                // Hitting the end before a closing quote leaves closed false, so the method
                // reports failure and returns null.
                if (index == json.Length)
                    break;

                current = json[index++];
                if (current == '"')
                {
                    closed = true;
                    break;
                }

                if (current == '\\')
                {
                    if (index == json.Length)
                        break;
                    current = json[index++];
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
                        // Fewer than four characters left after the u breaks out with closed
                        // false, which is reported as a failure.
                        if (json.Length - index < 4)
                            break;
                        uint codePoint;
                        // Non-hex digits set success to false and return aeCore._empty instead of
                        // null.
                        if ((success = UInt32.TryParse(new string(json, index, 4), System.Globalization.NumberStyles.HexNumber,
                            System.Globalization.CultureInfo.InvariantCulture, out codePoint)) == false)
                            return aeCore._empty;
                        try
                        {
                            // Four hex digits never exceed 0xFFFF, so the cast fits in a char. For
                            // example, 00e9 gives 0xE9, which appends é. A surrogate pair arrives
                            // as two escapes, each appended as its own char, so the pair ends up
                            // whole in the string.
                            string convertedUTF32Char = ((char)codePoint).ToString();
                            builder.Append(convertedUTF32Char);
                            index += 4;
                        }
                        catch
                        {
                            builder.Append((char)codePoint);
                            index += 4;
                        }
                    }
                    continue;
                }
                builder.Append(current);
            }

            if (closed == false)
            {
                success = false;
                return null;
            }

            return builder.ToString();
        }

        /// <summary>
        /// NumberStyles.Any with the invariant culture accepts forms such as 1e5 or -0.25. On a
        /// parse failure number is 0 and success is false, but the index still moves past the run
        /// of characters.
        /// </summary>
        protected static double ReadNumber(char[] json, ref int index, ref bool success)
        {
            SkipWhitespace(json, ref index);

            int lastIndex = FindNumberEnd(json, index);
            // For "12.5," starting at index 0, FindNumberEnd returns 3, so length is 4 and the index
            // moves to 4, the comma.
            int length = lastIndex - index + 1;

            double number;

            success = Double.TryParse(new string(json, index, length), System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out number);
            index = lastIndex + 1;

            return number;
        }

        /// <summary>
        /// Returns the position of the last character in the allowed set. If the first character is
        /// not allowed, it returns index - 1, which gives ReadNumber a length of zero and a failed
        /// parse of the empty string.
        /// </summary>
        protected static int FindNumberEnd(char[] json, int index)
        {
            int i = index;
            for (; i < json.Length; i++)
                if ((aeCore._000123456789 + aeCore._dash + aeCore._period +
                    aeCore.AeKokB).IndexOf(json[i]) == -1)
                    break;
            return i - 1;
        }

        /// <summary>
        /// Only space, tab, line feed and carriage return are skipped.
        /// </summary>
        protected static void SkipWhitespace(char[] json, ref int index)
        {
            while (index < json.Length)
            {
                if (" \t\n\r".IndexOf(json[index]) == -1)
                    break;
                index++;
            }
        }

        /// <summary>
        /// Works on a copy of the index, so the caller's position does not change.
        /// </summary>
        protected static int PeekToken(char[] json, int index)
        {
            int peekIndex = index;
            return ReadToken(json, ref peekIndex);
        }

        /// <summary>
        /// For a quote, a minus sign or a digit, only that first character is consumed. ReadValue
        /// calls this through PeekToken, so the string and number readers still start from the
        /// original position.
        /// </summary>
        protected static int ReadToken(char[] json, ref int index)
        {
            SkipWhitespace(json, ref index);

            if (index == json.Length)
                return TokenNone;

            char current = json[index++];

            switch (current)
            {
                case '{':
                    return TokenObjectStart;
                case '}':
                    return TokenObjectEnd;
                case '[':
                    return TokenArrayStart;
                case ']':
                    return TokenArrayEnd;
                case ',':
                    return TokenComma;
                case '"':
                    return TokenString;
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
                    return TokenNumber;
                case ':':
                    return TokenColon;
                default:
                    // Steps back so the literal comparison starts at this character. If nothing
                    // matches, the index stays on it and TokenNone is returned.
                    index--;
                    int remaining = json.Length - index;

                    // The length checks keep index + 4 inside the array, so input ending in "fals"
                    // gives TokenNone. Only the literal's letters are compared, so for "trueX"
                    // TokenTrue is returned and the X is left for the next read.
                    if (remaining >= 5)
                    {
                        if (json[index] == 'f' && json[index + 1] == 'a' &&
                            json[index + 2] == 'l' && json[index + 3] == 's' && json[index + 4] == 'e')
                        {
                            index += 5;
                            return TokenFalse;
                        }
                    }

                    if (remaining >= 4)
                    {
                        if (json[index] == 't' && json[index + 1] == 'r' &&
                            json[index + 2] == 'u' && json[index + 3] == 'e')
                        {
                            index += 4;
                            return TokenTrue;
                        }

                        if (json[index] == 'n' &&
                            json[index + 1] == 'u' && json[index + 2] == 'l'
                            && json[index + 3] == 'l')
                        {
                            index += 4;
                            return TokenNull;
                        }
                    }

                    return TokenNone;
            }
        }
    }
}
