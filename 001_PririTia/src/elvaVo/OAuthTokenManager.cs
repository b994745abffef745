using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Threading;

namespace PririTia.elvaVo
{
    /// <summary>
    /// Keeps every account's tokens in one static dictionary that mirrors the token file. A user's
    /// access token is stored under the user name. A leading star on that key marks the default
    /// user, and at most one key should carry it. The expiry, refresh token and email are stored
    /// under the bare name plus one of the protected suffixes. Every public entry point loads the
    /// file once and saves the whole dictionary after each change. None of this is synchronised
    /// between threads.
    /// </summary>
    internal class OAuthTokenManager
    {            
        /// <summary>
        /// Local file name with full path.
        /// </summary>
        private static string TokenFilePath { get; set; } = null;

        /// <summary>
        /// Access Token and related tokens.
        /// </summary>
        private static Dictionary<string, string> Tokens = new Dictionary<string, string>();

        /// <summary>
        /// Send a random state with the authorization request and verify it.
        /// </summary>
        private static bool UseState = true;

        /// <summary>
        /// Send a code challenge with the authorization request (PKCE).
        /// </summary>
        private static bool UseCodeChallenge = true;

        /// <summary>
        /// Encode values for web transmission.
        /// </summary>
        internal static bool EncodeForWeb = false;

        /// <summary>
        /// Protected key suffixes. Keys ending with them are not user names.
        /// </summary>
        private static List<string> ProtectedKeys { get; set; }

        /// <summary>
        /// Base URL for OAuth 2.0 authorization calls.
        /// </summary>
        private static string AuthorizeUrl { get; set; }

        /// <summary>
        /// The OAuth URL that issues and refreshes tokens.
        /// </summary>
        private static string TokenUrl { get; set; }

        /// <summary>
        /// The OAuth URL that returns the user information for a token.
        /// </summary>
        private static string UserInfoUrl { get; set; }

        /// <summary>
        /// The client credential sent with token requests.
        /// </summary>
        private static string ClientKey { get; set; }

        /// <summary>
        /// The redirect URI for the authentication flow.
        /// </summary>
        private static string RedirectUri { get; set; }

        /// <summary>
        /// The OAuth scopes requested, separated by spaces.
        /// </summary>
        private static string Scope { get; set; }

        /// <summary>
        /// Initialization for faster performance..
        /// </summary>
        private static void Initialize()
        {
            // Local file name with full path.
            TokenFilePath = raldaDex.g[4011];

            // Protected key suffixes.
            ProtectedKeys = new List<string>() { raldaDex.g[20], raldaDex.g[21], raldaDex.g[3519], raldaDex.g[22] };

            // The redirect URI for the authentication flow.
            RedirectUri = raldaDex.g[4012];

            // The client credential sent with token requests.
            ClientKey = raldaDex.g[4013];

            // The OAuth scopes requested.
            Scope = raldaDex.g[4014];

            // Base URL for OAuth 2.0 calls.
            AuthorizeUrl = raldaDex.g[4015];

            // The OAuth URL that issues and refreshes tokens.
            TokenUrl = raldaDex.g[4016];

            // The OAuth URL that returns the user information.
            UserInfoUrl = raldaDex.g[4017];

            // Read Access Token File.
            Tokens = raldaDex.Ae0q9jGV(TokenFilePath);
        }

        /// <summary>
        /// Return the user keys stored in Token File.
        /// </summary>
        /// <returns>List of keys.</returns>
        internal static List<string> GetUserNames()
        {
            // Initialize first.
            if (TokenFilePath == null) Initialize();

            // Process.
            List<string> names = new List<string>();
            // Both default and non-default names are returned, with a default keeping its leading
            // star.
            foreach (string key in Tokens.Keys)
            {
                bool isProtected = false;

                // Do not include protected keys.
                foreach (string p in ProtectedKeys) {
                    // This is a suffix test, so a user name that itself ends with a protected
                    // suffix is hidden from the list.
                    if (key.EndsWith(p)) {
                        isProtected = true;
                        break;
                    }
                }

                // Add.
                if (!isProtected)
                    names.Add(key);
            }
            // The sort is ordinal-by-culture on the stored keys, so the starred default sorts
            // apart from the other names.
            names.Sort();

            // Return.
            return names;
        }

        /// <summary>
        /// Verify that the username exists in Token File.
        /// </summary>
        /// <param name="userName">Username.</param>
        /// <returns>If successful, return true, otherwise return false.</returns>
        internal static bool UserExists(string userName)
        {
            // Initialize first.
            if (TokenFilePath == null) Initialize();

            // Check first.
            if (string.IsNullOrEmpty(userName)) return false;
            // Callers may pass the name with or without the default star. The bare form is tried
            // first, then the starred form.
            string name = userName;
            if (name.StartsWith('*')) name = name.Substring(1);

            // Find token.
            string token = null;
            // The suffix entries are not considered here. A user that has only a refresh token
            // does not exist for this check.
            if (Tokens.ContainsKey(name)) token = Tokens[name];
            else if (Tokens.ContainsKey("*" + name)) token = Tokens["*" + name];

            // Error.
            if (string.IsNullOrEmpty(token)) return false;

            // Return.
            return true;
        }

        /// <summary>
        /// Return the access token.
        /// </summary>
        /// <param name="userName">Username. If null, return null.</param>
        /// <returns>Return the access token, or null if it is expired.</returns>
        internal static string GetAccessToken(string userName)
        {
            // Initialize first.
            if (TokenFilePath == null) Initialize();

            // Check first.
            if (string.IsNullOrEmpty(userName)) return null;
            // The star is stripped so the suffix keys, which never carry a star, can be found.
            string name = userName;
            if (name.StartsWith('*')) name = name.Substring(1);

            // Find Access token.
            string accessToken = null;
            if (Tokens.ContainsKey(name)) accessToken = Tokens[name];
            else if (Tokens.ContainsKey("*" + name)) accessToken = Tokens["*" + name];

            // Check if the Access Token is expired.
            string expiresAt = null;
            // Both the expiry and the refresh value go through the same decoding call as the other
            // stored values before they are tested.
            if (Tokens.ContainsKey(name + raldaDex.g[20])) expiresAt = raldaDex.AeX7v1b1b(Tokens[name + raldaDex.g[20]]);
            string storedRefreshToken = null;
            if (Tokens.ContainsKey(name + raldaDex.g[21])) storedRefreshToken = raldaDex.AeX7v1b1b(Tokens[name + raldaDex.g[21]]);
            if (string.IsNullOrEmpty(expiresAt))
            {
                // With no stored expiry but a stored refresh token, the access token is treated as
                // expired. A user saved without an expiry can then only be used after a refresh. A
                // user with neither value keeps the stored token as it is.
                if (!string.IsNullOrEmpty(storedRefreshToken)) accessToken = null;
            }
            else if (raldaDex.Ae4jxgj(expiresAt)) accessToken = null;

            // Return.
            return accessToken;
        }

        /// <summary>
        /// Return the current Access Token. If the Access Token is expired, refresh it.
        /// </summary>
        /// <param name="userName">Username. If null, return null.</param>
        /// <param name="forceRefresh">If true, always refresh the Access Token.</param>
        /// <returns>Return the current Access Token. If the Access Token is expired, refresh it.</returns>
        internal static async Task<string> GetValidAccessTokenAsync(string userName, bool forceRefresh, CancellationTokenSource cts)
        {
            // If the user has already cancelled the task, return immediately.
            if (cts.IsCancellationRequested) return null;

            // Initialize first.
            if (TokenFilePath == null) Initialize();

            // Check first.
            if (string.IsNullOrEmpty(userName)) return null;
            // The cancellation check runs before initialisation, so a cancelled call never loads
            // the file.
            string name = userName;
            if (name.StartsWith('*')) name = name.Substring(1);

            // Find Access token.
            string accessToken = null;
            if (Tokens.ContainsKey(name)) accessToken = Tokens[name];
            else if (Tokens.ContainsKey("*" + name)) accessToken = Tokens["*" + name];

            // Check if the Access Token is expired.
            string expiresAt = null;
            if (Tokens.ContainsKey(name + raldaDex.g[20])) expiresAt = raldaDex.AeX7v1b1b(Tokens[name + raldaDex.g[20]]);
            string storedRefreshToken = null;
            if (Tokens.ContainsKey(name + raldaDex.g[21])) storedRefreshToken = raldaDex.AeX7v1b1b(Tokens[name + raldaDex.g[21]]);
            if (string.IsNullOrEmpty(expiresAt))
            {
                // As in GetAccessToken, a missing expiry combined with a refresh token counts as
                // expired and forces the refresh branch below.
                if (!string.IsNullOrEmpty(storedRefreshToken)) accessToken = null;
            }
            else if (raldaDex.Ae4jxgj(expiresAt)) accessToken = null;
            // The forced refresh is applied after the expiry checks, so it overrides a token that
            // is still valid.
            if (forceRefresh) accessToken = null;

            // Refresh.
            if (string.IsNullOrEmpty(accessToken))
            {
                // Check refresh token.
                string refreshToken = null;
                // The raw stored value is read here, and the decoding call is made when the
                // parameter is built. The expiry and refresh values checked above were already
                // decoded.
                if (Tokens.ContainsKey(name + raldaDex.g[21])) refreshToken = Tokens[name + raldaDex.g[21]];

                // Refresh.
                if (!string.IsNullOrEmpty(refreshToken))
                {
                    // Send request to refresh the Access Token.
                    Dictionary<string, string> parameters = new Dictionary<string, string>() {
                        { raldaDex.g[28], raldaDex.g[29]},
                        { raldaDex.g[29], raldaDex.AeX7v1b1b(refreshToken) },
                        { raldaDex.g[30], raldaDex.AeX7v1b1b(RedirectUri) } };
                    // The client key is sent only when configured, so the request body is valid
                    // without it.
                    if (!string.IsNullOrEmpty(ClientKey)) parameters.Add(raldaDex.g[31], raldaDex.AeX7v1b1b(ClientKey));
                    // On cancellation or any failure the result is an empty dictionary or one
                    // holding only the error key. The branches below then change nothing except
                    // the save.
                    Dictionary<string, string> response = await PostTokenRequestAsync(TokenUrl, parameters, cts).ConfigureAwait(false);

                    // Check if the successful.
                    if (response.ContainsKey(raldaDex.g[1])) {
                        accessToken = raldaDex.EncryptString(response[raldaDex.g[1]]);
                        // The new access token is only written over an existing user entry, plain
                        // or starred. A user that has only an expiry or refresh entry gets no
                        // access-token entry, and the new token is still returned to the caller.
                        if (Tokens.ContainsKey(name)) Tokens[name] = accessToken;
                        else if (Tokens.ContainsKey("*" + name)) Tokens["*" + name] = accessToken;
                    }
                    // The expiry key is always written without the star, because the suffix keys
                    // are always based on the bare name.
                    if (response.ContainsKey(raldaDex.g[32])) {
                        if (Tokens.ContainsKey(name + raldaDex.g[20]))
                            Tokens[name + raldaDex.g[20]] = raldaDex.EncryptString(response[raldaDex.g[32]]);
                        else Tokens.Add(name + raldaDex.g[20], raldaDex.EncryptString(response[raldaDex.g[32]]));
                    }
                    if (response.ContainsKey(raldaDex.g[29])) {
                        if (Tokens.ContainsKey(name + raldaDex.g[21]))
                            Tokens[name + raldaDex.g[21]] = raldaDex.EncryptString(response[raldaDex.g[29]]);
                        else Tokens.Add(name + raldaDex.g[21], raldaDex.EncryptString(response[raldaDex.g[29]]));
                    }

                    // Save.
                    raldaDex.AeqqVB(TokenFilePath, Tokens);
                }
            }

            // Return.
            return accessToken;
        }

        /// <summary>
        /// Return the value of the key in the current user node.
        /// </summary>
        /// <param name="key">Key string.</param>
        /// <returns>The value of the key in the current user node.</returns>
        internal static string GetValue(string key)
        {
            // Initialize first.
            if (TokenFilePath == null) Initialize();

            // Return
            if (Tokens.ContainsKey(key)) return Tokens[key];
            else if (Tokens.ContainsKey("*" + key)) return Tokens["*" + key];
            else return null;
        }

        /// <summary>
        /// Set a key/value pair in the current user node.
        /// </summary>
        /// <param name="key">Key string.</param>
        /// <param name="value">Value.</param>
        /// <returns>If true, the operation successfully completes.</returns>
        internal static bool SetValue(string key, string value)
        {
            // Initialize first.
            if (TokenFilePath == null) Initialize();

            // Save.
            if (Tokens.ContainsKey(key)) Tokens[key] = value;
            else if (Tokens.ContainsKey("*" + key)) Tokens["*" + key] = value;
            else Tokens.Add(key, value);
            // Every change rewrites the whole file. A key that is new and not starred is added
            // exactly as given.
            raldaDex.AeqqVB(TokenFilePath, Tokens);

            // Return
            return true;
        }

        /// <summary>
        /// Add to or update a username to the Token File.
        /// </summary>
        /// <param name="userName">Username.</param>
        /// <param name="tokens">The dictionary returned from WaitForAuthorizationAsync.</param>
        /// <returns>The stored access token.</returns>
        internal static string SaveUser(string userName, Dictionary<string, string> tokens)
        {
            // Initialize first.
            if (TokenFilePath == null) Initialize();

            // Check first.
            string name = userName;
            // The star is removed only for lookups and suffix keys. A new entry is still added
            // under the name as given, so a starred new user is added starred.
            if (name.StartsWith('*')) name = name.Substring(1);

            // Save.
            string accessToken = null;
            if (tokens.ContainsKey(raldaDex.g[1]))
            {
                accessToken = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
                // An existing entry keeps its current starred or unstarred form, so saving never
                // moves the default marker.
                if (Tokens.ContainsKey(name))
                    Tokens[name] = accessToken;
                else if (Tokens.ContainsKey("*" + name))
                    Tokens["*" + name] = accessToken;
                else
                    Tokens.Add(userName, accessToken);
            }
            // Each optional value overwrites or adds its suffixed entry, and values missing from
            // the reply leave the stored ones untouched. This includes a refresh token that the
            // server did not resend.
            if (tokens.ContainsKey(raldaDex.g[32]))
            {
                if (Tokens.ContainsKey(name + raldaDex.g[20]))
                    Tokens[name + raldaDex.g[20]] = raldaDex.EncryptString(tokens[raldaDex.g[32]]);
                else Tokens.Add(name + raldaDex.g[20], raldaDex.EncryptString(tokens[raldaDex.g[32]]));
            }
            if (tokens.ContainsKey(raldaDex.g[29]))
            {
                if (Tokens.ContainsKey(name + raldaDex.g[21]))
                    Tokens[name + raldaDex.g[21]] = raldaDex.EncryptString(tokens[raldaDex.g[29]]);
                else Tokens.Add(name + raldaDex.g[21], raldaDex.EncryptString(tokens[raldaDex.g[29]]));
            }
            // The email returned by GetUserInfoAsync is stored under its own suffix. That suffix
            // is one of the protected keys and is removed with the user.
            if (tokens.ContainsKey(raldaDex.g[33]))
            {
                if (Tokens.ContainsKey(name + raldaDex.g[22]))
                    Tokens[name + raldaDex.g[22]] = raldaDex.EncryptString(tokens[raldaDex.g[33]]);
                else Tokens.Add(name + raldaDex.g[22], raldaDex.EncryptString(tokens[raldaDex.g[33]]));
            }

            // Set the default user.
            if (userName.StartsWith('*')) SetDefaultUser(userName);
            else raldaDex.AeqqVB(TokenFilePath, Tokens);

            // Return.
            return accessToken;
        }

        /// <summary>
        /// Delete a username in the token file.
        /// </summary>
        /// <param name="userName">Username.</param>
        /// <returns>If the username was found, return true, otherwise return false.</returns>
        internal static bool DeleteUser(string userName)
        {
            // Initialize first.
            if (TokenFilePath == null) Initialize();

            // Process.
            string name = userName;
            // The dictionary is rebuilt rather than changed while it is being enumerated. Keys
            // that are empty or blank are dropped as a side effect.
            if (name.StartsWith('*')) name = name.Substring(1);
            bool found = false;
            Dictionary<string, string> remaining = new Dictionary<string, string>();
            foreach (string key in Tokens.Keys)
            {
                if (!string.IsNullOrWhiteSpace(key))
                {
                    // If user is found, do not include.
                    if (key == "*" + name)
                    {
                        found = true;
                    }
                    else if (key == name)
                    {
                        found = true;
                    }
                    else
                    {
                        bool isProtected = false;
                        foreach (var k in ProtectedKeys)
                        {
                            // Only this user's exact suffix keys are removed. Another user whose
                            // name begins with this name is kept.
                            if (key == name + k)
                            {
                                isProtected = true;
                                break;
                            }
                        }
                        // The result reports whether the main entry existed. Suffix entries are
                        // removed even when the main entry did not exist.
                        if (!isProtected && !remaining.ContainsKey(key)) remaining.Add(key, Tokens[key]);
                    }
                }
            }
            Tokens = remaining;

            // Save.
            raldaDex.AeqqVB(TokenFilePath, Tokens);

            // Return.
            return found;
        }

        /// <summary>
        /// Return the current default username. If no username has been set, return the first username in the token file.
        /// If the token file does not exist or no user account, return null.
        /// </summary>
        /// <returns>Return the current username. If the username does not exist, it returns the first username found.</returns>
        internal static string GetDefaultUser()
        {
            // Initialize first.
            if (TokenFilePath == null) Initialize();

            // Check if a default user has been set.
            foreach (string key in Tokens.Keys)
            {
                // The first starred key wins. Dictionary order follows insertion order, which
                // comes from the file.
                if (key.StartsWith('*')) return key.Substring(1);
            }

            // Find the fist one and set it as the default.
            List<string> names = GetUserNames();
            // When no default exists yet, the first name in sorted order becomes the default and
            // is saved to the file.
            if (names.Count > 0) {
                SetDefaultUser(names[0]);
                return names[0];
            }

            // Return.
            return null;
        }

        /// <summary>
        /// Set the default username in the token file.
        /// </summary>
        /// <param name="userName">Username.</param>
        /// <returns>If the username was found, return true, otherwise return false.</returns>
        internal static bool SetDefaultUser(string userName)
        {
            // Initialize first.
            if (TokenFilePath == null) Initialize();

            // Process.
            string name = userName;
            // The dictionary is rebuilt so exactly one key, the chosen user, carries the star, and
            // every other starred key loses its star.
            if (name.StartsWith('*')) name = name.Substring(1);
            bool found = false;
            Dictionary<string, string> updated = new Dictionary<string, string>();
            foreach (string key in Tokens.Keys)
            {
                if (!string.IsNullOrWhiteSpace(key))
                {
                    // Set the default.
                    if (key == "*" + name)
                    {
                        found = true;
                        // The checks against the key already being present stop a duplicate-key
                        // exception when both starred and plain forms of a name are in the file.
                        // The first form seen wins.
                        if (!updated.ContainsKey("*" + name)) updated.Add(key, Tokens[key]);
                    }
                    else if (key == name)
                    {
                        found = true;
                        // When the user is not found, no key gets the star, but all old stars are
                        // still removed and the file is saved.
                        if (!updated.ContainsKey("*" + name))
                            updated.Add("*" + name, Tokens[key]);
                    }
                    else if (key.StartsWith('*'))
                    {
                        // A previous default loses its star here. If its plain form was already
                        // added, the starred copy is dropped.
                        if (!updated.ContainsKey(key.Substring(1)))
                            updated.Add(key.Substring(1), Tokens[key]);
                    }
                    else if (!updated.ContainsKey(key))
                    {
                        updated.Add(key, Tokens[key]);
                    }
                }
            }
            Tokens = updated;

            // Save.
            raldaDex.AeqqVB(TokenFilePath, Tokens);

            // Return.
            return found;
        }

        /// <summary>
        /// Build the authorization request with its URL, state and code verifier.
        /// </summary>
        /// <returns>Dictionary of request values. Empty if no request value could be created.</returns>
        internal static Dictionary<string, string> CreateAuthorizationRequest()
        {
            // Initialisation is triggered by the redirect value here, unlike the token-file test
            // used elsewhere.
            if (string.IsNullOrEmpty(RedirectUri)) Initialize();

            Dictionary<string, string> parameters = new Dictionary<string, string>() {
                { raldaDex.g[30], raldaDex.AeX7v1b1b(RedirectUri)},
                { raldaDex.g[34], Scope
            } };

            Dictionary<string, string> request = new Dictionary<string, string>();
            // The state and the code verifier are separate random values. The challenge is derived
            // from the verifier, so the verifier itself is never placed in the URL.
            string state = raldaDex.Ae6j0zv4g(32);
            string codeVerifier = raldaDex.Ae6j0zv4g(32);
            string code = raldaDex.Ae0qq7zv(raldaDex.Aev1w6xx(codeVerifier));
            string token = raldaDex.AeJ7qgB();
            // An empty dictionary tells the caller no request could be made, and no URL or state
            // is returned.
            if (string.IsNullOrEmpty(token)) {
                return request;
            }

            request.Add(raldaDex.g[39], token);

            StringBuilder builder = new StringBuilder(AuthorizeUrl);
            // The request token comes first, so every later pair can start with an ampersand.
            builder.Append(raldaDex.g[40]);
            builder.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(token, EncodeForWeb));
            foreach (var item in parameters.Keys)
            {
                builder.Append('&').Append(item);
                builder.Append('=').Append(raldaDex.UrlEncode(parameters[item], EncodeForWeb));
            }
            if (UseState)
            {
                builder.Append(raldaDex.g[42]).Append(raldaDex.UrlEncode(state, EncodeForWeb));
                // The state and verifier are returned only when their options are on.
                // WaitForAuthorizationAsync skips its checks when they are absent.
                request.Add(raldaDex.g[43], state);
            }
            if (UseCodeChallenge)
            {
                builder.Append(raldaDex.g[44]).Append(raldaDex.UrlEncode(code, EncodeForWeb));
                request.Add(raldaDex.g[45], codeVerifier);
            }
            // The finished URL is added last, so an early return never produces a URL without its
            // matching token.
            request.Add(raldaDex.g[46], builder.ToString());

            return request;
        }

        /// <summary>
        /// Wait for the authorization code and exchange it for tokens. If error, return a Dictionary with the error.
        /// </summary>
        /// <param name="request">Values generated from CreateAuthorizationRequest.</param>
        /// <returns>Dictionary of items.</returns>
        internal static async Task<Dictionary<string, string>> WaitForAuthorizationAsync(Dictionary<string, string> request, CancellationTokenSource cts)
        {
            // Initiate.
            Dictionary<string, string> tokens = new Dictionary<string, string>();

            // Check first.
            if (cts.IsCancellationRequested) return tokens;

            // Get request token, state and code verifier.
            string requestToken = request[raldaDex.g[39]];
            // These two reads are optional, but the request token above is read with the indexer.
            // A dictionary without it throws before any wait begins.
            string expectedState = null; if (request.ContainsKey(raldaDex.g[43])) expectedState = request[raldaDex.g[43]];
            string codeVerifier = null; if (request.ContainsKey(raldaDex.g[45])) codeVerifier = request[raldaDex.g[45]];

            // Generate Request.
            Dictionary<string, string> parameters = new Dictionary<string, string>() {
                { raldaDex.g[30], raldaDex.AeX7v1b1b(RedirectUri) },
                { raldaDex.g[31], raldaDex.AeX7v1b1b(ClientKey) }
            };

            // Wait for Authorization Code.
            string err = null;
            try
            {
                // The listener is shut down on every exit from this block, including after the
                // exchange. It is also shut down when an exception is thrown.
                NameValueCollection query = await raldaDex.Aeb6yY(cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested) {
                    raldaDex.StopSignInListener();
                    tokens.Add(raldaDex.g[47], raldaDex.g[48]);
                    return tokens;
                }
                if (query == null)
                {
                    raldaDex.StopSignInListener();
                    tokens.Add(raldaDex.g[47], "!Error " + raldaDex.g[49]);
                    return tokens;
                }
                string error = query[raldaDex.g[47]];
                if (!string.IsNullOrEmpty(error))
                {
                    string description = query[raldaDex.g[50]];
                    raldaDex.StopSignInListener();
                    tokens.Add(raldaDex.g[47], "!" + error + " " + description);
                    return tokens;
                }

                // Get authcode from state validation.
                string authCode = query[raldaDex.g[51]];
                // When a state was sent, a reply whose state differs is treated as if no code came
                // back. The exchange then never runs with that code and the method reports the
                // missing-code error.
                if (!string.IsNullOrEmpty(expectedState) && query[raldaDex.g[43]] != expectedState)
                    authCode = null;

                // Verify confirmation code.
                if (string.IsNullOrEmpty(authCode))
                {
                    err = raldaDex.g[52];
                }
                else
                {
                    // Get token.
                    tokens = await ExchangeCodeAsync(authCode, requestToken, codeVerifier, TokenUrl, parameters, EncodeForWeb, cts).ConfigureAwait(false);
                    // A cancellation during the exchange is recorded, and the check after the try
                    // replaces all results with the cancel message.
                    if (cts.IsCancellationRequested) err = raldaDex.g[48];
                }
                raldaDex.StopSignInListener();
            }
            catch (Exception ex)
            {
                // Any exception becomes an error entry, so callers only ever test for the error
                // key.
                raldaDex.StopSignInListener();
                tokens.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message);
            }

            // If the user cancelled, return with error.
            if (cts.IsCancellationRequested)
            {
                // Cancellation takes priority over every other result, and partial tokens are
                // discarded.
                tokens.Clear();
                tokens.Add(raldaDex.g[47], raldaDex.g[55]);
                return tokens;
            }

            // Add the error if none is set.
            if (!string.IsNullOrEmpty(err) && !tokens.ContainsKey(raldaDex.g[47])) tokens.Add(raldaDex.g[47], err);

            // If error occurred, return the error.
            if (tokens.ContainsKey(raldaDex.g[47])) {
                return tokens;
            }

            // Check if token exist.
            if (!tokens.ContainsKey(raldaDex.g[1]))
            {
                err = raldaDex.g[56];
                tokens.Add(raldaDex.g[47], err);
                return tokens;
            }

            // Validate the token.
            string accessToken = tokens[raldaDex.g[1]];
            Dictionary<string, string> tokenInfo = new Dictionary<string, string>();
            try
            {
                // The scope check is best effort. A failed or unreadable reply leaves the token
                // info empty, and the scope test is skipped.
                string url = raldaDex.g[57] + accessToken;
                string token = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
                string result = await raldaDex.SendRequestAsync("GET", url, token, null, null, null, false, 100, cts);
                if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(result) && !result.StartsWith('!'))
                {
                    Dictionary<string, object> values = raldaDex.JsonFields(result);
                    foreach (var key in values.Keys) tokenInfo.Add(key, values[key].ToString());
                }
            }
            catch { }

            // Check scope.
            if (tokenInfo.ContainsKey(raldaDex.g[34]))
            {
                string grantedScopes = tokenInfo[raldaDex.g[34]];
                if (string.IsNullOrEmpty(grantedScopes))
                {
                    err = raldaDex.g[58];
                }
                else
                {
                    // Only requested scopes that contain the separator are required. The first
                    // missing one is named by the text after its last separator.
                    foreach (var scope in Scope.Split(' '))
                    {
                        if (scope.Contains(raldaDex.g[59]) && !grantedScopes.Contains(scope))
                        {
                            string scopeName = scope.Substring(scope.LastIndexOf(raldaDex.g[59]) + 1);
                            err = raldaDex.g[60] + scopeName + raldaDex.g[61];
                            break;
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(err) && !tokens.ContainsKey(raldaDex.g[47])) tokens.Add(raldaDex.g[47], err);

            // Return.
            return tokens;
        }

        /// <summary>
        /// Read the user information for the access token and add it to the dictionary.
        /// </summary>
        /// <param name="tokens">Dictionary returned from WaitForAuthorizationAsync.</param>
        /// <returns>email address associated with the token.</returns>
        internal static async Task<string> GetUserInfoAsync(Dictionary<string, string> tokens, CancellationTokenSource cts)
        {
            // Abort
            if (cts.IsCancellationRequested) return null;

            string email = null;
            // The user info is merged into the caller's dictionary. Add throws if a key is already
            // there, and that exception is not caught here.
            if (tokens.ContainsKey(raldaDex.g[1]))
            {
                // Initiate.
                Dictionary<string, string> info = new Dictionary<string, string>();

                // Get.
                string token = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
                try
                {
                    string result = await raldaDex.SendRequestAsync("GET", UserInfoUrl, token, null, null, null, false, 100, cts).ConfigureAwait(false);
                    if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(result) && !result.StartsWith('!'))
                    {
                        Dictionary<string, object> values = raldaDex.JsonFields(result);
                        foreach (var key in values.Keys)
                            if (values[key] != null)
                                info.Add(key, values[key].ToString());
                    }
                }
                catch { }

                // Set.
                foreach (var key in info.Keys)
                {
                    // The email is taken from the key with the same name used for the email suffix
                    // in SaveUser.
                    tokens.Add(key, info[key]);
                    if (key == raldaDex.g[33])
                        email = info[key];
                }
            }
            return email;
        }

        /// <summary>
        /// Post a token request. If error, return a Dictionary with the error. 
        /// </summary>
        /// <param name="url">The OAuth URL that issues the tokens.</param>
        /// <param name="parameters">Parameters to send.</param>
        /// <returns>Dictionary of items.</returns>
        internal static async Task<Dictionary<string, string>> PostTokenRequestAsync(string url, Dictionary<string, string> parameters, CancellationTokenSource cts)
        {
            // Initiate.
            Dictionary<string, string> tokens = new Dictionary<string, string>();

            // Check first.
            if (cts.IsCancellationRequested) return tokens;

            // Process.
            try
            {
                // Generate parameter string.
                StringBuilder body = new StringBuilder();
                // Values are joined as given and are not encoded here. Callers must pass values
                // that are already form-safe.
                foreach (var key in parameters.Keys)
                {
                    if (body.Length > 0) body.Append('&');
                    body.Append(key + "=" + parameters[key]);
                }

                // Get.
                string result = await raldaDex.SendRequestAsync("POST", url, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);

                // Check if the user cancelled.
                if (cts.IsCancellationRequested) return tokens;

                // Check.
                if (string.IsNullOrEmpty(result))
                {
                    tokens.Add(raldaDex.g[47], raldaDex.g[62]);
                    // The throw jumps to the empty catch, so the error entry added just above is
                    // returned.
                    throw new Exception();
                }
                if (result.StartsWith('!'))
                {
                    tokens.Add(raldaDex.g[47], result);
                    throw new Exception();
                }

                // Parse returned name/value pairs.
                Dictionary<string, object> values = raldaDex.JsonFields(result);
                foreach (var key in values.Keys)
                {
                    if (key == raldaDex.g[63])
                    {
                        int seconds = 0;
                        if (int.TryParse(values[key].ToString(), out seconds))
                        {
                            // Subtracting 300 seconds stores an expiry five minutes early, so the
                            // token is refreshed before the server rejects it. For example, 3600
                            // becomes 3300 and the stored time is now plus 55 minutes. A lifetime
                            // of 300 or less is used unchanged.
                            if (seconds > 300) seconds -= 300;
                            DateTime expiresAt = DateTime.Now.AddSeconds(seconds);
                            string expiresText = expiresAt.ToString(raldaDex.g[64]);
                            tokens.Add(raldaDex.g[32], expiresText);
                        }
                    }
                    else
                    {
                        tokens.Add(key, values[key].ToString());
                    }
                }
            }
            catch
            {
            }

            // Return.
            return tokens;
        }

        /// <summary>
        /// Send a GET request with the access token and return the values.
        /// </summary>
        /// <param name="url">Request URL.</param>
        /// <param name="accessToken">Access Token.</param>
        /// <returns>Dictionary of items.</returns>
        internal static async Task<Dictionary<string, string>> GetInfoAsync(string url, string accessToken, CancellationTokenSource cts)
        {
            Dictionary<string, string> tokens = new Dictionary<string, string>();
            try
            {
                // Validate the token.
                string result = await raldaDex.SendRequestAsync("GET", url, accessToken, null, null, null, false, 100, cts).ConfigureAwait(false);

                // Save values.
                if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(result) && !result.StartsWith('!'))
                {
                    Dictionary<string, object> values = raldaDex.JsonFields(result);
                    foreach (var key in values.Keys) tokens.Add(key, values[key].ToString());
                }
            }
            catch { }

            // Return.
            return tokens;
        }

        /// <summary>
        /// Exchange authCode for Access Token. If error, return a Dictionary with the error. 
        /// </summary>
        /// <param name="code">Code from OAuth 2.0 server.</param>
        /// <param name="requestToken">Value generated in CreateAuthorizationRequest and sent with the request.</param>
        /// <param name="codeVerifier">Code Verifier.</param>
        /// <param name="url">The URL to request an OAuth token.</param>
        /// <param name="parameters">Parameters to send to the authentication server.</param>
        /// <param name="encode">If true, the values are encoded for web transmission.</param>
        /// <returns>Dictionary of items.</returns>
        internal static async Task<Dictionary<string, string>> ExchangeCodeAsync(string code, string requestToken, string codeVerifier, string url,
            Dictionary<string, string> parameters, bool encode, CancellationTokenSource cts)
        {
            // Initiate.
            Dictionary<string, string> tokens = new Dictionary<string, string>();
            string err = null;

            // Process.
            try
            {
                // Generate parameter string.
                StringBuilder body = new StringBuilder();
                // The code is appended unencoded, while the other parameters go through UrlEncode
                // with the caller's encode flag.
                body.Append(raldaDex.g[65]).Append(code);
                body.Append(raldaDex.g[66]);
                foreach (var key in parameters.Keys)
                {
                    body.Append('&');
                    body.Append(key).Append('=');
                    body.Append(raldaDex.UrlEncode(parameters[key], encode));
                }
                if (!string.IsNullOrEmpty(requestToken)) {
                    body.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(requestToken, encode));
                }
                if (!string.IsNullOrEmpty(codeVerifier)) {
                    // The verifier is appended without encoding.
                    body.Append(raldaDex.g[67]).Append(codeVerifier); }

                // Get.
                string result = await raldaDex.SendRequestAsync("POST", url, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);

                // Check if the user cancelled.
                if (cts.IsCancellationRequested) {
                    err = raldaDex.g[48];
                } else if (string.IsNullOrEmpty(result)) {
                    err = raldaDex.g[68];
                } else if (result.StartsWith('!')) {
                    err = result;
                } else {
                    // Parse returned name/value pairs.
                    Dictionary<string, object> values = raldaDex.JsonFields(result);
                    foreach (var key in values.Keys)
                    {
                        if (key == raldaDex.g[63])
                        {
                            int seconds = 0;
                            if (int.TryParse(values[key].ToString(), out seconds))
                            {
                                // Like PostTokenRequestAsync, this subtracts 300 seconds from any
                                // lifetime over 300, so 3600 is stored as 3300 seconds from now.
                                // The saved expiry uses the same format string as the refresh
                                // path, so both paths produce text the expiry check can read.
                                if (seconds > 300) seconds -= 300;
                                DateTime expiresAt = DateTime.Now.AddSeconds(seconds);
                                string expiresText = expiresAt.ToString(raldaDex.g[64]);
                                tokens.Add(raldaDex.g[32], expiresText);
                            }
                        }
                        else
                        {
                            tokens.Add(key, values[key].ToString());
                        }
                    }
                }
                // Add the error if none is set.
                if (!string.IsNullOrEmpty(err) && !tokens.ContainsKey(raldaDex.g[47])) tokens.Add(raldaDex.g[47], err);
            }
            catch (Exception ex)
            {
                tokens.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message);
            }

            // Return.
            return tokens;
        }
    }
}
