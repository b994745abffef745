/*
 * Keeps per-account tokens in one string dictionary, Accounts, which is loaded from and saved to
 * storage through raldaDex, and runs a device-code login over HTTP. Every member that touches
 * Accounts first calls Initialize while StorageName is still null, so loading happens on first
 * use. An account's main entry sits under its plain name, or under '*' plus the name when it is
 * the current account. Its extra values sit under the bare name plus one of the KeySuffixes and
 * are never starred. Each change is written back at once with raldaDex.AeqqVB.
 * RequestDeviceCodeAsync starts a login, and PollDeviceLoginAsync returns a dictionary whose g[1]
 * entry uses the same key that SaveTokens reads.
 */
using System.Collections.Specialized;
using System.Reflection.PortableExecutable;
using System.Text;
using System.Text.Json;
using static PririTia.aeCore;

namespace PririTia.quameMex
{
    class FacebookAccounts
    {
        /// <summary>
        /// Suffixes that are appended to a bare account name to form its extra keys;
        /// GetAccountNames hides these keys and RemoveAccount drops them.
        /// </summary>
        static List<string> KeySuffixes { get; set; }

        /// <summary>
        /// Stays null until Initialize runs; each member tests it to decide whether Accounts must
        /// be loaded first.
        /// </summary>
        static string StorageName { get; set; } = null;

        static void Initialize()
        {
            StorageName = g[2857];
            KeySuffixes = [g[20], g[21], g[22]];

            // ClientId and ClientToken keep the values read here, and they go through
            // raldaDex.AeX7v1b1b each time a request body or URL is built.
            ClientId = g[2858];
            ClientToken = g[2859];
            Accounts = Ae0q9jGV(StorageName);
        }


        internal static string ClientId { get; set; } = null;

        internal static string ClientToken { get; set; } = null;

        /// <summary>
        /// RemoveAccount and SetCurrentAccount replace this dictionary with a newly built one
        /// instead of editing it in place.
        /// </summary>
        static Dictionary<string, string> Accounts = [];

        static string Scopes = "pages_read_engagement,read_insights,pages_show_list,pages_read_user_content";


        internal static string LicenseKeyName = "FacebookLicenseKey";
        /// <summary>
        /// Static initializers run once, when the class is initialized, so these URLs keep the
        /// Connector.ApiBaseUrl value of that moment.
        /// </summary>
        static string DeviceLoginUrl = Connector.ApiBaseUrl + "device/login";
        internal static string DeviceLoginStatusUrl = Connector.ApiBaseUrl + "device/login_status";
        static string LastStatus = string.Empty;

        internal static List<string> GetAccountNames()
        {
            if (StorageName == null)
                Initialize();

            List<string> LAccountIds = [];

            // Keys ending in a suffix from KeySuffixes are hidden from the name list.
            foreach (string LKey in Accounts.Keys)
            {
                bool LMatch = false;
                foreach (string TypeKey in KeySuffixes)
                {
                    if (LKey.EndsWith(TypeKey))
                    {
                        LMatch = true;
                        break;
                    }
                }
                if (!LMatch)
                    LAccountIds.Add(LKey);
            }

            // Starred keys keep their '*', so the current account is listed with that prefix; for
            // example, keys "*b", "a" and "a"+g[20] yield "*b" and "a", which are then sorted.
            LAccountIds.Sort();
            return LAccountIds;
        }

        internal static bool HasAccessToken(string accountName)
        {
            if (StorageName == null)
                Initialize();

            if (string.IsNullOrEmpty(accountName))
                return false;

            string LUsername = accountName;
            // The name is accepted with or without '*', and the plain key is tried before the
            // starred one.
            if (LUsername.StartsWith('*'))
                LUsername = LUsername.Substring(1);

            string LAccessToken = null;

            if (Accounts.ContainsKey(LUsername))
                LAccessToken = Accounts[LUsername];
            else
                if (Accounts.ContainsKey("*" + LUsername))
                LAccessToken = Accounts["*" + LUsername];

            // Only the presence of a non-empty main entry is checked here; unlike GetAccessToken,
            // the suffix values play no part.
            if (string.IsNullOrEmpty(LAccessToken))
                return false;


            return true;
        }

        internal static string GetAccessToken(string accountName)
        {
            if (StorageName == null)
                Initialize();

            if (string.IsNullOrEmpty(accountName))
                return null;

            string LUsername = accountName;
            if (LUsername.StartsWith('*'))
                LUsername = LUsername.Substring(1);

            string LAccessToken = null;

            if (Accounts.ContainsKey(LUsername))
                LAccessToken = Accounts[LUsername];
            else
                if (Accounts.ContainsKey("*" + LUsername))
                LAccessToken = Accounts["*" + LUsername];


            // The values under name+g[20] and name+g[21] go through raldaDex.AeX7v1b1b before use,
            // while the main token is returned exactly as stored.
            string LExpireTime = null;

            if (Accounts.ContainsKey(LUsername + g[20]))
                LExpireTime = raldaDex.AeX7v1b1b(Accounts[LUsername + g[20]]);

            string LRefreshToken = null;

            if (Accounts.ContainsKey(LUsername + g[21]))
                LRefreshToken = raldaDex.AeX7v1b1b(Accounts[LUsername + g[21]]);

            // The token is withheld in two cases: there is no LExpireTime but a refresh value
            // exists, or LExpireTime exists and raldaDex.Ae4jxgj returns true for it. When neither
            // suffix key exists, the stored token is returned unchanged.
            if (string.IsNullOrEmpty(LExpireTime))
            {
                if (!string.IsNullOrEmpty(LRefreshToken))
                    LAccessToken = null;     // Need token refresh.
            }
            else
                if (raldaDex.Ae4jxgj(LExpireTime))
                    LAccessToken = null;     // Need token refresh.


            return LAccessToken;
        }

        internal static string GetValue(string key)
        {
            if (StorageName == null)
                Initialize();

            // The plain key wins when both key and '*'+key exist.
            if (Accounts.ContainsKey(key))
                return Accounts[key];
            if (Accounts.ContainsKey("*" + key))
                return Accounts["*" + key];

            return null;
        }

        internal static bool SetValue(string key, string value)
        {
            if (StorageName == null)
                Initialize();

            // Updates whichever form of the key exists, plain first, and adds a new key unstarred.
            // The whole dictionary is saved on every call, and the result is always true.
            if (Accounts.ContainsKey(key))
                Accounts[key] = value;
            else
                if (Accounts.ContainsKey("*" + key))
                Accounts["*" + key] = value;
            else
                Accounts.Add(key, value);

            raldaDex.AeqqVB(StorageName, Accounts);
            return true;
        }

        internal static string SaveTokens(string accountName, Dictionary<string, string> tokens)
        {
            if (StorageName == null)
                Initialize();

            string LUsername = accountName;
            if (LUsername.StartsWith('*'))
                LUsername = LUsername.Substring(1);

            string LAccessToken = null;
            // Each recognised entry of tokens goes through raldaDex.EncryptString before it is
            // stored, and entries under other keys are ignored. A new main entry is added under
            // accountName as given, including any '*'.
            if (tokens.ContainsKey(g[1]))
            {
                LAccessToken = raldaDex.EncryptString(tokens[g[1]]);
                if (Accounts.ContainsKey(LUsername))
                    Accounts[LUsername] = LAccessToken;
                else
                    if (Accounts.ContainsKey("*" + LUsername))
                    Accounts["*" + LUsername] = LAccessToken;
                else
                    Accounts.Add(accountName, LAccessToken);
            }

            // The entries g[32], g[29] and g[33] are stored under the bare name plus g[20], g[21]
            // and g[22]. GetAccessToken later reads the g[32] value as LExpireTime and the g[29]
            // value as LRefreshToken.
            if (tokens.ContainsKey(g[32]))
            {
                if (Accounts.ContainsKey(LUsername + g[20]))
                    Accounts[LUsername + g[20]] = raldaDex.EncryptString(tokens[g[32]]);
                else
                    Accounts.Add(LUsername + g[20], raldaDex.EncryptString(tokens[g[32]]));
            }

            if (tokens.ContainsKey(g[29]))
            {
                if (Accounts.ContainsKey(LUsername + g[21]))
                    Accounts[LUsername + g[21]] = raldaDex.EncryptString(tokens[g[29]]);
                else
                    Accounts.Add(LUsername + g[21], raldaDex.EncryptString(tokens[g[29]]));
            }

            if (tokens.ContainsKey(g[33]))
            {
                if (Accounts.ContainsKey(LUsername + g[22]))
                    Accounts[LUsername + g[22]] = raldaDex.EncryptString(tokens[g[33]]);
                else
                    Accounts.Add(LUsername + g[22], raldaDex.EncryptString(tokens[g[33]]));
            }

            // A starred name is made current, and SetCurrentAccount does the saving; otherwise the
            // dictionary is saved here. The return value is the stored form of the access token,
            // or null when tokens had no g[1] entry.
            if (accountName.StartsWith('*'))
                SetCurrentAccount(accountName);
            else
                raldaDex.AeqqVB(StorageName, Accounts);

            return LAccessToken;
        }

        internal static bool RemoveAccount(string accountName)
        {
            if (StorageName == null)
                Initialize();

            string LUsername = accountName;
            if (LUsername.StartsWith('*'))
                LUsername = LUsername.Substring(1);

            bool LAccountFound = false;
            Dictionary<string, string> L_AccountInfo = [];
            // Rebuilds the dictionary without the account's plain key, its '*' key and its
            // KeySuffixes keys.
            foreach (string LKey in Accounts.Keys)
            {
                // Keys that are empty or whitespace are also dropped from the rebuilt dictionary.
                if (string.IsNullOrWhiteSpace(LKey))
                    continue;

                if (LKey == "*" + LUsername)
                {
                    LAccountFound = true;
                    continue;
                }

                if (LKey == LUsername)
                {
                    LAccountFound = true;
                    continue;
                }

                bool LFound = false;
                foreach (string TypeKey in KeySuffixes)
                {
                    if (LKey == LUsername + TypeKey)
                    {
                        LFound = true;
                        break;
                    }
                }
                if (LFound)
                    continue;

                if (!L_AccountInfo.ContainsKey(LKey))
                    L_AccountInfo.Add(LKey, Accounts[LKey]);
            }

            Accounts = L_AccountInfo;
            raldaDex.AeqqVB(StorageName, Accounts);
            // Returns true only if the plain or starred main key existed; when only suffix keys
            // were removed it returns false, though the dictionary is still saved.
            return LAccountFound;
        }

        internal static string GetCurrentAccount()
        {
            if (StorageName == null)
                Initialize();

            foreach (string LKey in Accounts.Keys)
            {
                // The first starred key met is taken as current, and its '*' is removed from the
                // result.
                if (LKey.StartsWith('*'))
                    return LKey.Substring(1);
            }

            // With no starred key, the first name in sorted order becomes current, which also
            // saves Accounts; an empty store yields null.
            List<string> AS = GetAccountNames();
            if (AS.Count > 0)
            {
                SetCurrentAccount(AS[0]); // Mark it as Current Account.
                return AS[0];
            }

            return null;
        }


        internal static bool SetCurrentAccount(string accountName)
        {
            if (StorageName == null)
                Initialize();

            string LUsername = accountName;
            if (LUsername.StartsWith('*'))
                LUsername = LUsername.Substring(1);

            bool LAccountFound = false;
            // Rebuilds Accounts so that the chosen account carries '*' and every other starred key
            // loses it; for example, {"*a":"t1","b":"t2"} with "b" becomes {"a":"t1","*b":"t2"}.
            // When two keys reduce to the same name, the first one met is kept. If the account is
            // absent, stars are still stripped from all keys, the result is saved and false is
            // returned.
            Dictionary<string, string> L_AccountInfo = [];
            foreach (string LKey in Accounts.Keys)
            {
                if (string.IsNullOrWhiteSpace(LKey))
                    continue;

                if ("*" + LUsername == LKey)
                {
                    LAccountFound = true;
                    if (!L_AccountInfo.ContainsKey("*" + LUsername))
                        L_AccountInfo.Add(LKey, Accounts[LKey]);
                    continue;
                }

                if (LUsername == LKey)
                {
                    LAccountFound = true;
                    if (!L_AccountInfo.ContainsKey("*" + LUsername))
                        L_AccountInfo.Add("*" + LUsername, Accounts[LKey]);
                    continue;
                }

                if (LKey.StartsWith('*'))
                {
                    if (!L_AccountInfo.ContainsKey(LKey.Substring(1)))
                        L_AccountInfo.Add(LKey.Substring(1), Accounts[LKey]);
                    continue;
                }

                if (!L_AccountInfo.ContainsKey(LKey))
                    L_AccountInfo.Add(LKey, Accounts[LKey]);
            }

            Accounts = L_AccountInfo;
            raldaDex.AeqqVB(StorageName, Accounts);
            return LAccountFound;
        }



        internal static async Task<string> RequestDeviceCodeAsync(CancellationTokenSource cts)
        {
            // Returns null without sending anything if cancellation was already requested.
            if (cts.IsCancellationRequested)
                return null;

            NameValueCollection LHeaders = [];

            StringBuilder L_Data = new StringBuilder();
            // The form body joins g[2860], ClientId, g[2861], ClientToken, g[2862] and Scopes in
            // that order; BuildStatusRequest repeats the first four parts and ends with g[2863]
            // and the code.
            L_Data.Append(g[2860]);
            L_Data.Append(raldaDex.AeX7v1b1b(ClientId));
            L_Data.Append(g[2861]).Append(raldaDex.AeX7v1b1b(ClientToken));
            L_Data.Append(g[2862]);
            L_Data.Append(Scopes);

            return (await raldaDex.SendRequestAsync("POST", DeviceLoginUrl, null, LHeaders, "application/x-www-form-urlencoded", L_Data.ToString(), false, 60, cts));
        }

        internal static string BuildStatusRequest(string code)
        {
            string LRequestData =
                g[2860] + raldaDex.AeX7v1b1b(ClientId)
                + g[2861] + raldaDex.AeX7v1b1b(ClientToken)
                + g[2863] + code;
            return LRequestData;
        }

        internal static async Task<Dictionary<string, string>> PollDeviceLoginAsync(string code, CancellationTokenSource cts)
        {
            // Every failure comes back as a single g[47] entry. Otherwise the result may hold g[1]
            // from the token exchange and g[580] from the profile lookup, and it is empty when
            // both give nothing.
            Dictionary<string, string> LResult = [];
            if (cts.IsCancellationRequested)
            {
                LResult.Add(g[47], raldaDex.g[48]);
                return LResult;
            }


            string LRequestData = BuildStatusRequest(code);

            string LResponse = await raldaDex.SendRequestAsync("POST", DeviceLoginStatusUrl, null, null, "application/x-www-form-urlencoded", LRequestData, false, 100, cts);


            // A response without the g[1] text skips to the end, where the whole response is
            // appended to raldaDex.g[2874] as the error.
            if (LResponse.Contains(g[1]))
            {
                string LAccessToken = raldaDex.ReadJsonValue(g[1], LResponse);
                if (string.IsNullOrEmpty(LAccessToken))
                {
                    LResult.Add(g[47], g[2864]);
                    return LResult;
                }

                int LExpiresIn = 0;
                // The poll fails with g[2865] unless the g[63] value parses as an int.
                if (!int.TryParse(raldaDex.ReadJsonValue(g[63], LResponse), out LExpiresIn))
                {
                    LResult.Add(g[47], g[2865]);
                    return LResult;
                }

                LResponse =
                    await raldaDex.SendRequestAsync("GET", g[2866] + LAccessToken,
                    null, null, "application/x-www-form-urlencoded", LRequestData, false, 100, cts);

                // A reply containing g[2867] ends the poll with error g[2868] before the token
                // exchange is tried.
                if (LResponse.Contains(g[2867]))
                {
                    LResult.Add(g[47], g[2868]);
                    return LResult;
                }

                // If the exchange for a long-lived token gives no token, the short-lived token is
                // not added to LResult, though it is still used for the profile request below. If
                // it throws, the error is returned.
                try
                {
                    StringBuilder LTokenUrl = new StringBuilder();
                    LTokenUrl.Append(g[2869]);
                    LTokenUrl.Append(raldaDex.AeX7v1b1b(ClientId));
                    LTokenUrl.Append(g[2870]);
                    LTokenUrl.Append(LAccessToken);

                    string LTokenResponse = await raldaDex.SendRequestAsync("GET", LTokenUrl.ToString(), null, null, null, null, false, 100, cts);
                    if (LTokenResponse != null && LTokenResponse.Contains(g[1]))
                    {
                        LAccessToken = raldaDex.ReadJsonValue(g[1], LTokenResponse);
                        LResult.Add(g[1], LAccessToken);
                    }
                }
                catch (Exception ex)
                {
                    LResult.Add(g[47], "!Error " + ex.Message);
                    return LResult;
                }
                string LUserId = string.Empty;

                // Any exception in the profile step is swallowed, so the result built so far is
                // still returned.
                try
                {
                    StringBuilder LProfileUrl = new StringBuilder(Connector.ApiBaseUrl + g[2871]);
                    string result = await raldaDex.SendRequestAsync("GET", LProfileUrl.ToString(),
                        raldaDex.EncryptString(LAccessToken), null, null, null, false, 100, cts);
                    // The token is passed through raldaDex.EncryptString as the third argument.
                    // Replies that are empty or start with '!', the prefix this code gives its own
                    // error strings, are skipped.
                    if (!string.IsNullOrEmpty(result) && !result.StartsWith('!'))
                    {
                        LUserId = raldaDex.ReadJsonValue(g[1267], result);
                        string LUserName = raldaDex.ReadJsonValue(g[699], result);
                        LResult.Add(g[580], LUserName);
                        // The reply to this request is discarded.
                        await raldaDex.SendRequestAsync("GET", g[2872] + raldaDex.AeXYYQ + g[2873] + LUserId, null, null, null, null, false, 100, cts);
                    }
                }
                catch
                {
                }


                return (LResult);
            }

            LResult.Add(g[47], raldaDex.g[2874] + LResponse);
            return (LResult);
        }
    }
}
