using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.belveVia
{
    /// <summary>
    /// Static class for connecting to Google Analytics APIs.
    /// </summary>
    internal class GoogleAuthenticator
    {
        /// <summary>
        /// In-memory copy of the connection file, keyed by connection name. A leading '*' on a key
        /// marks the default connection. Keys made of a bare connection name plus one of the
        /// ReservedSuffixes hold that connection's extra values. DeleteConnection and
        /// SetDefaultConnection replace this dictionary with a rebuilt one rather than editing it
        /// in place.
        /// </summary>
        private static Dictionary<string, string> Connections = new Dictionary<string, string>();
        /// <summary>
        /// A null value here is the lazy-initialization flag: most entry points call Initialize
        /// while it is null. GetAuthorizationParameters checks ClientId instead.
        /// </summary>
        private static string ConnectionFile { get; set; } = null;
        /// <summary>
        /// Any key ending with one of these suffixes is treated as a per-connection value, not as a
        /// connection name. GetConnections hides such keys, and DeleteConnection removes the
        /// name-plus-suffix keys of the deleted connection.
        /// </summary>
        private static List<string> ReservedSuffixes { get; set; }
        private static string AuthorizationUrl { get; set; }
        private static string TokenUrl { get; set; }
        private static string TokenInfoUrl { get; set; }
        private static string ClientId { get; set; }
        private static string ClientSecret { get; set; }
        private static string Scopes { get; set; }
        /// <summary>
        /// When true, a generated state value is added to the authorization URL and returned so
        /// AuthorizeAsync can compare it with the value sent back.
        /// </summary>
        private static bool UseState = true;
        /// <summary>
        /// When true, a challenge derived from a generated verifier goes into the authorization
        /// URL. The verifier itself is returned so ExchangeCodeAsync can send it with the code.
        /// </summary>
        private static bool UseCodeChallenge = true;
        /// <summary>
        /// Passed to every raldaDex.UrlEncode call here: in the authorization URL, and through
        /// AuthorizeAsync into ExchangeCodeAsync.
        /// </summary>
        internal static bool UrlEncodeOption = false;

        /// <summary>
        /// Initializes the GoogleAnalytics class.
        /// </summary>
        private static void Initialize()
        {
            // Assigning ConnectionFile first makes later calls skip Initialize.
            ConnectionFile = raldaDex.g[3750];
            // Reserved suffixes
            ReservedSuffixes = new List<string>() { raldaDex.g[20], raldaDex.g[21], raldaDex.g[3751], raldaDex.g[3752], raldaDex.g[3753], raldaDex.g[22] };
            // Client id received from Google
            ClientId = raldaDex.g[3754] + raldaDex.g[3755] + raldaDex.g[3756] + raldaDex.g[3757] + raldaDex.g[3758];
            // Client secret received from Google
            ClientSecret = raldaDex.g[3759] + raldaDex.g[3760];
            // Scopes are space-separated, because AuthorizeAsync splits this string on ' ' to
            // check each requested scope against what was granted.
            Scopes = raldaDex.g[3761] + " openid email"; // Scopes
            AuthorizationUrl = raldaDex.g[25]; // Initial authorization url to display to user
            TokenUrl = raldaDex.g[26]; // exchange code for access/refresh tokens url
            TokenInfoUrl = raldaDex.g[27]; // get info about access token
            // Replaces whatever Connections held. A second Initialize, for example from
            // GetAuthorizationParameters while ClientId is empty, therefore reloads from the file
            // and drops unsaved entries.
            Connections = raldaDex.Ae0q9jGV(ConnectionFile); // Read the token file in PririTia applcation folder
        }

        /// <summary>
        /// Gets all the connections (except reserved words) and returns them as a list of strings.
        /// </summary>
        internal static List<string> GetConnections()
        {
            if (ConnectionFile == null) { Initialize(); }
            List<string> names = new List<string>();
            foreach (string key in Connections.Keys)
            {
                bool reserved = false;
                // Example: with "Sales" and "Sales" + g[20] both present, only "Sales" is kept. A
                // default key such as "*Sales" is returned with its '*' still on.
                foreach (string suffix in ReservedSuffixes)
                {
                    if (key.EndsWith(suffix))
                    {
                        reserved = true;
                        break;
                    }
                }
                if (!reserved) { names.Add(key); }
            }
            // GetDefaultConnection promotes names[0] from this sorted order when no key carries
            // the default marker.
            names.Sort();
            return (names);
        }

        /// <summary>
        /// Checks if the access token has been established for a connection.
        /// </summary>
        internal static bool HasAccessToken(string connectionName)
        {
            if (ConnectionFile == null) { Initialize(); }
            // The name is stripped of '*' and then looked up both bare and starred, so callers
            // need not know which connection is the default.
            if (string.IsNullOrEmpty(connectionName)) { return (false); }
            string name = connectionName;
            if (name.StartsWith('*')) { name = name.Substring(1); }
            string accessToken = null;
            if (Connections.ContainsKey(name)) { accessToken = Connections[name]; }
            else if (Connections.ContainsKey("*" + name)) { accessToken = Connections["*" + name]; }
            // Any non-empty stored token counts, even if expired. Unlike GetAccessToken, no expiry
            // check is made.
            if (string.IsNullOrEmpty(accessToken)) { return (false); }
            return (true);
        }

        /// <summary>
        /// Gets the access token for a connection. Returns null if not established.
        /// </summary>
        internal static string GetAccessToken(string connectionName)
        {
            if (ConnectionFile == null) { Initialize(); }
            if (string.IsNullOrEmpty(connectionName)) { return (null); }
            // The expiry and refresh-token entries are always keyed by the bare name plus a
            // suffix, never by the starred name, so the '*' must be removed first.
            string name = connectionName;
            if (name.StartsWith('*')) { name = name.Substring(1); }
            string accessToken = null;
            if (Connections.ContainsKey(name)) { accessToken = Connections[name]; }
            else if (Connections.ContainsKey("*" + name)) { accessToken = Connections["*" + name]; }
            string expires = null;
            // The expiry value is stored under name + g[20]. GetAccessTokenAsync and AddConnection
            // fill it from the g[32] field that RefreshTokenAsync and ExchangeCodeAsync compute.
            if (Connections.ContainsKey(name + raldaDex.g[20])) { expires = raldaDex.AeX7v1b1b(Connections[name + raldaDex.g[20]]); }
            string refreshToken = null;
            if (Connections.ContainsKey(name + raldaDex.g[21])) { refreshToken = raldaDex.AeX7v1b1b(Connections[name + raldaDex.g[21]]); }
            // Decision table: no expiry but a refresh token present gives null, meaning a refresh
            // is needed. No expiry and no refresh token keeps the stored token. A stored expiry
            // for which Connector.Ae4jxgj returns true gives null. This method never refreshes; it
            // only reports what is usable.
            if (string.IsNullOrEmpty(expires))
            {
                if (!string.IsNullOrEmpty(refreshToken)) { accessToken = null; }
            }
            else if (Connector.Ae4jxgj(expires)) { accessToken = null; }
            // The token is returned in its stored form. Unlike the expiry and refresh token, it is
            // not passed through AeX7v1b1b.
            return (accessToken);
        }

        /// <summary>
        /// Gets the access token for a connection. If it has expired, the refresh token
        /// is used to get a new one. Though it's async, the Dna call from Excel
        /// will use RunAsync which executes the proc on another thread and doesn't
        /// block the UI thread.
        /// </summary>
        internal static async Task<string> GetAccessTokenAsync(string connectionName, bool forceRefresh, CancellationTokenSource cts)
        {
            // Cancellation is checked before Initialize, so a cancelled call has no side effects.
            if (cts.IsCancellationRequested) { return (null); }
            if (ConnectionFile == null) { Initialize(); }
            if (string.IsNullOrEmpty(connectionName)) { return (null); }
            string name = connectionName;
            if (name.StartsWith('*')) { name = name.Substring(1); }
            string accessToken = null;
            if (Connections.ContainsKey(name)) { accessToken = Connections[name]; }
            else if (Connections.ContainsKey("*" + name)) { accessToken = Connections["*" + name]; }
            string expires = null;
            if (Connections.ContainsKey(name + raldaDex.g[20])) { expires = raldaDex.AeX7v1b1b(Connections[name + raldaDex.g[20]]); }
            string refreshToken = null;
            if (Connections.ContainsKey(name + raldaDex.g[21])) { refreshToken = raldaDex.AeX7v1b1b(Connections[name + raldaDex.g[21]]); }
            if (string.IsNullOrEmpty(expires))
            {
                if (!string.IsNullOrEmpty(refreshToken)) { accessToken = null; }
            }
            else if (Connector.Ae4jxgj(expires)) { accessToken = null; }
            // forceRefresh discards even a valid cached token, so the refresh path runs whenever a
            // refresh token is stored.
            if (forceRefresh) { accessToken = null; }
            if (string.IsNullOrEmpty(accessToken))
            {
                // The refresh token is read in its stored form here. It is passed through
                // AeX7v1b1b only when the request parameters are built.
                string storedRefreshToken = null;
                if (Connections.ContainsKey(name + raldaDex.g[21]))
                { storedRefreshToken = Connections[name + raldaDex.g[21]]; }
                if (!string.IsNullOrEmpty(storedRefreshToken))
                {
                    // Refresh the access token
                    Dictionary<string, string> parameters = new Dictionary<string, string>();
                    // These values are sent by RefreshTokenAsync as key=value pairs without URL
                    // encoding.
                    parameters.Add(raldaDex.g[28], raldaDex.g[29]);
                    parameters.Add(raldaDex.g[29], raldaDex.AeX7v1b1b(storedRefreshToken));
                    parameters.Add(raldaDex.g[30], raldaDex.AeX7v1b1b(ClientId));
                    // The client secret is sent only when non-empty. AuthorizeAsync, by contrast,
                    // always includes it.
                    if (!string.IsNullOrEmpty(ClientSecret)) { parameters.Add(raldaDex.g[31], raldaDex.AeX7v1b1b(ClientSecret)); }
                    // ConfigureAwait(false) lets the rest of this method run on a pool thread, so
                    // the shared static Connections dictionary and the file are updated off the
                    // caller's thread.
                    Dictionary<string, string> response = await RefreshTokenAsync(TokenUrl, parameters, cts).ConfigureAwait(false);
                    // An empty response also passes this test, because RefreshTokenAsync swallows
                    // exceptions and returns an empty dictionary. In that case no token is set and
                    // the file is rewritten unchanged. When the response carries an error entry,
                    // the token stays null, the file is not touched, and the caller gets null.
                    if (!response.ContainsKey(raldaDex.g[47])) // No error message
                    {
                        if (response.ContainsKey(raldaDex.g[1]))
                        {
                            // The new token is stored through EncryptString and returned in that
                            // same stored form, matching what GetAccessToken returns. Only an
                            // existing bare or starred entry is updated. If neither exists, the
                            // token is returned but not saved.
                            accessToken = raldaDex.EncryptString(response[raldaDex.g[1]]);
                            if (Connections.ContainsKey(name)) { Connections[name] = accessToken; }
                            else if (Connections.ContainsKey("*" + name)) { Connections["*" + name] = accessToken; }
                        }
                        // The expiry entry is created if missing, so a connection saved without an
                        // expiry gains one after its first refresh.
                        if (response.ContainsKey(raldaDex.g[32]))
                        {
                            if (Connections.ContainsKey(name + raldaDex.g[20]))
                            {
                                Connections[name + raldaDex.g[20]] = raldaDex.EncryptString(response[raldaDex.g[32]]);
                            }
                            else { Connections.Add(name + raldaDex.g[20], raldaDex.EncryptString(response[raldaDex.g[32]])); }
                        }
                        // Update token file
                        raldaDex.AeqqVB(ConnectionFile, Connections);
                    }
                }
            }
            // Null when no refresh token is stored or the refresh produced no access token.
            return (accessToken);
        }

        /// <summary>
        /// Gets a parameter value from the connection file using the key.
        /// </summary>
        internal static string GetParameter(string key)
        {
            // Returns the raw stored value with no transformation. A bare key wins over a starred
            // one when both exist.
            if (ConnectionFile == null) { Initialize(); }
            if (Connections.ContainsKey(key))
            {
                return (Connections[key]);
            }
            else if (Connections.ContainsKey("*" + key))
            {
                return (Connections["*" + key]);
            }
            return (null);
        }

        /// <summary>
        /// Sets a parameter in the token file using a key and value. If the connection
        /// does not exist, a new connection is created.
        /// </summary>
        internal static bool SetParameter(string key, string value)
        {
            if (ConnectionFile == null) { Initialize(); }
            // Writes the whole file on every call and always returns true. An existing starred
            // entry is updated in place, so the default marker is kept.
            if (Connections.ContainsKey(key)) { Connections[key] = value; }
            else if (Connections.ContainsKey("*" + key)) { Connections["*" + key] = value; }
            else { Connections.Add(key, value); }
            raldaDex.AeqqVB(ConnectionFile, Connections);
            return (true);
        }

        /// <summary>
        /// Adds the parameters to the named connection in the token file. Returns the access
        /// token if successful, null otherwise.
        /// </summary>
        internal static string AddConnection(string connectionName, Dictionary<string, string> parameters)
        {
            if (ConnectionFile == null) { Initialize(); }
            string name = connectionName;
            // The stripped name is used for lookups and suffix keys. A brand-new entry, however,
            // is added under connectionName as given, so "*Sales" is stored with its star and then
            // made the sole default by SetDefaultConnection below.
            if (name.StartsWith('*')) { name = name.Substring(1); }
            string accessToken = null;
            // The same field keys appear in the exchange and refresh results: g[1] is the access
            // token, g[32] goes to name + g[20], g[29] goes to name + g[21], and g[33] goes to
            // name + g[22]. Each value is stored through EncryptString.
            if (parameters.ContainsKey(raldaDex.g[1]))
            {
                accessToken = raldaDex.EncryptString(parameters[raldaDex.g[1]]);
                if (Connections.ContainsKey(name)) { Connections[name] = accessToken; }
                else if (Connections.ContainsKey("*" + name)) { Connections["*" + name] = accessToken; }
                else { Connections.Add(connectionName, accessToken); }
            }
            if (parameters.ContainsKey(raldaDex.g[32]))
            {
                if (Connections.ContainsKey(name + raldaDex.g[20]))
                {
                    Connections[name + raldaDex.g[20]] = raldaDex.EncryptString(parameters[raldaDex.g[32]]);
                }
                else { Connections.Add(name + raldaDex.g[20], raldaDex.EncryptString(parameters[raldaDex.g[32]])); }
            }
            if (parameters.ContainsKey(raldaDex.g[29]))
            {
                if (Connections.ContainsKey(name + raldaDex.g[21]))
                {
                    Connections[name + raldaDex.g[21]] = raldaDex.EncryptString(parameters[raldaDex.g[29]]);
                }
                else { Connections.Add(name + raldaDex.g[21], raldaDex.EncryptString(parameters[raldaDex.g[29]])); }
            }
            if (parameters.ContainsKey(raldaDex.g[33]))
            {
                if (Connections.ContainsKey(name + raldaDex.g[22]))
                {
                    Connections[name + raldaDex.g[22]] = raldaDex.EncryptString(parameters[raldaDex.g[33]]);
                }
                else { Connections.Add(name + raldaDex.g[22], raldaDex.EncryptString(parameters[raldaDex.g[33]])); }
            }
            // The starred path saves through SetDefaultConnection, which rewrites the dictionary,
            // clears other '*' markers and writes the file. Otherwise the file is written
            // directly. The return value is null when parameters held no g[1].
            if (connectionName.StartsWith('*')) { SetDefaultConnection(connectionName); }
            else { raldaDex.AeqqVB(ConnectionFile, Connections); }
            return (accessToken);
        }

        /// <summary>
        /// Deletes a connection parameters from the token file. Returns success.
        /// </summary>
        internal static bool DeleteConnection(string connectionName)
        {
            if (ConnectionFile == null) { Initialize(); }
            string name = connectionName;
            if (name.StartsWith('*')) { name = name.Substring(1); }
            // found becomes true only when the bare or starred connection key itself exists. The
            // file is rewritten either way.
            bool found = false;
            // Rebuilding into a new dictionary avoids modifying Connections while it is being
            // enumerated. Keys that are empty or whitespace are dropped.
            Dictionary<string, string> remaining = new Dictionary<string, string>();
            foreach (string key in Connections.Keys)
            {
                if (!string.IsNullOrWhiteSpace(key))
                {
                    if (key == "*" + name) // Found as default
                    { found = true; }
                    else if (key == name) // Found
                    { found = true; }
                    else
                    {
                        bool isOwnParameter = false;
                        foreach (string suffix in ReservedSuffixes)
                        {
                            // An exact match on name + suffix is required. Deleting "Sales"
                            // removes "Sales" + g[20] but keeps "SalesEU" and its entries.
                            // Deleting the default leaves no starred key, so the next
                            // GetDefaultConnection promotes the first sorted name.
                            if (key == name + suffix)
                            {
                                isOwnParameter = true;
                                break;
                            }
                        }
                        if (!isOwnParameter)
                        {
                            if (!remaining.ContainsKey(key))
                            { remaining.Add(key, Connections[key]); }
                        }
                    }
                }
            }
            Connections = remaining;
            raldaDex.AeqqVB(ConnectionFile, Connections);
            return (found);
        }

        /// <summary>
        /// Returns the name of the connection that is designated as default. This is not
        /// super necessary because if the caller passes null or empty string, the system will
        /// find the default and use that. But we return the name in case someone asks
        /// which is the default at runtime.
        /// </summary>
        internal static string GetDefaultConnection()
        {
            if (ConnectionFile == null) { Initialize(); }
            // Find and return default
            foreach (string key in Connections.Keys)
            {
                // Returns the first starred key in dictionary enumeration order, without its '*'.
                if (key.StartsWith('*')) { return (key.Substring(1)); }
            }
            // No default. Create one for the first connection.
            List<string> names = GetConnections();
            if (names.Count > 0)
            {
                // Getting the default can write the file, because promoting a connection saves
                // through SetDefaultConnection.
                SetDefaultConnection(names[0]);
                return (names[0]);
            }
            // Null only when the file holds no connection names at all.
            return (null);
        }

        /// <summary>
        /// Sets the default connection to the named connection.
        /// </summary>
        internal static bool SetDefaultConnection(string connectionName)
        {
            if (ConnectionFile == null) { Initialize(); }
            string name = connectionName;
            if (name.StartsWith('*')) { name = name.Substring(1); }
            bool found = false;
            // The dictionary is rebuilt so that keys can be renamed. The ContainsKey guards
            // prevent a duplicate-key exception when the file holds both "X" and "*X"; the first
            // one enumerated wins. Example: {"*A": t1, "B": t2} with B as target becomes {"A": t1,
            // "*B": t2}.
            Dictionary<string, string> updated = new Dictionary<string, string>();
            foreach (string key in Connections.Keys)
            {
                if (!string.IsNullOrWhiteSpace(key))
                {
                    if (key == "*" + name) // Found
                    {
                        found = true;
                        if (!updated.ContainsKey("*" + name)) { updated.Add(key, Connections[key]); }
                    }
                    else if (key == name) // Found
                    {
                        found = true;
                        // The target's bare entry is re-added under the starred key, making it the
                        // default.
                        if (!updated.ContainsKey("*" + name)) { updated.Add("*" + name, Connections[key]); }
                    }
                    else if (key.StartsWith('*')) // It's default but not our connection
                    {
                        // Add it without the default marker
                        if (!updated.ContainsKey(key.Substring(1))) { updated.Add(key.Substring(1), Connections[key]); }
                    }
                    else
                    {
                        if (!updated.ContainsKey(key)) { updated.Add(key, Connections[key]); }
                    }
                }
            }
            // If the name was not found, every '*' marker has still been stripped and the file
            // saved, leaving no default, and false is returned.
            Connections = updated;
            raldaDex.AeqqVB(ConnectionFile, Connections);
            return (found);
        }

        /// <summary>
        /// Gets the parmaters needed to start a browser authorization session.
        /// </summary>
        internal static Dictionary<string, string> GetAuthorizationParameters()
        {
            // This checks ClientId rather than ConnectionFile, and Initialize also reloads
            // Connections from the file.
            if (string.IsNullOrEmpty(ClientId)) { Initialize(); }
            // The client id is passed through AeX7v1b1b before URL encoding. Scopes is used as
            // written.
            Dictionary<string, string> urlParameters = new Dictionary<string, string>
        {
            { raldaDex.g[30], raldaDex.AeX7v1b1b(ClientId) }, // Client Id
            { raldaDex.g[34], Scopes }, // Scope
            { raldaDex.g[35], raldaDex.g[36] },
            { raldaDex.g[37], raldaDex.g[38] },
        };

            // The returned dictionary is the authParameters input of AuthorizeAsync, which reads
            // the redirect URI under g[39], the state under g[43] and the verifier under g[45].
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // The state and verifier are each produced by Ae6j0zv4g(32).
            string state = raldaDex.Ae6j0zv4g(32);
            string codeVerifier = raldaDex.Ae6j0zv4g(32);
            // The challenge is derived from the verifier through Aev1w6xx and then Ae0qq7zv. Only
            // the challenge goes into the URL; the verifier stays in the returned parameters.
            string codeChallenge = raldaDex.Ae0qq7zv(raldaDex.Aev1w6xx(codeVerifier));

            string redirectUri = raldaDex.AeJ7qgB();
            // An empty redirect URI yields an empty dictionary with no URL. Callers must check for
            // this before AuthorizeAsync, whose lookup of g[39] sits outside its try block and
            // would throw.
            if (string.IsNullOrEmpty(redirectUri)) { return (parameters); }
            parameters.Add(raldaDex.g[39], redirectUri);

            // Build the authorization url
            StringBuilder url = new StringBuilder(AuthorizationUrl);
            url.Append(raldaDex.g[40]);
            // Fixed URL parts come from the string table. Only the values are URL-encoded, with
            // the keys appended as they are.
            url.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, UrlEncodeOption));
            foreach (string key in urlParameters.Keys)
            {
                // Each pair is appended as &key=value, after the redirect URI segment.
                url.Append('&').Append(key);
                url.Append('=').Append(raldaDex.UrlEncode(urlParameters[key], UrlEncodeOption));
            }
            if (UseState)
            {
                url.Append(raldaDex.g[42]).Append(raldaDex.UrlEncode(state, UrlEncodeOption));
                parameters.Add(raldaDex.g[43], state);
            }
            if (UseCodeChallenge)
            {
                url.Append(raldaDex.g[44]).Append(raldaDex.UrlEncode(codeChallenge, UrlEncodeOption));
                parameters.Add(raldaDex.g[45], codeVerifier);
            }
            // The finished authorization URL is stored under g[46], alongside the values needed to
            // complete the sign-in.
            parameters.Add(raldaDex.g[46], url.ToString());

            return (parameters);
        }

        /// <summary>
        /// Checks for authorization by calling Google. Returns a dictionary with
        /// the tokens added. Errors are also returned.
        /// </summary>
        internal static async Task<Dictionary<string, string>> AuthorizeAsync(Dictionary<string, string> authParameters, CancellationTokenSource cts)
        {
            // The result collects either the token fields or a single error entry under g[47].
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested) { return (result); }
            // Requires the g[39] entry from GetAuthorizationParameters. A missing entry throws
            // before the try block.
            string redirectUri = authParameters[raldaDex.g[39]];
            string state = null;
            if (authParameters.ContainsKey(raldaDex.g[43])) { state = authParameters[raldaDex.g[43]]; }
            string codeVerifier = null;
            if (authParameters.ContainsKey(raldaDex.g[45])) { codeVerifier = authParameters[raldaDex.g[45]]; }
            // Capture the redirect uri return as a local variable and check
            // the returned state matches
            Dictionary<string, string> clientParameters = new Dictionary<string, string>
            { { raldaDex.g[30], raldaDex.AeX7v1b1b(ClientId) }, // Client ID
              { raldaDex.g[31], raldaDex.AeX7v1b1b(ClientSecret) } }; // Client Secret
            // err holds a deferred error message. It is added below only if no other error has
            // been recorded, so the first error wins.
            string err = null;
            string accessToken;
            try
            {
                // Each early return in this block calls StopSignInListener before leaving.
                NameValueCollection response = await raldaDex.Aeb6yY(cts).ConfigureAwait(false);

                // Cancellation right after Aeb6yY returns stops the listener and reports g[48].
                if (cts.IsCancellationRequested) { raldaDex.StopSignInListener(); result.Add(raldaDex.g[47], raldaDex.g[48]); return (result); }

                if (response == null) { raldaDex.StopSignInListener(); result.Add(raldaDex.g[47], "!Error " + raldaDex.g[49]); return (result); }
                // Test for error
                string? error = response[raldaDex.g[47]];
                // Errors sent back in the response are returned with a leading '!'. Throughout
                // this class, text starting with '!' is treated as an error.
                if (!string.IsNullOrEmpty(error))
                {
                    string? errorDescription = response[raldaDex.g[50]];
                    raldaDex.StopSignInListener(); result.Add(raldaDex.g[47], "!" + error + " " + errorDescription); return (result);
                }
                // A state mismatch clears the code, so the flow records g[52] and never exchanges
                // the code. The check is skipped when no state was sent, that is, when UseState is
                // false.
                string code = response[raldaDex.g[51]];
                // Google sends back the state which should always match with what
                // we originally sent.
                if (!string.IsNullOrEmpty(state))
                {
                    if (response[raldaDex.g[43]] != state)
                    {
                        code = null;
                    }
                }

                if (string.IsNullOrEmpty(code))
                { err = raldaDex.g[52]; }
                else
                {
                    // The result is replaced by the exchange result, which may itself already
                    // contain a g[47] error.
                    result = await ExchangeCodeAsync(code, redirectUri, codeVerifier, TokenUrl, clientParameters, UrlEncodeOption, cts).ConfigureAwait(false);
                    if (cts.IsCancellationRequested) { err = raldaDex.g[48]; }
                }
                raldaDex.StopSignInListener();
            }
            catch (Exception ex)
            {
                // The exception message is appended to the g[1398] prefix, the same prefix
                // ExchangeCodeAsync uses.
                result.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message);
            }
            // Cancellation overrides everything: any tokens or earlier error are discarded in
            // favour of a single g[55] error.
            if (cts.IsCancellationRequested)
            {
                result.Clear(); result.Add(raldaDex.g[47], raldaDex.g[55]); return (result);
            }
            if (!string.IsNullOrEmpty(err) && !result.ContainsKey(raldaDex.g[47]))
            {
                result.Add(raldaDex.g[47], err);
            }
            // Any error stops the flow here, before the token-info request.
            if (result.ContainsKey(raldaDex.g[47]))
            {
                return (result);
            }
            // An exchange that returned no g[1] access token is reported as error g[56].
            if (!result.ContainsKey(raldaDex.g[1]))
            {
                err = raldaDex.g[56];
                result.Add(raldaDex.g[47], err);
                return (result);
            }

            // We should now have an access token. Get the token info from Google.
            accessToken = result[raldaDex.g[1]];
            Dictionary<string, string> tokenInfo = new Dictionary<string, string>();
            try
            {
                // The token-info URL is built from g[57] plus the raw access token, while the
                // EncryptString form is passed as SendRequestAsync's token argument.
                string url = raldaDex.g[57] + accessToken;
                string? token = raldaDex.EncryptString(result[raldaDex.g[1]]);
                string json = await raldaDex.SendRequestAsync("GET", url, token, null, null, null, false, 100, cts);
                // Failures here are swallowed. tokenInfo then stays empty, the scope check below
                // is skipped, and the tokens are returned as a success.
                if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(json) && !json.StartsWith('!'))
                {
                    var values = raldaDex.JsonFields(json);
                    foreach (string key in values.Keys)
                    { tokenInfo.Add(key, values[key].ToString()); }
                }
            }
            catch { }
            // The scope check runs only when the token info reports g[34]. An empty value there is
            // an error of its own, g[58].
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
                    // Make sure they authorized all the scopes -- could have been modified
                    foreach (string scope in Scopes.Split(' '))
                    {
                        // Only requested scopes containing g[59] are checked, each by substring
                        // match against the granted text. The first missing one records an error
                        // naming the part after its last g[59], and the loop stops.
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

            // On success this holds the exchange fields, with g[1] in raw form. AddConnection
            // accepts these same keys and stores them through EncryptString.
            return (result);
        }

        /// <summary>
        /// Gets info about the access token from Google and adds it to the dictionary.
        /// Returns null if there is an error.
        /// </summary>
        internal static async Task<string> GetTokenInfoAsync(Dictionary<string, string> tokens, CancellationTokenSource cts)
        {
            // Returns the g[33] value from the token info, which AddConnection stores under name +
            // g[22]. It returns null on cancellation, when tokens has no g[1], or when the info
            // request fails.
            if (cts.IsCancellationRequested) { return (null); }
            string? result = null;
            if (tokens.ContainsKey(raldaDex.g[1]))
            {
                // Get info about the access token
                Dictionary<string, string> tokenInfo = new Dictionary<string, string>();
                // The token is passed through EncryptString and sent as SendRequestAsync's token
                // argument to TokenInfoUrl, rather than appended to the URL as in AuthorizeAsync.
                string accessToken = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
                try
                {
                    string json = await raldaDex.SendRequestAsync("GET", TokenInfoUrl, accessToken, null, null, null, false, 100, cts).ConfigureAwait(false);
                    if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(json) && !json.StartsWith('!'))
                    {
                        var values = raldaDex.JsonFields(json);
                        foreach (string key in values.Keys)
                        {
                            // Null values are skipped here, unlike the other response loops, which
                            // call ToString on every value.
                            if (values[key] != null)
                            { tokenInfo.Add(key, values[key].ToString()); }
                        }
                    }
                }
                catch (Exception) { }
                // tokens is modified in place. Because Add throws on a duplicate key and this loop
                // is outside the try, tokens must not already hold any key the info response
                // returns.
                foreach (string key in tokenInfo.Keys)
                {
                    tokens.Add(key, tokenInfo[key]);
                    if (key == raldaDex.g[33])
                    {
                        result = tokenInfo[key];
                    }
                }
            }

            return (result);
        }

        /// <summary>
        /// Refreshes the access token. Returns a dictionary with the new tokens added.
        /// </summary>
        internal static async Task<Dictionary<string, string>> RefreshTokenAsync(string url, Dictionary<string, string> parameters, CancellationTokenSource cts)
        {
            // An empty dictionary is returned on cancellation or on any exception.
            // GetAccessTokenAsync treats that as a reply with no error and no token.
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested) { return (result); }
            try
            {
                StringBuilder body = new StringBuilder();
                foreach (string key in parameters.Keys)
                {
                    // The body is key=value pairs joined with '&', with no URL encoding of keys or
                    // values.
                    if (body.Length > 0) { body.Append('&'); }
                    body.Append(key + "=" + parameters[key]);
                }
                string json = null;
                json = await raldaDex.SendRequestAsync("POST", url, null, null, "application/x-www-form-urlencoded", body.ToString(),
                    false, 100, cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested) { return (result); }
                // An empty reply is recorded as error g[62]. A reply starting with '!' is passed
                // through as the error text.
                if (string.IsNullOrEmpty(json))
                { result.Add(raldaDex.g[47], raldaDex.g[62]); }
                else if (json.StartsWith('!'))
                { result.Add(raldaDex.g[47], json); }
                else
                {
                    var values = raldaDex.JsonFields(json);
                    foreach (string key in values.Keys)
                    {        // ExpiresIn
                        // An expires-in value is converted to an absolute local time stored under
                        // g[32]. Example: 3600 becomes 3300 seconds, giving now plus 55 minutes
                        // formatted with g[64]. A value of 200 stays 200, and a non-numeric value
                        // is dropped.
                        if (key == raldaDex.g[63])
                        {
                            int seconds = 0;
                            if (int.TryParse(values[key].ToString(), out seconds))
                            {
                                // Reduce number of seconds by 300 -- this gets us to within 5 minutes of expiration
                                // so we don't refresh every time.
                                if (seconds > 300) { seconds -= 300; }
                                DateTime expiresAt = DateTime.Now.AddSeconds(seconds);
                                string expires = expiresAt.ToString(raldaDex.g[64]);
                                result.Add(raldaDex.g[32], expires);
                            }
                        }
                        else
                        {
                            // All other fields are copied as strings. An exception partway through
                            // is swallowed and leaves the fields added so far.
                            result.Add(key, values[key].ToString());
                        }
                    }
                }
            }
            catch { }
            return (result);
        }

        /// <summary>
        /// Gets the user info from Google when the user has supplied their own access token. Returns an empty 
        /// dictionary if there is an error. Common error is the Oauth token does not have adequate scopes.
        /// </summary>
        internal static async Task<Dictionary<string, string>> GetUserInfoAsync(string url, string accessToken, CancellationTokenSource cts)
        {
            // The token is sent exactly as given, with no EncryptString step. Cancellation is
            // checked only after the request, and any failure yields an empty dictionary.
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                string json = await raldaDex.SendRequestAsync("GET", url, accessToken, null, null, null, false, 100, cts).ConfigureAwait(false);
                if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(json) && !json.StartsWith('!'))
                {
                    var values = raldaDex.JsonFields(json);
                    foreach (string key in values.Keys)
                        { result.Add(key, values[key].ToString()); }
                }
            }
            catch (Exception) { }
            return (result);
        }

        /// <summary>
        /// Sends the code to Google to exchange for an access token, optional refresh
        /// token and expiration seconds. Returns these items in a dictionary.
        /// </summary>
        internal static async Task<Dictionary<string, string>> ExchangeCodeAsync(
            string code, string redirectUri, string codeVerifier, string tokenUrl,
            Dictionary<string, string> clientParameters, bool encodeOption, CancellationTokenSource cts)
        {
            // The result uses the same shape as RefreshTokenAsync: response fields plus a computed
            // g[32] expiry, or a g[47] error.
            Dictionary<string, string> result = new Dictionary<string, string>();
            string err = null;
            try
            {
                StringBuilder body = new StringBuilder();
                // The code and the g[66] segment are appended without encoding. Client parameters
                // and the redirect URI are URL-encoded with encodeOption.
                body.Append(raldaDex.g[65]).Append(code);
                body.Append(raldaDex.g[66]);
                foreach (string key in clientParameters.Keys)
                {
                    body.Append('&');
                    body.Append(key).Append('=');
                    body.Append(raldaDex.UrlEncode(clientParameters[key], encodeOption));
                }
                // The redirect URI is sent with the same g[41] prefix and encoding used in the
                // authorization URL, so the two values match.
                if (!string.IsNullOrEmpty(redirectUri))
                {
                    body.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, encodeOption));
                }
                // The verifier from GetAuthorizationParameters is appended without encoding. It is
                // omitted when UseCodeChallenge was false.
                if (!string.IsNullOrEmpty(codeVerifier))
                {
                    body.Append(raldaDex.g[67]).Append(codeVerifier);
                }
                string json = null;
                json = await raldaDex.SendRequestAsync("POST", tokenUrl, null, null, "application/x-www-form-urlencoded", body.ToString(),
                    false, 100, cts).ConfigureAwait(false);
                // Errors are checked in this order: cancellation gives g[48], an empty reply gives
                // g[68], and a reply starting with '!' is passed through as the error.
                if (cts.IsCancellationRequested) { err = raldaDex.g[48]; }
                else if (string.IsNullOrEmpty(json))
                { err = raldaDex.g[68]; }
                else if (json.StartsWith('!'))
                { err = json; }
                else
                {
                    var values = raldaDex.JsonFields(json);
                    foreach (string key in values.Keys)
                    {        // ExpiresIn
                        // The same conversion as in RefreshTokenAsync applies: seconds above 300
                        // are reduced by 300 before being turned into a local expiry time under
                        // g[32].
                        if (key == raldaDex.g[63])
                        {
                            int seconds = 0;
                            if (int.TryParse(values[key].ToString(), out seconds))
                            {
                                // Reduce number of seconds by 300 -- this gets us to within 5 minutes of expiration
                                // so we don't refresh every time.
                                if (seconds > 300) { seconds -= 300; }
                                DateTime expiresAt = DateTime.Now.AddSeconds(seconds);
                                string expires = expiresAt.ToString(raldaDex.g[64]);
                                result.Add(raldaDex.g[32], expires);
                            }
                        }
                        else
                        {
                            result.Add(key, values[key].ToString());
                        }
                    }
                }
                // The deferred error is added only when no g[47] entry already exists.
                if (!string.IsNullOrEmpty(err) && !result.ContainsKey(raldaDex.g[47]))
                {
                    result.Add(raldaDex.g[47], err);
                }
            }
            catch (Exception ex)
            { result.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message); }
            return (result);
        }
    } // GoogleAuthenticator
} // PririTia.belveVia
