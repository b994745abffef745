/*
 * Keeps OAuth account tokens in one static dictionary that is loaded from a named store and
 * written back to it. It also runs the authorization-code sign-in and the refresh-token exchanges
 * that fill that dictionary. Each account's main entry is keyed by its name, and a leading '*'
 * marks the default account; companion entries, keyed by the name plus one of three suffixes, hold
 * its expiry, its refresh token and a third value from the Strings[33] field. Each entry point
 * except BuildAuthorizationRequest and the request helpers calls Initialize while storeName is
 * still null, so the first such call loads the store. A sign-in starts with
 * BuildAuthorizationRequest, whose dictionary goes to CompleteAuthorizationAsync, and that result
 * carries the keys SaveTokens reads; GetTokenAsync later reuses the saved refresh token through
 * PostTokenRequestAsync.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.raldaDex;


namespace PririTia
{
   /// <summary>
   /// All members are static, so every caller in the process shares one store and one set of client
   /// settings.
   /// </summary>
   internal class OAuthAccounts
    {
        /// <summary>
        /// Maps account names, '*'-prefixed default names and name-plus-suffix companion keys to
        /// stored strings. Initialize replaces it with the loaded store, and RemoveAccount and
        /// SetDefaultAccount swap in rebuilt copies.
        /// </summary>
        private static Dictionary<string, string> accountTokens = new Dictionary<string, string>();
        /// <summary>
        /// Stays null until Initialize runs, and each initializing entry point tests it to decide
        /// whether to call Initialize first.
        /// </summary>
        private static string storeName { get; set; } = null;

        /// <summary>
        /// Suffixes that mark companion keys: GetAccountNames hides keys ending in any of them, and
        /// RemoveAccount deletes the account name plus each of them.
        /// </summary>
        private static List<string> keySuffixes { get; set; }
        private static string authorizeUrl { get; set; }
        private static string tokenUrl { get; set; }
        private static string userInfoUrl { get; set; }
        /// <summary>
        /// Held in the form Unprotect takes: every use passes it through Unprotect first.
        /// clientSecret below is used the same way.
        /// </summary>
        private static string clientId { get; set; }
        private static string clientSecret { get; set; }
        /// <summary>
        /// Two slot values joined by a single space and sent as one authorization parameter.
        /// </summary>
        private static string scopes { get; set; }

        // Config
        private static bool useState = true;
        /// <summary>
        /// Together with useState above, decides whether BuildAuthorizationRequest puts the state
        /// and the challenge into the URL. The state and verifier are generated either way, but
        /// they are only kept in the request when the matching flag is on.
        /// </summary>
        private static bool usePkce = true;
        /// <summary>
        /// Passed to every UrlEncode call in this class, so changing it alters the encoding of all
        /// authorization URLs and code-redemption bodies.
        /// </summary>
        internal static bool EncodeOption = false;

        /// <summary>
        /// Loads the client settings from fixed Strings slots and then the store named by
        /// Strings[2]; setting storeName is what stops callers from running it again. The client id
        /// and secret are each concatenations of several slots, and the three companion suffixes
        /// come from Strings[20] to Strings[22].
        /// </summary>
        private static void Initialize()
        {
            storeName = Strings[2];
            clientId = Strings[3] + Strings[4] + Strings[5] + Strings[6] + Strings[7];
            clientSecret = Strings[8] + Strings[9];
            keySuffixes = new List<string>()
            {
                Strings[20], Strings[21], Strings[22]
            };
            scopes = Strings[23] + " " + Strings[24];
            authorizeUrl = Strings[25];
            tokenUrl = Strings[26];
            userInfoUrl = Strings[27];
            // Replaces the empty dictionary from the field initializer with the loaded entries.
            accountTokens = LoadStore(storeName);
        }

        /// <summary>
        /// Returns each main key with any '*' prefix kept, so the default account appears as
        /// '*name', and leaves companion keys out. Example: keys 'bob', '*alice' and
        /// 'bob'+Strings[20] give '*alice' and 'bob', sorted with the default string comparer.
        /// </summary>
        internal static List<string> GetAccountNames()
        {
            if (storeName == null)
            {
                Initialize();
            }

            List<string> names = new List<string>();

            // The test only looks at how a key ends, so a plain account whose name happens to end
            // with a suffix is hidden as well.
            foreach (string k in accountTokens.Keys)
            {
                bool skip = false;
                foreach (string suffix in keySuffixes)
                {
                    if (k.EndsWith(suffix))
                    {
                        skip = true;
                        break;
                    }
                }

                if (!skip)
                {
                    names.Add(k);
                }
            }

            names.Sort();
            return names;
        }

        /// <summary>
        /// True only when the bare or '*'-prefixed entry exists and is non-empty. A leading '*' on
        /// the argument is ignored, so 'alice' and '*alice' ask the same question, and expiry is
        /// not checked.
        /// </summary>
        internal static bool HasAccount(string account)
        {
            if (storeName == null)
            {
                Initialize();
            }

            if (String.IsNullOrEmpty(account))
            {
                return false;
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            string token = null;
            // The bare key wins when both forms exist.
            if (accountTokens.ContainsKey(name) == true)
            {
                token = accountTokens[name];
            }
            else if (accountTokens.ContainsKey("*" + name) == true)
            {
                token = accountTokens["*" + name];
            }

            if (String.IsNullOrEmpty(token))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the main entry as stored only when it can be used without a refresh, otherwise
        /// null. It never contacts the server or changes the store.
        /// </summary>
        internal static string GetValidToken(string account)
        {
            if (storeName == null)
            {
                Initialize();
            }

            if (String.IsNullOrEmpty(account))
            {
                return null;
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            string token = null;
            if (accountTokens.ContainsKey(name) == true)
            {
                token = accountTokens[name];
            }
            else if (accountTokens.ContainsKey("*" + name) == true)
            {
                token = accountTokens["*" + name];
            }

            string expiry = null;

            // Companion values go through Unprotect before use, while the main entry is returned
            // exactly as stored.
            if (accountTokens.ContainsKey(name + Strings[20]))
            {
                expiry = Unprotect(accountTokens[name + Strings[20]]);
            }

            string refreshToken = null;

            if (accountTokens.ContainsKey(name + Strings[21]))
            {
                refreshToken = Unprotect(accountTokens[name + Strings[21]]);
            }

            // With no expiry, the token counts as valid only if there is no refresh token either;
            // with an expiry, IsExpired decides. Example: a token and a refresh token with no
            // expiry give null.
            if (String.IsNullOrEmpty(expiry))
            {
                if (!String.IsNullOrEmpty(refreshToken))
                {
                    token = null;
                }
            }
            else
            {
                if (IsExpired(expiry))
                {
                    token = null;
                }
            }

            return token;
        }

        /// <summary>
        /// Applies the same validity test as GetValidToken. When the token is unusable or
        /// forceRefresh is set, it exchanges the stored refresh token at tokenUrl and writes the
        /// new token and expiry back. It returns the stored main-entry form, or null when there is
        /// no token and no exchange produced one. Cancellation is only checked on entry; a
        /// cancelled exchange yields an empty result, so nothing is updated.
        /// </summary>
        internal static async Task<string> GetTokenAsync(string account, bool forceRefresh, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            if (storeName == null)
            {
                Initialize();
            }

            if (string.IsNullOrEmpty(account))
            {
                return null;
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            string token = null;

            if (accountTokens.ContainsKey(name) == true)
            {
                token = accountTokens[name];
            }
            else if (accountTokens.ContainsKey("*" + name) == true)
            {
                token = accountTokens["*" + name];
            }

            string expiry = null;

            if (accountTokens.ContainsKey(name + Strings[20]))
            {
                expiry = Unprotect(accountTokens[name + Strings[20]]);
            }

            string refreshToken = null;

            if (accountTokens.ContainsKey(name + Strings[21]))
            {
                refreshToken = Unprotect(accountTokens[name + Strings[21]]);
            }

            if (String.IsNullOrEmpty(expiry))
            {
                if (!String.IsNullOrEmpty(refreshToken))
                {
                    token = null;
                }
            }
            else
            {
                if (IsExpired(expiry))
                {
                    token = null;
                }
            }

            // Applied after the expiry test so that a forced refresh discards even a fresh token.
            if (forceRefresh)
            {
                token = null;
            }

            if (String.IsNullOrEmpty(token))
            {
                // Read again here as stored rather than unprotected, because the form value below
                // applies Unprotect itself.
                string storedRefreshToken = null;
                if (accountTokens.ContainsKey(name + Strings[21]))
                {
                    storedRefreshToken = accountTokens[name + Strings[21]];
                }
                if (!String.IsNullOrEmpty(storedRefreshToken))
                {
                    // The value of the first entry, Strings[29], is also the key of the second
                    // entry, which carries the refresh token.
                    Dictionary<string, string> form = new Dictionary<string, string>();
                    form.Add(Strings[28], Strings[29]);
                    form.Add(Strings[29], Unprotect(storedRefreshToken));
                    form.Add(Strings[30], Unprotect(clientId));
                    if (!String.IsNullOrEmpty(clientSecret))
                    {
                        form.Add(Strings[31], Unprotect(clientSecret));
                    }

                    Dictionary<string, string> result =
                        await PostTokenRequestAsync(tokenUrl, form, cts).ConfigureAwait(false);

                    // The new token is written only into an existing bare or starred entry, which
                    // keeps the default marker. If neither exists, the token is returned but not
                    // stored.
                    if (result.ContainsKey(Strings[1]))
                    {
                        token = Protect(result[Strings[1]]);
                        if (accountTokens.ContainsKey(name))
                        {
                            accountTokens[name] = token;
                        }
                        else if (accountTokens.ContainsKey("*" + name))
                        {
                            accountTokens["*" + name] = token;
                        }
                    }

                    // The stored refresh token is left as it was; only the token and expiry
                    // change.
                    if (result.ContainsKey(Strings[32]))
                    {
                        if (accountTokens.ContainsKey(name + Strings[20]))
                        {
                            accountTokens[name + Strings[20]] = Protect(result[Strings[32]]);
                        }
                        else
                        {
                            accountTokens.Add(name + Strings[20], Protect(result[Strings[32]]));
                        }
                    }

                    // Saves even when the exchange failed and nothing changed.
                    SaveStore(storeName, accountTokens);
                }
            }

            return token;
        }

        /// <summary>
        /// Looks up any key, bare form first and then with a '*' prefix, and returns the value as
        /// stored, with no Unprotect.
        /// </summary>
        internal static string GetValue(string key)
        {
            if (storeName == null)
            {
                Initialize();
            }

            if (accountTokens.ContainsKey(key) == true)
            {
                return accountTokens[key];
            }
            else if (accountTokens.ContainsKey("*" + key) == true)
            {
                return accountTokens["*" + key];
            }

            return null;
        }

        /// <summary>
        /// Overwrites the bare or starred entry if one exists, otherwise adds the bare key, then
        /// saves; the result is always true. Setting an existing default account by its bare name
        /// therefore keeps its '*'.
        /// </summary>
        internal static bool SetValue(string key, string value)
        {
            if (storeName == null)
            {
                Initialize();
            }

            if (accountTokens.ContainsKey(key))
            {
                accountTokens[key] = value;
            }
            else if (accountTokens.ContainsKey("*" + key))
            {
                accountTokens["*" + key] = value;
            }
            else
            {
                accountTokens.Add(key, value);
            }

            SaveStore(storeName, accountTokens);

            return true;
        }

        /// <summary>
        /// Stores a token response for an account, passing each value through Protect. The
        /// Strings[1] field becomes the main entry, and Strings[32], Strings[29] and Strings[33] go
        /// under the name plus the first, second and third suffix. Fields that are absent leave
        /// existing entries untouched. It returns the protected main value, or null when tokens
        /// lacks Strings[1]. account must be non-null, since StartsWith is called on it.
        /// </summary>
        internal static string SaveTokens(string account, Dictionary<string, string> tokens)
        {
            if (storeName == null)
            {
                Initialize();
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            string token = null;

            if (tokens.ContainsKey(Strings[1]))
            {
                token = Protect(tokens[Strings[1]]);
                if (accountTokens.ContainsKey(name))
                {
                    accountTokens[name] = token;
                }
                else if (accountTokens.ContainsKey("*" + name))
                {
                    accountTokens["*" + name] = token;
                }
                else
                {
                    // A new account is added under the argument as given, so '*bob' is added
                    // starred, and the SetDefaultAccount call below then removes the star from
                    // every other account.
                    accountTokens.Add(account, token);
                }
            }

            if (tokens.ContainsKey(Strings[32]))
            {
                if (accountTokens.ContainsKey(name + Strings[20]))
                {
                    accountTokens[name + Strings[20]] = Protect(tokens[Strings[32]]);
                }
                else
                {
                    accountTokens.Add(name + Strings[20], Protect(tokens[Strings[32]]));
                }
            }

            if (tokens.ContainsKey(Strings[29]))
            {
                if (accountTokens.ContainsKey(name + Strings[21]))
                {
                    accountTokens[name + Strings[21]] = Protect(tokens[Strings[29]]);
                }
                else
                {
                    accountTokens.Add(name + Strings[21], Protect(tokens[Strings[29]]));
                }
            }

            if (tokens.ContainsKey(Strings[33]))
            {
                if (accountTokens.ContainsKey(name + Strings[22]))
                {
                    accountTokens[name + Strings[22]] = Protect(tokens[Strings[33]]);
                }
                else
                {
                    accountTokens.Add(name + Strings[22], Protect(tokens[Strings[33]]));
                }
            }

            // SetDefaultAccount saves the store itself, so each path saves exactly once. Passing a
            // starred name makes that account the default even if it already existed without a
            // star.
            if (account.StartsWith('*'))
            {
                SetDefaultAccount(account);
            }
            else
            {
                SaveStore(storeName, accountTokens);
            }


            return token;
        }

        /// <summary>
        /// Rebuilds the store without the account's bare or starred entry and its three companion
        /// keys, then saves. Returns true only if a main entry was found, but matching companion
        /// keys are dropped either way. Removing the default leaves no starred key, so the next
        /// GetDefaultAccount picks a new one.
        /// </summary>
        internal static bool RemoveAccount(string account)
        {
            if (storeName == null)
            {
                Initialize();
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            bool found = false;

            Dictionary<string, string> remaining = new Dictionary<string, string>();

            foreach (string k in accountTokens.Keys)
            {
                // Blank keys are also dropped from the rebuilt store.
                if (String.IsNullOrWhiteSpace(k))
                {
                    // skip
                }
                else if (k == "*" + name)
                {
                    found = true;
                }
                else if (k == name)
                {
                    found = true;
                }
                else
                {
                    bool skip = false;
                    foreach (string suffix in keySuffixes)
                    {
                        if (k == name + suffix)
                        {
                            skip = true;
                            break;
                        }
                    }
                    if (!skip)
                    {
                        if (!remaining.ContainsKey(k))
                        {
                            remaining.Add(k, accountTokens[k]);
                        }
                    }
                }
            }

            // Swapped in only after the loop, because the dictionary being enumerated must not
            // change during the foreach.
            accountTokens = remaining;

            SaveStore(storeName, accountTokens);

            return found;
        }

        /// <summary>
        /// Returns the name of the first starred key found, without its '*'. If none is starred,
        /// the first name from GetAccountNames is made the default and saved. Example: accounts
        /// 'bob' and 'alice' with no star give 'alice', which is stored afterwards as '*alice'.
        /// Returns null when the store holds no accounts.
        /// </summary>
        internal static string GetDefaultAccount()
        {
            if (storeName == null)
            {
                Initialize();
            }

            foreach (string k in accountTokens.Keys)
            {
                if (k.StartsWith('*'))
                {
                    string defaultName = k.Substring(1);
                    return defaultName;
                }
            }

            // No key is starred at this point, so every returned name is bare.
            List<string> names = GetAccountNames();

            if (names.Count > 0)
            {
                SetDefaultAccount(names[0]);
                return names[0];
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the store so that the named account is the only starred key: its bare key gains
        /// a '*', every other starred key loses its star, blank keys are dropped and companion keys
        /// pass through unchanged. Returns whether the account was found; if it was not, all stars
        /// are still removed and the store is saved with no default. Example: '*alice', 'bob' and
        /// 'bob'+suffix with argument 'bob' become 'alice', '*bob' and 'bob'+suffix.
        /// </summary>
        internal static bool SetDefaultAccount(string account)
        {
            if (storeName == null)
            {
                Initialize();
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            bool found = false;

            Dictionary<string, string> updated = new Dictionary<string, string>();

            foreach (string k in accountTokens.Keys)
            {
                if (String.IsNullOrWhiteSpace(k))
                {
                    // skip
                }
                else if (k == "*" + name)
                {
                    found = true;
                    // If the store held both 'name' and '*name', whichever is enumerated first
                    // supplies the value and the other is dropped.
                    if (!updated.ContainsKey("*" + name))
                    {
                        updated.Add(k, accountTokens[k]);
                    }
                }
                else if (k == name)
                {
                    found = true;
                    if (!updated.ContainsKey("*" + name))
                    {
                        updated.Add("*" + name, accountTokens[k]);
                    }
                }
                else if (k.StartsWith('*'))
                {
                    // The same rule applies to other accounts: when 'x' and '*x' both exist,
                    // whichever is enumerated first keeps its value under 'x'.
                    if (!updated.ContainsKey(k.Substring(1)))
                    {
                        updated.Add(k.Substring(1), accountTokens[k]);
                    }
                }
                else
                {
                    if (!updated.ContainsKey(k))
                    {
                        updated.Add(k, accountTokens[k]);
                    }
                }
            }

            accountTokens = updated;

            SaveStore(storeName, accountTokens);

            return found;
        }

        /// <summary>
        /// Builds the authorization URL under Strings[46] together with the values
        /// CompleteAuthorizationAsync needs later: the redirect URI under Strings[39], and, when
        /// enabled, the state under Strings[43] and the code verifier under Strings[45]. It does
        /// not call Initialize, so clientId, scopes and authorizeUrl are only set if another entry
        /// point has already run.
        /// </summary>
        internal static Dictionary<string, string> BuildAuthorizationRequest()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>()
            {
                { Strings[30], Unprotect(clientId)},
                { Strings[34], scopes},
                { Strings[35], Strings[36]},
                { Strings[37], Strings[38]},
            };

            Dictionary<string, string> request = new Dictionary<string, string>();

            // State and verifier are each 32 characters from RandomString.
            string state = RandomString(32);

            string codeVerifier = RandomString(32);

            // The challenge is derived from the verifier by SHA-256 and base64url encoding, so
            // only the verifier has to travel on to the code redemption.
            string codeChallenge = Base64UrlEncode(Sha256(codeVerifier));

            string redirectUri = GetRedirectUri();

            // An empty result means no sign-in can start, so callers must check for the URL key
            // before using it.
            if (string.IsNullOrEmpty(redirectUri))
            {
                return request;
            }
            else
            {
                request.Add(Strings[39], redirectUri);
            }

            StringBuilder url = new StringBuilder(authorizeUrl);
            url.Append(Strings[40]);

            // Strings[40] and Strings[41] come before the encoded redirect URI, which is the first
            // parameter, so each later parameter is joined with '&'. The same Strings[41] prefix
            // carries the redirect URI in RedeemCodeAsync.
            url.Append(Strings[41]).Append(UrlEncode(redirectUri, EncodeOption));

            // Each value is encoded with UrlEncode, including the client id after Unprotect and
            // the space-joined scopes, while the names are appended as given.
            foreach (string parameter in parameters.Keys)
            {
                url.Append('&').Append(parameter);
                url.Append('=').Append(UrlEncode(parameters[parameter], EncodeOption));
            }

            if (useState)
            {
                url.Append(Strings[42]).Append(UrlEncode(state, EncodeOption));
                request.Add(Strings[43], state);
            }

            if (usePkce)
            {
                url.Append(Strings[44]).Append(UrlEncode(codeChallenge, EncodeOption));
                request.Add(Strings[45], codeVerifier);
            }

            request.Add(Strings[46], url.ToString());

            return request;
        }

        /// <summary>
        /// Waits for the authorization response, checks it against the request from
        /// BuildAuthorizationRequest, and redeems the code at tokenUrl. Errors come back in the
        /// returned dictionary under Strings[47], some of them prefixed with '!'. On success the
        /// dictionary holds the token-endpoint fields, including Strings[1] and, when the lifetime
        /// parsed, the expiry under Strings[32]. request must contain Strings[39], because it is
        /// read with the indexer.
        /// </summary>
        internal static async Task<Dictionary<string, string>> CompleteAuthorizationAsync(Dictionary<string, string> request, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (cts.IsCancellationRequested)
            {
                return result;
            }

            string redirectUri = request[Strings[39]];

            string expectedState = null;
            if (request.ContainsKey(Strings[43]))
            {
                expectedState = request[Strings[43]];
            }

            string codeVerifier = null;
            if (request.ContainsKey(Strings[45]))
            {
                codeVerifier = request[Strings[45]];
            }

            // Both client values are unprotected here and URL-encoded later in RedeemCodeAsync.
            Dictionary<string, string> clientParameters = new Dictionary<string, string>()
            {
                { Strings[30], Unprotect(clientId)},
                { Strings[31], Unprotect(clientSecret)}
            };

            string err = null;
            string token;
            try
            {
                // StopListener is called on every exit from this block that is reached without an
                // exception.
                NameValueCollection response = await WaitForAuthorizationResponseAsync(cts).ConfigureAwait(false);

                if (cts.IsCancellationRequested)
                {
                    StopListener();
                    result.Add(Strings[47], Strings[48]);
                    return result;
                }

                if (response == null)
                {
                    StopListener();
                    result.Add(Strings[47], "!Error " + Strings[49]);
                    return result;
                }

                string error = response[Strings[47]];
                if (!String.IsNullOrEmpty(error))
                {
                    string description = response[Strings[50]];
                    StopListener();
                    result.Add(Strings[47], "!" + error + " " + description);
                    return result;
                }

                string code = response[Strings[51]];
                // When a state was sent, a missing or different state in the response discards the
                // code, which then reports the same error as an absent code.
                if (!String.IsNullOrEmpty(expectedState))
                {
                    if (response[Strings[43]] != expectedState)
                    {
                        code = null;
                    }
                }

                if (string.IsNullOrEmpty(code))
                {
                    err = Strings[52];
                }
                else
                {
                    // Errors from the redemption arrive inside result under Strings[47], so they
                    // pass through the checks below unchanged.
                    result = await RedeemCodeAsync(code, redirectUri, codeVerifier, tokenUrl, clientParameters, EncodeOption, cts).ConfigureAwait(false);

                    if (cts.IsCancellationRequested)
                    {
                        err = Strings[48];
                    }
                }

                StopListener();
            }
            catch (Exception ex)
            {
                // The exception message follows NewLine, and the exception also goes to
                // LogException.
                result.Add(Strings[47], "!Exception " + Strings[53] + NewLine + ex?.Message);
                LogException(Strings[54], ex);
            }

            // A cancellation at any point replaces everything gathered so far with the single
            // Strings[55] entry.
            if (cts.IsCancellationRequested)
            {
                result.Clear();
                result.Add(Strings[47], Strings[55]);
                return result;
            }

            // An error entry that is already present takes precedence over err.
            if (!String.IsNullOrEmpty(err))
            {
                if (!result.ContainsKey(Strings[47]))
                {
                    result.Add(Strings[47], err);
                }
            }

            if (result.ContainsKey(Strings[47]))
            {
                return result;
            }

            // A reply without Strings[1] counts as a failure even if it had other fields.
            if (!result.ContainsKey(Strings[1]))
            {
                err = Strings[56];
                result.Add(Strings[47], err);
                return result;
            }

            token = result[Strings[1]];

            Dictionary<string, string> tokenInfo = new Dictionary<string, string>();
            try
            {
                string infoUrl = Strings[57] + token;
                string protectedToken = Protect(result[Strings[1]]);

                // The token goes into the query string and also, after Protect, into the request's
                // token argument. Any failure leaves tokenInfo empty.
                string json = await SendRequestAsync("GET", infoUrl, protectedToken, null, null, null, false, 100, cts).ConfigureAwait(false);
                if (!cts.IsCancellationRequested)
                {
                    if (!String.IsNullOrEmpty(json) && !json.StartsWith('!'))
                    {
                        Dictionary<string, object> values = ParseJson(json);
                        foreach (string key in values.Keys)
                        {
                            tokenInfo.Add(key, values[key].ToString());
                        }
                    }
                }
            }
            catch { }

            if (tokenInfo.ContainsKey(Strings[34]))
            {
                string grantedScopes = tokenInfo[Strings[34]];
                if (String.IsNullOrEmpty(grantedScopes))
                {
                    err = Strings[58];
                }
                else
                {
                    foreach (string scope in scopes.Split(' '))
                    {
                        if (scope.Contains(Strings[59]))
                        {
                            if (!grantedScopes.Contains(scope))
                            {
                                string scopeName = scope.Substring(scope.LastIndexOf(Strings[59]) + 1);
                                err = Strings[60] + scopeName + Strings[61];
                                break;
                            }
                        }
                    }
                }
            }

            // Returns the redemption result from above, with the token under Strings[1] exactly as
            // the token endpoint sent it.
            return result;
        }

        /// <summary>
        /// Fetches the user-info JSON using the token in tokens and copies each non-null field into
        /// tokens itself. It returns the Strings[33] field, which SaveTokens stores under the third
        /// suffix. Returns null when cancelled on entry, when tokens has no Strings[1], or when the
        /// reply lacks that field. A key that tokens already holds makes Add throw outside the try
        /// block.
        /// </summary>
        internal static async Task<string> GetUserInfoAsync(Dictionary<string, string> tokens, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            string userName = null;

            if (tokens.ContainsKey(Strings[1]))
            {
                Dictionary<string, string> userInfo = new Dictionary<string, string>();
                string protectedToken = Protect(tokens[Strings[1]]);
                try
                {
                    // The numeric argument is 10 here and 100 in the other requests; its unit is
                    // set by SendRequestAsync.
                    string json = await SendRequestAsync("GET", userInfoUrl, protectedToken, null, null, null, false, 10, cts).ConfigureAwait(false);
                    if (!cts.IsCancellationRequested)
                    {
                        if (!String.IsNullOrEmpty(json) && !json.StartsWith('!'))
                        {
                            Dictionary<string, object> values = ParseJson(json);
                            foreach (string key in values.Keys)
                            {
                                if (values[key] != null)
                                {
                                    userInfo.Add(key, values[key].ToString());
                                }
                            }
                        }
                    }
                }
                catch { }

                // The copy runs after the try block, so a failed request adds nothing to tokens.
                foreach (string k in userInfo.Keys)
                {
                    tokens.Add(k, userInfo[k]);
                    if (k == Strings[33])
                    {
                        userName = userInfo[k];
                    }
                }
            }

            return userName;
        }


        /// <summary>
        /// Posts a form to a token endpoint and flattens the JSON reply into strings. The lifetime
        /// field Strings[63] is turned into an absolute local expiry under Strings[32]; other
        /// fields keep their names. An empty reply, or one starting with '!', becomes an error
        /// under Strings[47], and cancellation returns an empty dictionary. Any exception, such as
        /// a null JSON value reaching ToString, ends processing and returns whatever had been
        /// added.
        /// </summary>
        internal static async Task<Dictionary<string, string>> PostTokenRequestAsync(
            string url,
            Dictionary<string, string> form,
            CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (cts.IsCancellationRequested)
            {
                return result;
            }

            try
            {
                StringBuilder body = new StringBuilder();
                // Names and values are joined as given, with no UrlEncode, so form entries must
                // already be valid in a form body.
                foreach (string field in form.Keys)
                {
                    if (body.Length > 0)
                    {
                        body.Append('&');
                    }
                    body.Append(field + "=" + form[field]);
                }

                string response = await SendRequestAsync("POST", url, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);

                if (cts.IsCancellationRequested)
                {
                    return result;
                }
                else if (String.IsNullOrEmpty(response))
                {
                    result.Add(Strings[47], Strings[62]);
                    return result;
                }
                else if (response.StartsWith('!'))
                {
                    result.Add(Strings[47], response);
                    return result;
                }

                Dictionary<string, object> values = ParseJson(response);
                foreach (string key in values.Keys)
                {
                    if (key == Strings[63])
                    {
                        // Example: 3600 seconds gives an expiry 3300 seconds from now, while 200
                        // stays 200, since only lifetimes over 300 seconds are shortened. A
                        // non-numeric lifetime adds no expiry at all.
                        int seconds = 0;
                        if (Int32.TryParse(values[key].ToString(), out seconds))
                        {
                            // add some buffer to the expiry
                            if (seconds > 300)
                            {
                                seconds -= 300;
                            }
                            // DateTime.Now gives local time, formatted with Strings[64]; this text
                            // is what SaveTokens stores and IsExpired later receives.
                            DateTime expiry = DateTime.Now.AddSeconds(seconds);
                            string expires = expiry.ToString(Strings[64]);
                            result.Add(Strings[32], expires);
                        }
                    }
                    else
                    {
                        result.Add(key, values[key].ToString());
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Sends a GET to url with the given token and returns the fields ParseJson yields, as
        /// strings. Cancellation, an empty or '!' reply, or any exception yields an empty or
        /// partial dictionary with no error entry.
        /// </summary>
        internal static async Task<Dictionary<string, string>> GetJsonAsync(
            string url,
            string token,
            CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (cts.IsCancellationRequested)
            {
                return result;
            }

            try
            {
                string response = await SendRequestAsync("GET", url, token, null, null, null, false, 100, cts).ConfigureAwait(false);

                if (!cts.IsCancellationRequested)
                {
                    if (!String.IsNullOrEmpty(response) && !response.StartsWith('!'))
                    {
                        Dictionary<string, object> values = ParseJson(response);
                        foreach (string key in values.Keys)
                        {
                            result.Add(key, values[key].ToString());
                        }
                    }
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Exchanges an authorization code at url with a form body built by hand: the code and the
        /// verifier are appended unencoded, while client values and the redirect URI go through
        /// UrlEncode with encodeOption. The redirect URI and the verifier are sent only when
        /// non-empty. The reply is flattened like PostTokenRequestAsync's, with the same 300-second
        /// expiry buffer. Failures are reported under Strings[47], and an exception adds a
        /// '!Exception' entry and is logged.
        /// </summary>
        internal static async Task<Dictionary<string, string>> RedeemCodeAsync(
            string code,
            string redirectUri,
            string codeVerifier,
            string url,
            Dictionary<string, string> clientParameters,
            bool encodeOption,
            CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (cts.IsCancellationRequested)
            {
                return result;
            }

            string err = null;

            try
            {
                StringBuilder body = new StringBuilder();
                // Strings[65] opens the body ahead of the code, with Strings[66] after it; each
                // later part starts with '&' or a prefix string.
                body.Append(Strings[65]).Append(code);
                body.Append(Strings[66]);

                foreach (string parameter in clientParameters.Keys)
                {
                    body.Append('&');
                    body.Append(parameter).Append('=');
                    body.Append(UrlEncode(clientParameters[parameter], encodeOption));
                }

                if (!String.IsNullOrEmpty(redirectUri))
                {
                    body.Append(Strings[41]).Append(UrlEncode(redirectUri, encodeOption));
                }

                if (!String.IsNullOrEmpty(codeVerifier))
                {
                    body.Append(Strings[67]).Append(codeVerifier);
                }

                string response = await SendRequestAsync("POST", url, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);

                // Cancellation is checked first, so a cancelled call reports Strings[48] even if a
                // reply arrived.
                if (cts.IsCancellationRequested)
                {
                    err = Strings[48];
                }
                else if (String.IsNullOrEmpty(response))
                {
                    err = Strings[68];
                }
                else if (response.StartsWith('!'))
                {
                    err = response;
                }
                else
                {
                    Dictionary<string, object> values = ParseJson(response);
                    foreach (string key in values.Keys)
                    {
                        if (key == Strings[63])
                        {
                            // Same conversion as in PostTokenRequestAsync: for example, 600
                            // becomes an expiry 300 seconds from now.
                            int age = 0;
                            if (Int32.TryParse(values[key].ToString(), out age))
                            {
                                // add some buffer to the expiry
                                if (age > 300)
                                {
                                    age -= 300;
                                }
                                DateTime expiry = DateTime.Now.AddSeconds(age);
                                string expires = expiry.ToString(Strings[64]);
                                result.Add(Strings[32], expires);
                            }
                        }
                        else
                        {
                            result.Add(key, values[key].ToString());
                        }
                    }
                }

                if (!String.IsNullOrEmpty(err))
                {
                    if (!result.ContainsKey(Strings[47]))
                    {
                        result.Add(Strings[47], err);
                    }
                }
            }
            catch (Exception ex)
            {
                result.Add(Strings[47], "!Exception " + Strings[53] + NewLine + ex?.Message);
                LogException(Strings[54], ex);
            }

            return result;
        }
    }
}
