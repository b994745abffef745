/*
 * Handles OAuth 2.0 sign-in and token storage for several accounts. Everything lives in one static
 * dictionary that raldaDex.Ae0q9jGV loads and raldaDex.AeqqVB saves after each change. Keys are
 * bare account names, with the active account marked by a leading '*', plus metadata keys made of
 * a bare name followed by a suffix. Sign-in runs PrepareAuthorizationRequest, which builds the URL
 * and keeps the state and code verifier, then ProcessAuthorizationResponse, which waits for the
 * redirect, exchanges the code and checks the granted scopes. GetUserEmail and UpdateUserTokens
 * accept the same token dictionary. GetAccessToken later returns the stored token or renews it
 * through RefreshAccessToken.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Net.Http;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.alleLix
{
    class WebmasterAuth
    {
        /// <summary>
        /// Shared by every method below. RemoveUser and SetActiveUser replace the whole instance,
        /// so no reference to it should be kept across calls. Values written by this class go
        /// through EncryptString, and metadata values are read back through AeX7v1b1b.
        /// </summary>
        private static Dictionary<string, string> storedTokens = new();
        /// <summary>
        /// Null until Initialize runs. The storage methods test it to decide whether to initialize,
        /// and it names the store passed to Ae0q9jGV and AeqqVB.
        /// </summary>
        private static string storageName { get; set; } = null;
        /// <summary>
        /// Both flags are private and never reassigned in this class, so
        /// PrepareAuthorizationRequest always adds the state and the code challenge.
        /// </summary>
        private static bool useState = true;
        private static bool usePkce = true;
        /// <summary>
        /// Passed as the second argument of the raldaDex.UrlEncode calls in
        /// PrepareAuthorizationRequest, and through ProcessAuthorizationResponse into
        /// ExchangeAuthorizationCode.
        /// </summary>
        internal static bool UrlEncodeFlag = false;

        /// <summary>
        /// A key made of a bare account name plus one of these suffixes holds that account's
        /// metadata. GetKnownUsers and RemoveUser use this list to tell such keys apart from
        /// account keys.
        /// </summary>
        private static List<string> metadataSuffixes { get; set; }

        private static string authorizationEndpoint { get; set; }
        private static string tokenEndpoint { get; set; }
        private static string userInfoEndpoint { get; set; }
        /// <summary>
        /// Client ID and secret are kept in the form that is passed through AeX7v1b1b each time
        /// they go into a URL or request body. Scopes are used as they are and split on spaces in
        /// ProcessAuthorizationResponse.
        /// </summary>
        private static string clientId { get; set; }
        private static string clientSecret { get; set; }
        private static string scopes { get; set; }
        internal static string ApiKey { get; set; }

        // Authentication process using OAuth 2.0 for Native App
        // https://developers.google.com/identity/protocols/oauth2/native-app

        private static void Initialize()
        {
            // storageName is set first because every lazy caller tests it. Each setting comes from
            // a fixed index of raldaDex.g.
            storageName = raldaDex.g[4218];

            metadataSuffixes = new List<string>();
            metadataSuffixes.Add(raldaDex.g[20]);
            metadataSuffixes.Add(raldaDex.g[21]);
            metadataSuffixes.Add(raldaDex.g[4219]);
            metadataSuffixes.Add(raldaDex.g[22]);

            // Client ID, client secret and ApiKey are each assembled by joining several table
            // entries in this order.
            clientId = raldaDex.g[4220] + raldaDex.g[4221] + raldaDex.g[4222] + raldaDex.g[4223] + raldaDex.g[4224];
            clientSecret = raldaDex.g[4225] + raldaDex.g[4226];
            scopes = raldaDex.g[4227];

            authorizationEndpoint = raldaDex.g[25];
            tokenEndpoint = raldaDex.g[26];
            userInfoEndpoint = raldaDex.g[27];
            ApiKey = raldaDex.g[4228] + raldaDex.g[4229];

            // Loads the saved dictionary, which replaces the empty one created by the field
            // initializer.
            storedTokens = raldaDex.Ae0q9jGV(storageName);
        }

        // Full list of known keys
        internal static List<string> GetKnownUsers()
        {
            // Returns every key that ends with none of the metadata suffixes. The active account
            // keeps its '*' prefix in the result, and bare keys added through SetStoredValue are
            // listed as accounts too.
            if (storageName == null) Initialize();

            List<string> users = new();
            foreach (string key in storedTokens.Keys)
            {
                bool isMetadata = false;
                foreach (string suffix in metadataSuffixes)
                    if (key.EndsWith(suffix))
                    {
                        isMetadata = true;
                        break;
                    }
                if (!isMetadata)
                    users.Add(key);
            }

            // GetActiveUser makes the first entry of this sorted list active when no key is
            // marked.
            users.Sort();

            return users;
        }

        // Check if the logged in user is a known user
        internal static bool IsKnownUser(string user)
        {
            if (storageName == null) Initialize();

            if (string.IsNullOrEmpty(user))
                return false;

            // A leading '*' is dropped so callers may pass either form. The lookups then try the
            // bare key and the '*' key, which finds the account whether or not it is active. The
            // result is true only when the stored value is non-empty.
            string account = user;
            if (account.StartsWith('*'))
                account = account[1..];

            string token = null;
            if (storedTokens.ContainsKey(account))
                token = storedTokens[account];
            else if (storedTokens.ContainsKey("*" + account))
                token = storedTokens["*" + account];

            if (string.IsNullOrEmpty(token))
                return false;

            return true;
        }

        // Retrieve access token - does not attempt refresh
        internal static string GetStoredAccessToken(string user)
        {
            // Applies the same staleness rules as GetAccessToken but never contacts the server. It
            // returns null when the token is known to be stale; otherwise it returns the value in
            // its stored form, not passed through AeX7v1b1b.
            if (storageName == null) Initialize();

            if (string.IsNullOrEmpty(user))
                return null;

            string account = user;
            if (account.StartsWith('*'))
                account = account[1..];

            string accessToken = null;
            if (storedTokens.ContainsKey(account))
                accessToken = storedTokens[account];
            else if (storedTokens.ContainsKey("*" + account))
                accessToken = storedTokens["*" + account];

            // Check the stored metadata to see if the access token is known to be expired

            string expiry = null;
            // Expiry sits under the account plus the first suffix, and the refresh token under the
            // account plus the second suffix. Both are read through AeX7v1b1b.
            if (storedTokens.ContainsKey(account + raldaDex.g[20]))
                expiry = raldaDex.AeX7v1b1b(storedTokens[account + raldaDex.g[20]]);

            string refreshToken = null;
            if (storedTokens.ContainsKey(account + raldaDex.g[21]))
                refreshToken = raldaDex.AeX7v1b1b(storedTokens[account + raldaDex.g[21]]);

            // With no stored expiry, a token that also has a refresh token is treated as stale,
            // while one without a refresh token is returned as is. With a stored expiry, a true
            // result from Connector.Ae4jxgj discards the token.
            if (string.IsNullOrEmpty(expiry))
            {
                if (!string.IsNullOrEmpty(refreshToken))
                {
                    accessToken = null;
                }
            }
            else
            {
                if (Connector.Ae4jxgj(expiry))
                {
                    accessToken = null;
                }
            }

            return accessToken;
        }

        // Get the access token
        internal static async Task<string> GetAccessToken(string user, bool forceRefresh, CancellationTokenSource cts)
        {
            // Cancellation is checked before anything else, so a cancelled call returns null
            // without initializing.
            if (cts.IsCancellationRequested)
                return null;

            if (storageName == null) Initialize();

            if (string.IsNullOrEmpty(user))
                return null;

            string account = user;
            if (account.StartsWith('*'))
                account = account[1..];

            string accessToken = null;
            if (storedTokens.ContainsKey(account))
                accessToken = storedTokens[account];
            else if (storedTokens.ContainsKey("*" + account))
                accessToken = storedTokens["*" + account];

            // Check the stored metadata to see if the access token is known to be expired

            string expiry = null;
            if (storedTokens.ContainsKey(account + raldaDex.g[20]))
                expiry = raldaDex.AeX7v1b1b(storedTokens[account + raldaDex.g[20]]);

            string refreshToken = null;
            if (storedTokens.ContainsKey(account + raldaDex.g[21]))
                refreshToken = raldaDex.AeX7v1b1b(storedTokens[account + raldaDex.g[21]]);

            if (string.IsNullOrEmpty(expiry))
            {
                if (!string.IsNullOrEmpty(refreshToken))
                {
                    accessToken = null;
                }
            }
            else
            {
                if (Connector.Ae4jxgj(expiry))
                {
                    accessToken = null;
                }
            }

            // forceRefresh discards even a token that passed the expiry checks, so the refresh
            // below runs whenever a refresh token is stored.
            if (forceRefresh)
            {
                accessToken = null;
            }

            if (string.IsNullOrEmpty(accessToken))
            {
                string storedRefreshToken = null;
                // The refresh token is read here in stored form and passed through AeX7v1b1b only
                // when it is put into the request. Without one, a stale or forced token ends as a
                // null result.
                if (storedTokens.ContainsKey(account + raldaDex.g[21]))
                    storedRefreshToken = storedTokens[account + raldaDex.g[21]];

                if (!string.IsNullOrEmpty(storedRefreshToken))
                {
                    // RefreshAccessToken joins these entries without URL encoding. The client
                    // secret entry is left out when the secret is empty.
                    Dictionary<string, string> parameters = new Dictionary<string, string>();
                    parameters.Add(raldaDex.g[28], raldaDex.g[29]);
                    parameters.Add(raldaDex.g[29], raldaDex.AeX7v1b1b(storedRefreshToken));
                    parameters.Add(raldaDex.g[30], raldaDex.AeX7v1b1b(clientId));
                    if (!string.IsNullOrEmpty(clientSecret))
                        parameters.Add(raldaDex.g[31], raldaDex.AeX7v1b1b(clientSecret));

                    Dictionary<string, string> result = await RefreshAccessToken(tokenEndpoint, parameters, cts).ConfigureAwait(false);

                    // The new token is written only over an existing bare or '*' account key. If
                    // neither exists, it is returned but not stored. The stored refresh token is
                    // never replaced on this path.
                    if (result.ContainsKey(raldaDex.g[1]))
                    {
                        accessToken = raldaDex.EncryptString(result[raldaDex.g[1]]);
                        if (storedTokens.ContainsKey(account))
                            storedTokens[account] = accessToken;
                        else if (storedTokens.ContainsKey("*" + account))
                            storedTokens["*" + account] = accessToken;
                    }

                    // The absolute expiry text that RefreshAccessToken puts under g[32] is stored
                    // under the account plus the first suffix, which the staleness checks read on
                    // the next call.
                    if (result.ContainsKey(raldaDex.g[32]))
                    {
                        if (storedTokens.ContainsKey(account + raldaDex.g[20]))
                            storedTokens[account + raldaDex.g[20]] = raldaDex.EncryptString(result[raldaDex.g[32]]);
                        else
                            storedTokens.Add(account + raldaDex.g[20], raldaDex.EncryptString(result[raldaDex.g[32]]));
                    }

                    // Saves even when the reply held only an error entry. In that case accessToken
                    // is still null and null is returned.
                    raldaDex.AeqqVB(storageName, storedTokens);
                }
            }

            // The token is returned in its stored form, the same form GetStoredAccessToken
            // returns.
            return accessToken;
        }

        // Simple get from stored data
        internal static string GetStoredValue(string key)
        {
            if (storageName == null) Initialize();

            // Returns the raw stored value, trying the key and then its '*' form, with no
            // AeX7v1b1b step.
            if (storedTokens.ContainsKey(key))
                return storedTokens[key];
            if (storedTokens.ContainsKey("*" + key))
                return storedTokens["*" + key];
            return null;
        }

        // Simple storage for API being able to read and write program and API support information
        internal static bool SetStoredValue(string key, string value)
        {
            if (storageName == null) Initialize();

            // An existing bare or '*' key is overwritten in place, so a key that names an account
            // replaces its access token. A new key is added bare, and unless it ends with a
            // metadata suffix GetKnownUsers lists it as an account. The value is stored as given,
            // the whole dictionary is saved, and the result is always true.
            if (storedTokens.ContainsKey(key))
                storedTokens[key] = value;
            else if (storedTokens.ContainsKey("*" + key))
                storedTokens["*" + key] = value;
            else
                storedTokens.Add(key, value);

            raldaDex.AeqqVB(storageName, storedTokens);
            return true;
        }

        // Update all the stored keys
        internal static string UpdateUserTokens(string user, Dictionary<string, string> tokens)
        {
            if (storageName == null) Initialize();

            // Stores up to four entries from a token dictionary, each passed through
            // EncryptString: the access token under the account key, the g[32] expiry text under
            // the first suffix, the g[29] refresh token under the second, and the g[33] field (the
            // one GetUserEmail returns) under the fourth. Entries missing from tokens leave the
            // stored ones untouched.
            string account = user;
            if (account.StartsWith('*'))
                account = account[1..];

            string accessToken = null;
            if (tokens.ContainsKey(raldaDex.g[1]))
            {
                accessToken = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
                // An existing bare or '*' key is updated. A new account is added under user
                // exactly as passed, so a '*' name arrives already marked active.
                if (storedTokens.ContainsKey(account))
                    storedTokens[account] = accessToken;
                else if (storedTokens.ContainsKey("*" + account))
                    storedTokens["*" + account] = accessToken;
                else
                    storedTokens.Add(user, accessToken);
            }
            if (tokens.ContainsKey(raldaDex.g[32]))
            {
                if (storedTokens.ContainsKey(account + raldaDex.g[20]))
                    storedTokens[account + raldaDex.g[20]] = raldaDex.EncryptString(tokens[raldaDex.g[32]]);
                else
                    storedTokens.Add(account + raldaDex.g[20], raldaDex.EncryptString(tokens[raldaDex.g[32]]));
            }
            if (tokens.ContainsKey(raldaDex.g[29]))
            {
                if (storedTokens.ContainsKey(account + raldaDex.g[21]))
                    storedTokens[account + raldaDex.g[21]] = raldaDex.EncryptString(tokens[raldaDex.g[29]]);
                else
                    storedTokens.Add(account + raldaDex.g[21], raldaDex.EncryptString(tokens[raldaDex.g[29]]));
            }
            if (tokens.ContainsKey(raldaDex.g[33]))
            {
                if (storedTokens.ContainsKey(account + raldaDex.g[22]))
                    storedTokens[account + raldaDex.g[22]] = raldaDex.EncryptString(tokens[raldaDex.g[33]]);
                else
                    storedTokens.Add(account + raldaDex.g[22], raldaDex.EncryptString(tokens[raldaDex.g[33]]));
            }

            // For a '*' user, SetActiveUser removes the mark from any other account and does the
            // save. Otherwise the dictionary is saved directly, leaving the active account as it
            // was.
            if (user.StartsWith('*'))
                SetActiveUser(user);
            else
                raldaDex.AeqqVB(storageName, storedTokens);

            // Returns the access token in stored form, or null when tokens has no g[1] entry.
            return accessToken;
        }

        // Remove the user
        internal static bool RemoveUser(string user)
        {
            if (storageName == null) Initialize();

            string account = user;
            if (account.StartsWith('*'))
                account = account[1..];

            bool found = false;

            // Rebuilds the dictionary without the bare key, the '*' key and the account plus each
            // suffix, keeping the other accounts and their metadata. Blank keys are dropped along
            // the way.
            Dictionary<string, string> updated = new Dictionary<string, string>();
            foreach (string key in storedTokens.Keys)
            {
                if (string.IsNullOrWhiteSpace(key))
                    continue;

                if (key == "*" + account)
                    found = true;
                else if (key == account)
                    found = true;
                else
                {
                    bool isMetadata = false;
                    foreach (string suffix in metadataSuffixes)
                    {
                        if (key == account + suffix)
                        {
                            isMetadata = true;
                            break;
                        }
                    }
                    if (isMetadata)
                        continue;

                    if (!updated.ContainsKey(key))
                        updated.Add(key, storedTokens[key]);
                }
            }

            storedTokens = updated;

            // Saves even when nothing matched. After the active account is removed no key is
            // marked until GetActiveUser makes one active.
            raldaDex.AeqqVB(storageName, storedTokens);

            return found;
        }

        // Non-active user to make active
        internal static string GetActiveUser()
        {
            if (storageName == null) Initialize();

            // Returns the first '*' key without its prefix. With none marked, the first account
            // from GetKnownUsers is made active and saved. With no accounts at all, null is
            // returned.
            foreach (string key in storedTokens.Keys)
            {
                if (key.StartsWith('*'))
                    return key[1..];
            }

            List<string> users = GetKnownUsers();
            if (users.Count > 0)
            {
                SetActiveUser(users[0]);
                
                return users[0];
            }

            return null;
        }

        // Set the active user
        internal static bool SetActiveUser(string user)
        {
            if (storageName == null) Initialize();

            string account = user;
            if (account.StartsWith('*'))
                account = account[1..];

            bool found = false;

            // Rebuilds the dictionary so that the target account carries '*' and any other '*' key
            // loses it, while metadata keys pass through unchanged. For example,
            // SetActiveUser("b") turns keys "*a", "b" and "b" plus a suffix into "a", "*b" and the
            // same metadata key. The ContainsKey guards keep the first entry when a bare and a '*'
            // key map to the same new key, and blank keys are dropped.
            Dictionary<string, string> updated = new Dictionary<string, string>();
            foreach (string key in storedTokens.Keys)
            {
                if (string.IsNullOrWhiteSpace(key))
                    continue;

                if (key == "*" + account)
                {
                    found = true;
                    if (!updated.ContainsKey("*" + account))
                        updated.Add(key, storedTokens[key]);
                }
                else if (key == account)
                {
                    found = true;
                    if (!updated.ContainsKey("*" + account))
                        updated.Add("*" + account, storedTokens[key]);
                }
                else if (key.StartsWith('*'))
                {
                    if (!updated.ContainsKey(key[1..]))
                        updated.Add(key[1..], storedTokens[key]);
                }
                else
                {
                    if (!updated.ContainsKey(key))
                        updated.Add(key, storedTokens[key]);
                }
            }

            storedTokens = updated;

            // Saves in every case. If the account is absent, no key stays marked and false is
            // returned.
            raldaDex.AeqqVB(storageName, storedTokens);

            return found;
        }

        // Prepare the authorization request - return the URL and header fields
        internal static Dictionary<string, string> PrepareAuthorizationRequest()
        {
            // Tests clientId rather than storageName; Initialize sets both.
            if (string.IsNullOrEmpty(clientId))
                Initialize();

            // clientId is passed through AeX7v1b1b here. All four values are URL-encoded when the
            // loop below appends them.
            Dictionary<string, string> queryParameters = new Dictionary<string, string>()
            {
                { raldaDex.g[30], raldaDex.AeX7v1b1b(clientId) },
                { raldaDex.g[34], scopes },
                { raldaDex.g[35], raldaDex.g[36] },
                { raldaDex.g[37], raldaDex.g[38] }
            };

            Dictionary<string, string> request = new Dictionary<string, string>();

            // Only the challenge, built from the verifier through Aev1w6xx and then Ae0qq7zv, goes
            // into the URL. The verifier stays in the returned dictionary so that
            // ExchangeAuthorizationCode can send it.
            string state = raldaDex.Ae6j0zv4g(32);
            string codeVerifier = raldaDex.Ae6j0zv4g(32);
            string codeChallenge = raldaDex.Ae0qq7zv(raldaDex.Aev1w6xx(codeVerifier));
            string redirectUri = raldaDex.AeJ7qgB();

            // Without a redirect URI an empty dictionary comes back with no URL.
            // ProcessAuthorizationResponse must not be given it, because it reads the redirect
            // entry unconditionally.
            if (string.IsNullOrEmpty(redirectUri))
                return request;
            request.Add(raldaDex.g[39], redirectUri);

            // The URL is the endpoint, then g[40], then g[41] and the encoded redirect URI, then
            // "&key=value" for each query parameter, and last the state and challenge behind the
            // g[42] and g[44] prefixes.
            StringBuilder url = new StringBuilder(authorizationEndpoint);
            url.Append(raldaDex.g[40]);
            url.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, UrlEncodeFlag));
            foreach (string key in queryParameters.Keys)
            {
                url.Append('&').Append(key);
                url.Append('=').Append(raldaDex.UrlEncode(queryParameters[key], UrlEncodeFlag));
            }

            if (useState)
            {
                url.Append(raldaDex.g[42]).Append(raldaDex.UrlEncode(state, UrlEncodeFlag));
                request.Add(raldaDex.g[43], state);
            }
            if (usePkce)
            {
                url.Append(raldaDex.g[44]).Append(raldaDex.UrlEncode(codeChallenge, UrlEncodeFlag));
                request.Add(raldaDex.g[45], codeVerifier);
            }

            // The result holds the redirect URI at g[39], the state at g[43], the verifier at
            // g[45] and the full URL at g[46].
            request.Add(raldaDex.g[46], url.ToString());

            return request;
        }

        // Process the result to acquire the access token during user login authorization
        internal static async Task<Dictionary<string, string>> ProcessAuthorizationResponse(Dictionary<string, string> authorizationRequest, CancellationTokenSource cts)
        {
            // Returns either the token fields from ExchangeAuthorizationCode or a dictionary with
            // an entry at g[47], which every failure path sets. It reads clientId, clientSecret,
            // tokenEndpoint and scopes without initializing, so an initializing call such as
            // PrepareAuthorizationRequest must run first.
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (cts.IsCancellationRequested)
                return result;

            string redirectUri = authorizationRequest[raldaDex.g[39]];

            string state = null;
            if (authorizationRequest.ContainsKey(raldaDex.g[43]))
                state = authorizationRequest[raldaDex.g[43]];

            string codeVerifier = null;
            if (authorizationRequest.ContainsKey(raldaDex.g[45]))
                codeVerifier = authorizationRequest[raldaDex.g[45]];

            // Unlike the refresh path in GetAccessToken, the client secret is always included
            // here, even when empty.
            Dictionary<string, string> clientParameters = new Dictionary<string, string>()
            {
                { raldaDex.g[30], raldaDex.AeX7v1b1b(clientId) },
                { raldaDex.g[31], raldaDex.AeX7v1b1b(clientSecret) }
            };

            string err = null;

            // Process redirect from authentication provider
            try
            {
                NameValueCollection response = await raldaDex.Aeb6yY(cts).ConfigureAwait(false);

                if (cts.IsCancellationRequested)
                {
                    // StopSignInListener is called before every return path that follows awaiting the
                    // redirect.
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], raldaDex.g[48]);

                    return result;
                }

                if (response == null)
                {
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], "!Error " + raldaDex.g[49]);

                    return result;
                }

                string error = response[raldaDex.g[47]];
                // A provider error becomes "!" followed by the error and its description.
                if (!string.IsNullOrEmpty(error))
                {
                    string description = response[raldaDex.g[50]];

                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], "!" + error + " " + description);

                    return result;
                }

                string code = response[raldaDex.g[51]];
                // A state mismatch clears the code, so it is reported as g[52] like a missing code
                // instead of being exchanged.
                if (!string.IsNullOrEmpty(state))
                {
                    if (response[raldaDex.g[43]] != state)
                        code = null;
                }

                if (string.IsNullOrEmpty(code))
                {
                    err = raldaDex.g[52];
                }
                else
                {
                    // Any error the exchange reports is already inside result at g[47], which the
                    // check further down preserves.
                    result = await ExchangeAuthorizationCode(code, redirectUri, codeVerifier, tokenEndpoint, clientParameters, UrlEncodeFlag, cts).ConfigureAwait(false);
                    if (cts.IsCancellationRequested)
                        err = raldaDex.g[48];
                }

                raldaDex.StopSignInListener();
            }
            catch (Exception ex)
            {
                // An exception skips StopSignInListener inside the try, and only the message is
                // kept in the error text.
                result.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message);
            }

            // Cancellation at any point overrides everything gathered so far: the result is
            // cleared and holds only the g[55] entry.
            if (cts.IsCancellationRequested)
            {
                result.Clear();
                result.Add(raldaDex.g[47], raldaDex.g[55]);

                return result;
            }

            // err is added only when no error entry exists yet, so an error from the exchange or
            // the catch takes priority.
            if (!string.IsNullOrEmpty(err) && !result.ContainsKey(raldaDex.g[47]))
                result.Add(raldaDex.g[47], err);

            if (result.ContainsKey(raldaDex.g[47]))
                return result;

            // Check that the requested scopes were granted
            if (!result.ContainsKey(raldaDex.g[1]))
            {
                err = raldaDex.g[56];
                result.Add(raldaDex.g[47], err);

                return result;
            }

            string accessToken = result[raldaDex.g[1]];
            Dictionary<string, string> tokenInfo = new Dictionary<string, string>();
            try
            {
                // The raw access token is appended to the g[57] URL, while the authorization
                // argument carries it through EncryptString. A failure, a '!' reply or
                // cancellation leaves tokenInfo empty; the scope check is then skipped and the
                // tokens are returned.
                string tokenInfoUrl = raldaDex.g[57] + accessToken;
                string authorization = raldaDex.EncryptString(result[raldaDex.g[1]]);
                string json = await raldaDex.SendRequestAsync("GET", tokenInfoUrl, authorization, null, null, null, false, 100, cts);
                if (!cts.IsCancellationRequested)
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        // A response starting with '!' is an error text from SendRequestAsync, not JSON,
                        // and is skipped.
                        if (!json.StartsWith('!'))
                        {
                            Dictionary<string, object> values = raldaDex.JsonFields(json);
                            foreach (string key in values.Keys)
                                tokenInfo.Add(key, values[key].ToString());
                        }
                    }
                }
            }
            catch {}

            if (tokenInfo.ContainsKey(raldaDex.g[34]))
            {
                string grantedScopes = tokenInfo[raldaDex.g[34]];
                if (string.IsNullOrEmpty(grantedScopes))
                {
                    err = raldaDex.g[58];
                    result.Add(raldaDex.g[47], err);
                }
                else
                {
                    // Only requested scopes containing g[59] are checked, each by a substring
                    // search in the granted text. The first missing one adds an error that names
                    // the part after its last g[59], and the break keeps the result to a single
                    // error entry.
                    string[] requestedScopes = scopes.Split(' ');
                    foreach (string scope in requestedScopes)
                    {
                        if (scope.Contains(raldaDex.g[59]))
                        {
                            if (!grantedScopes.Contains(scope))
                            {
                                string scopeName = scope.Substring(scope.LastIndexOf(raldaDex.g[59]) + 1);
                                err = raldaDex.g[60] + scopeName + raldaDex.g[61];
                                result.Add(raldaDex.g[47], err);
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        // Get user's email using access token
        internal static async Task<string> GetUserEmail(Dictionary<string, string> tokens, CancellationTokenSource cts)
        {
            // Fetches the user info with the access token and merges each non-null field into the
            // caller's tokens dictionary, so a later UpdateUserTokens call with that dictionary
            // stores the g[33] entry. Returns that field, or null when the token is missing, the
            // request fails or the field is absent.
            if (cts.IsCancellationRequested)
                return null;

            string email = null;
            if (tokens.ContainsKey(raldaDex.g[1]))
            {
                Dictionary<string, string> userInfo = new Dictionary<string, string>();
                string authorization = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
                try
                {
                    string json = await raldaDex.SendRequestAsync("GET", userInfoEndpoint, authorization, null, null, null, false, 100, cts).ConfigureAwait(false);
                    if (!cts.IsCancellationRequested)
                    {
                        if (!string.IsNullOrEmpty(json))
                        {
                            if (!json.StartsWith('!'))
                            {
                                Dictionary<string, object> values = raldaDex.JsonFields(json);
                                foreach (string key in values.Keys)
                                    if (values[key] != null)
                                        userInfo.Add(key, values[key].ToString());
                            }
                        }
                    }
                }
                catch {}

                // Add runs outside the try, so a user-info field that shares a name with an
                // existing token entry throws ArgumentException to the caller.
                foreach (string key in userInfo.Keys)
                {
                    tokens.Add(key, userInfo[key]);
                    if (key == raldaDex.g[33])
                        email = userInfo[key];
                }
            }

            return email;
        }

        // Refreshing an access token - https://developers.google.com/identity/protocols/oauth2/native-app#offline
        internal static async Task<Dictionary<string, string>> RefreshAccessToken(string url, Dictionary<string, string> parameters, CancellationTokenSource cts)
        {
            // Posts the parameters as a form body and turns the JSON reply into strings, with the
            // g[63] lifetime replaced by an absolute expiry at g[32]. Errors come back at g[47].
            // Cancellation returns an empty dictionary, and an exception returns whatever was
            // added before it.
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (cts.IsCancellationRequested)
                return result;

            try
            {
                // Keys and values are joined as given, with no URL encoding; entries k1=v1 and
                // k2=v2 become "k1=v1&k2=v2".
                StringBuilder body = new StringBuilder();
                foreach (string key in parameters.Keys)
                {
                    if (body.Length > 0)
                        body.Append('&');
                    body.Append(key + "=" + parameters[key]);
                }

                string response = await raldaDex.SendRequestAsync("POST", url, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested)
                    return result;

                if (string.IsNullOrEmpty(response))
                {
                    result.Add(raldaDex.g[47], raldaDex.g[62]);
                }
                else if (response.StartsWith('!'))
                {
                    result.Add(raldaDex.g[47], response);
                }
                else
                {
                    Dictionary<string, object> values = raldaDex.JsonFields(response);

                    foreach (string key in values.Keys)
                    {
                        // Lifetimes over 300 seconds are cut by 300, so a reply of 3600 stores a
                        // local time 3300 seconds from now, formatted with g[64]. A value of 300
                        // or less is used unchanged, and a value that does not parse adds no
                        // expiry entry.
                        if (key == raldaDex.g[63])
                        {
                            int seconds;
                            if (int.TryParse(values[key].ToString(), out seconds))
                            {
                                if (seconds > 300)
                                    seconds -= 300;

                                var expiresAt = DateTime.Now.AddSeconds(seconds);
                                string expiresText = expiresAt.ToString(raldaDex.g[64]);
                                result.Add(raldaDex.g[32], expiresText);
                            }
                        }
                        else
                            result.Add(key, values[key].ToString());
                    }
                }
            }
            catch {}

            return result;
        }

        // Simple GET request returning the fields of the JSON response
        internal static async Task<Dictionary<string, string>> GetJson(string url, string accessToken, CancellationTokenSource cts)
        {
            // Returns the JSON fields as strings. It gives an empty dictionary on cancellation, on
            // an empty or '!' reply, or on an exception. A null field value throws inside the
            // loop, leaving only the fields added before it. It sets no error entry and does not
            // check cancellation before sending.
            Dictionary<string, string> result = new Dictionary<string, string>();

            try
            {
                string json = await raldaDex.SendRequestAsync("GET", url, accessToken, null, null, null, false, 100, cts).ConfigureAwait(false);

                if (!cts.IsCancellationRequested)
                {
                    if (!string.IsNullOrEmpty(json) && !json.StartsWith('!'))
                    {
                        Dictionary<string, object> values = raldaDex.JsonFields(json);
                        foreach (string key in values.Keys)
                            result.Add(key, values[key].ToString());
                    }
                }
            }
            catch {}

            return result;
        }

        // Exchange authorization code for access token and refresh token
        internal static async Task<Dictionary<string, string>> ExchangeAuthorizationCode(string code, string redirectUri, string codeVerifier, string tokenUrl, Dictionary<string, string> parameters, bool urlEncodeFlag, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            string err = null;

            try
            {
                // The body is g[65] with the code, then g[66], then "&key=value" for each
                // parameter with URL-encoded values. The redirect URI follows behind the same
                // g[41] prefix used in the authorization URL, and the verifier comes last behind
                // g[67]. The code and verifier are appended without encoding.
                StringBuilder body = new StringBuilder();

                body.Append(raldaDex.g[65]).Append(code);
                body.Append(raldaDex.g[66]);

                foreach (string key in parameters.Keys)
                {
                    body.Append('&');
                    body.Append(key).Append('=');
                    body.Append(raldaDex.UrlEncode(parameters[key], urlEncodeFlag));
                }

                if (!string.IsNullOrEmpty(redirectUri))
                    body.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, urlEncodeFlag));

                if (!string.IsNullOrEmpty(codeVerifier))
                    body.Append(raldaDex.g[67]).Append(codeVerifier);

                string response = await raldaDex.SendRequestAsync("POST", tokenUrl, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);
                // Cancellation, an empty reply or a '!' reply sets err instead of parsing; a '!'
                // reply carries its own text through.
                if (cts.IsCancellationRequested)
                    err = raldaDex.g[48];
                else if (string.IsNullOrEmpty(response))
                    err = raldaDex.g[68];
                else if (response.StartsWith('!'))
                    err = response;
                else
                {
                    Dictionary<string, object> values = raldaDex.JsonFields(response);

                    foreach (string key in values.Keys)
                    {
                        // Same lifetime conversion as RefreshAccessToken, so the exchange and the
                        // refresh store expiry text in one format under g[32].
                        if (key == raldaDex.g[63])
                        {
                            int seconds;
                            if (int.TryParse(values[key].ToString(), out seconds))
                            {
                                if (seconds > 300)
                                    seconds -= 300;

                                var expiresAt = DateTime.Now.AddSeconds(seconds);
                                string expiresText = expiresAt.ToString(raldaDex.g[64]);
                                result.Add(raldaDex.g[32], expiresText);
                            }
                        }
                        else
                            result.Add(key, values[key].ToString());
                    }
                }

                if (!string.IsNullOrEmpty(err) && !result.ContainsKey(raldaDex.g[47]))
                    result.Add(raldaDex.g[47], err);
            }
            catch (Exception ex)
            {
                // An exception adds its message behind the g[1398] text. If err was already added
                // before the throw, Add throws again, so this path expects the error entry to be
                // absent.
                result.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message);
            }

            return result;
        }
    }
}
