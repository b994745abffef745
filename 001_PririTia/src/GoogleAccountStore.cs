/*
 * Keeps sign-in tokens per account in a string dictionary that raldaDex.Ae0q9jGV loads and
 * raldaDex.AeqqVB saves under storeName, and makes the sign-in and refresh requests that fill it.
 * An account has its own key plus side entries named account + g[20], g[21] or g[22], and the
 * selected account's own key carries a leading "*". The store methods call Initialize on first
 * use; the request helpers do not. CompleteAuthorizationAsync needs the dictionary from
 * BuildAuthorizationRequest, and its token response is the shape GetUserInfoAsync and SaveTokens
 * read. Failures mostly come back as a g[47] entry or an empty result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using System.Threading;

namespace PririTia
{
    internal class GoogleAccountStore
    {
        /// <summary>
        /// Values this class writes go through raldaDex.EncryptString, except in Ae2qX4bB, and side
        /// entries are read back through AeX7v1b1b. RemoveAccount and SetDefaultAccount replace the
        /// whole dictionary rather than editing it in place.
        /// </summary>
        private static Dictionary<string, string> tokenStore = new Dictionary<string, string>();
        /// <summary>
        /// Keys ending in any of these three suffixes are side entries, so GetAccountNames skips
        /// them and RemoveAccount drops the ones belonging to the removed account.
        /// </summary>
        private static List<string> tokenSuffixes { get; set; }        
        internal static string Aeq2zJx { get; set; }
        internal static string AeJZkJ { get; set; }
        internal static string Ae6qKgb { get; set; }
        internal static string AeJj5qX { get; set; }
        internal static string AeJZKx { get; set; }
        internal static string Aeqxj3k { get; set; }
        internal static string AexgYQ { get; set; }
        /// <summary>
        /// Null until Initialize runs; the store methods test it to decide whether to load.
        /// </summary>
        private static string storeName { get; set; } = null;

        /// <summary>
        /// Both are private and only ever set here, to true, so BuildAuthorizationRequest always
        /// adds the state and the verifier-derived value.
        /// </summary>
        private static bool useState = true;
        private static bool usePkce = true;
        /// <summary>
        /// Passed as the second argument of raldaDex.UrlEncode throughout this class, directly or
        /// as Ae7qqWQ's strictEncoding.
        /// </summary>
        internal static bool UrlEncodeOption = false;

        /// <summary>
        /// Copies the configured names and endpoints from raldaDex.g into the static properties,
        /// then loads the saved dictionary. Aeqxj3k is set to null, so the refresh in GetTokenAsync
        /// leaves out the g[31] field.
        /// </summary>
        private static void Initialize()
        {            
            storeName = raldaDex.g[87];
            tokenSuffixes = new List<string>() { raldaDex.g[20], raldaDex.g[21], raldaDex.g[22] };
            AeJZKx = raldaDex.g[88];
            Aeq2zJx = raldaDex.g[91];
            Aeqxj3k = null;
            AexgYQ = raldaDex.g[92];            
            AeJZkJ = raldaDex.g[93];
            Ae6qKgb = raldaDex.g[94];
            AeJj5qX = raldaDex.g[95];
            tokenStore = raldaDex.Ae0q9jGV(storeName);            
        }
        /// <summary>
        /// Returns every key that does not end in a side-entry suffix, sorted with the default
        /// string comparer. The selected account keeps its leading "*" here.
        /// </summary>
        internal static List<string> GetAccountNames()
        {
            if(storeName == null)
            {
                Initialize();
            }
            List<string> accounts = new();
            foreach (string key in tokenStore.Keys)
            {
                bool badKey = false;
                foreach (string s in tokenSuffixes)
                {
                    if (key.EndsWith(s))
                    {
                        badKey = true;
                        break;
                    }
                }
                if (!badKey)
                {
                    accounts.Add(key);
                }
            }
            accounts.Sort();
            return accounts;
        }
        /// <summary>
        /// One leading "*" is dropped, then the plain key is tried before the starred one. Any
        /// non-empty stored value counts, whether or not it has expired, unlike AeQXbZ.
        /// </summary>
        internal static bool HasToken(string account)
        {
            if(storeName == null)
            {
                Initialize();
            }
            if (string.IsNullOrEmpty(account))
            {
                return false;
            }
            string key = account;
            if(key.StartsWith('*'))
            {
                key = key[1..];
            }
            string? accessToken = null;
            if (tokenStore.ContainsKey(key))
            {
                accessToken = tokenStore[key];
            }
            else if (tokenStore.ContainsKey("*" + key))
            {
                accessToken = tokenStore["*" + key];
            }

            if (string.IsNullOrEmpty(accessToken))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the access value as stored, without AeX7v1b1b, or null. With no g[20] entry the
        /// value survives only if there is also no g[21] entry; with a g[20] entry it survives only
        /// while raldaDex.Ae4jxgj returns false for it. Example: entries "a" and "a"+g[21] alone
        /// give null, while adding an "a"+g[20] entry for which Ae4jxgj is false returns the value
        /// of "a".
        /// </summary>
        internal static string? AeQXbZ(string account)
        {
            if (storeName == null)
            {
                Initialize();
            }
            if (string.IsNullOrEmpty(account))
            {
                return null;
            }
            string key = account;
            if (key.StartsWith('*'))
            {
                key = key[1..];
            }
            string? accessToken = null;
            if (tokenStore.ContainsKey(key))
            {
                accessToken = tokenStore[key];
            }
            else if (tokenStore.ContainsKey("*" + key))
            {
                accessToken = tokenStore["*" + key];
            }

            string? expString = null;
            if (tokenStore.ContainsKey(key + raldaDex.g[20]))
            {
                expString = raldaDex.AeX7v1b1b(tokenStore[key + raldaDex.g[20]]);
            }
            string? refreshString = null;
            if (tokenStore.ContainsKey(key + raldaDex.g[21]))
            {
                refreshString = raldaDex.AeX7v1b1b(tokenStore[key + raldaDex.g[21]]);
            }
            if (string.IsNullOrEmpty(expString))
            {
                //If no expiration is stored, then this should be a refresh-only token
                //This token should be returned only if there is no refresh token
                if(!string.IsNullOrEmpty(refreshString))
                {
                    accessToken = null;
                }                
            }
            //If expiration is stored AND if current time is later than expiration, then this token has expired.
            else if (raldaDex.Ae4jxgj(expString))
            {
                accessToken = null;
            }
            return accessToken;
        }
        /// <summary>
        /// Repeats AeQXbZ's checks, and forceRefresh discards the stored value as well. A missing
        /// value is renewed only when a g[21] entry exists, by posting it with the client fields to
        /// Ae6qKgb through AeBWg. The result is the EncryptString form of the reply's g[1], or null
        /// when no refresh is possible or the reply lacks g[1]. Cancellation before the start
        /// returns null without loading the store.
        /// </summary>
        internal async static Task<string?> GetTokenAsync(string account, bool forceRefresh, CancellationTokenSource cts)
        {
            if(cts.IsCancellationRequested)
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
            string key = account;
            
            if (key.StartsWith('*'))
            {
                key = key[1..];
            }
            string? accessToken = null;
            if (tokenStore.ContainsKey(key))
            {
                accessToken = tokenStore[key];
            }
            else if(tokenStore.ContainsKey("*" + key))
            {
                accessToken = tokenStore["*" + key];
            }

            string? expString = null;
            if (tokenStore.ContainsKey(key + raldaDex.g[20]))
            {
                expString = raldaDex.AeX7v1b1b(tokenStore[key + raldaDex.g[20]]);                
            }
            string? refreshString = null;
            if (tokenStore.ContainsKey(key + raldaDex.g[21]))
            {
                refreshString = raldaDex.AeX7v1b1b(tokenStore[key + raldaDex.g[21]]);
            }
            if(string.IsNullOrEmpty(expString))
            {
                //If no expiration is stored, then this should be a refresh-only token
                //This token should be returned only if there is no refresh token
                if (!string.IsNullOrEmpty(refreshString))
                {
                    accessToken = null;
                }
            }
            //If expiration is stored AND if current time is later than expiration, then this token has expired.
            else if (raldaDex.Ae4jxgj(expString))
            {
                accessToken = null;
            }

            if (forceRefresh)
            {
                accessToken = null;
            }

            //If access token is missing or expired...
            if (string.IsNullOrEmpty(accessToken))
            {
                //...request a new one with a refresh_token (if it exists)...
                string? refreshToken = null;
                if (tokenStore.ContainsKey(key + raldaDex.g[21]))
                {
                    refreshToken = tokenStore[key + raldaDex.g[21]];
                }
                if (!string.IsNullOrEmpty(refreshToken))
                {                    
                    Dictionary<string, string> parameters = new Dictionary<string, string>();
                    parameters.Add(raldaDex.g[28], raldaDex.g[29]);
                    // The refresh value and AeJZKx go through AeX7v1b1b before encoding, while
                    // AexgYQ is sent as held. AeBWg encodes nothing itself, so every value is
                    // encoded here.
                    parameters.Add(raldaDex.g[29], raldaDex.UrlEncode(raldaDex.AeX7v1b1b(refreshToken), UrlEncodeOption));
                    parameters.Add(raldaDex.g[30], raldaDex.UrlEncode(raldaDex.AeX7v1b1b(AeJZKx), UrlEncodeOption));
                    parameters.Add(raldaDex.g[34], raldaDex.UrlEncode(AexgYQ, UrlEncodeOption));
                    if(!string.IsNullOrEmpty(Aeqxj3k))
                    {
                        parameters.Add(raldaDex.g[31], raldaDex.UrlEncode(raldaDex.AeX7v1b1b(Aeqxj3k), UrlEncodeOption));
                    }
                    Dictionary<string, string> response = await AeBWg(Ae6qKgb, parameters, cts).ConfigureAwait(false);
                    
                    if (response.ContainsKey(raldaDex.g[1]))
                    {
                        accessToken = raldaDex.EncryptString(response[raldaDex.g[1]]);
                        // The new value replaces an existing plain or starred entry but is never
                        // added, so an account with only side entries gets the value back without
                        // it being stored.
                        if(tokenStore.ContainsKey(key))
                        {
                            tokenStore[key] = accessToken;
                        }
                        else if (tokenStore.ContainsKey("*" + key))
                        {
                            tokenStore["*" + key] = accessToken;
                        }
                    }
                    if (response.ContainsKey(raldaDex.g[32]))
                    {
                        // g[32] is the expiry text AeBWg builds from g[63]; it is added when the
                        // account has no g[20] entry yet.
                        if (tokenStore.ContainsKey(key + raldaDex.g[20]))
                        {
                            tokenStore[key + raldaDex.g[20]] = raldaDex.EncryptString(response[raldaDex.g[32]]);
                        }
                        else
                        {
                            tokenStore.Add(key + raldaDex.g[20], raldaDex.EncryptString(response[raldaDex.g[32]]));
                        }
                    }
                    // Runs after every refresh attempt, including one whose reply was an error or
                    // was empty after cancellation, so the store is rewritten even when nothing
                    // changed.
                    raldaDex.AeqqVB(storeName, tokenStore);
                }
            }
            return accessToken;
        }
        /// <summary>
        /// Unlike the account methods, a leading "*" in key is not stripped, and the value is
        /// returned as stored.
        /// </summary>
        internal static string? GetValue(string key)
        {
            if (storeName == null)
            {
                Initialize();
            }
            if (tokenStore.ContainsKey(key))
            {
                return tokenStore[key];
            }
            else if (tokenStore.ContainsKey("*" + key))
            {
                return tokenStore["*" + key];
            }
            return null;
        }
        /// <summary>
        /// Inserts or replaces a value without EncryptString; a new key is added unstarred, while
        /// an existing starred one keeps its star. The store is always saved and the result is
        /// always true.
        /// </summary>
        internal static bool Ae2qX4bB(string key, string value)
        {
            if (storeName == null)
            {
                Initialize();
            }
            if (tokenStore.ContainsKey(key))
            {
                tokenStore[key] = value;
            }
            else if (tokenStore.ContainsKey("*" + key))
            {
                tokenStore["*" + key] = value;
            }
            else
            {
                tokenStore.Add(key, value);
            }
            raldaDex.AeqqVB(storeName, tokenStore);
            return true;
        }
        /// <summary>
        /// Copies the reply into the store, each value through EncryptString: g[1] to the account's
        /// key, g[32] to key + g[20], g[29] to key + g[21] and g[33] to key + g[22], always using
        /// the unstarred key for side entries. A new account's own entry is added under the name as
        /// passed, so "*a" goes in as "*a", and SetDefaultAccount then removes the star from any
        /// other account. Returns the encrypted g[1] value, or null when the reply has none.
        /// </summary>
        internal static string? SaveTokens(string account, Dictionary<string, string> tokenResponse)
        {
            if (storeName == null)
            {
                Initialize();
            }
            string key = account;
            if (key.StartsWith('*'))
            {
                key = key[1..];
            }
            string? accessToken = null;
            if (tokenResponse.ContainsKey(raldaDex.g[1]))
            {                
                accessToken = raldaDex.EncryptString(tokenResponse[raldaDex.g[1]]);                
                if (tokenStore.ContainsKey(key))
                {
                    tokenStore[key] = accessToken;
                }
                else if (tokenStore.ContainsKey("*" + key))
                {
                    tokenStore["*" + key] = accessToken;
                }
                else
                {
                    tokenStore.Add(account, accessToken);
                }
            }
            if (tokenResponse.ContainsKey(raldaDex.g[32]))
            {
                if (tokenStore.ContainsKey(key + raldaDex.g[20]))
                {
                    tokenStore[key + raldaDex.g[20]] = raldaDex.EncryptString(tokenResponse[raldaDex.g[32]]);
                }
                else
                {
                    tokenStore.Add(key + raldaDex.g[20], raldaDex.EncryptString(tokenResponse[raldaDex.g[32]]));
                }
            }
            
            if (tokenResponse.ContainsKey(raldaDex.g[29]))
            {
                if (tokenStore.ContainsKey(key + raldaDex.g[21]))
                {
                    tokenStore[key + raldaDex.g[21]] = raldaDex.EncryptString(tokenResponse[raldaDex.g[29]]);
                }
                else
                {
                    tokenStore.Add(key + raldaDex.g[21], raldaDex.EncryptString(tokenResponse[raldaDex.g[29]]));
                }
            }
            if (tokenResponse.ContainsKey(raldaDex.g[33]))
            {
                if (tokenStore.ContainsKey(key + raldaDex.g[22]))
                {
                    tokenStore[key + raldaDex.g[22]] = raldaDex.EncryptString(tokenResponse[raldaDex.g[33]]);
                }
                else
                {
                    tokenStore.Add(key + raldaDex.g[22], raldaDex.EncryptString(tokenResponse[raldaDex.g[33]]));
                }
            }            
            // A "*" account is made the selected one, and SetDefaultAccount persists the store as part of
            // that. Otherwise the store is persisted here.
            if(account.StartsWith('*'))
            {
                SetDefaultAccount(account);                
            }
            else
            {
                raldaDex.AeqqVB(storeName, tokenStore);
            }
            return accessToken;
        }
        //Remove access token and any stored refresh tokens.
        internal static bool RemoveAccount(string account)
        {
            // Rebuilds the dictionary without the plain or starred key and the key + suffix
            // entries, dropping blank keys as well. The result is true only when the account's own
            // entry existed, so an account with side entries alone is cleaned up but reported as
            // not found. Example: removing "*a" from "*a", "a"+g[21] and "b" leaves only "b".
            if (storeName == null)
            {
                Initialize();
            }
            string key = account;
            if (key.StartsWith('*'))
            {
                key = key[1..];
            }
            bool found = false;
            Dictionary <string, string> remaining = new();
            foreach (string? s in tokenStore.Keys)
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    if (s == "*" + key)
                    {
                        found = true;
                    }
                    else if (s == key)
                    {
                        found = true;
                    }
                    else
                    {
                        bool badKey = false;
                        foreach (string t in tokenSuffixes)
                        {
                            if (s == key + t)
                            {
                                badKey = true;
                                break;
                            }
                        }
                        if(!badKey)
                        {
                            if(!remaining.ContainsKey(s))
                            {
                                remaining.Add(s, tokenStore[s]);
                            }
                        }
                    }
                }
            }
            tokenStore = remaining;
            raldaDex.AeqqVB(storeName, tokenStore);
            return found;
        }
        /// <summary>
        /// Returns the first starred key met while enumerating, without its star. With none, the
        /// first name from GetAccountNames is made the default, which rewrites and saves the store,
        /// and is returned; a store with no account names gives null.
        /// </summary>
        internal static string? GetDefaultAccount()
        {
            if (storeName == null)
            {
                Initialize();
            }
            foreach (string s in tokenStore.Keys)
            {
                if (s.StartsWith('*'))
                {
                    return s[1..];
                }
            }
            List<string> alo = GetAccountNames();
            if (alo.Count > 0)
            {
                SetDefaultAccount(alo[0]);
                return alo[0];
            }            
            return null;
        }
        /// <summary>
        /// Rebuilds the dictionary so the account's own key is the only starred one: its plain key
        /// gains a "*", every other starred key loses it, and side entries are copied unchanged.
        /// When a plain and a starred form collide, the first one enumerated is kept. Example: "*a"
        /// and "b" with account "b" become "a" and "*b". Returns whether the account existed; if it
        /// did not, the store is still saved with every star removed.
        /// </summary>
        internal static bool SetDefaultAccount(string account)
        {
            if (storeName == null)
            {
                Initialize();
            }
            string key = account;
            if (key.StartsWith('*'))
            {
                key = key[1..];
            }
            bool found = false;
            Dictionary<string, string> reordered = new();
            foreach (string? s in tokenStore.Keys)
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    if (s == "*" + key)
                    {
                        found = true;
                        if(!reordered.ContainsKey("*"+key))
                        {
                            reordered.Add(s, tokenStore[s]);
                        }
                    }
                    else if (s == key)
                    {
                        found = true;
                        if (!reordered.ContainsKey("*" + key))
                        {
                            reordered.Add("*" + key, tokenStore[s]);
                        }
                    }
                    else if (s.StartsWith('*'))
                    {
                        if (!reordered.ContainsKey(s[1..]))
                        {
                            reordered.Add(s[1..], tokenStore[s]);
                        }
                    }
                    else if (!reordered.ContainsKey(s))
                    {
                        reordered.Add(s, tokenStore[s]);
                    }
                }
            }
            tokenStore = reordered;
            raldaDex.AeqqVB(storeName, tokenStore);
            return found;
        }
        /// <summary>
        /// Initialization here is keyed on AeJZKx rather than storeName. The result holds the
        /// redirect value under g[39], the state under g[43], the verifier under g[45] and the
        /// sign-in URL under g[46]; it is empty when AeJ7qgB gives no value. The URL is AeJZkJ,
        /// g[40], the g[41] redirect, each fixed parameter as &amp;name=value, then the g[42] state
        /// and the g[44] value derived from the verifier.
        /// </summary>
        internal static Dictionary<string, string> BuildAuthorizationRequest()
        {
            if (string.IsNullOrEmpty(AeJZKx))
            {
                Initialize();
            }
            Dictionary<string, string> parameters = new Dictionary<string, string>()           
                {
                    { raldaDex.g[30], raldaDex.AeX7v1b1b(AeJZKx) },                     
                    { raldaDex.g[34], AexgYQ },                    
                    { raldaDex.g[35], raldaDex.g[36] },
                    { raldaDex.g[37], raldaDex.g[96] }
                };
            Dictionary<string, string> result = new Dictionary<string, string>();
            string state = raldaDex.Ae6j0zv4g(32);
            // Only the value derived through Aev1w6xx and Ae0qq7zv goes into the URL; the verifier
            // itself stays in the result until Ae7qqWQ sends it in the code exchange.
            string codeVerifier = raldaDex.Ae6j0zv4g(32);
            string verifierHash = raldaDex.Ae0qq7zv(raldaDex.Aev1w6xx(codeVerifier));
            // Used as the redirect value both in the URL and later in CompleteAuthorizationAsync. An empty value ends
            // sign-in before any URL is built.
            string? code_challenge = raldaDex.AeJ7qgB();                        
            if (string.IsNullOrEmpty(code_challenge))
            {
                return result;
            }
            
            result.Add(raldaDex.g[39], code_challenge);
            System.Text.StringBuilder sb = new System.Text.StringBuilder(AeJZkJ);
            sb.Append(raldaDex.g[40]);
            sb.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(code_challenge, UrlEncodeOption));
            
            foreach (string key in parameters.Keys)
            {
                sb.Append('&').Append(key);
                sb.Append('=').Append(raldaDex.UrlEncode(parameters[key], UrlEncodeOption));
            }
            if (useState)
            {
                sb.Append(raldaDex.g[42]).Append(raldaDex.UrlEncode(state, UrlEncodeOption));
                result.Add(raldaDex.g[43], state);
            }
            if (usePkce)
            {
                sb.Append(raldaDex.g[44]).Append(raldaDex.UrlEncode(verifierHash, UrlEncodeOption));
                result.Add(raldaDex.g[45], codeVerifier);
            }
            result.Add(raldaDex.g[46], sb.ToString());
            return result;
        }
        /// <summary>
        /// The address of the online Google Drive file picker for an account (Aeq2zJx), with the
        /// account's hint and the local listener's address (started by AeJ7qgB) as its query, in
        /// the form BuildAuthorizationRequest gives the sign-in page. The picker sends the chosen file id back to
        /// that listener (Aeb6yY).
        /// </summary>
        internal static string DrivePickerUrl(string account)
        {
            if (storeName == null)
            {
                Initialize();
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(Aeq2zJx);
            // The g[22] side entry is read through GetValue and passed through AeX7v1b1b before
            // encoding.
            sb.Append('?').Append(raldaDex.g[33]).Append('=').Append(raldaDex.UrlEncode(raldaDex.AeX7v1b1b(GetValue(account + raldaDex.g[22])), UrlEncodeOption));
            // The ?. gives null when raldaDex.AeXQ7b4z is null; otherwise the first of its
            // Prefixes is used.
            sb.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(raldaDex.AeXQ7b4z?.Prefixes.FirstOrDefault(), UrlEncodeOption));
            return sb.ToString();
        }
        internal static async Task<Dictionary<string, string>> CompleteAuthorizationAsync(Dictionary<string, string> authRequest, CancellationTokenSource cts)
        {            
            Dictionary<string, string> result = new();
            if (cts.IsCancellationRequested)
            {
                return result;
            }
            // authRequest must contain the redirect entry from BuildAuthorizationRequest, or the indexer throws
            // before the try block.
            string redirectUri = authRequest[raldaDex.g[39]];
            string? expectedState = null;
            if (authRequest.ContainsKey(raldaDex.g[43]))
            {
                expectedState = authRequest[raldaDex.g[43]];
            }
            string? codeVerifier = null;
            if (authRequest.ContainsKey(raldaDex.g[45]))
            {
                codeVerifier = authRequest[raldaDex.g[45]];
            }
            // The exchange sends g[97] as its g[34] field, where the refresh and the sign-in URL
            // send AexgYQ.
            Dictionary<string, string> parameters = new Dictionary<string, string>()
                {
                    { raldaDex.g[30], raldaDex.AeX7v1b1b(AeJZKx) },
                    { raldaDex.g[31], raldaDex.AeX7v1b1b(Aeqxj3k) },
                    { raldaDex.g[34], raldaDex.g[97] }
                };
            string err = null;
            try
            {                
                var reply = await raldaDex.Aeb6yY(cts).ConfigureAwait(false);
                if(cts.IsCancellationRequested)
                {
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], raldaDex.g[48]);
                    return result;
                }
                if (reply == null)
                {
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], "!Error " + raldaDex.g[49]);
                    return result;
                }
                else if (!string.IsNullOrEmpty(reply[raldaDex.g[47]]))
                {
                    // Each early exit stops the listener first; a listener error is reported as
                    // "!" + its g[47] value + " " + its g[50] value.
                    string s = reply[raldaDex.g[50]];
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], "!" + reply[raldaDex.g[47]] + " " + s);
                    return result;
                }
                string? code = reply[raldaDex.g[51]];
                
                // The state is compared only when the request carried one; a mismatch discards the
                // code, so it ends with the same g[52] error as a missing code.
                if(!string.IsNullOrEmpty(expectedState) && reply[raldaDex.g[43]] != expectedState)
                {
                    code = null;
                }

                if (string.IsNullOrEmpty(code))
                {
                    err = raldaDex.g[52];
                }
                else
                {
                    result = await Ae7qqWQ(code, redirectUri, codeVerifier, Ae6qKgb, parameters, UrlEncodeOption, cts).ConfigureAwait(false);
                    if (cts.IsCancellationRequested)
                    {
                        err = raldaDex.g[48];
                    }
                }
                raldaDex.StopSignInListener();
            }
            catch (Exception e)
            {
                result.Add(raldaDex.g[47], "!Exception " + raldaDex.g[98] + raldaDex.MessageSeparator + e?.Message);                
                raldaDex.Ae1qBky(raldaDex.g[54], e);
            }
            // Cancellation seen here overrides everything, including an error set after the
            // exchange, leaving the single entry g[47] = g[55].
            if (cts.IsCancellationRequested)
            {
                result.Clear();
                result.Add(raldaDex.g[47], raldaDex.g[55]);
                return result;
            }
            // err only fills g[47] when nothing else did, so an error already in Ae7qqWQ's result
            // is kept.
            if(!string.IsNullOrEmpty(err))
            {
                if (!result.ContainsKey(raldaDex.g[47]))
                {
                    result.Add(raldaDex.g[47], err);
                }
            }
            if (result.ContainsKey(raldaDex.g[47]))
            {
                return result;
            }
            // A result with neither an error nor g[1] counts as a failure with g[56].
            if (!result.ContainsKey(raldaDex.g[1]))
            {
                err = raldaDex.g[56];                
                result.Add(raldaDex.g[47], err);                                
                return result;
            }            
            return result;
        }
        /// <summary>
        /// Adds the fields of a GET to AeJj5qX, made with the EncryptString form of the reply's
        /// g[1], into tokenResponse itself, so the caller's dictionary changes. Request failures
        /// and error replies add nothing. The id is tokenResponse's g[99] when non-empty, else its
        /// g[100] when present, else null; without g[1] nothing is requested and null is returned.
        /// </summary>
        internal static async Task<string?> GetUserInfoAsync(Dictionary<string, string> tokenResponse, CancellationTokenSource cts)
        {                        
            if(cts.IsCancellationRequested)
            {
                return null;
            }
            string? userId = null;
            if (tokenResponse.ContainsKey(raldaDex.g[1]))
            {
                Dictionary<string, string> userInfo = new Dictionary<string, string>();
                string s = raldaDex.EncryptString(tokenResponse[raldaDex.g[1]]);
                try
                {
                    string? responseText = await raldaDex.SendRequestAsync("GET", AeJj5qX, s, null, null, null, false, 10, cts).ConfigureAwait(false);
                    if (!cts.IsCancellationRequested)
                    {
                        if (!string.IsNullOrEmpty(responseText) && !responseText.StartsWith('!'))
                        {
                            var jsonResult = raldaDex.JsonFields(responseText);
                            foreach (string key in jsonResult.Keys)
                            {
                                if (jsonResult[key] != null)
                                {
                                    userInfo.Add(key, jsonResult[key]!.ToString());
                                }
                            }
                        }
                    }
                }
                catch { }

                foreach (string key in userInfo.Keys)
                {
                    // Dictionary.Add throws ArgumentException when tokenResponse already has the
                    // field, and this loop is outside the try.
                    tokenResponse.Add(key, userInfo[key]);
                    if (key == raldaDex.g[99])
                        userId = userInfo[key];
                }

                if (tokenResponse.ContainsKey(raldaDex.g[99]) && !string.IsNullOrEmpty(tokenResponse[raldaDex.g[99]]))
                {
                    userId = tokenResponse[raldaDex.g[99]];
                }
                else if (tokenResponse.ContainsKey(raldaDex.g[100]))
                {
                    userId = tokenResponse[raldaDex.g[100]];
                }
            }
            return userId;
        }

        /// <summary>
        /// Posts formFields as name=value pairs joined by "&amp;" without encoding them, so callers
        /// pass encoded values. An empty reply gives g[47] = g[62], a reply starting with "!"
        /// becomes the g[47] value, and a JSON reply is copied field by field. Exceptions are
        /// swallowed, leaving whatever was already added; cancellation gives an empty dictionary.
        /// </summary>
        internal static async Task<Dictionary<string, string>> AeBWg(string url, Dictionary<string, string> formFields, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested)
            {
                return result;
            }
            try
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (string key in formFields.Keys)
                {
                    if (sb.Length > 0)
                        sb.Append('&');
                    sb.Append(key + "=" + formFields[key]);
                }
                string? responseText = await raldaDex.SendRequestAsync("POST", url, null, null, "application/x-www-form-urlencoded",
                    sb.ToString(), false, 100, cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested)
                {
                    return result;
                }
                if (string.IsNullOrEmpty(responseText))
                {
                    result.Add(raldaDex.g[47], raldaDex.g[62]);
                }
                else if (responseText.StartsWith('!'))
                {
                    result.Add(raldaDex.g[47], responseText);
                }
                else
                {
                    var jsonResult = raldaDex.JsonFields(responseText);
                    foreach (string key in jsonResult.Keys)
                    {
                        if (key == raldaDex.g[63])
                        {
                            // g[63] counts seconds and becomes a local time, less 300 seconds when
                            // it is over 300. Example: 3600 gives now + 3300 seconds, 200 stays
                            // 200, and a non-integer value is dropped. The time is formatted with
                            // g[64] and stored as g[32].
                            int i = 0;
                            if (int.TryParse(jsonResult[key].ToString(), out i))
                            {
                                if (i > 300)
                                    i -= 300;
                                DateTime expiresAt = DateTime.Now.AddSeconds((double)i);
                                string expiresText = expiresAt.ToString(raldaDex.g[64]);
                                result.Add(raldaDex.g[32], expiresText);
                            }
                        }
                        else
                        {
                            result.Add(key, jsonResult[key].ToString());
                        }
                    }
                }
            }
            catch { }
            return result;
        }
        /// <summary>
        /// GETs url with accessToken as SendRequestAsync's third argument and returns the JSON
        /// fields as strings. Unlike AeBWg it records no error: empty, "!" and cancelled replies
        /// give an empty dictionary, and an exception leaves it empty or partly filled.
        /// </summary>
        internal static async Task<Dictionary<string, string>> Ae5qBK1w(string? url, string accessToken, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested)
            {
                return result;
            }
            try
            {                
                string? responseText = await raldaDex.SendRequestAsync("GET", url, accessToken, null, null, null, false, 100, cts).ConfigureAwait(false);
                if (!cts.IsCancellationRequested)
                {
                    if (!string.IsNullOrEmpty(responseText) && !responseText.StartsWith('!'))
                    {
                        var jsonResult = raldaDex.JsonFields(responseText);
                        foreach (string key in jsonResult.Keys)
                        {
                            result.Add(key, jsonResult[key].ToString());
                        }
                    }
                }
            }
            catch { }
            return result;
        }
        /// <summary>
        /// Posts g[65] + code + g[66], each parameter as &amp;name=encoded value, then the g[41]
        /// redirect and g[67] + verifier when given; code and verifier are appended unencoded.
        /// Cancellation, an empty reply or a "!" reply become the g[47] values g[48], g[68] or the
        /// reply itself, and g[63] is converted as in AeBWg.
        /// </summary>
        internal static async Task<Dictionary<string, string>> Ae7qqWQ(string code, string redirectUri, string? codeVerifier, string tokenUrl,
            Dictionary<string, string> parameters, bool strictEncoding, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested)
            {
                return result;
            }
            string err = null;
            try
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(raldaDex.g[65]).Append(code);
                sb.Append(raldaDex.g[66]);
                foreach (string key in parameters.Keys)
                {
                    sb.Append('&');
                    sb.Append(key).Append('=');
                    sb.Append(raldaDex.UrlEncode(parameters[key], strictEncoding));
                }
                if (!string.IsNullOrEmpty(redirectUri))
                {
                    sb.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, strictEncoding));
                }
                if (!string.IsNullOrEmpty(codeVerifier))
                {
                    sb.Append(raldaDex.g[67]).Append(codeVerifier);
                }

                string? responseText = await raldaDex.SendRequestAsync("POST", tokenUrl, null, null, "application/x-www-form-urlencoded",
                    sb.ToString(), false, 100, cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested)
                {
                    err = raldaDex.g[48];
                }
                else if (string.IsNullOrEmpty(responseText))
                {
                    err = raldaDex.g[68];
                }
                else if (responseText.StartsWith('!'))
                {
                    err = responseText;
                }
                else
                {
                    var jsonResult = raldaDex.JsonFields(responseText);
                    foreach (string key in jsonResult.Keys)
                    {
                        if (key == raldaDex.g[63])
                        {
                            int i = 0;
                            if (int.TryParse(jsonResult[key].ToString(), out i))
                            {
                                if (i > 300)
                                    i -= 300;
                                DateTime expiresAt = DateTime.Now.AddSeconds((double)i);
                                string expiresText = expiresAt.ToString(raldaDex.g[64]);
                                result.Add(raldaDex.g[32], expiresText);
                            }
                        }
                        else
                        {
                            result.Add(key, jsonResult[key].ToString());
                        }
                    }
                }

                if (!string.IsNullOrEmpty(err))
                {
                    if (!result.ContainsKey(raldaDex.g[47]))
                    {
                        result.Add(raldaDex.g[47], err);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception becomes a "!Exception" g[47] entry, beside any fields already
                // copied, and is logged through Ae1qBky.
                result.Add(raldaDex.g[47], "!Exception " + raldaDex.g[98] + raldaDex.MessageSeparator + e?.Message);
                raldaDex.Ae1qBky(raldaDex.g[54], e);
            }
            return result;
        }
    }
}
