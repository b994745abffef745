using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// The OAuth account store of a Google connector, written from its siblings (alleLix's
    /// WebmasterAuth, brabeBex's AdWordsAuth, belveVia's GoogleAuthenticator) for the connectors
    /// whose store is not in the source (dorviRio's BusinessProfileAccounts, zaldeTix's YouTubeAccounts). Accounts, their
    /// tokens and metadata (account name plus a suffix) are kept in one encrypted store file
    /// that aeCore reads and writes; the active account carries a leading '*'.
    /// </summary>
    internal class GoogleTokenStore
    {
        private Dictionary<string, string> storedTokens = new Dictionary<string, string>();
        private readonly Func<string> storageName;
        private readonly Func<string> clientId;
        private readonly Func<string> clientSecret;
        private readonly Func<string> scopes;
        private bool loaded;
        internal bool UrlEncodeFlag = false;

        /// <param name="storageName">name of the store file</param>
        /// <param name="clientId">OAuth client id of the product</param>
        /// <param name="clientSecret">OAuth client secret of the product</param>
        /// <param name="scopes">scopes the product asks for, separated by spaces</param>
        internal GoogleTokenStore(Func<string> storageName, Func<string> clientId, Func<string> clientSecret, Func<string> scopes)
        {
            this.storageName = storageName;
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            this.scopes = scopes;
        }

        private List<string> MetadataSuffixes => new List<string> { raldaDex.g[20], raldaDex.g[21], raldaDex.g[22] };

        private void Load()
        {
            if (loaded) return;
            storedTokens = raldaDex.Ae0q9jGV(storageName());
            loaded = true;
        }

        private void Save()
        {
            raldaDex.AeqqVB(storageName(), storedTokens);
        }

        private static string Bare(string account) => account.StartsWith('*') ? account[1..] : account;

        /// <summary>Known accounts, sorted; metadata entries are left out, the active one keeps its '*'.</summary>
        internal List<string> GetAccounts()
        {
            Load();
            List<string> accounts = new List<string>();
            foreach (string key in storedTokens.Keys)
            {
                bool isMetadata = false;
                foreach (string suffix in MetadataSuffixes)
                {
                    if (key.EndsWith(suffix))
                    {
                        isMetadata = true;
                        break;
                    }
                }
                if (!isMetadata)
                    accounts.Add(key);
            }
            accounts.Sort();
            return accounts;
        }

        /// <summary>A stored value, under the key or its starred form; null when absent.</summary>
        internal string GetValue(string key)
        {
            Load();
            if (storedTokens.ContainsKey(key))
                return storedTokens[key];
            if (storedTokens.ContainsKey("*" + key))
                return storedTokens["*" + key];
            return null;
        }

        /// <summary>
        /// Stores the tokens of a login under the account (access token, expiry, refresh token,
        /// login hint); a starred account also becomes the active one. Returns the access token.
        /// </summary>
        internal string SaveTokens(string user, Dictionary<string, string> tokens)
        {
            Load();
            string account = Bare(user);
            string accessToken = null;
            if (tokens.ContainsKey(raldaDex.g[1]))
            {
                accessToken = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
                if (storedTokens.ContainsKey(account))
                    storedTokens[account] = accessToken;
                else if (storedTokens.ContainsKey("*" + account))
                    storedTokens["*" + account] = accessToken;
                else
                    storedTokens.Add(user, accessToken);
            }
            SetMetadata(account + raldaDex.g[20], tokens, raldaDex.g[32]);
            SetMetadata(account + raldaDex.g[21], tokens, raldaDex.g[29]);
            SetMetadata(account + raldaDex.g[22], tokens, raldaDex.g[33]);

            if (user.StartsWith('*'))
                SetDefault(user);
            else
                Save();
            return accessToken;
        }

        private void SetMetadata(string key, Dictionary<string, string> tokens, string tokenKey)
        {
            if (!tokens.ContainsKey(tokenKey))
                return;
            storedTokens[key] = raldaDex.EncryptString(tokens[tokenKey]);
        }

        /// <summary>Removes the account (in either form) and its metadata; true when the account was there.</summary>
        internal bool RemoveAccount(string user)
        {
            Load();
            string account = Bare(user);
            bool found = false;
            Dictionary<string, string> updated = new Dictionary<string, string>();
            foreach (string key in storedTokens.Keys)
            {
                if (string.IsNullOrWhiteSpace(key))
                    continue;
                if (key == account || key == "*" + account)
                {
                    found = true;
                    continue;
                }
                bool isMetadata = false;
                foreach (string suffix in MetadataSuffixes)
                {
                    if (key == account + suffix)
                    {
                        isMetadata = true;
                        break;
                    }
                }
                if (!isMetadata && !updated.ContainsKey(key))
                    updated.Add(key, storedTokens[key]);
            }
            storedTokens = updated;
            Save();
            return found;
        }

        /// <summary>
        /// The active account without its '*'; with none active, the first known account is made
        /// active. Null when no account is known.
        /// </summary>
        internal string GetDefault()
        {
            Load();
            foreach (string key in storedTokens.Keys)
            {
                if (key.StartsWith('*'))
                    return key[1..];
            }
            List<string> accounts = GetAccounts();
            if (accounts.Count > 0)
            {
                SetDefault(accounts[0]);
                return accounts[0];
            }
            return null;
        }

        /// <summary>Makes the account the only starred (active) one; true when it was found.</summary>
        internal bool SetDefault(string user)
        {
            Load();
            string account = Bare(user);
            bool found = false;
            Dictionary<string, string> updated = new Dictionary<string, string>();
            foreach (string key in storedTokens.Keys)
            {
                if (string.IsNullOrWhiteSpace(key))
                    continue;
                if (key == "*" + account || key == account)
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
                else if (!updated.ContainsKey(key))
                {
                    updated.Add(key, storedTokens[key]);
                }
            }
            storedTokens = updated;
            Save();
            return found;
        }

        /// <summary>
        /// The authorization request: the browser url (under g[46]) with the redirect address,
        /// client, scopes, state and PKCE challenge, plus the state and verifier kept for the
        /// answer. Without a redirect address the dictionary is empty.
        /// </summary>
        internal Dictionary<string, string> PrepareAuthorizationRequest()
        {
            Dictionary<string, string> queryParameters = new Dictionary<string, string>()
            {
                { raldaDex.g[30], raldaDex.AeX7v1b1b(clientId()) },
                { raldaDex.g[34], scopes() },
                { raldaDex.g[35], raldaDex.g[36] },
                { raldaDex.g[37], raldaDex.g[38] }
            };
            Dictionary<string, string> request = new Dictionary<string, string>();
            string state = raldaDex.Ae6j0zv4g(32);
            string codeVerifier = raldaDex.Ae6j0zv4g(32);
            string codeChallenge = raldaDex.Ae0qq7zv(raldaDex.Aev1w6xx(codeVerifier));
            string redirectUri = raldaDex.AeJ7qgB();
            if (string.IsNullOrEmpty(redirectUri))
                return request;
            request.Add(raldaDex.g[39], redirectUri);

            StringBuilder url = new StringBuilder(raldaDex.g[25]);
            url.Append(raldaDex.g[40]);
            url.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, UrlEncodeFlag));
            foreach (string key in queryParameters.Keys)
            {
                url.Append('&').Append(key);
                url.Append('=').Append(raldaDex.UrlEncode(queryParameters[key], UrlEncodeFlag));
            }
            url.Append(raldaDex.g[42]).Append(raldaDex.UrlEncode(state, UrlEncodeFlag));
            request.Add(raldaDex.g[43], state);
            url.Append(raldaDex.g[44]).Append(raldaDex.UrlEncode(codeChallenge, UrlEncodeFlag));
            request.Add(raldaDex.g[45], codeVerifier);
            request.Add(raldaDex.g[46], url.ToString());
            return request;
        }

        /// <summary>
        /// Waits for the browser's redirect to the local address, checks its state and exchanges
        /// the code for tokens. Errors come back under g[47].
        /// </summary>
        internal async Task<Dictionary<string, string>> AuthorizeAsync(Dictionary<string, string> request, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested)
                return result;

            string redirectUri = request[raldaDex.g[39]];
            string state = request.ContainsKey(raldaDex.g[43]) ? request[raldaDex.g[43]] : null;
            string codeVerifier = request.ContainsKey(raldaDex.g[45]) ? request[raldaDex.g[45]] : null;
            string err = null;
            try
            {
                NameValueCollection response = await raldaDex.Aeb6yY(cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested)
                {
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
                if (!string.IsNullOrEmpty(error))
                {
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], "!" + error + " " + response[raldaDex.g[50]]);
                    return result;
                }
                string code = response[raldaDex.g[51]];
                if (!string.IsNullOrEmpty(state) && response[raldaDex.g[43]] != state)
                    code = null;
                if (string.IsNullOrEmpty(code))
                    err = raldaDex.g[52];
                else
                {
                    result = await ExchangeCodeAsync(code, redirectUri, codeVerifier, cts).ConfigureAwait(false);
                    if (cts.IsCancellationRequested)
                        err = raldaDex.g[48];
                }
                raldaDex.StopSignInListener();
            }
            catch (Exception ex)
            {
                result.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message);
            }
            if (cts.IsCancellationRequested)
            {
                result.Clear();
                result.Add(raldaDex.g[47], raldaDex.g[55]);
                return result;
            }
            if (!string.IsNullOrEmpty(err) && !result.ContainsKey(raldaDex.g[47]))
                result.Add(raldaDex.g[47], err);
            if (!result.ContainsKey(raldaDex.g[47]) && !result.ContainsKey(raldaDex.g[1]))
                result.Add(raldaDex.g[47], raldaDex.g[56]);
            return result;
        }

        /// <summary>
        /// The account's access token, refreshed first when it has expired, when its expiry is
        /// unknown and a refresh token is kept, or when forceRefresh is set (written from the
        /// sibling WebmasterAuth.GetAccessToken). Null when cancelled, when there is no account, or
        /// when the refresh gave no token.
        /// </summary>
        internal async Task<string> GetAccessTokenAsync(string user, bool forceRefresh, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(user))
                return null;
            Load();
            string account = Bare(user);
            string accessToken = GetValue(account);
            string expiry = storedTokens.ContainsKey(account + raldaDex.g[20]) ? raldaDex.AeX7v1b1b(storedTokens[account + raldaDex.g[20]]) : null;
            string storedRefreshToken = storedTokens.ContainsKey(account + raldaDex.g[21]) ? storedTokens[account + raldaDex.g[21]] : null;
            if (string.IsNullOrEmpty(expiry) ? !string.IsNullOrEmpty(storedRefreshToken) : raldaDex.Ae4jxgj(expiry))
                accessToken = null;
            if (forceRefresh)
                accessToken = null;
            if (!string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(storedRefreshToken))
                return accessToken;

            StringBuilder body = new StringBuilder();
            body.Append(raldaDex.g[28]).Append('=').Append(raldaDex.g[29]);
            body.Append('&').Append(raldaDex.g[29]).Append('=').Append(raldaDex.UrlEncode(raldaDex.AeX7v1b1b(storedRefreshToken), UrlEncodeFlag));
            body.Append('&').Append(raldaDex.g[30]).Append('=').Append(raldaDex.UrlEncode(raldaDex.AeX7v1b1b(clientId()), UrlEncodeFlag));
            if (!string.IsNullOrEmpty(clientSecret()))
                body.Append('&').Append(raldaDex.g[31]).Append('=').Append(raldaDex.UrlEncode(raldaDex.AeX7v1b1b(clientSecret()), UrlEncodeFlag));
            string response = await raldaDex.SendRequestAsync("POST", raldaDex.g[26], null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(response) || response.StartsWith('!'))
                return null;
            Dictionary<string, object> values = raldaDex.JsonFields(response);
            if (values.ContainsKey(raldaDex.g[1]) && values[raldaDex.g[1]] != null)
            {
                accessToken = raldaDex.EncryptString(values[raldaDex.g[1]].ToString());
                storedTokens[storedTokens.ContainsKey("*" + account) ? "*" + account : account] = accessToken;
            }
            if (values.ContainsKey(raldaDex.g[63]) && int.TryParse(values[raldaDex.g[63]]?.ToString(), out int seconds))
            {
                // Five minutes early, as the sibling stores do.
                if (seconds > 300)
                    seconds -= 300;
                storedTokens[account + raldaDex.g[20]] = raldaDex.EncryptString(DateTime.Now.AddSeconds(seconds).ToString(raldaDex.g[64]));
            }
            Save();
            return accessToken;
        }

        private async Task<Dictionary<string, string>> ExchangeCodeAsync(string code, string redirectUri, string codeVerifier, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string err = null;
            try
            {
                StringBuilder body = new StringBuilder();
                body.Append(raldaDex.g[65]).Append(code);
                body.Append(raldaDex.g[66]);
                body.Append('&').Append(raldaDex.g[30]).Append('=').Append(raldaDex.UrlEncode(raldaDex.AeX7v1b1b(clientId()), UrlEncodeFlag));
                body.Append('&').Append(raldaDex.g[31]).Append('=').Append(raldaDex.UrlEncode(raldaDex.AeX7v1b1b(clientSecret()), UrlEncodeFlag));
                if (!string.IsNullOrEmpty(redirectUri))
                    body.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, UrlEncodeFlag));
                if (!string.IsNullOrEmpty(codeVerifier))
                    body.Append(raldaDex.g[67]).Append(codeVerifier);

                string response = await raldaDex.SendRequestAsync("POST", raldaDex.g[26], null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);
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
                        if (key == raldaDex.g[63])
                        {
                            if (int.TryParse(values[key].ToString(), out int seconds))
                            {
                                // Five minutes early, as the sibling stores do.
                                if (seconds > 300)
                                    seconds -= 300;
                                result.Add(raldaDex.g[32], DateTime.Now.AddSeconds(seconds).ToString(raldaDex.g[64]));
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
                result.Add(raldaDex.g[47], raldaDex.g[1398] + ex?.Message);
            }
            return result;
        }

        /// <summary>
        /// The signed-in user's email (user-info endpoint); the user-info fields are added to the
        /// tokens so that SaveTokens keeps the login hint.
        /// </summary>
        internal async Task<string> GetUserEmailAsync(Dictionary<string, string> tokens, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || !tokens.ContainsKey(raldaDex.g[1]))
                return null;
            string email = null;
            Dictionary<string, string> userInfo = new Dictionary<string, string>();
            try
            {
                string authorization = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
                string json = await raldaDex.SendRequestAsync("GET", raldaDex.g[27], authorization, null, null, null, false, 100, cts).ConfigureAwait(false);
                if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(json) && !json.StartsWith('!'))
                {
                    Dictionary<string, object> values = raldaDex.JsonFields(json);
                    foreach (string key in values.Keys)
                        if (values[key] != null)
                            userInfo.Add(key, values[key].ToString());
                }
            }
            catch { }
            foreach (string key in userInfo.Keys)
            {
                tokens[key] = userInfo[key];
                if (key == raldaDex.g[33])
                    email = userInfo[key];
            }
            return email;
        }
    }
}
