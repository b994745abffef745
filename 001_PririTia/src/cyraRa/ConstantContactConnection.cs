using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.cyraRa
{
    internal class ConstantContactConnection
    {
        internal static bool ForceHttp = false;                                           // Force HTTP
        private static bool UseState = true;                                              // Use random state for security
        private static bool UsePkce = true;                                               // Use PKCE (code_challenge)
        private static List<string> IgnoredKeySuffixes { get; set; }                      // Partial key names to be ignored
        /// <summary>
        /// Only the account's main key carries the '*' default marker. Its suffixed keys always use
        /// the bare name, so every lookup tries the bare key first and then the key with '*'.
        /// </summary>
        private static Dictionary<string, string> Connections = new Dictionary<string, string>(); // Connection information for all users - account name is the key (prefixed with "*" if default)
        /// <summary>
        /// Every public method checks this for null to trigger lazy initialization, so setting it
        /// again forces a reload of the file.
        /// </summary>
        private static string ConnectionFile { get; set; } = null;                        // Connection file with path - set to NULL when loading of all users from config file failed
        private static string AuthorizationUrl { get; set; }                              // Authorization URL
        private static string TokenUrl { get; set; }                                      // Token URL
        private static string AccountInfoUrl { get; set; }                                // Account information URL
        private static string RedirectUri { get; set; }                                   // Redirect URI
        private static string ClientId { get; set; }                                      // Client ID
        private static string ClientSecret { get; set; }                                  // Secret
        private static string Scopes { get; set; }                                        // Scopes

        private static void Initialize()
        {
            ConnectionFile = raldaDex.g[2320];                                               // Connection file
            // Keys ending in these suffixes hold per-account token details, such as expiry and
            // refresh values. They are not separate accounts.
            IgnoredKeySuffixes = new List<string> { raldaDex.g[20], raldaDex.g[21], raldaDex.g[22] }; // "_STATE", "_PKCE", "_TIMEOUT"
            ClientId = raldaDex.g[2321];                                                     // Client ID
            Scopes = raldaDex.g[2322];                                                       // Scopes
            AuthorizationUrl = raldaDex.g[2323];                                             // Authorization URL
            TokenUrl = raldaDex.g[2324];                                                     // Token URL
            AccountInfoUrl = raldaDex.g[2325];                                               // Account information URL
            Connections = raldaDex.Ae0q9jGV(ConnectionFile);
        }

        internal static List<string> GetAccountNames()
        {
            // The names are taken from the in-memory dictionary as it stands. A key marked as
            // default keeps its leading '*' in the list.
            if (ConnectionFile == null) { Initialize(); }

            List<string> names = new List<string>();
            foreach (string key in Connections.Keys)
            {
                bool found = false;
                foreach (string partialKey in IgnoredKeySuffixes)
                {
                    if (key.EndsWith(partialKey)) { found = true; break; }
                }
                if (!found) { names.Add(key); }
            }
            // A '*' sorts before letters, so the default account usually comes first.
            names.Sort();                                                                 // Sort alphabetically

            return names;
        }

        internal static bool HasToken(string accountName)
        {
            if (ConnectionFile == null) { Initialize(); }

            if (string.IsNullOrEmpty(accountName)) { return false; }                      // Empty account name
            string account = accountName;

            // A name with or without '*' finds the same account. The key checks below try the bare
            // name first.
            if (account.StartsWith('*')) { account = account.Substring(1); }              // Remove prefixed '*' if any
            string token = null;
            if (Connections.ContainsKey(account))
            {
                token = Connections[account];
            }
            else if (Connections.ContainsKey("*" + account))
            {
                token = Connections["*" + account];
            }
            if (string.IsNullOrEmpty(token)) { return false; }                            // Missing account token
            return true;
        }

        internal static string GetValidToken(string accountName)
        {
            if (ConnectionFile == null) { Initialize(); }

            if (string.IsNullOrEmpty(accountName)) { return null; }                       // Empty account name
            string account = accountName;

            if (account.StartsWith('*')) { account = account.Substring(1); }              // Remove prefixed '*' if any
            string token = null;
            if (Connections.ContainsKey(account))
            {
                token = Connections[account];
            }
            else if (Connections.ContainsKey("*" + account))
            {
                token = Connections["*" + account];
            }

            string expiresAt = null;
            if (Connections.ContainsKey(account + raldaDex.g[20])) { expiresAt = raldaDex.AeX7v1b1b(Connections[account + raldaDex.g[20]]); } // "_STATE"
            string refreshToken = null;
            if (Connections.ContainsKey(account + raldaDex.g[21])) { refreshToken = raldaDex.AeX7v1b1b(Connections[account + raldaDex.g[21]]); } // "_PKCE"
            // A token is only returned if its expiry value is present and has not passed. A token
            // that has a refresh token but no expiry counts as missing, so the caller goes on to
            // refresh it.
            if (!string.IsNullOrEmpty(expiresAt))
            {
                if (raldaDex.Ae4jxgj(expiresAt)) { token = null; }
            }                                                                             // Expired state, return missing token
            else if (!string.IsNullOrEmpty(refreshToken))
            {
                token = null;                                                            // Token without state
            }

            return token;
        }

        internal async static Task<string> GetTokenAsync(string accountName, bool forceRefresh, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            if (ConnectionFile == null) { Initialize(); }
            if (string.IsNullOrEmpty(accountName)) { return null; }                       // Empty account name
            string account = accountName;

            if (account.StartsWith('*')) { account = account.Substring(1); }              // Remove prefixed '*' if any
            string token = null;
            if (Connections.ContainsKey(account))
            {
                token = Connections[account];
            }
            else if (Connections.ContainsKey("*" + account))
            {
                token = Connections["*" + account];
            }

            string expiresAt = null;
            if (Connections.ContainsKey(account + raldaDex.g[20])) { expiresAt = raldaDex.AeX7v1b1b(Connections[account + raldaDex.g[20]]); } // "_STATE"
            string refreshToken = null;
            if (Connections.ContainsKey(account + raldaDex.g[21])) { refreshToken = raldaDex.AeX7v1b1b(Connections[account + raldaDex.g[21]]); } // "_PKCE"
            if (!string.IsNullOrEmpty(expiresAt))
            {
                if (raldaDex.Ae4jxgj(expiresAt))
                {
                    token = null;
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2326] + raldaDex.MessageSeparator + account);
                }
            }                                                                             // Expired state, return missing token
            else if (!string.IsNullOrEmpty(refreshToken))
            {
                token = null;                                                            // Token without state
            }

            // A forced refresh drops the cached token even when it is still valid, so the
            // refresh-token request below always runs whenever a refresh token is stored.
            if (forceRefresh) { token = null; }                                           // If forced refresh
            if (string.IsNullOrEmpty(token))
            {
                string storedRefreshToken = null;
                // The stored refresh token is read raw here and converted only where it is added
                // to the request. This is unlike the expiry and refresh values read above, which
                // are converted when they are read.
                if (Connections.ContainsKey(account + raldaDex.g[21])) { storedRefreshToken = Connections[account + raldaDex.g[21]]; } // "_PKCE"
                if (!string.IsNullOrEmpty(storedRefreshToken))
                {
                    Dictionary<string, string> parameters = new Dictionary<string, string>();
                    parameters.Add(raldaDex.g[28], raldaDex.g[29]);                           // "grant_type", "refresh_token"
                    parameters.Add(raldaDex.g[29], raldaDex.AeX7v1b1b(storedRefreshToken));   // "refresh_token"
                    parameters.Add(raldaDex.g[30], raldaDex.AeX7v1b1b(ClientId));             // "client_id"
                    if (!string.IsNullOrEmpty(ClientSecret)) { parameters.Add(raldaDex.g[31], raldaDex.AeX7v1b1b(ClientSecret)); } // "client_secret"
                    Dictionary<string, string> response = await RequestTokenAsync(TokenUrl, parameters, cts).ConfigureAwait(false);
                    if (response.ContainsKey(raldaDex.g[1]))
                    {
                        token = raldaDex.EncryptString(response[raldaDex.g[1]]);                   // "access_token"
                        if (Connections.ContainsKey(account))
                        {
                            Connections[account] = token;
                        }
                        else if (Connections.ContainsKey("*" + account))
                        {
                            Connections["*" + account] = token;
                        }
                        else
                        {
                            // The key is added under the name exactly as the caller passed it, so
                            // a leading '*' is kept and the account becomes a default-marked
                            // entry. The suffixed keys always use the name with the prefix
                            // removed.
                            Connections.Add(accountName, token);
                        }
                        if (response.ContainsKey(raldaDex.g[32]))
                        {
                            if (Connections.ContainsKey(account + raldaDex.g[20]))
                            {
                                Connections[account + raldaDex.g[20]] = raldaDex.EncryptString(response[raldaDex.g[32]]);  // "_STATE"
                            }
                            else { Connections.Add(account + raldaDex.g[20], raldaDex.EncryptString(response[raldaDex.g[32]])); } // "_STATE"
                        }
                        if (response.ContainsKey(raldaDex.g[29]))
                        {
                            if (Connections.ContainsKey(account + raldaDex.g[21]))
                            {
                                Connections[account + raldaDex.g[21]] = raldaDex.EncryptString(response[raldaDex.g[29]]); // "_PKCE"
                            }
                            else { Connections.Add(account + raldaDex.g[21], raldaDex.EncryptString(response[raldaDex.g[29]])); } // "_PKCE"
                        }
                        // The file is written only after a successful refresh. A failed refresh
                        // leaves both the memory copy and the file unchanged.
                        raldaDex.AeqqVB(ConnectionFile, Connections);
                    }
                    else { raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2327] + raldaDex.MessageSeparator + account); }
                }
            }
            return token;
        }

        internal static string GetValue(string key)
        {
            if (ConnectionFile == null) { Initialize(); }

            string value = null;
            if (Connections.ContainsKey(key))
            {
                value = Connections[key];
            }
            else if (Connections.ContainsKey("*" + key))
            {
                value = Connections["*" + key];
            }
            return value;
        }

        internal static bool SetValue(string key, string value)
        {
            if (ConnectionFile == null) { Initialize(); }

            if (Connections.ContainsKey(key))
            {
                // An existing key keeps its default marker. A new key is always added without the
                // prefix.
                Connections[key] = value;
            }
            else if (Connections.ContainsKey("*" + key))
            {
                Connections["*" + key] = value;
            }
            else
            {
                Connections.Add(key, value);
            }

            raldaDex.AeqqVB(ConnectionFile, Connections);
            return true;
        }

        internal static string SaveToken(string accountName, Dictionary<string, string> tokenData)
        {
            if (ConnectionFile == null) { Initialize(); }

            string account = accountName;
            if (account.StartsWith('*')) { account = account.Substring(1); }              // Remove prefixed '*' if any
            string token = null;
            if (tokenData.ContainsKey(raldaDex.g[1]))
            {
                token = raldaDex.EncryptString(tokenData[raldaDex.g[1]]);                           // "access_token"
                if (Connections.ContainsKey(account))
                {
                    Connections[account] = token;
                }
                else if (Connections.ContainsKey("*" + account))
                {
                    Connections["*" + account] = token;
                }
                else
                {
                    // When the name has a '*', a new account is created already marked as default.
                    // SetDefaultAccount below then clears the marker from every other account.
                    Connections.Add(accountName, token);                                 // Do not remove prefixed '*' if any
                }
            }

            if (tokenData.ContainsKey(raldaDex.g[32]))
            {
                if (Connections.ContainsKey(account + raldaDex.g[20]))
                {
                    Connections[account + raldaDex.g[20]] = raldaDex.EncryptString(tokenData[raldaDex.g[32]]);    // "_STATE"
                }
                else
                {
                    Connections.Add(account + raldaDex.g[20], raldaDex.EncryptString(tokenData[raldaDex.g[32]])); // "_STATE"
                }
            }

            if (tokenData.ContainsKey(raldaDex.g[29]))
            {
                if (Connections.ContainsKey(account + raldaDex.g[21]))
                {
                    Connections[account + raldaDex.g[21]] = raldaDex.EncryptString(tokenData[raldaDex.g[29]]);    // "_PKCE"
                }
                else
                {
                    Connections.Add(account + raldaDex.g[21], raldaDex.EncryptString(tokenData[raldaDex.g[29]])); // "_PKCE"
                }
            }

            if (tokenData.ContainsKey(raldaDex.g[33]))
            {
                if (Connections.ContainsKey(account + raldaDex.g[22]))
                {
                    Connections[account + raldaDex.g[22]] = raldaDex.EncryptString(tokenData[raldaDex.g[33]]);    // "_TIMEOUT"
                }
                else
                {
                    Connections.Add(account + raldaDex.g[22], raldaDex.EncryptString(tokenData[raldaDex.g[33]])); // "_TIMEOUT"
                }
            }

            // SetDefaultAccount writes the file itself, so the file is written exactly once on
            // either branch.
            if (accountName.StartsWith('*')) { SetDefaultAccount(accountName); }
            else { raldaDex.AeqqVB(ConnectionFile, Connections); }

            return token;
        }

        internal static bool RemoveAccount(string accountName)
        {
            if (ConnectionFile == null) { Initialize(); }

            string account = accountName;
            if (account.StartsWith('*')) { account = account.Substring(1); }              // Remove prefixed '*' if any
            bool found = false;
            Dictionary<string, string> updated = new Dictionary<string, string>();
            foreach (string s in Connections.Keys)
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    // The account's main key and its suffixed detail keys are dropped. Blank keys
                    // are also discarded while the dictionary is rebuilt.
                    if (s == "*" + account) { found = true; }
                    else if (s == account) { found = true; }
                    else
                    {
                        bool ignored = false;
                        foreach (string suffix in IgnoredKeySuffixes)
                        {
                            if (s == account + suffix) { ignored = true; break; }
                        }
                        if (!ignored && !updated.ContainsKey(s)) { updated.Add(s, Connections[s]); }
                    }
                }
            }
            // The dictionary is replaced rather than changed in place, because entries cannot be
            // removed while its keys are being enumerated.
            Connections = updated;

            raldaDex.AeqqVB(ConnectionFile, Connections);
            return found;
        }

        internal static string GetDefaultAccount()
        {
            if (ConnectionFile == null) { Initialize(); }

            foreach (string account in Connections.Keys)
            {
                if (account.StartsWith('*'))
                {
                    // The first key starting with '*' wins. Any later keys with the marker are
                    // ignored here and are only cleaned up when SetDefaultAccount rebuilds the
                    // dictionary.
                    return account.Substring(1);
                }
            }
            // If nothing is marked, the first name in alphabetical order becomes the default, and
            // the choice is saved to the file.
            List<string> accounts = GetAccountNames();
            if (accounts.Count > 0)
            {
                SetDefaultAccount(accounts[0]);
                return accounts[0];
            }

            return null;
        }

        internal static bool SetDefaultAccount(string accountName)
        {
            if (ConnectionFile == null) { Initialize(); }

            string account = accountName;
            if (account.StartsWith('*')) { account = account.Substring(1); }              // Remove prefixed '*' if any
            bool found = false;
            // At most one '*' key remains after the rebuild. If the name is not found, every
            // marker is removed and false is returned, so no account is default.
            Dictionary<string, string> updated = new Dictionary<string, string>();        // New dictionary will remove prefix from other accounts if any
            foreach (string s in Connections.Keys)
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    if (s == "*" + account)
                    {
                        found = true;                                                    // Found account name
                        // This check keeps the method from throwing when the marked key and the
                        // bare key both exist for the same account. Whichever of them is
                        // enumerated first supplies the value.
                        if (!updated.ContainsKey("*" + account)) { updated.Add(s, Connections[s]); }
                    }
                    else if (s == account)
                    {
                        found = true;                                                    // Found account name
                        if (!updated.ContainsKey("*" + account)) { updated.Add("*" + account, Connections[s]); } // Add prefix
                    }
                    else if (s.StartsWith('*'))
                    {
                        // If a bare key with the same name already exists, the marked duplicate is
                        // dropped rather than causing a duplicate-key exception.
                        if (!updated.ContainsKey(s.Substring(1))) { updated.Add(s.Substring(1), Connections[s]); } // Remove prefix
                    }
                    else
                    {
                        if (!updated.ContainsKey(s)) { updated.Add(s, Connections[s]); } // Keep other accounts
                    }
                }
            }
            Connections = updated;

            raldaDex.AeqqVB(ConnectionFile, Connections);
            return found;
        }

        internal static Dictionary<string, string> CreateAuthorizationRequest()
        {
            // This checks ClientId instead of ConnectionFile, so Initialize also reloads the
            // connections whenever it runs here.
            if (string.IsNullOrEmpty(ClientId)) { Initialize(); }

            Dictionary<string, string> result = new Dictionary<string, string>();
            // Each of the 32 random bytes encodes to 43 unpadded base64url characters. That length
            // is within the 43 to 128 characters that PKCE allows for a verifier.
            string state = CreateRandomString(32);
            string codeVerifier = CreateRandomString(32);
            // This is the PKCE S256 transform: SHA-256 of the ASCII verifier, then base64url
            // encoded without padding.
            string codeChallenge = Base64UrlEncode(Sha256(codeVerifier));
            string redirectUri = raldaDex.AeJ7qgB();                                        // Local web server address
            if (!string.IsNullOrEmpty(RedirectUri)) { redirectUri = RedirectUri; }
            // Without a redirect address nothing can receive the code. The result then has no
            // "url" entry, and callers have to check for that.
            if (string.IsNullOrEmpty(redirectUri)) { return result; }
            result.Add(raldaDex.g[39], redirectUri);                                        // "redirect_uri"

            Dictionary<string, string> query = new Dictionary<string, string>();
            query.Add(raldaDex.g[30], raldaDex.AeX7v1b1b(ClientId));                          // "client_id"
            query.Add(raldaDex.g[34], Scopes);                                              // "scope"
            query.Add(raldaDex.g[37], raldaDex.g[2328]);                                      // "response_type", "code"
            StringBuilder s = new StringBuilder(AuthorizationUrl);
            s.Append(raldaDex.g[40]);                                                       // "?"
            s.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, ForceHttp));     // "redirect_uri="
            foreach (string key in query.Keys)
            {
                s.Append('&').Append(key);
                s.Append('=').Append(raldaDex.UrlEncode(query[key], ForceHttp));
            }
            if (UseState)
            {
                s.Append(raldaDex.g[42]).Append(raldaDex.UrlEncode(state, ForceHttp));        // "&state="
                // The state and the verifier are returned to the caller rather than stored, so the
                // same dictionary has to be passed on to AuthorizeAsync.
                result.Add(raldaDex.g[43], state);                                          // "state"
            }
            if (UsePkce)
            {
                s.Append(raldaDex.g[44]).Append(raldaDex.UrlEncode(codeChallenge, ForceHttp)); // "&code_challenge="
                // The key named "code_challenge" actually holds the verifier, not the challenge.
                // AuthorizeAsync reads it under the same key.
                result.Add(raldaDex.g[45], codeVerifier);                                   // "code_challenge"
            }
            result.Add(raldaDex.g[46], s.ToString());                                       // "url"
            return result;
        }

        internal async static Task<Dictionary<string, string>> AuthorizeAsync(Dictionary<string, string> request, CancellationTokenSource cts)
        {
            string redirectUri = request[raldaDex.g[39]];                                   // "redirect_uri"
            string state = null;                                                          // "state"
            if (request.ContainsKey(raldaDex.g[43])) { state = request[raldaDex.g[43]]; }
            string codeVerifier = null;                                                   // "code_challenge"
            if (request.ContainsKey(raldaDex.g[45])) { codeVerifier = request[raldaDex.g[45]]; }
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add(raldaDex.g[30], raldaDex.AeX7v1b1b(ClientId));                     // "client_id"
            Dictionary<string, string> result = new Dictionary<string, string>();

            string error = null;
            try
            {
                NameValueCollection reply = await raldaDex.Aeb6yY(cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested)
                {
                    // The local web server is closed on every exit from this block. On an
                    // exception it is closed only if the exception came after this point.
                    raldaDex.StopSignInListener();                                                   // Close web server
                    result.Add(raldaDex.g[47], raldaDex.g[48]);                               // "error", "User canceled"
                    return result;
                }
                if (reply == null)
                {
                    raldaDex.StopSignInListener();                                                   // Close web server
                    result.Add(raldaDex.g[47], "!Error " + raldaDex.g[49]);                   // "error", "Redirect failed"
                    return result;
                }
                string errorCode = reply[raldaDex.g[47]];                                   // "error"
                if (!string.IsNullOrEmpty(errorCode))
                {
                    string errorDescription = reply[raldaDex.g[50]];                        // "error_description"
                    raldaDex.StopSignInListener();                                                   // Close web server
                    result.Add(raldaDex.g[47], "!" + errorCode + " " + errorDescription);   // "error", "!error description"
                    return result;
                }

                string code = reply[raldaDex.g[51]];                                        // "code"
                if (!string.IsNullOrEmpty(state))
                {
                    // A state mismatch is handled by clearing the code, so it is reported as a
                    // missing code rather than as a separate error.
                    if (reply[raldaDex.g[43]] != state) { code = null; }
                }                              // Invalid state
                if (string.IsNullOrEmpty(code))
                {
                    error = raldaDex.g[52];                                                 // "Code is missing"
                }
                else
                {
                    result = await ExchangeCodeAsync(code, redirectUri, codeVerifier, TokenUrl, parameters, ForceHttp, cts).ConfigureAwait(false);
                    if (cts.IsCancellationRequested) { error = raldaDex.g[48]; }            // "User canceled"
                }

                raldaDex.StopSignInListener();                                                       // Close web server
            }
            catch (Exception ex) { result.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message); } // "error", "Exception: "
            // Cancellation overrides every earlier result or error. Even a token that was obtained
            // is thrown away.
            if (cts.IsCancellationRequested)
            {
                result.Clear();
                result.Add(raldaDex.g[47], raldaDex.g[55]);                                   // "error", "User aborted"
                return result;
            }

            if (!string.IsNullOrEmpty(error) && !result.ContainsKey(raldaDex.g[47]))
            {
                result.Add(raldaDex.g[47], error);
            }                          // "error"
            if (result.ContainsKey(raldaDex.g[47])) { return result; }                      // Error found

            if (!result.ContainsKey(raldaDex.g[1]))                                         // "access_token"
            {
                error = raldaDex.g[56];                                                     // "Received token is missing"
                result.Add(raldaDex.g[47], error);                                          // "error", "Received token is missing"
                return result;
            }
            string token = result[raldaDex.g[1]];                                           // "access_token"

            Dictionary<string, string> accountInfo =                                // Account information
                new Dictionary<string, string>();
            try                                                                     // Get account information
            {
                // The token is put into the query string in its raw form as well as sent in
                // converted form, and the query string has no base address in front of it.
                string url = raldaDex.g[57] + token;                                  // "?access_token="
                string accessToken = raldaDex.EncryptString(result[raldaDex.g[1]]);          // "access_token"
                string response = await raldaDex.SendRequestAsync("GET", url, accessToken, null, null, null, false, 100, cts);
                if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(response) && !response.StartsWith('!'))
                {
                    Dictionary<string, object> json = raldaDex.JsonFields(response);
                    // Failures while fetching the account details are swallowed. If the details
                    // are empty, the scope check below is skipped.
                    foreach (string key in json.Keys) { accountInfo.Add(key, json[key].ToString()); }
                }
            }
            catch { }

            if (accountInfo.ContainsKey(raldaDex.g[34]))                              // "scope"
            {
                string grantedScopes = accountInfo[raldaDex.g[34]];
                if (string.IsNullOrEmpty(grantedScopes))
                {
                    error = raldaDex.g[58];                                                 // "No authorizations"
                }
                else
                {
                    foreach (string scope in Scopes.Split(' ', StringSplitOptions.None))
                    {
                        // Only scopes that contain the separator are checked. The permission name
                        // is the text after the last separator.
                        if (scope.Contains(raldaDex.g[59]) && !grantedScopes.Contains(scope))
                        {
                            string permission = scope.Substring(scope.LastIndexOf(raldaDex.g[59]) + 1);
                            error = raldaDex.g[60] + permission + raldaDex.g[61];             // "Missing ", " permission"
                            break;
                        }
                    }
                }
            }

            // A missing permission is reported under the error key.
            if (!string.IsNullOrEmpty(error)) { result.Add(raldaDex.g[47], error); }
            return result;
        }

        internal async static Task<string> GetAccountNameAsync(Dictionary<string, string> tokenData, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }

            string accountName = null;                                              // Authorized account name
            if (tokenData.ContainsKey(raldaDex.g[1]))                                 // "access_token"
            {
                Dictionary<string, string> accountInfo =                                  // Account information
                    new Dictionary<string, string>();
                string accessToken = raldaDex.EncryptString(tokenData[raldaDex.g[1]]);            // "access_token"
                try
                {
                    string response = await raldaDex.SendRequestAsync("GET", AccountInfoUrl, accessToken, null, null, null, false, 100, cts).ConfigureAwait(false);
                    if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(response) && !response.StartsWith('!'))
                    {
                        Dictionary<string, object> json = raldaDex.JsonFields(response);
                        foreach (string key in json.Keys) { accountInfo.Add(key, json[key].ToString()); }
                    }
                }
                catch { }

                // The account details are merged into the caller's token dictionary. A key that
                // already exists there throws ArgumentException, and nothing catches it here.
                foreach (string key in accountInfo.Keys)
                {
                    tokenData.Add(key, accountInfo[key]);
                    if (key == raldaDex.g[2329])
                    {
                        accountName = accountInfo[key];                                  // "encoded_account_id"
                    }
                }
            }

            return accountName;
        }

        internal async static Task<Dictionary<string, string>> RequestTokenAsync(string url, Dictionary<string, string> parameters, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (cts.IsCancellationRequested) { return result; }

            try
            {
                StringBuilder body = new StringBuilder();
                foreach (string key in parameters.Keys)
                {
                    // Parameter values go into the body exactly as given, with no URL encoding.
                    // Values containing '&', '=' or '+' would therefore change the body.
                    if (body.Length > 0) { body.Append('&'); }
                    body.Append(key + "=" + parameters[key]);
                }
                string s = await raldaDex.SendRequestAsync("POST", url, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);
                // When cancelled, an empty result is returned with no error key.
                if (cts.IsCancellationRequested) { return result; }

                // An empty reply means the request got no answer. A reply starting with '!' is an
                // error message and is passed through unchanged.
                if (string.IsNullOrEmpty(s))
                {
                    result.Add(raldaDex.g[47], raldaDex.g[62]);                               // "error", "No connection"
                }
                else if (s.StartsWith('!'))
                {
                    result.Add(raldaDex.g[47], s);                                          // "error", "error description"
                }
                else
                {
                    Dictionary<string, object> json = raldaDex.JsonFields(s);
                    foreach (string key in json.Keys)
                    {
                        if (key == raldaDex.g[63])                                         // "expires_in"
                        {
                            int d = 0;
                            if (int.TryParse(json[key].ToString(), out d))
                            {
                                // Subtracting 300 seconds makes the stored expiry fall five
                                // minutes before the real one, so a token is renewed before the
                                // server rejects it. For example, 3600 becomes 3300, so a token
                                // issued at 10:00:00 is treated as expired at 10:55:00. Lifetimes
                                // of 300 or less are kept as they are.
                                if (d > 300) { d -= 300; }                                  // In seconds, 5 minutes deducted
                                // The expiry is stored in local time, so whatever compares it
                                // against the clock has to read it as local time as well.
                                DateTime dt = DateTime.Now.AddSeconds(d);
                                string s2 = dt.ToString(raldaDex.g[64]);                     // "yyyyMMddHHmmss"
                                result.Add(raldaDex.g[32], s2);                              // "expires_at"
                            }
                        }
                        else
                        {
                            // JSON values become strings through ToString, so nested objects or
                            // arrays lose their structure.
                            result.Add(key, json[key].ToString());
                        }
                    }
                }
            }
            catch { }

            return result;
        }

        internal async static Task<Dictionary<string, string>> GetJsonAsync(string url, string token, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            try
            {
                string s = await raldaDex.SendRequestAsync("GET", url, token, null, null, null, false, 100, cts).ConfigureAwait(false);
                if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(s) && !s.StartsWith('!'))
                {
                    Dictionary<string, object> json = raldaDex.JsonFields(s);
                    foreach (string key in json.Keys) { result.Add(key, json[key].ToString()); }
                }
            }
            catch { }

            return result;
        }

        internal async static Task<Dictionary<string, string>> ExchangeCodeAsync(string code, string redirectUri, string codeVerifier, string tokenUrl, Dictionary<string, string> parameters, bool forceHttp, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string error = null;
            try
            {
                StringBuilder body = new StringBuilder();
                // The code and the verifier are appended without URL encoding, while the other
                // parameters are encoded. This relies on both containing only URL-safe characters.
                body.Append(raldaDex.g[65]).Append(code);                         // "code="
                body.Append(raldaDex.g[66]);                                      // "&grant_type=authorization_code"
                foreach (string key in parameters.Keys)
                {
                    body.Append('&');                                               // "&"
                    body.Append(key).Append('=');
                    body.Append(raldaDex.UrlEncode(parameters[key], forceHttp));
                }
                if (!string.IsNullOrEmpty(redirectUri))
                {
                    body.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, forceHttp)); // "redirect_uri="
                }
                // A verifier is sent only when the request included one, so a flow without PKCE
                // still works.
                if (!string.IsNullOrEmpty(codeVerifier)) { body.Append(raldaDex.g[67]).Append(codeVerifier); } // "&code_verifier="
                string s = await raldaDex.SendRequestAsync("POST", tokenUrl, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested) { error = raldaDex.g[48]; }                                // "User canceled"
                else if (string.IsNullOrEmpty(s)) { error = raldaDex.g[68]; }                               // "Token request failed"
                else if (s.StartsWith('!')) { error = s; }
                else
                {
                    Dictionary<string, object> json = raldaDex.JsonFields(s);
                    foreach (string key in json.Keys)
                    {
                        if (key == raldaDex.g[63])                                         // "expires_in"
                        {
                            int d = 0;
                            if (int.TryParse(json[key].ToString(), out d))
                            {
                                // This uses the same five-minute margin as RequestTokenAsync, so
                                // both paths write "expires_at" values that can be compared with
                                // each other.
                                if (d > 300) { d -= 300; }                                  // In seconds, 5 minutes deducted
                                DateTime dt = DateTime.Now.AddSeconds(d);
                                string s2 = dt.ToString(raldaDex.g[64]);                     // "yyyyMMddHHmmss"
                                result.Add(raldaDex.g[32], s2);                              // "expires_at"
                            }
                        }
                        else
                        {
                            result.Add(key, json[key].ToString());
                        }
                    }
                }
                if (!string.IsNullOrEmpty(error) && !result.ContainsKey(raldaDex.g[47]))
                {
                    result.Add(raldaDex.g[47], error);                                // "error"
                }
            }
            catch (Exception ex) { result.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message); } // "Exception: "

            return result;
        }

        internal static string CreateRandomString(uint length)
        {
            // Cryptographic randomness is used because these strings serve as the state and the
            // PKCE verifier.
            RandomNumberGenerator rng = RandomNumberGenerator.Create();
            byte[] bytes = new byte[length];
            // Non-zero bytes cannot include the value 0, which takes a small amount of entropy
            // away from each byte.
            rng.GetNonZeroBytes(bytes);

            return Base64UrlEncode(bytes);
        }

        internal static byte[] Sha256(string text)
        {
            // ASCII is enough here because the verifier is made only of base64url characters.
            byte[] y = Encoding.ASCII.GetBytes(text);
            HashAlgorithm sha = SHA256.Create();
            return sha.ComputeHash(y);
        }

        internal static string Base64UrlEncode(byte[] bytes)
        {
            // This converts standard base64 to base64url: '+' becomes '-', '/' becomes '_', and
            // the '=' padding is removed. For example, 32 bytes give 44 characters with one '=',
            // which become 43.
            return Convert.ToBase64String(bytes)
            .Replace(raldaDex.g[208], char.ToString('-'))                 // '+', '-'
            .Replace('/', '_')
            .Replace(char.ToString('='), string.Empty);
        }
    }
}
