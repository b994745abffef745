/*
 * Keeps OAuth tokens for named identities in one static string dictionary that raldaDex.Ae0q9jGV
 * loads by cache name and raldaDex.AeqqVB writes back after each change, and runs the browser
 * authorization code flow with a random state and an S256 code challenge. Each identity owns a
 * main entry holding its access token, marked as default by a leading '*', plus up to three
 * entries named identity plus a suffix, holding expiry, refresh token and the g[33] value. AeB7jkk
 * fills the endpoints, client values and cache, and most methods call it first while cacheName is
 * still null. CompleteAuthorizationAsync reads the dictionary BuildAuthorizationRequest returns,
 * and SaveTokens stores the token fields it yields. GetTokenAsync later returns the stored token
 * and refreshes it through AeBWg when it is stale, missing or forced.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.cyraRa {

    /// <summary>
    /// All members are static, so the cache and the endpoint settings are shared by every caller; a
    /// null cacheName is the signal that AeB7jkk has not run yet.
    /// </summary>
    internal class ConstantContactAccounts {

        // ===== Constant Contact dynamic status / information retrieval and management ====================

        // Service instance name
        internal static string Ae4qwK4g { get; set; }
        // Constant Contact service processing - clear globals
        internal static void AeB7jkk() {
            // cacheName is set first; it is the name tokenCache is loaded under below, and once it
            // is non-null the lazy checks in the other methods stop calling AeB7jkk.
            cacheName = raldaDex.g[2312];
            // Suffixes for token entities
            tokenSuffixes = new List<string> { raldaDex.g[20], raldaDex.g[21], raldaDex.g[22] };
            // Service instance name
            Ae4qwK4g = raldaDex.g[2313];
            // Client id and secret are kept as read from the table and passed through
            // raldaDex.AeX7v1b1b whenever they are sent.
            clientId = raldaDex.g[2314];
            // The secret is optional for refresh: GetTokenAsync leaves it out of the body when it
            // is empty.
            clientSecret = raldaDex.g[2315];
            // No scopes are set, so the scope-truncation check in CompleteAuthorizationAsync finds nothing to compare.
            clientScopes = null;
            // BuildAuthorizationRequest starts its URL with this value.
            authorizeUri = raldaDex.g[2316];
            // Both the code exchange and the refresh request are posted here.
            tokenUri = raldaDex.g[2317];
            // GetUserInfoAsync queries this endpoint with the newly issued access token.
            accountUri = raldaDex.g[2318];
            // When non-empty, BuildAuthorizationRequest uses this instead of raldaDex.AeJ7qgB() as
            // the callback address.
            redirectUri = raldaDex.g[2319];
            // Replaces the in-memory dictionary with the one loaded under cacheName, so calling
            // AeB7jkk again discards the current dictionary object in favour of the stored copy.
            tokenCache = raldaDex.Ae0q9jGV(cacheName);
        }

        // Return all identity keys (except token suffix entries)
        internal static List<string> GetAccountNames() {
            if (cacheName == null) {
                AeB7jkk();
            }
            List<string> result = new List<string>();
            // A key is hidden if it ends with any of the three suffixes, so a main entry whose own
            // name happens to end with a suffix is hidden too; the default keeps its leading '*'
            // in the returned name.
            foreach (string key in tokenCache.Keys) {
                bool isSuffix = false;
                foreach (string suffix in tokenSuffixes) {
                    if (key.EndsWith(suffix)) {
                        isSuffix = true;
                        break;
                    }
                }
                if (!isSuffix) {
                    result.Add(key);
                }
            }
            // The default string comparer orders the list, and GetDefaultAccount takes element 0
            // when no key is marked. Example: keys 'b', 'a' and 'a'+g[20] give ['a', 'b'].
            result.Sort();
            return result;
        }

        // Does specified key exist?
        internal static bool HasToken(string identity) {
            if (cacheName == null) {
                AeB7jkk();
            }
            if (string.IsNullOrEmpty(identity)) {
                return false;
            }
            string key = identity;
            // A leading '*' is stripped so callers may pass either form; the lookup then tries the
            // plain key first and the marked key second.
            if (key.StartsWith('*')) {
                key = key.Substring(1);
            }
            string value = null;
            if (tokenCache.ContainsKey(key)) {
                value = tokenCache[key];
            } else if (tokenCache.ContainsKey("*" + key)) {
                value = tokenCache["*" + key];
            }
            // Only a non-empty stored value counts; expiry is not checked here, unlike AeQXbZ.
            if (string.IsNullOrEmpty(value)) {
                return false;
            }
            return true;
        }

        // Get specified access token entity value (null when expired)
        internal static string AeQXbZ(string identity) {
            if (cacheName == null) {
                AeB7jkk();
            }
            if (string.IsNullOrEmpty(identity)) {
                return null;
            }
            string key = identity;
            if (key.StartsWith('*')) {
                key = key.Substring(1);
            }
            string value = null;
            if (tokenCache.ContainsKey(key)) {
                value = tokenCache[key];
            } else if (tokenCache.ContainsKey("*" + key)) {
                value = tokenCache["*" + key];
            }
            // Expiry and refresh entries are keyed off the unmarked name, and their values are
            // read through raldaDex.AeX7v1b1b before being tested.
            string expiresAt = null;
            if (tokenCache.ContainsKey(key + raldaDex.g[20])) {
                expiresAt = raldaDex.AeX7v1b1b(tokenCache[key + raldaDex.g[20]]);
            }
            string refreshToken = null;
            if (tokenCache.ContainsKey(key + raldaDex.g[21])) {
                refreshToken = raldaDex.AeX7v1b1b(tokenCache[key + raldaDex.g[21]]);
            }
            // No expiry but a refresh token means the value is treated as stale and nulled; no
            // expiry and no refresh token returns the value as is; an expiry for which
            // raldaDex.Ae4jxgj returns true also gives null. A non-null result is the cache value
            // unchanged.
            if (string.IsNullOrEmpty(expiresAt)) {
                if (!string.IsNullOrEmpty(refreshToken)) {
                    value = null;
                }
            } else if (raldaDex.Ae4jxgj(expiresAt)) {
                value = null;
            }
            return value;
        }

        // Get specified access token entity value, updating periodically and if specified
        internal static async Task<string> GetTokenAsync(string identity, bool forceRefresh, CancellationTokenSource cts) {
            // cts is read before anything else, so it must not be null.
            if (cts.IsCancellationRequested) {
                return null;
            }
            if (cacheName == null) {
                AeB7jkk();
            }
            if (string.IsNullOrEmpty(identity)) {
                return null;
            }
            string key = identity;
            if (key.StartsWith('*')) {
                key = key.Substring(1);
            }
            string accessToken = null;
            if (tokenCache.ContainsKey(key)) {
                accessToken = tokenCache[key];
            } else if (tokenCache.ContainsKey("*" + key)) {
                accessToken = tokenCache["*" + key];
            }
            // Check expiration
            string expiresAt = null;
            if (tokenCache.ContainsKey(key + raldaDex.g[20])) {
                expiresAt = raldaDex.AeX7v1b1b(tokenCache[key + raldaDex.g[20]]);
            }
            string refreshValue = null;
            if (tokenCache.ContainsKey(key + raldaDex.g[21])) {
                refreshValue = raldaDex.AeX7v1b1b(tokenCache[key + raldaDex.g[21]]);
            }
            // Same staleness rules as AeQXbZ; a null token at this point is what triggers the
            // refresh below.
            if (string.IsNullOrEmpty(expiresAt)) {
                if (!string.IsNullOrEmpty(refreshValue)) {
                    accessToken = null;
                }
            } else if (raldaDex.Ae4jxgj(expiresAt)) {
                accessToken = null;
            }
            // Check for forced expiration so we can get a fresh
            // access token from latest authorization
            if (forceRefresh) {
                accessToken = null;
            }

            // With no refresh token entry the method returns null and nothing is written back.
            if (string.IsNullOrEmpty(accessToken)) {
                // Refresh token
                string refreshToken = null;
                // The refresh token is re-read in its cached form; it is converted by AeX7v1b1b
                // only when put into the request.
                if (tokenCache.ContainsKey(key + raldaDex.g[21])) {
                    refreshToken = tokenCache[key + raldaDex.g[21]];
                }
                if (!string.IsNullOrEmpty(refreshToken)) {
                    Dictionary<string, string> parameters = new Dictionary<string, string>();
                    // The first pair names the grant using the same g[29] string that then keys
                    // the refresh token itself; values are URL-encoded here because AeBWg appends
                    // them to the body as given.
                    parameters.Add(raldaDex.g[28], raldaDex.g[29]);
                    parameters.Add(raldaDex.g[29], raldaDex.UrlEncode(raldaDex.AeX7v1b1b(refreshToken), UrlEncodeOption));
                    parameters.Add(raldaDex.g[30], raldaDex.UrlEncode(raldaDex.AeX7v1b1b(clientId), UrlEncodeOption));
                    if (!string.IsNullOrEmpty(clientSecret)) {
                        parameters.Add(raldaDex.g[31], raldaDex.UrlEncode(raldaDex.AeX7v1b1b(clientSecret), UrlEncodeOption));
                    }
                    // AeBWg catches its own errors; on failure its result lacks g[1], accessToken
                    // stays null, and only the expiry or refresh entries that did come back are
                    // saved.
                    Dictionary<string, string> result = await AeBWg(tokenUri, parameters, cts).ConfigureAwait(false);
                    if (result.ContainsKey(raldaDex.g[1])) {
                        // The new token is kept in EncryptString form like the rest of the cache,
                        // and is written back only if the identity already has a main entry,
                        // though it is returned either way.
                        accessToken = raldaDex.EncryptString(result[raldaDex.g[1]]);
                        if (tokenCache.ContainsKey(key)) {
                            tokenCache[key] = accessToken;
                        } else if (tokenCache.ContainsKey("*" + key)) {
                            tokenCache["*" + key] = accessToken;
                        }
                    }
                    if (result.ContainsKey(raldaDex.g[32])) {
                        if (tokenCache.ContainsKey(key + raldaDex.g[20])) {
                            tokenCache[key + raldaDex.g[20]] = raldaDex.EncryptString(result[raldaDex.g[32]]);
                        } else {
                            tokenCache.Add(key + raldaDex.g[20], raldaDex.EncryptString(result[raldaDex.g[32]]));
                        }
                    }
                    if (result.ContainsKey(raldaDex.g[29])) {
                        if (tokenCache.ContainsKey(key + raldaDex.g[21])) {
                            tokenCache[key + raldaDex.g[21]] = raldaDex.EncryptString(result[raldaDex.g[29]]);
                        } else {
                            tokenCache.Add(key + raldaDex.g[21], raldaDex.EncryptString(result[raldaDex.g[29]]));
                        }
                    }
                    // The cache is written even when the refresh yielded nothing new.
                    raldaDex.AeqqVB(cacheName, tokenCache);
                }
            }
            // Whether read or refreshed, the token comes back in the cached form, which is the
            // form this class hands to SendRequestAsync as its bearer argument.
            return accessToken;
        }

        // Get value of internal string
        internal static string GetValue(string key) {
            if (cacheName == null) {
                AeB7jkk();
            }
            // Unlike the token lookups, a leading '*' in key is not stripped, so passing '*a'
            // tries '*a' and then '**a'.
            if (tokenCache.ContainsKey(key)) {
                return tokenCache[key];
            } else if (tokenCache.ContainsKey("*" + key)) {
                return tokenCache["*" + key];
            }
            return null;
        }

        // Set internal value of specified key
        internal static bool Ae2qX4bB(string key, string value) {
            if (cacheName == null) {
                AeB7jkk();
            }
            // An existing entry is updated under whichever form it has, marked or not, so setting
            // a value does not move the default mark; a new key is added exactly as given.
            if (tokenCache.ContainsKey(key)) {
                tokenCache[key] = value;
            } else if (tokenCache.ContainsKey("*" + key)) {
                tokenCache["*" + key] = value;
            } else {
                tokenCache.Add(key, value);
            }
            raldaDex.AeqqVB(cacheName, tokenCache);
            // Returns true on every call, and the write-back happens every time.
            return true;
        }

        // Process authorization code flow results, save tokens and expiration
        // Return active access token (null if not successful)
        internal static string SaveTokens(string identity, Dictionary<string, string> tokens) {
            if (cacheName == null) {
                AeB7jkk();
            }
            // identity must not be null, since StartsWith is called on it.
            string key = identity;
            if (key.StartsWith('*')) {
                key = key.Substring(1);
            }
            string accessToken = null;
            // Token values in tokens are raw, as Ae7qqWQ returns them, and each is converted with
            // EncryptString before it is stored.
            if (tokens.ContainsKey(raldaDex.g[1])) {
                accessToken = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
                if (tokenCache.ContainsKey(key)) {
                    tokenCache[key] = accessToken;
                } else if (tokenCache.ContainsKey("*" + key)) {
                    tokenCache["*" + key] = accessToken;
                } else {
                    // A new identity is added under the name exactly as passed, including a
                    // leading '*'. SetDefaultAccount below then makes it the only marked entry.
                    tokenCache.Add(identity, accessToken);
                }
            }
            // g[32] is the formatted expiry time that AeBWg and Ae7qqWQ derive from the seconds
            // field; it is stored under the unmarked name plus g[20].
            if (tokens.ContainsKey(raldaDex.g[32])) {
                if (tokenCache.ContainsKey(key + raldaDex.g[20])) {
                    tokenCache[key + raldaDex.g[20]] = raldaDex.EncryptString(tokens[raldaDex.g[32]]);
                } else {
                    tokenCache.Add(key + raldaDex.g[20], raldaDex.EncryptString(tokens[raldaDex.g[32]]));
                }
            }
            if (tokens.ContainsKey(raldaDex.g[29])) {
                if (tokenCache.ContainsKey(key + raldaDex.g[21])) {
                    tokenCache[key + raldaDex.g[21]] = raldaDex.EncryptString(tokens[raldaDex.g[29]]);
                } else {
                    tokenCache.Add(key + raldaDex.g[21], raldaDex.EncryptString(tokens[raldaDex.g[29]]));
                }
            }
            // The g[33] value is stored under suffix g[22]; GetUserInfoAsync returns the same
            // field as its result.
            if (tokens.ContainsKey(raldaDex.g[33])) {
                if (tokenCache.ContainsKey(key + raldaDex.g[22])) {
                    tokenCache[key + raldaDex.g[22]] = raldaDex.EncryptString(tokens[raldaDex.g[33]]);
                } else {
                    tokenCache.Add(key + raldaDex.g[22], raldaDex.EncryptString(tokens[raldaDex.g[33]]));
                }
            }
            if (identity.StartsWith('*')) {
                // When saving the default identity, mark it as default (unmarks the others)...
                SetDefaultAccount(identity);
            } else {
                raldaDex.AeqqVB(cacheName, tokenCache);
            }
            // Returns null when tokens has no g[1] entry, even though the other entries were still
            // saved.
            return accessToken;
        }

        // Remove identity and its token entries
        // Returns true if the identity existed before removal and false otherwise
        internal static bool RemoveAccount(string identity) {
            if (cacheName == null) {
                AeB7jkk();
            }
            string key = identity;
            if (key.StartsWith('*')) {
                key = key.Substring(1);
            }
            bool found = false;
            // The cache is rebuilt rather than edited, because entries cannot be removed while its
            // key collection is being enumerated.
            Dictionary<string, string> remaining = new Dictionary<string, string>();
            foreach (string entry in tokenCache.Keys) {
                // Blank or whitespace-only keys are dropped from the rebuilt cache as a side
                // effect.
                if (!string.IsNullOrWhiteSpace(entry)) {
                    if (entry == "*" + key) {
                        found = true;
                    } else if (entry == key) {
                        found = true;
                    } else {
                        bool isSuffix = false;
                        foreach (string suffix in tokenSuffixes) {
                            // Only exact name-plus-suffix matches are removed, so removing 'a'
                            // keeps 'ab'+g[20].
                            if (entry == (key + suffix)) {
                                isSuffix = true;
                                break;
                            }
                        }
                        if (!isSuffix) {
                            if (!remaining.ContainsKey(entry)) {
                                remaining.Add(entry, tokenCache[entry]);
                            }
                        }
                    }
                }
            }
            // Removing the default leaves no marked key, so the next GetDefaultAccount call picks
            // and marks the first sorted name.
            tokenCache = remaining;
            raldaDex.AeqqVB(cacheName, tokenCache);
            return found;
        }

        // Get default client identity (from last authorization)
        internal static string GetDefaultAccount() {
            if (cacheName == null) {
                AeB7jkk();
            }
            // Only the first key enumerated that carries the prefix is used. SetDefaultAccount keeps at
            // most one such key.
            foreach (string key in tokenCache.Keys) {
                // The mark is stripped, so the caller gets the plain identity name.
                if (key.StartsWith('*')) {
                    return key.Substring(1);
                }
            }
            // No marked identity, sort values and return 1st...
            // ...and mark it as default...
            List<string> identities = GetAccountNames();
            // Example: unmarked names 'b' and 'a' sort to ['a', 'b'], so 'a' is marked, the cache
            // is saved, and 'a' is returned; an empty cache gives null.
            if (identities.Count > 0) {
                SetDefaultAccount(identities[0]);
                return identities[0];
            }
            return null;
        }

        // Mark specific identity as default, rekey all pairs, return true if found
        internal static bool SetDefaultAccount(string identity) {
            if (cacheName == null) {
                AeB7jkk();
            }
            string key = identity;
            if (key.StartsWith('*')) {
                key = key.Substring(1);
            }
            bool found = false;
            Dictionary<string, string> rekeyed = new Dictionary<string, string>();
            // Each key is copied into a new dictionary: the target gains '*', any other marked key
            // loses it, and all others stay. If both 'x' and '*x' exist, the one enumerated first
            // wins. Example: keys '*a' and 'b' with identity 'b' become 'a' and '*b'.
            foreach (string entry in tokenCache.Keys) {
                if (!string.IsNullOrWhiteSpace(entry)) {
                    if (entry == "*" + key) {
                        found = true;
                        if (!rekeyed.ContainsKey("*" + key)) {
                            rekeyed.Add(entry, tokenCache[entry]);
                        }
                    } else if (entry == key) {
                        found = true;
                        if (!rekeyed.ContainsKey("*" + key)) {
                            rekeyed.Add("*" + key, tokenCache[entry]);
                        }
                    } else if (entry.StartsWith('*')) {
                        // Suffix entries never carry a mark, so only main entries change names.
                        if (!rekeyed.ContainsKey(entry.Substring(1))) {
                            rekeyed.Add(entry.Substring(1), tokenCache[entry]);
                        }
                    } else {
                        if (!rekeyed.ContainsKey(entry)) {
                            rekeyed.Add(entry, tokenCache[entry]);
                        }
                    }
                }
            }
            tokenCache = rekeyed;
            raldaDex.AeqqVB(cacheName, tokenCache);
            // When identity is absent, every mark is still removed and false is returned.
            return found;
        }

        // Authorization begin - generate authorization (and code verifier) URI
        internal static Dictionary<string, string> BuildAuthorizationRequest() {
            // This checks clientId instead of cacheName, so AeB7jkk runs here whenever the client
            // id is empty, even if the cache was already loaded.
            if (string.IsNullOrEmpty(clientId)) {
                AeB7jkk();
            }
            Dictionary<string, string> parameters = new Dictionary<string, string> {
                { raldaDex.g[30], raldaDex.AeX7v1b1b(clientId) }
            };
            // State and verifier each come from 32 random bytes, which is 44 base64 characters
            // with one '=' that Ae0qq7zv drops, so 43; the challenge is the same encoding of the
            // verifier's 32-byte SHA-256 hash, also 43 characters.
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Calculate random "state"
            string state = Ae6j0zv4g(32);
            // Calculate random "code verifier"
            string verifier = Ae6j0zv4g(32);
            // Calculate "code challenge"
            string challenge = Ae0qq7zv(Aev1w6xx(verifier));
            // With neither AeJ7qgB() nor redirectUri giving a callback address, an empty
            // dictionary is returned and no URL is built.
            string serverBase = raldaDex.AeJ7qgB();
            if (!string.IsNullOrEmpty(redirectUri)) {
                serverBase = redirectUri;
            }
            if (string.IsNullOrEmpty(serverBase)) {
                return result;
            }
            // g[39] holds the callback address, which CompleteAuthorizationAsync reads without a
            // presence check and sends again in the code exchange.
            result.Add(raldaDex.g[39], serverBase);
            // The URL is authorizeUri, then the fixed g[40] and g[41] fragments with the encoded
            // callback, then each entry of parameters as name=value.
            StringBuilder request = new StringBuilder(authorizeUri);
            _ = request.Append(raldaDex.g[40]);
            _ = request.Append(raldaDex.g[41]);
            _ = request.Append(raldaDex.UrlEncode(serverBase, UrlEncodeOption));
            foreach (string name in parameters.Keys) {
                _ = request.Append('&');
                _ = request.Append(name);
                _ = request.Append('=');
                _ = request.Append(raldaDex.UrlEncode(parameters[name], UrlEncodeOption));
            }
            // The state and verifier are returned to the caller because CompleteAuthorizationAsync needs them to check
            // the callback and finish the exchange.
            if (useState) {
                _ = request.Append(raldaDex.g[42]);
                _ = request.Append(raldaDex.UrlEncode(state, UrlEncodeOption));
                result.Add(raldaDex.g[43], state);
            }
            // Only the challenge goes into the URL; the verifier is kept in the result under g[45]
            // for the exchange.
            if (useCodeChallenge) {
                _ = request.Append(raldaDex.g[44]);
                _ = request.Append(raldaDex.UrlEncode(challenge, UrlEncodeOption));
                result.Add(raldaDex.g[45], verifier);
            }
            // g[46] holds the finished authorization URL.
            result.Add(raldaDex.g[46], request.ToString());
            return result;
        }

        // Authorization end - wait for save of authorization redirect code and exchange the code for tokens
        // Return collection with error or tokens (refresh, access, to continue server function)
        internal static async Task<Dictionary<string, string>> CompleteAuthorizationAsync(Dictionary<string, string> request, CancellationTokenSource cts) {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested) {
                return result;
            }
            // Throws if the request lacks the callback entry, such as an empty result from BuildAuthorizationRequest.
            string serverBase = request[raldaDex.g[39]];
            // State and verifier are optional; when absent, the state comparison and the verifier
            // parameter are both skipped.
            string state = null;
            if (request.ContainsKey(raldaDex.g[43])) {
                state = request[raldaDex.g[43]];
            }
            string verifier = null;
            if (request.ContainsKey(raldaDex.g[45])) {
                verifier = request[raldaDex.g[45]];
            }
            // Client id and secret are converted by AeX7v1b1b here and URL-encoded later by
            // Ae7qqWQ.
            Dictionary<string, string> clientParameters = new Dictionary<string, string> {
                { raldaDex.g[30], raldaDex.AeX7v1b1b(clientId) },
                { raldaDex.g[31], raldaDex.AeX7v1b1b(clientSecret) }
            };
            string err = null;
            try {
                // Waits for the local callback. Every exit path below calls StopSignInListener, except when
                // an exception is thrown.
                NameValueCollection query = await raldaDex.Aeb6yY(cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested) {
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], raldaDex.g[48]);
                    return result;
                }
                if (query == null) {
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], "!Error " + raldaDex.g[49]);
                    return result;
                }
                // A provider error in the callback is returned as '!' + error + ' ' + description.
                string error = query[raldaDex.g[47]];
                if (!string.IsNullOrEmpty(error)) {
                    string description = query[raldaDex.g[50]];
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], "!" + error + " " + description);
                    return result;
                }
                string code = query[raldaDex.g[51]];
                // A state mismatch is treated as having no code, so it ends as the g[52] error
                // instead of an exchange.
                if (!string.IsNullOrEmpty(state) && query[raldaDex.g[43]] != state) {
                    code = null;
                }
                if (string.IsNullOrEmpty(code)) {
                    err = raldaDex.g[52];
                } else {
                    // Ae7qqWQ returns either token fields or an entry under g[47]; that dictionary
                    // becomes the result.
                    result = await Ae7qqWQ(code, serverBase, verifier, tokenUri, clientParameters, UrlEncodeOption, cts).ConfigureAwait(false);
                    if (cts.IsCancellationRequested) {
                        err = raldaDex.g[48];
                    }
                }
                raldaDex.StopSignInListener();
            } catch (Exception ex) {
                // Exceptions from the wait or the exchange become an error entry, with g[1398]
                // placed before the message.
                result.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message);
            }
            // Cancellation at any point wins over every other outcome: earlier entries are cleared
            // and only the g[55] error remains.
            if (cts.IsCancellationRequested) {
                result.Clear();
                result.Add(raldaDex.g[47], raldaDex.g[55]);
                return result;
            }
            // Exchange result errors
            if (!string.IsNullOrEmpty(err) && !result.ContainsKey(raldaDex.g[47])) {
                result.Add(raldaDex.g[47], err);
            }
            // g[47] is the one error key used on every path; a result holding it is returned
            // before the token check.
            if (result.ContainsKey(raldaDex.g[47])) {
                return result;
            }
            // Tokens received, get information about authorization grant scope
            if (!result.ContainsKey(raldaDex.g[1])) {
                err = raldaDex.g[56];
                result.Add(raldaDex.g[47], err);
                return result;
            }
            // The raw token goes into the introspection URL, while its EncryptString form is
            // passed as bearer.
            string rawToken = result[raldaDex.g[1]];
            Dictionary<string, string> introspection = new Dictionary<string, string>();
            try {
                string url = raldaDex.g[57] + rawToken;
                string bearer = raldaDex.EncryptString(result[raldaDex.g[1]]);
                string response = await raldaDex.SendRequestAsync("GET", url, bearer, null, null, null, false, 100, cts);
                // Failures and '!' replies leave introspection empty, which skips the scope check
                // and returns the tokens with no error.
                if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(response) && !response.StartsWith('!')) {
                    Dictionary<string, object> values = raldaDex.JsonFields(response);
                    foreach (string name in values.Keys) {
                        introspection.Add(name, values[name].ToString());
                    }
                }
            } catch {
                // Continue...
            }
            // A scope error found below is added to the result under the error key.
            if (introspection.ContainsKey(raldaDex.g[34])) {
                // Check server response (scope)
                string grantedScope = introspection[raldaDex.g[34]];
                if (string.IsNullOrEmpty(grantedScope)) {
                    err = raldaDex.g[58];
                } else {
                    // Check for truncations (due to user updates)...
                    foreach (string requested in (clientScopes ?? string.Empty).Split(' ')) {
                        if (requested.Contains(raldaDex.g[59])) {
                            if (!grantedScope.Contains(requested)) {
                                // Example: a requested entry 'p' + g[59] + 'q' not found in
                                // grantedScope gives an error naming 'q', the text after the last
                                // g[59].
                                string missing = requested.Substring((requested.LastIndexOf(raldaDex.g[59]) + 1));
                                err = raldaDex.g[60] + missing + raldaDex.g[61];
                                break;
                            }
                        }
                    }
                }
            }
            // Tokens stay in the result next to any scope error, so callers check g[47] before
            // using them.
            if (!string.IsNullOrEmpty(err)) {
                result.Add(raldaDex.g[47], err);
            }
            return result;
        }

        // Get the authorized account summary and add its properties to the collection
        internal static async Task<string> GetUserInfoAsync(Dictionary<string, string> tokens, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return null;
            }
            // Stays null when tokens has no g[1] entry or when the account reply carries no g[33]
            // field.
            string scope = null;
            // If token given, obtain authorized account...
            if (tokens.ContainsKey(raldaDex.g[1])) {
                Dictionary<string, string> account = new Dictionary<string, string>();
                string bearer = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
                try {
                    // Request failures are swallowed, leaving account empty, so tokens is then
                    // unchanged.
                    string response = await raldaDex.SendRequestAsync("GET", accountUri, bearer, null, null, null, false, 100, cts).ConfigureAwait(false);
                    if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(response) && !response.StartsWith('!')) {
                        Dictionary<string, object> values = raldaDex.JsonFields(response);
                        foreach (string name in values.Keys) {
                            account.Add(name, values[name].ToString());
                        }
                    }
                } catch {
                    // Continue...
                }
                // Add to complement API properties
                foreach (string name in account.Keys) {
                    // Dictionary.Add throws on a name already in tokens, and this loop is outside
                    // the try, so account field names must not repeat keys already present.
                    tokens.Add(name, account[name]);
                    if (name == raldaDex.g[33]) {
                        scope = account[name];
                    }
                }
            }
            return scope;
        }

        // Call Constant Contact endpoint passed (refresh or exchange)
        // Return values access_token, expires (date/time string), refresh_token (optional)
        internal static async Task<Dictionary<string, string>> AeBWg(string endpoint, Dictionary<string, string> parameters, CancellationTokenSource cts) {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested) {
                return result;
            }
            try {
                StringBuilder body = new StringBuilder();
                foreach (string name in parameters.Keys) {
                    if (body.Length > 0) {
                        _ = body.Append('&');
                    }
                    // Names and values go into the body as given, with no URL encoding here. The
                    // caller passes values already URL-encoded.
                    _ = body.Append(name + "=" + parameters[name]);
                }
                // No bearer is sent; the client values travel in the form body.
                string response = await raldaDex.SendRequestAsync("POST", endpoint, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested) {
                    return result;
                }
                // An empty reply becomes the g[62] error, and a reply starting with '!' is copied
                // as the g[47] value.
                if (string.IsNullOrEmpty(response)) {
                    result.Add(raldaDex.g[47], raldaDex.g[62]);
                    return result;
                }
                if (response.StartsWith('!')) {
                    result.Add(raldaDex.g[47], response);
                    return result;
                }
                Dictionary<string, object> values = raldaDex.JsonFields(response);
                foreach (string name in values.Keys) {
                    if (name == raldaDex.g[63]) {
                        // The seconds field becomes an absolute local expiry formatted with g[64];
                        // values over 300 are cut by 300, so the token counts as stale early.
                        // Example: 3600 gives now plus 3300 seconds, 200 stays 200, and a
                        // non-integer adds no expiry.
                        if (int.TryParse(values[name].ToString(), out int seconds)) {
                            if (seconds > 300) {
                                seconds -= 300;
                            }
                            DateTime expires = DateTime.Now.AddSeconds(seconds);
                            string expiresText = expires.ToString(raldaDex.g[64]);
                            result.Add(raldaDex.g[32], expiresText);
                        }
                    } else {
                        // Every other field is copied as its ToString text, including the g[1] and
                        // g[29] values that GetTokenAsync reads.
                        result.Add(name, values[name].ToString());
                    }
                }
            } catch {
                // Continue...
            }
            // After an exception, the fields parsed so far are returned with no error entry.
            return result;
        }

        // Get properties from the specified URI (empty on error)
        internal static async Task<Dictionary<string, string>> Ae5qBK1w(string uri, string accessToken, CancellationTokenSource cts) {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try {
                // accessToken is passed straight through as the bearer argument, so callers give
                // it in the form GetTokenAsync returns.
                string response = await raldaDex.SendRequestAsync("GET", uri, accessToken, null, null, null, false, 100, cts).ConfigureAwait(false);
                if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(response) && !response.StartsWith('!')) {
                    Dictionary<string, object> values = raldaDex.JsonFields(response);
                    foreach (string name in values.Keys) {
                        result.Add(name, values[name].ToString());
                    }
                }
            } catch {
                // Continue...
            }
            // Errors, cancellation and '!' replies all yield an empty dictionary.
            return result;
        }

        // Exchange authorization code for tokens
        // Return tokens or "aeError"
        internal static async Task<Dictionary<string, string>> Ae7qqWQ(string code, string callbackUri, string codeVerifier, 
            string tokenEndpoint, Dictionary<string, string> clientParameters, bool urlEncodeFlag, CancellationTokenSource cts) {

            Dictionary<string, string> result = new Dictionary<string, string>();
            string err = null;
            try {
                // Body order: g[65] with the code unencoded, g[66], each client parameter
                // URL-encoded per urlEncodeFlag, the encoded callback after g[41], and the
                // verifier after g[67] unencoded.
                StringBuilder body = new StringBuilder();
                // Service authorization request code
                _ = body.Append(raldaDex.g[65]).Append(code);
                _ = body.Append(raldaDex.g[66]);
                foreach (string name in clientParameters.Keys) {
                    _ = body.Append('&');
                    _ = body.Append(name).Append('=');
                    _ = body.Append(raldaDex.UrlEncode(clientParameters[name], urlEncodeFlag));
                }
                // CompleteAuthorizationAsync passes the same g[39] address that was placed in the
                // authorization URL.
                if (!string.IsNullOrEmpty(callbackUri)) {
                    // Client callback return URI when service request code  
                    _ = body.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(callbackUri, urlEncodeFlag));
                }
                if (!string.IsNullOrEmpty(codeVerifier)) {
                    // Code verifier from prior authorization request
                    _ = body.Append(raldaDex.g[67]).Append(codeVerifier);
                }
                string response = await raldaDex.SendRequestAsync("POST", tokenEndpoint, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested) {
                    err = raldaDex.g[48];
                } else if (string.IsNullOrEmpty(response)) {
                    err = raldaDex.g[68];
                } else if (response.StartsWith('!')) {
                    err = response;
                } else {
                    // Successful reply
                    Dictionary<string, object> values = raldaDex.JsonFields(response);
                    foreach (string name in values.Keys) {
                        // Same expiry conversion as AeBWg: 3600 seconds becomes now plus 3300.
                        if (name == raldaDex.g[63]) {
                            if (int.TryParse(values[name].ToString(), out int seconds)) {
                                if (seconds > 300) {
                                    seconds -= 300;
                                }
                                DateTime expires = DateTime.Now.AddSeconds(seconds);
                                string expiresText = expires.ToString(raldaDex.g[64]);
                                result.Add(raldaDex.g[32], expiresText);
                            }
                        } else {
                            result.Add(name, values[name].ToString());
                        }
                    }
                }
                // Cancellation is reported as g[48], an empty reply as g[68], and a '!' reply as
                // it is, all under g[47].
                if (!string.IsNullOrEmpty(err) && !result.ContainsKey(raldaDex.g[47])) {
                    result.Add(raldaDex.g[47], err);
                }
            } catch (Exception ex) {
                // The exception text is prefixed with g[1398], as in CompleteAuthorizationAsync.
                result.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message);
            }
            return result;
        }

        // Get random URL-safe string (base64 non-padded) from the given number of random bytes
        internal static string Ae6j0zv4g(uint length) {
            // GetNonZeroBytes keeps every byte within 1..255, so each of the length bytes has 255
            // possible values.
            var generator = System.Security.Cryptography.RandomNumberGenerator.Create();
            byte[] bytes = new byte[length];
            generator.GetNonZeroBytes(bytes);
            return Ae0qq7zv(bytes);
        }

        internal static byte[] Aev1w6xx(string text) {
            // Ae0qq7zv of this 32-byte hash yields the challenge sent with the authorization URL.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
            return System.Security.Cryptography.SHA256.Create().ComputeHash(bytes);
        }

        internal static string Ae0qq7zv(byte[] bytes) {
            // g[208] becomes '-', '/' becomes '_', and '=' padding is removed, so 32 bytes give 43
            // characters.
            return Convert.ToBase64String(bytes).Replace(raldaDex.g[208], char.ToString('-')).Replace('/', '_').Replace(char.ToString('='), string.Empty);
        }

        // Cache management ----------------------------------------------------
        private static Dictionary<string, string> tokenCache = new Dictionary<string, string>();
        /// <summary>
        /// It stays null until AeB7jkk runs, and most entry points test it to load the cache
        /// lazily.
        /// </summary>
        private static string cacheName { get; set; } = null;
        // Send random state with authorization request
        private static bool useState = true;
        // Code challenge - OAuth 2.0 public client authorization code flow (S256)
        private static bool useCodeChallenge = true;
        /// <summary>
        /// Passed to every raldaDex.UrlEncode call in this class and to Ae7qqWQ; it is internal and
        /// writable, so a change affects all later requests.
        /// </summary>
        internal static bool UrlEncodeOption = false;
        // Token entity suffixes
        private static List<string> tokenSuffixes { get; set; }
        // Authorization URI
        private static string authorizeUri { get; set; }
        // Token URI
        private static string tokenUri { get; set; }
        // Account endpoint
        private static string accountUri { get; set; }
        // Client callback return URI override
        private static string redirectUri { get; set; }
        // Client ID
        private static string clientId { get; set; }
        // Client secret
        private static string clientSecret { get; set; }
        // Client scopes
        private static string clientScopes { get; set; }
    }
}
